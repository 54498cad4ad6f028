/*
 * Defines instrument steps for C2K testing on the network emulators. One query checks a UE's VSNCP
 * configure request against expected settings, another reads the CDMA call state of BSC 1, and a
 * configuration step switches BSC RF transmission and reception on or off. Callers set the public
 * properties, then call Query or Commit; Error reports true until a query has succeeded. The VSNCP
 * query walks the emulator's result queue, either through the older per-instrument calls or, once
 * the LTE common queue has started, through an event queue keyed by subscriber, and then compares
 * what it found with the configured values. The configuration step keeps a dirty flag per setting,
 * so Commit writes only changed values, and it picks between two instrument APIs by platform type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
	/// <summary>
	/// Query step that finds the first accepted VSNCP negotiation for APNName in the emulator
	/// result queue and fails unless the UE's attach type, PDN type, APN, allocation cause and
	/// addresses all match the configured properties.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Browsable(true), Serializable]
	public class GetVSNCPConfigureRequest	:	BaseQueryStep	
	{
		#region Private Members
		/// <summary>
		/// Owning DLS instance, excluded from serialization; it supplies the platform's instruments
		/// and the shared VSNCPDetails and AttachToPDNDetails query objects.
		/// </summary>
		[NonSerialized]DLSMain DLSRef;	
		/// <summary>
		/// Marker for an address that is not to be checked: when an expected address equals it, the
		/// detected address is left at this same value, so the final comparison passes.
		/// </summary>
		private static string	DEFAULT_STRING 	= "NA";
		private ENUM_PDN_TYPE	m_PDN_Type	=	ENUM_PDN_TYPE.IPv4;
		private string			m_APN_Type	=	"VZW";
		private string			m_PDNAddressIPv4 = DEFAULT_STRING;
		private string			m_PDNAddressIPv6 = DEFAULT_STRING;
		/// <summary>
		/// Expected attach type, compared with the negotiated one by integer value, so the numbers
		/// 0, 1 and 3 in ENUM_ATTACH_TYPE must line up with those reported by VSNCPDetails.
		/// </summary>
		private ENUM_ATTACH_TYPE m_attachType = ENUM_ATTACH_TYPE.AHandoverAttach;
		private int				 m_allocationCause = 0;
		/// <summary>
		/// Result-queue subscriber name used only by the newer event-queue path; it is also copied
		/// onto the detail query objects before they query.
		/// </summary>
		private string			 m_ResQSubscriber; 
		#endregion

		/// <summary>
		/// Expected PDN type, compared with VSNCPDetails.PDNType by integer value after the search.
		/// </summary>
		[Category("Options")]
		public ENUM_PDN_TYPE PDNType{
			get {return m_PDN_Type;}
			set { m_PDN_Type = value;}
		}
		/// <summary>
		/// APN to search for and then to expect from the UE; all comparisons upper-case both sides,
		/// so "vzw" and "VZW" match.
		/// </summary>
		[Category("Options")]
		public string APNName{
			get {return m_APN_Type;}
			set { m_APN_Type = value;} 
		}
		/// <summary>
		/// Expected IPv4 address; leave it at "NA" to skip the IPv4 check.
		/// </summary>
		[Category("Options")]
		public string PDNAddressIPv4{
			get {return m_PDNAddressIPv4;}
			set { m_PDNAddressIPv4 = value;}
		}
		/// <summary>
		/// Expected IPv6 address; "NA" in any letter case skips the IPv6 search and check.
		/// </summary>
		[Category("Options")]
		public string PDNAddressIPv6{
			get {return m_PDNAddressIPv6;}
			set {m_PDNAddressIPv6 = value;}
		} 
		[Category("Options")]
		public ENUM_ATTACH_TYPE AttachType{
			get {return m_attachType;}
			set {m_attachType = value;}
		}
		/// <summary>
		/// Expected allocation cause, compared with the UE's value after Convert.ToInt32.
		/// </summary>
		[Category("Options")]
		public int AllocationCause{
			get {return m_allocationCause;}
			set { m_allocationCause = value;}
		}
		[Category("ResQSubscriber")]
		[Description("Get/set the subsciber of LTE DLS Result Queue")]
		public string ResQSubscriber{
			get { return m_ResQSubscriber; }
			set { m_ResQSubscriber = value; }
		}
				
    /// <summary>
    /// Values are compared with VSNCPDetails.PDNTypeEnum by integer cast, so this order (0, 1, 2)
    /// must match that enum's.
    /// </summary>
    public enum ENUM_PDN_TYPE
    {
      IPv4    = 0,
      IPv6,
      IPv4v6
    };

    public enum ENUM_APN_Type
    {
      NoSpecific    = 0,
      IMSPDN,
      InternetPDN
    };

    /// <summary>
    /// Values are explicit because they are matched by number against the attach type reported in
    /// VSNCPDetails; 2 has no member here.
    /// </summary>
    public enum ENUM_ATTACH_TYPE
    {
      UnknownAttach = 0,
      InitialAttach,
      AHandoverAttach = 3
    };
		/// <summary>
		/// Stores the DLS instance before InitializeVars runs, since later queries read instruments
		/// through it.
		/// </summary>
		public GetVSNCPConfigureRequest(DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}
		protected override void InitializeVars()
		{           
            // Picks up the subscriber currently configured on the LTE definition; setting
            // ResQSubscriber afterwards overrides it for this step only.
            m_ResQSubscriber = LTE.LTEDefinition.ResQSubscriber;
            Synced = false;
		}
		
		
        /// <summary>
        /// True whenever the last Query did not run to completion, including before any query and
        /// after a mismatch.
        /// </summary>
        public override bool Error
		{
			get
			{
				if (Synced) return false;
				else
					return true;
         }
		}
	   
		/// <summary>
		/// Returns DLS_SUCCESS when every comparison passes. A failed search or comparison throws
		/// instead of returning an error code. The one exception is an unconfigured result type in
		/// the event queue, which returns DLS_ERROR. Only DLSException is caught and rewrapped; the
		/// plain Exceptions thrown here propagate unchanged.
		/// </summary>
		public override DLSResultEnum Query()
		{
			DLSResultEnum RetValue = DLSResultEnum.DLS_ERROR;
			try
			{
				// Cleared first so that Error reports true if any later step throws or returns
				// early.
				Synced = false;
				DLSMain							DLSRef = this.DLSRef ;
				VSNCPDetails					VSNCPDetail = DLSRef.SS.C2K.VSNCPDetails;
				AttachToPDNDetails				AttachToPDNDetail = DLSRef.SS.C2K.AttachToPDNDetails;
				// Both queue paths read through the E2010 emulator instance; the cast assumes the
				// platform's entry for that instrument is a CeAirAccess.
				CeAirAccess CE2010Instance  = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
				bool IsDetectedPDNInResultQueue = false;
				// Detected addresses start at the skip marker, so an address whose expectation is
				// "NA" stays "NA" and compares equal later.
				string detectedIPv6Address = DEFAULT_STRING;
				string detectedIPv4Address = DEFAULT_STRING;
                DateTime TestTime = DateTime.Now;

                // Chooses the queue mechanism: the older per-instrument calls are used unless the
                // LTE common queue has been started.
                if (!CE2010Instance.IsLTECommonQueueStarted)
                {
                    //Old eairaccess result queue mechanism
                    if (!CE2010Instance.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation))
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get eAAResult_VSNCPNegotiation With APN = " + APNName.ToUpper() + " in Result Q");
                        throw new Exception("Error Finding First eAAResult_VSNCPNegotiation From ResultQ ");
                    }
                    // VSNCPDetails reads the negotiation result the queue is currently positioned
                    // on, so it must run after each Find call.
                    if (VSNCPDetail.Query() == DLSResultEnum.DLS_ERROR)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get VSNCPDetails in Result Q");
                        throw new Exception("Error Getting VSNCPDetails in Result Q");
                    }
                    bool isFindTargetVSNCP = false;
                    // A result counts as the target only if nobody rejected it (empty
                    // RejectInitiator) and the network proposed the requested APN; otherwise the
                    // loop below keeps moving forward.
                    if ((VSNCPDetail.RejectInitiator == "") && (VSNCPDetail.APNProposedByNetwork.ToUpper() == APNName.ToUpper()))
                    {
                        isFindTargetVSNCP = true;
                    }
                    // Advances through negotiation results one at a time until a match is found;
                    // running out of results throws, so the loop cannot spin on an empty queue.
                    while (!isFindTargetVSNCP)
                    {
                        if (!CE2010Instance.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation))
                        {
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get eAAResult_VSNCPNegotiation With APN = " + APNName.ToUpper() + " in Result Q");
                            throw new Exception("Error Finding Next eAAResult_VSNCPNegotiation From ResultQ ");
                        }
                        if (VSNCPDetail.Query() == DLSResultEnum.DLS_ERROR)
                        {
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get VSNCPDetails in Result Q");
                            throw new Exception("Error Getting Next VSNCPDetails in Result Q");
                        }
                        if ((VSNCPDetail.RejectInitiator == "") && (VSNCPDetail.APNProposedByNetwork.ToUpper() == APNName.ToUpper()))
                        {
                            isFindTargetVSNCP = true;
                        }
                    }
                    if (PDNAddressIPv4 != DEFAULT_STRING)
                    {
                        detectedIPv4Address = VSNCPDetail.MSIPAddressAssignedByNetwork;
                    }
                    // Moves past the UE-attached-to-PDN results that follow the negotiation: one
                    // for a single-stack PDN and two for IPv4v6, so that the attach details are
                    // read from the last of them.
                    switch (VSNCPDetail.PDNType)
                    {
                        case VSNCPDetails.PDNTypeEnum.IPv4:
                        case VSNCPDetails.PDNTypeEnum.IPv6:
                            if (!CE2010Instance.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the Second UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding IPv6 eAAResult_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            IsDetectedPDNInResultQueue = true;
                            break;
                        case VSNCPDetails.PDNTypeEnum.IPv4v6:
                            if (!CE2010Instance.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the First UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding First IPv4v6 eAAResult_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            if (!CE2010Instance.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the Second UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding Next IPv4v6 eAAResult_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            IsDetectedPDNInResultQueue = true;
                            break;
                        default:
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.DEBUG, "No Such PDNType");
                            break;
                    }
                    // Only an unrecognized PDN type reaches here without the flag set, which makes
                    // it a failure.
                    if (!IsDetectedPDNInResultQueue)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find Target Result");
                        throw new Exception("Error Finding Target Result ");
                    }
                    // Reads the attach-to-PDN result the queue now points at; it supplies the
                    // parallel address and PDN id arrays searched below.
                    if (AttachToPDNDetail.Query() != DLSResultEnum.DLS_SUCCESS)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get Target IPv6 Prefix");
                        throw new Exception("Error Finding Target  IPv6 Prefix ");
                    }
                    if (PDNAddressIPv6.ToUpper() != DEFAULT_STRING)
                    {
                        int i = 0;
                        // Takes the first address that contains a colon (an IPv6 form) and whose
                        // PDN id at the same index equals the negotiated PDN id; i keeps the two
                        // arrays aligned. If none matches, the detected value stays "NA".
                        foreach (string IPv6Prefix in AttachToPDNDetail.MSIPAddressArray)
                        {
                            if ((IPv6Prefix.IndexOf(":") != -1) && (VSNCPDetail.PDNId == AttachToPDNDetail.PDNIdArray[i]))
                            {
                                detectedIPv6Address = IPv6Prefix;
                                break;
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    // New eairaccess result queue mechanism.
                    DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_VSNCPNegotiation.ToString());
                    // Newer path: the same search as above, but every queue call is keyed by
                    // m_ResQSubscriber.
                    CLTEEventResultQueue LTEEvtQueue = CE2010Instance.LTEEventQueue;
                    // If this subscriber's queue does not collect VSNCP negotiation results, the
                    // step returns DLS_ERROR without throwing, and Error stays true.
                    if (!LTEEvtQueue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_VSNCPNegotiation))
                    {
                        DLSLogging.Trace("Warning:Not configure Result_VSNCPNegotiation result type in the queue");
                        RetValue = DLSResultEnum.DLS_ERROR;
                        return RetValue;
                    }
                    if (!LTEEvtQueue.FindFirstResultFromQ(m_ResQSubscriber, ResultEnum.Result_VSNCPNegotiation))
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "FindFirstResultFromQ, Can Not Get Result_VSNCPNegotiation With APN = " + APNName.ToUpper() + " in Result Q");
                        throw new Exception("Error Finding First Result_VSNCPNegotiation From ResultQ ");
                    }
                    // The subscriber is set on the detail object before each Query so that it
                    // reads the same subscriber's current result.
                    VSNCPDetail.ResQSubscriber = m_ResQSubscriber;
                    if (VSNCPDetail.Query() == DLSResultEnum.DLS_ERROR)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get VSNCPDetails in Result Q");
                        throw new Exception("Error Getting VSNCPDetails in Result Q");
                    }
                    bool isFindTargetVSNCP = false;
                    DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "VSNCPDetailRef.RejectInitiator = " +
                            VSNCPDetail.RejectInitiator + 
                            "VSNCPDetailRef.APNProposedByNetwork.ToUpper()=" +
                            VSNCPDetail.APNProposedByNetwork.ToUpper() +
                            "APNName.ToUpper()=" + 
                            APNName.ToUpper() + 
                            " in Result Q");
                    if ((VSNCPDetail.RejectInitiator == "") && (VSNCPDetail.APNProposedByNetwork.ToUpper() == APNName.ToUpper()))
                    {
                        isFindTargetVSNCP = true;
                    }
                    // Same forward search as the older path; a missing next result throws rather
                    // than looping again.
                    while (!isFindTargetVSNCP)
                    {
                        if (!LTEEvtQueue.FindNextResultFromQ(m_ResQSubscriber,ResultEnum.Result_VSNCPNegotiation))
                        {
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "FindNextResultFromQ, Can Not Get Result_VSNCPNegotiation With APN = " + APNName.ToUpper() + " in Result Q");
                            throw new Exception("Error Finding Next Result_VSNCPNegotiation From ResultQ ");
                        }
                        VSNCPDetail.ResQSubscriber = m_ResQSubscriber;
                        if (VSNCPDetail.Query() == DLSResultEnum.DLS_ERROR)
                        {
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get VSNCPDetails in Result Q");
                            throw new Exception("Error Getting Next VSNCPDetails in Result Q");
                        }
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "VSNCPDetailRef.RejectInitiator = " +
                                VSNCPDetail.RejectInitiator +
                                "VSNCPDetailRef.APNProposedByNetwork.ToUpper()=" +
                                VSNCPDetail.APNProposedByNetwork.ToUpper() +
                                "APNName.ToUpper()=" +
                                APNName.ToUpper() +
                                " in Result Q");
                        if ((VSNCPDetail.RejectInitiator == "") && (VSNCPDetail.APNProposedByNetwork.ToUpper() == APNName.ToUpper()))
                        {
                            isFindTargetVSNCP = true;
                        }
                    }
                    if (PDNAddressIPv4 != DEFAULT_STRING)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "PDNAddressIPv4 = " + PDNAddressIPv4);
                        detectedIPv4Address = VSNCPDetail.MSIPAddressAssignedByNetwork;
                    }
                    // Same skipping of one or two attached-to-PDN results, depending on the
                    // negotiated PDN type.
                    switch (VSNCPDetail.PDNType)
                    {
                        case VSNCPDetails.PDNTypeEnum.IPv4:
                        case VSNCPDetails.PDNTypeEnum.IPv6:
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "VSNCPDetailRef.PDNType is ipv4 or ipv6 = " + VSNCPDetail.PDNType);
                            if (!LTEEvtQueue.FindNextResultFromQ(m_ResQSubscriber,ResultEnum.Result_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the Second UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding IPv6 Result_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            IsDetectedPDNInResultQueue = true;
                            break;
                        case VSNCPDetails.PDNTypeEnum.IPv4v6:
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "VSNCPDetailRef.PDNType is ipv4v6 = " + VSNCPDetail.PDNType);
                            if (!LTEEvtQueue.FindNextResultFromQ(m_ResQSubscriber,ResultEnum.Result_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the First UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding First IPv4v6 Result_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            if (!LTEEvtQueue.FindNextResultFromQ(m_ResQSubscriber,ResultEnum.Result_CDMAUEAttachedToPDN))
                            {
                                DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find the Second UE Attached to PDN Message since PDNType == IPv4v6");
                                throw new Exception("Error Finding Next IPv4v6 Result_CDMAUEAttachedToPDN From ResultQ ");
                            }
                            IsDetectedPDNInResultQueue = true;
                            break;
                        default:
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.DEBUG, "No Such PDNType");
                            break;
                    }
                    if (!IsDetectedPDNInResultQueue)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Find Target Result");
                        throw new Exception("Error Finding Target Result ");
                    }
                    // Assigned before Query so the attach details come from this subscriber's
                    // queue.
                    AttachToPDNDetail.ResQSubscriber = m_ResQSubscriber;
                    if (AttachToPDNDetail.Query() != DLSResultEnum.DLS_SUCCESS)
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Can Not Get Target IPv6 Prefix");
                        throw new Exception("Error Finding Target  IPv6 Prefix ");
                    }
                    // Same IPv6 search as the older path, matching by colon and by the PDN id at
                    // the same index.
                    if (PDNAddressIPv6.ToUpper() != DEFAULT_STRING)
                    {
                        int i = 0;
                        foreach (string IPv6Prefix in AttachToPDNDetail.MSIPAddressArray)
                        {
                            if ((IPv6Prefix.IndexOf(":") != -1) && (VSNCPDetail.PDNId == AttachToPDNDetail.PDNIdArray[i]))
                            {
                                detectedIPv6Address = IPv6Prefix;
                                break;
                            }
                            i++;
                        }
                    }
                }
				// Collects every mismatch so that each one is logged before a single exception is
				// thrown.
				bool ReturnFlag = false;
				if ((int)VSNCPDetail.AttachType != (int)AttachType)
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Attach Type Does Not Match " + VSNCPDetail.AttachType + " != " + AttachType);
				}
				if ((int)VSNCPDetail.PDNType != (int)PDNType)
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "PDNType Does Not Match " + VSNCPDetail.PDNType + " != " + PDNType);
				}
				// Checks the APN the UE proposed, whereas the search above matched on the APN the
				// network proposed.
				if (VSNCPDetail.APNProposedByUE.ToUpper() != APNName.ToUpper())
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "APN Proposed by UE :" + VSNCPDetail.APNProposedByUE.ToUpper() + " Does Not Match");
				}
				if (detectedIPv4Address != PDNAddressIPv4)
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "IPv4 Proposed by UE :" + detectedIPv4Address + " Does Not Match");
				}
				// Convert.ToInt32 throws if the UE's value cannot be converted; that exception is
				// not a DLSException, so it propagates unchanged.
				if (Convert.ToInt32(VSNCPDetail.AllocationCauseFromUE) != AllocationCause)
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "Allocation Cause Proposed by UE :" + Convert.ToInt32(VSNCPDetail.AllocationCauseFromUE) + " Does Not Match");
				}
				// Compared without regard to case, so "FE80::1" and "fe80::1" match; an
				// expectation of "na" also matches an undetected "NA".
				if (detectedIPv6Address.ToUpper() != PDNAddressIPv6.ToUpper())
				{
					ReturnFlag = true;
					DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "IPv6 Proposed By UE :" + detectedIPv6Address.ToUpper() + " Does Not Match");
				}
				// Any mismatch lands here, leaving Synced false and RetValue unused.
				if (ReturnFlag)
				{
					throw(new Exception("Error Querying VSNCPRequest"));
				}
				DLSLogging.WriteLine(DLSLogging.DLSFilter.INSTRUMENT, "VSNCP Negotiation With " + APNName + " Successfully");
				DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventVSNCPConfigReq Pass Annotation");
				RetValue = DLSResultEnum.DLS_SUCCESS;
				// Synced is set only after every comparison has passed, so Error reports true after
				// any failed or unfinished query.
				Synced = true;
			}
			catch(DLSException DLSe)
			{
				// Logs the instrument message and rethrows with a step-specific prefix, so callers
				// always see a DLSException from this path.
				DLSMain.InstrumentAPITrace("Exception :" + DLSe.Message);
				throw( new DLSException("Exception During VSNCPConfigureReq Query" + DLSe.Message));
			}
			return RetValue;
		}
   
	}

	/// <summary>
	/// Query step that reads the call state of CDMA BSC 1 from the E2010 emulator and exposes it
	/// through State.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false), Serializable]
    public class UEState : BaseQueryStep
    {
		#region Private Members

		[NonSerialized]DLSMain DLSRef;

		#endregion

		#region Enums
        
		/// <summary>
		/// The instrument's integer call state is cast straight into this enum, so member order
		/// sets the mapping: 0 is Disabled and 7 is Release.
		/// </summary>
		public enum AACallStateEnum
        {
			AACallState_Disabled,
			AACallState_PagingChannelProcess,
			AACallState_AccessChannelProcess,
			AACallState_TrafficChannelInit,
			AACallState_WaitForOrder,
			AACallState_WaitForAnswer,
			AACallState_Conversation,
			AACallState_Release
        }
        
		#endregion

		#region Private Members

		private AACallStateEnum m_State;

		#endregion

		#region Constructor

		/// <summary>
		/// Stores the DLS instance used to reach the E2010 emulator during Query.
		/// </summary>
		public UEState(DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}

		#endregion

        #region Properties

		/// <summary>
		/// Holds the value from the last successful Query; before any query it is Disabled, the
		/// enum's default.
		/// </summary>
		public AACallStateEnum State
		{
			get {return m_State;}
		}
        
		#endregion

		#region Public Methods

		protected override void InitializeVars()
		{
			Synced = false;
            // Resets the inherited sync timeout to zero together with the sync flag.
            m_SyncTimeOut = 0;
		}

		public override bool Error
		{
			get
			{
				if (Synced) return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Reads BSC[1].CallState through the emulator's eAirAccess object; any exception clears
		/// Synced and is rethrown as a plain Exception carrying the original message.
		/// </summary>
		public override DLSResultEnum Query()
		{
			DLSResultEnum RetValue = DLSResultEnum.DLS_ERROR;
			try
			{
				CeAirAccess CE2010Instance  = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
				eAirAccess.API.eAirAccessAPI eAAObj = CE2010Instance.m_eAAObj;
				DLSMain.InstrumentAPITrace("Get::UE state");
				// The cast does not check the range, so an instrument value outside 0 to 7 is
				// stored as an unnamed enum value.
				m_State = (AACallStateEnum)eAAObj.CDMA.BSC[1].CallState;
				DLSMain.InstrumentAPITrace("State returned by the AAc2k"+ m_State);				
				Synced = true;
				RetValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception Err)
			{
				// On failure Synced is cleared, so Error reports true even if an earlier query
				// succeeded.
				Synced = false;
				DLSMain.InstrumentAPITrace("Exception in UE State Query", Err.Message);
				throw( new Exception("Error occurred during UE State query"+Err.Message));
			}
 
			DLSMain.InstrumentAPITrace("leaving API"+m_State);
			return RetValue;
		}

		#endregion    
    }

	/// <summary>
	/// Same query as UEState, exposed to COM with an auto-dual interface and shown in editors.
	/// </summary>
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class GetUEState : UEState
	{
		public GetUEState(DLSMain instance) : base(instance)
		{

		}
	}

}

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
	
	/// <summary>
	/// Configuration step that switches RF transmission and reception of one BSC, writing only the
	/// settings changed since the last Commit.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false), Serializable]
    public class EnableTransmitterReceiver : BaseConfigurationStep
	{
		#region Private Members

		private bool m_RFReceptionEnable;
		private bool m_RFTransmissionEnable;
		/// <summary>
		/// Dirty flags: set by the property setters and by InitializeVars, cleared as each value is
		/// written, so Commit skips settings that have not changed.
		/// </summary>
		private bool m_RFReceptionEnable_IsDirty;
		private bool m_RFTransmissionEnable_IsDirty;
		/// <summary>
		/// Parent BSC, excluded from serialization; it supplies BSCIndex and, through its C2K
		/// owner, the DLS instance.
		/// </summary>
		[NonSerialized]internal BSC BSCRef = null;
		#endregion

		#region Constructor
		public EnableTransmitterReceiver(BSC instance)
		{
			BSCRef = instance;
			InitializeVars();
		}
		#endregion
    
		#region Properties

        public bool EnableRFTransmission
        {
            get { return m_RFTransmissionEnable; }
            // Any assignment marks the value dirty, even when it is unchanged, so the next Commit
            // writes it again.
            set { m_RFTransmissionEnable = value; m_RFTransmissionEnable_IsDirty = true; }
        }

        public bool EnableRFReception
        {
            get { return m_RFReceptionEnable; }
            set { m_RFReceptionEnable = value; m_RFReceptionEnable_IsDirty = true; }
        }
        
		#endregion

		#region Public Methods

		protected override void InitializeVars()
		{
			// Starts with both flags dirty so the first Commit pushes both values to the
			// instrument.
			SetDirtyBits(true);
		}
		
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_RFReceptionEnable_IsDirty     = DirtyBitState;
			m_RFTransmissionEnable_IsDirty  = DirtyBitState;
		}

		/// <summary>
		/// On 8100 B-series platforms the values go through the E2010 eAirAccess wrapper and then
		/// the channel-emulator auto-set runs; on other platforms they go to the SR3452 AirAccess
		/// API. Every failure is rewrapped as a DLSException carrying only the original message.
		/// </summary>
		public override DLSResultEnum Commit()
		{
			try
			{
                DLSMain dlsRef = this.BSCRef.C2KRef.DLSRef;
				object SR3452InstHandle	= dlsRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
				DLSResultEnum RetValue 	= DLSResultEnum.DLS_ERROR;
                
				// The SR3452 handle is required on every platform, including the 8100 B-series
				// path that writes through E2010 instead.
				if (SR3452InstHandle == null)
					throw( new Exception("Could not get valid Instrument Handle "));

				if (m_RFTransmissionEnable_IsDirty)
				{
					// The flag is cleared before the write, so if the write throws, the next
					// Commit will not retry this value unless the property is set again.
					m_RFTransmissionEnable_IsDirty = false;
                    // The instrument's BSC collection is addressed at BSCIndex + 1; for example,
                    // BSCIndex 0 writes BSC[1].
                    DLSMain.InstrumentAPITrace("Set::CDMA.BSC["+(BSCRef.BSCIndex+1)+"].RFTransmissionEnabled", m_RFTransmissionEnable);
                    if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetTransmissionEnableViaEairAccessWrapper(dlsRef);
                    else
					    ((Miroria.AirAccessLib30.IAirAccessAPI)SR3452InstHandle).BSC[(BSCRef.BSCIndex + 1)].RFTransmissionEnabled = m_RFTransmissionEnable;
				}

				if (m_RFReceptionEnable_IsDirty)
				{
                    m_RFReceptionEnable_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::CDMA.BSC[" + (BSCRef.BSCIndex + 1) + "].RFReceptionEnabled", m_RFReceptionEnable);
                    if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetReceptionEnableViaEairAccessWrapper(dlsRef);
                    else
					    ((Miroria.AirAccessLib30.IAirAccessAPI)SR3452InstHandle).BSC[(BSCRef.BSCIndex + 1)].RFReceptionEnabled = m_RFReceptionEnable;	
				}
                // For alc.
                if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    // Runs on every 8100 B-series Commit, even when neither flag was dirty.
                    ManageCEAutoSet();
                }
			}
			catch(Exception Err)
			{
				//Throw Exception and let the framework handle it.
				throw( new DLSException(Err.Message));
			}
			return DLSResultEnum.DLS_SUCCESS;  
        }

        /// <summary>
        /// Writes the reception setting to the same BSC slot, BSCIndex + 1, on the E2010 eAirAccess
        /// object.
        /// </summary>
        private void SetReceptionEnableViaEairAccessWrapper(DLSMain dlsRef)
        {
            CeAirAccess CE2010Instance = (CeAirAccess)dlsRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAAObj = CE2010Instance.m_eAAObj;            
            eAAObj.CDMA.BSC[(BSCRef.BSCIndex + 1)].RFReceptionEnabled = m_RFReceptionEnable;

        }

        /// <summary>
        /// Writes the transmission setting to the same BSC slot, BSCIndex + 1, on the E2010
        /// eAirAccess object.
        /// </summary>
        private void SetTransmissionEnableViaEairAccessWrapper(DLSMain dlsRef)
        {
            CeAirAccess CE2010Instance = (CeAirAccess)dlsRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI eAAObj = CE2010Instance.m_eAAObj;
            eAAObj.CDMA.BSC[(BSCRef.BSCIndex + 1)].RFTransmissionEnabled = m_RFTransmissionEnable;
        }

        /// <summary>
        /// Runs the channel emulator's level auto-set only when transmission is on and channel 3 is
        /// routed from SR3452 unit 1 RF1; it also needs the platform to report call processing as
        /// active, and otherwise just logs.
        /// </summary>
        private void ManageCEAutoSet()
        {
            if (this.m_RFTransmissionEnable == true && (BSCRef.C2KRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT1_RF1))
            {
                DLSLogging.Trace("Try to autoset since C2K 1x RFTransmission is enabled. ");
                bool isCPEnd = ((Platforms.C8100_BSeries)BSCRef.C2KRef.DLSRef.SelectedPlaform).m_TransmissionActive;
                if (isCPEnd)
                {
                    SR5500ChannelEmulator cemu = (SR5500ChannelEmulator)(BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
                    // Calls auto-set on the SR5500 channel emulator with argument 1.
                    cemu.AutoSetLevel(1);
                }
                else
                {
                    DLSLogging.Trace("Can't set AutoSet, because the call processing not enabled.");
                }

            }
        }
        
        /// <summary>
		/// Configure the Transmitter and Receivers for BSC and Enables them.
		/// </summary>
		/// <param name="EnableRFTransmission">bool: True to switch ON the Transmission</param>
		/// <param name="EnableRFReception">bool: True to switch ON the Reception</param>
		/// <returns>DLSResultEnum: DLS_SUCCESS If sucess</returns>
		public DLSResultEnum Commit(bool EnableRFTransmission, bool EnableRFReception)
		{
			// Going through the properties marks both values dirty, so this overload always writes
			// both settings.
			this.EnableRFTransmission = EnableRFTransmission;
			this.EnableRFReception = EnableRFReception;
			return Commit();
		}
        
		#endregion    

	}

	/// <summary>
	/// Same configuration step as EnableTransmitterReceiver, exposed to COM with an auto-dual
	/// interface and shown in editors.
	/// </summary>
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class ConfigureTransmitterReceiver : EnableTransmitterReceiver
	{
		public ConfigureTransmitterReceiver(BSC instance) : base(instance)
		{
		}
	}
}
