/*
 * Reads the details of an ePDG PDN connection result from the E2010 network emulator's result
 * queue and exposes them as read-only properties. A caller sets QueryType, and Subscriber for the
 * shared queue, then calls Query. Query searches either the instrument's own queue or the common
 * LTE event queue, depending on IsLTECommonQueueStarted. A found result fills the output fields
 * and sets Synced; otherwise Synced is cleared, and Error reports its inverse. On the instrument
 * path FindNextResult resumes from the queue position stored by the previous call.
 */
using System;
using System.Collections.Generic;

using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable]
    public class GetePDGPDNConnectDetails : BaseQueryStep
    {
        /// <summary>
        /// Marked NonSerialized, so a deserialized instance has this as null until it is set again;
        /// Query dereferences it first thing, and the resulting exception surfaces as a
        /// DLSException.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork CNRef;

        public enum QueryTypeEnum : int
        {
            FindFirstResult,
            FindNextResult
        };

        /// <summary>
        /// Query fills this either by casting the instrument's enum by number or by parsing a
        /// string by name; Undefined (-1) is only the reset value from InitializeVars.
        /// </summary>
        public enum ePDGAttachTypeEnum : int
        {
            ePDGAttachType_Undefined = -1,
            ePDGAttachType_HandoverToEPDG = 1,
            ePDGAttachType_InitialConnect = 2
        };

        //Query Input
        QueryTypeEnum m_QueryType; 

        //Query Output
        string m_PDNTypeRequested;
        string m_PDNTypeAssigned;
        string m_IPAddress;
        string m_IPv6Address;
        string m_InterfaceID;
        ePDGAttachTypeEnum m_PDNAttachType;
        string m_APNOperatorAssigned;
        string m_APNRequested;
        string m_APNAssigned;
        string m_DNSIPv4AddrAssigned;
        string m_DNSIPv6AddrAssigned;
        string m_PCSCFIPv6AddrAssigned;

        //private members
        string m_Subscriber;

        /// <summary>
        /// Index into the instrument's result queue of the last result found, used only on the
        /// instrument path; InitializeVars does not reset it, so it survives between Query calls
        /// and feeds FindNextResult.
        /// </summary>
        private uint m_ResultQPosition;

        /// <summary>
        /// Keeps the owning CoreNetwork, through which Query reaches the selected platform's
        /// instruments, then puts every input and output into its default state.
        /// </summary>
        public GetePDGPDNConnectDetails(CoreNetwork instance)
        {
            CNRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Outputs start as empty strings and Undefined rather than null, so the properties can be
        /// read before any successful Query; the queue position is deliberately left untouched.
        /// </summary>
        protected override void InitializeVars()
        {
            Synced = false;
            m_SyncTimeOut = 0;
            m_QueryType = QueryTypeEnum.FindFirstResult;
            m_PDNTypeRequested = "";
            m_PDNTypeAssigned = "";
            m_IPAddress = "";
            m_IPv6Address = "";
            m_APNRequested = "";
            m_APNAssigned = "";
            m_APNOperatorAssigned = "";
            m_PDNAttachType = ePDGAttachTypeEnum.ePDGAttachType_Undefined;
            m_PCSCFIPv6AddrAssigned = "";
            m_DNSIPv4AddrAssigned = "";
            m_DNSIPv6AddrAssigned = "";
            //Sync members
            m_Subscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// True before any Query, and after any Query that found no result or threw; this differs
        /// from Query's return value, which is DLS_SUCCESS even when nothing was found.
        /// </summary>
        [System.ComponentModel.Category("Query Result")]
        public override bool Error
        {
            get
            {
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string PDNTypeAssigned
        {
            get { return m_PDNTypeAssigned; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string IPAddress
        {
            get { return m_IPAddress; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string IPv6Address
        {
            get { return m_IPv6Address; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public ePDGAttachTypeEnum AttachType
        {
            get { return m_PDNAttachType; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string APNRequested
        {
            get { return m_APNRequested; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string APNAssigned
        {
            get { return m_APNAssigned; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string APNOperatorAssigned
        {
            get { return m_APNOperatorAssigned; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string PDNTypeRequested
        {
            get { return m_PDNTypeRequested; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string PCSCFIPv6Assigned
        {
            get { return m_PCSCFIPv6AddrAssigned; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string DNSIPv4AddrAssigned
        {
            get { return m_DNSIPv4AddrAssigned; }
        }

        [System.ComponentModel.Category("Query Read-Only Properties")]
        public string DNSIPv6AddrAssigned
        {
            get { return m_DNSIPv6AddrAssigned; }
        }

        /// <summary>
        /// Defaults to FindFirstResult after InitializeVars.
        /// </summary>
        [System.ComponentModel.Category("Query Input Parameters")]
        public QueryTypeEnum QueryType
        {
            get { return m_QueryType; }
            set { m_QueryType = value; }
        }

        /// <summary>
        /// Only used on the common-queue path, where it keys both the configuration check and the
        /// search; defaults to LTEDefinition.ResQSubscriber.
        /// </summary>
        [System.ComponentModel.Category("Query Input Parameters")]
        [System.ComponentModel.Description("Get/set the subscriber of Result Queue")]
        public string Subscriber
        {
            get { return m_Subscriber; }
            set { m_Subscriber = value; }
        }

        /// <summary>
        /// Returns DLS_SUCCESS whenever a search ran, found or not, and DLS_ERROR only when the
        /// common queue has no ePDG PDN connect result type configured for the subscriber; any
        /// failure is rethrown wrapped in DLSException.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            bool frmReadyResult = false;

            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[
                    DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // The cast throws if the emulator entry is not a CeAirAccess, which the catch
                // below wraps.
                DevelopmentLibraryServices.Instruments.CeAirAccess cAA = (DevelopmentLibraryServices.Instruments.CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[
                    DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                // When the common LTE event queue is not running, results are read from the
                // instrument's own queue by numeric position; otherwise the shared per-subscriber
                // queue is used.
                if (cAA.IsLTECommonQueueStarted == false)
                {

                    // Seeded with the stored position because FindNextResultFromQ takes it by ref
                    // as the start point; FindFirstResultFromQ overwrites it through its out
                    // parameter.
                    uint i = m_ResultQPosition;

                    switch (m_QueryType)
                    {
                        case QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_ePDGPDNConnect)");
                            frmReadyResult = cAA.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_ePDGPDNConnect, out i);
                            break;
                        case QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_ePDGPDNConnect)", m_ResultQPosition);
                            frmReadyResult = cAA.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_ePDGPDNConnect, ref i);
                            break;
                    }

                    // Stored so the details read below and the next FindNextResult both use the
                    // position just found.
                    m_ResultQPosition = i;

                    if (frmReadyResult == true)
                    {

                        DLSLogging.Trace("Found eAAResult_ePDGPDNConnect Result");

                        Synced = true;
                        CeAirAccess.EPDGAttachTypeEnum attachType = CeAirAccess.EPDGAttachTypeEnum.eAAEPDGAttachType_Undefined;

                        // The position passed here must be the one found above; the outputs are
                        // bound by position, so their order must match this method's signature
                        // exactly.
                        cAA.GetEPDGPDNConnectDetailsFromQ(m_ResultQPosition, out m_PDNTypeRequested, out m_PDNTypeAssigned, out m_IPAddress, out m_IPv6Address,
                             out m_APNRequested, out m_APNAssigned, out m_APNOperatorAssigned, out attachType, out m_DNSIPv4AddrAssigned, out m_DNSIPv6AddrAssigned,
                              out m_PCSCFIPv6AddrAssigned);
                       // Converts by underlying number, not by name; a number with no matching
                       // member here is kept as a bare numeric value.
                       m_PDNAttachType = (ePDGAttachTypeEnum)attachType;

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.PDNTypeRequested:" + m_PDNTypeRequested);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.PDNTypeAssigned:" + m_PDNTypeAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.IPAddress:" + m_IPAddress);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.IPv6Address:" + m_IPv6Address);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.APNRequested:" + m_APNRequested);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.APNAssigned:" + m_APNAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.APNOperatorAssigned:" + m_APNOperatorAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.PDNAttachType:" + m_PDNAttachType);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.DNSIPv4AddrAssigned:" + m_DNSIPv4AddrAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.DNSIPv6AddrAssigned:" + m_DNSIPv6AddrAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, " Enter GetPDNConnectDetails.PCSCFIPv6AddrAssigned:" + m_PCSCFIPv6AddrAssigned);
                    }
                    else
                    {
                        // Only the flag is cleared; the output fields keep whatever the last
                        // successful search wrote.
                        Synced = false;
                    }

                    // Reached both when a result was found and when none was, so callers must
                    // check Error to tell them apart.
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    // On this path no numeric position is passed; the search is keyed only by
                    // subscriber and result type, and m_ResultQPosition is neither read nor
                    // updated.
                    DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_ePDGPDNConnect.ToString());

                    //Get new LTE common event queue object  
                    CLTEEventResultQueue cLTEEventResultQ = cAA.LTEEventQueue;

                    //Check its configured or not
                    if (cLTEEventResultQ.ResultTypeConfiged(m_Subscriber, ResultEnum.Result_ePDGPDNConnect) == false)
                    {
                        DLSLogging.Trace("Warning:Not configure GetEPDGPDNConnectDetails result type in the queue");
                        // Leaves Synced as the previous call set it, so Error still reflects that
                        // earlier call while the return value is DLS_ERROR.
                        return result;
                    }

                    switch (m_QueryType)
                    {
                        case QueryTypeEnum.FindFirstResult:
                            // Both searches need the configuration check above to have passed for
                            // this subscriber.
                            frmReadyResult = cLTEEventResultQ.FindFirstResultFromQ(m_Subscriber, ResultEnum.Result_ePDGPDNConnect);
                            break;
                        case QueryTypeEnum.FindNextResult:
                            frmReadyResult = cLTEEventResultQ.FindNextResultFromQ(m_Subscriber, ResultEnum.Result_ePDGPDNConnect);
                            break;
                    }

                    if (frmReadyResult == true)
                    {
                        DLSLogging.Trace("Found eAAResult_ePDGPDNConnect Result");

                        Synced = true;
                        CeAirAccess.EPDGAttachTypeEnum attachType = CeAirAccess.EPDGAttachTypeEnum.eAAEPDGAttachType_Undefined;
                        // The queue getter takes its outputs in a different order from the
                        // instrument getter, with the attach type as text, so each argument is
                        // matched to its field by position in that order.
                        string attachtypestr = "";

                        //Get requested params from queue
                        cLTEEventResultQ.GetePDGPDNConnectDetailsFromQ(m_Subscriber, out m_APNAssigned, out m_APNOperatorAssigned, out m_APNRequested,
                                                        out attachtypestr, out m_DNSIPv4AddrAssigned, out m_DNSIPv6AddrAssigned, out m_IPAddress,
                                                         out m_IPv6Address, out m_PCSCFIPv6AddrAssigned, out m_PDNTypeAssigned, out m_PDNTypeRequested);

                        // Enum.Parse is case-sensitive and accepts either a member name or a
                        // number, so "ePDGAttachType_HandoverToEPDG" and "1" both give
                        // HandoverToEPDG; an empty or unknown name throws, and the catch turns
                        // that into a DLSException.
                        m_PDNAttachType = (ePDGAttachTypeEnum)Enum.Parse(typeof(ePDGAttachTypeEnum),attachtypestr);

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.PDNTypeRequested: " + m_PDNTypeRequested);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.PDNTypeAssigned: " + m_PDNTypeAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.IPAddress: " + m_IPAddress);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.IPv6Address: " + m_IPv6Address);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.APNRequested: " + m_APNRequested);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.APNAssigned: " + m_APNAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.APNOperatorAssigned: " + m_APNOperatorAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.PDNAttachType: " + m_PDNAttachType);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.DNSIPv4AddrAssigned: " + m_DNSIPv4AddrAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.DNSIPv6AddrAssigned: " + m_DNSIPv6AddrAssigned);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetPDNConnectDetails.PCSCFIPv6AddrAssigned: " + m_PCSCFIPv6AddrAssigned);
                    }
                    else
                    {
                        // As on the instrument path, the previous output values remain in place.
                        Synced = false;
                    }
                    result = DLSResultEnum.DLS_SUCCESS;
                }

            }
            catch (Exception ex)
            {
                // Wraps every failure, whether a missing instrument, a failed cast or a failed
                // parse, so callers see a single exception type.
                throw new DLSException(ex);
            }

            return result;
        }
    }
}
