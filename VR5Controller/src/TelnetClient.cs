/*
 * Talks to a Telnet-style server over one TCP socket. Connect waits for an asynchronous connect,
 * drains any login prompt with a blocking read, then starts a thread that repeatedly issues
 * BeginReceive and waits on _receiveDone. ReceiveCallback strips Telnet IAC command triples from
 * each chunk, stores the text in _response and releases the thread, which raises DataReceived.
 * Send and BeginSend ASCII-encode text with a trailing CR LF. The _connected and _shutdown flags
 * are shared by the caller, the receive thread and the socket callbacks, and they decide when the
 * loop stops.
 */
using System;
using AccessPointController;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Net;

namespace VR5Controller
{
    /// <summary>
    /// Carries one asynchronous read: BeginReceive creates a new instance for every read, so each
    /// callback sees at most 256 bytes and starts with an empty builder.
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

    public class TelnetClient : IDisposable
    {
        public delegate void DataReceivedHandler(object sender, String Data);
        public delegate void ConnectedHandler(object sender);
        public delegate void DisconnectedHandler(object sender);

        /// <summary>
        /// These events belong to each TelnetClient instance. Every constructor
        /// resets them.
        /// </summary>
        private ManualResetEvent _connectDone = new ManualResetEvent(false);
        private ManualResetEvent _sendDone = new ManualResetEvent(false);
        private ManualResetEvent _receiveDone = new ManualResetEvent(false);
        /// <summary>
        /// Holds the text of the latest chunk only, not an accumulation, because each read gets a
        /// fresh StateObject; Receive returns it unchanged when its read fails.
        /// </summary>
        String _response = String.Empty;
        private Socket _client;
        private Thread _rxThread;
        /// <summary>
        /// _connected gates the Address and Port setters and tells ReceiveCallback whether a
        /// completed read still matters; _shutdown ends the ProcessReceive loop.
        /// </summary>
        private bool _connected = false;
        private bool _shutdown = false;
        private String _ipAddress = "127.0.0.1";
        private int _port = 23;

        /// <summary>
        /// Telnet command byte values; only IAC is tested while parsing received data, and the
        /// command byte that follows it is skipped as part of a three-byte sequence.
        /// </summary>
        private const int SE = 240;
        private const int NOP = 241;
        private const int DM = 242;
        private const int BRK = 243;
        private const int IP = 244;
        private const int AO = 245;
        private const int AYT = 246;
        private const int EC = 247;
        private const int EL = 248;
        private const int GA = 249;
        private const int SB = 250;
        private const int WILL = 251;
        private const int WONT = 252;
        private const int DO = 253;
        private const int DONT = 254;
        private const int IAC = 255;

        /// <summary>
        /// Telnet option codes, which arrive as the third byte of an IAC sequence and are dropped
        /// with it.
        /// </summary>
        private const int ECHO = 1;
        private const int SUPPRESS_GO_AHEAD = 3;
        private const int STATUS = 5;
        private const int TIMING_MARK = 6;
        private const int TERMINAL_TYPE = 24;
        private const int WINDOW_SIZE = 31;
        private const int TERMINAL_SPEED = 32;
        private const int REMOTE_FLOW_CONTROL = 33;
        private const int LINEMODE = 34;
        private const int ENVIRONMENT_VARIABLES = 36;

        public event DataReceivedHandler DataReceived;
        public event ConnectedHandler Connected;
        public event DisconnectedHandler Disconnected;

        /// <summary>
        /// Without arguments the client targets the local host on the standard Telnet port 23.
        /// </summary>
        public TelnetClient()
        {
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient()");

            _ipAddress = "127.0.0.1";
            _port = 23;
        }

        public TelnetClient(String IPAddress)
        {
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ")");

            _ipAddress = IPAddress;
            _port = 23;
        }

        public TelnetClient(String IPAddress, int Port)
        {
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ", " + Port.ToString() + ")");

