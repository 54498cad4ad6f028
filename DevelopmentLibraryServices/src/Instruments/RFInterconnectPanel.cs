using System;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Panel with no real connection behind it; "connected" is only a flag that lets attenuation be
    /// set.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class RFInterconnectPanel : BaseInstrument
    {
        [NonSerialized]
        DLSMain DLSRef;

        public enum RF_Interconnect_Panel_Enum { FirstRFIP = 1, SecondRFIP = 2 }

        bool m_bConnected = false;
        RF_Interconnect_Panel_Enum m_RFIP = RF_Interconnect_Panel_Enum.FirstRFIP;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DLSRef">Reference to the current instance of DLS</param>
        public RFInterconnectPanel(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
            InitializeVars();
        }

        /// <summary>
        /// Set the instrument back to it's default initialize state
        /// </summary>
        public void InitializeVars()
        {
            m_bConnected = false;
            m_RFIP = RF_Interconnect_Panel_Enum.FirstRFIP;
        }

        /// <summary>
        /// EXPLANATION OF USAGE: There are two RFIP that use the same Attenuation setCommands.  We need a way to communicate between the
        /// two instances that use these SetCommands so that we can specify one array slice.  See the calls in C2K->SetRFParamAttenuation for 
        /// Setting the Forward and Reverse channel
        /// </summary>
        public RF_Interconnect_Panel_Enum RF_Interconnect_Panel
        {
            get
            {
                return m_RFIP;
            }
            set
            {
                m_RFIP = value;
            }
        }

        public override object InstrumentInstance
        {
            get
            {
                return this;
            }
        }


        /// <summary>
        /// For setting attenuation, the instrument is required to be "connected"
        /// </summary>
        public override void Connect()
        {
            try
            {
                DLSMain.InstrumentAPITrace(@"RFInterconnectPanel.Connect");

                // In validation mode the flag stays false, so every EnsureIdle call runs Connect
                // again.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    return;
                }
                //Success
                m_bConnected = true;

            }
            catch (System.Exception e)
            {
                throw new DLSException(@"RFInterconnectPanel Connect Error: " + e.Message, e);
            }
        }
        /// <summary>
        /// Disconnect
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                DLSMain.InstrumentAPITrace(@"RFInterconnectPanel.Disconnect");

                m_bConnected = false;
            }
            catch (System.Exception e)
            {
                throw new DLSException(@"RFInterconnectPanel Disconnect Error: " + e.Message, e);
            }
        }


        /// <summary>
        /// Make sure the instrument is conencted (m_bConnected)
        /// </summary>
        public override void EnsureIdle()
        {
            DLSMain.InstrumentAPITrace(@"RFInterconnectPanel.EnsureIdle");

            // Connect is reached only when the flag is clear, so repeated calls while connected
            // only trace.
            if (m_bConnected)
                return;
            Connect();

        }
        /// <summary>
        /// NO OPERATION: There is no configuration file associated with the RFIP
        /// </summary>
        /// <param name="ConfigurationFile">Not used</param>
        public bool LoadConfigurationFile(string ConfigurationFile)
        {
            return LoadConfigurationFile();
        }

        /// <summary>
        /// NO OPERATION: There is no configuration file associated with the RFIP
        /// </summary>
        public bool LoadConfigurationFile()
        {
            bool success = false;

            DLSMain.InstrumentAPITrace(@"RFInterconnectPanel.LoadConfigurationFile");
            success = true;

            return success;
        }

        private void UpdatePathLossAttenuation()
        {
        }
    }
}
