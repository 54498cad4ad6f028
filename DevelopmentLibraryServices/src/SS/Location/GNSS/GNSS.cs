using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// The GNSS class provides functionality for controlling the functions of the Miroria Global Positioning System.
    /// <para>
    /// Objects of this type are created by calling the GNSS property on the SS library object and should
    /// never be created directly by the application.
    /// </para>
    /// </summary>
    /// <example>
    /// The following code illustrates how to perform a GNSS handover
    /// <code>
    /// using DevelopmentLibraryServices.SS.Location.GNSS.GNSS;
    /// class Example
    /// {
    ///     static void Main()
    ///     {
    ///         DLSMain DLS = DLSAPI.main();
    ///         DLS.TraceLevel = LoggingLevels.TraceAll;
    ///         DLS.SelectedPlaform = DLS.Platform("8100A"); // Select the base station platform type or alternatively use 8100B
    ///
    ///         DLS.SelectedPlaform.SS.Location.GNSS.ConfigureLoadScenarioFile.Execute();
    ///         DLS.SelectedPlaform.SS.Location.GNSS.InitiateStartScenario.Execute();
    ///         DLS.SelectedPlaform.SS.Location.GNSS.InitiatePauseScenario.Execute();
    ///         DLS.SelectedPlaform.SS.Location.GNSS.InitiateEndScenario.Execute();
    ///
    ///     }
    /// }
    ///
    /// </code>
    /// </example>

    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    public class GNSS : BaseConfigurationStep
    {
        /// <summary>
        /// Constant value for the total number of GPS satellites that can be simulated
        /// </summary>
        public const int NUM_GPS_SAT = 33;
        /// <summary>
        /// Constant value for the total number of GLONASS satellites that can be simulated
        /// </summary>
        public const int NUM_GLONASS_SAT = 25;
        /// <summary>
        /// Constant value for the total number of channels
        /// </summary>
        public const int NUM_CHANNELS = 25;

        #region Get Properties
        // Readable attributes
        /// <summary>
        /// Provides access to the Channel dictionary
        /// </summary>
        /// <example>
        /// The following code will iterate through the list of channels and print the frequency for each:
        /// <code>
        /// DLS.SelectedPlaform.SS.Location.GNSS.GNSS gps;
        /// foreach (DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel c in DLS.SelectedPlaform.SS.Location.GNSS.Channel)
        /// {
        ///     Console.WriteLine("Channel {0}: Frequency={1}", c.ChannelIndex, c.Frequency); // Display the data for each channel
        /// }
        /// </code>
        /// You can also use direct array indexing to access a channel like this:
        /// <code>
        /// ch3 = DLS.SelectedPlaform.SS.Location.GNSS.GPS[2]; // Create a reference to channel 3
        /// ch3.PrintToDisplay(); // Display the details for this channel
        /// </code>
        /// </example>
        [ComVisible(false), Browsable(false)]		
        public Channel.Channel[] Channel
        {
            // Returns the internal array itself, not a copy, so callers can replace elements.
            get
            {
                return m_Channel;
            }
        }

        /// <summary>
        /// Provides access to the GPS dictionary
        /// </summary>
        /// <example>
        /// The following code will iterate through the list of GPS Constellation Satellites printing the frequency for each:
        /// <code>
        /// DLS.SelectedPlaform.SS.Location.GNSS.GNSS GNSS;
        /// foreach (DevelopmentLibraryServices.SS.Location.GNSS.GNSS.Constellation g in DLS.SelectedPlaform.SS.Location.GNSS.GPS)
        /// {
        ///     Console.WriteLine("Satellite {0}", c.SatelliteID); // Display the data for each satellite
        /// }
        /// </code>
        /// You can also use direct array indexing to access a a GPS satellite like this:
        /// <code>
        /// Satellite5 = DLS.SelectedPlaform..GNSS.GPS[5]; // Create a reference to Satellite ID 5
        /// Satellite5.PrintToDisplay(); // Display the details for this satellite
        /// </code>
        /// </example>
        [ComVisible(false), Browsable(false)]		
        public Constellation.Constellation[] GPS
        {
            // Returns the internal array itself, not a copy. It holds NUM_GPS_SAT elements,
            // indexed from 0.
            get
            {
                return m_GPS;
            }
        }

        /// <summary>
        /// Provides access to the GLONASS dictionary
        /// </summary>
        /// <example>
        /// The following code will iterate through the list of GLONASS Constellation Satellites printing the frequency for each:
        /// <code>
        /// DLS.SelectedPlaform.SS.Location.GNSS.GNSS GNSS;
        /// foreach (DevelopmentLibraryServices.SS.Location.GNSS.GNSS.GLONASSConstellation g in DLS.SelectedPlaform.SS.Location.GNSS.GLONASS)
        /// {
        ///     Console.WriteLine("Satellite {0}", g.SatelliteID); // Display the data for each satellite
        /// }
        /// </code>
        /// You can also use direct array indexing to access a GLONASS satellite like this:
        /// <code>
        /// Satellite5 = DLS.SelectedPlaform.SS.Location.GNSS.GLONASS[5]; // Create a reference to Satellite ID 5
        /// Satellite5.PrintToDisplay(); // Display the details for this satellite
        /// </code>
        /// </example>
        [ComVisible(false), Browsable(false)]		
        public Constellation.Constellation[] GLONASS
        {
            get
            {
                // Returns the internal array itself, not a copy. It holds NUM_GLONASS_SAT
                // elements, indexed from 0.
                return m_GLONASS;
            }
        }
        #endregion

        #region Constructor(s)
        
        /// <summary>
        /// Not serialized, so a deserialized GNSS has a null DLSRef, and Commit would throw a
        /// NullReferenceException until it is set again.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        #endregion


        #region Private fields
        //Variables
        private int m_satellitecount;
        /// <summary>
        /// Only declared here; this class never assigns or reads it.
        /// </summary>
        private string m_CurrentScenario;
        private string m_CurrentUmtFile;

        //Milestone D
        private Channel.Channel[] m_Channel;

        private Constellation.Constellation[] m_GPS;
        private Constellation.Constellation[] m_GLONASS;

        // Configuration commands
        private ConfigureLoadScenarioFile m_ConfigureScenarioLoadFile;
        private ConfigureLoadImuFile m_ConfigureLoadImuFile;
        private ConfigureLoadUmtFile m_ConfigureLoadUmtFile;
        private ConfigureSetAllSatellitePowerLevel m_ConfigureSetAllSatellitePowerLevel;
        private ConfigureSetAllSatellitePowerLevelOffset m_ConfigureSetAllSatellitePowerLevelOffset;
        private ConfigureSetAllSatelliteStatusAndMultipathIndex m_ConfigureSetAllSatelliteStatusAndMultipathIndex;
        private ConfigureSetDateTimeAndDuration m_ConfigureSetDateTimeAndDuration;
        private ConfigureSetLocation m_ConfigureSetLocation;

        // Query Commands
        private GetVehicleSpeed m_GetVehicleSpeed;

        // Execute commands
        private InitiateDisableGNSSFile m_InitiateDisableGNSSFile;
        private InitiateEnableGPB m_InitiateEnableGPB;
        private InitiateEnableGNSSFile m_InitiateEnableGNSSFile;
        private InitiateEndScenario m_InitiateEndScenario;
        private InitiatePauseScenario m_InitiatePauseScenario;
        private InitiateStartScenario m_InitiateStartScenario;
        private InitiateEnablePosappDummyMode m_InitiateEnablePosappDummyMode;
        private InitiateDisableGPB m_InitiateDisableGPB;

        private ConfigureSetSatellitePowerLevel m_ConfigureSetSatellitePowerLevel;
        private ConfigureLoadYumaFile m_ConfigureLoadYumaFile;
        private ConfigureGPSAssistanceData m_ConfigureGPSAssistanceData;

        private GetIsScenarioRunning m_GetIsScenarioRunning;

        #endregion

        #region Public Properties

        /// <summary>
        /// Configures the ConfigureLoadScenarioFile parameters
        /// </summary>
        /// <see cref="ConfigureLoadScenarioFile" />
        public ConfigureLoadScenarioFile ConfigureScenarioLoadFile
        {
            get { return m_ConfigureScenarioLoadFile; }
        }

        /// <summary>
        /// Configures the ConfigureLoadSimulationFile parameters
        /// </summary>
        /// <see cref="ConfigureLoadImuFile" />
        public ConfigureLoadImuFile ConfigureLoadImuFile
        {
            get { return m_ConfigureLoadImuFile; }
        }

        /// <summary>
        /// Configure the ConfigureLoadUmtFile parameters
        /// </summary>
        /// <see cref="ConfigureLoadUmtFile" />
        public ConfigureLoadUmtFile ConfigureLoadUmtFile
        {
            get { return m_ConfigureLoadUmtFile; }
        }

        /// <summary>
        /// Configure the ConfigureSetAllSattelitePowerLevel parameters
        /// </summary>
        /// <see cref="ConfigureSetAllSatellitePowerLevel" />
        public ConfigureSetAllSatellitePowerLevel ConfigureSetAllSatellitePowerLevel
        {
            get { return m_ConfigureSetAllSatellitePowerLevel; }
        }
        /// <summary>
        /// Configure the LoadYumaFile parameters
        /// </summary>
        /// <see cref="ConfigureLoadYumaFile" />
        public ConfigureLoadYumaFile ConfigureLoadYumaFile
        {
            get { return m_ConfigureLoadYumaFile; }
        }


        /// <summary>
        /// Configure the ConfigureSetAllSatellitePowerLevelsOffset parameters
        /// </summary>
        /// <see cref="ConfigureSetAllSatellitePowerLevelOffset" />
        public ConfigureSetAllSatellitePowerLevelOffset ConfigureSetAllSatellitePowerLevelOffset
        {
            get { return m_ConfigureSetAllSatellitePowerLevelOffset; }
        }

        /// <summary>
        /// Configure the ConfigureSetAllSatellitesStatus Parameters
        /// </summary>
        /// <see cref="ConfigureSetAllSatelliteStatusAndMultipathIndex" />
        public ConfigureSetAllSatelliteStatusAndMultipathIndex ConfigureSetAllSatelliteStatusAndMultipathIndex
        {
            get { return m_ConfigureSetAllSatelliteStatusAndMultipathIndex; }
        }

        /// <summary>
        /// Configure the SetDateTime and Duration Parameters
        /// </summary>
        /// <see cref="ConfigureSetDateTimeAndDuration" />
        public ConfigureSetDateTimeAndDuration ConfigureSetDateTimeAndDuration
        {
            get { return m_ConfigureSetDateTimeAndDuration; }
        }

        /// <summary>
        /// Configure the ConfigureSetSatellitePowerLevel Parameters
        /// </summary>
        /// <see cref="ConfigureSetSatellitePowerLevel" />
        public ConfigureSetSatellitePowerLevel ConfigureSetSatellitePowerLevel
        {
            get { return m_ConfigureSetSatellitePowerLevel; }
        }

        /// <summary>
        /// Configure the ConfigureSetLocation parameters
        /// </summary>
        /// <see cref="ConfigureSetLocation" />
        public ConfigureSetLocation ConfigureSetLocation
        {
            get { return m_ConfigureSetLocation; }
        }

        /// <summary>
        /// Configure the GetVehicleSpeed parameters
        /// </summary>
        /// <see cref="GetVehicleSpeed" />
        public GetVehicleSpeed GetVehicleSpeed
        {
            get { return m_GetVehicleSpeed; }
        }

        /// <summary>
        /// Configure the InitiateDisableGNSSFile parameters
        /// </summary>
        /// <see cref="InitiateDisableGNSSFile" />
        public InitiateDisableGNSSFile InitiateDisableGNSSFile
        {
            get { return m_InitiateDisableGNSSFile; }
        }

        /// <summary>
        /// Configures the InitiateEnableGPB parameters
        /// </summary>
        /// <see cref="InitiateEnableGPB" />
        public InitiateEnableGPB InitiateEnableGPB
        {
            get { return m_InitiateEnableGPB; }
        }

        /// <summary>
        /// Configures the InitiateDisablePGB parameters
        /// </summary>
        /// <see cref="InitiateDisableGPB" />
        public InitiateDisableGPB InitiateDisableGPB
        {
            get { return m_InitiateDisableGPB; }
        }

        /// <summary>
        /// Configure the IntiateEnableGNSSFile parameters
        /// </summary>
        /// <see cref="InitiateEnableGNSSFile" />
        public InitiateEnableGNSSFile InitiateEnableGNSSFile
        {
            get { return m_InitiateEnableGNSSFile; }
        }

        /// <summary>
        /// Configure the InitiateEndScenario parameters
        /// </summary>
        /// <see cref="InitiateEndScenario" />
        public InitiateEndScenario InitiateEndScenario
        {
            get { return m_InitiateEndScenario; }
        }

        /// <summary>
        /// Configure the InitiatePauseScenario parameters
        /// </summary>
        /// <see cref="InitiatePauseScenario" />
        public InitiatePauseScenario InitiatePauseScenario
        {
            get { return m_InitiatePauseScenario; }
        }

        /// <summary>
        /// Configure the InitiateStartScenario parameters
        /// </summary>
        /// <see cref="InitiateStartScenario" />
        public InitiateStartScenario InitiateStartScenario
        {
            get { return m_InitiateStartScenario; }
        }

        /// <summary>
        /// Configures the InitiateEnablePosappDummyMode parameters
        /// </summary>
        /// <see cref="InitiateEnablePosappDummyMode" />
        public InitiateEnablePosappDummyMode InitiateEnablePosappDummyMode
        {
            get { return m_InitiateEnablePosappDummyMode; }
        }

        /// <summary>
        /// Configure the GPS Assistance Data Parameters
        /// </summary>
        /// <see cref="ConfigureGPSAssistanceData" />
        public ConfigureGPSAssistanceData ConfigureGPSAssistanceData
        {
            get { return m_ConfigureGPSAssistanceData; }
        }

        /// <summary>
        /// Configures the GetIsScenarioRunning parameters
        /// </summary>
        /// <see cref="GetIsScenarioRunning" />
        public GetIsScenarioRunning GetIsScenarioRunning
        {
            get { return m_GetIsScenarioRunning; }
        }

        #endregion

        #region Class IDictionary Constructors


        /// <summary>
        /// A Dictionary of the Channels
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class GNSSChannel : IDictionary<int, Channel.Channel>
        {
            private GNSS m_GNSSChannel;

            /// <summary>
            ///  Parameterized constructor to initialize GNSS Class
            /// </summary>
            /// <param name="Gnsse"></param>
            public GNSSChannel(GNSS Gnsse)
            {
                this.m_GNSSChannel = Gnsse;
            }

            /// <see cref="Channel" />
            [DispId(0)]
            public Channel.Channel this[int index]
            {
                // The index is zero-based into the array: valid values are 0 to NUM_CHANNELS - 1
                // (0 to 24). Anything else throws IndexOutOfRangeException from the array rather
                // than a dictionary KeyNotFoundException.
                get { return m_GNSSChannel.m_Channel[index]; }
            }

            /// <see cref="System.Collections.IEnumerable" />
            public System.Collections.IEnumerator GetEnumerator()
            {
                // Enumerates the live array, so changes to the channels show up during iteration.
                return new Enumerator<Channel.Channel>(m_GNSSChannel.m_Channel);
            }
            /// <see cref="Channel" />
            public int Count
            {
                get
                {
                    // Count is the length of the channel array.
                    return m_GNSSChannel.m_Channel.Length;
                }
                set
                {
                    // Writes the counter shared with the GPS and GLONASS dictionaries.
                    m_GNSSChannel.m_satellitecount = value;
                }
            }

        }

       /// <summary>
        /// A Dictionary of the GPS Constellation Satellites
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class GNSSGPSConstellation : IDictionary<int, Constellation.Constellation>
        {
            private GNSS m_GNSSGPSConstellation;

            /// <summary>
            ///  Parameterized constructor to initialize GNSS Class
            /// </summary>
            /// <param name="Gnsse"></param>
            public GNSSGPSConstellation(GNSS Gnsse)
            {
                this.m_GNSSGPSConstellation = Gnsse;
            }

            /// <see cref="Constellation" />
            [DispId(0)]
            public Constellation.Constellation this[int index]
            {
                // The index is zero-based: 0 to NUM_GPS_SAT - 1 (0 to 32), and element i was built
                // with index i.
                get { return m_GNSSGPSConstellation.m_GPS[index]; }
            }

            /// <see cref="System.Collections.IEnumerable" />
            public System.Collections.IEnumerator GetEnumerator()
            {
                return new Enumerator<Constellation.Constellation>(m_GNSSGPSConstellation.m_GPS);
            }
            /// <see cref="Constellation" />
            public int Count
            {
                get
                {
                    // Count is the length of the GPS array.
                    return m_GNSSGPSConstellation.m_GPS.Length;
                }
                set
                {
                    // Writes the counter shared with the channel and GLONASS dictionaries.
                    m_GNSSGPSConstellation.m_satellitecount = value;
                }
            }

        }

        /// <summary>
        /// A Dictionary of the GLONASS Constellation Satellites
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class GNSSGLONASSConstellation : IDictionary<int, Constellation.Constellation>
        {
            private GNSS m_GNSSGLONASSConstellation;

            /// <summary>
            ///  Parameterized constructor to initialize GNSS Class
            /// </summary>
            /// <param name="Gnsse"></param>
            public GNSSGLONASSConstellation(GNSS Gnsse)
            {
                this.m_GNSSGLONASSConstellation = Gnsse;
            }

            /// <see cref="Constellation" />
            [DispId(0)]
            public Constellation.Constellation this[int index]
            {
                // The index is zero-based: 0 to NUM_GLONASS_SAT - 1 (0 to 24).
                get { return m_GNSSGLONASSConstellation.m_GLONASS[index]; }
            }

            /// <see cref="System.Collections.IEnumerable" />
            public System.Collections.IEnumerator GetEnumerator()
            {
                return new Enumerator<Constellation.Constellation>(m_GNSSGLONASSConstellation.m_GLONASS);
            }
            /// <see cref="Constellation" />
            public int Count
            {
                get
                {
                    // Count is the length of the GLONASS array.
                    return m_GNSSGLONASSConstellation.m_GLONASS.Length;
                }
                set
                {
                    // Writes the counter shared with the channel and GPS dictionaries.
                    m_GNSSGLONASSConstellation.m_satellitecount = value;
                }
            }

        }
        #endregion
        #region Class EnumType

        /// <summary>
        /// Supported GNSS Simulator types.
        /// @V4
        /// </summary>
        private enum GNSSSimulatorType
        {
            /// <summary>
            /// The values are explicit, so the numbers stay fixed when members are reordered.
            /// </summary>
            GSS6560 = 0,
            GSS8000 = 1,
            GSS6700 = 2,
            Unknown = 3
        }

        /// <summary>
        /// Supported Vehicle Types.
        /// @E2010v2
        /// </summary>
        private enum VehicleType
        {
            /// <summary>
            /// The values are explicit: the reference receiver is 0 and the mobile station is 1.
            /// </summary>
            VEHICLE_REFERENCE_RECEIVER = 0,
            VEHICLE_MOBILE_STATION = 1,
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for GNSS
        /// </summary>
        /// <param name="instance">DLSMain object</param>
        public GNSS(DLSMain instance)
        {
            // The exception is held and rethrown after the catch so the trace is written first.
            // The caller then always sees a DLSException whose InnerException is the original
            // error.
            Exception error = null;
            try
            {
                // Set before the sub-objects are created, since each of them is given this
                // reference.
                DLSRef = instance;

                #region Create the config sub-objects now
                //Creating the config sub-objects

                m_ConfigureLoadImuFile = new ConfigureLoadImuFile(DLSRef);
                m_ConfigureLoadUmtFile = new ConfigureLoadUmtFile(DLSRef);
                m_ConfigureScenarioLoadFile = new ConfigureLoadScenarioFile(DLSRef);
                m_ConfigureSetAllSatellitePowerLevel = new ConfigureSetAllSatellitePowerLevel(DLSRef);
                m_ConfigureSetAllSatellitePowerLevelOffset = new ConfigureSetAllSatellitePowerLevelOffset(DLSRef);
                m_ConfigureSetAllSatelliteStatusAndMultipathIndex = new ConfigureSetAllSatelliteStatusAndMultipathIndex(DLSRef);
                m_ConfigureSetDateTimeAndDuration = new ConfigureSetDateTimeAndDuration(DLSRef);
                m_ConfigureSetLocation = new ConfigureSetLocation(DLSRef);

                //Get Commands
                m_GetVehicleSpeed = new GetVehicleSpeed(DLSRef);

                //Execute Commands
                m_InitiateDisableGNSSFile = new InitiateDisableGNSSFile(DLSRef);
                m_InitiateEnableGPB = new InitiateEnableGPB(DLSRef);
                m_InitiateEnableGNSSFile = new InitiateEnableGNSSFile(DLSRef);
                m_InitiateEndScenario = new InitiateEndScenario(DLSRef);
                m_InitiatePauseScenario = new InitiatePauseScenario(DLSRef);
                m_InitiateStartScenario = new InitiateStartScenario(DLSRef);
                m_InitiateEnablePosappDummyMode = new InitiateEnablePosappDummyMode(DLSRef);
                m_InitiateDisableGPB = new InitiateDisableGPB(DLSRef);

                //Miroria E2010
                m_ConfigureSetSatellitePowerLevel = new ConfigureSetSatellitePowerLevel(DLSRef);
                m_ConfigureLoadYumaFile = new ConfigureLoadYumaFile(DLSRef);
                m_ConfigureGPSAssistanceData = new ConfigureGPSAssistanceData(DLSRef);
                m_GetIsScenarioRunning = new GetIsScenarioRunning( DLSRef);

                //Milestone D
                this.m_Channel = new Channel.Channel[NUM_CHANNELS];
                // The short loop index matches the short index that Channel takes; element i is
                // built with index i, so array position and channel index always agree.
                for (short i = 0; i < NUM_CHANNELS; i++)
                {
                    this.m_Channel[i] = new Channel.Channel(this, i);
                }

                // GPS and GLONASS satellites share the Constellation type; they are told apart
                // only by which array holds them, and both arrays restart their indices at 0.
                this.m_GPS = new Constellation.Constellation[NUM_GPS_SAT];
                for (short i = 0; i < NUM_GPS_SAT; i++)
                {
                    this.m_GPS[i] = new Constellation.Constellation(this, i);
                }

                // GLONASS holds 25 satellites, the same size as the channel array but a separate
                // array.
                this.m_GLONASS = new Constellation.Constellation[NUM_GLONASS_SAT];
                for (short i = 0; i < NUM_GLONASS_SAT; i++)
                {
                    this.m_GLONASS[i] = new Constellation.Constellation(this, i);
                }
                #endregion

                //Call the function to initialize the variables
                InitializeVars();

            }
            catch (Exception ge)
            {
                error = ge;
                // The trace message carries no detail; the detail travels in the rethrown
                // exception.
                DLSMain.InstrumentAPITrace("GNSS Engine Initialization Error");
            }

            if (error != null)
            {
                // Any failure in a sub-object constructor or in InitializeVars ends up here. The
                // GNSS object is then never returned, even though some fields may already be set.
                throw new DLSException("GNSS Engine Initialization Failed. Error: " + error.Message, error);
            }


        }

        #endregion

        /// <summary>
        /// Resets the internal variables
        /// </summary>
        protected override void InitializeVars()
        {
            // Only writes a trace; none of the fields are reset here.
            DLSMain.InstrumentAPITrace("GNSS Engine Initializing");
        }

        /// <summary>
        /// Commits the parameters to the remote instrument
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // Starts as DLS_ERROR so that a system without the simulator reports an error instead
            // of a silent success, and nothing is sent to the instrument.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            // Checked before the cast below, so the B-series cast is only attempted on a test
            // drive system.
            if (this.DLSRef.IsTestDriveSystem())
            {
                // Only a 8100 B-series test drive system with a SimGen instrument reaches
                // base.Commit(); otherwise the result stays DLS_ERROR. The cast assumes the
                // selected platform is C8100_BSeries whenever IsTestDriveSystem() is true; any
                // other platform type throws InvalidCastException here.
                if (((Platforms.C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.SimGen])
                {
                    result = base.Commit();
                }
            }
            return result;
        }

        #region Validation Checks
        /// <summary>
        /// Function to check validity of satellite status: Healthy and usable
        /// </summary>
        /// <param name="iStatus"></param>
        internal bool RangeCheckSatelliteStatus(short iStatus)
        {
            // Only 0 and 1 are accepted. Any other short value, including negatives, returns
            // false.
            if (iStatus == 0 || iStatus == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Function to check validity of the power level of a satellite
        /// </summary>
        /// <param name="PowerLevel"></param>
        internal bool RangeCheckPowerLevel(double PowerLevel)
        {
            // The accepted range is -175.0 to -75.0 inclusive. For example, -75.0 passes and -74.9
            // fails. NaN passes, because both comparisons with NaN are false.
            if (PowerLevel < -175.0 || PowerLevel > -75.0)
                return false;
            else
                return true;
        }
        #endregion
    }
}
