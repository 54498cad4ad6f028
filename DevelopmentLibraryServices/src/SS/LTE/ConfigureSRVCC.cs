/*
 * Holds an SRVCC on/off flag and SRVCC type for the LTE network emulator, and writes them to the
 * emulator's first MME when Commit runs. Each property setter marks its value dirty. Commit sends
 * only the dirty values and then clears their flags. The two-argument Commit sets both properties
 * and then runs the plain Commit, so both values are always sent. Any failure comes back as a
 * DLSException.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel.Design;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
    /// Configure SRVCC
    [Serializable]
    public class ConfigureSRVCC : BaseConfigurationStep
    {
        #region Enums
        /// <summary>
        ///SRVCC types
        /// </summary>
        public enum SRVCCTypeEnum
        {
            /// <summary>
            /// no srvcc
            /// </summary>
            SRVCCType_None = 0,
            /// <summary>
            /// cs only
            /// </summary>
            SRVCCType_CS_Only = 1,
            /// <summary>
            /// cs and ps
            /// </summary>
            SRVCCType_CSPS = 2,
        }
        #endregion

        #region References
        /// <summary>
        /// LTE object
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;
        #endregion

        #region Attributes
        /// <summary>
        /// Each value has its own dirty flag, which is set by the property setter. A second Commit
        /// with no property changes in between sends nothing.
        /// </summary>
        private bool m_SRVCCEnable;
        private bool m_SRVCCEnable_IsDirty;
        private SRVCCTypeEnum m_SRVCCType;
        private bool m_SRVCCType_IsDirty;
        #endregion

        #region Properties
        public bool SRVCCEnable { get { return m_SRVCCEnable; } set { m_SRVCCEnable = value; m_SRVCCEnable_IsDirty = true; } }
        public SRVCCTypeEnum SRVCCType { get { return m_SRVCCType; } set { m_SRVCCType = value; m_SRVCCType_IsDirty = true; } }
        #endregion

        #region Constructor
        public ConfigureSRVCC(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        #endregion

        #region Intialization and Configuration
        /// <summary>
        /// Initialize variables
        protected override void InitializeVars()
        {
            // Clearing the flags here means the defaults below are not sent on the first Commit.
            // The instrument keeps its own settings until a property is assigned.
            m_SRVCCType_IsDirty = false;
            m_SRVCCEnable_IsDirty = false;
            //defaults
            this.m_SRVCCEnable = false;
            this.m_SRVCCType = SRVCCTypeEnum.SRVCCType_CS_Only;
        }

        /// <summary>
        /// Commit SRVCC
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI obj;
                // The emulator is looked up again on every Commit, not cached.
                obj = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (m_SRVCCEnable_IsDirty)
                {
                    DLSLogging.Trace("set::eAA.CoreNetwork.MME[0].SRVCCSupportEnabled", m_SRVCCEnable);
                    // The flag is cleared only after the assignment succeeds. If the write throws,
                    // the flag stays set and the next Commit retries it.
                    obj.CoreNetwork.MME[0].SRVCCSupportEnabled = (Boolean)m_SRVCCEnable;
                    m_SRVCCEnable_IsDirty = false;
                }
                if (m_SRVCCType_IsDirty)
                {
                    DLSLogging.Trace("set::eAA.CoreNetwork.MME[0].SRVCCType", m_SRVCCType);
                    // The enum is converted by its underlying number (None 0, CS_Only 1, CSPS 2),
                    // so both enums must keep matching values.
                    obj.CoreNetwork.MME[0].SRVCCType = (SRVCCTypes)m_SRVCCType;
                    m_SRVCCType_IsDirty = false;
                }


                // Success is returned even when nothing was dirty and nothing was written.
                retVal = DLSResultEnum.DLS_SUCCESS;

                return retVal;
            }
            catch (Exception ex)
            {
                // Errors reach the caller as an exception, so the initial DLS_ERROR value is never
                // actually returned.
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Configure SRVCC
        /// <param name="SRVCCEnable"></param>
        /// <param name="SRVCCType"></param>
        public DLSResultEnum Commit(bool SRVCCEnable, SRVCCTypeEnum SRVCCType)
        {
            // Going through the setters marks both values dirty, even if they equal the current
            // ones.
            this.SRVCCEnable = SRVCCEnable;
            this.SRVCCType = SRVCCType;
            return Commit();
        }

        #endregion

    }
}
