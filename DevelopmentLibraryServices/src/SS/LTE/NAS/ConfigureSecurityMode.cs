using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// Represents the configuration per UE Security Capability, for S1-AP communications
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class UESecurityCapability : BaseConfigurationStep
    {
        private bool m_UESecCapInversionEnabled;
        /// <summary>
        /// Set by the InversionEnabled setter even when the value is unchanged, so assigning the
        /// same value still writes it on the next Commit.
        /// </summary>
        private bool m_UESecCapInversionEnabled_IsDirty;

        /// <summary>
        /// Get/set the UE Security Capability Inversion Enabled flag for S1-AP communications
        /// </summary>
        public bool InversionEnabled
        {
            get { return m_UESecCapInversionEnabled; }
            set { m_UESecCapInversionEnabled = value; m_UESecCapInversionEnabled_IsDirty = true; }
        }

        /// <summary>
        /// The creation of this variable is necessary as it represents
        /// the link to the parent class instance.  
        /// </summary>
        [NonSerialized]
        internal NAS NASRef = null;

        /// <summary>
        /// Constructor for the UESecurityCapability class
        /// </summary>
        public UESecurityCapability(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Initiates the variables in this instance of the class on first run only,
        /// all other default settings are performed by the DLS.  This sub-routine
        /// is also called by the DLS when the ResetPlaform method is called
        /// </summary>
        protected override void InitializeVars()
        {
            m_UESecCapInversionEnabled = false;
            // All flags are marked dirty so the first Commit writes the default of false to the
            // emulator.
            SetDirtyBits(true);
        }
		
        /// <summary>
        /// Sets the state of the DirtyBits (for all variables in the class)
        /// </summary>
        /// <param name="DirtyBitState">State to set all variables to</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_UESecCapInversionEnabled_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits the configuration changes (changed since the last commit) to the instruments
        /// </summary>
        /// <returns>Succeeded if all configuration elements were successful, otherwise, failed</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // Reference the eAirAccessAPI instance
                eAirAccessAPI eAA = (eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);

                if (m_UESecCapInversionEnabled_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.MME[0].UESecurityCapabilityInversionEnabled", m_UESecCapInversionEnabled);

                    // Call API command
                    eAA.CoreNetwork.MME[0].UESecurityCapabilityInversionEnabled = m_UESecCapInversionEnabled;

                    // Clear the dirty bit
                    m_UESecCapInversionEnabled_IsDirty = false;
                }
                                
                dlsResult = DLSResultEnum.DLS_SUCCESS;
                return dlsResult;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in UESecurityCapability Commit", e.Message);
                // The new exception keeps only the message, so the original type and stack trace
                // are lost to callers.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Commits the configuration changes (changed since the last commit) to the instruments
        /// </summary>
        /// <param name="InversionEnabled">The UE Security Capability Inversion Enabled flag</param>
        /// <returns>Succeeded if all configuration elements were successful, otherwise, failed</returns>
        public DLSResultEnum Commit(bool InversionEnabled)
        {
            // Goes through the property so the dirty bit is set and the value is always sent.
            this.InversionEnabled = InversionEnabled;
            return Commit();
        }
    }//class UESecurityCapability

    /// <summary>
    /// Configures the UE Security Capability for S1-AP communications
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    public class ConfigureSecurityModeCommand : UESecurityCapability
    {
        /// <summary>
        /// The constructor for the ConfigureSecurityModeCommand control
        /// </summary>
        /// <param name="instance">The instance of the NAS class for the step</param>
        public ConfigureSecurityModeCommand(NAS instance) : base(instance)
        {   //sets the NASRef (parent)
            // The base constructor has already set NASRef and run InitializeVars.
            NASRef = instance;
        }
    }//ConfigureSecurityModeCommand
}
