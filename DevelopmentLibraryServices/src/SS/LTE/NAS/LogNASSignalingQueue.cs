/*
 * Collects decoded NAS signalling messages raised by the platform's LTE decoder into
 * per-subscriber queues, and lets callers count, peek, dequeue, clear and search them.
 * StartLogging hooks a private EventQueue subclass to the decoder event when the first subscriber
 * starts, and registers a filter of station, channel and message type in a static list that all
 * instances share. The handler turns each event into an entry and enqueues it for the first
 * subscriber whose filter accepts it. Query and FindMessage search a snapshot of one subscriber's
 * queue under a static lock and copy the matched fields out. StopLogging removes the filter and
 * unhooks the handler once no subscribers remain, so each start and its stop must use the same
 * filter properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Instruments = DevelopmentLibraryServices.Instruments;
using System.Collections.Generic;


namespace DevelopmentLibraryServices.SS.LTE.NAS
{
	/// <summary>
	/// Marked serializable with an auto-dual COM interface; the DLSMain reference and the queue are
	/// non-serialized, and the static filter list is never part of an instance's serialized state.
	/// </summary>
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
	public class LogNASSignalingQueue:BaseLoggingStep, IQueryStep, IStep, IElement
	{
		#region Public Enumeration

		/// <summary>
		/// -1 stands for any message type in filters and searches; other values are compared with
		/// the type number carried by each event.
		/// </summary>
		public enum NASMessageTypes
		{
			eAAMessageType_Any						= -1,
			/// <summary>
			/// The handler casts the raw type number of each event straight to this enum, so a
			/// number not listed here is still queued when a filter uses the Any value.
			/// </summary>
			eAAMessageType_LTENAS_AttachAccept								= 100,
			eAAMessageType_LTENAS_AttachComplete							= 101,
			eAAMessageType_LTENAS_AttachReject								= 102,
			eAAMessageType_LTENAS_AttachRequest								= 103,
			eAAMessageType_LTENAS_AuthenticationFailure						= 104,
			eAAMessageType_LTENAS_AuthenticationReject						= 105,
			eAAMessageType_LTENAS_AuthenticationRequest						= 106,
			eAAMessageType_LTENAS_AuthenticationResponse					= 107,
			eAAMessageType_LTENAS_CSServiceNotification						= 108,
			eAAMessageType_LTENAS_DetachAccept								= 109,
			eAAMessageType_LTENAS_DetachRequest								= 110,
			eAAMessageType_LTENAS_DownlinkNASTransport						= 111,
			eAAMessageType_LTENAS_EMMInformation							= 112,
			eAAMessageType_LTENAS_EMMStatus									= 113,
			eAAMessageType_LTENAS_ExtendedServiceRequest					= 114,
			eAAMessageType_LTENAS_GUTIReallocationCommand					= 115,
			eAAMessageType_LTENAS_GUTIReallocationComplete					= 116,
			eAAMessageType_LTENAS_IdentityRequest							= 117,
			eAAMessageType_LTENAS_IdentityResponse							= 118,
			eAAMessageType_LTENAS_SecurityModeCommand						= 119,
			eAAMessageType_LTENAS_SecurityModeComplete						= 120,
			eAAMessageType_LTENAS_SecurityModeReject						= 121,
			eAAMessageType_LTENAS_SecurityProtectedNASMessage				= 122,
			eAAMessageType_LTENAS_ServiceReject								= 123,
			eAAMessageType_LTENAS_ServiceRequest							= 124,
			eAAMessageType_LTENAS_TrackingAreaUpdateAccept					= 125,
			eAAMessageType_LTENAS_TrackingAreaUpdateComplete				= 126,
			eAAMessageType_LTENAS_TrackingAreaUpdateReject					= 127,
			eAAMessageType_LTENAS_TrackingAreaUpdateRequest					= 128,
			eAAMessageType_LTENAS_UplinkNASTransport						= 129,
			eAAMessageType_LTENAS_DownlinkGenericNASTransport				= 130,
			eAAMessageType_LTENAS_UplinkGenericNASTransport					= 131,
			eAAMessageType_LTENAS_ActivateDedicatedEPSBearerContextAccept	= 200,
			eAAMessageType_LTENAS_ActivateDedicatedEPSBearerContextReject	= 201,
			eAAMessageType_LTENAS_ActivateDedicatedEPSBearerContextRequest	= 202,
			eAAMessageType_LTENAS_ActivateDefaultEPSBearerContextAccept		= 203,
			eAAMessageType_LTENAS_ActivateDefaultEPSBearerContextReject		= 204,
			eAAMessageType_LTENAS_ActivateDefaultEPSBearerContextRequest	= 205,
			eAAMessageType_LTENAS_BearerResourceAllocationReject			= 206,
			eAAMessageType_LTENAS_BearerResourceAllocationRequest			= 207,
			eAAMessageType_LTENAS_BearerResourceModificationReject			= 208,
			eAAMessageType_LTENAS_BearerResourceModificationRequest			= 209,
			eAAMessageType_LTENAS_DeactivateEPSBearerContextAccept			= 210,
			eAAMessageType_LTENAS_DeactivateEPSBearerContextRequest			= 211,
			eAAMessageType_LTENAS_ESMInformationRequest						= 212,
			eAAMessageType_LTENAS_ESMInformationResponse					= 213,
			eAAMessageType_LTENAS_ESMStatus									= 214,
			eAAMessageType_LTENAS_ModifyEPSBearerContextAccept				= 215,
			eAAMessageType_LTENAS_ModifyEPSBearerContextReject				= 216,
			eAAMessageType_LTENAS_ModifyEPSBearerContextRequest				= 217,
			eAAMessageType_LTENAS_Notification								= 218,
			eAAMessageType_LTENAS_PDNConnectivityReject						= 219,
			eAAMessageType_LTENAS_PDNConnectivityRequest					= 220,
			eAAMessageType_LTENAS_PDNDisconnectReject						= 221,
			eAAMessageType_LTENAS_PDNDisconnectRequest						= 222
		};

		/// <summary>
		/// Compared with the channel slot of each event after a direct cast, both in the handler's
		/// filter test and in FindMessage; the numbering has a gap, with 8 and 9 unnamed.
		/// </summary>
		public enum LogicalChannel
		{
			/// <summary>
			/// -1 stands for any channel in filters and searches.
			/// </summary>
			LOG_CHAN_ANY			= -1,
			LOG_CHAN_ULCCCH			= 1,
			LOG_CHAN_ULDCCH			= 2,
			LOG_CHAN_DLCCCH			= 3,
			LOG_CHAN_DLDCCH			= 4,
			LOG_CHAN_PCCH			= 5,
			LOG_CHAN_BCCH_DL_SCH	= 6,
			LOG_CHAN_BCCH_BCH		= 7,
			LOG_CHAN_AACodeChannel_F_SYNC	= 10,
			LOG_CHAN_AACodeChannel_F_PCH	= 11,
			LOG_CHAN_AACodeChannel_F_FCH	= 12,
			LOG_CHAN_AACodeChannel_R_ACH	= 13,
			LOG_CHAN_AACodeChannel_R_FCH	= 14,
		}

		/// <summary>
		/// Only two stations are named; an event carrying station number 3 converts to the unnamed
		/// value 2, which among the named values only eNodeB_Any accepts.
		/// </summary>
		public enum eNodeBIDEnum
		{
			/// <summary>
			/// -1 stands for any base station; the other values are zero-based while events carry
			/// one-based numbers.
			/// </summary>
			eNodeB_Any				= -1,
			eNodeB_1				= 0,
			eNodeB_2				= 1
		}

		/// <summary>
		/// Chooses how the long FindMessage overload walks the snapshot: FindFirst and FindNext go
		/// forward, FindLast goes backward from the last position, and UseCurrent reports no match.
		/// </summary>
		public enum SearchCriterionEnum
		{
			FindFirst,
			FindLast,
			UseCurrent,
			FindNext
		}

		/// <summary>
		/// Cast straight from the event's direction slot; it is stored with each entry and handed
		/// back, but no filter or search compares it.
		/// </summary>
		public enum MessageDirection
		{
			DIRECTION_UPLINK	= 1,
			DIRECTION_DOWNLINK 	= 2
		}

        #region
        /// <summary>
        /// Defaults to StartLogging in InitializeVars; setting it to StopLogging before the next
        /// execute makes the same step undo its earlier start.
        /// </summary>
        public enum loggingState
        {
            StartLogging,
            StopLogging
        }
        #endregion
		#endregion
		#region Internal Data

		//Define the data store structure for the queue processing
		private class NASSignalingProtocolEventQueueData
	    {
	        /// <summary>
	        /// Each queued entry is one instance of this class, filled by the handler and read back
	        /// field by field by Dequeue, Peek and FindMessage; the four time fields hold only the
	        /// time of day taken from the event timestamp.
	        /// </summary>
	        public int messageTimeHour;
	        public int messageTimeMinute;
	        public int messageTimeSecond;
	        public int messageTimeMillisecond;
	        public int frameNumber;
			public int messageType;
			public MessageDirection messageDirection;
			public LogicalChannel logicalChannel;
			public int eNodeBId;
	        public int cellId;
	        public int srbId;
	        public byte[] messageData;
		}

		/// <summary>
		/// Result type handed out by Dequeue, Peek and FindMessage; its fields are filled one by
		/// one through ref parameters, and its eNodeBId keeps the event's one-based station number,
		/// not the zero-based enum value.
		/// </summary>
		[Serializable, StructLayout(LayoutKind.Sequential)]
		public struct NASSignalingEvent
		{
			public int messageTimeHour;
			public int messageTimeMinute;
			public int messageTimeSecond;
			public int messageTimeMillisecond;
			public int messageType;
			public MessageDirection messageDirection;
			public int eNodeBId;
			public int cellId;
			public int srbId;
			public LogicalChannel logicalChannel;
			public int frameNumber;
			public byte[] messageData;
		}
		#endregion

		#region Public Data
		/// <summary>
		/// Set only by the constructor; it is passed to the queue and used by StartLogging to reach
		/// the platform's LTE messaging instance.
		/// </summary>
		[NonSerializedAttribute]
        internal DLSMain DLSRef;
		/// <summary>
		/// Each step instance owns its own queue object, while the filter list the handler reads is
		/// static and shared by every instance.
		/// </summary>
		[NonSerialized] 
		private NASSignalingProtocolEventQueue m_NASSignalingProtocolEventQueue;
		private LogicalChannel m_logicalchannel;
		private NASMessageTypes m_message;
		/// <summary>
		/// Name used by Query and by the parameterless StartLogging; InitializeVars resets it to a
		/// fixed default name.
		/// </summary>
		private string m_NASSubscriber = "";
		/// <summary>
		/// Text form of the last matched message's time, written by Query; a query with no match
		/// leaves the previous text in place.
		/// </summary>
		private string m_timestamp = "";
		private bool m_error = false;
		/// <summary>
		/// Cast to int before it reaches FindMessage, where -1 means any station and 0 or 1 are
		/// matched against stored station numbers 1 or 2.
		/// </summary>
		private eNodeBIDEnum m_eNodeBID;
		/// <summary>
		/// Frame number of the last matched message, copied by Query and zero until the first
		/// match.
		/// </summary>
		private int m_framenumber;
		private int m_srbID;
        /// <summary>
        /// Starts as the default DateTime and is rebuilt by Query from the matched entry's hour,
        /// minute, second and millisecond.
        /// </summary>
        private DateTime m_datetime = new DateTime();
        private loggingState m_loggingstate;

		/// <summary>
		/// Message-type filter passed to Enable, Disable and, as an int, to FindMessage, where -1
		/// searches every type.
		/// </summary>
		[Browsable(true),CategoryAttribute("Query Parameters")]
		public NASMessageTypes NASMessage
		{
			get { return m_message; }
			set {m_message = value; }
		}
		/// <summary>
		/// Channel filter handed unchanged to Enable, Disable and Query's search.
		/// </summary>
		[Browsable(true),CategoryAttribute("Query Parameters")]
		public LogicalChannel Logical_Channel
		{
			get { return m_logicalchannel; }
			set { m_logicalchannel = value; }
		}
		/// <summary>
		/// Names the queue this step logs to and queries; the array overloads take their names as
		/// arguments instead and ignore this property.
		/// </summary>
		[Browsable(true),CategoryAttribute("Common Parameters")]
		public string Subscriber
		{
			get { return m_NASSubscriber; }
			set { m_NASSubscriber = value; }
		}
		[Browsable(true),CategoryAttribute("Query Parameters")]
		public eNodeBIDEnum eNodeBID
		{
			get { return m_eNodeBID; }
			set { m_eNodeBID = value; }
		}
		/// <summary>
		/// Read-only results written by Query from the matched message; they keep their old values
		/// when no message matches.
		/// </summary>
		[Browsable(true),CategoryAttribute("Query Read Only Parameters"),ReadOnly(true)]
		public int FrameNumber
		{
			get { return m_framenumber;}
		}
		[Browsable(true),CategoryAttribute("Query Read Only Parameters"),ReadOnly(true)]
		public int SignallingRadioBearerID
		{
			get {return m_srbID;}
		}
		/// <summary>
		/// Hidden from the property grid; TimeStampAsString carries the same time as text.
		/// </summary>
		[Browsable(false),CategoryAttribute("Query Read Only Parameters"),ReadOnly(true)]
		public DateTime TimeStamp 
		{
			get {return m_datetime; }
		}

		[Browsable(true),CategoryAttribute("Query Read Only Parameters"),ReadOnly(true)]
		public string TimeStampAsString
		{
			get { return m_timestamp; }
		}
		[Browsable(true),CategoryAttribute("Query Read Only Parameters"),ReadOnly(true),Description("Indicates the outcome of the query after query is completed.")]
		public bool Error 
		{
			get{return m_error;}
		}

        #region
        [Browsable(true), CategoryAttribute("Logging Parameters"), ReadOnly(false)]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value; }
        }
        #endregion

		#endregion

		#region Initialization
		/// <summary>
		/// DLSRef must be stored before InitializeVars runs, because InitializeVars passes it to
		/// the new queue.
		/// </summary>
		public LogNASSignalingQueue(DLSMain instance)
		{
			DLSRef			= instance;
			InitializeVars();
		}

		/// <summary>
		/// Drops the reference only; the queue's own finalizer performs any unsubscribe.
		/// </summary>
		~LogNASSignalingQueue()
		{
			
			m_NASSignalingProtocolEventQueue	= null;
		}

		/// <summary>
		/// Resets the step's parameters to defaults and creates a fresh queue; the shared filter
		/// list is created only if it does not exist yet.
		/// </summary>
		protected override void InitializeVars()
		{
			// The queue receives the already stored DLSMain reference, which SubscribeToEvents
			// later uses to reach the platform.
			m_NASSignalingProtocolEventQueue	= new NASSignalingProtocolEventQueue(DLSRef);
			// These defaults set every filter to its Any value, so a step started without changes
			// registers a filter that accepts any message.
			m_NASSubscriber						= "LTENASSubscriber";
			m_logicalchannel					= LogicalChannel.LOG_CHAN_ANY;
			m_message							= NASMessageTypes.eAAMessageType_Any;
			// Zero-padded placeholder shown until a successful Query replaces it with unpadded
			// parts.
			m_timestamp							= "00:00:00.000";
			m_error								= false;
			m_eNodeBID							= eNodeBIDEnum.eNodeB_Any;
			m_framenumber						= 0;
			m_srbID								= 0;

            // Starting is the default action, so the first execute of a new step starts logging.
            m_loggingstate = loggingState.StartLogging;
			// The list is static, so a new instance must not replace a list that other instances
			// have already filled with filters.
			if (PropertiesMapToSubscriberList == null)
				PropertiesMapToSubscriberList = new List<PropertiesMapToSubscriber>();
			}
		#endregion  
		
		#region Public Methods
		public DLSResultEnum Clear(string Subscriber)
		{
			// Only DLS_SUCCESS is ever returned; every failure inside the try, including one from
			// the trace call, is rethrown as DLSException, so the starting DLS_ERROR never reaches
			// the caller.
			DLSResultEnum result	= DLSResultEnum.DLS_ERROR;

			try
			{
				DLSLogging.Trace("Clearing NAS SignalingQueue for "+Subscriber);
				m_NASSignalingProtocolEventQueue.Clear(Subscriber);
				result				= DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception except)
			{
				throw new DLSException("Error clearing Queue for "+Subscriber,except);
			}
			return result;
		}
		/// <summary>
		/// Each subscriber is processed in turn; an exception for one stops the loop and discards
		/// the earlier results.
		/// </summary>
		public DLSResultEnum[] Clear(string[] Subscriber)
		{
			DLSResultEnum[] result	= new DLSResultEnum[Subscriber.Length];
			for(int x =0;x<Subscriber.Length;x++)
				result[x]			=Clear(Subscriber[x]);
			return result;					
		}

		public int Count(string Subscriber)
		{
			// The -1 starting value is never returned, since any failure inside the try is
			// rethrown; a count of zero comes from the queue itself.
			int result = -1;

			try
			{
				DLSLogging.Trace("Getting NAS SignalingQueue count for "+Subscriber);
				result	= m_NASSignalingProtocolEventQueue.Count(Subscriber);
			}
			catch(Exception except)
			{
				throw new DLSException("Error retrieving Queue Count for "+Subscriber,except);
			}
			return result;
		}
		public int[] Count(string[] Subscriber)
		{
			// Like the Clear overload, one failing name aborts the whole array with an exception
			// and the counts already read are lost.
			int[] result			= new int[Subscriber.Length];
			for(int x=0;x<Subscriber.Length;x++)
				result[x]			=Count(Subscriber[x]);
			return result;
		}

		/// <summary>
		/// Removes the oldest entry for the subscriber; failures from the queue, including an empty
		/// queue, surface as DLSException.
		/// </summary>
		public NASSignalingEvent Dequeue(string Subscriber)
		{
			// The struct's fields are passed by ref, so the queue writes each value directly into
			// this result.
			NASSignalingEvent result;
			result = new NASSignalingEvent();
			try
			{
				m_NASSignalingProtocolEventQueue.Dequeue( ref result.messageTimeHour,
													ref result.messageTimeMinute,
													ref result.messageTimeSecond,
													ref result.messageTimeMillisecond,
													ref result.frameNumber,
													ref result.messageType,
													ref result.messageDirection,
													ref result.logicalChannel,
													ref result.eNodeBId,
													ref result.cellId,
													ref result.srbId,
													ref result.messageData,
													Subscriber);
			}
			catch(Exception e)
			{
				throw new DLSException(e);
			}
			return result;
		}
		public NASSignalingEvent[] Dequeue(string[] Subscriber)
		{
			// Names are dequeued in order; if a later name throws, the entries already removed for
			// earlier names are gone from their queues but not returned.
			NASSignalingEvent[] result = new NASSignalingEvent[Subscriber.Length];
			for(int x=0;x<Subscriber.Length;x++)
				result[x]			=Dequeue(Subscriber[x]);
			return result;		
		}

		/// <summary>
		/// Returns the oldest entry without removing it; the messageData array is the same one held
		/// in the queue.
		/// </summary>
		public NASSignalingEvent Peek(string Subscriber)
		{
			NASSignalingEvent result;
			result = new NASSignalingEvent();

			try
			{
				m_NASSignalingProtocolEventQueue.Peek( ref result.messageTimeHour,
														ref result.messageTimeMinute,
														ref result.messageTimeSecond,
														ref result.messageTimeMillisecond,
														ref result.frameNumber,
														ref result.messageType,
														ref result.messageDirection,
														ref result.logicalChannel,
														ref result.eNodeBId,
														ref result.cellId,
														ref result.srbId,
														ref result.messageData,
														Subscriber);
				return result;
			}
			catch(Exception e)
			{
				throw new DLSException(e);
			}
		}
		public NASSignalingEvent[] Peek(string[] Subscriber)
		{
			// Peeking removes nothing, so repeating this call returns the same entries as long as
			// nothing else dequeues in between.
			NASSignalingEvent[] result = new NASSignalingEvent[Subscriber.Length];
			for(int x=0;x<Subscriber.Length;x++)
				result[x]			=Peek(Subscriber[x]);
			return result;
		}

		public DLSResultEnum StartLogging(string Subscriber)
		{
			// With no subscribers SubscriberCount is 0, so SubscribeToEvents runs; Enable then
			// raises the count to 1, and a second start for any name skips the subscribe.
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;

			try
			{
				DLSLogging.Trace("LogNASSignalingQueue.StartLogging for Subscriber:"+Subscriber);
				// Only the first subscriber hooks the decoder event; later subscribers reuse the
				// same handler, which routes by filter list.
				if(m_NASSignalingProtocolEventQueue.SubscriberCount == 0)
				{
					DLSLogging.Trace("Subscribe to Events for first Subscriber :" + Subscriber);
					m_NASSignalingProtocolEventQueue.SubscribeToEvents();
				}
				DLSLogging.Trace("Enable NAS Queue for Subscriber :" + Subscriber);
				// Starting the same subscriber again with different filter properties adds a
				// second filter for that name instead of replacing the first.
				m_NASSignalingProtocolEventQueue.Enable(Subscriber, eNodeBID, Logical_Channel, NASMessage);
				DLSLogging.Trace("Start Logging for Subscriber :" + Subscriber);
				m_NASSignalingProtocolEventQueue.StartLogging( Subscriber);

				// The platform instance is fetched on every start, so the listen flag is checked
				// and set even when the subscribe step was skipped; a null instance only skips the
				// traces and the listen switch.
				Miroria.LTE.OTA.LTEMessages lTEMessages = DLSRef.SS.LTE.GetLTEMessageInstFromPlatform();
				if (lTEMessages != null)
					DLSLogging.Trace("Current state of listen LTE OTA message is:" + lTEMessages.Listen.ToString());
				// Listening is switched on only when off; it is never switched off here, even when
				// logging stops.
				if (lTEMessages != null && !lTEMessages.Listen)
					lTEMessages.Listen = true;

				if (lTEMessages != null)
					DLSLogging.Trace("Current state of listen LTE OTA message is:" + lTEMessages.Listen.ToString());

				result = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				throw new DLSException(e);
			}

			return result;
		}
		public DLSResultEnum[] StartLogging(string[] Subscriber)
		{
			// Names are started in order, so the first name in the array triggers the event
			// subscription when none is active.
			DLSResultEnum[] result = new DLSResultEnum[Subscriber.Length];
			for(int x=0;x<Subscriber.Length;x++)
				result[x]			=StartLogging(Subscriber[x]);
			return result;
		}

		public DLSResultEnum StopLogging(string Subscriber)
		{
			// The order is the reverse of StartLogging: the base logging is stopped, the filter
			// and subscriber are disabled, and the handler is unhooked if the count has reached
			// zero.
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;
			try
			{
				DLSLogging.Trace("LogNASSignalingQueue.StopLogging for Subscriber:"+Subscriber);
				// Stopping with no subscribers throws, so an unmatched stop is reported as an
				// error.
				if(m_NASSignalingProtocolEventQueue.SubscriberCount == 0)
					throw new DLSException("There are no subscribers currently logging");
				DLSLogging.Trace("Stop Logging for Subscriber :" + Subscriber);
				m_NASSignalingProtocolEventQueue.StopLogging(Subscriber);
				DLSLogging.Trace("DISABLE QUEUE for Subscriber :" + Subscriber);
				// Disable removes the filter only when all four properties equal the ones passed
				// to Enable, so the step's filter properties must be unchanged between start and
				// stop.
				m_NASSignalingProtocolEventQueue.Disable(Subscriber, eNodeBID, Logical_Channel, NASMessage);
				// The event handler is unhooked only after the last subscriber is disabled,
				// mirroring the subscribe on the first subscriber in StartLogging.
				if(m_NASSignalingProtocolEventQueue.SubscriberCount == 0)
				{
					DLSLogging.Trace("UNSubscribe TO EVENTS FOR FISRT SUBSCRIBER :" + Subscriber);
					m_NASSignalingProtocolEventQueue.UnsubscribeToEvents();
				}
				result = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				throw new DLSException(e);
			}
			return result;
		}
		public DLSResultEnum[] StopLogging(string[] Subscriber)
		{
			// The first name that fails, including a stop made after no subscribers remain, ends
			// the loop by throwing.
			DLSResultEnum[] result = new DLSResultEnum[Subscriber.Length];
			for(int x=0;x<Subscriber.Length;x++)
				result[x]			=StopLogging(Subscriber[x]);
			return result;
		}

		/// <summary>
		/// Finds the first queued message for the configured subscriber that matches the step's
		/// message type, channel and base station, and copies its time, station, frame and bearer
		/// into the read-only properties.
		/// </summary>
		public DLSResultEnum Query()
		{
			// DLS_SUCCESS is returned both on a match and when nothing matches; callers tell the
			// two apart through Error.
			DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
		
			// Error stays true unless a match is found; it is cleared only on success.
			m_error = true;
			NASSignalingEvent ota_CeNASMessage;
			ota_CeNASMessage = new NASSignalingEvent();
			int messageIndex;
			DLSLogging.Trace("Executing DLS.LogNASSignalingQueue.Query()");

			try
			{
				messageIndex = 0;
				DLSLogging.Trace("m_NASSubscriber =" +m_NASSubscriber
					+ ", m_message ="+ m_message.ToString()
					+ ", message number ="+((int)m_message)
					+ ", logical channel =" +m_logicalchannel.ToString()
					+ ", eNodeBID = " +this.eNodeBID);

				DLSMain.InstrumentAPITrace("Query RRC Message : NASSubscriber ="+m_NASSubscriber
					+ ", Message ="+m_message.ToString()
					+ ", Message Type ="+((int)m_message)
					+ ", logical channel ="+m_logicalchannel.ToString()
					+ ", eNodeBID = " +((eNodeBIDEnum)m_eNodeBID).ToString());

				// FindMessage throws when the subscriber is unknown or its queue is empty, so
				// those cases end in a thrown DLSError rather than a normal return with Error set.
				ota_CeNASMessage = FindMessage(m_NASSubscriber,(int)m_message, m_logicalchannel, (int)m_eNodeBID, out messageIndex);
				DLSLogging.Trace("Messageindex = " +messageIndex);

				if(messageIndex != -1)
				{
					m_error = false;
					// Parts are not zero-padded, so 9:5:3.7 gives "9:5:3.7" rather than
					// "09:05:03.007".
					m_timestamp = ota_CeNASMessage.messageTimeHour.ToString() 
								+":"+ota_CeNASMessage.messageTimeMinute.ToString() 
								+":"+ota_CeNASMessage.messageTimeSecond.ToString() 
								+"."+ota_CeNASMessage.messageTimeMillisecond.ToString();
					
					// The DateTime is built on the default date with only the time of day added,
					// so only its time part carries information.
					m_datetime = new DateTime().AddHours(ota_CeNASMessage.messageTimeHour);
					m_datetime = m_datetime.AddMinutes(ota_CeNASMessage.messageTimeMinute);
					m_datetime = m_datetime.AddSeconds(ota_CeNASMessage.messageTimeSecond);
					m_datetime = m_datetime.AddMilliseconds(ota_CeNASMessage.messageTimeMillisecond);
					
					// The stored one-based eNodeBId is converted back to the zero-based enum, so after a query eNodeBID
					// holds the value from the message and later starts, stops or queries filter
					// with it.
					m_eNodeBID = (eNodeBIDEnum)ota_CeNASMessage.eNodeBId - 1;
					m_framenumber = ota_CeNASMessage.frameNumber;
					m_srbID = ota_CeNASMessage.srbId;
					DLSLogging.Trace("Timestamp = "+m_timestamp+", m_eNodeBID = "+m_eNodeBID+", m_framenumber = "+m_framenumber+", srbId = " +m_srbID+ ", Message = "+ota_CeNASMessage.messageData.GetLength(0)+ota_CeNASMessage.messageData.ToString());

					DLSMain.InstrumentAPITrace("Query Result : Message Timestamp = "+m_timestamp 
												+", eNodeBID = "+m_eNodeBID
												+", Frame Number = "+m_framenumber
												+", Signaling Radio Bearer Id = "+m_srbID);
				}
				else
					m_error = true;
			}
			catch(Exception ex)
			{
				result = DLSResultEnum.DLS_ERROR;
				throw new DLSError("Error Occured During LogNASSignallingQueue.Query() : ",ex);
			}
			return result;
		}

		/// <summary>
		/// The step's single execute entry point: LoggingState picks whether this call starts or
		/// stops logging for the configured subscriber.
		/// </summary>
		public override DLSResultEnum StartLogging()
        {
            // Any failure from the start or the stop, including the DLSException for a stop with
            // no subscribers, is wrapped once more in DLSError.
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;

            DLSLogging.Trace("LogNASSignallingQueue.Startlogging: Logging State = " + m_loggingstate.ToString());

            try
            {
                if (loggingState.StartLogging == m_loggingstate)
                {
                    DLSLogging.Trace("LogNASSignallingQueue.StartLogging: Subscriber = " + m_NASSubscriber);
                    StartLogging(m_NASSubscriber);
                    DLSMain.InstrumentAPITrace("Start Logging successful for Subscriber : " + m_NASSubscriber);
                }
                else
                {
                    DLSLogging.Trace("LogNASSignallingQueue.StopLogging: Subscriber = " + m_NASSubscriber);
                    StopLogging(m_NASSubscriber);
                    DLSMain.InstrumentAPITrace("Stop Logging successful for Subscriber : " + m_NASSubscriber);
                }

            }

            catch (Exception ex)
            {
                result = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured during LogNASSignallingQueue.Startlogging() : ", ex);
            }
            
            return result;
        }

        /// <summary>
        /// Does nothing; stopping is done through StartLogging with LoggingState set to
        /// StopLogging.
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            return DLSResultEnum.DLS_SUCCESS;
        }
        #endregion
		
		#region FindMessage Methods
		/// <summary>
		/// Searches from the start of the queue with FindFirst; StartFromIndex is passed as 0 but
		/// FindFirst ignores it anyway.
		/// </summary>
		public NASSignalingEvent FindMessage(string Subscriber, int MessageType, LogicalChannel logicalChannel, int eNodebID, out int messageindex)
		{
			SearchCriterionEnum SearchCriterion = SearchCriterionEnum.FindFirst;
			int StartFromIndex	= 0;
			return this.FindMessage(Subscriber, MessageType, logicalChannel, eNodebID, out messageindex, SearchCriterion, StartFromIndex);
		}
		public NASSignalingEvent FindMessage(string Subscriber, int MessageType, LogicalChannel logicalChannel, int eNodebID, out int messageindex, SearchCriterionEnum SearchCriterion, int StartFromIndex)
		{
			// Create a generic event
			NASSignalingEvent ota_CeNASMessage;
			// Only the three filter fields are seeded; on no match the queue leaves every ref
			// field untouched, so the returned struct holds the filters and zeros or null.
			ota_CeNASMessage = new NASSignalingEvent();
			ota_CeNASMessage.messageType = MessageType;
			ota_CeNASMessage.logicalChannel = logicalChannel;
			ota_CeNASMessage.eNodeBId= eNodebID;

			try
			{
				// The filter fields travel by ref, so on a match they are overwritten with the
				// entry's values, including its one-based eNodeBId.
				m_NASSignalingProtocolEventQueue.FindMessage( ref ota_CeNASMessage.messageTimeHour,
															ref ota_CeNASMessage.messageTimeMinute,
															ref ota_CeNASMessage.messageTimeSecond,
															ref ota_CeNASMessage.messageTimeMillisecond,
															ref ota_CeNASMessage.frameNumber,
															ref ota_CeNASMessage.messageType,
															ref ota_CeNASMessage.messageDirection,
															ref ota_CeNASMessage.logicalChannel,
															ref ota_CeNASMessage.eNodeBId,
															ref ota_CeNASMessage.cellId,
															ref ota_CeNASMessage.srbId,
															ref ota_CeNASMessage.messageData,
															out messageindex,
															Subscriber,
															SearchCriterion,
															StartFromIndex);
				return ota_CeNASMessage;
			}
			catch(Exception e)
			{
				throw new DLSException(e);
			}
		}

		/// <summary>
		/// Passes straight to the queue, so decoding needs the platform instance stored by
		/// SubscribeToEvents and uses the queue's remembered last message.
		/// </summary>
		public bool GetIEByPath(ref string value , string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
        {
		    return m_NASSignalingProtocolEventQueue.GetIEByPath(ref value,path,messageData,UseAbsolutePath, Occurrence, ref valueHEX);
        }
		#endregion
		
		#region Event Queue Handling

	    /// <summary>
	    /// Extends EventQueue with NAS handling: it hooks the decoder's NAS event, turns each event
	    /// into an entry, routes it through the static filter list, and reads entries back as
	    /// separate fields.
	    /// </summary>
	    private class NASSignalingProtocolEventQueue : EventQueue
		{
			#region Data
			/// <summary>
			/// Held as object and cast at each use; set by SubscribeToEvents, and
			/// UnsubscribeToEvents leaves it set after unhooking.
			/// </summary>
			private Object m_LTEMessages = null;
			private DLSMain m_DLSRef = null;

			/// <summary>
			/// Per-queue decode state; lastMessage keeps the text form of the most recent message
			/// bytes given to GetIEByPath.
			/// </summary>
			private struct OTAData
			{
				public System.Threading.AutoResetEvent autoEvent;
				public Instruments.CeAirAccess.eAAMessageTypeEnum lastMessageType;
				public string lastMessage;
				public Instruments.CeAirAccess.eAAMessageTypeEnum messageToWait;
			}
			private OTAData OTAdatabase;

			#endregion
			#region Properties
			/// <summary>
			/// Calls the base class's method of the same name; the outer StartLogging and
			/// StopLogging use it to decide when to hook and unhook the decoder event.
			/// </summary>
			public int SubscriberCount
			{
				get { return SubscriberCount();}
			}
			#endregion

			#region Public Methods
			/// <summary>
			/// Only stores the reference; nothing is hooked until SubscribeToEvents runs.
			/// </summary>
			public NASSignalingProtocolEventQueue(DLSMain DLSRef)
			{
				m_DLSRef = DLSRef;
			}

			/// <summary>
			/// Unhooks the handler only when a handler may still be attached and subscribers
			/// remain.
			/// </summary>
			~NASSignalingProtocolEventQueue()
			{
				if(m_LTEMessages != null && this.SubscriberCount() > 0)
					UnsubscribeToEvents();
				// Cleanup runs whether or not the handler was unhooked, as it also does at the end
				// of UnsubscribeToEvents.
				Cleanup();
			}

			internal void SubscribeToEvents()
			{
				// Initialize runs before the platform instance is fetched, so the base queue is
				// prepared even when validation mode leaves no handler attached.
				Initialize();
				DLSLogging.Trace("NASSignalingProtocolEventQueue:Subscribing to Events");
				// Fetched anew on each subscribe and stored for UnsubscribeToEvents and
				// GetIEByPath.
				m_LTEMessages = m_DLSRef.SS.LTE.GetLTEMessageInstFromPlatform();
				if(m_LTEMessages != null)
				{
					DLSLogging.Trace("plugging in NAS event handler");
					((Miroria.LTE.OTA.LTEMessages)m_LTEMessages).OTADecoder.NASProtocolEvent += new Miroria.LTE.OTA.LTEMessages.LTEMessageEventHandler(NASSignalingProtocolEventHandler);
				}
				else
				{
					// In validation mode a missing LTE messaging instance is tolerated and no
					// handler is attached, so no messages are queued.
					if(m_DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					throw new DLSException("LTE messaging not initialized");
				}
			}

			internal void UnsubscribeToEvents()
			{
				// Removing a newly created delegate works because delegate equality compares
				// target and method, so this unhooks the handler added by SubscribeToEvents.
				if(m_LTEMessages != null)
				{
					DLSLogging.Trace("unsubscribe NAS event handler");
					((Miroria.LTE.OTA.LTEMessages)m_LTEMessages).OTADecoder.NASProtocolEvent -= new Miroria.LTE.OTA.LTEMessages.LTEMessageEventHandler(NASSignalingProtocolEventHandler);
				}
				// Cleanup runs even when no instance was stored, as happens in validation mode.
				Cleanup();
			}

	        /// <summary>
	        /// Runs once per NAS event while hooked; it builds one entry, picks at most one
	        /// subscriber from the static filter list and enqueues the entry for it.
	        /// </summary>
	        private void NASSignalingProtocolEventHandler(DateTime TimeStamp, object NASData)
			{
				DLSLogging.Trace("LogNASSignalingQueue.NASSignalingProtocolEventHandler");

				try
				{
					// A new entry object is made for each event, so queued items never share state
					// with later events.
					NASSignalingProtocolEventQueueData logNASState = new NASSignalingProtocolEventQueueData();
					PropertiesMapToSubscriber NASPropertiesMap = new PropertiesMapToSubscriber();
					
					int iCounter = 0;

					DLSLogging.Trace("NASSignallingProtocol Event received");
					
					// Only the time of day is kept from the timestamp; the date part is dropped.
					logNASState.messageTimeHour						= TimeStamp.Hour;
					logNASState.messageTimeMinute					= TimeStamp.Minute;
					logNASState.messageTimeSecond					= TimeStamp.Second;
					logNASState.messageTimeMillisecond				= TimeStamp.Millisecond;
					// NASData is read as an object array with a fixed slot order: 0 type, 1
					// direction, 2 base station, 3 cell, 4 bearer, 5 channel, 6 frame, 7 data; a
					// differing layout throws here and is rethrown as a DLSException.
					logNASState.messageType							= (int)((object[])NASData).GetValue(0);
					logNASState.messageDirection					= (MessageDirection)((object[])NASData).GetValue(1);
					logNASState.eNodeBId							= (int)((object[])NASData).GetValue(2);
					logNASState.cellId								= (int)((object[])NASData).GetValue(3);
					logNASState.srbId								= (int)((object[])NASData).GetValue(4);
					logNASState.logicalChannel						= (LogicalChannel)((object[])NASData).GetValue(5);
					logNASState.frameNumber							= (int)((object[])NASData).GetValue(6);
					byte[] ba = (byte[])((object[])NASData).GetValue(7);
					// The byte array is cloned so the queued entry keeps its own copy of the
					// message data, independent of the array passed in by the event.
					logNASState.messageData						= (byte[])ba.Clone();

					DLSLogging.Trace("Enqueue NAS message:", (Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum)logNASState.messageType);

					#region Check if this message is belong to any queued Subscriber and message config.

					// The event carries a one-based base station number while eNodeBIDEnum is
					// zero-based, so subtracting one lets 1 match eNodeB_1 (0) and 2 match
					// eNodeB_2 (1) in the filter below.
					NASPropertiesMap.eNodeBID = (eNodeBIDEnum)logNASState.eNodeBId - 1;
					NASPropertiesMap.NASLogicalChannel = logNASState.logicalChannel;
					NASPropertiesMap.NASMessage = (NASMessageTypes)logNASState.messageType;

					// Filters are tried in list order and the message goes to the first match
					// only, because of the break, so two subscribers whose filters overlap never
					// both receive the same message.
					for (iCounter = 0; iCounter < PropertiesMapToSubscriberList.Count; iCounter++)
					{
						// Each of the three tests accepts the filter's Any value or an exact
						// match; for an event with station 2, channel 2 and type 103, a filter of
						// eNodeB_2, LOG_CHAN_ANY and eAAMessageType_LTENAS_AttachRequest matches.
						if ((PropertiesMapToSubscriberList[iCounter].eNodeBID == eNodeBIDEnum.eNodeB_Any || PropertiesMapToSubscriberList[iCounter].eNodeBID == NASPropertiesMap.eNodeBID))
						{
							if ((PropertiesMapToSubscriberList[iCounter].NASLogicalChannel == LogicalChannel.LOG_CHAN_ANY || PropertiesMapToSubscriberList[iCounter].NASLogicalChannel == NASPropertiesMap.NASLogicalChannel))
							{
								if ((PropertiesMapToSubscriberList[iCounter].NASMessage == NASPropertiesMap.NASMessage || PropertiesMapToSubscriberList[iCounter].NASMessage == NASMessageTypes.eAAMessageType_Any))
								{
									DLSLogging.Trace("Enqueue NAS message: Subscriber:" + PropertiesMapToSubscriberList[iCounter].Subscriber + ", eNodeBID = " + NASPropertiesMap.eNodeBID.ToString() + ", NASLogicalChannel = " + NASPropertiesMap.NASLogicalChannel.ToString() + ", NASMessage = " + NASPropertiesMap.NASMessage.ToString());
									// Enqueue is the base queue's method and is called at most
									// once per event.
									Enqueue(logNASState, PropertiesMapToSubscriberList[iCounter].Subscriber);
									break;
								}
							}
						}
					}
					#endregion
					// iCounter equals the list count only when the loop ran to the end without a
					// match; a break leaves it smaller, so this detects a message no filter
					// accepted.
					if (PropertiesMapToSubscriberList.Count == iCounter)
					{
						DLSLogging.Trace("Cann't enqueue NAS message due to it can't find corresponding Subscriber, eNodeBID = " + NASPropertiesMap.eNodeBID.ToString() + ", NASLogicalChannel = " + NASPropertiesMap.NASLogicalChannel.ToString() + ", NASMessage = " + NASPropertiesMap.NASMessage.ToString());
					}
				}
				catch (Exception e)
				{
					// Any failure, such as a bad cast from NASData or a null byte array reaching
					// Clone, is rethrown to the code that raised the event.
					throw new DLSException(e);
				}
			}
	        #endregion
			
			#region GetIEByPath Methods

			/// <summary>
			/// Remembers the last non-empty message as text and asks the platform instance to
			/// extract the element at path from it; the results come back through value and
			/// valueHEX.
			/// </summary>
			internal bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
            {
				if((messageData != null) && (messageData.Length != 0))
                {
                    // Message bytes are turned into a string one byte per character with ASCII,
                    // and kept as lastMessage so a later call with null or empty data decodes the
                    // previous message again.
                    OTAdatabase.lastMessage = System.Text.Encoding.ASCII.GetString(messageData, 0, messageData.Length);
                }

				// A missing last message is only traced; the decode below still runs, with a null
				// message.
				if(OTAdatabase.lastMessage == null)
                    DLSLogging.Trace("[NASSignalingProtocolEventQueue] GetIEByPath: lastMessage not initialized, exit ...");
                
                bool success= false;
				// m_LTEMessages is set only by SubscribeToEvents, so decoding needs logging to
				// have been started first.
				if(((Miroria.LTE.OTA.LTEMessages)m_LTEMessages).GetOTAInformationElement(ref value, OTAdatabase.lastMessage, path, UseAbsolutePath, Occurrence, ref valueHEX))
				{
						DLSLogging.Trace("[NASSignalingProtocolEventQueue] GetIEByPath: Generic value = " + value);
						success = true;
				}
				else
				{
						DLSLogging.Trace("[NASSignalingProtocolEventQueue] GetIEByPath: Error in messsage decode");
						success = false;
				}
				return success;
			}

			#endregion
			
			#region Logging Methods

			public void Enable(string Subscriber, eNodeBIDEnum eNodeBID, LogicalChannel NASLogicalChannel, NASMessageTypes NASMessage)
			{
				// Adds the subscriber's base queue when needed and registers the filter in the
				// static list; a filter that is already present is only traced.
				PropertiesMapToSubscriber structSignalingProperties;
				structSignalingProperties = new PropertiesMapToSubscriber();

				// The base queue is created once per subscriber; further calls only add filters.
				if (!(SubscriberExists(Subscriber)))
				{
					DLSLogging.Trace("Enabling Queue Subscriber = " + Subscriber + ", eNodeBID = " + eNodeBID.ToString() + ", NASLogicalChannel = " + NASLogicalChannel.ToString() + ", NASMessage = " + NASMessage.ToString());
					base.Enable(Subscriber);
				}

				structSignalingProperties.eNodeBID = eNodeBID;
				structSignalingProperties.NASLogicalChannel = NASLogicalChannel;
				structSignalingProperties.NASMessage = NASMessage;
				structSignalingProperties.Subscriber = Subscriber;

				// Contains on the struct compares all four fields by value, so the same subscriber
				// may hold several filters that differ in station, channel or message type.
				if (!PropertiesMapToSubscriberList.Contains(structSignalingProperties))
				{
					PropertiesMapToSubscriberList.Add(structSignalingProperties);
				}
				else
				{
					DLSLogging.Trace("Cann't enqueue due to Subscriber is already exist,  Subscriber = " + Subscriber + ", eNodeBID = " + eNodeBID.ToString() + ", NASLogicalChannel = " + NASLogicalChannel.ToString() + ", NASMessage = " + NASMessage.ToString());
				}

				// With one subscriber this only traces when the platform instance is set; nothing
				// else is switched on here.
				if (SubscriberCount() == 1)
				{
					try
					{
						if (m_LTEMessages != null)
						{
							DLSLogging.Trace("Enabling Collection for LTE_NAS_PROTOCOL_INFO");
						}
					}
					catch (Exception e)
					{
						throw new DLSException(e);
					}
				}
			}
			
			public void Disable(string Subscriber, eNodeBIDEnum eNodeBID, LogicalChannel NASLogicalChannel, NASMessageTypes NASMessage)
			{
	            // base.Disable runs for the subscriber before the filter lookup, whether or not a
	            // matching filter is then found.
	            base.Disable(Subscriber);
				
				PropertiesMapToSubscriber structSignalingProperties;
				structSignalingProperties = new PropertiesMapToSubscriber();

				structSignalingProperties.eNodeBID = eNodeBID;
				structSignalingProperties.NASLogicalChannel = NASLogicalChannel;
				structSignalingProperties.NASMessage = NASMessage;
				structSignalingProperties.Subscriber = Subscriber;

				// Remove on a list of structs also compares by value, so only the entry with all
				// four fields equal is removed.
				if (PropertiesMapToSubscriberList.Contains(structSignalingProperties))
				{
					PropertiesMapToSubscriberList.Remove(structSignalingProperties);
				}
				else
				{
					DLSLogging.Trace("Cann't dequeue due to Subscriber isn't exist, Subscriber = " + Subscriber + ", eNodeBID = " + eNodeBID.ToString() + ", NASLogicalChannel = " + NASLogicalChannel.ToString() + ", NASMessage = " + NASMessage.ToString());
				}

				// Like the check in Enable, this only traces; unhooking is left to the caller.
				if (SubscriberCount() == 0)
	            {
	                try
	                {
	                    if (m_LTEMessages != null)
	                    {
							DLSLogging.Trace("Disabling Collection of LTE_NAS_PROTOCOL_INFO");
	                    }
	                }
	                catch (Exception e)
	                {
	                    throw new DLSException(e);
	                }
	            }
			}

			/// <summary>
			/// These overrides pass straight through to EventQueue without extra handling.
			/// </summary>
			public override void StartLogging(string Subscriber)
			{
				base.StartLogging(Subscriber);
			}

			public override void StopLogging(string Subscriber)
			{
				base.StopLogging(Subscriber);
			}

			public override int Count(string Subscriber)
			{
				return base.Count(Subscriber);
			}

			public override void ClearQueueForAllSubscribers()
			{
				base.ClearQueueForAllSubscribers();
			}

			public override void Clear(string Subscriber)
			{
				base.Clear(Subscriber);
			}

			public void Dequeue(	ref int messageTimeHour, 
									ref int messageTimeMinute, 
									ref int messageTimeSecond, 
									ref int messageTimeMillisecond,
									ref int frameNumber, 
									ref int messageType, 
									ref MessageDirection messageDirection,
									ref LogicalChannel logicalChannel,
									ref int eNodeBId,
									ref int cellId,
									ref int srbId,
									ref byte[] messageData,
									string Subscriber)
			{
				// The base Dequeue returns an object, which is cast back to the entry type the
				// handler enqueued.
				NASSignalingProtocolEventQueueData data = (NASSignalingProtocolEventQueueData)Dequeue(Subscriber);

                
                messageTimeHour         = data.messageTimeHour;
                messageTimeMinute       = data.messageTimeMinute;
                messageTimeSecond       = data.messageTimeSecond;
                messageTimeMillisecond  = data.messageTimeMillisecond;
				frameNumber				= data.frameNumber;
				messageType				= data.messageType;
				messageDirection		= data.messageDirection;
				logicalChannel			= data.logicalChannel;
				eNodeBId				= data.eNodeBId;
				cellId					= data.cellId;
				srbId					= data.srbId;
				messageData				= data.messageData;
			}

			public void Peek(	 ref int messageTimeHour, 
								ref int messageTimeMinute, 
								ref int messageTimeSecond, 
								ref int messageTimeMillisecond,
								ref int frameNumber, 
								ref int messageType, 
								ref MessageDirection messageDirection,
								ref LogicalChannel logicalChannel,
								ref int eNodeBId,
								ref int cellId,
								ref int srbId,
								ref byte[] messageData,
								string Subscriber)
			{
				// Reads the oldest entry without removing it and copies its fields out the same
				// way Dequeue does.
				NASSignalingProtocolEventQueueData data = (NASSignalingProtocolEventQueueData)base.Peek(Subscriber);
				
				messageTimeHour			= data.messageTimeHour;
				messageTimeMinute		= data.messageTimeMinute;
				messageTimeSecond		= data.messageTimeSecond;
				messageTimeMillisecond	= data.messageTimeMillisecond;
				frameNumber				= data.frameNumber;
				messageType				= data.messageType;
				messageDirection		= data.messageDirection;
				logicalChannel			= data.logicalChannel;
				eNodeBId				= data.eNodeBId;
				cellId					= data.cellId;
				srbId					= data.srbId;
				messageData				= data.messageData;
			}

			/// <summary>
			/// Always searches forward from position 0 and returns the first match; it takes no
			/// search criterion and no start index.
			/// </summary>
			public void FindMessage(ref int messageTimeHour, 
									ref int messageTimeMinute, 
									ref int messageTimeSecond, 
									ref int messageTimeMillisecond,
									ref int frameNumber, 
									ref int messageType, 
									ref MessageDirection messageDirection,
									ref LogicalChannel logicalChannel,
									ref int eNodeBID,
									ref int cellId,
									ref int srbId,
									ref byte[] messageData,
									out int messageindex,
									string Subscriber)
			{
				bool findAnyeNodeBId		= true;
				bool findAnyMessageType		= true;
				bool findAnyLogicalChannel	= true;

				// Set first so that every return without a match leaves the not-found value.
				messageindex				= -1;

				// The search holds the static messagelookup lock and works on a snapshot from
				// CopyToArray, so the indexes returned refer to queue positions at the time of the
				// copy.
				lock(messagelookup)
				{
					// Check Subscriber
					if(Subscriber == "" || Subscriber == null)
					{
						throw(new Exception("Subscriber string cannot be empty."));
					}
					if (!(SubscriberExists(Subscriber)))
					{
						throw(new Exception("Subscriber does not exist : " + Subscriber));
					}
					// An empty queue throws here instead of returning messageindex -1.
					if(base.Count(Subscriber) == 0)
					{
						throw(new Exception("Queue is empty."));
					}

					object[] currentQueue = null;
					CopyToArray(Subscriber, out currentQueue);

					// Each filter becomes an Any flag: -1 for station and type, LOG_CHAN_ANY for
					// channel.
					if (eNodeBID == -1)
						findAnyeNodeBId = true;
					else findAnyeNodeBId = false;
					if (logicalChannel == LogicalChannel.LOG_CHAN_ANY)
						findAnyLogicalChannel = true;
					else findAnyLogicalChannel = false;
					if (messageType == -1)
						findAnyMessageType = true;
					else findAnyMessageType = false;

					NASSignalingProtocolEventQueueData data = new NASSignalingProtocolEventQueueData();
					int index;
					// Check queue for match
					for(index=0;index<currentQueue.GetLength(0);index++)
					{
						// With a zero-based filter of 0, only entries whose stored station number
						// is 1 pass the test below.
						data = (NASSignalingProtocolEventQueueData)currentQueue[index];
						DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype ="+  data.messageType 
							+", logicalChannel = "+data.logicalChannel
							+ " , eNodeBId = "+data.eNodeBId
							+ ", time = "+data.messageTimeHour.ToString()+":"+data.messageTimeMinute.ToString()+":"+data.messageTimeSecond.ToString()+":"+data.messageTimeMillisecond.ToString());

						// The stored eNodeBId is the one-based station number, and a specific
						// eNodeBID is the zero-based index of that station.
						if ( ((data.messageType == messageType) || findAnyMessageType)
								&& ((data.logicalChannel == logicalChannel) || findAnyLogicalChannel)
								&& ((data.eNodeBId == eNodeBID + 1) || findAnyeNodeBId))
						{
							// On a match every ref parameter is overwritten with the entry's
							// values, so eNodeBID now holds the one-based stored number.
							messageTimeHour				= data.messageTimeHour;
							messageTimeMinute			= data.messageTimeMinute;
							messageTimeSecond			= data.messageTimeSecond;
							messageTimeMillisecond		= data.messageTimeMillisecond;
							frameNumber					= data.frameNumber;
							messageType					= data.messageType;
							messageDirection			= data.messageDirection;
							logicalChannel				= data.logicalChannel;
							eNodeBID					= data.eNodeBId;
							cellId						= data.cellId;
							srbId						= data.srbId;
							messageData					= data.messageData;
							messageindex				= index;
							break;
						}
					}
					// The loop leaves index equal to the length only when it ran to the end
					// without a break.
					if(index == currentQueue.GetLength(0))
						messageindex = -1;				
				}
			}

			public void FindMessage(ref int messageTimeHour, 
									ref int messageTimeMinute, 
									ref int messageTimeSecond, 
									ref int messageTimeMillisecond,
									ref int frameNumber, 
									ref int messageType, 
									ref MessageDirection messageDirection,
									ref LogicalChannel logicalChannel,
									ref int eNodeBID,
									ref int cellId,
									ref int srbId,
									ref byte[] messageData,
									out int messageindex,
									string Subscriber,
									SearchCriterionEnum SearchCriterion,
									int StartFromIndex)
			{
				// Walks a snapshot of the subscriber's queue according to SearchCriterion and
				// returns the matched entry through the ref parameters, with messageindex giving
				// its position or -1.
				bool findAnyeNodeBId		= true;
				bool findAnyMessageType		= true;
				bool findAnyLogicalChannel	= true;

				messageindex				= -1;

				DLSLogging.Trace("Find Message... SearchType:" + SearchCriterion.ToString() + ";Subscriber:" + Subscriber.ToString());
				DLSLogging.Trace("Find Message... Type:" + messageType.ToString() + ";logicChannel:" + logicalChannel.ToString() + ";eNBID:" + eNodeBID.ToString());
				// Same checks as the other overload: an empty queue throws rather than reporting
				// messageindex -1.
				lock(messagelookup)
				{
					// Check correspondant Subscriber
					if(Subscriber == "" || Subscriber == null)
					{
						throw(new Exception("Subscriber string cannot be empty."));
					}
					if (!(SubscriberExists(Subscriber)))
					{
						throw(new Exception("Subscriber does not exist : " + Subscriber));
					}
					if(base.Count(Subscriber) == 0)
					{
						throw(new Exception("Queue is empty."));
					}
					object[] currentQueue = null;
					CopyToArray(Subscriber, out currentQueue);
					if(eNodeBID == -1)
						findAnyeNodeBId = true;
					else findAnyeNodeBId = false;
					if(logicalChannel == LogicalChannel.LOG_CHAN_ANY)
						findAnyLogicalChannel = true;
					else findAnyLogicalChannel = false;
					if(messageType == -1)
						findAnyMessageType = true;
					else findAnyMessageType = false;

					// Starting index at the length means an unhandled criterion reads as not
					// found.
					int index = currentQueue.GetLength(0);
					NASSignalingProtocolEventQueueData data = new NASSignalingProtocolEventQueueData();
					
					// FindFirst always starts at index 0 and ignores StartFromIndex; FindNext
					// starts at StartFromIndex, and a value at or past the queue length gives no
					// match.
					if (SearchCriterion == SearchCriterionEnum.FindFirst || SearchCriterion == SearchCriterionEnum.FindNext)
					{
						DLSLogging.Trace("Start Index for Find Search is " + StartFromIndex.ToString());
						if (SearchCriterion == SearchCriterionEnum.FindFirst)
						{
							DLSLogging.Trace("The start index isset to 0, force searching from the top of the queue with FindFirst Search");
							messageindex = 0;
						}
						else
						{
							// FindNext starts at StartFromIndex itself, so passing the previous
							// match's index returns that same entry again; with a match at 3, a
							// FindNext from 3 finds 3, and one from 4 moves on. A negative start
							// index throws when the array is read.
							messageindex = StartFromIndex;
						}

						// Check queue for match
						for (index = messageindex; index < currentQueue.GetLength(0); index++)
						{
							data = (NASSignalingProtocolEventQueueData)currentQueue[index];
							DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + data.messageType + ", logicalChannel = " + data.logicalChannel 
								+ " , eNodeBId = " + data.eNodeBId
								+ ", time = " + data.messageTimeHour.ToString() + ":" + data.messageTimeMinute.ToString() + ":" + data.messageTimeSecond.ToString() + ":" + data.messageTimeMillisecond.ToString());
							DLSLogging.Trace("data.messageData.Length =" + data.messageData.Length);

							if( ((data.messageType == messageType) || findAnyMessageType)
								&& ((data.logicalChannel == logicalChannel) || findAnyLogicalChannel) 
								&& (findAnyeNodeBId || (data.eNodeBId == eNodeBID + 1))) 
							{
								DLSLogging.Trace("Extracting MessageType: "+ data.messageType);
								messageTimeHour				= data.messageTimeHour;
								messageTimeMinute			= data.messageTimeMinute;
								messageTimeSecond			= data.messageTimeSecond;
								messageTimeMillisecond		= data.messageTimeMillisecond;
								frameNumber					= data.frameNumber;
								messageType					= data.messageType;
								messageDirection			= data.messageDirection;
								logicalChannel				= data.logicalChannel;
								eNodeBID					= data.eNodeBId;
								cellId						= data.cellId;
								srbId						= data.srbId;
								messageData					= data.messageData;
								messageindex				= index;
								DLSLogging.Trace("Extracted Message Data = ", messageData);
								DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);
								messageindex				= index;	
								break;
							}
						}
					}
					// Scans from the last array position down to 0; with five entries and matches
					// at 1 and 3, FindFirst returns 1 and FindLast returns 3.
					if(SearchCriterion == SearchCriterionEnum.FindLast)
					{
						DLSLogging.Trace("Start search from the end of the queue");

						for (index = currentQueue.GetLength(0) - 1; index >= 0; index--)
						{
							data = (NASSignalingProtocolEventQueueData)currentQueue[index];
							DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + data.messageType + ", logicalChannel = " + data.logicalChannel
								+ " , eNodeBId = " + data.eNodeBId
								+ ", time = " + data.messageTimeHour.ToString() + ":" + data.messageTimeMinute.ToString() + ":" + data.messageTimeSecond.ToString() + ":" + data.messageTimeMillisecond.ToString());
							DLSLogging.Trace("data.messageData.Length =" + data.messageData.Length);

							if ( ((data.messageType == messageType) || findAnyMessageType)
								&& ((data.logicalChannel == logicalChannel) || findAnyLogicalChannel)
								&& (findAnyeNodeBId || (data.eNodeBId == eNodeBID + 1)))
							{
								DLSLogging.Trace("Extracting MessageType: " + data.messageType);
								messageTimeHour = data.messageTimeHour;
								messageTimeMinute = data.messageTimeMinute;
								messageTimeSecond = data.messageTimeSecond;
								messageTimeMillisecond = data.messageTimeMillisecond;
								frameNumber = data.frameNumber;
								messageType = data.messageType;
								messageDirection = data.messageDirection;
								logicalChannel = data.logicalChannel;
								eNodeBID = data.eNodeBId;
								cellId = data.cellId;
								srbId = data.srbId;
								messageData = data.messageData;
								messageindex = index;
								DLSLogging.Trace("Extracted Message Data = ", messageData);
								DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);
								messageindex = index;
								break;
							}
						}
					}
					// UseCurrent searches nothing; setting index to the queue length sends it into
					// the not-found branch below, so messageindex is always -1 for this criterion.
					if(SearchCriterion == SearchCriterionEnum.UseCurrent)
					{
						index = currentQueue.GetLength(0);
					}
					// The forward loop ends with index equal to the length when nothing matched
					// and the backward loop ends with -1, so either value means no match was
					// found.
					if(index >= currentQueue.GetLength(0)  || index == -1)
					{
						DLSLogging.Trace("Message not found");
						messageindex = -1;				
					}
				}
			}
			#endregion
		
		}
		#endregion
		
		#region MapToSubscriber
		/// <summary>
		/// One logging filter: a subscriber name plus station, channel and message type, each of
		/// the last three possibly its Any value. The handler builds one from the event's values
		/// with no subscriber name set and tests it against each registered filter, and filters
		/// that differ only in subscriber name are separate entries, with the first in the list
		/// receiving the message.
		/// </summary>
		public struct PropertiesMapToSubscriber
		{
			private string m_Subscriber;
			public string Subscriber
			{
				get { return m_Subscriber; }
				set { m_Subscriber = value; }
			}
			private LogicalChannel m_NASLogicalChannel;
			public LogicalChannel NASLogicalChannel
			{
				get { return m_NASLogicalChannel; }
				set { m_NASLogicalChannel = value; }
			}
			private eNodeBIDEnum m_eNodeBID;
			public eNodeBIDEnum eNodeBID
			{
				get { return m_eNodeBID; }
				set { m_eNodeBID = value; }
			}

			private NASMessageTypes m_NASMessage;
			public NASMessageTypes NASMessage
			{
				get { return m_NASMessage; }
				set { m_NASMessage = value; }
			}
		}

		#endregion

		#region Private Data
        /// <summary>
        /// One static lock guards lookups across all instances.
        /// </summary>
        private static object messagelookup = new object();
		/// <summary>
		/// The filter list is static, so every step instance shares it, and InitializeVars creates
		/// it only when it does not exist yet.
		/// </summary>
		private static List<PropertiesMapToSubscriber> PropertiesMapToSubscriberList = null;//Map to LTE Subscriber
		#endregion
		
	}

}
