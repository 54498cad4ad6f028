using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// Activates the dedicated bearer (DedicatedBearer.Activate); the base of
    /// InitiateDedicatedBearerActivation, the counterpart of DeactivateDedicatedBearer.
    /// </summary>
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    Serializable,
    System.ComponentModel.Browsable(false),
    System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
    ]
    public class ActivateDedicatedBearer : BaseActionStep
    {
        /// <summary>
        /// Not serialized, so a deserialized step has a null DedBearerRef. Invoke then fails inside
        /// its try and surfaces as a DLSException.
        /// </summary>
        [NonSerialized]
        internal DedicatedBearer DedBearerRef;

        /// <summary>
        /// The step takes no parameters, so there is nothing to reset.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        public ActivateDedicatedBearer(DedicatedBearer instance)
        {
            DedBearerRef = instance;
            // Runs after the reference is stored, so an override here could already use
            // DedBearerRef.
            InitializeVars();
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                // The bearer reaches the emulator through its PDN, the core network and DLSMain. A
                // null link in that chain, or an instrument entry of another type, throws here and
                // is wrapped below.
                eAirAccessAPI oAirAccessAPI = ((CeAirAccess)DedBearerRef.PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Traced before the call, so the log records the attempted path even when Activate
                // throws.
                DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0]." +
                                          "PDN[" + DedBearerRef.PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + DedBearerRef.DedicatedBearerIndex.ToString() + "].Activate");
                // Only the first PGW is addressed. The PDN and bearer indices are taken from the
                // model objects as they stand.
                oAirAccessAPI.CoreNetwork.PGW[0].
                    PDN[DedBearerRef.PDNRef.PDNIndex].DedicatedBearer[DedBearerRef.DedicatedBearerIndex].Activate();
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is carried into the DLSException text.
                throw new DLSException("Error occurred during ActivateDedicatedBearer.Invoke() " + ex.Message);
            }
            // Reached only when Activate returned without throwing. The bearer's resulting state
            // is not read back.
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    /// <summary>
    /// Exposed by CoreNetwork.ConfigureDifferentUEIPaddress; nothing sets members on it.
    /// </summary>
    [Serializable]
    public class ConfigureDifferentUEIPaddress : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so CNRef is null after deserialization.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork CNRef;

        public ConfigureDifferentUEIPaddress(CoreNetwork instance)
        {
            CNRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// Exposed by GGSN.ConfigureAPNBehavior; nothing sets members on it.
    /// </summary>
    [Serializable]
    public class ConfigureAPNBehavior : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so DLSRef is null after deserialization.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        public ConfigureAPNBehavior(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// Reads the ePDG PDN disconnect result (Result_ePDGPDNDisconnect) from the LTE event result
    /// queue under Subscriber: whether the disconnect followed an IRAT handover to the ePDG.
    /// </summary>
    [Serializable]
    public class GetePDGPDNDisconnectDetails : BaseQueryStep
    {
        [NonSerialized]
        internal CoreNetwork CNRef;
        string m_IRATHOToePDG;
        string m_Subscriber;

        public GetePDGPDNDisconnectDetails(CoreNetwork instance)
        {
            CNRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Error reads true until a query actually finds the record.
            Synced = false;
            m_SyncTimeOut = 0;
            m_IRATHOToePDG = "";
            // This is the key the queue is searched under. It defaults to
            // LTEDefinition.ResQSubscriber and can be changed before Query.
            m_Subscriber = LTEDefinition.ResQSubscriber;
        }

        public override bool Error
        {
            // Tracks whether the last Query found a record, not the DLSResultEnum it returned.
            get { return !Synced; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string IRATHOToePDG
        {
            get { return m_IRATHOToePDG; }
        }

        [System.ComponentModel.Category("Query Input Parameters")]
        public string Subscriber
        {
            get { return m_Subscriber; }
            set { m_Subscriber = value; }
        }

        public override DLSResultEnum Query()
        {
            try
            {
                CeAirAccess cAA = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                CLTEEventResultQueue cLTEEventResultQ = cAA.LTEEventQueue;
                // When this result type was not configured for the subscriber, DLS_ERROR is
                // returned. Synced and IRATHOToePDG keep whatever the previous query left.
                if (cLTEEventResultQ.ResultTypeConfiged(m_Subscriber, ResultEnum.Result_ePDGPDNDisconnect) == false)
                {
                    DLSLogging.Trace("Warning:Not configure GetePDGPDNDisconnectDetails result type in the queue");
                    return DLSResultEnum.DLS_ERROR;
                }
                // The callee must assign the out argument, so IRATHOToePDG is overwritten even
                // when nothing is found. DLS_SUCCESS follows either way, so callers read Error to
                // learn whether a record was there.
                Synced = cLTEEventResultQ.GetEPDGPDNDisconnectDetailFromQ(m_Subscriber, out m_IRATHOToePDG);
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during GetePDGPDNDisconnectDetails query: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Reads the IKEv2 and ESP keys the ePDG decoded (Result_ePDGIKEv2DecodingKeysResult) from the
    /// LTE event result queue under Subscriber, for decoding the IPsec traffic in Wireshark.
    /// </summary>
    [Serializable]
    public class GetIPSecWiresharkKeysDetail : BaseQueryStep
    {
        [NonSerialized]
        internal CoreNetwork CNRef;
        string m_Subscriber;
        string m_ApnName, m_IKE_spi_I, m_IKE_spi_R, m_IKE_EncAlgo, m_IKE_skE_I, m_IKE_skE_R, m_IKE_IntAlgo, m_IKE_skAi, m_IKE_skAr;
        string m_ESP_EncAlgo_I, m_ESP_EncKey_I, m_ESP_AuthAlgo_I, m_ESP_AuthKey_I, m_ESP_spi_I, m_ESP_spi_R;
        string m_ESP_EncAlgo_R, m_ESP_EncKey_R, m_ESP_AuthAlgo_R, m_ESP_AuthKey_R;

        public GetIPSecWiresharkKeysDetail(CoreNetwork instance)
        {
            CNRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_SyncTimeOut = 0;
            // Unlike the disconnect query, the key fields are not reset here. They stay null until
            // the first query gets past the configuration check.
            m_Subscriber = LTEDefinition.ResQSubscriber;
        }

        public override bool Error
        {
            get { return !Synced; }
        }

        public string Subscriber { get { return m_Subscriber; } set { m_Subscriber = value; } }
        public string ApnName { get { return m_ApnName; } }
        public string IKE_spi_I { get { return m_IKE_spi_I; } }
        public string IKE_spi_R { get { return m_IKE_spi_R; } }
        public string IKE_EncAlgo { get { return m_IKE_EncAlgo; } }
        public string IKE_skE_I { get { return m_IKE_skE_I; } }
        public string IKE_skE_R { get { return m_IKE_skE_R; } }
        public string IKE_IntAlgo { get { return m_IKE_IntAlgo; } }
        public string IKE_skAi { get { return m_IKE_skAi; } }
        public string IKE_skAr { get { return m_IKE_skAr; } }
        public string ESP_EncAlgo_I { get { return m_ESP_EncAlgo_I; } }
        public string ESP_EncKey_I { get { return m_ESP_EncKey_I; } }
        public string ESP_AuthAlgo_I { get { return m_ESP_AuthAlgo_I; } }
        public string ESP_AuthKey_I { get { return m_ESP_AuthKey_I; } }
        public string ESP_spi_I { get { return m_ESP_spi_I; } }
        public string ESP_spi_R { get { return m_ESP_spi_R; } }
        public string ESP_EncAlgo_R { get { return m_ESP_EncAlgo_R; } }
        public string ESP_EncKey_R { get { return m_ESP_EncKey_R; } }
        public string ESP_AuthAlgo_R { get { return m_ESP_AuthAlgo_R; } }
        public string ESP_AuthKey_R { get { return m_ESP_AuthKey_R; } }

        public override DLSResultEnum Query()
        {
            try
            {
                CeAirAccess cAA = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                CLTEEventResultQueue cLTEEventResultQ = cAA.LTEEventQueue;
                // An unconfigured result type returns DLS_ERROR and leaves the keys from the
                // previous query in place.
                if (cLTEEventResultQ.ResultTypeConfiged(m_Subscriber, ResultEnum.Result_ePDGIKEv2DecodingKeysResult) == false)
                {
                    DLSLogging.Trace("Warning:Not configure GetIPSecWiresharkKeysDetail result type in the queue");
                    return DLSResultEnum.DLS_ERROR;
                }
                // All nineteen out fields are rewritten on every call that gets this far, whether
                // or not a record is found. Synced alone says whether they hold one.
                Synced = cLTEEventResultQ.GetIPSecWiresharkKeysDetailFromQ(m_Subscriber, out m_ApnName, out m_IKE_spi_I, out m_IKE_spi_R,
                    out m_IKE_EncAlgo, out m_IKE_skE_I, out m_IKE_skE_R, out m_IKE_IntAlgo, out m_IKE_skAi, out m_IKE_skAr,
                    out m_ESP_EncAlgo_I, out m_ESP_EncKey_I, out m_ESP_AuthAlgo_I, out m_ESP_AuthKey_I, out m_ESP_spi_I, out m_ESP_spi_R,
                    out m_ESP_EncAlgo_R, out m_ESP_EncKey_R, out m_ESP_AuthAlgo_R, out m_ESP_AuthKey_R);
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during GetIPSecWiresharkKeysDetail query: " + ex.Message);
            }
        }
    }
}

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Value conversions the steps share.
    /// </summary>
    internal static class DLSUtil
    {
        /// <summary>
        /// An enum member numbered N (a bit position) as the int with bit N set, the form the
        /// instrument takes for bit-mask settings (member 0 gives 1).
        /// </summary>
        internal static int NBitEnumToNBitInt(Enum value)
        {
            // A member numbered 3 gives 1 << 3 = 8. C# keeps only the low five bits of an int
            // shift count, so member 31 gives int.MinValue and member 32 gives 1 again. Only
            // members 0 to 30 yield a positive single-bit value. An underlying value outside the
            // int range makes Convert.ToInt32 throw OverflowException.
            return 1 << Convert.ToInt32(value);
        }
    }
}
