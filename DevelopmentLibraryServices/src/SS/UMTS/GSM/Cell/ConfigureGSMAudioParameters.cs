using System;
using System.IO;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// Configure GSM Audio Parameters
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class ConfigureGSMAudioParameters : BaseConfigurationStep
    {
        private GERANCSCallTypeEnum m_VoiceRate;
        private GSMAudioModeEnum m_VoiceType;

         /// <summary>
         /// Common flag to indicate if there has been a change
         /// </summary>
         bool m_global_isDirty;
        bool m_RepeatPlayback;
        string m_AMRPlayBackFile;
        int m_startTime;

        bool m_AMRFilePath_IsDirty;
        bool m_VoiceType_OrPlayBack_IsDirty;
        bool m_VoiceRate_IsDirty;
        bool m_startTime_IsDirty;
        
        /// <summary>
        /// GERAN CS call types (voice rates)
        /// </summary>
        public enum GERANCSCallTypeEnum
        {
            GERAN_CS_CALL_FR,          // GERAN_CS_CALL_VOICE_FULL = 0
            GERAN_CS_CALL_EFR,         // GERAN_CS_CALL_VOICE_HALF
            GERAN_CS_CALL_AMR_NB_4750,
            GERAN_CS_CALL_AMR_NB_5150,
            GERAN_CS_CALL_AMR_NB_5900,
            GERAN_CS_CALL_AMR_NB_6700,
            GERAN_CS_CALL_AMR_NB_7400,
            GERAN_CS_CALL_AMR_NB_7950,
            GERAN_CS_CALL_AMR_NB_10200,
            GERAN_CS_CALL_AMR_NB_12200,
            GERAN_CS_CALL_END
        }
        
        /// <summary>
        /// GSM downlink audio modes
        /// </summary>
        public enum GSMAudioModeEnum
        {
	        /// <summary>
	        /// The numeric values of this enum are passed straight to the instrument, so the order
	        /// of the members must not change.
	        /// </summary>
	        GSM_AUDIO_LOOPBACK_UL = 0,  // Used for Voice, and writes state into broadcasted SI4
	        GSM_AUDIO_PLAYBACK,         // playback tone
	        GSM_AUDIO_FILE_PLAYBACK,
	        GSM_AUDIO_SILENCE,          // AMR silence frames
	        GSM_AUDIO_FILE2_PLAYBACK,
	        GSM_AUDIO_FILE3_PLAYBACK,
	        GSM_AUDIO_FILE4_PLAYBACK,
	        GSM_AUDIO_LOOPBACK_NO_DELAY,// Used for Voice
	        GSM_AUDIO_RTP_PLAYBACK,     // Not Implemented
	        GSM_AUDIO_MODE_LAST
        }

         /// <summary>
         /// Gets or sets the voice rate.
         /// </summary>
         /// <value>The voice rate.</value>
        public GERANCSCallTypeEnum VoiceRate
        {
            get { return m_VoiceRate; }
            set 
            {
                m_VoiceRate = value;
                m_VoiceRate_IsDirty = true;
                m_global_isDirty = true;
            }
        }

         /// <summary>
         /// Start time to play back
         /// </summary>
         /// <value>startTime</value>
         public int StartTime
         {
             get { return m_startTime; }
             set
             {
                 m_startTime = value;
                 m_startTime_IsDirty = true;
                 m_global_isDirty = true;
             }

         }

        /// <summary>
        /// Gets or sets the type of the voice.
        /// </summary>
        /// <value>The type of the voice.</value>
        public GSMAudioModeEnum VoiceType
        {
            get { return m_VoiceType; }
            set
            {
                m_VoiceType = value;
                m_VoiceType_OrPlayBack_IsDirty = true;
                m_global_isDirty = true;
            }
        }

        /// <summary>
        /// Should the play back be repeated
        /// </summary>
        public bool RepeatPlayBack
        {
            get { return m_RepeatPlayback; }
            set
            {
                m_RepeatPlayback = value;
                m_VoiceType_OrPlayBack_IsDirty = true;
                m_global_isDirty = true;
            }
        }

         /// <summary>
         /// Gets or sets the AMR playback file.
         /// </summary>
         public string AMRPlaybackFile
         {
             get { return m_AMRPlayBackFile; }
             set
             {
                 // An empty string or an unchanged path is ignored, so the stored path is never
                 // cleared to empty once set.
                 if (m_AMRPlayBackFile != value && value != "")
                 {
                     m_AMRPlayBackFile = value;
                     m_AMRFilePath_IsDirty = true;
                     m_global_isDirty = true;
                 }
             }
             
         }

        /// <summary>
        /// Resets variables to the default value
        /// </summary>
        protected override void InitializeVars()
        {
            // Setting through the properties marks every field dirty, so the flags are cleared
            // afterwards to leave a fresh step with nothing pending.
            VoiceRate = GERANCSCallTypeEnum.GERAN_CS_CALL_FR;
            VoiceType = GSMAudioModeEnum.GSM_AUDIO_LOOPBACK_UL;
            StartTime = 0;
            RepeatPlayBack = true;
            AMRPlaybackFile = "";
            m_global_isDirty = false;
            SetDirtyBits(false);
        }

        /// <summary>
        /// sets the dirty bit
        /// </summary>
        /// <param name="DirtyBitState">to be set</param>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_AMRFilePath_IsDirty = DirtyBitState;
            m_VoiceType_OrPlayBack_IsDirty = DirtyBitState;
            m_VoiceRate_IsDirty = DirtyBitState;
            m_startTime_IsDirty = DirtyBitState;
        }


        
        /// <summary>
        /// The reference of the DLS Base transceiver station
        /// </summary>
        [NonSerialized]
        internal Cell BTSRef = null;

        /// <summary>
        /// Instantiates a new ConfigureGSMAudioParameters instance
        /// </summary>
        public ConfigureGSMAudioParameters(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Commit the settings
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS for successful operation else displays an error</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retValue = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_global_isDirty)
                {
                    // The global flag is cleared only after Processors runs. If Processors throws,
                    // the flag stays set and the next Commit sends the fields still pending.
                    Processors();
                    m_global_isDirty = false;
                    
                }
                retValue = DLSResultEnum.DLS_SUCCESS;
                return retValue;
            }
            catch (Exception exp)
            {
                throw new DLSError("Error occurred during UMTS.GSM.ConfigureGSMAudioParameters" + exp);
            }
        }

        internal void Processors()
        {
            AAHSWrapper objAAHS = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            GERANNEAPI objGERANNE = (GERANNEAPI)objAAHS.GERANNE;
            UMTS.UMTS_RAN_STATE_ENUM ueRanState;
            if (m_AMRFilePath_IsDirty)
            {
                ueRanState = BTSRef.GSMRef.UMTSRef.GetUMTSRANState();
                // With UTRAN enabled the file path is not sent, yet the flag is still cleared, so
                // the path will not be sent later unless the property changes.
                if (ueRanState != UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED)
                {
                    DLSLogging.InstrumentTrace("AAHS.GSM.SetGSMAMRFilePath", AMRPlaybackFile);

                    // A missing file is only logged as a warning; Commit still reports success.
                    if (File.Exists(AMRPlaybackFile))
                        objGERANNE.SetGSMAMRFilePath(AMRPlaybackFile);
                    else
                        DLSLogging.InstrumentTrace("Warning - AMR Playback File does not exist - ", AMRPlaybackFile);
                }
                m_AMRFilePath_IsDirty = false;
            }
            if (m_VoiceRate_IsDirty)
            {
                DLSLogging.InstrumentTrace("GeranneAPIObj.SetCSCallType : ", m_VoiceRate);
                objGERANNE.SetCSCallType(m_VoiceRate);
                m_VoiceRate_IsDirty = false;
            }

            //need voice start, so we can change back when silence or tone being played
            DLSLogging.Trace("GSMVoiceParameters VoiceType Or PlayBack is configured = " + m_VoiceType_OrPlayBack_IsDirty);

            // A change to the start time alone also resends the audio mode and the playback
            // parameters.
            if (m_VoiceType_OrPlayBack_IsDirty || m_startTime_IsDirty)
            {
                ueRanState = BTSRef.GSMRef.UMTSRef.GetUMTSRANState();
                DLSLogging.Trace("GSMVoiceParameters RANState = " + ueRanState );

                // With UTRAN enabled nothing is applied here, but both flags are still cleared
                // below.
                if (ueRanState != UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED)
                {
                    DLSLogging.Trace("GSMVoiceParameters VoiceType = " + VoiceType);
                    if (VoiceType == GSMAudioModeEnum.GSM_AUDIO_PLAYBACK || VoiceType == GSMAudioModeEnum.GSM_AUDIO_FILE_PLAYBACK)
                    {
                        //Read the file and start Play back
                        DLSLogging.Trace("AAHS.SetGSMAudioPlaybackStartStopParams VoiceType = " + VoiceType + ", starttime = " + m_startTime);

                        // With repeat on, playback is followed by the same mode again; with repeat
                        // off, it ends in silence frames.
                        if (RepeatPlayBack == true)
                        {
                            objGERANNE.SetGSMAudioPlaybackStartStopParams(VoiceType, m_startTime, VoiceType);
                        }
                        else
                        {
                            objGERANNE.SetGSMAudioPlaybackStartStopParams(VoiceType, m_startTime, GSMAudioModeEnum.GSM_AUDIO_SILENCE);
                        }

                        DLSLogging.Trace("AAHS.SetGSMDLAudioMode");

                        DLSLogging.InstrumentTrace("AAHS.SetGSMDLAudioMode", VoiceType, objAAHS.m_ControlApp);
                        objGERANNE.SetGSMDLAudioMode(VoiceType);

                    }
                    else
                    {
                        DLSLogging.InstrumentTrace("AAHS.SetGSMDLAudioMode", VoiceType, objAAHS.m_ControlApp);
                        objGERANNE.SetGSMDLAudioMode(VoiceType);
                    }
                }
                m_VoiceType_OrPlayBack_IsDirty = false;
                m_startTime_IsDirty = false;
            }
        }

        
    }
}
