using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This class is used to set the audio mode of the cell on the emulator.
    /// en:|high|normal|group UMTS|Commands|interfaces|WCDMA|Cell;DLS3.SS.UMTS.WCDMA.Cell|ms-help://80/ms-help/environment/scripting/DTSL_UMTS_WCDMA_Cell_Downlink_Audio_Mode_Downlink_Audio_Mode_Class.htm;|Opens the Web page for the Downlink_Audio_Mode class.|1;
    /// </summary>//en
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class DownlinkAudioMode : BaseConfigurationStep
    {
        /// <summary>
        /// holds the handle to the cell object
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;

        /// <summary>
        /// Loopback of uplink voice is the default mode.
        /// </summary>
        private AudioModeEnum m_audioModeEnum = AudioModeEnum.LOOPBACK_UL;

        /// <summary>
        /// enumerator which specifes the possible audio modes that can be sent downlink.
        /// </summary>
        public enum AudioModeEnum
        {
            /// <summary>
            /// Sets the audio mode to send back the uplink voice back to the UE. The data is sent
            /// back without the added delay of Voice Codec Rate Control.
            /// </summary>
            LOOPBACK_UL = 0,
            /// <summary>
            /// Sets the audio mode to play the default voice file in downlink.
            /// </summary>
            DEFAULT_PLAYBACK,
            /// <summary>
            /// Sets the audio mode to play AUDIO FILE 1 timber.AMR in downlink
            /// </summary>
            AUDIO_FILE_PLAYBACK,
            /// <summary>
            /// Sets the audio mode to send silence frames in downlink
            /// </summary>
            SILENCE_FRAMES,
            /// <summary>
            /// Sets the audio mode to play AUDIO FILE 2 donne.amr in downlink
            /// </summary>
            AUDIO_FILE2_PLAYBACK,
            /// <summary>
            /// Sets the audio mode to play AUDIO FILE 3 reference.amr in downlink
            /// </summary>
            AUDIO_FILE3_PLAYBACK,
            /// <summary>
            /// Sets the audio mode to play AUDIO FILE 4 scrabbled.amr in downlink
            /// </summary>
            AUDIO_FILE4_PLAYBACK,
            /// <summary>
            /// Sets the audio mode to send back the uplink voice without any delay.
            /// </summary>
            LOOPBACK_NO_DELAY
        }
        /// <summary>
        /// Sets or gets the AudioMode of the cell.
        /// The audio mode can be set using the Set() method only
        /// The accessor will return the last audio mode which is either to be set or set on the
        /// emulator
        /// </summary>
        public AudioModeEnum AudioMode
        {
            set
            {
                m_audioModeEnum = value;
                m_audioModeEnum_IsDirty = true;
            }
            get
            {
                return m_audioModeEnum;
            }
        }
        /// <summary>
        /// This flag is declared after its use, which is fine in C#. It starts false, and the
        /// constructor also clears it, so only an explicit assignment marks the mode for sending.
        /// </summary>
        private Boolean m_audioModeEnum_IsDirty;

        /// <summary>
        /// Initializes the object state to default values.
        /// </summary>
        protected override void InitializeVars()
        {
            // Only the mode is reset. The dirty flag keeps its value.
            m_audioModeEnum = AudioModeEnum.LOOPBACK_UL;
        }
        /// <summary>
        /// Unlike the channel-gain class, this honours its argument.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_audioModeEnum_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// a constructor which initializes the object state
        /// </summary>
        /// <param name="instance">holds the handle to the cell object</param>
        public DownlinkAudioMode(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
            // With the flag false, a Commit before any assignment sends nothing for the audio
            // mode.
            SetDirtyBits(false);
        }

        /// <summary>
        /// Sets the audio mode of the cell on the emulator.
        /// </summary>
        /// <param name="audioMode">
        /// AudioModeEnum.LOOPBACK_UL Sets the audio mode to send back the uplink voice back to the UE.
        /// AudioModeEnum.DEFAULT_PLAYBACK Sets the audio mode to play the default voice file in downlink.
        /// AudioModeEnum.AUDIO_FILE_PLAYBACK Sets the audio mode to play timber.amr in downlink.
        /// AudioModeEnum.SILENCE_FRAMES Sets the audio mode to send silence frames in downlink.
        /// AudioModeEnum.AUDIO_FILE2_PLAYBACK Sets the audio mode to play donne.amr in downlink.
        /// AudioModeEnum.AUDIO_FILE3_PLAYBACK Sets the audio mode to play reference.amr in downlink.
        /// AudioModeEnum.AUDIO_FILE4_PLAYBACK Sets the audio mode to play scrabbled.amr in downlink.
        /// AudioModeEnum.LOOPBACK_NO_DELAY Sets the audio mode to play the uplink voice back to UE with out any delay.
        /// </param>
        /// <returns>
        /// true if operation is successful
        /// </returns>//en
         public DLSResultEnum Commit(AudioModeEnum audioMode)
        {
            // Assigning through the property marks the mode dirty even when it equals the current
            // mode.
            AudioMode = audioMode;
            return Commit();
        }
    }
}
