/*
 * Records or checks the IP addresses each PDN connection received, so a test can confirm they stay
 * the same between phases of a run. Query builds one PDNPhase per call by walking the core
 * network's PDN count. For each index, getAPNInfo, findUEAttachToPDNResult and getPDNInfo read the
 * air-access instrument's result queue and the C2K detail objects into a PDNInfo, searching from
 * the first result at index 0 and for the next one after that. In StoreIP mode the phase is
 * appended to an XML phase list in the results folder, after marking the earlier phases Verified.
 * Otherwise the new addresses are compared with every stored phase not yet Verified, and once the
 * file exists the phase is appended whether the check passes or fails. The RANType property picks
 * LTE or C2K handling in all three helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.C2K;
using DLTestCase;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryIPContinuity : CQuery
    {
        /// <summary>
        /// Name of the phase list file. Query joins it to the results folder with a backslash, so
        /// the store and verify steps of one run share the same file.
        /// </summary>
        public static string m_PDNPhaseListFileName = "PDNPhaselist.xml";
        #region global variable
        //---------------------Global Variable-------------------
        private List<PDNPhase> PDNPhaseLst = new List<PDNPhase>();
        /// <summary>
        /// Chooses which queue messages the helpers search: EPS PDN connect and UE-attached results
        /// for LTE, or VSNCP negotiation and CDMA UE-attached results for eHRPD and C2K1xRTT. Any
        /// other value makes getAPNInfo fail for every PDN.
        /// </summary>
        private ENUM_RAN_TYPE m_RANType = ENUM_RAN_TYPE.LTE;
        /// <summary>
        /// Defaults to StoreIP; any other value runs the verification branch of Query.
        /// </summary>
        private   ENUM_IP_OPERATION m_IPOperation = ENUM_IP_OPERATION.StoreIP;

        /// <summary>
        /// Set to true on each failure path of Query; nothing in this class sets it back to false.
        /// </summary>
        private Boolean error = false;
        /// <summary>
        /// Starts true and Query never changes it, so only callers using the setter alter it.
        /// </summary>
        private Boolean done = true;
        #endregion
        /// <summary>
        /// Both options are grouped under Options in the property grid and, unlike Error and Done,
        /// are not excluded from XML serialization.
        /// </summary>
        [CategoryAttribute("Options")]
        public ENUM_RAN_TYPE RANType
        {
            get { return m_RANType; }
            set { this.m_RANType = value; }
        }

        [CategoryAttribute("Options")]
        public ENUM_IP_OPERATION IPOperation
        {
            get { return m_IPOperation; }
            set { this.m_IPOperation = value; }
        }

        /// <summary>
        /// Read-only view of the error flag, excluded from XML serialization but shown in the
        /// property grid.
        /// </summary>
        [XmlIgnore]
        [BrowsableAttribute(true)]
        public override Boolean Error
        {
            get { return this.error; }
        }

        [XmlIgnore]
        [BrowsableAttribute(true)]
        public override Boolean Done
        {
            get { return this.done; }
            set { this.done = value; }
        }
        /// <summary>
        /// Returns eFailed if any detail source is missing, if no PDN could be read, or if fewer
        /// distinct APNs were found than the core network's PDN count. Otherwise it stores or
        /// verifies, as IPOperation selects. A PDN index whose helper chain fails is skipped with a
        /// warning, so the count checks after the loop decide the outcome.
        /// </summary>
        public override DLSResultEnum Query()
        {
            VSNCPDetails VSNCPDetailRef = TCRef.DLSRef.SS.C2K.VSNCPDetails;
            if (VSNCPDetailRef == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "VSNCPDetailRef Object is NULL");
                return DLSResultEnum.eFailed;
            }
            AttachToPDNDetails AttachToPDNDetailsRef = TCRef.DLSRef.SS.C2K.AttachToPDNDetails;
            if (AttachToPDNDetailsRef == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "AttachToPDNDetailsRef Object is NULL");
                return DLSResultEnum.eFailed;
            }
            // Instrument looked up from the selected platform; both the APN search and the attach
            // search below read its result queue.
            CeAirAccess eAirAccessRef = (CeAirAccess)TCRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.cEOAL3];
            if (eAirAccessRef == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "eAirAccessRef Object is NULL");
                return DLSResultEnum.eFailed;
            }

            // One phase per Query call, holding the PDNs found now and tagged with the RAN type.
            PDNPhase PDNPhaseIns = new PDNPhase(this.RANType);
            for (int PDNCountIndex = 0; PDNCountIndex < TCRef.DLSRef.SS.CoreNetwork.PDNCount; PDNCountIndex++)
            {
                PDNInfo tPDNInfo;
                // The order matters. getAPNInfo fills the APN name, type and address,
                // findUEAttachToPDNResult moves to the matching attach result, and getPDNInfo then
                // completes the addresses. A false from any step skips this PDN.
                if (!this.getAPNInfo(ref VSNCPDetailRef, ref eAirAccessRef, out tPDNInfo, this.RANType, PDNCountIndex))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get APN[" + PDNCountIndex + "] Information");
                    continue;
                }

                if (!this.findUEAttachToPDNResult(VSNCPDetailRef, eAirAccessRef, tPDNInfo, PDNCountIndex))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get APN[" + PDNCountIndex + "] UE Attach to PDN Information");
                    continue;
                }
                if (!this.getPDNInfo(eAirAccessRef, AttachToPDNDetailsRef, tPDNInfo))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get APN[" + PDNCountIndex + "] PDN Information");
                    continue;
                }
                // APN names compare case-insensitively, so 'ims' and 'IMS' count once. Example:
                // PDNCount 2 with both indexes reporting such names leaves one entry, and the
                // count check below fails.
                bool alreadyHas = false;
                foreach (PDNInfo tempPDNInfo in PDNPhaseIns.PDNList)
                {
                    if (tempPDNInfo.APNName.ToUpper() == tPDNInfo.APNName.ToUpper())
                    {
                        alreadyHas = true;
                        break;
                    }
                }
                if (!alreadyHas)
                    PDNPhaseIns.PDNList.Add(tPDNInfo);
            }
            // An empty list means every index was skipped.
            if (PDNPhaseIns.PDNList.Count == 0)
            {
                this.error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No PDN Connections, No IP Address Assigned By PDN");
                return DLSResultEnum.eFailed;
            }
            // Duplicates dropped above and skipped indexes both make the list shorter than the
            // configured count.
            if (PDNPhaseIns.PDNList.Count < TCRef.DLSRef.SS.CoreNetwork.PDNCount)
            {
                this.error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "UE Dose Not Attach All Of Configured PDNs");
                return DLSResultEnum.eFailed;
            }

                // Path shared by store and verify runs; it lives in the results folder, not with
                // the step settings.
                string  fileName = TCRef.DLSRef.ResultsFolder + "\\" + QueryIPContinuity.m_PDNPhaseListFileName;

                // Store mode: the new phase becomes the reference that later verify runs compare
                // against.
                if (IPOperation == ENUM_IP_OPERATION.StoreIP)
                {
                    // Only phases labelled ToVerify are used as references when verifying.
                    PDNPhaseIns.verifyLabel = ENUM_VERIFY_LABLE.ToVerify;
                    if (!File.Exists(fileName))
                    {
                        // With no file yet, the in-memory PDNPhaseLst, which starts empty for a
                        // new instance, is written together with this phase.
                        PDNPhaseLst.Add(PDNPhaseIns);
                    }
                    else
                    {
                        // The deserialized list replaces the in-memory one. A null result is
                        // treated as an unreadable file.
                        PDNPhaseLst = XmlSerializerService.Service.DeserializeFromFile<List<PDNPhase>>(fileName);
                        if (PDNPhaseLst == null)
                        {
                            error = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Can Not Get PDN Phase Information Stored in " + fileName);
                            return DLSResultEnum.eFailed;
                        }
                        // Earlier phases are marked Verified, so only the phase stored now is a
                        // reference. The new iteration becomes the largest stored one plus one:
                        // stored 1 and 3, with the new phase starting lower, give 3 and then 4.
                        foreach (PDNPhase phase in PDNPhaseLst)
                        {
                            phase.verifyLabel = ENUM_VERIFY_LABLE.Verified;
                            PDNPhaseIns.iteration = phase.iteration > PDNPhaseIns.iteration ? phase.iteration : PDNPhaseIns.iteration;
                        }
                        PDNPhaseIns.iteration++;
                        PDNPhaseLst.Add(PDNPhaseIns);
                    }
                    // Store mode always passes once the file is written.
                    XmlSerializerService.Service.SerializeToFile(PDNPhaseLst, fileName);
                    this.TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "IP Address Assigned By PDN in " + this.RANType.ToString() + " Stored");
                    this.TCRef.AddXAxisAnnotation("IP Address Assigned By PDN in " + this.RANType.ToString() + " Stored", "enumLabelPosition_Middle", "enumColor_Green", "Events");
                    return DLSResultEnum.ePassed;
                }
                else
                {
                    // Verify with no stored file passes with a red annotation. The phase goes into
                    // the in-memory list only, and nothing is written.
                    if (!File.Exists(fileName))
                    {
                        PDNPhaseLst.Add(PDNPhaseIns);
                        this.TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No IP Stored, Can not Verify ");
                        this.TCRef.AddXAxisAnnotation("No IP Stored, Can not Verify ", "enumLabelPosition_Middle", "enumColor_Red", "Events");
                        return DLSResultEnum.ePassed;
                    }
                    else
                    {
                        PDNPhaseLst = XmlSerializerService.Service.DeserializeFromFile<List<PDNPhase>>(fileName);
                        if (PDNPhaseLst == null)
                        {
                            error = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Can Not Get PDN Phase Information Stored in " + fileName);
                            return DLSResultEnum.eFailed;
                        }
                        // isContinuity starts true; any mismatch, or the lack of any reference
                        // phase, clears it.
                        bool isContinuity = true;
                        int phaseIndex = 0;
                        // For each current PDN, phaseIndex counts the stored phases that are not
                        // Verified, which are the references. The count is the same for every PDN
                        // and appears in the warning text.
                        foreach (PDNInfo phaseInfo in PDNPhaseIns.PDNList)
                        {
                            phaseIndex = 0;
                            foreach (PDNPhase phase in PDNPhaseLst)
                            {
                                // Phases marked Verified by a later store run are skipped.
                                if (phase.verifyLabel == ENUM_VERIFY_LABLE.Verified)
                                {
                                    continue;
                                }
                               
                                    phaseIndex++;
                                    foreach (PDNInfo tempPhaseInfo in phase.PDNList)
                                    {
                                        if (tempPhaseInfo.APNName.ToUpper() == phaseInfo.APNName.ToUpper())
                                        {
                                            if (tempPhaseInfo.IPv4Address != phaseInfo.IPv4Address)
                                            {
                                                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "APN with Name = " + phaseInfo.APNName + "IPv4 do not ContinuityBetween Phase " + phaseIndex + "IPv4=" + tempPhaseInfo.IPv4Address + " and Current Phase IPv4= " + phaseInfo.IPv4Address);
                                                isContinuity = false;
                                            }
                                            if (tempPhaseInfo.IPv6Address != phaseInfo.IPv6Address)
                                            {
                                                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "APN with Name = " + phaseInfo.APNName + "IPv6 do not ContinuityBetween Phase " + phaseIndex + "IPv6=" + tempPhaseInfo.IPv6Address + " and Current Phase IPv6= " + phaseInfo.IPv6Address);
                                                isContinuity = false;
                                            }
                                        }
                                    }
                            }

                            // No unverified phase exists, so nothing can be compared. The count
                            // does not depend on the PDN, so the loop stops at the first one.
                            if (phaseIndex == 0)
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No Stored IP");
                                isContinuity = false; 
                                break;
                            }
                        }

                        
                        // The current phase is saved even when the check fails. Its label is left
                        // as PDNPhase sets it, which decides whether later verify runs use it as a
                        // reference.
                        PDNPhaseLst.Add(PDNPhaseIns);
                        XmlSerializerService.Service.SerializeToFile(PDNPhaseLst, fileName);
                        if (!isContinuity)
                        {
                            this.error = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "IP Address Assigned By PDN in " + this.RANType + " Different With Previous Phase");
                            this.TCRef.AddXAxisAnnotation("IP Address Assigned By PDN in " + this.RANType + " Different With Previous Phase", "enumLabelPosition_Middle", "enumColor_Red", "Events");
                            return DLSResultEnum.eFailed;
                        }
                        else
                        {
                            this.TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "IP Address Assigned By PDN in " + this.RANType + " Same With Previous Phase");
                            this.TCRef.AddXAxisAnnotation("IP Address Assigned By PDN in " + this.RANType + " Same With Previous Phase", "enumLabelPosition_Middle", "enumColor_Green", "Events");
                            return DLSResultEnum.ePassed;
                        }


                    }
                }

        }

        /// <summary>
        /// Completes the addresses of tPDNInfo in place. For LTE it compares the type and IPv4 in
        /// the instrument's attached-to-PDN details with those from getAPNInfo, and takes the IPv6
        /// address only on a match; a mismatch only warns and still returns true. The
        /// AttachToPDNDetails loop after that runs for every RAN type. The method returns false
        /// only when the RAN type is not LTE, the C2K query was not run or did not pass, and
        /// NumPDNs is zero or less.
        /// </summary>
        private Boolean getPDNInfo(CeAirAccess eAirAccessRef, AttachToPDNDetails AttachToPDNDetailsRef, PDNInfo tPDNInfo)
        {
            Boolean ret = false;
            if (RANType == ENUM_RAN_TYPE.LTE)
            {
                string PDNTypeStr = "";

                string IPV4ADDR = "";

                string IPV6ADDR = "";
                eAirAccessRef.GetEPSUEAttachedToPDNDetails(out PDNTypeStr, out IPV4ADDR, out IPV6ADDR);
                // The type compares by enum name, ignoring case, so 'ipv4v6' matches IPv4v6; the
                // IPv4 string must match exactly.
                if (PDNTypeStr.ToUpper() == tPDNInfo.PDNType.ToString().ToUpper() && IPV4ADDR == tPDNInfo.IPv4Address)
                {
                    tPDNInfo.IPv6Address = IPV6ADDR;
                    ret = true;
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "PDN Type or IPv4 Do not Match");
                    ret = true;
                }
            }

                // Query on AttachToPDNDetails runs only for eHRPD or C2K1xRTT, because && skips it
                // for other types. For LTE, the loop below reads whatever that object already
                // holds.
                if ((RANType == ENUM_RAN_TYPE.C2K1xRTT || RANType == ENUM_RAN_TYPE.eHRPD) && AttachToPDNDetailsRef.Query() == DLSResultEnum.ePassed)
                {
                    ret = true;
                }
                // Each pass sets ret to true whether or not an entry matches. An entry is used
                // only when both its PDN ID and its type match tPDNInfo.
                for (int i = 0;i < AttachToPDNDetailsRef.NumPDNs;i++)
                {
                    ret = true;
                    if (AttachToPDNDetailsRef.PDNIdArray[i] == tPDNInfo.PDNID && (VSNCPDetails.PDNTypeEnum)AttachToPDNDetailsRef.PDNTypeArray[i] == tPDNInfo.PDNType)
                    {

                        if (tPDNInfo.PDNType == VSNCPDetails.PDNTypeEnum.IPv4)
                        { 
                            tPDNInfo.IPv4Address = AttachToPDNDetailsRef.MSIPAddressArray[i];         
                        }
                        else if (tPDNInfo.PDNType == VSNCPDetails.PDNTypeEnum.IPv6)
                        {
                            tPDNInfo.IPv6Address = AttachToPDNDetailsRef.MSIPAddressArray[i];   
                        }
                        else if (tPDNInfo.PDNType == VSNCPDetails.PDNTypeEnum.IPv4v6)
                        {
                            if (AttachToPDNDetailsRef.MSIPAddressArray[i].IndexOf(":") != -1)
                            {
                                tPDNInfo.IPv6Address = AttachToPDNDetailsRef.MSIPAddressArray[i]; 
                            }
                            else if (AttachToPDNDetailsRef.MSIPAddressArray[i].IndexOf(".") != -1)
                            {
                                tPDNInfo.IPv4Address = AttachToPDNDetailsRef.MSIPAddressArray[i]; 
                            }
                        }
                        else
                        { 
                            // Reached only for a PDN type outside the three handled values.
                            TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No Such PDN Yype");
                            ret = true;
                        }
                    }
                }
            
            return ret;

        }

        /// <summary>
        /// Moves the instrument's result queue to the attach result for this PDN and reports
        /// whether it was found. For LTE the type that picks the case comes from tPDNInfo; for C2K
        /// it comes from VSNCPDetailRef, which getAPNInfo has just queried. Any other RAN type
        /// leaves the search string empty and reaches the default case. Index 0 searches from the
        /// first result, later indexes for the next one.
        /// </summary>
        private Boolean findUEAttachToPDNResult(VSNCPDetails VSNCPDetailRef, CeAirAccess eAirAccessRef, PDNInfo tPDNInfo, int PDNCountIndex)
        {
            Boolean ret = false;
            string SearchStr = "";
            if (RANType == ENUM_RAN_TYPE.LTE)
            {
                SearchStr = tPDNInfo.PDNType.ToString();
            }
            else if (RANType == ENUM_RAN_TYPE.eHRPD || RANType == ENUM_RAN_TYPE.C2K1xRTT)
            {
                SearchStr = VSNCPDetailRef.PDNType.ToString();
            }
            // Enum names upper-cased to IPV4, IPV6 or IPV4V6 select the case.
            switch (SearchStr.ToUpper())
            {
                case "IPV4":
                case "IPV6":
                    if (RANType == ENUM_RAN_TYPE.LTE)
                    {
                        if (PDNCountIndex == 0)
                        {
                            if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_UEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find The First eAAResult_UEAttachedToPDN Message When PDNType == IPv4 Or IPv6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                        else
                        { 
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_UEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find The Second eAAResult_UEAttachedToPDN Message When PDNType == IPv4 Or IPv6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                    }
                    else if (RANType == ENUM_RAN_TYPE.eHRPD || RANType == ENUM_RAN_TYPE.C2K1xRTT)
                    {
                        if (PDNCountIndex == 0)
                        {
                            if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find The First CDMAUEAttachedToPDN Message When PDNType == IPv4 Or IPv6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                        else
                        { 
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find The Second CDMAUEAttachedToPDN Message When PDNType == IPv4 Or IPv6");
                            }
                            else 
                            {
                                ret = true;
                            }
 
                        }
                        
                    } 
                    break;
                case "IPV4V6":
                    // For LTE a dual-stack PDN consumes one attach result, the same as in the IPv4
                    // or IPv6 case.
                    if (RANType == ENUM_RAN_TYPE.LTE)
                    {
                        if (PDNCountIndex == 0)
                        {
                            if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_UEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the First eAAResult_UEAttachedToPDN Message When PDNType == IPv4v6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                        else
                        { 
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_UEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the Second eAAResult_UEAttachedToPDN Message When PDNType == IPv4v6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                    }
                    else if (RANType == ENUM_RAN_TYPE.eHRPD || RANType == ENUM_RAN_TYPE.C2K1xRTT)
                    {
                        // A dual-stack C2K PDN consumes two CDMA attach results: at index 0 the
                        // first and then the next, at later indexes two next searches. The outcome
                        // depends only on the second search; a miss on the first is only logged.
                        if (PDNCountIndex == 0)
                        { 
                            if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the First UE Attached to PDN Message When PDNType == IPv4v6");
                            }
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the Second UE Attached to PDN Message When PDNType == IPv4v6");
                            }
                            else 
                            {
                                ret = true;
                            }
                        }
                        else
                        { 
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the First UE Attached to PDN Message When PDNType == IPv4v6");
                            }
                            if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Can Not Find the Second UE Attached to PDN Message When PDNType == IPv4v6");
                            }
                            else 
                            {
                                ret = true;
                            }
 
                        }
                    }
                    break;
                default:
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "No Such PDNType");
                    break;
            }

            return ret;
        }


        /// <summary>
        /// Reads the next PDN connection result from the queue into a new PDNInfo. The RANType
        /// parameter shadows the property and receives the property's value from Query. If the
        /// queue result is missing or the VSNCP query fails, tPDNInfo is set to null and false is
        /// returned. An unknown LTE PDN type returns false with the partly filled object.
        /// </summary>
        private Boolean getAPNInfo(ref VSNCPDetails VSNCPDetailRef, ref CeAirAccess eAirAccessRef, out PDNInfo tPDNInfo,
            ENUM_RAN_TYPE RANType, int PDNCountIndex)
        {
            Boolean ret = false;
            string PDNBearerID = "";
            string IPV4ADDR = "";
            string IPV6ADDR = "";
            string PDNType = "";
            string APNName = "";
            string PDNState = "";
            string PDNRequestType = "";
            tPDNInfo = new PDNInfo();
            CeAirAccess.PDNConnRequestTypeEnum temp = CeAirAccess.PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // For LTE, index 0 finds the first EPS PDN connect result and later indexes find the
            // next one.
            if (RANType == ENUM_RAN_TYPE.LTE)
            {
                if (PDNCountIndex == 0)
                {
                    if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNConnect))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get First eAAResult_EPSPDNConnect in Result Q");
                        tPDNInfo = null;
                        return ret;
                    }
                }
                else
                {
                    if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSPDNConnect))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get Next eAAResult_EPSPDNConnect in Result Q");
                        tPDNInfo = null;
                        return ret;
                    }
                }
                // The bearer ID, APN name and both addresses come from the EPS PDN connect result
                // just found.
                eAirAccessRef.GetEPSPDNConnectDetailsFromQ(out PDNBearerID, out PDNType, out IPV4ADDR, out IPV6ADDR,
                    out temp,   out PDNState, out APNName, out PDNRequestType);
                tPDNInfo.BearerID = PDNBearerID;
                tPDNInfo.APNName = APNName;
                tPDNInfo.IPv4Address = IPV4ADDR;
                tPDNInfo.IPv6Address = IPV6ADDR;
                // The type string maps, ignoring case, onto the VSNCP enum that
                // findUEAttachToPDNResult and getPDNInfo compare against.
                switch (PDNType.ToUpper())
                {
                    case "IPV4":
                        tPDNInfo.PDNType = VSNCPDetails.PDNTypeEnum.IPv4;
                        ret = true;
                        break;
                    case "IPV6":
                        tPDNInfo.PDNType = VSNCPDetails.PDNTypeEnum.IPv6;
                        ret = true;
                        break;
                    case "IPV4V6":
                        tPDNInfo.PDNType = VSNCPDetails.PDNTypeEnum.IPv4v6;
                        ret = true;
                        break;
                    default:
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No Such PDN Type");
                        break;
                }
            }
            else if (RANType == ENUM_RAN_TYPE.eHRPD || RANType == ENUM_RAN_TYPE.C2K1xRTT)
            {
                if (PDNCountIndex == 0)
                {
                    if (!eAirAccessRef.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get First eAAResult_VSNCPNegotiation in Result Q");
                        tPDNInfo = null;
                        return ret;
                    }
                }
                else
                {
                    if (!eAirAccessRef.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get Next eAAResult_VSNCPNegotiation in Result Q");
                        tPDNInfo = null;
                        return ret;
                    }
                }
                // VSNCPDetails is queried after the negotiation result is located. Its
                // network-assigned address goes into IPv4Address whatever the PDN type; getPDNInfo
                // may later fill the IPv6 field from AttachToPDNDetails.
                if (VSNCPDetailRef.Query() == DLSResultEnum.eFailed)
                {
                    tPDNInfo = null;
                    TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Can Not Get VSNCPDetails in Result Q");
                    return ret;
                }
                tPDNInfo.APNName = VSNCPDetailRef.APNProposedByNetwork;
                tPDNInfo.IPv4Address = VSNCPDetailRef.MSIPAddressAssignedByNetwork;
                tPDNInfo.PDNID = VSNCPDetailRef.PDNId;
                tPDNInfo.PDNType = VSNCPDetailRef.PDNType;
                ret = true;
            }
            else
            {
                // Any other RAN type leaves tPDNInfo as an empty, non-null object and returns
                // false.
                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "No Such RANType");
            }
            return ret;

        }
    }
}
