// The Network root (DLSMain.SS.Network) and its SIP message queues, first filed in
// SS/UMTS/WCDMA/Cell/DevelopmentLibraryServices.cs; moved here unchanged to build with the Network part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using eAirAccessInterfaces;
using PacketDotNet;
using SharpPcap;

#region Network Function Blocks
namespace DevelopmentLibraryServices.SS.Network
{

    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Network : BaseConfigurationStep
    {
        public const int MAX_IMS_SUPPORTED = 1;

        [NonSerialized]
        internal DLSMain DLSRef;

        // Representing Multiple IMS So using Array
        private IMS[] m_IMS;
        private int m_IMSCount;
        private bool m_IMSCount_IsDirty;    // only for number of the ims

        public Network(DLSMain instance)
        {
            DLSRef = instance;
            // The Max IMS is hardcoded here and in Network.cs MAX_IMS_SUPPORTED as 1
            m_IMS = new IMS[1];
            for (int Index = 0; Index < MAX_IMS_SUPPORTED; Index++)
            {
                m_IMS[Index] = new IMS(this, Index);
            }
            InitializeVars();
        }

        ~Network()
        {
            m_IMS = null;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_IMSCount_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            m_IMSCount = 1;
            SetDirtyBits(true);
        }

        [Browsable(false)]
        [FixedSize(MAX_IMS_SUPPORTED)]
        public IMS[] IMS
        {
            get
            {
                return m_IMS;
            }
        }

        /// <summary>
        /// Number of IMS sub systems in the instruments
        /// </summary>
        public int IMSCount
        {
            get
            {
                return m_IMSCount;
            }
            set
            {
                // Accepts 0 through MAX_IMS_SUPPORTED; outside that range validation mode silently
                // keeps the old count and other modes throw.
                if (value >= 0 && value <= MAX_IMS_SUPPORTED)
                {
                    m_IMSCount = value;
                    m_IMSCount_IsDirty = true;
                }
                else
                {
                    if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                    }
                    else
                        throw new Exception("Cannot exceed Max Count for IMS [0...MAX_IMS_SUPPORTED]");
                }
            }
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Check if the instrument is present before trying to invoke - LTE Only
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence");

                // Without the E2010S network emulator nothing is configured, yet success is
                // returned so a script can carry on.
                if (!((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE])
                {
                    DLSMain.InstrumentAPITrace("UMTS_ONLY: Warning - Unable to configure Network, Instrument not present");
                    return DLSResultEnum.DLS_SUCCESS;
                }

                eAirAccessAPI eAAObj = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // The dirty flag is only logged and cleared; the IMS count is not sent to the
                // instrument here.
                if (m_IMSCount_IsDirty == true)
                {
                    m_IMSCount_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Setting Num IMSs to " + m_IMSCount);
                }

                // Only the first IMSCount entries are committed; a count of 0 commits none.
                for (int IMSIndex = 0; IMSIndex < IMSCount; IMSIndex++)
                {
                    this.IMS[IMSIndex].Commit();
                }
                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return Result;
        }
        // Overloaded version of commit for DLSMain.Network.IMSCount
        public DLSResultEnum Commit(int IMSCount)
        {
            this.IMSCount = IMSCount;
            return Commit();

        }
    }

#region eAirAccess Related Function Blocks

    /// <summary>
    /// This message queue class handles the eAirAccess instrument-based SIP result queue.
    /// </summary>
    public class eAASIPMessageQueue : ISIPMessageQueue
    {
        private CeAirAccess eAAObject = null;
        private uint m_LastQueriedResultQPosition = 0;
        private Object m_LTEResultQ_Lock = new Object();

        ///<summary>
        /// Constructor for eAirAccess SIP queue which takes an instance
        /// of the the DevelopmentLibraryServices.Instruments.CeAirAccess object.
        ///</summary>
        public eAASIPMessageQueue(CeAirAccess eAA)
        {
            eAAObject = eAA;
            //Subscribe here to receives eAA result queue pointer invalidated events
            eAAObject.On_eAAResultQCleared += new EventHandler(HandleResultQClearedEvent);
        }
        /// <summary>
        /// The finalizer detaches the handler it attached in the constructor; a new delegate of the
        /// same method and target still matches for removal.
        /// </summary>
        ~eAASIPMessageQueue()
        {
            //Unsubscribe here to receives eAA result queue pointer invalidated events
            eAAObject.On_eAAResultQCleared -= new EventHandler(HandleResultQClearedEvent);
        }

