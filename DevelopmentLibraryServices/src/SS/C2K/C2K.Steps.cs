using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// The COM-visible name of CallSetupInProgress.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IsCallSetupInProgress : CallSetupInProgress
    {
        /// <summary>
        /// Adds only COM visibility under this name; the behaviour is entirely
        /// CallSetupInProgress's.
        /// </summary>
        public IsCallSetupInProgress(DLSMain instance) : base(instance) { }
    }

    /// <summary>
    /// The DAN SMS details under their other name: the same query as GetCDMADANSMSContent.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetCDMADANSMSDetails : GetCDMADANSMSContent
    {
        public GetCDMADANSMSDetails(DLSMain instance) : base(instance) { }
    }

    /// <summary>
    /// Clears the UE's registration as the E2010 reports it: the result queue the registration
    /// queries read from is emptied.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ClearUERegistration : BaseActionStep
    {
        /// <summary>
        /// Not serialized: after deserialization DLSRef is null, and Invoke needs it.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;

        public ClearUERegistration(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                // Any failure here, a missing instrument entry or a different instrument type
                // included, is rethrown as a plain Exception with the same message.
                CeAirAccess eAAObj = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAAObj.ClearResultsQ();
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }
    }

    /// <summary>
    /// The designer- and COM-visible name of ClearUERegistration, which is itself hidden from
    /// property browsers and IntelliSense.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateClearUERegistration : ClearUERegistration
    {
        public InitiateClearUERegistration(DLSMain instance) : base(instance) { }
    }

    /// <summary>
    /// The MN-AAA authentication of the AAA server (SPI and shared secret), on either platform.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAAA_MN_AAA_Authentication : BaseConfigurationStep
    {
        [NonSerialized]
        internal C2K C2KRef = null;
        private int m_SPI;
        private bool m_SPI_IsDirty;
        private string m_PasswordAscii;
        private string m_PasswordHex;
        private bool m_Password_IsDirty;

        public int SPI
        {
            get { return m_SPI; }
            set { m_SPI = value; m_SPI_IsDirty = true; }
        }
        public string Password_ASCII
        {
            get { return m_PasswordAscii; }
            // Setting the ASCII form recomputes the hex form; Commit only ever sends the hex, so
            // this keeps the two in step.
            set { m_PasswordAscii = value; m_PasswordHex = C2K.Data_Asc_Hex(m_PasswordAscii); m_Password_IsDirty = true; }
        }
        public string Password_HEX
        {
            get { return m_PasswordHex; }
            // Setting the hex form leaves Password_ASCII as it was; the hex value is what Commit
            // sends.
            set { m_PasswordHex = value; m_Password_IsDirty = true; }
        }

        public ConfigureAAA_MN_AAA_Authentication(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Both dirty flags start true, so the first Commit outside validation mode writes
            // these defaults even if nothing was set.
            m_SPI = 4321;
            m_PasswordAscii = "secret";
            m_PasswordHex = "0x736563726574";
            m_SPI_IsDirty = true;
            m_Password_IsDirty = true;
        }

        public override DLSResultEnum Commit()
        {
            // Validation mode returns without touching the instrument and keeps the dirty flags,
            // so the pending values go out on the first Commit in another mode.
            if (C2KRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return DLSResultEnum.DLS_SUCCESS;
            try
            {
                // The B series writes through the E2010 CoreNetwork.AAA node; every other platform
                // type goes through the SR3452 AAAuth node.
                if (C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccess.API.eAirAccessAPI myInstrument = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (m_SPI_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::CoreNetwork.AAA.MNAAASPI ", m_SPI);
                        myInstrument.CoreNetwork.AAA.MNAAASPI = m_SPI;
                        // Each flag clears only after its set returns; if the set throws, the flag
                        // stays and the next Commit retries that value.
                        m_SPI_IsDirty = false;
                    }
                    if (m_Password_IsDirty)
                    {
                        // The shared secret is traced as "****", so the secret itself is not
                        // written to the trace.
                        DLSMain.InstrumentAPITrace("Set::CoreNetwork.AAA.MNAAASharedSecret ", "****");
                        myInstrument.CoreNetwork.AAA.MNAAASharedSecret = m_PasswordHex;
                        m_Password_IsDirty = false;
                    }
                }
                else
                {
                    Miroria.AirAccessLib30.IAirAccessAPI Instrument = (Miroria.AirAccessLib30.IAirAccessAPI)C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    if (m_SPI_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::AAC2k.AAAuth.MNAAASPI ", m_SPI);
                        // This API takes a uint; in an unchecked context a negative SPI such as -1
                        // becomes 4294967295.
                        Instrument.AAAuth.MNAAASPI = (uint)m_SPI;
                        m_SPI_IsDirty = false;
                    }
                    if (m_Password_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::AAC2k.AAAuth.MNAAASharedSecret ", "****");
                        Instrument.AAAuth.MNAAASharedSecret = m_PasswordHex;
                        m_Password_IsDirty = false;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Goes through the properties, so both flags are set: SPI and password are sent on every
        /// call outside validation mode, changed or not.
        /// </summary>
        public DLSResultEnum Commit(int SPI, bool IsPasswordASCII, string Password)
        {
            this.SPI = SPI;
            // IsPasswordASCII decides how Password is read; only the ASCII path also updates
            // Password_ASCII.
            if (IsPasswordASCII)
                this.Password_ASCII = Password;
            else
                this.Password_HEX = Password;
            return Commit();
        }
    }
}

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// The VSNCP response with repetition under its APN name: the same step as
    /// ConfigureVSNCPResponseWithRepetition, which also holds the forbidden APN list.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAPNVSNCPResponseWithRepetition : ConfigureVSNCPResponseWithRepetition
    {
        public ConfigureAPNVSNCPResponseWithRepetition(C2K instance) : base(instance) { }
    }

    /// <summary>
    /// Reads the FCH frame statistics that InitiateFCHFrameStatisticsStart began on a BSC (E2010).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetFCHFrameStatisticsDetail : BaseQueryStep
    {
        [NonSerialized]
        private DLSMain DLSRef = null;
        private int m_BSCID;
        private int m_TotalFrames;
        private int m_ErrorFrames;
        private int[] m_RXCounts;

        public int BSCID { get { return m_BSCID; } set { m_BSCID = value; } }
        public int TotalFrames { get { return m_TotalFrames; } }
        public int ErrorFrames { get { return m_ErrorFrames; } }
        /// <summary>
        /// Zero total frames gives 0 instead of NaN; 5 error frames out of 200 gives 0.025.
        /// </summary>
        public double FrameErrorRate { get { return m_TotalFrames == 0 ? 0 : (double)m_ErrorFrames / m_TotalFrames; } }
        /// <summary>The received frame counts per frame rate, as the instrument reports them.</summary>
        public int[] RXCounts { get { return m_RXCounts; } }

        /// <summary>
        /// Error follows Synced, which Query clears first, so a failed or rejected query reports
        /// Error until a query completes.
        /// </summary>
        public override bool Error { get { return !Synced; } }

        public GetFCHFrameStatisticsDetail(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_BSCID = 0;
            m_TotalFrames = 0;
            m_ErrorFrames = 0;
            // Starts empty rather than null, so RXCounts can be enumerated before any query.
            m_RXCounts = new int[0];
        }

        public override DLSResultEnum Query()
        {
            Synced = false;
            // Only the B series runs this query; other platforms return DLS_ERROR and keep the
            // counts of any earlier query.
            if (DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                return DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("eAA.CDMA.GetFCHFrameStatistics", m_BSCID);
            eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            // The first overload fills the totals, the second the per-rate counts; the array is
            // passed by ref so that call can replace it.
            eAA.CDMA.GetFCHFrameStatistics(m_BSCID, ref m_TotalFrames, ref m_ErrorFrames);
            eAA.CDMA.GetFCHFrameStatistics(m_BSCID, ref m_RXCounts);
            // Reached only when both calls return; an exception from either leaves Synced false.
            Synced = true;
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
