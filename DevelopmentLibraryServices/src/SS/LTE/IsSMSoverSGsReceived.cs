/*
 * Reports whether the network emulator received a mobile-originated SMS over SGs, and exposes the
 * addresses, concatenation data, message text and failure cause of the result it found. Query
 * takes one of two paths, chosen by whether the instrument's LTE common queue is started. Without
 * it, a position cursor kept across calls walks the instrument's result queue, and the detail
 * record is copied in through Convert and RangeCheck. With it, the LTE event queue is searched for
 * this subscriber and the details are read back as strings. Error and the detail properties
 * reflect only the last Query call.
 */
using System;

using System.Collections;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

using eAirAccess;
using eAirAccess.API;
using eAirAccessInterfaces;


namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [Serializable()]
    public class IsSMSoverSGsReceived : BaseQueryStep
    {
        /// <summary>
        /// Set only by Query, through the instrument calls; Error returns its inverse, so a new
        /// step reports an error until a Query succeeds.
        /// </summary>
        private bool m_Passed;
        [NonSerialized]
        internal LTE LTERef = null;

        string m_TimeStamp = null;
        /// <summary>
        /// Cursor into the instrument result queue on the non-common-queue path; it is kept between
        /// Query calls so that FindNext can continue from the last hit.
        /// </summary>
        uint m_ResultQPosition = 0;
        string m_FailureCause = null;

        TypeOfOrigAndDest m_OrigAddrType = TypeOfOrigAndDest.Unknow;
        string m_OrigAddr = null;
        TypeOfOrigAndDest m_DestAddrType = TypeOfOrigAndDest.Unknow;
        string m_DestAddr = null;
        string m_RefNumber = null;
        string m_MessageCount = null;
        string m_SeqNumber = null;
        string m_SMSType = null;
        string m_Message = null;
        /// <summary>
        /// Subscriber name used for every LTE event queue call; InitializeVars defaults it to
        /// LTEDefinition.ResQSubscriber.
        /// </summary>
        string m_ResQSubscriber = null;
        SearchCriterionEnum m_Search = SearchCriterionEnum.FindFirst;
        string m_Description = null;

        public IsSMSoverSGsReceived(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Passed = false;
            m_SyncTimeOut = 0;
            m_ResultQPosition = 0;

            m_FailureCause = null;
            m_OrigAddrType = TypeOfOrigAndDest.Unknow;
            m_OrigAddr = null;
            m_DestAddrType = TypeOfOrigAndDest.Unknow;
            m_DestAddr = null;
            m_RefNumber = null;
            m_MessageCount = null;
            m_SeqNumber = null;
            m_SMSType = null;
            m_Message = null;
            m_Search = SearchCriterionEnum.FindFirst;
            m_Description = null;
			m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Routine to return the error status associated with this step's execution.
        /// </summary>
        /// <returns>true if there was an error, false if there wasn't an error</returns>
        public override bool Error
        {
            // True whenever m_Passed is false, which includes a step that has never been queried.
            get
            {
                if (m_Passed == true)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets the timestamp of when the SMS over SGs was received.
        /// </summary>
        public override DateTime TimeStamp
        {
            get
            {
                // m_TimeStamp is filled only on the common-queue path; DateTime.Parse throws on a
                // null or unparsable string.
                return DateTime.Parse(m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }
        }

        [System.ComponentModel.Category("Options")]
        public SearchCriterionEnum SearchCriterion
        {
            get
            {
                return m_Search;
            }
            set
            {
                m_Search = value;
            }
        }

         [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the subscriber of LTE DLS Result Queue")]
		public string ResQSubscriber
		{		
			get
			{
                return m_ResQSubscriber;
			}
			set
			{
                m_ResQSubscriber = value;
			}
		}

        /// <summary>
        /// Failure reason for SMS transmission on a NAS transport procedure
        /// </summary>
         public string FailureCause
         {
             get
             {
                 return m_FailureCause;
             }
         }

        /// <summary>
        /// RP-Originating address type
        /// </summary>
         public TypeOfOrigAndDest OrigAddrType
         {
             get
             {
                 return m_OrigAddrType;
             }
         }


        /// <summary>
        /// RP-Originating address
        /// </summary>
         public string OrigAddr
         {
             get
             {
                 return m_OrigAddr;
             }
         }

         /// <summary>
         /// RP-Destination address type
         /// </summary>
         public TypeOfOrigAndDest DestAddrType
         {
             get
             {
                 return m_DestAddrType;
             }
         }

        /// <summary>
        /// RP-Destination address
        /// </summary>
         public string DestAddr
         {
             get
             {
                 return m_DestAddr;
             }
         }

         /// <summary>
        /// Reference number for the concatenated SM 
         /// </summary>
         public string ReferenceNumber
         {
             get
             {
                 return m_RefNumber;
             }
         }

         /// <summary>
        /// Number of messages in the set of concatenated SMs
         /// </summary>
         public string MessageCount
         {
             get
             {
                 return m_MessageCount;
             }
         }

         /// <summary>
         /// Sequence number for this SM
         /// </summary>
         public string SequenceNumber
         {
             get 
             {
                 return m_SeqNumber;
             }
         }

         /// <summary>
         /// Type of SMS SM-PP or SMMA
         /// </summary>
         public string SMSType
         {
             get
             {
                 return m_SMSType;
             }
         }

         /// <summary>
         /// Content SMS part of message transfer message 
         /// </summary>
         public string Message
         {
             get
             {
                 return m_Message;
             }
         }
        
          /// <summary>
          /// Returns DLS_ERROR only when the result type is not configured for the subscriber; on
          /// every other path that does not throw it returns DLS_SUCCESS, so callers read the real
          /// outcome through Error and the detail properties.
          /// </summary>
          public override DLSResultEnum Query()
         {	
            bool bResult = false;
            CeAirAccess.eAAResultEnum eAAResult = CeAirAccess.eAAResultEnum.eAAResult_LTEMOSmsOverSGReceivedResult;
            m_Passed = false;
            DLSMain.InstrumentAPITrace("IsSMSoverSGsReceived.Query()");

	 	 	try
	 	 	
	 	 	{
                CeAirAccess eAAObj = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI api = eAAObj.m_eAAObj;

                if (!eAAObj.IsLTECommonQueueStarted) 
			 	{
            		// A cursor past the end of the queue, for example after the queue was
            		// shortened, is reset to 0 so the next search starts over.
            		if(m_ResultQPosition > eAAObj.GetResultQLength())
            		{
                		m_ResultQPosition = 0;
            		}
            		// With no cursor yet, FindNext also falls back to a first search.
            		if ((m_ResultQPosition == 0 && m_Search != SearchCriterionEnum.FindLast) || m_Search == SearchCriterionEnum.FindFirst)
            		{
                		DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:",eAAResult);
                		bResult = eAAObj.FindFirstResultFromQ(eAAResult, out m_ResultQPosition);
            		}
            		else if (m_Search == SearchCriterionEnum.FindNext)
            		{
                		DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eAAResult, m_ResultQPosition);
                		bResult = eAAObj.FindNextResultFromQ(eAAResult, ref m_ResultQPosition);
            		}
            		else if (m_Search == SearchCriterionEnum.FindLast)
            		{
                		DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", eAAResult, m_ResultQPosition);
                		bResult = eAAObj.FindLastResultFromQ(eAAResult, out m_ResultQPosition);
            		}
            		// Details are fetched only when a search found a result, and the cursor now
            		// points at it.
            		if (bResult)
            		{
                		CMOSmsOverSGsReceivedDetail smsOverSGsReceivedDetail = new CMOSmsOverSGsReceivedDetail();
                		DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.GetMOSMSOverSGsReceivedDetails");
                		// m_Passed is written through ref by this call. Convert must run
                		// afterwards so that the fields reflect the record just read.
                		api.ResultsQ.GetMOSMSOverSGsReceivedDetails(ref m_Passed, ref smsOverSGsReceivedDetail);
                		Convert(smsOverSGsReceivedDetail);
                        DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.GetMOSMSOverSGsReceivedDetails: ", m_Passed);
            		}				 			
			 	}
			 	else
			 	{
			 	    DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
			 	    string CalcedEmergencyOrigAddrType = null;			 				 	    
			 	    string CalcedOugoingSMDesAddrType = null;
  
			 	    DLSLogging.Trace("DLS Result Queue: GetResults", ((ResultEnum)ResultEnum.Result_LTEMOSmsOverSGReceivedResult).ToString());
			 	    CLTEEventResultQueue queue = eAAObj.LTEEventQueue;
			 	    // Without this result type configured for the subscriber, no search is
			 	    // attempted and DLS_ERROR is returned.
			 	    if (!queue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_LTEMOSmsOverSGReceivedResult))
			 	    {
			 		    DLSLogging.Trace("Warning:Not configure SMSoverSGsReceived result type in the queue");
			 		    return retVal;
			 	    }

			 	    // All three criteria share one call. The cast to SearchOrderEnum maps by
			 	    // underlying number, so FindFirst, FindNext and FindLast (0, 1, 2) take the
			 	    // SearchOrderEnum members with those values.
			 	    switch (m_Search)
			 	    {
			 		    case SearchCriterionEnum.FindFirst:
			 		    case SearchCriterionEnum.FindNext:
			 		    case SearchCriterionEnum.FindLast:
				 	    {
					 	    // Sub-index 0 is always requested.
					 	    int SubIndex = 0;
                            DLSLogging.Trace("Get::ResultsQ::" + m_Search + "," + ResultEnum.Result_LTEMOSmsOverSGReceivedResult);
					 	    bResult = queue.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_LTEMOSmsOverSGReceivedResult,
											 	    SubIndex, out m_TimeStamp, out m_Description, out m_Passed,
											 	    (SearchOrderEnum)m_Search);
					 	    break;
				 	    }
		 	    }

			 	    // Both the find and its pass flag must hold before details are read; otherwise
			 	    // the previous detail fields are left as they were.
			 	    if (bResult && m_Passed)
			 	    {
						bResult = true;
					 			 					 					 	
                        // The address types come back as strings. Enum.Parse accepts a member name
                        // or a numeric string; any other text throws, and the catch below wraps
                        // that exception. A null type keeps the field's current value.
                        bResult = queue.GetMOSMSOverSGsReceivedDetailsFromQ(m_ResQSubscriber, out CalcedEmergencyOrigAddrType, out m_OrigAddr, out CalcedOugoingSMDesAddrType, out m_DestAddr, out m_RefNumber, out m_MessageCount, out m_SeqNumber, out m_SMSType, out m_Message, out m_FailureCause);
					 	if(CalcedEmergencyOrigAddrType != null)
					 	    this.m_OrigAddrType = (TypeOfOrigAndDest)(Enum.Parse(typeof(TypeOfOrigAndDest), CalcedEmergencyOrigAddrType));
					 	if(CalcedOugoingSMDesAddrType != null)
					 	    m_DestAddrType = (TypeOfOrigAndDest)(Enum.Parse(typeof(TypeOfOrigAndDest), CalcedOugoingSMDesAddrType)); 
					 	
						if (bResult)
						{
						    DLSLogging.Trace("get SMSoverSGsReceived details success");
						    retVal = DLSResultEnum.DLS_SUCCESS;
						}
						else
						{
						    DLSLogging.Trace("get SMSoverSGsReceived details fail");
						}
			 	    }
			 	    else
			 	    {
			 		    DLSLogging.Trace("find SMSoverSGsReceived fail");
			 	    }
			 	}
			 		
			 	}
			 	catch (Exception e)
			 	{
			 		// Every exception from either path leaves as a DLSException wrapping the
			 		// original.
			 		throw new DLSException(e);
			 	}

                return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// convert from ossreport result to service report result
        /// </summary>
        internal void Convert(CMOSmsOverSGsReceivedDetail SmsOverSGsReceivedDetail )
        {
            DLSMain.InstrumentAPITrace("========================= IsSMSoverSGsReceived =======================");

            DLSMain.InstrumentAPITrace("Converting m_FailureCause: ", m_FailureCause);
            m_FailureCause = SmsOverSGsReceivedDetail.strFailCause;

            DLSMain.InstrumentAPITrace("Converting m_OrigAddrType: ", SmsOverSGsReceivedDetail.iRpOrigAddrType); 
            m_OrigAddrType = RangeCheck(SmsOverSGsReceivedDetail.iRpOrigAddrType);

            DLSMain.InstrumentAPITrace("Converting m_OrigAddr: ", SmsOverSGsReceivedDetail.strRpOrigAddr);
            m_OrigAddr = SmsOverSGsReceivedDetail.strRpOrigAddr;

            DLSMain.InstrumentAPITrace("Converting m_DestAddrType: ", SmsOverSGsReceivedDetail.iRpDestAddrType);
            m_DestAddrType = RangeCheck(SmsOverSGsReceivedDetail.iRpDestAddrType);

            DLSMain.InstrumentAPITrace("Converting m_DestAddr: ", SmsOverSGsReceivedDetail.strRpDestAddr);
            m_DestAddr = SmsOverSGsReceivedDetail.strRpDestAddr;

            DLSMain.InstrumentAPITrace("Converting m_DestAddr: ", SmsOverSGsReceivedDetail.iSmRefNum); 
            m_RefNumber = SmsOverSGsReceivedDetail.iSmRefNum;

            DLSMain.InstrumentAPITrace("Converting m_MessageCount: ", SmsOverSGsReceivedDetail.iSmMsgCnt); 
            m_MessageCount = SmsOverSGsReceivedDetail.iSmMsgCnt;

            DLSMain.InstrumentAPITrace("Converting m_SeqNumber: ", SmsOverSGsReceivedDetail.iSmSeqNum); 
            m_SeqNumber = SmsOverSGsReceivedDetail.iSmSeqNum;

            DLSMain.InstrumentAPITrace("Converting m_SMSType: ", SmsOverSGsReceivedDetail.strSmType); 
            m_SMSType = SmsOverSGsReceivedDetail.strSmType;

            DLSMain.InstrumentAPITrace("Converting m_Message: ", SmsOverSGsReceivedDetail.strSm); 
            m_Message = SmsOverSGsReceivedDetail.strSm;

            DLSMain.InstrumentAPITrace("======================================================================");
        }

        /// <summary>
        /// Turns a numeric string into TypeOfOrigAndDest. Null gives Unknow. Non-numeric text such
        /// as "abc" makes Convert.ToInt32 throw; this is caught, traced, and also gives Unknow. A
        /// number is cast without a range check, so "2" gives National_number while "7" gives an
        /// unnamed value 7.
        /// </summary>
        internal TypeOfOrigAndDest RangeCheck(string str)
        {
            TypeOfOrigAndDest _retVal = TypeOfOrigAndDest.Unknow;                 
            try
            {
                if(str != null)
                {
                    // iRpOrigAddrType enum is defined in eA SDK is (0 - not known, 1 - International number
                    //                                               2 - National number, 3 - Network specific number
                    //                                               4 - Dedicated access short code)
                    _retVal = (TypeOfOrigAndDest)System.Convert.ToInt32(str);
                }
            }
            catch(Exception e)
            {
                DLSMain.InstrumentAPITrace("RangeCheck:input parameter is a wrong value: ", str); 
                DLSMain.InstrumentAPITrace("The exception : ", e.Message); 
            }
                        
            return _retVal;            
        }

        /// <summary>
        /// Numeric values 0 to 2 matter, because Query casts these to SearchOrderEnum by number.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst,
            FindNext,
            FindLast
        }

        /// <summary>
        /// Member order fixes the values 0 to 4 that RangeCheck casts numeric strings onto, so
        /// reordering changes how results are decoded.
        /// </summary>
        public enum TypeOfOrigAndDest
        {
            Unknow,
            International_number,
            National_number,
            Network_specific_number,
            Dedicated_access_Short_code
        }

    }//end class IsSMSoverSGsReceived

}//end namespace LTE
