/*
 * Plain settings holders for packet capture, with defaults filled in by field initializers.
 * RemoteCaptureConfig keeps a remote host and port as text, and EthernetPacketLoggingConfiguration
 * groups it with the capture type, local IP, promiscuous flag and filter. No value is checked or
 * parsed here, so callers must validate the strings themselves.
 */
using System;

namespace DLTestCaseSteps.DTO
{
    public class RemoteCaptureConfig
    {
        public string RemoteIP
        {
            get { return remoteIP; }
            set { remoteIP = value; }
        }

        public string RemotePort
        {
            get { return remotePort; }
            set { remotePort = value; }
        }

        private string remoteIP = "";
        /// <summary>
        /// The port is text, not a number, so "2002" is never range-checked.
        /// </summary>
        private string remotePort = "2002";
    }


    [Serializable]
    public class EthernetPacketLoggingConfiguration
    {
        public CaptureType CaptureType
        {
            get { return captureType; }
            set { captureType = value; }
        }

        public RemoteCaptureConfig RemoteConfig
        {
            get { return remoteConfig; }
            set { remoteConfig = value; }
        }

        public string IPAddress
        {
            get { return iPAddress; }
            set { iPAddress = value; }
        }

        public bool IsPromiscuousMode
        {
            get { return isPromiscuousMode; }
            set { isPromiscuousMode = value; }
        }

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        private CaptureType captureType = CaptureType.Local;
        /// <summary>
        /// Built eagerly so RemoteConfig is non-null on a fresh object unless a caller assigns
        /// null.
        /// </summary>
        private RemoteCaptureConfig remoteConfig = new RemoteCaptureConfig();
        private string iPAddress = "127.0.0.1";
        private bool isPromiscuousMode = true;
        private string filter = "";
    }

}
