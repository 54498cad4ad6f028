/*
 * Holds the settings for one Ethernet packet capture: the capture type, the remote capture
 * endpoint, the IP to capture from, the promiscuous flag and a filter string. Each property simply
 * reads or writes its backing field with no checks, and the field initializers supply every
 * default.
 */
using System;




namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    [Serializable]
    public class EthernetPacketLoggingConfiguration
    {
        /// <summary> Gets/Sets Capture Type
        /// </summary>
        public CaptureType CaptureType
        {
            set
            {
                captureType = value;
            }
            get
            {
                return captureType;
            }
        }

        /// <summary> Gets/Sets RemoteCaptureConfig
        /// </summary>
        public RemoteCaptureConfig RemoteConfig
        {
            // The setter keeps the given object itself, so later changes made through the caller's
            // reference show up here too.
            set
            {
                remoteConfig = value;
            }
            get
            {
                return remoteConfig;
            }
        }

        /// <summary> Gets/Sets IP from which data will be captured
        /// </summary>
        public string IPAddress
        {
            set
            {
                iPAddress = value;
            }
            get
            {
                return iPAddress;
            }
        }

        /// <summary> Gets/Sets Promiscuous Mode for device
        /// </summary>
        public bool IsPromiscuousMode
        {
            set
            {
                isPromiscuousMode = value;
            }
            get
            {
                return isPromiscuousMode;
            }
        }

        /// <summary> Gets/Sets Filter value
        /// </summary>
        public string Filter
        {
            set
            {
                filter = value;
            }
            get
            {
                return filter;
            }
        }


        /// <summary>
        /// Captures start out local unless the caller changes this.
        /// </summary>
        private CaptureType captureType = CaptureType.Local;
        /// <summary>
        /// Each instance gets its own remote config, so two configurations share remote settings
        /// only if one object is assigned to both.
        /// </summary>
        private RemoteCaptureConfig remoteConfig = new RemoteCaptureConfig();
        private string iPAddress = "127.0.0.1";
        private bool isPromiscuousMode = true;
        private string filter = "";

        /// <summary>
        /// Does nothing, because every default is already set by the field initializers.
        /// </summary>
        public EthernetPacketLoggingConfiguration()
        {
        }

     }

}
