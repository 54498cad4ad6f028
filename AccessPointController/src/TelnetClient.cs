using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AccessPointController
{
    /// <summary>
    /// Class for TelnetClient.
    /// </summary>
    public class TelnetClient : IDisposable
    {
		/// <summary> TelnetClient to hold the client socket. </summary>
		private Socket _client = null;

        /// <summary> Mutex to block on asynchronous connect call. </summary>
        private ManualResetEvent _connectDone = new ManualResetEvent(false);

        /// <summary> Mutex to block on asynchronous send call. </summary>
        private ManualResetEvent _sendDone = new ManualResetEvent(false);

        /// <summary> Mutex to block on asynchronous receive call. Each client has its own, so a
        /// receive thread still closing after Disconnect never takes the next client's data. </summary>
        private ManualResetEvent _receiveDone = new ManualResetEvent(false);

        /// <summary> Thread to process communication with client. </summary>
        private Thread _rxThread = null;

        /// <summary> Received data from the server. </summary>
        private String _response = String.Empty;

        /// <summary> Flag to indicate if the client is connected. </summary>
        private bool _connected = false;

        /// <summary> Shutdown controller for receive thread. </summary>
        private bool _shutdown = false;

        /// <summary> Delegate for DataReceived event. </summary>
        public delegate void DataReceivedHandler(object sender, string Data);

        /// <summary> Delegate for Connected event. </summary>
        public delegate void ConnectedHandler(object sender);

        /// <summary> Delegate for Disconnected event. </summary>
        public delegate void DisconnectedHandler(object sender);

		// TELNET Command Codes 
		/// <summary> TELNET Command Code - SE </summary>
		const int SE = 240;

		/// <summary> TELNET Command Code - NOP </summary>
		const int NOP = 241;

		/// <summary> TELNET Command Code - DM </summary>
		const int DM = 242;

		/// <summary> TELNET Command Code - BRK </summary>
		const int BRK = 243;

		/// <summary> TELNET Command Code - IP </summary>
		const int IP = 244;

		/// <summary> TELNET Command Code - AO </summary>
		const int AO = 245;

		/// <summary> TELNET Command Code - AYT </summary>
		const int AYT = 246;

		/// <summary> TELNET Command Code - EC </summary>
		const int EC = 247;

		/// <summary> TELNET Command Code - EL </summary>
		const int EL = 248;

		/// <summary> TELNET Command Code - GA </summary>
		const int GA = 249;

		/// <summary> TELNET Command Code - SB </summary>
		const int SB = 250;

		/// <summary> TELNET Command Code - WILL </summary>
		const int WILL = 251;

		/// <summary> TELNET Command Code - WONT </summary>
		const int WONT = 252;

		/// <summary> TELNET Command Code - DO </summary>
		const int DO = 253;

		/// <summary> TELNET Command Code - DONT </summary>
		const int DONT = 254;

		/// <summary> TELNET Command Code - IAC </summary>
		const int IAC = 255;

		// TELNET Command Options
		/// <summary> TELNET Command Option - Echo </summary>
		const int ECHO = 1;

		/// <summary> TELNET Command Option - Suppress Go Ahead </summary>
		const int SUPPRESS_GO_AHEAD = 3;

		/// <summary> TELNET Command Option - Status </summary>
		const int STATUS = 5;

		/// <summary> TELNET Command Option - Timing Mark </summary>
		const int TIMING_MARK = 6;

		/// <summary> TELNET Command Option - Terminal Type </summary>
		const int TERMINAL_TYPE = 24;

		/// <summary> TELNET Command Option - Window Size </summary>
		const int WINDOW_SIZE = 31;

		/// <summary> TELNET Command Option - Terminal Speed </summary>
		const int TERMINAL_SPEED = 32;

		/// <summary> TELNET Command Option - Remote Flow Control </summary>
		const int REMOTE_FLOW_CONTROL = 33;

		/// <summary> TELNET Command Option - Linemode </summary>
		const int LINEMODE = 34;

		/// <summary> TELNET Command Option - Environment Variables </summary>
		const int ENVIRONMENT_VARIABLES = 36;

		/// <summary> IP address for connected client. </summary>
		private string _ipAddress = "127.0.0.1";

		/// <summary> Port number for connected client. </summary>
		private int _port = 23;

		/// <summary> The value of the IP address for TelnetClient. </summary>
		public string Address
		{
			set 
			{ 
				if (false == _connected)
				{
					_ipAddress = value; 
				}
				else
				{
					// Address and Port are fixed while connected. Change them after Disconnect.
					throw new Exception("Unable to change IP address while connected");
				}
			}
			get { return _ipAddress; }
		}

		/// <summary> The value of the IP port for TelnetClient. </summary>
		public int Port
		{
			set 
			{
				if (false == _connected)
				{
					_port = value; 
				}
				else
				{
					throw new Exception("Unable to change IP port while connected");
				}
			}
			get { return _port; }
		}

		/// <summary> Constructor for TelnetClient. </summary>
        public TelnetClient()
        {
            //	Reset critical events
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient()");
			_ipAddress = "127.0.0.1";
			_port = 23;
        }

		/// <summary> Constructor for TelnetClient. </summary>
		/// <param name="IPAddress"> IP address of the client. </param>
        public TelnetClient(String IPAddress)
        {
            //	Reset critical events
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ")");
			_ipAddress = IPAddress;
			_port = 23;
        }

		/// <summary> Constructor for TelnetClient. </summary>
		/// <param name="IPAddress"> IP address of the client. </param>
		/// <param name="Port"> IP port of the client. </param>
        public TelnetClient(String IPAddress, int Port)
        {
            //	Reset critical events
            _connectDone.Reset();
            _sendDone.Reset();
            _receiveDone.Reset();
            _response = String.Empty;

            Debug.WriteTrace("TelnetClient(" + IPAddress + ", " + Port.ToString() + ")");
			_ipAddress = IPAddress;
			_port = Port;
        }

        /// <summary> Event for post when DataReceived in process callback. </summary>
        public event DataReceivedHandler DataReceived;

        /// <summary> Event for post when client is Connected. </summary>
        public event ConnectedHandler Connected;

        /// <summary> Event for post when client is Disconnected. </summary>
        public event DisconnectedHandler Disconnected;

		/// <summary> Method to Disconnect the client. </summary>
		public void Disconnect()
		{
			// Calling this before Connect throws on the null _client. The exception is logged and
			// no Disconnected event is raised.
			try
			{
				Debug.WriteTrace("TelnetClient - Disconnect()");
				// Both flags are set before the socket is closed, so the receive loop and
				// ReceiveCallback both see the shutdown when Close completes the pending read.
				_shutdown = true;
				_connected = false;

				//  Wait for the receive threads to close
				Thread.Sleep(1000);

				//  Shutdown and close the client
                _client.Shutdown(SocketShutdown.Both);
                _client.Close();

				//  Post the disconnected event
				PostDisconnectedEvent(this);
				Debug.WriteTrace("TelnetClient - ~Disconnect()");
                // _connected is already false here, so Dispose does not call Disconnect again.
                Dispose();
			}
			catch(Exception ex)
			{
				Debug.WriteException(ex, "TelnetClient - Disconnect()");
			}
		}

		/// <summary> Method to Connect the client. </summary>
        public void Connect()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Connect()");

                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(_ipAddress), _port);

                _connectDone.Reset();
                _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _client.NoDelay = true;
                // ReceiveTimeout affects only the synchronous Receive. If nothing arrives within 1
                // ms, the timeout exception is caught and the previous _response is returned.
                _client.ReceiveTimeout = 1;  //  poll every millisecond

                _client.BeginConnect(ep, new AsyncCallback(ConnectCallback), _client);
                // This waits with no timeout until ConnectCallback sets the event after EndConnect
                // returns.
                _connectDone.WaitOne();
                if (!_client.Connected)
                {
                    _client.Close();
                    throw new Exception("Unable to connect to " + _ipAddress);
                }

                // An earlier Disconnect of this client leaves _shutdown true. It must be cleared
                // before the receive thread starts, or the loop exits at once.
                _shutdown = false;
                _connected = true;

                PostConnectedEvent(this);

                //  Spawn thread to process communication with this client.
                _rxThread = new Thread(ProcessReceive);
                _rxThread.Start();

                // This offers ECHO and SUPPRESS_GO_AHEAD. It is sent after the receive thread is
                // running, so the server's negotiation replies are read and stripped there.
                byte[] cmd = new byte[6] { IAC, WILL, ECHO, IAC, WILL, SUPPRESS_GO_AHEAD };

                BeginSend(cmd);

                Debug.WriteTrace("TelnetClient - ~Connect()");
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Connect()");
                throw;
            }
		}

        /// <summary> Receive thread to process receives. </summary>
        private void ProcessReceive()
        {
            try
            {
                Debug.WriteTrace("TelnetClient - THREAD ProcessReceive()");
                while (false == _shutdown)
                {
                    // _shutdown is checked again before each step. Once Disconnect sets it, a
                    // wake-up caused by closing the socket posts nothing.
                    if (false == _shutdown)
                    {
                        BeginReceive();
                    }

                    if (false == _shutdown)
                    {
                        //  Wait until receive thread rx's data
                        _receiveDone.WaitOne();
                    }

                    //  Fill the Response msg to post
                    if (false == _shutdown)
                    {
                        // DataReceived is raised on this worker thread. Windows Forms handlers
                        // must marshal to the UI thread before touching controls.
                        PostDataReceivedEvent(this, _response);
                    }

                    //  Reset the event for subsequent rx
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

		/// <summary> Synchronous send with byte[] data. </summary>
		/// <param name="data"> Data bytes to send to the client. </param>
        public void Send(byte[] data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(byte[] data)");
                _client.Send(data);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Send()");
            }
        }

		/// <summary> Synchronous send with string data. </summary>
		/// <param name="data"> Data bytes to send to the client. </param>
        public void Send(String data)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - Send(" + data + ")");

                // CR LF ends every command line. ASCII encoding turns any non-ASCII character into
                // '?'.
                byte[] byteData = Encoding.ASCII.GetBytes(data + "\r\n");
                _client.Send(byteData);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Send()");
            }
        }

		/// <summary> Synchronous receive with no parameters. </summary>
		/// <returns> [string] </returns>
        public String Receive()
        {
            //  Synchronous Receive.
            try
            {
                Debug.WriteTrace("TelnetClient - Receive()");
                Byte[] bytes = new Byte[1024];
                // One call returns at most 1024 bytes, so a longer reply needs further calls.
                int bytesRec = _client.Receive(bytes);

                StringBuilder sb = new StringBuilder();
                sb.Append(Encoding.ASCII.GetString(bytes, 0, bytesRec));
                _response = sb.ToString();

                //  Fill the Response msg to post            
                PostDataReceivedEvent(this, _response);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - Receive()");
            }
            return _response;
        }

        /// <summary> Asynchronous Send - Encodes the string to a byte array. </summary>
		/// <param name="data"> Data bytes to send to the client. </param>
		public void BeginSend(String data)
		{
			try 
			{
                Debug.WriteTrace("TelnetClient - BeginSend(" + data + ")");
				// This appends the same CR LF terminator and uses the same ASCII encoding as
				// Send(string).
				byte[] byteData = Encoding.ASCII.GetBytes(data + "\r\n");
                BeginSend(byteData);
			}
			catch(Exception ex)
			{
                Debug.WriteException(ex, "TelnetClient - BeginSend(" + data + ")");
			}
		}

        /// <summary> Asynchronous Send </summary>
		/// <param name="data"> Data bytes to send to the client. </param>
        public void BeginSend(byte[] data)
		{
			//  Async. Send
			try
			{
                Debug.WriteTrace("TelnetClient - BeginSend(byte[] data)");
                // This returns before the bytes are written. A failure in EndSend is only logged
                // inside SendCallback.
                _client.BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), _client);
			}
			catch(Exception ex)
			{
				Debug.WriteException(ex, "TelnetClient - BeginSend()");
			}
        }

        #region "CallbackMethods"

        /// <summary> Method to post ConnectCallback event. </summary>
        /// <param name="ar"> IAsync data received from Connect. </param>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Debug.WriteTrace("TelnetClient - ConnectCallback()");

                //	Complete connect.
                _client.EndConnect(ar);

                _connectDone.Set();
            }
            catch(Exception ex)
            {
                Debug.WriteException(ex, "TelnetClient - ConnectCallback()");
                _connectDone.Set();
            }
        }

        /// <summary> Method to post ReceiveCallback event. </summary>
        /// <param name="ar"> IAsync data received from Receive. </param>
		private void ReceiveCallback(IAsyncResult ar)
		{
			//	Async. ReceiveCallback
			try
			{
                Debug.WriteTrace("TelnetClient - ReceiveCallback()");

                // Disconnect clears _connected before closing the socket. The callback for the
                // pending read then returns here and wakes ProcessReceive without calling
                // EndReceive on the closed socket.
                if (false == _connected)
				{
					//	Free the thread - Return the Received event
					_receiveDone.Set();
					return;
				}
				//  Retrieve the state object and the handler socket from the async. state object.
                StateObject state = (StateObject)ar.AsyncState;
				Socket handler = state.workSocket;

				//  Determine the number of bytes received
				int bytesRead = handler.EndReceive(ar);

				// A zero-byte read means the peer closed; the receive loop ends.
				if (bytesRead > 0)
				{
					StringBuilder sb = new StringBuilder();

					//  Skip over any Telnet commands embedded in the buffer
					int skipOffset = 0;

					for (int i = 0; i < bytesRead; i++)
					{
						// Each Telnet command is taken as three bytes (IAC, verb, option) and
						// dropped; the text around it is kept.
						if (state.buffer[i] == IAC)
						{
							if (i > skipOffset)
							{
								sb.Append(Encoding.ASCII.GetString(state.buffer, skipOffset, i - skipOffset));
							}
							//  Remove the Telnet command bytes from the received buffer
							skipOffset = i + 3;
						}
					}

					// An IAC in the final two bytes points past the data. With IAC at index 254 of
					// 256 bytes, the offset of 257 is cut to 256 and the decoded text is empty.
					if (skipOffset > bytesRead)
					{
						skipOffset = bytesRead;
					}

					sb.Append(Encoding.ASCII.GetString(state.buffer, skipOffset, bytesRead - skipOffset));

					_response = sb.ToString();

					//	Signal for Async wait
					_receiveDone.Set();
				}
				else
				{
					_shutdown = true;
					_connected = false;
					handler.Close();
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

        /// <summary> Method to post Send event. </summary>
        /// <param name="ar"> IAsync data received from Send. </param>
		private void SendCallback(IAsyncResult ar)
		{
			//	Async. SendCallback
			try
			{
                Debug.WriteTrace("TelnetClient - SendCallback()");

				//	Retrieve the client state from the Async object
				Socket client = (Socket)ar.AsyncState;

				//	Complete the Send Async.
				client.EndSend(ar);

				//	Signal for Async wait
				_sendDone.Set();
			}
			catch(Exception ex)
			{
				Debug.WriteException(ex, "TelnetClient - SendCallback()");
			}
		}

		/// <summary> Asynchronous Receive </summary>
		private void BeginReceive()
		{
			//	Async. Receive
			try
			{
				Debug.WriteTrace("TelnetClient - BeginReceive()");
				//	Create the state object
				StateObject state = new StateObject();
				state.workSocket = _client;
				// Each read gets a new StateObject, so each callback decodes only its own buffer,
				// at most BufferSize bytes.
				_client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
			}
			catch (ThreadAbortException ex)
			{
				//  NOP - Thread aborted
				Debug.WriteException(ex, "TelnetClient - BeginReceive()");
			}
			catch (Exception ex)
			{
				Debug.WriteException(ex, "TelnetClient - BeginReceive()");
			}
		}

        #endregion "CallbackMethods"

		/// <summary> Method to send DataReceived event. </summary>
		/// <param name="sender"> The object making the non static call. </param>
		/// <param name="Data"> Data to pass with DataReceived event. </param>
        private void PostDataReceivedEvent(Object sender, string Data)
        {
            if (null != DataReceived)
            {
                DataReceived(sender, Data);
            }
        }

		/// <summary> Method to send Connected event. </summary>
		/// <param name="sender"> The object making the non static call. </param>
        private void PostConnectedEvent(Object sender)
        {
            if (null != Connected)
            {
                Connected(sender);
            }
        }

		/// <summary> Method to send Disconnected event. </summary>
		/// <param name="sender"> The object making the non static call. </param>
        private void PostDisconnectedEvent(Object sender)
        {
            if (null != Disconnected)
            {
                Disconnected(sender);
            }
        }

        #region IDisposable Members

		/// <summary> Method to Clean up resources. </summary>
        public void Dispose()
		{
			Debug.WriteTrace("~Dispose()");
			// This guard stops Dispose and Disconnect from calling each other in a loop. Disposing
			// a client that is not connected does nothing.
			if (true == _connected)
			{
                Disconnect();
			}
        }

        #endregion
    }
}
