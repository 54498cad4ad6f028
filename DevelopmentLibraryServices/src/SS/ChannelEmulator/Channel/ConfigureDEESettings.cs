using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Platforms;
using Miroria.WirelessChEmulator;
using DevelopmentLibraryServices.Instruments;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace DevelopmentLibraryServices.SS.ChannelEmulator.Channel
{
    /// <summary>
    /// Configure DEE settings of the SR5500 Channel emulator
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureDEESettings : BaseConfigurationStep
    {
        /// <summary>
        /// Local variable for accessing main DLS features.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef=null;

        internal String m_DEEFile;
        /// <summary>
        /// Channels are handled in pairs (0/1, 2/3, ...); the two setters below mirror their value
        /// onto the paired channel.
        /// </summary>
        int ChannelNdx = -1;
  
        private bool m_DEEFile_IsDirty = false;
        private double m_CompilePercentComplete = 0;
        private static readonly object _locker = new object();

        internal bool m_ConvertRSTP=false;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">Instance of DLS Main class</param>
        /// <param name="ChannelNdx">Index of the channel to be configured</param>
        public ConfigureDEESettings(DLSMain instance, int ChannelNdx)
        {
            DLSRef = instance;
            this.ChannelNdx = ChannelNdx;
            InitializeVars();
        }

        /// <summary>
        /// Initializes local variables to default values
        /// </summary>
        protected override void InitializeVars()
        {
            m_DEEFile = "";            
            SetDirtyBits(false);
        }

        /// <summary>
        /// Internal method to set the dirty bits if configuration needs to be modified
        /// </summary>
        /// <param name="DirtyBitState">True if configuration needs to be modified. False otherwise.</param>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_DEEFile_IsDirty = DirtyBitState;
        }
        

        /// <summary>
        /// Gets or sets the full path of the DEE File to be configured
        /// </summary>
        [global::System.ComponentModel.CategoryAttribute("SR5500 Only")]
        public String DEEFilePath
        {
            get
            {
                // Reading the path is allowed only when this channel's instrument is an SR5500;
                // writing it has no such check.
                if (DLSRef.SS.ChannelEmulator.Channel[ChannelNdx].InstrumentType == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                {
                    return m_DEEFile;
                }
                else
                    throw new Exception("DEE only supported for SR5500 Instrument Type");
            }
            set
            {
                m_DEEFile = value;
                m_DEEFile_IsDirty = true;
                // Even indexes mirror to index+1 and odd indexes to index-1. Only the backing
                // field of the partner is written, so the partner's dirty flag is not set.
                if (ChannelNdx % 2 == 0)
                {
                    DLSRef.SS.ChannelEmulator.Channel[ChannelNdx + 1].ConfigureDEESettings.m_DEEFile = value;
                }
                else
                {
                    DLSRef.SS.ChannelEmulator.Channel[ChannelNdx - 1].ConfigureDEESettings.m_DEEFile = value;
                }                
            }
        }        
        
        /// <summary>
        /// Gets or sets whether the Rx signal needs to be converted to Channel Power
        /// </summary>
        [global::System.ComponentModel.CategoryAttribute("SR5500 Only")]
        public bool ConvertRSTPToChannelPower
        {
            get
            {
                return m_ConvertRSTP;
            }

            set
            {
                m_ConvertRSTP = value;
                if (ChannelNdx % 2 == 0)
                {
                    DLSRef.SS.ChannelEmulator.Channel[ChannelNdx + 1].ConfigureDEESettings.m_ConvertRSTP = value;
                }
                else
                {
                    DLSRef.SS.ChannelEmulator.Channel[ChannelNdx - 1].ConfigureDEESettings.m_ConvertRSTP = value;
                }
            }
        }

        /// <summary>
        /// This is called by the DLS plug-in developer after all the configuration settings
        /// are set. This method takes configuration inputs that are set by the plug-in developer
        /// in the testscripts and set those settings to the appropriate instruments. Be
        /// careful in changing this method as this is very critical method to operate the
        /// LTE equipment correctly.
        /// </summary>
        /// <returns>If the action is successful DLS_SUCCESS is returned.
        /// DLS_ERROR otherwise.</returns>
        public override DLSResultEnum Commit()
        {
            // Validation mode skips the hardware completely and keeps the dirty flag, so the load
            // happens at a later commit.
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                return DLSResultEnum.DLS_SUCCESS;
            }

            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;            

            C8100_BSeries c8100 = (C8100_BSeries)DLSRef.SelectedPlaform;

            // Channels above 7 with a VR5 present reject a pending file change, but a clean commit
            // still succeeds.
            if (ChannelNdx > 7)
            {
                if (c8100.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.VR5_1])
                {
                    if (m_DEEFile_IsDirty)
                    {
                        throw new Exception("Not supported for VR5 Instrument");
                    }
                }
            }
            
            try
            {
                if (m_DEEFile_IsDirty)
                {
                    // The commit only assigns the file to the unit; nothing in Commit calls
                    // CompileDEEFile.
                    LoadDEEFileHelper(DLSRef.SS.ChannelEmulator.Channel[ChannelNdx].UnitIndex,
                        m_DEEFile);
                    m_DEEFile_IsDirty = false;
                }

                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return dlsResult;
        }
        
        
        /// <summary>
        /// Compiles the DEEFile
        /// </summary>
        /// <param name="UnitIndex">Unit index of the DEE File</param>
        private void CompileDEEFile(int UnitIndex)
        {
            Suite m_SR5500SuiteObj = ((SR5500ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).m_CESuiteObj;
            if (File.Exists(m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.SSXFile))
            {
                DLSLogging.Trace("DEE SSX file found");
                DLSLogging.Trace("get::SR5500Suite.get_Unit(i).DEE.NeedsCompilation", UnitIndex);

                if (m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.NeedsCompilation)
                {
                    DLSLogging.Trace("SR5500Suite.get_Unit(i).DEE.StartCompile(true)", UnitIndex);

                    m_CompilePercentComplete = 0;
                    m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.OnDEECompileProgressChange +=
                        new DEECompileProgressChangeHandler(HandleCompileProgress);
                    //start a compile, allow it to generate a DEE file when done
			        m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.StartCompile(true);  
			        
			        int count = 0;
                    // Waits for at most 180 × 500 ms, about 90 s, then carries on even if the
                    // compile has not finished.
                    while (m_CompilePercentComplete < 100)
                    {
                        
                        DLSLogging.Trace("Compiling ... ");
                        Application.DoEvents();
                        count += 1;
                        Thread.Sleep(500);
                        if (count == 180)
                        {
                            break;
                        }
                    }
                    m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.OnDEECompileProgressChange -=
                        new DEECompileProgressChangeHandler(HandleCompileProgress);
                }

                string replyMessage = null;
                // This host address is different from the one EnablePlayState sends.
                string message = "res:ftp:host " + Convert.ToChar(34) + "192.168.0.35" +
                    Convert.ToChar(34) + "," + Convert.ToChar(34) +
                    "anonymous" + Convert.ToChar(34) + "," + Convert.ToChar(34) + "anonymous" +
                    Convert.ToChar(34);

                try
                {
                    DLSLogging.Trace("sending out message :", message);
                    replyMessage = ((SR5500)m_SR5500SuiteObj.get_Unit(UnitIndex)).EnqueueAndSendCmd(message);
                }
                catch (Exception)
                {
                    DLSLogging.Trace("An error occurred while sending res:ftp:host command to the SR5500 instrument");
                    DLSLogging.Trace("DEE cannot be enabled");
                }
            }
        }


        /// <summary>
        /// Handles the DEE compile progress events
        /// </summary>
        /// <param name="Data">Event sender</param>
        /// <param name="args">DEE event arguments</param>
        private void HandleCompileProgress(Object Data, Miroria.WirelessChEmulator.DriverFunction.DEECompileProgressEventArgs args)
        {
            // Progress events may arrive on another thread, so the update is made under a lock;
            // the polling loop reads the value without it.
            lock (_locker)
            {
                DLSLogging.Trace("Compile %age = ", args.PercentComplete.ToString());
                m_CompilePercentComplete = args.PercentComplete;
            }
        }

        /// <summary>
        /// Helper method to configure DEE File
        /// </summary>
        /// <param name="UnitIndex">Unit index of the DEE File</param>
        /// <param name="DEEFilePath">DEE File path</param>
        private void LoadDEEFileHelper(int UnitIndex, String DEEFilePath)
        {
            Suite m_SR5500SuiteObj = ((SR5500ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).m_CESuiteObj;

            DLSLogging.Trace("set::CE.get_Unit(" + UnitIndex.ToString()
                + ").DEE.SSXFile", DEEFilePath);
            m_SR5500SuiteObj.get_Unit(UnitIndex).DEE.SSXFile = DEEFilePath;
        }
        
    }
}
