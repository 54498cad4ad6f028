/*
 * Reads an EPS PDN disconnect result from a result queue and exposes its bearer ID and technology
 * type. Query takes one of three paths. Without a protocol tester and with the LTE common queue
 * not started, it searches the legacy eAirAccess results queue. Without a protocol tester and with
 * that queue started, it searches the instrument's LTE event queue under a subscriber name. With a
 * protocol tester, it searches the tester's LTE result queue. QueryType chooses the search
 * direction and ResQSubscriber chooses the queue reader. Synced records whether a result was
 * found, and Error reports its negation.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ComVisible(true),
    Serializable,
    System.ComponentModel.Browsable(true),
    System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)
    ]
    public class GetEPSPDNDisconnectDetail : BaseQueryStep
    {
        #region Members
        //Reference to the Core network
        [NonSerialized]
        internal CoreNetwork CNRef;

        /// <summary>
        /// Both details start as empty strings and keep their previous values when a query finds
        /// nothing, so read them only while Error is false.
        /// </summary>
        private string m_EPSBearerID;
        private string m_TechnologyType;

        //Query Type to use while query the PDN Connect Results
        private QueryTypeEnum m_QueryType;

        //Description  and Timestamp if exits for the result which is Queried
        private string m_Description;
        private string m_resQSubscriber;
        /// <summary>
        /// Filled only by the queue calls that report a timestamp; no property exposes it.
        /// </summary>
        private string m_TimeStamp;
        #endregion

        #region Properties
        ///<summary>
        ///Query Status (True /False)
        ///</summary>
        [CategoryAttribute("Common")]
        public override bool Error
        {
            // True when the last Query found no disconnect result; it starts true because Synced is
            // false after init.
            get
            {
                return !(Synced);
            }
        }

        ///<summary>
        ///Description of the queried result.
        ///</summary>
        [CategoryAttribute("Common")]
        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        ///<summary>
        ///EPSBearerID.
        ///</summary>
        [CategoryAttribute("Result Details")]
        public string EPSBearerID
        {
            get
            {
                return m_EPSBearerID;
            }
        }

        ///<summary>
        ///TechnologyType.
        ///</summary>
        [CategoryAttribute("Result Details")]
        public string TechnologyType
        {
            get
            {
                return m_TechnologyType;
            }
        }

        /// <summary>
        /// Get/set the search order to Result Queue
        ///</summary>
        [Description("Get/set the search order to Result Queue")]
        [Category("Options")]
        public QueryTypeEnum QueryType
        {
            get { return m_QueryType; }
            set { m_QueryType = value; }
        }

        /// <summary>
        /// Get/set the subscriber of Result Queue
        ///</summary>
        [Description("Get/set the subscriber of Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        #endregion

        #region ConstructorMethods
        public GetEPSPDNDisconnectDetail(CoreNetwork instance)
        {
            CNRef = instance;
            InitializeVars();
        }
        #endregion

        #region MethodOverrides

        /// <summary>
        /// We initialise some common variables think
        /// </summary>
        protected override void InitializeVars()
        {
            Synced = false;
            m_EPSBearerID = "";
            m_TechnologyType = "";
            m_Description = "";
            // The default reader is the queue's legacy subscriber; to read as another subscriber,
            // set ResQSubscriber before calling Query.
            m_resQSubscriber = CLTEEventResultQueue.LegacySubscriber ;
            //Using FindFirstResult as default return type 
            m_QueryType = QueryTypeEnum.FindFirstResult;
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            bool bGetResult = false;
            // This cast runs before the try, so a selected platform of another type raises an
            // InvalidCastException rather than a DLSException.
            C8100_BSeries oBSeries = (C8100_BSeries)CNRef.DLSRef.SelectedPlaform;
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter GetEPSPDNDisconnectDetail");
            // Reset first, so a query that ends in an exception leaves Error true.
            Synced = false;
            bool success = false;//Whether get result from queue ,0 false, 1-  true.

            try
            {
                // Without a protocol tester the emulator itself holds the results, and which of
                // its two queues is used depends on whether the LTE common queue has been started.
                if (!oBSeries.IsProtocolTesterAvailable)
                {
                    eAirAccess.API.eAirAccessAPI oEA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    CeAirAccess oEC4007B = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    if (!oEC4007B.IsLTECommonQueueStarted)
                    {
                        // The legacy queue handles only first and next; any other QueryType leaves
                        // bGetResult false, so the query reports that no result was found.
                        switch (m_QueryType)
                        {
                            case QueryTypeEnum.FindFirstResult:
                                DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSPDNDisConnect)");
                                bGetResult = oEC4007B.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNDisonnect);
                                break;

                            case QueryTypeEnum.FindNextResult:
                                DLSLogging.Trace("eAA.ResultsQ.FindNext(eAAResultEnum.eAAResult_EPSPDNDisConnect)");
                                bGetResult = oEC4007B.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNDisonnect);
                                break;
                        }
                        if (bGetResult)
                        {
                            DLSLogging.Trace("Found eAAResult_EPSPDNConnect Result");
                            Synced = true;
                            // Only the bearer ID is refreshed on this path; TechnologyType keeps
                            // whatever value it had before.
                            oEA.ResultsQ.GetEPSPDNDisconnectDetail(ref m_EPSBearerID);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetEPSPDNDisconnectDetail, m_EPSBearerID=" + m_EPSBearerID + ",  m_TechnologyType=" + m_TechnologyType);
                        }
                        else
                        {
                            Synced = false;
                        }
                        // DLS_SUCCESS here means the queue was searched, not that a result was
                        // found; callers check Error for that.
                        Result = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        CLTEEventResultQueue LTEResultQ = oEC4007B.LTEEventQueue;
                        // If the subscriber has no disconnect result type configured, Query
                        // returns DLS_ERROR without searching, and Synced stays false.
                        if (!LTEResultQ.ResultTypeConfiged(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect))
                        {
                            DLSLogging.Trace("Warning:Not configure ReleaseUEContext result type in the queue");
                            return Result;
                        }
                        else
                        {
                            DLSLogging.Trace("ResultQ m_QueryType", m_QueryType);
                            switch (m_QueryType)
                            {
                                case QueryTypeEnum.FindFirstResult:
                                    bGetResult = LTEResultQ.FindFirstResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect);
                                    break;
                                case QueryTypeEnum.FindNextResult:
                                    bGetResult = LTEResultQ.FindNextResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect);
                                    break;
                                case QueryTypeEnum.FindLastResult:
                                    bGetResult = LTEResultQ.FindLastResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect);
                                    break;
                                case QueryTypeEnum.FindPrevResult:
                                    bGetResult = LTEResultQ.FindPreviousResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect);
                                    break;
                                case QueryTypeEnum.UseCurrent:
                                    // UseCurrent reads the current entry without moving the search
                                    // position and sets Synced itself; on a hit it is then forced
                                    // true.
                                    bGetResult =LTEResultQ.GetTestResult(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect, out m_TimeStamp, out m_Description, out Synced);
                                    break;
                            }

                            if (bGetResult)
                            {
                                DLSLogging.Trace("Found Result_EPSPDNDisonnect");
                                Synced = true;
                                // Both details are read from the entry the search just selected,
                                // so this call must follow the search.
                                LTEResultQ.GetEPSPDNDisConnectDetailsFromQ(m_resQSubscriber,out m_EPSBearerID,out m_TechnologyType);
                                DLSLogging.Trace("GetEPSPDNDisconnectDetail, m_EPSBearerID=" + m_EPSBearerID + ",  m_TechnologyType=" + m_TechnologyType);
                            }
                            else
                            {
                                Synced = false;
                                DLSLogging.Trace("GetEPSPDNDisconnectDetail, not find Result_EPSPDNDisonnect");
                            }
                            Result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }
                else // S2010's new driver
                {
                    // The exception thrown here is caught below and rethrown as a DLSException.
                    if (null == oBSeries.PTObject)
                    {
                        throw new Exception("PT object is null.");
                    }
                    CLTEEventResultQueue LTEResultQ = oBSeries.PTObject.LTEResultQ;
                    // Same configuration check as on the emulator queue path, with the same
                    // DLS_ERROR result.
                    if (!LTEResultQ.ResultTypeConfiged(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect))
                    {
                        DLSLogging.Trace("Warning: Not configure EPSPDNDisconnect result type in the queue");
                        Result = DLSResultEnum.DLS_ERROR;
                        return Result;
                    }

                    // Retrieve EPSPDNDisconnect information from the queue
                    switch (m_QueryType)
                    {
                        case QueryTypeEnum.FindFirstResult:
                        case QueryTypeEnum.FindNextResult:
                        case QueryTypeEnum.FindLastResult:
                        case QueryTypeEnum.FindPrevResult:
                            {
                                int order_search;
                                order_search = 0; // Search backward from the queue front
                                // Worked mapping: FindFirstResult and FindLastResult keep 0, while
                                // FindNextResult and FindPrevResult switch to 1.
                                if (m_QueryType == QueryTypeEnum.FindNextResult ||
                                    m_QueryType == QueryTypeEnum.FindPrevResult)
                                {
                                    order_search = 1; // Search forward to the queue end
                                }

                                DLSLogging.Trace("Get::ResultsQ::" + m_QueryType + "," + ResultEnum.Result_EPSPDNDisonnect);
                                // The cast passes the QueryType number unchanged, 0 for first
                                // through 3 for previous. Unlike the emulator queue path, Synced
                                // stays as this call wrote it and is not forced true on a hit.
                                bGetResult = LTEResultQ.GetResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect, order_search, out m_TimeStamp,out m_Description, out Synced, (SearchOrderEnum)m_QueryType);
                            }
                            break;
                        case QueryTypeEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" +
                                ResultEnum.Result_EPSPDNDisonnect);
                            bGetResult =  LTEResultQ.GetTestResult(m_resQSubscriber, ResultEnum.Result_EPSPDNDisonnect, out m_TimeStamp, out m_Description, out Synced);
                            break;
                    }

                    // On this path Result becomes DLS_SUCCESS only when a result is found and its
                    // details are read. A miss returns DLS_ERROR, while the other two paths return
                    // DLS_SUCCESS on a miss.
                    if (bGetResult)
                    {
                        DLSLogging.Trace("Have found result:" + Synced + ":: Get the details");

                        success = false;
                        // If reading the details fails, Result stays DLS_ERROR even when Synced is
                        // already true.
                        success = LTEResultQ.GetEPSPDNDisconnectDetailFromQ(m_resQSubscriber, out m_EPSBearerID, out m_TechnologyType);

                        if (success)
                        {
                            Result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }// S2010's driver ends 

            }
            catch (System.Exception e)
            {
                // Every exception raised inside the try, including those from the queue calls,
                // becomes a DLSException that keeps only the original message.
                throw new DLSException("Error occurred during EPSPDNDisconnect query" + e.Message);
            }

            return (Result);
        }
        #endregion

        #region Enums
        //Query type for configuring the serach order
        public enum QueryTypeEnum
        {
            /// <summary>
            /// The numbers of the first four members, 0 to 3, are cast directly to SearchOrderEnum
            /// on the protocol tester path, so reordering them changes which search is requested.
            /// </summary>
            FindFirstResult,
            FindNextResult,
            FindLastResult,
            FindPrevResult,
            UseCurrent  //get current results without affecting the search order
        }//QueryTypeEnum
        #endregion
    }// Ends GetEPSPDNDisconnectDetail
}// Ends DevelopmentLibraryServices.SS.CoreNetwork
