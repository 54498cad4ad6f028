/*
 * Maps enum selectors to objects reached through m_DLSRef.SS.UMTS (per-cell WCDMA RLC and MAC
 * members, NAS, WCDMA and GSM members) and returns them as plain object; a selector without a case
 * throws. The nested ImportForm reads an XML file and builds a namespace manager from uuid/file
 * pairs found in its raw text. It selects elements by a dotted path, then walks each element by
 * reflection, matching element names to field names and writing parsed text into a caller-supplied
 * object, creating arrays and nested objects along the way. ImportSubValue and AssignValue share
 * the counters nSibiling, nChild, arrayPosition, name and nName, so results depend on the order in
 * which they run. UE_UEInterface and UE_UECapabilities are serializable trees of default-valued
 * fields whose names follow the underscore form that ImportSubValue matches.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.Diagnostics;


namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities: Miroria.TestManager.IInstrument
    {
        /// <summary>
        /// CellNdx is one-based and is turned into a zero-based index into Cell, so CellNdx 3 reads
        /// Cell[2]. The member comes back as object, and the caller casts it to the type it
        /// expects.
        /// </summary>
        public object GetSys_UMTS_WCDMA_Cell_RLC_API_Object(int CellNdx, UMTSWCDMACELLRLCAPIObjectEnum APIEnum)
        {
            object retVal = null;

            // The range check runs before any indexing, so 0 or 7 raise a general Exception with
            // this message rather than an index error from the Cell collection.
            if ((CellNdx < 1) || (CellNdx > 6))
                throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_WCDMA_Cell_RLC_API_Object()[1...MAX_WCDMA_CELLS]");
            // Only the two listed selectors have a case; any other value reaches default and
            // throws, so the initial null is never returned.
            switch (APIEnum)
            {
                case UMTSWCDMACELLRLCAPIObjectEnum.AM_PARAMETERS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RLC.AMParameters;
                    break;
                case UMTSWCDMACELLRLCAPIObjectEnum.CIPHER_PARAMETERS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RLC.CipheringParameters;
                    break;
                default:
                    throw new Exception("Invalid UMTSWCDMACELLRLCAPIObjectEnum specified for GetSys_UMTS_WCDMA_Cell_RLC_API_Object ");
            }
            return retVal;
        }
        /// <summary>
        /// Same one-based cell check and zero-based indexing as the RLC getter, with twelve
        /// selectors mapped onto members of the cell's MAC object. MAC_ENTITY returns
        /// MACehsConfiguration, so a selector name does not always match the member name.
        /// </summary>
        public object GetSys_UMTS_WCDMA_Cell_MAC_API_Object(int CellNdx, UMTSWCDMACELLMACAPIObjectEnum APIEnum)
        {
            object retVal = null;

            if ((CellNdx < 1) || (CellNdx > 6))
                throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_WCDMA_Cell_MAC_API_Object()[1...MAX_WCDMA_CELLS]");
             switch (APIEnum)
            {
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_ENTITY:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.MACehsConfiguration;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_TRANSPORT_BLKSIZE_SELECTION:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureTBSSelectionMethod;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_CQITOTFRC_MAPPING:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureCQItoTFRCMapping;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_SCHEDULER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.MAChsScheduler;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_HARQ_MEMORY:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.MAChsHARQMemory;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_HARQ_RETRANSMISSION:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.MAChsHARQRetransmissions;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_REPETITION_FACTORS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.MAChsRepetitionFactors;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_AGCH_CUSTOMPATTERN:
                   retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureAGCHCustomPattern;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_RGCH_CUSTOMPATTERN:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureRGCHCustomPattern;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_HICH_CUSTOMPATTERN:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureHICHCustomPattern;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MACe_SCHEDULER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureMACeScheduler;
                    break;
                case UMTSWCDMACELLMACAPIObjectEnum.MAC_ETFCI_PO_MAP:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].MAC.ConfigureETFCIPowerOffsetMap;
                    break;
                default:
                    throw new Exception("Invalid UMTSWCDMACELLRLCAPIObjectEnum specified for GetSys_UMTS_WCDMA_Cell_MAC_API_Object ");

            }
            
            return retVal;
        }
       
        /// <summary>
        /// Selects one of three NAS members. This getter and the WCDMA and GSM getters below throw
        /// DLSError for an unmapped selector, while the two cell getters throw a plain Exception,
        /// so handlers must catch both types.
        /// </summary>
        public object GetSys_NAS_API_Object(NASAPIObjectEnum APIEnum)
        {
            object retVal=null;
            switch(APIEnum)
            {
                case NASAPIObjectEnum.NASQueue:
                    retVal = m_DLSRef.SS.UMTS.NAS.NASQueue;
                    break;
                case NASAPIObjectEnum.INSERT_NAS_MESSAGE:
                    retVal = m_DLSRef.SS.UMTS.NAS.InsertNASMessage;
                    break;
                case NASAPIObjectEnum.INSERT_SMS_MESSAGE:
                    retVal = m_DLSRef.SS.UMTS.NAS.InsertSMSMessage;
                    break;
                default:
                    throw new DLSError("Invalid NASAPIObjectEnum specified for GetSys_NAS_API_Object");
            }
            return retVal;
        }
        /// <summary>
        /// Takes no cell index and reads members of the WCDMA object itself, nineteen selectors in
        /// all. Some spellings differ between selector and member (RRCSIGNALLINGQUEUE returns
        /// RRCSignalingQueue), so search for both when tracing a selector.
        /// </summary>
        public object GetSys_WCDMA_API_Object(WCDMAAPIObjectEnum APIEnum)
        {
            object retVal = null;
            switch (APIEnum)
            {
                case WCDMAAPIObjectEnum.CALL_STATE:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.CallState;
                    break;
                case WCDMAAPIObjectEnum.ENABLE_COMPRESSED_MODE:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.EnableCompressedMode;
                    break;
                case WCDMAAPIObjectEnum.DISABLE_COMPRESSED_MODE:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.DisableCompressedMode;
                    break;
                case WCDMAAPIObjectEnum.MACESTATISTICS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.MACeStatistics;
                    break;
                case WCDMAAPIObjectEnum.MACHSSTATISTICS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.MAChsStatistics;
                    break;
                case WCDMAAPIObjectEnum.INITIATE3GHARDHANDOVER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Initiate3GHardHandover;
                    break;                
                case WCDMAAPIObjectEnum.ACTIVESET:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.ActiveSet;
                    break;
                case WCDMAAPIObjectEnum.RRCSIGNALLINGQUEUE:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.RRCSignalingQueue;
                    break;
                case WCDMAAPIObjectEnum.MEASUREMENT_CONTROL:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.MeasurementControl;
                    break;
                case WCDMAAPIObjectEnum.HSPA_ACTIVE_CELL:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.HspaActiveCell;
                    break;
                case WCDMAAPIObjectEnum.HSPA_CATEGORY:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.HspaCategory;
                    break;
                case WCDMAAPIObjectEnum.INITIATE3GTO2GINTERRATHANDOVER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Initiate3Gto2GInterRATHandover;
                    break;
                case WCDMAAPIObjectEnum.REMOVE_CELL_FROM_SOFT_HANDOVER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.RemoveCellfromSoftHandover;
                    break;
                case WCDMAAPIObjectEnum.INITIATE_3G_HS_SERVING_CELL_CHANGE:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.Initiate3GHSServingCellChange;
                    break;
                case WCDMAAPIObjectEnum.ADD_CELL_TO_SOFT_HANDOVER:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.AddCelltoSoftHandover;
                    break;
                case WCDMAAPIObjectEnum.SETUP_DTX_DRX:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.SetupDTXDRX;
                    break;
                case WCDMAAPIObjectEnum.CONFIGURE_SCRI_TRANSITION_PARAMETERS:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.ConfigureSCRITransitionParameters;
                    break;
                case WCDMAAPIObjectEnum.CONFIGURE_CN_DRX_CYCLE_LENGTH:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.ConfigureCNDRXCycleLength;
                    break;
                case WCDMAAPIObjectEnum.CONFIGURE_UTRAN_DRX_CYCLE_LENGTH:
                    retVal = m_DLSRef.SS.UMTS.WCDMA.ConfigureUTRANDRXCycleLength;
                    break;
                default:
                    throw new DLSError("Invalid WCDMAAPIObjectEnum specified for GetSys_WCDMA_API_Object");
            }
            return retVal;

        }
        /// <summary>
        /// Six selectors map to members of SS.UMTS.GSM; the same pattern applies as in the WCDMA
        /// getter.
        /// </summary>
        public object GetSys_GSM_API_Object(GSMAPIObjectEnum APIEnum)
        {
            object retVal = null;
            switch (APIEnum)
            {
                case GSMAPIObjectEnum.CALL_STATE:
                    retVal = m_DLSRef.SS.UMTS.GSM.CallState;
                    break;
                case GSMAPIObjectEnum.ACTIVESET:
                    retVal = m_DLSRef.SS.UMTS.GSM.ActiveSet;
                    break;
                case GSMAPIObjectEnum.INITIATE_2G_HARD_HANDOVER:
                    retVal = m_DLSRef.SS.UMTS.GSM.Initiate2GHardHandover;
                    break;
                case GSMAPIObjectEnum.GERAN_RR_QUEUE:
                    retVal = m_DLSRef.SS.UMTS.GSM.GeranRRQueue;
                    break;
                case GSMAPIObjectEnum.RR_EVENT_QUEUE:
                    retVal = m_DLSRef.SS.UMTS.GSM.RREventsQueue;
                    break;
                case GSMAPIObjectEnum.INITIATE_2GTO3G_INTERRAT_HANDOVER:
                    retVal = m_DLSRef.SS.UMTS.GSM.Initiate2Gto3GInterRATHandover;
                    break;
                default:
                    throw new DLSError("Invalid GSMAPIObjectEnum specified for GetSys_GSM_API_Object");
            }
            return retVal;
        }

        /// <summary>
        /// Fills an existing object from one XML file. Each ImportValues call rereads the file and
        /// then walks the matching elements by reflection. Instances hold traversal state between
        /// calls, so they should not be shared by concurrent imports.
        /// </summary>
        public class ImportForm
        {
            /// <summary>
            /// Fixed at construction and reopened on every ImportValues call, so edits to the file
            /// between calls are picked up.
            /// </summary>
            private string xmlFileName;
            /// <summary>
            /// Replaced on each ExportLatestValues call; the returned nodes belong to the latest
            /// document.
            /// </summary>
            private XmlDocument xmlDoc = null;
            /// <summary>
            /// Rebuilt on each load; ExtractSchemas writes into it, so it must exist before that
            /// call.
            /// </summary>
            XmlNamespaceManager nsmgr;
            /// <summary>
            /// Number of consecutive siblings sharing the array element's name, counting the
            /// element itself; AssignValue uses it to size the array.
            /// </summary>
            private int nSibiling = 0;
            /// <summary>
            /// Number of children that make up array items; together with nSibiling it decides the
            /// array length as their maximum.
            /// </summary>
            private int nChild = 0;
            /// <summary>
            /// Next slot that AssignValue's array branch writes to; it is incremented after each
            /// write.
            /// </summary>
            private int arrayPosition;
            /// <summary>
            /// Name of the element currently being imported; it is the key into nName and is
            /// restored after each recursion.
            /// </summary>
            private string name;
            /// <summary>
            /// Maps an element name to the next free array slot, so that ImportSubValue can find
            /// the slot AssignValue has just written.
            /// </summary>
            private Hashtable nName = new Hashtable();
            /// <summary>
            /// Only stores the path; nothing is read until ImportValues runs.
            /// </summary>
            public ImportForm(string xmlFileName)
            {
                this.xmlFileName = xmlFileName;
            }

            private void ExtractSchemas(ref string xmlFileData)
            {
                // A pair matches only when its path is followed directly by a double quote and
                // contains no spaces. Within one attribute that lists several pairs separated by
                // spaces, only the last pair is captured.
                string xpath = @"uuid:(?<uuid>[a-zA-Z0-9\-]{1,}) file:///(?<file>[a-zA-Z0-9\-\/\.\:\%]{1,})""";
                MatchCollection matchc = Regex.Matches(xmlFileData, xpath);
                foreach (Match match in matchc)
                {
                    // Each Match holds one capture per group, so index i lines up the uuid capture
                    // with its file capture.
                    for (int i = 0; i < match.Groups["file"].Captures.Count; i++)
                    {
                        string tmpuri = match.Groups["file"].Captures[i].Value;
                        if (tmpuri.Contains("/Manager/"))
                            tmpuri = tmpuri.Substring(tmpuri.LastIndexOf("/Manager/") + 9); // 9 chars
                        else if (tmpuri.Contains("/Modules/"))
                            tmpuri = tmpuri.Substring(tmpuri.LastIndexOf("/Modules/") + 9);    // 9 chars

                        tmpuri = tmpuri.Substring(0, tmpuri.IndexOf('.'));
                        tmpuri = tmpuri.Replace("/", ".").Replace("%20", "_x0020_");
                        nsmgr.AddNamespace(tmpuri, "uuid:" + match.Groups["uuid"].Captures[i].Value);
                    }
                }

            }
            /// <summary>
            /// Despite the name, this loads rather than exports. It reads the file as text, may
            /// attempt schema validation, parses the text into xmlDoc, sets up nsmgr, and returns
            /// the elements selected by the dotted path, or null when no query succeeds.
            /// </summary>
            private XmlNodeList ExportLatestValues(string xmlFileName, string xmlPartSchemaName, string xmlFullNodeName)
            {
                // A missing file raises FileNotFoundException before any parsing, and ImportValues
                // lets it propagate to the caller.
                if (!File.Exists(xmlFileName))
                {
                    string msgN = "Could not find File: " + xmlFileName;
                    throw new FileNotFoundException(msgN);
                }

                FileStream myStream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);
                StreamReader myStreamReader = new StreamReader(myStream);
                // The whole text is kept in memory because it is used three times: for validation,
                // for the main parse and for the regex scan of schema pairs.
                string xmlFileData = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myStream.Close();

                // Validation is attempted only when the text mentions schemaLocation. The
                // validated document is not used afterwards, and an exception from this pass does
                // not stop the import.
                if (xmlFileData.IndexOf("schemaLocation") != -1)
                {
                    //Load XML file to validate with schema
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        XmlReaderSettings set = new XmlReaderSettings();
                        set.ValidationType = ValidationType.Schema;
                        // ProcessSchemaLocation lets the validating reader load schemas named by
                        // the document's own schemaLocation hints; warnings are reported as well
                        // as errors.
                        set.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessSchemaLocation;
                        set.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;

                        TextReader tr = new StringReader(xmlFileData);
                        XmlReader rd = XmlReader.Create(tr, set);

                        doc.Load(rd);

                        tr.Close();
                        rd.Close();
                    }
                    catch (Exception)
                    {
                    }
                }

                xmlDoc = new XmlDocument();
                // With no resolver, the main load fetches no external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlFileData);

                // The manager shares xmlDoc's name table, which lets SelectNodes resolve prefixes
                // through it.
                nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);

                nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                // Must run after nsmgr is created, because it adds to that manager.
                ExtractSchemas(ref xmlFileData);        //re-populate uuid namespace, since SelectNodes would lose them otherwise.


                // Spaces in names are written as _x0020_, which is how they appear in the element
                // names of the file.
                string nn = xmlPartSchemaName.Replace(" ", "_x0020_");
                string node = xmlFullNodeName.Replace(" ", "_x0020_");
                // Example: schema "Cell Setup" and path "Radio.Power Level" give the XPath
                // "//Cell_x0020_Setup:Radio/Cell_x0020_Setup:Power_x0020_Level".
                // RemoveEmptyEntries drops the empty parts left by doubled or leading dots.
                string[] nodeArr = node.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                node = "";

                for (int i = 0; i < nodeArr.Length; i++)
                {
                    nodeArr[i] = nn + ":" + nodeArr[i];
                    node += (i > 0 ? "/" : "") + nodeArr[i];
                }


                XmlNodeList nodesList = null;
                try
                {
                    // Throws when the prefix was never registered in nsmgr, for example when no
                    // uuid/file pair produced that schema name.
                    nodesList = xmlDoc.SelectNodes("//" + node, nsmgr);
                }
                catch
                {
                    try
                    {
                        // The fallback drops prefixes and searches descendants of the document
                        // node, so it can only match elements that have no namespace. If this also
                        // fails, nodesList stays null.
                        node = xmlFullNodeName.Replace(" ", "_x0020_").Replace(".", "/");
                        nodesList = xmlDoc.SelectNodes("descendant::" + node);
                    }
                    catch { }
                }

                return nodesList;
            }


            


            /// <summary>
            /// Public entry point. propValue must not be null, because ImportSubValue calls GetType
            /// on it. Every matching element is imported into the same propValue, so a later match
            /// overwrites fields set by an earlier one.
            /// </summary>
            public void ImportValues(string propSchema, string propPath, Object propValue)
            {
                XmlNodeList nodes = ExportLatestValues(xmlFileName, propSchema, propPath);
                // No file match, a failed query or an empty result leaves propValue unchanged.
                if (nodes == null || nodes.Count == 0) return;
                foreach (XmlNode nd in nodes)
                {
                    ImportSubValue(nd, propValue);
                }

            }


            /// <summary>
            /// Recursive walk. A child element whose name equals a field of obj gets that field set
            /// from its inner text, and then its children are imported into the field's value.
            /// Array fields are sized and filled through AssignValue using the shared counters. An
            /// element that matches no field is passed through, and its children are tried against
            /// the same obj.
            /// </summary>
            private void ImportSubValue(XmlNode node, Object obj)
            {
                // Text and comment nodes carry no field name; their content is already read
                // through the parent's InnerText.
                if (node.Name == "#text" || node.Name == "#comment") return;
                // Records the current element so AssignValue and the array branch can key nName by
                // it.
                name = node.Name;

                bool ok = false;

                // Static and non-public fields are included, so private fields such as
                // Measurement_Capability_FDD below can be filled too.
                FieldInfo[] fis = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                // The array branch below is reached only when the type reports no fields.
                if (fis != null && fis.Length != 0)
                {
                    for (int i = 0; i < fis.Length; i++)
                    {
                        // Only _x0020_ is rewritten, so the element Radio_x0020_Band matches the
                        // field Radio_Band, while GSM_x002F_GPRS must match a field spelled
                        // exactly that way.
                        if (fis[i].Name == node.Name.Replace("_x0020_", "_"))
                        {
                            if (fis[i].FieldType.IsArray)
                            {
                                // Resets the counters that AssignValue reads, and starts this
                                // element's slot position at zero.
                                nSibiling = 0;
                                nChild = 0;
                                arrayPosition = 0;
                                nName[node.Name] = arrayPosition;

                                //count the siblings that have the same name as node.
                                XmlNode nd1 = node;
                                // The count includes node itself, so it is at least 1. Three
                                // consecutive <Item> elements give 3; the first differently named
                                // sibling ends the count.
                                while (nd1 != null && nd1.Name == node.Name)
                                {
                                    DLSLogging.Trace("nd1.Name, node.Name", nd1.Name, node.Name);
                                    nd1 = nd1.NextSibling;
                                    nSibiling++;
                                }

                                //count the children named like the array's element type.
                                foreach (XmlNode child in node.ChildNodes)
                                {
                                    // Children count as array items only if they are named exactly
                                    // after the element type, for example
                                    // Measurement_Capability_FDD_Type.
                                    if ((child.Name.Replace("_x0020_", "_")) == (fis[i].FieldType.GetElementType().Name))
                                        nChild++;
                                }

                                // A single element whose children are the field values of every
                                // item, laid out flat. Its children are grouped by the number of
                                // fields in the element type.
                                if (nSibiling == 1 && nChild == 0)
                                {
                                    //array where children is not the array.
                                    FieldInfo[] ffis = fis[i].FieldType.GetElementType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                                    // Integer division, so leftover children are ignored. Example:
                                    // an element type with four fields and 8 children gives nChild
                                    // 2, and item chd, field j reads child chd*4+j. The element
                                    // type must have at least one field.
                                    nChild = node.ChildNodes.Count / ffis.Length;
                                    //assign the array itself
                                    AssignValue(ref fis[i], ref obj, "");

                                    //the array changes objects, need to call again the same function to retrive the new array
                                    ok = true;
                                    // The field is reread because AssignValue may have put a new
                                    // array into it.
                                    object oneOfAry = fis[i].GetValue(obj);
                                    for (int chd = 0; chd < nChild; chd++)
                                    {
                                        FieldInfo _FieldInfo = null;

                                        // With a null FieldInfo and an array target, AssignValue
                                        // takes its array branch: it creates one element, writes
                                        // it at arrayPosition and advances it. Since arrayPosition
                                        // started at 0, call chd fills slot chd, which the next
                                        // line reads.
                                        AssignValue(ref _FieldInfo, ref oneOfAry, "");
                                        object childOneOfAry = ((Array)oneOfAry).GetValue(chd);

                                        for (int j = 0; j < ffis.Length; j++)
                                        {
                                            // Fields named PDN or Service are treated as nested
                                            // objects: child chd is imported into the item by
                                            // recursion instead of being read as text.
                                            if (ffis[j].Name == "PDN" || ffis[j].Name == "Service")
                                            {
                                                //assign the sub object.
                                                ImportSubValue(node.ChildNodes[chd], childOneOfAry);
                                            }
                                            else
                                            {

                                                // assign the values
                                                AssignValue(ref ffis[j], ref childOneOfAry, node.ChildNodes[chd * ffis.Length + j].InnerText);
                                            }
                                        }
                                    }
                                    // Skips the generic assignment below and moves on to the next
                                    // field; ok is already set, so the pass-through step does not
                                    // run.
                                    continue;
                                }
                            }


                            {
                                //assign the value
                                AssignValue(ref fis[i], ref obj, node.InnerText);
                                // Non-array fields and array fields that do not fit the flat
                                // layout both arrive here. For an array field, AssignValue only
                                // sizes it, and the recursion below sends the children into the
                                // array branch.
                                ok = true;

                                //go deeper
                                object o = fis[i].GetValue(obj);
                                // Null when AssignValue could not create a value, for example for
                                // a type without a public constructor; the children are then
                                // skipped.
                                if (o != null)
                                {
                                    for (int j = 0; j < node.ChildNodes.Count; j++)
                                        ImportSubValue(node.ChildNodes[j], o);
                                    // Recursion overwrites name, so it is restored to this element
                                    // for later nName lookups.
                                    name = node.Name;
                                }
                            }
                        }
                    }
                }
                else if (obj != null && obj is System.Array)
                {
                    // The element must be named after the array's element type, for example
                    // <Measurement_Capability_FDD_Type> inside that array field.
                    if (obj.GetType().GetElementType().Name == node.Name.Replace("_x0020_", "_"))
                    {
                        FieldInfo fii = null;

                        // Writes a new item at arrayPosition and stores the next position under
                        // nName[name], where name is this element's name.
                        AssignValue(ref fii, ref obj, node.InnerText);
                        ok = true;

                        //go deeper
                        Object[] objs = ((object[])obj);
                        // Reads back the position stored just above, so position minus one is the
                        // slot just written. Example: position 0 is written, the position becomes
                        // 1, and objs[0] is filled next. The cast to object[] needs an array of
                        // reference-type elements.
                        arrayPosition = (int)(nName[name]);
                        object o = objs[arrayPosition - 1];
                        if (o != null)
                        {
                            for (int j = 0; j < node.ChildNodes.Count; j++)
                                ImportSubValue(node.ChildNodes[j], o);
                            name = node.Name;
                        }

                    }
                }

                if (!ok)
                {
                    //in case names do not match, go deeper anyway
                    foreach (XmlNode nd in node.ChildNodes) ImportSubValue(nd, obj);
                    // Restored after the pass-through because the children overwrite name.
                    name = node.Name;
                }

            }




            /// <summary>
            /// Chooses among three cases. If obj is an array, a new element is created from val and
            /// stored at arrayPosition. If fi's field is an array, the field is made to hold an
            /// array of length max(nSibiling, nChild), and val is written into it when there are no
            /// item children. Otherwise the field is set from val by copy, Parse or Enum.Parse, or
            /// by construction when it is still null.
            /// </summary>
            private void AssignValue(ref FieldInfo fi, ref Object obj, string val)
            {
                // A null target is ignored silently, so callers can pass unset values down without
                // a check.
                if (obj == null) return;
                try
                {
                    Type type;
                    Object newObj;
                    MethodInfo method;

                    if (obj is System.Array)
                    {
                        //integrate arrays
                        type = obj.GetType().GetElementType();
                        newObj = null;
                        // Strings are taken verbatim, including empty text.
                        if (type.Equals(typeof(System.String)))
                        {
                            newObj = val;
                        }
                        else
                        {
                            // Uses a public static Parse(string) when the type has one, so "3"
                            // becomes 3 for int and "true" becomes true for bool.
                            method = type.GetMethod("Parse", new Type[] { typeof(string) });
                            ConstructorInfo[] cons = type.GetConstructors();
                            if (method != null)
                            {
                                // Parse is static, so the target is null. A parse failure surfaces
                                // as TargetInvocationException and ends in the catch below, and
                                // the slot is not written.
                                newObj = method.Invoke(null, new object[] { val });
                            }
                            else if (type.IsEnum)
                            {
                                // Enum.Parse matches case-sensitively here: "Manual" gives Manual,
                                // and "manual" throws.
                                newObj = Enum.Parse(type, val);
                            }
                            else if (cons != null && cons.Length != 0)
                            {
                                // GetConstructors returns public instance constructors. Invoking
                                // the first one with no arguments only works if it is
                                // parameterless.
                                newObj = cons[0].Invoke(null);
                            }
                        }
                        ((Array)obj).SetValue(newObj, arrayPosition++);
                        // Stores the advanced position under the current element name. Example:
                        // writing slot 2 leaves arrayPosition 3, and nName[name] becomes 3.
                        nName[name] = arrayPosition;
                    }
                    else if (fi.FieldType.IsArray)
                    {
                        newObj = fi.GetValue(obj);
                        // The array is rebuilt only if it is missing or has the wrong length, so
                        // an array already of the right length keeps its earlier entries. Example:
                        // 3 siblings and 0 children give length 3.
                        if (newObj == null || ((Array)newObj).GetLength(0) != Math.Max(nSibiling, nChild))
                        {
                            ConstructorInfo[] cons = fi.FieldType.GetConstructors();
                            if (cons != null && cons.Length != 0)
                            {
                                // Array types expose a public constructor that takes the length,
                                // which creates an array of default elements.
                                newObj = cons[0].Invoke(new object[] { Math.Max(nSibiling, nChild) });
                                fi.SetValue(obj, newObj);
                            }
                        }

                        if (nChild == 0) //No further childnode
                        {
                            FieldInfo _FieldInfo = null;
                            // Writes val at the current arrayPosition through the array branch
                            // above.
                            AssignValue(ref _FieldInfo, ref newObj, val);
                        }
                    }
                    else
                    {
                        type = fi.FieldType;
                        // The current value is kept so the constructor path runs only when the
                        // field is null. Example: LTE.Security_Information starts null, so an
                        // import creates it with its implicit parameterless constructor.
                        newObj = fi.GetValue(obj);
                        if (type.Equals(typeof(System.String)))
                        {
                            newObj = val;
                        }
                        else
                        {
                            method = type.GetMethod("Parse", new Type[] { typeof(string) });
                            ConstructorInfo[] cons = type.GetConstructors();
                            if (method != null)
                            {
                                newObj = method.Invoke(null, new object[] { val });
                            }
                            else
                           if (type.IsEnum)
                            {
                                newObj = Enum.Parse(type, val);
                            }
                            else
                            if (newObj == null)
                            {
                                if (cons != null && cons.Length != 0)
                                {
                                    newObj = cons[0].Invoke(null);
                                }
                            }
                        }
                        // Writes back even when newObj is the unchanged current value.
                        fi.SetValue(obj, newObj);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and not rethrown, so one bad value leaves its target as it
                    // was and the import continues with other fields.
                    Trace.WriteLine(e);
                }


            }
        }
        /// <summary>
        /// Holds one nested settings object with a default control method; it is marked
        /// Serializable like the other settings classes.
        /// </summary>
        [Serializable]
        public class UE_UEInterface
        {
            public Misc_Type Locals = new Misc_Type();
            public class Misc_Type
            {
                /// <summary>
                /// Text imported by AssignValue must be one of the five names exactly, since
                /// Enum.Parse is case-sensitive here.
                /// </summary>
                public UEControlMethodTypeEnum UE_Control_Method = UEControlMethodTypeEnum.Manual;
                public enum UEControlMethodTypeEnum
                {
                    AT,
                    Custom,
                    Manual,
                    Script,
                    ADB
                }
            }
        }
        // helper class for UE definition settings.
        [Serializable]
        public partial class UE_UECapabilities
        {
            /// <summary>
            /// Each field is created up front, so imports reuse these instances and the constructor
            /// path in AssignValue does not replace them. Field names use underscores where element
            /// names have encoded spaces, so Packet_x0020_Data matches Packet_Data.
            /// </summary>
            public CommonType Common = new CommonType();
            public MeasurementCapabilityType Measurement_Capability = new MeasurementCapabilityType();
            /// <summary>
            /// Keeps the encoded slash literally, because ImportSubValue rewrites only _x0020_.
            /// </summary>
            public GSM_GPRS_Type GSM_x002F_GPRS = new GSM_GPRS_Type();
            public LTE_Type LTE = new LTE_Type();
            public CDMA_Type CDMA = new CDMA_Type();
            public PacketData_Type Packet_Data = new PacketData_Type();

            public class CommonType
            {
                public RXDiversityType RX_Diversity = RXDiversityType.Disabled;
                public RegistrationProcedureType Registration_Procedure = RegistrationProcedureType.Automatic;
                /// <summary>
                /// A string field, so imported text is stored verbatim with no enum check;
                /// CS_x002B_PS would stay in its encoded form.
                /// </summary>
                public string Registration_Domain = "Any";
                /// <summary>
                /// Starts empty and is replaced verbatim by imported text.
                /// </summary>
                public string IMSI = "";

                public enum RXDiversityType
                {
                    Enabled, Disabled
                }
                public enum RegistrationDomainType
                {
                    Any, CS, PS, CS_x002B_PS
                }
                public enum RegistrationProcedureType
                {
                    Automatic, Manual
                }
            }

            public class MeasurementCapabilityType
            {
                /// <summary>
                /// These private arrays start null and are created on import, which ImportSubValue
                /// reaches because it searches non-public fields. Each element type has four
                /// fields, so in the flat layout children are taken in groups of four.
                /// </summary>
                private Measurement_Capability_FDD_Type[] Measurement_Capability_FDD;
                private Measurement_Capability_GSM_Type[] Measurement_Capability_GSM;
                public class Measurement_Capability_FDD_Type
                {
                    public int Radio_Frequency_Band_FDD = 1;
                    public int Compressed_Mode_Radio_Frequency_Band = 1;
                    public bool Requires_DL_Compressed_Mode = true;
                    public bool Requires_UL_Compressed_Mode = true;
                }
                public class Measurement_Capability_GSM_Type
                {
                    public int Radio_Frequency_Band_FDD = 1;
                    /// <summary>
                    /// Defaults to the first band; imported text must match one of the enum names
                    /// exactly.
                    /// </summary>
                    public GSMBandType Compressed_Mode_Radio_Frequency_Band = GSMBandType.GSM850;
                    public bool Requires_DL_Compressed_Mode = true;
                    public bool Requires_UL_Compressed_Mode = true;

                    public enum GSMBandType
                    {
                        GSM850,
                        GSM900,
                        GSM1800,
                        GSM1900
                    }
                }
            }
            public class GSM_GPRS_Type
            {
                /// <summary>
                /// Parsed with bool.Parse, so the element text must be true or false.
                /// </summary>
                public bool Network_Detach_Enabled = true;
            }
            public partial class LTE_Type
            {
                /// <summary>
                /// Starts null, unlike the fields of UE_UECapabilities, and is created on import
                /// when a matching element is found.
                /// </summary>
                public Security_Information_Type Security_Information;

                public partial class Security_Information_Type
                {
                    /// <summary>
                    /// These members also start null; each is created by its parameterless
                    /// constructor when its element is imported.
                    /// </summary>
                    public LTEASSecurity_Type AS_Security;
                    public LTENASSecurity_Type NAS_Security;
                    public LTENASAuthentication_Type NAS_Authentication;
                    public HSSSettings_Type HSS_Settings;
                    public PLMNSettings_Type PLMN_Settings;
                    public IMSSecurity_Type IMS_Security;
                    public class LTEASSecurity_Type
                    {
                        public bool AS_Security_Enabled = true;
                        /// <summary>
                        /// Defaults to Null ciphering with Snow3G integrity; imported text replaces
                        /// each value by exact enum name.
                        /// </summary>
                        public LTEASCipheringAlgorithmType AS_Ciphering_Algorithm = LTEASCipheringAlgorithmType.Null;
                        public LTEASIntegrityAlgorithmType AS_Integrity_Algorithm = LTEASIntegrityAlgorithmType.Snow3G;
                        public enum LTEASCipheringAlgorithmType
                        {
                            Null,
                            Snow3G,
                            AES
                        }
                        public enum LTEASIntegrityAlgorithmType
                        {
                            Null,
                            Snow3G,
                            AES
                        }
                    }
                    public class LTENASSecurity_Type
                    {
                        public bool NAS_Security_Enabled = true;
                        public LTENASCipheringAlgorithmType NAS_Ciphering_Algorithm = LTENASCipheringAlgorithmType.Null;
                        public LTENASIntegrityAlgorithmType NAS_Integrity_Algorithm = LTENASIntegrityAlgorithmType.Snow3G;
                        public enum LTENASCipheringAlgorithmType
                        {
                            Null,
                            Snow3G,
                            AES
                        }
                        public enum LTENASIntegrityAlgorithmType
                        {
                            Null,
                            Snow3G,
                            AES
                        }
                    }
                    public class LTENASAuthentication_Type
                    {
                        public bool NAS_Authentication_Enabled = true;
                        /// <summary>
                        /// Defaults to TestSIM; MileNage must be written with that exact casing to
                        /// parse.
                        /// </summary>
                        public LTENASAuthenticationAlgorithmType NAS_Authentication_Algorithm = LTENASAuthenticationAlgorithmType.TestSIM;
                        public enum LTENASAuthenticationAlgorithmType
                        {
                            MileNage,
                            TestSIM
                        }
                    }
                    public class HSSSettings_Type
                    {
                        /// <summary>
                        /// These values are strings, so AssignValue copies element text as it
                        /// stands and no number parsing takes place.
                        /// </summary>
                        public string Authentication_Management_Field = "0x8101";
                        public string Operator_Variant = "0x63BFA50EE6523365FF14C1F45F88737D";
                        public string RAND = "0xAA55AA55AA55AA55AA55AA55AA55AA55";
                        public string Secret_Key = "0x000102030405060708090A0B0C0D0E0F";
                        public string Sequence_Number = "0x000000000020";
                    }

                    public class PLMNSettings_Type
                    {
                        /// <summary>
                        /// Stored as strings so leading zeros such as "001" are kept.
                        /// </summary>
                        public string MCC = "001";
                        public string MNC = "01";
                        /// <summary>
                        /// Parsed with bool.Parse on import and defaults to false.
                        /// </summary>
                        public bool Config_Enable = false;
                    }
                }
            }
        }
    }
}
