/*
 * Loads and runs a composite test step that owns an ordered array of child steps. Copy rebuilds
 * that array from a step-list XML node, reusing singleton instances, pulling in referenced network
 * configuration and function files, and building parameter Variables for the step and for each
 * child. Execute walks the children by index, feeds In parameters through reflection, dispatches
 * each child by its XML Type text, applies its error handling (continue, stop, jump to a catch,
 * retry or break into an interactive editor) and copies Out values back. Copy must run first,
 * since Execute reads StepXmlNodes and StepsVariables by the same index as Steps. The Done setter
 * ends non-blocking and delayed work and stops logging, and Variable resolves parameter values
 * lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;

using DevelopmentLibraryServices;

namespace DLTestCase
{
    /// <summary>
    /// Composite step whose children live in the inherited m_Elements array, exposed as Steps. Copy
    /// fills the children from XML and Execute runs them in order, using the per-child XML nodes
    /// kept in StepXmlNodes for run mode, error handling and descriptions.
    /// </summary>
    [Serializable]
    public class CCompositeStep : BaseStepEx, DLTestCase.ICompositeStep
    {
        /// <summary>
        /// Running pass/fail flag. Execute sets it true at the start and clears it on any failed
        /// step, error handling may set it true again, and Error returns its negation. It starts
        /// false, so Error reports true before the first Execute.
        /// </summary>
        [NonSerialized]
        protected internal bool bPassFail = false;

        /// <summary>
        /// Index of the child being run, or -1 before Execute has started. currStep and CurrentStep
        /// read it, and it keeps the last index after Execute returns.
        /// </summary>
        internal int currIndx = -1;

        internal int currArr = -1;

        /// <summary>
        /// Static, so one value is shared by every composite step. While it is true (the default),
        /// Copy skips the extra processing of SS and flow-control children that reloads network
        /// configuration and function files.
        /// </summary>
        internal static bool bDeepCopy = true;

        /// <summary>
        /// Static table shared by all composite steps, keyed by a type's full name. Copy puts the
        /// first singleton preemptive step of each type here and returns that same instance for
        /// every later step of the type, so all composites share one object per type.
        /// </summary>
        internal static Hashtable m_Singletons = new Hashtable();

        /// <summary>
        /// Rows of { step ToString text, chart label }. Execute compares column 0 with the running
        /// step's ToString and, on the first match, adds the column 1 label as an X-axis
        /// annotation.
        /// </summary>
        protected string[,] ChartEventDescriptions;

        /// <summary>
        /// Index of the child held in break mode, or -1. While it is 0 or more, each pass of
        /// Execute's loop is sent back to this index, its run mode and error handling become
        /// "Break", and currStep returns the execute button's Tag instead of the array element.
        /// </summary>
        private int breakIndx = -1;

        /// <summary>
        /// Per-step timeout timer. Execute sets its interval from the step's SyncTimeOut and starts
        /// it around the call. The catch in Execute treats a thread abort, or bIsThrown being set,
        /// as a timeout.
        /// </summary>
        internal BaseTestCase.TimerEx watchdog = new BaseTestCase.TimerEx();

        /// <summary>
        /// Call counter used only when the parent is a CFunctionSteps. Execute puts it in the log
        /// tag and then increments it, so successive runs of the same function are tagged .1, .2
        /// and so on.
        /// </summary>
        private int instanceIndx = 1;


        private string m_Assembly = null;

        /// <summary>
        /// Takes the name from the first child's runtime type when a first child exists. Only when
        /// there is none does it return the value stored by the setter, so setting it has no
        /// visible effect once children are loaded.
        /// </summary>
        [BrowsableAttribute(false)]
        public virtual string AssemblyName
        {
            get
            {
                if (m_Elements != null && m_Elements.Length > 0 && m_Elements[0] != null)
                {
                    return m_Elements[0].GetType().Assembly.FullName;
                }
                else
                {
                    return m_Assembly;
                }
            }
            set { m_Assembly = value; }
        }

        private string m_Class = null;

        [XmlIgnoreAttribute]
        [IgnoreDataMember]
        [BrowsableAttribute(false)]
        public virtual string ClassName
        {
            get { return m_Class; }
            set { m_Class = value; }
        }

        /// <summary>
        /// This step's own parameters, built by Copy from its Params node. Execute works on copies
        /// of them and writes their values back by position at the end. A CallFunction caller also
        /// writes argument values straight into these entries of the called function.
        /// </summary>
        internal List<Variable> ThisStepVariables = new List<Variable>();

        /// <summary>
        /// One list of parameter bindings per recorded child node, built by Copy from that node's
        /// Params. Execute indexes it with the same index as Steps and StepXmlNodes.
        /// </summary>
        internal List<List<Variable>> StepsVariables = new List<List<Variable>>();

        /// <summary>
        /// XML node of each child that has a Description. Execute reads Type, RunMode,
        /// ErrorHandling, Description, ErrorDescription, NumberOfRetries and Delay from these nodes
        /// at run time, and also passes them to each child's Copy.
        /// </summary>
        internal ArrayList StepXmlNodes = new ArrayList();

        /// <summary>
        /// Non-blocking steps that were still running when their turn ended and whose error
        /// handling was "Fail". Execute checks them after every later step, and the Done setter
        /// checks them and then clears the set. Being a set, a step added twice is held once.
        /// </summary>
        internal HashSet<object> DelayedSteps = new HashSet<object>();

        /// <summary>
        /// Non-blocking CallFunction steps that were still running when their turn ended and whose
        /// error handling was not "Fail". The Done setter waits for each one to finish before it
        /// does anything else.
        /// </summary>
        internal HashSet<object> DelayedParallelSteps = new HashSet<object>();

        public virtual bool Error
        {
            get
            {
                return !bPassFail;
            }
        }

        /// <summary>
        /// Both constructors build the same ten-row event label table. This one does not pass a
        /// parent to the base.
        /// </summary>
        protected CCompositeStep
        ()
        {
            ChartEventDescriptions = new string[10, 2] { { "DevelopmentLibraryServices.UEUtils.SetupDataCall", "Setup Data Call" }, { "DevelopmentLibraryServices.UEUtils.StartUDPTransfer", "Start UDP Transfer" }, { "DevelopmentLibraryServices.UEUtils.StartFTPTransfer", "Start FTP Transfer" }, { "DevelopmentLibraryServices.SS.LTE.eNodeB.ReleaseRRCConnection", "Redirect Cell" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.Initiate3GToLTEHandover", "Handover" }, { "DevelopmentLibraryServices.SS.LTE.InitiateHandover", "Handover" }, { "DevelopmentLibraryServices.UEUtils.EndDataTransfer", "End Transfer" }, { "DevelopmentLibraryServices.UEUtils.EndDataCall", "End Data Call" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.EnableCompressedMode", "Enable Compressed Mode" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.DisableCompressedMode", "Disable Compressed Mode" } };
        }

        public CCompositeStep(object parent)
            : base(parent)
        {
            ChartEventDescriptions = new string[10, 2] { { "DevelopmentLibraryServices.UEUtils.SetupDataCall", "Setup Data Call" }, { "DevelopmentLibraryServices.UEUtils.StartUDPTransfer", "Start UDP Transfer" }, { "DevelopmentLibraryServices.UEUtils.StartFTPTransfer", "Start FTP Transfer" }, { "DevelopmentLibraryServices.SS.LTE.eNodeB.ReleaseRRCConnection", "Redirect Cell" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.Initiate3GToLTEHandover", "Handover" }, { "DevelopmentLibraryServices.SS.LTE.InitiateHandover", "Handover" }, { "DevelopmentLibraryServices.UEUtils.EndDataTransfer", "End Transfer" }, { "DevelopmentLibraryServices.UEUtils.EndDataCall", "End Data Call" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.EnableCompressedMode", "Enable Compressed Mode" }, { "DevelopmentLibraryServices.SS.UMTS.WCDMA.DisableCompressedMode", "Disable Compressed Mode" } };
        }

        /// <summary>
        /// Fills Steps from val, a node with a Steps child (one element per child step, each
        /// holding a Content element), an optional Name and an optional Params. Each child is
        /// rebuilt by BaseStep.FromFactory; the extra file processing runs only when bDeepCopy is
        /// false. Afterwards the method builds the parameter bindings and the per-child settings.
        /// Errors while building the array are traced and swallowed, so the Params and per-step
        /// part still runs afterwards.
        /// </summary>
        public override void Copy(System.Xml.XmlNode val)
        {
            PropertyInfo pi;
            Type t;
            XmlNode steps;
            XmlNode temp;
            Array vals;
            XmlNodeList nodes;
            Type elemT;
            ConstructorInfo ci;
            int i;
            object newval;
            XmlNode el;
            XmlNode el2;
            XmlAttribute el_attr = null;
            string el_typeStr;
            XmlNode el3;
            XmlNodeList n1;
            XmlDocument fileX;
            XmlNode funcNameN;
            XmlNode funcBody;
            XmlNodeList funcsN;
            bool bFuncFound;
            XmlNode funcN;
            XmlNode funcNameN1;
            FileInfo fi;
            XmlNode funcsN_newelem;
            Type steptype;
            XmlNode vars;
            XmlNodeList varNodes;
            CCompositeStep.Variable var;

            try
            {
                // Steps is found by reflection, so a subclass that redeclares it with another
                // array type gets that element type from GetElementType. If no public instance
                // Steps property exists, pi is null and the outer catch traces the failure.
                pi = this.GetType().GetProperty("Steps", BindingFlags.Instance | BindingFlags.Public);
                t = pi.PropertyType;
                steps = BaseStep.SelectSingleNode(val, pi.Name);


                // Without a Name child the element name is used with its encoded spaces dropped:
                // "Initial_x0020_Conditions" becomes "InitialConditions".
                temp = BaseStep.SelectSingleNode(val, "Name");
                if (temp != null)
                {
                    Name = temp.InnerText;
                }
                else
                {
                    Name = val.Name.Replace("_x0020_", "");
                }

                vals = pi.GetValue(this, null) as Array;

                nodes = steps.ChildNodes;
                elemT = t.GetElementType();

                // A new array is made when none exists but there are child nodes, or when the
                // sizes differ. Example: Steps holds 3 children and the XML holds 5, so object[5]
                // is created and every old child is dropped. If the array type has no int
                // constructor, the sizes stay unequal and the loop below is skipped completely.
                if (vals == null && nodes != null && nodes.Count > 0 || vals != null && nodes != null && vals.Length != nodes.Count)
                {
                    ci = t.GetConstructor(new Type[1] { typeof(int) });
                    if (ci != null)
                    {
                        vals = (Array)ci.Invoke(new object[1] { nodes.Count });
                        pi.SetValue(this, vals, null);
                    }
                }


                // Each child has its own try. A failing child is traced, and its slot keeps
                // whatever it held before, because the SetValue at the end is skipped.
                if (vals != null && nodes != null && vals.Length == nodes.Count)
                {

                    for (i = 0; i < vals.Length; i++)
                    {
                        try
                        {
                            newval = vals.GetValue(i);
                            el = nodes.Item(i);
                            // The first child of Content is the serialized object. A node with no
                            // Content throws here and is handled by the per-child catch.
                            el2 = BaseStep.SelectSingleNode(el, "Content").FirstChild;

                            if (el2 != null)
                            {
                                // The z:Type attribute, in the serialization namespace, names the
                                // serialized type. Its text is the key used in the singleton
                                // table.
                                el_attr = (XmlAttribute)el2.Attributes.GetNamedItem("Type", "http://schemas.microsoft.com/2003/10/Serialization/");
                            }

                            if (el2 != null && el_attr != null)
                            {
                                el_typeStr = el_attr.InnerText;
                                // A registered singleton of this type is used as it is, and
                                // FromFactory is not called, so the XML content of this child is
                                // ignored.
                                if (m_Singletons.Contains(el_typeStr))
                                {
                                    newval = m_Singletons[el_typeStr];

                                }
                                else
                                {
                                    // A step of the DLSMain tree, which the editor names by its path (z:XPath),
                                    // is the live object at that path on the test case's DLSMain; FromFactory
                                    // loads the content into it.
                                    XmlAttribute el_xpath = (XmlAttribute)el2.Attributes.GetNamedItem("XPath", "http://schemas.microsoft.com/2003/10/Serialization/");
                                    if (el_xpath != null && el_xpath.InnerText.StartsWith("DLSMain"))
                                        newval = GetPublicPropertyValue(el_xpath.InnerText);
                                    BaseStep.FromFactory(ref newval, el, elemT, this);
                                }
                            }
                            else
                            {
                                BaseStep.FromFactory(ref newval, el, elemT, this);
                            }

                            // An SS child is prepared further: additional parameters are
                            // configured, except when the process name starts with
                            // "DLTestCaseWizard", and a network configuration file can replace its
                            // content.
                            if (!bDeepCopy && newval is DevelopmentLibraryServices.SS.SS)
                            {
                                if (!TCRef.ProcessName.StartsWith("DLTestCaseWizard"))
                                {
                                    TCRef.ConfigureAdditionalParameters();
                                }

                                el3 = BaseStep.SelectSingleNode(el, "Content");
                                // The first File element anywhere in the owning document names the
                                // configuration file. When its text is not empty, the inner XML of
                                // the file's first Content element replaces this child's Content,
                                // so the file's settings win over the inline ones. Any load or
                                // lookup failure becomes a single generic exception, which the
                                // per-child catch traces.
                                n1 = el.OwnerDocument.GetElementsByTagName("File");

                                if (n1.Count >= 1 && n1[0].InnerText != "")
                                {
                                    try
                                    {
                                        fileX = new XmlDocument();
                                        fileX.XmlResolver = null;
                                        fileX.Load(n1[0].InnerText);
                                        el3.InnerXml = fileX.GetElementsByTagName("Content")[0].InnerXml;
                                    }
                                    catch
                                    {
                                        throw new Exception("Network Configuration File (.ncf) file is invalid.");

                                    }
                                }

                                // Deep copy is turned on in the base class only for this
                                // AssignValue, so the SS object is filled from the whole Content,
                                // and it is turned off afterwards no matter what it was before.
                                BaseStep.bDeepCopy = true;
                                BaseStep.AssignValue(ref newval, el);
                                BaseStep.bDeepCopy = false;
                            }
                            else if (!bDeepCopy && newval is IFlowControlStep)
                            {
                                // A CallFunction whose FunctionName ends in ".fcn" refers to a
                                // function kept in a file. The first Function in that file is
                                // copied into this document's Functions list, and both
                                // FunctionName nodes are renamed to that function's name.
                                if (newval is CallFunction)
                                {
                                    funcNameN = GetXmlElementChild(el, "FunctionName");
                                    // GetXmlElementChild searches depth-first, so this finds the
                                    // first FunctionName under Content, which can differ from
                                    // funcNameN.
                                    funcBody = GetXmlElementChild(GetXmlElementChild(el, "Content"), "FunctionName");
                                    if (funcNameN != null && funcNameN.InnerText.EndsWith(".fcn"))
                                    {

                                        try
                                        {
                                            fileX = new XmlDocument();
                                            fileX.XmlResolver = null;
                                            string path = funcNameN.InnerText;
                                            // Only a path starting with "C:\" (in any case) counts
                                            // as absolute; every other path, including one on
                                            // another drive, is put under a fixed suites folder.
                                            // That folder is under Public Documents on OS major
                                            // version 6 and later, and under Program Files
                                            // otherwise. Example: "Sub\F.fcn" becomes
                                            // "...\Suites\Sub\F.fcn". Doubled backslashes from the
                                            // join are collapsed.
                                            if (!path.ToUpper().StartsWith("C:\\"))
                                            {
                                                if (System.Environment.OSVersion.Version.Major >= 6)
                                                {
                                                    path = "C:\\Users\\Public\\Documents\\Miroria Communications\\Test Manager\\Suites\\" + path;
                                                    path = path.Replace("\\\\", "\\");
                                                }
                                                else
                                                {
                                                    path = "C:\\Program Files\\Miroria Communications\\Test Manager\\Suites\\" + path;
                                                    path = path.Replace("\\\\", "\\");
                                                }
                                            }
                                            fileX.Load(path);
                                            funcsN = fileX.GetElementsByTagName("Function");
                                            if (funcsN.Count > 0)
                                            {
                                                funcN = funcsN[0];

                                                // funcsN is reused. From here on it holds the
                                                // Functions elements of the test document, and only
                                                // the first one receives imported functions.
                                                funcsN = el.OwnerDocument.GetElementsByTagName("Functions");

                                                bFuncFound = true;

                                                funcNameN1 = GetXmlElementChild(funcN, "Name");
                                                if (funcNameN1 != null)
                                                {

                                                    // A function with an empty Name takes the file name
                                                    // with its extension, so ".../Sub/F.fcn" gives
                                                    // "F.fcn". That name is then written into both
                                                    // FunctionName nodes.
                                                    if (funcNameN1.InnerText == "")
                                                    {
                                                        fi = new FileInfo(path);
                                                        funcNameN1.InnerXml = fi.Name;

                                                    }

                                                    funcNameN.InnerXml = funcNameN1.InnerXml;
                                                    funcBody.InnerXml = funcNameN1.InnerXml;

                                                    // bFuncFound stays true only when no function
                                                    // already in the list has the same Name. Only then
                                                    // is the function appended, so repeated calls to the
                                                    // same file import it once per document.
                                                    foreach (XmlNode itm in funcsN[0])
                                                    {
                                                        XmlNode itmName = GetXmlElementChild(itm, "Name");
                                                        if (itmName != null && itmName.InnerXml == funcNameN1.InnerXml)
                                                        {
                                                            bFuncFound = false;
                                                            break;
                                                        }

                                                    }

                                                }
                                                if (bFuncFound)
                                                {
                                                    // The copy is a new Function element in a fixed
                                                    // namespace holding the file function's inner XML.
                                                    // The file's own element is not moved into this
                                                    // document.
                                                    funcsN_newelem = el.OwnerDocument.CreateElement("", "Function", "http://DL2");
                                                    funcsN_newelem.InnerXml = ((XmlElement)funcN).InnerXml;
                                                    funcsN[0].AppendChild(funcsN_newelem);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any failure in reading or merging the file becomes
                                            // one generic exception, which the per-child catch
                                            // traces.
                                            throw new Exception("Function configuration file (.fcn) file is invalid.");
                                        }
                                    }
                                }
                                // The XML, possibly with its renamed FunctionName nodes, is then
                                // applied to the flow-control step.
                                BaseStep.AssignValue(ref newval, el);
                            }

                            // Second singleton check, keyed by runtime type. The first singleton
                            // preemptive instance of a type is registered, and any later one is
                            // replaced by it. This uses the same table as the z:Type lookup above.
                            if (newval is IPreemtive && ((IPreemtive)newval).Singleton)
                            {
                                steptype = newval.GetType();
                                if (m_Singletons.Contains(steptype.FullName))
                                {
                                    newval = m_Singletons[steptype.FullName];

                                }
                                else
                                {
                                    m_Singletons[steptype.FullName] = newval;


                                }
                            }


                            vals.SetValue(newval, i);
                        }
                        catch (Exception Ex)
                        {

                            System.Diagnostics.Trace.WriteLine(Ex);

                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // Failures outside the per-child loop, such as a missing Steps child, are only
                // traced; the parameter and per-step setup below still runs.
                System.Diagnostics.Trace.WriteLine(Ex);

            }

            vars = BaseStep.SelectSingleNode(val, "Steps");

            varNodes = vars == null ? null : vars.ChildNodes;

            //Variables
            vars = SelectSingleNode(val, "Params");

            // Each Params entry becomes an In variable of this step. The Value text is stored as
            // from_toName, and there is no linked step. Reading the variable therefore evaluates
            // that text as an expression against the engine's variables; it is not used as a
            // literal.
            if (vars != null)
            {
                ThisStepVariables.Clear();
                StepsVariables.Clear();
                foreach (XmlNode n in vars.ChildNodes)
                {
                    temp = SelectSingleNode(n, "Name");
                    XmlNode varVal = SelectSingleNode(n, "Value");
                    var = new CCompositeStep.Variable(this, temp.InnerText, null, varVal.InnerText, CCompositeStep.Variable.EPassBy.In, TCRef.Engine.ThisStepVariables);
                    ThisStepVariables.Add(var);
                }
            }
            // The child type text can replace the deserialized object. "Interactive" gives a new
            // CInteractive, and "None" gives a CNone. An empty "Configuration" as the first step
            // of the Initial Conditions list is the test case's shared SS object.
            if (m_Elements != null)
            {
                for (int j = 0; j < m_Elements.Length; j++)
                {
                    if (varNodes != null && j < varNodes.Count)
                    {
                        XmlNode stepType = BaseStep.SelectSingleNode(varNodes[j], "Type");
                        XmlNode stepContent = BaseStep.SelectSingleNode(varNodes[j], "Content");
                        if (stepType != null)
                        {
                            if (stepType.InnerText == "Interactive")
                            {
                                m_Elements[j] = new CInteractive(this);
                            }
                            else if (stepType.InnerText == "None")
                            {
                                m_Elements[j] = new CNone();
                            }
                            else if (stepType.InnerText == "Configuration" && stepContent.InnerText == "" && val.Name == "Initial_x0020_Conditions" && j == 0)
                            {
                                m_Elements[j] = TCRef.DLSRef.SS;
                            }
                        }
                        XmlNode stepDescription = BaseStep.SelectSingleNode(varNodes[j], "Description");
                        XmlNode stepRunMode = BaseStep.SelectSingleNode(varNodes[j], "RunMode");
                        XmlNode stepErrorHandling = BaseStep.SelectSingleNode(varNodes[j], "ErrorHandling");

                        // A test-wide error handling other than Default overwrites the
                        // ErrorHandling text in each child's XML. Execute reads that text later,
                        // so the override applies to every step.
                        if (TCRef.Test_Criteria.ErrorHandling != BaseDLTestCase.Test_CriteriaType.EErrorHandling.Default)
                        {
                            stepErrorHandling.InnerText = TCRef.Test_Criteria.ErrorHandling.ToString();
                        }



                        // Only nodes with a Description are recorded in StepXmlNodes and given a
                        // parameter list. Execute relies on these entries being present for every
                        // child index it runs.
                        if (stepDescription != null)
                        {
                            StepXmlNodes.Add(varNodes[j]);
                            // RunMode and ErrorHandling are parsed by enum name. Text that does
                            // not match throws out of Copy, because this part has no catch.
                            if (m_Elements[j] != null && m_Elements[j] is BaseStepEx)
                            {
                                ((BaseStepEx)m_Elements[j]).Description = stepDescription.InnerText;
                                ((BaseStepEx)m_Elements[j]).RunMode = (RunModeType)Enum.Parse(typeof(RunModeType), stepRunMode.InnerText);
                                ((BaseStepEx)m_Elements[j]).ErrorHandling = (ErrorHandlingType)Enum.Parse(typeof(ErrorHandlingType), stepErrorHandling.InnerText);
                            }
                            //Variables
                            StepsVariables.Add(new List<CCompositeStep.Variable>());
                            // Each child parameter is bound to the child (m_Step) and linked to
                            // this composite (m_FromToStep). Its Value text becomes the expression
                            // or linked variable name, and its Type text (In, Out or InOut) sets
                            // the direction. The lookup list holds this step's parameters followed
                            // by the engine's.
                            vars = SelectSingleNode(varNodes[j], "Params");

                            if (vars != null)
                            {
                                foreach (XmlNode n in vars.ChildNodes)
                                {
                                    temp = SelectSingleNode(n, "Name");
                                    XmlNode varVal = SelectSingleNode(n, "Value"); ;
                                    XmlNode varType = SelectSingleNode(n, "Type");
                                    List<Variable> vVars = new List<Variable>(ThisStepVariables);
                                    vVars.AddRange(TCRef.Engine.ThisStepVariables);
                                    var = new CCompositeStep.Variable(m_Elements[j], temp.InnerText, this, varVal.InnerText, (CCompositeStep.Variable.EPassBy)Enum.Parse(typeof(CCompositeStep.Variable.EPassBy), varType.InnerText), vVars);
                                    StepsVariables[j].Add(var);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns node itself when its name equals xpath. Otherwise it returns the first direct
        /// child whose name after the last colon matches, so "z:Content" matches "Content".
        /// Grandchildren are not searched, and null means no match. Unqualified calls in this class
        /// use this method, not BaseStep's.
        /// </summary>
        static private XmlNode SelectSingleNode(XmlNode node, string xpath)
        {
            XmlNode xn = null;
            XmlNode xn2 = null;
            if (node.Name != xpath)
            {
                foreach (XmlNode n in node.ChildNodes)
                {
                    string[] names = n.Name.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (names[names.Length - 1] == xpath)
                    {
                        xn = n;
                        break;
                    }
                }
                if (xn == null && xn2 != null)
                    xn = SelectSingleNode(xn2, xpath);
                return xn;
            }
            return node;
        }

        static private XmlElement GetXmlElementSibling(XmlElement curElem, string siblingName)
        {
            foreach (XmlNode c in curElem.ParentNode.ChildNodes)
                if (c.Name == siblingName)
                    return (XmlElement)c;
            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search that includes curElem itself and compares the full name
        /// with its prefix. It returns the first match in document order, or null.
        /// </summary>
        static private XmlNode GetXmlElementChild(XmlNode curElem, string childName)
        {
            XmlNode node;

            if (curElem.Name == childName)
                return curElem;
            else
            {
                foreach (XmlNode c in curElem.ChildNodes)
                {
                    node = GetXmlElementChild(c, childName);
                    if (node != null)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// A bool assigned to a string property becomes lower case, so true gives "true". Every
        /// other value goes through Convert.ChangeType, which turns "5" into 5 for an int property
        /// and throws for null or for text that cannot be converted to a value type.
        /// </summary>
        static private object AssignValue(Type t, object val)
        {
            if (t == typeof(string) && val is bool)
                return val.ToString().ToLower();
            else
                return Convert.ChangeType(val, t);
        }

        /// <summary>
        /// Get and set use m_Elements directly. Replacing the array does not change StepXmlNodes or
        /// StepsVariables, which Execute indexes in step with it.
        /// </summary>
        [BrowsableAttribute(false)]
        public virtual object[] Steps
        {
            get
            {
                return m_Elements;
            }
            set
            {
                m_Elements = value;
            }
        }

        [BrowsableAttribute(false)]
        public virtual int CurrentStep
        {
            get
            {
                return currIndx;
            }
        }

        /// <summary>
        /// Collects the peripherals needed by every child whose RunMode is not "Skip". A BaseStepEx
        /// child reports its own list. A plain BaseStep child adds a fixed name for each of the
        /// LTE, UMTS and C2K families found in its namespace or as an m_ child in its XML. Names
        /// are not de-duplicated.
        /// </summary>
        [XmlIgnoreAttribute]
        [IgnoreDataMember]
        [BrowsableAttribute(false)]
        public override string[] RequiredPeripherals
        {
            get
            {
                List<string> peripherals = new List<string>();
                for (int i = 0; Steps != null && i < Steps.Length; i++)
                {
                    if (StepXmlNodes.Count > i)
                    {
                        if (BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "RunMode").InnerText == "Skip")
                        {
                            continue;
                        }
                    }
                    if (Steps[i] is BaseStepEx)
                    {
                        peripherals.AddRange(((BaseStepEx)Steps[i]).RequiredPeripherals);
                    }
                    else if (Steps[i] is BaseStep)
                    {
                        if (Steps[i].GetType().Namespace.Contains("LTE") || BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "m_LTE") != null)
                        {
                            peripherals.Add("E2010S_NE");
                        }
                        if (Steps[i].GetType().Namespace.Contains("UMTS") || BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "m_UMTS") != null)
                        {
                            peripherals.Add("SR3420");
                        }
                        if (Steps[i].GetType().Namespace.Contains("C2K") || BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "m_C2K") != null)
                        {
                            peripherals.Add("SR3452_1");
                        }
                    }
                }
                return peripherals.ToArray();
            }
        }

        /// <summary>
        /// Returns true or throws with the zero-based index of the first invalid child that is not
        /// skipped; it never returns false. Children that are not BaseStepEx count as valid.
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnoreAttribute]
        [IgnoreDataMember]
        public override bool Valid
        {
            get
            {
                for (int i = 0; Steps != null && i < Steps.Length; i++)
                {
                    if (StepXmlNodes.Count > i)
                    {
                        if (BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "RunMode").InnerText == "Skip")
                        {
                            continue;
                        }
                    }
                    bool bValid = Steps[i] is BaseStepEx ? ((BaseStepEx)Steps[i]).Valid : true;

                    if (!bValid)
                    {
                        throw new Exception("Step " + i + " is not valid.");
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// In break mode this is the object being edited, held on the execute button's Tag.
        /// Otherwise it is the array element at currIndx.
        /// </summary>
        private object currStep
        {
            get
            {
                return breakIndx < 0 ? Steps[currIndx] : TCRef.btnExecute1.Tag;
            }
        }

        /// <summary>
        /// Finds this step in the parent's Steps by reference and returns -1 when it is absent. The
        /// parent must be a CCompositeStep, or the cast throws.
        /// </summary>
        [BrowsableAttribute(false)]
        internal int OwnIndx
        {
            get
            {
                object[] currSteps = ((CCompositeStep)m_Parent).Steps;
                for (int i = 0; i < currSteps.Length; i++)
                {
                    if (currSteps[i] == this)
                        return i;
                }
                return -1;
            }
        }

        /// <summary>
        /// Runs the children in order and returns Pass or Fail. The loop counter i is also the jump
        /// mechanism: a jump sets i to target - 1, so the for statement's i++ lands on the target,
        /// and i-- repeats the current child. Settings come from StepXmlNodes[i] and parameter
        /// bindings from StepsVariables[i].
        /// </summary>
        public virtual DLSResultEnum Execute
        ()
        {
            // Log tag prefix. Under the engine, index 0 is "Init", 1 is "Test" and anything else
            // is "Clean". Under a function list it is "Func" plus the 1-based position, a dot and
            // the call count, so the second run of the third function is "Func3.2". Under any
            // other parent it stays empty.
            string stepsTag = "";

            if (m_Parent is CEngine)
            {
                if (OwnIndx == 0)
                    stepsTag += "Init";
                else if (OwnIndx == 1)
                    stepsTag += "Test";
                else
                    stepsTag += "Clean";
            }
            else if (m_Parent is CFunctionSteps)
            {
                stepsTag += "Func" + (OwnIndx + 1).ToString() + "." + instanceIndx++;
            }

            DateTime t = DateTime.Now;

            bPassFail = true;
            m_LastError = null;
            Tag = null;
            m_ToBeDone = m_IsDone = false;

            DLSResultEnum dlsResult = 0;
            string type = "None";
            string runMode = "Normal";
            string errorHandling = "Fail";
            string errDesc = "";
            string description = "";
            int? retry = null;
            int delay = 0;

            // Each entry is { index after the Catch, index of the Try }. Example: a Try at 2 whose
            // m_CatchIndx is 6 pushes { 7, 2 }. A Try pushes an entry and a Catch pops one, and
            // failure handling uses the top entry.
            Stack<int[]> tryCatch = new Stack<int[]>();
            // Indices of the For steps entered so far. A For not on the stack is copied from its
            // XML, which resets it, and pushed. Reaching it again pops every loop pushed after it.
            // Example: with [1, 4], revisiting 1 pops 4, so the inner loop is reset on its next
            // entry.
            Stack<int> forLoops = new Stack<int>();

            breakIndx = -1;

            // The handler is attached again on each call to Execute.
            watchdog.Elapsed += new System.Timers.ElapsedEventHandler(TCRef.watchdog_Elapsed);

            // Working copies: this step's parameters first, then the engine's. The write-back
            // after the loop relies on this order. With 2 own and 3 engine variables, vars[0..1]
            // go back to this step and vars[2..4] go back to the engine.
            List<Variable> vars = new List<Variable>();

            for (int i = 0; i < ThisStepVariables.Count; i++)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Param " + (i + 1) + ": " + ThisStepVariables[i].m_Name + " (Init) " + ThisStepVariables[i].Value);
                vars.Add(new Variable(ThisStepVariables[i], null));
            }
            for (int i = 0; i < TCRef.Engine.ThisStepVariables.Count; i++)
            {
                vars.Add(new Variable(TCRef.Engine.ThisStepVariables[i], null));
            }


            for (int i = 0; Steps != null && i < Steps.Length; i++)
            {
                currIndx = i;

                int nextIndx = -1;

                // Abort, or an ended composite, stops the loop before child i runs.
                if (BaseTestCase.m_bToAbort || m_ToBeDone)
                    break;

                // A pause busy-waits in short sleeps until the pause flag is cleared.
                if (BaseTestCase.m_bToPause)
                {
                    BaseTestCase.m_bIsPaused = true;
                    while (BaseTestCase.m_bToPause)
                        BaseTestCase.CustomSleep(1);
                }

                // Outside break mode all settings come from the child's XML. In break mode i is
                // sent back to breakIndx and run mode and error handling become "Break", which
                // keeps the same child under the editor.
                if (breakIndx < 0)
                {
                    type = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "Type").InnerText;
                    runMode = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "RunMode").InnerText;
                    errorHandling = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "ErrorHandling").InnerText;
                    description = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "Description").InnerText;
                    errDesc = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "ErrorDescription").InnerText;
                }
                else
                {
                    i = breakIndx;

                    type = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "Type").InnerText;
                    runMode = "Break";
                    errorHandling = "Break";
                    description = "";
                    errDesc = "";
                }

                if (Steps[i] is IStep)
                {
                    try
                    {
                        //Run Mode
                        if (runMode == "Skip")
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.USERINFO, stepsTag + " Step " + (i + 1) + ": " + description + " - Skipping step");
                            TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + Steps[i].ToString());
                            TCRef.PostSummaryResultMessage("Current Step", Steps[i].GetType().FullName, stepsTag + " " + (i + 1));
                            TCRef.PostSummaryResultMessage("Step Status", Steps[i].GetType().FullName, "Skipped");
                            continue;
                        }

                        //Variable Parameters
                        List<Variable> tVars = new List<Variable>();
                        List<string> freshVars = new List<string>();
                        Hashtable tValsPassedIn = new Hashtable();

                        for (int j = 0; j < StepsVariables[i].Count; j++)
                        {

                            tVars.Add(new Variable(StepsVariables[i][j], vars));
                        }
                        // Inputs (In and InOut) are gathered by child kind. A CallFunction
                        // receives them straight into the called function's parameters with the
                        // same name. A CNone assigns them to the working variables with the same
                        // name. Wait properties are set at once. For all other kinds the converted
                        // value is kept in tValsPassedIn and applied after the child's Copy, so
                        // the XML reload does not overwrite it.
                        foreach (Variable v in tVars)
                        {
                            if (v.m_PassBy != CCompositeStep.Variable.EPassBy.Out)
                            {
                                if (Steps[i] is CallFunction)
                                {
                                    CCompositeStep func = ((CallFunction)Steps[i]).Function;
                                    if (func != null)
                                    {
                                        List<CCompositeStep.Variable> funcVars = func.ThisStepVariables;
                                        foreach (CCompositeStep.Variable fv in funcVars)
                                        {
                                            if (fv.m_Name == v.m_Name)
                                            {
                                                fv.Value = v.Value;
                                                freshVars.Add(fv.m_Name);
                                            }

                                        }
                                    }
                                }
                                else if (Steps[i] is DevelopmentLibraryServices.SS.SS)
                                {
                                    // For an SS child only the text after the last dot names the
                                    // property. Example: "Cell.Power" sets Power. A name without a
                                    // dot is ignored.
                                    int index = v.m_Name.LastIndexOf(".");
                                    if (index >= 0)
                                    {
                                        string structName = v.m_Name.Substring(0, index);
                                        string varName = v.m_Name.Substring(index + 1);
                                        PropertyInfo pi = Steps[i].GetType().GetProperty(varName);
                                        if (pi != null)
                                            tValsPassedIn[pi] = AssignValue(pi.PropertyType, v.Value);
                                    }

                                }
                                else if (Steps[i] is TRACE)
                                {
                                    PropertyInfo pi = Steps[i].GetType().GetProperty(v.m_Name);
                                    if (pi != null)
                                    {
                                        tValsPassedIn[pi] = AssignValue(pi.PropertyType, v.Value);

                                    }
                                }
                                else if (Steps[i] is CNone)
                                {

                                    foreach (Variable vv in vars)
                                    {
                                        if (vv.m_Name == v.m_Name)
                                        {
                                            vv.Value = v.Value;
                                        }

                                    }
                                }
                                else if (Steps[i] is Wait)
                                {
                                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "v.m_Name :" + v.m_Name);
                                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "v.Value :" + v.Value);
                                    PropertyInfo pi = null;
                                    try
                                    {
                                        pi = Steps[i].GetType().GetProperty(v.m_Name);
                                    }
                                    catch (System.Reflection.AmbiguousMatchException x)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "catch (System.Reflection.AmbiguousMatchException x)");
                                        pi = Steps[i].GetType().GetProperty(v.m_Name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                                    }
                                    if (pi != null)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "pi != null");
                                        pi.SetValue(Steps[i], AssignValue(pi.PropertyType, v.Value), null);
                                        tValsPassedIn[pi] = AssignValue(pi.PropertyType, v.Value);
                                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "piVals[pi] :" + tValsPassedIn[pi]);
                                    }
                                }
                                else
                                {
                                    PropertyInfo pi = null;
                                    try
                                    {
                                        pi = Steps[i].GetType().GetProperty(v.m_Name);
                                    }
                                    catch (System.Reflection.AmbiguousMatchException x)
                                    {
                                        pi = Steps[i].GetType().GetProperty(v.m_Name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                                    }
                                    if (pi != null)
                                    {
                                        tValsPassedIn[pi] = AssignValue(pi.PropertyType, v.Value);
                                    }
                                }
                            }
                        }

                        // The called function's parameters that were not passed this time lose
                        // their stored value. Reading them then evaluates their default text
                        // again, so values from an earlier call do not carry over.
                        if (Steps[i] is CallFunction)
                        {
                            CCompositeStep func = ((CallFunction)Steps[i]).Function;
                            if (func != null)
                            {
                                foreach (CCompositeStep.Variable v in func.ThisStepVariables)
                                {
                                    if (!freshVars.Contains(v.m_Name))
                                    {
                                        v.m_Value = null;
                                    }
                                }
                            }
                        }

                        // In break mode no child is reloaded from XML. SS children are never
                        // reloaded, so their live configuration is kept. A For is reloaded only on
                        // its first entry, so its counter survives its own iterations.
                        if (breakIndx < 0)
                        {

                            if (Steps[i] is For)
                            {
                                if (!forLoops.Contains(i))
                                {
                                    forLoops.Push(i);
                                    ((BaseStep)Steps[i]).Copy((XmlNode)StepXmlNodes[i]);
                                }
                                else
                                {
                                    while (forLoops.Peek() != i)
                                        forLoops.Pop();
                                }
                            }

                            else if (!(Steps[i] is DevelopmentLibraryServices.SS.SS))
                            {
                                try
                                {
                                    ((BaseStep)Steps[i]).Copy((XmlNode)StepXmlNodes[i]);
                                }
                                catch (InvalidCastException)
                                {
                                    MethodInfo copy = Steps[i].GetType().GetMethod("Copy", BindingFlags.Instance | BindingFlags.Public);
                                    if (copy != null)
                                        copy.Invoke(Steps[i], new object[] { (XmlNode)StepXmlNodes[i] });
                                }
                            }
                        }

                        if (Steps[i] is BaseStepEx)
                        {
                            ((BaseStepEx)Steps[i]).ErrorHandling = (ErrorHandlingType)Enum.Parse(typeof(ErrorHandlingType), errorHandling);
                        }

                        // Inputs are applied after the reload so they win over the XML values, and
                        // each one is logged as (In).
                        foreach (PropertyInfo p in tValsPassedIn.Keys)
                        {
                            p.SetValue(Steps[i], tValsPassedIn[p], null);
                            TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + p.Name + " (In) " + (tValsPassedIn[p] == null ? "null" : tValsPassedIn[p]));
                        }


                        // Break mode starts for a "Break" run mode (but not for TRACE or Return),
                        // for an Interactive child, or when break mode is already on. The global
                        // break flag is raised, the type text is turned into the editor's step
                        // type, and the child's XML element is handed to the editor.
                        if ((runMode == "Break" && !(Steps[i] is TRACE) && !(Steps[i] is Return) || type == "Interactive") || breakIndx >= 0)
                        {
                            BaseTestCase.m_bToBreak = true;
                            breakIndx = i;

                            switch (type)
                            {
                                case "Action":
                                    TCRef.StepType = StepType.Action;
                                    break;
                                case "Configuration":
                                    TCRef.StepType = StepType.Configuration;
                                    break;
                                case "Logging":
                                    TCRef.StepType = StepType.Logging;
                                    break;
                                case "Query":
                                    TCRef.StepType = StepType.Query;
                                    break;
                                case "FlowControl":
                                    TCRef.StepType = StepType.FlowControl;
                                    break;
                                case "Interactive":
                                    TCRef.StepType = StepType.Interactive;
                                    break;
                                default:
                                    TCRef.StepType = StepType.None;
                                    break;

                            }

                            TCRef.EditableXMLElement = new XmlElement[] { (XmlElement)StepXmlNodes[i] };

                            // With no hosting form, a top-most 770 by 740 window is made to host
                            // the test case control and shown. Otherwise only the property grid is
                            // refreshed to show this child.
                            if (TCRef.ParentForm == null)
                            {
                                Form newF = new Form();
                                newF.SuspendLayout();
                                newF.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                                newF.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                                newF.ClientSize = new System.Drawing.Size(770, 740);
                                newF.Name = "MainWindow";
                                newF.Text = "CS8 Development Library UI Tester MainWindow";
                                TCRef.Location = new System.Drawing.Point(0, 0);
                                TCRef.Name = "BaseDLTestCase";
                                TCRef.Size = new System.Drawing.Size(770, 718);
                                TCRef.TabIndex = 1;
                                TCRef.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                newF.Controls.Add(TCRef);
                                newF.ResumeLayout(false);
                                newF.TopMost = true;
                                newF.Show();

                            }
                            else
                            {
                                TCRef.propertyGrid1.Refresh();
                            }
                            // Waits until the user interface clears the break flag.
                            while (BaseTestCase.m_bToBreak)
                                BaseTestCase.CustomSleep(1);

                            // In the standalone window, break mode ends here and the loop moves on
                            // without running this child.
                            if (TCRef.ParentForm == null)
                            {
                                breakIndx = -1;
                                continue;
                            }
                            // The text of the root of the selected tree node becomes the type used
                            // for dispatch below, so the user's choice in the tree decides the
                            // call. An Interactive child is first saved as generated code.
                            TreeNode node = TCRef.treeView1.SelectedNode;
                            while (node.Level > 0)
                            {
                                node = node.Parent;
                            }
                            if (type == "Interactive")
                            {
                                SaveInteractive(node.Text);
                            }
                            type = node.Text;
                        }

                        TCRef.PostMessage(BaseTestCase.eEvents.USERINFO, stepsTag + " Step " + (i + 1) + ": " + description + " - Starting execution");
                        TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + currStep.ToString());
                        TCRef.PostSummaryResultMessage("Current Step", currStep.GetType().FullName, stepsTag + " " + (i + 1));
                        TCRef.PostSummaryResultMessage("Step Status", currStep.GetType().FullName, "Executing ...");
                        for (int j = 0; j < ChartEventDescriptions.GetLength(0); ++j)
                        {
                            if (ChartEventDescriptions[j, 0] == currStep.ToString())
                            {
                                TCRef.AddXAxisAnnotation(ChartEventDescriptions[j, 1], "enumLabelPosition_Middle", "enumColor_Green", "Events", new DateTime?());
                                break;
                            }
                        }
                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "((IStep)currStep).SyncTimeOut :" + ((IStep)currStep).SyncTimeOut);
                        // The timeout is SyncTimeOut plus 2 seconds, in milliseconds: SyncTimeOut
                        // 10 gives 12000. The timer runs for these types, but not for a Wait. Its
                        // name, for example "Init.3 12", carries the tag, the 1-based step number
                        // and the seconds.
                        watchdog.Interval = (((IStep)currStep).SyncTimeOut + 2) * 1000;
                        if ((type == "Action" || type == "Configuration" || type == "Query" || type == "Logging" || (type == "FlowControl" && !(Steps[i] is Wait))))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Type is:" + type.ToString() + ", Steps[currIndx] is" + Steps[i].ToString());
                            watchdog.Start(stepsTag + "." + (i + 1) + " " + (watchdog.Interval / 1000));
                        }
                        DateTime t1 = DateTime.Now;
                        // A call needs both the interface and the matching type text. When none of
                        // the branches matches, dlsResult keeps the previous child's value.
                        if (currStep is DevelopmentLibraryServices.IActionStep && type == "Action")
                            dlsResult = ((DevelopmentLibraryServices.IActionStep)currStep).Invoke();
                        else if (currStep is ICommitStep && type == "Configuration")
                            dlsResult = ((ICommitStep)currStep).Commit();
                        else if (currStep is IQueryStep && type == "Query")
                            dlsResult = ((IQueryStep)currStep).Query();
                        else if (Steps[i] is IFlowControlStep && type == "FlowControl")
                        {
                            dlsResult = ((IFlowControlStep)Steps[i]).Execute();

                            if (Steps[i] is CFlowControl)
                            {
                                // A flow-control step can set its next index, which becomes the
                                // jump target if the step passes.
                                nextIndx = ((CFlowControl)Steps[i]).m_NextIndx;
                            }
                            if (Steps[i] is Try)
                            {
                                // Retry count and delay of the Try come from its XML, and both are
                                // in place before any failure inside the block uses them.
                                tryCatch.Push(new int[2] { ((Try)Steps[i]).m_CatchIndx + 1, i });
                                XmlNode n = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "NumberOfRetries");
                                if (n != null)
                                {
                                    ((Try)Steps[i]).m_Retries = int.Parse(n.InnerText);
                                }
                                XmlNode d = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "Delay");
                                if (d != null)
                                {
                                    ((Try)Steps[i]).m_Delay = int.Parse(d.InnerText);
                                }
                            }

                            else if (Steps[i] is Catch)
                            {
                                tryCatch.Pop();
                            }
                        }
                        else if (currStep is ILoggingStep && type == "Logging")
                            dlsResult = ((ILoggingStep)currStep).StartLogging();
                        else if (currStep is CNone)
                            dlsResult = 0;


                        // Only an exact Pass result counts as passing. Later checks can still turn
                        // this into a failure.
                        bPassFail = (dlsResult == DLSResultEnum.DLSCommon_Result_Pass);

                        bool bAllDone = false;
                        // A blocking preemptive step is polled until it reports Done. Abort or an
                        // ended composite stops the wait, fails the step and reports a timeout.
                        // The report goes to an error box when the handling text contains "Fail",
                        // so for both "Fail" and "ContinueButFail".
                        while (!bAllDone)
                        {
                            bAllDone = true;
                            if (currStep is IPreemtive)
                            {
                                if (((IPreemtive)currStep).Blocking && !((IPreemtive)currStep).Done)
                                {
                                    bAllDone = false;
                                }
                            }
                            if (BaseTestCase.m_bToAbort || m_ToBeDone)
                            {
                                TCRef.PostMessage(errorHandling.Contains("Fail") ? BaseTestCase.eEvents.ERRORBOXSHOW : BaseTestCase.eEvents.USERINFO, stepsTag + " Step " + (i + 1) + ": Execution Timeout");
                                bPassFail = false;
                                break;
                            }
                            if (!bAllDone)
                                BaseTestCase.CustomSleep(1);
                        }

                        watchdog.Stop();
                        // Result checks. A blocking or non-preemptive query fails on its Error
                        // flag, and a blocking or non-preemptive CallFunction likewise. Other
                        // steps fail when LastException is set. A non-blocking step still running
                        // is put off instead: into DelayedSteps under "Fail" handling, or, for a
                        // CallFunction, into DelayedParallelSteps otherwise.
                        if (currStep is IQueryStep && type == "Query")
                        {
                            if (!(currStep is IPreemtive) || ((IPreemtive)currStep).Blocking)
                            {
                                if (((IQueryStep)currStep).Error)
                                {
                                    bPassFail = false;
                                }
                            }
                            else
                            {
                                if (!((IPreemtive)currStep).Done && errorHandling == "Fail")
                                {
                                    DelayedSteps.Add(currStep);
                                }
                            }
                        }
                        else if (Steps[i] is CallFunction && type == "FlowControl")
                        {
                            if (!(Steps[i] is IPreemtive) || ((IPreemtive)Steps[i]).Blocking)
                            {
                                if (((CallFunction)Steps[i]).Error)
                                {
                                    bPassFail = false;
                                }
                            }
                            else
                            {
                                if (!((IPreemtive)Steps[i]).Done && errorHandling == "Fail")
                                {
                                    DelayedSteps.Add(Steps[i]);
                                }
                                else if (!((IPreemtive)Steps[i]).Done && !((IPreemtive)Steps[i]).Blocking)
                                {
                                    DelayedParallelSteps.Add(Steps[i]);
                                }
                            }
                        }
                        else
                        {
                            if (((IStep)currStep).LastException != null)
                            {
                                if (!(currStep is IPreemtive) || ((IPreemtive)currStep).Blocking)
                                {
                                    bPassFail = false;
                                }
                                else
                                {
                                    if (!((IPreemtive)currStep).Done && errorHandling == "Fail")
                                    {
                                        DelayedSteps.Add(currStep);
                                    }
                                }
                            }
                        }


                        if (!(currStep is IPreemtive && !((IPreemtive)currStep).Blocking && !((IPreemtive)currStep).Done))
                        {
                            System.Diagnostics.Trace.WriteLine(dlsResult);
                        }

                        // A failure is reported only for the "Normal" run mode. In break mode the
                        // step is logged as Pass here even when bPassFail is false.
                        if (runMode == "Normal" && !bPassFail)
                        {
                            errDesc = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "ErrorDescription").InnerText;
                            if (((IStep)currStep).LastException != null)
                            {
                                errDesc += ((IStep)currStep).LastException;
                            }
                            TCRef.PostMessage(errorHandling.Contains("Fail") ? BaseTestCase.eEvents.ERRORBOXSHOW : BaseTestCase.eEvents.USERINFO, stepsTag + " Step " + (i + 1) + ": " + description + " Failed. " + errDesc);
                            TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + Steps[i].ToString() + " - Fail");
                            TCRef.PostSummaryResultMessage("Step Status", currStep.GetType().FullName, "Fail");
                        }
                        else
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + Steps[i].ToString() + " - Pass");
                            TCRef.PostSummaryResultMessage("Step Status", currStep.GetType().FullName, "Pass");
                        }
                        if (!bPassFail && runMode == "Normal")
                        {
                            if (tryCatch.Count > 0)
                            {
                                nextIndx = tryCatch.Peek()[0];
                            }
                        }
                        // A delayed step that has since finished with an error fails the current,
                        // so far passing, child in "Normal" mode. The catch target of the
                        // enclosing Try is also recorded.
                        foreach (object s in DelayedSteps)
                        {
                            if (bPassFail && s is IPreemtive && ((IPreemtive)s).Done && ((s is IQueryStep && ((IQueryStep)s).Error) || (((s is CallFunction && ((CallFunction)s).Error))) || ((IStep)s).LastException != null) && runMode == "Normal")
                            {
                                string errMsg = "";
                                if (((IStep)s).LastException != null)
                                {
                                    errMsg += ((IStep)s).LastException;
                                }
                                TCRef.PostMessage(BaseTestCase.eEvents.ERRORBOXSHOW, stepsTag + " Step " + s.GetType().FullName + ": Failed. " + errMsg);
                                TCRef.PostSummaryResultMessage("Step Status", s.GetType().FullName, "Fail");
                                bPassFail = false;
                                if (tryCatch.Count > 0)
                                {
                                    nextIndx = tryCatch.Peek()[0];
                                }
                            }
                        }


                        // Outputs (Out and InOut) are read back by the same kinds used for inputs.
                        // Setting v.Value also writes into the linked working variable through the
                        // Variable setter, which is how results reach later children.
                        foreach (Variable v in tVars)
                        {
                            if (v.m_PassBy != CCompositeStep.Variable.EPassBy.In)
                            {
                                if (Steps[i] is CallFunction)
                                {
                                    CCompositeStep func = ((CallFunction)Steps[i]).Function;
                                    if (func != null)
                                    {
                                        List<CCompositeStep.Variable> funcVars = func.ThisStepVariables;
                                        foreach (CCompositeStep.Variable fv in funcVars)
                                        {
                                            if (fv.m_Name == v.m_Name)
                                            {
                                                v.Value = fv.Value;
                                                TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + v.m_Name + " (Out) " + (v.Value == null ? "null" : v.Value));
                                            }

                                        }
                                    }
                                }
                                else if (Steps[i] is DevelopmentLibraryServices.SS.SS)
                                {
                                    int index = v.m_Name.LastIndexOf(".");
                                    if (index >= 0)
                                    {
                                        string structName = v.m_Name.Substring(0, index);
                                        string varName = v.m_Name.Substring(index + 1);
                                        PropertyInfo pi = Steps[i].GetType().GetProperty(varName);
                                        if (pi != null)
                                        {
                                            v.Value = pi.GetValue(Steps[i], null);
                                            TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + v.m_Name + " (Out) " + (v.Value == null ? "null" : v.Value));
                                        }
                                    }
                                }
                                else
                                {
                                    PropertyInfo pi = Steps[i].GetType().GetProperty(v.m_Name);
                                    if (pi != null)
                                    {
                                        v.Value = pi.GetValue(Steps[i], null);
                                        TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + v.m_Name + " (Out) " + (v.Value == null ? "null" : v.Value));
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        // A thread abort, or the watchdog's bIsThrown flag, is turned into a
                        // TimeoutException. ResetAbort cancels the abort so the loop can go on to
                        // error handling.
                        if (e is System.Threading.ThreadAbortException || watchdog.bIsThrown)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Exception 1 watchdog.bIsThrown:" + watchdog.bIsThrown);
                            System.Diagnostics.Trace.WriteLine("watchdog_Caught " + watchdog.Name);
                            e = new TimeoutException("Timeout");
                            System.Threading.Thread.ResetAbort();

                        }
                        watchdog.Stop();
                        m_LastError = e;
                        System.Diagnostics.Trace.WriteLine(DLSResultEnum.DLSCommon_Result_Fail);
                        errDesc = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "ErrorDescription").InnerText;
                        TCRef.PostMessage(errorHandling.Contains("Fail") ? BaseTestCase.eEvents.ERRORBOXSHOW : BaseTestCase.eEvents.USERINFO, stepsTag + " Step " + (i + 1) + ": Error - " + errDesc + ". " + e);
                        TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + Steps[i].ToString() + " - Fail");
                        TCRef.PostSummaryResultMessage("Step Status", currStep.GetType().FullName, "Fail");
                        System.Diagnostics.Trace.WriteLine(e);
                        bPassFail = false;
                    }

                }
                else
                {
                    // A child that is not an IStep is reported as not loaded unless its type is
                    // "None". It is then still handled as a failure only if bPassFail is already
                    // false.
                    if (type != "None")
                        TCRef.PostMessage(BaseTestCase.eEvents.ERRORBOXSHOW, stepsTag + " Step " + (i + 1) + ": Not loaded - please recreate the step");
                }
                if (TCRef.btnExecute1 != null)
                    TCRef.btnExecute1.Enabled = true;

                // Failure handling by the error handling text. "Continue" clears the failure.
                // "ContinueButFail" clears it here but marks the engine as failed. "Incomplete"
                // sets the global abort and leaves the loop. "Break" holds this child in break
                // mode.
                if (!bPassFail)
                {
                    if (errorHandling == "Continue")
                    {
                        bPassFail = true;
                    }
                    else if (errorHandling == "ContinueButFail")
                    {
                        bPassFail = true;
                        TCRef.Engine.bPassFail = false;
                    }
                    else if (errorHandling == "Incomplete")
                    {
                        BaseTestCase.m_bToAbort = true;
                        break;
                    }
                    else if (errorHandling == "Fail")
                    {
                        // Inside a Try, each failure reduces the Try's retry count. While it stays
                        // above 0, the loop goes back to the step after the Try once the delay has
                        // passed. When it reaches 0, the entry is popped and the loop goes on
                        // after the Catch. Example: Try at 2, Catch at 6, m_Retries 3 gives two
                        // restarts at step 3, then the loop goes on at 7.
                        if (tryCatch.Count > 0)
                        {
                            Try t2 = (Try)Steps[tryCatch.Peek()[1]];
                            int cnt = t2.m_Retries - 1;
                            t2.m_Retries = cnt;

                            if (cnt > 0)
                            {
                                i = tryCatch.Peek()[1];
                                BaseTestCase.CustomSleep(((Try)Steps[tryCatch.Peek()[1]]).m_Delay);
                            }
                            else
                            {
                                i = tryCatch.Pop()[0] - 1;
                            }

                        }
                        else
                        {
                            // Outside a Try, "Fail" ends the loop, except in break mode, where the
                            // same child is held.
                            if (breakIndx >= 0)
                            {
                                i--;
                            }
                            else break;
                        }
                    }
                    else if (errorHandling == "Retry")
                    {
                        // The retry count and delay are read on the first failure of this child.
                        // Example: NumberOfRetries 2 runs the child up to three times, sleeping
                        // Delay between runs.
                        if (retry == null)
                        {
                            retry = int.Parse(BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "NumberOfRetries").InnerText);
                            delay = int.Parse(BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "Delay").InnerText);
                        }

                        if (retry > 0)
                        {
                            retry--;
                            i--;
                            BaseTestCase.CustomSleep(delay);
                        }
                        else
                        {
                            // With retries used up inside a Try, the Try's own retry count applies
                            // as under "Fail". Outside a Try the failure is reported and the loop
                            // ends.
                            if (tryCatch.Count > 0)
                            {
                                retry = null;
                                Try t2 = (Try)Steps[tryCatch.Peek()[1]];
                                int cnt = t2.m_Retries - 1;
                                t2.m_Retries = cnt;

                                if (cnt > 0)
                                {
                                    i = tryCatch.Peek()[1];
                                    BaseTestCase.CustomSleep(((Try)Steps[tryCatch.Peek()[1]]).m_Delay);
                                }
                                else
                                {
                                    i = tryCatch.Pop()[0] - 1;
                                }
                            }
                            else
                            {

                                errDesc = BaseStep.SelectSingleNode((XmlNode)StepXmlNodes[i], "ErrorDescription").InnerText;
                                if (((IStep)currStep).LastException != null)
                                {
                                    errDesc += ((IStep)currStep).LastException;
                                }
                                TCRef.PostMessage(BaseTestCase.eEvents.ERRORBOXSHOW, stepsTag + " Step " + (i + 1) + ": " + description + " Failed. " + errDesc);
                                TCRef.PostMessage(BaseTestCase.eEvents.TestStep, stepsTag + " Step " + (i + 1) + ": " + Steps[i].ToString() + " - Fail");
                                TCRef.PostSummaryResultMessage("Step Status", currStep.GetType().FullName, "Fail");
                                retry = null;
                                break;
                            }
                        }
                    }
                    else if (errorHandling == "Break")
                    {
                        breakIndx = i;
                        i--;
                    }

                    // For failures that keep the loop going, the last error becomes the test
                    // case's current error description.
                    m_LastError = new Exception(TCRef.m_ErrorDescription);
                }
                else
                {
                    // On success a jump target wins: m_NextIndx 4 sets i to 3, so the next pass
                    // runs child 4. Without one, break mode holds the same child.
                    if (nextIndx >= 0)
                    {
                        i = nextIndx - 1;
                        m_LastError = null;
                    }
                    else
                        if (breakIndx >= 0)
                        {
                            i--;
                            m_LastError = null;
                        }


                    // The retry counter is cleared after a pass, except when break mode holds the
                    // same child without a jump.
                    if (errorHandling == "Retry" && (nextIndx >= 0 || breakIndx < 0))
                    {
                        retry = null;
                    }
                }


            }

            // Working values go back by position: first to this step's parameters, then to the
            // engine's, matching the order in which vars was built.
            for (int i = 0; i < ThisStepVariables.Count; i++)
            {
                ThisStepVariables[i].m_Value = vars[i].m_Value;
            }
            for (int i = 0; i < TCRef.Engine.ThisStepVariables.Count; i++)
            {
                TCRef.Engine.ThisStepVariables[i].m_Value = vars[ThisStepVariables.Count + i].m_Value;
            }

            m_IsDone = true;

            return bPassFail ? DLSResultEnum.DLSCommon_Result_Pass : DLSResultEnum.DLSCommon_Result_Fail;
        }

        [STAThread]
        internal virtual void ExecuteEx(object obj)
        {
            Execute();

        }

        /// <summary>
        /// Ending order matters. It waits for non-blocking function calls, sets the base flag,
        /// fires the watchdog handler directly, and marks active and query preemptive steps done,
        /// ignoring their errors. Then it fails this step if a delayed query or call has an error,
        /// and finally ends the logs, through Done for preemptive logs and StopLogging otherwise.
        /// </summary>
        [BrowsableAttribute(false)]
        public override bool Done
        {
            set
            {
                foreach (object o in DelayedParallelSteps)
                {
                    if (o is CallFunction)
                        while (!((CallFunction)o).Done)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Waiting for Non-Blocking test steps to finish");
                            BaseTestCase.CustomSleep(1);
                        }
                }
                DelayedParallelSteps.Clear();

                base.Done = value;
                TCRef.watchdog_Elapsed(watchdog, null);
                for (int i = 0; i < Active.Length; i++)
                {
                    if (Active[i] is IPreemtive)
                    {
                        try
                        {
                            ((IPreemtive)Active[i]).Done = true;
                        }
                        catch { }
                    }
                }
                for (int i = 0; i < Queries.Length; i++)
                {
                    if (Queries[i] is IPreemtive)
                    {
                        try
                        {
                            ((IPreemtive)Queries[i]).Done = true;
                        }
                        catch { }
                    }

                }
                foreach (object o in DelayedSteps)
                {
                    if (bPassFail && ((o is IQueryStep && ((IQueryStep)o).Error) || (o is CallFunction && ((CallFunction)o).Error)))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Step " + o.GetType().FullName + ": Failed - Timeout.");
                        bPassFail = false;

                    }
                }
                DelayedSteps.Clear();



                for (int i = 0; i < Logs.Length; i++)
                {
                    if (Logs[i] is IPreemtive)
                    {

                        try
                        {
                            ((IPreemtive)Logs[i]).Done = true;
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            Logs[i].StopLogging();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the interactively edited step as a function step in Interactive.fcn and its
        /// generated code in Interactive.cs, both in the result folder. The subtype is the text
        /// between the first character and " z:XPath=" in the saved content, so "&lt;Foo
        /// z:XPath=..." gives "Foo". Content without that marker makes Substring throw.
        /// </summary>
        void SaveInteractive(string type)
        {
            TCRef.m_CodeContent = "";
            TCRef.Save();

            int ind = TCRef.XmlContent.IndexOf(" z:XPath=");
            string stepType = TCRef.XmlContent.Substring(1, ind - 1);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNode step = doc.CreateElement("Step");

            XmlNode desc = doc.CreateElement("Description");
            step.AppendChild(desc);
            XmlNode t = doc.CreateElement("Type");
            t.InnerText = type;
            step.AppendChild(t);
            XmlNode subt = doc.CreateElement("Subtype");
            subt.InnerText = stepType;
            step.AppendChild(subt);
            XmlNode runMode = doc.CreateElement("RunMode");
            runMode.InnerText = "Normal";
            step.AppendChild(runMode);
            XmlNode errorHandling = doc.CreateElement("ErrorHandling");
            errorHandling.InnerText = "Fail";
            step.AppendChild(errorHandling);
            XmlNode numberOfRetries = doc.CreateElement("NumberOfRetries");
            numberOfRetries.InnerText = "0";
            step.AppendChild(numberOfRetries);
            XmlNode delay = doc.CreateElement("Delay");
            delay.InnerText = "0";
            step.AppendChild(delay);
            XmlNode errorDescription = doc.CreateElement("ErrorDescription");
            errorDescription.InnerText = "";
            step.AppendChild(errorDescription);

            XmlNode varList = doc.CreateElement("Params");
            step.AppendChild(varList);

            XmlNode content = doc.CreateElement("Content");
            content.InnerXml = TCRef.XmlContent;
            step.AppendChild(content);

            // An existing Interactive.fcn gets the step appended to its first Steps node.
            // Otherwise a new skeleton is built with one function named "Interactive" holding the
            // step.
            if (File.Exists(TCRef.ResultFolder + "\\" + "Interactive.fcn"))
            {
                doc.Load(TCRef.ResultFolder + "\\" + "Interactive.fcn");
                XmlNode fcnSteps = TCRef.GetChildNodeByNameEx(doc.FirstChild, "Steps");
                if (fcnSteps != null)
                {
                    fcnSteps.AppendChild(step);
                }
            }
            else
            {

                XmlElement testCase = doc.CreateElement("TestCase");
                doc.AppendChild(testCase);

                XmlElement functions = doc.CreateElement("Test_x0020_Functions");
                testCase.AppendChild(functions);

                XmlElement Functions = doc.CreateElement("Functions");
                functions.AppendChild(Functions);

                XmlElement fcnNode = doc.CreateElement("Function");
                XmlElement fcnNodeName = doc.CreateElement("Name");
                fcnNodeName.InnerText = "Interactive";
                fcnNode.AppendChild(fcnNodeName);
                XmlElement fcnNodeParams = doc.CreateElement("Params");
                fcnNode.AppendChild(fcnNodeParams);
                XmlElement fcnNodeFile = doc.CreateElement("File");
                fcnNode.AppendChild(fcnNodeFile);
                XmlElement fcnNodeSteps = doc.CreateElement("Steps");
                fcnNodeSteps.AppendChild(step);
                fcnNode.AppendChild(fcnNodeSteps);
                Functions.AppendChild(fcnNode);

            }
            // A save failure only shows a message, and the code file is still written.
            try
            {
                doc.Save(TCRef.ResultFolder + "\\" + "Interactive.fcn");

            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Interactive file (.fcn) file is invalid.");

            }
            string codeStr = "";
            if (File.Exists(TCRef.ResultFolder + "\\" + "Interactive.cs"))
            {
                codeStr = File.ReadAllText(TCRef.ResultFolder + "\\" + "Interactive.cs");
            }
            else
            {
                codeStr = Resources.CodeString4;

            }
            string codeContents = "";

            // Each generated line gets three tabs of indent and " True;" becomes " true;". The
            // block is put in front of every marker comment line in the existing Interactive.cs,
            // or in the resource template when that file is absent.
            foreach (string c in TCRef.m_CodeContent.Split('\n'))
                codeContents += "\t\t\t" + c.Replace(" True;", " true;") + "\n";

            codeStr = codeStr.Replace("\t\t\t/////////////////////////////////", codeContents + "\n\t\t\t/////////////////////////////////");




            File.WriteAllText(TCRef.ResultFolder + "\\" + "Interactive.cs", codeStr);

            TCRef.m_CodeContent = null;
        }

        /// <summary>
        /// Parameter binding. A declared parameter has no linked step, and its from_toName is an
        /// expression text. A child's input or output is linked to the composite, and its
        /// from_toName names a working variable or holds an expression. The lookup list supplies
        /// the variables an expression can use and the targets the setter writes to.
        /// </summary>
        internal class Variable
        {
            internal CCompositeStep.Variable.EPassBy m_PassBy = Variable.EPassBy.In;

            protected List<CCompositeStep.Variable> ThisStepVariables = null;

            protected object m_Step = null;

            internal string m_Name = "";

            internal int m_Index = -1;

            protected object m_FromToStep = null;

            protected string m_FromToName = "";

            internal object m_Value = null;



            internal Variable(object step, string name, object from_toStep, string from_toName, CCompositeStep.Variable.EPassBy passBy, List<CCompositeStep.Variable> ThisStepVars = null, int index = -1)
            {
                m_Step = step;
                m_Name = name;
                m_FromToStep = from_toStep;
                m_FromToName = from_toName;
                m_PassBy = passBy;
                m_Index = index;
                if (ThisStepVars != null)
                {
                    ThisStepVariables = ThisStepVars;
                }
            }
            /// <summary>
            /// Copies the binding and its current value but not m_Index, which stays -1. A null
            /// list keeps the original's lookup list.
            /// </summary>
            internal Variable(CCompositeStep.Variable var, List<CCompositeStep.Variable> ThisStepVars = null)
            {
                m_Step = var.m_Step;
                m_Name = var.m_Name;
                m_FromToStep = var.m_FromToStep;
                m_FromToName = var.m_FromToName;
                m_PassBy = var.m_PassBy;
                m_Value = var.m_Value;
                if (ThisStepVars != null)
                {
                    ThisStepVariables = ThisStepVars;
                }
                else if (var.ThisStepVariables != null)
                {
                    ThisStepVariables = var.ThisStepVariables;
                }
            }

            /// <summary>
            /// An unlinked variable with a stored value returns it as it is. Otherwise the
            /// from_toName text is turned by BaseStepEx.Parse into a static method, which is called
            /// with the test case, the DLS reference, the owning composite and then the Value of
            /// each lookup variable. The result is stored and returned. Linked variables are
            /// evaluated again on every read. An empty name, or no parsed method, gives null.
            /// </summary>
            internal object Value
            {
                get
                {
                    string fromToName = m_FromToName;
                    if (m_FromToStep == null && m_Value != null)
                    {
                        return m_Value;
                    }
                    if (fromToName != "")
                    {
                        // The composite is the owning step when that is composite, and the linked
                        // step otherwise. If neither is composite, step stays null and the invoke
                        // below throws.
                        CCompositeStep step = null;
                        if (m_Step is CCompositeStep)
                            step = (CCompositeStep)m_Step;
                        else if (m_FromToStep is CCompositeStep)
                            step = (CCompositeStep)m_FromToStep;

                        MethodInfo mi = BaseStepEx.Parse(fromToName, m_Index, ThisStepVariables == null ? null: ThisStepVariables.ToArray());
                        if (mi != null)
                        {
                            List<object> psamp = new List<object>();
                            psamp.Add(step.TCRef);
                            psamp.Add(step.DLSRef);
                            psamp.Add(step);

                            if (ThisStepVariables != null)
                            {
                                foreach (Variable v in ThisStepVariables)
                                {
                                    psamp.Add(v.Value);
                                }
                            }

                            return m_Value = mi.Invoke(null, psamp.ToArray());
                        }

                    }
                    return null;
                }
                // Stores the value, and for a linked variable also assigns it to every lookup
                // variable named by from_toName. Example: an Out binding "Result" linked to "x",
                // set to 5, sets working variable x to 5.
                set
                {
                    m_Value = value;
                    if (m_FromToStep != null)
                    {
                        List<Variable> vars = ThisStepVariables;
                        foreach (Variable v in vars)
                        {
                            if (m_FromToName == v.m_Name)
                            {
                                v.Value = value;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// In bindings are only read before a child runs, Out bindings are only written back
            /// after it, and InOut bindings do both.
            /// </summary>
            internal enum EPassBy
            {
                In,
                Out,
                InOut
            }
        }


    }
}
