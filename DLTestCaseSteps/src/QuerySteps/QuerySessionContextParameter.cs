using System;
using System.ComponentModel;
using DLTestCase;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Schema;
using System.Text.RegularExpressions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Summary description for QuerySessionContextParameter
    /// </summary>
    public class QuerySessionContextParameter : CQuery
    {
        /// <summary>
        /// Dotted path whose first part selects the file type: UE, Platforms or Sessions.
        /// </summary>
        private string m_strQueryParameter = "";
        [Category("QueryParameter"), Description("Dotted XML Path to Parameter to Look for:UE<UE.TabFile.Parameter>:Platform<Platforms.8100-B Series.Platform.Parameter>:Session<Seesions.TabFile.Parameter>")]
        public string QueryParameter
        {
            get { return m_strQueryParameter; }
            set { m_strQueryParameter = value; }
        }

        private string m_strQueryResult = "";
        [Category("QueryResult"), Description("String representation of first Query Result. This property is superseded by QueryResultList, and kept for backwards compatibility.")]
        public string QueryResult
        {
            get { return m_strQueryResult; }
            set { m_strQueryResult = value; }
        }
        /// <summary>
        /// Starts empty, so readers get an empty array rather than null before the first successful
        /// query.
        /// </summary>
        private string[] m_strQueryResultList = new string[] { };

        [Category("QueryResult")]
        [Description(@"List of String representation of Query Result.")]
        public string[] QueryResultList
        {
            get => m_strQueryResultList;
            set => m_strQueryResultList = value;
        }

        bool error = false;
        [XmlIgnore(), Browsable(false)]
        public override bool Error { get { return this.error; } }
        bool done = true;
        [XmlIgnore(), Browsable(false)]
        public override bool Done { get { return this.done; } set { this.done = value; } }

        /// <summary>//Search for 
        /// Note this QuerySessionContextParameter will be Running in TestCase
        /// Note:Reference TestCase Properties from Here
        /// 
        /// </summary>
        public override DevelopmentLibraryServices.DLSResultEnum Query()
        {
            // get DUT System Informatin
            char[] dot = new char[]{'.'};
            string strResultFolder = ((BaseTestCase)TCRef).ResultFolder;
            System.IO.DirectoryInfo objResultFolder = new System.IO.DirectoryInfo(strResultFolder);

            // The session files are looked up in the parent of the test case's result folder. For
            // example, "C:\Runs\Run1\Step3" gives "C:\Runs\Run1".
            strResultFolder = objResultFolder.Parent.FullName;
            string pathToLogFolder = strResultFolder;

            /* Search Function
             *   QuerySessionContextParameter
             *        Property Name <define which Property Search Session Context Files for>
             *        File Name     <Dotted Name of SessionContext File to Parse>
             *        XPath         <Dotted Name of XPath Into that Session Context File to Point QuerySessionContextParameter>
             *        
             * QuerySessionContextParameter is a read Session Context File, and Relay Infomation in a Property to TestObject(s)
             * 
             *    ContextFile.XPath<Property Name>
             *    
             */

            if (m_strQueryParameter == "")
            { 
                error = true;
                return DevelopmentLibraryServices.DLSResultEnum.Error;
            }

            dot[0] = '.';
            string[] strQueryParameter = m_strQueryParameter.Split(dot, StringSplitOptions.RemoveEmptyEntries);
            // At least "Type.File.Parameter" is required. The Platforms form indexes a fourth
            // part, strQueryParameter[3].
            if (strQueryParameter.Length < 3)
            {
                m_strQueryResult = "Format like UE.Tab.Parameter";
                error = true;
                return DevelopmentLibraryServices.DLSResultEnum.Error;
            }
            string strFileType = strQueryParameter[0];

            string strXMLNodeName = "";
            string strFileExtension = "";
            // The schema name defaults to the first two dotted parts, for example "UE.TabFile".
            // The "Platforms" case below widens it to three parts.
            string strSchemaName = strQueryParameter[0] + "." + strQueryParameter[1];

            string strXPath = "";
            int n = 0;
            // This loop body runs exactly once. Every case either sets bFound and hits the break
            // below, or returns.
            for (bool bFound = false; !bFound;)
            {
                switch (strFileType)
                {
                    case "UE":
                        strXMLNodeName = "UE Parameter Sections";
                        strFileExtension = "UE.ue";
                        strXPath = strQueryParameter[2];
                        for (n = 3; n < strQueryParameter.Length; n++)
                        {
                            strXPath += "." + strQueryParameter[n];
                        }
                        bFound = true;
                        break;
                    case "Platforms":
                        {
                            strXMLNodeName = "Platform Parameter Sections";
                            // Platform names carry an extra level. For example, "Platforms.8100-B
                            // Series.Platform.Parameter" gives the schema "Platforms.8100-B
                            // Series.Platform" and the node path "Parameter".
                            strSchemaName = strQueryParameter[0] + "." + strQueryParameter[1] + "." + strQueryParameter[2];
                            strXPath = strQueryParameter[3];
                            for (n = 4; n < strQueryParameter.Length; n++)
                            {
                                strXPath += "." + strQueryParameter[n];
                            }
                            strFileExtension = "Platform.plm";
                            bFound = true;
                            break;
                        }
                    case "Sessions":
                        strXMLNodeName = "Session Parameter Sections";
                        strFileExtension = "Session.ses";
                        strXPath = strQueryParameter[2];
                        for (n = 3; n < strQueryParameter.Length; n++)
                        {
                            strXPath += "." + strQueryParameter[n];
                        }
                        bFound = true;
                        break;
                    // An unknown first part returns Error without setting the error flag or a
                    // message in QueryResult.
                    default:
                        return DevelopmentLibraryServices.DLSResultEnum.Error;
                }
                break;
            }

            // The file is "<parent folder>\Session Context\" followed by the fixed name for the
            // type, for example "...\Session Context\UE.ue".
            string strSessionContextFileName = System.IO.Path.Combine(strResultFolder, "Session Context") + "\\" + strFileExtension;

            if (!System.IO.File.Exists(strSessionContextFileName))
            {
                m_strQueryResult = "Format like UE.Tab.Parameter File Does not Exist";
                error = true;
                return DevelopmentLibraryServices.DLSResultEnum.Error;
            }

            /////////////////////////////////////////########
            XmlDocument myDoc = new XmlDocument();
            Miroria.Crypto myCrypto = new Miroria.Crypto(strSessionContextFileName);
            myCrypto.Encrypted = false;
            myDoc = myCrypto.Document;

            //At this point we need to find all the namespace with in the xml for which to search
            var xmlNamespace = ExtractSchemas(myDoc);

            try
            {
                var xPath = AdjustXPath(strXPath, strSchemaName);
                XmlNodeList nodes1 = myDoc.SelectNodes("//" + xPath, xmlNamespace);
                // Indexing the first node throws when nothing matches, which sends control to the
                // catch below. QueryResultList is only replaced when the query succeeds. Otherwise
                // it keeps its previous contents.
                m_strQueryResult = nodes1[0].InnerText;
                m_strQueryResultList = new string[nodes1.Count];
                n = 0;
                foreach (XmlNode node in nodes1)
                {
                    m_strQueryResultList[n] = node.InnerText;
                    n++;
                }
            }
            catch (Exception)
            {
                m_strQueryResult = "";
                // The query is run again only to put a readable reason into QueryResult. If more
                // than one node matches, the catch is only reached through some other exception.
                XmlNodeList nodes1 = myDoc.SelectNodes("//" + AdjustXPath(strXPath, strSchemaName), xmlNamespace);
                if (nodes1.Count > 1)
                    m_strQueryResult = "Query Resolves to more than one Node";
                if (nodes1.Count < 1)
                    m_strQueryResult = "Query does not Resolve to one Node";
                error = true;
                return DevelopmentLibraryServices.DLSResultEnum.Error;
            }
            ////////////////////////////////////////////////////////////////

            error = false;
            return DevelopmentLibraryServices.DLSResultEnum.NoError;
        }

        private XmlNamespaceManager ExtractSchemas(XmlDocument doc)
        {
            var result = new XmlNamespaceManager(doc.NameTable);

            string xmlFileData = doc.InnerXml;

            // This pattern requires a closing quote followed by a space after the file path. The
            // ImportForm copy of this pattern does not require the space.
            string matchingPattern = @"uuid:(?<uuid>[a-zA-Z0-9\-]{1,}) file:///(?<file>[a-zA-Z0-9\-\/\.\:\%]{1,})"" ";
            MatchCollection matches = Regex.Matches(xmlFileData, matchingPattern);
            foreach (Match match in matches)
            {
                for (var i = 0; i < match.Groups["file"].Captures.Count; i++)
                {
                    var fileNamespace = match.Groups["file"].Captures[i].Value;
                    //Pull the Specific File Name out from the System Libraries
                    if (fileNamespace.Contains("/Manager/"))
                        fileNamespace = fileNamespace.Substring(fileNamespace.LastIndexOf("/Manager/") + 9);
                    else if (fileNamespace.Contains("/Modules/"))
                        fileNamespace = fileNamespace.Substring(fileNamespace.LastIndexOf("/Modules/") + 9);
                    // The prefix is cut at the first dot, so a path with no dot makes IndexOf
                    // return -1 and Substring throws. Example:
                    // ".../Modules/Platforms/8100-B%20Series.xsd" becomes
                    // "Platforms/8100-B%20Series".
                    fileNamespace = fileNamespace.Substring(0, fileNamespace.IndexOf('.'));
                    // Slashes become dots and "%20" becomes "_x0020_", for example
                    // "Platforms.8100-B_x0020_Series". This matches the schema name after
                    // AdjustXPath escapes its spaces.
                    fileNamespace = fileNamespace.Replace("/", ".").Replace("%20", "_x0020_");
                    //Add the file and namespace to the Namespace Manager
                    result.AddNamespace(fileNamespace, "uuid:" + match.Groups["uuid"].Captures[0].Value);
                }
            }
            return result;
        }

        /// <summary>
        /// This Was done because you Can't Access Tree Nodes with whitespaces.  This means that
        /// there is no way to do a dotted Node name like <Platform.ManagementPortSpeed>.  If you Use
        /// Multiple Schemas in the XML you may get Doubles as well.  You then need to put the Names Spaces
        /// on front of Each Node like so: <x:Platform.x:ManagementPortSpeed>.
        /// 
        /// This means that the Full Version XPATH expression is something Like
        /// //x:Platform.x:ManagementPortSpeed.
        /// 
        /// The Difference is that this is seaching the entire DOCment, not a portion like:
        /// //Platform Parameter Section/opn:Platform.opn:ManagementPortSpeed...  The is really only needed
        /// if there is an ambiguity in the Schemas being Used, i.e. 2 or more Files have same Node-Parameter
        /// property Name in the XML File.  
        /// 
        /// NOTE: The ambiguity can be sovled in the Front of node name as well:
        ///             //Platform Parameters Section/opn:Platform.opn:ManagementPortSpeed <= Ideal Solution, get Correct Value
        ///           vs.
        ///             //Platform Parameters Section/Platform.ManagementPortSpeed <= Extra Value get from going to Another Section too
        /// NOTE: This only works on NodeNames, you cannot be more condensed in Ignoreing the Parent Nodes to find our 
        ///         the Right Name spaces, i.e. 
        ///             //x:Platform.x:ManagementPortSpeed <= ILLEGAL Statement
        /// 
        /// NOTE: MiroriaWide, this is how you are suppose to use Schemas, using a the Schema name(s) out front of Nodenames 
        ///     to Qualify and Validate Uniqueness.
        /// 
        /// </summary>
        private string AdjustXPath(string xmlFullNodeName, string xmlPartSchemaName)
        {
            // Spaces, "#" and "/" are not allowed in XML names, so they are written in the _xHHHH_
            // escaped form that element names use.
            var xmlSchemaname = xmlPartSchemaName.Replace(" ", "_x0020_");
            var xPath = xmlFullNodeName.Replace(" ", "_x0020_").Replace("#", "_x0023_").Replace("/", "_x002F_");

            // Each dotted part becomes one qualified child step. For example, node "Mgmt
            // Port.Speed" with schema "UE.Tab" gives "UE.Tab:Mgmt_x0020_Port/UE.Tab:Speed".
            string[] xmlNodeName = xPath.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            xPath = "";
            for (int i = 0; i < xmlNodeName.Length; ++i)
            {
                xmlNodeName[i] = xmlSchemaname + ":" + xmlNodeName[i];
                xPath = xPath + (i > 0 ? "/" : "") + xmlNodeName[i];
            }
            return xPath;
        }

        /// <summary>
        /// Fills an object's fields, by reflection, from the XML nodes that match a schema and a
        /// dotted path. Fields are matched by element name, with "_x0020_" read as "_".
        /// </summary>
        public class ImportForm : Object
        {
            string xmlFileName;
            XmlDocument xmlDoc = null;
            XmlNamespaceManager nsmgr;
            /// <summary>
            /// nSibiling, nChild, n, name and nName are shared across recursive ImportSubValue and
            /// AssignValue calls. They carry array sizes and the next write index between calls, so
            /// the order of the calls matters.
            /// </summary>
            int nSibiling = 0;
            int nChild = 0;
            int n;
            string name;
            Hashtable nName = new Hashtable();

            public ImportForm(string xmlFileName)
            {
                this.xmlFileName = xmlFileName;
            }

            private void ExtractSchemas(ref string xmlFileData)
            {
                string matchingPattern = @"uuid:(?<uuid>[a-zA-Z0-9\-]{1,}) file:///(?<file>[a-zA-Z0-9\-\/\.\:\%]{1,})""";
                MatchCollection matches = Regex.Matches(xmlFileData, matchingPattern);
                foreach (Match match in matches)
                {
                    for (var i = 0; i < match.Groups["file"].Captures.Count; i++)
                    {
                        var fileNamespace = match.Groups["file"].Captures[i].Value;
                        //Pull the Specific File Name out from the System Libraries
                        if (fileNamespace.Contains("/Manager/"))
                            fileNamespace = fileNamespace.Substring(fileNamespace.LastIndexOf("/Manager/") + 9);
                        else if (fileNamespace.Contains("/Modules/"))
                            fileNamespace = fileNamespace.Substring(fileNamespace.LastIndexOf("/Modules/") + 9);
                        fileNamespace = fileNamespace.Substring(0, fileNamespace.IndexOf('.'));
                        fileNamespace = fileNamespace.Replace("/", ".").Replace("%20", "_x0020_");
                        //Add the file and namespace to the Namespace Manager
                        nsmgr.AddNamespace(fileNamespace, "uuid:" + match.Groups["uuid"].Captures[i].Value);
                    }
                }
            }

            private XmlNodeList ExportLatestValues(string xmlFileName, string xmlPartSchemaName, string xmlFullNodeName)
            {
                if (!File.Exists(xmlFileName))
                {
                    string errorMsg = "Could not find File: " + xmlFileName;
                    throw new FileNotFoundException(errorMsg);
                }
                FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);
                StreamReader xmlfile = new StreamReader(fs);

                var xmlFileData = xmlfile.ReadToEnd();
                xmlfile.Close();
                fs.Close();

                //If the file doesn't have a schema defined then we don't need to worry about the resolver.
                if (xmlFileData.IndexOf("schemaLocation") != -1)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();

                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        readerSettings.ValidationType = ValidationType.Schema;
                        readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                        readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

                        var stringReader = new StringReader(xmlFileData);
                        var reader = XmlReader.Create(stringReader, readerSettings);

                        doc.Load(reader);
                        stringReader.Close();
                        reader.Close();
                    }
                    catch (Exception) { }
                    finally
                    {
                    }
                }

                xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities named in the
                // file.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlFileData);
                nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);

                // The xsi prefix is registered before the file-derived prefixes are added.
                nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                ExtractSchemas(ref xmlFileData);

                //Attempt to Find this Element by XPath:
                var xmlSchemaname = xmlPartSchemaName.Replace(" ", "_x0020_");
                var xPath = xmlFullNodeName.Replace(" ", "_x0020_");

                string[] xmlNodeName = xPath.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                xPath = "";
                for (int k = 0; k < xmlNodeName.Length; ++k)
                {
                    xmlNodeName[k] = xmlSchemaname + ":" + xmlNodeName[k];
                    xPath = xPath + (k > 0 ? "/" : "") + xmlNodeName[k];
                }
                XmlNodeList xmlListNodeNames = null;

                try
                {
                    xmlListNodeNames = xmlDoc.SelectNodes("//" + xPath, nsmgr);
                }
                catch
                {
                    /* This Can Fail for Lack of Name Space Spec, might be same major Name as Another Name Space.
                    *  The Work around is to search for any Node.
                    */

                    try
                    {
                        // Seems to Be When the Node is not a Child of Paramters Sections(parameter.platform):
                        xPath = xmlFullNodeName.Replace(" ", "_x0020_").Replace(".", "/");
                        xmlListNodeNames = xmlDoc.SelectNodes("descendant::" + xPath);
                    }
                    catch
                    {
                        // We can do it by Node Descendent Search, but It could Change stuff they didn't want to Change if we write stuff
                        // out from here.  That is why we are only reading Session Context Values, by Purpose
                    }
                }

                return xmlListNodeNames;

            }

            /// <summary>
            /// Every node that matches is imported into the same propValue, one after another. When
            /// nothing matches, the object is left unchanged.
            /// </summary>
            public void ImportValues(string propSchema, string propPath, Object propValue)
            {
                System.Xml.XmlNodeList lst = ExportLatestValues(xmlFileName, propSchema, propPath);
                if (lst == null || lst.Count == 0)
                    return;
                foreach (System.Xml.XmlNode node in lst)
                {
                    ImportSubValue(node, propValue);
                }
            }

            private void ImportSubValue(System.Xml.XmlNode node, Object obj)
            {
                if (node.Name == "#text" || node.Name == "#comment")
                    return;
                name = node.Name;
                bool isFound = false;
                FieldInfo[] fi = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null && fi.Length > 0)
                    for (int ii = 0; ii < fi.Length; ++ii)
                    {
                        if (fi[ii].Name == node.Name.Replace("_x0020_", "_"))
                        {
                            if (fi[ii].FieldType.IsArray)
                            {
                                nSibiling = nChild = 0;
                                n = 0;
                                nName[node.Name] = n;
                                //Found Check to See if this Field is an Array, and Subsequent Xml Node Contains 
                                //Similar Siblings, if they do they maybe be part of Child Element Array

                                // Check to see if there are Similar Siblings
                                for (XmlNode nd = node; nd != null && nd.Name == node.Name; nd = nd.NextSibling)
                                    nSibiling++;

                                // Check to see if Next Childs are Of Same Type as Fields
                                foreach (XmlNode nd in node.ChildNodes)
                                    if (nd.Name.Replace("_x0020_", "_") == fi[ii].FieldType.GetElementType().Name)
                                        nChild++;

                                // If No Siblings and no Similar Children then the Child Nodes hold the Element Fields
                                if (nSibiling == 1 && nChild == 0)
                                {
                                    // Create ObjectArray IF there is many Elements Within Original Node to Be Assigned
                                    FieldInfo[] fiLst = fi[ii].FieldType.GetElementType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                                    // The children are read as a flat run of groups, with one
                                    // child per element field. Integer division drops a partial
                                    // group. For example, 7 children and 3 fields give 2 elements.
                                    nChild = node.ChildNodes.Count / fiLst.Length;
                                    // With an empty value, AssignValue only sizes the array field
                                    // to Math.Max(nSibiling, nChild) elements.
                                    AssignValue(ref fi[ii], ref obj, "");
                                    isFound = true;

                                    // Got To Assign Array of Lists
                                    Object j = fi[ii].GetValue(obj);
                                    for (int jj = 0; jj < nChild; jj++)
                                    {
                                        FieldInfo fj = null;
                                        // Each call writes one new element at index n and then
                                        // advances n. Element jj is therefore created before it is
                                        // read back.
                                        AssignValue(ref fj, ref j, "");
                                        Object objLst = ((Array)j).GetValue(jj); // Something Cuurent Fi[ii]
                                        for (int m = 0; m < fiLst.Length; m++)
                                            if (fiLst[m].Name == "PDN" || fiLst[m].Name == "Service" )
                                            {
                                                ImportSubValue(node.ChildNodes[jj], objLst);  // Send it Through Functions again
                                            }
                                            else
                                            {
                                                // Child (jj * fieldCount + m) feeds field m of
                                                // element jj. For example, with 3 fields, element 1,
                                                // field 2 takes child 5.
                                                AssignValue(ref fiLst[m], ref objLst, node.ChildNodes[(jj * fiLst.Length) + m].InnerText);
                                            }
                                    }
                                    // Skips the general assignment below, so the array just filled
                                    // is not reassigned from InnerText.
                                    continue;
                                }
                            }
                            // The field is set from the node text first. A non-null result is then
                            // filled in turn from the node's children.
                            AssignValue(ref fi[ii], ref obj, node.InnerText);
                            isFound = true;
                            Object o = fi[ii].GetValue(obj);
                            if (o != null)
                            {
                                for (int m = 0; m < node.ChildNodes.Count; m++)
                                    ImportSubValue(node.ChildNodes[m], o);
                                name = node.Name;
                            }

                        }
                    }
                else  if (obj is Array && obj.GetType().GetElementType().Name == node.Name.Replace("_x0020_", "_"))
                {
                    FieldInfo fj = null;
                    AssignValue(ref fj, ref obj, node.InnerText);
                    isFound = true;
                    Object[] ob = (Object[])obj;
                    // AssignValue has just advanced n past the element it created, so that element
                    // is at n - 1.
                    n = (int)nName[name];
                    Object o = ob[n - 1];

                    if (o != null)
                    {
                        for (int m = 0; m < node.ChildNodes.Count; m++)
                            ImportSubValue(node.ChildNodes[m], o);
                        name = node.Name;
                    }
                }
                // A node that matches no field is transparent: its children are tried against the
                // same object.
                if (!isFound)
                {
                    // If it is not a property of this object,
                    // search in children obj.
                    foreach (XmlNode nd in node.ChildNodes)
                        ImportSubValue(nd, obj);
                    name = node.Name;
                }
            }

            /// <summary>
            /// Conversion failures are written to Trace and not rethrown, so a bad value leaves the
            /// field as it was.
            /// </summary>
            private void AssignValue(ref FieldInfo fi, ref Object obj, string val)
            {
                if (obj == null)
                {
                    return;
                }
                try
                {
                    // An array target receives a new element at index n, and n then advances.
                    // nName remembers n under the current name, for later lookup in
                    // ImportSubValue.
                    if (obj is Array)
                    {
                        Type t = obj.GetType().GetElementType();
                        Object o = null;
                        if (t.Equals(typeof(String)))
                            o = val;
                        else
                        {
                            MethodInfo mi = t.GetMethod("Parse", new Type[] { typeof(String) });
                            ConstructorInfo[] constInfo = t.GetConstructors();
                            if (mi != null)
                            {
                                o = mi.Invoke(null, new object[] { val });
                            }
                            else if (t.IsEnum)
                            {
                                o = Enum.Parse(t, val);
                            }
                            else if (constInfo != null && constInfo.Length > 0)
                            {
                                // The first public constructor is invoked with no arguments, so
                                // this works only when that constructor takes none.
                                o = constInfo[0].Invoke(null);
                            }
                        }
                        ((Array)obj).SetValue(o, n++);
                        nName[name] = n;
                    }
                    else if (fi.FieldType.IsArray)
                    {
                        Object o = fi.GetValue(obj);
                        // The array is reallocated whenever its length differs from the expected
                        // count. Any elements already in it are dropped.
                        if ((o == null || ((Array)o).GetLength(0) != Math.Max(nSibiling, nChild)))
                        {
                            ConstructorInfo[] ci = fi.FieldType.GetConstructors();
                            if (ci != null && ci.Length > 0)
                            {
                                o = ci[0].Invoke(new object[] { Math.Max(nSibiling, nChild) });
                                fi.SetValue(obj, o);
                            }
                        }
                        // A single element is written only when no typed child nodes were counted.
                        // Otherwise the caller fills the elements.
                        if (nChild == 0)
                        {
                            FieldInfo fj = null;
                            AssignValue(ref fj, ref o, val);
                        }
                    }
                    else
                    {
                        Type fieldType = fi.FieldType;
                        Object o = fi.GetValue(obj);
                        if (fieldType.Equals(typeof(String)))
                            o = val;
                        else
                        {
                            // Types with a static Parse(string) are converted through it. Enums
                            // use Enum.Parse, and an existing non-null value of any other type is
                            // kept.
                            MethodInfo mi = fieldType.GetMethod("Parse", new Type[] { typeof(String) });
                            ConstructorInfo[] constInfo = fieldType.GetConstructors();
                            if (mi != null)// string type has a Parse method
                            {
                                o = mi.Invoke(null, new object[] { val });
                            }
                            else if (fieldType.IsEnum)//published type should be this case due to marshalling
                            {
                                o = Enum.Parse(fieldType, val);
                            }
                            else if (o == null)
                            {
                                if (constInfo != null && constInfo.Length > 0)
                                {
                                    o = constInfo[0].Invoke(null);
                                }
                                else
                                    return;
                            }
                        }
                        fi.SetValue(obj, o);
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                }
            }
        }

    }
}
