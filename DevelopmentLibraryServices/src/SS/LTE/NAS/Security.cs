/*
 * Holds the NAS security settings for an LTE emulation: an enable flag plus a ciphering and an
 * integrity algorithm. Each property setter marks the settings dirty, and Commit sends all three
 * to the network emulator's MME in one ConfigureNASSecurity call, but only when something is
 * dirty. Before touching the instrument, Commit asks the selected platform whether the emulator is
 * present, and returns success if it is not. The three-argument Commit assigns through the setters
 * and then reuses the same path.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Security : BaseConfigurationStep
    {
        /// <summary>
        /// Back-reference that Commit follows through LTERef and DLSRef to reach the selected
        /// platform. Because it is NonSerialized, it is not restored by deserialization and must be
        /// set again before Commit is called.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef = null;

        /// <summary>
        /// The values are cast by number to the eAirAccess API's SecurityAlgorithmEnum in Commit,
        /// so 0, 1 and 2 must match that enum's numbering.
        /// </summary>
        public enum LTENASSecurityAlgorithmEnum
        {
            SecurityAlgorithm_Null = 0,
            SecurityAlgorithm_SNOW_3G,
            SecurityAlgorithm_AES
        }

        #region NAS Security

        private bool m_Enabled;
        public bool Enable
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
                m_NASSecurity_IsDirty = true;
            }
        }

        private LTENASSecurityAlgorithmEnum m_CipheringAlgorithm;
        public LTENASSecurityAlgorithmEnum CipheringAlgorithm
        {
            get
            {
                return m_CipheringAlgorithm;
            }
            set
            {
                m_CipheringAlgorithm = value;
                m_NASSecurity_IsDirty = true;
            }
        }

        private LTENASSecurityAlgorithmEnum m_IntegrityAlgorithm;
        public LTENASSecurityAlgorithmEnum IntegrityAlgorithm
        {
            get
            {
                return m_IntegrityAlgorithm;
            }
            set
            {
                m_IntegrityAlgorithm = value;
                m_NASSecurity_IsDirty = true;
            }
        }
        /// <summary>
        /// Shared by all three setters and cleared in Commit, so one Commit sends every change made
        /// since the last send.
        /// </summary>
        private bool m_NASSecurity_IsDirty;
        #endregion

        public Security(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Defaults are enabled, Null ciphering and SNOW_3G integrity, with the dirty flag set so
        /// the first Commit sends them even if no property was assigned.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Enabled = true;
            m_CipheringAlgorithm = LTENASSecurityAlgorithmEnum.SecurityAlgorithm_Null;
            m_IntegrityAlgorithm = LTENASSecurityAlgorithmEnum.SecurityAlgorithm_SNOW_3G;

            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_NASSecurity_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence");
            // The cast assumes the selected platform is a C8100_BSeries, otherwise it throws
            // InvalidCastException.
            if (!((C8100_BSeries)NASRef.LTERef.DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE])
            {
                // Not Applicable.
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Warning - Unable to configure NAS Security, Instrument not present");
                // The dirty flag is left set, so the pending settings are sent by a later Commit
                // once the instrument is present.
                return DLSResultEnum.DLS_SUCCESS;
            }

            eAirAccess.API.eAirAccessAPI APIPtr = ((CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            // Fixed at 0, so only the first MME is configured.
            int MMEID = 0;


            if (m_NASSecurity_IsDirty == true)
            {
                // The flag is cleared before the API call, so if ConfigureNASSecurity throws, the
                // change is not resent unless a setter or SetDirtyBits marks it dirty again.
                m_NASSecurity_IsDirty = false;
                DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + MMEID.ToString() + "].ConfigureNASSecurity", m_CipheringAlgorithm.ToString(), m_IntegrityAlgorithm.ToString(), m_Enabled.ToString());
                APIPtr.CoreNetwork.MME[MMEID].ConfigureNASSecurity(m_Enabled, (eAirAccess.API.eAirAccessAPI.CONFIGURATION_CONSTANTS.SecurityAlgorithmEnum)m_CipheringAlgorithm, (eAirAccess.API.eAirAccessAPI.CONFIGURATION_CONSTANTS.SecurityAlgorithmEnum)m_IntegrityAlgorithm);
            }

            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }

        /// <summary>
        /// Assigning through the properties rather than the fields sets the dirty flag, so these
        /// values are always sent if the instrument is present.
        /// </summary>
        public DLSResultEnum Commit(LTENASSecurityAlgorithmEnum CipheringAlgorithm, LTENASSecurityAlgorithmEnum IntegrityAlgorithm, bool Enable)
        {
            this.CipheringAlgorithm = CipheringAlgorithm;
            this.IntegrityAlgorithm = IntegrityAlgorithm;
            this.Enable = Enable;
            return Commit();
        }

    }

    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureSecurityParameters : Security
    {
        public ConfigureSecurityParameters(NAS instance) : base(instance)
        {
            NASRef = instance;
        }
    }
}
