using eAirAccess.API;
using eAirAccessInterfaces;
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Sets whether the eNodeB's TDD HARQ ACK/NACK feedback uses bundling or multiplexing.
    /// </summary>
    [Serializable,Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureTDDFeedBackMode:BaseConfigurationStep
    {
        #region Global Variable Declarations
        [NonSerialized]
        private eNodeB m_eNBRef;

        private int m_eNBIndex;
        private TDDAckNackFeedbackModeEnum m_FeedbackMode;
        private bool m_FeedbackMode_IsDirty;
        #endregion
        #region Enumerations
        /// <summary>
        /// Cast by numeric value to eAATDDAckNackFeedbackModeEnum, so the values 0 and 1 must match
        /// that enum.
        /// </summary>
        public enum TDDAckNackFeedbackModeEnum
        {
            eAATDDAckNackFeedbackMode_bundling = 0,
            eAATDDAckNackFeedbackMode_multiplexing = 1
        };
        #endregion

        #region Global property declarations
        public TDDAckNackFeedbackModeEnum TDDAckNackFeedbackMode
        {
            get
            {
                return this.m_FeedbackMode;
            }

            set
            {
                this.m_FeedbackMode = value;
                this.m_FeedbackMode_IsDirty = true;
            }
        }
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// This constructor method for the class ConfigureTDDFeedBackMode.
        /// </summary>
        public ConfigureTDDFeedBackMode(eNodeB instance)
        {
            // Store the parent class's reference to member variable
            // and instance number
            this.m_eNBRef = instance;
            this.m_eNBIndex = instance.eNodeBIndex;
            
            // Initialize values for class variables
            this.InitializeVars();
        }
        #endregion

        #region Overriden methods from base class
        /// <summary>
        /// This method initializes variables required for ConfigureTDDFeedBackMode class
        /// </summary>
        protected override void InitializeVars()
        {
            // Starts clean, unlike the DRX step, so a Commit without a prior set sends nothing.
            m_FeedbackMode = TDDAckNackFeedbackModeEnum.eAATDDAckNackFeedbackMode_bundling;
            
            // Make the dirty bits to false
            this.m_FeedbackMode_IsDirty = false;
        }

        /// <summary>
        /// This method is inherited from the base class. It sends the TDD ACK/NACK
        /// feedback mode to the instrument when it has been changed.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retRes = DLSResultEnum.DLS_ERROR;
            try
            {
                // Change the configuration only if any item is changed
                if (this.m_FeedbackMode_IsDirty)
                {
                    // Cleared before the send; if the write throws, the change is not retried.
                    this.m_FeedbackMode_IsDirty = false;

                    DLSMain.InstrumentAPITrace("TDDAckNackFeedbackModeEnum() m_FeedbackMode =" + m_FeedbackMode.ToString() +
                        ", And Set eNB ", this.m_eNBRef.eNodeBIndex);
                    eAirAccessAPI obj_eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    obj_eAA.LTE.eNodeB[this.m_eNBRef.eNodeBIndex].TDDAckNackFeedbackMode = (eAATDDAckNackFeedbackModeEnum)m_FeedbackMode;
                }
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }
            // Reached only when nothing threw, including when nothing was sent.
            retRes = DLSResultEnum.DLS_SUCCESS;
            return retRes;
        }
        #endregion  
    }
}
