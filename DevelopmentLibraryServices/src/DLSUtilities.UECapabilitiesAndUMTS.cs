using DevelopmentLibraryServices;
using Miroria.TestManager;
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Net.NetworkInformation;
using static DevelopmentLibraryServices.SS.UMTS.UMTS;
using static DevelopmentLibraryServices.SS.LTE.eNodeB.SIB1;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using DevelopmentLibraryServices.SS.C2K;
namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : IInstrument
    {
        #region Public Members
        #region General

        #endregion
        #region Instruments

        #region Access Air

        #region Access Air eHRPD


        #endregion

        #region Access Air PACbyNG


        #endregion

        #region Access Air L2
        #endregion

        #region Access Air C2K


        #endregion

        #region Access Air WCDMA


        #endregion
        #endregion
        #region AT395

        #endregion
        #region EMU3710A

        #endregion

        #region TM500

        #endregion

        #region TM700

        #endregion

        #region CSVL
        #endregion

        #region CA150 WCDMA

        #endregion

        #region RANGER
        #endregion

        #region RANGER eHRPD
        #endregion

        #region RANGER L2
        #endregion

        #region RANGER C2K
        #endregion

        #region RANGER WCDMA
        #endregion

        #region BTS
        #endregion

        #region OmniBER
        #endregion
        #region Miroria TAS
        #endregion
        #region RFATC
        #endregion
        #endregion

        #region Scenarios

        #endregion

        #region Common

        #endregion

        #region Capabilities

        #endregion

        #endregion


        //This function configures the UE Capabilities based the Parameter values in UE Capabilities.xml.
        private void ConfigureUECapabilities()
        {
            try
            {
                // Reads UE Capabilities.xml from the session context under the results folder and
                // pushes its security, PLMN, eHRPD, HRPD AAA, packet-data and IMSI settings into
                // the simulated networks. Every exception is swallowed by the empty catch, so a
                // missing file or a bad value stops the copy part way and earlier assignments stay
                // applied with nothing reported to the caller.
                string resultsFolder = m_DLSRef.ResultsFolder;
                String xmlpath = resultsFolder + "\\Session Context\\UE Parameter Sections\\UE Capabilities.xml";
                ImportForm impForm = new ImportForm(xmlpath);
                UE_UECapabilities ueCap = new UE_UECapabilities();
                impForm.ImportValues("UE.UE Capabilities", "Locals", ueCap);


                int iTmp;

                // LTE AS/NAS security, HSS, IMS security and SIB1 PLMN settings are written only
                // when the platform is not CDMA; the CDMA, packet-data and IMSI blocks below run
                // on every platform.
                if (m_DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.CDMA)
                {
                    // AS security is applied per eNodeB, while NAS, HSS and IMS settings are
                    // single shared objects written once outside this loop.
                    for (iTmp = 0; iTmp < m_DLSRef.SS.LTE.eNodeBCount; iTmp++)
                    {

                        m_DLSRef.SS.LTE.eNodeB[iTmp].RRC.ASSecurity.Enabled = ueCap.LTE.Security_Information.AS_Security.AS_Security_Enabled;
                        m_DLSRef.SS.LTE.eNodeB[iTmp].RRC.ASSecurity.CipheringAlgorithm = (DevelopmentLibraryServices.SS.LTE.eNodeB.ASSecurity.LTEASSecurityAlgorithmEnum)ueCap.LTE.Security_Information.AS_Security.AS_Ciphering_Algorithm;
                        m_DLSRef.SS.LTE.eNodeB[iTmp].RRC.ASSecurity.IntegrityAlgorithm = (DevelopmentLibraryServices.SS.LTE.eNodeB.ASSecurity.LTEASSecurityAlgorithmEnum)ueCap.LTE.Security_Information.AS_Security.AS_Integrity_Algorithm;
                    }
                    m_DLSRef.SS.LTE.NAS.ConfigureSecurityParameters.Enable = ueCap.LTE.Security_Information.NAS_Security.NAS_Security_Enabled;
                    m_DLSRef.SS.LTE.NAS.ConfigureSecurityParameters.IntegrityAlgorithm = (DevelopmentLibraryServices.SS.LTE.NAS.Security.LTENASSecurityAlgorithmEnum)ueCap.LTE.Security_Information.NAS_Security.NAS_Integrity_Algorithm;
                    m_DLSRef.SS.LTE.NAS.ConfigureSecurityParameters.CipheringAlgorithm = (DevelopmentLibraryServices.SS.LTE.NAS.Security.LTENASSecurityAlgorithmEnum)ueCap.LTE.Security_Information.NAS_Security.NAS_Ciphering_Algorithm;

                    m_DLSRef.SS.LTE.NAS.ConfigureAuthenticationParameters.AuthenticationAlgorithm = (DevelopmentLibraryServices.SS.LTE.NAS.EnableAuthentication.LTENASAuthenticationAlgorithmEnum)ueCap.LTE.Security_Information.NAS_Authentication.NAS_Authentication_Algorithm;
                    m_DLSRef.SS.LTE.NAS.ConfigureAuthenticationParameters.AuthenticationEnable = ueCap.LTE.Security_Information.NAS_Authentication.NAS_Authentication_Enabled;


                    m_DLSRef.SS.LTE.NAS.ConfigureHSSParameters.AMF = ueCap.LTE.Security_Information.HSS_Settings.Authentication_Management_Field;

                    m_DLSRef.SS.LTE.NAS.ConfigureHSSParameters.OPVar = ueCap.LTE.Security_Information.HSS_Settings.Operator_Variant;
                    m_DLSRef.SS.LTE.NAS.ConfigureHSSParameters.RAND = ueCap.LTE.Security_Information.HSS_Settings.RAND;
                    m_DLSRef.SS.LTE.NAS.ConfigureHSSParameters.SecretKey = ueCap.LTE.Security_Information.HSS_Settings.Secret_Key;
                    m_DLSRef.SS.LTE.NAS.ConfigureHSSParameters.SQN = ueCap.LTE.Security_Information.HSS_Settings.Sequence_Number;

                    // Only the first IMS instance receives the security settings; any other IMS
                    // entries keep their own values.
                    m_DLSRef.SS.Network.IMS[0].ConfigureIMSSecurity.AMF = ueCap.LTE.Security_Information.IMS_Security.AMF;
                    m_DLSRef.SS.Network.IMS[0].ConfigureIMSSecurity.SQNAutoConfigured = ueCap.LTE.Security_Information.IMS_Security.SQN_Auto_Configured;
                    m_DLSRef.SS.Network.IMS[0].ConfigureIMSSecurity.SQN = ueCap.LTE.Security_Information.IMS_Security.SQN;
                    m_DLSRef.SS.Network.IMS[0].ConfigureIMSSecurity.IMSAuthenticationAlgorithm = (DevelopmentLibraryServices.SS.Network.ConfigureIMSSecurity.IMSAuthenticationAlgorithmEnum)ueCap.LTE.Security_Information.IMS_Security.IMS_Authentication_Algorithm;
                    m_DLSRef.SS.Network.IMS[0].ConfigureIMSSecurity.IMSAKAResLength = (DevelopmentLibraryServices.SS.Network.ConfigureIMSSecurity.IMSAKAResLengthEnum)ueCap.LTE.Security_Information.IMS_Security.IMS_AKA_RES_Length;




                    // SIB1 MCC/MNC are overwritten only when PLMN configuration is enabled in the
                    // file; otherwise each eNodeB keeps its current SIB1 fields.
                    if (ueCap.LTE.Security_Information.PLMN_Settings.Config_Enable == true)
                    {
                        DLSLogging.Trace("MARLO: eNodeBCount:" + m_DLSRef.SS.LTE.eNodeBCount.ToString());
                        // One array instance is built and the same reference is assigned to every
                        // eNodeB, so all cells get identical MCC and MNC field sets.
                        SIB1FieldSet[] sib1FieldSets = new SIB1FieldSet[]
                        {
                            new SIB1FieldSet(SIB1FieldEnum.MCC, ueCap.LTE.Security_Information.PLMN_Settings.MCC, 1)
                            ,new SIB1FieldSet(SIB1FieldEnum.MNC, ueCap.LTE.Security_Information.PLMN_Settings.MNC, 1)
                        };

                        //Configure SIB1 in every ENB
                        for (iTmp = 0; iTmp < m_DLSRef.SS.LTE.eNodeBCount; iTmp++)
                        {
                            m_DLSRef.SS.LTE.eNodeB[iTmp].RRC.ConfigureSIB1.SIB1FieldSets = sib1FieldSets;
                        }
                    }
                }

                m_DLSRef.SS.C2K.Configure3gppParameters.MCC=ueCap.CDMA.eHRPD.Security_Information.Network_Address_Identifier.MCC;
                m_DLSRef.SS.C2K.Configure3gppParameters.MNC = ueCap.CDMA.eHRPD.Security_Information.Network_Address_Identifier.MNC;
                m_DLSRef.SS.C2K.Configure3gppParameters.MSIN = ueCap.CDMA.eHRPD.Security_Information.Network_Address_Identifier.MSIN;
                m_DLSRef.SS.C2K.Configure3gppParameters.SharedSecret = ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Shared_Secret;
                m_DLSRef.SS.C2K.Configure3gppParameters.OperatorVariantAlgorithmField = ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Operator_Variant;
                m_DLSRef.SS.C2K.Configure3gppParameters.InitialSequenceNumber = ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Initial_Sequence_Number;

                DLSLogging.Trace("ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Authentication_Algorithm:" + ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Authentication_Algorithm);
                // Any algorithm text other than Test maps to Milenage.
                if (ueCap.CDMA.eHRPD.Security_Information.EAP_AKA_Parameters.Authentication_Algorithm == "Test")
                {
                    m_DLSRef.SS.C2K.Configure3gppParameters.EAPAKAAuthenticationAlgorithm = DevelopmentLibraryServices.SS.C2K.Configure3gppParameters.EAPAKAAuthenticationAlgorithmEnum.Test;
                }
                else
                {
                    m_DLSRef.SS.C2K.Configure3gppParameters.EAPAKAAuthenticationAlgorithm = DevelopmentLibraryServices.SS.C2K.Configure3gppParameters.EAPAKAAuthenticationAlgorithmEnum.MileNage;
                }

                m_DLSRef.SS.C2K.ConfigureAAA_Um_PPP_Authentication.UserName = ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.User_Name;
                m_DLSRef.SS.C2K.ConfigureAAA_Um_PPP_Authentication.AltUserName = ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.Alt_User_Name;
                // The password is logged as a fixed mask so the real value never reaches the trace
                // log.
                DLSLogging.Trace("Um PPP Password Format, Password =", ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.Um_PPP_Password_Format, "********");
                // Exactly one of Password_ASCII or Password_HEX is written, chosen by the format
                // flag; the other property is left with whatever it held before.
                if (ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.Um_PPP_Password_Format == DLSUtilities.UE_UECapabilities.CDMA_Type.HRPD_Type.Security_Information_Type.PasswordFormatEnum.Ascii)
                    m_DLSRef.SS.C2K.ConfigureAAA_Um_PPP_Authentication.Password_ASCII = ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.Um_PPP_Password;
                else
                    m_DLSRef.SS.C2K.ConfigureAAA_Um_PPP_Authentication.Password_HEX = ueCap.CDMA.HRPD.Security_Information.Um_PPP_Authentication.Um_PPP_Password;
                m_DLSRef.SS.C2K.ConfigureAAA_MN_AAA_Authentication.SPI = ueCap.CDMA.HRPD.Security_Information.MN_AAA_Authentication.MN_AAA_SPI;
                // Same ASCII-or-HEX choice as above for the MN-AAA password.
                if (ueCap.CDMA.HRPD.Security_Information.MN_AAA_Authentication.MN_AAA_Password_Format == DLSUtilities.UE_UECapabilities.CDMA_Type.HRPD_Type.Security_Information_Type.PasswordFormatEnum.Ascii)
                    m_DLSRef.SS.C2K.ConfigureAAA_MN_AAA_Authentication.Password_ASCII = ueCap.CDMA.HRPD.Security_Information.MN_AAA_Authentication.MN_AAA_Password;
                else
                    m_DLSRef.SS.C2K.ConfigureAAA_MN_AAA_Authentication.Password_HEX = ueCap.CDMA.HRPD.Security_Information.MN_AAA_Authentication.MN_AAA_Password;
                m_DLSRef.SS.C2K.ConfigureAAA_MN_HA_Authentication.SPI = ueCap.CDMA.HRPD.Security_Information.MN_HA_Authentication.MN_HA_SPI;
                DLSLogging.Trace("MN HA Password Format, Password =", ueCap.CDMA.HRPD.Security_Information.MN_HA_Authentication.MN_HA_Password_Format, "********");
                // Same ASCII-or-HEX choice as above for the MN-HA password.
                if (ueCap.CDMA.HRPD.Security_Information.MN_HA_Authentication.MN_HA_Password_Format == DLSUtilities.UE_UECapabilities.CDMA_Type.HRPD_Type.Security_Information_Type.PasswordFormatEnum.Ascii)
                    m_DLSRef.SS.C2K.ConfigureAAA_MN_HA_Authentication.Password_ASCII = ueCap.CDMA.HRPD.Security_Information.MN_HA_Authentication.MN_HA_Password;
                else
                    m_DLSRef.SS.C2K.ConfigureAAA_MN_HA_Authentication.Password_HEX = ueCap.CDMA.HRPD.Security_Information.MN_HA_Authentication.MN_HA_Password;
                //Configure the IP service type. This is supported on BTS only, not configurable on ACAH.
                DLSLogging.Trace("ueCap.Packet_Data.PDSN_IP_Mode = ", ueCap.Packet_Data.PDSN_IP_Mode);

                DevelopmentLibraryServices.SS.C2K.ConfigurePDSNParameters.IPServiceTypeEnum ipServiceType;
                // Matching is exact and case-sensitive on the display strings; any other text,
                // including null, falls back to Simple IP Only.
                switch (ueCap.Packet_Data.PDSN_IP_Mode)
                {
                    case "Simple IP Only":
                        ipServiceType = SS.C2K.ConfigurePDSNParameters.IPServiceTypeEnum.IPServiceType_SimpleIPOnly;
                        break;
                    case "Mobile IP Only":
                        ipServiceType = SS.C2K.ConfigurePDSNParameters.IPServiceTypeEnum.IPServiceType_MobileIPOnly;
                        break;
                    case "Mobile IP Preferred":
                        ipServiceType = SS.C2K.ConfigurePDSNParameters.IPServiceTypeEnum.IPServiceType_MobileIPPreferred;
                        break;
                    default:
                        ipServiceType = SS.C2K.ConfigurePDSNParameters.IPServiceTypeEnum.IPServiceType_SimpleIPOnly;
                        break;
                }
                m_DLSRef.SS.C2K.ConfigurePDSNParameters.IPServiceType = ipServiceType;
                DLSLogging.Trace("IPService Type = ", m_DLSRef.SS.C2K.ConfigurePDSNParameters.IPServiceType);

                DLSLogging.Trace("# of PDNs : ", ueCap.Packet_Data.PDNs.Length);
                // PDN count is set from the file before the loop so the PDN collection has room
                // for every index written below; an empty PDNs array leaves zero PDNs configured,
                // and a null array throws into the empty catch.
                m_DLSRef.SS.CoreNetwork.PDNCount = ueCap.Packet_Data.PDNs.Length;
                for (iTmp = 0; iTmp < m_DLSRef.SS.CoreNetwork.PDNCount; iTmp++)
                {
                    DLSLogging.Trace("PDN:" + iTmp.ToString());
                    DLSLogging.Trace("APN Name:" + ueCap.Packet_Data.PDNs[iTmp].PDN.APN);
                    DLSLogging.Trace("IP Address Type:" + ueCap.Packet_Data.PDNs[iTmp].PDN.IP_Address_Type);
                    DLSLogging.Trace("Primary IPv4 DNS:" + ueCap.Packet_Data.PDNs[iTmp].PDN.Primary_IPv4_DNS_Address);
                    DLSLogging.Trace("Secondary IPv4 DNS:" + ueCap.Packet_Data.PDNs[iTmp].PDN.Secondary_IPv4_DNS_Address);
                    DLSLogging.Trace("Primary IPv6 DNS:" + ueCap.Packet_Data.PDNs[iTmp].PDN.Primary_IPv6_DNS_Address);
                    DLSLogging.Trace("Secondary IPv6 DNS:" + ueCap.Packet_Data.PDNs[iTmp].PDN.Secondary_IPv6_DNS_Address);
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].APNNetworkIdentifier = ueCap.Packet_Data.PDNs[iTmp].PDN.APN;
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].PDNType = (DevelopmentLibraryServices.SS.CoreNetwork.PDN.PDNTypeEnum)ueCap.Packet_Data.PDNs[iTmp].PDN.IP_Address_Type;
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].PrimaryIPv4DNSAddress = ueCap.Packet_Data.PDNs[iTmp].PDN.Primary_IPv4_DNS_Address;
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].SecondaryIPv4DNSAddress = ueCap.Packet_Data.PDNs[iTmp].PDN.Secondary_IPv4_DNS_Address;
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].PrimaryIPv6DNSAddress = ueCap.Packet_Data.PDNs[iTmp].PDN.Primary_IPv6_DNS_Address;
                    m_DLSRef.SS.CoreNetwork.PDN[iTmp].SecondaryIPv6DNSAddress = ueCap.Packet_Data.PDNs[iTmp].PDN.Secondary_IPv6_DNS_Address;
                }

                // The IMSI is stored on a static BasePlatform member, so it applies to every
                // platform instance in the process, not only this one.
                DevelopmentLibraryServices.Platforms.BasePlatform.UEIMSI = ueCap.Common.IMSI;
                DLSLogging.Trace("Loading UE IMSI, IMSI =", ueCap.Common.IMSI);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps the text stop-bit setting to the serial-port enum; only "1", "1.5" and "2" are
        /// accepted, and anything else, including "0" or null, throws.
        /// </summary>
        private System.IO.Ports.StopBits ConvertToStopBitsEnum(string sStopBits)
        {
            switch (sStopBits)
            {
                case "1":
                    return System.IO.Ports.StopBits.One;
                case "1.5":
                    return System.IO.Ports.StopBits.OnePointFive;
                case "2":
                    return System.IO.Ports.StopBits.Two;
                default:
                    throw new Exception("Invalid stop bits: " + sStopBits);
            }
        }

        /// <summary>
        /// Maps the text flow-control setting to Handshake; "Hardware" means RTS/CTS, and the
        /// combined option enables both RTS/CTS and XOn/XOff. Unknown text throws.
        /// </summary>
        private System.IO.Ports.Handshake ConvertToFlowControlEnum(string sFlowControl)
        {
            switch (sFlowControl)
            {
                case "None":
                    return System.IO.Ports.Handshake.None;
                case "XOn/XOff":
                    return System.IO.Ports.Handshake.XOnXOff;
                case "Hardware":
                    return System.IO.Ports.Handshake.RequestToSend;
                case "Hardware and XOn/XOff":
                    return System.IO.Ports.Handshake.RequestToSendXOnXOff;
                default:
                    throw new Exception("Invalid flow control: " + sFlowControl);
            }
        }

        /// <summary>
        /// Builds a namespace manager from the uuid/file pairs in the document text, giving each
        /// schema a prefix derived from its file path so XPath queries can address the nodes.
        /// </summary>
        private static XmlNamespaceManager ExtractSchemas(XmlDocument doc)
        {
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            string xml = doc.InnerXml;
            // The pattern needs a closing quote followed by a space right after the file path, so
            // a schema location that ends an attribute with a different separator is not picked
            // up.
            string pattern = "uuid:(?<uuid>[a-zA-Z0-9\\-]{1,}) file:///(?<file>[a-zA-Z0-9\\-\\/\\.\\:\\%]{1,})\" ";

            MatchCollection m = Regex.Matches(xml, pattern);
            foreach (Match n in m)
            {
                for (int i = 0; i < n.Groups["file"].Captures.Count; i++)
                {
                    string name = n.Groups["file"].Captures[i].Value;
                    // Keeps only the path after the last /Manager/ or /Modules/ segment (9
                    // characters each). For example ".../Modules/UE Params/Caps.xsd" becomes "UE
                    // Params/Caps.xsd".
                    if (name.Contains("/Manager/"))
                        name = name.Substring(name.LastIndexOf("/Manager/") + 9);
                    else if (name.Contains("/Modules/"))
                        name = name.Substring(name.LastIndexOf("/Modules/") + 9);

                    // Cuts at the first dot and turns slashes into dots and %20 into the
                    // XML-encoded space, so "UE%20Params/Caps.xsd" becomes the prefix
                    // "UE_x0020_Params.Caps". A name with no dot makes IndexOf return -1 and
                    // Substring throw.
                    name = name.Substring(0, name.IndexOf('.'));
                    name = name.Replace("/", ".").Replace("%20", "_x0020_");
                    // AddNamespace with a prefix that already exists replaces the earlier URI, so
                    // when two files reduce to the same prefix the last match wins.
                    nsm.AddNamespace(name, "uuid:" + n.Groups["uuid"].Captures[0].Value);
                }
            }
            return nsm;
        }
  
        /// <summary>
        /// Turns a dotted node name into a prefixed XPath using the same character escaping that
        /// the serialized element names use. For example "UE Capabilities.LTE" with schema "Caps"
        /// becomes "Caps:UE_x0020_Capabilities/Caps:LTE".
        /// </summary>
        private static string AdjustXPath(string xmlFullNodeName, string xmlPartSchemaName)
        {
            string schemaName = xmlPartSchemaName.Replace(" ", "_x0020_");
            string fullName = xmlFullNodeName.Replace(" ", "_x0020_").Replace("#", "_x0023_").Replace("/", "_x002F_");
            // Empty segments from leading, trailing or doubled dots are dropped, and an empty name
            // returns an empty path.
            string[] parts = fullName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            fullName = "";
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = schemaName + ":" + parts[i];
                fullName = fullName + (i > 0 ? "/" : "") + parts[i];
            }
            return fullName;
        }

        #region Protected Members
        #endregion

        #region Utilities Public APIs

        #region UMTS

        /// <summary>
        /// Gets the current UMTS call state.
        /// </summary>
        /// <param name="technology">[Out] Gets the current cell technology: WCDMA, GSM, or None.  
        /// If a voice call is active on WCDMA, this will report as WCDMA regardless of the data state.  
        /// If only a data call is active, technology will reflect the data bearer. (WCDMA, GSM, GPRS, or None).</param>
        /// <param name="isVoiceCallActive">[Out] Gets whether a voice call is in progress (active, ready, alerting, or ringing).</param>
        /// <param name="isDataCallActive">[Out] Gets whether a data call is in progress (active, or ready).</param>
        /// <param name="isVoiceCallInactive">[Out] Gets whether a voice call is inactive (deadlocked).</param>
        /// <param name="isDataCallInactive">[Out] Gets whether a data call is inactive (suspended).</param>
        /// <param name="isDataCallIdle">[Out] Gets whether a data call is idle.</param>
        public void GetUMTSCallState(out UMTS_TECHNOLOGIES_ENUM technology, out bool isVoiceCallActive, out bool isDataCallActive, out bool isVoiceCallInactive, out bool isDataCallInactive, out bool isDataCallIdle)
        {
            // Query refreshes the call-state snapshot; the properties read afterward reflect this
            // query only, and each overload issues its own query.
            m_DLSRef.SS.UMTS.CallState.Query();
            technology = m_DLSRef.SS.UMTS.CallState.Technology;
            isVoiceCallActive = m_DLSRef.SS.UMTS.CallState.VoiceCallActive;
            isDataCallActive = m_DLSRef.SS.UMTS.CallState.DataCallActive;
            isVoiceCallInactive = m_DLSRef.SS.UMTS.CallState.VoiceCallInactive;
            isDataCallInactive = m_DLSRef.SS.UMTS.CallState.DataCallInactive;
            isDataCallIdle = m_DLSRef.SS.UMTS.CallState.DataCallIdle;
        }

        /// <summary>
        /// Gets the current UMTS call state.  This call does not specify if, or how, a data call is active.
        /// </summary>
        /// <param name="technology">[Out] Gets the current cell technology: WCDMA, GSM, or None.  
        /// If a voice call is active on WCDMA, this will report as WCDMA regardless of the data state.  
        /// If only a data call is active, technology will reflect the data bearer. (WCDMA, GSM, GPRS, or None).</param>
        /// <param name="isVoiceCallActive">[Out] Gets whether a voice call is in progress (active, ready, alerting, or ringing).</param>
        /// <param name="isDataCallActive">[Out] Gets whether a data call is in progress (checks all data call states: active, ready, suspended, and ringing)</param>
        public void GetUMTSCallState(out UMTS_TECHNOLOGIES_ENUM technology, out bool isVoiceCallActive, out bool isDataCallActive)
        {
            m_DLSRef.SS.UMTS.CallState.Query();
            technology = m_DLSRef.SS.UMTS.CallState.Technology;
            isVoiceCallActive = m_DLSRef.SS.UMTS.CallState.VoiceCallActive;
            isDataCallActive = m_DLSRef.SS.UMTS.CallState.DataCallActive;
        }

        /// <summary>
        /// Gets the current UMTS call state.  This call does not specify the technology, nor does it specify if, or how, a data call is active.
        /// </summary>
        /// <param name="isVoiceCallActive">[Out] Gets whether a voice call is in progress (active, ready, alerting, or ringing).</param>
        /// <param name="isDataCallActive">[Out] Gets whether a data call is in progress (checks all data call states: active, ready, suspended, and ringing)</param>
        public void GetUMTSCallState(out bool isVoiceCallActive, out bool isDataCallActive)
        {
            m_DLSRef.SS.UMTS.CallState.Query();
            isVoiceCallActive = m_DLSRef.SS.UMTS.CallState.VoiceCallActive;
            isDataCallActive = m_DLSRef.SS.UMTS.CallState.DataCallActive;
        }

        /// <summary>
        /// Checks the current UMTS call state.  This call provides general case checks and specific voice/data checks.  All arguments, except technology, are required; if the technology is unknown, stipulate None.
        /// </summary>
        /// <param name="technology">Technology to check against.  Specify None to not check against technology.</param>
        /// <param name="umtsCallState">UMTS call state to check for.</param>
        /// <param name="umtsCallType">Types of UMTS calls to check for.</param>
        /// <param name="allowDataIdle">[Optional, default = false] Allow the data call state to also be in an idle state.</param>
        /// <returns>Returns whether the specified state has passed</returns>
        public bool GetUMTSCallState(UMTS_TECHNOLOGIES_ENUM technology, DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_STATES_ENUM umtsCallState, DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM umtsCallType, bool allowDataIdle = false)
        {
            // Reads the call state once and then evaluates voice and data separately; any half not
            // selected by the call type stays true and is ignored by the final switch.
            UMTS_TECHNOLOGIES_ENUM returnedTech;
            bool volatileVoiceIsActive;
            bool volatileDataIsActive;
            bool voiceIsInactive;
            bool dataIsInactive;
            bool dataIsIdle;

            // First, get the call state, and sort out the data
            GetUMTSCallState(out returnedTech, out volatileVoiceIsActive, out volatileDataIsActive, out voiceIsInactive, out dataIsInactive, out dataIsIdle);
            bool testvoice = true;
            bool testdata = true;

            // Sort out voice
            if (umtsCallType != DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_DATA)
            {
                // For CheckActive, voice passes only when active and, unless technology is None,
                // only when the reported technology matches. Any other state value checks the
                // inactive flag instead.
                if (umtsCallState == DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_STATES_ENUM.UMTS_CALL_STATE_ACTIVE)
                {
                    testvoice = volatileVoiceIsActive;
                    // Check if we should test for technology                    
                    if ((testvoice == true) && (technology != UMTS_TECHNOLOGIES_ENUM.None))
                    {
                        testvoice = (technology == returnedTech);
                    }
                }
                else
                {
                    testvoice = voiceIsInactive;
                }
            }

            // Sort out data
            if (umtsCallType != DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_VOICE)
            {
                if (umtsCallState == DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_STATES_ENUM.UMTS_CALL_STATE_ACTIVE)
                {
                    testdata = volatileDataIsActive;
                    // Check if we should test for technology
                    if ((testdata == true) && (technology != UMTS_TECHNOLOGIES_ENUM.None))
                    {
                        testdata = (technology == returnedTech);
                    }
                    // Depending on allowDataIdle, we should change our result state
                    if (allowDataIdle == false)
                    {
                        if (dataIsIdle)
                        {
                            testdata = false;
                        }
                    }
                }
                else
                {
                    testdata = dataIsInactive;
                }
            }

            // Ok, now we finalize the logic flow
            bool retState = false;

            switch (umtsCallType)
            {
                // Both requires voice and data to pass. Either requires one. Neither means both
                // checks failed, which is not the same as both calls being inactive.
                case DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_BOTH: // Both can survive as true
                    retState = (!testvoice) ? false : testdata;
                    break;
                case DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_EITHER: // Either can survive as true
                    retState = (testvoice) ? true : testdata;
                    break;
                case DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_VOICE:
                    retState = testvoice;
                    break;
                case DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_DATA:
                    retState = testdata;
                    break;
                case DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_NEITHER:
                    retState = ((!testvoice) && (!testdata));
                    break;
                // An unlisted call type returns false.
                default:
                    break;
            }

            return retState;
        }

        /// <summary>
        /// Checks the current UMTS call state.  This call provides general case checks and specific voice/data checks.  All arguments, except technology, are required; if the technology is unknown, stipulate None.
        /// </summary>
        /// <param name="technology">Technology to check against.  Specify None to not check against technology.</param>
        /// <param name="umtsCallState">UMTS call state to check for.</param>
        /// <param name="checkVoice">Check to see if you want to check a voice call.</param>
        /// <param name="checkData">Check to see if you want to check a data call.</param>
        /// <param name="passSingleCondition">Check for CheckForEither or CheckCallsForBoth.</param>
        /// <param name="allowDataIdle">[Optional, default = false] Allow the data call state to also be in an idle state.</param>
        /// <returns>returns whether the specified state has passed</returns>
        public bool GetUMTSCallState(UMTS_TECHNOLOGIES_ENUM technology, DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_STATES_ENUM umtsCallState, bool checkVoice, bool checkData, bool passSingleCondition, bool allowDataIdle = false)
        {
            // Picks the call type from the three flags; passSingleCondition matters only when both
            // voice and data are checked, and leaving both unchecked is rejected by throwing.
            DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM type = DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_BOTH;

            if ((checkVoice == true) && (checkData == true) && (passSingleCondition == true))
            {
                type = DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_EITHER;
            }
            else if ((checkVoice == true) && (checkData == true))
            {
                type = DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_BOTH;
            }
            else if (checkVoice == true)
            {
                type = DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_VOICE;
            }
            else if (checkData == true)
            {
                type = DevelopmentLibraryServices.SS.UMTS.CallState.UMTS_CALL_TYPES_ENUM.UMTS_CALL_TYPE_DATA;
            }
            else
            {
                throw new DLSWarning("GetUMTSCallState: Must specify to check voice, data, or both!");
            }


            // Call the internal
            return GetUMTSCallState(technology, umtsCallState, type, allowDataIdle);
        }

        #endregion

        /// <summary>
        /// Gets the WCDMA Call State block from DLS.
        /// </summary>
        /// <param name="callState">Call stae returned from the Query step.</param>
        /// <param name="callType"> Call State returned from the Query step.</param>
        public void GetWCDMACallState(ref DevelopmentLibraryServices.SS.UMTS.WCDMA.CallState.WCDMA_CALL_STATE_ENUM callState, ref DevelopmentLibraryServices.SS.UMTS.WCDMA.CallState.WCDMA_CALL_TYPE_ENUM callType)
        {
            m_DLSRef.SS.UMTS.WCDMA.CallState.Query();
            callState = m_DLSRef.SS.UMTS.WCDMA.CallState.WCDMACallState;
            callType = m_DLSRef.SS.UMTS.WCDMA.CallState.WCDMACallType;
        }

        /// <summary>
        /// Gets the WCDMA Call State block from DLS.
        /// </summary>
        /// <param name="callState">Call stae returned from the Query step.</param>
        public void GetWCDMACallState(ref DevelopmentLibraryServices.SS.UMTS.WCDMA.CallState.WCDMA_CALL_STATE_ENUM callState)
        {
            m_DLSRef.SS.UMTS.WCDMA.CallState.Query();
            callState = m_DLSRef.SS.UMTS.WCDMA.CallState.WCDMACallState;
        }

        /// <summary>
        /// To indicate the CallDrop to UTS
        /// </summary>
        public void IndicateCallDrop()
        {
            // Resets the DTX/DRX tracking so that the next activation is treated as a first-time
            // activation with both DTX and DRX off.
            m_DLSRef.SS.UMTS.WCDMA.SetupDTXDRX.FirstTimeDtxDrxAct = true;
            m_DLSRef.SS.UMTS.WCDMA.SetupDTXDRX.DTXState = false;
            m_DLSRef.SS.UMTS.WCDMA.SetupDTXDRX.DRXState = false;

        }

        /// <summary>
        /// Gets the WCDMA Call State block from DLS.
        /// </summary>
        /// <param name="callType">Call State returned from the Query step.</param>
        public void GetWCDMACallState(ref DevelopmentLibraryServices.SS.UMTS.WCDMA.CallState.WCDMA_CALL_TYPE_ENUM callType)
        {
            m_DLSRef.SS.UMTS.WCDMA.CallState.Query();
            callType = m_DLSRef.SS.UMTS.WCDMA.CallState.WCDMACallType;
        }

        /// <summary>
        /// Get GSM Call State
        /// </summary>
        /// <param name="callState">Call State Returns the call State of the UE</param>
        public void GetGSMCallState(ref DevelopmentLibraryServices.SS.UMTS.GSM.CallState.GSM_CALL_STATE_ENUM callState)
        {
            this.m_DLSRef.SS.UMTS.GSM.CallState.Query();
            callState = this.m_DLSRef.SS.UMTS.GSM.CallState.GSMCallState;
        }

        #region API Exposed for DLS group

        /// <summary>
        /// API to configure inactive rab with active rab parameters
        /// </summary>
        /// <returns>Feature status</returns>
        public DLSResultEnum ConfigureInactiveRAB()
        {
            DLSResultEnum status = DLSResultEnum.Fail;
            try
            {
                //implementation to configure inactive RAB
                m_DLSRef.SS.UMTS.WCDMA.AlternatePSRABRef.ConfigureAlternateRAB((PSRABParameters.UL_DATA_RATE_ENUM)m_DLSRef.SS.UMTS.WCDMA.AlternatePSRABRef.ULDataRate,
                    (PSRABParameters.DL_DATA_RATE_ENUM)m_DLSRef.SS.UMTS.WCDMA.AlternatePSRABRef.DLDataRate);
                status = DLSResultEnum.Pass;
            }
            catch (Exception err)
            {
                //handle exception
                throw new DLSError("Error in configuring inactive rab with active rab parameters",err);
            }
            return status;
        }

        /// <summary>
        /// API to set DL Data Rate as HSDPA
        /// </summary>
        /// <param name="DLDataRate">DLDataRate is DL DATA RATE </param>
        /// <returns>Feature status</returns>
        public DLSResultEnum SetDLDataRate(PSRABParameters.DL_DATA_RATE_ENUM DLDataRate)
        {
            DLSResultEnum status = DLSResultEnum.Fail;
            try
            {//implementation to set DL Data Rate as HSDPA
                m_DLSRef.SS.UMTS.WCDMA.PSRABParameterMgrRef.DLDataRate = DLDataRate;
                //SetDirtyBits(false) indicates the RAB Modification should happen this call itself
                m_DLSRef.SS.UMTS.WCDMA.PSRABParameterMgrRef.SetDirtyBits(false);
                status = DLSResultEnum.Pass;
            }
            catch (Exception err)
            {
                //handle exception
                throw new DLSError("Error in setting DL Data Rate as HSDPA",err);
            }
            // Only Pass is ever returned; a failure surfaces as a DLSError instead.
            return status;
        }

        
        /// <summary>
        /// Connects to the UTS (or API2Server) specified in the board configuration file.
        /// You must specify both Host and Channel.
        /// </summary>
        public void ConnectToUTS()
        {
            ((DevelopmentLibraryServices.Instruments.CAirAccessHS)m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.AIRACCESS]).m_AAHSUTSUtilities.ConnectToUTS();
        }

        /// <summary>
        /// Disconnects to the UTS.
        /// </summary>
        public void DisconnectFromUTS()
        {
            ((DevelopmentLibraryServices.Instruments.CAirAccessHS)m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.AIRACCESS]).m_AAHSUTSUtilities.DisconnectFromUTS();
        }

        /// <summary>
        /// To convert fn to systime
        /// </summary>
        /// <param name="cellNo"> cell Number</param>
        /// <param name="StartFN">Frame Number</param>
        /// <param name="MsgDirection">Message Direction</param>
        /// <param name="tick">system tick</param>
        /// <param name="rollOver">rollOver</param>
        public void ConvertFNToSysTime(WCDMACell cellNo, int StartFN, int MsgDirection, ref uint tick, ref uint rollOver)
        {
            // The cell enum value is used both as the index into the cell array and as the cell
            // number passed down, so the enum values must match the array positions.
            m_DLSRef.SS.UMTS.WCDMA.Cell[(int) cellNo].ConvertFNToSysTime((int)cellNo, StartFN, MsgDirection, ref tick, ref rollOver);
        }


        /// <summary>
        /// Same conversion for GSM cells; the enum value again serves as both array index and cell
        /// number.
        /// </summary>
        public void ConvertGSMFNToSysTime(GSMCell cellNo, int StartFN, int MsgDirection, ref uint tick, ref uint rollOver)
        {
            m_DLSRef.SS.UMTS.GSM.Cell[(int)cellNo].ConvertFNToSysTime((int)cellNo, StartFN, MsgDirection, ref tick, ref rollOver);
        }

        /// <summary>
        /// To provide Measurement Control Event 1X parameters
        /// </summary>
        /// <param name="measType">Measurement Type </param>
        /// <param name="filterCoefficient"> filter Coefficient</param>
        public void ProvideMeasurementControlEvent1XParameters(SS.UMTS.WCDMA.MeasurementControl.measurementTypesFdd measType,
                                                               int filterCoefficient)
        {
            // Builds the struct locally and assigns it whole, so both fields are replaced
            // together.
            SS.UMTS.WCDMA.MeasurementControl.event1X_type event1x;
            event1x.filterCoeff = filterCoefficient;
            event1x.meas_type = measType;
            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1X = event1x;
        }



        /// <summary>
        /// To Provide Measurement Control Event1a params
        /// </summary>
        /// <param name="tc2">triggering Conditions</param>
        /// <param name="reporting_range">Range for Reporting Range Constant</param>
        /// <param name="w">Weighting of CPICH Ec/Io</param>
        /// <param name="hysteresis">Amount by which the CPICH Ec/Io level must exceed the threshold <br>
        /// for the event to be triggered</br>s</param>
        /// <param name="reporting_deactivation_threshold">Deactivation Threshold for one reporting criteria</param>
        /// <param name="time_to_trigger">Time during which specific criteria for the event needs to be met in order to trigger a measurement report</param>
        /// <param name="reporting_amount"> Number of Cell to be reported</param>
        /// <param name="reporting_interval"> Periodical Reporting Interval</param>
        public void ProvideMeasurementControlEvent1aParameters(SS.UMTS.WCDMA.MeasurementControl.triggeringConditions2 tc2, 
                                                                double reporting_range, double w, double hysteresis,
                                                                int reporting_deactivation_threshold,
                                                                SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger, 
                                                                SS.UMTS.WCDMA.MeasurementControl.reportingAmount reporting_amount, 
                                                                SS.UMTS.WCDMA.MeasurementControl.reportingInterval reporting_interval)
        {
            // All eight fields are set before the assignment because C# requires a local struct to
            // be fully assigned before it is used; a new field in event1a_type must be set here as
            // well.
            SS.UMTS.WCDMA.MeasurementControl.event1a_type event1a;
            event1a.hysteresis = hysteresis;
            event1a.reporting_amount = reporting_amount;
            event1a.reporting_deactivation_threshold = reporting_deactivation_threshold;
            event1a.reporting_interval = reporting_interval;
            event1a.reporting_range = reporting_range;
            event1a.tc2 = tc2;
            event1a.time_to_trigger = time_to_trigger;
            event1a.w = w;
            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1a = event1a;
        }
        

        #endregion
        #endregion

    }

}
