/*
 * Queries the LTE network emulator for an EPS attach-request result and keeps its timestamp,
 * description and found flag in fields that the Error, TimeStamp, TimeStampAsString and
 * Description properties expose afterwards. Query holds a static lock and picks one source. On a
 * protocol-tester platform it reads nothing. Otherwise it reads the emulator instrument through
 * either its legacy result queue or the common LTE event queue, and the latter uses the subscriber
 * and search order set through the Options properties. IsAttachRequestReceived is the browsable,
 * COM-visible form of the same query and only reuses the base constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DevelopmentLibraryServices; 
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [Browsable(false),
     EditorBrowsable(EditorBrowsableState.Never)] // HIDES this class.
    public class AttachRequested : BaseQueryStep
    {
        /// <summary>
        /// Found flag written by the queue reads. Error returns its inverse, so a new instance or a
        /// lookup that found nothing reports Error as true.
        /// </summary>
        private bool m_AllowedTypeFound;
        #region Member Variables
        /// <summary>
        /// Not serialized, so it is null after deserialization. Query would then fail with a
        /// wrapped DLSException until the reference is assigned again.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;
        /// <summary>
        /// Raw timestamp text from the queue reads. It is null until a query stores one, and
        /// TimeStamp parses it on every get.
        /// </summary>
        string m_TimeStamp;
        string m_Description;

        /// <summary>
        /// Static, so every instance and subclass serializes its queries against one shared lock.
        /// </summary>
        static protected object m_AttachRequested_Lock = new object();

        /// <summary>
        /// Subscriber name passed to the common event queue. It defaults to
        /// LTEDefinition.ResQSubscriber and the legacy queue path does not use it.
        /// </summary>
        string m_ResQSubscriber;
        /// <summary>
        /// Cast to the instruments' SearchOrderEnum inside Query, so the cast relies on the numeric
        /// values of the two enums lining up.
        /// </summary>
        DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum m_SearchOrder;

        #endregion

        #region Properties
        [Category("Common")]
        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// Reflects only the last query that wrote the flag, because Query never resets the fields
        /// before it reads.
        /// </summary>
        [Category("Common")]
        public override bool Error { get { if (m_AllowedTypeFound) { return false; } else { return true; } } }

        /// <summary>
        /// InitializeVars runs after the reference is stored, so every new instance starts with no
        /// result, the default subscriber and FindFirst.
        /// </summary>
        public AttachRequested(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        [Category("Common")]
        public override DateTime TimeStamp
        {
            get
            {
                // Throws if no result has been found yet (null) or if the stored text is not a
                // parseable date.
                return DateTime.Parse(m_TimeStamp);
            }

        }

        [Category("Common")]
        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }

        }

        [Description("Get/set the search order to Result Queue")]
        [Category("Options")]
        public DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum SearchCriterion
        {
            get { return m_SearchOrder; }
            set { m_SearchOrder = value; }
        }

        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        #endregion

        /// <summary>
        /// Initialize all the variables to their default value
        /// </summary>
        protected override void InitializeVars()
        {
            // Query does not call this. Values from an earlier query remain until a later read
            // overwrites them.
            m_TimeStamp = null;
            m_Description = null;
            m_AllowedTypeFound = false;
            m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
            m_SearchOrder = DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst;
        }



        /// <summary>
        /// Returns DLS_SUCCESS whenever it does not throw, even when no attach request was found
        /// and when the protocol-tester branch does nothing. Callers must read Error for the
        /// outcome.
        /// </summary>
        public override DLSResultEnum Query()
        {
            // The initial DLS_ERROR only reaches the caller through the early return for an
            // unconfigured result type. Every other completed path returns DLS_SUCCESS.
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            lock (m_AttachRequested_Lock)
            {
                try
                {
                    // This cast is inside the try, so a platform of another type surfaces as a
                    // DLSException and not as a bare InvalidCastException.
                    DevelopmentLibraryServices.Platforms.C8100_BSeries selectedPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)LTERef.DLSRef.SelectedPlaform;
                    if (null == selectedPlatform)
                    {
                        throw new DLSException("platform null ");
                    }
                    
                    // When a protocol tester is available the whole block is skipped. The stored
                    // results from any earlier query stay as they were and the method still
                    // returns success.
                    if (!selectedPlatform.IsProtocolTesterAvailable)
                    {
                        // The instrument lookup and cast also sit inside the try, so a missing or
                        // mismatched instrument is wrapped by the catch below.
                        CeAirAccess m_AirAccessInst = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                        // Two sources: when the common LTE queue is not running, the legacy result
                        // queue is read with m_SyncTimeOut; otherwise the common event queue is
                        // read.
                        if (!m_AirAccessInst.IsLTECommonQueueStarted)
                        {
                            DLSLogging.Trace("Find the eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttachRequested with Legacy eAA Result Queue");
                            // The flag is passed by ref, so its value after the call depends
                            // entirely on GetResults.
                            m_AirAccessInst.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttachRequested,
                                               m_SyncTimeOut,
                                               ref m_TimeStamp,
                                               ref m_Description,
                                               ref m_AllowedTypeFound);
                            if (m_AllowedTypeFound)
                            {
                                retVal = DLSResultEnum.DLS_SUCCESS;
                            }
                        }
                        else
                        {

                            // Both the configuration check and the reads below go through this one
                            // queue object under the chosen subscriber.
                            DevelopmentLibraryServices.Instruments.CLTEEventResultQueue LTEEventQueue = m_AirAccessInst.LTEEventQueue;
                            bool fOnePresent = false;
                            // Check the results type is configured
                            if (!LTEEventQueue.ResultTypeConfiged(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSAttachRequested))
                            {
                                // This early return exits the lock normally, leaves the stored
                                // fields untouched, and is the only route that hands DLS_ERROR to
                                // the caller.
                                DLSLogging.Trace("Warning:Not configure EPSAuthentication result type in the queue");
                                retVal = DLSResultEnum.DLS_ERROR;
                                return retVal;
                            }
                            switch (m_SearchOrder)
                            {
                                case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst:
                                case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindLast:
                                case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindNext:
                                case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindPrev:
                                    {
                                        // Index 0 is passed for every search order; which entry is
                                        // used depends on the order passed.
                                        int index = 0;
                                        DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSAttachRequested);
                                        // The out parameters overwrite all three stored fields,
                                        // even when the call reports that nothing was present.
                                        fOnePresent = LTEEventQueue.GetResultFromQ(m_ResQSubscriber,
                                                     DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSAttachRequested,
                                                     index,
                                                     out m_TimeStamp,
                                                     out m_Description,
                                                     out m_AllowedTypeFound,
                                                     (DevelopmentLibraryServices.Instruments.SearchOrderEnum)m_SearchOrder);
                                    }
                                    break;
                                // UseCurrent goes through GetTestResult, which takes no index or
                                // search order.
                                case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.UseCurrent:
                                    DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSAttachRequested);
                                    fOnePresent = LTEEventQueue.GetTestResult(m_ResQSubscriber,
                                                    DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSAttachRequested,
                                                    out m_TimeStamp,
                                                    out m_Description,
                                                    out m_AllowedTypeFound
                                                    );
                                    break;
                                default:
                                    {
                                        // Any other enum value throws here, and the catch below
                                        // rethrows it as a DLSException.
                                        throw new Exception("AttachRequestd m_SearchOrder is vaild :" + m_SearchOrder);                                        
                                    }
                                }
                            if (fOnePresent)
                            {
                                DLSLogging.Trace("Have found  Attach Requested result:requested");
                                // Found is forced to true whenever the queue reports a result,
                                // whatever the out parameter said.
                                m_AllowedTypeFound = true;
                            }
                            else
                                DLSLogging.Trace("Haven't found Attach Requested result");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every failure in the block comes out as a DLSException carrying the full
                    // inner exception text, including the platform-null and search-order throws.
                    // Leaving the lock block releases the lock.
                    throw new DLSException("Error occurred during Attach Request query: " + ex.ToString());
                }
            }
            // This is reached after every path that does not throw, whether or not a result was
            // found.
            retVal = DLSResultEnum.DLS_SUCCESS;

            return retVal;
        }
    }
    [Serializable]
#pragma warning disable 0618     // Disable "CS0618 - obsolete API" warning
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
#pragma warning restore 0618     // Restore "CS0618 - obsolete API" warning  
    [Browsable(true),
    EditorBrowsable(EditorBrowsableState.Always)]
    public class IsAttachRequestReceived : AttachRequested
    {
        /// <summary>
        /// base(instance) already stores the reference and calls InitializeVars, so this subclass
        /// keeps the same defaults and the same query behaviour.
        /// </summary>
        public IsAttachRequestReceived(LTE instance) : base(instance)
        {
            LTERef = instance;
        }
    }
}
