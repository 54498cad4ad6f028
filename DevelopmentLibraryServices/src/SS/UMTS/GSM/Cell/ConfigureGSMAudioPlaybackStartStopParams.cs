/*
 * Holds three GSM audio playback parameters for a cell: the initial audio mode, a start time and
 * the next audio mode. Commit sends them to the SR3420 network emulator's GERAN API. Each property
 * setter marks its value dirty. Commit pushes all three values in one call only when at least one
 * is dirty, and then clears the flags. The constructor loads defaults and marks everything dirty,
 * so the first Commit always sends them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using AirAccessHSLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	[Serializable()]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConfigureGSMAudioPlaybackStartStopParams : BaseConfigurationStep
	{
		public enum GSMAudioModeEnum
		{
			GSM_AUDIO_LOOPBACK_UL = 0,
			GSM_AUDIO_PLAYBACK = 1,
			GSM_AUDIO_FILE_PLAYBACK = 2,
			GSM_AUDIO_SILENCE = 3,
			GSM_AUDIO_FILE2_PLAYBACK = 4,
			GSM_AUDIO_FILE3_PLAYBACK = 5,
			GSM_AUDIO_FILE4_PLAYBACK = 6,
			GSM_AUDIO_LOOPBACK_NO_DELAY = 7,
			GSM_AUDIO_RTP_PLAYBACK = 8,
			GSM_AUDIO_MODE_LAST = 9
		}

		/// <summary>
		/// Excluded from serialization, so Commit depends on this reference being set through the
		/// constructor.
		/// </summary>
		[NonSerialized]
        internal Cell BTSRef;
		#region "Private Vars"

        /// <summary>
        /// Each value is paired with a dirty flag, which its property setter raises and a
        /// successful Commit clears.
        /// </summary>
        private GSMAudioModeEnum m_initGSMAudioModeType;
        private bool m_initGSMAudioModeType_IsDirty;
        private int m_startTime;
        private bool m_startTime_IsDirty;
        private GSMAudioModeEnum m_nextGSMAudioModeType;
        private bool m_nextGSMAudioModeType_IsDirty;
		#endregion

		#region "Properties"
        /// <summary>
        /// Assigning marks the value dirty even when it equals the current one, which forces a
        /// resend on the next Commit.
        /// </summary>
        public GSMAudioModeEnum initGSMAudioModeType
		{
			set 
			{
				m_initGSMAudioModeType = value;
				m_initGSMAudioModeType_IsDirty = true;
			}
			get
			{
				return m_initGSMAudioModeType;
			}
		}
        public int startTime
		{
			set 
			{
				m_startTime = value;
				m_startTime_IsDirty = true;
			}
			get
			{
				return m_startTime;
			}
		}
        public GSMAudioModeEnum nextGSMAudioModeType
		{
			set 
			{
				m_nextGSMAudioModeType = value;
				m_nextGSMAudioModeType_IsDirty = true;
			}
			get
			{
				return m_nextGSMAudioModeType;
			}
		}
		#endregion

		#region "Constructor"
        public ConfigureGSMAudioPlaybackStartStopParams(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

		/// <summary>
		/// Both modes default to GSM_AUDIO_LOOPBACK_UL and the start time to 0. All flags are then
		/// set, so these defaults reach the instrument on the first Commit.
		/// </summary>
		protected override void InitializeVars()
		{
            m_initGSMAudioModeType = GSMAudioModeEnum.GSM_AUDIO_LOOPBACK_UL;
            m_startTime = 0;
            m_nextGSMAudioModeType = GSMAudioModeEnum.GSM_AUDIO_LOOPBACK_UL;
			SetDirtyBits(true);
		}

		internal void SetDirtyBits(bool DirtyBitState)
		{
            m_initGSMAudioModeType_IsDirty = DirtyBitState;
			m_startTime_IsDirty = DirtyBitState;
            m_nextGSMAudioModeType_IsDirty = DirtyBitState;
		}
		#endregion

        public override DLSResultEnum Commit()
        {
            DLSResultEnum functionReturnStatus = DLSResultEnum.DLS_ERROR;
            try
            {
                // The instrument handle is reached through the Cell, GSM, UMTS and DLS chain, so
                // all of these references must be set.
                AAHSWrapper instrumentHandle = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.GERANNEAPI mySR3420EAPIObj = (AirAccessHSLib.GERANNEAPI)instrumentHandle.GERANNE;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_initGSMAudioModeType_IsDirty, m_startTime_IsDirty, m_nextGSMAudioModeType_IsDirty : ",
                    m_initGSMAudioModeType_IsDirty, m_startTime_IsDirty,m_nextGSMAudioModeType_IsDirty);

                // All three values are sent together, even if only one of them changed.
                if (m_initGSMAudioModeType_IsDirty ||
                    m_startTime_IsDirty ||
                    m_nextGSMAudioModeType_IsDirty)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_initGSMAudioModeType, m_startTime, m_nextGSMAudioModeType : ",
                            m_initGSMAudioModeType, m_startTime, m_nextGSMAudioModeType);
                            
                    mySR3420EAPIObj.SetGSMAudioPlaybackStartStopParams(m_initGSMAudioModeType, m_startTime, m_nextGSMAudioModeType);

                    // The flags are cleared only after the API call returns. If it throws, they
                    // stay set and the next Commit sends the values again.
                    m_initGSMAudioModeType_IsDirty = false;
                    m_startTime_IsDirty = false;
                    m_nextGSMAudioModeType_IsDirty = false;
                }
                
                // Success is also returned when nothing was dirty and no call was made.
                functionReturnStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception excep)
            {
                throw new DLSError(excep);
            }
            return functionReturnStatus;
        }

		
	}
}
