/*
 * Drives an LTE protocol tester. XML command strings go out through a socket bridge, and a reply
 * counts as success only when it contains "Success". Batch scripts are launched through RunProcess
 * to load a workspace and run the test case, and a log analyzer process is started, given a
 * session and later killed through a second bridge. Start-up runs in CS8PTConnect (scripts,
 * Initialize retries, duplex setup, analyzer session) and is guarded by the PTInitialized flag,
 * which the disconnect and stop paths clear; changing the technology mask or network configuration
 * while the platform is connected tears the tester down and repeats that start-up. A failed
 * call-processing start or stop sets m_ResetInEnsureIdle to FULL_RESET, which the E2010 reboot
 * routine consumes under a lock it shares with the status query. Captured signalling entries live
 * in a capped list with one search cursor that the Find methods move and the GetMessage and
 * IsMessageEmbedded methods read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using AT4wireless.E2010Driver;

using E2010ManagerClass;

using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.Instruments
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class CProtocolTester : BaseInstrument
    {
        public event SIPMessageAvailableWrapperHandler OnSIPMessageAvailable;

        /// <summary>
        /// Main command channel to the tester. Every XML command and every SCPI command for the
        /// tester goes through its TransceiveMsg, and callers decide success by looking for
        /// "Success" in the reply text. InstrumentInitialized tests only that this object exists,
        /// and Disconnect uses the same test to decide whether to run the teardown.
        /// </summary>
        private SocketUtilPTBridge m_sckUtilPTBridge = null;
        /// <summary>
        /// Second channel, used only for the log analyzer: the NewSession message in CS8PTConnect
        /// and RefreshPTAnalyser, and the SCPI Start and Stop strings sent through
        /// SendSCPICmdToPTAnalyser.
        /// </summary>
        private SocketUtilPTBridge m_sckUtilPTBridgeForPTAnalyzer = null;

        
        /// <summary>
        /// Addresses of the first and second E2010 units. ConfigureRFInsertionLoss builds its RF
        /// object on the first unit for channels 1 and 2 and on the second for channels 3 and 4.
        /// </summary>
        internal const String E2010A_IPADDR = "192.168.0.180";
        internal const String E2010B_IPADDR = "192.168.0.190";

        /// <summary>
        /// Channel limits for ConfigureRFInsertionLoss: indexes run 1 to MAX_NUM_ENB, and
        /// MAX_NUM_ENB_PER_E2010 is the split point, so the 4 channels spread as 2 per unit.
        /// </summary>
        internal const int MAX_NUM_ENB = 4;
        internal const int MAX_NUM_ENB_PER_E2010 = 2;

        

        private const int MAXRETRIES = 1;

        /// <summary>
        /// Batch scripts launched through RunProcess, which blocks until each one exits.
        /// CS8PTConnect picks one of the two workspace loaders by the platform's duplex scheme and
        /// then runs the test-case runner, and EnsureIdle picks one of the two reload scripts the
        /// same way.
        /// </summary>
        private const string m_ptInvokerLoadFDDWS = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\PTInvokerLoadFDDWS.bat";
        private const string m_ptInvokerLoadTDDWS = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\PTInvokerLoadTDDWS.bat";
        private const string m_ptInvokerRunTC = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\PTInvokerRunTC.bat";
        private const string m_ptInvokerReLoadFDD = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\PTInvokerReLoadFDD.bat";
        private const string m_ptInvokerReLoadTDD = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\PTInvokerReLoadTDD.bat";
        /// <summary>
        /// Started by CS8PTConnect and InitiatePTAnalyser only while bPTAnalyzerInitialized is
        /// false. The matching teardown kills every process named CS8LogAnalyzer instead of running
        /// a stop script.
        /// </summary>
        private const string m_CS8StartLogAnalyzer = "C:\\Program Files\\Contoso Labs\\Development Library Services\\PT Platform Files\\StartCS8LogAnalyzer.bat";
        private const string m_CS8LogAnalyzerLogPath = "C:\\Results\\PTLogAnalyzer";
        private const string m_ptTDDCommands = "C:\\Program Files\\Contoso Labs\\Development Library Services\\bin\\TDD_WORKSPACE_CHANGES.xml";
        
        /// <summary>
        /// Seconds passed to WaitSec. It is used after each script launch, before call processing
        /// is started or stopped, and between Deinitialize and Exit, so a CS8PTConnect that loads a
        /// workspace waits at least 10 s before the first Initialize is sent.
        /// </summary>
        private const int iWAIT_DELAY = 5;
        private const int iPT_DISCONNECT_RETRY = 4;
        private const int iPT_CONNECT_RETRY = 4;
        private const int iINITIALISE_COUNT = 4;

        private LTEProtocolTester m_wksp = new LTEProtocolTester();

        
        /// <summary>
        /// True between a fully successful StartCallProcessing and the next successful
        /// StopCallProcessing or Disconnect. EnsureIdle reads it to decide whether a stop is
        /// needed, and TransmissionState exposes it.
        /// </summary>
        private bool m_CallProcessingState = false;
        /// <summary>
        /// Bit mask of TechnologyModeEnum values. Connect and StartCallProcessing act only when its
        /// LTE bit is set.
        /// </summary>
        [NonSerialized]
        internal TechnologyModeEnum m_TechnologyMode;
        /// <summary>
        /// Executable launched by ReloadPTDir with /reload arguments. Unlike the batch scripts, it
        /// is an instance field rather than a constant.
        /// </summary>
        private string m_ptInvokerPath = "C:\\Program Files\\Contoso Labs\\CS8\\PTInvoker\\PTInvoker.exe";

        private bool m_closeeAAApplication = false;
        /// <summary>
        /// Set once the log analyzer has been launched and given a session. CS8PTDisconnect and
        /// StopPTAnalyser clear it after killing the analyzer processes. While it is set,
        /// CS8PTConnect skips the launch and InitiatePTAnalyser refreshes the session instead.
        /// </summary>
        private bool bPTAnalyzerInitialized = false;
        /// <summary>
        /// Backing field of PTInitialized. It becomes true only after an Initialize reply
        /// containing "Success" and the duplex setup that follows. While it is true, CS8PTConnect
        /// returns at once, and the disconnect paths send Deinitialize and Exit.
        /// </summary>
        private bool bInitialized = false;

        private Thread E2010listenerThread = null;
        private BasePlatform.NetworkConfigurationEnum m_WrappedNetworkConfiguration;

        private E2010ListenerState state = E2010ListenerState.Idle;
        /// <summary>
        /// Local network configuration, set by the TechnologyMode setter and by
        /// SetNetworkConfigurationHelper and read back by GetTechnologyModeMaskFromSelectedMode. It
        /// starts as single eNB, and the finalizer also resets it to that value.
        /// </summary>
        internal NetworkConfigurationEnum m_NetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
        internal NetworkConfigurationEnum m_PrevNetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
        internal bool m_NetworkConfigFirstConnect = false;

        /// <summary>
        /// Owner object that supplies the selected platform, control mode, platform-connected flag,
        /// simulator state and results folder. Most methods cast its selected platform to
        /// C8100_BSeries, so they need that platform type to be selected.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// Reset request read by RebootE2010viaE2010Manager. It starts as NO_RESET, becomes
        /// FULL_RESET whenever StartCallProcessing or StopCallProcessing fails, and is set back to
        /// NO_RESET on the first reboot pass that acts on it.
        /// </summary>
        private ResetOptionsInEnsureIdleEnum m_ResetInEnsureIdle;
        /// <summary>
        /// Not set in the constructor, so it starts at the enum's first member, DUPLEX.
        /// SetLTEDuplexOptions turns it into the DuplexMode parameter, and ConfigureRFInsertionLoss
        /// uses it to choose the first transmit connector.
        /// </summary>
        private LTEDuplexOptionsEnum m_LTEDuplexOptions;
        /// <summary>
        /// RF control object for one E2010 unit. ConfigureRFInsertionLoss disposes the previous one
        /// and creates a new one on every call, aimed at the unit that serves the requested
        /// channel.
        /// </summary>
        [NonSerialized]
        private IRF iRF = null;

        /// <summary>
        /// Carrier aggregation switch. When true, call processing is started and stopped with a
        /// single CA command instead of per-cell commands. It is false after construction and
        /// changes only through CAEnabled.
        /// </summary>
        private bool m_CAEnabled;
        
        /// <summary>
        /// Capped store of captured signalling entries with its own search cursor. The Find,
        /// GetMessage and IsLTEMessageEmbedded methods all delegate to it.
        /// </summary>
        private LTEMessageQueue m_LTEMessageQueue;
        /// <summary>
        /// Result queue created together with the tester. CS8PTDisconnect calls StopLogging on it
        /// in validation mode, and LTEResultQ hands it out.
        /// </summary>
        private CLTEEventResultQueue m_LTEResultQueue;

        /// <summary>
        /// The values are 0, 1 and 2 and are used as single choices, not combined.
        /// </summary>
        [Flags]
        public enum ResetOptionsInEnsureIdleEnum
        {
            NO_RESET = 0,
            /// <summary>
            /// The reboot loop compares only against FULL_RESET, so FAST_RESET and NO_RESET behave
            /// alike there, and the reported E2010 status alone decides whether a reboot happens.
            /// </summary>
            FAST_RESET,
            FULL_RESET
        }

        /// <summary>
        /// Bits combine with OR; for example, LTE with CDMA 1X is 0x01 | 0x02 = 3. The
        /// TechnologyMode setter accepts only combinations that contain the LTE bit, and EVDO only
        /// when 1X is also set.
        /// </summary>
        [FlagsAttribute]
        public enum TechnologyModeEnum
        {
            TECHNOLOGY_LTE = 0x01,
            TECHNOLOGY_CDMA_1X = 0x02,
            TECHNOLOGY_CDMA_EVDO = 0x04,
            TECHNOLOGY_UMTS_WCDMA = 0x08,
            TECHNOLOGY_UMTS_GSM = 0x10
        }

        /// <summary>
        /// DUPLEX is sent to the tester as DuplexMode 1 and NON_DUPLEX as 0. DUPLEX also makes the
        /// first transmit path use the shared TxRx connector.
        /// </summary>
        public enum LTEDuplexOptionsEnum
        {
            DUPLEX,
            NON_DUPLEX
        }

        public enum CDMADuplexOptionsEnum
        {
            Duplex,
            Non_Duplex
        }

        public delegate void SIPMessageAvailableWrapperHandler(int ServerNum, int InstanceID);

        /// <summary>
        /// Creates both bridges and the message and result queues, but sends nothing and starts no
        /// process. The tester is brought up only by Connect, or by a configuration change while
        /// the platform is connected.
        /// </summary>
        public CProtocolTester(TechnologyModeEnum TechnologyMode, DLSMain DLSRef)
        {
            m_sckUtilPTBridge = new SocketUtilPTBridge();
            // The analyzer bridge targets the local loopback host on port 62400. CS8PTConnect
            // later reassigns the same endpoint.
            m_sckUtilPTBridgeForPTAnalyzer = new SocketUtilPTBridge("127.0.0.1", 62400);
            DLSLogging.FunctionTrace(TechnologyMode,DLSRef,DLSLogging.EOP,InstanceName);
            // The mask is stored as given, without the check and mapping that the TechnologyMode
            // setter applies, so a mask without the LTE bit makes Connect return without doing
            // anything.
            m_TechnologyMode = TechnologyMode;
            this.Enabled = true;
            this.DLSRef = DLSRef;
            this.m_ResetInEnsureIdle = CProtocolTester.ResetOptionsInEnsureIdleEnum.NO_RESET;
            m_LTEMessageQueue = new LTEMessageQueue(this.DLSRef);
            // The configuration starts as single eNB whatever mask was passed in. It is remapped
            // only when TechnologyMode or SetNetworkConfiguration is used.
            m_NetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
            DLSMain.InstrumentAPITrace("Default Network Configuration  Mode set to ", m_NetworkConfigMode);
            m_CAEnabled = false;
            m_LTEResultQueue = new CLTEEventResultQueue(DLSRef);
        }

        /// <summary>
        /// Runs on the finalizer thread. Both bridge sockets are closed there, whatever state the
        /// tester was left in.
        /// </summary>
        ~CProtocolTester()
        {
            m_sckUtilPTBridge.CloseSocket(); 
            m_sckUtilPTBridgeForPTAnalyzer.CloseSocket(); 
            Trace.WriteLine("~CProtocolTester Destructor called ");
            DLSLogging.Trace("Tearing down ProtocolTesterCeAirAccess ...");
            m_NetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
            DLSLogging.Trace("Inside ~CProtocolTester");
        }

        /// <summary>
        /// This blocks until the launched program exits. Any start failure returns false instead of
        /// throwing.
        /// </summary>
        public bool RunProcess(string strExe, string strArgs)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.CreateNoWindow = false;
            // Shell execution lets the .bat paths used in this class be launched directly, and the
            // launched program gets a normal visible window.
            psi.UseShellExecute = true;
            psi.FileName = strExe;
            psi.WindowStyle = ProcessWindowStyle.Normal;
            psi.Arguments = strArgs;
            try
            {
                using (Process p = Process.Start(psi))
                {
                    // This wait does not pump Windows messages, unlike WaitSec. With shell
                    // execution, Process.Start can return null when no new process is started; the
                    // exception that follows is caught below and reported as false.
                    p.WaitForExit();
                }
            }
            catch // Suppress exception
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The public setter lets a caller mark the tester as started or stopped without any
        /// command being sent. That changes whether the next CS8PTConnect performs the full
        /// start-up.
        /// </summary>
        public bool PTInitialized
        {
            get
            {
                return bInitialized;
            }
            set
            {
                bInitialized = value;
            }
        }

        public bool E2010ResetRequired
        {
            set
            {
                DLSMain.InstrumentAPITrace("E2010 Reset Flag being set from the Test Case", value);
                // Any assigned value, true or false, selects FAST_RESET. The value itself is only
                // logged.
                this.m_ResetInEnsureIdle = CProtocolTester.ResetOptionsInEnsureIdleEnum.FAST_RESET;
            }
        }

        /// <summary>
        /// Write-only. FULL_RESET makes the next E2010 reboot routine reboot the unit on its first
        /// pass even if the unit reports Idle; the routine then sets the value back to NO_RESET.
        /// </summary>
        public ResetOptionsInEnsureIdleEnum ResetInEnsureIdle
        {
            set
            {
                DLSMain.InstrumentAPITrace("Reset Flag set in Instrument", value);
                this.m_ResetInEnsureIdle = value;
            }
        }

        /// <summary>
        /// Changing the value sends nothing. It reaches the tester at the next SetLTEDuplexOptions,
        /// which runs inside CS8PTConnect after a successful Initialize, and it also affects the
        /// next ConfigureRFInsertionLoss call.
        /// </summary>
        public LTEDuplexOptionsEnum LTEDuplexMode
        {
            get
            {
                return m_LTEDuplexOptions;
            }
            set
            {
                this.m_LTEDuplexOptions = value;
            }
        }

        /// <summary>
        /// Write-only, taking the raw integer mask. For example, 3 (LTE | CDMA 1X) maps to
        /// NetworkConfig_1eNB_2BSC, 7 (LTE | 1X | EVDO) to NetworkConfig_1eNB_1BSC_1eAN, 9 (LTE |
        /// WCDMA) to NetworkConfig_1eNB, and 5 (LTE | EVDO) throws. The mask is stored before the
        /// switch runs, so a rejected value still remains in m_TechnologyMode.
        /// </summary>
        public int TechnologyMode
        {
            set
            {
                try
                {
                    
                    // Any integer is accepted by the cast. Combinations not listed below throw,
                    // and the exception is rewrapped as DLSException.
                    this.m_TechnologyMode = (TechnologyModeEnum)value;
                    switch (m_TechnologyMode)
                    {
                        case (TechnologyModeEnum.TECHNOLOGY_LTE):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                            TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA|
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                            {
                                // LTE alone, or LTE with only UMTS bits, maps to the single-eNB
                                // configuration. UMTS bits do not change the configuration.
                                this.m_NetworkConfigMode = CProtocolTester.NetworkConfigurationEnum.NetworkConfig_1eNB;
                                break;
                            }
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                            TechnologyModeEnum.TECHNOLOGY_CDMA_1X):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                        TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                        TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                            {
                                // LTE with CDMA 1X but without EVDO maps to the two-BSC
                                // configuration, whatever UMTS bits are set.
                                this.m_NetworkConfigMode = CProtocolTester.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC;
                                break;
                            }
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                        TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                        TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                        case (TechnologyModeEnum.TECHNOLOGY_LTE |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                         TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA |
                         TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                            {
                                // LTE with both CDMA 1X and EVDO maps to the BSC plus eAN
                                // configuration, whatever UMTS bits are set.
                                this.m_NetworkConfigMode = CProtocolTester.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN;
                                break;
                            }
                        default:
                            {
                                string MsgTmp = "Technology Mode " + this.m_TechnologyMode.ToString() +
                                    " not supported for eAA Instrument";
                                throw new Exception(MsgTmp);
                            }
                    }



                    DLSMain.InstrumentAPITrace("Mapping Technology Mode mask : " + this.m_TechnologyMode + " to eAA Enum " + this.m_NetworkConfigMode);

                    // The tester is switched only while the platform is connected. Otherwise the
                    // new mode only takes effect when the next connection is made.
                    if (DLSRef.m_PlatformConnectedFlag)
                    {
                        // Mask 0x7 covers the LTE, CDMA 1X and EVDO bits. Every value accepted by
                        // the switch above includes the LTE bit, so any accepted mask that reaches
                        // here passes this test.
                        if (((int)m_TechnologyMode & 0x7) > 0)
                        {
                            // The switch disconnects first, which clears PTInitialized. The
                            // connect that follows therefore runs the full script, Initialize and
                            // duplex start-up instead of returning early.
                            this.CS8PTTechnologySwitch();
                        }
                    }

                }
                catch (Exception Exp)
                {
                    // Every failure, including the unsupported-mode exception and any failure
                    // during the switch, reaches the caller as a DLSException wrapping the
                    // original.
                    throw new DLSException(Exp);
                }

            }
        }

        /// <summary>
        /// Reports the last recorded call state; the tester itself is not queried.
        /// </summary>
        public bool TransmissionState
        {
            get { return m_CallProcessingState; }
        }

        public override string ToString()
        {
            // The format is "[main instance, platform instance, instrument instance]", and it
            // needs DLSRef and a selected platform to be set.
            return "[" + DLSRef.InstanceName + ", " + DLSRef.SelectedPlaform.InstanceName + ", " + InstanceName + "]";
        }

        /// <summary>
        /// Returns the result queue created in the constructor; every call gets the same instance.
        /// </summary>
        public CLTEEventResultQueue LTEResultQ
        {
            get
            {
                return m_LTEResultQueue;
            }
        }

        /// <summary>
        /// No underlying driver object is exposed, and the getter returns null in every state.
        /// </summary>
        public override object InstrumentInstance
        {
            get { return null; }
        }

        public bool InstrumentInitialized
        {
            // This is true whenever the bridge object exists, which the constructor always
            // ensures. It does not show whether the tester was initialised.
            get { return (m_sckUtilPTBridge != null) ? true : false; }
        }

        public bool CAEnabled
        {
            get
            {
                return m_CAEnabled;
            }
            set
            {
                m_CAEnabled = value;
            }
        }

        /// <summary>
        /// Parameterless override that passes a null test-case path to the overload below.
        /// </summary>
        public override void Connect()     { Connect(null); }

        public void WaitSec(int iSec)
        {
            // iSec × 100 passes of 10 ms each, with the Windows message queue pumped on every
            // pass. A 5 s wait is 500 passes, and it takes at least that long because of the
            // pumping.
            for (int i = 0; i < iSec * 100; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        #region This Version of Invocation for CS8PT uses Socket Interface
        /// <summary>
        /// For example, the lines "&lt;Command&gt;", "&lt;Name&gt;X&lt;/Name&gt;" and
        /// "&lt;/Command&gt;" come back as
        /// "&lt;Command&gt;&lt;Name&gt;X&lt;/Name&gt;&lt;/Command&gt;". Text after the closing tag
        /// on the same line is kept, and later lines stay unread in the reader.
        /// </summary>
        private string GetCommand(TextReader tr)
        {

            string CmdTmp = "";
            string LineTmp = "";
            // Lines are read until one contains "</Command>", and they are joined without line
            // breaks. At end of stream, whatever has been read so far is returned, which may be an
            // empty string.
            while (LineTmp != null && !LineTmp.Contains("</Command>"))
            {
                LineTmp = tr.ReadLine();
                if (LineTmp == null) return CmdTmp;
                CmdTmp += LineTmp;
            }
            
            return CmdTmp;
        }

        public void Connect(string TCFPath)
        {
            
            try
            {
                // Masks without the LTE bit return without contacting the tester.
                if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_LTE) > 0)  // LTE related modes
                {

                    DLSMain.InstrumentAPITrace("Instantiating CProtocolTester");
                    // CS8PTConnect returns without action in validation mode or when PTInitialized
                    // is already set, so repeated Connect calls do not restart the tester.
                    CS8PTConnect(null);

                }

            }
            catch (Exception Exp)
            {
                // The original message is copied into the new message, and the original exception
                // is kept as the inner exception.
                throw new DLSException("CProtocolTester Connect Error: " + Exp.Message, Exp);
            }
        }

        public override void Disconnect()
        {

            try
            {
                // Disconnect runs whenever the bridge object exists, even if the LTE bit is not
                // set.
                if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_LTE) > 0 ||
                        m_sckUtilPTBridge != null)
                {

                    // CS8PTDisconnect returns true on each of its return paths, so the call state
                    // is cleared unless the disconnect throws.
                    if (this.CS8PTDisconnect())
                    {
                        m_CallProcessingState = false;
                    }

                }

                // The platform is marked disconnected even when the tester teardown did nothing.
                this.DLSRef.m_PlatformConnectedFlag = false;

            }
            catch (Exception Exp)
            {
                throw new DLSException("CProtocolTester Disconnect Error: " + Exp.Message, Exp);
            }
        }
        public override void StartCallProcessing()
        {
            try
            {
                // The cast is inside the try, so a platform that is not C8100_BSeries also ends up
                // in the catch below and sets FULL_RESET.
                C8100_BSeries Wrapper = (C8100_BSeries)DLSRef.SelectedPlaform;
                // Validation mode has no hardware, so starting fails before anything is sent.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    throw new Exception("Hardware present registry flag is set to 0. Delete it or set it to 1");
                }
                // Masks without the LTE bit return without sending anything and leave the call
                // state as it was.
                if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_LTE) > 0)  // LTE related modes
                {
                    //CProtocolTester Transmit on/off
                    this.WaitSec(iWAIT_DELAY);
                    string strResult;
                    // In carrier aggregation, one command starts all cells. Otherwise each cell is
                    // started by its cell ID, and cell 2 is started only in the dual-eNB
                    // configuration.
                    if (this.m_CAEnabled)
                    {
                        strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StartCACallProcessing</Name></InvokeMethod></Command>");
                        // Throwing here jumps to the catch below, which requests the full reset
                        // and wraps this DLSException in another one.
                        if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
                    }
                    else
                    {
                        strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StartCallProcessing</Name><Param Name=\"CellId\">1</Param></InvokeMethod></Command>");
                        if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }

                        if(BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB == Wrapper.NetworkConfiguration)
                        {
                            strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StartCallProcessing</Name><Param Name=\"CellId\">2</Param></InvokeMethod></Command>");
                            if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
                        }
                    }
                    // The state becomes true only after every start command replied "Success". Any
                    // failure leaves it unchanged.
                    this.m_CallProcessingState = true;
                }
            }
            catch (Exception Exp)
            {
                // A failed start marks the hardware for a full reset. The next E2010 reboot
                // routine then reboots it even if the unit reports Idle.
                this.m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.FULL_RESET;
                throw new DLSException(Exp);
            }
        }

        public override void StopCallProcessing()
        {
            // Unlike StartCallProcessing, the cast, the validation check and the wait are outside
            // the try, so failures there do not request a FULL_RESET. Stop also runs without
            // checking the LTE bit.
            C8100_BSeries Wrapper = (C8100_BSeries)DLSRef.SelectedPlaform;
            // The validation-mode check comes before the wait, so it fails without delay.
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
            }
            this.WaitSec(iWAIT_DELAY);
            try
            {
                string strResult;
                if (this.m_CAEnabled)
                {
                    strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StopCACallProcessing</Name></InvokeMethod></Command>");
                    if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
                }
                else
                {
                    strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StopCallProcessing</Name><Param Name=\"CellId\">1</Param></InvokeMethod></Command>");
                    if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }

                    // Cell 2 is stopped according to the platform's dual-cell flag, not its
                    // network configuration.
                    if (Wrapper.IsE2010DualCellEnabled)
                    {
                        strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>StopCallProcessing</Name><Param Name=\"CellId\">2</Param></InvokeMethod></Command>");
                        if (!strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
                    }
                }

                // Reached only when every stop command replied with "Success".
                this.m_CallProcessingState = false;
            }
            catch (Exception Exp)
            {
                // As in StartCallProcessing, a failed stop forces a full reset on the next reboot
                // routine.
                this.m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.FULL_RESET;
                throw new DLSException(Exp);
            }

        }

        /// <summary>
        /// Brings the tester back to a known state in this order: apply the platform's network
        /// configuration, stop call processing if it was on, reload the message database by script,
        /// then reload the core network configuration.
        /// </summary>
        public override void EnsureIdle()
        {
            DLSMain.InstrumentAPITrace("Entering DLS::CProtocolTester::EnsureIdle()");
            // EnsureIdle has no try block, so a failed cast here reaches the caller as is. Errors
            // from the called methods arrive in whatever form those methods give them.
            C8100_BSeries Wrapper = (C8100_BSeries)DLSRef.SelectedPlaform;
            // The network configuration is applied first so the eNodeB count and pending-add flag
            // are current before anything is reloaded.
            SetNetworkConfigurationHelper(Wrapper.NetworkConfiguration);
            
            // Call processing is stopped before the message database is reloaded. The reload
            // script runs regardless of whether it succeeds.
            if (m_CallProcessingState)
                this.StopCallProcessing();

            // reload DB
            DLSMain.InstrumentAPITrace("Reload message DB");
            // Any scheme other than FDD runs the TDD reload script here, whereas CS8PTConnect
            // loads no workspace at all for a scheme that is neither FDD nor TDD.
            if ( Wrapper.ProtocolTesterDuplexScheme == C8100_BSeries.ProtocolTesterDuplexSchemeEnum.FDD)
                this.RunProcess(m_ptInvokerReLoadFDD, "");
            else
                this.RunProcess(m_ptInvokerReLoadTDD, "");
            // reload core network setting
            DLSMain.InstrumentAPITrace("Reload core network configuration");
            // The core network configuration is reloaded only after the message-database script
            // has exited.
            string strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>LoadCNConfig</Name></InvokeMethod></Command>");
            // An empty reply is accepted here as well as "Success". Only a non-empty reply without
            // "Success" throws.
            if (strResult != "" && !strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
        }

        /// <summary>
        /// Empties the message queue and confirms the result by reading the count back.
        /// </summary>
        public DLSResultEnum ClearMessageQueue()
        {
            // The error value is never returned: every path either sets success or throws.
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            if (this.m_LTEMessageQueue != null)
            {
                DLSMain.InstrumentAPITrace("LTEMessageQueue.Clear");
                this.m_LTEMessageQueue.Clear();

                DLSMain.InstrumentAPITrace("Get::LTEMessageQueue.NumEntries");

                // Clear is checked by reading the count back. A non-zero count throws instead of
                // returning an error result.
                if (this.m_LTEMessageQueue.NumEntries != 0)
                    throw new DLSException("Could not successfully clear queue");

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            else
            {
                throw new DLSException("LTEMessageQueue ClearMessageQ failed. Object not created");
            }

            return DLSResult;

        }


        /// <summary>
        /// All four Find methods move the single cursor that GetMessageFromQueue and
        /// IsLTEMessageEmbedded read, and a false result leaves that cursor where it was. These
        /// wrappers catch no exceptions.
        /// </summary>
        public bool FindFirstMessageFromQueue(MessageTypeEnum Message)
        {

            DLSMain.InstrumentAPITrace("LTEMessgaeQueue.FindFirst", Message);
            return this.m_LTEMessageQueue.FindFirst(Message);
        }

        public bool FindLastMessageFromQueue(MessageTypeEnum Message)
        {
            DLSMain.InstrumentAPITrace("LTEMessgaeQueue.FindLast", Message);
            return this.m_LTEMessageQueue.FindLast(Message);
        }

        /// <summary>
        /// After Clear the cursor is -1, so FindNext searches from the first entry and behaves like
        /// FindFirst.
        /// </summary>
        public bool FindNextMessageFromQueue(MessageTypeEnum Message)
        {
            DLSMain.InstrumentAPITrace("LTEMessgaeQueue.FindNext", Message);
            return this.m_LTEMessageQueue.FindNext(Message);
        }

        /// <summary>
        /// With the cursor at 0 or -1, FindPrevious returns false without searching.
        /// </summary>
        public bool FindPreviousMessageFromQueue(MessageTypeEnum Message)
        {
            DLSMain.InstrumentAPITrace("LTEMessgaeQueue.FindPrevious", Message);
            return this.m_LTEMessageQueue.FindPrevious(Message);
        }

        /// <summary>
        /// The values describe the entry under the cursor, so a Find call that returned true must
        /// come first. The message type is taken from the entry's RRC type.
        /// </summary>
        public void GetMessageFromQueue(out MessageTypeEnum Message, out string timeStamp, out string description, out eAirAccessInterfaces.eAALogicalChannelEnum LogicalChannel, out string RRCPDU)
        {
            timeStamp = null;
            description = null;
            LogicalChannel = eAirAccessInterfaces.eAALogicalChannelEnum.eAALogicalChannel_Invalid;
            RRCPDU = null;
            Message = MessageTypeEnum.MessageType_Any;
            try
            {
                // The out parameters are preset so the caller sees defined values even if the
                // queue throws. The logical channel is cast by numeric value between the two
                // enums.
                LogicalChannelEnum tempLogicalChannel = (LogicalChannelEnum)LogicalChannel;
                MessageTypeEnum tempMessageType = Message;
                DLSMain.InstrumentAPITrace("LTEMessgaeQueue.GetMessage");
                this.m_LTEMessageQueue.GetMessage(out tempMessageType, out timeStamp, out description,
                    out tempLogicalChannel, out RRCPDU);
                LogicalChannel = (eAirAccessInterfaces.eAALogicalChannelEnum)tempLogicalChannel;
                Message = tempMessageType;
            }
            catch (Exception Exp)
            {
                // Failures from the queue, such as an empty queue, a cursor still at -1 or an RRC
                // type with no public mapping, arrive here and are rewrapped as DLSException.
                throw new DLSException(Exp);
            }
        }

        /// <summary>
        /// Extends the shorter overload with the NAS PDU and the subframe and system frame numbers.
        /// The outputs are preset to null or zero for the same reason.
        /// </summary>
        public void GetMessageFromQueue(out MessageTypeEnum Message, out string Timestamp, out string Description, out eAirAccessInterfaces.eAALogicalChannelEnum LogicalChannel, out string RRCPDU, out string NASPDU, out int SF, out int SFN)
        {
            Timestamp = null;
            Description = null;
            LogicalChannel = eAirAccessInterfaces.eAALogicalChannelEnum.eAALogicalChannel_Invalid;
            RRCPDU = null;
            Message = MessageTypeEnum.MessageType_Any;
            NASPDU = null;
            SF = 0;
            SFN = 0;
            try
            {
                LogicalChannelEnum tempLogicalChannel = (LogicalChannelEnum)LogicalChannel;
                MessageTypeEnum tempMessageType = Message;
                DLSMain.InstrumentAPITrace("LTEMessgaeQueue.GetMessage");
                this.m_LTEMessageQueue.GetMessage(out tempMessageType, out Timestamp, out Description,
                    out tempLogicalChannel, out RRCPDU, out NASPDU, out SF, out SFN);
                Message = tempMessageType;
                LogicalChannel = (eAirAccessInterfaces.eAALogicalChannelEnum)tempLogicalChannel;
                DLSMain.InstrumentAPITrace("LTEMessgaeQueue.GetMessage,MessageType,Timestamp,Description,LogicalChannel,SF,SFN", 
                    tempMessageType, Timestamp, Description, tempLogicalChannel, SF, SFN);
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        public bool IsLTEMessageEmbedded(MessageTypeEnum eAAMessage)
        {
            bool isMessageEmbedded = false;
            try
            {
                DLSMain.InstrumentAPITrace("LTEMEssageQueue.IsMessageEmbedded", eAAMessage);
                // With MessageType_Any this is true for any non-empty queue, even when no Find has
                // set the cursor. For other types, a cursor still at -1 makes ElementAt throw, and
                // the catch rewraps that.
                isMessageEmbedded = this.m_LTEMessageQueue.IsMessageEmbedded(eAAMessage);
                return isMessageEmbedded;

            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        internal bool ConfigureCN_PCSCFAddresses(string PCSCF_IPv6Addr_1, 
            string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = true;
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
            return bSuccess;
        }

        internal bool ConfigureCN_PCSCFAddresses(eAirAccessInterfaces.eAAPCSCFAddressTypeEnum PCSCFAddressType,
            string PCSCF_IPv6Addr_1, string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool bSuccess = false;

            try
            {
              bSuccess = true;
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
            return bSuccess;
        }

        /// <summary>
        /// Applies a platform configuration to both the simulator state on the owner and the local
        /// mode field. SetNetworkConfiguration and EnsureIdle call it, and it sends nothing to the
        /// tester.
        /// </summary>
        internal void SetNetworkConfigurationHelper(BasePlatform.NetworkConfigurationEnum WrappedNetworkConfiguration)
        {
            try
            {
                switch (WrappedNetworkConfiguration)
                {
                    // Each platform configuration sets the simulator's eNodeB count as well as the
                    // local mode.
                    case (BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB):
                        {
                            DLSLogging.Trace("Platform indicates single-NodeB single-UTRAN configuration!");
                            DLSLogging.Trace("DLSRef.SS.LTE.eNodeBCount=1");
                            DLSRef.SS.LTE.eNodeBCount = 1;
                            DLSLogging.Trace("m_NetworkConfigMode=NetworkConfigurationEnum...");
                            this.m_NetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
                            break;
                        }
                    // The dual-eNB platform maps to the single-eNB local mode. The second eNodeB
                    // is announced through eNodeBCount = 2 and the pending-add flag instead.
                    case (BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB):
                        {
                            DLSLogging.Trace("Platform indicates dual-eNodeB configuration!");
                            DLSLogging.Trace("DLSRef.SS.LTE.eNodeBCount=2");
                            DLSRef.SS.LTE.eNodeBCount = 2;
                            DLSLogging.Trace("m_bAddeNodeBPending=true");
                            DLSRef.m_bAddeNodeBPending = true;
                            DLSLogging.Trace("m_NetworkConfigMode=NetworkConfigurationEnum.NetworkConfig_1eNB");
                            this.m_NetworkConfigMode = NetworkConfigurationEnum.NetworkConfig_1eNB;
                            break;
                        }
                    // For example, a platform value whose number is 2 becomes
                    // NetworkConfig_1eNB_2BSC, and 11 becomes NetworkConfig_1eNB_1GERAN.
                    default:
                        // Other configurations are cast by numeric value.
                        // BasePlatform.NetworkConfigurationEnum and the local
                        // NetworkConfigurationEnum must keep matching member order for this to
                        // hold.
                        this.m_NetworkConfigMode = (NetworkConfigurationEnum)WrappedNetworkConfiguration;
                        break;
                }
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        internal void SetNetworkConfiguration(BasePlatform.NetworkConfigurationEnum WrappedNetworkConfiguration)
        {
            try
            {
                // The wrapped value is stored before the helper runs, so it is kept even if the
                // helper or the tester switch throws.
                this.m_WrappedNetworkConfiguration = WrappedNetworkConfiguration;
                //Set the network configuration
                this.SetNetworkConfigurationHelper(WrappedNetworkConfiguration);
                // The tester is switched only when a platform connection exists. Otherwise the
                // stored configuration is applied at the next connection.
                if (this.DLSRef.m_PlatformConnectedFlag)
                { 
                    // Disconnecting and reconnecting the tester makes the new configuration apply
                    // from the next Initialize.
                    this.CS8PTTechnologySwitch();
                }
            }
            catch (Exception Exp)
            {
                
                throw new DLSException(Exp);
            }
        }

        private void CS8PTTechnologySwitch()
        {
            // Overload used by the TechnologyMode setter and by SetNetworkConfiguration.
            CS8PTTechnologySwitch(null);
        }

        /// <summary>
        /// Takes the tester down and brings it up again with the current configuration, loading
        /// the TCF when one is given.
        /// </summary>
        private void CS8PTTechnologySwitch(string TCFPath)
        {
            // Disconnect comes first so that PTInitialized is false when CS8PTConnect runs;
            // otherwise the connect would see the flag set and skip the start-up.
            CS8PTDisconnect();
            CS8PTConnect(TCFPath);
        }

        /// <summary>
        /// Brings the tester up in a fixed order: workspace script chosen by duplex scheme,
        /// test-case script, Initialize with retries, duplex setup, then the log analyzer session.
        /// Each wait lasts at least 5 s, so a first connection that loads a workspace and starts
        /// the analyzer takes at least 15 s plus the script run times. A second call does nothing
        /// until a disconnect path clears PTInitialized.
        /// </summary>
        private void CS8PTConnect(string TCFPath)
        {
            // In validation mode nothing is launched or sent, and Connect returns without touching
            // the hardware.
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // Connect does nothing once the tester has been initialised. The flag is cleared
                // only by the disconnect and stop routines.
                if (PTInitialized)
                {
                    DLSMain.InstrumentAPITrace("PT has connected");
                }
                else
                {
                    // This cast is outside any try in this method. Connect and the technology
                    // switch callers wrap the failure.
                    C8100_BSeries Wrapper = (C8100_BSeries)DLSRef.SelectedPlaform;
                    DLSMain.InstrumentAPITrace("Get::CProtocolTester.CS8PTConnect");
                    // Neither workspace script runs when the duplex scheme is neither FDD nor TDD.
                    // The test-case script below still runs.
                    if (Wrapper.ProtocolTesterDuplexScheme == C8100_BSeries.ProtocolTesterDuplexSchemeEnum.FDD)
                    {
                        DLSMain.InstrumentAPITrace("Load FDD Workspace");
                        this.RunProcess(m_ptInvokerLoadFDDWS, "");
                        this.WaitSec(iWAIT_DELAY);
                    }
                    else if (Wrapper.ProtocolTesterDuplexScheme == C8100_BSeries.ProtocolTesterDuplexSchemeEnum.TDD)
                    {
                        DLSMain.InstrumentAPITrace("Load TDD Workspace");
                        this.RunProcess(m_ptInvokerLoadTDDWS, "");
                        this.WaitSec(iWAIT_DELAY);
                    }

                    DLSMain.InstrumentAPITrace("Run test case");
                    // The test-case script runs for every duplex scheme, after any workspace
                    // script has exited and its delay has passed.
                    this.RunProcess(m_ptInvokerRunTC, "");
                    this.WaitSec(iWAIT_DELAY);

                    // Initialize is tried up to iINITIALISE_COUNT (4) times. An empty reply counts
                    // as "no answer yet" and leads to a retry. A non-empty reply without "Success"
                    // throws at once. If all four replies are empty, no exception is raised and
                    // PTInitialized stays false.
                    for (int i = 0; i < iINITIALISE_COUNT; i++)
                    {
                        DLSMain.InstrumentAPITrace("ProtocolTest Connecting to UDP Socket:" + "Host:" + this.m_sckUtilPTBridge.Host + " Port:" + this.m_sckUtilPTBridge.Port);
                        // The rat value is the integer value of the platform's duplex-scheme enum,
                        // and CarrierAggregationMode is the integer value of the platform's CA
                        // mode.
                        string strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>Initialize</Name><Param Name=\"rat\">" + (int)Wrapper.ProtocolTesterDuplexScheme + "</Param><Param Name=\"CarrierAggregationMode\">"+(int)Wrapper.CAMode+"</Param></InvokeMethod></Command>");
                        if (strResult != "" && !strResult.Contains("Success")) { throw new DLSException("Error XML Command Failed:" + strResult); }
                        // Only a reply containing "Success" ends the loop. An empty reply moves
                        // straight to the next attempt with no delay in between.
                        if (strResult.Contains("Success"))
                        {
                            // The duplex mode is set only after Initialize succeeds, and before
                            // PTInitialized is set. If it fails here, the exception leaves the
                            // flag false, so a later Connect runs the full start-up again.
                            this.SetLTEDuplexOptions();
                            DLSMain.InstrumentAPITrace("Initialized successed. Set PTInitialized flag to true");
                            // The flag is set before the analyzer is started, so a failure while
                            // starting the analyzer still leaves the tester marked as initialised.
                            PTInitialized = true;

                            // The log analyzer is started once per analyzer lifetime.
                            // bPTAnalyzerInitialized is reset only by the disconnect and stop
                            // paths, which also kill its process.
                            if (!bPTAnalyzerInitialized)
                            {
                                DLSMain.InstrumentAPITrace("Initiate CS8 Log Analyzer");
                                this.RunProcess(m_CS8StartLogAnalyzer, "");
                                this.WaitSec(iWAIT_DELAY);
                                // New Session                                  
                                m_sckUtilPTBridgeForPTAnalyzer.Host = "127.0.0.1";
                                m_sckUtilPTBridgeForPTAnalyzer.Port = 62400;
                                DLSMain.InstrumentAPITrace("CS8 Log Analyer Connecting to UDP Socket:" + "Host:" + this.m_sckUtilPTBridgeForPTAnalyzer.Host + " Port:" + this.m_sckUtilPTBridgeForPTAnalyzer.Port);
                                // A fresh UdpClient is attached for this one NewSession message
                                // and closed straight after. The bridge is then left without an
                                // open socket until its next transceive.
                                m_sckUtilPTBridgeForPTAnalyzer.udp = new UdpClient("127.0.0.1", 62400);
                                // The UdpClient constructor that takes a host and port already
                                // sets the default remote endpoint; this call sets the same
                                // endpoint again before the message is sent.
                                m_sckUtilPTBridgeForPTAnalyzer.udp.Connect("127.0.0.1", 62400);

                                DLSMain.InstrumentAPITrace("Open Socket Host:" + this.m_sckUtilPTBridgeForPTAnalyzer.Host + " Port:" + this.m_sckUtilPTBridgeForPTAnalyzer.Port);
                                // The session message is sent without reading a reply. Its
                                // ResultFolder is fixed, unlike the Start command in
                                // InitiatePTAnalyser, which carries the current results folder.
                                m_sckUtilPTBridgeForPTAnalyzer.Send("<command>NewSession</command><Log>L3</Log><ResultFolder>C:\\</ResultFolder><Windows>0x11</Windows>");
                                m_sckUtilPTBridgeForPTAnalyzer.CloseSocket();

                                DLSMain.InstrumentAPITrace("New CS8 Log Analyzer session Success!");
                                bPTAnalyzerInitialized = true;
                            }
                            // Leaves the retry loop after the first successful Initialize.
                            break;
                        }
                    }
                    
                }

            }
        }


        /// <summary>
        /// Sends one registration message without reading a reply, keeps the socket open for the
        /// delay and then closes it. Any failure is rewrapped as DLSException.
        /// </summary>
        private void RegisterEvent()
        {
            try
            {
                m_sckUtilPTBridge.OpenSocket();
                m_sckUtilPTBridge.Send("<Command><Register><Name>ClientInfo</Name><Param Name=\"EventIp\">192.168.0.35</Param><Param Name=\"EventPort\">54321</Param></Register></Command>");
                WaitSec(iWAIT_DELAY);
                m_sckUtilPTBridge.CloseSocket();
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        private void WaitUntileAAConnects()
        {
        }

        private void WaitForeAAInitialization()
        {
        }


        /// <summary>
        /// A stricter form of CS8PTDisconnect: it throws on a failed Deinitialize or Exit, and it
        /// stops the analyzer through StopPTAnalyser, which sends a Stop command before killing the
        /// process.
        /// </summary>
        private bool eAADisconnect()
        {
            // When the tester is not initialised, the analyzer is still stopped; StopPTAnalyser
            // also clears PTInitialized and forces a collection.
            if (!PTInitialized)
            {
                DLSMain.InstrumentAPITrace("PT has disconnected");
                this.StopPTAnalyser();
                return true;
            }

            DLSMain.InstrumentAPITrace("Get::CProtocolTesterEAirAccess.eAADisconnect");

            string strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>Deinitialize</Name></InvokeMethod></Command>");
            // Unlike CS8PTDisconnect, this path throws when Deinitialize or Exit fails. The
            // analyzer is stopped before the Deinitialize failure is thrown.
            if (!strResult.Contains("Success")) { this.StopPTAnalyser(); throw new DLSException("Deinitialize fail."); }
            // The delay separates Deinitialize from Exit, as in CS8PTDisconnect.
            this.WaitSec(iWAIT_DELAY);
            strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>Exit</Name></InvokeMethod></Command>");
            // An Exit failure throws before StopPTAnalyser runs, so the analyzer stays up and
            // PTInitialized stays true.
            if (!strResult.Contains("Success")) { throw new DLSException("Exit fail."); }

            this.StopPTAnalyser();
            return true;
        }

        /// <summary>
        /// Sends Deinitialize and Exit when the tester was initialised, kills the analyzer if it
        /// was started, and clears both flags. An exception from the bridge or from killing a
        /// process leaves PTInitialized set.
        /// </summary>
        private bool CS8PTDisconnect()
        {
            // In validation mode, result logging is stopped even though no tester was initialised.
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // Only in validation mode does this method stop result logging; in other modes the
                // result queue is left as it is.
                m_LTEResultQueue.StopLogging();
            }

            if (!PTInitialized)
            {
                DLSMain.InstrumentAPITrace("PT has disconnected");
                return true;
            }

            DLSMain.InstrumentAPITrace("Get::CProtocolTester.CS8PTDisconnect");

            // Deinitialize is sent first, and Exit follows after the delay.
            string strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>Deinitialize</Name></InvokeMethod></Command>");
            // During disconnect, failed Deinitialize or Exit replies are only logged. The analyzer
            // is still killed and the flags are still cleared, so disconnect always completes.
            if (!strResult.Contains("Success"))
            {
                DLSMain.InstrumentAPITrace("Deinitialize fail.");
            }
            WaitSec(iWAIT_DELAY);
            strResult = this.m_sckUtilPTBridge.TransceiveMsg("<Command><InvokeMethod><Name>Exit</Name></InvokeMethod></Command>");
            if (!strResult.Contains("Success"))
            {
                DLSMain.InstrumentAPITrace("Exit fail.");
            }
            if (bPTAnalyzerInitialized)
            {
                DLSMain.InstrumentAPITrace("Stop CS8 Log Analyzer");
                // Every process named CS8LogAnalyzer on the machine is killed, not only one
                // started here.
                Process[] localByName = System.Diagnostics.Process.GetProcessesByName("CS8LogAnalyzer");
                foreach (Process pCS8LogAnalyzer in localByName)
                {
                    pCS8LogAnalyzer.Kill();
                }
                WaitSec(iWAIT_DELAY);
                bPTAnalyzerInitialized = false;
            }

            // A full collection is forced after teardown, before the initialised flag is cleared.
            System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);

            // Cleared last, after the analyzer is gone, so a later CS8PTConnect starts both the
            // tester and the analyzer again.
            PTInitialized = false;
            return true;
        }

        internal TechnologyModeEnum GetTechnologyModeMaskFromSelectedMode()
        {
            TechnologyModeEnum TechnologyModeMask = TechnologyModeEnum.TECHNOLOGY_LTE;

            try
            {
                
                // This is the reverse of the TechnologyMode mapping. Every UTRAN/GERAN
                // configuration reports LTE with WCDMA, and configurations not listed throw.
                switch (this.m_NetworkConfigMode)
                {
                    case NetworkConfigurationEnum.NetworkConfig_1eNB:
                        {
                            TechnologyModeMask = TechnologyModeEnum.TECHNOLOGY_LTE;
                            break;
                        }
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                        {
                            // This gives mask 3, and the eAN case below gives 7. Fed back to
                            // TechnologyMode, 3 maps to NetworkConfig_1eNB_2BSC, so
                            // NetworkConfig_1eNB_1BSC comes back as the two-BSC configuration.
                            TechnologyModeMask = TechnologyModeEnum.TECHNOLOGY_LTE |
                                TechnologyModeEnum.TECHNOLOGY_CDMA_1X;
                            break;
                        }
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                        {
                            TechnologyModeMask = TechnologyModeEnum.TECHNOLOGY_LTE |
                                TechnologyModeEnum.TECHNOLOGY_CDMA_1X |
                                TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO;
                            break;
                        }
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                        {
                            // This is mask 9 (0x01 | 0x08). Fed back to TechnologyMode, 9 maps to
                            // NetworkConfig_1eNB, so none of these three configurations survives
                            // the round trip, and no configuration here yields the GSM bit.
                            TechnologyModeMask = TechnologyModeEnum.TECHNOLOGY_LTE |
                                TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
                            break;
                        }

                    // Configurations that combine BSC or eAN with UTRAN or GERAN, such as
                    // NetworkConfig_1eNB_2BSC_1UTRAN, reach this branch.
                    default:
                        {
                            string MsgTmp = "CProtocolTester Mode " + this.m_NetworkConfigMode.ToString() +
                                " not supported for Preconfig Easter Egg";
                            throw new Exception(MsgTmp);
                        }
                }
            }
            catch (Exception Exp)
            {
                // The message built by the switch survives as the inner exception's message.
                throw new DLSException("Exception encountered during GetTechModeMask (Easter Egg)", Exp);
            }

            return TechnologyModeMask;
        }

        
        private void UpdatePathLossAttenuation()
        {
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE) return; // Not supported for validation mode
        }

        
        /// <summary>
        /// Validation mode is only traced, and the commands are still sent. An empty array sends
        /// nothing and returns normally, while a null array fails on its Length and is rewrapped.
        /// </summary>
        public void SendXMLCommandToPT(string[] XMLCmd)
        {
            try
            {

                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Current DLS mode is VALIDATION_MODE");
                }

                // Commands are sent in order and the method stops at the first reply without
                // "Success". Commands before it have already been applied on the tester.
                for (int i = 0; i < XMLCmd.Length; i++)
                { 
                    DLSMain.InstrumentAPITrace("Send XML command to PT", XMLCmd[i]);
                    string strResult = this.m_sckUtilPTBridge.TransceiveMsg(XMLCmd[i]);
                    if (!strResult.Contains("Success")) 
                    {
                        // This DLSException is caught by the catch below and wrapped again, so
                        // callers receive a DLSException whose inner exception carries the command
                        // and the reply.
                        throw new DLSException("Sent XML Command:" + XMLCmd[i] + "to PT with error response:" + strResult);
                    }
                }
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        /// <summary>
        /// Goes through the analyzer bridge, so the reply comes from the log analyzer, not from the
        /// tester.
        /// </summary>
        public string SendSCPICmdToPTAnalyser(string SCPICmd)
        {
            return SendSCPICmd(SCPICmd, this.m_sckUtilPTBridgeForPTAnalyzer);
        }


        /// <summary>
        /// Sends one string over the given bridge, returns the reply and rewraps any failure. In
        /// validation mode the command is still sent.
        /// </summary>
        private string SendSCPICmd(string SCPICmd, SocketUtilPTBridge sckUtil)
        {
            try
            {
                string RsltMsg = null;
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Current DLS mode is VALIDATION_MODE");
                }

                DLSMain.InstrumentAPITrace("Send SCPI command {0} via udpclient {1}", SCPICmd, sckUtil.Host, sckUtil.Port);
                // The reply is returned without checking for "Success".
                RsltMsg = sckUtil.TransceiveMsg(SCPICmd);
                DLSMain.InstrumentAPITrace("Get Response {0} from udpclient {1}", RsltMsg, sckUtil.Host, sckUtil.Port);

                return RsltMsg;
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }

        public void ReloadPTDir(string DirPath, string DirType)
        {
            DLSMain.InstrumentAPITrace("Reload PT directory");
            // Embedded double quotes are removed, so each value stays inside its own quoted
            // argument. A null value is sent as an empty string.
            string strArgs = " /reload " + "/DirPath:\"" + (DirPath ?? "").Replace("\"", "") + "\" /DirType:\"" + (DirType ?? "").Replace("\"", "") + "\" /exectarget:\"embedded\"";
            // For example, DirPath C:\a"b and DirType X give /DirPath:"C:\ab" /DirType:"X".
            // RunProcess waits for the program to exit, and the fixed delay comes after that.
            this.RunProcess(m_ptInvokerPath, strArgs);
            this.WaitSec(iWAIT_DELAY);
        }

        private void SetLTEDuplexOptions()
        {
            // Called from CS8PTConnect after a successful Initialize. Each SendXMLCommandToPT
            // throws on a reply without "Success", so a failure for cell 1 stops before cell 2 is
            // configured.
            C8100_BSeries Wrapper = (C8100_BSeries)DLSRef.SelectedPlaform;
            // In this platform configuration the two cells get fixed duplex values, 0 for cell 1
            // and 1 for cell 2, and m_LTEDuplexOptions is not used.
            if (C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup == Wrapper.PlatformConfiguration)
            {

                String[] strXMLCmd1 = new string[]{"<Command><InvokeMethod><Name>SetDuplexMode</Name><Param Name=\"CellID\">1</Param><Param Name=\"DuplexMode\">0</Param></InvokeMethod></Command>"};
                SendXMLCommandToPT(strXMLCmd1);
                String[] strXMLCmd2 = new string[] { "<Command><InvokeMethod><Name>SetDuplexMode</Name><Param Name=\"CellID\">2</Param><Param Name=\"DuplexMode\">1</Param></InvokeMethod></Command>" };
                SendXMLCommandToPT(strXMLCmd2);
                return;

             } 
            else
            {
                // DUPLEX is sent as "1" and NON_DUPLEX as "0". Cell 2 gets the same value only in
                // the dual-eNB configuration.
                String DuplexMode = "0";
                // For example, NON_DUPLEX leaves DuplexMode at "0" for cell 1 and, in the dual-eNB
                // configuration, for cell 2 as well.
                if (LTEDuplexOptionsEnum.DUPLEX == this.m_LTEDuplexOptions)
                {
                    DuplexMode = "1";
                }
                String[] strXMLCmd = new string[] { "<Command><InvokeMethod><Name>SetDuplexMode</Name><Param Name=\"CellID\">1</Param><Param Name=\"DuplexMode\">" + DuplexMode + "</Param></InvokeMethod></Command>" };

                SendXMLCommandToPT(strXMLCmd);

                if (((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB)
                {
                    String[] strXMLCmd2 = new string[] { "<Command><InvokeMethod><Name>SetDuplexMode</Name><Param Name=\"CellID\">2</Param><Param Name=\"DuplexMode\">" + DuplexMode + "</Param></InvokeMethod></Command>" };
                    SendXMLCommandToPT(strXMLCmd2);
                }
            }
        }

        private void ResetE2010ConnScenario()
        {
            DLSMain.InstrumentAPITrace("Reset E2010 Connection scenario to bypass.");
            // The platform's registered channel emulator is used when it is present. Otherwise a
            // new one is created for this call.
            CE2010ChannelEmulator CE2010Object
               = ((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_CE] ?
                   (CE2010ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] : new CE2010ChannelEmulator(DLSRef);

            // Index 0 is always put into bypass, for both hardware sets.
            CE2010Object.SetConnectionScenario(HWSet.HWSetA, ConnectionScenario.Bypass, 0);
            CE2010Object.SetConnectionScenario(HWSet.HWSetB, ConnectionScenario.Bypass, 0);

            // The second index is set to bypass only when the second E2010 is present.
            if (((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE_2])
            {
                CE2010Object.SetConnectionScenario(HWSet.HWSetA, ConnectionScenario.Bypass, 1);
                CE2010Object.SetConnectionScenario(HWSet.HWSetB, ConnectionScenario.Bypass, 1);
            }
        }

        /// <summary>
        /// Reads the unit status, then loops up to five passes, rebooting through
        /// ClosePTAndRebootE2010 on error, inactive, BIT, synthesizer or pending states, waiting
        /// out a boot, and throwing on a missing licence. For example, Idle with FULL_RESET pending
        /// gives pass 0, which clears the request, disconnects and reboots. If the next read shows
        /// Booting, pass 1 waits 10 s and, if the unit is still not Idle, calls with retry 1, which
        /// only logs. bFullResetDone is true once any reboot call was made, even one that only
        /// logged.
        /// </summary>
        private void RebootE2010viaE2010Manager(out bool bFullResetDone)
        {
            try
            {
                uint iRetryNum = 0;
                // Assigned first, before any call that can throw, so the out value is set on every
                // normal return.
                bFullResetDone = false;

                string strCurTime;
                E2010ManagerClass.iConsolidatedStatus E2010ConsolidatedStatus;
                E2010ManagerClass.E2010ManagerClass E2010ManagerObj;
                // Every status query and proxy creation goes through m_GetE2010State_Lock. This
                // keeps this routine and GetE2010PhysicalLayerStatus from querying the manager at
                // the same time.
                lock (CProtocolTester.m_GetE2010State_Lock)
                {
                    // A .NET Remoting proxy is created over TCP. No call is made until
                    // AT4UnitGetStatus, so an unreachable manager fails on that call.
                    E2010ManagerObj = (E2010ManagerClass.E2010ManagerClass)System.Activator.GetObject(typeof(E2010ManagerClass.E2010ManagerClass), "tcp://192.168.0.180:9960/E2010Manager");
                    // The timestamp is taken under the lock just before the status call, so the
                    // trace shows when the status was read.
                    strCurTime = DateTime.Now.ToString("[HH:mm:ss.fff tt]  ");
                    E2010ConsolidatedStatus = E2010ManagerObj.AT4UnitGetStatus();

                }
                DLSMain.InstrumentAPITrace("Timestamp:{0},Got E2010's State:{1}", strCurTime, E2010ConsolidatedStatus);

                // The loop runs at most 5 passes. It ends once the unit reports Idle and no
                // FULL_RESET is pending, or when the retry count reaches 5.
                while ((iRetryNum < 5) && (E2010ManagerObj != null)
                    && ((E2010ConsolidatedStatus != iConsolidatedStatus.iConsolidatedStatus_Idle)
                    || (CProtocolTester.ResetOptionsInEnsureIdleEnum.FULL_RESET == m_ResetInEnsureIdle))) //"Idle" Mean no error etc, according to COM manual.
                {
                    
                    // The pending FULL_RESET is cleared on its first use, so a later pass is
                    // driven only by the reported status.
                    if (CProtocolTester.ResetOptionsInEnsureIdleEnum.FULL_RESET == m_ResetInEnsureIdle) //User pass this "FULL_RESET" param to reset.
                    {
                        DLSMain.InstrumentAPITrace("Try to reboot E2010, Retry times:", iRetryNum);
                        bFullResetDone = true;
                        m_ResetInEnsureIdle = CProtocolTester.ResetOptionsInEnsureIdleEnum.NO_RESET;
                        // ClosePTAndRebootE2010 disconnects and reboots only when iRetryNum is 0.
                        // On later passes it only logs, and the loop just re-reads the status.
                        ClosePTAndRebootE2010(E2010ManagerObj, iRetryNum);
                    

                    }
                    else if (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_P_MICRO_ERROR) // PT Reported/detected E2010 error
                    {
                        DLSMain.InstrumentAPITrace("Try to reboot E2010, Retry times:", iRetryNum);
                        ClosePTAndRebootE2010(E2010ManagerObj, iRetryNum);
                        bFullResetDone = true;
                    }
                    else if ((E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_Inactive)
                        || (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_BIT)
                        || (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_SYNTHESIZER)
                        || (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_Pending))
                    {
                        DLSMain.InstrumentAPITrace("Try to reboot E2010, Retry times:", iRetryNum);
                        ClosePTAndRebootE2010(E2010ManagerObj, iRetryNum);
                        bFullResetDone = true;

                    }
                    else if (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_Booting)
                    {
                        DLSMain.InstrumentAPITrace("Get E2010 state: booting,wait 10s, and reboot E2010 if not idle,Retry times:", iRetryNum);
                        // This is a blocking 10 s wait with no message pumping. After it, the unit
                        // is rebooted only if it has still not reached Idle.
                        Thread.Sleep(10000);

                        E2010ConsolidatedStatus = E2010ManagerObj.AT4UnitGetStatus();
                        if (E2010ConsolidatedStatus != iConsolidatedStatus.iConsolidatedStatus_Idle)
                        {
                            ClosePTAndRebootE2010(E2010ManagerObj, iRetryNum);
                            bFullResetDone = true;
                        }

                    }
                    else if (E2010ConsolidatedStatus == iConsolidatedStatus.iConsolidatedStatus_NOLicense)
                    {
                        // A missing licence cannot be cleared by a reboot, so it ends the routine
                        // at once.
                        throw new DLSException("E2010 reports NOLicense error.");
                    }

                    // Statuses not listed above, such as Busy, Error or Critical, take no action
                    // here. They only use up a retry and cause the status to be read again.
                    iRetryNum++;

                    // The re-read is taken under the same lock as the first read.
                    lock (CProtocolTester.m_GetE2010State_Lock)
                    {
                        strCurTime = DateTime.Now.ToString("[HH:mm:ss.fff tt]  ");
                        E2010ConsolidatedStatus = E2010ManagerObj.AT4UnitGetStatus();
                    }
                    DLSMain.InstrumentAPITrace("Timestamp:{0},Got E2010's State:{1}", strCurTime, E2010ConsolidatedStatus);

                }

            }
            catch (Exception Exp)
            {
                // This also wraps the NOLicense exception, so its text appears after the prefix.
                throw new DLSException("Try to reboot E2010 error: " + Exp.Message, Exp);

            }

        }

        /// <summary>
        /// Starts the analyzer and sends it a Start command that names the current results folder.
        /// If the analyzer is already marked as started, the session is refreshed instead.
        /// </summary>
        private void InitiatePTAnalyser()
        {
            if (!bPTAnalyzerInitialized)
            {
                DLSMain.InstrumentAPITrace("Initiate CS8 Log Analyzer");
                this.RunProcess(m_CS8StartLogAnalyzer, "");
                this.WaitSec(iWAIT_DELAY);
                // The start command carries the current results folder in quotes. If it fails, the
                // error is only logged, and the analyzer is still marked initialised.
                string strStart = "Start:LogType 0x08;ResultFolder \"" + DLSRef.ResultsFolder + "\"";
                try
                {
                    this.SendSCPICmdToPTAnalyser(strStart);
                }
                catch (Exception Exp)
                {
                    DLSMain.InstrumentAPITrace("Initiate CS8 Log Analyzer, Saving PT log : " + Exp.Message);
                }
                bPTAnalyzerInitialized = true;
            }
            else
            {
                // If the analyzer is already running, the session is refreshed instead of the
                // process being started again.
                RefreshPTAnalyser();
            }

        }
        /// <summary>
        /// When the analyzer was started, this sends it the Stop command, kills every
        /// CS8LogAnalyzer process and clears the analyzer flag.
        /// </summary>
        private void StopPTAnalyser()
        {
            if (bPTAnalyzerInitialized)
            {
                string strStop = "Stop:LogType 0x08";
                // Stop is sent before the processes are killed. If the send throws, the kill, the
                // flag reset and the collection below do not run.
                this.SendSCPICmdToPTAnalyser(strStop);
                DLSMain.InstrumentAPITrace("Stop CS8 Log Analyzer");
                Process[] localByName = System.Diagnostics.Process.GetProcessesByName("CS8LogAnalyzer");
                foreach (Process pCS8LogAnalyzer in localByName)
                {
                    pCS8LogAnalyzer.Kill();
                }
                this.WaitSec(iWAIT_DELAY);
                bPTAnalyzerInitialized = false;
            }

            // The collection and the clearing of PTInitialized run even when no analyzer was
            // running.
            System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);

            PTInitialized = false;
        }

        /// <summary>
        /// Sends NewSession, then Stop, then Start through the analyzer bridge. The NewSession
        /// reply is discarded, and the Stop and Start replies are returned by
        /// SendSCPICmdToPTAnalyser but not checked here.
        /// </summary>
        private void RefreshPTAnalyser()
        {
            DLSMain.InstrumentAPITrace("Open Socket Host:" + this.m_sckUtilPTBridgeForPTAnalyzer.Host + " Port:" + this.m_sckUtilPTBridgeForPTAnalyzer.Port);
            // The order is new session, then stop, then start logging, so the log goes to the
            // current results folder.
            this.m_sckUtilPTBridgeForPTAnalyzer.TransceiveMsg("<command>NewSession</command><Log>L3</Log><ResultFolder>C:\\</ResultFolder><Windows>0x11</Windows>");

            string strStop = "Stop:LogType 0x08";
            this.SendSCPICmdToPTAnalyser(strStop);
            string strStart = "Start:LogType 0x08;ResultFolder \"" + DLSRef.ResultsFolder + "\"";
            this.SendSCPICmdToPTAnalyser(strStart);

            DLSMain.InstrumentAPITrace("New CS8 Log Analyzer session Success!");
        }


        /// <summary>
        /// nCellID goes into the command as given; only the bandwidth text is checked.
        /// </summary>
        public void ConfigureBandWidth(int nCellID, string strDLBandwidth)
        {
            string DLBandwidthVal = "";
            // The channel bandwidth in MHz maps to the tester's resource-block count. For example,
            // "10" becomes n50 (50 RBs) and "20" becomes n100. Any other text, including "1.40",
            // throws.
            switch (strDLBandwidth)
            {
                case ("1.4"):
                    {
                        DLBandwidthVal = "n6";
                        break;
                    }
                case ("3"):
                    {
                        DLBandwidthVal = "n15";
                        break;
                    }
                case ("5"):
                    {
                        DLBandwidthVal = "n25";
                        break;
                    }
                case ("10"):
                    {
                        DLBandwidthVal = "n50";
                        break;
                    }
                case ("15"):
                    {
                        DLBandwidthVal = "n75";
                        break;
                    }
                case ("20"):
                    {
                        DLBandwidthVal = "n100";
                        break;
                    }
                default:
                    {
                        throw new DLSException("Invalid DL Bandwidth", strDLBandwidth);
                    }
            }

            // For example, cell 2 with "5" sends SetBandwidth with CellId 2 and Bandwidth n25.
            String[] strXMLCmd = new string[]{"<Command><InvokeMethod><Name>SetBandwidth</Name><Param Name=\"CellId\">" +
                nCellID.ToString() +"</Param><Param Name=\"Bandwidth\">" + DLBandwidthVal + "</Param></InvokeMethod></Command>"};
            SendXMLCommandToPT(strXMLCmd);

        }

        /// <summary>
        /// Builds two commands, SetBand then SetEarfcn, and sends them in that order, so if SetBand
        /// is rejected, SetEarfcn is not sent. Numbers are written with ToString, so band 7 appears
        /// as 7.
        /// </summary>
        public void ConfigureRFChannel(int nCellID, short FrequencyBand, int dlEARFCN, int ulEARFCN)
        {
            string[] strXMLCmd = new string[2];
            strXMLCmd[0] = "<Command><InvokeMethod><Name>SetBand</Name><Param Name=\"CellId\">" + nCellID.ToString() + "</Param><Param Name=\"band\">" + FrequencyBand.ToString() + "</Param></InvokeMethod></Command>";
            strXMLCmd[1] = "<Command><InvokeMethod><Name>SetEarfcn</Name><Param Name=\"CellId\">" + nCellID.ToString() + "</Param><Param Name=\"dlEarfcn\">" + dlEARFCN.ToString() + "</Param><Param Name=\"ulEarfcn\">" + ulEARFCN.ToString() + "</Param></InvokeMethod></Command>";
            SendXMLCommandToPT(strXMLCmd);
        }

        /// <summary>
        /// Sets two transmit attenuations and one receive attenuation on the E2010 unit and
        /// connector set that serve the channel.
        /// </summary>
        public void ConfigureRFInsertionLoss(int channel_index, double Tx1Loss, double Tx2Loss, double RxLoss)
        {
            DLSMain.InstrumentAPITrace("Entering LTEProtocolTester.ConfigureRFInsertionLoss values Tx1=" + Tx1Loss.ToString() +
                " Tx2=" + Tx2Loss.ToString() + " Rx=" + RxLoss.ToString() + " channel " + channel_index.ToString());
            try
            {
                // The channel index must be 1 to MAX_NUM_ENB (4).
                if (channel_index > MAX_NUM_ENB || channel_index < 1)
                {
                    // The catch below rewraps this exception as DLSException.
                    throw new Exception("LTEProtocolTester.ConfigureRFInsertionLoss: channel index" + channel_index.ToString() + "out of range");
                }

                // Channels 1–2 use the first E2010 and channels 3–4 use the second. The RF object
                // is created on each call for the unit that serves the channel.
                if (iRF != null) iRF.Dispose();
                if (channel_index > MAX_NUM_ENB_PER_E2010)
                {
                    iRF = new RF(E2010B_IPADDR);
                }
                else
                {
                    iRF = new RF(E2010A_IPADDR);
                }

                Connector Tx1Connector, Tx2Connector, RxConnector;
                // Odd channels use the A connectors and even channels use the B connectors. For
                // example, channel 3 goes to the second unit on connector set A.
                if (channel_index % 2 != 0)
                {
                    // In DUPLEX mode the first transmit path shares the TxRx connector with
                    // receive. Otherwise it has its own Tx1 connector.
                    if (LTEDuplexOptionsEnum.DUPLEX == this.m_LTEDuplexOptions)
                    {
                        Tx1Connector = Connector.TxRx_A;
                    }
                    else
                    {
                        Tx1Connector = Connector.Tx1_A;
                    }
                    Tx2Connector = Connector.Tx2_A;
                    RxConnector = Connector.TxRx_A;
                }
                else
                {
                    // For example, channel 4 in NON_DUPLEX mode goes to the second unit with
                    // Tx1_B, Tx2_B and TxRx_B.
                    if (LTEDuplexOptionsEnum.DUPLEX == this.m_LTEDuplexOptions)
                    {
                        Tx1Connector = Connector.TxRx_B;
                    }
                    else
                    {
                        Tx1Connector = Connector.Tx1_B;
                    }
                    Tx2Connector = Connector.Tx2_B;
                    RxConnector = Connector.TxRx_B;
                }

                // MAXRETRIES is 1, so the three attenuations are set exactly once.
                for (int i = 0; i < MAXRETRIES; i++)
                {
                    iRF.SetTxAttenuation(Tx1Connector, Tx1Loss);
                    iRF.SetTxAttenuation(Tx2Connector, Tx2Loss);
                    iRF.SetRxAttenuation(RxConnector, RxLoss);
                }
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }
        
         /// <summary>
         /// Sends one SetDLTmMode command for modes 1 to 4, with the port and codeword counts fixed
         /// per mode. Only mode 3 reads simulator state.
         /// </summary>
         public void ConfigureDLTransMode(int nCellID, int DLTransmissionMode)
        {
            string[] xmlCommand;

            // Transmission modes 1 and 2 use one codeword, on 1 and 2 antenna ports. Modes 3 and 4
            // use 2 ports and 2 codewords.
            if (DLTransmissionMode == 1)
            {
                string[] strXMLCmd1 = new string[1];
                strXMLCmd1[0] = "<Command><InvokeMethod><Name>SetDLTmMode</Name><Param Name=\"CellId\">" +
                    nCellID.ToString() + "</Param><Param Name=\"TM\">" + DLTransmissionMode.ToString() +
                    "</Param><Param Name=\"numberOfAntennaPorts\">1</Param><Param Name=\"numberOfCWs\">1</Param></InvokeMethod></Command>";

                xmlCommand = strXMLCmd1;
            }
            else if (DLTransmissionMode == 2)
            {
                string[] strXMLCmd2 = new string[1];
                strXMLCmd2[0] = "<Command><InvokeMethod><Name>SetDLTmMode</Name><Param Name=\"CellId\">" +
                    nCellID.ToString() + "</Param><Param Name=\"TM\">" + DLTransmissionMode.ToString() +
                    "</Param><Param Name=\"numberOfAntennaPorts\">2</Param><Param Name=\"numberOfCWs\">1</Param></InvokeMethod></Command>";
                xmlCommand = strXMLCmd2;
            }
            else if (DLTransmissionMode == 3)
            {

                bool positive = false;
                int numberOfCWs = 1;
                // The simulator's eNodeB list is zero-based while cell IDs start at 1. So cell 1
                // reads eNodeB[0], and cell ID 0 is out of range.
                positive = this.DLSRef.SS.LTE.eNodeB[nCellID - 1].MAC.ConfigureDLStaticCodeWords.DLStaticCodeWord2Enabled;
                if (!positive)
                {
                    numberOfCWs = 1;
                }
                else
                {
                    numberOfCWs = 2;
                }

                string[] strXMLCmd3 = new string[1];
                strXMLCmd3[0] = "<Command><InvokeMethod><Name>SetDLTmMode</Name><Param Name=\"CellId\">" +
                    nCellID.ToString() + "</Param><Param Name=\"TM\">" + DLTransmissionMode.ToString() +
                    "</Param><Param Name=\"numberOfAntennaPorts\">2</Param><Param Name=\"numberOfCWs\">2</Param></InvokeMethod></Command>";
                xmlCommand = strXMLCmd3;
            }
            else if (DLTransmissionMode == 4)
            {
                string[] strXMLCmd3 = new string[1];
                strXMLCmd3[0] = "<Command><InvokeMethod><Name>SetDLTmMode</Name><Param Name=\"CellId\">" +
                    nCellID.ToString() + "</Param><Param Name=\"TM\">" + DLTransmissionMode.ToString() +
                    "</Param><Param Name=\"numberOfAntennaPorts\">2</Param><Param Name=\"numberOfCWs\">2</Param></InvokeMethod></Command>";

                xmlCommand = strXMLCmd3;
            }
            else
            {
                // Any mode outside 1–4 is only traced. No command is sent and no exception is
                // raised.
                DLSMain.InstrumentAPITrace("Configure Invalid Transmission Mode.");
                return;
            }

            SendXMLCommandToPT(xmlCommand);
        }
        #endregion

        #region Interaction to PT
        /// <summary>
        /// Unlike SendXMLCommandToPT and the analyzer SCPI path, this path refuses validation mode
        /// with an exception, which the catch rewraps.
        /// </summary>
        public string SendSCPICmdToPT(string SCPICmd)
        {
            try
            {
                string returnMsg = null;
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Current DLS mode is VALIDATION_MODE");
                    throw new Exception("VALIDATION_MODE has not be supported");
                }
                DLSMain.InstrumentAPITrace("Send SCPI command to PT", SCPICmd);
                // The raw reply is returned unchecked. The caller must decide whether it means
                // success.
                returnMsg = this.m_sckUtilPTBridge.TransceiveMsg(SCPICmd);
                DLSMain.InstrumentAPITrace("Get Response from PT", returnMsg);
                return returnMsg;
            }
            catch (Exception Exp)
            {
                throw new DLSException(Exp);
            }
        }
        #endregion

        /// <summary>
        /// Reads the consolidated E2010 status through the manager once, with no retry, and returns
        /// it as E2010StatusEnum.
        /// </summary>
        public E2010StatusEnum GetE2010PhysicalLayerStatus()
        {
            E2010ManagerClass.E2010ManagerClass E2010ManagerObj;
            // This initial value is never returned, because any failure throws before the return.
            E2010ManagerClass.iConsolidatedStatus E2010ConsolidatedStatus = iConsolidatedStatus.iConsolidatedStatus_Idle;
            try
            {
                lock (CProtocolTester.m_GetE2010State_Lock)
                {
                    // A new remoting proxy is created on every call, under the same static lock as
                    // the reboot routine.
                    E2010ManagerObj = (E2010ManagerClass.E2010ManagerClass)System.Activator.GetObject(typeof(E2010ManagerClass.E2010ManagerClass), "tcp://192.168.0.180:9960/E2010Manager");
                    E2010ConsolidatedStatus = E2010ManagerObj.AT4UnitGetStatus();
                }
                // Only the status is read. Nothing is reset or changed here.
                DLSMain.InstrumentAPITrace("[GetE2010PhysicalLayerStatus] E2010Status = " + E2010ConsolidatedStatus); //E2010's state such as Booting, BIT, Idle, Error etc.

            }
            catch (Exception Exp)
            {
                throw new DLSException("[GetE2010PhysicalLayerStatus] error: " + Exp.Message, Exp);
            }
            // The manager status is cast by numeric value. E2010StatusEnum must keep the same
            // member order as iConsolidatedStatus for the result to mean the same state.
            return (CProtocolTester.E2010StatusEnum)E2010ConsolidatedStatus;
        }

        /// <summary>
        /// Static, so one lock is shared by every instance, and status reads from different tester
        /// objects are serialized as well.
        /// </summary>
        [NonSerialized]
        protected static object m_GetE2010State_Lock = new object();
        /// <summary>
        /// Only the first attempt tears down the tester and reboots. Repeating Disconnect on later
        /// attempts would find the tester already closed.
        /// </summary>
        private void ClosePTAndRebootE2010(E2010ManagerClass.E2010ManagerClass E2010ManagerObj, uint iRetryNum)
        {
            // A retry number of 0 marks the first attempt in RebootE2010viaE2010Manager.
            if (0 == iRetryNum)
            {
                    //if first time, close PT!
                    DLSMain.InstrumentAPITrace("Deinitialize and exit PT before Reboot E2010.");
                    // The tester is deinitialised before the reboot so it does not lose its
                    // hardware mid-session.
                    this.Disconnect();
                    // The reboot request is sent only after the tester has been deinitialised.
                    E2010ManagerObj.AT4ReBootLTEUnit();  //Reboot E2010
            }
            else
            {
                DLSMain.InstrumentAPITrace("Retry number is " + iRetryNum + " , so PT has been closed.");
            }
        }

        #region Supporting Structure
        /// <summary>
        /// Values start at 1, so the default 0 held by an unset LTEMsgQData channel has no name
        /// here. GetMessageFromQueue converts between this enum and the eAirAccessInterfaces
        /// channel enum by number.
        /// </summary>
        public enum LogicalChannelEnum
        {
            LogicalChannel_ULCCCH = 1,
            LogicalChannel_ULDCCH = 2,
            LogicalChannel_DLCCCH = 3,
            LogicalChannel_DLDCCH = 4,
            LogicalChannel_PCCH = 5,
            LogicalChannel_BCCH_DL_SCH = 6,
            LogicalChannel_BCCH_BCH = 7
        }

        public enum LTERRCMessageTypeEnum
        {
            /// <summary>
            /// None is 0 and has no entry in RRCMessage2Message. The other 30 types run 1 to 30 and
            /// line up with the RRC block of MessageTypeEnum.
            /// </summary>
            LTERRCMessageType_None = 0,
            LTERRCMessageType_CounterCheck,
            LTERRCMessageType_CounterCheckResponse,
            LTERRCMessageType_CSFBParametersRequestCDMA2000,
            LTERRCMessageType_CSFBParametersResponseCDMA2000,
            LTERRCMessageType_DLInformationTransfer,
            LTERRCMessageType_HandoverFromEUTRAPreparationRequest,
            LTERRCMessageType_MasterInformationBlock,
            LTERRCMessageType_MeasurementReport,
            LTERRCMessageType_MobilityFromEUTRACommand,
            LTERRCMessageType_Paging,
            LTERRCMessageType_RRCConnectionReconfiguration,
            LTERRCMessageType_RRCConnectionReconfigurationComplete,
            LTERRCMessageType_RRCConnectionReestablishment,
            LTERRCMessageType_RRCConnectionReestablishmentComplete,
            LTERRCMessageType_RRCConnectionReestablishmentReject,
            LTERRCMessageType_RRCConnectionReestablishmentRequest,
            LTERRCMessageType_RRCConnectionReject,
            LTERRCMessageType_RRCConnectionRelease,
            LTERRCMessageType_RRCConnectionRequest,
            LTERRCMessageType_RRCConnectionSetup,
            LTERRCMessageType_RRCConnectionSetupComplete,
            LTERRCMessageType_SecurityModeCommand,
            LTERRCMessageType_SecurityModeComplete,
            LTERRCMessageType_SecurityModeFailure,
            LTERRCMessageType_SystemInformation,
            LTERRCMessageType_SystemInformationBlockType1,
            LTERRCMessageType_UECapabilityEnquiry,
            LTERRCMessageType_UECapabilityInformation,
            LTERRCMessageType_ULHandoverPreparationTransfer,
            LTERRCMessageType_ULInformationTransfer
        }

        public enum NASEMMMessageTypeEnum
        {
            /// <summary>
            /// None is 0. The 32 EMM types run 1 to 32, while their MessageTypeEnum counterparts
            /// run 100 to 131.
            /// </summary>
            NASEMMMessageType_None = 0,
            NASEMMMessageType_AttachAccept,
            NASEMMMessageType_AttachComplete,
            NASEMMMessageType_AttachReject,
            NASEMMMessageType_AttachRequest,
            NASEMMMessageType_AuthenticationFailure,
            NASEMMMessageType_AuthenticationReject,
            NASEMMMessageType_AuthenticationRequest,
            NASEMMMessageType_AuthenticationResponse,
            NASEMMMessageType_CSServiceNotification,
            NASEMMMessageType_DetachAccept,
            NASEMMMessageType_DetachRequest,
            NASEMMMessageType_DownlinkNASTransport,
            NASEMMMessageType_EMMInformation,
            NASEMMMessageType_EMMStatus,
            NASEMMMessageType_ExtendedServiceRequest,
            NASEMMMessageType_GUTIReallocationCommand,
            NASEMMMessageType_GUTIReallocationComplete,
            NASEMMMessageType_IdentityRequest,
            NASEMMMessageType_IdentityResponse,
            NASEMMMessageType_SecurityModeCommand,
            NASEMMMessageType_SecurityModeComplete,
            NASEMMMessageType_SecurityModeReject,
            NASEMMMessageType_SecurityProtectedNASMessage,
            NASEMMMessageType_ServiceReject,
            NASEMMMessageType_ServiceRequest,
            NASEMMMessageType_TrackingAreaUpdateAccept,
            NASEMMMessageType_TrackingAreaUpdateComplete,
            NASEMMMessageType_TrackingAreaUpdateReject,
            NASEMMMessageType_TrackingAreaUpdateRequest,
            NASEMMMessageType_UplinkNASTransport,
            NASEMMMessageType_DownlinkGenericNASTransport,
            NASEMMMessageType_UplinkGenericNASTransport
        }

        public enum NASESMMessageTypeEnum
        {
            /// <summary>
            /// None is 0. The 23 ESM types run 1 to 23 and correspond to MessageTypeEnum values 200
            /// to 222.
            /// </summary>
            NASESMMessageType_None = 0,
            NASESMMessageType_ActivateDedicatedEPSBearerContextAccept,
            NASESMMessageType_ActivateDedicatedEPSBearerContextReject,
            NASESMMessageType_ActivateDedicatedEPSBearerContextRequest,
            NASESMMessageType_ActivateDefaultEPSBearerContextAccept,
            NASESMMessageType_ActivateDefaultEPSBearerContextReject,
            NASESMMessageType_ActivateDefaultEPSBearerContextRequest,
            NASESMMessageType_BearerResourceAllocationReject,
            NASESMMessageType_BearerResourceAllocationRequest,
            NASESMMessageType_BearerResourceModificationReject,
            NASESMMessageType_BearerResourceModificationRequest,
            NASESMMessageType_DeactivateEPSBearerContextAccept,
            NASESMMessageType_DeactivateEPSBearerContextRequest,
            NASESMMessageType_ESMInformationRequest,
            NASESMMessageType_ESMInformationResponse,
            NASESMMessageType_ESMStatus,
            NASESMMessageType_ModifyEPSBearerContextAccept,
            NASESMMessageType_ModifyEPSBearerContextReject,
            NASESMMessageType_ModifyEPSBearerContextRequest,
            NASESMMessageType_Notification,
            NASESMMessageType_PDNConnectivityReject,
            NASESMMessageType_PDNConnectivityRequest,
            NASESMMessageType_PDNDisconnectReject,
            NASESMMessageType_PDNDisconnectRequest
        }

        public enum NASTCMessageTypeEnum
        {
            /// <summary>
            /// None is 0. The 8 test-mode types run 1 to 8 and correspond to MessageTypeEnum values
            /// 600 to 607.
            /// </summary>
            NASTCMessageType_None = 0,
            NASTCMessageType_ActivateTestMode,
            NASTCMessageType_ActivateTestModeComplete,
            NASTCMessageType_DeactivateTestMode,
            NASTCMessageType_DeactivateTestModeComplete,
            NASTCMessageType_CloseUETestLoop,
            NASTCMessageType_CloseUETestLoopComplete,
            NASTCMessageType_OpenUETestLoop,
            NASTCMessageType_OpenUETestLoopComplete
        }

        public enum MessageTypeEnum
        {
            /// <summary>
            /// MessageType_Any is 0, and the Find methods treat it as matching every entry. The RRC
            /// members after it run 1 to 30.
            /// </summary>
            MessageType_Any,
            MessageType_LTERRC_CounterCheck,
	        MessageType_LTERRC_CounterCheckResponse,
	        MessageType_LTERRC_CSFBParametersRequestCDMA2000,
	        MessageType_LTERRC_CSFBParametersResponseCDMA2000,
	        MessageType_LTERRC_DLInformationTransfer,
	        MessageType_LTERRC_HandoverFromEUTRAPreparationRequest,
	        MessageType_LTERRC_MasterInformationBlock,
	        MessageType_LTERRC_MeasurementReport,
	        MessageType_LTERRC_MobilityFromEUTRACommand,
	        MessageType_LTERRC_Paging,
	        MessageType_LTERRC_RRCConnectionReconfiguration,
	        MessageType_LTERRC_RRCConnectionReconfigurationComplete,
	        MessageType_LTERRC_RRCConnectionReestablishment,
	        MessageType_LTERRC_RRCConnectionReestablishmentComplete,
	        MessageType_LTERRC_RRCConnectionReestablishmentReject,  
	        MessageType_LTERRC_RRCConnectionReestablishmentRequest,
	        MessageType_LTERRC_RRCConnectionReject,
	        MessageType_LTERRC_RRCConnectionRelease,
	        MessageType_LTERRC_RRCConnectionRequest,
	        MessageType_LTERRC_RRCConnectionSetup,
	        MessageType_LTERRC_RRCConnectionSetupComplete,
	        MessageType_LTERRC_SecurityModeCommand,
	        MessageType_LTERRC_SecurityModeComplete,
	        MessageType_LTERRC_SecurityModeFailure,
	        MessageType_LTERRC_SystemInformation,
	        MessageType_LTERRC_SystemInformationBlockType1,
	        MessageType_LTERRC_UECapabilityEnquiry,
	        MessageType_LTERRC_UECapabilityInformation,
	        MessageType_LTERRC_ULHandoverPreparationTransfer,
	        MessageType_LTERRC_ULInformationTransfer,
	        /// <summary>
	        /// Each protocol family starts its own numeric block (RRC below 100, EMM from 100, ESM
	        /// from 200, test mode from 600). ContainsMessageType relies on these bounds.
	        /// </summary>
	        MessageType_LTENAS_AttachAccept = 100,
	        MessageType_LTENAS_AttachComplete,
	        MessageType_LTENAS_AttachReject,                         
	        MessageType_LTENAS_AttachRequest,
	        MessageType_LTENAS_AuthenticationFailure,
	        MessageType_LTENAS_AuthenticationReject,
	        MessageType_LTENAS_AuthenticationRequest, 
	        MessageType_LTENAS_AuthenticationResponse, 
	        MessageType_LTENAS_CSServiceNotification,
	        MessageType_LTENAS_DetachAccept, 
	        MessageType_LTENAS_DetachRequest,
	        MessageType_LTENAS_DownlinkNASTransport, 
	        MessageType_LTENAS_EMMInformation, 
	        MessageType_LTENAS_EMMStatus,
	        MessageType_LTENAS_ExtendedServiceRequest, 
	        MessageType_LTENAS_GUTIReallocationCommand,
	        MessageType_LTENAS_GUTIReallocationComplete,
	        MessageType_LTENAS_IdentityRequest,
	        MessageType_LTENAS_IdentityResponse, 
	        MessageType_LTENAS_SecurityModeCommand, 
	        MessageType_LTENAS_SecurityModeComplete,
	        MessageType_LTENAS_SecurityModeReject, 
	        MessageType_LTENAS_SecurityProtectedNASMessage,
	        MessageType_LTENAS_ServiceReject, 
	        MessageType_LTENAS_ServiceRequest, 
	        MessageType_LTENAS_TrackingAreaUpdateAccept,
	        MessageType_LTENAS_TrackingAreaUpdateComplete, 
	        MessageType_LTENAS_TrackingAreaUpdateReject,
	        MessageType_LTENAS_TrackingAreaUpdateRequest,
	        MessageType_LTENAS_UplinkNASTransport,
	        MessageType_LTENAS_DownlinkGenericNASTransport,
	        MessageType_LTENAS_UplinkGenericNASTransport,
	        /// <summary>
	        /// Values 200 to 222. The EMM block ends at 131, so values 132 to 199 have no
	        /// dictionary entry and match nothing.
	        /// </summary>
	        MessageType_LTENAS_ActivateDedicatedEPSBearerContextAccept = 200,
	        MessageType_LTENAS_ActivateDedicatedEPSBearerContextReject,
	        MessageType_LTENAS_ActivateDedicatedEPSBearerContextRequest,
	        MessageType_LTENAS_ActivateDefaultEPSBearerContextAccept,
	        MessageType_LTENAS_ActivateDefaultEPSBearerContextReject,
	        MessageType_LTENAS_ActivateDefaultEPSBearerContextRequest,
	        MessageType_LTENAS_BearerResourceAllocationReject,
	        MessageType_LTENAS_BearerResourceAllocationRequest,
	        MessageType_LTENAS_BearerResourceModificationReject,
	        MessageType_LTENAS_BearerResourceModificationRequest,
	        MessageType_LTENAS_DeactivateEPSBearerContextAccept,
	        MessageType_LTENAS_DeactivateEPSBearerContextRequest,
	        MessageType_LTENAS_ESMInformationRequest, 
	        MessageType_LTENAS_ESMInformationResponse, 
	        MessageType_LTENAS_ESMStatus,
	        MessageType_LTENAS_ModifyEPSBearerContextAccept, 
	        MessageType_LTENAS_ModifyEPSBearerContextReject, 
	        MessageType_LTENAS_ModifyEPSBearerContextRequest, 
	        MessageType_LTENAS_Notification, 
	        MessageType_LTENAS_PDNConnectivityReject, 
	        MessageType_LTENAS_PDNConnectivityRequest,
	        MessageType_LTENAS_PDNDisconnectReject,
	        MessageType_LTENAS_PDNDisconnectRequest,
            /// <summary>
            /// Test-mode values run 600 to 607.
            /// </summary>
            MessageType_LTENAS_TC_ActivateTestMode = 600,
            MessageType_LTENAS_TC_ActivateTestModeComplete,
            MessageType_LTENAS_TC_DeactivateTestMode,
            MessageType_LTENAS_TC_DeactivateTestModeComplete,
            MessageType_LTENAS_TC_CloseUETestLoop,
            MessageType_LTENAS_TC_CloseUETestLoopComplete,
            MessageType_LTENAS_TC_OpenUETestLoop,
            MessageType_LTENAS_TC_OpenUETestLoopComplete
        }
        #endregion

        #region Internal LTE Message Queue

        /// <summary>
        /// This holds one captured signalling entry. Only the fields for its own protocol family
        /// are set, and the other types stay at None.
        /// </summary>
        internal class LTEMsgQData
        {
            protected string m_strDescription;
            protected DateTime m_TimeStamp;
            protected LogicalChannelEnum m_LogicalChannel;
            protected int m_SF;
            protected int m_SFN;
            /// <summary>
            /// The four type fields default to None. The dictionaries never yield None, so an entry
            /// whose field for a family is None never matches a type from that family.
            /// </summary>
            protected LTERRCMessageTypeEnum m_LTERRCMessageType = LTERRCMessageTypeEnum.LTERRCMessageType_None;
            protected NASEMMMessageTypeEnum m_NASEMMMessageType = NASEMMMessageTypeEnum.NASEMMMessageType_None;
            protected NASESMMessageTypeEnum m_NASESMMessageType = NASESMMessageTypeEnum.NASESMMessageType_None;
            protected NASTCMessageTypeEnum m_NASTCMessageType = NASTCMessageTypeEnum.NASTCMessageType_None;
            /// <summary>
            /// PDU strings default to empty, not null, so GetMessage returns an empty PDU for an
            /// entry that has none.
            /// </summary>
            protected string m_strRRCPDU = "";
            protected string m_strNASPDU = "";

            /// <summary>
            /// Every field keeps its default: DateTime.MinValue for the timestamp, 0 for SF, SFN
            /// and the logical channel (a value with no LogicalChannelEnum name), and None for each
            /// message type.
            /// </summary>
            public LTEMsgQData()
            {
            }

            internal LTERRCMessageTypeEnum RRCMsgType
            {
                get { return m_LTERRCMessageType; }
            }

            internal NASEMMMessageTypeEnum NASEMMMsgType
            {
                get { return m_NASEMMMessageType; }
            }

            internal NASESMMessageTypeEnum NASESMMsgType
            {
                get { return m_NASESMMessageType; }
            }

            internal NASTCMessageTypeEnum NASTCMsgType
            {
                get { return m_NASTCMessageType; }
            }

            internal string Description
            {
                get { return m_strDescription; }
            }

            internal int SF
            {
                get { return m_SF; }
            }

            internal int SFN
            {
                get { return m_SFN; }
            }

            internal LogicalChannelEnum LogicalChannel
            {
                get { return m_LogicalChannel; }
            }

            internal DateTime TimeStamp
            {
                get { return m_TimeStamp; }
            }

            internal string RRC_PDU
            {
                get { return m_strRRCPDU; }
            }

            internal string NAS_PDU
            {
                get { return m_strNASPDU; }
            }

            internal bool ContainsMessageType(MessageTypeEnum MessageType)
            {
                // MessageTypeEnum is split into numeric blocks. Below 100 is RRC, 100–199 is NAS
                // EMM, 200–299 is NAS ESM, and 600 and above is NAS test mode. Values 300–599
                // match nothing. A value with no mapping in its block, such as MessageType_Any
                // (0), makes the dictionary throw. That exception is only traced, and the method
                // falls through to return false.
                if ((int)MessageType < 100)
                {
                    try
                    {
                        LTERRCMessageTypeEnum RRCMessageType = Message2RRCMessage[MessageType];
                        // For example, MessageType_LTERRC_RRCConnectionReconfiguration is 11 and
                        // maps to the RRC type of the same name, so only entries whose RRC field
                        // holds that type match.
                        return (RRCMessageType == m_LTERRCMessageType);
                    }
                    catch (Exception Exp)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.ContainsMessageType - Not an RRC message: " + MessageType.ToString(), Exp);
                    }
                }
                else if ((int)MessageType < 200)
                {
                    try
                    {
                        NASEMMMessageTypeEnum EMMMessageType = Message2NASEMMMessage[MessageType];
                        return (EMMMessageType == m_NASEMMMessageType);
                    }
                    catch (Exception Exp)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.ContainsMessageType - Not an NAS EMM message: " + MessageType.ToString(), Exp);
                    }
                }
                else if ((int)MessageType < 300)
                {
                    try
                    {
                        NASESMMessageTypeEnum ESMMessageType = Message2NASESMMessage[MessageType];
                        return (ESMMessageType == m_NASESMMessageType);
                    }
                    catch (Exception Exp)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.ContainsMessageType - Not an  NAS ESM message: " + MessageType.ToString(), Exp);
                    }
                }
                else if ((int)MessageType >= 600)
                {
                    try
                    {
                        NASTCMessageTypeEnum TCMessageType = Message2NasTCMessage[MessageType];
                        return (TCMessageType == m_NASTCMessageType);
                    }
                    catch (Exception Exp)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.ContainsMessageType - Not an  NAS Test mode message: " + MessageType.ToString(), Exp);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("LTEMsgQData.ContainsMessageType - Not an LTE message: " + MessageType.ToString());
                }
                return false;
            }

            /// <summary>
            /// Reverse lookup that GetMessage uses to turn an entry's RRC type into the public
            /// message type. It has no entry for None.
            /// </summary>
            internal static Dictionary<LTERRCMessageTypeEnum, MessageTypeEnum> RRCMessage2Message = new Dictionary<LTERRCMessageTypeEnum, MessageTypeEnum>()
            {
                { LTERRCMessageTypeEnum.LTERRCMessageType_CounterCheck, MessageTypeEnum.MessageType_LTERRC_CounterCheck },
                { LTERRCMessageTypeEnum.LTERRCMessageType_CounterCheckResponse, MessageTypeEnum.MessageType_LTERRC_CounterCheckResponse },
                { LTERRCMessageTypeEnum.LTERRCMessageType_CSFBParametersRequestCDMA2000, MessageTypeEnum.MessageType_LTERRC_CSFBParametersRequestCDMA2000 },
                { LTERRCMessageTypeEnum.LTERRCMessageType_CSFBParametersResponseCDMA2000, MessageTypeEnum.MessageType_LTERRC_CSFBParametersResponseCDMA2000 },
                { LTERRCMessageTypeEnum.LTERRCMessageType_DLInformationTransfer, MessageTypeEnum.MessageType_LTERRC_DLInformationTransfer },
                { LTERRCMessageTypeEnum.LTERRCMessageType_HandoverFromEUTRAPreparationRequest, MessageTypeEnum.MessageType_LTERRC_HandoverFromEUTRAPreparationRequest },
                { LTERRCMessageTypeEnum.LTERRCMessageType_MasterInformationBlock, MessageTypeEnum.MessageType_LTERRC_MasterInformationBlock },
                { LTERRCMessageTypeEnum.LTERRCMessageType_MeasurementReport, MessageTypeEnum.MessageType_LTERRC_MeasurementReport },
                { LTERRCMessageTypeEnum.LTERRCMessageType_MobilityFromEUTRACommand, MessageTypeEnum.MessageType_LTERRC_MobilityFromEUTRACommand },
                { LTERRCMessageTypeEnum.LTERRCMessageType_Paging, MessageTypeEnum.MessageType_LTERRC_Paging },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReconfiguration, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReconfiguration },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReconfigurationComplete, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReconfigurationComplete },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishment, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishment },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentComplete, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentComplete },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentReject, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentReject },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentRequest, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentRequest },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReject, MessageTypeEnum.MessageType_LTERRC_RRCConnectionReject },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionRelease, MessageTypeEnum.MessageType_LTERRC_RRCConnectionRelease },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionRequest, MessageTypeEnum.MessageType_LTERRC_RRCConnectionRequest },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionSetup, MessageTypeEnum.MessageType_LTERRC_RRCConnectionSetup },
                { LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionSetupComplete, MessageTypeEnum.MessageType_LTERRC_RRCConnectionSetupComplete },
                { LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeCommand, MessageTypeEnum.MessageType_LTERRC_SecurityModeCommand },
                { LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeComplete, MessageTypeEnum.MessageType_LTERRC_SecurityModeComplete },
                { LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeFailure, MessageTypeEnum.MessageType_LTERRC_SecurityModeFailure },
                { LTERRCMessageTypeEnum.LTERRCMessageType_SystemInformation, MessageTypeEnum.MessageType_LTERRC_SystemInformation },
                { LTERRCMessageTypeEnum.LTERRCMessageType_SystemInformationBlockType1, MessageTypeEnum.MessageType_LTERRC_SystemInformationBlockType1 },
                { LTERRCMessageTypeEnum.LTERRCMessageType_UECapabilityEnquiry, MessageTypeEnum.MessageType_LTERRC_UECapabilityEnquiry },
                { LTERRCMessageTypeEnum.LTERRCMessageType_UECapabilityInformation, MessageTypeEnum.MessageType_LTERRC_UECapabilityInformation },
                { LTERRCMessageTypeEnum.LTERRCMessageType_ULHandoverPreparationTransfer, MessageTypeEnum.MessageType_LTERRC_ULHandoverPreparationTransfer },
                { LTERRCMessageTypeEnum.LTERRCMessageType_ULInformationTransfer, MessageTypeEnum.MessageType_LTERRC_ULInformationTransfer }
            };

            /// <summary>
            /// Used by ContainsMessageType for values below 100. MessageType_Any has no entry, so
            /// it lands in the catch there.
            /// </summary>
            internal static Dictionary<MessageTypeEnum, LTERRCMessageTypeEnum> Message2RRCMessage = new Dictionary<MessageTypeEnum, LTERRCMessageTypeEnum>()
            {
                { MessageTypeEnum.MessageType_LTERRC_CounterCheck, LTERRCMessageTypeEnum.LTERRCMessageType_CounterCheck },
                { MessageTypeEnum.MessageType_LTERRC_CounterCheckResponse, LTERRCMessageTypeEnum.LTERRCMessageType_CounterCheckResponse },
                { MessageTypeEnum.MessageType_LTERRC_CSFBParametersRequestCDMA2000, LTERRCMessageTypeEnum.LTERRCMessageType_CSFBParametersRequestCDMA2000 },
                { MessageTypeEnum.MessageType_LTERRC_CSFBParametersResponseCDMA2000, LTERRCMessageTypeEnum.LTERRCMessageType_CSFBParametersResponseCDMA2000 },
                { MessageTypeEnum.MessageType_LTERRC_DLInformationTransfer, LTERRCMessageTypeEnum.LTERRCMessageType_DLInformationTransfer },
                { MessageTypeEnum.MessageType_LTERRC_HandoverFromEUTRAPreparationRequest, LTERRCMessageTypeEnum.LTERRCMessageType_HandoverFromEUTRAPreparationRequest },
                { MessageTypeEnum.MessageType_LTERRC_MasterInformationBlock, LTERRCMessageTypeEnum.LTERRCMessageType_MasterInformationBlock },
                { MessageTypeEnum.MessageType_LTERRC_MeasurementReport, LTERRCMessageTypeEnum.LTERRCMessageType_MeasurementReport },
                { MessageTypeEnum.MessageType_LTERRC_MobilityFromEUTRACommand, LTERRCMessageTypeEnum.LTERRCMessageType_MobilityFromEUTRACommand },
                { MessageTypeEnum.MessageType_LTERRC_Paging, LTERRCMessageTypeEnum.LTERRCMessageType_Paging },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReconfiguration, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReconfiguration },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReconfigurationComplete, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReconfigurationComplete },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishment, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishment },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentComplete, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentComplete },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentReject, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentReject },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReestablishmentRequest, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReestablishmentRequest },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionReject, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionReject },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionRelease, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionRelease },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionRequest, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionRequest },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionSetup, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionSetup },
                { MessageTypeEnum.MessageType_LTERRC_RRCConnectionSetupComplete, LTERRCMessageTypeEnum.LTERRCMessageType_RRCConnectionSetupComplete },
                { MessageTypeEnum.MessageType_LTERRC_SecurityModeCommand, LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeCommand },
                { MessageTypeEnum.MessageType_LTERRC_SecurityModeComplete, LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeComplete },
                { MessageTypeEnum.MessageType_LTERRC_SecurityModeFailure, LTERRCMessageTypeEnum.LTERRCMessageType_SecurityModeFailure },
                { MessageTypeEnum.MessageType_LTERRC_SystemInformation, LTERRCMessageTypeEnum.LTERRCMessageType_SystemInformation },
                { MessageTypeEnum.MessageType_LTERRC_SystemInformationBlockType1, LTERRCMessageTypeEnum.LTERRCMessageType_SystemInformationBlockType1 },
                { MessageTypeEnum.MessageType_LTERRC_UECapabilityEnquiry, LTERRCMessageTypeEnum.LTERRCMessageType_UECapabilityEnquiry },
                { MessageTypeEnum.MessageType_LTERRC_UECapabilityInformation, LTERRCMessageTypeEnum.LTERRCMessageType_UECapabilityInformation },
                { MessageTypeEnum.MessageType_LTERRC_ULHandoverPreparationTransfer, LTERRCMessageTypeEnum.LTERRCMessageType_ULHandoverPreparationTransfer },
                { MessageTypeEnum.MessageType_LTERRC_ULInformationTransfer, LTERRCMessageTypeEnum.LTERRCMessageType_ULInformationTransfer }
            };

            /// <summary>
            /// Keys cover the 100 to 131 block. A value from 132 to 199 misses, and
            /// ContainsMessageType returns false for it.
            /// </summary>
            internal static Dictionary<MessageTypeEnum, NASEMMMessageTypeEnum> Message2NASEMMMessage = new Dictionary<MessageTypeEnum, NASEMMMessageTypeEnum>()
            {
                { MessageTypeEnum.MessageType_LTENAS_AttachAccept, NASEMMMessageTypeEnum.NASEMMMessageType_AttachAccept },
                { MessageTypeEnum.MessageType_LTENAS_AttachComplete, NASEMMMessageTypeEnum.NASEMMMessageType_AttachComplete },
                { MessageTypeEnum.MessageType_LTENAS_AttachReject, NASEMMMessageTypeEnum.NASEMMMessageType_AttachReject },
                { MessageTypeEnum.MessageType_LTENAS_AttachRequest, NASEMMMessageTypeEnum.NASEMMMessageType_AttachRequest },
                { MessageTypeEnum.MessageType_LTENAS_AuthenticationFailure, NASEMMMessageTypeEnum.NASEMMMessageType_AuthenticationFailure },
                { MessageTypeEnum.MessageType_LTENAS_AuthenticationReject, NASEMMMessageTypeEnum.NASEMMMessageType_AuthenticationReject },
                { MessageTypeEnum.MessageType_LTENAS_AuthenticationRequest, NASEMMMessageTypeEnum.NASEMMMessageType_AuthenticationRequest },
                { MessageTypeEnum.MessageType_LTENAS_AuthenticationResponse, NASEMMMessageTypeEnum.NASEMMMessageType_AuthenticationResponse },
                { MessageTypeEnum.MessageType_LTENAS_CSServiceNotification, NASEMMMessageTypeEnum.NASEMMMessageType_CSServiceNotification },
                { MessageTypeEnum.MessageType_LTENAS_DetachAccept, NASEMMMessageTypeEnum.NASEMMMessageType_DetachAccept },
                { MessageTypeEnum.MessageType_LTENAS_DetachRequest, NASEMMMessageTypeEnum.NASEMMMessageType_DetachRequest },
                { MessageTypeEnum.MessageType_LTENAS_DownlinkNASTransport, NASEMMMessageTypeEnum.NASEMMMessageType_DownlinkNASTransport },
                { MessageTypeEnum.MessageType_LTENAS_EMMInformation, NASEMMMessageTypeEnum.NASEMMMessageType_EMMInformation },
                { MessageTypeEnum.MessageType_LTENAS_EMMStatus, NASEMMMessageTypeEnum.NASEMMMessageType_EMMStatus },
                { MessageTypeEnum.MessageType_LTENAS_ExtendedServiceRequest, NASEMMMessageTypeEnum.NASEMMMessageType_ExtendedServiceRequest },
                { MessageTypeEnum.MessageType_LTENAS_GUTIReallocationCommand, NASEMMMessageTypeEnum.NASEMMMessageType_GUTIReallocationCommand },
                { MessageTypeEnum.MessageType_LTENAS_GUTIReallocationComplete, NASEMMMessageTypeEnum.NASEMMMessageType_GUTIReallocationComplete },
                { MessageTypeEnum.MessageType_LTENAS_IdentityRequest, NASEMMMessageTypeEnum.NASEMMMessageType_IdentityRequest },
                { MessageTypeEnum.MessageType_LTENAS_IdentityResponse, NASEMMMessageTypeEnum.NASEMMMessageType_IdentityResponse },
                { MessageTypeEnum.MessageType_LTENAS_SecurityModeCommand, NASEMMMessageTypeEnum.NASEMMMessageType_SecurityModeCommand },
                { MessageTypeEnum.MessageType_LTENAS_SecurityModeComplete, NASEMMMessageTypeEnum.NASEMMMessageType_SecurityModeComplete },
                { MessageTypeEnum.MessageType_LTENAS_SecurityModeReject, NASEMMMessageTypeEnum.NASEMMMessageType_SecurityModeReject },
                { MessageTypeEnum.MessageType_LTENAS_SecurityProtectedNASMessage, NASEMMMessageTypeEnum.NASEMMMessageType_SecurityProtectedNASMessage },
                { MessageTypeEnum.MessageType_LTENAS_ServiceReject, NASEMMMessageTypeEnum.NASEMMMessageType_ServiceReject },
                { MessageTypeEnum.MessageType_LTENAS_ServiceRequest, NASEMMMessageTypeEnum.NASEMMMessageType_ServiceRequest },
                { MessageTypeEnum.MessageType_LTENAS_TrackingAreaUpdateAccept, NASEMMMessageTypeEnum.NASEMMMessageType_TrackingAreaUpdateAccept },
                { MessageTypeEnum.MessageType_LTENAS_TrackingAreaUpdateComplete, NASEMMMessageTypeEnum.NASEMMMessageType_TrackingAreaUpdateComplete },
                { MessageTypeEnum.MessageType_LTENAS_TrackingAreaUpdateReject, NASEMMMessageTypeEnum.NASEMMMessageType_TrackingAreaUpdateReject },
                { MessageTypeEnum.MessageType_LTENAS_TrackingAreaUpdateRequest, NASEMMMessageTypeEnum.NASEMMMessageType_TrackingAreaUpdateRequest },
                { MessageTypeEnum.MessageType_LTENAS_UplinkNASTransport, NASEMMMessageTypeEnum.NASEMMMessageType_UplinkNASTransport },
                { MessageTypeEnum.MessageType_LTENAS_DownlinkGenericNASTransport, NASEMMMessageTypeEnum.NASEMMMessageType_DownlinkGenericNASTransport },
                { MessageTypeEnum.MessageType_LTENAS_UplinkGenericNASTransport, NASEMMMessageTypeEnum.NASEMMMessageType_UplinkGenericNASTransport }
            };

            /// <summary>
            /// Keys cover the 200 to 222 block.
            /// </summary>
            internal static Dictionary<MessageTypeEnum, NASESMMessageTypeEnum> Message2NASESMMessage = new Dictionary<MessageTypeEnum, NASESMMessageTypeEnum>()
            {
                { MessageTypeEnum.MessageType_LTENAS_ActivateDedicatedEPSBearerContextAccept, NASESMMessageTypeEnum.NASESMMessageType_ActivateDedicatedEPSBearerContextAccept },
                { MessageTypeEnum.MessageType_LTENAS_ActivateDedicatedEPSBearerContextReject, NASESMMessageTypeEnum.NASESMMessageType_ActivateDedicatedEPSBearerContextReject },
                { MessageTypeEnum.MessageType_LTENAS_ActivateDedicatedEPSBearerContextRequest, NASESMMessageTypeEnum.NASESMMessageType_ActivateDedicatedEPSBearerContextRequest },
                { MessageTypeEnum.MessageType_LTENAS_ActivateDefaultEPSBearerContextAccept, NASESMMessageTypeEnum.NASESMMessageType_ActivateDefaultEPSBearerContextAccept },
                { MessageTypeEnum.MessageType_LTENAS_ActivateDefaultEPSBearerContextReject, NASESMMessageTypeEnum.NASESMMessageType_ActivateDefaultEPSBearerContextReject },
                { MessageTypeEnum.MessageType_LTENAS_ActivateDefaultEPSBearerContextRequest, NASESMMessageTypeEnum.NASESMMessageType_ActivateDefaultEPSBearerContextRequest },
                { MessageTypeEnum.MessageType_LTENAS_BearerResourceAllocationReject, NASESMMessageTypeEnum.NASESMMessageType_BearerResourceAllocationReject },
                { MessageTypeEnum.MessageType_LTENAS_BearerResourceAllocationRequest, NASESMMessageTypeEnum.NASESMMessageType_BearerResourceAllocationRequest },
                { MessageTypeEnum.MessageType_LTENAS_BearerResourceModificationReject, NASESMMessageTypeEnum.NASESMMessageType_BearerResourceModificationReject },
                { MessageTypeEnum.MessageType_LTENAS_BearerResourceModificationRequest, NASESMMessageTypeEnum.NASESMMessageType_BearerResourceModificationRequest },
                { MessageTypeEnum.MessageType_LTENAS_DeactivateEPSBearerContextAccept, NASESMMessageTypeEnum.NASESMMessageType_DeactivateEPSBearerContextAccept },
                { MessageTypeEnum.MessageType_LTENAS_DeactivateEPSBearerContextRequest, NASESMMessageTypeEnum.NASESMMessageType_DeactivateEPSBearerContextRequest },
                { MessageTypeEnum.MessageType_LTENAS_ESMInformationRequest, NASESMMessageTypeEnum.NASESMMessageType_ESMInformationRequest },
                { MessageTypeEnum.MessageType_LTENAS_ESMInformationResponse, NASESMMessageTypeEnum.NASESMMessageType_ESMInformationResponse },
                { MessageTypeEnum.MessageType_LTENAS_ESMStatus, NASESMMessageTypeEnum.NASESMMessageType_ESMStatus },
                { MessageTypeEnum.MessageType_LTENAS_ModifyEPSBearerContextAccept, NASESMMessageTypeEnum.NASESMMessageType_ModifyEPSBearerContextAccept },
                { MessageTypeEnum.MessageType_LTENAS_ModifyEPSBearerContextReject, NASESMMessageTypeEnum.NASESMMessageType_ModifyEPSBearerContextReject },
                { MessageTypeEnum.MessageType_LTENAS_ModifyEPSBearerContextRequest, NASESMMessageTypeEnum.NASESMMessageType_ModifyEPSBearerContextRequest },
                { MessageTypeEnum.MessageType_LTENAS_Notification, NASESMMessageTypeEnum.NASESMMessageType_Notification },
                { MessageTypeEnum.MessageType_LTENAS_PDNConnectivityReject, NASESMMessageTypeEnum.NASESMMessageType_PDNConnectivityReject },
                { MessageTypeEnum.MessageType_LTENAS_PDNConnectivityRequest, NASESMMessageTypeEnum.NASESMMessageType_PDNConnectivityRequest },
                { MessageTypeEnum.MessageType_LTENAS_PDNDisconnectReject, NASESMMessageTypeEnum.NASESMMessageType_PDNDisconnectReject },
                { MessageTypeEnum.MessageType_LTENAS_PDNDisconnectRequest, NASESMMessageTypeEnum.NASESMMessageType_PDNDisconnectRequest }
            };

            /// <summary>
            /// Keys cover the 600 to 607 block.
            /// </summary>
            internal static Dictionary<MessageTypeEnum, NASTCMessageTypeEnum> Message2NasTCMessage = new Dictionary<MessageTypeEnum, NASTCMessageTypeEnum>()
            {
                { MessageTypeEnum.MessageType_LTENAS_TC_ActivateTestMode, NASTCMessageTypeEnum.NASTCMessageType_ActivateTestMode },
                { MessageTypeEnum.MessageType_LTENAS_TC_ActivateTestModeComplete, NASTCMessageTypeEnum.NASTCMessageType_ActivateTestModeComplete },
                { MessageTypeEnum.MessageType_LTENAS_TC_DeactivateTestMode, NASTCMessageTypeEnum.NASTCMessageType_DeactivateTestMode },
                { MessageTypeEnum.MessageType_LTENAS_TC_DeactivateTestModeComplete, NASTCMessageTypeEnum.NASTCMessageType_DeactivateTestModeComplete },
                { MessageTypeEnum.MessageType_LTENAS_TC_CloseUETestLoop, NASTCMessageTypeEnum.NASTCMessageType_CloseUETestLoop },
                { MessageTypeEnum.MessageType_LTENAS_TC_CloseUETestLoopComplete, NASTCMessageTypeEnum.NASTCMessageType_CloseUETestLoopComplete },
                { MessageTypeEnum.MessageType_LTENAS_TC_OpenUETestLoop, NASTCMessageTypeEnum.NASTCMessageType_OpenUETestLoop },
                { MessageTypeEnum.MessageType_LTENAS_TC_OpenUETestLoopComplete, NASTCMessageTypeEnum.NASTCMessageType_OpenUETestLoopComplete }
            };
        }

        /// <summary>
        /// This is a thin traced wrapper over LTECommMsgQ, which keeps the entries and the search
        /// cursor.
        /// </summary>
        internal class LTEMessageQueue
        {
            /// <summary>
            /// Holds the list, the cursor and the type being searched for. Nothing in it takes a
            /// lock, and the Find methods pass the wanted type to their predicate through a field.
            /// </summary>
            internal class LTECommMsgQ
            {
                /// <summary>
                /// Cap applied by AddMessageToQueue, which drops the oldest entry once the count
                /// reaches this value.
                /// </summary>
                internal const int MAX_MSGQ_SIZE = 500;
                private List<LTEMsgQData> m_MessageQ;
                /// <summary>
                /// A position of -1 means no current message. It is the value after construction
                /// and after Clear.
                /// </summary>
                private int m_CurrentPosition;
                /// <summary>
                /// Set by each typed Find and by IsMessageEmbedded just before the predicate runs,
                /// because MessageTypeMatches takes only the entry as its argument.
                /// </summary>
                private MessageTypeEnum m_MessageTypeCheck;

                internal short NumMessages
                {
                    // The queue never exceeds 500 entries, so the count always fits in a short.
                    get { return Convert.ToInt16(m_MessageQ.Count); }
                }

                internal LTECommMsgQ()
                {
                    // Capacity is reserved up front for the full 500 entries.
                    m_MessageQ = new List<LTEMsgQData>(MAX_MSGQ_SIZE);
                    this.m_CurrentPosition = -1;
                }
                /// <summary>
                /// Predicate handed to FindIndex and FindLastIndex. It compares against whatever
                /// m_MessageTypeCheck holds at that moment.
                /// </summary>
                private bool MessageTypeMatches(LTEMsgQData Message)
                {
                    if (Message.ContainsMessageType(m_MessageTypeCheck))
                    {
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// The format is "HH:mm:ss.fff MM-dd-yyyy", zero-padded, with a 24-hour clock.
                /// </summary>
                private string DateTime2TimeString(System.DateTime dtTime)
                {
                    // Each part is zero-padded through a composite format; for example, 9 h 5 min
                    // 3 s 7 ms becomes 09:05:03.007.
                    string strRetVal = string.Format("{0:D2}", dtTime.Hour);
                    strRetVal = strRetVal + ":" + string.Format("{0:D2}", dtTime.Minute);
                    strRetVal = strRetVal + ":" + string.Format("{0:D2}", dtTime.Second);
                    strRetVal = strRetVal + "." + string.Format("{0:D3}", dtTime.Millisecond);
                    strRetVal = strRetVal + " " + string.Format("{0:D2}", dtTime.Month);
                    strRetVal = strRetVal + "-" + string.Format("{0:D2}", dtTime.Day);
                    strRetVal = strRetVal + "-" + string.Format("{0:D4}", dtTime.Year);
                    return strRetVal;
                }

                internal void Clear()
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.Clear");
                    this.m_MessageQ.Clear();
                    // The cursor goes back to -1, so GetMessage needs a new successful Find before
                    // it can read an entry.
                    this.m_CurrentPosition = -1;
                }

                /// <summary>
                /// With MessageType_Any the cursor goes to 0. Otherwise FindIndex scans from the
                /// start, and a miss keeps the previous cursor.
                /// </summary>
                internal bool FindFirst(MessageTypeEnum MessageType)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.FindFirst:" + MessageType);

                    if (this.m_MessageQ.Count() == 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindFirst: MessageQ was empty.");
                        return false;
                    }
                    else if (MessageType == MessageTypeEnum.MessageType_Any)
                    {
                        // With MessageType_Any, the first entry matches without a type check.
                        this.m_CurrentPosition = 0;
                        return true;
                    }
                    else
                    {
                        this.m_MessageTypeCheck = MessageType;
                        int FoundIndex = this.m_MessageQ.FindIndex(this.MessageTypeMatches);
                        if (FoundIndex == -1)
                        {
                            return false;
                        }
                        else
                        {
                            this.m_CurrentPosition = FoundIndex;
                            return true;
                        }
                    }
                }

                /// <summary>
                /// Like FindFirst but scanning from the end. With MessageType_Any the cursor goes
                /// to the last index, for example 4 in a queue of 5.
                /// </summary>
                internal bool FindLast(MessageTypeEnum MessageType)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.FindLast:" + MessageType);

                    if (this.m_MessageQ.Count() == 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindLast: MessageQ was empty.");
                        return false;
                    }
                    else if (MessageType == MessageTypeEnum.MessageType_Any)
                    {
                        // With MessageType_Any, the last entry matches without a type check.
                        this.m_CurrentPosition = this.m_MessageQ.Count() - 1;
                        return true;
                    }
                    else
                    {
                        this.m_MessageTypeCheck = MessageType;
                        int FoundIndex = this.m_MessageQ.FindLastIndex(this.MessageTypeMatches);
                        if (FoundIndex == -1)
                        {
                            return false;
                        }
                        else
                        {
                            this.m_CurrentPosition = FoundIndex;
                            return true;
                        }
                    }

                }

                /// <summary>
                /// For example, with entries [Paging, MIB, Paging], FindFirst(Paging) sets the
                /// cursor to 0 and FindNext(Paging) moves it to 2. A further FindNext then returns
                /// false with the cursor still at 2.
                /// </summary>
                internal bool FindNext(MessageTypeEnum MessageType)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.FindNext:" + MessageType);

                    if (this.m_MessageQ.Count() == 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindNext: MessageQ was empty.");
                        return false;
                    }
                    else if ((this.m_CurrentPosition + 1) >= this.m_MessageQ.Count())
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindNext: Queue position is at the end of MessageQ.");
                        return false;
                    }
                    else if (MessageType == MessageTypeEnum.MessageType_Any)
                    {
                        this.m_CurrentPosition++;
                        return true;
                    }
                    else
                    {
                        this.m_MessageTypeCheck = MessageType;
                        // The search starts after the current entry. A miss leaves the cursor
                        // where it was.
                        int FoundIndex = this.m_MessageQ.FindIndex(this.m_CurrentPosition + 1, this.MessageTypeMatches);
                        if (FoundIndex == -1)
                        {
                            return false;
                        }
                        else
                        {
                            this.m_CurrentPosition = FoundIndex;
                            return true;
                        }
                    }
                }

                /// <summary>
                /// For example, with entries [Paging, MIB, Paging] and the cursor at 2,
                /// FindPrevious(Paging) searches indexes 1 then 0 and moves the cursor to 0, while
                /// FindPrevious(MIB) from 2 moves it to 1.
                /// </summary>
                internal bool FindPrevious(MessageTypeEnum MessageType)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.FindPrevious: " + MessageType);

                    if (this.m_MessageQ.Count() == 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindPrevious: MessageQ was empty.");
                        return false;
                    }
                    else if ((this.m_CurrentPosition - 1) < 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.FindPrevious: Queue position is at the beginning of MessageQ.");
                        return false;
                    }
                    else if (MessageType == MessageTypeEnum.MessageType_Any)
                    {
                        this.m_CurrentPosition--;
                        return true;
                    }
                    else
                    {
                        this.m_MessageTypeCheck = MessageType;
                        // The search runs backward from the entry just before the cursor.
                        int FoundIndex = this.m_MessageQ.FindLastIndex(this.m_CurrentPosition - 1, this.MessageTypeMatches);
                        if (FoundIndex == -1)
                        {
                            return false;
                        }
                        else
                        {
                            this.m_CurrentPosition = FoundIndex;
                            return true;
                        }
                    }

                }

                /// <summary>
                /// Reads the entry under the cursor without moving it, so repeated calls return the
                /// same entry.
                /// </summary>
                internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                    out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.GetMessage.");
                    if (this.m_MessageQ.Count() == 0)
                    {
                        Exception Exp = new Exception("No messages to get, the message queue is empty.");
                        DLSMain.InstrumentAPITrace("LTEMsgQ.GetMessage: ", Exp);
                        throw Exp;
                    }
                    // The current entry is read at the cursor. With the cursor still at -1, for
                    // example after adding messages without any Find, ElementAt throws.
                    LTEMsgQData CurrentMessage = this.m_MessageQ.ElementAt(m_CurrentPosition);
                    // The public message type is always derived from the entry's RRC type, never
                    // from its NAS types. The lookup throws KeyNotFoundException for an RRC type
                    // that has no entry in RRCMessage2Message, including LTERRCMessageType_None.
                    MessageType = LTEMsgQData.RRCMessage2Message[CurrentMessage.RRCMsgType];
                    RRCPDU = CurrentMessage.RRC_PDU;
                    // The timestamp comes back as text through DateTime2TimeString, not as a
                    // DateTime.
                    Timestamp = this.DateTime2TimeString(CurrentMessage.TimeStamp);
                    Description = CurrentMessage.Description;
                    LogicalChannel = CurrentMessage.LogicalChannel;
                }


                /// <summary>
                /// Same as the five-output overload, with the entry's NAS PDU added.
                /// </summary>
                internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                    out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU, out string NASPDU)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.GetMessage.");
                    if (this.m_MessageQ.Count() == 0)
                    {
                        Exception Exp = new Exception("No messages to get.  MessageQ empty.");
                        DLSMain.InstrumentAPITrace("LTEMsgQ.GetMessage: ", Exp);
                        throw Exp;
                    }
                    LTEMsgQData CurrentMessage = this.m_MessageQ.ElementAt(m_CurrentPosition);
                    MessageType = LTEMsgQData.RRCMessage2Message[CurrentMessage.RRCMsgType];
                    RRCPDU = CurrentMessage.RRC_PDU;
                    NASPDU = CurrentMessage.NAS_PDU;
                    Timestamp = this.DateTime2TimeString(CurrentMessage.TimeStamp);
                    Description = CurrentMessage.Description;
                    LogicalChannel = CurrentMessage.LogicalChannel;
                }

                /// <summary>
                /// Adds the NAS PDU and the subframe and system frame numbers to the five-output
                /// form.
                /// </summary>
                internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                           out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU, 
                           out string NASPDU, out int SFN, out int SF)                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.GetMessage.");
                    if (this.m_MessageQ.Count() == 0)
                    {
                        Exception Exp = new Exception("No messages to get.  MessageQ empty.");
                        DLSMain.InstrumentAPITrace("LTEMsgQData.GetMessage: ", Exp);
                        throw Exp;
                    }
                    LTEMsgQData CurrentMessage = this.m_MessageQ.ElementAt(m_CurrentPosition);
                    MessageType = LTEMsgQData.RRCMessage2Message[CurrentMessage.RRCMsgType];
                    RRCPDU = CurrentMessage.RRC_PDU;
                    NASPDU = CurrentMessage.NAS_PDU;
                    Timestamp = this.DateTime2TimeString(CurrentMessage.TimeStamp);
                    Description = CurrentMessage.Description;
                    LogicalChannel = CurrentMessage.LogicalChannel;
                    SFN = CurrentMessage.SFN;
                    SF = CurrentMessage.SF;
                }


                /// <summary>
                /// For example, a full queue of 500 with the cursor at 499 drops entry 0, moves the
                /// cursor to 498 and appends, leaving 500 entries with the new one at index 499.
                /// </summary>
                internal void AddMessageToQueue(LTEMsgQData Message)
                {
                    try
                    {
                        // The queue is capped at MAX_MSGQ_SIZE (500). When it is full, the oldest
                        // entry is dropped before the new one is added. The cursor is moved down
                        // one so it keeps pointing at the same message. For example, if the cursor
                        // is at 10, it becomes 9 and still names the same entry. A cursor already
                        // at 0 stays at 0, so it now names the message that was second.
                        if (this.m_MessageQ.Count() == MAX_MSGQ_SIZE)
                        {
                            this.m_MessageQ.RemoveAt(0);
                            if (this.m_CurrentPosition > 0)
                                this.m_CurrentPosition--;
                        }
                        this.m_MessageQ.Add(Message);
                        DLSMain.InstrumentAPITrace("LTEMsgQData.AddMessageToQ: Added " + Message.Description);
                    }
                    catch (Exception Exp)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.AddMessageToQ: " + Message.Description + " - ", Exp);
                        throw (Exp);
                    }
                }

                internal bool IsMessageEmbedded(MessageTypeEnum MessageType)
                {
                    DLSMain.InstrumentAPITrace("Entering LTEMsgQData.IsMessageEmbedded: " + MessageType);
                    if (this.m_MessageQ.Count() == 0)
                    {
                        DLSMain.InstrumentAPITrace("LTEMsgQData.IsMessageEmbedded: MessageQ was empty.");
                        return false;
                    }
                    else if (MessageType == MessageTypeEnum.MessageType_Any)
                    {
                        // MessageType_Any returns true without reading the cursor.
                        return true;
                    }
                    else
                    {
                        this.m_MessageTypeCheck = MessageType;
                        // Only the entry under the cursor is checked, not the whole queue.
                        LTEMsgQData CurrentMessage = this.m_MessageQ.ElementAt(m_CurrentPosition);
                        bool Result = this.MessageTypeMatches(CurrentMessage);
                        return (Result);
                    }
                }
            }

            /// <summary>
            /// The list, cursor and search state all live in this inner object; this wrapper adds
            /// only tracing.
            /// </summary>
            private LTECommMsgQ m_LTECommMsgQ;
            private DLSMain m_DLSRef;

            internal LTEMessageQueue(DLSMain DLSRef)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue Constructor");
                this.m_LTECommMsgQ = new LTECommMsgQ();
                this.m_DLSRef = DLSRef;
            }


            internal short NumEntries
            {
                get
                {
                    DLSMain.InstrumentAPITrace("Entering MessageQ.NumEntries");
                    // NumMessages is already a short, so the cast does not change the value.
                    return (short)this.m_LTECommMsgQ.NumMessages;
                }
            }

            internal void Clear()
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.Clear");
                this.m_LTECommMsgQ.Clear();
            }

            internal bool FindFirst(MessageTypeEnum MessageType)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.FindFirst: " + MessageType.ToString());
                return this.m_LTECommMsgQ.FindFirst(MessageType);
            }

            internal bool FindLast(MessageTypeEnum MessageType)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.FindLast: " + MessageType.ToString());
                return this.m_LTECommMsgQ.FindLast(MessageType);

            }

            internal bool FindNext(MessageTypeEnum MessageType)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.FindNext: " + MessageType.ToString());
                return this.m_LTECommMsgQ.FindNext(MessageType);
            }
            internal bool FindPrevious(MessageTypeEnum MessageType)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.FindPrevious: " + MessageType.ToString());
                return this.m_LTECommMsgQ.FindPrevious(MessageType);

            }

            internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.GetMessage");
                this.m_LTECommMsgQ.GetMessage(out MessageType, out Timestamp, out Description,
                    out LogicalChannel, out RRCPDU);
                DLSMain.InstrumentAPITrace("LTEMessageQueue.GetMessage: " + Description);
            }
            internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                    out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU,
                    out string NASPDU)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.GetMessage");
                this.m_LTECommMsgQ.GetMessage(out MessageType, out Timestamp, out Description,
                    out LogicalChannel, out RRCPDU, out NASPDU);
                DLSMain.InstrumentAPITrace("LTEMessageQueue.GetMessage: " + Description);
            }

            internal void GetMessage(out MessageTypeEnum MessageType, out string Timestamp, out string Description,
                   out CProtocolTester.LogicalChannelEnum LogicalChannel, out string RRCPDU, out string NASPDU,
                   out int SF, out int SFN)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.GetMessage");
                // The inner overload declares SFN before SF, so the arguments are passed in that
                // order. Each value then lands in the output with the same name.
                this.m_LTECommMsgQ.GetMessage(out MessageType, out Timestamp, out Description,
                    out LogicalChannel, out RRCPDU, out NASPDU, out SFN, out SF);
                DLSMain.InstrumentAPITrace("LTEMessageQueue.GetMessage: " + Description);
            }
            internal bool IsMessageEmbedded(MessageTypeEnum MessageType)
            {
                DLSMain.InstrumentAPITrace("Entering LTEMessageQueue.IsMessageEmbedded: " + MessageType.ToString());
                return (this.m_LTECommMsgQ.IsMessageEmbedded(MessageType));
            }
        }
        #endregion

        /// <summary>
        /// Numbers run 0 to 15 in the order listed: 1eNB is 0, 1eNB_1BSC_1eAN is 1, 1eNB_2BSC is 2,
        /// 1eNB_1UTRAN is 9 and 1eNB_1BSC_1GERAN is 15. SetNetworkConfigurationHelper relies on
        /// these numbers when it casts a platform value.
        /// </summary>
        internal enum NetworkConfigurationEnum
        {
            NetworkConfig_1eNB = 0,
            NetworkConfig_1eNB_1BSC_1eAN,
            NetworkConfig_1eNB_2BSC,
            NetworkConfig_1eNB_2BSC_1UTRAN,
            NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN,
            NetworkConfig_1eNB_2BSC_1GERAN,

            NetworkConfig_1eNB_1BSC_1eAN_1UTRAN,
            NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN,
            NetworkConfig_1eNB_1BSC_1eAN_1GERAN,

            NetworkConfig_1eNB_1UTRAN,
            NetworkConfig_1eNB_1UTRAN_1GERAN,
            NetworkConfig_1eNB_1GERAN,

            NetworkConfig_1eNB_1BSC,
            NetworkConfig_1eNB_1BSC_1UTRAN,
            NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN,
            NetworkConfig_1eNB_1BSC_1GERAN
        }

        public enum PDNTypeEnum
        {
            IPv4,
            IPv6,
            IPv4v6
        }

        /// <summary>
        /// Values 0 to 7 in the order listed. GetE2010PhysicalLayerStatus produces them by a
        /// numeric cast of the manager's status.
        /// </summary>
        public enum E2010StatusEnum
        {
            E2010StatusEnum_Inactive,
            E2010StatusEnum_Booting,
            E2010StatusEnum_Pending,
            E2010StatusEnum_Busy,
            E2010StatusEnum_Idle,
            E2010StatusEnum_NoLicense,
            E2010StatusEnum_Error,
            E2010StatusEnum_Critical
        }

        private enum E2010ListenerState
        {
            Idle,
            Listening,
            Shutdown
        }
    }
}
