/*
 * Serializes a test-case object graph into XML by reflection and can also build C# source text
 * that recreates the same objects. It also turns positions in that XML, or in a tree view, back
 * into dotted property paths. CreateXmlContentUsingDataContractSerializer sets the static
 * BaseStep.bDeepCopy flag and calls SerializeObject(object, string). That method writes the root
 * element with z:XPath, z:Type and z:Assembly attributes, then recurses through the properties.
 * GetFullXPathFromNavigator goes the other way: it reads z:XPath back and adds the element path
 * below it. Code text is produced only while m_CodeContent is non-null; m_Variables and
 * m_Singletons hold the local variable name chosen for each object path.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Diagnostics;


using DevelopmentLibraryServices;

namespace DLTestCase
{
    public partial class BaseTestCase : UserControl , Miroria.TestManager.ITestCase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Returns the child count when the node looks like an array container, otherwise -1,
        /// including for a null node or a node without children.
        /// </summary>
        private int GetArraySize3(XmlNode node)
        {
            int iArraySize = -1;

            if (node != null && node.ChildNodes.Count > 0)
            {
                string sChildNodeType = node.ChildNodes[0].Name;

                // A first child with the parent's own name matches how the serializer names items
                // of class type (after the property), and the primitive type names match how it
                // names value and string items.
                if (sChildNodeType == node.Name)
                    iArraySize = node.ChildNodes.Count;
                else if (sChildNodeType == "String" ||
                    sChildNodeType == "Boolean" || sChildNodeType == "Byte" ||
                    sChildNodeType == "Single" || sChildNodeType == "Double" ||
                    sChildNodeType == "Int16" || sChildNodeType == "Int32" || sChildNodeType == "Int64" ||
                    sChildNodeType == "UInt16" || sChildNodeType == "UInt32" || sChildNodeType == "UInt64")
                    iArraySize = node.ChildNodes.Count;
            }
            return iArraySize;

        }
        /// <summary>
        /// Builds a slash-separated path of local names from the document element down to the node.
        /// The passed navigator is moved and ends on the document root, so callers that still need
        /// it should pass a copy.
        /// </summary>
        private string GetXPathFromNavigator(XPathNavigator nav)
        {
            string sXPath = "";
            XPathNavigator pathNav = ((XmlNode)nav.UnderlyingObject).OwnerDocument.CreateNavigator();
            XPathNavigator currNav = ((XmlNode)nav.UnderlyingObject).OwnerDocument.CreateNavigator() ;
            currNav.MoveTo(nav) ;

            if (nav != null)
            {
                bool bMoved = true ;
                bool bRoot = false ;
                while (bMoved && !bRoot)
                {
                    // The name is taken before moving up, so the document element's own name still
                    // becomes the first segment on the pass that reaches the root.
                    string sXPathPart = ((XmlNode)nav.UnderlyingObject).LocalName;

                    pathNav.MoveTo(nav);
                    bMoved = nav.MoveToParent();
                    if (nav.NodeType == XPathNodeType.Root)
                        bRoot = true;
                    else
                        bRoot = false;

                    if (bMoved && !bRoot)
                    {
                        // When the parent counts as an array, pathNav still sits on the child, so
                        // the index added is the child's position inside that parent.
                        if (GetArraySize2( ( ( XmlNode ) nav.UnderlyingObject )) != -1 )
                        {
                            int iArrayIndex = GetChildNodeIndex( (XmlNode)pathNav.UnderlyingObject ) ;
                            sXPathPart = sXPathPart + "[" + iArrayIndex.ToString() + "]";
                        }
                    }


                    if (sXPathPart != "")
                    {
                        if (sXPath == "")
                        {
                            sXPath = sXPathPart;
                        }
                        else
                        {
                            sXPath = sXPathPart + "/" + sXPath;
                        }
                    }
                }
            }
            return sXPath;
        }

        

        /// <summary>
        /// Same walk as GetXPathFromNavigator, but the array test uses GetArraySize3, whose rules
        /// are shown above.
        /// </summary>
        private string GetXPathFromNavigator2(XPathNavigator nav)
        {
            string sXPath = "";
            XPathNavigator pathNav = ((XmlNode)nav.UnderlyingObject).OwnerDocument.CreateNavigator();
            XPathNavigator currNav = ((XmlNode)nav.UnderlyingObject).OwnerDocument.CreateNavigator();
            currNav.MoveTo(nav);

            if (nav != null)
            {
                bool bMoved = true;
                bool bRoot = false;
                while (bMoved && !bRoot)
                {
                    string sXPathPart = ((XmlNode)nav.UnderlyingObject).LocalName;

                    pathNav.MoveTo(nav);
                    bMoved = nav.MoveToParent();
                    if (nav.NodeType == XPathNodeType.Root)
                        bRoot = true;
                    else
                        bRoot = false;

                    if (bMoved && !bRoot)
                    {
                        if (GetArraySize3(((XmlNode)nav.UnderlyingObject)) >= 0)
                        {
                            int iArrayIndex = GetChildNodeIndex((XmlNode)pathNav.UnderlyingObject);
                            sXPathPart = sXPathPart + "[" + iArrayIndex.ToString() + "]";
                        }
                    }


                    if (sXPathPart != "")
                    {
                        if (sXPath == "")
                        {
                            sXPath = sXPathPart;
                        }
                        else
                        {
                            sXPath = sXPathPart + "/" + sXPath;
                        }
                    }
                }
            }
            return sXPath;
        }

        /// <summary>
        /// Turns a navigator position in a serialized document into a dotted property path,
        /// starting from the z:XPath that SerializeObject stored on the document element.
        /// </summary>
        private string GetFullXPathFromNavigator(XPathNavigator nav)
        {
            XmlDocument doc = ((XmlNode)nav.UnderlyingObject).OwnerDocument;
            XPathNavigator nav2 = doc.CreateNavigator() ;

            // Works on a copy because GetXPathFromNavigator2 moves the navigator it gets up to the
            // root.
            nav2.MoveTo(nav) ;

            string sXPath = doc.DocumentElement.Attributes["z:XPath"].Value ;

            string[] parts;

            string sTemp = GetXPathFromNavigator2(nav2);

            // Each indexed item element sits inside an element for the property, so only the
            // bracket part is kept: "SS/Steps/Steps[1]/Name" becomes "SS/Steps[1]/Name".
            parts = sTemp.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            sTemp = parts[0];
            for (int i = 1; i < parts.Length; ++i)
            {
                int pos = parts[i].IndexOf('[');
                if (pos >= 0)
                {
                    sTemp = sTemp + parts[i].Substring(pos);
                }
                else
                {
                    sTemp = sTemp + '/' + parts[i];
                }
            }

            // Drops the first segment, the document element's name, because z:XPath already names
            // that object. With a single segment ii is -1 and the whole segment is kept.
            int ii = sTemp.IndexOf("/");
            sXPath += "." + sTemp.Substring(ii + 1).Replace("/", ".");

            // A path that ends on an array item is cut back to the array itself:
            // "DLSMain.SS.Steps[1]" becomes "DLSMain.SS.Steps".
            if (sXPath.EndsWith("]"))
            {
                int pos = sXPath.LastIndexOf("[");
                sXPath = sXPath.Substring(0, pos);
            }
            return sXPath;
        }

        /// <summary>
        /// Serializes dlsMain.SS with the reflection walk below and returns its XML, or an empty
        /// string after showing an error box.
        /// </summary>
        internal string CreateXmlContentUsingDataContractSerializer(DLSMain dlsMain)
        {
            string sResult = "";

            try
            {
                // While set, read-only properties of class type are included, and class-typed
                // values are walked only when they are ICommitStep.
                DevelopmentLibraryServices.BaseStep.bDeepCopy = true;
                sResult = SerializeObject(dlsMain.SS, "DLSMain.SS");
                DevelopmentLibraryServices.BaseStep.bDeepCopy = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Serialize Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                sResult = "";
            }

            return sResult;
        }

        /// <summary>
        /// Creates a new XML document rooted at the object and returns its markup; null or array
        /// input returns an empty string. While m_CodeContent is non-null, it also stores in
        /// m_CodeContent C# text that declares a local variable for the object and assigns its
        /// properties.
        /// </summary>
        private string SerializeObject(object o, string xpath)
        {
            try
            {
                if (o == null)
                    return "";

                XmlDocument doc = new XmlDocument();
                XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
                nsMgr.AddNamespace("z", SERIALIZATION_NAMESPACE_URI);

                Type declType = o.GetType();
                string sTypeName = o.GetType().FullName;
                if (declType != null && !declType.IsArray)
                {
                    // The root is named with the short type name; the full name and the assembly
                    // go into the attributes, so the type can be located again.
                    XmlElement rootElem = doc.CreateElement(declType.Name);
                    doc.AppendChild(rootElem);

                    XmlAttribute attX = doc.CreateAttribute("z", "XPath", SERIALIZATION_NAMESPACE_URI);
                    attX.InnerText = xpath;
                    rootElem.Attributes.Append(attX);

                    XmlAttribute attTN = doc.CreateAttribute("z", "Type", SERIALIZATION_NAMESPACE_URI);
                    attTN.InnerText = sTypeName;
                    rootElem.Attributes.Append(attTN);

                    XmlAttribute attAN = doc.CreateAttribute("z", "Assembly", SERIALIZATION_NAMESPACE_URI);
                    attAN.InnerText = System.Reflection.Assembly.GetAssembly(o.GetType()).ToString();
                    rootElem.Attributes.Append(attAN);

                    // A null m_CodeContent means no code text is wanted; only the XML is built.
                    if (m_CodeContent != null)
                    {
                        // The main object is addressed as DLSRef in the code text; "DLSMain.SS"
                        // becomes "DLSRef.SS" and no local variable is declared.
                        if (xpath.StartsWith("DLSMain"))
                        {
                            xpath = xpath.Replace("DLSMain", "DLSRef");
                        }
                        else
                        {
                            // If neither map has the path, the name falls back to "m_" plus the
                            // type name. For example, a second Foo at a new path, with one entry
                            // already mapped to "m_Foo", ends up as "m_Foo_1" below.
                            string xpath1 = (string)m_Variables[xpath] ?? (string)m_Singletons[xpath] ?? "m_" + o.GetType().Name;
                            // A path keeps the name it was first given. An object at a new path
                            // whose name another path holds (same type, or a type of the same
                            // name) gets it numbered, so no local variable is declared twice.
                            if (!m_Variables.Contains(xpath) && !m_Singletons.Contains(xpath) && (m_Variables.ContainsValue(xpath1) || m_Singletons.ContainsValue(xpath1)))
                                xpath1 += "_" + (m_Variables.Count + m_Singletons.Count);
                            // A singleton is declared once per path; when it shows up again no new
                            // declaration is written and m_CodeContent keeps what it held.
                            if (o is IPreemtive && ((IPreemtive)o).Singleton)
                            {
                                if (!m_Singletons.Contains(xpath))
                                {
                                    m_Singletons[xpath] = xpath1;
                                    // This assignment replaces earlier content, so m_CodeContent
                                    // then holds only this object's declaration plus, after the
                                    // recursion, its property code.
                                    m_CodeContent = o.GetType().FullName + " " + xpath1 + " = new " + o.GetType().FullName + "();\n";
                                    // The generated code sets the object's private m_Parent field
                                    // to TCRef and ignores any failure, so types without that
                                    // field still run.
                                    m_CodeContent = m_CodeContent + "try { " + xpath1 + ".GetType().GetField(\"m_Parent\", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(" + xpath1 + ", TCRef); } catch {};\n";
                                }
                            }
                            else
                            {
                                // A path that already has a variable gets a new instance assigned
                                // to it rather than a second declaration, which would not compile.
                                if (m_Variables.Contains(xpath))
                                {
                                    m_CodeContent = xpath1 + " = new " + o.GetType().FullName + "();\n";
                                }
                                else
                                {
                                    m_Variables[xpath] = xpath1;
                                    m_CodeContent = o.GetType().FullName + " " + xpath1 + " = new " + o.GetType().FullName + "();\n";
                                }
                                m_CodeContent = m_CodeContent + "try { " + xpath1 + ".GetType().GetField(\"m_Parent\", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(" + xpath1 + ", TCRef); } catch {};\n";
                            }
                            // From here on, property code refers to the local variable, e.g.
                            // "m_Foo.Name = ...".
                            xpath = xpath1;
                        }
                    }

                    // Concatenating null with the returned empty string gives "", so after a first
                    // call with m_CodeContent null, later calls generate code.
                    m_CodeContent = m_CodeContent + SerializeObject(o, rootElem, xpath);
                    return doc.InnerXml;
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced, and the caller gets an empty string.
                System.Diagnostics.Trace.WriteLine("Serialize Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            }

            return "";
        }

        /// <summary>
        /// Writes the object's properties as child elements of rootElem and returns code text with
        /// one assignment per property, under parentPath. The text is empty whenever m_CodeContent
        /// is null.
        /// </summary>
        private string SerializeObject(object o, XmlElement rootElem, string parentPath = "")
        {
            string code = "";
            if (o == null)
                return code;

            XmlDocument doc = rootElem.OwnerDocument;

            PropertyInfo[] props = o.GetType().GetProperties();
            PropertyDescriptorCollection col = TypeDescriptor.GetProperties(o);
            Type t = o.GetType();

            // A value type is written as its ToString text with no code; value items inside arrays
            // or lists therefore get XML but no assignment.
            if (t != typeof(string) && t.IsValueType)
            {
                rootElem.InnerText = o.ToString();
                return code;
            }

            // Controls are not walked by reflection; the control's own public SerializeObject
            // method writes into rootElem, and no code text comes back.
            if (o is System.Windows.Forms.UserControl)
            {
                //if Parent is a UserControl, directly call SerializeObject to be serialized.
                MethodInfo mi = o.GetType().GetMethod("SerializeObject", BindingFlags.Public | BindingFlags.Instance);
                if (mi != null)
                    mi.Invoke(o, new object[] { rootElem });
                return code;
            }

            foreach (PropertyInfo prop in props)
            {
                bool bFind = false;
                Type propType = prop.PropertyType;

                // Properties with these names are never serialized, whatever their type.
                string[] exludeProps = new string[14] { "Elements", "RaiseException", "LastException", "Done", "RequiredPeripherals", "Valid", "Error", "TimeStamp", "TimeStampAsString", "Pause", "Options", "CurrentStep", "Type", "Subtype" };
                foreach (string prop1 in exludeProps)
                {
                    if (prop.Name == prop1)
                    {
                        bFind = true;
                        break;
                    }
                }
                // Read-only or write-only properties are skipped, except properties of class type
                // while bDeepCopy is set.
                if (!prop.CanWrite || !prop.CanRead)
                {
                    if (!DevelopmentLibraryServices.BaseStep.bDeepCopy || !propType.IsClass)
                        bFind = true;
                }
                // Ignore attributes are checked both by reflection and through TypeDescriptor, so
                // attributes that a custom type descriptor adds are honoured too.
                if (prop.GetCustomAttributes(typeof(System.Runtime.Serialization.IgnoreDataMemberAttribute), true).Length > 0
                    || prop.GetCustomAttributes(typeof(System.Xml.Serialization.XmlIgnoreAttribute), true).Length > 0)
                    bFind = true;

                PropertyDescriptor prop2 = col[prop.Name];
                if (prop2 != null && (prop2.Attributes[typeof(System.Runtime.Serialization.IgnoreDataMemberAttribute)] != null || prop2.Attributes[typeof(System.Xml.Serialization.XmlIgnoreAttribute)] != null))
                {
                    bFind = true;
                }

                if (!bFind)
                {
                    string propPath = parentPath + "." + prop.Name;
                    XmlElement newElem = doc.CreateElement(prop.Name);

                    object o2 = null;
                    try
                    {
                        // A getter that throws, or an indexer called without arguments, leaves o2
                        // null and the failure is only traced.
                        o2 = prop.GetValue(o, null);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Serialize Error: " + o + "." + prop.Name + " " + ex);
                    }

                    // A null string gives an empty element, and the code assigns "" rather than
                    // null.
                    if (propType == typeof(string))
                    {
                        if (o2 != null)
                        {
                            newElem.InnerText = o2.ToString();
                        }
                        rootElem.AppendChild(newElem);
                        // String text is put between quotes, with backslashes, quotes and line
                        // breaks escaped.
                        propPath += " = \"" + newElem.InnerText.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\";\n";
                    }
                    else if (propType.IsValueType)
                    {
                        if (o2 != null)
                        {
                            newElem.InnerText = o2.ToString();
                        }
                        rootElem.AppendChild(newElem);

                        // Example: an int 5 gives ".Count = 5;" while a bool gives "true" instead
                        // of ToString's "True".
                        propPath += " = " + ToCodeLiteral(o2, newElem.InnerText) + ";\n";
                    }
                    else if (propType.IsArray)
                    {
                        if (o2 != null)
                        {
                            // Example for a 3-item Foo[] at "m_A.Items": the code resizes the
                            // array to 3, then each item's code follows under "m_A.Items[0]" to
                            // "m_A.Items[2]".
                            if (((Array)o2).Rank == 1)
                            {
                                var elemType = propType.GetElementType();
                                string elemName = (elemType.IsValueType || elemType == typeof(string)) ? elemType.Name : prop.Name;
                                // The generated resize works on a local copy of the array, since a
                                // property cannot be passed by ref, and assigns it back.
                                string arrPath = parentPath + "." + prop.Name;
                                propPath = "{ " + elemType.FullName.Replace('+', '.') + "[] arrTmp = " + arrPath + "; Array.Resize(ref arrTmp, " + ((Array)o2).Length + "); " + arrPath + " = arrTmp; }\n";
                                int idx = 0;
                                foreach (var item in (o2 as Array))
                                {
                                    XmlElement newElem1 = doc.CreateElement(elemName);
                                    propPath += SerializeObject(item, newElem1, arrPath + "[" + idx++ + "]");
                                    newElem.AppendChild(newElem1);
                                }
                            }
                            else
                            {
                                // Arrays with more than one dimension are stored as one base64
                                // text instead of per-item elements.
                                newElem.InnerText = Create2DArrayUsingBinarySerializer(o2 as Array);
                            }
                        }
                        rootElem.AppendChild(newElem);
                    }
                    else if (o2 is IList)
                    {
                        // For each list item the code adds a new instance with Add and then
                        // assigns its properties through the index it is expected to get, counted
                        // from 0.
                        if (o2 != null)
                        {
                            propPath = "";
                            int idx = 0;
                            foreach (var item in (o2 as IList))
                            {
                                Type elemType = item.GetType();
                                XmlElement newElem1 = doc.CreateElement((elemType.IsValueType || elemType == typeof(string)) ? elemType.Name : prop.Name);
                                propPath += parentPath + "." + newElem1.Name +
                                    ".Add(new " + elemType.FullName + "());\n";
                                propPath += SerializeObject(item, newElem1, parentPath + "." + newElem1.Name + "[" + idx++ + "]") + "\n";
                                newElem.AppendChild(newElem1);
                            }
                        }
                        rootElem.AppendChild(newElem);
                    }
                    else if (propType.IsClass)
                    {
                        // During a deep copy only ICommitStep values are walked; any other class
                        // value is left out of both the XML and the code.
                        if (DevelopmentLibraryServices.BaseStep.bDeepCopy && !(o2 is ICommitStep))
                            continue;

                        if (o2 != null)
                        {
                            try
                            {
                                // The nested object's code text, with paths under "parent.Prop",
                                // takes the place of this property's own assignment.
                                propPath = SerializeObject(o2, newElem, propPath);
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine("Serialize Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                            }
                        }
                        rootElem.AppendChild(newElem);
                    }
                    else
                    {
                        // Reached by property types that are neither value types, arrays nor
                        // classes, such as interfaces whose value is not an IList; the value's
                        // text goes into the code unquoted.
                        if (o2 != null)
                        {
                            if (o2 is System.Drawing.Color)
                                newElem.InnerText = ((System.Drawing.Color)o2).Name;
                            else
                                newElem.InnerText = o2.ToString();
                        }
                        rootElem.AppendChild(newElem);

                        propPath += "=" + newElem.InnerText + ";\n";
                    }

                    code += propPath;
                }
            }

            {
                // Writes text for types that expose no public properties.
                if (props.Length == 0)
                {
                    if (t == typeof(string))
                    {
                        if (o != null)
                            rootElem.InnerText = o.ToString();
                        else
                            rootElem.InnerText = "";
                    }
                    else if (t.IsValueType)
                    {
                        rootElem.InnerText = o.ToString();
                    }
                }

                // The step call comes after all property assignments, so the step runs with its
                // values set; only the first matching interface, in this order, gets a call.
                if (o is DevelopmentLibraryServices.IActionStep)
                {
                    code += parentPath + ".Invoke();\n";
                }
                else if (o is DevelopmentLibraryServices.ICommitStep)
                {
                    code += parentPath + ".Commit();\n";
                }
                else if (o is DevelopmentLibraryServices.IQueryStep)
                {
                    code += parentPath + ".Query();\n";
                }
                else if (o is DevelopmentLibraryServices.ILoggingStep)
                {
                    code += parentPath + ".StartLogging();\n";
                }

            }
            return m_CodeContent == null ? "" : code;
        }

        /// <summary>
        /// Returns the value as C# source text for generated code, or the given text when no
        /// special literal form is needed.
        /// </summary>
        private static string ToCodeLiteral(object value, string text)
        {
            // Needed because bool.ToString gives "True", which is not C#.
            if (value is bool)
                return (bool)value ? "true" : "false";
            // Emits a cast of the underlying number, e.g. a nested enum Outer+Kind with value 3
            // becomes "((Ns.Outer.Kind)(3))"; '+' is replaced because nested type names use '.' in
            // source.
            if (value is Enum)
                return "((" + value.GetType().FullName.Replace('+', '.') + ")(" + Convert.ToString(Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())), System.Globalization.CultureInfo.InvariantCulture) + "))";
            // "R" with the invariant culture keeps every digit and a '.' separator, and the
            // generated Parse reads it back in the same culture.
            if (value is float)
                return "float.Parse(\"" + ((float)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "\", System.Globalization.CultureInfo.InvariantCulture)";
            if (value is double)
                return "double.Parse(\"" + ((double)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "\", System.Globalization.CultureInfo.InvariantCulture)";
            return text;
        }

        /// <summary>
        /// Writes one value into newElem the way the property loop does, but chooses the branch by
        /// the value's runtime type and builds no code text.
        /// </summary>
        private void SerializeProperty(object o2, XmlElement newElem)
        {
            if (o2 == null)
                return;

            XmlDocument doc = newElem.OwnerDocument;

            Type propType = o2.GetType();
            if (propType == typeof(string))
            {
                if (o2 != null)
                {
                    newElem.InnerText = o2.ToString();
                }
            }
            else if (propType.IsValueType)
            {
                if (o2 != null)
                {
                    newElem.InnerText = o2.ToString();
                }
            }
            else if (propType.IsArray)
            {
                if (o2 != null)
                {
                    if (((Array)o2).Rank == 1)
                    {
                        foreach (var item in (o2 as Array))
                        {
                            Type elemType = propType.GetElementType();
                            XmlElement newElem1 = doc.CreateElement((elemType.IsValueType || elemType == typeof(string)) ? elemType.Name : newElem.Name);
                            // The code text returned for each item is discarded; only the XML is
                            // kept.
                            SerializeObject(item, newElem1);
                            newElem.AppendChild(newElem1);
                        }
                    }
                    else
                    {
                        newElem.InnerText = Create2DArrayUsingBinarySerializer(o2 as Array);
                    }
                }
            }
            else if (o2 is IList)
            {
                if (o2 != null)
                {
                    foreach (var item in (o2 as IList))
                    {
                        Type elemType = item.GetType();
                        XmlElement newElem1 = doc.CreateElement((elemType.IsValueType || elemType == typeof(string)) ? elemType.Name : newElem.Name);
                        SerializeObject(item, newElem1);
                        newElem.AppendChild(newElem1);
                    }
                }
            }
            else if (propType.IsClass)
            {
                // The same deep-copy rule as in the property loop: class values that are not
                // ICommitStep are skipped.
                if (DevelopmentLibraryServices.BaseStep.bDeepCopy && !(o2 is ICommitStep))
                    return;

                if (o2 != null)
                {
                    try
                    {
                        SerializeObject(o2, newElem);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Serialize Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                    }
                }
            }
            else
            {
                if (o2 != null)
                {
                    if (o2 is System.Drawing.Color)
                        newElem.InnerText = ((System.Drawing.Color)o2).Name;
                    else
                        newElem.InnerText = o2.ToString();
                }
            }
        }

        /// <summary>
        /// Binary-serializes the array and returns the bytes as base64 inside CDATA markers, or an
        /// empty string when any step fails.
        /// </summary>
        private static string Create2DArrayUsingBinarySerializer(object array)
        {
            string sResult = "";

            try
            {
                MemoryStream memorystr = new MemoryStream();
                BinaryFormatter bformatter = new BinaryFormatter();
                bformatter.Serialize(memorystr, array);

                memorystr.Seek(0, System.IO.SeekOrigin.Begin);
                BinaryFormatter binaryfm = new BinaryFormatter();
                // Reading the stream back straight away means an array that serializes but cannot
                // be read back ends in the catch and yields an empty string.
                object deserialized = binaryfm.Deserialize(memorystr);

                memorystr.Seek(0, System.IO.SeekOrigin.Begin);
                sResult = "<![CDATA[";
                // GetBuffer returns the stream's internal buffer, and the whole buffer is encoded.
                byte[] tb = memorystr.GetBuffer();
                sResult += System.Convert.ToBase64String(tb);
                sResult += "]]>";
                memorystr.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Serialize Error: " + e.Message + ", StackTrace: " + e.StackTrace);
            }

            return sResult;
        }

        /// <summary>
        /// Builds a dotted path from a tree node up to the top, using each node's Text. Nodes whose
        /// parent's Tag is an array get an index counted from 0 among their siblings.
        /// </summary>
        private string GetXPathFromTreeNode(TreeNode node)
        {
            string sResult = "";

            try
            {
                if (node != null)
                {
                    TreeNode node1 = node;
                    while (node1 != null)
                    {
                        // Example: an item node "Steps" that is the third child of an array node,
                        // under "SS", gives "SS.Steps[2]".
                        if (node1.Parent != null && node1.Parent.Tag != null && node1.Parent.Tag.GetType() != null && node1.Parent.Tag.GetType().IsArray)
                        {
                            int iArrayIndex = 0;
                            foreach (TreeNode node2 in node1.Parent.Nodes)
                            {
                                if (node2.Equals(node1))
                                    break;
                                iArrayIndex++;
                            }

                            if (node1.Tag.GetType() != null)
                            {
                                if (sResult != "")
                                    sResult = "." + sResult;
                                sResult = node1.Text + "[" + iArrayIndex + "]" + sResult;
                            }

                            // Skips the array node itself, since the item's text already names the
                            // property that holds the array.
                            node1 = node1.Parent.Parent;
                        }
                        else
                        {
                            if (node1.Tag != null)
                            {
                                if (sResult != "")
                                    sResult = "." + sResult;
                                sResult = node1.Text + sResult;
                            }
                            else if (node1.Level == 1)
                            {
                                if (sResult != "")
                                    sResult = "." + sResult;
                                sResult = node1.Text + sResult;
                            }
                            node1 = node1.Parent;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box and an empty path is returned.
                MessageBox.Show("Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                sResult = "";
            }

            return sResult;
        }
    }
}
