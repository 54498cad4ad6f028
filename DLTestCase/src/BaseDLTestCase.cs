/*
 * Runs a scripted test case: it loads a parameter file into a computation engine and its step
 * sections, executes the engine for a configured number of iterations, and posts a final pass,
 * fail or abort status before saving instrument logs. LoadParameters creates Engine, and every
 * IStep member delegates to Engine, so parameters must be loaded (by the constructor or the
 * Context setter) before those members are used. Main registers an assembly resolver, validates,
 * connects the data client, loops with optional early termination, and in its finally block
 * records results and drops its references, Engine included. AddDataSeriesData maps logged values
 * onto the logging step's series definitions and throttles power-level series. CustomThread wraps
 * a named worker thread whose start argument is also used to reach the test case for error
 * messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics;

using DevelopmentLibraryServices;
using static DevelopmentLibraryServices.DLSMain;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;


using Miroria.TestManager;

namespace DLTestCase
{
    #region Base_DL_Test_Case
    /// <summary>
    /// Sealed test case whose IStep members (Error, Steps, Done, SyncTimeOut and so on) forward to
    /// Engine; each such member throws NullReferenceException while Engine is null, which is the
    /// case before LoadParameters and after Main finishes.
    /// </summary>
    public sealed class BaseDLTestCase : BaseTestCase, IStep, IElement, ICompositeStep
    {
        public CEngine Engine; // engine that does the computation
        /// <summary>
        /// Both criteria objects start at their field defaults and are overwritten by
        /// LoadParameters when the parameter file carries the wrapped General-to-Test-Criteria
        /// section.
        /// </summary>
        public SetupType Setup_Criteria = new SetupType();
        public Test_CriteriaType Test_Criteria = new Test_CriteriaType();

        /// <summary>
        /// Cache from a normalized data series name to the LoggingQuery.DataSeries found for it, so
        /// later points skip the search; names that never match are searched again on every call.
        /// </summary>
        Hashtable hashTable = new Hashtable();

        protected string m_UEIPAddress = "192.168.9.1";

        internal CDataClient m_dataClient = null;
        protected CATInterface m_ATInterface = null;

        /// <summary>
        /// Loads parameters and sets the result path only when the base constructor left a
        /// non-empty result folder; otherwise Engine stays null until Context is assigned.
        /// </summary>
        public BaseDLTestCase(object DevLibSvcs, string resultFolder)
            : base(DevLibSvcs, resultFolder)
        {
            Trace.WriteLine("BaseDLTestCase.BaseDLTestCase() {");
            if (m_strResultFolder != "")
            {
                LoadParameters(Path.Combine(m_strResultFolder, "CS8 Developer Template.par"));
                SetResultPath(m_strResultFolder);
            }

            Trace.WriteLine("BaseDLTestCase.BaseDLTestCase() }");
        }

        /// <summary>
        /// Leaves Engine null; the instance becomes usable only after Context is set with a
        /// non-empty result folder, which triggers LoadParameters.
        /// </summary>
        public BaseDLTestCase()
        {
            Trace.WriteLine("BaseDLTestCase.BaseDLTestCase {}");
        }

        ~BaseDLTestCase()
        {
            Trace.WriteLine("~BaseDLTestCase.BaseDLTestCase {}");
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
        }


        public override ITestCaseContext Context
        {
            set
            {
                // Assigning the context reloads the template parameter file from the result
                // folder, replacing Engine and all step sections, so a second assignment discards
                // any in-memory step changes.
                base.Context = value;                
                if (m_strResultFolder != "")
                {
                    LoadParameters(Path.Combine(m_strResultFolder, "CS8 Developer Template.par"));
                    SetResultPath(m_strResultFolder);
                }
            }
        }

        // Property: Testcase's Required Peripherals.
        [Browsable(false)]
        public override string[] RequiredPeripherals
        {
            // Returns the union of every composite step's peripherals; the HashSet removes
            // duplicates, so the array order follows set enumeration, not step order.
            get 
            {
                List<string> peripherals = new List<string>();
                HashSet<string> SSConfiguration = new HashSet<string>();
                for (int i = 0; Steps != null && i < Steps.Length; i++)
                {
                    if (Steps[i] is CCompositeStep)
                        SSConfiguration.UnionWith(((CCompositeStep)Steps[i]).RequiredPeripherals);
                }
                // These three entries are filtered from the reported list only; Validate passes
                // the unfiltered set to ValidateHelper.
                SSConfiguration.Remove("E2010S_NE");
                SSConfiguration.Remove("SR3420");
                SSConfiguration.Remove("SR3452_1");

                foreach (string s in SSConfiguration)
                    peripherals.Add(s);

                return peripherals.ToArray(); 
            }
        }

        //Validate Testcase
        public override bool Validate()
        {
            Trace.WriteLine("BaseDLTestCase.Validate {");

            bool valid = true;

            string strReason = "";
            // A failed validation sequence throws with the reason text, before any per-step or
            // platform check runs.
            if( !ExecuteValidationSequence( out strReason ) ) throw new Exception( strReason );

            HashSet<string> SSConfiguration = new HashSet<string>();
            for (int i = 0; Steps != null && i < Steps.Length; i++)
            {
                if (Steps[i] is CCompositeStep )
                    SSConfiguration.UnionWith( ((CCompositeStep)Steps[i]).RequiredPeripherals );
            }

            // A TypeLoadException from ValidateHelper is only traced and leaves valid at true, so
            // validation continues past it.
            try
            {
                valid = ValidateHelper( SSConfiguration );
            }
            catch (TypeLoadException tle)
            {
                Trace.WriteLine(tle);
            }

            if (!valid)
                throw new Exception("Validation Failed - platform incompatible.");

            // Each section that is a BaseStepEx must report Valid; the thrown message carries the
            // zero-based section index.
            for (int i = 0; Steps != null && i < Steps.Length; i++)
            {
                if (!((Steps[i] is BaseStepEx) ? ((CCompositeStep)Steps[i]).Valid : true))
                    throw new Exception("Test case section " + i + " is not valid.");
            }

            Trace.WriteLine("BaseDLTestCase.Validate }");
            return valid;
        }

        // MARK: IStep Interface Implementation
        public bool Error
        {
            get { return Engine.Error; }
        }

        public string ErrorDescription
        {
            get
            {
                // The stored description is exposed only while Engine.Error is true; otherwise
                // callers get an empty string even if a message was kept.
                if (Engine.Error)
                    return m_ErrorDescription;
                else
                    return ""; 
            }

            internal set
            {
                string st = Environment.StackTrace;
                string[] stEntries = st.Split(new string[] { "   at ", "  at " }, StringSplitOptions.RemoveEmptyEntries);
                // Keeps the value only when the fifth frame of the current stack trace (frames
                // are indented by three spaces on .NET, two on Mono) comes from a DLTestCase type
                // and the engine index is below 2. Any other caller's assignment is silently
                // dropped.
                if (stEntries.Length > 4 && stEntries[4].StartsWith("DLTestCase") && Engine != null && Engine.currIndx < 2)
                    m_ErrorDescription = value;
            }
        }

        public int CurrentStep
        {
            get { return Engine.CurrentStep; }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public object[] Steps
        {
            // The step array lives on the engine, so replacing Engine in LoadParameters also
            // replaces the steps seen here.
            get
            {
                return Engine.Steps;
            }

            set
            {
                Engine.Steps = value;
            }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public bool Done
        {
            get
            {
                return Engine.Done;
            }
            set
            {
                Engine.Done = value;
            }
        }

        public object[] Elements
        {
            get
            {
                // A fresh set of element objects, each bound to this test case, is built on every
                // read.
                object[] elements = new object[] {

                        new CallFunction(this),
                        new Wait(this),
                        new WaitForStepComplete(this),

                        new IfThen(this),
		                new Else(this),
                        new For(this),
                        new End(this),
                        new AbortStep(this),
                        new Break(this),
                        new Continue(this),
                        new Try(this),
                        new Catch(this),

                        new LoggingQuery(this),
                        new Return(this),

                        new TRACE(this)
                    };

                return elements;
            }
        }

        public Exception LastException
        {
            get { return Engine.LastException; }
        }

        public bool RaiseException
        {
            set { Engine.RaiseException = value; }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public int SyncTimeOut
        {
            get { return Engine.SyncTimeOut; }
            set { Engine.SyncTimeOut = value; }
        }

        public DevelopmentLibraryServices.DLSResultEnum Execute()
        {
            // Main handles its own errors and reports status through PostFinalStatus, so this
            // always returns pass regardless of the run's outcome.
            Main();

            DevelopmentLibraryServices.DLSResultEnum Result = DevelopmentLibraryServices.DLSResultEnum.dlsResultPass;
            return Result;
        }

        public class GeneralType
        {
            [DefaultValue("CS8 Development Library UI Test")]
            public string Description;
        }
        public class SetupType
        {
            [DefaultValue("Default")]
            public string NetworkConfiguration;
        }
        /// <summary>
        /// Each DefaultValue attribute matches its field initializer, so serializers omit values
        /// left at these defaults.
        /// </summary>
        public class Test_CriteriaType
        {
            [DefaultValue(EErrorHandling.Default)]
            public EErrorHandling ErrorHandling = EErrorHandling.Default;
            public enum EErrorHandling { Default, Break, ContinueButFail }

            [DefaultValue(EExecutionLimit.Iterations)]
            public EExecutionLimit ExecutionLimit = EExecutionLimit.Iterations;
            public enum EExecutionLimit { Iterations, Time }

            [DefaultValue(1)]
            public int Iterations = 1;
            [DefaultValue(10)]
            public int MaxFailurePercentage = 10;

            [DefaultValue(true)]
            public bool EarlyTerminationEnabled = true;
        }

        public override void Main()
        {
            Trace.WriteLine("BaseDLTestCase.Main {");

            // The resolver is registered before DynamicAssemblies and removed in the finally block
            // with a new delegate over the same method and instance, which removes the one added
            // here.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            DynamicAssemblies();

            string strReason = "";
            if (!ExecuteValidationSequence(out strReason)) throw new Exception(strReason);

            try
            {
                m_bIsAborted = false;
                // Errors from MainHelper or Setup are only traced, so the iteration loop still
                // runs, for instance without a data client.
                try
                {
                    MainHelper();
                    Setup();
                }
                catch (Exception ex) { Trace.WriteLine(ex); }

                int iterations = Test_Criteria.Iterations;
                // Example: 10 iterations at 10 percent give maxfails 1.0; with 3 iterations it is
                // 0.3, so a single counted iteration already exceeds it.
                double maxfails = (Test_Criteria.MaxFailurePercentage / 100.0) * iterations;
                bool earlyTermination = Test_Criteria.EarlyTerminationEnabled;
                int fails = 0;

                // currIt is static on CEngine and shared with AddDataSeriesData, which stamps each
                // data point with it.
                CEngine.currIt = 0;
                while (CEngine.currIt < iterations)
                {
                    Engine.Execute();

                    // fails counts iterations whose Engine.Error is false, so currIt + 1 - fails
                    // below is the number of iterations that ended with Error true.
                    if (!Engine.Error)
                        fails++;

                    // early termination
                    if (earlyTermination)
                    {
                        // With maxfails 1.0, the second iteration ending with Error true makes 2 >
                        // 1 and stops the loop.
                        if (CEngine.currIt + 1 - fails > maxfails)
                            break;

                        // With 10 iterations and maxfails 1.0, the loop stops once 9 iterations
                        // have ended without Error, because 10 - 9 = 1 is not above the limit.
                        if (iterations - fails <= maxfails)
                            break;
                    }                   

                    StartOfNewIteration();
                    CEngine.currIt++;
                }

                // Status 2 marks an abort; otherwise status is 1 when iterations minus fails
                // exceeds maxfails and 0 when it does not, computed over the full iteration count
                // even after an early stop.
                if (m_bToAbort)  PostFinalStatus(2);
                else   PostFinalStatus( iterations - fails > maxfails ? 1 : 0);
                
            }
            catch (Exception e)
            {
                PostMessage(eEvents.ERROR, "Test Case Error: " + e.Message + ", StackTrace: " + e.StackTrace);
            }
            finally
            {
                // RecordResults2 uses platform-wide log saving; if that method cannot be bound at
                // run time, the MissingMethodException falls back to the per-instrument
                // RecordResults.
                try
                {
                    RecordResults2();
                }
                catch (MissingMethodException)
                {
                    RecordResults();
                }
                catch (Exception e)
                {
                    PostMessage(eEvents.ERROR, "Test Case Error: " + e.Message + ", StackTrace: " + e.StackTrace);
                }
                // Teardown drops references to the engine, data client, services and context, so
                // the instance must be reloaded before it can run again.
                m_DevLibSvcsRef.TestExecutionStatus = "";
                if (Engine != null)
                {
                    Engine.m_TC = null;
                    Engine = null;
                }
                m_dataClient = null;
                m_DevLibSvcsRef = null;

                m_Context = null;

                // Tags on every node of the tree are cleared recursively so the tree keeps no step
                // objects alive after the run.
                if (treeView1 != null)
                {
                    foreach (TreeNode N in treeView1.Nodes)
                        nullChildNodes(N);
                }

                if (propertyGrid1 != null)
                    propertyGrid1.SelectedObject = null;

                // Removes the trace listener registered under the name DL2 for this run.
                Trace.Listeners.Remove("DL2");

                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                // A forced full collection runs after the references above are released, so the
                // dropped engine and steps can be reclaimed at once.
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                // m_bIsAborted is true whenever Main is not running and false from the start of
                // the run; m_bToAbort is reset so the next run starts without a pending abort.
                m_bIsAborted = true;
                m_bToAbort = false;
            }
            Trace.WriteLine("BaseDLTestCase.Main }");
        }

        /// <summary>
        /// Recursively clears Tag on a node and all descendants, depth first.
        /// </summary>
        void nullChildNodes(TreeNode N)
        {
            N.Tag = null;
            foreach (TreeNode N1 in N.Nodes)
                nullChildNodes(N1);
        }
              
        /// <summary>
        /// Runs Main on a new thread and polls with CustomSleep until the thread reaches the
        /// Stopped state, so the caller blocks until the run is over.
        /// </summary>
        void MainEx()
        {
            m_Thread = new Thread(Main);
            m_Thread.Start();
            while (m_Thread.ThreadState != System.Threading.ThreadState.Stopped)
                CustomSleep(1, 50);
        }

        // Read Parameters
        internal override object LoadParameters(string xpath)
        {
            FileInfo fi = new FileInfo(xpath);
            // The result folder is taken from the parameter file's own directory, overriding the
            // value set by the base class.
            m_strResultFolder = fi.DirectoryName;
            

            string str = File.ReadAllText(xpath);
            string xsd = "<General";
            string xsd1 = "/Test_x0020_Criteria>";
            // The parameter file embeds an XML fragment from the first General element to the
            // closing tag of Test Criteria, whose space XmlConvert escapes as _x0020_.
            int startIndex = str.IndexOf(xsd);
            int endIndex = str.IndexOf(xsd1);
            if (startIndex >= 0 || endIndex >= 0)
            {
                // The fragment is wrapped in a synthetic Network_Configuration root with an XML
                // declaration so it loads as a single well-formed document.
                str = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n  <Network_Configuration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                str.Substring(startIndex, endIndex - startIndex + xsd1.Length) + "</Network_Configuration>";
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] data = encoding.GetBytes(str);

                MemoryStream stream = new MemoryStream(data.Length);
                stream.Write(data, 0, data.Length);
                stream.Seek(0, SeekOrigin.Begin);

                XmlDocument doc = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading.
                doc.XmlResolver = null;
                try
                {
                    // A parse error is only traced, leaving the document empty for the reads that
                    // follow.
                    doc.Load(stream);
                }
                catch (Exception e) { Trace.WriteLine(e); }
                Engine = new CEngine(this);

                string PlatformType = "";
                XmlNodeList list = doc.GetElementsByTagName("PlatformType");
                // When several PlatformType elements exist, the last one wins.
                foreach (XmlNode Node in list)
                    PlatformType = Node.InnerText.Trim();

                Trace.WriteLine("The test case is configured for " + PlatformType);

                // An empty or missing platform type falls back to a fixed default name before
                // being published to the services object.
                if (PlatformType == "")
                    PlatformType = "B-Series";

                m_DevLibSvcsRef.PlatformTypeInTC = PlatformType;                

                // Both feature strings reset to empty when no RequiredFeatureIDs element exists.
                m_RequiredFeatureIDs = m_FeatureIDReleaseDates = "";
                list = doc.GetElementsByTagName("RequiredFeatureIDs");
                if (list.Count > 0)
                {
                    m_RequiredFeatureIDs = list[0].InnerText.Trim();
                    list = doc.GetElementsByTagName("FeatureIDReleaseDates");
                    if (list.Count > 0)
                        m_FeatureIDReleaseDates = list[0].InnerText.Trim();
                    else
                        m_FeatureIDReleaseDates = Regex.Replace(m_RequiredFeatureIDs, "[0-9]{1,3}", "101");
                }

                List<string> features = new List<string>();
                List<string> featureVers = new List<string>();
                // Names and versions are added together only for non-empty names, so the two
                // arrays stay parallel by index.
                list = doc.GetElementsByTagName("FlexLMFeature");
                foreach (XmlNode Node in list)
                {
                    string feature = Node.InnerText.Trim();
                    if (feature.Length > 0)
                    {
                        features.Add(feature);
                        featureVers.Add(XmlExtensions.GetAttribute(Node, "vers", "1.0"));
                    }
                }
                m_FlexLMFeatures = features.ToArray();
                m_FlexLMFeatureVers = featureVers.ToArray();

                // The wrapped document is read by position: child 0 holds engine settings, child 1
                // the setup, children 2 to 5 the four step sections, and child 6 the test
                // criteria, so reordering the file's sections breaks these reads.
                Setup_Criteria.NetworkConfiguration = doc.DocumentElement.ChildNodes[1].ChildNodes[0].InnerText;
                // Enum.Parse needs the exact name of an EErrorHandling member and throws on any
                // other text.
                Test_Criteria.ErrorHandling = (Test_CriteriaType.EErrorHandling)Enum.Parse(typeof(Test_CriteriaType.EErrorHandling), doc.DocumentElement.ChildNodes[6].ChildNodes[0].InnerText);

                // Deep copying is turned off and the shared singleton registry emptied while
                // sections are copied in, then deep copying is turned back on for later copies.
                CCompositeStep.bDeepCopy = false;
                CCompositeStep.m_Singletons.Clear();
                Engine.Copy(doc.DocumentElement.ChildNodes[0]);
                ((CCompositeStep)Engine.Steps[0]).Copy(doc.DocumentElement.ChildNodes[2]);
                ((CCompositeStep)Engine.Steps[1]).Copy(doc.DocumentElement.ChildNodes[3]);
                ((CCompositeStep)Engine.Steps[2]).Copy(doc.DocumentElement.ChildNodes[4]);
                ((CCompositeStep)Engine.Steps[3]).Copy(doc.DocumentElement.ChildNodes[5]);
                CCompositeStep.bDeepCopy = true;

                // Criteria children are read in fixed order: error handling, execution limit,
                // iterations, failure percentage, early termination; int.Parse and bool.Parse
                // throw on malformed text.
                Test_Criteria.ExecutionLimit = (Test_CriteriaType.EExecutionLimit)Enum.Parse(typeof(Test_CriteriaType.EExecutionLimit), doc.DocumentElement.ChildNodes[6].ChildNodes[1].InnerText);
                Test_Criteria.Iterations = int.Parse(doc.DocumentElement.ChildNodes[6].ChildNodes[2].InnerText);
                Test_Criteria.MaxFailurePercentage = int.Parse(doc.DocumentElement.ChildNodes[6].ChildNodes[3].InnerText);
                Test_Criteria.EarlyTerminationEnabled = bool.Parse(doc.DocumentElement.ChildNodes[6].ChildNodes[4].InnerText);
            }              
            else
            {
                // A file without the embedded fragment is loaded directly as XML, and only its
                // first child fills the first step section; criteria and platform settings stay
                // unchanged.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(xpath);
                Engine = new CEngine(this);

                CCompositeStep.bDeepCopy = false;
                CCompositeStep.m_Singletons.Clear();
                ((CCompositeStep)Engine.Steps[0]).Copy(doc.DocumentElement.ChildNodes[0]);
                CCompositeStep.bDeepCopy = true;
            }                            

            return null;
        }

        public override void AddDataSeriesData(string stepName, int stepNum, int stepNum2, string DataSeriesName, int iterationNum, DateTime timestamp, object datapoint, object filterName, object addToCheck, string lineColor, string lineStyle, int iteration=0)
        {
            // Namespace prefixes are shortened before lookup; for example
            // "DevelopmentLibraryServices.DLSMain.X" becomes "DLS.DLSMain.X" and then "DLS.DLS.X".
            DataSeriesName = DataSeriesName.Replace("DevelopmentLibraryServices", "DLS").Replace("DLSMain", "DLS");

            LoggingQuery.DataSeries fe = (LoggingQuery.DataSeries)hashTable[DataSeriesName];
            // A series is searched for only while the logging thread holds a LoggingQuery,
            // matching either its Name or its Label.
            if (fe == null && LoggingQuery.m_LoggingThread != null && LoggingQuery.m_LoggingThread.o != null)
            {
                foreach (LoggingQuery.DataSeries it in ((LoggingQuery)LoggingQuery.m_LoggingThread.o).StepPropertyNames)
                {
                    if (it.Name == DataSeriesName || it.Label == DataSeriesName)
                    {
                        hashTable[DataSeriesName] = fe = it;
                        break;
                    }
                }
            }

            if (fe != null)
            {
                DateTime oldTime = ((LoggingQuery.DataSeries)hashTable[DataSeriesName]).TimeStamp;
                // The caller's iteration number is replaced by the engine's shared current
                // iteration.
                iterationNum = CEngine.currIt;

                // Power-level series looked up by label are forwarded only when more than 2
                // seconds have passed since the last forwarded point; other points are forwarded
                // every time and refresh the timestamp.
                if (DataSeriesName == fe.Label && (fe.Name.Contains("PHY.PowerLevel.RSTP") || fe.Name.Contains("PHY.TxRxPower.PowerLevel")))
                {
                    TimeSpan ts = DateTime.Now - oldTime;
                    if (ts.TotalSeconds > 2)
                    {
                        ((LoggingQuery.DataSeries)hashTable[DataSeriesName]).TimeStamp = DateTime.Now;
                        base.AddDataSeriesData(stepName, stepNum, stepNum2, fe.Label, iterationNum, timestamp, datapoint, filterName, addToCheck, "enumColor_" + fe.Color.Name, lineStyle, iteration);
                    }
                }
                else
                {
                    ((LoggingQuery.DataSeries)hashTable[DataSeriesName]).TimeStamp = DateTime.Now;
                    base.AddDataSeriesData(stepName, stepNum, stepNum2, fe.Label, iterationNum, timestamp, datapoint, filterName, addToCheck, "enumColor_" + fe.Color.Name, lineStyle, iteration);
                }
            }
        }

        /// <summary>
        /// Connects the data client if one exists and then turns off its no-data-transfer check.
        /// </summary>
        private void Setup()
        {

            ConnectDataClient();


            // Disable no datatransfer speed check for data client.
            if (m_dataClient != null)
                m_dataClient.DisableNoDataTransferCheck();

        }

        /// <summary>
        /// Waits for the data client to be idle, then disconnects it except on the PT_QCAT
        /// platform.
        /// </summary>
        private void Cleanup()
        {
            if (m_dataClient != null)
                m_dataClient.EnsureIdle();


            if (m_DevLibSvcsRef.m_PlatformType != DLSMain.SupportedPlatforms.PT_QCAT)
                DisconnectDataClient();

        }

        /// <summary>
        /// Saves and clears the over-the-air database through the air instrument, then saves the
        /// data client's remote log; errors are posted, not thrown.
        /// </summary>
        private void RecordResults()
        {
            PostMessage(eEvents.INFORMATION, "Record Results");
            try
            {
                ((CeAirAccess)m_DevLibSvcsRef.SelectedPlaform.Instruments[SupportedInstruments.SI_AIR]).SaveOTADatabase(m_strResultFolder + @"\AirAccess");
                ((CeAirAccess)m_DevLibSvcsRef.SelectedPlaform.Instruments[SupportedInstruments.SI_AIR]).ClearOTADatabase();

                // record data client variables to .log file
                if (m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA] != null)
                {
                    m_dataClient = (CDataClient)m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA];
                    m_dataClient.SaveRemoteLog(m_strResultFolder + @"\Miroria Data Client Remote.log");
                }
            }
            catch (Exception e)
            {
                PostMessage(eEvents.ERROR, "Record Results Error: " + e.Message + ", StackTrace: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Saves and clears all instrument logs through the selected platform, then saves the data
        /// client's remote log into the result folder; errors are posted, not thrown.
        /// </summary>
        private void RecordResults2()
        {
            PostMessage(eEvents.INFORMATION, "Record Results");
            try
            {
                m_DevLibSvcsRef.SelectedPlaform.SaveInstrumentLogs(m_strResultFolder + @"\AirAccess");
                m_DevLibSvcsRef.SelectedPlaform.ClearInstrumentLogs();

                // record data client variables to .log file
                if (m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA] != null)
                {
                    m_dataClient = (CDataClient)m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA];
                    m_dataClient.SaveRemoteLog(m_strResultFolder + @"\Miroria Data Client Remote.log");
                }
            }
            catch (Exception e)
            {
                PostMessage(eEvents.ERROR, "Record Results Error: " + e.Message + ", StackTrace: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Posts a message and starts transmission on the selected platform; StopCallProcessing
        /// below stops it the same way.
        /// </summary>
        protected internal override void StartCallProcessing()
        {            
            PostMessage(eEvents.INFORMATION, "Start Call Processing");
            m_DevLibSvcsRef.SelectedPlaform.StartTransmission();
        }

        protected internal override void StopCallProcessing()
        {
            PostMessage(eEvents.INFORMATION, "Stop Call Processing");
            m_DevLibSvcsRef.SelectedPlaform.StopTransmission();
        }

        /// <summary>
        /// Acquires and connects the data client only when none is held, then commits UE utilities;
        /// a held client produces only a warning.
        /// </summary>
        private void ConnectDataClient()
        {
            if (m_dataClient == null)
            {
                if (m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA]!= null)
                {
                    // connect to data client 
                    m_dataClient = (CDataClient)m_DevLibSvcsRef.GetInstrumentHandle[SupportedInstruments.SI_DATA];
                    
                    m_dataClient.Connect();
                    m_DevLibSvcsRef.UEUtils.Commit();
                }
            }
            else
                PostMessage(eEvents.WARNING, "Miroria Data Client is already connected");
        }

        /// <summary>
        /// Disconnects and drops the held client so a later ConnectDataClient fetches it again;
        /// with none held it only warns.
        /// </summary>
        private void DisconnectDataClient()
        {
            if (m_dataClient != null)
            {
                PostMessage(eEvents.INFORMATION, "Disconnect from Miroria Data Client");
                m_dataClient.Disconnect();
                PostMessage(eEvents.INFORMATION, "Miroria Data Client is disconnected successfully");
                m_dataClient = null;
            }
            else
                PostMessage(eEvents.WARNING, "Miroria Data Client is already disconnected");

        }

        /// <summary>
        /// Imports UE capabilities from the results folder's session context file and commits their
        /// AS, NAS, authentication and HSS settings to the simulator.
        /// </summary>
        public void SetLTE_Security()
        {
            string ResultsFolder = m_DevLibSvcsRef.ResultsFolder;
            string xpath = ResultsFolder + "\\Session Context\\UE Parameter Sections\\UE Capabilities.xml";


            DLSUtilities.ImportForm dlg = new DLSUtilities.ImportForm(xpath);

            UE_UECapabilities UEU = new UE_UECapabilities();

            dlg.ImportValues("UE.UE Capabilities", "Locals", UEU);
            
            // AS security is committed to every eNodeB; with a count of zero none is set, while
            // the NAS settings below are still committed.
            for (int i = 0; i < this.m_DevLibSvcsRef.SS.LTE.eNodeBCount; i++)
            {
                // The UE file's algorithms (Null, Snow3G, AES) number as the SS ones do.
                this.m_DevLibSvcsRef.SS.LTE.eNodeB[i].RRC.ASSecurity.Commit(UEU.LTE.Security_Information.AS_Security.AS_Security_Enabled,
                                (DevelopmentLibraryServices.SS.LTE.eNodeB.ASSecurity.LTEASSecurityAlgorithmEnum)UEU.LTE.Security_Information.AS_Security.AS_Ciphering_Algorithm,
                                (DevelopmentLibraryServices.SS.LTE.eNodeB.ASSecurity.LTEASSecurityAlgorithmEnum)UEU.LTE.Security_Information.AS_Security.AS_Integrity_Algorithm);
            }
            // Unlike the AS commit, NAS security takes the two algorithms first and the enabled
            // flag last.
            this.m_DevLibSvcsRef.SS.LTE.NAS.Security.Commit((DevelopmentLibraryServices.SS.LTE.NAS.Security.LTENASSecurityAlgorithmEnum)UEU.LTE.Security_Information.NAS_Security.NAS_Ciphering_Algorithm,
                            (DevelopmentLibraryServices.SS.LTE.NAS.Security.LTENASSecurityAlgorithmEnum)UEU.LTE.Security_Information.NAS_Security.NAS_Integrity_Algorithm,
                            UEU.LTE.Security_Information.NAS_Security.NAS_Security_Enabled);

            this.m_DevLibSvcsRef.SS.LTE.NAS.EnableAuthentication.Commit(UEU.LTE.Security_Information.NAS_Authentication.NAS_Authentication_Enabled,
                            (DevelopmentLibraryServices.SS.LTE.NAS.EnableAuthentication.LTENASAuthenticationAlgorithmEnum)UEU.LTE.Security_Information.NAS_Authentication.NAS_Authentication_Algorithm);



            // The HSS values from the UE file are passed through unchanged in the order the Commit
            // call expects.
            this.m_DevLibSvcsRef.SS.LTE.NAS.HSSParameters.Commit(UEU.LTE.Security_Information.HSS_Settings.Secret_Key,
                            UEU.LTE.Security_Information.HSS_Settings.RAND,
                            UEU.LTE.Security_Information.HSS_Settings.Operator_Variant,
                            UEU.LTE.Security_Information.HSS_Settings.Sequence_Number,
                            UEU.LTE.Security_Information.HSS_Settings.Authentication_Management_Field);

        }
        public void ConfigureAdditionalParameters()
        {
            
        }

        
        /// <summary>
        /// Holds one named thread and the argument passed to it; that argument must be a BaseStepEx
        /// for the error reports in Start, Abort and WaitUntilDone to reach its test case.
        /// </summary>
        public class CustomThread
        {
            Thread m_thread = null;
            public object o = null;

            public CustomThread(ParameterizedThreadStart function, string threadName, object o)
            {

                m_thread = new Thread(function);
                m_thread.Name = threadName;
                this.o = o;
            }

            /// <summary>
            /// Starts the thread with o; a second Start on the same thread throws
            /// ThreadStateException, which is posted as an error.
            /// </summary>
            public void Start()
            {
                if (m_thread != null)
                {
                    try
                    {
                        m_thread.Start(o);
                    }
                    catch (Exception ex)
                    {
                        ((BaseStepEx)o).m_TC.PostMessage(BaseTestCase.eEvents.ERROR, "Failed to start thread \"" + m_thread.Name + "\". Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                    }
                }
            }
            /// <summary>
            /// Aborts the thread if it is alive and drops it in both the success and error paths,
            /// so later Start or WaitUntilDone calls do nothing.
            /// </summary>
            public void Abort()
            {
                if (m_thread != null)
                {
                    try
                    {
                        if ( m_thread.IsAlive )
                            m_thread.Abort();
                        m_thread = null;
                    }
                    catch (Exception ex)
                    {
                        ((BaseStepEx)o).m_TC.PostMessage(BaseTestCase.eEvents.ERROR, "Failed to abort thread \"" + m_thread.Name + "\". Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                        m_thread = null;
                    }
                }
            }

            /// <summary>
            /// Blocks until the thread ends; after Abort the thread is gone, so this returns at
            /// once.
            /// </summary>
            public void WaitUntilDone()
            {
                if (m_thread != null)
                {
                    try
                    {
                        m_thread.Join();
                    }
                    catch (Exception ex)
                    {
                        ((BaseStepEx)o).m_TC.PostMessage(BaseTestCase.eEvents.ERROR, "Failed to wait until thread \"" + m_thread.Name + "\" done. Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                    }
                }
            }
        }
    }
    #endregion
}
