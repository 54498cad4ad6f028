/*
 * Forms the shared base of a test case user control that a test host drives through a context.
 * Setting Context wires in the services object taken from the first instrument and the result
 * folder. After that, messages, summary results and final status are forwarded to that context.
 * Run control goes through static pause, abort and break flags shared by every instance in the
 * process, and CustomSleep and Abort poll them. Graph output is sent by reflection to static
 * methods of a graph assembly in the install folder. The step picker tree is filled from the
 * services object, this instance and step assemblies found in the install folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.Serialization.Json;
using Miroria.TestManager;
using DevelopmentLibraryServices;
using System.Security.Cryptography;
using DLTestCase;
using NationalInstruments.TestStand.Interop.API;

namespace DLTestCase
{
    public partial class BaseTestCase : UserControl, ITestCase, ICustomTypeDescriptor
    {
        /// <summary>
        /// The prefix matches the "z:XPath" attribute name read when a break selects a tree node in
        /// InitializeTreeViewPropertyGrid.
        /// </summary>
        const string SERIALIZATION_PREFIX = "z";
        /// <summary>
        /// This is the namespace URI that DataContractSerializer uses for its own serialization
        /// attributes.
        /// </summary>
        const string SERIALIZATION_NAMESPACE_URI = "http://schemas.microsoft.com/2003/10/Serialization/";

        protected string m_strName;
        protected string m_strResultFolder;
        protected string m_strPlatform;
        protected string m_strPlatfromFile;
        protected string m_strSessionFile;
        protected string m_strUEFile;

        protected string m_RequiredFeatureIDs;
        protected string m_FeatureIDReleaseDates;
        protected string [] m_FlexLMFeatures;
        protected string [] m_FlexLMFeatureVers;

        [NonSerialized]
        public object m_TestStand;
        
        [NonSerialized]
        protected internal DLSMain m_DevLibSvcsRef;

        [NonSerialized]
        protected ITestCaseContext m_Context;

		protected Exception m_LastError;							

        /// <summary>
        /// Set through BaseDLTestCase.ErrorDescription whenever PostMessage receives an ERROR
        /// event.
        /// </summary>
        internal string m_ErrorDescription = "";

		protected int m_nRetries;
		protected int m_nIterations;

        /// <summary>
        /// These run-control flags are static, so a request made through one instance is seen by
        /// every test case in the process.
        /// </summary>
        internal static bool m_bToPause = false;
        internal static bool m_bIsPaused = false;
        internal static bool m_bToAbort = false;
        internal static bool m_bIsAborted = false;
        internal static bool m_bToBreak = false;
        /// <summary>
        /// The name is read once, when the instance is built, and later decides whether the full
        /// step tree is shown.
        /// </summary>
        internal string ProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
        /// <summary>
        /// Holds the full paths of DLLs found to contain IStep types. Because it is static, it
        /// keeps growing across instances and calls, and a path is never added twice by
        /// DynamicAssemblies.
        /// </summary>
        internal static List<string> m_assemblyNames = new List<string>();
        protected static System.Threading.Thread m_Thread;
        /// <summary>
        /// Maps each data series name already registered with the graph assembly to its color and
        /// style. AddDataSeriesData uses it so AddSeries is called once per name.
        /// </summary>
        private System.Collections.Hashtable hashTable = new System.Collections.Hashtable();

        #region ICustomTypeDescriptor methods

        private CheckBox[] checkSaveProps;
        private int visiblePropRows = -1;
        private string xpath = "";
        private GridItem oldGridItem = null;
        private XmlElement oldPropElem = null;
        protected StepType m_StepType = StepType.None;

        private XmlElement[] m_XmlElemTCArray = null;
        private string m_XmlContent = "";
        internal string m_CodeContent = null;
        internal bool UseDataContractSerializer = false;
        #endregion

        /// <summary>
        /// The feature and version go in as ANSI strings and the result comes back as a one-byte
        /// boolean. The I1 marshalling is needed because .NET marshals bool as four bytes by
        /// default.
        /// </summary>
        [DllImport("LicenseProxy.dll", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LPCheckoutLicense(StringBuilder _feature, StringBuilder _version, int _num_lic);

        [DllImport("LicenseProxy.dll", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LPPeekLicense2(StringBuilder _feature, StringBuilder _version, int _num_lic);

        private Hashtable shadowXmlContent = new Hashtable();
        private SortedDictionary<string, bool> shadowChecks = new SortedDictionary<string, bool>();

        private Hashtable m_Singletons = new Hashtable();
        private Hashtable m_Variables = new Hashtable();
        private Hashtable assemblyDocs = new Hashtable();

        internal TreeView treeView1;
        internal PropertyGridEx propertyGrid1;
        protected RichTextBox richTextBox1;
        internal Button btnExecute1;
        protected TabControl tabControl1;
        protected TabPage tabPage1;
        protected SplitContainer splitContainer0;
        protected SplitContainer splitContainer1;
        protected TabPage tabPage2;
        protected SplitContainer splitContainer2;
        protected Button btnExecute2;
        protected ContextMenuStrip contextMenuStrip1;
        protected ToolStripMenuItem clearAllToolStripMenuItem;
        protected ToolStripMenuItem copyAllToolStripMenuItem;
        protected Button btnCancel;
        protected Button btnOK;
        protected CheckBox checkSave;
        protected TextBox textBox1;
        internal ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip3;
        private ToolStripMenuItem undoToolStripMenuItem;
        private IContainer components;

        #region ANT properties
        [Browsable(false)]
        public DLSMain DLSRef
        {
            get
            {
                return this.m_DevLibSvcsRef;
            }
        }

        [Browsable(false)]
        public IInstrument[] PeripheralsRef
        {
            get
            {
                // Index 0 of Instruments holds the services wrapper, as the Context setter shows,
                // so only the rest are peripherals. For example, three instruments yield two
                // peripherals. This returns null until Context has been set.
                return (m_Context != null) ?
                             m_Context.Instruments.Skip(1).ToArray() : null;
            }
        }

        [Browsable(false)]
        public string ResultFolder
        {
            get { return m_strResultFolder; }
        }
        #endregion

        static public FlexLMFeatureMap[] flexLMFeatureList = new FlexLMFeatureMap[]
            {
                new FlexLMFeatureMap
                {
                }
            };

		public BaseTestCase( object DLS, string resultFolder):this()
		{
            Trace.WriteLine("BaseTestCase.BaseTestCase() {");

            //this() has call InitializeComponent();
			m_DevLibSvcsRef = (DLSMain)DLS;
			m_strResultFolder = resultFolder;

            ParentChanged += new EventHandler(BaseTestCase_ParentChanged);

            Trace.WriteLine("BaseTestCase.BaseTestCase() }");
        }

		public BaseTestCase()
		{
            Trace.WriteLine("BaseTestCase.BaseTestCase {");

			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

            ParentChanged += new EventHandler(BaseTestCase_ParentChanged);

            Trace.WriteLine("BaseTestCase.BaseTestCase }");
        }

        protected Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly dllAssembly = null;

            int commaIndex = args.Name.IndexOf(",");
            string asmName;
            if (commaIndex < 0)
                asmName = args.Name;
            else
                asmName = args.Name.Substring(0, commaIndex);
            Trace.WriteLine("BaseTestCase.AssemblyResolve " + asmName);

            string[] dlls = new string[]
            {
                @"C:\Program Files\Miroria Communications\Test Manager\Manager\" + asmName + ".dll",
                @"C:\Program Files\Miroria Communications\Test Manager\Manager\" + asmName + ".exe",
                @"C:\Program Files\Miroria Communications\Development Library Services\bin\" + asmName + ".dll",
				@"C:\Program Files\Miroria Communications\Test Manager\Modules\CS8 Development Library UI\" + asmName + ".dll",
                @"C:\Program Files\Miroria Communications\SR9000\" + asmName + ".dll"
            };
            // The first file that exists and loads wins. A load exception is swallowed and the
            // next path is tried. If none loads, null is returned and the runtime reports the
            // original load failure.
            foreach (string dll in dlls)
            {
                if (File.Exists(dll))
                {
                    try
                    {
                        dllAssembly = Assembly.LoadFrom(dll);
                        break;
                    }
                    catch { }
                }
            }

        	return dllAssembly;
        }

        /// <summary>
        /// Scans the install folder for DLLs and registers in m_assemblyNames each one that
        /// contains at least one IStep type.
        /// </summary>
        protected void DynamicAssemblies()
        {
            string[] ignore = new string[]
            {
            "ChartFX.Base.dll","ChartFX.Borders.dll","ChartFX.dll","CoolGraphDLS.dll","DevelopmentLibraryServices.dll","DLSUtilities.dll",
				"DLTestCase.dll","DLTestCaseDependency.dll","DLTCInstallUtils.dll","PropertyGridEx.dll","DevLibDataInterface.dll",
				"InstrumentInterface.dll","TestCaseInterface.dll","XmlEditor.dll","Interop.SECURITY2Lib.dll","PacketDotNet.dll", 
				"SharpPcap.dll" 
            };

            string drivers = InstallFolder;
            string drivers2 = InstallFolder;
            DirectoryInfo drivesInfo = new DirectoryInfo( drivers );
            DirectoryInfo drivesInfo2 = new DirectoryInfo( drivers2 );
            DirectoryInfo[] info = new DirectoryInfo[]
            {
                drivesInfo,
                drivesInfo2
            };

            foreach (DirectoryInfo drives in info)
            {
                DirectoryInfo dirInfo = drives;

                FileSystemInfo[] sysinfo = dirInfo.GetFileSystemInfos("*.dll");
                foreach (FileSystemInfo sysInfo in sysinfo)
                {
                    try
                    {
                        // Skips the framework and UI assemblies listed above and any path already
                        // registered. This keeps repeated calls from adding the same DLL twice.
                        if (Array.IndexOf(ignore, sysInfo.Name) >= 0 || Array.IndexOf(m_assemblyNames.ToArray(), sysInfo.FullName) >= 0)
                            continue;

                        Assembly testlib = Assembly.LoadFrom(sysInfo.FullName);
                        if (GetAnySteps(testlib, typeof(IStep)) > 0) m_assemblyNames.Add(sysInfo.FullName);
                    }
                    catch { }
                }
            }
        }

        ~BaseTestCase()
        {
            Trace.WriteLine("~BaseTestCase.BaseTestCase {}");
        }

        /// <summary>
        /// Waits without freezing the UI by sleeping in short slices and pumping Windows messages
        /// between them. It returns early once an abort is requested or done. With seconds = 1 and
        /// SLEEP = 50, it runs about 20 slices of 50 ms. With seconds = 0.02, each slice is 20 ms.
        /// With seconds = 0, the loop body never runs.
        /// </summary>
        public static void CustomSleep(double seconds, int SLEEP = 50)
        {
            DateTime dt1 = DateTime.Now;
            DateTime dt2 = DateTime.Now;
            TimeSpan elapsed = dt2.Subtract(dt1);

            while (elapsed.TotalSeconds < seconds) {
                if (seconds * 1000 < SLEEP) {
                    Thread.Sleep((int)(seconds * 1000));
                } else {
                    Thread.Sleep(SLEEP);
                }
                Application.DoEvents();
                if (m_bToAbort || m_bIsAborted)
                    break;

                dt2 = DateTime.Now;
                elapsed = dt2.Subtract(dt1);
            }
        }
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// The base version returns null, and the xpath argument is not used here.
        /// </summary>
        internal virtual object LoadParameters( string xpath )
        {
            object sr = null;

            return sr;
        }
		#endregion
        
        #region ITestCase implementation


		/// <summary>
        /// PostMessage and show result in Test Manager Tree view node.
        /// </summary>
        /// <param name="evt">Events</param>
        /// <param name="msg"></param>
		public void PostMessage( eEvents evt, string msg)
		{
            // Messages are dropped when no context has been set. An eEvents value outside the five
            // handled cases is also dropped.
            if (m_Context != null)
            {
                if (evt == eEvents.DEBUG)
                {
                    this.m_Context.PostMessage(TestManagerEventType.DEBUG, msg);
                }
                else if (evt == eEvents.INFORMATION)
                {
                    this.m_Context.PostMessage(TestManagerEventType.INFORMATION, msg);
                }
                else if (evt == eEvents.WARNING)
                {
                    this.m_Context.PostMessage(TestManagerEventType.WARNING, msg);
                }
                else if (evt == eEvents.ERROR)
                {
                    ((BaseDLTestCase)this).ErrorDescription = msg;
                    this.m_Context.PostMessage(TestManagerEventType.ERROR, msg);
                }
                else if (evt == eEvents.RESULT)
                {
                    this.m_Context.PostMessage(TestManagerEventType.RESULT, msg);
                }
            }
		}

		public void PostSummaryResultMessage(string ResultName, string ResultDescription, string ResultValue)
		{
            if (m_Context != null)
            {
                m_Context.PostSummaryResultMessage( ResultName, ResultDescription, ResultValue);
            }
		}

		public void PostFinalStatus(int status)
		{
			if( m_Context != null)
			{
                m_Context.PostFinalStatus(status);
			}
		}

		public virtual string ToString()
		{
			return ObjectDumper.DumpObject(this, m_strName);
		}

        /// <summary>
        /// Each method of the graph type is looked up by name and signature and invoked statically
        /// only if found. A missing type or method is skipped rather than raising an error.
        /// </summary>
        public static void SetResultPath(string ResultsPath)
        {
            Assembly assessmentDLL = Assembly.LoadFrom(Path.Combine(InstallFolder, "CoolGraphDLS.dll"));
            Type t = assessmentDLL.GetType("CoolGraphDLS.CoolGraphDLDataInterfaceV1_0");
            if (null != t)
            {
                MethodInfo method = t.GetMethod("SetResultPath", new Type[] { typeof(string) });
                if (null != method)
                    method.Invoke(null, new object[] { ResultsPath });

                method = t.GetMethod("ConfigureXAxis", new Type[] { typeof(int) });
                if (null != method)
                    method.Invoke(null, new object[] { 1000 });

                method = t.GetMethod("ConfigureYAxis", new Type[] { typeof(string), typeof(double), typeof(double) });
                if (null != method)
                    method.Invoke(null, new object[] { "", -110d, -40d });
            }
        }

        //
        // The first data type is change from double to object.
        // Now it will accpept: string, bool, Enum;
        //
        public virtual void AddDataSeriesData(string stepName, int stepNum, int stepNum2, string DataSeriesName
                                  , int iterationNum, DateTime timestamp, object datapoint, object filterName, object addToCheck
                                  , string lineColor, string lineStyle, int iteration = 0)
        {
            // The graph assembly is loaded from InstallFolder on every call. A missing file or
            // type name makes this method do nothing.
            Assembly assessmentDLL = Assembly.LoadFrom(Path.Combine(InstallFolder, "CoolGraphDLS.dll"));
            Type t = assessmentDLL.GetType("CoolGraphDLS.CoolGraphDLDataInterfaceV1_0");
            if (null != t)
            {
                lock (this)
                {
                    // This turns the Color.ToString form into a plain name. For example, "Color
                    // [Red]" becomes "Red".
                    lineColor = lineColor.Replace("Color [", "").Replace("]", "");

                    MethodInfo method = t.GetMethod("AddSeries", new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool) });
                    // A series is registered only the first time its name is seen. The name is
                    // recorded before AddSeries is invoked, so if AddSeries throws, the name is
                    // not tried again.
                    if (null != method && null == hashTable[DataSeriesName])
                    {
                        try
                        {
                            hashTable[DataSeriesName] = new object[] {lineColor, lineStyle };
                            method.Invoke(null, new object[] { DataSeriesName, lineColor, lineStyle, true });
                        }
                        catch { }
                    }
                    // The style is always set to solid here; the lineStyle argument only reaches
                    // AddSeries at first registration. This call takes a lock on hashTable while
                    // the lock on this is held.
                    SetSeriesLineStyle(DataSeriesName, "enumLineStyle_Solid");

                    // This writes the iteration number into a private static field of the graph
                    // type through reflection.
                    FieldInfo fInfo = t.GetField("m_IterationNumber", BindingFlags.NonPublic | BindingFlags.Static);
                    if (null != fInfo)
                    {
                        fInfo.SetValue(null, iteration);
                    }
					method = t.GetMethod("AddSeriesData", new Type[] { typeof(string[]), typeof(double[]), typeof(bool[]), typeof(double) });
					if( null != method)
					{
						method.Invoke( null, new object[] {
							new string[] {DataSeriesName}
							, new double[] { Convert.ToDouble(datapoint)}
							, new bool[] { true}
							, timestamp.ToOADate() } );
					}
                }
            }
		}
		public virtual void AddXAxisAnnotation(string Label, string label_position, string color, string FilterName, DateTime? timestamp = null)
		{
            Assembly assessmentDLL = Assembly.LoadFrom(Path.Combine(InstallFolder, "CoolGraphDLS.dll"));
            Type t = assessmentDLL.GetType("CoolGraphDLS.CoolGraphDLDataInterfaceV1_0");
			if( null != t)
            {
                lock (this)
                {
                    // Strips the Color.ToString wrapper, as in AddDataSeriesData.
                    color = color.Replace("Color [", "").Replace("]", "");
                    MethodInfo method = t.GetMethod("AddXAxisAnnotation", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(double) });
                    if (null != method)
                    {
                        // When no timestamp is given, the annotation is placed at the current
                        // time.
                        method.Invoke(null, new object[] { Label, label_position, color, FilterName,
                                timestamp.HasValue ? timestamp.Value.ToOADate() : DateTime.Now.ToOADate() } );
                    }
                }
            }
        }

        public void SetSeriesLineStyle(string DataSeriesName, string lineStyle)
        {
            Assembly assessmentDLL = Assembly.LoadFrom(Path.Combine(InstallFolder, "CoolGraphDLS.dll"));
            Type t = assessmentDLL.GetType("CoolGraphDLS.CoolGraphDLDataInterfaceV1_0");
            if (null != t)
            {
                // This locks hashTable rather than this, so it can be called while
                // AddDataSeriesData already holds the lock on this.
                lock (hashTable)
                {
                    MethodInfo method = t.GetMethod("SetSeriesLineStyle", new Type[] { typeof(string), typeof(string) });
                    if (null != method)
                    {
                        method.Invoke(null, new object[] { DataSeriesName, lineStyle });
                    }
                }
            }
        }

        public void StartOfNewIteration()
        {
            Assembly assessmentDLL = Assembly.LoadFrom(Path.Combine(InstallFolder, "CoolGraphDLS.dll"));
            Type t = assessmentDLL.GetType("CoolGraphDLS.CoolGraphDLDataInterfaceV1_0");
            if (null != t)
            {
                lock (this)
                {
                    // The empty type array selects the parameterless overload.
                    MethodInfo method = t.GetMethod("StartOfNewIteration", new Type[] { });
                    if (null != method)
                    {
                        method.Invoke(null, null);
                    }
                }
            }

        }          

        protected internal virtual void StartCallProcessing()   {   }
        protected internal virtual void StopCallProcessing()    {   }
        #endregion

		#region ITestCase

		public virtual ITestCaseContext Context
		{
			set 
			{
				// The order matters: the context is stored first, and the services object and
				// result folder are then derived from it. The first instrument must wrap a
				// DLSUtilities, or the cast throws.
				m_Context = value;
                m_DevLibSvcsRef = ((DLSUtilities)m_Context.Instruments[0].InstrumentInstance).DLSMain;

				m_strResultFolder = m_Context.ParameterFile.DirectoryName;

				try
				{
						// The property access sits in its own method. A MissingMethodException
						// raised when that method is JIT-compiled therefore surfaces at this call,
						// where it is caught.
						SetTestCaseFolder();
				}
				catch( MissingMethodException )
				{
					// Do nothing because DLSMain may not have implemented the method
				}
			}
		}

		private void SetTestCaseFolder()
		{
			m_DevLibSvcsRef.TestCaseFolder = m_strResultFolder;
		}

		// Deprecated
		public virtual bool Validate()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public virtual void Main()
		{
		}

		/// <summary>
		/// Only sets the shared request flag and reports success at once. It does not wait for
		/// m_bIsPaused.
		/// </summary>
		public virtual bool Pause()
		{
            m_bToPause = true;
            bool bPaused = true;

            return bPaused;
		}

		public virtual void Resume()
		{
            m_bToPause = false;
        }

        /// <summary>
        /// Requests an abort and blocks until m_bIsAborted is set elsewhere. It keeps pumping
        /// messages while it waits.
        /// </summary>
        public virtual bool Abort()
        {
            m_bToAbort = true;
            m_bIsAborted = false;

            DateTime dt1 = DateTime.Now;
            while (!m_bIsAborted)
            {
                // Because m_bToAbort is already set, CustomSleep returns after one short sleep
                // slice, so the loop polls about every 50 ms.
                CustomSleep(1);
                // While the rounded elapsed time equals 15 seconds (from 14.5 to just under 15.5),
                // the engine's watchdog handler is called on every pass, provided an engine
                // exists.
                if (Math.Round((DateTime.Now - dt1).TotalSeconds) == 15)
                {
                    if (null != ((BaseDLTestCase)this).Engine)
                        this.watchdog_Elapsed(((BaseDLTestCase)this).Engine.watchdog, null);
                }
            }
            return true;
        }

		public virtual string[] SupportedPlatforms
		{
			get
			{
				return new string[] { "PLATFORM_8100_BSERIES" };
			}
		}
        public virtual string[] RequiredPeripherals
        {
            get
            {
                string[] arrRequiredInstruments = null;
                return arrRequiredInstruments;
            }
        }

		#endregion

        /// <summary>
        /// Rebuilds the step picker. Six category nodes are filled by passing each one by reference
        /// to GetAllSteps with a source and a step interface. The nodes that end up in the tree
        /// depend on the result folder, the process and m_StepType.
        /// </summary>
        internal void InitializeTreeViewPropertyGrid()
        {
            this.treeView1.Nodes.Clear();
            TreeNode tNode1 = new TreeNode("Configuration");
            TreeNode tNode2 = new TreeNode("Action");
            TreeNode tNode3 = new TreeNode("Query");
            TreeNode tNode4 = new TreeNode("Logging");
            TreeNode tNode5 = new TreeNode("Composite");
            TreeNode tNode6 = new TreeNode("FlowControl");

            // Configuration, action, query and logging steps come from both the services object
            // and this instance. Composite and flow control steps come only from this instance.
            GetAllSteps(this.m_DevLibSvcsRef, typeof(ICommitStep), ref tNode1);
            GetAllSteps(this, typeof(ICommitStep), ref tNode1);

            GetAllSteps(this.m_DevLibSvcsRef, typeof(IActionStep), ref tNode2);
            GetAllSteps(this, typeof(IActionStep), ref tNode2);

            GetAllSteps(this.m_DevLibSvcsRef, typeof(IQueryStep), ref tNode3);
            GetAllSteps(this, typeof(IQueryStep), ref tNode3);

            GetAllSteps(this.m_DevLibSvcsRef, typeof(ILoggingStep), ref tNode4);
            GetAllSteps(this, typeof(ILoggingStep), ref tNode4);

            GetAllSteps(this, typeof(ICompositeStep), ref tNode5);

            GetAllSteps(this, typeof(IFlowControlStep), ref tNode6);


            // This must run before the loop so that m_assemblyNames includes any step DLLs newly
            // found in the install folder.
            DynamicAssemblies();

            foreach (string assemblyName in m_assemblyNames)
            {
                try
                {
                    // Only assemblies under InstallFolder are read, and the services and test case
                    // assemblies are excluded. Extra assemblies add only the four basic
                    // categories.
                    if (!assemblyName.StartsWith(InstallFolder) || assemblyName.Contains("DevelopmentLibraryServices.dll") || assemblyName.Contains("DLTestCase.dll"))
                        continue;
                    Assembly testlib = Assembly.LoadFrom(assemblyName);
                    GetAllSteps(testlib, typeof(ICommitStep), ref tNode1);
                    GetAllSteps(testlib, typeof(IActionStep), ref tNode2);
                    GetAllSteps(testlib, typeof(IQueryStep), ref tNode3);
                    GetAllSteps(testlib, typeof(ILoggingStep), ref tNode4);
                }
                catch (Exception e) { Trace.WriteLine("Failed to load assembly: " + assemblyName + " " + e); }
            }

            // A non-empty result folder, or running inside the wizard process, shows all four
            // basic categories. Otherwise the tree is limited to the one category that matches
            // m_StepType.
            if (this.m_strResultFolder != "" || ProcessName.StartsWith("DLTestCaseWizard"))
            {
                this.treeView1.Nodes.Add(tNode1);
                this.treeView1.Nodes.Add(tNode2);
                this.treeView1.Nodes.Add(tNode3);
                this.treeView1.Nodes.Add(tNode4);
                if (m_bToBreak)
                {
                    // In break mode, this finds the child step currently running inside the active
                    // composite step.
                    CCompositeStep cstep = (CCompositeStep)((BaseDLTestCase)this).Steps[((BaseDLTestCase)this).CurrentStep];
                    object step = cstep.Steps[cstep.currIndx];
                    string stepName = this.StepType.ToString();
                    if (this.m_XmlElemTCArray != null && this.m_XmlElemTCArray.Length > 0 && m_XmlElemTCArray[0].ChildNodes[m_XmlElemTCArray[0].ChildNodes.Count - 1].HasChildNodes)
                    {
                        // The XPath is built from the step type name and the "z:XPath" attribute
                        // of the first child of the last child of the first stored element.
                        string xpath = stepName + "." + m_XmlElemTCArray[0].ChildNodes[m_XmlElemTCArray[0].ChildNodes.Count-1].ChildNodes[0].Attributes["z:XPath"].Value;
                        TreeNode found = this.GetTreeNodeFromXPath(xpath);
                        if (null != found)
                        {
                            // The node's original tag is saved on the tree before being replaced
                            // by the running step object, so it can be recovered later.
                            this.treeView1.Tag = found.Tag;
                            this.treeView1.Name = xpath;
                            found.Tag = step;
                            this.treeView1.SelectedNode = found;
                        }
                    }
                }
            }
            else
            {
                switch (this.m_StepType)
                {
                    case StepType.Action:
                        this.treeView1.Nodes.Add(tNode2);
                        break;
                    case StepType.Configuration:
                        this.treeView1.Nodes.Add(tNode1);
                        // When editing a configuration step, the OK button starts out disabled.
                        this.btnOK.Enabled = false;
                        break;
                    case StepType.FlowControl:
                        this.treeView1.Nodes.Add(tNode6);
                        break;
                    // A composite step type gets no category. A subsequence shows the composite
                    // node instead.
                    case StepType.Composite:
                        break;
                    case StepType.Logging:
                        this.treeView1.Nodes.Add(tNode4);
                        break;
                    case StepType.Query:
                        this.treeView1.Nodes.Add(tNode3);
                        break;
                    case StepType.SubSequence:
                        this.treeView1.Nodes.Add(tNode5);
                        break;
                    default:
                        break;
                }
            }
            
        }

        /// <summary>
        /// Holds one FlexLM feature entry: its numeric ID, description, release text and the
        /// feature names without a version.
        /// </summary>
        public class FlexLMFeatureMap
        {
            public ushort featureID { get; set; }
            public string featureDesc { get; set;}
            public string release { get; set; }
            public IEnumerable<string> FeatureWithoutVersion { get; set; }
        }
	}
}