        /// <summary>
        /// Raised when the instrument clears its result queue; the stored position would then point
        /// past valid data, so it is reset under the lock.
        /// </summary>
        private void HandleResultQClearedEvent(object sender, EventArgs e)
        {
            // The same lock object is not taken by the search methods, so this reset only
            // serialises against other clear events.
            lock (m_LTEResultQ_Lock)
            {
                //Reset the current internal queue pointer to the beginning
                DLSLogging.Trace("Clearing the eAA Result Queue pointer!");
                m_LastQueriedResultQPosition = 0;
            }
        }

        public object CurrentPosition
        {
            get
            {
                uint queueIndex;

                if (eAAObject.GetCurrentPositionInResultQ(out queueIndex))
                {
                    // uint.MaxValue here is read as "no current position" and reported as index 0,
                    // so callers never see the sentinel.
                    if (queueIndex == uint.MaxValue)
                    {
                        // NOTE: We need to do this for now since 4.3 returns NO_PREV_VALUES when GetCurrent() fails
                        queueIndex = 0;

                    }
                    return queueIndex;
                }
                else
                    return null;
            }
            set
            {
                // A null value is ignored, leaving the position unchanged.
                if (value != null)
                {
                    if (!eAAObject.SetCurrentPositionInResultQ((uint)value))
                    {
                        throw new Exception("SetCurrentPositionInResultQ failed.");
                    }

                    // The local copy follows the instrument only after the instrument accepts the
                    // new position; on failure both stay as they were.
                    m_LastQueriedResultQPosition = (uint)value;
                }
            }
        }

        public bool EndOfData
        {
            get
            {
                // Always false so that processing routines can continue to loop.
                return false;
            }
        }
        /// <summary>
        /// This method finds the next SIP message in the eAirAccess result queue.
        /// </summary>
        public bool FindSIPMessage()
        {
            return eAAObject.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable);
        }

        /// <summary>
        /// This method finds the next SIP message in the eAirAccess result queue.
        /// </summary>
        /// <param name="QueueSearchRulesObject">DevelopmentLibraryServices.SS.Network.QueueSearchRules object.</param>
        /// <returns></returns>
        public bool FindSIPMessage(Object QueueSearchRulesObject)
        {
            QueueSearchRules SearchRules = (QueueSearchRules)QueueSearchRulesObject;

            // Plain FindNext calls on the instrument cursor are common, so only the other cases
            // are logged.
            if (SearchRules.SearchMethod != QueueSearchRules.QueueNavigationMethod.FindNext
                || SearchRules.UseInternalQueuePointer == true)
                DLSLogging.Trace(SearchRules);

            // With the internal pointer, the search starts from and writes back to
            // m_LastQueriedResultQPosition rather than the instrument's own cursor.
            if (SearchRules.UseInternalQueuePointer == true)
            {
                switch (SearchRules.SearchMethod)
                {
                    case QueueSearchRules.QueueNavigationMethod.FindFirst:
                        return eAAObject.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                              out m_LastQueriedResultQPosition);

                    case QueueSearchRules.QueueNavigationMethod.FindLast:
                        return eAAObject.FindLastResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                             out m_LastQueriedResultQPosition);

                    case QueueSearchRules.QueueNavigationMethod.FindNext:
                        return eAAObject.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                             ref m_LastQueriedResultQPosition);

