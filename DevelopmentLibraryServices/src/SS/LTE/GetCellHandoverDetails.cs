using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using eAirAccessInterfaces;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Summary for GetCellHandoverDetails
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]

    public class GetCellHandoverDetails : BaseQueryStep
    {
        
        [NonSerialized]
        internal LTE LTERef;

        /// <summary>
        /// The lock is static, so every GetCellHandoverDetails instance shares it and only one
        /// handover query runs at a time across the process.
        /// </summary>
        [NonSerialized]
        protected static object m_GetCellHandoverDetails_Lock = new object();
        
        private string m_SourceCellID;
        private LTEDefinition.HandoverTargetIdEnum m_EdestCID;
        private LTEDefinition.HandoverTargetIdEnum m_EsrcCID;
        private string m_SourceCellType;
        private string m_DestCellID;
        private string m_DestCellType;
        private bool m_IsPassed;
        LTEDefinition.Result m_Result;
        private uint m_ResultQPosition;
        private LTEDefinition.QueryTypeEnum m_ResultType;
        private SRVCCTypeEnum m_SRVCCTypeReturned;
        private string m_ResQSubscriber;

        public enum SRVCCTypeEnum
        {
            SRVCCType_None = 0,
            SRVCCType_CS_Only = 1,
            SRVCCType_CSPS = 2
        }

          /// <summary>
        /// Get/set the query position of the result Queue
        /// </summary>
        [Category("Options")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            set 
            { 
                m_ResultQPosition = value;
                DLSLogging.Trace("GetHandoverDetails API set QueryPosition to :",m_ResultQPosition);
            }
            get { return m_ResultQPosition; }
        }

        /// <summary>
        /// Get/set the query type of the result Queue
        /// </summary>
        [Category("Options")]
        [Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            set { m_ResultType = value; }
            get { return m_ResultType; }
        }
          /// <summary>
        /// Get the source cell ID of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the source cell ID of the handover details.")]
        public string SourceCellID
        {
            get { return m_SourceCellID; }
        }
        /// <summary>
        /// Get the source cell ID of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the source cell ID of the handover details.")]
        [Browsable(false)]
        public LTEDefinition.HandoverTargetIdEnum SourceCellID_EnumType
        {
            get { return m_EsrcCID; }
        }
        /// <summary>
        /// Get the destination cell ID of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the destination cell ID of the handover details.")]
        public string DestCellID
        {
            get { return m_DestCellID; }
        }
        /// <summary>
        /// Get the destination cell ID of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the destination cell ID of the handover details.")]
        [Browsable(false)]
        public LTEDefinition.HandoverTargetIdEnum DestCellID_EnumType
        {
            get { return m_EdestCID; }
        }
        /// <summary>
        /// Get the source cell type of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the source cell type of the handover details.")]
        public string SourceCellType
        {
            get { return m_SourceCellType; }
        }
        /// <summary>
        /// Get the destination cell type of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the destination cell type of the handover details.")]
        public string DestCellType
        {
            get { return m_DestCellType; }
        }
        /// <summary>
        /// Get/set the subsciber of LTE DLS Result Queue
        /// </summary>
        [Category("Options")]
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            set { m_ResQSubscriber = value; }
            get { return m_ResQSubscriber; }
        }
          /// <summary>
        /// Indicates the handover result(pass or fail) if the query does NOT return error.
        /// </summary>
        [Browsable(false)]
        [Description("Indicates the handover result(pass or fail) if the query does NOT return error.")]
        public bool IsPassed
        {
            get { return m_IsPassed; }
        }
        /// <summary>
        /// Indicates the handover result after the query is over
        /// </summary>
        [Description("Indicates the handover result after the query is over")]
        public LTEDefinition.Result Result
        {
            get { return m_Result; }
        }

        /// <summary>
        /// Indicates if the query returns error after it is over.
        /// </summary>
        [Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {

                // Error is true whenever Synced is false. Query sets Synced only when a handover result is
                // found and it passed, so a found but failed handover also reports Error as true.
                if (base.Synced == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }

        }

        /// <summary>
        /// Get the SRVCC type of the handover details.
        /// </summary>
        [Category("Details")]
        [Description("Get the SRVCC type of the handover details.")]
        public SRVCCTypeEnum SRVCCTypeReturned
        {
            get { return m_SRVCCTypeReturned; }
        }
        /// <summary>
        /// Class contructor which, create all required objects
        /// </summary>
        public GetCellHandoverDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Initialize all class members.
        /// </summary>
        protected override void InitializeVars()
        {
            m_EsrcCID = LTEDefinition.HandoverTargetIdEnum.Target_NotApplicable;
            m_EdestCID = LTEDefinition.HandoverTargetIdEnum.Target_NotApplicable;
            m_SourceCellID = "";
            m_DestCellID = "";
            m_SourceCellType = "";
            m_DestCellType = "";
            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;
            m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            m_ResultQPosition = 0;
            m_SRVCCTypeReturned = SRVCCTypeEnum.SRVCCType_None;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }
        /// <summary>
        /// Reset the result variables that return by the handover query.
        /// </summary>
        protected void ResetVars()
        {
            m_SourceCellID = "";
            m_DestCellID = "";
            m_SourceCellType = "";
            m_DestCellType = "";
            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;
            
            // Clearing Synced first means a query that throws, finds nothing or reads a failed
            // handover leaves Error reporting true.
            base.Synced = false;
        }
        /// <summary>
        /// Execute Query
        /// 
        /// <para>This Methods is use to execute an query and return the result.
        /// The query is used to get the Cell Handover details
        /// </para>
        /// This is an example of how to use GetCellHandoverDetails_t query.
        /// <code>
        /// LTE.SS.GetCellHandoverDetails myDetails = new LTE.SS.GetCellHandoverDetails(LTERef)
        /// myDetails.Query();
        /// </code>
        /// Make sure the query does NOT return error.
        /// <code>
        /// myDetails.Query();
        /// if( myDetails.Error != true )
        /// {
        ///     //check the result
        /// }
        /// </code>
        /// Getting the result either be pass or fail, by the property IsPassed.
        /// <code>
        ///  bool bResult;
        ///
        ///  myDetails.Query();
        ///  if( myDetails.Error != true )
        ///  {
        ///      bResult = myDetails.IsPassed;
        ///      if( bResult == true )
        ///     {
        ///         //Add logging if pass
        ///     }
        ///     else
        ///     {
        ///         //Add logging if fail
        ///     }
        ///  }
        ///  else
        ///  {
        ///     //Handle Query errors
        ///  }
        /// </code>
        /// Getting the source and dest CellID.
        /// <code>
        /// myDetails.Query();
        /// if( myDetails.Error != true )
        /// {
        ///     switch( myDetails.SourceCellID_EnumType)
        ///     {
        ///         //check the source CellID if it is Target_EUTRAN_1 or Target_EUTRAN_2
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_EUTRAN_1:
        ///             break;
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_EUTRAN_2:
        ///             break;
        ///     }
        ///     switch( myDetails.DestCellID_EnumType)
        ///     {
        ///         //check the dest CellID if it is Target_UTRAN_1, Target_UTRAN_2, Target_GERAN_1 or Target_GERAN_2
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_UTRAN_1:
        ///             break;
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_UTRAN_2:
        ///             break;
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_GERAN_1:
        ///             break;
        ///         case LTEDefinition.HandoverTargetIdEnum.Target_GERAN_2:
        ///             break;
        ///     }
        ///}
        /// </code>
        /// Getting the source and dest CellType.
        /// <code>
        /// myDetails.Query();
        /// if( myDetails.Error != true )
        /// {
        ///     switch( myDetails.SourceCellType)
        ///     {
        ///         //check the source CellType if it is LTE, UMTS or GSM
        ///         case "LTE":
        ///             break;
        ///         case "UMTS":
        ///             break;
        ///         case "GSM":
        ///             break;
        ///     }
        ///     switch( myDetails.DestCellType)
        ///     {
        ///         //check the dest CellType if it is LTE, UMTS or GSM
        ///         case "LTE":
        ///             break;
        ///         case "UMTS":
        ///             break;
        ///         case "GSM":
        ///             break;
        ///     }
        ///}
        /// </code>
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // Added lock for thraed saftey
            lock (m_GetCellHandoverDetails_Lock)
            {
                
                // Only the result fields are cleared. Query position, query type, subscriber,
                // SRVCC type and the enum cell IDs keep their values from the previous query until
                // a result is found.
                ResetVars();
            
            bool rt = false;

            try
            {
                Instruments.CeAirAccess obj = ((Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccessAPI eAADLSObject = obj.m_eAAObj;

                DLSLogging.Trace("IsLTECommonQueueStarted is :" + obj.IsLTECommonQueueStarted);

                if (obj.IsLTECommonQueueStarted == false)
                {
                    // The position is copied so that next and previous searches start from the
                    // position the last query left behind.
                    uint iResQPosition = m_ResultQPosition;

                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult);
                            rt = obj.FindFirstResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, out iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, m_ResultQPosition);
                            rt = obj.FindNextResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, ref iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSLogging.Trace("eAADLSObject.FindPreviousResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, m_ResultQPosition);
                            rt = obj.FindPreviousResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, ref iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult);
                            rt = obj.FindLastResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, out iResQPosition);
                            break;

                        default:
                            throw new DLSException("Error Query Type in GetCellHandoverDetails API.");
                    }
                    // The position is stored even when the search fails. A following FindNext or
                    // FindPrevious then starts from whatever the queue call wrote back.
                    m_ResultQPosition = iResQPosition;

                    if (rt == true)
                    {
                        string tmpstr, tmpdata;
                        bool isRel;
                        eAAHandoverTypeEnum tmpHOType = eAAHandoverTypeEnum.eAAHO_LTEtoLTE;
                        eAAHandoverTargetIdEnum tempSID = eAAHandoverTargetIdEnum.eAAHandoverNotApplicable;
                        eAAHandoverTargetIdEnum tempDID = eAAHandoverTargetIdEnum.eAAHandoverNotApplicable;
						// The cast from the local enum relies on the two SRVCC enums sharing
						// numeric values; SRVCCType_None is 0.
						eAASRVCCTypeEnum tmpSRVCCType=(eAASRVCCTypeEnum)SRVCCTypeEnum.SRVCCType_None;
                        DLSLogging.Trace("eAADLSObject.GetTestResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult);
                        // The text, data and flag outputs are not used. The call is made for the
                        // result at m_ResultQPosition before the handover details are read through
                        // ResultsQ.
                        obj.GetTestResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, m_ResultQPosition, out tmpstr, out tmpdata, out isRel);
						// The emulator writes the pass flag straight into m_IsPassed, which then
						// drives m_Result and Synced below.
						eAADLSObject.ResultsQ.GetResultHandOverResultDetails(ref tempSID,ref tempDID, ref m_IsPassed,ref tmpHOType,ref tmpSRVCCType);

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.tempSID:" + tempSID.ToString());
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.tempDID:" + tempDID.ToString());
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.m_IsPassed:" + m_IsPassed.ToString());
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.hotype:" + tmpHOType.ToString());
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.SRVCCType:" + tmpSRVCCType.ToString());
						// The cast back to SRVCCTypeEnum keeps the numeric value. A value with no
						// matching member is kept as a plain number and is not an error.
						m_SRVCCTypeReturned = (SRVCCTypeEnum)tmpSRVCCType;

                        m_EsrcCID = (LTEDefinition.HandoverTargetIdEnum)tempSID;
                        m_EdestCID = (LTEDefinition.HandoverTargetIdEnum)tempDID;

                        // A handover type not listed here leaves both cell types as the empty
                        // strings set by ResetVars.
                        switch (tmpHOType)
                        {
                            case eAAHandoverTypeEnum.eAAHO_LTEtoLTE:
                                m_DestCellType = "LTE";
                                m_SourceCellType = "LTE";
                                break;
                            case eAAHandoverTypeEnum.eAAHO_LTEtoUMTS:
                                m_DestCellType = "UMTS";
                                m_SourceCellType = "LTE";
                                break;
                            case eAAHandoverTypeEnum.eAAHO_UMTStoLTE:
                                m_DestCellType = "LTE";
                                m_SourceCellType = "UMTS";
                                break;
                            case eAAHandoverTypeEnum.eAAHO_LTEtoGSM:
                                m_DestCellType = "GSM";
                                m_SourceCellType = "LTE";
                                break;
                        }
                        // The cell ID strings are the enum member names, so they change if the
                        // enum members are renamed.
                        m_SourceCellID = m_EsrcCID.ToString();
                        m_DestCellID = m_EdestCID.ToString();

                        if (m_IsPassed == true)
                        {
                            m_Result = LTEDefinition.Result.Pass;
                        base.Synced = true;
                        }
                        else
                        {
                            m_Result = LTEDefinition.Result.Fail;
                        }
                    // DLS_SUCCESS means a result was found, whether it passed or failed. When no
                    // result is found the method returns DLS_ERROR.
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                }
            else
            {               
                    //I believe this part is for the DLS common Queue.
                    uint iResQPosition = m_ResultQPosition;
                    eAAHandoverTypeEnum tmpHOType = eAAHandoverTypeEnum.eAAHO_LTEtoLTE;
                    ResultEnum resultIs;
                    resultIs = DevelopmentLibraryServices.Instruments.ResultEnum.Result_HandoverResult;
                    CLTEEventResultQueue DLSCommonQ = obj.LTEEventQueue;
                    
                    // If the subscriber is not set up for handover results, the method returns
                    // DLS_ERROR before any search. The lock is released as the return leaves it.
                    if(DLSCommonQ.ResultTypeConfiged(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_HandoverResult) != true)
                    {
                        DLSLogging.Trace("Warning:Not configure CellHandoverCommandDetails type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }

                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("ResultQ.FindFirstResultFromQ:", DevelopmentLibraryServices.Instruments.ResultEnum.Result_HandoverResult);
                            rt = DLSCommonQ.FindFirstResultFromQ(m_ResQSubscriber,resultIs, out iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("ResultQ.FindNextResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, m_ResultQPosition);
                            // iResQPosition starts at m_ResultQPosition, so next and previous
                            // searches start from the stored position.
                            rt = DLSCommonQ.FindNextResultFromQ(m_ResQSubscriber,resultIs, ref iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSLogging.Trace("ResultQ.FindPreviousResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult, m_ResultQPosition);
                            rt = DLSCommonQ.FindPreviousResultFromQ(m_ResQSubscriber,resultIs, ref iResQPosition);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSLogging.Trace("ResultQ.FindLastResultFromQ:", DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_HandoverResult);
                            rt = DLSCommonQ.FindLastResultFromQ(m_ResQSubscriber,resultIs, out iResQPosition);
                            break;

                        default:
                            throw new DLSException("Error Query Type in GetCellHandoverDetails API.");
                    }
                    m_ResultQPosition = iResQPosition;

                    if (rt == true)
                    {
                        string tStatus, tHomogeneous, SRVCCType;
                       tmpHOType =  eAirAccessInterfaces.eAAHandoverTypeEnum.eAAHO_LTEtoLTE;

                        DLSLogging.Trace("GetCellHandoverDetails:", DevelopmentLibraryServices.Instruments.ResultEnum.Result_HandoverResult);
                        DLSCommonQ.GetResultHandoverResultDetailsFromQ(m_ResQSubscriber,out m_SourceCellID, out m_DestCellID, out tStatus,
                                                                        out tHomogeneous, out SRVCCType);
                        // Removing the "eAAHandover" prefix turns, for example,
                        // "eAAHandoverTarget_EUTRAN_1" into "Target_EUTRAN_1" so that the
                        // Enum.Parse below matches the LTEDefinition member name.
                        m_SourceCellID = m_SourceCellID.Replace("eAAHandover", "");
                        m_DestCellID = m_DestCellID.Replace("eAAHandover", "");
                        // Enum.Parse throws ArgumentException, not DLSException, for a name that
                        // does not match. The catch below does not handle it, so it reaches the
                        // caller unchanged.
                        m_EsrcCID = (LTEDefinition.HandoverTargetIdEnum)Enum.Parse(typeof(LTEDefinition.HandoverTargetIdEnum),m_SourceCellID);
                        m_EdestCID = (LTEDefinition.HandoverTargetIdEnum)Enum.Parse(typeof(LTEDefinition.HandoverTargetIdEnum), m_DestCellID);

                        // Removing "eAA" from the queue text gives the SRVCCTypeEnum member name;
                        // for example "eAASRVCCType_CS_Only" becomes "SRVCCType_CS_Only".
                        m_SRVCCTypeReturned = (SRVCCTypeEnum)Enum.Parse(typeof(SRVCCTypeEnum),SRVCCType.Replace("eAA",""));

                        // The homogeneous field is parsed as an eAAHandoverTypeEnum member name
                        // with no prefix removed.
                        tmpHOType = (eAirAccessInterfaces.eAAHandoverTypeEnum)Enum.Parse(typeof(eAirAccessInterfaces.eAAHandoverTypeEnum),tHomogeneous);
                        DLSLogging.Trace("GetResultHandoverResultDetailsFromQ, m_ResQSubscriber=" + m_ResQSubscriber + " m_HandoverType=" + tmpHOType);
                        DLSLogging.Trace("GetResultHandoverResultDetailsFromQ, m_SourceCellID=" + m_SourceCellID + " m_DestCellID=" + m_DestCellID);
                        DLSLogging.Trace("GetResultHandoverResultDetailsFromQ, tStatus=" + tStatus + " tSRVCCType=" + SRVCCType);

                        switch (tmpHOType)
                        {
                            case eAirAccessInterfaces.eAAHandoverTypeEnum.eAAHO_LTEtoLTE:
                                m_DestCellType = "LTE";
                                m_SourceCellType = "LTE";
                                break;
                            case eAirAccessInterfaces.eAAHandoverTypeEnum.eAAHO_LTEtoUMTS:
                                m_DestCellType = "UMTS";
                                m_SourceCellType = "LTE";
                                break;
                            case eAirAccessInterfaces.eAAHandoverTypeEnum.eAAHO_UMTStoLTE:
                                m_DestCellType = "LTE";
                                m_SourceCellType = "UMTS";
                                break;
                            case eAirAccessInterfaces.eAAHandoverTypeEnum.eAAHO_LTEtoGSM:
                                m_DestCellType = "GSM";
                                m_SourceCellType = "LTE";
                                break;
                        }

                        // Only the exact lowercase string "true" counts as a pass. Any other text,
                        // including "True", is recorded as a fail.
                        if (tStatus == "true")
                        {
                            m_Result = LTEDefinition.Result.Pass;
                            m_IsPassed = true;
						base.Synced = true;
                        }
                        else
                        {
                            m_Result = LTEDefinition.Result.Fail;
                        }
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace("GetCellHandoverDetails, not find this message");
                    }
                }
            }
            catch (DLSException e)
            {
                DLSLogging.Trace("Exception = ", e.Message);
                // The exception is thrown again with the original message appended directly, with
                // no separator. The original exception is not kept as an inner exception.
                throw new DLSException("Exception during GetCellHandoverDetails query" + e.Message);
            }
            return result;
        }
            }
    }
}
