/*
 * Gives SIP-message query steps a message queue to read from, built lazily from what the attached
 * Network's platform offers. When a Network is attached and nothing is cached, the MessageQueue
 * getter picks one of three sources: an eAASIPMessageQueue over the E2010 instrument, a
 * SIPQueryResult over the DLS LTE event result queue, or a SIPQueryResult over the protocol
 * tester's LTEResultQ. After that, the cached queue is reused and only its subscriber is
 * refreshed. A queue can instead be injected through a constructor, the setter, TestSIP, TestSIPs
 * or Query(queue), and any non-null injected queue also blocks the lazy build. GetSIPQuery wraps
 * whichever queue results.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable]
    public abstract class BaseGetSIPMessage : BaseQueryStep
    {
        /// <summary>
        /// Both references are skipped by serialization. A deserialized step therefore has neither
        /// a Network nor a cached queue, and MessageQueue returns null until one is supplied.
        /// </summary>
        [NonSerialized]
        internal Network m_network;
        [NonSerialized]
        internal ISIPMessageQueue m_msgQueue;

        [Browsable(false)]
        internal ISIPMessageQueue MessageQueue
        {
            get
            {
                // Without a Network the getter builds nothing and returns the injected queue as it
                // is, which may be null.
                if (m_network != null)
                {
                    if (m_msgQueue == null)
                    {
                        // The platform cast sits outside the try, so an InvalidCastException here
                        // reaches the caller unwrapped.
                        Platforms.C8100_BSeries p = (Platforms.C8100_BSeries)m_network.DLSRef.SelectedPlatform;
                        try
                        {
                            // With no protocol tester, the eAA queue is used unless the event
                            // result queue is in use, in which case a SIPQueryResult bound to
                            // ResQSubscriber is used. An available protocol tester always uses its
                            // own LTEResultQ, whatever IsEventResultQueueUsed says.
                            if (!p.IsProtocolTesterAvailable)
                            {
                                if (!m_network.DLSRef.IsEventResultQueueUsed)
                                {
                                    Instruments.CeAirAccess eobj = (Instruments.CeAirAccess)m_network.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                                    m_msgQueue = new eAASIPMessageQueue(eobj);
                                }
                                else //DLS event result queue
                                {
                                    DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "Use DLS Result queue to get sip message");

                                    m_msgQueue = new SIPQueryResult(m_network.DLSRef.LTEEventResultQueue);
                                    ((SIPQueryResult)m_msgQueue).CurrentSubscriber = m_CurSubscriber;
                                }
                            }
                            else
                            {
                                // This branch leaves CurrentSubscriber unset, and the refresh in
                                // the cached branch skips it too unless IsEventResultQueueUsed is
                                // true.
                                m_msgQueue = new SIPQueryResult(p.PTObject.LTEResultQ);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure while building is rethrown as a plain Exception whose
                            // message is the fixed text followed directly by the inner message.
                            // The original exception is not attached as InnerException.
                            throw new Exception("Error occurred during get DLS eAA object" + e.Message.ToString());
                        }
                    }
                    else
                    {
                        // A cached queue is updated when ResQSubscriber changes; only a
                        // SIPQueryResult cache takes the subscriber.
                        if (m_network.DLSRef.IsEventResultQueueUsed && m_msgQueue is SIPQueryResult)
                            ((SIPQueryResult)m_msgQueue).CurrentSubscriber = m_CurSubscriber;
                    }
                }

                return m_msgQueue;
            }
            set
            {
                // Assigning replaces the cache. A non-null value stays in use on later reads,
                // because the getter only builds when the field is null.
                m_msgQueue = value;
            }
        }

        [Browsable(false)]
        internal string TestSIP
        {
            set
            {
                // A TestMessageQueue is not a SIPQueryResult, so the getter never pushes a
                // subscriber into it.
                m_msgQueue = new TestMessageQueue(value);
            }
        }

        [Browsable(false)]
        internal string[] TestSIPs
        {
            set
            {
                m_msgQueue = new TestMessageQueue(value);
            }
        }

        #region Public
        [Category("Misc")]
        [Description("Get the verify result: true or false")]
        public override bool Error
        {
            get
            {
                // The Synced flag is kept in BaseQueryStep; Error is its negation.
                return !Synced;
            }
        }

        [Browsable(true)]
        [Category("Misc")]
        [Description("Returns the message time as a DataTime struct.")]
        public override DateTime TimeStamp
        {
            get
            {
                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read. A null or empty stamp yields the current local time instead, so two
                // reads can differ.
                return !string.IsNullOrEmpty(m_MessageTimeStamp) ? DateTime.Parse(m_MessageTimeStamp) : DateTime.Now;
            }
        }

        [Browsable(true)]
        [Category("Misc")]
        [Description("Returns the message time as a formatted string.")]
        public override string TimeStampAsString
        {
            get
            {
                return m_MessageTimeStamp;
            }
        }

        [Category("Advanced")]
        [Description("Specify the subscriber name of the customized result queue.")]
        [Browsable(true)]
        public string ResQSubscriber
        {
            get
            {
                return m_CurSubscriber;
            }
            set
            {
                m_CurSubscriber = value;
            }
        }
        #endregion

        #region Protected and Private
        /// <summary>
        /// Stays null until a derived step records a message time; TimeStampAsString returns it
        /// unchanged, null included.
        /// </summary>
        protected string m_MessageTimeStamp = null;

        /// <summary>
        /// Each of the three constructors overwrites this initializer with
        /// CLTEEventResultQueue.LegacySubscriber. The value only reaches a queue through the
        /// getter's SIPQueryResult branches.
        /// </summary>
        private string m_CurSubscriber = "Legacy";

        #endregion

        #region constructor

        public BaseGetSIPMessage()
        {
            m_CurSubscriber = DevelopmentLibraryServices.Instruments.CLTEEventResultQueue.LegacySubscriber;
        }

        /// <param name="queue"></param>
        public BaseGetSIPMessage(ISIPMessageQueue queue)
        {
            m_msgQueue = queue;
            m_CurSubscriber = DevelopmentLibraryServices.Instruments.CLTEEventResultQueue.LegacySubscriber;
        }

        /// <param name="instance"></param>
        public BaseGetSIPMessage(Network instance)
        {
            m_network = instance;
            m_CurSubscriber = DevelopmentLibraryServices.Instruments.CLTEEventResultQueue.LegacySubscriber;
        }

        /// <returns></returns>
        internal SIPQuery GetSIPQuery()
        {
            // Reading MessageQueue here may trigger the lazy build, so this call can throw the
            // getter's exceptions.
            return new SIPQuery(MessageQueue);
        }
        #endregion

        #region For Script Command Adaptor
        /// <param name="queue"></param>
        /// <returns></returns>
        public DLSResultEnum Query(ISIPMessageQueue queue)
        {
            // The queue is set first so that the base Query reads it. It stays cached after this
            // call returns and is used by later queries too.
            MessageQueue = queue;
            return Query();
        }

        #endregion
    }
}
