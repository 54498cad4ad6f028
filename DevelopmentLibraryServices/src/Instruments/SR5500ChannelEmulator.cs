/*
 * Drives a suite of one or two channel-emulator units. Connect builds the suite object, adds and
 * addresses the units and puts each into a dual-channel, unfaded baseline. Disconnect releases it,
 * and EnsureIdle restores the baseline or rebuilds the suite between tests. Levels, losses and
 * offsets are cached in four-entry arrays indexed UnitNo * 2 + iChannel, and carrier frequency and
 * receiver bandwidth in 2×2 arrays that SetChannelConfiguration replays. Fading profiles are fixed
 * path tables written onto a channel object the caller supplies. Hardware calls all go through
 * m_CESuiteObj, so Connect must run first, and failures while connecting, disconnecting or idling
 * set a flag that makes the next EnsureIdle reconnect.
 */
#region Namespace Imports

using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

using Miroria.WirelessChEmulator; 
using Miroria.WirelessChEmulator.Framework; 
using System.Windows.Forms;
using System.Threading;
using DevelopmentLibraryServices.Platforms;

#endregion Namespace Imports

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// AutoDual generates a COM class interface from this class's public members, so adding,
    /// removing or reordering public members changes that interface for COM callers. Serializable
    /// allows binary serialization. The two NonSerialized fields, the main-library reference and
    /// the suite object, are skipped, so a deserialized copy starts with both of them null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable]

    public class SR5500ChannelEmulator : BaseInstrument
    {
        #region Declarations

        /// <summary>
        /// Multiplier from microseconds to seconds. Fading profiles give delays in µs, so 0.976
        /// becomes 9.76e-7 s.
        /// </summary>
        const double m_SecondConversion = 1e-6;



        /// <summary>
        /// Configuration types set on a unit by SetChannelConfiguration and
        /// ConfigureChannelRouting, and returned by GetChannelConfiguration. Connect and EnsureIdle
        /// only ever request Dual. MIMO_2X2 is the one value that changes behaviour inside this
        /// class: the methods that enable path 0 skip channel 1 for it.
        /// </summary>
        public enum ChannelConfigurationType
        {
            /// <summary>
            /// Used only as a starting value in Connect and EnsureIdle, where Dual replaces it on
            /// the very next statement, so None is never sent from those paths. A caller can still
            /// pass it to SetChannelConfiguration, which would send library value 0.
            /// </summary>
            None = 0,
            Single = 1,
            Dual = 2,
            RxDiversity = 3,
            TxDiversity = 4,
            MIMO_2X2 = 5,
            MIMO_4X4 = 6,
            /// <summary>
            /// Nothing in this class assigns Unsupported. GetChannelConfiguration converts whatever
            /// number the unit reports, so a reported 7 comes back under this name, and a number
            /// with no member comes back as an unnamed value of this type.
            /// </summary>
            Unsupported = 7
        } 

        /// <summary>
        /// Path modulation types for SetPathModType, numbered from 1. These are not the codes
        /// ConfigureFadingModelCustom takes. There, 0 selects None through
        /// SR5500ModulationTypeEnums, so the same word maps to different integers in the two APIs.
        /// Nakagami and SOS exist here but have no custom code.
        /// </summary>
        public enum ModulationTypes
        {
            None = 1,
            Rayleigh = 2,
            Rician = 3,
            Nakagami = 4,
            SOS = 5
        } 

        /// <summary>
        /// Selects a profile method in ConfigureFadingModel. NONE is -1, so CASE1 takes 0. RA130 is
        /// numbered 16 although its case sits before TU3 in the switch, so the switch order does
        /// not follow the numbers, and matching is by value only.
        /// </summary>
        internal enum FadingModels
        {
            NONE = -1,
            CASE1 = 0,
            CASE2 = 1,
            CASE3 = 2,
            CASE6 = 3,
            PA3 = 4,
            PB3 = 5,
            VA30 = 6,
            VA120 = 7,
            HT100 = 8,
            RA250 = 9,
            TU3 = 10,
            TU50 = 11,
            HIGH_SPEED_TRAIN = 12,
            MOVING_PROPAGATION = 13,
            BIRTH_DEATH_PROPAGATION = 14,
            TU1_5 = 15,
            RA130 = 16,
            /// <summary>
            /// Unknown values that reach ConfigureFadingModel fall to the default case and throw.
            /// </summary>
            EVA200 = 19, /* 17 and 18 are skipped as they are not copied */
        } 

        /// <summary>
        /// Measurement modes for SetMeasurementType, numbered 0 and 1 to match the library enum by
        /// value. Setting the mode leaves the trigger threshold as it is. SetTriggerThreshold
        /// writes that separately on the same unit-0 channel.
        /// </summary>
        public enum MeasurementModeType
        {
            Continuous = 0,
            Triggered = 1
        } 

        /// <summary>
        /// Input sources for AddChannel. Members are sent by their numbers, which run in blocks
        /// 0–1, 16–17, 32–37, 64–69 and 96–101, with 178 and 180 last. A new member therefore has
        /// to carry the library's number for that source, not the next free integer. The names are
        /// passed through as written.
        /// </summary>
        public enum ChanInputSourceTypes
        {
            RF1 = 0,
            RF2 = 1,
            IF1 = 16,
            IF2 = 17,
            DC1S1 = 32,
            DC1S2 = 33,
            DC1S3 = 34,
            DC1S4 = 35,
            DC1S5 = 36,
            DC1S6 = 37,
            DC2S1 = 64,
            DC2S2 = 65,
            DC2S3 = 66,
            DC2S4 = 67,
            DC2S5 = 68,
            SC2S6 = 69,
            DC3S1 = 96,
            DC3S2 = 97,
            DC3S3 = 98,
            DC3S4 = 99,
            DC3S5 = 100,
            DC3S6 = 101,
            MIMO_2X2 = 178,
            MIMO_4X4 = 180
        } 

        /// <summary>
        /// Output sinks for AddChannel, sent by number in the same way as the input sources: 0–1,
        /// 16–17, 32–37, then 178 and 180. The input and output enums give the matching RF, IF and
        /// MIMO members the same numbers.
        /// </summary>
        public enum ChanOutputSinkTypes
        {
            RF1 = 0,
            RF2 = 1,
            IF1 = 16,
            IF2 = 17,
            DOUT1S1 = 32,
            DOUT1S2 = 33,
            DOUT1S3 = 34,
            SOUT1S4 = 35,
            DOUT1S5 = 36,
            DOUT1S6 = 37,
            MIMO_2X2 = 178,
            MIMO_4X4 = 180
        } 

        /// <summary>
        /// Main library object, set only in the constructor. Connect and EnsureIdle read its
        /// ControlMode and cast its SelectedPlaform, so those calls depend on it being present.
        /// </summary>
        [NonSerialized]
        DLSMain DLSRef;

        /// <summary>
        /// The driver suite. It is null before the first Connect and after Disconnect, and each
        /// Connect replaces it with a new instance. Most instrument methods here dereference it
        /// without a null check, so calling them while it is null fails, and most report that as a
        /// DLSException.
        /// </summary>
        [NonSerialized]
        internal Miroria.WirelessChEmulator.SR5500Suite m_CESuiteObj = null;

        /// <summary>
        /// Writer for the driver trace file. Start5500Logging opens it and hands it to the unit-0
        /// trace listener. Stop5500Logging sets the field to null after detaching the listeners.
        /// </summary>
        StreamWriter m_myTraceWriter = null;
        StreamWriter m_myCommWriter = null;

        /// <summary>
        /// Power offset in dB per unit and channel, indexed UnitNo * 2 + iChannel. It is never sent
        /// on its own. SetChannelCableLoss adds it to the stored cable loss and writes the sum,
        /// clamped to ±20, as the channel's OutputLevelOffset.
        /// </summary>
        private double[] m_ChannelPowerOffsets;
        /// <summary>
        /// Cable loss in dB per unit and channel, with the same indexing. Storing it lets
        /// SetChannelPowerOffset rebuild the combined OutputLevelOffset when only the offset
        /// changes. InitializeVars zeroes it, including during EnsureIdle's per-unit reset.
        /// </summary>
        private double[] m_DLPathLosses;
        /// <summary>
        /// AutoSetLevel's once-only guard, one flag per unit and channel at UnitNo * 2 + iChannel.
        /// Four entries cover units 0–1 and channels 0–1. Any larger index throws
        /// IndexOutOfRangeException inside AutoSetLevel's try, which sends it down that method's
        /// failure path.
        /// </summary>
        private bool[] m_AutosetPerformedAlready;

        /// <summary>
        /// Path slots per channel that the profile methods cover. Each table-driven profile
        /// disables slots from its last used path up to PATH_COUNT - 1, and
        /// ConfigureFadingModelCustom disables from its own path count up to the same bound.
        /// Changing the value changes how many slots those loops touch.
        /// </summary>
        private const int PATH_COUNT = 12;

        /// <summary>
        /// Cached per unit and channel in MHz. A value of 0.0 means "not set" and is skipped when
        /// replaying.
        /// </summary>
        private double[,] m_dCarrierFreq = new double[MAX_NUM_UNITS, 2];
        /// <summary>
        /// Receiver bandwidth in MHz per unit and channel, written by SetReceiverBandwidth before
        /// its hardware calls. A zero entry is skipped on replay. Only the per-unit
        /// SetChannelConfiguration replays this cache. The unit-0 overload replays carrier
        /// frequencies alone.
        /// </summary>
        private double[,] m_dReceiverBW = new double[MAX_NUM_UNITS, 2];
        /// <summary>
        /// Fixed channel input power constant. This file does not use it itself.
        /// </summary>
        internal const double SR5500_CHANNEL_INPUT_POWER = -28.0;

        /// <summary>
        /// Last requested output level per unit and channel, stored at UnitNo * 2 + iChannel by
        /// SetChannelOutputLevel and returned by GetLastSetChannelOutputLevel. InitializeVars sets
        /// every entry back to 0.0.
        /// </summary>
        private double [] m_SetChannelOutputPowers;
        /// <summary>
        /// Last requested input level, stored the same way by SetChannelInputLevel and returned by
        /// GetLastSetChannelInputLevel. ConfigureChannelRouting writes ChanInputLevel on the unit
        /// directly and does not update this cache, so after routing the cache can differ from the
        /// unit.
        /// </summary>
        private double [] m_SetChannelInputPowers;

        /// <summary>
        /// Pending-reset flag. It is set through ResetInEnsureIdle or by any exception in Connect,
        /// Disconnect or EnsureIdle. EnsureIdle reads it only when a suite object exists. When it
        /// is set, EnsureIdle clears it and runs Disconnect followed by Connect instead of the
        /// per-unit reset.
        /// </summary>
        private bool m_ResetInEnsureIdle;

        /// <summary>
        /// Number of units Connect adds and every per-unit loop visits. Connect rejects values
        /// above MAX_NUM_UNITS. A value of 0 or less adds no unit and makes the per-unit loops do
        /// nothing. InitializeVars sets it back to 1.
        /// </summary>
        private int m_NumberOfUnits = 1;
        /// <summary>
        /// Address for unit 1. Connect applies it only when two units are configured. With one unit
        /// it is kept but not sent. EnsureIdle saves and restores it around InitializeVars, which
        /// would otherwise reset it to its default.
        /// </summary>
        private string m_IPAddress_2 = null;
        /// <summary>
        /// Upper bound on units. It also sizes the first dimension of the frequency and bandwidth
        /// caches. The four-entry per-channel arrays assume this bound with two channels per unit,
        /// so raising it also requires enlarging those arrays.
        /// </summary>
        private const int MAX_NUM_UNITS = 2;
        /// <summary>
        /// The order here defines the integer codes accepted by ConfigureFadingModelCustom: 0 is
        /// None, 1 is Rayleigh and 2 is Rician. Inserting an entry shifts every code after it.
        /// </summary>
        static Miroria.WirelessChEmulator.ModulationType[] SR5500ModulationTypeEnums = new Miroria.WirelessChEmulator.ModulationType[]
        {
            Miroria.WirelessChEmulator.ModulationType.None,
            Miroria.WirelessChEmulator.ModulationType.Rayleigh,
            Miroria.WirelessChEmulator.ModulationType.Rician
        }; 
        #endregion Declarations

        #region Properties
        /// <summary>
        /// For 5500 only, if the control app has changed some parameters that do not get reset between successive
        /// runs, then it can set this flag to instruct the EnsureIdle() step to reset the 5500 (disconnect + reconnect)
        /// </summary>
         [Category("SR5500 Only")]
        public bool ResetInEnsureIdle
        {
            // Write-only property with no getter, so a caller cannot read back whether a reset is
            // pending. The value is stored as given. Setting false therefore cancels a pending
            // reset, including one left by a failed Connect.
            set
            {
                // The flag is logged when set. EnsureIdle acts on it once and then clears it.
                DLSMain.InstrumentAPITrace("Reset Flag set in SR5500 Instrument", value);
                m_ResetInEnsureIdle = value;
            }
        }

        /// <summary>
        /// Must be set before Connect, because Connect reads it to decide how many units to add,
        /// whether to Sync and whether to address unit 1. Changing it while connected only changes
        /// how many units later loops visit. No unit is added or removed.
        /// </summary>
        [Category("Common")]
        internal int NumberOfUnits
        {
            get
            { return m_NumberOfUnits; }
            set
            { m_NumberOfUnits = value; }
        }

        [Category("Common")]
        public override object InstrumentInstance
        {
            // This always exposes unit 0, even with two units connected. It throws if the suite is
            // not connected.
            get { return m_CESuiteObj.get_Unit(0); }
        }

        /// <summary>
        /// Backed by m_bEnabled. Connect sets it true when it handles an unconnected suite,
        /// including in validation mode where no connection is opened, so true does not by itself
        /// show a hardware connection.
        /// </summary>
        [Category("Common")]
        public override bool Enabled
        {
            get
            { return m_bEnabled; }
            set
            { m_bEnabled = value; }
        }

        /// <summary>
        /// Reads Comm.IsConnected on every access, so it throws when m_CESuiteObj is null, for
        /// example before the first Connect or after Disconnect.
        /// </summary>
        [Category("SR5500 Only")]
        public bool IsConnected
        {
            // This reflects unit 0 only.
            get
            { return m_CESuiteObj.get_Unit(0).Comm.IsConnected; }
        }

        /// <summary>
        /// Read by Connect only when two units are configured. EnsureIdle preserves it across its
        /// cache reset, so a value set once survives later idle cycles.
        /// </summary>
        [Category("SR5500 Only")]
        public string IPAddress2
        {
            get { return m_IPAddress_2; }
            set { m_IPAddress_2 = value; }
        }

        #endregion Properties

        #region  Constructors

        /// <summary>
        /// Finalizer. It calls CloseDebugGUI and does nothing else, so the suite is not
        /// disconnected or released when this object is collected. Callers have to call Disconnect
        /// themselves. It runs on the runtime's finalizer thread.
        /// </summary>
        ~SR5500ChannelEmulator()
        {
            CloseDebugGUI();
        }

        /// <summary>
        /// Stores the main library reference and resets cached state through InitializeVars. No
        /// suite object is created and no hardware is contacted until Connect.
        /// </summary>
        public SR5500ChannelEmulator(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        #endregion 

        #region Member Functions

        /// <summary>
        /// Resets cached state to its starting values: default addresses, the level, loss and
        /// offset arrays, autoset flags and progress, the reset flag, the frequency and bandwidth
        /// caches and the unit count. It does not touch m_CESuiteObj or DLSRef. The four-entry
        /// arrays are replaced with new arrays, not cleared in place.
        /// </summary>
        internal void InitializeVars()
        {
            m_IPAddress = "192.168.0.7"; // default SR5500 IP address
            m_IPAddress_2 = "192.168.0.11"; // default SR5500 IP address

            // Four entries per array, indexed by UnitNo * 2 + iChannel for two units of two
            // channels.
            m_ChannelPowerOffsets = new double[] { 0.0, 0.0, 0.0, 0.0 };
            m_DLPathLosses = new double[] { 0.0, 0.0, 0.0, 0.0 };

            m_SetChannelOutputPowers = new double[] { 0.0, 0.0, 0.0, 0.0 };
            m_SetChannelInputPowers = new double[] { 0.0, 0.0, 0.0, 0.0 };
            
            // Fresh flags mean the next AutoSetLevel on any channel runs the autoset.
            m_AutosetPerformedAlready = new bool[] { false, false, false, false };
            
            m_ResetInEnsureIdle = false;

            // Zero is the not-set marker that the replay in SetChannelConfiguration tests for.
            // These entries must start at 0.0 so nothing is replayed after a reset.
            m_dCarrierFreq[0, 0] = 0.0;
            m_dCarrierFreq[0, 1] = 0.0;
            m_dCarrierFreq[1, 0] = 0.0;
            m_dCarrierFreq[1, 1] = 0.0;

            m_dReceiverBW[0, 0] = 0.0;
            m_dReceiverBW[0, 1] = 0.0;
            m_dReceiverBW[1, 0] = 0.0;
            m_dReceiverBW[1, 1] = 0.0;

            // Clears autoset progress, so BeginAutoSetStatus returns an empty string and the
            // progress reads 0 until the next progress event.
            m_strAutoSetStatus = "";
            m_bAddAutoSetEvent = false;
            m_dAutoSetStatus = 0;
            // Resets to a single unit. Callers that use two units must set NumberOfUnits again
            // before Connect.
            m_NumberOfUnits = 1;
        }

        /// <summary>
        /// Creates a new instance of the SR5500Suite class;  
        /// Sets the IP property of the 5500 Communication object
        /// </summary>

        public override void Connect()
        {
            // The steps run in this order: create the suite, add units, Sync, set addresses,
            // launch debug panels, configure each unit, then SuiteConnect. Every per-unit setting
            // is written to the driver objects before SuiteConnect. Any exception in these steps
            // is wrapped and also sets the reset flag.
            try
            {
                DLSLogging.Trace("Instantiating new SR5500 Suite");
                // A fresh suite object replaces any earlier one on every Connect. Call Disconnect
                // first to release the previous one.
                m_CESuiteObj = new SR5500Suite();
                // ClearUnits on a brand-new suite empties its unit list, so the AddUnit loop alone
                // decides how many units exist. Unit indices then run from 0 to m_NumberOfUnits -
                // 1.
                m_CESuiteObj.ClearUnits();

                // Rejects more than MAX_NUM_UNITS (2) before any unit is added.
                if (m_NumberOfUnits > MAX_NUM_UNITS)
                    throw new DLSException("Exceed max. number of supported 5500 Units");

                // One unit is added per pass. With the default count of 1, only unit 0 is created,
                // so the overloads that take UnitNo must not be given 1.
                for (int i = 0; i < m_NumberOfUnits; i++)
                {
                    DLSLogging.Trace("SR5500Suite.AddUnit #" + i.ToString());
                    m_CESuiteObj.AddUnit();
                }

                // Suite synchronisation is requested only when exactly two units are configured.
                if (m_NumberOfUnits == MAX_NUM_UNITS)
                {
                    // Sync is requested after both units exist and before their addresses are set.
                    DLSLogging.Trace("SR5500Suite.Sync()");
                    m_CESuiteObj.Sync();
                }

                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(0).Comm.IPAddress",
                                            m_IPAddress);
                // Unit 0 always uses m_IPAddress. The second address is applied only when two
                // units are configured.
                m_CESuiteObj.get_Unit(0).Comm.IPAddress = m_IPAddress;
                if (m_NumberOfUnits == MAX_NUM_UNITS)
                {
                    DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(1).Comm.IPAddress",
                            m_IPAddress_2);
                    m_CESuiteObj.get_Unit(1).Comm.IPAddress = m_IPAddress_2;
                }
                

                //Debug GUI - 5500 Front Panel
                LoadDebugGUI();

                // Second pass over the units, doing the per-unit setup. Unit n owns slots n * 2
                // and n * 2 + 1 in the four-entry arrays, so unit 1 uses slots 2 and 3.
                for (int UnitNo = 0; UnitNo < m_NumberOfUnits; UnitNo++)
                {
                    // Autoset flags for both channels of this unit are cleared, so the first
                    // AutoSetLevel after connecting runs autoset again.
                    m_AutosetPerformedAlready[UnitNo * 2] = false;
                    m_AutosetPerformedAlready[(UnitNo * 2) + 1] = false;

                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(" + UnitNo.ToString() + ").ClearChannels");
                    // The selected platform is cast directly to C8100_BSeries. Any other platform
                    // type throws InvalidCastException, which the catch below wraps in a
                    // DLSException.
                    C8100_BSeries plat = (C8100_BSeries)DLSRef.SelectedPlaform;
                    // When the 3420 DBB is present, the unit runs at the 61.44 MHz clock rate with
                    // dual routing through ConfigureChannelRouting, which enables baseband on both
                    // channels. Otherwise, plain dual RF channel configuration is used.
                    if (plat.Is3420DBBPresent)
                    {
                        // This branch does not set ShouldConnectOnError itself.
                        // ConfigureChannelRouting sets it as its first step. The clock rate is
                        // written before routing is configured.
                        DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).ClockRate = ClockRateType.Rate2_61_44MHz.");
                        m_CESuiteObj.get_Unit(UnitNo).ClockRate = ClockRateType.Rate2_61_44MHz;
                        ChannelConfigurationType chanType = ChannelConfigurationType.None;
                        chanType = ChannelConfigurationType.Dual;
                        // Both basebands are requested. On a unit whose options lack UDIG support,
                        // ConfigureChannelRouting throws, and Connect fails and sets the reset
                        // flag. On a unit with UDIG support, both channels end with input level
                        // 0.0, and channel 1 reads from U_DIG2 because Dual is not RxDiversity.
                        ConfigureChannelRouting(UnitNo, true, true, chanType);
                    }
                    else
                    {
                        DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(" + UnitNo.ToString() + ").ChannelConfiguration", Miroria.WirelessChEmulator.ChannelConfigurationType.Dual);
                        m_CESuiteObj.get_Unit(UnitNo).ChannelConfiguration = Miroria.WirelessChEmulator.ChannelConfigurationType.Dual;
                        // ShouldConnectOnError is set after the configuration, and only in this
                        // branch.
                        m_CESuiteObj.get_Unit(UnitNo).ShouldConnectOnError = true;
                    }
                    // Path 0 of both channels is enabled and left unfaded (ModType None), giving a
                    // pass-through baseline until a fading model is loaded.
                    SetPathEnabled(0, 0, true, UnitNo);
                    // The unit-specific SetPathEnabled overload takes the unit number last. Its
                    // errors are wrapped in DLSException and then wrapped again by Connect's
                    // catch.
                    SetPathEnabled(1, 0, true, UnitNo);
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).get_Path(0).ModType = Miroria.WirelessChEmulator.ModulationType.None;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).get_Path(0).ModType = Miroria.WirelessChEmulator.ModulationType.None;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).get_Path(0).IsEnabled = true;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).get_Path(0).IsEnabled = true;

                    // Comm, driver and overload tracing are switched on for every unit at connect,
                    // independent of the SR5500DebugLog registry flag.
                    m_CESuiteObj.get_Unit(UnitNo).Comm.IsCommTraceEnabled = true;
                    m_CESuiteObj.get_Unit(UnitNo).Operation.IsDriverTraceEnabled = true;
                    m_CESuiteObj.get_Unit(UnitNo).Operation.IsOverloadTraceEnabled = true;
                }

                DLSLogging.InstrumentTrace("get::SR5500Suite.SuiteConnectionState");
                // The connect and the Enabled update happen only if the suite is not already
                // connected. A second Connect on a connected suite changes neither.
                if (m_CESuiteObj.SuiteConnectionState != SuiteConnectionStateType.Connected)
                {
                    // In validation mode, no connection is made, but Enabled is still set as if
                    // connected.
                    if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        DLSLogging.InstrumentTrace("SR5500Suite.SuiteConnect()");
                        m_CESuiteObj.SuiteConnect();                
                    }
                    DLSLogging.Trace("5500 Instrument/s connected");
                    Enabled = true;
                }
            }
            catch (Exception e)
            {
                // A failed connect sets the reset flag, so the next EnsureIdle does a full
                // disconnect and reconnect.
                m_ResetInEnsureIdle = true;
                // The original exception is kept as the inner exception, and its message is
                // appended after the method name, so the message names the failing step.
                throw new DLSException("SR5500ChannelEmulator.Connect Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Disconnects the 5500 suite and releases the suite object
        /// </summary>
        public override void Disconnect()
        {
            // Teardown runs in this order: close the GUI, disconnect the hardware, clear the
            // autoset flags, ClearUnits, then drop the reference. When the suite is not in the
            // Connected state, only the hardware disconnect is skipped. The flags and ClearUnits
            // still run.
            try
            {
                if (m_CESuiteObj != null)
                {
                    // The debug GUI is closed before the suite is disconnected and released.
                    CloseDebugGUI();
                    DLSLogging.InstrumentTrace("get::SR5500Suite.SuiteConnectionState");
                    if (m_CESuiteObj.SuiteConnectionState == SuiteConnectionStateType.Connected)
                    {

                        // In validation mode, no hardware disconnect is sent, but the units are
                        // still cleared and the suite released below.
                        if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                        {
                            DLSLogging.InstrumentTrace("SR5500Suite.SuiteDisconnect()");
                            m_CESuiteObj.SuiteDisconnect();
                        }
                        DLSLogging.Trace("5500 Instrument/s disconnected");
                        Enabled = true;                       
                    }

                    for (int i = 0; i < m_NumberOfUnits; i++)
                    {
                        m_AutosetPerformedAlready[i * 2] = false;
                        m_AutosetPerformedAlready[(i * 2) + 1] = false;
                    }

                    DLSLogging.Trace("SR5500Suite.ClearUnits");
                    // Units are cleared before the reference is dropped. Afterwards m_CESuiteObj
                    // is null, and most members here would throw until Connect runs again.
                    m_CESuiteObj.ClearUnits();
                    m_CESuiteObj = null;
                    // Forces a full blocking collection right after the last reference to the
                    // suite is dropped.
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                }
                else
                {
                    // Disconnect with no suite object only logs. It does not throw.
                    DLSLogging.Trace("Disconnect not valid, SR500 object does not exist");
                }
            }
            catch (Exception e)
            {
                // A failed disconnect sets the reset flag, so the next EnsureIdle retries a full
                // disconnect and reconnect.
                m_ResetInEnsureIdle = true;
                // If the failure came before the reference was set to null, m_CESuiteObj still
                // holds the same suite, and the reset-driven retry in EnsureIdle finds it.
                throw new DLSException("SR5500ChannelEmulator.Disconnect Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Restores a known state between tests. DEE is switched off and autoset flags are cleared
        /// on every unit first. Then either a pending reset is consumed with Disconnect and
        /// Connect, or each unit is checked. A connected unit goes back to dual channels with path
        /// 0 enabled and unfaded, and the caches are cleared. An unconnected unit is reconnected.
        /// </summary>
        public override void EnsureIdle()
        {
            try
            {
                DLSLogging.Trace("SR5500:EnsureIdle()");
                // With no suite object, EnsureIdle does nothing. It does not connect here.
                if (m_CESuiteObj != null)
                {
                    DLSLogging.Trace("get::SR5500Suite.SuiteEmulation.SuiteEmulationState");
                    if (m_CESuiteObj.SuiteEmulation.SuiteEmulationState != SuiteEmulationStateType.Stopped)
                    {
                    }

                    // This loop runs for every unit whether or not a reset is pending, so DEE is
                    // off before either branch below touches the suite.
                    for (int UnitNo = 0; UnitNo < m_NumberOfUnits; UnitNo++)
                    {
                        DLSLogging.Trace("get::SR5500Suite.get_Unit(" + UnitNo.ToString() + ").DEE.IsEnabled");
                        // DEE is switched off per unit before any reset, so the next test starts
                        // without a DEE model running.
                        if (m_CESuiteObj.get_Unit(UnitNo).DEE.IsEnabled)
                        {
                            DLSLogging.Trace("set::SR5500Suite.get_Unit(" + UnitNo.ToString() + ").DEE.IsEnabled", false);
                            m_CESuiteObj.get_Unit(UnitNo).DEE.IsEnabled = false;
                        }

                        // Autoset is marked as not yet performed, so the next test's AutoSetLevel
                        // runs it again.
                        m_AutosetPerformedAlready[UnitNo * 2] = false;
                        m_AutosetPerformedAlready[(UnitNo * 2) + 1] = false;
                    }

                    // The flag is cleared before Disconnect and Connect. If the reconnect fails,
                    // Connect's catch sets it again for the next EnsureIdle.
                    if (m_ResetInEnsureIdle)
                    {
                        DLSLogging.Trace("Resetting SR5500 , proceeding to disconnect + reconnect");
                        m_ResetInEnsureIdle = false;
                        // Disconnect and Connect rebuild the suite with the current unit count and
                        // addresses. Connect also clears the autoset flags again and reapplies the
                        // Dual baseline.
                        Disconnect();
                        Connect();
                    }
                    else
                    {
                        // Per-unit reset when no full reset is pending. A unit found disconnected
                        // can trigger Disconnect and Connect here, which replaces m_CESuiteObj
                        // while this loop is still running.
                        for (int UnitNo = 0; UnitNo < m_NumberOfUnits; UnitNo++)
                        {
                            // A connected unit is reset to dual channels with path 0 enabled and
                            // unfaded. A disconnected unit triggers a reconnect instead.
                            if ((m_CESuiteObj != null) && (m_CESuiteObj.get_Unit(UnitNo).Comm.IsConnected))
                            {
                                // The platform is cast again for each unit. A platform that is not
                                // C8100_BSeries makes EnsureIdle fail here, and the catch below
                                // sets the reset flag.
                                C8100_BSeries plat = (C8100_BSeries)DLSRef.SelectedPlaform;
                                if (plat.Is3420DBBPresent)
                                {
                                    ChannelConfigurationType chanType = ChannelConfigurationType.None;
                                    chanType = ChannelConfigurationType.Dual;
                                    ConfigureChannelRouting(UnitNo, true, true, chanType);
                                }
                                else
                                {
                                    DLSLogging.Trace("Cleaning up Channel configuration and resetting back to default dual channel mode");

                                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(i).ClearChannels", UnitNo);
                                    // Channels are cleared before the configuration is set back to
                                    // Dual, so configurations added with AddChannel are removed.
                                    m_CESuiteObj.get_Unit(UnitNo).ClearChannels();

                                    DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(i).ChannelConfiguration", Miroria.WirelessChEmulator.ChannelConfigurationType.Dual, UnitNo);
                                    m_CESuiteObj.get_Unit(UnitNo).ChannelConfiguration = Miroria.WirelessChEmulator.ChannelConfigurationType.Dual;
                                }
                                SetPathEnabled(0, 0, true, UnitNo);
                                SetPathEnabled(1, 0, true, UnitNo);
                                DLSLogging.InstrumentTrace("set:SR5500Suite:get_Unit(UnitIndex).get_Channel(0).get_Path(0).ModType", Miroria.WirelessChEmulator.ModulationType.None);
                                m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).get_Path(0).ModType = Miroria.WirelessChEmulator.ModulationType.None;

                                DLSLogging.InstrumentTrace("set:SR5500Suite:get_Unit(UnitIndex).get_Channel(1).get_Path(0).ModType", Miroria.WirelessChEmulator.ModulationType.None);
                                m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).get_Path(0).ModType = Miroria.WirelessChEmulator.ModulationType.None;

                                DLSLogging.InstrumentTrace("set:SR5500Suite:get_Unit(UnitIndex).get_Channel(0).get_Path(0).IsEnabled", true);
                                m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).get_Path(0).IsEnabled = true;

                                DLSLogging.InstrumentTrace("set:SR5500Suite:get_Unit(UnitIndex).get_Channel(1).get_Path(0).IsEnabled", true);
                                m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).get_Path(0).IsEnabled = true;

                                // Clears cached levels, offsets, carrier frequencies and
                                // bandwidths, keeping the unit count and IP addresses. After this,
                                // SetChannelConfiguration has no cached frequency or bandwidth to
                                // replay.
                                var savedNumberOfUnits = m_NumberOfUnits;
                                var savedIPAddress = m_IPAddress;
                                var savedIPAddress2 = m_IPAddress_2;
                                // InitializeVars sets m_NumberOfUnits back to 1. Restoring it on
                                // the next line keeps this loop running for unit 1 when two units
                                // are configured. Without the restore, the loop would stop after
                                // unit 0.
                                InitializeVars();
                                m_NumberOfUnits = savedNumberOfUnits;
                                m_IPAddress = savedIPAddress;
                                m_IPAddress_2 = savedIPAddress2;
                            }
                            else
                            {
                                // Connect is called if the suite object is null, before the unit
                                // is accessed on the next line.
                                if (m_CESuiteObj == null)
                                {
                                    DLSLogging.Trace("SR5500 Object handle not found, re-connecting ...");
                                    // Connect creates a new suite object, and the check below then
                                    // reads the fresh unit. A unit that is still not connected
                                    // leads to a further Disconnect and Connect.
                                    Connect();
                                }
                                if (!m_CESuiteObj.get_Unit(UnitNo).Comm.IsConnected)
                                {
                                    DLSLogging.Trace("SR5500 not connected, proceeding to disconnect + reconnect");
                                    // Disconnect and Connect rebuild the whole suite, not only
                                    // this unit, so with two units the next iteration works on the
                                    // new suite object.
                                    Disconnect();
                                    Connect();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_ResetInEnsureIdle = true;
                // Any failure sets the reset flag, so the following EnsureIdle does a full
                // disconnect and reconnect.
                throw new DLSException(e);
            }

        }
         
        /// <summary>
        /// Maps play states onto calls on SuiteEmulation, which acts on the suite, not on one unit.
        /// Both the method and PlayStateEnum are internal, so only code in this assembly can start
        /// or stop emulation through it.
        /// </summary>
        internal void SetPlayState(PlayStateEnum PlayState)
        {
            try
            {
                // Any other PlayStateEnum value falls through the switch and does nothing.
                switch (PlayState)
                {
                    case PlayStateEnum.PAUSED:
                        DLSLogging.InstrumentTrace("SR5500Suite.SuiteEmulation.SuitePause");
                        // Pausing leaves DEE in whatever state it had. Only STOPPED disables it. A
                        // pause followed by PLAYING runs EnableDEE(true) again, which recompiles
                        // only if a unit reports NeedsCompilation.
                        m_CESuiteObj.SuiteEmulation.SuitePause();
                        break;
                    case PlayStateEnum.STOPPED:
                        DLSLogging.InstrumentTrace("SR5500Suite.SuiteEmulation.SuiteStop");
                        m_CESuiteObj.SuiteEmulation.SuiteStop();
                        // DEE is disabled only after the emulation is stopped.
                        EnableDEE(false);
                        break;
                    case PlayStateEnum.PLAYING:
                        // DEE is enabled and compiled before play starts, so play does not begin
                        // until the compile wait in EnableDEE has returned.
                        EnableDEE(true);
                        DLSLogging.InstrumentTrace("SR5500Suite.SuiteEmulation.SuitePlay");
                        m_CESuiteObj.SuiteEmulation.SuitePlay();
                        break;
                }
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPlayState Exception: " + e.Message, e);
            }
        }

        #region Channel Member Functions

        /// <summary>
        /// Clears channels on every added unit. It stops at the first unit that fails, and units
        /// before it stay cleared. Nothing here restores the Dual baseline that Connect and
        /// EnsureIdle set up.
        /// </summary>
        public void ClearChannels()
        {
            try
            {
                for (int i = 0; i < m_NumberOfUnits; i++)
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(i).ClearChannels", i);
                m_CESuiteObj.get_Unit(i).ClearChannels();
            }
        }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.ClearChannels Exception: " + e.Message, e);
            }
        }
        
        /// <summary>
        /// Single-unit form. UnitIndex goes straight to get_Unit without a range check against the
        /// unit count.
        /// </summary>
        public void ClearChannels(int UnitIndex)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(i).ClearChannels", UnitIndex);
                m_CESuiteObj.get_Unit(UnitIndex).ClearChannels();
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.ClearChannels Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Unit-0 form. It sets the type, enables path 0 and replays cached unit-0 carrier
        /// frequencies, but not receiver bandwidths. The per-unit overload replays both.
        /// </summary>
        public void SetChannelConfiguration(ChannelConfigurationType Type)
        {
            try
            {
                DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(0).ChannelConfiguration", Type);
                // ChannelConfigurationType values map to the library enum by number. Reordering or
                // renumbering either one changes the configuration sent.
                m_CESuiteObj.get_Unit(0).ChannelConfiguration = (Miroria.WirelessChEmulator.ChannelConfigurationType)(int)Type;
                SetPathEnabled(0, 0, true);
                // Path 0 of channel 1 is not enabled for MIMO_2X2.
                if (Type != ChannelConfigurationType.MIMO_2X2)
                    SetPathEnabled(1, 0, true);

                // A cached 0.0 means "never set". Only non-zero unit 0 frequencies are reapplied
                // after the configuration change.
                if (m_dCarrierFreq[0, 0] != 0.0)
                    SetChannelCarrierFreq(0, m_dCarrierFreq[0,0]);

                // The two-argument SetChannelCarrierFreq targets unit 0. It writes the same value
                // back into the cache and sends it in Hz, so a cached 2140 goes out as 2.14e9.
                if (m_dCarrierFreq[0, 1] != 0.0)
                    SetChannelCarrierFreq(1, m_dCarrierFreq[0, 1]);
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetChannelConfiguration Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Per-unit form. For example, after SetReceiverBandwidth(1, 0, 5.0), a configuration
        /// change on unit 1 sends 5 MHz again, and the AWGN bandwidth is rounded up to 6.5 MHz
        /// again. The cache is read only after the hardware writes above have succeeded.
        /// </summary>
        public void SetChannelConfiguration(int iUnitNo, ChannelConfigurationType Type)
        {
            try
            {
                DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(" + iUnitNo.ToString() + ").ChannelConfiguration", Type);
                m_CESuiteObj.get_Unit(iUnitNo).ChannelConfiguration = (Miroria.WirelessChEmulator.ChannelConfigurationType)(int)Type;
                SetPathEnabled(0, 0, true, iUnitNo);
                if (Type != ChannelConfigurationType.MIMO_2X2)
                    SetPathEnabled(1, 0, true, iUnitNo);

                // Non-zero cached carrier frequencies and receiver bandwidths for this unit are
                // replayed after the configuration change. Zero entries are skipped.
                if (m_dCarrierFreq[iUnitNo, 0] != 0.0)
                    SetChannelCarrierFreq(iUnitNo, 0, m_dCarrierFreq[iUnitNo, 0]);

                if (m_dCarrierFreq[iUnitNo, 1] != 0.0)
                    SetChannelCarrierFreq(iUnitNo, 1, m_dCarrierFreq[iUnitNo, 1]);

                // The replay calls the full SetReceiverBandwidth, including the temporary minimum
                // write and the AWGN update. That call also rewrites the cache with the same
                // value.
                if (m_dReceiverBW[iUnitNo, 0] != 0.0)
                    SetReceiverBandwidth(iUnitNo, 0, m_dReceiverBW[iUnitNo, 0]);

                if (m_dReceiverBW[iUnitNo, 1] != 0.0)
                    SetReceiverBandwidth(iUnitNo, 1, m_dReceiverBW[iUnitNo, 1]);
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetChannelConfiguration Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// This function returns the Channel configuration
        /// </summary>
        /// <returns>The channel configuration</returns>
        public SR5500ChannelEmulator.ChannelConfigurationType GetChannelConfiguration()
        {
            try
            {
                // The Dual default is replaced by the value read from unit 0. It is returned only
                // as the declared type before the read.
                Miroria.WirelessChEmulator.ChannelConfigurationType ccType = Miroria.WirelessChEmulator.ChannelConfigurationType.Dual;

                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.get_Unit(0).ChannelConfiguration");
                ccType = m_CESuiteObj.get_Unit(0).ChannelConfiguration;
                DLSLogging.InstrumentTrace("Config Type => ", ccType);

                // Converted back by numeric value, so both enums must keep matching numbers.
                return (SR5500ChannelEmulator.ChannelConfigurationType)(int)ccType;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetChannelConfiguration Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Adds a channel to unit 0 only. There is no per-unit overload. On units where
        /// Is3420DBBPresent is false, EnsureIdle's ClearChannels removes channels added here. Where
        /// it is true, EnsureIdle only reconfigures routing.
        /// </summary>
        public void AddChannel(ChanInputSourceTypes insrc, ChanOutputSinkTypes outSink, int nPaths)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.Get_Unit(0).AddChannel", insrc, outSink, nPaths);
                // Source and sink enums are cast by numeric value into the library types. Their
                // numbers must match the library's.
                m_CESuiteObj.get_Unit(0).AddChannel(
                    (Miroria.WirelessChEmulator.ChanInputSourceType)(int)insrc,
                    (Miroria.WirelessChEmulator.ChanOutputSinkType)(int)outSink,
                    nPaths
                );
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.AddChannel Exception: " + e.Message, e);
            }
        }

        #endregion

        #region Level Functions

        /// <summary>
        /// AutoSet called by DLS applications to establish the SR5000 calibration+offsets in order to enable 
        /// accurate setting of the output power at the DUT's input.
        /// </summary>
        public void AutoSetLevel(int iChannel)
        {
            // Single-unit overload that targets unit 0.
            AutoSetLevel(0, iChannel);
        }

        /// <summary>
        /// Runs AutoSet on one channel at most once until its flag is cleared. For unit 1, channel
        /// 0, the flag index is 1 * 2 + 0 = 2. The overload without a unit number passes 0.
        /// </summary>
        public void AutoSetLevel(int UnitNo, int iChannel)
        {
            try
            {
                // Autoset runs only once per flag entry. Connect, Disconnect and EnsureIdle clear
                // the flags, so the next call after one of them runs it again. The flag array is
                // indexed by UnitNo * 2 + iChannel.
                if (m_AutosetPerformedAlready[UnitNo * 2 + iChannel] == false)
                {
                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(" + UnitNo.ToString() + ").get_Channel(" + iChannel.ToString() + ").AutoSet", UnitNo);
                    // The flag is set only after AutoSet returns. A failed AutoSet leaves it
                    // false, so the next call tries again.
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).AutoSet();
                    m_AutosetPerformedAlready[UnitNo * 2 + iChannel] = true;
                }
                else
                {
                    DLSLogging.InstrumentTrace("Will not perform Autoset as it is already turned on");
                }
            }
            catch (Exception e)
            {
                // On failure, the measured input level is read so it can go into the thrown
                // message. If that read also fails, a message naming the read failure is thrown
                // instead.
                double measLevel = 0.0;;
                try
                {
                    measLevel = GetMeasChannelInputLevel(UnitNo, iChannel);
                }
                catch (Exception ex)
                {
                    throw new DLSException("SR5500ChannelEmulator.AutoSetLevel Exception:Failed to GetMeasChannelInputLevel " + ex.Message + ex.ToString());
                }
                finally
                {
                    // Because this finally block throws, its exception replaces any exception
                    // thrown by the inner catch. A failed level read therefore reaches the caller
                    // as this message with a level of 0. A successful read gives the measured
                    // level followed by the original AutoSet error.
                    throw new DLSException("SR5500ChannelEmulator.AutoSetLevel Exception:GetMeasuredChannelInputLevel: " + measLevel.ToString() + " db  " + e.Message + e.ToString());
                }
            }
        }

        public double GetMeasChannelInputLevel(int iChannel)
        {
            return GetMeasChannelInputLevel(0, iChannel);
        }

        /// <summary>
        /// Reads the level from the driver on each call. Unlike GetLastSetChannelInputLevel, it is
        /// not a cached request. AutoSetLevel also calls it when an autoset fails.
        /// </summary>
        public double GetMeasChannelInputLevel(int UnitNo, int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).CurrMeasInputLevel", UnitNo, iChannel);
                return m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).CurrMeasInputLevel;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetMeasChannelInputLevel Exception: " + e.Message, e);
            }
        }

        public double GetMeasChannelOutputLevel(int iChannel)
        {
            return GetMeasChannelOutputLevel(0, iChannel);
        }

        /// <summary>
        /// Reads the measured output level from the driver on each call. Its log line records only
        /// the channel, not the unit.
        /// </summary>
        public double GetMeasChannelOutputLevel(int UnitNo, int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).CurrMeasOutputLevel", iChannel);
                return m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).CurrMeasOutputLevel;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetMeasChannelOutputLevel Exception: " + e.Message, e);
            }
        }

            public void SetChannelInputLevel(int iChannel, double dLevel)
            {
                SetChannelInputLevel(0, iChannel, dLevel);
            }

            /// <summary>
            /// Unit-aware form, called with unit 0 by the two-argument overload. The cache index
            /// UnitNo * 2 + iChannel must stay within 0–3. Outside that range the write throws
            /// inside the try and is wrapped, before the hardware is touched.
            /// </summary>
            public void SetChannelInputLevel(int UnitNo, int iChannel, double dLevel)
            {
                try
                {
                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).SetChannelInputLevel", UnitNo, iChannel, dLevel);
                    // The requested input level is cached at index UnitNo * 2 + iChannel before
                    // the hardware write, so GetLastSetChannelInputLevel returns it even if the
                    // write fails.
                    m_SetChannelInputPowers[UnitNo * 2 + iChannel] = dLevel;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).ChanInputLevel = dLevel;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.SetChannelInputLevel Exception: " + e.Message, e);
                }
            }

        /// <summary>
        /// This function selects and enables the appropriate ChannelConfigurationAndRoutingStruct for DBB1\2
        /// cross-over or not. 
        /// If we have a 5500M instrument, we should have an option available on the instrument
        /// to choose between a single baseband crossover (single->dual configuration) and dual
        /// DBB configuration.  In the case of dual, the DLS test specifies which baseband to enable
        /// </summary>
        /// <param name="UnitNo">unit index</param>
        /// <param name="enableDBBCH1">enable baseband 1</param>
        /// <param name="enableDBBCH2">enable baseband 2</param>
        /// <param name="chanType">channel configuration</param>
        public void ConfigureChannelRouting(int UnitNo,
                                            bool enableDBBCH1,
                                            bool enableDBBCH2,
                                            ChannelConfigurationType chanType)
        {
            // Has two paths, chosen by the unit's options. With UDIG support, a full routing
            // struct picks baseband or RF inputs per channel. Without it, only plain RF is allowed
            // and just the configuration type is written. Both paths then raise baseband channel
            // levels to 0.0 and enable path 0.
            try
            {
                // Set before the option check, so it is written on both branches, including the
                // branch that then throws.
                m_CESuiteObj.get_Unit(UnitNo).ShouldConnectOnError = true;

                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).ChannelConfigurationAndRouting:DBB1: " +
                   enableDBBCH1 + ":DBB2:" + enableDBBCH2 + " ChanType:" + chanType.ToString());

                // Is this a 5500M instrument?
                if ( ((SR5500)m_CESuiteObj.get_Unit(UnitNo)).InstrOptions.IsUDIGAvailable == true)
                {
                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).ChannelConfigurationAndRouting:MIMO Detected.");
                    // Inputs, outputs, loopback and cross-path ports and the configuration type
                    // are all assigned on this local struct before it is written to the unit in
                    // one step.
                    ChannelConfigurationAndRoutingStruct routingStruct = new ChannelConfigurationAndRoutingStruct();

                    // With baseband 1 enabled, channel 0 takes its input from the U_DIG port.
                    // Otherwise it takes the first RF input.
                    if (enableDBBCH1 == true)
                        routingStruct.CH0Input = PortType.U_DIG;
                    else
                        routingStruct.CH0Input = PortType.RF_IN_RF;

                    // This Routing struct only applies when 5500 is in MIMO mode.                    
                    if (enableDBBCH2 == true)
                    {
                        // For RxDiversity, both channels read the same U_DIG port. For other
                        // types, channel 1 uses U_DIG2. Without baseband 2, it uses the second RF
                        // input.
                        if (chanType == ChannelConfigurationType.RxDiversity)
                            routingStruct.CH1Input = PortType.U_DIG;
                        else
                            routingStruct.CH1Input = PortType.U_DIG2;
                    }
                    else
                        routingStruct.CH1Input = PortType.RF_IN2_RF;

                    // Outputs do not depend on the baseband flags. Channel 0 always goes to the
                    // first RF output and channel 1 to the second.
                    routingStruct.CH0Output = PortType.RF_OUT_RF;
                    routingStruct.CH1Output = PortType.RF_OUT2_RF;

                    // Loopback and external cross-path ports are always set inactive, so routing
                    // is only straight input to output.
                    routingStruct.CH0LoopbackInput = PortType.Inactive;
                    routingStruct.CH0LoopbackOutput = PortType.Inactive;
                    routingStruct.CH1LoopbackInput = PortType.Inactive;
                    routingStruct.CH1LoopbackOutput = PortType.Inactive;
                    routingStruct.CH0ExtCrossPathInput = PortType.Inactive;
                    routingStruct.CH1ExtCrossPathInput = PortType.Inactive;
                    // chanType is cast by numeric value, so this enum must keep the same numbers
                    // as the library's ChannelConfigurationType.
                    routingStruct.channelConfig = (Miroria.WirelessChEmulator.ChannelConfigurationType)(int)chanType;

                    DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).ChannelConfigurationAndRouting:SetVariable.");
                    // The struct is assigned as a whole. Until this line, none of the routing
                    // choices above has reached the unit.
                    m_CESuiteObj.get_Unit(UnitNo).ChannelConfigurationAndRouting = routingStruct;
                    // Both channel outputs are enabled whatever the baseband flags are.
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).IsOutputEnabled = true;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).IsOutputEnabled = true;

                    // Both channel input levels start at -10. Channels with baseband enabled are
                    // then set to 0.0 below.
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).ChanInputLevel = -10.0;
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).ChanInputLevel = -10.0;
                }
                else
                {
                    // This branch is for a standard SR5500 modality - This modality does not offer the baseband I/Q connectivity.
                    // Therefore, DBB is not supported in DLS for such a configuration.
                    if (enableDBBCH1 || enableDBBCH2)
                    {
                        // On a unit without UDIG support, asking for either baseband logs an alert
                        // and throws before any channel setting changes. Only ShouldConnectOnError
                        // has been written by then.
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS_ALERT,
                            "A SR5500M unit is required to enable DBB.  Please contact Miroria support to upgrade SR5500 [" + UnitNo.ToString() + "].");
                        throw new DLSException( "A SR5500M unit is required to enable DBB.  Please contact Miroria support to upgrade SR5500 [" + UnitNo.ToString() + "]." );
                    }
                    else
                    {
                        // On a unit without the M option, only the configuration type is set. The
                        // routing struct is not used.
                        m_CESuiteObj.get_Unit(UnitNo).ChannelConfiguration = (Miroria.WirelessChEmulator.ChannelConfigurationType)(int)chanType;
                    }

                }

                // Worked case on a unit with UDIG support and only baseband 1: channel 0 reads
                // U_DIG and ends at 0.0, while channel 1 reads the second RF input and stays at
                // -10.
                if (enableDBBCH1)
                {
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).ChanInputLevel = 0.0;
                }

                if (enableDBBCH2)
                {
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).ChanInputLevel = 0.0;
                }
                // These channels need to be active + enabled regardless of DBB;
                // reason being that at least call model update happens on them.
                // Else, !active + valid PN chan_obj[index].ChanInputLevel causes error
                // m_ErrCode = 0, m_native_errorcode = -502915518(CrossSite:
                //                             Call "Channel_ObjClass::set_ChanInputLevel" failed with return value => 0) failed
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(0).get_Path(0).IsEnabled = true;
                // Path 0 of channel 1 is not enabled for MIMO_2X2.
                if (chanType != ChannelConfigurationType.MIMO_2X2)
                {
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(1).get_Path(0).IsEnabled = true;
                }

            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetMeasChannelOutputLevel Exception: " + e.Message, e);
            }
        }

        public void EnableMIMOCrossovers(int iChannel, bool Enable)
        {
            EnableMIMOCrossovers(0, iChannel, Enable);
        }

        public void EnableMIMOCrossovers(int UnitNo, int iChannel, bool Enable)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).set_MIMO_hEnabled", UnitNo, iChannel, Enable);
                // The channel index is used both to select the channel and as the crossover index
                // passed to set_MIMO_hEnabled.
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).set_MIMO_hEnabled(iChannel, Enable);
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.EnableMIMOCrossovers Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Returns the difference between the two h terms of one unit-0 channel. Any iChannel other
        /// than 0 uses the h1 - h0 form. There is no per-unit overload.
        /// </summary>
        public double GetMIMOPowerRatio(int iChannel)
        {
            try
            {
                double ratio = 0;
                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.get_MIMO_h", iChannel, 0);
                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.get_MIMO_h", iChannel, 1);
                // This always reads unit 0.
                double h0 = m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_MIMO_h(0);
                DLSLogging.Trace("h0 = ", h0);
                double h1 = m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_MIMO_h(1);
                DLSLogging.Trace("h1 = ", h1);

                if (iChannel == 0)
                {
                    // The ratio is taken from the perspective of the channel asked for. For
                    // example, h0 = -3 and h1 = -9 give 6 for channel 0 and -6 for channel 1.
                    ratio = h0 - h1;
                }
                else
                {
                    ratio = h1 - h0;
                }
                DLSLogging.Trace("Ratio returned from SR500 for this channel = ", ratio);
                return ratio;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetMIMOPowerRatios Exception: " + e.Message, e);
            }
        }

        public void SetChannelOutputLevel( int iChannel, double dLevel)
        {
            SetChannelOutputLevel(0, iChannel, dLevel);
        }

        /// <summary>
        /// Writes the requested level to ChanOutputLevel as given. The OutputLevelOffset that
        /// SetChannelCableLoss writes is a separate property, so this value is not adjusted here by
        /// cable loss or power offset.
        /// </summary>
        public void SetChannelOutputLevel(int UnitNo, int iChannel, double dLevel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).SetChannelOutputLevel", UnitNo, iChannel, dLevel);
                // The output level is cached before the hardware write.
                // GetLastSetChannelOutputLevel reports the last request, not a reading from the
                // unit.
                m_SetChannelOutputPowers[UnitNo * 2 + iChannel] = dLevel;
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).ChanOutputLevel = dLevel;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetChannelOutputLevel Exception: " + e.Message, e);
            }
        }
        internal double GetLastSetChannelOutputLevel(int	iChannel)
        {
            return GetLastSetChannelOutputLevel(0, iChannel);
        } 

        /// <summary>
        /// No try block here. An index outside 0–3 throws IndexOutOfRangeException directly, not a
        /// DLSException.
        /// </summary>
        internal double GetLastSetChannelOutputLevel(int UnitNo, int iChannel)
        {
            double dLevel = 0.0;
                // This returns the cached request, or 0.0 if none was made since InitializeVars.
                // It does not query the instrument.
                dLevel = m_SetChannelOutputPowers[UnitNo * 2 + iChannel];
            return dLevel;
        } 

        internal double GetLastSetChannelInputLevel(int iChannel)
        {
            return GetLastSetChannelInputLevel(0, iChannel);
        } 

        /// <summary>
        /// As with the output form, there is no try block, so an index outside 0–3 throws
        /// IndexOutOfRangeException unwrapped.
        /// </summary>
        internal double GetLastSetChannelInputLevel(int UnitNo, int iChannel)
        {
            double dLevel = 0.0;
                // This returns the cached request, or 0.0 if none was made since InitializeVars.
                dLevel = m_SetChannelInputPowers[UnitNo * 2 + iChannel];
            return dLevel;
        } 

        #endregion

        public void SetChannelCarrierFreq(int iChannel, double dCarrFreqMHz)
        {
            SetChannelCarrierFreq(0, iChannel, dCarrFreqMHz);
        }

        public void SetChannelCarrierFreq(int UnitNo, int iChannel, double dCarrFreqMHz)
        {
            try
            {
                // The frequency is cached in MHz but sent to the unit in Hz. For example, 1950 MHz
                // is written as 1.95e9. A cached 0.0 means "never set", and
                // SetChannelConfiguration skips it.
                m_dCarrierFreq[UnitNo, iChannel] = dCarrFreqMHz;
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(UnitNo).SetChannelCarrierFreq", UnitNo, iChannel, dCarrFreqMHz);
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).CarrierFrequency = dCarrFreqMHz * 1e6;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetChannelCarrierFreq Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// There is no per-unit overload, so a second unit's carrier frequency cannot be read
        /// through this method.
        /// </summary>
        public double GetChannelCarrierFreq(int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).GetChannelCarrierFreq", iChannel);
                // This returns the unit's value in Hz, while SetChannelCarrierFreq takes MHz.
                return m_CESuiteObj.get_Unit(0).get_Channel(iChannel).CarrierFrequency;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetChannelCarrierFreq Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Reads unit 0's bypass flag. Neither reading nor setting bypass has a per-unit overload.
        /// </summary>
        public bool GetChannelBypassMode(int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).GetChannelBypassMode", iChannel);
                return m_CESuiteObj.get_Unit(0).get_Channel(iChannel).IsByPassed;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.GetChannelBypassMode Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Sets the channel bypass mode
        /// When set to true, the Tx is driven by the WTS PCTL:CH and Rx is tied to the phone
        /// </summary>
        /// <param name="bBypassMode">Flag to enable or disable Bypass Mode</param>
        /// <param name="iChannel">Channel number</param>
        public void SetChannelBypassMode(int iChannel, bool bBypassMode)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetChannelBypassMode", iChannel, bBypassMode);
                // Bypass is set on unit 0 only.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).IsByPassed = bBypassMode;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetChannelBypassMode Exception: " + e.Message, e);
            }
        }

        public void SetPathEnabled(int iChannel, int iPath, bool bEnabled)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetPathEnabled", iChannel, iPath, bEnabled);
                // This overload always addresses unit 0. Use the UnitNo overload for the second
                // unit.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_Path(iPath).IsEnabled = bEnabled;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathEnabled Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// The unit number comes last in this overload, after the enable flag, unlike most per-unit
        /// methods here, which take it first. Connect, EnsureIdle and the per-unit
        /// SetChannelConfiguration use this form.
        /// </summary>
        public void SetPathEnabled(int iChannel, int iPath, bool bEnabled, int UnitNo)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(" + UnitNo.ToString() + ".SetPathEnabled", iChannel, iPath, bEnabled);
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).get_Path(iPath).IsEnabled = bEnabled;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathEnabled Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Unit 0 only. For example, ModulationTypes.Rician, numbered 3, is sent as library value
        /// 3. This method does not go through SR5500ModulationTypeEnums.
        /// </summary>
        public void SetPathModType(int iChannel, int iPath, ModulationTypes modType)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetPathModType", iChannel, iPath, modType);
                // ModulationTypes values are cast by number. None is 1 here, so the library enum
                // must share these numbers.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_Path(iPath).ModType = (Miroria.WirelessChEmulator.ModulationType)(int)modType;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathModType Exception: " + e.Message, e);
            }
        }

        public void SetPathDelay(int iChannel, int iPath, double dDelay)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetPathDelay", iChannel, iPath, dDelay);
                // The delay is passed through unchanged, in seconds, unlike the fading tables,
                // which convert from µs.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_Path(iPath).Delay = dDelay;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathDelay Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Unit 0 only. The value is passed through unchanged, just as the profile methods write
        /// their DoppVelocity argument into FadingDoppVelocity.
        /// </summary>
        public void SetPathFadingDoppVelocity(int iChannel, int iPath, double dDoppVel)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetPathFadingDoppVelocity", iChannel, iPath, dDoppVel);
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_Path(iPath).FadingDoppVelocity = dDoppVel;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathFadingDoppVelocity Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Unit 0 only. The loss is in dB relative to the other paths, the same quantity the
        /// profile tables write, where most profiles give one path 0 dB.
        /// </summary>
        public void SetPathRelPathLoss(int iChannel, int iPath, double dRelPathLoss)
        {
            try
            {
                DLSLogging.InstrumentTrace("SR5500Suite.get_Unit(0).SetPathRelPathLoss", iChannel, iPath, dRelPathLoss);
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).get_Path(iPath).RelPathLoss = dRelPathLoss;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.SetPathRelPathLoss Exception: " + e.Message, e);
            }
        }

        public void SetMeasurementType(int iChannel, SR5500ChannelEmulator.MeasurementModeType MeasurementMode)
        {
            try
            {
                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(0).get_Channel(" + iChannel.ToString() + ").MeasMode",
                         MeasurementMode);
                // The measurement mode is cast by numeric value into the library enum.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).MeasMode =
                        (Miroria.WirelessChEmulator.MeasurementModeType)(int)MeasurementMode;
            }
            catch (Exception e)
            {
                throw new DLSException("SR5500ChannelEmulator.Channel.SetMeasurementType Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Unit 0 only. Unlike most methods here, the exception is wrapped without a method-name
        /// prefix.
        /// </summary>
        public void SetTriggerThreshold(int iChannel, double TriggerThreshold)
        {
            try
            {
                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(0).Channel.MeasTrigThreshold", iChannel, TriggerThreshold);
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).MeasTrigThreshold = TriggerThreshold;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

            /// <summary>
            /// Sets the Channel Cable Loss offset on the 5500.
            /// We add the user-calibrated loss to the 5500 Autoset value
            /// </summary>
            /// <param name="iChannel">Channel #</param>
            /// <param name="cableloss">cable loss etc </param>
            internal void SetChannelCableLoss(int iChannel, double cableloss)
            {
                SetChannelCableLoss(0, iChannel, cableloss);
            }

            /// <summary>
            /// Stores the cable loss and writes loss plus the stored power offset to the unit as
            /// one OutputLevelOffset. SetChannelPowerOffset calls this with the stored loss
            /// whenever the offset changes.
            /// </summary>
            internal void SetChannelCableLoss(int UnitNo, int iChannel, double cableloss)
            {
                try
                {
                    DLSLogging.Trace(new object[] { "SetChannelCableLoss:" + UnitNo.ToString() + ":" + iChannel.ToString() + ":" + cableloss.ToString() });
                    // Offsets are stored per unit and channel at index UnitNo * 2 + iChannel. The
                    // arrays hold four entries, for two units of two channels each. Unit 1,
                    // channel 0 is index 2.
                    m_DLPathLosses[UnitNo * 2 + iChannel] = cableloss;
                    // The limit is on the magnitude of cable loss plus power offset. Any sum
                    // beyond ±20 is written as ±20, keeping its sign. For example, 15 + 8 = 23
                    // gives 20, and -25 + 0 = -25 gives -20. A sum of 12 + 3 = 15 is written
                    // as 15.
                    if (Math.Abs(m_DLPathLosses[UnitNo * 2 + iChannel] + m_ChannelPowerOffsets[UnitNo * 2 + iChannel]) > 20.0)
                    {
                        // A sum of exactly 20 or -20 fails the strict comparison above, so the
                        // else branch writes it unchanged.
                        double clampedOffset = (m_DLPathLosses[UnitNo * 2 + iChannel] + m_ChannelPowerOffsets[UnitNo * 2 + iChannel]) > 0.0 ? 20.0 : -20.0;
                        DLSLogging.Trace(new object[] { "5500 Channel offset loss exceeds 20 dB in magnitude so coercing value to " + clampedOffset.ToString() + " dB" });
                        DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(UnitNo).Channel.OutputLevelOffset", UnitNo, iChannel, clampedOffset);
                        m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).OutputLevelOffset = clampedOffset;
                    }
                    else
                    {
                        // The logged value uses the cableloss argument, while the written value
                        // reads the array entry just set from it, so both show the same sum.
                        DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(UnitNo).Channel.OutputLevelOffset", UnitNo, iChannel, cableloss + m_ChannelPowerOffsets[UnitNo * 2 + iChannel]);
                        m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).OutputLevelOffset = m_DLPathLosses[UnitNo * 2 + iChannel] + m_ChannelPowerOffsets[UnitNo * 2 + iChannel];
                    }
                }
                catch (Exception e)
                {
                    throw new DLSException(e);
                }
            }

            /// <summary>
            /// Sets the Channel Calibration Offset on the 5500.
            /// We use this to set powers to be Inbound by adding the compensation( Inbound - Outbound)
            /// </summary>
            /// <param name="iChannel">Channel No</param>
            /// <param name="Offset">Offset in dB</param>
            internal void SetChannelPowerOffset(int iChannel, double Offset)
            {
                SetChannelPowerOffset(0, iChannel, Offset);
            }

            /// <summary>
            /// Per-unit form. For unit 1, channel 1, the entry used is 1 * 2 + 1 = 3.
            /// </summary>
            internal void SetChannelPowerOffset(int UnitNo, int iChannel, double Offset)
            {
                try
                {
                    DLSLogging.Trace(new object[] { "Updating Channel Power Offset ", iChannel, Offset });
                    // With no cable loss ever stored, the stored loss is 0.0, so the offset alone
                    // is written. An offset of 2.5 gives OutputLevelOffset 2.5, and an offset of
                    // 25 is clamped to 20.
                    m_ChannelPowerOffsets[UnitNo * 2 + iChannel] = Offset;
                    // Reapplies the stored cable loss so the unit's OutputLevelOffset is always
                    // cable loss plus power offset. Setting either one rewrites the combined
                    // value.
                    SetChannelCableLoss(UnitNo, iChannel, m_DLPathLosses[UnitNo * 2 + iChannel]);
                }

                catch (Exception e)
                {
                    throw new DLSException(e);
                }

            }


            /// <summary>
            /// Gets the Channel cable/antenna loss
            /// </summary>
            /// <param name="iChannel">Channel#</param>
            /// <returns>Offset in dB</returns>
            internal double GetChannelCableLoss(int iChannel)
        {
            return GetChannelCableLoss(0, iChannel);
        }

        /// <summary>
        /// Returns the unit's current OutputLevelOffset, which is cable loss plus power offset
        /// after clamping, not the stored loss alone. For example, loss 15 with offset 8 reads back
        /// as 20.
        /// </summary>
        internal double GetChannelCableLoss(int UnitNo, int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("get::SR5500Suite.get_Unit(UnitNo).Channel.OutputLevelOffset", UnitNo, iChannel);
                return m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).OutputLevelOffset;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        internal double GetReceiverBandwidth(int iChannel)
        {
            return GetReceiverBandwidth(0, iChannel);
        }

        /// <summary>
        /// Returns the receiver's exact value, not the rounded AWGN bandwidth. After
        /// SetReceiverBandwidth(0, 0, 5.0), this gives 5.0 while GetAWGNBandwidth(0) gives 6.5.
        /// </summary>
        internal double GetReceiverBandwidth(int UnitNo, int iChannel)
        {
            try
            {
                DLSLogging.InstrumentTrace("get::SR5500Suite.get_Unit(UnitNo).Channel.ReceiverBandwidth", UnitNo, iChannel);

                // The unit reports Hz. Dividing by 1e6 gives MHz, so 5e6 is returned as 5.0.
                return m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).ReceiverBandwidth / 1e6;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        public void SetNumAverageExp(int iChannel, int NumAveragesExp)
        {

            try
            {
                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(0).Channel.MeasNumAveragesExponent", iChannel, NumAveragesExp);
                // Exponent of the averaging count, passed through to the unit as given.
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).MeasNumAveragesExponent = NumAveragesExp;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Unit 0 only. The crest factor is passed through without conversion.
        /// </summary>
        public void SetCrestFactor(int iChannel, double CrestFactor)
        {
            try
            {
                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(0).Channel.ChanCrestFactor", iChannel, CrestFactor);
                m_CESuiteObj.get_Unit(0).get_Channel(iChannel).ChanCrestFactor = CrestFactor;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


            /// <summary>
            /// Sets the Receiver Bandwidth on the 5500.
            /// The AWGN bandwidth is set to the nearest supported 5500 noise bandwidth
            /// that is not below the requested bandwidth.
            /// </summary>
            /// <param name="iChannel">Channel</param>
            /// <param name="bandwidthMHz">Bandwidth in MHz</param>
            public void SetReceiverBandwidth(int iChannel, double bandwidthMHz)
            {
                SetReceiverBandwidth(0, iChannel, bandwidthMHz);
            }

            /// <summary>
            /// Per-unit form, called by the unit-0 overload and by the per-unit
            /// SetChannelConfiguration replay. The cache write sits before the try, so a UnitNo or
            /// iChannel above 1 throws IndexOutOfRangeException unwrapped.
            /// </summary>
            public void SetReceiverBandwidth(int UnitNo, int iChannel, double bandwidthMHz)
            {
                // The requested value is cached in MHz before any hardware call.
                // SetChannelConfiguration replays it even if the write below throws.
                m_dReceiverBW[UnitNo, iChannel] = bandwidthMHz;
                // bandwidth is in Hz for the receiver write, while the table search below compares
                // in MHz.
                double bandwidth = bandwidthMHz * 1e6;
                try
                {
                    // i ends between 0 and 3 and indexes AWGNBWLookupTable directly below.
                    int i = 0;
                    // Picks the first entry in AWGNBWLookupTable that is not below the requested
                    // bandwidth. The index stops at the last entry, so larger requests are clamped
                    // to it. For example, 5 MHz gives 6.5, 13 MHz gives 13.0, 1.0 MHz gives 1.625
                    // and 40 MHz gives 26.0.
                    while ((i < AWGNBWLookupTable.Length - 1) && (bandwidthMHz > AWGNBWLookupTable[i]))
                    {
                        ++i;
                    }
                    DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(UnitNo).Channel.ReceiverBandwidth (temporary set)", UnitNo, iChannel, MIN_RECEIVER_BANDWIDTH);
                    // The receiver bandwidth is always written twice in this order: first
                    // MIN_RECEIVER_BANDWIDTH (1.4e6 Hz), then the requested value. Keep both
                    // writes and their order when changing this method.
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).ReceiverBandwidth = MIN_RECEIVER_BANDWIDTH;

                    DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(UnitNo).Channel.ReceiverBandwidth (actual asked for value)", UnitNo, iChannel, bandwidth);
                    m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).ReceiverBandwidth = bandwidth;

                    // The AWGN bandwidth gets the rounded-up table value in MHz, not the exact
                    // request. So the noise bandwidth is equal to or wider than the receiver
                    // bandwidth unless the request is above 26 MHz.
                    SetAWGNBandwidth(UnitNo, iChannel, AWGNBWLookupTable[i]);
                }
                catch (Exception e)
                {
                    throw new DLSException(e);
                }
            }

        /// <summary>
        /// Starts an autoset without waiting for it to finish. Progress arrives through
        /// SR5500ChannelEmulator_OnAutosetProgressChange, and DoWaitForBeginAutoSetComplete polls
        /// the resulting fields. The handler is attached to the unit, not to the channel.
        /// </summary>
        public void BeginAutoSet(int UnitNo,int iChannel)
        {
            try
            {
                // Any autoset already running on this channel is cancelled before a new one
                // begins.
                CancelBeginAutoSet(UnitNo, iChannel);
                DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(" + UnitNo.ToString() + ").get_Channel(" + iChannel.ToString() + ").BeginAutoSet");

                try
                {
                    // Progress fields are reset before subscribing, so a status of 100 from an
                    // earlier run cannot end the next wait at once. Errors in this block are
                    // discarded, and the autoset still starts.
                    m_strAutoSetStatus = "";
                    m_dAutoSetStatus = 0;
                    m_bAddAutoSetEvent = true;
                    // Progress events update m_strAutoSetStatus and m_dAutoSetStatus.
                    // BeginAutoSetStatus and DoWaitForBeginAutoSetComplete read these.
                    m_CESuiteObj.get_Unit(UnitNo).OnAutosetProgressChange += new Miroria.WirelessChEmulator.AutosetProgressChangeHandler(SR5500ChannelEmulator_OnAutosetProgressChange);
                }
                catch (Exception)
                {
                }
                // The channel's BeginAutoSet is called only after the handler is attached.
                m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).BeginAutoSet();
            }
            catch (Exception e)
            {
                DLSLogging.InstrumentTrace(e.ToString());
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Copies the event's message and percentage into the fields read by BeginAutoSetStatus and
        /// DoWaitForBeginAutoSetComplete. Any exception inside, including one from logging, is
        /// discarded and does not leave the handler.
        /// </summary>
        void SR5500ChannelEmulator_OnAutosetProgressChange(object sender, Miroria.WirelessChEmulator.DriverFunction.AutosetProgressEventArgs args )
        {
            try
            {
            m_strAutoSetStatus = args.Message;
            m_dAutoSetStatus = args.PercentComplete;
            DLSLogging.Trace(new object[] { "SR5500ChannelEmulator_OnAutosetProgressChange:" + m_strAutoSetStatus + " PercentComplete:" + m_dAutoSetStatus.ToString() });
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Cancel long running Autoset initiated by the BeginAutoSet() function 
        /// </summary>
        /// <param name="iChannel">Channel# of the autoset</param>
        public void CancelBeginAutoSet(int UnitNo, int iChannel)
        {
            // Also called at the start of every BeginAutoSet, so an exception from CancelAutoSet
            // stops a new autoset from starting. DoWaitForBeginAutoSetComplete calls it too after
            // a failure.
            try
            {
            DLSLogging.InstrumentTrace("set::SR5500Suite.get_Unit(" + UnitNo.ToString() + ").get_Channel(" + iChannel.ToString() + ").CancelBeginAutoSet", UnitNo );
            m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).CancelAutoSet();
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Returns the last progress message, or an empty string after BeginAutoSet or
        /// InitializeVars has reset it.
        /// </summary>
        public string BeginAutoSetStatus()
        {
            try
            {
                return m_strAutoSetStatus;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Long running AutoSet 
        /// We Poll for Autoset to complete until Autoset returns, for the max duration of iTimeoutInSecs
        /// </summary>
        /// <param name="iChannel">channel</param>
        /// <param name="iTimeoutInSecs">duration in SECS</param>
        /// <returns>FALSE; call GetMeasChannelInputLevel for the autoset value</returns>
        public bool DoWaitForBeginAutoSetComplete(int UnitNo, int iChannel, int iTimeoutInSecs)
        {
            // Starts an autoset and polls once a second until the progress handler reports 100
            // percent or the timeout runs out. Completion depends only on m_dAutoSetStatus, which
            // only the handler raises. Example: a timeout of 5 with progress stuck at 40 gives
            // five polls, about 5 s, then false.
            try
            {

                DLSLogging.Trace(new object[] { "DoWaitForBeginAutoSetComplete:" + iTimeoutInSecs.ToString() });
            // The autoset is started here. An autoset a caller started beforehand is cancelled by
            // BeginAutoSet before this one begins.
            BeginAutoSet(UnitNo, iChannel);
                DLSLogging.Trace(new object[] { "DoWaitForBeginAutoSetComplete:BeginAutoSet" });
                do
                {
                    DLSLogging.Trace(new object[] { "DoWaitForBeginAutoSetComplete:" + iTimeoutInSecs.ToString() });

                    // Pumps the UI message queue while blocking, so progress events and the front
                    // panel keep being serviced during the wait.
                    Application.DoEvents();
                    Thread.Sleep(1000);
                    // The loop polls once per second and always runs at least once, even for a
                    // timeout of 0 or less. A timeout of 30 gives at most about 30 polls.
                    iTimeoutInSecs--;
                } while ((m_dAutoSetStatus < 100) && (iTimeoutInSecs > 0));

             }
            catch (Exception e)
            {
                // On failure, the running autoset is cancelled before the exception is wrapped and
                // rethrown.
                CancelBeginAutoSet(UnitNo, iChannel);
                throw new DLSException(e);
            }
            // Always returns false, whether the autoset reached 100 percent or the timeout
            // expired. Callers read the result with GetMeasChannelInputLevel.
            return false;
        }

        /// <summary>
        /// SPR#2036011: - SR5500 Debug mode
        /// Enable SR5500 Debug Log by default
        /// 
        /// The code below writes the 5500 COM Interface log into a file and later read 
        /// and writes into Schplurge. This helps in bug reporting.
        /// </summary>
        internal void Start5500Logging()
        {
            // Registry flag read on every start, so a change takes effect at the next session.
            object value = RegistryUtils.ReadKey("SR5500DebugLog");
            // Logging starts only when the SR5500DebugLog registry value is present and non-zero.
            // The cast expects an int value, and other types throw.
            if (value != null && (int)value != 0)
        {
            // {0} is replaced by the local timestamp formatted below. Two sessions started within
            // the same second get the same name, and the later one writes over the earlier file.
            string logFilename = "SR5500Trace_{0}.log";

            string dateTimeFormat = @"yyyyMMdd_HHmmss";
            string timeStamp = DateTime.Now.ToString(dateTimeFormat);
            // The file name carries a local timestamp, such as SR5500Trace_20240101_120000.log, so
            // each session writes a new file.
            string formattedLogFile = string.Format(logFilename, timeStamp);
            // Files go in a Logs folder under the data path, which is created if missing.
            formattedLogFile = Path.Combine(DLSMain.GetDefaultDLSDataPath() + "Logs", formattedLogFile);

            // The data path and "Logs" are joined by plain string concatenation before
            // Path.Combine, so Logs is a subfolder only when the data path ends with a directory
            // separator.
            string path = Path.GetDirectoryName(formattedLogFile);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            DLSLogging.Trace("Begin 5500 logging to file : " + formattedLogFile);

            // StreamWriter creates the file, replacing any file with the same name. The listener
            // assignment below dereferences m_CESuiteObj, so calling this before Connect fails
            // after the file has already been created.
            m_myTraceWriter = new StreamWriter(formattedLogFile);
            // Driver trace output for unit 0 only is routed to this writer at verbose level.
            m_CESuiteObj.get_Unit(0).Operation.Listener =
                    new MiroriaTraceListener("trListen", m_myTraceWriter, TraceLevel.Verbose);

            // Enable driver logging
            m_CESuiteObj.get_Unit(0).Operation.IsDriverTraceEnabled = true;

            // disable console trace for WTS
            m_CESuiteObj.get_Unit(0).Operation.Listener.ReportToConsole = false;
            m_CESuiteObj.get_Unit(0).Operation.Listener.ReportTime = true;

            // write date/time markers to log file for each test case.
            m_myTraceWriter.WriteLine("******************************************************************");
            m_myTraceWriter.WriteLine("                     New Session Started                          ");
            m_myTraceWriter.WriteLine("******************************************************************");
        }	
        }

        /// <summary>
        /// This function stops logging onto the 5500 Trace File.
        /// It also Closes the Communication Writer.
        /// </summary>
        internal void Stop5500Logging()
        {
            // The registry flag is read again here, not remembered from Start5500Logging. A flag
            // changed between start and stop therefore changes whether the listeners are detached.
            object value = RegistryUtils.ReadKey("SR5500DebugLog");
            // Listeners are detached only when the registry flag is set, matching
            // Start5500Logging. The writer references are dropped in either case.
            if (value != null && (int)value != 0)
            {
                // The comm listener is cleared as well as the operation listener, although
                // Start5500Logging sets only the operation listener. Both calls need a suite
                // object.
                m_CESuiteObj.get_Unit(0).Comm.Listener = null;
                m_CESuiteObj.get_Unit(0).Operation.Listener = null;
            }
            m_myTraceWriter = null;
            m_myCommWriter = null;
        }

        /// <summary>
        /// Static, so one lock object is shared by every instance of this class.
        /// </summary>
        private static readonly object _locker = new object();
        bool m_bAddAutoSetEvent = false;
        /// <summary>
        /// DEE compile progress in percent. EnableDEE sets it to 0 before each compile and waits
        /// until HandleCompileProgress raises it to 100 or the wait cap is reached.
        /// </summary>
        private double m_CompilePercentComplete;
        /// <summary>
        /// Last autoset message from the progress handler. BeginAutoSet and InitializeVars reset it
        /// to empty.
        /// </summary>
        private string m_strAutoSetStatus = "";
        /// <summary>
        /// Last autoset percentage. DoWaitForBeginAutoSetComplete keeps polling while it is below
        /// 100.
        /// </summary>
        private double m_dAutoSetStatus = 0.0;

        /// <summary>
        /// Temporary receiver bandwidth in Hz, written before every requested value.
        /// </summary>
        private double MIN_RECEIVER_BANDWIDTH = 1.4e6;
        /// <summary>
        /// Subscribed to one unit's compile event only for that unit's wait in EnableDEE, then
        /// removed.
        /// </summary>
        private void HandleCompileProgress(object Data, Miroria.WirelessChEmulator.DriverFunction.DEECompileProgressEventArgs args)
        {
            // Progress callbacks write m_CompilePercentComplete under the lock while the polling
            // loop in EnableDEE reads it.
            lock (_locker)
            {
                DLSLogging.Trace("Compile %age = ", args.PercentComplete.ToString());
                m_CompilePercentComplete = args.PercentComplete;
            }
        }

        /// <summary>
        /// Supported AWGN bandwidths in MHz, in ascending order. SetReceiverBandwidth's search
        /// depends on this order.
        /// </summary>
        double[] AWGNBWLookupTable = new double[] { 1.625, 6.5, 13.0, 26.0 }; // SR5500 values
        /// <summary>
        /// With true: for each unit, the DEE model is compiled when an SSX file exists and needs
        /// compiling, and the res:ftp:host command is sent. After all units, the trigger mode is
        /// set and DEE is enabled suite-wide. With false: DEE is disabled suite-wide only if some
        /// unit reports it enabled. SetPlayState calls it with true before play and false after
        /// stop.
        /// </summary>
        internal void EnableDEE(bool State)
        {
            if (State)
            {
                int UnitNo;
                for (UnitNo = 0; UnitNo < m_NumberOfUnits; UnitNo++)
                {
                    DLSLogging.Trace("Checking to see if DEE needs to be enabled");
                    // DEE compilation is attempted only when the unit reports an existing SSX
                    // file. Units without one skip straight to the command below.
                    if (File.Exists(m_CESuiteObj.get_Unit(UnitNo).DEE.SSXFile))
                    {
                        DLSLogging.Trace("DEE SSX file found");
                        DLSLogging.Trace("get::SR5500Suite.get_Unit(i).DEE.NeedsCompilation", UnitNo);
                        // Compilation runs only when the driver reports that the model needs it.
                        // An already compiled model goes straight to the command below.
                        if (m_CESuiteObj.get_Unit(UnitNo).DEE.NeedsCompilation)
                        {
                            DLSLogging.Trace("SR5500Suite.get_Unit(i).DEE.StartCompile(true)", UnitNo);

                            // Reset before subscribing, so a value of 100 left over from an
                            // earlier compile does not end the wait at once.
                            m_CompilePercentComplete = 0;
                            //re-compile DEE model
                            m_CESuiteObj.get_Unit(UnitNo).DEE.OnDEECompileProgressChange += (new Miroria.WirelessChEmulator.DEECompileProgressChangeHandler(HandleCompileProgress));

                            // StartCompile is called only after the handler is attached and the
                            // progress reset to 0.
                            m_CESuiteObj.get_Unit(UnitNo).DEE.StartCompile(true); // Start the compilation to the DEE instrument

                            // Counts 500 ms polls, not seconds. The cap of 180 is checked after
                            // each sleep.
                            int MaxWaitTime = 0;

                            // Waits for the compile progress callback to report 100. The counter
                            // caps the wait at 180 × 500 ms = 90 s, after which the code continues
                            // whether or not compilation finished.
                            while (m_CompilePercentComplete < 100)
                            {
                                DLSLogging.Trace("Compiling ... ");
                                Application.DoEvents();
                                MaxWaitTime++;
                                System.Threading.Thread.Sleep(500);
                                if (MaxWaitTime == 180)
                                {
                                    break;
                                }

                            }
                            // Unsubscribes with a new delegate over the same method. Delegate
                            // equality lets this remove the handler added above.
                            m_CESuiteObj.get_Unit(UnitNo).DEE.OnDEECompileProgressChange -= (new Miroria.WirelessChEmulator.DEECompileProgressChangeHandler(HandleCompileProgress));
                        }
                    }
                    string Qstr = null;
                    // Convert.ToChar(34) is the double-quote character, so each of the three
                    // command arguments is sent in double quotes, separated by commas. The command
                    // text is the same for every unit.
                    string ResFtpHostCmd = "res:ftp:host " + Convert.ToChar(34) + "192.168.0.35" + Convert.ToChar(34) + "," + Convert.ToChar(34) + "anonymous" + Convert.ToChar(34) + "," + Convert.ToChar(34) + "anonymous" + Convert.ToChar(34);

                    // The cast to the concrete unit type is needed for EnqueueAndSendCmd. The
                    // reply stored in Qstr is not examined, so only a thrown exception counts as a
                    // failure.
                    try
                    {
                        DLSLogging.Trace("sending out message :", ResFtpHostCmd);
                        // This command is sent to every unit, whether or not it compiled a DEE
                        // model.
                        Qstr = ((Miroria.WirelessChEmulator.SR5500)(m_CESuiteObj.get_Unit(UnitNo))).EnqueueAndSendCmd(ResFtpHostCmd);
                    }
                    catch (Exception)
                    {
                        // Logging is the only report of this failure. EnableDEE returns normally,
                        // so SetPlayState's PLAYING case still goes on to SuitePlay.
                        DLSLogging.Trace("An error occurred while sending res:ftp:host command to the SR5500 instrument");
                        DLSLogging.Trace("DEE cannot be enabled");
                        // If the command fails on any unit, the method returns before
                        // SuiteEnableDEE. DEE is then left disabled for the whole suite, including
                        // units already handled.
                        return;
                    }
                }

                // Reached only when no unit's command threw.
                DLSLogging.Trace("SR5500Suite::SuiteDEE.SetSuiteDEETriggerMode");
                // The trigger mode is set before the suite-wide enable, and both happen once for
                // all units after the per-unit loop.
                m_CESuiteObj.SuiteDEE.SetSuiteDEETriggerMode(DEETriggerModeType.DEETriggerEveryFrame);
                DLSLogging.Trace("SR5500Suite::SuiteDEE.SuiteEnableDEE");
                m_CESuiteObj.SuiteDEE.SuiteEnableDEE();                
            }
            else
            {
                bool bDEEHasBeenEnabled = false;
                // The suite-wide disable is sent only if at least one unit reports DEE enabled.
                // Otherwise the call is skipped and logged.
                for (int UnitNo = 0; UnitNo < m_NumberOfUnits; UnitNo++)
                {
                    if (m_CESuiteObj.get_Unit(UnitNo).DEE.IsEnabled == true)
                        bDEEHasBeenEnabled = true;
                }

                if (bDEEHasBeenEnabled)
                {
                    DLSLogging.Trace("SR5500Suite::SuiteDEE.SuiteDisableDEE");
                    m_CESuiteObj.SuiteDEE.SuiteDisableDEE();
                }
                else
                    DLSLogging.Trace("No need to disable DEE, already disabled or not present");
             }
        }

            /// <summary>
            /// This function allows gets the specified channel object from the 5500
            /// </summary>
            /// <param name="iChannel">Channel#</param>
            /// <returns> CESuiteTypes.ChannelObj</returns>
            internal object GetChannel(int iChannel)
            {
                return GetChannel(0, iChannel);
            }

            internal object GetChannel(int UnitNo, int iChannel)
            {
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500Suite.get_Unit(UnitNo).Channel", UnitNo, iChannel);
                    // The channel is returned as object. Callers cast it back to ChannelObj to
                    // pass it to the fading methods.
                    Miroria.WirelessChEmulator.ChannelObj Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel);
                    return Channel;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.GetChannel Exception: " + e.Message, e);
                }
            }

            /// <summary>
            /// Returns the suite as object. It is null before Connect and after Disconnect, and
            /// returning it does not throw.
            /// </summary>
            internal object GetSuiteObject()
            {
                try
                {
                    return m_CESuiteObj;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.GetSuite Exception: " + e.Message, e);
                }
            }

            /// <summary>
            /// Writes one of the fixed fading profiles onto the channel passed in. The channel is
            /// passed by ref, but no profile method reassigns it. Each writes through the path
            /// objects it gets with get_Path. DoppVelocity reaches FadingDoppVelocity on the
            /// Rayleigh paths of the profiles that use it.
            /// </summary>
            internal void ConfigureFadingModel(ref Miroria.WirelessChEmulator.ChannelObj channel, FadingModels Model, double DoppVelocity)
            {
                DLSLogging.Trace(new object[] { "SR5500:ConfigureFadingModel", Model, DoppVelocity });

                // Each case loads a fixed path table. Profiles that use fewer than PATH_COUNT
                // paths disable the remaining paths, so nothing is left over from an earlier
                // profile.
                switch (Model)
                {
                    case FadingModels.NONE:
                        ConfigureNone(ref channel, DoppVelocity);
                        break;
                    case FadingModels.CASE1:
                        ConfigureCase1(ref channel, DoppVelocity);
                        break;
                    case FadingModels.CASE2:
                        ConfigureCase2(ref channel, DoppVelocity);
                        break;
                    case FadingModels.CASE3:
                        ConfigureCase3(ref channel, DoppVelocity);
                        break;
                    case FadingModels.CASE6:
                        ConfigureCase6(ref channel, DoppVelocity);
                        break;
                    case FadingModels.PA3:
                        ConfigurePA3(ref channel, DoppVelocity);
                        break;
                    case FadingModels.PB3:
                        ConfigurePB3(ref channel, DoppVelocity);
                        break;
                    case FadingModels.VA30:
                        ConfigureVA30(ref channel, DoppVelocity);
                        break;
                    case FadingModels.VA120:
                        ConfigureVA120(ref channel, DoppVelocity);
                        break;
                    case FadingModels.HT100:
                        ConfigureHT100(ref channel, DoppVelocity);
                        break;
                    case FadingModels.RA250:
                        ConfigureRA250(ref channel, DoppVelocity);
                        break;
                    case FadingModels.RA130:
                        ConfigureRA130(ref channel, DoppVelocity);
                        break;
                    case FadingModels.TU3:
                        ConfigureTU3(ref channel, DoppVelocity);
                        break;
                    case FadingModels.TU1_5:
                        ConfigureTU1_5(ref channel, DoppVelocity);
                        break;
                    case FadingModels.TU50:
                        ConfigureTU50(ref channel, DoppVelocity);
                        break;
                    case FadingModels.HIGH_SPEED_TRAIN:
                        ConfigureHighSpeedTrain(ref channel, DoppVelocity);
                        break;
                    case FadingModels.MOVING_PROPAGATION:
                        ConfigureMovingPropagation(ref channel, DoppVelocity);
                        break;
                    case FadingModels.BIRTH_DEATH_PROPAGATION:
                        ConfigureBirthDeathPropagation(ref channel, DoppVelocity);
                        break;
                    // EVA200 is numbered 19, but the switch matches by value, so the gap in the
                    // numbering does not affect dispatch.
                    case FadingModels.EVA200:
                        ConfigureEVA200(ref channel, DoppVelocity);
                        break;
                    default:
                        // Unlisted values, including casts from integers, throw a plain Exception
                        // that is not wrapped in DLSException.
                        throw new Exception("Unknown fade model: " + Model.ToString());
                }
            }

            /// <summary>
            /// Profile for NONE. It leaves path 0 as the only enabled path, unfaded, at zero delay
            /// and zero relative loss. Channel-level settings such as input and output levels are
            /// not touched.
            /// </summary>
            private void ConfigureNone(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path = channel.get_Path(0);

                path.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path.IsEnabled = true;
                // The None profile ignores DoppVelocity and writes a fixed value of 3, which has
                // no effect while ModType is None.
                path.FadingDoppVelocity = 3;
                path.FadingPhaseShift = 0;
                path.FadingFreqShift = 0;
                path.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path.DelayMode = DelayModeType.Fixed;
                path.Delay = 0;
                path.RelPathLoss = 0;
                path.IsLNEnabled = false;
                path.LNRate = 0;
                path.LNStdDev = 0;

                // Paths 1 through 11 are disabled, leaving a single unfaded path.
                for (int i = 1; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Two Rayleigh paths that share the caller's DoppVelocity. Each used path has its
            /// fading, delay and log-normal fields all written, so nothing from an earlier profile
            /// stays on those two paths.
            /// </summary>
            private void ConfigureCase1(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.976 * m_SecondConversion;
                // The second path is 10 dB below the first and delayed by 0.976 µs.
                path2.RelPathLoss = 10;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                // Only paths 0 and 1 stay enabled.
                for (int i = 2; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Three Rayleigh paths at equal power, 0 dB each, with delays of 0, 0.976 and 0.2 µs.
            /// Paths 3 to 11 are disabled.
            /// </summary>
            private void ConfigureCase2(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.976 * m_SecondConversion;
                path2.RelPathLoss = 0;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                // Path 3 is delayed 0.2 µs, less than path 2's 0.976 µs. The paths are not in
                // delay order.
                path3.Delay = 0.2 * m_SecondConversion;
                path3.RelPathLoss = 0;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                for (int i = 3; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Same four-path delays and losses as ConfigureCase6 (0, 0.26, 0.521 and 0.781 µs with
            /// 0, 3, 6 and 9 dB). The two differ only in the DoppVelocity the caller passes.
            /// </summary>
            private void ConfigureCase3(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.26 * m_SecondConversion;
                path2.RelPathLoss = 3;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.521 * m_SecondConversion;
                path3.RelPathLoss = 6;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.781 * m_SecondConversion;
                path4.RelPathLoss = 9;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                for (int i = 4; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Four Rayleigh paths at 3 dB steps out to 9 dB at 0.781 µs. Paths 4 to 11 are
            /// disabled.
            /// </summary>
            private void ConfigureCase6(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.26 * m_SecondConversion;
                path2.RelPathLoss = 3;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.521 * m_SecondConversion;
                path3.RelPathLoss = 6;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.781 * m_SecondConversion;
                path4.RelPathLoss = 9;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                for (int i = 4; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Four Rayleigh paths with losses of 0, 9.7, 19.2 and 22.8 dB at 0, 0.11, 0.19 and
            /// 0.41 µs. Paths 4 to 11 are disabled.
            /// </summary>
            private void ConfigurePA3(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.11 * m_SecondConversion;
                path2.RelPathLoss = 9.7;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.19 * m_SecondConversion;
                path3.RelPathLoss = 19.2;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.41 * m_SecondConversion;
                path4.RelPathLoss = 22.8;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                for (int i = 4; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Six Rayleigh paths. Loss does not rise with delay throughout: the 2.3 µs path at 7.8
            /// dB is stronger than the 1.2 µs path at 8 dB. Paths 6 to 11 are disabled.
            /// </summary>
            private void ConfigurePB3(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.2 * m_SecondConversion;
                path2.RelPathLoss = 0.9;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.8 * m_SecondConversion;
                path3.RelPathLoss = 4.9;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 1.2 * m_SecondConversion;
                path4.RelPathLoss = 8;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 2.3 * m_SecondConversion;
                path5.RelPathLoss = 7.8;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 3.7 * m_SecondConversion;
                path6.RelPathLoss = 23.9;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                for (int i = 6; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Same six-path table as ConfigureVA120. Only the DoppVelocity passed in distinguishes
            /// them.
            /// </summary>
            private void ConfigureVA30(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.31 * m_SecondConversion;
                path2.RelPathLoss = 1;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.71 * m_SecondConversion;
                path3.RelPathLoss = 9;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 1.09 * m_SecondConversion;
                path4.RelPathLoss = 10;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 1.73 * m_SecondConversion;
                path5.RelPathLoss = 15;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 2.51 * m_SecondConversion;
                path6.RelPathLoss = 20;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                for (int i = 6; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Six Rayleigh paths from 0 to 2.51 µs, with losses rising from 0 to 20 dB. Paths 6 to
            /// 11 are disabled.
            /// </summary>
            private void ConfigureVA120(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.31 * m_SecondConversion;
                path2.RelPathLoss = 1;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.71 * m_SecondConversion;
                path3.RelPathLoss = 9;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 1.09 * m_SecondConversion;
                path4.RelPathLoss = 10;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 1.73 * m_SecondConversion;
                path5.RelPathLoss = 15;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 2.51 * m_SecondConversion;
                path6.RelPathLoss = 20;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                for (int i = 6; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Uses all PATH_COUNT paths, so no disable loop follows. Path 11 and path 12 have
            /// delays of 15 and 16.172 µs, far beyond the others.
            /// </summary>
            private void ConfigureHT100(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);
                Miroria.WirelessChEmulator.PathObj path7 = channel.get_Path(6);
                Miroria.WirelessChEmulator.PathObj path8 = channel.get_Path(7);
                Miroria.WirelessChEmulator.PathObj path9 = channel.get_Path(8);
                Miroria.WirelessChEmulator.PathObj path10 = channel.get_Path(9);
                Miroria.WirelessChEmulator.PathObj path11 = channel.get_Path(10);
                Miroria.WirelessChEmulator.PathObj path12 = channel.get_Path(11);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                // The first path is not the 0 dB reference here: it is 3.6 dB down.
                path1.RelPathLoss = 3.6;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.356 * m_SecondConversion;
                path2.RelPathLoss = 8.9;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.441 * m_SecondConversion;
                path3.RelPathLoss = 10.2;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.528 * m_SecondConversion;
                path4.RelPathLoss = 11.5;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.546 * m_SecondConversion;
                path5.RelPathLoss = 11.8;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 0.609 * m_SecondConversion;
                path6.RelPathLoss = 12.7;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                path7.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path7.IsEnabled = true;
                path7.FadingDoppVelocity = DoppVelocity;
                path7.FadingPhaseShift = 0;
                path7.FadingFreqShift = 0;
                path7.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path7.DelayMode = DelayModeType.Fixed;
                path7.Delay = 0.625 * m_SecondConversion;
                path7.RelPathLoss = 13;
                path7.IsLNEnabled = false;
                path7.LNRate = 0;
                path7.LNStdDev = 0;

                path8.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path8.IsEnabled = true;
                path8.FadingDoppVelocity = DoppVelocity;
                path8.FadingPhaseShift = 0;
                path8.FadingFreqShift = 0;
                path8.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path8.DelayMode = DelayModeType.Fixed;
                path8.Delay = 0.842 * m_SecondConversion;
                path8.RelPathLoss = 16.2;
                path8.IsLNEnabled = false;
                path8.LNRate = 0;
                path8.LNStdDev = 0;

                path9.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path9.IsEnabled = true;
                path9.FadingDoppVelocity = DoppVelocity;
                path9.FadingPhaseShift = 0;
                path9.FadingFreqShift = 0;
                path9.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path9.DelayMode = DelayModeType.Fixed;
                path9.Delay = 0.916 * m_SecondConversion;
                path9.RelPathLoss = 17.3;
                path9.IsLNEnabled = false;
                path9.LNRate = 0;
                path9.LNStdDev = 0;

                path10.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path10.IsEnabled = true;
                path10.FadingDoppVelocity = DoppVelocity;
                path10.FadingPhaseShift = 0;
                path10.FadingFreqShift = 0;
                path10.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path10.DelayMode = DelayModeType.Fixed;
                path10.Delay = 0.941 * m_SecondConversion;
                path10.RelPathLoss = 17.7;
                path10.IsLNEnabled = false;
                path10.LNRate = 0;
                path10.LNStdDev = 0;

                path11.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path11.IsEnabled = true;
                path11.FadingDoppVelocity = DoppVelocity;
                path11.FadingPhaseShift = 0;
                path11.FadingFreqShift = 0;
                path11.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path11.DelayMode = DelayModeType.Fixed;
                // The 15.0 µs delay is written as 15.0 × 1e-6 = 1.5e-5 s, and the 16.172 µs delay
                // on the next path as 1.6172e-5 s.
                path11.Delay = 15.0 * m_SecondConversion;
                path11.RelPathLoss = 17.6;
                path11.IsLNEnabled = false;
                path11.LNRate = 0;
                path11.LNStdDev = 0;

                path12.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path12.IsEnabled = true;
                path12.FadingDoppVelocity = DoppVelocity;
                path12.FadingPhaseShift = 0;
                path12.FadingFreqShift = 0;
                path12.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path12.DelayMode = DelayModeType.Fixed;
                path12.Delay = 16.172 * m_SecondConversion;
                path12.RelPathLoss = 22.7;
                path12.IsLNEnabled = false;
                path12.LNRate = 0;
                path12.LNStdDev = 0;
            }

            /// <summary>
            /// Same table as ConfigureRA130. Path 0 is a Rician line-of-sight path with K = 6.9 and
            /// a fixed 342.52 frequency shift, and it takes no DoppVelocity. Paths 1 to 5 are
            /// Rayleigh, at 0.1 µs steps and 4 dB steps.
            /// </summary>
            private void ConfigureRA250(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);

                // No FadingDoppVelocity or FadingSpectrumShape is written for this Rician path.
                // Those properties keep whatever values the path already had, for example from an
                // earlier Rayleigh profile.
                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rician;
                path1.IsEnabled = true;
                path1.FadingPhaseShift = 0;
                // Fixed frequency shift for the line-of-sight component. It does not change with
                // the DoppVelocity argument.
                path1.FadingFreqShift = 342.52;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;
                path1.FadingLOSAOA = 0;
                path1.FadingRicianK = 6.9;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.1 * m_SecondConversion;
                path2.RelPathLoss = 4;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.2 * m_SecondConversion;
                path3.RelPathLoss = 8;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.3 * m_SecondConversion;
                path4.RelPathLoss = 12;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.4 * m_SecondConversion;
                path5.RelPathLoss = 16;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 0.5 * m_SecondConversion;
                path6.RelPathLoss = 20;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                for (int i = 6; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Line for line the same table as ConfigureRA250, including the Rician first path that
            /// leaves FadingDoppVelocity and FadingSpectrumShape unwritten.
            /// </summary>
            private void ConfigureRA130(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rician;
                path1.IsEnabled = true;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 342.52;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;
                path1.FadingLOSAOA = 0;
                path1.FadingRicianK = 6.9;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.1 * m_SecondConversion;
                path2.RelPathLoss = 4;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.2 * m_SecondConversion;
                path3.RelPathLoss = 8;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.3 * m_SecondConversion;
                path4.RelPathLoss = 12;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.4 * m_SecondConversion;
                path5.RelPathLoss = 16;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 0.5 * m_SecondConversion;
                path6.RelPathLoss = 20;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                for (int i = 6; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// ConfigureTU3, ConfigureTU1_5 and ConfigureTU50 load the same 12-path table. Only the
            /// caller's DoppVelocity differs. All 12 paths are used, so there is no disable loop.
            /// </summary>
            private void ConfigureTU3(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);
                Miroria.WirelessChEmulator.PathObj path7 = channel.get_Path(6);
                Miroria.WirelessChEmulator.PathObj path8 = channel.get_Path(7);
                Miroria.WirelessChEmulator.PathObj path9 = channel.get_Path(8);
                Miroria.WirelessChEmulator.PathObj path10 = channel.get_Path(9);
                Miroria.WirelessChEmulator.PathObj path11 = channel.get_Path(10);
                Miroria.WirelessChEmulator.PathObj path12 = channel.get_Path(11);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                // The strongest path is path 3 at 0 dB. Path 0 is 4 dB down.
                path1.RelPathLoss = 4;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.1 * m_SecondConversion;
                path2.RelPathLoss = 3;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.3 * m_SecondConversion;
                path3.RelPathLoss = 0;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.5 * m_SecondConversion;
                path4.RelPathLoss = 2.6;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.8 * m_SecondConversion;
                path5.RelPathLoss = 3;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 1.1 * m_SecondConversion;
                path6.RelPathLoss = 5;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                path7.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path7.IsEnabled = true;
                path7.FadingDoppVelocity = DoppVelocity;
                path7.FadingPhaseShift = 0;
                path7.FadingFreqShift = 0;
                path7.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path7.DelayMode = DelayModeType.Fixed;
                path7.Delay = 1.3 * m_SecondConversion;
                path7.RelPathLoss = 7;
                path7.IsLNEnabled = false;
                path7.LNRate = 0;
                path7.LNStdDev = 0;

                path8.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path8.IsEnabled = true;
                path8.FadingDoppVelocity = DoppVelocity;
                path8.FadingPhaseShift = 0;
                path8.FadingFreqShift = 0;
                path8.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path8.DelayMode = DelayModeType.Fixed;
                path8.Delay = 1.7 * m_SecondConversion;
                path8.RelPathLoss = 5;
                path8.IsLNEnabled = false;
                path8.LNRate = 0;
                path8.LNStdDev = 0;

                path9.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path9.IsEnabled = true;
                path9.FadingDoppVelocity = DoppVelocity;
                path9.FadingPhaseShift = 0;
                path9.FadingFreqShift = 0;
                path9.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path9.DelayMode = DelayModeType.Fixed;
                path9.Delay = 2.3 * m_SecondConversion;
                path9.RelPathLoss = 6.5;
                path9.IsLNEnabled = false;
                path9.LNRate = 0;
                path9.LNStdDev = 0;

                path10.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path10.IsEnabled = true;
                path10.FadingDoppVelocity = DoppVelocity;
                path10.FadingPhaseShift = 0;
                path10.FadingFreqShift = 0;
                path10.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path10.DelayMode = DelayModeType.Fixed;
                path10.Delay = 3.1 * m_SecondConversion;
                path10.RelPathLoss = 8.6;
                path10.IsLNEnabled = false;
                path10.LNRate = 0;
                path10.LNStdDev = 0;

                path11.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path11.IsEnabled = true;
                path11.FadingDoppVelocity = DoppVelocity;
                path11.FadingPhaseShift = 0;
                path11.FadingFreqShift = 0;
                path11.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path11.DelayMode = DelayModeType.Fixed;
                path11.Delay = 3.2 * m_SecondConversion;
                path11.RelPathLoss = 11;
                path11.IsLNEnabled = false;
                path11.LNRate = 0;
                path11.LNStdDev = 0;

                path12.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path12.IsEnabled = true;
                path12.FadingDoppVelocity = DoppVelocity;
                path12.FadingPhaseShift = 0;
                path12.FadingFreqShift = 0;
                path12.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path12.DelayMode = DelayModeType.Fixed;
                path12.Delay = 5.0 * m_SecondConversion;
                path12.RelPathLoss = 10;
                path12.IsLNEnabled = false;
                path12.LNRate = 0;
                path12.LNStdDev = 0;
            }


            /// <summary>
            /// Same 12-path table as ConfigureTU3, with delays from 0 to 5 µs and the 0 dB path at
            /// 0.3 µs.
            /// </summary>
            private void ConfigureTU1_5(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);
                Miroria.WirelessChEmulator.PathObj path7 = channel.get_Path(6);
                Miroria.WirelessChEmulator.PathObj path8 = channel.get_Path(7);
                Miroria.WirelessChEmulator.PathObj path9 = channel.get_Path(8);
                Miroria.WirelessChEmulator.PathObj path10 = channel.get_Path(9);
                Miroria.WirelessChEmulator.PathObj path11 = channel.get_Path(10);
                Miroria.WirelessChEmulator.PathObj path12 = channel.get_Path(11);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 4;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.1 * m_SecondConversion;
                path2.RelPathLoss = 3;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.3 * m_SecondConversion;
                path3.RelPathLoss = 0;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.5 * m_SecondConversion;
                path4.RelPathLoss = 2.6;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.8 * m_SecondConversion;
                path5.RelPathLoss = 3;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 1.1 * m_SecondConversion;
                path6.RelPathLoss = 5;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                path7.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path7.IsEnabled = true;
                path7.FadingDoppVelocity = DoppVelocity;
                path7.FadingPhaseShift = 0;
                path7.FadingFreqShift = 0;
                path7.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path7.DelayMode = DelayModeType.Fixed;
                path7.Delay = 1.3 * m_SecondConversion;
                path7.RelPathLoss = 7;
                path7.IsLNEnabled = false;
                path7.LNRate = 0;
                path7.LNStdDev = 0;

                path8.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path8.IsEnabled = true;
                path8.FadingDoppVelocity = DoppVelocity;
                path8.FadingPhaseShift = 0;
                path8.FadingFreqShift = 0;
                path8.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path8.DelayMode = DelayModeType.Fixed;
                path8.Delay = 1.7 * m_SecondConversion;
                path8.RelPathLoss = 5;
                path8.IsLNEnabled = false;
                path8.LNRate = 0;
                path8.LNStdDev = 0;

                path9.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path9.IsEnabled = true;
                path9.FadingDoppVelocity = DoppVelocity;
                path9.FadingPhaseShift = 0;
                path9.FadingFreqShift = 0;
                path9.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path9.DelayMode = DelayModeType.Fixed;
                path9.Delay = 2.3 * m_SecondConversion;
                path9.RelPathLoss = 6.5;
                path9.IsLNEnabled = false;
                path9.LNRate = 0;
                path9.LNStdDev = 0;

                path10.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path10.IsEnabled = true;
                path10.FadingDoppVelocity = DoppVelocity;
                path10.FadingPhaseShift = 0;
                path10.FadingFreqShift = 0;
                path10.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path10.DelayMode = DelayModeType.Fixed;
                path10.Delay = 3.1 * m_SecondConversion;
                path10.RelPathLoss = 8.6;
                path10.IsLNEnabled = false;
                path10.LNRate = 0;
                path10.LNStdDev = 0;

                path11.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path11.IsEnabled = true;
                path11.FadingDoppVelocity = DoppVelocity;
                path11.FadingPhaseShift = 0;
                path11.FadingFreqShift = 0;
                path11.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path11.DelayMode = DelayModeType.Fixed;
                path11.Delay = 3.2 * m_SecondConversion;
                path11.RelPathLoss = 11;
                path11.IsLNEnabled = false;
                path11.LNRate = 0;
                path11.LNStdDev = 0;

                path12.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path12.IsEnabled = true;
                path12.FadingDoppVelocity = DoppVelocity;
                path12.FadingPhaseShift = 0;
                path12.FadingFreqShift = 0;
                path12.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path12.DelayMode = DelayModeType.Fixed;
                path12.Delay = 5.0 * m_SecondConversion;
                path12.RelPathLoss = 10;
                path12.IsLNEnabled = false;
                path12.LNRate = 0;
                path12.LNStdDev = 0;
            }

            /// <summary>
            /// Same 12-path table as ConfigureTU3 and ConfigureTU1_5. Only the caller's
            /// DoppVelocity differs.
            /// </summary>
            private void ConfigureTU50(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);
                Miroria.WirelessChEmulator.PathObj path7 = channel.get_Path(6);
                Miroria.WirelessChEmulator.PathObj path8 = channel.get_Path(7);
                Miroria.WirelessChEmulator.PathObj path9 = channel.get_Path(8);
                Miroria.WirelessChEmulator.PathObj path10 = channel.get_Path(9);
                Miroria.WirelessChEmulator.PathObj path11 = channel.get_Path(10);
                Miroria.WirelessChEmulator.PathObj path12 = channel.get_Path(11);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = DoppVelocity;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 4;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = DoppVelocity;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.1 * m_SecondConversion;
                path2.RelPathLoss = 3;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = DoppVelocity;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.3 * m_SecondConversion;
                path3.RelPathLoss = 0;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = DoppVelocity;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.5 * m_SecondConversion;
                path4.RelPathLoss = 2.6;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = DoppVelocity;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                path5.Delay = 0.8 * m_SecondConversion;
                path5.RelPathLoss = 3;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = DoppVelocity;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 1.1 * m_SecondConversion;
                path6.RelPathLoss = 5;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                path7.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path7.IsEnabled = true;
                path7.FadingDoppVelocity = DoppVelocity;
                path7.FadingPhaseShift = 0;
                path7.FadingFreqShift = 0;
                path7.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path7.DelayMode = DelayModeType.Fixed;
                path7.Delay = 1.3 * m_SecondConversion;
                path7.RelPathLoss = 7;
                path7.IsLNEnabled = false;
                path7.LNRate = 0;
                path7.LNStdDev = 0;

                path8.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path8.IsEnabled = true;
                path8.FadingDoppVelocity = DoppVelocity;
                path8.FadingPhaseShift = 0;
                path8.FadingFreqShift = 0;
                path8.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path8.DelayMode = DelayModeType.Fixed;
                path8.Delay = 1.7 * m_SecondConversion;
                path8.RelPathLoss = 5;
                path8.IsLNEnabled = false;
                path8.LNRate = 0;
                path8.LNStdDev = 0;

                path9.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path9.IsEnabled = true;
                path9.FadingDoppVelocity = DoppVelocity;
                path9.FadingPhaseShift = 0;
                path9.FadingFreqShift = 0;
                path9.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path9.DelayMode = DelayModeType.Fixed;
                path9.Delay = 2.3 * m_SecondConversion;
                path9.RelPathLoss = 6.5;
                path9.IsLNEnabled = false;
                path9.LNRate = 0;
                path9.LNStdDev = 0;

                path10.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path10.IsEnabled = true;
                path10.FadingDoppVelocity = DoppVelocity;
                path10.FadingPhaseShift = 0;
                path10.FadingFreqShift = 0;
                path10.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path10.DelayMode = DelayModeType.Fixed;
                path10.Delay = 3.1 * m_SecondConversion;
                path10.RelPathLoss = 8.6;
                path10.IsLNEnabled = false;
                path10.LNRate = 0;
                path10.LNStdDev = 0;

                path11.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path11.IsEnabled = true;
                path11.FadingDoppVelocity = DoppVelocity;
                path11.FadingPhaseShift = 0;
                path11.FadingFreqShift = 0;
                path11.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path11.DelayMode = DelayModeType.Fixed;
                path11.Delay = 3.2 * m_SecondConversion;
                path11.RelPathLoss = 11;
                path11.IsLNEnabled = false;
                path11.LNRate = 0;
                path11.LNStdDev = 0;

                path12.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path12.IsEnabled = true;
                path12.FadingDoppVelocity = DoppVelocity;
                path12.FadingPhaseShift = 0;
                path12.FadingFreqShift = 0;
                path12.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path12.DelayMode = DelayModeType.Fixed;
                path12.Delay = 5.0 * m_SecondConversion;
                path12.RelPathLoss = 10;
                path12.IsLNEnabled = false;
                path12.LNRate = 0;
                path12.LNStdDev = 0;
            }


            /// <summary>
            /// High-speed-train mode uses a single unfaded path with HST frequency shifting. The
            /// HST parameters are fixed, and DoppVelocity is not used.
            /// </summary>
            private void ConfigureHighSpeedTrain(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path = channel.get_Path(0);

                path.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path.IsEnabled = true;
                path.FadingPhaseShift = 0;
                // HST frequency-shift mode is set, and this profile does not write
                // FadingFreqShift, FadingDoppVelocity or FadingSpectrumShape. The HST values below
                // are fixed numbers.
                path.FreqShiftMode = FreqShiftModeType.HST;
                path.HSTDs = 300;
                path.HSTDmin = 2;
                path.HSTVelocity = 300;
                path.HSTfd = 600;
                path.DelayMode = DelayModeType.Fixed;
                path.Delay = 0;
                path.RelPathLoss = 0;
                path.IsLNEnabled = false;
                path.LNRate = 0;
                path.LNStdDev = 0;

                // Paths 1 to 11 are disabled, leaving the HST path as the only enabled path.
                for (int i = 1; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Neither path fades, because ModType is None on both, and DoppVelocity is not used.
            /// Paths 2 to 11 are disabled.
            /// </summary>
            private void ConfigureMovingPropagation(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path1.IsEnabled = true;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path2.IsEnabled = true;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;

                // The baseline of 1 µs is m_SecondConversion itself, because 1 × 1e-6 s = 1 µs.
                double dBaseline1 = m_SecondConversion;
                // 6.0 × 1e-6 = 6e-6 s, the upper end of the sweep.
                double dBaseline2 = 6.0 * m_SecondConversion;

                // Only path 2 moves. Path 1 stays at a fixed zero delay, so the two-path spacing
                // varies with the sweep.
                path2.DelayMode = DelayModeType.Sinusoidal;
                // The delay oscillates about the midpoint of the two baselines. The centre is (6 +
                // 1) / 2 = 3.5 µs and the amplitude is (6 - 1) / 2 = 2.5 µs, so the path delay
                // sweeps from 1 µs to 6 µs.
                path2.Delay = (dBaseline2 + dBaseline1) / 2;
                path2.DelayOscAmpl = (dBaseline2 - dBaseline1) / 2;
                // Oscillation frequency of the delay sweep. One full 1–6–1 µs cycle takes 1 /
                // 0.040 = 25 s, assuming the unit's unit for this property is Hz.
                path2.DelayOscFreq = 0.040;


                // Both paths are at equal power, with 0 dB relative loss.
                path2.RelPathLoss = 0;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                for (int i = 2; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Both paths use exponentially distributed delay. No Delay value is written, so the
            /// unit's own distribution settings apply.
            /// </summary>
            private void ConfigureBirthDeathPropagation(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path1.IsEnabled = true;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.DelayMode = DelayModeType.ExponentialDist;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.None;
                path2.IsEnabled = true;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.DelayMode = DelayModeType.ExponentialDist;
                path2.RelPathLoss = 0;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                for (int i = 2; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Nine Rayleigh paths with a fixed Doppler of 239.834. The DoppVelocity argument is
            /// ignored.
            /// </summary>
            private void ConfigureEVA200(ref Miroria.WirelessChEmulator.ChannelObj channel, double DoppVelocity)
            {
                Miroria.WirelessChEmulator.PathObj path1 = channel.get_Path(0);
                Miroria.WirelessChEmulator.PathObj path2 = channel.get_Path(1);
                Miroria.WirelessChEmulator.PathObj path3 = channel.get_Path(2);
                Miroria.WirelessChEmulator.PathObj path4 = channel.get_Path(3);
                Miroria.WirelessChEmulator.PathObj path5 = channel.get_Path(4);
                Miroria.WirelessChEmulator.PathObj path6 = channel.get_Path(5);
                Miroria.WirelessChEmulator.PathObj path7 = channel.get_Path(6);
                Miroria.WirelessChEmulator.PathObj path8 = channel.get_Path(7);
                Miroria.WirelessChEmulator.PathObj path9 = channel.get_Path(8);

                path1.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path1.IsEnabled = true;
                path1.FadingDoppVelocity = 239.834;
                path1.FadingPhaseShift = 0;
                path1.FadingFreqShift = 0;
                path1.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path1.DelayMode = DelayModeType.Fixed;
                path1.Delay = 0;
                path1.RelPathLoss = 0;
                path1.IsLNEnabled = false;
                path1.LNRate = 0;
                path1.LNStdDev = 0;

                path2.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path2.IsEnabled = true;
                path2.FadingDoppVelocity = 239.834;
                path2.FadingPhaseShift = 0;
                path2.FadingFreqShift = 0;
                path2.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path2.DelayMode = DelayModeType.Fixed;
                path2.Delay = 0.03 * m_SecondConversion;
                path2.RelPathLoss = 1.5;
                path2.IsLNEnabled = false;
                path2.LNRate = 0;
                path2.LNStdDev = 0;

                path3.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path3.IsEnabled = true;
                path3.FadingDoppVelocity = 239.834;
                path3.FadingPhaseShift = 0;
                path3.FadingFreqShift = 0;
                path3.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path3.DelayMode = DelayModeType.Fixed;
                path3.Delay = 0.15 * m_SecondConversion;
                path3.RelPathLoss = 1.4;
                path3.IsLNEnabled = false;
                path3.LNRate = 0;
                path3.LNStdDev = 0;

                path4.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path4.IsEnabled = true;
                path4.FadingDoppVelocity = 239.834;
                path4.FadingPhaseShift = 0;
                path4.FadingFreqShift = 0;
                path4.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path4.DelayMode = DelayModeType.Fixed;
                path4.Delay = 0.31 * m_SecondConversion;
                path4.RelPathLoss = 3.6;
                path4.IsLNEnabled = false;
                path4.LNRate = 0;
                path4.LNStdDev = 0;

                path5.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path5.IsEnabled = true;
                path5.FadingDoppVelocity = 239.834;
                path5.FadingPhaseShift = 0;
                path5.FadingFreqShift = 0;
                path5.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path5.DelayMode = DelayModeType.Fixed;
                // At 0.6 dB, this 0.37 µs path is the strongest after path 0.
                path5.Delay = 0.37 * m_SecondConversion;
                path5.RelPathLoss = 0.6;
                path5.IsLNEnabled = false;
                path5.LNRate = 0;
                path5.LNStdDev = 0;

                path6.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path6.IsEnabled = true;
                path6.FadingDoppVelocity = 239.834;
                path6.FadingPhaseShift = 0;
                path6.FadingFreqShift = 0;
                path6.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path6.DelayMode = DelayModeType.Fixed;
                path6.Delay = 0.71 * m_SecondConversion;
                path6.RelPathLoss = 9.1;
                path6.IsLNEnabled = false;
                path6.LNRate = 0;
                path6.LNStdDev = 0;

                path7.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path7.IsEnabled = true;
                path7.FadingDoppVelocity = 239.834;
                path7.FadingPhaseShift = 0;
                path7.FadingFreqShift = 0;
                path7.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path7.DelayMode = DelayModeType.Fixed;
                path7.Delay = 1.09 * m_SecondConversion;
                path7.RelPathLoss = 7;
                path7.IsLNEnabled = false;
                path7.LNRate = 0;
                path7.LNStdDev = 0;

                path8.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path8.IsEnabled = true;
                path8.FadingDoppVelocity = 239.834;
                path8.FadingPhaseShift = 0;
                path8.FadingFreqShift = 0;
                path8.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path8.DelayMode = DelayModeType.Fixed;
                path8.Delay = 1.73 * m_SecondConversion;
                path8.RelPathLoss = 12;
                path8.IsLNEnabled = false;
                path8.LNRate = 0;
                path8.LNStdDev = 0;

                path9.ModType = Miroria.WirelessChEmulator.ModulationType.Rayleigh;
                path9.IsEnabled = true;
                path9.FadingDoppVelocity = 239.834;
                path9.FadingPhaseShift = 0;
                path9.FadingFreqShift = 0;
                path9.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path9.DelayMode = DelayModeType.Fixed;
                path9.Delay = 2.51 * m_SecondConversion;
                path9.RelPathLoss = 16.9;
                path9.IsLNEnabled = false;
                path9.LNRate = 0;
                path9.LNStdDev = 0;

                // Paths 9 through 11 are disabled.
                for (int i = 9; i < PATH_COUNT; i++)
                {
                    Miroria.WirelessChEmulator.PathObj currPath = channel.get_Path(i);
                    currPath.IsEnabled = false;
                }
            }

            /// <summary>
            /// Configures Custom fading on a Single Channel
            /// Note: this function does not invoke any global/per channel Enable commands
            /// Use SetFadeModel to set fade model + invoke all appropriate Enables
            /// </summary>
            /// <param name="channel">Channel object</param>
            /// <param name="DoppVelocity">Doppler Velocity</param>
            /// <param name="Enableds">Array of Boolean, set true to enable path</param>
            /// <param name="ModulationTypes">Array of ModulationTypes</param>
            /// <param name="RicianKs">Array of RicianK values</param>
            /// <param name="Delays">Array of Relative delays in uSecs</param>
            /// <param name="Losses">Array of Relative losses in dB</param>
            internal void ConfigureFadingModelCustom(ref Miroria.WirelessChEmulator.ChannelObj channel,
                                                      double DoppVelocity,
                                                      bool[] Enableds,
                                                      Int32[] ModulationTypes,
                                                      double[] RicianKs,
                                                      double[] Delays,
                                                      double[] Losses)
            {
                
                // Initial PathCounter is 0, so that it takes the number of paths the caller gives
                int PathCounter = 0;

                // PathCounter is changed here to reference the actual number of paths,
                // fewer or more than the static DLS value of 12.
                if (PathCounter < ModulationTypes.Length) PathCounter = ModulationTypes.Length;
                // PathCounter starts at 0 and grows to the longest of these arrays.
                // Every array, including Enableds, is indexed up to PathCounter. An array shorter
                // than that count throws IndexOutOfRangeException. For example, 12-element arrays
                // with one 14-element Delays array need every array to have 14 entries.
                if (PathCounter < RicianKs.Length) PathCounter = RicianKs.Length;
                // Worked example: four arrays of length 6 give PathCounter 6, so paths 0 to 5 are
                // written and paths 6 to 11 disabled. With a Delays array of 8 and the others of
                // 6, PathCounter becomes 8, and ModulationTypes[6] throws after paths 0 to 5 are
                // written.
                if (PathCounter < Delays.Length) PathCounter = Delays.Length;
                if (PathCounter < Losses.Length) PathCounter = Losses.Length;

            // Each path is fully overwritten, including the Doppler shared across all paths, fixed
            // delay mode and log-normal off.
            for (int i = 0; i < PathCounter; i++)
            {
                Miroria.WirelessChEmulator.PathObj path = channel.get_Path(i);

                    int currMT = ModulationTypes[i];
                    // Custom modulation values index SR5500ModulationTypeEnums: 0 is None, 1 is
                    // Rayleigh and 2 is Rician. Anything outside 0 to 2 throws before this path is
                    // changed, but paths before it are already written.
                    if (currMT < 0 || currMT > (SR5500ModulationTypeEnums.Length - 1))
                    throw new Exception("Invalid modulation type(" + currMT + "). Valid values: 0 to " + (SR5500ModulationTypeEnums.Length - 1) + ".");

                    // Codes map through the static table, not by cast. Code 1 gives Rayleigh and
                    // code 2 gives Rician, while ModulationTypes.Rayleigh is 2 and Rician is 3.
                    path.ModType = SR5500ModulationTypeEnums[currMT];
                    // A path can be fully written and still left disabled when its Enableds entry
                    // is false.
                    path.IsEnabled = Enableds[i];
                path.FadingDoppVelocity = DoppVelocity;
                path.FadingPhaseShift = 0;
                path.FadingFreqShift = 0;
                path.FadingSpectrumShape = Miroria.WirelessChEmulator.FadingSpectrumShapeType.Rayleigh;
                path.DelayMode = DelayModeType.Fixed;
                    // Custom delays are in microseconds. For example, 2.5 becomes 2.5e-6 s.
                    path.Delay = Delays[i] * m_SecondConversion;
                    // The loss is taken in dB as given, with no conversion.
                    path.RelPathLoss = Losses[i];
                path.IsLNEnabled = false;
                path.LNRate = 0;
                path.LNStdDev = 0;
                    // RicianK is written only for Rician paths. Entries for other paths are
                    // ignored, but must still exist.
                    if (path.ModType == Miroria.WirelessChEmulator.ModulationType.Rician)
                        path.FadingRicianK = RicianKs[i];
                }

                // Set the path object to not be enabled if we don't hit the Enabled flag from above
                for (int i = PathCounter; i < PATH_COUNT; i++)
                {
                    // With PathCounter 12 or more, this loop does nothing.
                    Miroria.WirelessChEmulator.PathObj path = channel.get_Path(i);
                    path.IsEnabled = false;
                }
            }

        internal void EnableNoise(int iChannel)
        {
            EnableNoise(0, iChannel);
        }

            /// <summary>
            /// This function Enable Noise see 5500 help for details
        /// </summary>
            internal void EnableNoise(int UnitNo, int iChannel)
            {
                // Only the interferer mode changes here. Bandwidth and C/N are set separately,
                // through SetAWGNBandwidth (which SetReceiverBandwidth also calls) and SetCNRatio.
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                    Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).Interferer;
                    DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(UnitNo).Interferer.Mode", UnitNo, Miroria.WirelessChEmulator.InterfererModeType.AWGN);
                    // Switching the interferer to AWGN mode turns noise on. DisableNoise sets it
                    // back to None.
                    Channel.Mode = Miroria.WirelessChEmulator.InterfererModeType.AWGN;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.EnableNoise Exception: " + e.Message, e);
                }
            }

        internal void DisableNoise(int iChannel)
        {
            DisableNoise(0, iChannel);
        }

            /// <summary>
            /// This function DisablesNoise see 5500 help for details
            /// </summary>
            internal void DisableNoise(int UnitNo, int iChannel)
            {
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                    Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).Interferer;
                    DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(UnitNo).Interferer.Mode", UnitNo, Miroria.WirelessChEmulator.InterfererModeType.None);
                    // Only the mode is written. Bandwidth and C/N are not touched.
                    Channel.Mode = Miroria.WirelessChEmulator.InterfererModeType.None;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.DisableNoise Exception: " + e.Message, e);
                }
            }


            /// <summary>
            /// This function returns the C:N ratio for this channel
            /// </summary>
            /// <param name="iChannel"></param>
            /// <returns>CN ratio in dB</returns>
            internal double GetCNRatio(int UnitNo, int iChannel)
            {
                // There is no unit-0 overload, so callers always pass UnitNo.
                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).Interferer;

                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.get_Unit(UnitNo).Interferer.CToIRatio");
                // This method has no try/catch, so driver exceptions reach the caller unwrapped.
                return Channel.CToIRatio;
            }

            internal void SetCNRatio(int iChannel, double CNRatio)
            {
                SetCNRatio(0, iChannel, CNRatio);
            }

            /// <summary>
            /// This function sets the C:N ratio for this channel
            /// </summary>
            /// <param name="iChannel"></param>
            /// <param name="CNRatio">CN ratio in dB</param>
            internal void SetCNRatio(int UnitNo, int iChannel, double CNRatio)
            {
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                    Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).Interferer;

                    DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(UnitNo).Interferer.SetCNRatio", UnitNo, CNRatio);
                    // The C/N value in dB is written to the interferer's carrier-to-interference
                    // ratio.
                    Channel.CToIRatio = CNRatio;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.SetCNRatio Exception: " + e.Message, e);
                }
            }



            /// <summary>
            /// This function sets the AWGN bandwidth for this channel
            /// </summary>
            /// <param name="iChannel"></param>
            /// <param name="AWGNBandwidthMHz">AWGN bandwidth in MHz</param>
            internal void SetAWGNBandwidth(int iChannel, double AWGNBandwidthMHz)
            {
                SetAWGNBandwidth(0, iChannel, AWGNBandwidthMHz);
            }

            /// <summary>
            /// Per-unit form. SetReceiverBandwidth calls it with a table value. A direct call can
            /// set any bandwidth, which a later SetReceiverBandwidth or per-unit configuration
            /// replay overwrites.
            /// </summary>
            internal void SetAWGNBandwidth(int UnitNo, int iChannel, double AWGNBandwidthMHz)
            {
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                    Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(UnitNo).get_Channel(iChannel).Interferer;
                    DLSLogging.InstrumentTrace("set::SR5500ChannelEmulator.get_Unit(UnitNo).Interferer.Bandwidth", UnitNo, AWGNBandwidthMHz);
                    // Callers pass MHz and the interferer takes Hz. For example, 6.5 becomes
                    // 6.5e6.
                    Channel.Bandwidth = AWGNBandwidthMHz * 1e6;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.AWGNBandwidth Exception: " + e.Message, e);
                }
            }

            /// <summary>
            /// Unit 0 only, with no per-unit overload.
            /// </summary>
            internal double GetAWGNBandwidth(int iChannel)
            {
                try
                {
                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                    Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(0).get_Channel(iChannel).Interferer;

                    DLSLogging.InstrumentTrace("get::SR5500ChannelEmulatorInterferer.Bandwidth");
                    // Converts Hz back to MHz, to match SetAWGNBandwidth.
                    return Channel.Bandwidth / 1e6;
                }
                catch (Exception e)
                {
                    throw new DLSException("SR5500ChannelEmulator.GetAWGNBandwidth Exception: " + e.Message, e);
                }
            }


            /// <summary>
            /// This function Gets the channel properties for the specified channel
            /// No protection has been taken to re-throw an exception!
            /// </summary>
            /// <param name="iChannel">Channel#</param>
            /// <param name="AWGNEnable">Flag to enable AWGN for this channel,true=Enable</param>
            /// <param name="AWGNBandwidth">AWGN bandwidth</param>
            /// <param name="CNRatio">CN Ratio of this channel</param>
            internal void GetChannelProperties(int iChannel, out bool AWGNEnable, out double AWGNBandwidth, out double CNRatio)
            {
                // This method has no try/catch, and it reads unit 0 only.
                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Channel", iChannel);
                Miroria.WirelessChEmulator.DriverInterferer Channel = m_CESuiteObj.get_Unit(0).get_Channel(iChannel).Interferer;

                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Interferer.Mode");
                // Noise counts as enabled only when the interferer mode is AWGN.
                AWGNEnable = (Channel.Mode == Miroria.WirelessChEmulator.InterfererModeType.AWGN);

                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Interferer.Bandwidth");
                // Unlike GetAWGNBandwidth, this value stays in Hz, as read from the interferer.
                AWGNBandwidth = Channel.Bandwidth;

                DLSLogging.InstrumentTrace("get::SR5500ChannelEmulator.Interferer.CToIRatio");
                // Read from the same CToIRatio property that SetCNRatio writes, so it returns the
                // value set there.
                CNRatio = Channel.CToIRatio;
            }

            #endregion

            /// <summary>
            /// Launches the 5500 front panel for each unit when the SR5500DebugGUI registry flag is set
            /// </summary>
            private void LoadDebugGUI()
            {
                // The registry key is read on each Connect, so a changed flag takes effect at the
                // next connection.
                object value = RegistryUtils.ReadKey("SR5500DebugGUI");

                // The registry value is read first, but nothing is launched without a suite
                // object.
                if (m_CESuiteObj == null) return;

                // One front panel is opened per unit, up to NumberOfUnits.
                if (value != null && (int)value != 0)
                {
                    DLSLogging.Trace("Launching SR5500 Front Panel");
                    // Panels open for units 0 to NumberOfUnits - 1, the same range Connect added.
                    for (int i = 0; i < NumberOfUnits; i++)
                    {
                        m_CESuiteObj.get_Unit(i).LaunchAPIFrontPanel(null);
                    }
                }
            }

        private void CloseDebugGUI()
        {
        }

        /// <summary>
        /// Input to SetPlayState only. Its numbers are never sent to the unit, only switched on.
        /// </summary>
        internal enum PlayStateEnum
        {
            STOPPED = 0,
            PAUSED = 1,
            PLAYING = 2
        }
    }
}