            _ipAddress = IPAddress;
            _port = Port;
        }

        public String Address
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                // The endpoint is only read by Connect, so changing it while connected throws
                // instead of silently having no effect.
                if (_connected == false)
                {
                    _ipAddress = value;
                }
                else
                {
                    throw new Exception("Unable to change IP address while connected");
                }
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                if (_connected == false)
                {
                    _port = value;
                }
                else
                {
                    throw new Exception("Unable to change IP port while connected");
                }
            }
        }

        public void Disconnect()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Disconnect()");

                // The flags are cleared before the socket is closed, so the pending read that
                // completes on close finds _connected false and releases the receive thread
                // without raising DataReceived.
                _shutdown = true;
                _connected = false;

                Thread.Sleep(1000);

                // On a client that never connected, _client is null here; the exception is logged
                // and swallowed, and Dispose below is not reached.
                _client.Shutdown(SocketShutdown.Both);
                _client.Close();

                PostDisconnectedEvent(this);

                Debug.WriteTrace("TelnetClient - ~Disconnect()");

                // By now _connected is false, so Dispose does not call Disconnect again and only
                // waits for the receive thread.
                this.Dispose();
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Disconnect()");
            }
        }

        public void Connect()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Connect()");

                // IPAddress.Parse accepts only a numeric address, so a host name throws
                // FormatException, which is logged and rethrown.
                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);

                _connectDone.Reset();

                _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _client.NoDelay = true;
                // This limits synchronous Receive calls, such as the prompt drain below and
                // Receive(), to 500 ms, so a banner sent just after the accept is still drained.
                // The BeginReceive loop is not affected.
                _client.ReceiveTimeout = 500;
                _client.BeginConnect(endpoint, new AsyncCallback(ConnectCallback), _client);
                // ConnectCallback sets this event on success and on failure alike, so the wait
                // returns either way and the outcome is decided by the Connected check.
                _connectDone.WaitOne();
                if (!_client.Connected)
                {
                    _client.Close();
                    throw new Exception("Unable to connect to " + _ipAddress);
                }

                // The flags are set before Connected is raised and before the receive thread
                // starts, since the thread loops only while _shutdown is false.
                _shutdown = false;
                _connected = true;

                PostConnectedEvent(this);

                // Remove the Login Prompt Response from Receive Buffer
                byte[] buffer = new byte[1024];
                // Reads the login prompt, if it arrives within the 500 ms timeout, before the
                // receive thread starts, so the prompt is not raised through DataReceived.
                try
                {
                    _client.Receive(buffer);
                }
                catch (SocketException e)
                {
                    Debug.WriteException(e, "TelnetClient - Connect()");
                }

                // The thread starts only after the prompt drain, so it is not competing with that
                // synchronous read for the same bytes.
                _rxThread = new Thread(new ThreadStart(ProcessReceive));
                _rxThread.Start();

                Debug.WriteTrace("TelnetClient - ~Connect()");
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Connect()");
                throw;
            }
        }

        public void Send(byte[] data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(byte[] data)");

                // Send failures, including a null socket before Connect, are logged and swallowed,
                // unlike BeginSend, which rethrows.
                _client.Send(data);
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Send()");
            }

        }

        public void Send(String data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(" + data + ")");

                // For example, Send("status") writes the seven letters plus CR LF, nine bytes; any
                // non-ASCII character is encoded as '?'.
                byte[] byteData = Encoding.ASCII.GetBytes(data + "\r\n");
                _client.Send(byteData);
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Send()");
            }

        }

        /// <summary>
        /// Synchronous read of up to 1024 bytes. It updates this client's _response and raises
        /// DataReceived. If the read throws, it returns the previous _response unchanged.
        /// </summary>
        public String Receive()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Receive()");

                byte[] buffer = new byte[1024];
                // With the 500 ms ReceiveTimeout set in Connect, a quiet line makes this throw
                // SocketException after half a second; a peer close returns 0 and yields an empty
                // response.
                int numBytes = _client.Receive(buffer);

                StringBuilder sb = new StringBuilder();
                sb.Append(Encoding.ASCII.GetString(buffer, 0, numBytes));

                _response = sb.ToString();

                PostDataReceivedEvent(this, _response);
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Receive()");
            }

            return _response;
        }

        public void BeginSend(String data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginSend(" + data + ")");

                byte[] byteData = Encoding.ASCII.GetBytes(data + "\r\n");
                // The string overload forwards to the byte overload, so both report start-up
                // errors the same way by rethrowing.
                BeginSend(byteData);
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - BeginSend(" + data + ")");
                throw;
            }
        }

        public void BeginSend(byte[] data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginSend(byte[] data)");

                // Returns as soon as the send is queued; a failure at completion is only logged by
                // SendCallback.
                _client.BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), _client);
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - BeginSend()");
                throw;
            }

        }

        private void ProcessReceive()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - THREAD ProcessReceive()");

                // Each pass issues one read, blocks until ReceiveCallback signals, then raises
                // DataReceived with _response; the repeated _shutdown checks stop the pass as soon
                // as a callback or Disconnect ends the session.
                while (_shutdown == false)
                {
                    if (_shutdown == false)
                    {
                        Debug.WriteDebug("TelnetClient - THREAD ProcessReceive() - BeginReceive()");
                        BeginReceive();
                    }

                    if (_shutdown == false)
                    {
                        Debug.WriteDebug("TelnetClient - THREAD ProcessReceive() - _receiveDone.WaitOne()");
                        // No timeout: the thread stays here until a ReceiveCallback, including the
                        // one triggered when the socket closes, sets the event.
                        _receiveDone.WaitOne();
                    }

                    if (_shutdown == false)
                    {
                        Debug.WriteDebug("TelnetClient - THREAD ProcessReceive() - PostDataReceivedEvent()");
                        PostDataReceivedEvent(this, _response);
                    }

                    // The reset comes before the next BeginReceive is issued, so the signal from
                    // the next callback cannot be erased.
                    _receiveDone.Reset();
                }

                Debug.WriteTrace("TelnetClient - THREAD - ~ProcessReceive()");
            }
            catch (ThreadAbortException e)
            {
                Debug.WriteException(e, "TelnetClient - ProcessReceive()");
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - ProcessReceive()");
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - ConnectCallback()");

                // EndConnect throws for a refused or failed connection; the catch still sets the
                // event, so Connect is not left waiting.
                _client.EndConnect(ar);

                _connectDone.Set();
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - ConnectCallback()");
                _connectDone.Set();
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - ReceiveCallback()");

                // After Disconnect, the read that completes because the socket closed is abandoned
                // without EndReceive; setting _shutdown and the event lets ProcessReceive leave
                // its loop.
                if (_connected == false)
                {
                    Debug.WriteDebug("TelnetClient - ReceiveCallback() - _connected == false");
                    _shutdown = true;
                    _receiveDone.Set();
                    return;
                }

                StateObject state = (StateObject)ar.AsyncState;

                int numBytes = state.workSocket.EndReceive(ar);
                // A zero-byte read means the peer closed; the receive loop ends.
                if (numBytes > 0)
                {
                    // responseIndex marks the first byte not yet copied or skipped.
                    int responseIndex = 0;

                    // Each IAC command option triple is skipped; the text around it is kept.
                    for (int i = 0; i < numBytes; i++)
                    {
                        // Example: 7 bytes "ab", IAC, WILL, ECHO, "cd" give the IAC at i = 2, so
                        // "ab" is appended and responseIndex becomes 5; the tail copy then adds
                        // "cd", giving "abcd".
                        if (state.buffer[i] == IAC)
                        {
                            if (i > responseIndex)
                            {
                                state.sb.Append(Encoding.ASCII.GetString(state.buffer, responseIndex, i - responseIndex));
                            }
                            // The IAC, its command and its option byte are skipped together; the
                            // loop does not jump ahead, but the next two bytes only match here if
                            // they are IAC themselves.
                            responseIndex = i + 3;
                        }
                    }

                    // An IAC in the last one or two bytes of a read points past the data; with 7
                    // bytes and IAC at index 6, responseIndex 9 is clamped to 7 and nothing more
                    // is appended.
                    if (responseIndex > numBytes)
                    {
                        responseIndex = numBytes;
                    }

                    state.sb.Append(Encoding.ASCII.GetString(state.buffer, responseIndex, numBytes - responseIndex));

                    _response = state.sb.ToString();

                    _receiveDone.Set();
                }
                else
                {
                    // A zero-byte read marks the session as ended, closes the socket and raises
                    // Disconnected from this callback thread before the loop is released.
                    _shutdown = true;
                    _connected = false;
                    state.workSocket.Close();
                    PostDisconnectedEvent(this);
                    _receiveDone.Set();
                }
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - ReceiveCallback()");
                // Any failure while completing the read also ends the loop and raises
                // Disconnected, but leaves _connected as it was.
                _shutdown = true;
                _receiveDone.Set();
                PostDisconnectedEvent(this);
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - SendCallback()");

                Socket client = (Socket)ar.AsyncState;

                // Completing the send sets _sendDone; the shown code never waits on it.
                client.EndSend(ar);

                _sendDone.Set();
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - SendCallback()");
            }
        }

        private void BeginReceive()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginReceive()");

                // The state carries the socket so ReceiveCallback can call EndReceive on the same
                // instance that started the read.
                StateObject state = new StateObject();
                state.workSocket = _client;

                _client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (ThreadAbortException e)
            {
                Debug.WriteException(e , "TelnetClient - BeginReceive()");
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - BeginReceive()");
            }
        }

        private void PostDataReceivedEvent(Object sender, String Data)
        {
            // Handlers run synchronously on the posting thread: DataReceived from the receive
            // thread or a Receive caller, Disconnected from Disconnect or a socket callback.
            if (DataReceived != null)
            {
                DataReceived(sender, Data);
            }
        }

        private void PostConnectedEvent(Object sender)
        {
            if (Connected != null)
            {
                Connected(sender);
            }
        }

        private void PostDisconnectedEvent(Object sender)
        {
            if (Disconnected != null)
            {
                Disconnected(sender);
            }
        }

        public void Dispose()
        {
            Debug.WriteTrace("~Dispose()");

            if (_connected == true)
            {
                Disconnect();
            }

            if (_rxThread == null)
            {
                return;
            }

            // Waits at most ten rounds of 100 ms, about one second, for the receive thread to
            // leave its loop.
            for (int i = 10; _rxThread.IsAlive && i > 0; i--)
            {
                Debug.WriteDebug("BeginRecieve Thread Still ALIVE!");
                Thread.Sleep(100);
            }

            if (_rxThread.IsAlive == true)
            {
                // A thread still running after the grace period, for example one blocked waiting
                // for data, is aborted.
                _rxThread.Abort();
            }
        }
    }
}
