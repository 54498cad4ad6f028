/*
 * Retrieves one LTE RRC MeasurementReport from the network-emulator instrument and exposes its
 * fields as read-only properties of a query step. Query takes one of two paths. When the
 * instrument's LTE common queue is started, it checks that the subscriber has the
 * MeasurementReport result type configured, reads a result in the order given by QueryType, pulls
 * the report details into m_MeasReportEventData and then calls GetSFN for the frame numbers.
 * Otherwise it reads the instrument's results queue directly with FindFirst and returns before
 * GetSFN. Every result property reads the state left by the last Query, InitializeVars resets that
 * state, and Error and TimeStamp depend on the Synced flag and timestamp text written by the queue
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// 
    /// DLS Query API 
    /// 
    /// Get LTE MeasurementReport detailed information in this API.
	/// 
	/// You can only get LTE MeasurementReport result by this API which DLSMessage="MeasurementReport received"
	/// 
    /// NOTES:
    /// Since QueryType can only point to one specific LTE System, and that System can exist
    /// only ONE TIME within the addSystem statements.
    /// </summary>
    /// 
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetMeasurementReportDetails : BaseQueryStep
    {
        /// <summary>
        /// Owning LTE object, used to reach the selected platform's instruments. It is marked
        /// NonSerialized, so a deserialized copy holds null here, and both Query and GetSFN
        /// dereference it.
        /// </summary>
        [NonSerialized]
        private LTE LTERef = null;

        /// <summary>
        /// Raw timestamp text written by the queue calls in Query. It is kept as a string and only
        /// parsed when TimeStamp is read.
        /// </summary>
        private string m_TimeStamp;
        /// <summary>
        /// Description text returned by the queue calls alongside the timestamp. The Description
        /// property reads the event data's own Description, not this field.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Holds every reported value the result properties return. InitializeVars creates it with
        /// 32-slot arrays, and Query either replaces it whole or fills parts of it in place,
        /// depending on which path runs.
        /// </summary>
        private DevelopmentLibraryServices.Instruments.CeAirAccess.MeasReportEventData m_MeasReportEventData;
        /// <summary>
        /// System frame number of the matching RRC message. It is -1 after InitializeVars and is
        /// set by GetSFN only on the common-queue path, where it becomes 0 if no message is found.
        /// </summary>
        private Int32 m_SFN;
        private Int32 m_subFN;

        /// <summary>
        /// Subscriber key into the LTE event queue, defaulting to LTEDefinition.ResQSubscriber. The
        /// same key is used for the configuration check, the result lookup and the details read, so
        /// all three work on one subscriber's entries.
        /// </summary>
        private string m_ResQSubscriber;
        /// <summary>
        /// Search order for the result, defaulting to FindFirstResult. On the common-queue path it
        /// is cast to SearchOrderEnum, and it also selects which message-queue search GetSFN uses.
        /// </summary>
        private LTEDefinition.QueryTypeEnum m_ResultType;
        
        #region USER_VISIBLE_PARAMETERS
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            // Plain accessor with no validation. Any subscriber string is accepted and is only
            // checked when Query asks the queue whether that subscriber has the MeasurementReport
            // type configured.
            get { return this.m_ResQSubscriber; }
            set { this.m_ResQSubscriber = value; }
        }

        [System.ComponentModel.Description("Get/set the query type of the result Queue")]
        [System.ComponentModel.Category("Options")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get { return this.m_ResultType; }
            // Any enum value is accepted. Values other than the four Find types leave Query
            // without a result and make GetSFN throw when the message queue has entries.
            set { this.m_ResultType = value; }
        }
        #endregion

        #region USER_QUERY_RESULTS
        #region Common

        /// <summary>
        /// 
        /// Measurement Report Common Description
        /// 
        /// </summary>
        /// 
        [System.ComponentModel.Description("Get Measurement Report Common Description")]
        [System.ComponentModel.Category("Misc")]
        public string Description
        {
            get
            {
                // Reads the description carried inside the event data, which the common-queue path
                // replaces as a whole. The direct-queue path does not assign it, so on that path
                // it keeps its earlier value.
                return this.m_MeasReportEventData.Description;
            }
        }

        /// <summary>
        /// 
        /// Measurement rReport Result Success or Fail
        /// 
        /// </summary>
        /// 
        [System.ComponentModel.Description("Get Measurement rReport Result Success or Fail")]
        [System.ComponentModel.Category("Misc")]
        public override bool Error
        {
            get
            {
                // Reports an error whenever Synced is false. Synced starts false in InitializeVars
                // and only changes through the out/ref argument of the queue calls in Query. A
                // step that was never queried, or whose result was not synced, therefore reads as
                // an error even if Query returned DLS_SUCCESS.
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region Details
        /// <summary>
        /// 
        /// Radio Technology
        /// 
        /// </summary>
        /// 
        [System.ComponentModel.Category("Details")]
        [System.ComponentModel.Description("Get Radio technology")]
        public DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum RadioTechnology
        {
            get
            {
                // Set to EUTRA at the start of each Query, then overwritten on both paths when a
                // report is found.
                return this.m_MeasReportEventData.RadioTechnology;
            }
        }
        /// <summary>
        /// 
        /// Measurement report Trigger type
        /// 
        /// </summary>
        [System.ComponentModel.Category("Details")]
        [System.ComponentModel.Description("Get Measurement report Trigger type")]
        public DevelopmentLibraryServices.Instruments.CeAirAccess.TriggerTypeEnum TriggerType
        {
            get
            {
                return this.m_MeasReportEventData.TriggerType;
            }
        }

        /// <summary>
        /// 
        /// Measurement ID 
        /// 
        /// </summary>
        [System.ComponentModel.Category("Details")]
        [System.ComponentModel.Description("Get Measurement ID ")]
        public Int32 MeasurementId
        {
            get
            {
                // Filled by the details read in Query. On the direct-queue path the field is
                // passed by ref straight into the instrument call.
                return this.m_MeasReportEventData.MeasId;
            }
        }

        /// <summary>
        /// 
        /// Number of Neighbour Cells 
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get Number of Neighbour Cells ")]
        [System.ComponentModel.Category("Details")]
        public int NumNeighborCells
        {
            get
            {
                // Count of neighbour entries in the report. Query logs only the first NumNeighbor
                // entries of each neighbour array, although the arrays can be longer (32 slots
                // after InitializeVars).
                return this.m_MeasReportEventData.NumNeighbor;
            }
        }
        #endregion

		#region Serving Cell Details
        /// <summary>
        /// 
        /// Serving Cell RSRP 
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get Sevring Cell RSRP ")]
        [System.ComponentModel.Category("Serving cell Details")]
        public Int32 ServingRSRP
        {
            get
            {
                // Serving-cell RSRP as delivered by the instrument; no unit conversion is applied
                // here.
                return this.m_MeasReportEventData.ServRSRP;
            }
        }

        /// <summary>
        /// 
        /// Serving Cell RSRQ
        /// 
        /// </summary>
        [System.ComponentModel.Category("Serving cell Details")]
        [System.ComponentModel.Description("Get Target Cell RSRP ")]
        public Int32 ServingRSRQ
        {
            get
            {
                // Serving-cell RSRQ from the report. Both paths fill it, the direct path by ref
                // into the instrument call.
                return this.m_MeasReportEventData.ServRSRQ;
            }
        }

        /// <summary>
        /// 
        /// System frame number 
        /// 
        /// </summary>
        [System.ComponentModel.Description("System frame number ")]
        [System.ComponentModel.Category("Serving cell Details")]
        public Int32 SystemFrameNumber
        {
            get
            {
                // Returns -1 until a common-queue Query has run GetSFN. A direct-queue Query
                // returns before GetSFN and leaves the value unchanged.
                return this.m_SFN;
            }
        }

        /// <summary>
        /// 
        /// sub Frame number 
        /// 
        /// </summary>
        [System.ComponentModel.Category("Serving cell Details")]
        [System.ComponentModel.Description("Sub frame number ")]
        public Int32 SubFrameNumber
        {
            get
            {
                // Same lifecycle as SystemFrameNumber. GetSFN receives the two values from
                // GetMessageFromQ with the subframe first.
                return this.m_subFN;
            }
        }
		#endregion
		
        #region Target Cell Details
        /// <summary>
        /// 
        /// Neighbour Cell Physical Cell ID
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get Neighbour Cell Physical Cell ID")]
        public int[] PhyCellIds
        {
            get
            {
                // Before any report is read this is the 32-element zero array from InitializeVars.
                // After a read, only the first NumNeighbor entries belong to the report.
                return this.m_MeasReportEventData.PhyCellIds;
            }
        }

        /// <summary>
        /// 
        /// RSRP 
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get EUTRA Neighbour Cell RSRP")]
        public int[] EUTRARSRP
        {
            get
            {
                // Query logs this array only when RadioTechnology is EUTRA. The UMTS, CDMA and
                // GERAN arrays below are likewise logged only for their own technology.
                return this.m_MeasReportEventData.RSRP;
            }
        }
        
        /// <summary>
        /// 
        /// RSRQ 
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get EUTRA Neighbour Cell RSRQ")]
        [System.ComponentModel.Category("Neighnour Cell Details")]
        public int[] EUTRARSRQ
        {
            get
            {
                return this.m_MeasReportEventData.RSRQ;
            }
        }

        /// <summary>
        /// 
        /// RSCP 
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get UMTS(FDD/TDD) Neighbour Cell RSCP")]
        [System.ComponentModel.Category("Neighnour Cell Details")]
        public int[] UMTSRSCP
        {
            get
            {
                return this.m_MeasReportEventData.UMTS_RSCP;
            }
        }

        /// <summary>
        /// 
        /// EcN0 
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get UMTS(FDD/TDD) Neighbour Cell EcNo")]
        public int[] UMTSEcNO
        {
            get
            {
                return this.m_MeasReportEventData.UMTS_EcN0;
            }
        }

        /// <summary>
        /// 
        /// CDMA Preregistration Enable or not
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get CDMA Preregistration Enable or not")]
        public bool CDMAPreRegHRPD
        {
            get
            {
                // A single flag for the whole report, not one per neighbour, although Query logs
                // it under each neighbour index.
                return this.m_MeasReportEventData.CDMA_PreRegHRPD;
            }
        }

        /// <summary>
        /// 
        /// CDMA Pilot PN Phase
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get CDMA Pilot PN Phase")]
        public int[] CDMAPilotPnPhase
        {
            get
            {
                return this.m_MeasReportEventData.CDMA_PilotPnPhase;
            }
        }

        /// <summary>
        /// 
        /// CDMA Pilot Strength
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get CDMA Pilot Strength")]
        public int[] CDMAPilotStrength
        {
            get
            {
                return this.m_MeasReportEventData.CDMA_PilotStrength;
            }
        }

        /// <summary>
        /// 
        /// GSM Carrier Frequency Indicator
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get GERAN CarrierFreq Arfcn")]
        [System.ComponentModel.Category("Neighnour Cell Details")]
        public int[] GSMArfcn
        {
            get
            {
                return this.m_MeasReportEventData.GSM_Arfcn;
            }
        }

        /// <summary>
        /// 
        /// GSM Carrier Frequency Indicator at Neighbor Cell Index 0
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get GERAN CarrierFreq Arfcn of the first cell")]
        public int FirstGSMArfcn
        {
            get
            {
                // Reads index 0 directly, so it throws IndexOutOfRangeException on an empty array
                // and NullReferenceException on a null one. Right after InitializeVars it returns
                // 0 from the 32-slot array.
                return this.m_MeasReportEventData.GSM_Arfcn[0];
            }
        }

        /// <summary>
        /// 
        /// GSM Band Indicator
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get GERAN CarrierFreq BandIndicator")]
        public string[] GSMBandIndicator
        {
            get
            {
                return this.m_MeasReportEventData.GSM_BandIndicator;
            }
        }

        /// <summary>
        /// 
        /// GSM Band Indicator at Neighbour Cell Index 0
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get GERAN CarrierFreq BandIndicator of the first GERAN cell")]
        [System.ComponentModel.Category("Neighnour Cell Details")]
        public string FirstGSMBandIndicator
        {
            get
            {
                // Returns null before a report fills it, because InitializeVars creates the string
                // array with null elements. An empty or null array throws, as in FirstGSMArfcn.
                return this.m_MeasReportEventData.GSM_BandIndicator[0];
            }
        }

        /// <summary>
        /// 
        /// GSM Network Colour Code
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get GERAN physCellId NetworkColourCode")]
        public int[] GSMNetworkColourCode
        {
            get
            {
                return this.m_MeasReportEventData.GSM_NetworkColourCode;
            }
        }
        
        /// <summary>
        /// 
        /// GSM Base Station Colour Code
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get GERAN physCellId BaseStationColourCode")]
        public int[] GSMBaseStationColourCode
        {
            get
            {
                return this.m_MeasReportEventData.GSM_BaseStationColourCode;
            }
        }

        /// <summary>
        /// 
        /// GSM RSSI
        /// 
        /// </summary>
        [System.ComponentModel.Category("Neighnour Cell Details")]
        [System.ComponentModel.Description("Get GERAN RSSI")]
        public int[] GSMRSSI
        {
            get
            {
                return this.m_MeasReportEventData.GSM_RSSI;
            }
        }

        /// <summary>
        /// 
        /// GSM RSSI  of the first GERAN cell
        /// 
        /// </summary>
        [System.ComponentModel.Description("Get GERAN RSSI of the first GERAN cell")]
        [System.ComponentModel.Category("Neighnour Cell Details")]
        public int FirstGSMRSSI
        {
            get
            {
                // Same index-0 read as FirstGSMArfcn, with the same exceptions on an empty or null
                // array.
                return this.m_MeasReportEventData.GSM_RSSI[0];
            }
        }

        #endregion
        #endregion

        #region USER_FUNCTION
        /// <summary>
        /// 
        /// Timestamp for Search Result
        /// 
        /// </summary>
        public override DateTime TimeStamp
        {
            get
            {
                // DateTime.Parse throws ArgumentNullException while m_TimeStamp is still null from
                // InitializeVars. It throws FormatException if the instrument's text is not in a
                // form the current culture can parse.
                return DateTime.Parse(this.m_TimeStamp);
            }
        }

        /// <summary>
        /// 
        /// Timestamp for Search Result as a String 
        /// 
        /// </summary>
        public override string TimeStampAsString
        {
            get
            {
                // Returns the raw text, which is null before a query has set it. Use this when the
                // text may not parse as a date.
                return this.m_TimeStamp;
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Stores the LTE owner before InitializeVars so that Query, which reaches the instrument
        /// through LTERef, can run on the new step.
        /// </summary>
        public GetMeasurementReportDetails(LTE instance)
        {
            this.LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// 
        /// Initialize the LTE MeasurementReport Query
        /// 
        /// </summary>
        protected override void InitializeVars()
        {
            // Puts the result state back to the pre-query values that the properties and Error
            // test against: null timestamp and description, and Synced false.
            this.m_TimeStamp = null;
            this.m_Description = null;
            this.Synced = false;
            // The zero timeout is what the direct-queue path passes to GetResults.
            this.m_SyncTimeOut = 0;
            this.m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            this.m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            // A new event-data object drops any earlier report values. Its arrays are then preset
            // to 32 entries each, so the neighbour properties and the direct-queue call see
            // non-null arrays before a report is read.
            this.m_MeasReportEventData = new DevelopmentLibraryServices.Instruments.CeAirAccess.MeasReportEventData();
            // -1 marks frame numbers that have not been read yet; GetSFN replaces them.
            this.m_SFN = -1;
            this.m_subFN = -1;
            // Initiate the array sizes.
            this.m_MeasReportEventData.PhyCellIds = new Int32[32];
            this.m_MeasReportEventData.UMTS_RSCP = new Int32[32];
            this.m_MeasReportEventData.UMTS_EcN0 = new Int32[32];
            this.m_MeasReportEventData.RSRP = new Int32[32];
            this.m_MeasReportEventData.RSRQ = new Int32[32];
            this.m_MeasReportEventData.CDMA_PilotStrength = new Int32[32];
            this.m_MeasReportEventData.CDMA_PilotPnPhase = new Int32[32];
            this.m_MeasReportEventData.GSM_Arfcn = new Int32[32];
            this.m_MeasReportEventData.GSM_BandIndicator = new string[32];
            this.m_MeasReportEventData.GSM_NetworkColourCode = new Int32[32];
            this.m_MeasReportEventData.GSM_BaseStationColourCode = new Int32[32];
            this.m_MeasReportEventData.GSM_RSSI = new Int32[32];
        }
        #endregion

        /// <summary> methods
        /// 
        /// Get MeasurementReport result
        /// 
        /// </summary>
        public override DLSResultEnum Query()
        {
            // bGet records whether the common queue returned a report. dlsResult starts as
            // DLS_ERROR, and only a found report turns it to DLS_SUCCESS.
            bool bGet = false;
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // Looks up the network-emulator instrument on the selected platform. An entry of
                // another type throws InvalidCastException, which the catch below rewraps as
                // DLSException.
                DevelopmentLibraryServices.Instruments.CeAirAccess e2010ne = (DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // Raw instrument API object, used only by the direct-queue branch.
                eAirAccess.API.eAirAccessAPI m_eAAObj = e2010ne.m_eAAObj;
                // Hardcode here. Don't know where to get data from.
                m_MeasReportEventData.TriggerType = DevelopmentLibraryServices.Instruments.CeAirAccess.TriggerTypeEnum.eAATriggerTypeEUTRA_EventA2;
                m_MeasReportEventData.RadioTechnology = DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_eutra;

                // Local copies in the instrument's own enum types, because the direct-queue call
                // takes them by ref and a ref argument must match its parameter type exactly. They
                // start at the same EUTRA and EventA2 values set just above.
                eAirAccessInterfaces.eAARadioTechnologyEnum lEAARadioTech = eAirAccessInterfaces.eAARadioTechnologyEnum.eAARadioTechnology_eutra;
                eAirAccessInterfaces.eAATriggerTypeEnum lEAATriggered = eAirAccessInterfaces.eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA2;
                    
                // Logs which of the two paths below will run.
                DLSLogging.Trace("IsLTECommonQueueStarted is :" + e2010ne.IsLTECommonQueueStarted);
                // Chooses the path: the started LTE common queue (subscriber-based, ordered
                // search, then frame numbers) or the instrument's results queue read directly.
                if (e2010ne.IsLTECommonQueueStarted)
                {
                    // Held in a local so that the check, the lookup and the details read below all
                    // use the same queue object.
                    DevelopmentLibraryServices.Instruments.CLTEEventResultQueue CLTEEventQueue = e2010ne.LTEEventQueue;
                    // Check the result type.
                    if (!CLTEEventQueue.ResultTypeConfiged(m_ResQSubscriber,
                                                           DevelopmentLibraryServices.Instruments.ResultEnum.Result_MeasurementReport))
                    {
                        DLSLogging.Trace("Warning:Not configure MeasurementReport result type in the queue");
                        dlsResult = DLSResultEnum.DLS_ERROR;
                        // Returning here skips GetSFN, so the frame numbers keep their earlier
                        // values.
                        return dlsResult;
                    }
                    // Find the valid MeasurementReport
                    Int32 offset;
                    // All four query types share one branch with offset 0. The search order comes
                    // from the cast below, which maps by numeric value, so QueryTypeEnum and
                    // SearchOrderEnum must keep matching values. Any other QueryType leaves bGet
                    // false and the result DLS_ERROR, and GetSFN still runs.
                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            offset = 0;
                            // Writes the timestamp, description and Synced straight into this
                            // step's fields through out arguments. These fields are therefore
                            // replaced even when no report is found and bGet is false.
                            bGet = CLTEEventQueue.GetResultFromQ(m_ResQSubscriber,
                                                              DevelopmentLibraryServices.Instruments.ResultEnum.Result_MeasurementReport,
                                                              offset,
                                                              out m_TimeStamp,
                                                              out m_Description,
                                                              out Synced,
                                                              (DevelopmentLibraryServices.Instruments.SearchOrderEnum)m_ResultType);
                            break;
                    }
                    // Detailed information.
                    if (bGet)
                    {
                        // Get Measurement Report Details.
                        CLTEEventQueue.GetEUTRAMeasurementReportDetails(m_ResQSubscriber, out m_MeasReportEventData);

                        // The out argument above replaced m_MeasReportEventData as a whole, so the
                        // values set at the top of Query and the arrays from InitializeVars give
                        // way to what the queue returned. These traces log those values at the
                        // DLS_DBG filter.
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.Description:",
                                         m_MeasReportEventData.Description);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.Timestamp:",
                                         m_MeasReportEventData.Timestamp);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.MeasId:",
                                         m_MeasReportEventData.MeasId);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.ServRSRP:",
                                         m_MeasReportEventData.ServRSRP);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.ServRSRQ:",
                                         m_MeasReportEventData.ServRSRQ);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.NumNeighbor:",
                                         m_MeasReportEventData.NumNeighbor);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.RadioTechnology:",
                                         m_MeasReportEventData.RadioTechnology);
                        // Get Neighbor Cell Details.
                        if (m_MeasReportEventData.NumNeighbor >= 1)
                        {
                            // Each index below NumNeighbor is read from the arrays for the
                            // report's technology, and PhyCellIds is read for every technology. An
                            // index past an array's length throws and ends the query as a
                            // DLSException. With NumNeighbor 3 and EUTRA, RSRP[0..2] and
                            // RSRQ[0..2] are logged.
                            for (int i = 0; i < m_MeasReportEventData.NumNeighbor; i++)
                            {
                                // Get PhyCellIds
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.PhyCellId[" + i + "]" +
                                         m_MeasReportEventData.PhyCellIds[i]);

                                // Only the logging depends on the technology; the stored data is
                                // the same whichever case matches. A technology with no case logs
                                // only the cell ID.
                                switch (m_MeasReportEventData.RadioTechnology)
                                {
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_eutra:
                                         // Get EUTRA Cell RSRP RSRQ
                                        if (m_MeasReportEventData.RSRP != null && m_MeasReportEventData.RSRQ != null)
                                        {
                                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.RSRP[" + i + "]" +
                                                    m_MeasReportEventData.RSRP[i]);
                                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.RSRQ[" + i + "]" +
                                                     m_MeasReportEventData.RSRQ[i]);
                                        }
                                        break;
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_utra_FDD:
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_utra_TDD:
                                        // Get UMTS Cell RSCP EcN0
                                        if (m_MeasReportEventData.UMTS_RSCP != null && m_MeasReportEventData.UMTS_EcN0 != null)
                                        {
                                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.UMTS_RSCP[" + i + "]" +
                                             m_MeasReportEventData.UMTS_RSCP[i]);
                                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.UMTS_EcN0[" + i + "]" +
                                             m_MeasReportEventData.UMTS_EcN0[i]);                                            
                                        }
                                        break;
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_cdma2000_HRPD:
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_cdma2000_1xRTT:
                                        // Get CDMA Cell PreregistrationHRPD PilotPnPhase PilotStrength
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.CDMA_PreRegHRPD[" + i + "]" +
                                                m_MeasReportEventData.CDMA_PreRegHRPD);
                                        // Unlike the EUTRA and UMTS cases, the CDMA and GERAN
                                        // arrays are read without a null check, so a null array
                                        // throws here.
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.CDMA_PilotPnPhase[" + i + "]" +
                                                m_MeasReportEventData.CDMA_PilotPnPhase[i]);
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.CDMA_PilotStrength[" + i + "]" +
                                                m_MeasReportEventData.CDMA_PilotStrength[i]);  
                                        break;
                                    case DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_geran:
                                        // Get GERAN Carrier Frequence BandIndicator ArfCn
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.GSM_Arfcn[" + i + "]" +
                                                    m_MeasReportEventData.GSM_Arfcn[i]);
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.GSM_BandIndicator[" + i + "]" +
                                                m_MeasReportEventData.GSM_BandIndicator[i]);
                                        // Get GERAN physCellId BaseStationColourCode NetworkColourCode RSSI
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.GSM_BaseStationColourCode[" + i + "]" +
                                                m_MeasReportEventData.GSM_BaseStationColourCode[i]);
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.GSM_NetworkColourCode[" + i + "]" +
                                                m_MeasReportEventData.GSM_NetworkColourCode[i]);
                                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMeasurementReportDetail.GSM_RSSI[" + i + "]" +
                                                m_MeasReportEventData.GSM_RSSI[i]);
                                        break;
                                }
                            }
                        }
                        // Success is set only after the details read and the logging finish.
                        // GetSFN runs afterwards and can still throw, which replaces this result
                        // with a DLSException.
                        dlsResult = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {
                // Direct path: GetResults fills the timestamp, description and Synced by ref,
                // using the zero m_SyncTimeOut from InitializeVars. QueryType is not consulted
                // anywhere in this branch.
                e2010ne.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_MeasurementReport,
                                   m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Synced);

                
                // Each InstrumentAPITrace call names the instrument call that follows it.
                DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.NumEntries");
                // Success here needs a MeasurementReport that FindFirst finds; a queue without one
                // leaves DLS_ERROR.
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.FindFirst",
                                               eAirAccessInterfaces.eAAResultEnum.eAAResult_MeasurementReport);
                    // The search always starts from the first entry, whatever QueryType says.
                    if (m_eAAObj.ResultsQ.FindFirst(
                            eAirAccessInterfaces.eAAResultEnum.eAAResult_MeasurementReport))
                    {
                        DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.GetMeasurementReportDetails");
                        // Only the technology, measurement ID, trigger, serving RSRP and RSRQ,
                        // neighbour count and cell IDs are read on this path; the other neighbour
                        // arrays and Description keep their previous contents. PhyCellIds is
                        // passed by ref, so the call may fill the existing array or hand back
                        // another one.
                        m_eAAObj.ResultsQ.GetMeasurementReportDetails(
                            ref lEAARadioTech, ref m_MeasReportEventData.MeasId,
                            ref lEAATriggered,
                            ref m_MeasReportEventData.ServRSRP, ref m_MeasReportEventData.ServRSRQ,
                            ref m_MeasReportEventData.NumNeighbor, ref m_MeasReportEventData.PhyCellIds);
                        // Logged before the casts below, so the trace shows the instrument's own
                        // enum names.
                        DLSLogging.Trace("GetMeasurementReportDetails.eAARadioTechnology:" + lEAARadioTech.ToString()); 
                        DLSLogging.Trace("GetMeasurementReportDetails.MeasId:" + m_MeasReportEventData.MeasId.ToString());
                        DLSLogging.Trace("GetMeasurementReportDetails.eAATriggerType:" + lEAATriggered.ToString());
                        DLSLogging.Trace("GetMeasurementReportDetails.ServRSRP:" + m_MeasReportEventData.ServRSRP.ToString());
                        DLSLogging.Trace("GetMeasurementReportDetails.ServRSRQ:" + m_MeasReportEventData.ServRSRQ.ToString());
                        DLSLogging.Trace("GetMeasurementReportDetails.NumNeighbor:" + m_MeasReportEventData.NumNeighbor.ToString());
                        DLSLogging.Trace("GetMeasurementReportDetails.PhyCellIds:" + m_MeasReportEventData.PhyCellIds.ToString());

                        // The instrument enum values are cast back by number, so both enum pairs
                        // must keep the same numeric values for the properties to report the right
                        // technology and trigger.
                        m_MeasReportEventData.RadioTechnology = (DevelopmentLibraryServices.Instruments.CeAirAccess.RadioTechnologyEnum)lEAARadioTech; 
                        m_MeasReportEventData.TriggerType = (DevelopmentLibraryServices.Instruments.CeAirAccess.TriggerTypeEnum)lEAATriggered; 
                        dlsResult = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                // Returns before GetSFN, so this path never updates SystemFrameNumber or
                // SubFrameNumber.
                return dlsResult; 
                }
            
                // Get SFN, subFN
                GetSFN(out m_SFN, out m_subFN);
            }
            catch (Exception err)
            {
                // Every failure, including a DLSException thrown inside, is wrapped in a new
                // DLSException built from the original exception, so callers see one exception
                // type.
                throw new DLSException(err);
            }
            // Reached only from the common-queue path after GetSFN. DLS_ERROR here means no report
            // was found or the query type matched no case.
            return dlsResult;
        
        }

        /// <summary>
        /// 
        /// Get SFN before the message sent
        /// </summary>
        /// <param name="SFN">System Frame Number</param>
        /// <param name="subFN">Sub Frame Number</param>
        public void GetSFN(out Int32 SFN, out Int32 subFN)
        {
            // Looks up the same instrument as Query. Through m_eAAObj it reads MessageQ, a
            // different queue object from the ResultsQ used on Query's direct path.
            DevelopmentLibraryServices.Instruments.CeAirAccess npiDownlink = (DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccess.API.eAirAccessAPI m_eAAObj = npiDownlink.m_eAAObj; 
            bool bFind = false;
            // Out parameters must be assigned before return, so both start at 0. They stay 0 when
            // the message queue is empty or no MeasurementReport is found, which turns Query's -1
            // defaults into 0.
            subFN = 0;
            SFN = 0;
            try
            {
                if (m_eAAObj.MessageQ.NumEntries > 0)
                {
                    // Maps QueryType to the matching message-queue search, so this lookup follows
                    // the requested order directly. Any other value throws, and the catch below
                    // rewraps it.
                    switch (this.m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            DLSMain.InstrumentAPITrace("DLS MSG Queue: eAADLSObject.FindFirstMessageFromQ:" ,
                            DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            bFind = npiDownlink.FindFirstMessageFromQ(
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSMain.InstrumentAPITrace("DLS MSG Queue: eAADLSObject.FindNextMessageFromQ:" ,
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            bFind = npiDownlink.FindNextMessageFromQ(
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSMain.InstrumentAPITrace("DLS MSG Queue: eAADLSObject.FindPreviousMessageFromQ:" ,
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            bFind = npiDownlink.FindPreviousMessageFromQ(
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSMain.InstrumentAPITrace("DLS MSG Queue: eAADLSObject.FindLastMessageFromQ:" ,
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            bFind = npiDownlink.FindLastMessageFromQ(
                                DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                            break;
                        default:
                            throw new DLSException("Error Query Type in GetMeasurementReport API.");
                    }
                    // The message is read only after a successful search. The type check
                    // afterwards rejects any message that is not a MeasurementReport.
                    if( bFind == true)
                    {
                        // Placeholders required for the out arguments; only the message type and
                        // the two frame numbers are used afterwards.
                        DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum messageType = DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_Any;
                        string primitiveName = null;
                        string partnerName = null;
                        DevelopmentLibraryServices.Instruments.CeAirAccess.eAALogicalChannelEnum channelType = DevelopmentLibraryServices.Instruments.CeAirAccess.eAALogicalChannelEnum.eAALogicalChannel_BCCH_BCH;
                        string cell = null;
                        string address = null;

                        DLSMain.InstrumentAPITrace("DLS MSG Queue: eAADLSObject.GetEUTRAMeasurementReportSFN" ,
                            DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport);
                        // The frame numbers arrive subframe first, then SFN, and are written
                        // straight into the caller's outputs. They are therefore already written
                        // when the type check below throws.
                        npiDownlink.GetMessageFromQ(out messageType, out primitiveName, out partnerName, out channelType,
                                        out cell, out address, out subFN , out  SFN);
                        if (messageType != DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_LTERRC_MeasurementReport)
                            throw new DLSException("Message Type got from eAA Message Queue does NOT match LTERRC_MeasurementReport");
                    }
                }
            }
            catch (Exception err)
            {
                // Wraps every failure, including the type-mismatch and query-type DLSExceptions
                // above, in a new DLSException.
                throw new DLSException(err);
            }
        }
    }
}
