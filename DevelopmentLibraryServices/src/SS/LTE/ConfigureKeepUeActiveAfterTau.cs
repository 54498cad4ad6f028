/*
 * Holds one MME setting, whether the emulator keeps the UE active after a tracking area update,
 * and writes it to the network emulator on Commit. The property setter stores the value and marks
 * it dirty. Commit writes it to the first MME through eAirAccess only when dirty, then clears the
 * flag. The constructor marks the value dirty, so the first Commit always sends the default of
 * disabled.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE
{
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    Serializable,
    Browsable(true)]
    public class ConfigureKeepUeActiveAfterTau : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;
        #region Enumerations
        /// <summary>
        /// These numeric values are what Commit sends after a cast to short: 0 to disable, 1 to
        /// enable.
        /// </summary>
        public enum MMEUEContextSetupRequestEnum
        {
            INITIALIZE_UE_CONTEXT_SETUP_DISABLE     = 0, 
            INITIALIZE_UE_CONTEXT_SETUP_ENABLE      = 1
        };
        #endregion

        #region Global Variable Declarations
        private MMEUEContextSetupRequestEnum m_MMEUEContextSetupRequestType;
        private bool m_MMEUEContextSetupRequestType_IsDirty;
        #endregion
        #region Global property declrations
        /// <summary>
        /// Specifies whether the MME keeps the UE active after a tracking area update.
        /// </summary>
        public MMEUEContextSetupRequestEnum MMEUEContextSetupRequestType
        {
            get
            {
                return this.m_MMEUEContextSetupRequestType;
            }
            set
            {
                this.m_MMEUEContextSetupRequestType = value;
                this.m_MMEUEContextSetupRequestType_IsDirty = true;
            }
        }

        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// This constructor method for the class ConfigureKeepUeActiveAfterTau.
        /// </summary>
        public ConfigureKeepUeActiveAfterTau(LTE instance)
        {
            // Store the parent class's reference to member variable
            this.LTERef = instance;
            // Initialize values for class variables
            this.InitializeVars();
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method initializes variables required for ConfigureKeepUeActiveAfterTau class
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_MMEUEContextSetupRequestType = MMEUEContextSetupRequestEnum.INITIALIZE_UE_CONTEXT_SETUP_DISABLE;
            this.SetDirtyBits(true);
        }
        /// <summary>
        /// This is the only dirty flag in the class; passing true forces the next Commit to resend
        /// the value even if it has not changed.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_MMEUEContextSetupRequestType_IsDirty = DirtyBitState;
        }
        #endregion

        #region Methods Inherited From Base Class

        /// <summary>
        /// This Commit method reads all global variables of this class and sends command
        /// to the instrument for configuration.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            
            try
            {
                eAirAccessAPI obj_eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC,
                    "m_MMEUEContextSetupRequestType, m_MMEUEContextSetupRequestType_IsDirty : ",
                    this.m_MMEUEContextSetupRequestType, this.m_MMEUEContextSetupRequestType_IsDirty);

                // The flag is cleared only after the assignment succeeds, so if the write throws,
                // the next Commit tries again.
                if (this.m_MMEUEContextSetupRequestType_IsDirty)
                {
                    // Only MME index 0 is configured.
                    obj_eAA.CoreNetwork.MME[0].KeepUeActiveAfterTau = (short)this.m_MMEUEContextSetupRequestType;
                    this.m_MMEUEContextSetupRequestType_IsDirty = false;
                }

                // Success is reported whether or not anything was written.
                result= DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception err)
            {
                // Any exception, including a failed instrument lookup or cast, is wrapped in
                // DLSError.
                throw new DLSError(err);
            }
            return result;
        }

     
        #endregion
    }
}
