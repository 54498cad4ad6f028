/*
 * Holds three CSFB settings for the emulator's first MME and sends them to the instrument on
 * Commit. Each property setter stores its value and marks the set dirty. Commit looks up the
 * network emulator, and only when the dirty flag is set does it call ConfigureCSFBProcedure on
 * MME[0] with all three values, then clear the flag. The two Commit overloads assign all three
 * properties and then run the plain Commit, so they always send. A fresh instance is not dirty, so
 * committing it before any property is set sends nothing.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

using eAirAccessInterfaces;
using eAirAccess;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// API to configure CSFB parameters for eNodeB.
    /// </summary>

    [ClassInterface(ClassInterfaceType.AutoDual)] 
    [Serializable]
    public class ConfigureCSFBProcedure : BaseConfigurationStep
    {

        /// <summary>
        /// Lists enumerations of the handover targets.
        /// </summary>
        #region Enumerations
        public enum HandoverTargetIdEnum : int
        {
            /// <summary>
            /// Commit converts these to the instrument's enum by numeric value, so the numbers
            /// here, not the names, are what the instrument receives.
            /// </summary>
            HandoverTarget_LTE_cell1 = 1,
            HandoverTarget_LTE_cell2 = 2,
            HandoverTarget_UTRAN_NodeB1_Cell1 = 3,
            HandoverTarget_UTRAN_NodeB1_Cell2 = 4,
            HandoverTarget_UTRAN_NodeB2_Cell1 = 5,
            HandoverTarget_UTRAN_NodeB2_Cell2 = 6,
            HandoverTarget_UTRAN_NodeB3_Cell1 = 7,
            HandoverTarget_UTRAN_NodeB3_Cell2 = 8,
            HandoverTarget_eHRPD_sector1 = 11,
            HandoverTarget_eHRPD_sector2 = 12,
            HandoverTarget_1XRTT_bts1 = 13,
            HandoverTarget_1XRTT_bts2 = 14,
            HandoverTarget_NotApplicable = 99,
        }

        #endregion enumerations.
        /// <summary>
        /// All class instance constructors & initializers,
        /// Dispose, Dispose(bool) and the destructor.
        /// </summary>
        #region Constructors
        [NonSerialized] 
        internal LTE LTERef;
        /// <summary>
        /// The LTE reference is dereferenced on every Commit to reach the platform's instruments,
        /// so it must not be null.
        /// </summary>
        public ConfigureCSFBProcedure(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        #endregion Constructors

        /// <summary>
        /// Learn the environment.
        /// </summary>
        #region Inspectors

        public bool PSHOSupported
        {
            get
            {
                return m_SupportPSHO;
            }
            set
            {
                m_SupportPSHO = value;
                // Any assignment marks the whole set dirty, even one that repeats the current
                // value, so the next Commit resends all three settings.
                m_CSFBParams_IsDirty = true;
            }
        }
        public short UARFCNForRedirect
        {
            get
            {
                return m_UARFCNForRedirect;
            }
            set
            {
                m_UARFCNForRedirect = value;
                m_CSFBParams_IsDirty = true;
            }

        }
        public HandoverTargetIdEnum UTRANCellIDForHO
        {
            get
            {
                return m_UTRANCellIDForHO;
            }
            set
            {
                m_UTRANCellIDForHO = value;
                m_CSFBParams_IsDirty = true;

            }

        }

        #endregion

        /// <summary>
        /// Resets any data members in this class instance that may have been initialized with bogus values.
        /// </summary>
        #region Private Data Members

        private bool m_SupportPSHO;
        private short m_UARFCNForRedirect;
        private HandoverTargetIdEnum m_UTRANCellIDForHO;
        private bool m_CSFBParams_IsDirty;

        protected override void InitializeVars()
        {
            m_SupportPSHO = false;
            // These defaults apply until a setter is called; because the dirty flag starts false,
            // Commit alone never sends them.
            m_UARFCNForRedirect = 9800;
            m_UTRANCellIDForHO = HandoverTargetIdEnum.HandoverTarget_UTRAN_NodeB1_Cell1;
            m_CSFBParams_IsDirty = false;
        }

        #endregion Private Data Members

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
                eAirAccessAPI eAA_obj = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // The emulator object is fetched before this check, so the lookup happens on every
                // Commit even when nothing is sent.
                if (this.m_CSFBParams_IsDirty == true)
                {
                    DLSLogging.Trace("set::eAA.CoreNetwork.MME[0].ConfigureCSFBProcedure",
                        this.m_SupportPSHO, this.m_UARFCNForRedirect, this.m_UTRANCellIDForHO);

                    eAA_obj.CoreNetwork.MME[0].ConfigureCSFBProcedure(
                        m_SupportPSHO,
                        m_UARFCNForRedirect,
                        (eAirAccessInterfaces.LTE.HandoverTargetIdEnum)m_UTRANCellIDForHO);
                    // Cleared only after the call returns; if the call throws, the flag stays set
                    // and the next Commit tries again.
                    this.m_CSFBParams_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
                return result;
            }
            catch (System.Exception e)
            {
                // Any failure, including the instrument lookup, reaches the caller as a
                // DLSException, so the DLS_ERROR set above is never returned.
                throw new DLSException(e);
            }

        }
        public DLSResultEnum Commit(bool PSHOSupported, short UARFCNForRedirect, short UTRANCellID)
        {
            this.PSHOSupported = PSHOSupported;
            // The number is cast without a range check: 3 becomes
            // HandoverTarget_UTRAN_NodeB1_Cell1, while a value with no named member, such as 9,
            // still casts without error.
            this.UTRANCellIDForHO = (HandoverTargetIdEnum)UTRANCellID;
            this.UARFCNForRedirect = UARFCNForRedirect;
            return this.Commit();
        }
        public DLSResultEnum Commit(bool PSHOSupported, short UARFCNForRedirect, HandoverTargetIdEnum UTRANCellID)
        {
            this.PSHOSupported = PSHOSupported;
            this.UTRANCellIDForHO = UTRANCellID;
            this.UARFCNForRedirect = UARFCNForRedirect;
            return this.Commit();
        }
        #endregion Functional API

    }
}
