/*
 * Reads the details of one EPS PDN connect result from the network emulator's result queue and
 * exposes them as read-only properties. Query takes one of two paths. When the shared LTE event
 * queue is not started, it searches the instrument's own queue and tracks the position in
 * QueryPosition. Otherwise it searches the shared queue under the ResQSubscriber name, which must
 * already be configured for this result type. QueryType chooses whether the search restarts at the
 * first matching entry or continues from the previous one. Synced, and through it Error, records
 * whether the last search found an entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
	///-----------------------------------------------------------------
	///   Class:          GetPDNConnectDetails
	///   Description:    Queries the network emulator for PDN connect information.
	///                   This class is for LTE only.
	///   Date:           Wednesday, March 28, 2012
	///   Revision:       1.0
	///-----------------------------------------------------------------
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Serializable()]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class GetPDNConnectDetails : BaseQueryStep
	{
		/// <summary>
		/// Gives Query its route to the selected platform's network emulator instrument; it is
		/// NonSerialized, so a deserialized step holds null here.
		/// </summary>
		[NonSerialized()]
		internal CoreNetwork CNRef;

		#region Enumerators
		/// <summary>
		/// FindFirstResult restarts the search at the first EPS PDN connect entry. FindNextResult
		/// continues: on the instrument queue path from QueryPosition, and on the shared queue
		/// path, where no position is passed, from wherever the queue itself continues.
		/// </summary>
		public enum QueryTypeEnum
		{
			FindFirstResult = 0,
			FindNextResult = 1
		}

		/// <summary>
		/// Query fills this by casting the instrument's request type by its numeric value, so a
		/// number with no member here stays as an unnamed value; Undefined (-1) is the value before
		/// any read.
		/// </summary>
		public enum PDNConnRequestTypeEnum 
		{
			PDNConnectionRequestType_Undefined = -1,
			PDNConnectionRequestType_InitialRequest = 1,
			PDNConnectionRequestType_Handover = 2,
			PDNConnectionRequestType_Unused = 3,
			PDNConnectionRequestType_Emergency = 4
		}
		#endregion

		#region Declarations
		/// <summary>
		/// Read by Query's switch. Only the two defined members run a search, so any other cast
		/// value leaves the search result false and Synced false.
		/// </summary>
		private QueryTypeEnum m_QueryType;
		// Query Results
		private string m_ResQSubscriber;
		private string m_EPSBearerID;
		private string m_PDNTypeAssigned;
		private string m_IPAddress;
		private string m_InterfaceID;
		private PDNConnRequestTypeEnum m_RequestType;
		private string m_APNRequested;
		private string m_APNAssigned;
		private string m_PDNTypeRequested;
		private string m_PCSCFIPv6Assigned;
		private string m_TechnologyType;
		private string m_APNOperatorIdentifierAssigned;
		private string m_LinkMTU;
		//Options
		private uint m_ResultQPosition;
		#endregion
		#region Overriden properties from the Base Query Step
		[Category("Query Result")]
		public override bool Error
		{
			get
			{
				// This reports only whether the last Query found a result. Query returns
				// DLS_SUCCESS on an empty search but sets Synced false, so Error is true then. It is
				// also true before any Query, since InitializeVars sets Synced false.
				if (Synced)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		#endregion

		#region Constructors
		public GetPDNConnectDetails(CoreNetwork instance)
		{
			CNRef = instance;

			InitializeVars();
		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Resets the step to its unsynced state. Synced false makes Error true until a search
		/// succeeds. The request type becomes Undefined, every text result becomes empty, the
		/// subscriber takes the LTEDefinition default and the queue position returns to 0.
		/// </summary>
		protected override void InitializeVars()
		{

			Synced = false;
			m_SyncTimeOut = 0;
			// Common Information
			m_QueryType = GetPDNConnectDetails.QueryTypeEnum.FindFirstResult;

			// Query Results
			m_EPSBearerID = "";
            m_PDNTypeAssigned = "";
            m_IPAddress = "";
            m_InterfaceID = "";
			m_RequestType = GetPDNConnectDetails.PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
			m_APNRequested = "";
			m_APNAssigned = "";
			m_PDNTypeRequested = "";
			m_PCSCFIPv6Assigned = "";
			m_TechnologyType = "";
			m_APNOperatorIdentifierAssigned = "";
			m_LinkMTU = "";
			// Options
			m_ResQSubscriber = LTEDefinition.ResQSubscriber;
			m_ResultQPosition = 0;
		}
		#endregion

		#region Query Properties
		/// <summary>
		/// These read-only results change only when Query reads an entry. A failed search or an
		/// unconfigured shared queue leaves the values from the previous read, so check Error
		/// before using them.
		/// </summary>
		[Category("Query Read-Only Properties")]
		public string EPSBearerID
		{
			get { return m_EPSBearerID; }
		}

		[Category("Query Read-Only Properties")]
		public string PDNTypeAssigned
		{
            get { return m_PDNTypeAssigned; }
		}

		[Category("Query Read-Only Properties")]
		public string IPAddress
		{
			get { return m_IPAddress; }
		}

		[Category("Query Read-Only Properties")]
		public string InterfaceID
		{
			get { return m_InterfaceID; }
		}

		[Category("Query Read-Only Properties")]
		public PDNConnRequestTypeEnum PDNConnRequestType
		{
			get { return m_RequestType; }
		}

		[Category("Query Read-Only Properties")]
		public string APNRequested
		{
			get { return m_APNRequested; }
		}

		[Category("Query Read-Only Properties")]
		public string APNAssigned
		{
			get { return m_APNAssigned; }
		}
		[Category("Query Read-Only Properties")]
		public string PDNTypeRequested
		{
			get { return m_PDNTypeRequested; }
		}

		[Category("Query Read-Only Properties")]
		public string PCSCFIPv6Assigned
		{
			get { return m_PCSCFIPv6Assigned; }
		}

		/// <summary>
		/// Only the shared queue path fills this. The instrument queue read has no output for it,
		/// so on that path it keeps its earlier value, which is empty after construction.
		/// </summary>
		[Category("Query Read-Only Properties")]
		public string TechnologyType
		{
			get { return m_TechnologyType; }
		}


		#endregion

		#region Query Options

		[Category("Query Input Parameters")]
		public QueryTypeEnum QueryType
		{
			get { return m_QueryType; }
			set { m_QueryType = value; }
		}

		#endregion

		#region Common Info Options
		/// <summary>
		/// Used only when the shared LTE event queue is not started. FindFirst overwrites it with
		/// the position it returns, and FindNext passes it in and stores the position it returns.
		/// Setting it before a FindNext query therefore chooses where that search resumes.
		/// </summary>
		[Category("Options")]
		[Description("Get/set the query position of the result Queue")]
		public uint QueryPosition
		{
			get { return m_ResultQPosition; }
			set { m_ResultQPosition = value; }
		}
		/// <summary>
		/// Used only on the shared queue path, where it is passed to every queue call: the
		/// configuration check, the search and the read.
		/// </summary>
		[Description("Get/set the subsciber of LTE DLS Result Queue")]
		[Category("Query Input Parameters")]
		public string ResQSubscriber
		{
			get { return m_ResQSubscriber; }
			set { m_ResQSubscriber = value; }
		}
		#endregion

		
		#region member functions
		[Category("Query Read-Only Properties")]
		public string APNOperatorIdentifierAssigned
		{
			get { return m_APNOperatorIdentifierAssigned; }
		}
		
		[Category("Query Read-Only Properties")]
		public string LinkMTU 
		{
			get { return m_LinkMTU; }
		}
		/// <summary>
		/// Searches the selected queue for an EPS PDN connect entry and, when one is found, copies
		/// its fields into the result properties and sets Synced. Returns DLS_SUCCESS whether or
		/// not an entry was found, and DLS_ERROR only when the shared queue is not configured for
		/// this result type. Any exception is turned into a DLSException.
		/// </summary>
		public override DLSResultEnum Query()
		{
			DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
			bool SearchQResult = false; 
			eAirAccess.API.eAirAccessAPI eAA;
			CeAirAccess ceAirAccess;
			uint ResultPosition;
			// Deletage to E2010ManagerLib variable filled by eAirAccess device driver
			CeAirAccess.PDNConnRequestTypeEnum tPDNConnRequestTypeC;
			bool myGetEPSPDNConnectDetailsfromQ;
			// Deletage to E2010ManagerLib.LTEResultQueue
			CLTEEventResultQueue m_LTEEventResultQueue;
			CLTEEventResultQueue.PDNConnRequestTypeEnum tPDNConnRequestType;

			string strQleaderString;
			strQleaderString = "";

			object[] enterstr = new object[]{DLSLogging.DLSFilter.DLS_ALL, @" Enter GetPDNConnectDetails"};
			DLSLogging.Trace(enterstr);

			try
			{
				// Both lines fetch the same network emulator instrument: eAA is the raw API object
				// used to set the queue position, and ceAirAccess is the wrapper whose helpers
				// search and read the queue.
				eAA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				ceAirAccess  = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
				// The shared LTE event queue, once started, takes over; only otherwise is the
				// instrument's own queue searched directly.
				if (!ceAirAccess.IsLTECommonQueueStarted)
				{
					// ResultPosition starts as the stored position so that FindNext has its
					// starting point; FindFirst replaces it through its out parameter.
					ResultPosition = m_ResultQPosition;
					switch (m_QueryType)
					{
						case (GetPDNConnectDetails.QueryTypeEnum.FindFirstResult):
                            object[] instr = new object[] { "eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSPDNConnect)" };
                            DLSLogging.Trace(instr);
							SearchQResult = ceAirAccess.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNConnect, out ResultPosition);
							break;
						case (GetPDNConnectDetails.QueryTypeEnum.FindNextResult):
                            object[] instr1 = new object[] { "eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSPDNConnect)" };
							DLSLogging.Trace(instr1);
							SearchQResult = ceAirAccess.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNConnect, ref ResultPosition);
							break;
					}
				
					// This is stored even when the search found nothing, so after a failed search
					// QueryPosition holds whatever the search returned in its parameter.
					m_ResultQPosition = ResultPosition;

					if (SearchQResult)
                    {
                        object[] instr2 = new object[] { "Found eAAResult_EPSPDNConnect Result" };
						Synced = true;
                        DLSLogging.Trace(instr2);
						//' Get the result and make sure the ResultsQ position is correct
						tPDNConnRequestTypeC = CeAirAccess.PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;

						myGetEPSPDNConnectDetailsfromQ = true;
						// The detail read takes the entry at the queue's current position, so the
						// position found above must be set first. If setting it fails, nothing is
						// read: the result fields keep their values from the previous query or
						// from InitializeVars, while Synced is still true.
						myGetEPSPDNConnectDetailsfromQ = eAA.ResultsQ.SetCurrentPosition(m_ResultQPosition);
						if (myGetEPSPDNConnectDetailsfromQ)
						{
							// The output order differs from the shared queue read below, so each
							// call must follow its own helper's signature; this read has no
							// technology type output.
							ceAirAccess.GetEPSPDNConnectDetailsFromQ(out m_EPSBearerID, out m_PDNTypeAssigned, out m_IPAddress, out m_InterfaceID, out tPDNConnRequestTypeC, out m_APNRequested, out m_APNAssigned, out m_APNOperatorIdentifierAssigned, out m_PDNTypeRequested, out m_PCSCFIPv6Assigned, out m_LinkMTU);
						}

						// A numeric cast. If SetCurrentPosition failed, this casts the
						// instrument's Undefined default, while the other fields keep their
						// previous values.
						m_RequestType = (GetPDNConnectDetails.PDNConnRequestTypeEnum) tPDNConnRequestTypeC;
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.EPSBearerID:", m_EPSBearerID };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNTypeAssigned:", m_PDNTypeAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.IPAddress:", m_IPAddress };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.InterfaceID:", m_InterfaceID };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNReqType:", tPDNConnRequestTypeC };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNRequested:", m_APNRequested };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNAssigned:", m_APNAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNTypeRequested:", m_PDNTypeRequested };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PCSCFIPv6Assigned:", m_PCSCFIPv6Assigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.TechnologyType:", m_TechnologyType };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNOperatorIdentifierAssigned:", m_APNOperatorIdentifierAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.LinkMTU:", m_LinkMTU };
                        DLSLogging.Trace(instr2);
					}
					else
					{
						Synced = false;
					}
									
					// Success here means the search ran, not that it found an entry; callers read
					// Error or Synced for that.
					Result = DLSResultEnum.DLS_SUCCESS;
				}
		
				else //LTE common Queue is used
				{
                    // On the shared queue path the queue is read per subscriber, and QueryPosition
                    // is neither read nor updated.
                    object[] instr2 = new object[] { "DLS Result Queue: GetResults", ResultEnum.Result_EPSPDNConnect.ToString() };
                    DLSLogging.Trace(instr2);
					// Get the reference to the LTEResult Queue object
					m_LTEEventResultQueue = ceAirAccess.LTEEventQueue;

					//Validate that the result is configured
					if (!m_LTEEventResultQueue.ResultTypeConfiged(m_ResQSubscriber,ResultEnum.Result_EPSPDNConnect))
					{
                        instr2 = new object[] { "Warning:Not configure GetPDNConnectDetails result type in the queue" };
                        DLSLogging.Trace(instr2);
						// Returns DLS_ERROR without touching Synced or the result fields, so they
						// still hold the previous query's values. This happens when the queue was
						// never configured for Result_EPSPDNConnect under this subscriber.
						return Result;
					}

					switch (m_QueryType)
					{
						case (GetPDNConnectDetails.QueryTypeEnum.FindFirstResult):
							SearchQResult = m_LTEEventResultQueue.FindFirstResultFromQ(m_ResQSubscriber,ResultEnum.Result_EPSPDNConnect);
							break;
						case (GetPDNConnectDetails.QueryTypeEnum.FindNextResult):
							SearchQResult = m_LTEEventResultQueue.FindNextResultFromQ(m_ResQSubscriber,ResultEnum.Result_EPSPDNConnect);
							break;
					}

					if (SearchQResult)
					{
                        instr2 = new object[] { "Found eAAResult_EPSPDNConnect Result" };
                        DLSLogging.Trace(instr2);
						Synced = true;
						tPDNConnRequestTypeC = CeAirAccess.PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
						// Unlike the instrument path, no position is set before this read. The
						// leader string output goes to a local that is not kept.
						m_LTEEventResultQueue.GetEPSPDNConnectDetailsFromQ(m_ResQSubscriber,out m_EPSBearerID, out m_PDNTypeRequested, out m_PDNTypeAssigned, out m_IPAddress, out m_InterfaceID, out tPDNConnRequestType, out m_APNRequested,out m_APNAssigned, out strQleaderString, out m_PCSCFIPv6Assigned, out m_LinkMTU, out m_APNOperatorIdentifierAssigned, out m_TechnologyType);

						// Cast by numeric value from the shared queue's enum, as on the other
						// path.
						m_RequestType = (GetPDNConnectDetails.PDNConnRequestTypeEnum) tPDNConnRequestType;
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.EPSBearerID:", m_EPSBearerID };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNTypeAssigned:", m_PDNTypeAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.IPAddress:", m_IPAddress };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.InterfaceID:", m_InterfaceID };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNReqType:", tPDNConnRequestTypeC };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNRequested:", m_APNRequested };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNAssigned:", m_APNAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PDNTypeRequested:", m_PDNTypeRequested };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.PCSCFIPv6Assigned:", m_PCSCFIPv6Assigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.TechnologyType:", m_TechnologyType };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.APNOperatorIdentifierAssigned:", m_APNOperatorIdentifierAssigned };
                        DLSLogging.Trace(instr2);
                        instr2 = new object[] { DLSLogging.DLSFilter.DLS_DBG, " GetPDNConnectDetails.LinkMTU:", m_LinkMTU };
                        DLSLogging.Trace(instr2);
					}
					else
					{
						Synced = false;
					}

					// As on the other path, success does not mean an entry was found.
					Result = DLSResultEnum.DLS_SUCCESS;
				}

			}
			catch(Exception e)
			{
                // Every failure inside the try, including a failed instrument lookup or a queue
                // call that throws, reaches the caller as a DLSException wrapping the original.
                throw new DLSException(e);
			}

			return Result;
		}
		#endregion
		
	}	
	
}
