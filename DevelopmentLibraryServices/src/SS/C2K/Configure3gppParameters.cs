////////////////////////////////////////////////////////////////////////////////////////////////////
//                              C2K - Configure3gppParameters
////////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.C2K
{
    /****************Configure3gppParameters*************
     *
     * DLS C2K Command : Configure3gppParameters
     * eAA Mapping
     * IAAAuth.AKAPrimeSecret = SharedSecret
     * IAAAuth.EAPAKAPrimeOperatorVariant = OperatorVariantAlgorithmField
     * IAAAuth.AKAPrimeInitialSequence = InitialSequenceNumber
     * IAAAuth.ConfigureEAPNAI = MCC,MNC,MSIN
     * IAAAuth.EAPAKAAlgorithm = EAPAKAAuthenticationAlgorithm (operator choice between Test or MileNage)
     * 
     * ***************************************************/
    [System.Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Configure3gppParameters : BaseConfigurationStep
    {
        #region private attributes
        /// <summary>
        /// Gives access to DLSRef for every instrument lookup; it is not serialized, so a
        /// deserialized instance has no reference until one is set.
        /// </summary>
        [NonSerialized]
        internal C2K C2KRef = null;

        /// <summary>
        /// Values are passed to the driver as given; nothing here checks their length or format.
        /// </summary>
        private string m_SharedSecret = null;
        private string m_OperatorVariantAlgorithmField = null;
        private string m_InitialSequenceNumber = null;
        private string m_MCC = null;
        private string m_MNC = null;
        private string m_MSIN = null;
        private EAPAKAAuthenticationAlgorithmEnum m_EAPAKAAuthenticationAlgorithm = EAPAKAAuthenticationAlgorithmEnum.MileNage;
        #endregion

        #region public enums
        /// <summary>
        /// Commit maps MileNage to the driver's Milenage constant and Test to its Test constant; no
        /// other value is sent.
        /// </summary>
        public enum EAPAKAAuthenticationAlgorithmEnum
        {
            MileNage = 0,
            Test = 1,
        }
        #endregion

        #region public properties
        /// <summary>
        /// Every setter marks its group dirty even when the value is unchanged, so the next Commit
        /// writes it to the instrument again.
        /// </summary>
        public string SharedSecret
        {
            get { return m_SharedSecret; }
            set { m_SharedSecret = value; m_SharedSecret_IsDirty = true; }
        }

        public string OperatorVariantAlgorithmField
        {
            get { return m_OperatorVariantAlgorithmField; }
            set { m_OperatorVariantAlgorithmField = value; m_OperatorVariantAlgorithmField_IsDirty = true; }
        }

        public string InitialSequenceNumber
        {
            get { return m_InitialSequenceNumber; }
            set { m_InitialSequenceNumber = value; m_InitialSequenceNumber_IsDirty = true; }
        }

        /// <summary>
        /// MCC, MNC and MSIN share one dirty flag and are sent together: setting only MNC to "02"
        /// makes the next Commit call ConfigureEAPNAI with the current MCC, "02" and the current
        /// MSIN.
        /// </summary>
        public string MCC
        {
            get { return m_MCC; }
            set { m_MCC = value; m_NAIParams_IsDirty = true; }
        }

        public string MNC
        {
            get { return m_MNC; }
            set { m_MNC = value; m_NAIParams_IsDirty = true; }
        }

        public string MSIN
        {
            get { return m_MSIN; }
            set { m_MSIN = value; m_NAIParams_IsDirty = true; }
        }

        public EAPAKAAuthenticationAlgorithmEnum EAPAKAAuthenticationAlgorithm
        {
            get { return m_EAPAKAAuthenticationAlgorithm; }
            set { m_EAPAKAAuthenticationAlgorithm = value; m_EAPAKAAuthenticationAlgorithm_IsDirty = true; }
        }

        #endregion

        #region Dirty bit
        /// <summary>
        /// One flag per write group; Commit sends only flagged groups and clears each flag it
        /// handles.
        /// </summary>
        private bool m_SharedSecret_IsDirty;
        private bool m_OperatorVariantAlgorithmField_IsDirty;
        private bool m_InitialSequenceNumber_IsDirty;
        private bool m_NAIParams_IsDirty;
        private bool m_EAPAKAAuthenticationAlgorithm_IsDirty;
        #endregion


        public Configure3gppParameters(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Loads the default values and marks all five groups dirty, so the first Commit of a new
        /// instance writes every group.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SharedSecret = "11111111111111111111111111111111";
            m_OperatorVariantAlgorithmField = "22222222222222222222222222222222";
            m_InitialSequenceNumber = "00000000001";
            m_MCC = "010";
            m_MNC = "01";
            m_MSIN = "3333333333";
            m_EAPAKAAuthenticationAlgorithm = EAPAKAAuthenticationAlgorithmEnum.MileNage;
            SetDirtyBits(true);
        }

        /// <summary>
        /// True forces the next Commit to resend all five groups; false makes Commit skip them all,
        /// treating the current values as already applied.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SharedSecret_IsDirty = DirtyBitState;
            m_OperatorVariantAlgorithmField_IsDirty = DirtyBitState;
            m_InitialSequenceNumber_IsDirty = DirtyBitState;
            m_NAIParams_IsDirty = DirtyBitState;
            m_EAPAKAAuthenticationAlgorithm_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Writes the dirty groups in a fixed order: shared secret, operator variant, initial
        /// sequence number, NAI parameters, then algorithm. For each group, the 8100 B-series
        /// platform goes through the E2010 wrapper helpers below, and every other platform sets the
        /// matching AAAuth member on the SR3452 handle.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum lReturnValue = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain DLSRef = C2KRef.DLSRef;
                // The SR3452 handle is fetched and must be non-null before any group is written,
                // on every platform, even though the 8100 B-series branches do not use it.
                object hAirAccess = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                if (hAirAccess == null)
                    throw new System.Exception("Could not get valid Instrument Handle ");

                if (m_SharedSecret_IsDirty)
                {
                    // The flag is cleared before the write. If the write throws, this group is not
                    // retried by the next Commit, while the groups after it keep their flags and
                    // are sent then. The same holds for the next three groups.
                    m_SharedSecret_IsDirty = false;
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetSharedSecretViaEairAccessWrapper();
                    else
                        ((IAirAccessAPI)hAirAccess).AAAuth.AKAPrimeSecret = m_SharedSecret;
                }

                if (m_OperatorVariantAlgorithmField_IsDirty)
                {
                    m_OperatorVariantAlgorithmField_IsDirty = false;
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetOperatorVariantAlgorithmFieldViaEairAccessWrapper();
                    else
                        ((IAirAccessAPI)hAirAccess).AAAuth.EAPAKAPrimeOperatorVariant = m_OperatorVariantAlgorithmField;
                }

                if (m_InitialSequenceNumber_IsDirty)
                {
                    m_InitialSequenceNumber_IsDirty = false;
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetInitialSequenceNumberViaEairAccessWrapper();
                    else
                        ((IAirAccessAPI)hAirAccess).AAAuth.AKAPrimeInitialSequence = m_InitialSequenceNumber;
                }

                if (m_NAIParams_IsDirty)
                {
                    m_NAIParams_IsDirty = false;
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetNAIParamsViaEairAccessWrapper();
                    else
                        ((IAirAccessAPI)hAirAccess).AAAuth.ConfigureEAPNAI(m_MCC, m_MNC, m_MSIN);
                }

                if (m_EAPAKAAuthenticationAlgorithm_IsDirty)
                {
                    // Unlike the groups above, this flag is cleared only after the write, so a
                    // failed write leaves the algorithm dirty for the next Commit.
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        SetEAPAKAAuthenticationAlgorithmViaEairAccessWrapper();
                    }
                    else
                    {
                        // A value other than MileNage or Test sends nothing, yet the flag is still
                        // cleared at the end.
                        if (EAPAKAAuthenticationAlgorithm == EAPAKAAuthenticationAlgorithmEnum.MileNage)
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.AAA.EAPAKAAlgorithm", EAPAKAAuthenticationAlgorithm);
                            ((IAirAccessAPI)hAirAccess).AAAuth.EAPAKAAlgorithm = AAEAPAKAAlgorithmEnum.AAEAPAKAAlgoMilenage;
                        }
                        else if (EAPAKAAuthenticationAlgorithm == EAPAKAAuthenticationAlgorithmEnum.Test)
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.AAA.EAPAKAAlgorithm", EAPAKAAuthenticationAlgorithm);
                            ((IAirAccessAPI)hAirAccess).AAAuth.EAPAKAAlgorithm = AAEAPAKAAlgorithmEnum.AAEAPAKAAlgoTest;
                        }
                    }
                    m_EAPAKAAuthenticationAlgorithm_IsDirty = false;
                }

                lReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure, including a missing handle, reaches the caller as a DLSException,
                // so the method either returns DLS_SUCCESS or throws.
                throw new DLSException(e);
            }
            return lReturnValue;
        }

        #region For C1-B internal api
        /// <summary>
        /// Each helper looks up the E2010 instrument on the selected platform, casts it to
        /// CeAirAccess, traces the call and sets one CoreNetwork.AAA member; the cast throws if
        /// that instrument is of another type.
        /// </summary>
        private void SetSharedSecretViaEairAccessWrapper()
        {
            CeAirAccess eA = (CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;

            DLSMain.InstrumentAPITrace("Set::eAA.CoreNetwork.AAA.AKAPrimeSecret", m_SharedSecret);
            eAA.CoreNetwork.AAA.AKAPrimeSecret = m_SharedSecret;
        }

        private void SetOperatorVariantAlgorithmFieldViaEairAccessWrapper()
        {
            CeAirAccess eA = (CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;

            DLSMain.InstrumentAPITrace("Set::eAA.CoreNetwork.AAA.EAPAKAPrimeOperatorVariant", m_OperatorVariantAlgorithmField);
            eAA.CoreNetwork.AAA.EAPAKAPrimeOperatorVariant = m_OperatorVariantAlgorithmField;
        }

        private void SetInitialSequenceNumberViaEairAccessWrapper()
        {
            CeAirAccess eA = (CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;

            DLSMain.InstrumentAPITrace("Set::eAA.CoreNetwork.AAA.AKAPrimeInitialSequence", m_InitialSequenceNumber);
            eAA.CoreNetwork.AAA.AKAPrimeInitialSequence = m_InitialSequenceNumber;
        }

        private void SetNAIParamsViaEairAccessWrapper()
        {
            CeAirAccess eA = (CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;

            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.AAA.ConfigureEAPNAI", m_MCC, m_MNC, m_MSIN);
            // The three NAI parts are always written in one call, matching their shared dirty
            // flag.
            eAA.CoreNetwork.AAA.ConfigureEAPNAI(m_MCC, m_MNC, m_MSIN);
        }

        private void SetEAPAKAAuthenticationAlgorithmViaEairAccessWrapper()
        {
            CeAirAccess eA = (CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;

            // Same enum mapping as the non-B-series branch of Commit; other values leave the
            // instrument unchanged.
            if (EAPAKAAuthenticationAlgorithm == EAPAKAAuthenticationAlgorithmEnum.MileNage)
            {
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.AAA.EAPAKAAlgorithm", EAPAKAAuthenticationAlgorithm);
                eAA.CoreNetwork.AAA.EAPAKAAlgorithm = AAEAPAKAAlgorithmEnum.AAEAPAKAAlgoMilenage;
            }
            else if (EAPAKAAuthenticationAlgorithm == EAPAKAAuthenticationAlgorithmEnum.Test)
            {
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.AAA.EAPAKAAlgorithm", EAPAKAAuthenticationAlgorithm);
                eAA.CoreNetwork.AAA.EAPAKAAlgorithm = AAEAPAKAAlgorithmEnum.AAEAPAKAAlgoTest;
            }
        }
        #endregion

        #region Overloads
        // Overload function
        public DLSResultEnum Commit(string SharedSecret, string OperatorVariantField, string InitialSequenceNumber)
        {
            // The three setters mark their groups dirty; NAI parameters and algorithm are sent
            // only if they are already dirty from earlier sets, InitializeVars or
            // SetDirtyBits(true).
            this.SharedSecret = SharedSecret;
            this.OperatorVariantAlgorithmField = OperatorVariantField;
            this.InitialSequenceNumber = InitialSequenceNumber;
            return Commit();
        }

        // Overload function
        public DLSResultEnum Commit(string SharedSecret, string OperatorVariantField, string InitialSequenceNumber, string MCC, string MNC, string MSIN)
        {
            this.SharedSecret = SharedSecret;
            this.OperatorVariantAlgorithmField = OperatorVariantField;
            this.InitialSequenceNumber = InitialSequenceNumber;
            // Adds the NAI parameters to the forced groups; the algorithm is still sent only when
            // it is already dirty.
            this.MCC = MCC;
            this.MNC = MNC;
            this.MSIN = MSIN;
            return Commit();
        }

        // Overload function
        public DLSResultEnum Commit(string SharedSecret, string OperatorVariantField, string InitialSequenceNumber, string MCC, string MNC, string MSIN, EAPAKAAuthenticationAlgorithmEnum _EAPAKAAuthenticationAlgorithm)
        {
            this.SharedSecret = SharedSecret;
            this.OperatorVariantAlgorithmField = OperatorVariantField;
            this.InitialSequenceNumber = InitialSequenceNumber;
            this.MCC = MCC;
            this.MNC = MNC;
            this.MSIN = MSIN;
            // With all five setters called, every group is dirty and Commit writes all of them.
            this.EAPAKAAuthenticationAlgorithm = _EAPAKAAuthenticationAlgorithm;
            return Commit();
        }
        #endregion
    }
}
