using System.Windows.Forms;
using System.Net.Sockets;


using PacketDotNet;



namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    /// <summary> Address and port of the remote pc used for packet capture
    /// </summary> 


    public class RemoteCaptureConfig
    {
        /// <summary> IP Address of the remote pc
        /// </summary>
        public string RemoteIP
        {
            set
            {
                remoteIP = value;
            }
            get
            {
                return remoteIP;
            }
        }

        /// <summary> Port Number of the remote pc
        /// </summary>
        public string RemotePort
        {
            set
            {
                remotePort = value;
            }
            get
            {
                return remotePort;
            }
        }

        private string remoteIP = "";
        /// <summary>
        /// The remote port is kept as a string; "2002" is the default, and the remote IP starts
        /// empty until it is assigned.
        /// </summary>
        private string remotePort = "2002";

        public RemoteCaptureConfig()
        {
        }

    }

}
