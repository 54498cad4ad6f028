/*
 * Defines three test steps that run an Athena throughput test through shared static settings.
 * ConfigureTest copies its editable properties into an AthenaThroughputTestV1, stores it in
 * AthenaTestSettings and saves it. GetTestStatus asks the Athena server for the state of the
 * action whose ID AthenaTestSettings holds, and turns that state into a status string.
 * GetThroughputResults fetches the packet counts and average throughputs for the same action ID.
 * Both query steps reload the interface settings and open a new AthenaController on the configured
 * address and port on every call, then dispose it. Each step catches any exception from its Commit
 * or Query, records the message, sets Error and returns DLSResultEnum.Error instead of throwing.
 */
namespace AthenaController
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using DevelopmentLibraryServices;
    using DorteRa.Athena;
    using DorteRa.Athena.Classes;
    using DorteRa.Common;
    using AccessPointController;

    #region Athena Throughput Test
    //==========================================================================
    /// <summary>
    /// Athena Throughput Test Configuration Step
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [TypeConverter(typeof(PropertySorter))]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class ConfigureTest : BaseConfigurationStep
    {

        /// <summary>
        /// The defaults are UDP, bidirectional, 30 seconds, and for each direction 1024-byte
        /// packets, maximum traffic, the _100ms burst period, a OneToOne ratio and an
        /// interval of 4.
        /// </summary>
        private ProtocolEnum         mProtocol             = ProtocolEnum.UDP;
        private DirectionEnum        mDirection            = DirectionEnum.BiDirectional;

        /// <summary>
        /// Seconds. The short type caps it at 32767, and the setter takes any value, including zero
        /// or a negative one, which Commit passes on unchanged.
        /// </summary>
        private short                mTestDurationSecs     = 30;

        /// <summary>
        /// The downlink (_DL) and uplink (_UL) fields match one for one. Commit copies the _DL set
        /// into throughputTest.Downlink and the _UL set into throughputTest.Uplink, so a new
        /// per-direction setting needs a field, a property and an assignment for each direction.
        /// </summary>
        private short                mTestPacketSize_DL    = 1024;
        private TrafficEnum          mTrafficMode_DL       = TrafficEnum.Maximum;
        private BurstEnum            mBurstPeriod_DL       = BurstEnum._100ms;
        private TrafficRationEnum    mBurstTrafficToPauseRatio_DL = TrafficRationEnum.OneToOne;
        /// <summary>
        /// Copied to Downlink.Interval whatever DownlinkTraffic is set to, because Commit sends
        /// every field regardless of traffic mode or Direction.
        /// </summary>
        private short                mFixedModeInterval_DL = 4;

        private short                mTestPacketSize_UL    = 1024;
        private TrafficEnum          mTrafficMode_UL       = TrafficEnum.Maximum;
        private BurstEnum            mBurstPeriod_UL       = BurstEnum._100ms;
        private TrafficRationEnum    mBurstTrafficToPauseRatio_UL = TrafficRationEnum.OneToOne;
        private short                mFixedModeInterval_UL = 4;

        /// <summary>
        /// Before the first Commit the step reports Error false with the text "Unknown Error".
        /// Every Commit overwrites both fields, with "NO ERROR" on success.
        /// </summary>
        private bool                 mError                = false;
        private string               mErrorDescription     = "Unknown Error";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigureTest()
        {
        }

        /// <summary>
        /// Data transfer protocol.
        /// </summary>
        [Category("1. Test Details")]
        [Description("Data Transfer Protocol.")]
        [DisplayName("Protocol")]
        [PropertyOrder(100)]
        public ProtocolEnum Protocol
        {
            get                 {   return ( mProtocol );                   }
            // Setters only store the value. Nothing reaches AthenaTestSettings until Commit runs,
            // so property edits made after a Commit are not saved until it is called again.
            set                 {   mProtocol = value;                      }
        }

        /// <summary>
        /// Traffic direction <see cref="DirectionEnum">Uplink / Downlink / Bidirectional</see>.
        /// </summary>
        [Category("1. Test Details")]
        [Description("Data Transfer Direction.")]
        [DisplayName("Direction")]
        [PropertyOrder(200)]
        public DirectionEnum Direction
        {
            get                 {   return ( mDirection );                  }
            set                 {   mDirection = value;                     }
        }


        /// <summary>
        /// Duration of the UDP upload/download (in seconds).
        /// </summary>
        [Category("2. UDP Details")]
        [Description("Duration of the UDP stream (S).")]
        [DisplayName("Duration")]
        [PropertyOrder(100)]
        public short Duration
        {
            get                 {   return( mTestDurationSecs );            }
            set                 {   mTestDurationSecs = value;              }
        }


        /// <summary>
        /// Packet size of downlink UDP data.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Downlink Packet Size.")]
        [DisplayName("DownlinkPacketSize")]
        [PropertyOrder(200)]
        public short DownlinkPacketSize
        {
            get                 {   return ( mTestPacketSize_DL );          }
            set                 {   mTestPacketSize_DL = value;             }
        }


        /// <summary>
        /// Packet mode of downlink UDP data.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Downlink Traffic Type.")]
        [DisplayName("DownlinkTraffic")]
        [PropertyOrder(300)]
        public TrafficEnum DownlinkTraffic
        {
            get                 {   return ( mTrafficMode_DL );             }
            set                 {   mTrafficMode_DL = value;                }
        }


        /// <summary>
        /// Duration of downlink burst traffic in milli seconds.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Downlink Burst mode period of burst traffic.")]
        [DisplayName("DownlinkBurstPeriod")]
        [PropertyOrder(400)]
        public BurstEnum DownlinkBurstPeriod
        {
            get                 {   return ( mBurstPeriod_DL );             }
            set                 {   mBurstPeriod_DL = value;                }
        }


        /// <summary>
        /// Traffic to pause ratio of the downlink packets.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Downlink Burst mode ratio of burst traffic period to pause before next burst.")]
        [DisplayName("DownlinkBurstTrafficToPauseRatio")]
        [PropertyOrder(500)]
        public TrafficRationEnum DownlinkBurstTrafficToPauseRatio
        {
            get                 {   return ( mBurstTrafficToPauseRatio_DL );    }
            set                 {   mBurstTrafficToPauseRatio_DL = value;       }
        }


        /// <summary>
        /// Transmit interval for fixed mode transmission.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Downlink Fixed mode packet transmit interval.")]
        [DisplayName("DownlinkFixedModeInterval")]
        [PropertyOrder(600)]
        public short DownlinkFixedModeInterval
        {
            get                 {   return ( mFixedModeInterval_DL );       }
            set                 {   mFixedModeInterval_DL = value;          }
        }

        /// <summary>
        /// Packet size of uplink UDP data.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Uplink Packet Size.")]
        [DisplayName("UplinkPacketSize")]
        [PropertyOrder(700)]
        public short UplinkPacketSize
        {
            get                 {   return ( mTestPacketSize_UL );          }
            set                 {   mTestPacketSize_UL = value;             }
        }


        /// <summary>
        /// Packet mode of uplink UDP data.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Uplink Traffic Type.")]
        [DisplayName("UplinkTraffic")]
        [PropertyOrder(800)]
        public TrafficEnum UplinkTraffic
        {
            get                 {   return ( mTrafficMode_UL );             }
            set                 {   mTrafficMode_UL = value;                }
        }


        /// <summary>
        /// Duration of uplink burst traffic in milli seconds.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Uplink Burst mode period of burst traffic.")]
        [DisplayName("UplinkBurstPeriod")]
        [PropertyOrder(900)]
        public BurstEnum UplinkBurstPeriod
        {
            get                 {   return ( mBurstPeriod_UL );             }
            set                 {   mBurstPeriod_UL = value;                }
        }


        /// <summary>
        /// Traffic to pause ratio of the uplink packets.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Uplink Burst mode ratio of burst traffic period to pause before next burst.")]
        [DisplayName("UplinkBurstTrafficToPauseRatio")]
        [PropertyOrder(1000)]
        public TrafficRationEnum UplinkBurstTrafficToPauseRatio
        {
            get                 {   return ( mBurstTrafficToPauseRatio_UL );    }
            set                 {   mBurstTrafficToPauseRatio_UL = value;       }
        }


        /// <summary>
        /// Transmit interval for fixed mode transmission.
        /// </summary>
        [Category("2. UDP Details")]
        [Description("UDP Uplink Fixed mode packet transmit interval.")]
        [DisplayName("UplinkFixedModeInterval")]
        [PropertyOrder(1100)]
        public short UplinkFixedModeInterval
        {
            get                 {   return ( mFixedModeInterval_UL );       }
            set                 {   mFixedModeInterval_UL = value;          }
        }


        /// <summary>
        /// Description of Error.
        /// </summary>
        [Category("3. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("ErrorDescription")]
        public string ErrorDescription
        {
            get {    return ( mErrorDescription );    }
        }


        /// <summary>
        /// true if there is an Error.
        /// </summary>
        [Category("3. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error")]
        public bool Error
        {
            // Read-only; it is true only when the most recent Commit threw.
            get {    return ( mError );    }
        }

        //----------------------------------------------------------------------
        //
        //----------------------------------------------------------------------
        /// <summary>
        /// Commits Athena Settings.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Result starts as Error, so Success is returned only when the try block reaches its
            // last step.
            DLSResultEnum Result = DLSResultEnum.Error;
            try 
            {
                DateTime dt = DateTime.Now;

                // Only the date part of the current time goes into the trace line.
                Debug.WriteTrace("ConfigTest - Commit() -- " + dt.Date.ToShortDateString() );

                // A new AthenaThroughputTestV1 is built on every Commit instead of editing the
                // stored one. Any of its members not assigned below keep whatever its constructor
                // gives them.
                AthenaThroughputTestV1 throughputTest = new AthenaThroughputTestV1();

                // Both the Downlink and Uplink blocks are filled below whatever Direction holds,
                // so a single-direction test still carries the other direction's values, for
                // example its 1024-byte default packet size.
                throughputTest.Direction                        = mDirection;

                throughputTest.Duration                         = mTestDurationSecs;

                throughputTest.Protocol                         = mProtocol;

                throughputTest.Downlink.PacketSize              = mTestPacketSize_DL;
                throughputTest.Downlink.TrafficMode             = mTrafficMode_DL;
                throughputTest.Downlink.BurstDuration           = mBurstPeriod_DL;
                throughputTest.Downlink.TrafficToPauseRatio     = mBurstTrafficToPauseRatio_DL;
                throughputTest.Downlink.Interval                = mFixedModeInterval_DL;

                throughputTest.Uplink.PacketSize                = mTestPacketSize_UL;
                throughputTest.Uplink.TrafficMode               = mTrafficMode_UL;
                throughputTest.Uplink.BurstDuration             = mBurstPeriod_UL;
                throughputTest.Uplink.TrafficToPauseRatio       = mBurstTrafficToPauseRatio_UL;
                throughputTest.Uplink.Interval                  = mFixedModeInterval_UL;

                // The assignment comes before SaveSettings. If saving throws, the shared
                // ThroughputTest has already been replaced in memory, yet the step reports Error.
                AthenaTestSettings.ThroughputTest = throughputTest;
                AthenaTestSettings.SaveSettings();

                // Serialised to XML only for the log. An exception here still turns the result
                // into Error, even though the settings were already saved.
                String strOut = XmlFile.ToString( throughputTest );
                Debug.WriteInfo( "TEST: " + strOut );

                mErrorDescription = "NO ERROR";
                mError            = false;
                Result            = DLSResultEnum.Success;

            } catch( Exception ex ) {
                // Any exception ends here. ErrorDescription gets the message prefixed with
                // "EXCEPTION: ", Error becomes true, and Commit returns instead of rethrowing.
                Debug.WriteException( ex, "ConfigThroughputTest - Commit()" );
                mErrorDescription = "EXCEPTION: " + ex.Message;
                mError = true; 
                Result = DLSResultEnum.Error;
            }
            return( Result );
        }
    }
    #endregion


    #region GetTestStatus
    //==========================================================================
    /// <summary>
    /// Reports the Athena Test Result.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [TypeConverter(typeof(PropertySorter))]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class GetTestStatus : BaseQueryStep
    {
        /// <summary>
        /// "Pending" is only the starting text. A Query that throws before the switch leaves
        /// teststatus at its earlier value.
        /// </summary>
        private String      mTestStatus         = "Pending";
        private bool        mError              = false;
        private String      mErrorDescription   = "No Error";
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public GetTestStatus()
            : base()
        {
            InitializeVars();
        }

        /// <summary>
        /// Current Test Status.
        /// </summary>
        [Category("1. Test Status")]
        [Description("Test Status.")]
        [DisplayName("teststatus")]
        [PropertyOrder(100)]
        public String teststatus
        {
            get {    return ( mTestStatus );    }
        }


        /// <summary>
        /// Description of Error.
        /// </summary>
        [Category("2. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("ErrorDescription")]
        public string ErrorDescription
        {
            get {    return ( mErrorDescription );    }
        }


        /// <summary>
        /// true if there is an Error.
        /// </summary>
        [Category("2. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error")]
        public override bool Error
        {
            // Overrides the base step's Error with the value Query last set.
            get {    return ( mError );    }
        }

        
        //----------------------------------------------------------------------
        //
        //----------------------------------------------------------------------
        /// <summary>
        /// Queries the Athena test status.
        /// </summary>
        public override DLSResultEnum Query()
        {
            // Used as the logged error message whenever the action is not Complete, because only
            // the results call supplies a message.
            const string strUnknown = "UNKNOWN";
            DLSResultEnum Result    = DLSResultEnum.Error;

            try {
                // The settings are reloaded on every Query, so the server address and port are
                // read fresh before each connection.
                AthenaInterfaceSettingsManager.LoadSettings();
                Debug.WriteTrace( "GetTestStatus - Query()" );

                // The using block disposes the controller when the block ends, whether it
                // completes normally or an exception carries control to the catch below.
                using (AthenaController pController = new AthenaController( AthenaInterfaceSettingsManager.IPAddress, AthenaInterfaceSettingsManager.ServerPort ) )
                {

                    // The status is requested for the action ID held in the shared test settings.
                    // Results are fetched only when this status is Complete.
                    AthenaStatusResponseV1 athStatus = pController.GetActionStatus( AthenaTestSettings.ActionId );

                    // Stays "UNKNOWN" unless the action is Complete and its results were fetched.
                    String strAthErrMsg = strUnknown;
                    bool bShowError     = false;

                    // A Complete action status only means the server has finished the action. It
                    // is replaced with the status carried in the throughput result, so the switch
                    // below reaches "Complete" only if the result itself also says Complete. The
                    // result's error message is kept for the log.
                    if( athStatus.Status == StatusEnum.Complete )
                    {
                        // A second server call for the same action ID. If it throws, the status is
                        // not remapped and Query returns Error through the catch.
                        AthenaThroughputTestResultV1 result = pController.GetThroughputResults( AthenaTestSettings.ActionId );                    
                        // Overwrites the status inside the response object, so the switch and the
                        // log line below both see the result's status.
                        athStatus.Status = result.Status;
                        strAthErrMsg = result.ErrorMessage;

                    }

                    // Map the returned status to the Test Manager status
                    bShowError = false;
                    // The server status is mapped to one of the strings the test manager reads:
                    // "Expired", "InProgress", "Complete", "Canceled", or the enum name itself for
                    // Unknown. Every case listed above the default label falls through
                    // to it, so Error, Pending and any
                    // status not named here all report "Expired" and log the server message.
                    switch (athStatus.Status)
                    {
                        // Example: the action is Complete but the result status is Error.
                        // strAthErrMsg then takes the result's message, the switch lands on this
                        // group, teststatus becomes "Expired", and that message is logged.
                        case StatusEnum.Error:
                        case StatusEnum.Pending:
                        default: mTestStatus = "Expired"; bShowError = true;   break;
    
                        case StatusEnum.InProgress:
                        // Example: a Running action skips the results call, maps to "InProgress"
                        // and logs no error message.
                        case StatusEnum.Running:    mTestStatus = "InProgress";         break;
                        case StatusEnum.Complete:   mTestStatus = "Complete";           break;
                        case StatusEnum.Aborted:    mTestStatus = "Canceled";   bShowError = true;  break;
                        // No error message is logged for this case.
                        case StatusEnum.Unknown:    mTestStatus = athStatus.Status.ToString();      break;
                    }

                    // The log holds both the server's status and the mapped string, which tells
                    // them apart when several server states share one test-manager string.
                    Debug.WriteInfo( "Server Status: " + athStatus.Status.ToString() + "; To TM as: " + mTestStatus );
                    if( true == bShowError )
                    {
                        Debug.WriteInfo( "ERROR Msg: " + strAthErrMsg);
                    }
                }

                // Success means only that the server was reached and answered. A failed or aborted
                // test still returns Success with Error false, and the outcome is carried in
                // teststatus.
                mErrorDescription = "No Error";
                mError = false;
                Result = DLSResultEnum.Success;

            } catch( Exception ex ) {
                Debug.WriteException( ex, "GetTestStatus - Query()" );
                // ErrorDescription holds the bare exception message, without the prefix
                // ConfigureTest adds.
                mErrorDescription = ex.Message;  mError = true;  Result = DLSResultEnum.Error;
            }
            return( Result );
        }

    }
    #endregion


    #region Throughput Test Results
    /// <summary>
    /// Query step that copies the downlink and uplink packet counts and average throughputs of the
    /// current action into read-only properties. These values start at zero and change only when
    /// Query calls the server.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [TypeConverter(typeof(PropertySorter))]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class GetThroughputResults : BaseQueryStep
    {

        /// <summary>
        /// Zero until a Query succeeds. A Query that throws partway through the assignments can
        /// leave some fields updated and others with their earlier values.
        /// </summary>
        private long                  mPacketsSent_DL     = 0;
        private long                  mPacketsReceived_DL = 0;
        private float                 mAvgThroughput_DL   = 0;

        private long                  mPacketsSent_UL     = 0;
        private long                  mPacketsReceived_UL = 0;
        private float                 mAvgThroughput_UL   = 0;

        private bool                  mError              = false;
        private string                mErrorDescription   = "No Error";

        /// <summary>
        /// Constructor.
        /// </summary>
        public GetThroughputResults()
        {
        }

        /// <summary>
        /// Number of packets sent during Downlink.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Packets Sent Downlink.")]
        [DisplayName("PacketsSentDownlink")]
        [PropertyOrder(100)]
        [Browsable(false)]
        public long PacketsSentDownlink
        {
            // Browsable(false) hides the packet counts from the property grid, but they stay
            // public for code that reads them.
            get { 
                    return (mPacketsSent_DL);
                }
        }

        /// <summary>
        /// Number of packets received during Downlink.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Packets Received Downlink.")]
        [DisplayName("PacketsReceivedDownlink")]
        [PropertyOrder(200)]
        [Browsable(false)]
        public long PacketsReceivedDownlink
        {
            get { 
                    return (mPacketsReceived_DL);
                }
        }

        /// <summary>
        /// Statistical throughput this direction.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Average Throughput Downlink.")]
        [DisplayName("AverageThroughputDownlink")]
        [PropertyOrder(300)]
        public float AverageThroughPutDownlink        
        {
            // Holds the server's AvgThroughput multiplied by 1000, not the raw figure.
            get { 
                    return (mAvgThroughput_DL);
                }
        }
        // ---------------------------- * ----------------------------

        /// <summary>
        /// Number of packets sent during Uplink.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Packets Sent Uplink.")]
        [DisplayName("PacketsSentUplink")]
        [PropertyOrder(400)]
        [Browsable(false)]
        public long PacketsSentUplink
        {
            get { 
                    return (mPacketsSent_UL);
                }
        }

        /// <summary>
        /// Number of packets received during Uplink.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Packets Received Uplink.")]
        [DisplayName("PacketsReceivedUplink")]
        [PropertyOrder(500)]
        [Browsable(false)]
        public long PacketsReceivedUplink
        {
            get { 
                    return (mPacketsReceived_UL);
                }
        }

        /// <summary>
        /// Statistical throughput this direction.
        /// </summary>
        [Category("1. Throughput Test Results")]
        [Description("Average Throughput Uplink.")]
        [DisplayName("AverageThroughputUplink")]
        [PropertyOrder(600)]
        public float AverageThroughPutUplink        
        {
            get { 
                    return (mAvgThroughput_UL);
                }
        }

        /// <summary>
        /// Description of Error.
        /// </summary>
        [Category("2. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("ErrorDescription")]
        public string ErrorDescription
        {
            get {    return ( mErrorDescription );    }
        }


        /// <summary>
        /// true if there is an Error.
        /// </summary>
        [Category("2. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error")]
        public override bool Error
        {
            get {    return ( mError );    }
        }


        //----------------------------------------------------------------------
        //
        //----------------------------------------------------------------------
        /// <summary>
        /// Requests the throughput test results from Athena service.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum  Result = DLSResultEnum.Error;

            // The action ID is read from AthenaTestSettings as it stands. This step makes no
            // status check of its own, so results for that ID are requested whatever state the
            // action is in.
            Debug.WriteTrace("GetTestResults - Query(Action ID: " + AthenaTestSettings.ActionId.ToString() + ")" );

            try {
                AthenaInterfaceSettingsManager.LoadSettings();
               
                using ( AthenaController pController = new AthenaController( AthenaInterfaceSettingsManager.IPAddress, AthenaInterfaceSettingsManager.ServerPort ) )
                {
                    // The same call GetTestStatus makes for a Complete action. Here result.Status
                    // is only logged, never checked, so Query returns Success for any result the
                    // server sends back.
                    AthenaThroughputTestResultV1 result = pController.GetThroughputResults(AthenaTestSettings.ActionId);

                    mPacketsSent_DL     = result.Downlink.PacketsSent;
                    mPacketsReceived_DL = result.Downlink.PacketsRecieved;
                    // Example: a downlink AvgThroughput of 12.5 is stored as 12500, and the log
                    // lines below label the figure Mbps*1000.
                    mAvgThroughput_DL   = result.Downlink.AvgThroughput * 1000; // factor of 1000 applied

                    mPacketsSent_UL     = result.Uplink.PacketsSent;
                    mPacketsReceived_UL = result.Uplink.PacketsRecieved;
                    mAvgThroughput_UL   = result.Uplink.AvgThroughput * 1000;

                    Debug.WriteInfo("RESULTS STATUS: " + (result.Status).ToString());

                    Debug.WriteInfo("DOWNLINK Avg TPUT : " + mAvgThroughput_DL.ToString()+ "Mbps*1000 (Sent: " + mPacketsSent_DL.ToString() + "  Recd: " + mPacketsReceived_DL.ToString() + ")");
                    Debug.WriteInfo("UPLINK   Avg TPUT : " + mAvgThroughput_UL.ToString()+ "Mbps*1000 (Sent: " + mPacketsSent_UL.ToString() + "  Recd: " + mPacketsReceived_UL.ToString() + ")");
                }

                // Reset on every success, so an error from an earlier Query does not stay
                // reported.
                mErrorDescription = "No Error";
                mError = false;
                Result = DLSResultEnum.Success;
            } catch( Exception ex ) {
                Debug.WriteException( ex, "GetThroughputResults - Query()");
                // As in GetTestStatus, ErrorDescription holds the bare exception message, and any
                // counters already assigned in this call keep their new values.
                mErrorDescription = ex.Message;  mError = true;  Result = DLSResultEnum.Error;
            }

            return( Result );
        }


    }
    #endregion

}   // namespace
