using System;
using AccessPointController;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UEMuxController
{
    #region Classes

    /// <summary>
    /// Holds one TCP connection. After Connect, a thread loops over asynchronous reads and raises
    /// DataReceived with each read's text.
    /// </summary>
    public class TelnetClient: IDisposable
    {
        #region Delegates

        public delegate void ConnectedHandler(Object sender);
        public delegate void DisconnectedHandler(Object sender);
        public delegate void DataReceivedHandler(Object sender, string Data);

        #endregion

        #region Events

        public event TelnetClient.DataReceivedHandler DataReceived;
        public event TelnetClient.ConnectedHandler Connected;
        public event TelnetClient.DisconnectedHandler Disconnected;
		#endregion

        #region Event Dispatchers
       private void PostDataReceivedEvent(Object sender, string Data)
        {
            if(DataReceived != null) { DataReceived(sender, Data); }
        }

        private void PostConnectedEvent(Object sender)
        {
            if (Connected != null) { Connected(sender); }
        }

        private void PostDisconnectedEvent(Object sender)
        {
            if (Disconnected != null) { Disconnected(sender); }
        }

        #endregion
 
	#region Fields
        
	/// <summary>
	/// These belong to each TelnetClient instance.
	/// </summary>
	private ManualResetEvent _connectDone = new ManualResetEvent(false);
        private ManualResetEvent _sendDone = new ManualResetEvent(false);
        private ManualResetEvent _receiveDone = new ManualResetEvent(false);
        
        /// <summary>
        /// Holds the text of this instance's latest read.
        /// </summary>
        private string _response = String.Empty;
        private Socket _client;
        
        private string _ipAddress = "127.0.0.1";
        private int _port = 23;

        private Thread _rxThread;

        private bool _connected;
        /// <summary>
        /// Set by Disconnect to end this instance's receive loop.
        /// </summary>
        private bool _shutdown = false;
                
        #region Telnet Negotiation Constants

        private const int SE = 240;	// Subnegotiation End
        private const int NOP = 241;	// No Operation
        private const int DM = 242;	// Data Mark
        private const int BRK = 243;	// Break
        private const int IP = 244;	// Interrupt process
        private const int AO = 245;	// Abort output
        private const int AYT = 246;	// Are You There
        private const int EC = 247;	// Erase Character
        private const int EL = 248;	// Erase Line
        private const int GA = 249;	// Go Ahead
        private const int SB = 250; // Subnegotiation Begin
        private const int WILL = 251;	// Will
        private const int WONT = 252;	// Wont
        private const int DO = 253;	// Do
        private const int DONT = 254; // Don't
        private const int IAC = 255;	// Interpret as Command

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
        
        #endregion
        #endregion

	#region Properties

        /// <summary>
        /// Must be an IPv4 literal, since Connect parses it with IPAddress.Parse and opens an
        /// InterNetwork socket. Changing it while connected throws.
        /// </summary>
        public String Address
        {
            get { return _ipAddress; }
            set
            {
                if (!_connected)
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
            get { return _port; }
            set
            {
                if (!_connected)
                {
                    _port = value;
                }
                else
                {
                    throw new Exception("Unable to change IP port while connected");
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Every constructor resets the shared signals, which also affects other live instances, and
        /// clears _response.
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

        public TelnetClient(string IPAddress)
        {
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ")");
            _ipAddress = IPAddress;
            _port = 23;
        }

        public TelnetClient(string IPAddress, int Port)
        {
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ", " + Port.ToString() + ")");
            _ipAddress = IPAddress;
            _port = Port;
        }

        /// <summary>
        /// Stops the receive thread, closes the TCP connection and raises the Disconnected event.
        /// </summary>
        public void Disconnect()
        {
            // The flags are cleared first so the receive loop stops starting reads, and the 1 s
            // sleep gives it time to see them before the socket is closed.
            try
            {
                Debug.WriteTrace("TelnetClient - Disconnect()");

                // Indicate we are shutting down
                _shutdown = true;
                //Indicate we are disconnected
                _connected = false;

                //Wait for the threads to exit.
                System.Threading.Thread.Sleep(1000);


                //Shutdown and Close
                _client.Shutdown(SocketShutdown.Both);
                // Closing completes any pending read. ReceiveCallback sees _connected false and
                // sets _receiveDone, releasing the loop's wait so it can exit.
                _client.Close();

                PostDisconnectedEvent(this);

                Debug.WriteTrace("TelnetClient - ~Disconnect()");

                // _connected is already false, so Dispose does not call Disconnect again.
                Dispose();
            }
            catch (Exception ex)
            {
                // Failures, including a client that never connected and so has no socket, are only
                // logged.
                Debug.WriteException(ex, "TelnetClient - Disconnect()");
            }
        }
        
        /// <summary>
        /// Connects to a remote endpoint using a TCP connection.  Will begin the async Receive and Async Process threads.
        /// </summary>
        public void Connect()
        {
            // Blocks until the connect callback signals, then starts the receive thread before
            // negotiating, so the server's reply to the negotiation is read.
            try
            {
                Debug.WriteTrace("TelnetClient - Connect()");
                // A host name or malformed address throws FormatException here, which is logged,
                // and Connect then returns without a connection.
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);

                // Connect to the remote endpoint.
                _connectDone.Reset();
                _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _client.NoDelay = true;
                // This applies only to the blocking Receive method; the loop's asynchronous reads
                // do not use it.
                _client.ReceiveTimeout = 1;
               
                _client.BeginConnect(endPoint, new AsyncCallback(ConnectCallback), _client);
                _connectDone.WaitOne();
                if (!_client.Connected)
                {
                    _client.Close();
                    throw new Exception("Unable to connect to " + _ipAddress);
                }

                // _shutdown may still be true from an earlier Disconnect. It must be
                // cleared before the thread starts or the loop exits at once.
                _shutdown = false;
                // Set before reading starts, since ReceiveCallback ignores completions while this
                // is false.
                _connected = true;
                PostConnectedEvent(this);

                //Start Data Receive Thread
                _rxThread = new Thread(ProcessReceive);
                // A foreground thread keeps the process alive until Disconnect ends its loop.
                _rxThread.Start();

                //Setup echo and suppress go ahead
                byte[] sendData = new byte[6];
                // Bytes sent are 255 251 1 255 251 3, i.e. IAC WILL ECHO followed by IAC WILL
                // SUPPRESS_GO_AHEAD.
                sendData[0] = IAC;  //Protocol Negotiation Command
                sendData[1] = WILL; //Will
                sendData[2] = ECHO; //responding option
                sendData[3] = IAC;  //Protocol Negotiation Command
                sendData[4] = WILL; //Will
                sendData[5] = SUPPRESS_GO_AHEAD; //responding option

                this.BeginSend(sendData);

                Debug.WriteTrace("TelnetClient - ~Connect()");
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Connect()");
            }
        }

        /// <summary>
        /// Callback for continuous receive thread.
        /// </summary>
        private void ProcessReceive()
        {
            // Handles one read at a time: start it, wait for ReceiveCallback, raise DataReceived,
            // then reset. The _shutdown checks skip the remaining steps after Disconnect.
            try
            {
                Debug.WriteTrace("TelnetClient - THREAD ProcessReceive()");
                
                //Loop until shutdown
                while (_shutdown != true)
                {
                    //Are we shutting down?
                    if (!_shutdown)
                    {
                        //Start an pending read
                        this.BeginReceive();
                    }

                    //Are we shutting down?
                    if( !_shutdown )
                    {
                        //Wait for the read to complete
                        _receiveDone.WaitOne();
                    }

                    //Are we shutting down?
                    if( !_shutdown )
                    {
                        //Send the message
                        PostDataReceivedEvent(this, _response);
                    }
                    
                    //Reset Read Event
                    _receiveDone.Reset();
                }
                Debug.WriteTrace("TelnetClient - THREAD - ~ProcessReceive()");
            }
            catch (ThreadAbortException ex)
            {
                Debug.WriteException(ex, "TelnetClient - ProcessReceive()");
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - ProcessReceive()");
            }
        }

        /// <summary>
        /// Sends data via the network stream in a blocking mode.
        /// </summary>
        /// <param name="data"></param>
        public void Send(byte[] data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(byte[] data)");
                // Errors are only logged, so the caller cannot tell whether the bytes were sent.
                _client.Send(data);
            }
            catch( Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Send()");
            }
        }

         /// <summary>
        /// Sends data via the network stream in a blocking mode.
        /// </summary>
        /// <param name="data"></param>
        public void Send(string data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(" + data + ")");
                // Appends CRLF. Characters outside ASCII are sent as '?'.
                byte[] sendData = Encoding.ASCII.GetBytes(data + "\r\n");
                _client.Send(sendData);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Send()");
            }
        }

        /// <summary>
        /// Receives data from the network stream in a blocking mode.
        /// </summary>
        /// <returns>returns the string received.</returns>
        public string Receive()
        {
            // On failure, the previous _response is returned.
            try
            {
                Debug.WriteTrace("TelnetClient - Receive()");
                Byte[] bytes = new Byte[1024];

                // Receive the data sent by the remote device.
                int bytesRec = _client.Receive(bytes);

                // Insert the response into the return variable.
                StringBuilder sb = new StringBuilder();
                // Telnet command bytes are not stripped here, unlike in ReceiveCallback. Bytes
                // above 127 decode as '?'.
                sb.Append(Encoding.ASCII.GetString(bytes, 0, bytesRec));
               _response = sb.ToString();
                
                PostDataReceivedEvent(this, _response);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Receive()");
            }

            return _response;
        }

        /// <summary>
        /// Begins a asynchronous send operation
        /// </summary>
        /// <param name="data"></param>
        public void BeginSend(string data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginSend(" + data + ")");

                // Convert the string data to byte data using ASCII encoding.
                byte[] byteData = Encoding.ASCII.GetBytes(data+"\r\n");

                // Begin sending the data to the remote device.
                this.BeginSend(byteData);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - BeginSend(" + data + ")");
            }
        }

        /// <summary>
        /// Returns before the data is sent. SendCallback completes the send and only logs failures.
        /// </summary>
        public void BeginSend(byte[] data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginSend(byte[] data)");
                // Begin sending the data to the remote device.
                _client.BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), _client);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - BeginSend()");
            }
        }
		
        #endregion

        #region Private Methods

        /// <summary>
        /// Return from async connect operation.
        /// </summary>
        /// <param name="ar"></param>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - ConnectCallback()");

                // Complete the connection.
                _client.EndConnect(ar);

                // Set the ManualResetEvent so ... the connect process can continue.
                _connectDone.Set();
            }
            catch ( Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - ConnectCallback()");
                _connectDone.Set();
            }
        }

        /// <summary>
        /// Callback from async receive operation.
        /// </summary>
        /// <param name="ar"></param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // _connected is checked before EndReceive so a read ended by Disconnect's Close
                // still wakes the loop without touching the closed socket.
                Debug.WriteTrace("TelnetClient - ReceiveCallback()");
                //make sure we are still connected.
                if( !_connected )
                {
                    _receiveDone.Set();
                    return;
                }

                StateObject state = (StateObject)ar.AsyncState;
                
                // Read data from the remote device.
                int bytesRead = state.workSocket.EndReceive(ar);

                if (bytesRead > 0)
                {
                    // Each IAC and the two bytes after it are dropped. For example, FF FB 01 'O'
                    // 'K' and 'O' 'K' FF FB 01 both keep "OK".
                    int startPos = 0;

                    //Loop through the received string.
                    for (int i = 0; i < bytesRead; i++)
                    {
                        if(state.buffer[i] == IAC)
                        {
                            // Keep the text before this command
                            if (i > startPos)
                            {
                                state.sb.Append(Encoding.ASCII.GetString(state.buffer, startPos, i - startPos));
                            }
                            //Move cursor 3 bytes, beyond IAC and options
                            startPos = i+3;
                        }
                    }

                    // An IAC in the last two bytes puts startPos past the data. For example, 5
                    // bytes with IAC at index 4 gives 7, clamped to 5, so nothing is appended.
                    if (startPos > bytesRead)
                    {
                        startPos = bytesRead;
                    }
                    
                    // Append to our data buffer
                    state.sb.Append(Encoding.ASCII.GetString(state.buffer, startPos, bytesRead - startPos));

                    // The builder is new per read, so _response holds only this read's text.
                    _response = state.sb.ToString();

                    // Signal to main thread we are complete
                    _receiveDone.Set();
                }
                else
                {
                    // The server closed the connection; end the receive loop.
                    _shutdown = true;
                    _connected = false;
                    state.workSocket.Close();
                    PostDisconnectedEvent(this);
                    _receiveDone.Set();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - ReceiveCallback()");
                _shutdown = true;
                _receiveDone.Set();
                PostDisconnectedEvent(this);
            }
        }

        /// <summary>
        /// Callback from async Send operation.
        /// </summary>
        /// <param name="ar"></param>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - SendCallback()");

                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                client.EndSend(ar);

                _sendDone.Set();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - SendCallback()");
            }
        }

        /// <summary>
        /// Begins an asynchronous receive operation.
        /// </summary>
        private void BeginReceive()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - BeginReceive()");

                // Create the state object.
                StateObject state = new StateObject();
                // The socket travels to ReceiveCallback in the state object. A read returns at
                // most 256 bytes, so a longer reply arrives as several DataReceived events.
                state.workSocket = _client;
                _client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                    new AsyncCallback(ReceiveCallback), state);
            }
            catch (ThreadAbortException ex)
            {
                Debug.WriteException(ex, "TelnetClient - BeginReceive()");
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - BeginReceive()");
            }
        }

        #endregion

	#region IDisposable Members

        /// <summary>
        /// Disconnects only while connected, so repeated calls or a client that never connected do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Debug.WriteTrace("~Dispose()");

            //Make sure we are disconnected
            if (_connected)
            {
                Disconnect();
            }
        }
        #endregion
    }
    #endregion
}