                    case QueueSearchRules.QueueNavigationMethod.FindPrevious:
                        return eAAObject.FindPreviousResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                                 ref m_LastQueriedResultQPosition);
                    // An unrecognised method finds nothing and leaves the stored position
                    // untouched.
                    default:
                        return false;
                }
            }
            else
            {
                bool SearchResult = false;
                switch (SearchRules.SearchMethod)
                {
                    case QueueSearchRules.QueueNavigationMethod.FindFirst:
                        SearchResult =  eAAObject.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindLast:
                        SearchResult = eAAObject.FindLastResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindNext:
                        SearchResult = eAAObject.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindPrevious:
                        SearchResult = eAAObject.FindPreviousResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable);
                        break;

                }

                // Without the internal pointer the instrument moves its own cursor, so the stored
                // position is read back from it to stay in step; the unboxing cast throws if
                // CurrentPosition returns null.
                if (SearchResult)
                    m_LastQueriedResultQPosition = (uint) CurrentPosition;

                return SearchResult;
            }
        }

        /// <summary>
        /// This method gets information about the next SIP message in the queue.
        /// </summary>
        /// <param name="timeout">Time to wait for next queue entry in seconds.</param>
        /// <param name="timestamp">Timestamp string.</param>
        /// <param name="description">Result description.</param>
        /// <param name="passed">True if SIP messages arrived as expected.</param>
        public void FindSIPMessage(int timeout, out string timestamp, out string description, out bool passed)
        {
            string timeStamp = "";
            string desc = "";
            bool passRes = false;

            // Moves to the next SIP result first, so the result fetched below belongs to that
            // entry; the search result is not checked.
            FindSIPMessage();

            eAAObject.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, timeout,
                ref timeStamp, ref desc, ref passRes);

            timestamp = timeStamp;
            description = desc;
            passed = passRes;
        }

        /// <summary>
        /// This method gets the contents from the current message in the queue.
        /// </summary>
        /// <param name="message">Message contents.</param>
        /// <param name="direction">Direction code: 0 for entering, 1 for leaving.</param>
        public void GetMessage(out string message, out int direction)
        {
            string timeStamp;
            int instanceId;
            int serverNum;

            GetMessage(out message, out direction, out timeStamp, out instanceId, out serverNum);
        }

        /// <summary>
        /// This method gets the contents from the current message in the queue.
        /// </summary>
        /// <param name="message">Message contents.</param>
        /// <param name="direction">Direction code: 0 for entering, 1 for leaving.</param>
        /// <param name="timestamp">Timestamp string.</param>
        /// <param name="instanceId">Instance ID.</param>
        /// <param name="serverNum">Server number.</param>
        public void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
        {
            // The 65536-char buffer caps how much of one message can come back; message is built
            // from the first bufferLength chars, so a zero length gives an empty string.
            char[] buffer = new char[65536];
            int bufferLength = 0;
            
            // Set output parameters to 0.
            direction = 0;
            instanceId = 0;
            serverNum = 0;
            timestamp = "";

            eAAObject.GetSIPMessageDetails(ref bufferLength, ref direction, ref buffer, ref timestamp,
                ref instanceId, ref serverNum);

            message = new string(buffer, 0, bufferLength);
        }

        /// <summary>
        /// This method gets information about message in queue.
        /// </summary>
        /// <param name="timestamp">Timestamp string.</param>
        /// <param name="description">Result description.</param>
        /// <param name="passed">True if SIP messages arrived as expected.</param>
        public void GetMessage(out string timestamp, out string description, out bool passed)
        {
            string timeStamp = "";
            string desc = "";
            bool passRes = false;

            eAAObject.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                out timeStamp, out desc, out passRes);

            timestamp = timeStamp;
            description = desc;
            passed = passRes;
        }
    }
    #endregion
}
#endregion

