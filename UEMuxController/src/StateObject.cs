using System.Text;
using System.Net.Sockets;

namespace UEMuxController
{
    /// <summary>
    /// One is made per read, so the builder holds only that read's text, at most 256 bytes.
    /// </summary>
    public class StateObject
    {
        // Client socket.
        public Socket workSocket = null;
        // Size of receive buffer.
        public const int BufferSize = 256;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        // Received data string.
        public StringBuilder sb = new StringBuilder();
    }
}
