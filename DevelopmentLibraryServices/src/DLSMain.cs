using System;
using System.IO;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The root of DLS: the selected platform with its instruments, the SS tree of steps, and
    /// the session state the steps share. DLSUtilities (the test manager's instrument) and the
    /// test cases each hold one.
    /// </summary>
    public partial class DLSMain : MarshalByRefObject
    {
        #region enums
        /// <summary>
        /// The instruments a platform can hold. The later names are other spellings of the same
        /// instruments, used by some callers.
        /// </summary>
        public enum SupportedInstruments
        {
            INSTRUMENT_E2010_NETWORK_EMULATOR,
            INSTRUMENT_SR3420_NETWORK_EMULATOR,
            INSTRUMENT_SR3452_NETWORK_EMULATOR,
            INSTRUMENT_LTE_PROTOCOL_TESTER,
            INSTRUMENT_SR5500_CHANNEL_EMULATOR,
            INSTRUMENT_E2010_CHANNEL_EMULATOR,
            INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR,
            INSTRUMENT_SR8078_TCU,
            INSTRUMENT_SR8068_TCU,
            INSTRUMENT_RF_Interconnect_Panel,
            INSTRUMENT_GNSS6700_SIMGEN,
            INSTRUMENT_GSSRPS,
            INSTRUMENT_POSITION_SERVER,
            INSTRUMENT_WIFI_SIMULATOR,
            INSTRUMENT_WTS122,
            INSTRUMENT_DATA_CLIENT,
            INSTRUMENT_AT_INTERFACE,
            INSTRUMENT_UE_SCRIPT_INTERFACE,
            INSTRUMENT_ADB_INTERFACE,

            CeAirAccess = INSTRUMENT_E2010_NETWORK_EMULATOR,
            CEAIRACCESS = INSTRUMENT_E2010_NETWORK_EMULATOR,
            cseiCeAirAccess = INSTRUMENT_E2010_NETWORK_EMULATOR,
            cEOAL3 = INSTRUMENT_E2010_NETWORK_EMULATOR,
            DLSAS = INSTRUMENT_E2010_NETWORK_EMULATOR,
            SI_AIR = INSTRUMENT_E2010_NETWORK_EMULATOR,
            AIRACCESS = INSTRUMENT_SR3420_NETWORK_EMULATOR,
            PROTOCOL_TESTER = INSTRUMENT_LTE_PROTOCOL_TESTER,
            SR5500 = INSTRUMENT_SR5500_CHANNEL_EMULATOR,
            VR5 = INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR,
            DataClient = INSTRUMENT_DATA_CLIENT,
            SI_DATA = INSTRUMENT_DATA_CLIENT,
            INSTRUMENT_WiFi = INSTRUMENT_WIFI_SIMULATOR,
            INSTRUMENT_SimGen = INSTRUMENT_GNSS6700_SIMGEN,
            INSTRUMENT_PosServer = INSTRUMENT_POSITION_SERVER,
        }

        /// <summary>
        /// The platforms. DLSUtilities and the platforms name them differently; the names of one
        /// platform share one value.
        /// </summary>
        public enum SupportedPlatforms
        {
            NONE_SELECTED = 0,
            PLATFORM_8100_BSERIES,
            PLATFORM_8100_QSERIES,
            PLATFORM_8100_COMBINED,
            PLATFORM_8100_ASERIES,
            PLATFORM_C2K_Only,
            C8100_UMTSProxy,
            PT_QCAT,

            C8100_B_SERIES = PLATFORM_8100_BSERIES,
            C8100_Q_SERIES = PLATFORM_8100_QSERIES,
            C8100_COMBINED = PLATFORM_8100_COMBINED,
            C8100_B_And_Q_Series = PLATFORM_8100_COMBINED,
            BandQSeries = PLATFORM_8100_COMBINED,
            QSeries_BandSeries = PLATFORM_8100_COMBINED,
            CDMA = PLATFORM_C2K_Only,
        }

        public enum DLSControlModeEnum
        {
            NORMAL_MODE = 0,
            VALIDATION_MODE = 1,
        }
        #endregion

        #region static
        /// <summary>
        /// Held while the event result queue is read or cleared.
        /// </summary>
        public static object EventResultQ_Lock = new object();

        /// <summary>
        /// Traces one instrument API call with its arguments.
        /// </summary>
        public static void InstrumentAPITrace(string name, params object[] args)
        {
            DLSLogging.InstrumentTrace(name, args);
        }

        /// <summary>
        /// The DLS data folder (logs, TCU path files), with a trailing separator: the folder the
        /// assembly runs from.
        /// </summary>
        public static string GetDefaultDLSDataPath()
        {
            string dir = Path.GetDirectoryName(typeof(DLSMain).Assembly.Location);
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }
        #endregion

        #region fields
        internal SupportedPlatforms m_PlatformType = SupportedPlatforms.NONE_SELECTED;
        internal SupportedPlatforms m_InitialPlatformType = SupportedPlatforms.NONE_SELECTED;
        internal DLSControlModeEnum m_ControlMode = DLSControlModeEnum.NORMAL_MODE;

        internal bool m_PlatformConnectedFlag = false;
        internal bool m_WTSPlatformConnectedFlag = false;
        internal bool m_bAddeNodeBPending = false;
        internal bool m_bAddNodeBHSPending = false;
        internal bool m_bReset3420 = false;
        internal bool m_bReset3452 = false;

        /// <summary>
        /// The UMTS/GSM emulator as the steps reach it: set by CAirAccessHS (SR3420) or by
        /// CeAirAccess (the E2010's UTRAN/GERAN) when they connect.
        /// </summary>
        internal AAHSWrapper m_AAHSWrapper = null;

        private NationalInstruments.TestStand.Interop.API.SequenceContext m_TSContext = null;
        private SS.SS m_SS = null;
        private BasePlatform m_SelectedPlatform = null;
        private BasePlatform m_InitialSelectedPlatform = null;
        #endregion

        public DLSMain()
        {
            m_SS = new SS.SS(this);
        }

        public DLSMain(NationalInstruments.TestStand.Interop.API.SequenceContext context)
            : this()
        {
            m_TSContext = context;
        }

        #region properties
        public SS.SS SS
        {
            get { return m_SS; }
        }

        /// <summary>
        /// The platform in use; the combined platform points it at each of its parts in turn.
        /// </summary>
        public BasePlatform SelectedPlatform
        {
            get { return m_SelectedPlatform; }
            set { m_SelectedPlatform = value; }
        }

        public BasePlatform SelectedPlaform
        {
            get { return m_SelectedPlatform; }
        }

        /// <summary>
        /// The platform built when the platform type was chosen; a failed connect goes back to it.
        /// </summary>
        public BasePlatform InitialSelectedPlatform
        {
            get { return m_InitialSelectedPlatform; }
        }

        public DLSControlModeEnum ControlMode
        {
            get { return m_ControlMode; }
            set { m_ControlMode = value; }
        }

        public string ResultsFolder { get { return TestCaseFolder; } set { TestCaseFolder = value; } }

        public string TestCaseFolder { get; set; }

        public string InstanceName { get; set; }

        public bool IsEventResultQStart { get; set; }

        public bool IsEventResultQueueUsed { get; set; }

        public bool IsGSS5700Available { get; set; }

        public bool IsGSSRPSAvailiable { get; set; }

        public bool IsSimGenAvailable { get; set; }

        /// <summary>
        /// The platform type the loaded test case names ("B-Series" ...).
        /// </summary>
        public string PlatformTypeInTC { get; set; }

        public string TestExecutionStatus { get; set; }
        #endregion

        /// <summary>
        /// A test-drive bench is the B series platform (its GNSS simulator drives the location
        /// steps).
        /// </summary>
        public bool IsTestDriveSystem()
        {
            return m_PlatformType == SupportedPlatforms.PLATFORM_8100_BSERIES;
        }

        /// <summary>
        /// Puts the SS tree back to its defaults: a new tree replaces the configured one.
        /// </summary>
        public void ResetNetworkParameters()
        {
            m_SS = new SS.SS(this);
        }

        /// <summary>
        /// Puts the UMTS subtree back to its defaults, as the emulator's network parameters are
        /// reset with it.
        /// </summary>
        public void ResetUMTSNetworkParameters()
        {
            m_SS.ResetUMTS();
        }

        /// <summary>
        /// Sets or clears the dirty bits of every step of the SS tree that keeps them.
        /// </summary>
        public void SetDirtyBits(bool DirtyBitState)
        {
            SetDirtyBits(m_SS, DirtyBitState, new System.Collections.Generic.List<object>());
        }

        private static void SetDirtyBits(object step, bool DirtyBitState, System.Collections.Generic.List<object> done)
        {
            if (step == null || done.Contains(step))
                return;
            done.Add(step);
            if (step is Array)
            {
                foreach (object item in (Array)step)
                    SetDirtyBits(item, DirtyBitState, done);
                return;
            }
            System.Reflection.MethodInfo method = step.GetType().GetMethod("SetDirtyBits", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(bool) }, null);
            if (method != null)
                method.Invoke(step, new object[] { DirtyBitState });
            if (step is IElement)
                foreach (object element in ((IElement)step).Elements)
                    SetDirtyBits(element, DirtyBitState, done);
        }

        /// <summary>
        /// Called when the platform disconnects. DLSMain registers no assembly resolve handlers
        /// of its own (DLSUtilities adds and keeps its own), so there is none to drop here.
        /// </summary>
        public void ClearAssemblyResolveHandlers()
        {
        }

        /// <summary>
        /// The vendor API object of an instrument of the selected platform; null when the
        /// platform does not hold it.
        /// </summary>
        public object GetInstrumentHandleFromPlatform(SupportedInstruments instrument)
        {
            // The UMTS steps reach the SR3420 and the E2010's UTRAN alike through the wrapper.
            if (instrument == SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR && m_AAHSWrapper != null)
                return m_AAHSWrapper;
            if (m_SelectedPlatform == null)
                return null;
            // The C2K steps reach the B series' E2010 CDMA node under the SR3452's name.
            if (instrument == SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR && m_PlatformType == SupportedPlatforms.PLATFORM_8100_BSERIES)
            {
                Instruments.CeAirAccess e2010 = m_SelectedPlatform.Instruments[SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] as Instruments.CeAirAccess;
                return e2010 == null || e2010.m_eAAObj == null ? null : e2010.m_eAAObj.CDMA;
            }
            Instruments.IInstrument inst = m_SelectedPlatform.Instruments[instrument];
            return inst == null ? null : inst.InstrumentInstance;
        }
    }
}
