using System;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using System.Collections.Generic;
using DevelopmentLibraryServices.SS.LTE;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// Instead of using this query directly, just call the following shortcut dls query from the QueryStep module
    /// aCall.QueryNextVSNCPDetails();
    /// aCall.QueryFirstVSNCPDetails();
    /// </summary>
    /// <remarks>For more information on how to use this command and its results, please see the object overview page</remarks>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class VSNCPDetails : BaseQueryStep
    {
        #region Constructor
        /// <summary>
        /// Excluded from serialization, so a deserialized step has a null DLSRef and Query fails
        /// inside its try, surfacing as the wrapped exception.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// InitializeVars runs here, so a new step reports IPv4, id 0, initial attach and null
        /// strings until a Query completes.
        /// </summary>
        public VSNCPDetails(DLSMain instance)
        {
            this.DLSRef = instance;

            this.InitializeVars();
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// Query casts the library's AAAttachTypeEnum straight into this type, so these numbers
        /// must match the library's. A library value with no member here, such as 2, comes through
        /// as an unnamed number rather than failing.
        /// </summary>
        public enum AttachTypeEnum
        {
            UnknownAttach = 0,
            InitialAttach = 1,
            AHandoverAttach = 3,
        }
            

        /// <summary>
        /// Query casts the library's AAPDNTypeEnum straight into this type, so member n here must
        /// be the library's value n.
        /// </summary>
        public enum PDNTypeEnum
        {
            IPv4 = 0,
            IPv6 = 1,
            IPv4v6 = 2,
        }

        /// <summary>
        /// Chooses between FindFirstResultFromQ and FindNextResultFromQ. Query reads it only on the
        /// direct results-queue path when a reposition is pending.
        /// </summary>
        public enum QueryTypeEnum
        {
            FindFirstResult = 0,
            FindNextResult = 1,
        }

        #endregion

        #region Output Results
        /// <summary>
        /// Get/set the subsciber of LTE DLS Result Queue
        /// </summary>
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            //NOTE: This is a read/write output parameter
            // To use this command as a query, APIUtility.dll's MI.String feature
            // can be utilized by setting the parameter's value
            // To retrieve the query's output, just a call to
            // ex: Command.ParamValue will return the output value.
            get { return m_ResQSubscriber; }
            // Used only when the LTE common queue is started, as the key for
            // GetVSNCPNegotiationDetailsFromQ. InitializeVars overwrites it with
            // LTEDefinition.ResQSubscriber, so set it again after any reset.
            set { m_ResQSubscriber = value; }
        }

        
        
        /// <summary>
        /// The read-only outputs below are filled only by Query. Before the first Query they hold
        /// the InitializeVars defaults, which look the same as a real IPv4 result with id 0, so
        /// check Error first.
        /// </summary>
        public PDNTypeEnum PDNType
        {
            /// <summary>
            /// Returns PDNTypeEnum
            /// </summary>
            /// <value>typPDNTypeEnum</value>
            get { return m_PDNType; }
        }
        
        
        
        /// <summary>
        /// Declared Int64, but the LTE queue path parses the id as a 32-bit integer. Text above
        /// 2147483647 or not numeric therefore makes Query throw.
        /// </summary>
        public Int64 PDNId
        {
            /// <summary>
            /// Returns Int64
            /// </summary>
            /// <value>typInt64</value>
            get { return m_PDNId; }
        }
        
        
        
        public AttachTypeEnum AttachType
        {
            /// <summary>
            /// Returns AttachTypeEnum
            /// </summary>
            /// <value>typAttachTypeEnum</value>
            get { return m_AttachType; }
        }
        
        
        
        public string APNProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_APNProposedbyUE; }
        }
        
        
        
        public string APNProposedByNetwork
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_APNProposedbyNetwork; }
        }
        
        
        
        public string DefaultRouterProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_DefaultRouterProposedbyUE; }
        }
        
        
        
        public string DefaultRouterProposedByNetwork
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_DefaultRouterProposedbyNetwork; }
        }
        
        
        
        public string AllocationCauseFromUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_AllocationCauseFromUE; }
        }
        
        
        
        public string AllocationCauseByNetwork
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_AllocationCauseByNetwork; }
        }
        
        
        
        public string MSIPAddressProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_MSIPAddrProposedByUE; }
        }
        
        
        
        public string MSIPAddressAssignedByNetwork
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_MSIPAddrAssignedByNetwork; }
        }
        
        
        
        public string MSInterfaceIDProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_MSIIDProposedByUE; }
        }
        
        
        
        public string MSInterfaceIDAssignedByNetwork
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_MSIIDAssignedByNetwork; }
        }
        
        
        
        public string PCOOptionPrimaryDNS
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_PCOOptionPrimaryDNS; }
        }
        
        
        
        public string PCOOptionSecondaryDNS
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_PCOOptionSecondaryDNS; }
        }
        
        
        
        public string PCOOptionIPv6PCSCF
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_PCOOptionIPv6PCSCF; }
        }
        
        
        
        public string PCOOptionIPv4PCSCF
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_PCOOptionIPv4PCSCF; }
        }


        /// <summary>
        /// After any completed Query this is never null, because Query turns a null slot 14 into an
        /// empty string. The other string outputs can still be null.
        /// </summary>
        public string RejectInitiator
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_RejectInitiator; }
        }


        /// <summary>
        /// Taken from detail slot 15. It is null before any query and whenever the emulator leaves
        /// that slot unset.
        /// </summary>
        public string ErrorCode
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_ConfigurationErrorCode; }
        }



        public string PDNTypeProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_PDNTypeProposedByUE; }
        }
        
        
        public string AttachTypeProposedByUE
        {
            /// <summary>
            /// Returns String
            /// </summary>
            /// <value>typString</value>
            get { return m_AttachTypeProposedByUE; }
        }
        
        
        
        /// <summary>
        /// Slots 16 to 20 of the detail array feed this and the next properties, in declaration
        /// order.
        /// </summary>
        public string AttachTypeAssignedByNetwork
        {
            get { return m_AttachTypeAssignedByNetwork; }
        }
        public string DNSIPv6_Primary
        {
            get { return m_DNSIPv6_Primary; }
        }
        public string DNSIPv6_Secondary
        {
            get { return m_DNSIPv6_Secondary; }
        }     

        //this is the return value for the APIUtility MI query
        //do not remove
        public override System.Boolean Error
        {
            // Returns the inverse of Synced: true from InitializeVars until a Query finds a VSNCP
            // negotiation (a read at the current position keeps the last search's outcome).
            get
            {
                if (this.Synced == true)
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

        #region Input Parameters

        /// <summary>
        /// <para>Get/Set the type of query to run, to find the first or next VSNCP negotiation result</para>
        /// <para>FindFirst - Queries the result queue for the first VSNCP negotiation result residing at the queue</para>
        /// <para>FindNext - Queries the result queue for the next VSNCP negotiation result residing at the result queue</para>
        /// </summary>
        /// <value>QueryTypeEnum</value>
        /// <remarks>
        /// <para>FindFirst QueryType can lead to stale data if a call has ended and a new call is presently active on the instrument
        ///  resulting in previously collected data for the same eAAResult of the previous call being located and reported as the data for the new call object</para>
        /// <para>Ensure to clear the result queue and the instrument result queue between calls</para>
        /// </remarks>
        [Category("Query Input Parameters")]
        public QueryTypeEnum QueryType
        {
            //NOTE: This is a read/write input parameter
            // To use this property as an input parameter, value can be set using the APIUtil MI.Enum feature
            // and setting value, or using the GetParamValue/SetParamValue functionality
            // ex: APIUtil1.MI.Enum("A.Subscriber.Bsc[1].Call.QueryCallDetails.QueryType") =  "FindNext"
            // or: Call.SetParamValue("QueryType","FindNext")
            get { return m_QueryType; }
            set { m_QueryType = value; m_QueryType_dirtybit = true; }
        }
        /// <summary>
        /// <para>Get/set the query position of the result Queue</para>
        /// </summary>
        /// <value>uint</value>
        [Description("Get/set the query position of the result Queue")]
        [Category("Options")]
        public uint QueryPosition
        {
            /// <summary>
            /// Results reside within a internal queue in eAirAccess object
            /// This value is maintained to track the current index of the current record
            /// This record can be modified to point at different result records.
            /// </summary>
            //NOTE: This is a read/write input parameter
            // To use this command as a query, APIUtility.dll's MI.Number, MI.<type> features
            // can be utilized by setting the parameter's value
            // ex: APIUtility1.MI.Number("A.Subscriber.bsc[1].Call.Query.QueryPosition")
            // To retrieve the query's output, just a call to
            // ex: Command.ParamValue will return the output value.
            get { return m_ResultQPosition; }
            set { m_ResultQPosition = value; m_ResultQPosition_dirtybit = true; }
        }
        #endregion
        #region Private Variables
        /// <summary>
        /// Default is FindFirst
        /// </summary>
        private QueryTypeEnum m_QueryType = QueryTypeEnum.FindFirstResult;
        /// <summary>
        /// Becomes true when user writes the "QueryType" property
        /// Gets resets to false after the Query() method has internalized the user set QueryType
        /// </summary>
        private bool m_QueryType_dirtybit = false;
        /// <summary>
        /// The location of the event result residing at the eAirAccess result queue to pull data from
        /// </summary>
        private UInt32 m_ResultQPosition = 0;
        /// <summary>
        /// value is used internally to determine if resultqposition has been updated directly by the user
        /// Allows the user to directly set this value without requiring an additional query when the next/first query is run
        /// </summary>
        private int m_tempQPointer = -1;

        /// <summary>
        /// When either dirty bit is set, Query searches the results queue before reading. Otherwise
        /// it reads at the queue's current position. Query clears both bits.
        /// </summary>
        private bool m_ResultQPosition_dirtybit = false;
        private string m_ResQSubscriber;
        private AttachTypeEnum m_AttachType;
        private string m_APNProposedbyNetwork;
        private string m_APNProposedbyUE;
        private string m_DefaultRouterProposedbyNetwork;
        private string m_DefaultRouterProposedbyUE;
        private string m_MSIPAddrAssignedByNetwork;
        private string m_MSIIDProposedByUE;
        private string m_MSIIDAssignedByNetwork;
        private Int64 m_PDNId;
        private PDNTypeEnum m_PDNType;
        private string m_PDNTypeProposedByUE;
        private string m_AttachTypeProposedByUE;
        private string m_AttachTypeAssignedByNetwork;
        private string m_AllocationCauseFromUE;
        private string m_AllocationCauseByNetwork;
        private string m_MSIPAddrProposedByUE;
        private string m_PCOOptionPrimaryDNS;
        private string m_PCOOptionSecondaryDNS;
        private string m_PCOOptionIPv6PCSCF;
        private string m_PCOOptionIPv4PCSCF;
        private string m_RejectInitiator;
        private string m_ConfigurationErrorCode;
        private string m_DNSIPv6_Primary;
        private string m_DNSIPv6_Secondary;
        
        #endregion

        #region QueryStepShortcuts Initialization Functions

        /// <summary>
        /// Only the outputs, Synced, m_SyncTimeOut and the subscriber are reset. QueryType,
        /// QueryPosition and the dirty bits keep their values across a reset.
        /// </summary>
        protected override void InitializeVars()
        {
            
            // These defaults are what a caller sees if it reads outputs without a completed Query.
            this.m_PDNType = PDNTypeEnum.IPv4;
            this.m_PDNId = 0;
            this.m_AttachType = AttachTypeEnum.InitialAttach;
            this.m_APNProposedbyUE = null;
            this.m_APNProposedbyNetwork = null;
            this.m_DefaultRouterProposedbyUE = null;
            this.m_DefaultRouterProposedbyNetwork = null;
            this.m_AllocationCauseFromUE = null;
            this.m_AllocationCauseByNetwork = null;
            this.m_MSIPAddrProposedByUE = null;
            this.m_MSIPAddrAssignedByNetwork = null;
            this.m_MSIIDProposedByUE = null;
            this.m_MSIIDAssignedByNetwork = null;
            this.m_PCOOptionPrimaryDNS = null;
            this.m_PCOOptionSecondaryDNS = null;
            this.m_PCOOptionIPv6PCSCF = null;
            this.m_PCOOptionIPv4PCSCF = null;
            this.m_RejectInitiator = null;
            this.m_ConfigurationErrorCode = null;
            this.m_PDNTypeProposedByUE = null;
            this.m_AttachTypeProposedByUE = null;
            this.m_AttachTypeAssignedByNetwork = null;
            this.m_DNSIPv6_Primary = null;
            this.m_DNSIPv6_Secondary = null;

            //MI handles
            this.Synced = false;

            //Track for stale results
            this.m_SyncTimeOut = 0;

            //Get the default result queue subscriber from LTEDefinition to recieve VSNCP Configuration Result
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Has two sources. When the LTE common queue is not started it reads the eAirAccess
        /// results queue directly. Otherwise it reads this subscriber's entry from the LTE event
        /// queue and ignores QueryType and QueryPosition. It returns DLS_SUCCESS on every path that
        /// does not throw.
        /// </summary>
        public override DLSResultEnum Query()
        {
            Miroria.AirAccessLib30.AAPDNTypeEnum da = default(Miroria.AirAccessLib30.AAPDNTypeEnum);
            Int64 db = 0;
            Miroria.AirAccessLib30.AAAttachTypeEnum dc = default(Miroria.AirAccessLib30.AAAttachTypeEnum);
            // Sized for the 21 slots mapped after the read, indices 0 to 20. Every index used
            // below must stay inside this length.
            string[] dp = new string[21];
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            bool m_result = false;
            try
            {
                // Throws InvalidCastException if the platform's E2010 entry is not a CeAirAccess.
                // The catch below rewraps it.
                CeAirAccess eAA = (CeAirAccess)this.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAAObj = eAA.m_eAAObj;
                if (!eAA.IsLTECommonQueueStarted)
                {
                    // Both flags are cleared before the search. If the search throws, the next
                    // call will not retry it and will read at the current position instead.
                    if (this.m_QueryType_dirtybit | this.m_ResultQPosition_dirtybit)
                    {
                        this.m_QueryType_dirtybit = false;
                        this.m_ResultQPosition_dirtybit = false;
                        uint ua;
                        // A position of 0 means no caller-chosen start, so the search starts from
                        // the queue's own current position.
                        if (this.m_ResultQPosition == 0)
                        {
                            m_result = eAAObj.ResultsQ.GetCurrentPosition(ref m_ResultQPosition);
                        }
                        // FindFirst ignores this starting value because ua is passed as out.
                        // FindNext continues the search from it.
                        ua = this.m_ResultQPosition;
                        
                        switch (this.m_QueryType)
                        {
                            case QueryTypeEnum.FindFirstResult:
                                DevelopmentLibraryServices.DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSPDNConnect)");
                                // out parameter: the found record's position is returned in ua,
                                // whatever ua held before.
                                m_result = eAA.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation, out ua);
                                break;
                            
                            case QueryTypeEnum.FindNextResult:
                                DevelopmentLibraryServices.DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSPDNConnect)");
                                // ref parameter: the search starts after ua and the found position
                                // is written back into it.
                                m_result = eAA.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation, ref ua);
                                break;
                        }

                        //Update the current pointer with the new data
                        this.m_ResultQPosition = ua;
                        
                        // Only a successful find moves the queue and reads details. Otherwise dp
                        // keeps its empty slots, and the mapping below fills the outputs from
                        // those.
                        if (m_result == true)
                        {
                            DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetVSNCPNegotiationDetails");
                            this.Synced = true;
                            // Now toggle the result queue, and set the new result queue' value
                            // Set the current position in the event  queue
                            bool rt = true;
                            // GetVSNCPNegotiationDetails takes no position, so the queue cursor
                            // must point at the found record before it runs. If the move fails,
                            // nothing is read.
                            rt = eAAObj.ResultsQ.SetCurrentPosition(this.m_ResultQPosition);
                            if (rt == true)
                            {
                                eAAObj.ResultsQ.GetVSNCPNegotiationDetails(ref da, ref db, ref dc, ref dp);
                            }
                        }
                        else
                        {
                            this.Synced = false;
                        }
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        // No reposition pending: this reads the record at the queue's current
                        // position without searching.
                        DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetVSNCPNegotiationDetails");
                        eAAObj.ResultsQ.GetVSNCPNegotiationDetails(ref da, ref db, ref dc, ref dp);
                    }
                }
                else
                {
                    // This queue is keyed by subscriber name, not by position.
                    CLTEEventResultQueue LTEEventQueue = eAA.LTEEventQueue;

                    string ResQVSNCPPDNType = "";
                    string ResQVSNCPPDNId = "";
                    string ResQVSNCPAttachType = "";

                    DLSMain.InstrumentAPITrace("ResultQ.GetVSNCPNegotiationDetailsFromQ");
                    this.Synced = LTEEventQueue.GetVSNCPNegotiationDetailsFromQ(m_ResQSubscriber, ref ResQVSNCPPDNType,
                        ref ResQVSNCPPDNId, ref ResQVSNCPAttachType, ref dp);
                    // The queue returns text. Enum.Parse accepts a member name or a number, and
                    // any other text throws, which the catch rewraps.
                    da = (Miroria.AirAccessLib30.AAPDNTypeEnum)Enum.Parse(typeof(Miroria.AirAccessLib30.AAPDNTypeEnum),
                        ResQVSNCPPDNType.ToString());
                    string MsInfo = Convert.ToString(ResQVSNCPPDNId);
                    // Convert.ToInt32 limits the id to 32 bits even though db is Int64. For
                    // example, "4294967296" throws OverflowException.
                    db = Convert.ToInt32(MsInfo);                   
                    dc = (Miroria.AirAccessLib30.AAAttachTypeEnum)Enum.Parse(typeof(Miroria.AirAccessLib30.AAAttachTypeEnum), ResQVSNCPAttachType.ToString());
                }
                // Plain numeric casts between the library enums and this class's enums. The values
                // must stay aligned.
                m_PDNType = (PDNTypeEnum)da;
                m_PDNId = db;
                m_AttachType = (AttachTypeEnum)dc;
                // The slot order must match what GetVSNCPNegotiationDetails and
                // GetVSNCPNegotiationDetailsFromQ write. Shifting one index mislabels every later
                // field.
                m_APNProposedbyUE = dp[0];
                m_APNProposedbyNetwork = dp[1];
                m_DefaultRouterProposedbyUE = dp[2];
                m_DefaultRouterProposedbyNetwork = dp[3];
                m_AllocationCauseFromUE = dp[4];
                m_AllocationCauseByNetwork = dp[5];
                m_MSIPAddrProposedByUE = dp[6];
                m_MSIPAddrAssignedByNetwork = dp[7];
                m_MSIIDProposedByUE = dp[8];
                m_MSIIDAssignedByNetwork = dp[9];
                m_PCOOptionPrimaryDNS = dp[10];
                m_PCOOptionSecondaryDNS = dp[11];
                m_PCOOptionIPv6PCSCF = dp[12];
                m_PCOOptionIPv4PCSCF = dp[13];
                m_RejectInitiator = dp[14];
                // Callers can compare RejectInitiator without a null check.
                if (m_RejectInitiator == null)
                {
                    m_RejectInitiator = "";
                }
                m_ConfigurationErrorCode = dp[15];
                m_PDNTypeProposedByUE = dp[16];
                m_AttachTypeProposedByUE = dp[17];
                m_AttachTypeAssignedByNetwork = dp[18];
                m_DNSIPv6_Primary = dp[19];
                m_DNSIPv6_Secondary = dp[20];
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception = ", e.Message);
                // Every failure surfaces as a plain Exception with the original message appended.
                // The original exception type is not kept, so callers cannot catch it
                // specifically.
                throw new Exception("Error occurred during VSNCPDetails query" +
                    e.Message);
            }
            return result;
         }
        #endregion

    }
}
