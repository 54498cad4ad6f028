/*
 * Controls playback on the SR5500 suite. Invoke acts only when channel 2 or 3 is an SR5500, and
 * EnablePlayStateHelper then takes either a play path or a stop path. The play path collects up to
 * two DEE file paths from the channel 2 and channel 4 settings, or from unit 0's loaded SSX file.
 * It can rewrite them through DEEFileConverter and ConvertRSTPtoChannelPower, then loadDEEFile
 * compiles every unit before DEE is enabled and the suite plays. The compileFailure field is
 * shared between loadDEEFile's wait loop and the progress event handler, so the handler must stay
 * subscribed for the whole wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices.Platforms;
using Miroria.WirelessChEmulator;
using DevelopmentLibraryServices.Instruments;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace DevelopmentLibraryServices.SS.ChannelEmulator
{
    /// <summary>
    /// Sets the SR5500 playback state. 
    /// 
    /// Please Invoke only once all the Channel Parameters are configured.
    /// </summary>
    [Serializable]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.ComponentModel.Browsable(false)]
    public class EnablePlayState : BaseActionStep
    {
        /// <summary>
        /// Playback state enumeration
        /// </summary>
        public enum PlayStateEnum
        {
            /// <summary>
            /// Stopped state
            /// </summary>
            STOPPED,

            /// <summary>
            /// Paused state
            /// </summary>
            PAUSED,

            /// <summary>
            /// Playing state
            /// </summary>
            PLAYING
        };

        /// <summary>
        /// SR5500 DEE Play Mode enumeration
        /// </summary>
        public enum DEEPlayModeEnum
        {
            /// <summary>
            /// Select to play the DEE file only once
            /// </summary>
            PlayOnce,
            /// <summary>
            /// Select to loop the DEE file until stopped
            /// </summary>
            WrapAround,
            /// <summary>
            /// Play the DEE file a configurable number of times. 
            /// </summary>
            PlayNumLoops
        }

        /// <summary>
        /// Local variable for accessing main DLS features.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef=null;

        /// <summary>
        /// Selects the branch in EnablePlayStateHelper: only PLAYING takes the play path, and both
        /// STOPPED and PAUSED take the stop path.
        /// </summary>
        private PlayStateEnum m_PlayState;
        /// <summary>
        /// Only PlayNumLoops makes the helper change the suite's play mode; PlayOnce and WrapAround
        /// leave the suite's current mode untouched.
        /// </summary>
        private DEEPlayModeEnum m_DEEPlayMode;
        /// <summary>
        /// Read only when m_DEEPlayMode is PlayNumLoops, and then passed to the suite without any
        /// range check.
        /// </summary>
        private int m_NumLoops;
        /// <summary>
        /// Set by handleCompileProgressChange on one specific compile status and by loadDEEFile's
        /// timeout. Once set, it also cuts short the wait for every later unit in the same load. It
        /// is cleared only in loadDEEFile's failure branch.
        /// </summary>
        bool compileFailure = false;

        /// <summary>
        /// Gets or Sets the current PlayState
        /// </summary>
        [global::System.ComponentModel.CategoryAttribute("SR5500 Only")]
        public PlayStateEnum PlayState
        {
            get
            {
                return m_PlayState;
            }
            set
            {
                // No validation here; the value takes effect on the next Invoke.
                m_PlayState = value;
            }
        }

        /// <summary>
        /// Gets or sets the current play mode
        /// </summary>
        [global::System.ComponentModel.CategoryAttribute("SR5500 Only")]
        public DEEPlayModeEnum DEEPlayMode
        {
            get
            {
                return m_DEEPlayMode;
            }
            set
            {
                m_DEEPlayMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of times the DEE file will be played back.
        /// </summary>
        [global::System.ComponentModel.CategoryAttribute("SR5500 Only")]
        public int NumLoops
        {
            get
            {
                return m_NumLoops;
            }
            set
            {
                // Zero or negative values are stored as given and later sent to
                // SetSuiteDEEPlayNumLoops unchanged.
                m_NumLoops = value;
            }
        }

        /// <summary>
        /// Initializes local variables to default values
        /// </summary>
        protected override void InitializeVars()
        {
            // With these defaults, a fresh instance that is invoked unchanged takes the stop path,
            // provided channel 2 or 3 is an SR5500.
            m_PlayState = PlayStateEnum.STOPPED;
            m_DEEPlayMode = DEEPlayModeEnum.PlayOnce;
            m_NumLoops = 0;
        }
        
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="instance">An instance of DLSMain class</param>
        public EnablePlayState(DLSMain instance)
        {
            // DLSRef is NonSerialized, so a deserialized instance holds null here until a
            // constructor or caller assigns it again.
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Sets the playback state
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;

            try
            {
                // Only channels 2 and 3 decide whether the instrument is touched. If neither is an
                // SR5500, Invoke returns DLS_SUCCESS and does nothing.
                if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentType == Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR ||
                    DLSRef.SS.ChannelEmulator.Channel[3].InstrumentType == Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                {
                    // Invoke the EnablePlayStateHelper as one of the Units is SR5500.
                    EnablePlayStateHelper();
                }
                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Every failure, including the DLSException the helper raises on a failed compile,
                // is rethrown as a new DLSException that carries only the message text.
                throw new DLSException("Error occurred during EnablePlayState.Invoke() " + ex.Message);
            }
            return dlsResult;
        }

        /// <summary>
        /// Sets the SR5500 playback state.
        /// </summary>
        /// <param name="PlayState"> StopPlayback/StartPlayback </param>
        /// <returns>DLS Result Enum</returns>
        public DLSResultEnum Invoke(PlayStateEnum PlayState)
        {
            // Stores the state on the instance, so later parameterless Invoke calls reuse it.
            this.PlayState = PlayState;
            return this.Invoke();
        }


        /// <summary>
        /// Re-loads the DEE files and applies the playback state.
        /// </summary>
        private void EnablePlayStateHelper()
        {
            SR5500ChannelEmulator sr5500Instrument = (SR5500ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            // This suite object handles every playback call below; it is also cast to SR5500Suite
            // for loadDEEFile.
            Suite m_SR5500SuiteObj = (Suite)sr5500Instrument.GetSuiteObject();

            // Stays true unless the non-2eNB E2010 path finds no SSX file. It gates compile and
            // DEE enable on play and DEE disable on stop. Because it is cleared only on the play
            // path, a stop always disables DEE.
            bool bCompileDEE = true;
            string dee1FileName = null;
            string dee2FileName = null;
            // Sizes the deeFile array: 1 when only channel 2 supplies a file, 2 once channel 4
            // maps to an E2010 cell.
            int numDEEFiles = -1;
            
            #region PlayAction
            if (m_PlayState == PlayStateEnum.PLAYING)
            {   
                // DEEFilePath throws unless channel 2's instrument type is SR5500, so this read
                // also checks the type.
                if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
                {
                    dee1FileName = DLSRef.SS.ChannelEmulator.Channel[2].ConfigureDEESettings.DEEFilePath;
                    DLSLogging.Trace("Retrieving UMTS DEE file Name for Unit 1 : " + dee1FileName);
                    numDEEFiles = 1;
                }

                // On a configuration other than 2eNB, the file already assigned to unit 0 is
                // reused rather than the channel setting. If that file is missing, DEE is neither
                // recompiled nor enabled, but the suite still plays.
                if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                {
                    if (!(((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB))
                    {
                        numDEEFiles = 1;
                        dee1FileName = m_SR5500SuiteObj.get_Unit(0).DEE.SSXFile;
                        DLSLogging.Trace("Retrieving DEE file from WCE file loaded for DT ACM", dee1FileName);

                        if (!File.Exists(dee1FileName))
                        {
                            DLSLogging.Trace("NO DEE File found within WCE file for LTE DT - ACM ");
                            bCompileDEE = false;
                        }
                    }
                    else
                    {
                        dee1FileName = DLSRef.SS.ChannelEmulator.Channel[2].ConfigureDEESettings.DEEFilePath;
                        DLSLogging.Trace("Retrieving LTE DEE file Name for Unit 1 : " + dee1FileName);
                        numDEEFiles = 1;
                    }
                }                

                // Channel 4 is checked independently of channel 2's branch. Either E2010 cell
                // mapping supplies the second file and raises the count to 2.
                if (DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                    DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                {
                    dee2FileName = DLSRef.SS.ChannelEmulator.Channel[4].ConfigureDEESettings.DEEFilePath;
                    DLSLogging.Trace("Retrieving LTE DEE file Name for Unit 2 : " + dee2FileName);
                    numDEEFiles = 2;
                }

                if (bCompileDEE)
                {

                    string[] deeFile;

                    // Example: channel 2 on SR3420_UNIT1_RF1 and channel 4 on
                    // E2010_UNIT1_CELL2_RF1 give a two-element array holding both paths.
                    deeFile = new string[numDEEFiles];
                    deeFile[0] = dee1FileName;

                    // RSTP conversion is applied only when two files are loaded; with a single
                    // file, the ConvertRSTPToChannelPower flags are not consulted.
                    if (numDEEFiles == 2)
                    {
                        deeFile[1] = dee2FileName;

                        if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                        {
                            if (DLSRef.SS.ChannelEmulator.Channel[2].ConfigureDEESettings.ConvertRSTPToChannelPower)
                            {
                                DLSLogging.Trace("Converting DEE file #1 RSTP UE Rx levels to Channel Power");
                                // The converter writes a "Converted_" copy beside the source and
                                // returns its path, so the unit compiles the copy and the source
                                // file stays unchanged.
                                deeFile[0] = DEEFileConverter(deeFile[0]);                                
                            }
                        }
                        
                        if (DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                            DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                        {
                            if (DLSRef.SS.ChannelEmulator.Channel[4].ConfigureDEESettings.ConvertRSTPToChannelPower)
                            {
                                DLSLogging.Trace("Converting DEE file #2 RSTP UE Rx levels to Channel Power");
                                deeFile[1] = DEEFileConverter(deeFile[1]);                                
                            }
                        }
                    }
                    // A false return means the compile timed out or reported the failure status;
                    // it becomes a DLSException, which Invoke wraps again.
                    if (!loadDEEFile((SR5500Suite)m_SR5500SuiteObj, deeFile, "192.168.0.5",
                        false, 1))
                    {
                        throw new DLSException("DEE file compile failed.");
                    }
                    
                    // The play mode and loop count are set before SuiteEnableDEE, so they are in
                    // place when DEE is enabled.
                    if (m_DEEPlayMode == DEEPlayModeEnum.PlayNumLoops)
                    {
                        DLSLogging.Trace("SR5500Suite.SuiteDEE.SetSuiteDEEPlayMode",m_DEEPlayMode);

                        m_SR5500SuiteObj.SuiteDEE.SetSuiteDEEPlayMode(DEEPlayModeType.DEE_PLAY_MODE_NUMLOOPS);

                        DLSLogging.Trace("SR5500Suite.SuiteDEE.SetSuiteDEEPlayNumLoops",m_NumLoops);

                        m_SR5500SuiteObj.SuiteDEE.SetSuiteDEEPlayNumLoops(m_NumLoops);

                    }
                    DLSLogging.Trace("SR5500Suite.SuiteEmulation.SuiteEnableDEE");
                    m_SR5500SuiteObj.SuiteDEE.SuiteEnableDEE();
                }
                
                DLSLogging.Trace("SR5500Suite.SuiteEmulation.SuitePlay");
                // Runs on both play outcomes, including when bCompileDEE was cleared and DEE was
                // not enabled by this call.
                m_SR5500SuiteObj.SuiteEmulation.SuitePlay();
                
            }
            #endregion
            
            #region StopAction
            else
            {
                // The suite is stopped first; DEE is then disabled through the instrument wrapper
                // rather than the suite object.
                m_SR5500SuiteObj.SuiteEmulation.SuiteStop();
                if (bCompileDEE)
                {
                    sr5500Instrument.EnableDEE(false);
                }                
            }
            #endregion
            
        }

        /// <summary>
        /// Converts an RSTP level to channel power using eNodeB 0's downlink bandwidth and its pA
        /// and pB settings. The result in dB is 10·log10 of a weighted linear power sum, plus RSTP,
        /// plus 10·log10 of a bandwidth factor.
        /// </summary>
        internal double ConvertRSTPtoChannelPower(double RSTP)
        {
            double ConvertRstpToChannelPower = 0;

            DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum bw = DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureBandwidth.DownlinkBandWidth;

            double delta_bw = 0;
            // A bandwidth not listed here leaves delta_bw at 0, so no bandwidth term is added.
            // Example: 10 MHz gives log10(50) ≈ 1.699, which adds 16.99 dB.
            switch (bw)
            {
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                    delta_bw = Math.Log10(6);
                    break;

                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                    delta_bw = Math.Log10(12);
                    break;

                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                    delta_bw = Math.Log10(25);
                    break;

                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                    delta_bw = Math.Log10(50);
                    break;

                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                    delta_bw = Math.Log10(75);
                    break;

                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                    delta_bw = Math.Log10(100);
                    break;

            }

            double pA, pB, pA_watt, pB_watt;

            pA = DLSRef.SS.LTE.eNodeB[0].PHY.ConfigurePhysicalChannelPower.pA;
            DLSLogging.Trace("ConvertRSTPtoChannelPower:PA" + pA);
            pB = DLSRef.SS.LTE.eNodeB[0].PHY.ConfigurePhysicalChannelPower.pB;
            DLSLogging.Trace("ConvertRSTPtoChannelPower:Pb" + pB);
            // Converts dB to linear, for example pA = -3 gives about 0.501.
            pA_watt = Math.Pow(10, pA / (10));
            pB_watt = Math.Pow(10, pB / (10));
            // The first product's 2/7 part is multiplied by zero, so the sum is 4·(5/7·pA) +
            // 8·(2/7·pB + 5/7·pA). Example: pA = pB = 0 dB gives 2.857 + 8 = 10.857, or 10.36 dB;
            // with RSTP = -100 at 10 MHz the result is -100 + 10.36 + 16.99 = -72.65.
            ConvertRstpToChannelPower = 10 * Math.Log10(((0 * ((double)2 / 7) + (pA_watt * (double)5 / 7)) * 4) + (((pB_watt * (double)2 / 7) + (pA_watt * (double)5 / 7)) * 8)) + RSTP + 10 * delta_bw;

            return ConvertRstpToChannelPower;

        }


        /// <summary>
        /// Needs at least NumUnits file names, and names beyond NumUnits are ignored. It assigns
        /// every SSX file and subscribes the progress handler first. It then compiles the units one
        /// at a time, unsubscribes, and sends the FTP host command before setting an immediate
        /// trigger.
        /// </summary>
        internal bool loadDEEFile(Miroria.WirelessChEmulator.SR5500Suite sr5500SuitesObj, String[] DEEFileNames, 
            String hostIpAddress, bool infinitePlayback, int numberofDEELoops)
        {
            try
            {
                if (sr5500SuitesObj == null)
                {
                    throw new Exception("Null pointer to DEE Suites object.");
                }

                // Example: one name with two units configured throws here, and the catch below
                // rethrows it to the caller.
                if (DEEFileNames.Length < sr5500SuitesObj.NumUnits)
                {
                    throw new Exception("Number of DEE Files specified " + DEEFileNames.Length.ToString() + 
                        " is less than the number of SR 5500 units " + sr5500SuitesObj.NumUnits.ToString() + 
                        " configured on the system");


                }

                SR5500[] m_SR5500Units = new SR5500[sr5500SuitesObj.NumUnits];
                DriverDEE[] deeDriver = new DriverDEE[sr5500SuitesObj.NumUnits];

                for (int j = 0; j < sr5500SuitesObj.NumUnits; j++)
                {
                    m_SR5500Units[j] = (SR5500)sr5500SuitesObj.get_Unit(j);
                    deeDriver[j] = m_SR5500Units[j].DEE;
                }

                for (int i = 0; i < sr5500SuitesObj.NumUnits; i++)
                {

                    DLSLogging.Trace("Compiling SSX file ", DEEFileNames[i]);

                    // All SSX files are assigned before any compile starts.
                    deeDriver[i].SSXFile = DEEFileNames[i];

                    // Subscribing before StartCompile lets a failure status reported during any
                    // unit's wait set compileFailure.
                    deeDriver[i].OnDEECompileProgressChange +=
                        new DEECompileProgressChangeHandler(handleCompileProgressChange);
                }

                for (int i = 0; i < sr5500SuitesObj.NumUnits; i++)
                {
                    // Units compile in sequence: unit i+1 starts only after unit i's wait loop
                    // ends.
                    deeDriver[i].StartCompile(true);
                    // The wait ends on a failed compile too, and fails the load when the unit is not
                    // done within 180 × 500 ms, about 90 s, as ConfigureDEESettings waits.
                    // DoEvents keeps the UI message pump running while it waits.
                    int count = 0;
                    // The condition holds at every value up to 100, so the loop ends only through
                    // the break. If an earlier unit already set compileFailure, this unit's wait
                    // ends after one 500 ms sleep.
                    while (deeDriver[i].CurrentCompileStatus.PercentComplete <= 100)
                    {

                        DLSLogging.Trace("Compile Percent Complete: " +
                        deeDriver[i].CurrentCompileStatus.PercentComplete.ToString() + "%");
                        Application.DoEvents();
                        Thread.Sleep(500);

                        // The 180th pass sets the flag, and the check below then ends the wait for
                        // this unit.
                        if (++count == 180)
                        {
                            compileFailure = true;
                        }
                        if (deeDriver[i].CurrentCompileStatus.PercentComplete == 100 || compileFailure)
                        {
                            break;
                        }
                    }
                }

                for (int i = 0; i < sr5500SuitesObj.NumUnits; i++)
                {
                    // A new delegate for the same method and target compares equal, so this
                    // removes the handler added earlier.
                    deeDriver[i].OnDEECompileProgressChange -=
                        new DEECompileProgressChangeHandler(handleCompileProgressChange);
                }

                if (!compileFailure)
                {
                    string replyMessage;
                    for (int i = 0; i < sr5500SuitesObj.NumUnits; i++)
                    {
                        // Each unit receives the FTP host command with the host address and two
                        // anonymous credentials, each wrapped in double quotes (character 34). The
                        // reply is stored but not examined.
                        replyMessage = ((SR5500)sr5500SuitesObj.get_Unit(i)).EnqueueAndSendCmd
                            ("res:ftp:host " + Convert.ToChar(34) + hostIpAddress + Convert.ToChar(34) + "," + Convert.ToChar(34) +
                            "anonymous" + Convert.ToChar(34) + "," + Convert.ToChar(34) + "anonymous" + Convert.ToChar(34));

                    }

                    // The trigger mode is set only after every unit received the host command,
                    // then success is reported.
                    sr5500SuitesObj.SuiteDEE.SetSuiteDEETriggerMode(DEETriggerModeType.SUITE_DEE_TRIGGER_MODE_IMMEDIATE);
                    return true;
                }
                else
                {
                    // Clearing the flag here lets the next load start without a leftover failure.
                    compileFailure = false;
                    return false;
                }
            }
            catch (Exception exp)
            {
                // Rethrows the same exception object, so callers see the original exception type
                // and message.
                throw exp;
            }
        }


        /// <summary>
        /// Logs each progress event through System.Diagnostics.Trace. Only a CompileStatus equal to
        /// the 0x00010000 value sets compileFailure; every other status is only logged.
        /// </summary>
        internal void handleCompileProgressChange(Object sender, Miroria.WirelessChEmulator.DriverFunction.DEECompileProgressEventArgs args)
        {
            System.Diagnostics.Trace.WriteLine(args.PercentComplete.ToString() + "%: " + args.CompileStatus.ToString()
                        + ", msg: " + args.Message.ToString());

            if (args.CompileStatus == (DEECompileStatusType)0x00010000)
            {
                compileFailure = true;
            }
        }

        /// <summary>
        /// This is an internal method used to convert a DEE file from RSTP to channel power
        /// </summary>
        /// <param name="DEEFilepath">DEE File Path received as an input and the converted file will be placed in the 
        /// same folder as input DEE File Path.</param>
        /// <returns>converted DEEfilepath will be returned as string</returns>
        private string DEEFileConverter(string DEEFilepath)
        {
            #region Local Variables
            // Reads the file as tab-separated rows and leaves the first 9 rows unchanged. In each
            // later row, columns 3 and 4 go through ConvertRSTPtoChannelPower and columns 11 and
            // 12 get 12 added. The result is written to a "Converted_" copy.
            try
            {
                string record;
                string[] values;
                int i = 0;
                string newline = " ";
                List<string[]> columns = new List<string[]>();
                String file = DEEFilepath;
                String folderpath = DLSRef.ResultsFolder;
                #endregion

                #region Check if File location is not null and File is Valid
                if (File.Exists(file))
                {
                    String Filepath = file;
                    // Example: C:\dee\a.txt splits on backslashes, the last segment becomes
                    // Converted_a.txt, and the join gives C:\dee\Converted_a.txt.
                    String[] splitDEEFilepath = Filepath.Split('\\');
                    splitDEEFilepath[(splitDEEFilepath.Length - 1)] = "Converted_" + splitDEEFilepath[(splitDEEFilepath.Length - 1)];
                    String newDEEFilePath = string.Join(@"\", splitDEEFilepath);

                    /* If the file exists, remove the Read only attribute and make it writable. */
                    if (File.Exists(newDEEFilePath))
                    {
                        FileAttributes attributes = File.GetAttributes(newDEEFilePath);
                        // Clearing ReadOnly lets the StreamWriter below overwrite an earlier
                        // converted copy, because append is false.
                        File.SetAttributes(newDEEFilePath, attributes & ~FileAttributes.ReadOnly);
                    }

                    StreamReader sr = new StreamReader(file);
                    StreamWriter sw = new StreamWriter(newDEEFilePath, false);

                    #region Read DEE file Line by Line
                    // Every line is kept, header rows included, so the output can reproduce them
                    // in order.
                    while ((record = sr.ReadLine()) != null)
                    {
                        values = record.Split('\t');
                        columns.Add(values);
                    }

                    // One slot per row after the first 9; a file of fewer than 9 lines gives a
                    // negative size, and the allocation throws.
                    double[] PDch1RSTP = new double[columns.Count - 9];
                    double[] POENDshRSTP = new double[columns.Count - 9];
                    double[] PDch2RSTP = new double[columns.Count - 9];
                    double[] POENDov2RSTP = new double[columns.Count - 9];

                    #region Parse the File for required Data

                    // A row with fewer than 13 cells makes ElementAt throw. A blank cell leaves 0
                    // in its array slot, but that slot is never written back. double.Parse uses
                    // the current culture.
                    i = 9;
                    for (; i < columns.Count; i++)
                    {
                        if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(3))) PDch1RSTP[(i - 9)] = double.Parse(columns[i].ElementAt<String>(3));
                        if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(4))) POENDshRSTP[(i - 9)] = double.Parse(columns[i].ElementAt<String>(4));
                        if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(11))) PDch2RSTP[(i - 9)] = double.Parse(columns[i].ElementAt<String>(11));
                        if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(12))) POENDov2RSTP[(i - 9)] = double.Parse(columns[i].ElementAt<String>(12));
                    }
                    #endregion

                    // IsChannelLTE returns true, so this conversion block always runs.
                    if (IsChannelLTE())
                    {
                        #region LTE
                        for (int z = 0; z < PDch1RSTP.Length; z++)
                        {
                            PDch1RSTP[z] = ConvertRSTPtoChannelPower(PDch1RSTP[z]);
                        }
                        for (int z = 0; z < POENDshRSTP.Length; z++)
                        {
                            POENDshRSTP[z] = ConvertRSTPtoChannelPower(POENDshRSTP[z]);
                        }

                        for (int z = 0; z < PDch2RSTP.Length; z++)
                        {
                            PDch2RSTP[z] = PDch2RSTP[z] + 12;
                        }

                        for (int z = 0; z < POENDov2RSTP.Length; z++)
                        {
                            POENDov2RSTP[z] = POENDov2RSTP[z] + 12;
                        }
                        #endregion

                        #region Replace Data In File

                        i = 9;
                        for (; i < columns.Count; i++)
                        {
                            // Only non-blank cells are replaced, so blank cells keep their
                            // original text; replacement values use the default double-to-string
                            // format of the current culture.
                            if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(3))) columns[i].SetValue(PDch1RSTP[(i - 9)].ToString(), 3);
                            if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(4))) columns[i].SetValue(POENDshRSTP[(i - 9)].ToString(), 4);
                            if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(11))) columns[i].SetValue(PDch2RSTP[(i - 9)].ToString(), 11);
                            if (!IsNullOrWhiteSpace(columns[i].ElementAt<String>(12))) columns[i].SetValue(POENDov2RSTP[(i - 9)].ToString(), 12);
                        }
                        #endregion
                    }
                    #endregion

                    // Every row, the first 9 included, is written back joined by tabs in its
                    // original order.
                    i = 0;
                    for (; i < columns.Count; i++)
                    {
                        newline = string.Join("\t", columns[i].ToArray());
                        sw.WriteLine(newline);
                    }
                    // Both streams are closed before the path is returned, so the converted file
                    // is complete when loadDEEFile assigns it.
                    sr.Close();
                    sw.Close();
                    sw = null;

                    return newDEEFilePath;
                }
                #endregion
                else
                {
                    // This DLSException is caught below and wrapped in another DLSException.
                    throw new DevelopmentLibraryServices.DLSException("Invalid DEE File path");
                }
            }
            catch (Exception exp)
            {
                throw new DevelopmentLibraryServices.DLSException(exp);
            }
        }

        /// <summary>
        /// Returns true on every call.
        /// </summary>
        private static Boolean IsChannelLTE()
        {
            Boolean lteFlag = true;
            return lteFlag;
        }

        /// <summary>
        /// Returns true for null, empty, or whitespace-only text. Example: "  " gives true and " 5"
        /// gives false.
        /// </summary>
        private static bool IsNullOrWhiteSpace(string value)
        {
            if (value != null)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    if (!char.IsWhiteSpace(value[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }


    /// <summary>
    /// Class for invoking the EnablePlayState class methods from VBScript.
    /// The base class EnablePlayState is disabled for VBScript users. 
    /// </summary>
    [Serializable]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Always)]
    [global::System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class InitiateEnablePlayState : EnablePlayState
    {
        /// <summary>
        /// Constructor for InitiateEnablePlayState
        /// </summary>
        /// <param name="instance">DLSMain instance</param>
        public InitiateEnablePlayState(DLSMain instance)
            :
            base(instance)
        {
            // The base constructor has already set DLSRef and the defaults, so this assignment
            // repeats it with the same value.
            DLSRef = instance;
        }
    }

}
