/*
 * Holds three RRC connection reconfiguration settings for one eNodeB of the network emulator and
 * writes them to that eNodeB on Commit. Each setting has its own dirty flag, raised by its
 * setters; Commit sends only dirty settings and clears each flag before its write. InitializeVars
 * sets defaults and raises all three flags, so the first Commit after construction sends every
 * setting. EnableLayer3SendRLCReconfigration and DRXBindingEnabled are two views of one field and
 * share one flag, and MeasurementBindingEnabled is sent inverted.
 */
using System;
using eAirAccess.API;
using eAirAccessInterfaces; 
using DevelopmentLibraryServices.Instruments ;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Enable/Disable sending  RRCConnectionReconfiguration message to UE when the level3 RRC entity receives the RRCConnectionReconfigurationComplete message..
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    
    public class EnableLayer3SendRLCRecfg : BaseConfigurationStep
    {
        /// <summary>
        /// Read-write properties for specifying and determining enabled/disabled state of the RRC connection reconfiguration options.
        /// </summary>
        #region Public data members
        [NonSerialized] protected  bool m_EnableLayer3SendRLCRecfg;
        /// <summary>
        /// Shared by EnableLayer3SendRLCReconfigration and DRXBindingEnabled, so setting either one
        /// marks the underlying value for sending.
        /// </summary>
        protected bool m_EnableLayer3SendRLCRecfg_IsDirty=false;
        [Browsable(false)] 
        public bool EnableLayer3SendRLCReconfigration
        {
            get
            {
                return m_EnableLayer3SendRLCRecfg;
            }
            set
            {
                m_EnableLayer3SendRLCRecfg = value;
                m_EnableLayer3SendRLCRecfg_IsDirty = true;
            }
        }

        [Browsable(true)]
        [Description("Enable/Disable binding transmissions of RRC Connection Reconfiguration message items for DRX releated AND TTI bundling parameters with any other type parameters.")]
        public bool DRXBindingEnabled
        {
            get
            {
                // The inverse of the stored field: with the default true in the field,
                // DRXBindingEnabled reads false.
                return !m_EnableLayer3SendRLCRecfg;
            }
            set
            {
                m_EnableLayer3SendRLCRecfg = !value;
                m_EnableLayer3SendRLCRecfg_IsDirty = true;
            }
        }

        /// <summary>
        /// Commit sends the negation of this value to EnableImmediateRecfgforMeasurement, so the
        /// default false is written as true.
        /// </summary>
        protected bool m_MeasurementBindingEnabled;
        protected bool m_MeasurementBindingEnabled_IsDirty = false;
        [Browsable(true)]
        [Description("Enable/Disable binding transmissions of RRC Connection Reconfiguration message items for measurement releated parameters with any other type parameters.")]
        public bool MeasurementBindingEnabled
        {
            get
            {
                return m_MeasurementBindingEnabled;
            }
            set
            {
                m_MeasurementBindingEnabled = value;
                m_MeasurementBindingEnabled_IsDirty = true;
            }
        }

        protected bool m_IsNochangedFiledIncluded;
        protected bool m_IsNochangedFiledIncluded_IsDirty = false;
        [Browsable(false)]
        [Description("Enable/Disable measurement gap information included into RRCConnectionReconfiguration message in case of gap configuration without change.")]
        public bool IsNochangedFiledIncluded
        {
            get
            {
                return m_IsNochangedFiledIncluded;
            }
            set
            {
                m_IsNochangedFiledIncluded = value;
                m_IsNochangedFiledIncluded_IsDirty = true;
            }
        }
        #endregion Public data members

        protected eNodeB m_eNBRef;
        protected int m_eNBIndex;

        public EnableLayer3SendRLCRecfg(eNodeB instance)
        {
            m_eNBRef = instance;
            // The index is read here, so a null instance throws at construction; Commit reads the
            // index again from the eNodeB reference.
            m_eNBIndex = instance.eNodeBIndex;  
            InitializeVars();
        }
        /// <summary>
        /// Resets any data members in this class instance that may have been initialized with bogus values.
        /// </summary>
        #region Private Data Mmebers
        protected override void InitializeVars()
        {
            m_EnableLayer3SendRLCRecfg = true;
            m_MeasurementBindingEnabled = false;
            m_IsNochangedFiledIncluded = false;
            // Raising all flags here is what makes the first Commit push the defaults; without it,
            // a fresh instance would send nothing.
            SetDirtyBits(true);
        }

        #endregion Private Data Mmebers
        /// <summary>
        /// functions for manipulating/translating instance state/contents.
        /// </summary>
        #region Helper functions

        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Sets all three flags together; passing false means the next Commit sends nothing
            // until a property is set again.
            m_EnableLayer3SendRLCRecfg_IsDirty = DirtyBitState;
            m_MeasurementBindingEnabled_IsDirty = DirtyBitState;
            m_IsNochangedFiledIncluded_IsDirty = DirtyBitState;
        }
        #endregion Helper functions
        /// <summary>
        /// Commits modifications to instance data, queued operations and to validate any or all curated state.
        /// </summary>
        /// <returns>Returns the Commit() operation status. '0' == success, other for failure.</returns>
        #region Functional API
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = new DLSResultEnum();
            result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccessAPI eAA_obj;

                if (m_EnableLayer3SendRLCRecfg_IsDirty == true)
                {
                    // Each flag is cleared before its write, so if the write throws, the next
                    // Commit does not resend that setting unless it is set again.
                    m_EnableLayer3SendRLCRecfg_IsDirty = false;
                    // The logged value is the DRXBindingEnabled view, while the instrument
                    // receives the stored field.
                    DLSMain.InstrumentAPITrace("MeasurementBindingEnabled =" + (!m_EnableLayer3SendRLCRecfg).ToString());
                    // The emulator is looked up inside each dirty branch, so a Commit with no
                    // dirty settings never touches the instrument.
                    eAA_obj = ((CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAA_obj.LTE.eNodeB[m_eNBRef.eNodeBIndex].EnableL3SendRrcRecfg = m_EnableLayer3SendRLCRecfg;

                }

                if (m_MeasurementBindingEnabled_IsDirty == true)
                {
                    m_MeasurementBindingEnabled_IsDirty = false;
                    DLSMain.InstrumentAPITrace("MeasurementBindingEnabled =" + m_MeasurementBindingEnabled.ToString());
                    eAA_obj = ((CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAA_obj.LTE.eNodeB[m_eNBRef.eNodeBIndex].EnableImmediateRecfgforMeasurement = !m_MeasurementBindingEnabled;

                }

                if (m_IsNochangedFiledIncluded_IsDirty == true)
                {
                    m_IsNochangedFiledIncluded_IsDirty = false;
                    DLSMain.InstrumentAPITrace("_IsNochangedFiledIncluded =" + m_IsNochangedFiledIncluded.ToString());
                    eAA_obj = ((CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAA_obj.LTE.eNodeB[m_eNBRef.eNodeBIndex].NoChangeFieldofRRCConnReconfigIncluded = m_IsNochangedFiledIncluded;

                }
            }

            catch (System.Exception e)
            {

                // Every failure reaches the caller as a DLSException, so whenever Commit returns,
                // it returns DLS_SUCCESS. A failure in one branch skips the writes after it.
                throw new DLSException(e);
            }
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }
        #endregion Functional API
    }
}
