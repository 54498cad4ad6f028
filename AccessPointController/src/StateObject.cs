/*
 * Carries one asynchronous receive's socket and byte buffer, handed as state from each
 * BeginReceive to its callback.
 */
using System.Text;
using System.Net.Sockets;

namespace AccessPointController
{
    /// <summary>
    /// State class for receive callback
    /// </summary>
    public class StateObject
    {
        public Socket workSocket = null;
        /// <summary>
        /// Each receive reads at most 256 bytes, so longer replies arrive over several callbacks.
        /// </summary>
        public const int BufferSize = 256;
        public byte[] buffer = new byte[BufferSize];
        public StringBuilder sb = new StringBuilder();
    }
}
