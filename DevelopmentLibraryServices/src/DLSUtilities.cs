using System;
using System.IO;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS;
using Miroria.TestManager;
using System.Xml;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : IInstrument
    {
        const int m_iPCSCF_Count= 3;        //For cycling through the different kinds of PCSCF addresses

        private String m_strPlatformFile = "";        //Data for the Platform file - which is basically the configuration file for the supported platform
        private Boolean m_bIgnoreCalFile = false;     //Flag which tells whether the Calibration file should be taken into consideration while placing connections

        private String m_strInfo = "";      //Used to determine exact XPath information of the file you were trying to read. Just for debug/trace information

        internal DLSMain m_DLSRef = null;
        private Miroria.TestManager.IInstrumentContext m_TMRef = null;

        Boolean m_bEnableAntennaMapping = false;    //Flag which tells whether the Antenna Mapping should be taken into consideration while placing connections
        string m_AntennaMappingData = "";           //Data for the Antenna Mapping File

        //The DLSUtilities would take in reference of one of the Supported Platforms as its input
        public DLSUtilities(DLSMain DLSObject)
        {
            //Resolve all the dll assemblies from the local folder
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            //If the reference object is null - throw an exception
            if (DLSObject == null) throw new Exception("Invalid DLS Reference");

            //Save the Platform Reference.
            m_DLSRef = DLSObject;
        }

        //Destructor for this class
        ~DLSUtilities()
        {
            //Remove the Reference to the Platform first.
            m_DLSRef = null;
            // The static trace event and the AppDomain resolve event both hold this instance.
            // While either subscription is live, the finalizer cannot run. It only clears the
            // reference and detaches nothing.
            System.Diagnostics.Trace.WriteLine("~DLSUtilities");
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not subscribe the trace handler. Log
        /// messages are therefore not forwarded to the test manager for objects built this way, and
        /// Disconnect's unsubscribe does nothing.
        /// </summary>
        public DLSUtilities(NationalInstruments.TestStand.Interop.API.SequenceContext TSEngine)
        {
            //Resolve all the dll assemblies from the local folder
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            //Save the Platform Reference.
            m_DLSRef = new DLSMain(TSEngine);
        }

        public DevelopmentLibraryServices.DLSMain DLSMain
        {
            get
            {
                return m_DLSRef;
            }
        }

        private static DevelopmentLibraryServices.DLSMain GetDLSMain()
        {
            try
            {
                // Activator.GetObject only builds a remoting proxy and does not contact the
                // endpoint. A missing server shows up on the first call made through the returned
                // object, not here.
                DLSMain oDLSMain = (DevelopmentLibraryServices.DLSMain)Activator.GetObject(typeof(DevelopmentLibraryServices.DLSMain), "tcp://127.0.0.1:9922/" + "IDLSMainService");
                return  oDLSMain;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                // Callers receive null, not an exception, when the proxy cannot be built.
                return null;
            }
        }
        
        public DevelopmentLibraryServices.SS.SS getSysObject()
        {
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference"); 
            return m_DLSRef.SS;
        }

        public DevelopmentLibraryServices.Platforms.IPlatform getSelectedPlatform()
        {
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference"); 
            return m_DLSRef.SelectedPlaform;
        }

        public object getInstrument(DLSSupportedInstruments Instrument)
        {
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference");
            DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("DLSUtilities:getInstrument"); 
            // Uses the selected platform's instrument table, keyed by the DLSMain instrument of
            // the same name. The only check made here is for a missing DLS reference.
            object Instrumentobj = m_DLSRef.SelectedPlaform.Instruments[(DLSMain.SupportedInstruments)Enum.Parse(typeof(DLSMain.SupportedInstruments), Instrument.ToString())];
            return Instrumentobj;
        }

        public DevelopmentLibraryServices.SS.ChannelEmulator.ChannelEmulator getSys_ChannelEmulatorObject()
        {
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference"); 
            return m_DLSRef.SS.ChannelEmulator;
        }

        public DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel getSys_ChannelObject(Int32 ChannelIndex)
        {
            // Every get method checks the reference first, because Disconnect clears it.
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference");
            // Only index 1 passes this check, and it maps to Channel[0]. Every other value throws.
            if (ChannelIndex < 1 || ChannelIndex > 1) throw new Exception("Invalid Channel Index [Only 1-2 supported]");
            return m_DLSRef.SS.ChannelEmulator.Channel[ChannelIndex-1];
        }

        public DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel getSys_ChannelObject(ChannelIndexEnum ChannelIndex)
        {
            int intIndex = 0;
            DLSLogging.Trace("getSys_ChannelObject ChannelIndex = " + ChannelIndex);
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference");

            // Values not listed here leave the index at 0, the NE cell 1 channel. Index 1 is never
            // chosen by this mapping.
            switch (ChannelIndex)
            {
                case ChannelIndexEnum.E2010S_NE_CELL_1_PRIMARY_RF_OUT: 
                case ChannelIndexEnum.E2010S_NE_CELL_1_SECONDARY_RF_OUT:
                    //NE Cell #1
                    intIndex = 0;
                    break;
                case ChannelIndexEnum.E2010S_CE_CELL1_PRIMARY_RF_OUT:
                    //CE Cell #1 - PRIMARY
                    intIndex = 2;
                    break;
                case ChannelIndexEnum.E2010S_CE_CELL1_SECONDARY_RF_OUT:
                    //CE Cell #1 - SECONDARY
                    intIndex = 3;
                    break;
            }
            
            return m_DLSRef.SS.ChannelEmulator.Channel[intIndex];
        }

        public DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Interferer getSys_Channel_InterfererObject(ChannelIndexEnum ChannelIndex)
        {
            int intIndex = 0;
            DLSLogging.Trace("getSys_Channel_InterfererObject ChannelIndex = " + ChannelIndex);
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference");

            // Uses the same mapping as getSys_ChannelObject. Unlisted values fall back to index 0.
            switch (ChannelIndex)
            {
                case ChannelIndexEnum.E2010S_NE_CELL_1_PRIMARY_RF_OUT: 
                case ChannelIndexEnum.E2010S_NE_CELL_1_SECONDARY_RF_OUT:
                    //NE Cell #1
                    intIndex = 0;
                    break;
                case ChannelIndexEnum.E2010S_CE_CELL1_PRIMARY_RF_OUT:
                    //CE Cell #1 - PRIMARY
                    intIndex = 2;
                    break;
                case ChannelIndexEnum.E2010S_CE_CELL1_SECONDARY_RF_OUT:
                    //CE Cell #1 - SECONDARY
                    intIndex = 3;
                    break;
            }

            return m_DLSRef.SS.ChannelEmulator.Channel[intIndex].Interferer;
        }

        //Overloaded Older Version
        public DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Interferer getSys_Channel_InterfererObject(Int32 ChannelIndex)
        {
            if (m_DLSRef == null) throw new Exception("Invalid DLS object Reference");
            // Only index 1 is accepted, and it maps to the interferer of Channel[0].
            if (ChannelIndex < 1 || ChannelIndex > 1) throw new Exception("Invalid Channel Index [Only 1-2 supported]");
            return (m_DLSRef.SS.ChannelEmulator.Channel[ChannelIndex - 1].Interferer);
        }



        /// <summary>
        /// Only this constructor creates the platform object itself and hooks the trace handler
        /// that Disconnect later removes.
        /// </summary>
        public DLSUtilities()
        {
            
            System.Diagnostics.Trace.WriteLine("DLSUtilities.Main");

            //Resolve all the dll assemblies from the local folder
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            //Create the Platform Object right here in the constructor
            m_DLSRef = new DLSMain();
                        
            DLSLogging.OnTraceMessage += new DLSLogging.TraceMessageHandler(DLSLogging_OnTraceMessage);
        }

        /// <summary>
        /// Probes a fixed list of install folders in order. Only .dll and .exe names under those
        /// folders are considered, and the first existing file wins.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly HelpSniffer = null;

            //strip out the version and culture information
            int comma = args.Name.IndexOf(",");
            // Strips the version, culture and key parts from the requested name, so "Foo,
            // Culture=neutral" becomes "Foo", and the file name is built from the bare simple
            // name.
            String AssyName = (comma >= 0 ? args.Name.Substring(0, comma) : args.Name);

            //list of possible dlls to look in 
            string[] PossibleList = {
                                      @"C:\Program Files\Miroria Communications\CS8\CS8 Interactive Tester\" + AssyName + ".dll",
                                      @"C:\Program Files\Miroria Communications\CS8\CS8 Interactive Tester\" + AssyName + ".exe",
                                      @"C:\Program Files\Miroria Communications\Test Manager\Manager\" + AssyName + ".dll",
                                      @"C:\Program Files\Miroria Communications\Test Manager\Manager\Platforms\8100-B Series\AntennaMappingWizard\" + AssyName + ".dll"
                                    };

            foreach (string dll in PossibleList)
            {
                if (File.Exists(dll))
                {
                    try
                    {
                        HelpSniffer = Assembly.LoadFrom(dll);
                    }
                    catch   //in case of exception do nothing and move to the next possible file location
                    {
                    }

                    // The first candidate file that exists ends the search, whether or not it
                    // loaded. If that load failed, later candidates are never tried and null is
                    // returned.
                    break;
                }
            }

            // Null means this handler declines, and the runtime then reports its usual load
            // failure for the assembly.
            return HelpSniffer;
        }

        public Miroria.TestManager.IInstrumentContext Context
        {
            set
            {
                // Setting null stops message forwarding without raising an error.
                m_TMRef = value;
            }
        }

        private void DLSLogging_OnTraceMessage(DLSLogging.DLSFilter msgtype, String message)
        {
            switch (msgtype)
            {
                case DLSLogging.DLSFilter.DLS_FUNC:
                case DLSLogging.DLSFilter.USR_DBG:
                    // Messages are dropped until Context has been set. Filter types not listed in
                    // this switch are never forwarded.
                    if (m_TMRef != null) m_TMRef.PostMessage(Miroria.TestManager.TestManagerEventType.Debug, message);
                    break;
                case DLSLogging.DLSFilter.USR_INFO :
                    if (m_TMRef != null) m_TMRef.PostMessage(Miroria.TestManager.TestManagerEventType.Status, message);
                    break;
                case DLSLogging.DLSFilter.USR_RSLT :
                    if (m_TMRef != null) m_TMRef.PostMessage(Miroria.TestManager.TestManagerEventType.Result, message);
                    break;
                case DLSLogging.DLSFilter.USR_WARN :
                    if (m_TMRef != null) m_TMRef.PostMessage(Miroria.TestManager.TestManagerEventType.Warning, message);
                    break;
            }
        }

        public void Connect()
        {
            System.Diagnostics.Trace.WriteLine("DLSUtilities.Connect");
            if (m_TMRef != null) m_TMRef.PostMessage(TestManagerEventType.Debug, "DLSUtilities.Connect");

            try
            {
                m_DLSRef.SelectedPlaform.Connect();
            }
            catch (System.Exception ex)
            {
                // On a failed connect the platform choice and platform type go back to their
                // initial values, so the next Connect or attribute write starts from the initial
                // selection rather than the one that failed.
                m_DLSRef.SelectedPlatform = m_DLSRef.InitialSelectedPlatform;
                m_DLSRef.m_PlatformType = m_DLSRef.m_InitialPlatformType;
                
                // Only the text of the original exception is carried over. No inner exception is
                // attached, so callers see the original stack only inside the message.
                throw new System.Exception("Exception : " + ex);
            }
        }

        public void Disconnect()
        {
            System.Diagnostics.Trace.WriteLine("DLSUtilities.DisConnect");
            if (m_TMRef != null) m_TMRef.PostMessage(TestManagerEventType.Debug, "DLSUtilities.Disconnect");
            
            // The platform must be disconnected before the reference is cleared below. Reversing
            // the order would leave the platform connected with nothing able to reach it.
            m_DLSRef.SelectedPlaform.Disconnect();
            
            //Unregister for events
            DLSLogging.OnTraceMessage -= new DLSLogging.TraceMessageHandler(DLSLogging_OnTraceMessage);
            //Remove the Platform Reference.
            m_DLSRef = null;
            // After this point every get method throws "Invalid DLS object Reference". Connect,
            // EnsureIdle and Reset would fail on the null reference, so a new instance is needed
            // to reconnect.
            m_TMRef = null;
            //Unresolve the custom dll assemblies
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            //Collect all the garbage.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        public void EnsureIdle()
        {
            System.Diagnostics.Trace.WriteLine("DLSUtilities - Ensure Idle");
            if (m_TMRef != null) m_TMRef.PostMessage(TestManagerEventType.Debug, "DLSUtilities.EnsureIdle");

            // The platform is brought idle first, and the interface, UE and PCSCF settings are
            // applied after it, in this order.
            m_DLSRef.SelectedPlaform.EnsureIdle();

            // Reconfigure the Script Upgrader theory. Script Upgrader doesn't know how many interfaces are on a given system. Need to set this up.
            DLSLogging.Trace("Now Setting ConfigureUEScriptInterface Capabilities ... ");
            ConfigureUEScriptInterface();

            // Reconfigure the AT interface. Script Upgrader doesn't know how many interfaces are on a given system. Need to set this up.
            DLSLogging.Trace("Now re-configuring AT Interface with UE File settings .. ");
            ConfigureATInterface();

            // Reconfigure the ADB interface. Script Upgrader doesn't know how many interfaces are on a given system. Need to set this up.
            DLSLogging.Trace("Now re-configuring ADB Interface with UE File settings .. ");
            ConfigureADBInterface();

            //Configure the DataClient.
            DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Platform Type:" + m_DLSRef.m_PlatformType);
            // Data client and antenna mapping are redone here only for B-Series. The UEFile
            // attribute also does them for the combined platform, so the two paths differ for that
            // type.
            if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_B_SERIES)
            {
                DLSLogging.Trace("Now re-configuring Data Client with UE File settings .. ");
                ConfigureDataClient();

                DLSLogging.Trace("Now Setting UE Antenna Mapping Capabilities ... ");
                ConfigureAntennaMappingWizardInterface();
            }

            // Reconfigure the UE APIs. Script Upgrader doesn't know how many interfaces are on a given system. Need to set this up.
            DLSLogging.Trace("Now Setting UE Capabilities (LTE + CDMA) APIs with UE File settings .. ");
            ConfigureUECapabilities();

            // Reconfigure the PCSCF address(s). 
            DLSLogging.Trace("Now Setting ConfigurePSCSF Capabilities ... ");
            ConfigurePSCSF();
            
        }        

        /// <summary>
        /// Returns this object, so the framework reaches the indexer and methods directly on it.
        /// </summary>
        public object InstrumentInstance
        {
            get { return this; }
        }

        public void Reset()
        {
            if (m_TMRef != null) m_TMRef.PostMessage(TestManagerEventType.Debug, "DLSUtilities.Reset");
            m_DLSRef.SelectedPlaform.Reset();            
        }

        /// <summary>
        /// Any failure becomes a DLSException naming the XPath. That covers a missing node, since
        /// indexing an empty node list throws, as well as empty text and text that is not "True" or
        /// "False". m_strInfo is set before the lookup so the outer handler can report it.
        /// </summary>
        private bool returnStatusOfXPath(XmlDocument doc, String strXPath, string schema, XmlNamespaceManager nsmgr)
        {
            //try to extract the info
            try
            {
                //update local debug message string, just in case
                m_strInfo = strXPath;

                // NOTE: We use SelectNodes here as the XPath contains namespace, as a result of using the namespace manager. Previously, SelectSingleNode was used
                //and it would simply not be able to find the required node as the node information was contained in an unsupported attribute.
                
                //add root node, schema info to the given node info.
                string strValue = doc.SelectNodes("//" + AdjustXPath(strXPath, schema),nsmgr)[0].InnerText;
                
                
                //if information in that node is empty, throw
                if (strValue == null || strValue == "")
                {
                    throw new DLSException("Error Finding:" + strXPath);
                }

                //else convert string to bool
                bool boret = Convert.ToBoolean(strValue);

                //return bool value
                return boret;
            }
            catch (System.Exception)
            {
                //if error, throw
                throw new DLSException("Error Finding:" + strXPath);
            }
        }

        /// <summary>
        /// Only the first matching node is used. Empty text is returned as-is rather than rejected,
        /// and a missing node throws a DLSException. m_strInfo is not updated on that path.
        /// </summary>
        private string returnDataOfXPath(XmlDocument doc, String strXPath, string schema,XmlNamespaceManager nsmgr)
        {
            //try to extract the info
            try
            {
                // NOTE: We use SelectNodes here as the XPath contains namespace, as a result of using the namespace manager.
                // Previously, SelectSingleNode was used
                //and it would simply not be able to find the required node as the node information was contained in an unsupported attribute.
                
                //add root node, schema info to the given node info.
                string strValue = doc.SelectNodes("//" + AdjustXPath(strXPath, schema), nsmgr)[0].InnerText;



                //if information in that node is missing, throw
                if (strValue == null)
                {
                    m_strInfo = strXPath;
                    throw new DLSException("Error Finding:" + strXPath);
                }

                //return string value
                return strValue;
            }
            catch (System.Exception)
            {
                //if error, throw
                throw new DLSException("Error Finding:" + strXPath);
            }
        }

        /// <summary>
        /// This indexer is write-only, and reading any attribute throws. Order of writes matters.
        /// "Platform" must come before "PlatformFile" and "UEFile", because both branch on the
        /// platform type it sets. "ResultFolder" must come before "SessionFile", because the log
        /// path is copied from the results folder at that moment.
        /// </summary>
        public object this[string AttributeName]
        {
            get { throw new NotSupportedException(); }
            set
            {
                string strInfo = "";

                try
                {
                    //Call the approriate function as per attribute name specified
                    switch (AttributeName)                    
                    {
                        case "Platform":
                            {
                                object objReturn = RegistryUtils.ReadKey("DebugBreak");
                                // A non-zero DebugBreak registry value stops here in the debugger.
                                // The cast assumes the value is stored as an integer, so any other
                                // type throws and is reported through the catch below.
                                if (objReturn != null && (int)objReturn != 0)
                                {
                                    DLSLogging.Trace("DebugBreak Set");
                                    System.Diagnostics.Debugger.Break();
                                }

                                string strPlatformType = (string)value;   // Create string out of generic.

                                DLSLogging.Trace("Platform selected = ", strPlatformType);

                                // Which platform did they select? We convert the string into the enum value to decide
                                if (strPlatformType == "8100-B Series") m_DLSRef.Platform = DLSMain.SupportedPlatforms.C8100_B_SERIES;
                                else if (strPlatformType == "8100-Q Series") m_DLSRef.Platform = DLSMain.SupportedPlatforms.C8100_Q_SERIES;
                                else if (strPlatformType == "8100-Combined Platforms") m_DLSRef.Platform = DLSMain.SupportedPlatforms.C8100_COMBINED;
                                else m_DLSRef.Platform = DLSMain.SupportedPlatforms.NONE_SELECTED;
                                break;
                            }
                        case "PlatformFile":
                            {
                                if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_Q_SERIES)
                                {
                                    ConfigureDLSForQSeries(value);
                                }
                                if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_B_SERIES)
                                {
                                    ConfigureDLSForBSeries(value);
                                }
                                if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_COMBINED)
                                {
                                    // Combined platforms get the same platform file applied twice,
                                    // B-Series first and then Q-Series.
                                    ConfigureDLSForBSeries(value);
                                    ConfigureDLSForQSeries(value);
                                }
                                break;
                            }

                        case "SessionFile":
                            {
                                //store this filepath inside local string
                                String strSessionFilePath = (string)value;


                                //Prepare the Document object to hold the session file
                                XmlDocument doc;

                                Miroria.Crypto crypto = new Miroria.Crypto(strSessionFilePath);
                                crypto.Encrypted = false;
                                doc = crypto.Document;

                                //get namespaces from xml.
                                XmlNamespaceManager nsmgr = ExtractSchemas(doc);

                                //obtain CommLog settings

                                //Denotes the particular XML File
                                strInfo = "Sessions.CommLogging";
                            
                                //Determine Schema name to access Data from file
                                string schema = "Sessions.CommLogging";
                                string strCommLogEnabled = returnDataOfXPath(doc, @"Comm Logging Parameters.Comm Logging Enabled", schema, nsmgr);

                                DLSLogging.LogPath = m_DLSRef.ResultsFolder;
                                // Logging is switched on or off from the session file before the
                                // filter is read. The log path must already be valid at this
                                // point.
                                DLSLogging.Enabled = Boolean.Parse(strCommLogEnabled);
                                // The filter is reset to ALL before the optional filter entry is
                                // read. If that entry is missing, unrecognised, or logging is
                                // disabled, the filter stays ALL.
                                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_ALL | DLSLogging.DLSFilter.USR_ALL;

                                try
                                {
                                    String commLogTrace = returnDataOfXPath(doc, @"Comm Logging Parameters.Comm Logging Filter", schema, nsmgr);

                                    if (DLSLogging.Enabled)
                                    {
                                        switch (commLogTrace)
                                        {
                                            case "DLS_DBG":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_DBG;
                                                break;
                                            case "DLS_FUNC":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_FUNC;
                                                break;
                                            case "DLS_EXC":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_EXC;
                                                break;
                                            case "DLS_ALL":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_ALL;
                                                break;
                                            case "USR_DBG":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_DBG;
                                                break;
                                            case "USR_INFO":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_INFO;
                                                break;
                                            case "USR_RSLT":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_RSLT;
                                                break;
                                            case "USR_WARN":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_WARN;
                                                break;
                                            case "USR_EVENT":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_EVENT;
                                                break;
                                            case "USR_ALL":
                                                DLSLogging.Filter = DLSLogging.DLSFilter.USR_ALL;
                                                break;
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    DLSLogging.Trace("Didn't find out Logging Filter string!");
                                    DLSLogging.Trace(ex.Message);
                                }


                                //obtain L1/L2 Statistics Logging Options

                                //Determine Schema name to access Data from file
                                schema = "Sessions.eAirAccess";

                                string strL1L2StatisticsEnabled = returnDataOfXPath(doc, @"Logging Options.LTE L1/L2 Logging Enabled", schema, nsmgr);
                                // Boolean.Parse accepts only "True" or "False", ignoring case and
                                // surrounding spaces. Any other text throws and fails the session
                                // file.
                                if (System.Boolean.Parse(strL1L2StatisticsEnabled))
                                {
                                    //Configure to log all of the statistics.
                                    m_DLSRef.SS.LTE.LogStatistics.LogFilterLevel = (2048 - 1);
                                }
                                else
                                {
                                    //Configure for no logging of statistics.
                                    m_DLSRef.SS.LTE.LogStatistics.LogFilterLevel = 0;
                                }
                                break;
                            }


                        case "UEFile":
                            {
                                string strUEFileInfo = (string)value;

                                //Prepare the Document object to hold the UE file
                                XmlDocument doc;

                                Miroria.Crypto crypto = new Miroria.Crypto(strUEFileInfo);
                                crypto.Encrypted = false;
                                doc = crypto.Document;
                                
                                //get namespaces from xml.
                                XmlNamespaceManager nsmgr = ExtractSchemas(doc);

                                //Determine Schema name to access Data from file
                                string schema = null;


                                //Configure the script upgrader interface count.
                                strInfo = "ConfigureUEScriptInterface";
                                // Interfaces are configured before the RF loss is read, so a
                                // missing loss entry still leaves them set.
                                ConfigureUEScriptInterface();

                                //Now configure the ADB Interface correctly
                                DLSLogging.Trace("Now Setting UE ADB Interface ... ");                          

                                //Configure the ADB Interface count.
                                strInfo = "ConfigureUEADBInterface";
                                ConfigureADBInterface();

                                //Now configure the AT Interface correctly
                                strInfo = " ConfigureATInterface";
                                DLSLogging.Trace("Now configuring AT Interface .. ");
                                ConfigureATInterface();

                                // Now configure the Insertion Loss                                
                                schema = "UE.Insertion Loss";
                                strInfo = "RF_Loss";
                                // The loss is parsed with the current culture. Empty text throws a
                                // FormatException, which is reported by the catch at the end of
                                // this setter.
                                double RfLoss = Convert.ToDouble(returnDataOfXPath(doc, @"RF.Loss", schema, nsmgr));

                                if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_COMBINED)
                                {
                                    // Combined platforms store the same insertion loss in both the
                                    // B-Series and Q-Series objects. The cast throws if the
                                    // selected platform is not the combined type.
                                    C8100_BAndQSeries CBQ = (C8100_BAndQSeries)m_DLSRef.SelectedPlaform;
                                    C8100_BSeries CB = CBQ.GetBSeriesObject;
                                    DLSLogging.Trace("Setting the insertion loss in B-Series object");
                                    CB.UEInsertionLoss = RfLoss;

                                    C8100_QSeries CQ = CBQ.GetQSeriesObject;
                                    DLSLogging.Trace("Setting the insertion loss in Q-Series object");
                                    CQ.UEInsertionLoss = RfLoss;

                                    //Now configure the Data Client
                                    strInfo = "configureDataClient";
                                    DLSLogging.Trace("Now configuring Data Client .. ");
                                    // Data client and antenna mapping follow the insertion loss
                                    // for combined and B-Series platforms. Q-Series skips both.
                                    ConfigureDataClient();

                                    // Antenna Mapping Wizard Interface data will be sent to clients
                                    DLSLogging.Trace("Now Setting UE Antenna Mapping Capabilities ... ");
                                    strInfo = "ConfigureAntennaMappingWizardInterface";
                                    ConfigureAntennaMappingWizardInterface();
                                }
                                
                                    // This is a separate if, not an else-if, but only one of the
                                    // three platform types can match, so at most one branch runs.
                                    if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_B_SERIES)
                                {
                                    C8100_BSeries CB = (C8100_BSeries)m_DLSRef.SelectedPlaform;
                                    CB.UEInsertionLoss = RfLoss;

                                    //Now configure the Data Client
                                    strInfo = "configureDataClient";
                                    DLSLogging.Trace("Now configuring Data Client .. ");
                                    ConfigureDataClient();

                                    // Antenna Mapping Wizard Interface data will be sent to clients
                                    DLSLogging.Trace("Now Setting UE Antenna Mapping Capabilities ... ");
                                    strInfo = "ConfigureAntennaMappingWizardInterface";
                                    ConfigureAntennaMappingWizardInterface();

                                    DLSLogging.Trace("Now Setting UE Script Interface ... ");
                                    }
                                    else if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_Q_SERIES)
                                    {
                                    C8100_QSeries CQ = (C8100_QSeries)m_DLSRef.SelectedPlaform;
                                    CQ.UEInsertionLoss = RfLoss;
                                }

                                DLSLogging.Trace("Now Setting UE Capabilities (LTE + CDMA) APIs with UE File settings ... ");

                                // Configure UE IP and other capabilites                                
                                strInfo = "ConfigureUECapabilities";
                                // UE capabilities are set last for every platform type. They are
                                // reached only if the loss was read and applied without error.
                                ConfigureUECapabilities();

                                break;
                            }

                        case "ResultFolder":
                            {
                                //Store the DLS Results Folder
                                m_DLSRef.ResultsFolder = (string)value;

                                break;
                            }
                        default:
                            {
                                throw new NotSupportedException();
                            }
                    }
                }
                catch (System.Exception ex)
                {
                    string strError;
                    // m_strInfo holds the last XPath recorded by the lookup helpers. It may be
                    // left over from an earlier call, while strInfo names the step reached in this
                    // call.
                    strError =  AttributeName.ToString() + " : " + m_strInfo + ":" + strInfo;
                    // Every failure, including the NotSupportedException for unknown names, is
                    // rethrown as a plain Exception with only its message kept.
                    DLSLogging.Trace("Exception occured while reading Platfrom/UE/session file. Exception : " + strError + ex.Message);
                    throw new Exception("Exception occured while reading Platfrom/UE/session file. Exception : " + strError + ex.Message);
                }
            }
        }
    }
}
