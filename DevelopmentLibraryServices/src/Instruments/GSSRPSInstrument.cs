/*
 * Wraps a GSSRPSDriver.GSSRPSDriverAPI object behind the BaseInstrument interface and reports its
 * connection state to a shared DLSMain. Connect builds the driver from the address and port, pings
 * the address unless DLSMain is in validation mode, then sets the platform flags. Disconnect
 * clears the driver and those flags. EnsureIdle stops the device if it reports that it is running.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// GSSRPSInstrument - This class extends BaseInstrument for the Miroria GSS RPS platform
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GSSRPSInstrument : BaseInstrument
    {
        #region Private Member Variables

        /// <summary>
        /// Stays null until Connect creates it, and is cleared again by Disconnect or by a failed
        /// Connect.
        /// </summary>
        [NonSerializedAttribute()] 
        internal GSSRPSDriver.GSSRPSDriverAPI m_GSSRPSObj;
        /// <summary>
        /// Null unless set through Port, and passed to the driver constructor as is.
        /// </summary>
        private string portNum;

        [NonSerializedAttribute()]
        private DLSMain DLSRef;

        #endregion Private Member Variables

        #region Constructors

        /// <summary>
        /// Constructor - constructs a new GSSRPSInstrument instance
        /// </summary>
        public GSSRPSInstrument(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
            this.m_GSSRPSObj = null;
            this.portNum = null;

            // Default address for the field inherited from BaseInstrument, used by Connect unless
            // IPAddress is changed first.
            this.m_IPAddress = "192.168.0.232";
        }

        #endregion Constructors

        #region Properties

        public override object InstrumentInstance
        {
            get { return m_GSSRPSObj; }
            // A value that is not a GSSRPSDriverAPI makes this cast throw InvalidCastException.
            set { m_GSSRPSObj = (GSSRPSDriver.GSSRPSDriverAPI)value; }
        }


        public string IPAddress
        {
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }

        public string Port
        {
            get { return portNum; }
            set { portNum = value; }
        }

        #endregion Properties

        #region IInstrument Interface Methods

        public override void Connect()
        {
            try
            {
                // The driver is built only once, so an address or port change made after it exists
                // reaches the ping but not the driver.
                if (m_GSSRPSObj == null)
                {
                    DLSMain.InstrumentAPITrace("Instantiating GSSRPS");
                    m_GSSRPSObj = new GSSRPSDriver.GSSRPSDriverAPI(this.IPAddress, this.portNum);
                }

                // In validation mode no ping is sent, so the flags are set without contacting the
                // device.
                if (this.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    // Simple test.
                    DLSMain.InstrumentAPITrace("Ping GSSRPS", new object[] { m_IPAddress, portNum });
                    System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                    System.Net.NetworkInformation.PingReply reply = pingSender.Send(this.IPAddress);

                    // Any status other than Success, such as a timeout, counts as a failed
                    // connection.
                    if (reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                    {
                        throw new DLSException("GSSRPS did not get connectted");
                    }
                }

                // Signal success
                DLSRef.m_PlatformConnectedFlag = true;
                DLSRef.IsGSSRPSAvailiable = true;
            }
            catch (System.Exception ex)
            {
                // Dropping the driver lets the next Connect build a new one with the current
                // settings.
                if (m_GSSRPSObj != null)
                {
                    // GSSRPS release Connection
                    m_GSSRPSObj = null;
                }

                // Wrap into DLS exception
                throw new DLSException("GSSRPS Connect Error: " + ex.Message, ex);
            }
        }

        public override void Disconnect()
        {
            m_GSSRPSObj = null;
            DLSRef.m_PlatformConnectedFlag = false;
            DLSRef.IsGSSRPSAvailiable = false;
        }

        public override void EnsureIdle()
        {
            try
            {
                // Both GetStatus and Stop can throw, and either failure is reported as a
                // DLSException.
                GSSRPSDriver.RPSStatusEnum result = GSSRPSDriver.RPSStatusEnum.RPS_STATUS_IDLE;

                result = m_GSSRPSObj.GetStatus();

                // Only the running status leads to Stop being called, and any other status leaves
                // the device as it is.
                if (result == GSSRPSDriver.RPSStatusEnum.RPS_STATUS_RUNNING)
                {
                    DLSMain.InstrumentAPITrace("Ensure Idle : Attempting to stop the GSSRPS ... ");
                    m_GSSRPSObj.Stop();
                }
            }
            catch (System.Exception ex)
            {
                DLSMain.InstrumentAPITrace("GSSRPS Ensure Idle Exception");
                throw new DLSException("GSSRPS Still Running. Error: " + ex.Message, ex);
            }
        }

        public override void Reset()
        {
        }

        public override void StartCallProcessing()
        {
        }

        public override void StopCallProcessing()
        {
        }

        #endregion IInstrument Interface Methods
    }
}
