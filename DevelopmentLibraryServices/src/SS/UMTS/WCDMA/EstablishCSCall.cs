/*
 * Sets up a circuit-switched voice call on the WCDMA side. Invoke first pushes the chosen downlink
 * audio mode to cell 0, then queries UE registration. It returns DLS_ERROR if registration reports
 * an error or if the registered cell value is 65536 or more, which it logs as a GSM cell.
 * Otherwise an MO call is started from the UE by an AT command, or an MT call from the network
 * emulator, and each is followed by a fixed 15-second wait. Settings persist on the instance, so
 * the parameterless Invoke reuses the last values.
 */
using System;
using System.Xml.Serialization;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using System.ComponentModel;
	/// <summary>
	/// Action Procedure to setup Voice Call. Input argument control the nature of Voice Call
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class EstablishCSCall : BaseActionStep
	{
		#region Public Enums
		public enum CALL_TYPE_ENUM
		{
			MO,			//MO Call	
			MT,			//MT Call
			MT_AutoAnswer
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Stores both values on the instance before running, so later parameterless calls repeat
		/// this call type and audio mode.
		/// </summary>
		public DLSResultEnum Invoke(
			CALL_TYPE_ENUM CallType,
			DownlinkAudioMode.AudioModeEnum AudioMode)
		{
			m_CallType = CallType;
			m_AudioMode = AudioMode;

			return Invoke();
		}
		#endregion

		/// <summary>
        /// Default Constructor - preferably instantiation from Actions Framework
		/// </summary>
        [NonSerialized]
        internal WCDMA WCDMARef;
        internal EstablishCSCall.CALL_TYPE_ENUM m_CallType;
        internal DownlinkAudioMode.AudioModeEnum m_AudioMode;

		public EstablishCSCall(WCDMA instance)
		{
			WCDMARef = instance;
			InitializeVars();
		}

        protected override void InitializeVars()
		{
			// Initialize Default values
			m_CallType = CALL_TYPE_ENUM.MT;
			// Defaults give an MT call with silence frames when Invoke is called without
			// arguments.
			m_AudioMode = DownlinkAudioMode.AudioModeEnum.SILENCE_FRAMES;
		}

		/// <summary>
		/// Specifies the type of call that needs to be setup. The types supported are
		/// MO
		/// MT
		/// MT with Auto-Answer functionality
		/// </summary>
		public CALL_TYPE_ENUM CallType
		{
			set
			{
				m_CallType = value;
			}
			get
			{
				return m_CallType;
			}

		}

		/// <summary>
		/// Specifies the nature of speech frames to be sent over the downlink. The modes of
		/// operation supported are
		/// Internal_tone
		/// MELP_Speech_Stream
		/// PCMu_Speech_Stream
		/// Silence_Frames
		/// </summary>
		/// 
		public DownlinkAudioMode.AudioModeEnum AudioMode
        {
			set
			{
				m_AudioMode = value;
			}
			get
			{
				return m_AudioMode;
			}
		}

		/// <summary>
		/// Invoke this method to setup a voice test call
		/// </summary>
		public override DLSResultEnum Invoke()
		{

			try
			{
				// Fetched and cast for every call type, including MO, so a missing or mistyped
				// network emulator fails here before any check runs.
				AAHSWrapper iAAHS = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(
					DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
               // The audio mode is applied before the registration check, so it stays changed even
               // when Invoke returns DLS_ERROR.
               WCDMARef.Cell[0].NAS.DownlinkAudioMode.AudioMode = m_AudioMode;
                WCDMARef.UMTSRef.Registration.Query();
                if (WCDMARef.UMTSRef.Registration.Error)
                {
                    DLSMain.InstrumentAPITrace("Action Step - Setup 3G Voice Call:UE not registered");
                    DLSMain.InstrumentAPITrace("Action Step - Setup 3G Voice Call:Failed to setup test mode call");

                    return DLSResultEnum.DLS_ERROR;
                } 
                // Only registered-cell values below 65536 continue; any value at or above it stops
                // with DLS_ERROR.
                if (((int)WCDMARef.UMTSRef.Registration.RegisteredCell) >= 65536)
                {
                    DLSMain.InstrumentAPITrace("Action Step - Setup 3G Voice Call:Cell is GSM Cell ");
                    DLSMain.InstrumentAPITrace("Action Step - Setup 3G Voice Call:Failed to setup test mode call");

                    return DLSResultEnum.DLS_ERROR;
                }
				if (m_CallType == CALL_TYPE_ENUM.MO)
				{
					try
					{
						WCDMARef.UMTSRef.DLSRef.UEUtils.ExecuteATCommand.ATCommand = "[OriginateVoiceCall]";
						WCDMARef.UMTSRef.DLSRef.UEUtils.ExecuteATCommand.Invoke();
					}
					catch (Exception ex)
					{
						// This exception is caught by the outer handler below and rethrown again
						// as a DLSError.
						throw new DLSException(ex.Message);
					}
					// Blocks the calling thread for 15 seconds before reporting success; the call
					// state is not checked.
					System.Threading.Thread.Sleep(15000);
					return (DLSResultEnum.DLS_SUCCESS);

				}
				else if (m_CallType == CALL_TYPE_ENUM.MT)
				{

					try
					{
						// If the control application is neither AAHS nor eAirAccess, no call is
						// requested, yet the wait and DLS_SUCCESS below still happen.
						if (iAAHS.m_ControlApp ==  AAHSWrapper.AAHSControlApplicationEnum.AAHS)
						    {
							AirAccessHSLib. IAirAccessHSAPI iAAHSObj =
								(AirAccessHSLib.IAirAccessHSAPI)iAAHS.AAHS;
							iAAHSObj.EstablishCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
						}
						else if (iAAHS.m_ControlApp ==  AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS) 
						{
                            eAirAccess.API.eAirAccessAPI iAAHSObj =
                                ((DevelopmentLibraryServices.Instruments.CeAirAccess)WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
							iAAHSObj.UTRAN.EstablishCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
						}

                        System.Threading.Thread.Sleep(15000);
                        return DLSResultEnum.DLS_SUCCESS;
					}
					catch (Exception ex)
					{
						throw new DLSException(ex.Message);
					}
				}
				else
				{
					// MT_AutoAnswer, and any other value, ends here without contacting any
					// instrument.
					return DLSResultEnum.DLS_ERROR;
				}
			}
			catch (Exception ex)
			{
                // Every exception from the body, including the DLSException thrown by the inner
                // handlers, arrives wrapped in this DLSError.
                throw new DLSError("Error occurred during Setup3GVoiceCall Invoke", ex);
			}
		}
	}
}
