using System;
using AccessPointController;
using System.Linq;
using System.Threading;

namespace UEMuxController
{
    /// <summary>
    /// Command client of the UE FLEX Mux Controller. It connects on construction and sends one
    /// command at a time, blocking until the reply ends with the prompt.
    /// </summary>
    public class UEMuxController : IDisposable
    {
        private const string CMD_PROMPT = "UEMUX>";
        private const string CMD_INFO = "INFO?";

        /// <summary>
        /// Static, so these are shared by every instance. They are read only in the constructor, so
        /// changing them does not affect a controller that already exists.
        /// </summary>
        private static string mAddress = "127.0.0.1";
        private static int mPort = 23;

        private TelnetClient mClient;
        private ManualResetEvent mConnectionDone = new ManualResetEvent(false);
        private ManualResetEvent mCmdExchangDone = new ManualResetEvent(false);
        private System.Text.StringBuilder mReply = new System.Text.StringBuilder();
        private System.Collections.Generic.List<string> mResponse = new System.Collections.Generic.List<string>();
        private bool mConnected = false;

        public static string Address
        {
            get { return mAddress; }
            set { mAddress = value; }
        }

        public static int Port
        {
            get { return mPort; }
            set { mPort = value; }
        }

        public UEMuxController()
        {
            Debug.WriteTrace("UEMuxController()");
            mClient = new TelnetClient(mAddress, mPort);
            mClient.DataReceived += new TelnetClient.DataReceivedHandler(_client_DataReceived);
            mClient.Connected += new TelnetClient.ConnectedHandler(_client_Connected);
            mClient.Connect();
            // WaitOne(0) does not wait. Construction succeeds only if the Connected event has
            // already fired by the time Connect returns.
            if (!mConnectionDone.WaitOne(0)) throw new Exception("Unable to connect to " + mAddress);
        }

        private void _client_Connected(object sender)
        {
            mConnected = true;
            mConnectionDone.Set();
        }

        private void _client_DataReceived(object sender, string Data)
        {
            lock (mReply)
            {
                mReply.Append(Data);
                string str = mReply.ToString();
                // Chunks build up until the text ends with the prompt. For example,
                // "a,b\r\nUEMUX>" becomes the list ["a,b", "UEMUX>"].
                if (str.EndsWith(CMD_PROMPT))
                {
                    mResponse = str.Replace("\r", "").Split('\n').ToList();
                    mCmdExchangDone.Set();
                }
            }
        }

        /// <summary>
        /// Reads the manufacturer, model, version and serial number.
        /// </summary>
        public ResponseInfo Info()
        {
            try
            {
                Debug.WriteTrace("UEMuxController - Info()");
                Send(CMD_INFO);
                // mResponse holds the last completed reply. Before any reply it is an empty list.
                return ResponseInfo.Extract(mResponse);
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "UEMuxController - Info()");
                throw;
            }
        }

        private void Send(string Command)
        {
            lock (mReply)
            {
                // Done under the same lock as the receive handler, so a chunk cannot land between
                // clearing the buffer and resetting the event.
                mReply.Length = 0;
                mCmdExchangDone.Reset();
            }
            mClient.BeginSend(Command);
            // Waits up to 10000 ms for the prompt.
            if (!mCmdExchangDone.WaitOne(10000))
            {
                throw new Exception("No reply to " + Command);
            }
        }

        public void Dispose()
        {
            Debug.WriteTrace("UEMuxController - Dispose()");
            // Disconnects at most once; a second Dispose does nothing.
            if (mConnected)
            {
                mClient.Disconnect();
                mConnected = false;
            }
        }
    }
}