#region non-AA message queue related function blocks
namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// A queue over fixed strings. messageIndex starts at -1, before the first message, and
    /// FindSIPMessage steps it forward one at a time.
    /// </summary>
    public class TestMessageQueue : ISIPMessageQueue
    {
        private string[] testMessages;
        public DateTime DateTime { get { return timestamp; } set { timestamp = value; } }
        public double DeltaTime { get { return deltatime; } set { deltatime = value; } }
        /// <summary>
        /// With no time set (zero ticks) the current clock time is shown; setting the string parses
        /// it with DateTime.Parse, which throws on text it cannot read.
        /// </summary>
        public string TimeStamp { get { return (timestamp.Ticks == 0 && testMessages != null) ? DateTime.Now.ToString() : timestamp.ToString();} set { timestamp = DateTime.Parse(value);} }

        private int messageIndex = -1;
        private DateTime timestamp;
        private double deltatime;

        public TestMessageQueue(string message)
        {
            testMessages = new string[] { message };
        }

        public TestMessageQueue(string[] messages)
        {
            testMessages = messages;
        }

        public object CurrentPosition
        {
            get
            {
                // Past the last message the position is reported as null rather than an index.
                if (messageIndex < testMessages.Length)
                    return this.messageIndex;
                else
                    return null;

            }
            set
            {
                if (value != null)
                {
                    // The value must be a boxed int, or the cast throws; it is not range checked.
                    messageIndex = (int)value;
                }
                else
                {
                    // Null moves the index to the end, so EndOfData becomes true.
                    messageIndex = testMessages.Length;
                }
            }
        }

        public bool BeginningOfData { get { return this.messageIndex < 0; } }

        public bool EndOfData
        {
            get
            {
                return testMessages == null || messageIndex >= testMessages.Length;
            }
        }


        public bool FindSIPMessage()
        {
            if (testMessages != null)
            {
                // The index advances before the delay, so the message is available as soon as this
                // returns true.
                messageIndex++;
                // A positive DeltaTime paces playback: 0.5 sleeps 500 ms and moves the timestamp
                // on by half a second for each message.
                if (deltatime > 0)
                {
                    System.Threading.Thread.Sleep((int)(deltatime * 1000));
                    timestamp = timestamp.AddSeconds(deltatime);
                }
                // True while a message exists at the new index; once past the end it stays false
                // on every later call.
                return !EndOfData;
            }
            return false;
        }

        public bool FindSIPMessage(object SearchMethod)
        {
            throw new NotSupportedException();
        }

        public void FindSIPMessage(int timeout, out string timestamp, out string description, out bool passed)
        {
            this.FindSIPMessage();
            this.GetMessage(out timestamp, out description, out passed);
        }

        public void GetMessage(out string message, out int direction)
        {
            string timeStamp;
            int instanceId;
            int serverNum;

            GetMessage(out message, out direction, out timeStamp, out instanceId, out serverNum);
        }

        public void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
        {
            message = "";

            // Set output parameters to 0.
            direction = 0;
            timestamp = this.TimeStamp;
            instanceId = 0;
            // This queue always reports server 1, while the instrument queue defaults to 0.
            serverNum = 1;

            if (testMessages != null)
            {
                // Reading before any search treats the queue as positioned on the first message.
                if (BeginningOfData)
                {
                    messageIndex = 0;
                }

                if (!EndOfData)
                {
                    message = testMessages[messageIndex];
                }
            }
        }

        public void GetMessage(out string timestamp, out string description, out bool passed)
        {
            timestamp = this.TimeStamp;
            description = "";
            // A result counts as passed simply when a message remains at the current index.
            passed = !EndOfData;
        }
    }

    /// <summary>
    /// Every member throws NotSupportedException, the constructor included, so no instance can be
    /// created.
    /// </summary>
    public class PcapMessageQueue : ISIPMessageQueue{
        public PcapMessageQueue(string filename){
            throw new NotSupportedException();
        }

        public object CurrentPosition
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool EndOfData
        {
            get { throw new NotSupportedException(); }
        }

        public bool FindSIPMessage()
        {
            throw new NotSupportedException();
        }

        public bool FindSIPMessage(object SearchMethod)
        {
            throw new NotSupportedException();
        }

        public void FindSIPMessage(int timeout, out string timestamp, out string description, out bool passed)
        {
            throw new NotSupportedException();
        }

        public void GetMessage(out string message, out int direction)
        {
            throw new NotSupportedException();
        }

        public void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
        {
            throw new NotSupportedException();
        }

        public void GetMessage(out string timestamp, out string description, out bool passed)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reads SIP results for one subscriber from the LTE event result queue; the subscriber starts
    /// as the legacy subscriber and can be switched.
    /// </summary>
    public class SIPQueryResult : ISIPMessageQueue
    {
        private CLTEEventResultQueue.CommonSIPQueryResult m_SIPResult;
        private String m_CurrentSubscriber;
        private CLTEEventResultQueue m_ResultQRef = null;
        private Object m_LTEResultQ_Lock = new Object();

        ///<summary>
        /// Constructor for the SIP queue which takes a reference to the LTE EventResultQueue as an argument
        /// and remembers the reference.
        ///</summary>
        ///<param name="instance">Handle to the instance of EventResultQueue on 
        /// which this function block will work</param>
        /// This function block doesnt have any set of parameters which can be set and invoked
        /// hence the constructor doesnt call into set the default parameters of the function Block.
        public SIPQueryResult(CLTEEventResultQueue instance)
        {
            m_ResultQRef = instance;
            m_CurrentSubscriber = CLTEEventResultQueue.LegacySubscriber;
            m_SIPResult = instance.SIPResultQ;
        }

        public String CurrentSubscriber
        {
            get
            {
                return m_CurrentSubscriber;
            }
            set
            {
                m_CurrentSubscriber = value;
            }
        }

        public object CurrentPosition
        {
            get
            {
                UInt32 queueIndex = 0;

                if (m_ResultQRef.GetCurrentPositionInResultQ(m_CurrentSubscriber, out queueIndex))
                {
                    // uint.MaxValue here is read as "no current position" and reported as index 0,
                    // so callers never see the sentinel.
                    if (queueIndex == uint.MaxValue)
                    {
                        // NOTE: We need to do this for now since 4.3 returns NO_PREV_VALUES when GetCurrent() fails
                        queueIndex = 0;
                    }
                    return queueIndex;
                }
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    uint setValue = 0;
                    
                    // A position of -1 cannot go through Convert.ToUInt32, which throws on
                    // negatives, so it is tested as a signed value first and mapped to 0, the
                    // lowest index the queue accepts.
                    if (Convert.ToInt32(value) == -1) // don't convert since value can be -1
                    {
                        setValue = 0; // eAA SetCurrentPositionInResultQ accept 0 or greater
                    }
                    else
                    {
                        setValue = Convert.ToUInt32(value);
                    }

                    if (!m_ResultQRef.SetCurrentPositionInResultQ(m_CurrentSubscriber, 
                        setValue))    
                    {
                        throw new Exception("SetCurrentPositionInResultQ failed.");
                    }
                    // The last used position is updated only after the queue accepts the new
                    // position.
                    m_SIPResult.SetLastUsedPosition(m_CurrentSubscriber, 
                        setValue);
                }
            }
        }

        public bool EndOfData
        {
            get
            { 
                // Always false so that processing routines can continue to loop.
                return false;
            }
        }

        /// <summary>
        /// This method finds the next SIP message in the result queue.
        /// </summary>
        public bool FindSIPMessage()
        {
            return m_SIPResult.FindNextSIPMessage(m_CurrentSubscriber);
        }

        /// <summary>
        /// This method finds the next SIP message in Queue 
        /// </summary>
        /// <param name="QueueSearchRulesObject">QueueSearchRules object which holds the values for 
        /// a) Queue navigation method (like FindLast, FindPrevious, FindFirst, FindNext)
        /// b) to use the internal queue pointer for the current search or to use the queue 
        /// index that is already set by calling SetCurrentPosition() .
        /// Notes: 
        /// In both cases the last used position will be updated
        /// with the returned indexed value.
        /// </param>
        /// <returns>True if the result specified has reached</returns>
        public bool FindSIPMessage(Object QueueSearchRulesObject)    
        {
            QueueSearchRules SearchRules = (QueueSearchRules)QueueSearchRulesObject;
            UInt32 queueIndex;
            bool searchRes;

            DLSLogging.Trace("Find SIP message from the queue");

            queueIndex = 0;

            // The stored position seeds the FindNext and FindPrevious searches below; if it cannot
            // be read, no search is tried at all.
            if (false == m_SIPResult.GetLastUsedPosition(m_CurrentSubscriber, 
                out queueIndex))
            {
                DLSLogging.Trace("Fail to get last used position");
                return false;
            }

            searchRes = false;
            if (SearchRules.UseInternalQueuePointer == true)
            {
                DLSLogging.Trace("Use the internal queue pointer to search");
                switch (SearchRules.SearchMethod)
                {
                    case QueueSearchRules.QueueNavigationMethod.FindFirst:
                        searchRes = m_SIPResult.FindFirstSIPMessage(m_CurrentSubscriber, out queueIndex);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindLast:
                        searchRes = m_SIPResult.FindLastSIPMessage(m_CurrentSubscriber, out queueIndex);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindNext:
                        searchRes = m_SIPResult.FindNextSIPMessage(m_CurrentSubscriber, ref queueIndex);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindPrevious:
                        searchRes = m_SIPResult.FindPreviousSIPMessage(m_CurrentSubscriber, ref queueIndex);
                        break;

                    default:
                        return false;
                }
                // The last used position only moves on a hit, so a failed search leaves it where
                // it was.
                if (searchRes)
                {
                    m_SIPResult.SetLastUsedPosition(m_CurrentSubscriber, queueIndex);
                }
            }
            else
            {
                DLSLogging.Trace("Not use the internal queue pointer to search");
                switch (SearchRules.SearchMethod)
                {
                    case QueueSearchRules.QueueNavigationMethod.FindFirst:
                        searchRes = m_SIPResult.FindFirstSIPMessage(m_CurrentSubscriber);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindLast:
                        searchRes = m_SIPResult.FindLastSIPMessage(m_CurrentSubscriber);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindNext:
                        searchRes = m_SIPResult.FindNextSIPMessage(m_CurrentSubscriber);
                        break;

                    case QueueSearchRules.QueueNavigationMethod.FindPrevious:
                        searchRes = m_SIPResult.FindPreviousSIPMessage(m_CurrentSubscriber);
                        break;
                }

               
                // The instrument moved its own cursor, so the last used position is refreshed from
                // it; the cast throws if CurrentPosition returns null.
                if (searchRes)
                {
                    m_SIPResult.SetLastUsedPosition(m_CurrentSubscriber, 
                        (uint)CurrentPosition);
                } 

            }
            return searchRes;
        }


        /// <summary>
        /// Gets the description of the result string from the SIP result queue
        /// </summary>
        /// <param name="timeout">Time to wait for next queue entry in seconds.</param>
        /// <param name="timestamp">Time of the message,</param>
        /// <param name="description">Description sourced from the instrument.</param>
        /// <param name="passed">True if SIP messages arrived as expected.</param>
        public void FindSIPMessage(int timeout, out string timestamp, out string description, out bool passed)
        {
            timestamp = "";
            description = "";
            passed = false;
            m_SIPResult.GetSIPMessageFromQ(m_CurrentSubscriber, 
                timeout, out timestamp, out description, out passed);
        }

        /// <summary>
        /// This method gets the contents from the current message in the queue.
        /// It overloads the method above and sets only message content and its direction.
        /// </summary>
        /// <param name="message">Message contents.</param>
        /// <param name="direction">Direction code: 0 for entering, 1 for leaving.</param>
        public void GetMessage(out string message, out int direction)
        {
            string timeStamp;
            int instanceId;
            int serverNum;

            m_SIPResult.GetSIPMessageFromQ(m_CurrentSubscriber, 
                out message, out direction, out timeStamp, out instanceId, out serverNum);
        }


        /// <summary>
        /// This method gets the contents from the current message.
        /// </summary>
        /// <param name="message">Message contents.</param>
        /// <param name="direction">Direction code: 0 for entering, 1 for leaving.</param>
        /// <param name="timestamp">Timestamp string.</param>
        /// <param name="instanceId">Instance ID.</param>
        /// <param name="serverNum">Server number.</param>
        public void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
        {
            // Set output parameters to 0.
            message = "";
            direction = 0;
            instanceId = 0;
            serverNum = 0;
            timestamp = "";

            m_SIPResult.GetSIPMessageFromQ(m_CurrentSubscriber, 
                out message, out direction, out timestamp, out instanceId, out serverNum);
        }

        /// <summary>
        /// This method gets information about message in Queue in a formatted way
        /// </summary>
        /// <param name="timestamp">Timestamp string.</param>
        /// <param name="description">Result description.</param>
        /// <param name="passed">True if SIP messages arrived as expected.</param>
        public void GetMessage(out string timestamp, out string description, out bool passed)
        {
            m_SIPResult.GetSIPMessageFromQ(m_CurrentSubscriber, out timestamp, out description, out passed);
        }
    }
        #endregion
}
