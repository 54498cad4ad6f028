/*
 * Keeps incoming LTE, IMS and CDMA result events as raw XML in per-subscriber queues, copies SIP
 * and XCAP events into a text file, and offers many readers that parse fields out of whichever
 * entry a subscriber's cursor points at. InsertLTEResultQEvent enqueues under one static lock.
 * Callers then move the cursor with the Find, SetCurrentPosition and GetResultFromQ methods and
 * read the entry with GetTestResult followed by GetXMLElementValue lookups. Overloads that take no
 * subscriber name act on the reserved Legacy queue, and many of them hold the static lock so that
 * setting the position and reading cannot be split apart. A nested CommonSIPQueryResult keeps a
 * saved SIP position per subscriber, follows Enable and Disable, and goes back to 0 whenever Clear
 * or ClearResultsQ raises the clear event. StartLogging opens the message file and enables the
 * legacy queue, and StopLogging closes the file and drops the SIP position table, so SIP and XCAP
 * inserts belong between the two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Xml.Linq;
using System.IO;

namespace DevelopmentLibraryServices.Instruments 
    {
        /// <summary>
        /// Result queue for LTE, IMS and CDMA events, kept per subscriber, plus a text log of SIP
        /// and XCAP messages. The static lock is shared by every instance, so position-then-read
        /// sequences in one queue also block other queues.
        /// </summary>
        public class CLTEEventResultQueue : CommonResultQueue , INotifyPropertyChanged
        {
            #region Private fields

            /// <summary>
            /// The legacy queue's reserved name
            /// Note 1 :Any application including SmartTest will use this name to retrive 
            ///         the queue content, don't change this name.
            /// </summary>
            private const string m_LegacySubscriber = "Legacy";
            /// <summary>
            /// Static, so one lock covers every instance. It guards insertion and every
            /// set-position-then-read sequence, so no other thread can move the cursor in between.
            /// </summary>
            private static object m_LTEResultQ_Lock = new object();
            /// <summary>
            /// Only StartLogging reads this reference: its TestCaseFolder is the directory where
            /// the VoLTE message file is created. Nothing else in the class touches it, so a queue
            /// built with a null DLSMain works until StartLogging runs.
            /// </summary>
            private DLSMain DLSRef = null;
            /// <summary>
            /// Opened in StartLogging with FileMode.Create, so each logging session starts a fresh
            /// VoLTEMessages.txt.
            /// </summary>
            private FileStream filestream;
            /// <summary>
            /// Null until StartLogging has run. SaveVoLTEMessages writes to it, so SIP or XCAP
            /// results inserted before logging starts would fail.
            /// </summary>
            private StreamWriter streamwriter;
            /// <summary>
            /// Created once in the constructor and never replaced afterwards. Because it subscribes
            /// to this queue's clear event, its saved positions follow every Clear and
            /// ClearResultsQ call. StartLogging re-initializes its table and StopLogging drops it.
            /// </summary>
            private CLTEEventResultQueue.CommonSIPQueryResult m_SIPResultQ = null;
            #endregion

            #region Event

            /// <summary>
            /// Raised with the subscriber name as the sender, not this queue. CommonSIPQueryResult
            /// casts the sender to string to find which subscriber to re-enable and reset.
            /// </summary>
            public event EventHandler OnResultQInitiatedOrCleared;

            public event PropertyChangedEventHandler PropertyChanged;

            #endregion

            #region Public Properties

            /// <summary>
            /// Gives callers outside the class the name of the default queue. Every overload here
            /// that takes no subscriber argument uses this queue, so external code can pass the
            /// name to the subscriber-taking overloads and get the same behaviour.
            /// </summary>
            public static string LegacySubscriber
            {
                get { return m_LegacySubscriber; }
            }

            /// <summary>
            /// Returns the same CommonSIPQueryResult for the whole life of this queue. Its table
            /// may be null between StopLogging and the next StartLogging, so position calls made
            /// through it in that window throw.
            /// </summary>
            public CLTEEventResultQueue.CommonSIPQueryResult SIPResultQ
            {
                get { return this.m_SIPResultQ; }
            }

            #endregion

            #region Subclasses

            /// <summary>
            /// Keeps a last-used position per subscriber for SIP message searches and forwards the
            /// searches to the owning result queue, always filtered to Result_SIPMessageAvailable.
            /// </summary>
            public class CommonSIPQueryResult  //the result query based on the WTS SIP call back events
            {
                /// <summary>
                /// The owning queue. Every search and read in this nested class is delegated to it,
                /// so moving the cursor here moves the owner's per-subscriber cursor, which the
                /// owner's own readers then see as well.
                /// </summary>
                CLTEEventResultQueue m_ResultQObject = null;
                /// <summary>
                /// Maps subscriber name to a position boxed as an object. Enable stores an int 0
                /// while SetLastUsedPosition stores a uint, so readers go through Convert.ToUInt32
                /// rather than a cast.
                /// </summary>
                protected Hashtable m_PosDatabase = new Hashtable();

                /// <summary>
                /// Binds to one owning queue for life. The subscription added here is what brings a
                /// subscriber's saved position back to 0 whenever the owner clears that
                /// subscriber's queue, so a nested object created some other way would not follow
                /// clears.
                /// </summary>
                public CommonSIPQueryResult(CLTEEventResultQueue instance)
                {
                    // The owner is stored before the subscription is made, and the finalizer later
                    // detaches from this same stored owner.
                    m_ResultQObject = instance;
                    // Initialize runs before the event subscription, so the table exists before
                    // any clear event can call Enable or Reset.
                    Initialize();
                    // The handler runs on whichever thread calls Clear or ClearResultsQ, and takes
                    // the outer class's static lock on that thread.
                    m_ResultQObject.OnResultQInitiatedOrCleared += new EventHandler(HandleResultQEvent);
                }

                /// <summary>
                /// The finalizer detaches from the owner's event before dropping the table, so the
                /// handler never runs against a null table.
                /// </summary>
                ~CommonSIPQueryResult()
                {
                    // A new delegate built over the same target object and the same method
                    // compares equal to the one added in the constructor, so this removal finds
                    // and detaches the original subscription.
                    m_ResultQObject.OnResultQInitiatedOrCleared -= new EventHandler(HandleResultQEvent);
                    Cleanup();
                }

                /// <summary>
                /// Reuses the existing table when there is one, so callers holding a reference see
                /// it emptied rather than replaced.
                /// </summary>
                internal void Initialize()
                {
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Initialize): Initialize SIP query result database.");
                    // The null branch is reached only after Cleanup has run. The constructor's
                    // first call finds the field initializer's empty table and clears it, while
                    // each StartLogging call clears the positions saved in the previous session.
                    if (m_PosDatabase == null)
                    {
                        m_PosDatabase = new Hashtable();
                    }
                    else
                    {
                        m_PosDatabase.Clear();
                    }

                }

                /// <summary>
                /// Sets the table to null, after which Enable, Disable, Reset and the position
                /// calls all throw until Initialize runs again.
                /// </summary>
                internal void Cleanup()
                {
                    // Calling this twice is harmless: the second call sees null and does nothing,
                    // not even trace.
                    if (m_PosDatabase != null)
                    {
                        DLSMain.InstrumentAPITrace("SIPResultQuery (Cleanup): Cleanup SIP query info.");
                        m_PosDatabase = null;
                    }
                }

                /// <summary>
                /// Returns false without touching the stored position when the subscriber already
                /// exists, so enabling twice never resets it.
                /// </summary>
                internal bool Enable(string Subscriber)
                {
                    // Hashtable.ContainsKey throws ArgumentNullException for a null key, so a null
                    // subscriber name fails here, and likewise in every other lookup of this
                    // table, rather than returning false.
                    if (m_PosDatabase.ContainsKey(Subscriber))
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Enable): Already have the Subscriber:" + Subscriber);
                        return false;
                    }
                    else
                    {
                        // A new subscriber starts at position 0.
                        m_PosDatabase.Add(Subscriber, 0);   //default position is 0
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Enable): Enable the Subscriber:" + Subscriber);
                        return true;
                    }
                }

                /// <summary>
                /// Returns false for an unknown subscriber instead of throwing, so disabling twice
                /// is harmless.
                /// </summary>
                internal bool Disable(string Subscriber)
                {
                    // After removal, SetLastUsedPosition and GetLastUsedPosition return false for
                    // this subscriber until Enable or a clear event adds it back at position 0.
                    if (m_PosDatabase.ContainsKey(Subscriber))
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Disable): Disable Subscriber: " + Subscriber);
                        m_PosDatabase.Remove(Subscriber);
                        return true;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Disable): Error. Not exist or enable Subscriber: " + Subscriber);
                        return false;
                    }
                }

                /// <summary>
                /// Unknown subscribers are only traced. No entry is created, so Reset never enables
                /// a subscriber.
                /// </summary>
                internal void Reset(string Subscriber)
                {
                    // When called from HandleResultQEvent this branch is always taken, because
                    // Enable has just made sure the key exists. Example: a subscriber saved at 12
                    // is Enabled (false, untouched) and then Reset to 0.
                    if (m_PosDatabase.ContainsKey(Subscriber))
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Reset): Set to 0 for Subscriber: " + Subscriber);
                        m_PosDatabase[Subscriber] = 0;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (Reset): Error. Not exist or enable Subscriber: " + Subscriber);
                    }
                }

                /// <summary>
                /// CommonResultQueue::HandleResultQEvent
                /// 
                /// This method handles result queue initiated Event
                /// </summary>
                private void HandleResultQEvent(object sender, EventArgs e)
                {
                    //call enable
                    string subscriber = (string)sender;
                    // Enable then Reset: Enable adds a missing subscriber at 0, and Reset brings
                    // an existing one back to 0. Together they leave the subscriber present at 0
                    // whatever its state was before.
                    lock (m_LTEResultQ_Lock)
                    {
                        // The string cast above relies on the owner raising the event with a
                        // subscriber name as sender, which both Clear and ClearResultsQ do.
                        // Holding the static lock puts this reset in line with
                        // InsertLTEResultQEvent and the locked position-then-read calls, so none
                        // of them sees a half-reset entry.
                        DLSLogging.Trace("Entering ResultQ Event Handler for Subscriber:", subscriber);
                        Enable(subscriber);
                        Reset(subscriber);
                    }
                }

                /// <summary>
                /// CommonResultQueue::SetLastUsedPosition
                /// </summary>
                internal bool SetLastUsedPosition(string subscriber, uint usedPos)
                {
                    // Positions can only be stored for enabled subscribers. This returns false
                    // rather than adding the entry.
                    if (!m_PosDatabase.ContainsKey(subscriber))
                    {
                        // An unknown subscriber is reported only through the trace and the false
                        // return. No entry is added, so positions can be stored only after Enable
                        // or a clear event.
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult(SetLastUsedPosition): Subscriber doesn't exist ");
                        return false;
                    }

                    // Any uint is accepted. The value is not checked against the owner queue's
                    // length, so a stored position can point past the end after a clear or before
                    // new events arrive.
                    m_PosDatabase[subscriber] = Convert.ToUInt32(usedPos);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult (SetLastUsedPosition): Subscriber:" + subscriber + ";Pos:" + usedPos);
                    return true;
                }

                /// <summary>
                /// CommonResultQueue::GetLastUsedPosition
                /// </summary>
                internal bool GetLastUsedPosition(string subscriber, out uint usedPos)
                {
                    // usedPos stays 0 when the subscriber is unknown, so callers must check the
                    // return value to tell "unknown" from "position 0".
                    usedPos = 0;
                    // Saved positions are kept apart from the owner's cursor. Nothing in this
                    // class moves the cursor to a saved value, so a caller that wants to resume
                    // must pass the value back through the ref overloads.
                    if (!m_PosDatabase.ContainsKey(subscriber))
                    {
                        DLSMain.InstrumentAPITrace("CommonSIPQueryResult (GetLastUsedPosition): Subscriber doesn't exist ");
                        return false;
                    }

                    usedPos = Convert.ToUInt32(m_PosDatabase[subscriber]);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult (GetLastUsedPosition):: Subscriber:" + subscriber + ";Pos:" + usedPos);
                    return true;
                }

                /// <summary>
                /// Unlike the overload with a position output, this returns the owner's bool as it
                /// is and reports no position. Callers who need the index read the owner's cursor
                /// afterwards.
                /// </summary>
                internal bool FindFirstSIPMessage(string subscriber)
                {
                    DLSLogging.Trace("CommonSIPQueryResult::FindFirstSIPMessage:Subscriber:", subscriber);

                    // Moves the owning queue's current position for this subscriber as a side
                    // effect.
                    return m_ResultQObject.FindFirstResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                }

                /// <summary>
                /// position is only filled when a SIP message was found. On a miss it stays 0 and
                /// the method returns false.
                /// </summary>
                internal bool FindFirstSIPMessage(string subscriber, out uint position)
                {
                    bool retValue = false;
                    position = 0;
                    // A miss skips the position read, so position stays 0 and the trace shows
                    // Pos:0. Because 0 is also a valid index, only the returned bool tells a miss
                    // apart from a hit at the head of the queue.
                    retValue = m_ResultQObject.FindFirstResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                    if (retValue)
                        retValue = m_ResultQObject.GetCurrentPositionInResultQ(subscriber, out position);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult::FindFirstSIPMessage: Subscriber: " + subscriber + ";Pos:" + position);

                    return retValue;
                }

                /// <summary>
                /// Continues from wherever the owner's cursor for this subscriber currently stands.
                /// Any other search or positioned read on the same subscriber, through this class
                /// or directly on the owner, changes where this one starts.
                /// </summary>
                internal bool FindNextSIPMessage(string subscriber)
                {
                    DLSLogging.Trace("CommonSIPQueryResult::FindNextSIPMessage:Subscriber:", subscriber);

                    return m_ResultQObject.FindNextResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                }

                /// <summary>
                /// Starts from the caller's position. If that position cannot be set, this returns
                /// false at once and leaves position unchanged.
                /// </summary>
                internal bool FindNextSIPMessage(string subscriber, ref uint position)
                {
                    bool retValue = false;

                    // The cursor is moved to the caller's position first, so the search continues
                    // from there rather than from wherever the shared cursor was left.
                    retValue = m_ResultQObject.SetCurrentPositionInResultQ(subscriber, position);
                    if (retValue)
                        retValue = m_ResultQObject.FindNextResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                    else
                        return false;

                    // On a miss, position keeps the caller's starting value rather than 0, because
                    // it is a ref parameter that is overwritten only on a hit. Example: starting
                    // at 4 with the next SIP message at 9 gives 9; with none after 4, it stays 4
                    // and false is returned.
                    if (retValue)
                        retValue = m_ResultQObject.GetCurrentPositionInResultQ(subscriber, out position);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult::FindNextSIPMessage: Subscriber: " + subscriber + ";Pos:" + position);

                    return retValue;
                }

                /// <summary>
                /// Searches backwards from the owner's current cursor for this subscriber, with no
                /// start position of its own, so the result depends on whatever last moved that
                /// cursor.
                /// </summary>
                internal bool FindPreviousSIPMessage(string subscriber)
                {
                    DLSLogging.Trace("CommonSIPQueryResult::FindPreviousSIPMessage:Subscriber:", subscriber);

                    return m_ResultQObject.FindPreviousResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                }

                /// <summary>
                /// Same contract as FindNextSIPMessage with a position, searching backwards.
                /// </summary>
                internal bool FindPreviousSIPMessage(string subscriber, ref uint position)
                {
                    bool retValue = false;

                    retValue = m_ResultQObject.SetCurrentPositionInResultQ(subscriber, position);
                    if (retValue)
                        retValue = m_ResultQObject.FindPreviousResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                    else
                        return false;

                    // As in the forward version, a miss leaves the caller's start in place.
                    // Example: starting at 7 with the previous SIP message at 3 gives 3; with none
                    // before 7, position stays 7 and false is returned.
                    if (retValue)
                        retValue = m_ResultQObject.GetCurrentPositionInResultQ(subscriber, out position);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult::FindPreviousSIPMessage: Subscriber: " + subscriber + ";Pos:" + position);

                    return retValue;
                }

                /// <summary>
                /// Moves the owner's cursor for this subscriber onto the last SIP message in queue
                /// order, if there is one, and returns the owner's bool unchanged.
                /// </summary>
                internal bool FindLastSIPMessage(string subscriber)
                {
                    DLSLogging.Trace("CommonSIPQueryResult::FindLastSIPMessage:Subscriber:", subscriber);

                    return m_ResultQObject.FindLastResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                }

                /// <summary>
                /// position stays 0 when no SIP message exists.
                /// </summary>
                internal bool FindLastSIPMessage(string subscriber, out uint position)
                {
                    position = 0;
                    bool retValue = false;
                    // Takes no start position, so the result does not depend on where the caller's
                    // cursor was. Only the found index is reported back.
                    retValue = m_ResultQObject.FindLastResultFromQ(subscriber, ResultEnum.Result_SIPMessageAvailable);
                    if (retValue)
                        retValue = m_ResultQObject.GetCurrentPositionInResultQ(subscriber, out position);
                    DLSMain.InstrumentAPITrace("CommonSIPQueryResult::FindLastSIPMessage: Subscriber: " + subscriber + ";Pos:" + position);

                    return retValue;
                }

                /// <summary>
                /// Blocking wait for a SIP message. timeout is in seconds and is passed on to
                /// GetResultFromQ's polling.
                /// </summary>
                internal void GetSIPMessageFromQ(string subscriber, int timeout, out string timestamp, out string description, out bool passed)
                {
                    // These locals exist because GetResults takes ref arguments while this method
                    // exposes out ones. They are copied to the outputs once the wait ends.
                    string timeStamp = "";
                    string describe = "";
                    bool succeed = false;
                    // GetResults runs the owner's polling GetResultFromQ, which tries twice per
                    // second. Example: a timeout of 3 gives 6 attempts. The DLSResultEnum it
                    // returns is dropped here, so passed is the only sign that a passing SIP
                    // result was found before the attempts ran out.
                    m_ResultQObject.GetResults(subscriber, ResultEnum.Result_SIPMessageAvailable, timeout, ref timeStamp, ref describe, ref succeed);
                    timestamp = timeStamp;
                    description = describe;
                    passed = succeed;
                }

                /// <summary>
                /// msgContent starts with 65535 chars, but the out call replaces it. message is
                /// built from the whole returned array, so its length follows the decoded content.
                /// </summary>
                internal void GetSIPMessageFromQ(string subscriber, out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
                {
                    char[] msgContent = new char[65535];
                    int length = 0;
                    direction = 0;
                    instanceId = 0;
                    serverNum = 0;
                    timestamp = "";
                    // The helper assigns every out argument, msgContent included, so the values
                    // set above are all replaced. When MsgContent is missing, the helper returns
                    // an empty array.
                    m_ResultQObject.GetSIPMessageDetailsFromQ(subscriber, out timestamp, out direction, out instanceId, out serverNum, out length, out msgContent);
                    // The string is built from the helper's array, which holds exactly the decoded
                    // characters. An empty array gives an empty message.
                    message = new string(msgContent);
                }

                /// <summary>
                /// Does not search. It reads whatever entry the subscriber's cursor points at,
                /// through the owner's GetTestResult, whose bool is dropped here, so callers should
                /// position the cursor on a SIP message first.
                /// </summary>
                internal void GetSIPMessageFromQ(string subscriber, out string timestamp, out string description, out bool passed)
                {
                    m_ResultQObject.GetTestResult(subscriber, ResultEnum.Result_SIPMessageAvailable, out timestamp, out description, out passed);
                }

                /// <summary>
                /// Drops timestamp, instance id and server number and returns only content and
                /// direction.
                /// </summary>
                internal void GetSIPMessageFromQ(string subscriber, out string message, out int direction)
                {
                    string timestamp;
                    int instanceId, serverNum;
                    GetSIPMessageFromQ(subscriber, out message, out direction, out timestamp, out instanceId, out serverNum);
                }
            }

            #endregion

            #region Public methods

            /// <summary>
            /// CommonResultQueue::CLTEEventResultQueue
            /// 
            /// This constructor initializes the LTE Event result Queue
            /// </summary>
            public CLTEEventResultQueue(DLSMain DLSInstance)
            {
                // When the event result Queue is crated
                // point the DLSMain reference
                DLSRef = DLSInstance;
                // Create the query result object
                m_SIPResultQ = new CLTEEventResultQueue.CommonSIPQueryResult(this);
            }

            /// <summary>
            /// CommonResultQueue::CLTEEventResultQueue
            /// 
            /// This Destructor uninitializes the LTE Event result Queue
            /// </summary>
            ~CLTEEventResultQueue()
            {

                // invoke common result queue cleanup
                Cleanup();
            }

            #endregion

            #region Internal methods

            /// <summary>
            /// Appends one dashed record per SIP or XCAP result and flushes it, so the file stays
            /// readable even if the process stops. SIP content arrives hex encoded and is decoded;
            /// XCAP content is written as received.
            /// </summary>
            private void SaveVoLTEMessages(ResultEnum eResultType, string sXmlstring)
            {
                string strTemp;
                // Only InsertLTEResultQEvent calls this, and only for SIP and XCAP types, so the
                // else branch always handles an XCAP record.
                if (eResultType == ResultEnum.Result_SIPMessageAvailable)
                {
                    streamwriter.WriteLine("-----------------------------------------------------------------------");
                    // A missing element leaves strTemp as GetXMLElementValue sets it, and that
                    // value is written as it is.
                    GetXMLElementValue(sXmlstring, "Timestamp", 0, out strTemp);
                    streamwriter.WriteLine("Timestamp: " + strTemp);
                    GetXMLElementValue(sXmlstring, "Direction", 0, out strTemp);
                    streamwriter.WriteLine("Direction: " + strTemp);
                    // ServerNum is written only for SIP records. XCAP records below carry just
                    // Timestamp, Direction and content.
                    GetXMLElementValue(sXmlstring, "ServerNum", 0, out strTemp);
                    streamwriter.WriteLine("ServerNum: " + strTemp);
                    GetXMLElementValue(sXmlstring, "MsgContent", 0, out strTemp);
                    //convert to ascii as the char limitation is 65535 chars
                    string resultValue = "";
                    int resultLength = 0;
                    // Two hex digits become one char, so "48656C6C6F" is written as "Hello".
                    ConvertToBinary(strTemp, ref resultLength, ref resultValue);
                    // Write rather than WriteLine, so the decoded message keeps its own line
                    // breaks. The WriteLine that follows ends the record even when the content has
                    // no trailing newline.
                    streamwriter.Write(resultValue);
                    streamwriter.WriteLine();
                }
                else
                {
                    streamwriter.WriteLine("-----------------------------------------------------------------------");
                    GetXMLElementValue(sXmlstring, "Timestamp", 0, out strTemp);
                    streamwriter.WriteLine("Timestamp: " + strTemp);
                    GetXMLElementValue(sXmlstring, "Direction", 0, out strTemp);
                    streamwriter.WriteLine("Direction: " + strTemp);
                    GetXMLElementValue(sXmlstring, "MsgContent", 0, out strTemp);
                    streamwriter.Write(strTemp);
                    streamwriter.WriteLine();
                }
                // Flushing after every record means the file always ends on a complete message.
                streamwriter.Flush();
            }
            /// <summary>
            /// CommonResultQueue::InsertLTEResultQEvent
            /// 
            /// This method receives and logs the LTE Event result
            /// </summary>
            internal void InsertLTEResultQEvent(ResultEnum eResultType, string sXmlstring)
            {
                // Called for every incoming result. It enqueues the result and, for SIP and XCAP
                // only, also writes it to the VoLTE text file, all under the shared lock.
                DLSMain.InstrumentAPITrace("Event Occurs::LTE Reslut Queue::ResultType:" + eResultType.ToString());
                DateTime startDateTime = new DateTime();
                DateTime endDateTime = new DateTime();
                // The start time is taken before waiting for the static lock, so the elapsed time
                // traced below includes any wait behind other holders of that lock.
                startDateTime = System.DateTime.Now;
                TimeSpan elapsedTime;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();

                // Enqueue and the file write share this lock, so the file order matches the queue
                // order.
                lock (m_LTEResultQ_Lock)
                {
                    try
                    {
                        DLSMain.InstrumentAPITrace("Result Details::\n" + sXmlstring);

                        // Enqueue the  result
                        resultData = new CommonResultQueue.ResultQueueData();
                        // Only the result type and the raw XML are stored. No field is parsed at
                        // insert time; every reader in this class parses the XML again when it is
                        // called.
                        resultData.eResultType = eResultType;
                        resultData.sXmlstring = sXmlstring;
                        // The result is enqueued before the file write. If the write throws, the
                        // result stays queued even though the caller gets a DLSException.
                        Enqueue(resultData);
                        if (eResultType == ResultEnum.Result_SIPMessageAvailable ||
                            eResultType == ResultEnum.Result_XCAPMessageAvailable)
                            SaveVoLTEMessages(eResultType, sXmlstring);

                        // The traced elapsed time covers the lock wait, the enqueue and, for SIP
                        // or XCAP, the file write and flush, in milliseconds.
                        endDateTime = System.DateTime.Now;
                        elapsedTime = endDateTime.Subtract(startDateTime);
                        DLSMain.InstrumentAPITrace("Elapsed Time:", elapsedTime.TotalMilliseconds);
                    }
                    catch (Exception e)
                    {
                        // Only the message is kept. The inner exception's type and stack trace are
                        // lost.
                        throw new DLSException("Exception on Receiving LTE Result Event" + e.Message);
                    }
                }
            }

            // Get the queue length
            internal int GetResultQLength(string resQSubscriber)
            {
                // This method takes no lock of its own around the count. The number covers all
                // result types in that subscriber's queue.
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetResultQLength::Subscriber:", resQSubscriber);
                // Returns the count for the named subscriber's queue only.
                return base.Count(resQSubscriber);
            }

            /// <summary>
            /// Variant for the legacy queue: it passes the reserved Legacy name to the subscriber
            /// overload and narrows the count.
            /// </summary>
            internal Int16 GetResultQLength()
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetResultQLength, Default subscriber");
                // The count is narrowed to Int16. Counts above 32767 wrap when the result is used.
                return (Int16)GetResultQLength(m_LegacySubscriber);
            }

            // Enable the result queue
            internal override void Enable(string Subscriber)
            {
                // Enable the common result Queue
                base.Enable(Subscriber);

                // Include the enabling of the query queue
                m_SIPResultQ.Enable(Subscriber);
            }

            // Disable the result queue
            internal override void Disable(string Subscriber)
            {

                // The subscriber is removed from the base queue first and then from the SIP
                // position table. The SIP table's false return for a name it never held is ignored
                // here.
                base.Disable(Subscriber);
                m_SIPResultQ.Disable(Subscriber);
            }

            /// <summary>
            /// CommonResultQueue::StartLogging
            /// 
            /// This method starts LTE Event result Queue logging
            /// </summary>
            internal void StartLogging( )
            {
                try
                {
                    DLSMain.InstrumentAPITrace("LTEEventResultQueue:: Subscriber to event for the legacy queue");
                    // Initialize the result queue
                    Initialize();

                    // Initialize the query result
                    m_SIPResultQ.Initialize();

                    // Subscribe to the event for the legacy queue
                    List<ResultEnum> resultEnumList = new List<ResultEnum>();
                    // Collects every ResultEnum value, so the legacy queue receives all result
                    // types.
                    foreach (ResultEnum item in Enum.GetValues(typeof(ResultEnum)))
                    {
                        resultEnumList.Add(item);
                    }
                    // This class's Enable override runs, so the legacy name also gets an entry at
                    // position 0 in the SIP table that was emptied just above. Initialize must
                    // come before Enable; the reverse order would wipe the legacy entry that was
                    // just added.
                    DLSMain.InstrumentAPITrace("LTEEventResultQueue:: Enable the legacy queue");
                    // Enable the legacy queue
                    Enable(m_LegacySubscriber);
                    // Start logging...
                    base.StartLogging(m_LegacySubscriber, resultEnumList);

                    // Every session writes to the same file name inside the current
                    // TestCaseFolder, with a backslash joining folder and name.
                    string strFilePath = DLSRef.TestCaseFolder + "\\VoLTEMessages.txt";
                    // An earlier session's writer is closed before the file is reopened.
                    // FileMode.Create then truncates it.
                    if (streamwriter != null)
                    {
                        streamwriter.Close();
                    }
                    filestream = new FileStream(strFilePath, FileMode.Create, FileAccess.ReadWrite);
                    // A StreamWriter built on a stream defaults to UTF-8 without a byte order
                    // mark. Decoded SIP characters above 0x7F are therefore written as two bytes
                    // each.
                    streamwriter = new StreamWriter(filestream);
                }
                catch (Exception e)
                {
                    // Any failure, such as a missing folder or a file held open elsewhere, is
                    // rethrown as a DLSException built from the original exception.
                    throw new DLSException(e);
                }
            }

            /// <summary>
            /// CommonResultQueue::StopLogging
            /// 
            /// This method stop LTE Event result Queue logging
            /// </summary>
            internal void StopLogging()
            {
                try
                {
                    // StopLogging refuses to run when no subscriber is logging. In that case the
                    // writer stays open and neither the base state nor the SIP table is touched.
                    DLSLogging.Trace("LTEEventResultQueue:: Unsubscribe to events for the legacy queue");
                    // Unsubscribe to events for the legacy queue
                    if (this.SubscriberCount() == 0)
                        throw new Exception("There are no subscribers currently logging");
                    //unsubscribes & stops logging for the legacy queue
                    streamwriter.Close();
                    // The base cleanup runs before the SIP table is dropped. Any later SIP
                    // position call throws until StartLogging runs again.
                    Cleanup();

                    // Uninitialize the query result
                    m_SIPResultQ.Cleanup();
                }
                catch (Exception e)
                {
                    // Every failure, including the no-subscriber check above, which throws a plain
                    // Exception inside the try, leaves as a DLSException built from the original.
                    throw new DLSException(e);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetTestResult
            /// 
            /// This method gets test result at the specific queue position
            /// </summary>
            internal bool GetTestResult(string resQSubscriber, ResultEnum resultEnum, out string timeStamp, out string description, out bool passed)
            {
                // Reads the entry at the subscriber's current cursor rather than searching. The
                // caller positions the cursor first, through a Find call, GetResultFromQ or
                // SetCurrentPositionInResultQ.
                DLSMain.InstrumentAPITrace("LTEEventResultQueue:: GetTestResult: Entering :: Subscriber:" + resQSubscriber);
                CommonResultQueue.ResultQueueData resultData;

                bool retValue = false;

                //Get the current position of the LTE Result queue
                int position = ((ResultQueue)m_Queues[resQSubscriber]).iCurrentPosition;

                // Index 0 means the first occurrence of each element within the entry's XML.
                int index = 0;
                string passStatus = null;
                // Outputs start as null, null and false, which is what the caller sees when
                // base.GetTestResult reports no entry and the false return comes back.
                timeStamp = null;
                description = null;
                passed = false;

                DLSMain.InstrumentAPITrace("LTEEventResultQueue:: GetTestResult: Retrieve result data");
                // Get current position result queue
                retValue = base.GetTestResult(resQSubscriber, resultEnum, out resultData);

                if (retValue)
                {
                    DLSMain.InstrumentAPITrace("LTEEventResultQueue:: GetTestResult: Retrieve result data");
                    //XML message
                    GetXMLElementValue(resultData.sXmlstring, "Description", index, out description);
                    GetXMLElementValue(resultData.sXmlstring, "Timestamp", index, out timeStamp);
                    // If the lookup leaves passStatus null, Convert.ToBoolean returns false
                    // instead of throwing, so a result without a Passed element reads as not
                    // passed.
                    GetXMLElementValue(resultData.sXmlstring, "Passed", index, out passStatus);
                    // Convert.ToBoolean accepts only "True" or "False" in any case. Any other text
                    // throws FormatException.
                    passed = Convert.ToBoolean(passStatus);
                    retValue = true;
                }

                return retValue;
            }

            /// <summary>
            /// CommonResultQueue::GetResultsFromQueue
            /// 
            /// This method gets the LTE Event result from result queue
            /// </summary>
            internal void GetResultFromQ(string resQSubscriber, ResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed)
            {
                //OUTPUT variables
                timeStamp = null;
                description = null;
                passed = false;
                uint position = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();

                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetResultFromQ:: Subscriber: " + resQSubscriber + ";resultEnum: " + resultEnum);

                //timeout in seconds, polled every 500 ms

                int sleepPeriod = 1;
                // timeout is in seconds with a 500 ms poll, so there are two attempts per second:
                // 5 gives 10 attempts. 0 gives one attempt with no sleep, and a negative value
                // gives none, which leaves the outputs at null/false.
                if (timeout > 0)
                {
                    sleepPeriod = (timeout * 1000) / 500;
                }
                else if (timeout < 0)
                {
                    sleepPeriod = 0;
                }

                for (int i = 0; i < sleepPeriod; i++)
                {
                    DLSMain.InstrumentAPITrace("LTEResultsQ::FindFirst:" + resultEnum.ToString());
                    // Each hit advances the cursor, so a failing match is skipped and the next
                    // poll searches past it.
                    if (FindNextResultFromQ(resQSubscriber, resultEnum))
                    {
                        // The position is read only for the trace. GetTestResult reads at the
                        // cursor on its own, which is exactly where the successful find left it.
                        GetCurrentPositionInResultQ(resQSubscriber, out position);
                        DLSMain.InstrumentAPITrace("LTEResultsQ::GetTestResult:: Position = " + position.ToString());
                        // Each hit overwrites all three outputs, and misses never reset them.
                        // After the loop they hold the last hit's values. Example: timeout 2 gives
                        // 4 attempts; a failing hit on the first attempt and misses on the other
                        // three return that hit's timestamp and description with passed false.
                        GetTestResult(resQSubscriber, resultEnum, out timeStamp, out description, out passed);
                        if (passed)
                            break;
                    }
                    else
                    {
                        // A zero timeout means "look once". It returns on the first miss without
                        // sleeping.
                        if (timeout == 0)
                        {
                            break;
                        }

                        // The sleep happens only after a miss. A run of failing hits is searched
                        // without delay and uses up attempts just as misses do.
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }

            /// <summary>
            /// CommonResultQueue::GetResultsFromQueue
            /// 
            /// This method gets the LTE Event result from result queue, default queueName
            /// </summary>
            internal void GetResultFromQ(ResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed)
            {
                // Same polling as the subscriber overload, run against the reserved legacy queue
                // and without taking the static lock.
                DLSMain.InstrumentAPITrace("LTEEventResultQueue::GetResultFromQ: Entering, Default Subscriber");
                GetResultFromQ(m_LegacySubscriber, resultEnum, timeout, out timeStamp, out description, out passed);
            }

            /// <summary>
            /// CommonResultQueue::GetResultsFromQueueWithSearchOrder
            /// 
            /// This method gets the LTE Event result from result queue in a specific direction
            /// </summary>
            internal bool GetResultFromQ(string resQSubscriber, ResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed, SearchOrderEnum searchOrder)
            {
                //output variables
                timeStamp = null;
                description = null;
                passed = false;
                uint position = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("LTEResultsQ::GetResultFromQ::Subscriber:" + resQSubscriber + ";resultEnum: " + resultEnum + ";SearchOrder:" + searchOrder);

                //timeout in seconds with the time interval is 1000ms

                int sleepPeriod = 1;
                // One attempt per second: timeout 5 gives 5 attempts. 0 gives one attempt and a
                // negative value gives none, returning false.
                if (timeout > 0)
                {
                    sleepPeriod = (timeout * 1000) / 1000;
                }
                else if (timeout < 0)
                {
                    sleepPeriod = 0;
                }

                for (int i = 0; i < sleepPeriod; i++)
                {
                    bool kk = false;
                    // NEXT and PREVIOUS step from the current cursor on every attempt, so a
                    // failing hit is passed over and the next attempt looks beyond it in that
                    // direction.
                    switch (searchOrder)
                    {
                        case SearchOrderEnum.FIRST:
                            DLSMain.InstrumentAPITrace("LTEResultsQ.FindFirst", resultEnum.ToString());
                            // FIRST and LAST return the same entry on every attempt, so a failing
                            // match repeats until the attempts run out.
                            kk = base.FindFirstResultFromQ(resQSubscriber, resultEnum);
                            break;
                        case SearchOrderEnum.LAST:
                            DLSMain.InstrumentAPITrace("LTEResultsQ.FindLast", resultEnum.ToString());
                            kk = base.FindLastResultFromQ(resQSubscriber, resultEnum);
                            break;
                        case SearchOrderEnum.NEXT:
                            DLSMain.InstrumentAPITrace("LTEResultsQ.FindNext", resultEnum.ToString());
                            kk = base.FindNextResultFromQ(resQSubscriber, resultEnum);
                            break;
                        case SearchOrderEnum.PREVIOUS:
                            DLSMain.InstrumentAPITrace("LTEResultsQ.FindPrevious", resultEnum.ToString());
                            kk = base.FindPreviousResultFromQ(resQSubscriber, resultEnum);
                            break;
                        // An unrecognised order finds nothing and is treated as a miss.
                        default:
                    		break;
                    }


                    // success records that any attempt matched, even a failing one, and is never
                    // set back to false. Example: a failing hit followed by misses returns true
                    // with passed false.
                    if (kk)
                    {
                        GetCurrentPositionInResultQ(resQSubscriber, out position);
                        DLSMain.InstrumentAPITrace("LTEResultsQ.GetTestResult:: Position = ", position.ToString());
                        GetTestResult(resQSubscriber, resultEnum, out timeStamp, out description, out passed);
                        success = true;
                        if (passed)
                            break;
                    }
                    else
                    {
                        if (timeout == 0)
                        {
                            break;
                        }

                        // Sleeps 1000 ms after a miss, where the non-directional overload sleeps
                        // 500 ms, so here timeout counts one attempt per second.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                return success;
            }

            /// <summary>
            /// CommonResultQueue::GetResultsFromQueueWithSearchOrder, default subscriber
            /// 
            /// This method gets the LTE Event result from result queue in a specific direction, default queue name
            /// </summary>
            internal void GetResultFromQ(ResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed, SearchOrderEnum searchOrder)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQueue::GetResultFromQ: Entering,Default Subscriber");
                // Legacy-queue form of the directional search. Its void return drops the bool that
                // tells whether anything matched.
                GetResultFromQ(m_LegacySubscriber, resultEnum, timeout, out timeStamp, out description, out passed, searchOrder);
            }

            /// <summary>
            /// CommonResultQueue::GetResults
            /// 
            /// This method gets the LTE Event result from result queue
            /// </summary>
            internal DLSResultEnum GetResults(string resQSubscriber, ResultEnum resultType, int timeout, ref string timeStamp, ref string description, ref bool passed)
            {
                // Starts as DLS_ERROR, but once GetResultFromQ returns it is always replaced by
                // DLS_SUCCESS. Callers must look at passed, and at whether timeStamp is null, to
                // learn whether a matching result was found.
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;

                DLSMain.InstrumentAPITrace("LTEResultsQ::GetResults::Subscriber:" + resQSubscriber + ";resultEnum: " + resultType);

                // The out arguments pass through this method's ref parameters, and GetResultFromQ
                // sets them to null and false before searching. The caller's earlier values are
                // therefore lost even when nothing matches.
                GetResultFromQ(resQSubscriber, resultType, timeout, out  timeStamp, out  description, out  passed);
                returnResult = DLSResultEnum.DLS_SUCCESS;

                return returnResult;
            }

            /// <summary>
            /// CommonResultQueue::GetResults
            /// 
            /// This method gets the LTE Event result from result queue, default queueName
            /// </summary>
            internal DLSResultEnum GetResults(ResultEnum resultType, int timeout, ref string timeStamp, ref string description, ref bool passed)
            {
                // Legacy counterpart of the subscriber GetResults, with the same always-success
                // return and the same overwriting of the ref arguments.
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;

                DLSMain.InstrumentAPITrace("LTEResultsQ::GetResults:Default Subscriber, resultEnum: " + resultType);

                GetResultFromQ(resultType, timeout, out  timeStamp, out  description, out  passed);
                returnResult = DLSResultEnum.DLS_SUCCESS;

                return returnResult;
            }

            /// <summary>
            /// CommonResultQueue::GetResults
            /// 
            /// This method gets the LTE Event result from result queue in a specific direction
            /// </summary>
            internal DLSResultEnum GetResults(string resQSubscriber, ResultEnum resultType, int timeout, ref string timeStamp, ref string description, ref bool passed, SearchOrderEnum searchOrder)
            {
                // The bool from the directional search is dropped, so DLS_SUCCESS is returned even
                // when nothing matched.
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;

                GetResultFromQ(resQSubscriber, resultType, timeout, out  timeStamp, out  description, out  passed, searchOrder);
                returnResult = DLSResultEnum.DLS_SUCCESS;

                return returnResult;
            }

            /// <summary>
            /// CommonResultQueue::GetResults
            /// 
            /// This method gets the LTE Event result from result queue in a specific direction, default queueName
            /// </summary>
            internal DLSResultEnum GetResults(ResultEnum resultType, int timeout, ref string timeStamp, ref string description, ref bool passed, SearchOrderEnum searchOrder)
            {
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;

                GetResultFromQ(resultType, timeout, out  timeStamp, out  description, out  passed, searchOrder);
                returnResult = DLSResultEnum.DLS_SUCCESS;

                return returnResult;
            }

            /// <summary>
            /// CommonResultQueue::GetRRCStateUpdateDetailsFromQ
            /// 
            /// This method gets the RRC state
            /// </summary>
            internal bool GetRRCStateUpdateDetailsFromQ(string resQSubscriber, out RRCStateEnum RRCState, out int PhyID)
            {
                // RRCState defaults to Idle and PhyID to 0, but both are always reassigned below
                // unless a parse throws first.
                bool success = false;
                RRCState = RRCStateEnum.RRCState_Idle;
                PhyID = 0;
                int xmlPos = 0;
                string strElementValue = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetRRCStateUpdateDetailsFromQ::Subscriber: " + resQSubscriber);

                // success is reassigned after each step, so the returned value is the PhysCellId
                // lookup's result and not whether the entry itself was read.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_RRCStateUpdate, out resultData);
                DLSMain.InstrumentAPITrace("GetRRCStateUpdateDetailsFromQ::Get success details");
                success = GetXMLElementValue(resultData.sXmlstring, "RRCState", xmlPos, out strElementValue);
                // Enum.Parse needs a member name such as "RRCState_Connected" or a number. An
                // unknown name throws ArgumentException.
                RRCState = (RRCStateEnum)Enum.Parse(typeof(RRCStateEnum), strElementValue);
                success = GetXMLElementValue(resultData.sXmlstring, "PhysCellId", xmlPos, out strElementValue);
                // Convert.ToInt32 of a null string gives 0, while non-numeric text throws
                // FormatException, so a missing PhysCellId reads as cell 0.
                PhyID = Convert.ToInt32(strElementValue);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRRCStateUpdateDetailsFromQ.RRCState:", RRCState.ToString());
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRRCStateUpdateDetailsFromQ.PhyID:", PhyID.ToString());

                return success;
            }

            /// <summary>
            /// CommonResultQueue::GetCDMADANSMSDetailsFromQ
            /// 
            /// This method gets the CDMA DAN SMS details
            /// </summary>
            internal bool GetCDMADANSMSDetailsFromQ(string resQSubscriber, out string sTeleserviceID, out string sDomainStatus, out string sDstAddress, out string sUserData, out string DetailInformation)
            {
                bool success = false;
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetCDMADANSMSDetailsFromQ::Subscriber: " + resQSubscriber);

                // Only the entry read sets success. The five lookups below run whatever it is, and
                // none of them changes the returned value.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_SMSDANResult, out resultData);
                DLSMain.InstrumentAPITrace("GetCDMADANSMSDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "sTeleserviceID", xmlPos, out sTeleserviceID);
                GetXMLElementValue(resultData.sXmlstring, "sDomainStatus", xmlPos, out sDomainStatus);
                GetXMLElementValue(resultData.sXmlstring, "sDstAddress", xmlPos, out sDstAddress);
                GetXMLElementValue(resultData.sXmlstring, "sUserData", xmlPos, out sUserData);
                GetXMLElementValue(resultData.sXmlstring, "DetailInformation", xmlPos, out DetailInformation);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCDMADANSMSDetailsFromQ.sTeleserviceID:", sTeleserviceID);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCDMADANSMSDetailsFromQ.sDomainStatus:", sDomainStatus);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCDMADANSMSDetailsFromQ.sDstAddress:", sDstAddress);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCDMADANSMSDetailsFromQ.sUserData:", sUserData);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCDMADANSMSDetailsFromQ.DetailInformation:", DetailInformation);
                return success;
            }

            /// <summary>
            /// Reads VSNCP configure fields. AllocationCause comes from the ERROR_CODE element and
            /// PDNAddressIPv4 from PDN_ADDRESS_CN. PDNAddressIPv6 is always null.
            /// </summary>
            internal bool GetVSNCPConfigureRequestFromQ(string resQSubscriber, out string PDNId, out string AttachType, out string PDNType, out string AllocationCause, out string APNName, out string PDNAddressIPv4, out string PDNAddressIPv6)
            {
                bool success = false;
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetVSNCPConfigureRequestFromQ::Subscriber: " + resQSubscriber);

                // The returned value is the entry read's result. The seven outputs are filled by
                // lookups that run whether or not that read succeeded.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_VSNCPNegotiation, out resultData);
                DLSMain.InstrumentAPITrace("GetVSNCPConfigureRequestFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "PDNId", xmlPos, out PDNId);
                GetXMLElementValue(resultData.sXmlstring, "AttachType", xmlPos, out AttachType);
                GetXMLElementValue(resultData.sXmlstring, "PDNType", xmlPos, out PDNType);
                GetXMLElementValue(resultData.sXmlstring, "ERROR_CODE", xmlPos, out AllocationCause);
                GetXMLElementValue(resultData.sXmlstring, "APN_CN", xmlPos, out APNName);
                GetXMLElementValue(resultData.sXmlstring, "PDN_ADDRESS_CN", xmlPos, out PDNAddressIPv4);
                PDNAddressIPv6 = null;

                return success;
            }

            /// <summary>
            /// The caller must pass an array with at least 21 slots. Slots 0 to 20 are filled in
            /// the order of the element names below.
            /// </summary>
            internal bool GetVSNCPNegotiationDetailsFromQ(string resQSubscriber, ref string PDNType, ref string PDNId, ref string AttachType, ref string[] strVSNCPNegotiationDetails)
            {
                bool success = false;
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetVSNCPNegotiationDetailsFromQ::Subscriber: " + resQSubscriber);

                // PDNType, PDNId and AttachType are ref parameters but are passed on as out, so
                // their incoming values are ignored and always replaced.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_VSNCPNegotiation, out resultData);
                DLSMain.InstrumentAPITrace("GetVSNCPNegotiationDetailsFromQ::Get success details");

                GetXMLElementValue(resultData.sXmlstring, "PDNId", xmlPos, out PDNId);                
                GetXMLElementValue(resultData.sXmlstring, "AttachType", xmlPos, out AttachType);
                GetXMLElementValue(resultData.sXmlstring, "PDNType", xmlPos, out PDNType);
                // Passing an array element as an out argument writes straight into the caller's
                // array. A shorter array throws IndexOutOfRangeException at the first missing
                // slot, after the earlier slots have already been filled.
                GetXMLElementValue(resultData.sXmlstring, "APN_UE", xmlPos, out strVSNCPNegotiationDetails[0]);
                GetXMLElementValue(resultData.sXmlstring, "APN_CN", xmlPos, out strVSNCPNegotiationDetails[1]);
                GetXMLElementValue(resultData.sXmlstring, "DEFAULT_ROUTER_ADDRESS_UE", xmlPos, out strVSNCPNegotiationDetails[2]);
                GetXMLElementValue(resultData.sXmlstring, "DEFAULT_ROUTER_ADDRESS_CN", xmlPos, out strVSNCPNegotiationDetails[3]);
                GetXMLElementValue(resultData.sXmlstring, "ADDRESS_ALLOCATION_CAUSE_UE", xmlPos, out strVSNCPNegotiationDetails[4]);
                GetXMLElementValue(resultData.sXmlstring, "ADDRESS_ALLOCATION_CAUSE_CN", xmlPos, out strVSNCPNegotiationDetails[5]);
                GetXMLElementValue(resultData.sXmlstring, "PDN_ADDRESS_UE", xmlPos, out strVSNCPNegotiationDetails[6]);
                GetXMLElementValue(resultData.sXmlstring, "PDN_ADDRESS_CN", xmlPos, out strVSNCPNegotiationDetails[7]);
                GetXMLElementValue(resultData.sXmlstring, "IPV6_INTF_ID_PROPOSED", xmlPos, out strVSNCPNegotiationDetails[8]);
                GetXMLElementValue(resultData.sXmlstring, "IPV6_INTF_ID_ASSIGNED", xmlPos, out strVSNCPNegotiationDetails[9]);
                GetXMLElementValue(resultData.sXmlstring, "PCO_PRIMARY_DNS", xmlPos, out strVSNCPNegotiationDetails[10]);
                GetXMLElementValue(resultData.sXmlstring, "PCO_SECONDARY_DNS", xmlPos, out strVSNCPNegotiationDetails[11]);
                GetXMLElementValue(resultData.sXmlstring, "PCO_IPV6_PCSCF", xmlPos, out strVSNCPNegotiationDetails[12]);
                GetXMLElementValue(resultData.sXmlstring, "PCO_IPV4_PCSCF", xmlPos, out strVSNCPNegotiationDetails[13]);
                GetXMLElementValue(resultData.sXmlstring, "REJECT_INITIATOR", xmlPos, out strVSNCPNegotiationDetails[14]);
                GetXMLElementValue(resultData.sXmlstring, "ERROR_CODE", xmlPos, out strVSNCPNegotiationDetails[15]);
                GetXMLElementValue(resultData.sXmlstring, "PDNTYPE_UE", xmlPos, out strVSNCPNegotiationDetails[16]);
                GetXMLElementValue(resultData.sXmlstring, "ATTACHTYPE_UE", xmlPos, out strVSNCPNegotiationDetails[17]);
                GetXMLElementValue(resultData.sXmlstring, "ATTACHTYPE_CN", xmlPos, out strVSNCPNegotiationDetails[18]);
                GetXMLElementValue(resultData.sXmlstring, "DNS_IPV6_PRIMARY", xmlPos, out strVSNCPNegotiationDetails[19]);
                GetXMLElementValue(resultData.sXmlstring, "DNS_IPV6_SECONDARY", xmlPos, out strVSNCPNegotiationDetails[20]);

                return success;
            }

            /// <summary>
            /// Fills one entry per PDN from the n-th occurrence of each element. The caller's
            /// arrays are replaced by new ones sized to NumsPDNs.
            /// </summary>
            internal bool GetUEAttachedToPDNDetailsFromQ(string resQSubscriber, out int NumPDNs, ref string[] PDNTypeArray, ref string[] PDNIdArray, ref string[] MSIPAddrArray)
            {
                bool success = false;
                int xmlPos = 0;
                string strElementValue;
                uint ii;

                NumPDNs = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetUEAttachedToPDNDetailsFromQ::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_CDMAUEAttachedToPDN, out resultData);
                DLSMain.InstrumentAPITrace("GetUEAttachedToPDNDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "NumsPDNs", xmlPos, out strElementValue);
                NumPDNs = Convert.ToInt32(strElementValue);
                // A zero, negative or missing count throws, so the caller never gets empty arrays
                // back.
                if (NumPDNs <= 0)
                    throw new DLSException("Invalid Num PDNs returned");

                // The caller's arrays are replaced only after the count check passes. When that
                // check throws, the caller's old arrays are left as they were.
                PDNTypeArray = new string[NumPDNs];
                PDNIdArray = new string[NumPDNs];
                MSIPAddrArray = new string[NumPDNs];

                for (ii = 0; ii < (uint)NumPDNs; ii++)
                {
                    // Occurrence ii of each element is read, so PDN fields are paired by document
                    // order. Example: the second PDNType, the second PDNId and the second MSIPAddr
                    // together make entry 1.
                    GetXMLElementValue(resultData.sXmlstring, "PDNType", (int)ii, out PDNTypeArray[ii]);
                    GetXMLElementValue(resultData.sXmlstring, "PDNId", (int)ii, out PDNIdArray[ii]);
                    GetXMLElementValue(resultData.sXmlstring, "MSIPAddr", (int)ii, out MSIPAddrArray[ii]);
                    // Strips every "AA" from the PDN type, so "AAIPV4" becomes "IPV4".
                    PDNTypeArray[ii] = PDNTypeArray[ii].Replace("AA", "");                    
                    DLSMain.InstrumentAPITrace("PDNTypeArray[i]" + PDNTypeArray[ii]);
                }

                return success;
            }

            /// <summary>
            /// Reads the SMS-over-SGs fields from the current Result_LTEMOSmsOverSGReceivedResult
            /// entry.
            /// </summary>
            internal bool GetMOSMSOverSGsReceivedDetailsFromQ(string resQSubscriber, out string RpOrigAddrType, out string RpOrigAddr, out string RpDestAddrType, out string RpDestAddr, 
                                                                out string ReferenceNumber, out string MessageCount, out string SequenceNumber, out string SMSType, out string Message, out string FailCause)
            {
                bool success = false;
                int xmlPos = 0;
                string strElementValue = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetMOSMSOverSGsReceivedDetailsFromQ::Subscriber: " + resQSubscriber);

                // Reads from the entry at the subscriber's current cursor. None of the ten outputs
                // is gated on success; each comes straight from its lookup.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_LTEMOSmsOverSGReceivedResult, out resultData);
                DLSMain.InstrumentAPITrace("GetMOSMSOverSGsReceivedDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "RpOrigAddrType", xmlPos, out RpOrigAddrType);
                GetXMLElementValue(resultData.sXmlstring, "RpOrigAddr", xmlPos, out RpOrigAddr);
                GetXMLElementValue(resultData.sXmlstring, "RpDestAddrType", xmlPos, out RpDestAddrType);
                GetXMLElementValue(resultData.sXmlstring, "RpDestAddr", xmlPos, out RpDestAddr);
                GetXMLElementValue(resultData.sXmlstring, "ReferenceNumber", xmlPos, out ReferenceNumber);
                GetXMLElementValue(resultData.sXmlstring, "MessageCount", xmlPos, out MessageCount);
                GetXMLElementValue(resultData.sXmlstring, "SequenceNumber", xmlPos, out SequenceNumber);
                GetXMLElementValue(resultData.sXmlstring, "SMSType", xmlPos, out SMSType);
                GetXMLElementValue(resultData.sXmlstring, "Message", xmlPos, out Message);
                GetXMLElementValue(resultData.sXmlstring, "FailCause", xmlPos, out FailCause);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.RpOrigAddrType: ", RpOrigAddrType);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.RpOrigAddr: ", RpOrigAddr);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.RpDestAddrType: ", RpDestAddrType);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.RpDestAddr: ", RpDestAddr);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.ReferenceNumber: ", ReferenceNumber);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.MessageCount: ", MessageCount);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.SequenceNumber: ", SequenceNumber);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.SMSType: ", SMSType);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.Message: ", Message);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetMOSMSOverSGsReceivedDetailsFromQ.FailCause: ", FailCause);

                return success;
            }
            /// <summary>
            /// Get epc pdn disconnect detail
            /// </summary>
            internal bool GetEPSPDNDisconnectDetailFromQ(string resQSubscriber,  out string EPSBearerID,out string TechType)
            {
                EPSBearerID = null;
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetEPSPDNDisconnectDetail::Subscriber: " + resQSubscriber);

                // Calls base.GetTestResult directly, which yields the raw XML without this class's
                // Description, Timestamp and Passed parsing.
                success = base.GetTestResult(resQSubscriber, ResultEnum.Result_EPSPDNDisonnect, out resultData);
                DLSMain.InstrumentAPITrace("GetAuthResultDetailsFromQ::Get success details");
                // The bearer id is read from EPSDefaultBearerID here, while
                // GetEPSPDNDisConnectDetailsFromQ reads EPSBearerID for the same result type.
                success = GetXMLElementValue(resultData.sXmlstring, "EPSDefaultBearerID", xmlPos, out EPSBearerID);
                // Each assignment replaces the previous success, so the method returns the
                // TechnologyType lookup's result.
                success = GetXMLElementValue(resultData.sXmlstring, "TechnologyType", xmlPos, out TechType);
                DLSMain.InstrumentAPITrace("GetEPSPDNDisconnectDetail::BearerID:" + EPSBearerID+";TechType:"+TechType);
                
                return success;
            }
            /// <summary>
            /// get phr dteail
            /// </summary>
            internal bool GetPhrDetailsFromQ(string resQSubscriber, ref string Phr,ref string SystemFramNo,ref string SubFrameNo)
            {
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetPhrDetailsFromQ::Subscriber: " + resQSubscriber);

                // The ref outputs are passed on as out, so the caller's incoming values are
                // replaced. The returned bool ends up as the SubFrameNo lookup's result.
                success = base.GetTestResult(resQSubscriber, ResultEnum.Result_PHR, out resultData);
                DLSMain.InstrumentAPITrace("GetPhrDetailsFromQ::Get success details");
                success = GetXMLElementValue(resultData.sXmlstring, "PHR", xmlPos, out Phr);
                success = GetXMLElementValue(resultData.sXmlstring, "SystemFramNo", xmlPos, out SystemFramNo);
                success = GetXMLElementValue(resultData.sXmlstring, "SubFrameNo", xmlPos, out SubFrameNo);
                DLSMain.InstrumentAPITrace("GetPhrDetailsFromQ::PHR:" + Phr + ";SystemFramNo:" + SystemFramNo + ";SubFrameNo:" + SubFrameNo);
                return success;
            }

            /// <summary>
            /// get sip trans
            /// </summary>
            internal void GetSIPTransSizeCheckingResultDetailsFromQ(string resQSubscriber, out bool resultPassed, out string transType, out string mtuSize, out string sipContent)
            {
                transType = null;
                mtuSize = null;
                sipContent = null;                
                int xmlPos = 0;
                string strElementValue = null;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetIPTransSizeCheckingResultDetailsFromQ::Subscriber: " + resQSubscriber);

                // The entry read's bool is not kept. Passed, TransportType, MTUsize and SIPContent
                // are read from whatever the cursor points at.
                GetTestResult(resQSubscriber, ResultEnum.Result_IPTransportSizeCheckingResult, out resultData);
                DLSMain.InstrumentAPITrace("GetIPTransSizeCheckingResultDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "Passed", xmlPos, out strElementValue);
                // Passed goes through the same Convert.ToBoolean rule as in GetTestResult: a null
                // value reads as false, and text other than True or False throws.
                resultPassed = Convert.ToBoolean(strElementValue);
                GetXMLElementValue(resultData.sXmlstring, "TransportType", xmlPos, out transType);
                GetXMLElementValue(resultData.sXmlstring, "MTUsize", xmlPos, out mtuSize);
                GetXMLElementValue(resultData.sXmlstring, "SIPContent", xmlPos, out sipContent);
            }

            /// <summary>
            /// CommonResultQueue::ClearResultsQ
            /// 
            /// This method clears the LTE Event result queue
            /// </summary>
            internal override void Clear(string resQSubscriber)
            {
                // The legacy queue cannot be cleared through this path. Within this class,
                // ClearResultsQ is the only way to clear it.
                if (m_LegacySubscriber == resQSubscriber)
                {
                    throw new DLSException("LTEEventResultQueue::ClearResultQ: Can't clear Legacy queue");
                }

                base.Clear(resQSubscriber);

                // Verify queue has been cleared
                if (Count(resQSubscriber) != 0)
                    throw new DLSException("LTEEventResultQ::Could not successfully clear queue, Subscriber:" + resQSubscriber);

                // Raise event to indicate that the result queue has been forcefully initiated or cleared 
                if (OnResultQInitiatedOrCleared != null)
                {
                    // The event fires only after the count check passes. When the clear fails and
                    // throws, SIP positions for this subscriber are left untouched.
                    OnResultQInitiatedOrCleared(resQSubscriber, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Clears the legacy queue and raises the same event as Clear, so its SIP position is
            /// also reset to 0.
            /// </summary>
            internal DLSResultEnum ClearResultsQ()
            {
                // Unlike Clear, there is no name guard here, because this method always clears the
                // reserved legacy queue.
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;
                // Clear the queue 
                base.Clear(m_LegacySubscriber);

                // Verify queue has been cleared
                if (Count(m_LegacySubscriber) != 0)
                    throw new DLSException("LTEEventResultQ::Could not successfully clear queue, legacy queue");

                // Success is recorded before the event is raised. An exception from a handler
                // still leaves the method through that exception rather than through this return
                // value.
                returnResult = DLSResultEnum.DLS_SUCCESS;

                // Raise event to indicate that the result queue has been forcefully initiated or cleared 
                if (OnResultQInitiatedOrCleared != null)
                {
                    OnResultQInitiatedOrCleared(m_LegacySubscriber, EventArgs.Empty);
                }

                return returnResult;
            }

            //Set the current position in result queue
            internal bool SetCurrentPositionInResultQ(uint PositionInQueue)
            {
                // The two-argument call below resolves to the base class setter, because this
                // class declares only the one-argument SetCurrentPositionInResultQ.
                DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition:", PositionInQueue);

                return SetCurrentPositionInResultQ(m_LegacySubscriber, PositionInQueue);
            }

            // Get the current position in result queue
            internal bool GetCurrentPositionInResultQ(out uint PositionInQueue)
            {
                PositionInQueue = 0;
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetCurrentPosition");
                return base.GetCurrentPositionInResultQ(m_LegacySubscriber, out PositionInQueue);
            }

            // Get the current position in result queue
            internal bool GetCurrentPositionInResultQ(string SubscriberofQueue, out uint PositionInQueue)
            {
                PositionInQueue = 0;
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetCurrentPosition");
                return base.GetCurrentPositionInResultQ(SubscriberofQueue, out PositionInQueue);
            }

            // Find first result in result queue
            internal bool FindFirstResultFromQ(string resQSubscriber, ResultEnum resultEnum, out uint position)
            {
                bool retValue = false;
                position = 0;
                // The lock keeps the find and the position read together, so the returned position
                // is the entry the find chose and not one that another locked caller moved to. A
                // miss leaves position at 0.
                lock (m_LTEResultQ_Lock)
                {
                    retValue = base.FindFirstResultFromQ(resQSubscriber, resultEnum);
                    if (retValue)
                        retValue = base.GetCurrentPositionInResultQ(resQSubscriber, out position);
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::FindFirstResultFromQ: Subscriber: " + resQSubscriber + ";Pos:" + position);
                }

                return retValue;
            }

            /// <summary>
            /// Legacy-queue form of the locked find with a position output.
            /// </summary>
            internal bool FindFirstResultFromQ(ResultEnum resultEnum, out uint position)
            {
                position = 0;
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindFirstResultFromQ: Default Subscriber");
                return FindFirstResultFromQ(m_LegacySubscriber, resultEnum, out position);
            }

            /// <summary>
            /// Without a position output this overload takes no lock.
            /// </summary>
            internal bool FindFirstResultFromQ(ResultEnum resultEnum)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindFirst", resultEnum);
                return base.FindFirstResultFromQ(m_LegacySubscriber, resultEnum);
            }

            // Find last result in result queue
            internal bool FindLastResultFromQ(string resQSubscriber, ResultEnum resultEnum, out uint position)
            {
                bool retValue = false;
                position = 0;

                // Same pairing as the locked FindFirst. The find and the position read stay under
                // one lock hold, and a miss reports position 0.
                lock (m_LTEResultQ_Lock)
                {
                    retValue = base.FindLastResultFromQ(resQSubscriber, resultEnum);
                    if (retValue)
                        retValue = base.GetCurrentPositionInResultQ(resQSubscriber, out position);
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::FindLastResultFromQ: Subscriber: " + resQSubscriber + ";Pos:" + position);
                }
                return retValue;
            }

            /// <summary>
            /// Legacy-queue form of the locked FindLast with a position output.
            /// </summary>
            internal bool FindLastResultFromQ(ResultEnum resultEnum, out uint position)
            {
                position = 0;
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindLastResultFromQ: Default Subscriber");
                return FindLastResultFromQ(m_LegacySubscriber, resultEnum, out position);
            }

            /// <summary>
            /// Cursor-only FindLast on the legacy queue, without the lock and without reporting a
            /// position.
            /// </summary>
            internal bool FindLastResultFromQ(ResultEnum resultEnum)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindLast", resultEnum);
                return base.FindLastResultFromQ(m_LegacySubscriber, resultEnum);
            }

            // Find next result in result queue
            internal bool FindNextResultFromQ(string resQSubscriber, ResultEnum resultEnum, ref uint position)
            {
                bool retValue = false;

                lock (m_LTEResultQ_Lock)
                {
                    // Starting from the caller's position makes the search independent of where
                    // the shared cursor was left. When the position is rejected, the method
                    // returns false at once, still inside the lock, and skips the trace.
                    retValue = SetCurrentPositionInResultQ(resQSubscriber, position);
                    if (retValue)
                        retValue = base.FindNextResultFromQ(resQSubscriber, resultEnum);
                    else
                        return false;

                    // On a miss, position keeps the caller's starting value. Example: starting at
                    // 2 with the next match at 5 gives 5; with none after 2, it stays 2.
                    if (retValue)
                        retValue = base.GetCurrentPositionInResultQ(resQSubscriber, out position);
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::FindNextResultFromQ: Subscriber: " + resQSubscriber + ";Pos:" + position);
                }

                return retValue;
            }

            /// <summary>
            /// Legacy-queue form of the locked forward search that starts from the caller's
            /// position.
            /// </summary>
            internal bool FindNextResultFromQ(ResultEnum resultEnum, ref uint position)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindNextResultFromQ: Default Subscriber,Pos:" + position);
                return FindNextResultFromQ(m_LegacySubscriber, resultEnum, ref position);
            }

            /// <summary>
            /// Cursor-only forward search on the legacy queue. It continues from wherever the
            /// legacy cursor stands and takes no lock.
            /// </summary>
            internal bool FindNextResultFromQ(ResultEnum resultEnum)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindNext", resultEnum);
                return base.FindNextResultFromQ(m_LegacySubscriber, resultEnum);
            }

            // Find previous result in result queue
            internal bool FindPreviousResultFromQ(string resQSubscriber, ResultEnum resultEnum, ref uint position)
            {
                bool retValue = false;

                // Same contract as the locked forward search, searching backwards. The set, the
                // search and the position read all happen under one lock hold.
                lock (m_LTEResultQ_Lock)
                {
                    retValue = SetCurrentPositionInResultQ(resQSubscriber, position);
                    if (retValue)
                        retValue = base.FindPreviousResultFromQ(resQSubscriber, resultEnum);
                    else
                        return false;

                    // On a miss, position keeps the caller's start. Example: starting at 6 with
                    // the previous match at 1 gives 1.
                    if (retValue)
                        retValue = base.GetCurrentPositionInResultQ(resQSubscriber, out position);
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::FindPreviousResultFromQ: Subscriber: " + resQSubscriber + ";Pos:" + position);
                }
                return retValue;
            }

            /// <summary>
            /// Legacy-queue form of the locked backward search that starts from the caller's
            /// position.
            /// </summary>
            internal bool FindPreviousResultFromQ(ResultEnum resultEnum, ref uint position)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindPreviousResultFromQ: Default Subscriber,Pos:" + position);
                return FindPreviousResultFromQ(m_LegacySubscriber, resultEnum, ref position);
            }

            /// <summary>
            /// Its trace line reads FindNext, but the search itself goes backwards from the legacy
            /// cursor, without the lock.
            /// </summary>
            internal bool FindPreviousResultFromQ(ResultEnum resultEnum)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::FindNext", resultEnum);
                return base.FindPreviousResultFromQ(m_LegacySubscriber, resultEnum);
            }

            /// <summary>
            /// Reads at the legacy cursor without moving it and without taking the lock.
            /// </summary>
            internal void GetTestResultFromQ(ResultEnum resultEnum, out string timeStamp, out string description, out bool passed)
            {
                timeStamp = null;
                description = null;
                passed = false;

                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetTestResultFromQ", resultEnum);
                GetTestResult(m_LegacySubscriber, resultEnum, out timeStamp, out description, out passed);
            }

            /// <summary>
            /// CommonResultQueue::GetTestResultFromQ
            /// 
            /// This method gets test result from the specific position
            /// </summary>
            internal void GetTestResultFromQ(string resQSubscriber, ResultEnum resultEnum, uint position, out string timeStamp, out string description, out bool passed)
            {
                // output variables

                timeStamp = null;
                description = null;
                passed = false;

                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetTestResultFromQ:Subscriber:" + resQSubscriber + ";ResultTye:" + resultEnum);

                // set the current position
                lock (m_LTEResultQ_Lock)
                {
                    // Holding the lock across the set and the read stops another locked caller
                    // from moving the cursor in between.
                    bool retValue = true;
                    retValue = SetCurrentPositionInResultQ(resQSubscriber, position);

                    if (retValue)
                        DLSMain.InstrumentAPITrace("LTEEventResultQ::GetTestResult:Pos," + position);

                    GetTestResult(resQSubscriber, resultEnum, out timeStamp, out description, out passed);
                }
            }

            /// <summary>
            /// Legacy-queue form of the positioned read. It delegates to the subscriber overload,
            /// which takes the lock.
            /// </summary>
            internal void GetTestResultFromQ(ResultEnum resultEnum, uint position, out string timeStamp, out string description, out bool passed)
            {
                // output variables
                timeStamp = null;
                description = null;
                passed = false;

                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetTestResultFromQ:Default Subscriber,ResultTye:" + resultEnum);
                GetTestResultFromQ(m_LegacySubscriber, resultEnum, position, out timeStamp, out description, out passed);
            }

            /// <summary>
            /// CommonResultQueue::GetAuthResultDetailsFromQ
            /// 
            /// This method gets the LTE authentication failure details
            /// </summary>
            internal void GetAuthResultDetailsFromQ(string resQSubscriber, out string FailureTypeStr, out AuthenticationFailureEnum FailureReason)
            {
                FailureTypeStr = null;
                // output variable
                FailureReason = AuthenticationFailureEnum.EPSAuthenticationFailure_None;

                string reasonAsString = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetAuthResultDetailsFromQ::Subscriber: " + resQSubscriber);

                // The raw XML is read at the cursor through the base class, and its bool is not
                // checked before the lookups.
                base.GetTestResult(resQSubscriber, ResultEnum.Result_EPSAuthentication, out resultData);
                DLSMain.InstrumentAPITrace("GetAuthResultDetailsFromQ::Get failure details");
                GetXMLElementValue(resultData.sXmlstring, "FailureType", xmlPos, out FailureTypeStr);
                GetXMLElementValue(resultData.sXmlstring, "FailureReason", xmlPos, out reasonAsString);
                // Enum.Parse also accepts numeric text: "4" maps to
                // EPSAuthenticationFailure_MACFailure. A null reason throws ArgumentNullException.
                FailureReason = (AuthenticationFailureEnum)Enum.Parse(typeof(AuthenticationFailureEnum), reasonAsString);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAuthResultDetailsFromQ.FailureTypeStr", FailureTypeStr);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAuthResultDetailsFromQ.FailureReason", FailureReason.ToString());
            }

            /// <summary>
            /// CommonResultQueue::GetAuthResultDetailsFromQ
            /// 
            /// This method gets the LTE authentication failure details, default queue
            /// </summary>
            internal void GetAuthResultDetailsFromQ(out string FailureTypeStr, out AuthenticationFailureEnum FailureReason)
            {
                //output variables
                FailureTypeStr = null;
                FailureReason = AuthenticationFailureEnum.EPSAuthenticationFailure_None;

                // The lock stops other locked callers from moving the legacy cursor during the
                // read. The nested call takes no lock itself, and it would be safe even if it did,
                // because C# locks are reentrant.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetAuthResultDetailsFromQ::Access to the legacy queue");
                    GetAuthResultDetailsFromQ(m_LegacySubscriber, out FailureTypeStr, out FailureReason);
                }
            }
            /// <summary>
            /// get ike spi key
            /// </summary>
            internal bool GetIPSecWiresharkKeysDetailFromQ(string resQSubscriber,
                out string m_apnName, out string m_IKE_spi_I, out string m_IKE_spi_R,
                out string m_IKE_encAlgo, out string m_IKE_skE_I, out string m_IKE_skE_R,
                out string m_IKE_intAlgo, out string m_IKE_skAi, out string m_IKE_skAr,
                out string m_ESP_EncAlgo_I, out string m_ESP_EncKey_I, out string m_ESP_AuthAlgo_I,
                out string m_ESP_AuthKey_I, out string m_ESP_spi_I, out string m_ESP_Spi_r,
                out string m_ESP_EncAlgo_R, out string m_ESP_EncKey_R, out string m_ESP_AuthAlgo_R,
                out string m_ESP_AuthKey_R)
            {
                //Output variables
                m_apnName = null;
                m_IKE_spi_I = null;
                m_IKE_spi_R = null;
                m_IKE_encAlgo = null;
                m_IKE_skE_I = null;
                m_IKE_skE_R = null;
                m_IKE_intAlgo = null;
                m_IKE_skAi = null;
                m_IKE_skAr = null;
                m_ESP_EncAlgo_I = null;
                m_ESP_EncKey_I = null;
                m_ESP_AuthAlgo_I = null;
                m_ESP_AuthKey_I = null;
                m_ESP_spi_I = null;
                m_ESP_Spi_r = null;
                m_ESP_EncAlgo_R = null;
                m_ESP_EncKey_R = null;
                m_ESP_AuthAlgo_R = null;
                m_ESP_AuthKey_R = null;
                // All nineteen outputs stay null when the entry read fails. Only the success
                // branch assigns them.
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetIPSecWiresharkKeysDetail::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_ePDGIKEv2DecodingKeysResult, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIPSecWiresharkKeysDetail::Get details");
                    GetXMLElementValue(resultData.sXmlstring, "ApnName", xmlPos, out m_apnName);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_EncAlgo", xmlPos, out m_IKE_encAlgo);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_IntAlgo", xmlPos, out m_IKE_intAlgo);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_skAi", xmlPos, out m_IKE_skAi);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_skAr", xmlPos, out m_IKE_skAr);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_skEi", xmlPos, out m_IKE_skE_I);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_skEr", xmlPos, out m_IKE_skE_R);
                    // The element names end in a lower-case "l" (spil), not an upper-case I.
                    // Element matching is exact.
                    GetXMLElementValue(resultData.sXmlstring, "IKE_spil", xmlPos, out m_IKE_spi_I);
                    GetXMLElementValue(resultData.sXmlstring, "IKE_spiR", xmlPos, out m_IKE_spi_R);
                    // ESP element names without a suffix fill the _I outputs, and names ending in
                    // R fill the _R outputs. For example, ESP_AuthKey goes to m_ESP_AuthKey_I and
                    // ESP_AuthKeyR to m_ESP_AuthKey_R.
                    GetXMLElementValue(resultData.sXmlstring, "ESP_AuthAlgo", xmlPos, out m_ESP_AuthAlgo_I);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_AuthAlgoR", xmlPos, out m_ESP_AuthAlgo_R);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_AuthKey", xmlPos, out m_ESP_AuthKey_I);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_AuthKeyR", xmlPos, out m_ESP_AuthKey_R);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_EncAlgo", xmlPos, out m_ESP_EncAlgo_I);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_EncAlgoR", xmlPos, out m_ESP_EncAlgo_R);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_EncKey", xmlPos, out m_ESP_EncKey_I);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_EncKeyR", xmlPos, out m_ESP_EncKey_R);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_spil", xmlPos, out m_ESP_spi_I);
                    GetXMLElementValue(resultData.sXmlstring, "ESP_spiR", xmlPos, out m_ESP_Spi_r);
                }
                else
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIPSecWiresharkKeysDetail::Cann't tGet details");
                }

                return success;
            }
            /// <summary>
            /// Get regstrtation details from lthe  lts
            /// </summary>
            internal bool GetRegistrationInfoDetails(string resQSubscriber,
            ref string ESN, ref string IMSI_Class, ref string IMSI, ref string IMSI_S, ref string IMSI_l1_l2, ref string MCC, ref string MS_P_REV, ref string Preferred_SCI,
             ref string Registered_PN)
            {
                //Output variables
                
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetRegistrationInfoDetails::Subscriber: " + resQSubscriber);

                // The ref outputs keep the caller's values when the entry read fails, because only
                // the success branch writes to them.
                success = GetTestResult(resQSubscriber, ResultEnum.Result_CDMARegistration, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRegistrationInfoDetails::Get details");
                    GetXMLElementValue(resultData.sXmlstring, "ESN", xmlPos, out ESN);
                    GetXMLElementValue(resultData.sXmlstring, "IMSI_Class", xmlPos, out IMSI_Class);
                    GetXMLElementValue(resultData.sXmlstring, "IMSI", xmlPos, out IMSI);
                    GetXMLElementValue(resultData.sXmlstring, "IMSI_S", xmlPos, out IMSI_S);
                    GetXMLElementValue(resultData.sXmlstring, "IMSI_l1_l2", xmlPos, out IMSI_l1_l2);
                    GetXMLElementValue(resultData.sXmlstring, "MCC", xmlPos, out MCC);
                    GetXMLElementValue(resultData.sXmlstring, "MS_P_REV", xmlPos, out MS_P_REV);
                    GetXMLElementValue(resultData.sXmlstring, "Preferred_SCI", xmlPos, out Preferred_SCI);
                    GetXMLElementValue(resultData.sXmlstring, "Registered_PN", xmlPos, out Registered_PN);
                }
                else
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRegistrationInfoDetails::Cann't tGet details");
                }

                return success;
            }
            /// <summary>
            /// Ge epdg pdn connetc
            /// </summary>
            internal bool GetePDGPDNConnectDetailsFromQ(string resQSubscriber, out string APNAssigned, out string APNOperatorAssigned, out string APNRequested,
                out string AttachType, out string DNSIPv4AddrAssigned, out string DNSIPv6AddrAssigned, out string IPAddress, out string IPv6Address, out string PCSCFIPv6Assigned,
                out string PDNTypeAssigned, out string PDNTypeRequested)
            {
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetePDGPDNConnectDetails::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_ePDGPDNConnect, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetePDGPDNConnectDetails::Get success details");
                    // On success every output is assigned: the nine fields read here, plus the two
                    // addresses chosen by PDNTypeAssigned below.
                    GetXMLElementValue(resultData.sXmlstring, "APNNetworkIdAssignedValue", xmlPos, out APNAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "OperatorIdAssignedValue", xmlPos, out APNOperatorAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "APNRequestedValue", xmlPos, out APNRequested);
                    GetXMLElementValue(resultData.sXmlstring, "AttachTypeValue", xmlPos, out AttachType);
                    GetXMLElementValue(resultData.sXmlstring, "DNSIPV4AddressAssignedValue", xmlPos, out DNSIPv4AddrAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "DNSIPV6AddressAssignedValue", xmlPos, out DNSIPv6AddrAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "PCSCFIPV6AddressAssignedValue", xmlPos, out PCSCFIPv6Assigned);
                    GetXMLElementValue(resultData.sXmlstring, "PDNTypeAssignedValue", xmlPos, out PDNTypeAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "PDNTypeRequestedValue", xmlPos, out PDNTypeRequested);
                    // The IPv4 element is spelled "IPv4Address" and the IPv6 one "IPV6Address".
                    // These spellings must match the XML exactly.
                    if (PDNTypeAssigned == "IPV4")
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IPv4Address", xmlPos, out IPAddress);
                        IPv6Address = "";
                    }
                    else if (PDNTypeAssigned == "IPV6")
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IPV6Address", xmlPos, out IPv6Address);
                        IPAddress = "";
                    }
                    else if (PDNTypeAssigned == "IPV4V6")
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IPv4Address", xmlPos, out IPAddress);
                        GetXMLElementValue(resultData.sXmlstring, "IPV6Address", xmlPos, out IPv6Address);
                    }
                    else
                    {
                        // Any other PDN type, including a value the lookup could not find, returns
                        // both addresses as empty strings rather than null.
                        IPAddress = "";
                        IPv6Address = "";
                    }
                }
                else
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetePDGPDNConnectDetails::Cann't tGet details");
                    // On failure all eleven outputs are null, which callers can tell apart from
                    // the empty address strings of the success path.
                    APNAssigned = null;
                    APNOperatorAssigned = null;
                    APNRequested = null;
                    AttachType = null;
                    DNSIPv4AddrAssigned = null;
                    DNSIPv6AddrAssigned = null;
                    IPAddress = null;
                    IPv6Address = null;
                    PCSCFIPv6Assigned = null;
                    PDNTypeAssigned = null;
                    PDNTypeRequested = null;
                } 

                return success;
            }
            /// <summary>
            /// GetIMSMsgFlowUserEventDetails : This API is used for testcase generator
            /// This one is called by API’s which need the information of userevent through legacy queue.
            /// </summary>
            internal void GetIMSMsgFlowUserEventDetails(string resQSubscriber, out int m_EventIndex, out int m_NumName, ref string[] m_NameList, ref string[] m_ValueList
                , out int m_InstanceID, out int m_ServerNum)
            {
                m_EventIndex = 0;
                m_NumName = 0;
                m_InstanceID = 0;
                m_ServerNum = 0;
                int xmlPos = 0;
                bool success = false;
                string strElementValue = null;
                string strElementValue1 = null;
                string strElementValue2 = null;
                string strElementValue3 = null;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_IMSMsgFlowUserEvent, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails::Get success details");
                    GetXMLElementValue(resultData.sXmlstring, "EventIndex", xmlPos, out strElementValue);
                    // This overload takes the count from NumName, while
                    // GetIMSMsgFlowUserEventDetailsFromQ reads it from NameNum.
                    GetXMLElementValue(resultData.sXmlstring, "NumName", xmlPos, out strElementValue1);
                    GetXMLElementListValue(resultData.sXmlstring, "Name", xmlPos, ref m_NameList);
                    GetXMLElementListValue(resultData.sXmlstring, "Value", xmlPos, ref m_ValueList);
                    GetXMLElementValue(resultData.sXmlstring, "InstanceID", xmlPos, out strElementValue2);
                    GetXMLElementValue(resultData.sXmlstring, "ServerNum", xmlPos, out strElementValue3);
                    // Conversion happens after all the lookups, so a non-numeric EventIndex throws
                    // only after the name and value lists have already been written.
                    m_EventIndex = Convert.ToInt32(strElementValue);
                    m_NumName = Convert.ToInt32(strElementValue1);
                    m_InstanceID = Convert.ToInt32(strElementValue2);
                    m_ServerNum = Convert.ToInt32(strElementValue3);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails.InstanceID", m_InstanceID);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails.ServerNum", m_ServerNum);
                }
                else
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIPSecWiresharkKeysDetail::Cann't tGet details");
                }

            }
            /// <summary>
            /// Get user defined messages details got from the SW: This one is called by application’s: 
            /// </summary>
            internal bool GetIMSMsgFlowUserEventDetailsFromQ(string resQSubscriber, out int m_EventIndex, out int m_NumName, ref string[] m_NameList, ref string[] m_ValueList
                , out int m_InstanceID, out int m_ServerNum)
            {
                m_EventIndex = 0;
                m_NumName = 0;
                m_InstanceID = 0;
                m_ServerNum = 0;
                int xmlPos = 0;
                bool success = false;
                string strElementValue = null;
                string strElementValue1 = null;
                string strElementValue2 = null;
                string strElementValue3 = null;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_IMSMsgFlowUserEvent, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIMSMsgFlowUserEventDetails::Get success details");
                    GetXMLElementValue(resultData.sXmlstring, "EventIndex", xmlPos, out strElementValue);
                    GetXMLElementValue(resultData.sXmlstring, "InstanceID", xmlPos, out strElementValue2);
                    GetXMLElementValue(resultData.sXmlstring, "ServerNum", xmlPos, out strElementValue3);
                    GetXMLElementValue(resultData.sXmlstring, "NameNum", xmlPos, out strElementValue1);
                    // With NameNum 0, or a missing NameNum that converts to 0, the caller's arrays
                    // are left exactly as they were passed in.
                    if (Convert.ToInt32(strElementValue1) != 0)
                    {
                        // The loop copies every pair, so with NameNum 3 pairs 0, 1 and 2 are
                        // copied.
                        for (int j = 0; j < Convert.ToInt32(strElementValue1); j++)
                        {
                            // Occurrence j of Name pairs with occurrence j of Value. Both arrays
                            // need at least NameNum slots, or the write throws after the earlier
                            // pairs are stored.
                            GetXMLElementValue(resultData.sXmlstring, "Name", j, out m_NameList[j]);
                            GetXMLElementValue(resultData.sXmlstring, "Value", j, out m_ValueList[j]);
                        }
                    }
                    m_EventIndex = Convert.ToInt32(strElementValue);
                    m_NumName = Convert.ToInt32(strElementValue1);
                    m_InstanceID = Convert.ToInt32(strElementValue2);
                    m_ServerNum = Convert.ToInt32(strElementValue3);


                }
                else
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetIPSecWiresharkKeysDetail::Cann't tGet details");
                }
                return success;
            }

            /// <summary>
            /// Get epdg pdn disconnect
            /// </summary>
            internal bool GetEPDGPDNDisconnectDetailFromQ(string resQSubscriber, out string m_irathotoepdgvalue)
            {

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                int xmlPos = 0;
                bool success = false;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetEPDGPDNDisconnectDetail::Subscriber: " + resQSubscriber);

                success = GetTestResult(resQSubscriber, ResultEnum.Result_ePDGPDNDisconnect, out resultData);

                if (success)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetEPDGPDNDisconnectDetail::Get success details");
                    GetXMLElementValue(resultData.sXmlstring, "iRatHoToEpdgValue", xmlPos, out m_irathotoepdgvalue);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetEPDGPDNDisconnectDetailFromQ.irathotoepdgvalue:", m_irathotoepdgvalue);
                }
                else
                {
                    // On failure the output is an empty string, not null, so callers cannot use
                    // null to detect a missing entry.
                    m_irathotoepdgvalue = "";
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetEPDGPDNDisconnectDetail::Cann't tGet details");
                }
                return success;
            }

            /// <summary>
            /// CommonResultQueue::GetAuthResultDetailsFromQ
            /// 
            /// This method gets the LTE authentication failure details at specific position
            /// </summary>
            internal void GetAuthResultDetailsFromQ(uint position, out string FailureTypeStr, out AuthenticationFailureEnum FailureReason)
            {
                FailureReason = AuthenticationFailureEnum.EPSAuthenticationFailure_None;
                FailureTypeStr = null;

                // An empty legacy queue leaves both outputs at their defaults, None and null, and
                // only writes a trace.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition", position.ToString());
                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        // The one-argument setter always targets the legacy subscriber, which
                        // matches the legacy read that follows. A rejected position leaves the
                        // defaults in place.
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetAuthResultDetailsFromQ(m_LegacySubscriber, out FailureTypeStr, out FailureReason);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetAuthResultDetailsFromQ");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach details
            /// </summary>
            internal bool GetAttachResultDetailsFromQ(string resQSubscriber, out string PDNType, out string IPAddress, out string InterfaceID, out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType,
                                                      out string APNRequested, out string APNAssigned)
            {
                //Output variables
                PDNType = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                AttachType = AttachTypeEnum.EPSAttachType_Undefined;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
                String strElementValue = null;
                int xmlPos = 0;
                bool success = false;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                // Only DLSException is caught and wrapped again. Other exceptions, such as
                // FormatException or ArgumentException from Enum.Parse, leave unchanged.
                try
                {
                    DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Subscriber: " + resQSubscriber);

                    success = GetTestResult(resQSubscriber, ResultEnum.Result_EPSAttach, out resultData);
                    if (success)
                    {
                        DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Get success details");
                        GetXMLElementValue(resultData.sXmlstring, "PDNTypeAssigned", xmlPos, out PDNType);
                        // IPV4 reads only the address, and IPV6 only the interface id. Any other
                        // value, such as IPV4V6 or a missing type, reads both.
                        if (PDNType == "IPV4")
                        {
                            GetXMLElementValue(resultData.sXmlstring, "IPAddrOfMobile", xmlPos, out IPAddress);
                        }
                        else if (PDNType == "IPV6")
                        {
                            GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                        }
                        else
                        {
                            GetXMLElementValue(resultData.sXmlstring, "IPAddrOfMobile", xmlPos, out IPAddress);
                            GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                        }
                        GetXMLElementValue(resultData.sXmlstring, "AttachType", xmlPos, out strElementValue);
                        // AttachType must be an AttachTypeEnum member name, such as
                        // EPSAttachType_EPSAttach, or a number. RequestType likewise must match
                        // PDNConnRequestTypeEnum.
                        AttachType = (AttachTypeEnum)Enum.Parse(typeof(AttachTypeEnum), strElementValue);
                        GetXMLElementValue(resultData.sXmlstring, "RequestType", xmlPos, out strElementValue);
                        RequestType = (PDNConnRequestTypeEnum)Enum.Parse(typeof(PDNConnRequestTypeEnum), strElementValue);
                        GetXMLElementValue(resultData.sXmlstring, "APNNWIDRequested", xmlPos, out APNRequested);
                        GetXMLElementValue(resultData.sXmlstring, "APNNWIDAssigned", xmlPos, out APNAssigned);
                        //print out returned data
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.PDNType:", PDNType);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.IPAddress:", IPAddress);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.InterfaceID:", InterfaceID);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.AttachType:", AttachType.ToString());
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.RequestType:", RequestType);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.APNRequested:", APNRequested);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.APNAssigned:", APNAssigned);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ failed : ");
                    }
                    return success;
                }
                catch (DLSException dlsEx)
                {
                    DLSMain.InstrumentAPITrace("Exception :" + dlsEx.Message);
                    // The new exception keeps only the caught one's message, prefixed with this
                    // method's label.
                    throw new DLSException("Exception During  GetAttachResultDetailsFromQ Query" + dlsEx.Message);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach failure details
            /// </summary>
            internal void GetAttachResultDetailsFromQ(string resQSubscriber, out AttachFailureEnum FailureReason)
            {
                //output variable
                FailureReason = AttachFailureEnum.EPSAttachFailure_None;
                string reasonAsString = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();

                DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_EPSAttach, out resultData);
                DLSMain.InstrumentAPITrace("GetAuthResultDetailsFromQ::Get failure details");
                // No success check is made: FailureReason is parsed from whatever entry the cursor
                // holds. If the lookup yields null, Enum.Parse throws ArgumentNullException.
                GetXMLElementValue(resultData.sXmlstring, "FailureReason", xmlPos, out reasonAsString);
                FailureReason = (AttachFailureEnum)Enum.Parse(typeof(AttachFailureEnum), reasonAsString);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetAttachResultDetailsFromQ.FailureReason: ", FailureReason.ToString());
            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach details, default queue
            /// </summary>
            internal void GetAttachResultDetailsFromQ(out string PDNType, out string IPAddress, out string InterfaceID, out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType)
            {
                //output variables
                PDNType = null;
                IPAddress = null;
                InterfaceID = null;
                string APNAssigned = null; //place holder for unused variable, this variable will be removed after all HLTs tested being updated
                string APNRequested = null;
                AttachType = AttachTypeEnum.EPSAttachType_Undefined;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;

                // Only five of the full overload's seven outputs reach the caller. The two APN
                // values are read and then dropped.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Access to the legacy queue");
                    GetAttachResultDetailsFromQ(m_LegacySubscriber, out PDNType, out IPAddress, out InterfaceID, out AttachType, out RequestType, out APNRequested, out APNAssigned);
                }
            }

            /// <summary>
            /// Reads iSrcCell, iTarCell, iEarfcn and Status from the entry at the cursor. The entry
            /// read's bool is not checked, and every output comes from its lookup.
            /// </summary>
            internal void GetCellRedirectionDetailsFromQ(string resQSubscriber, out string Channel, out string m_SourceCellID, out string m_DestCellID, out string Success)
            {
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetCellRedirectionDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_LTECellRedirectionResult, out resultData);
                GetXMLElementValue(resultData.sXmlstring, "iSrcCell", xmlPos, out m_SourceCellID);
                GetXMLElementValue(resultData.sXmlstring, "iTarCell", xmlPos, out m_DestCellID);
                GetXMLElementValue(resultData.sXmlstring, "iEarfcn", xmlPos, out Channel);
                GetXMLElementValue(resultData.sXmlstring, "Status", xmlPos, out Success);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCellRedirectionDetailsFromQ.Channel:" + Channel);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCellRedirectionDetailsFromQ.SourcePhyCellID:" + m_SourceCellID);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCellRedirectionDetailsFromQ.TargetPhyCellID:" + m_DestCellID);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetCellRedirectionDetailsFromQ.Success:" + Success);
            }

            /// <summary>
            /// Parses the cell types and ids out of the result's Description text, not out of XML
            /// elements.
            /// </summary>
            internal void GetCellReselectionDetailsFromQ(string resQSubscriber, uint m_ResultQPosition, out string SourceCellType, out string SourceCellID, out string DestCellType, out string DestCellID)
            {
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetCellReselectionDetailsFromQ m_ResultQPosition is", m_ResultQPosition);
                string timeStamp = null;
                bool passed = false;
                string tDescription;
                uint srcCellPos;
                uint dstCellPos;
                string[] strArray;

                SourceCellType = null;
                SourceCellID = null;
                DestCellType = null;
                DestCellID = null;
                // Goes through the locked positioned read, so the cursor is moved to
                // m_ResultQPosition first. Only the Description text is used afterwards.
                GetTestResultFromQ(resQSubscriber, ResultEnum.Result_CellReselectionResult, m_ResultQPosition, out timeStamp, out tDescription, out passed);
                DLSMain.InstrumentAPITrace("LTEEventResultQ::GetCellReselectionDetailsFromQ tDescription is", tDescription);
                // Splits on spaces. The token after "from" is the source type and the token after
                // "to" is the destination type. For LTE to LTE the id is three tokens further on,
                // so in "from LTE cell 5 to LTE cell 9" the ids are 5 and 9.
                strArray = tDescription.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // IndexOf returns -1 when the word is missing. Cast to uint, that becomes a huge
                // index, and the array access throws.
                srcCellPos = (uint)Array.IndexOf(strArray, "from");
                dstCellPos = (uint)Array.IndexOf(strArray, "to");
                DLSMain.InstrumentAPITrace("srcCellPos is " , ("" + srcCellPos + "dstCellPos is " + dstCellPos));
                // Example: "Reselection from LTE cell 5 to GSM" splits into seven tokens. "from"
                // is at 1 and "to" at 5, so the source type is LTE, the destination type is GSM,
                // and both ids stay null.
                SourceCellType = strArray[srcCellPos + 1];
                DestCellType = strArray[dstCellPos + 1];
                // Ids are only extracted when both ends are LTE. Otherwise they stay null.
                if (SourceCellType == "LTE" && DestCellType == "LTE")
                {
                    SourceCellID = strArray[srcCellPos + 3];
                    DestCellID = strArray[dstCellPos + 3];
                }

                DLSLogging.Trace("ResultQ.GetCellReselectionDetailsFromQ:ResultQPosition", m_ResultQPosition);
                DLSLogging.Trace("ResultQ.GetCellReselectionDetailsFromQ:SourceCellType", SourceCellType);
                DLSLogging.Trace("ResultQ.GetCellReselectionDetailsFromQ:SourceCellID", SourceCellID);
                DLSLogging.Trace("ResultQ.GetCellReselectionDetailsFromQ:DestCellType", DestCellType);
                DLSLogging.Trace("ResultQ.GetCellReselectionDetailsFromQ:DestCellID", DestCellID);
            }


            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach details, default queue
            /// </summary>
            internal void GetAttachResultDetailsFromQ(out string PDNType, out string IPAddress, out string InterfaceID,
                out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType, out String APNRequested, out String APNAssigned)
            {
                //output variables
                PDNType = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                AttachType = AttachTypeEnum.EPSAttachType_Undefined;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;

                // Same as the five-output legacy reader except that both APN strings reach the
                // caller.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Access to the legacy queue");
                    GetAttachResultDetailsFromQ(m_LegacySubscriber, out PDNType, out IPAddress, out InterfaceID, out AttachType, out RequestType, out APNRequested, out APNAssigned);
                }

            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach failure details, default queue
            /// </summary>
            internal void GetAttachResultDetailsFromQ(out AttachFailureEnum FailureReason)
            {
                //output variable
                FailureReason = AttachFailureEnum.EPSAttachFailure_None;
                // Get query information via searching result queue for legacy
                lock (m_LTEResultQ_Lock)
                {
                    // The static lock is held while the failure reason is read from the legacy
                    // cursor.
                    DLSMain.InstrumentAPITrace("GetAttachResultDetailsFromQ::Access to the legacy queue");
                    GetAttachResultDetailsFromQ(m_LegacySubscriber, out FailureReason);
                }
            }


            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach details at specific position
            /// </summary>
            internal void GetAttachResultDetailsFromQ(uint position, out string PDNType, out string IPAddress, out string InterfaceID, out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType)
            {
                //Output variables
                PDNType = null;
                IPAddress = null;
                InterfaceID = null;
                // Receives the APNAssigned output, which this overload does not return.
                string strElementValue = null; //place holder for unused variable, this variable will be removed after all HLTs tested being updated
                string APNRequested = null;
                AttachType = AttachTypeEnum.EPSAttachType_Undefined;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;

                // The outputs keep their null and Undefined defaults when the legacy queue is
                // empty or the position is rejected. The read is skipped in both cases.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    lock (m_LTEResultQ_Lock)
                    {
                        DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition", position.ToString());
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetAttachResultDetailsFromQ(m_LegacySubscriber, out PDNType, out IPAddress, out InterfaceID, out AttachType, out RequestType, out APNRequested, out strElementValue);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetAttachResultDetailsFromQ");
                }

            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach details at specific position
            /// </summary>
            internal void GetAttachResultDetailsFromQ(uint position, out string PDNType, out string IPAddress, out string InterfaceID,
                out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType, out String APNRequested, out String APNAssigned)
            {
                //Output variables
                PDNType = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                AttachType = AttachTypeEnum.EPSAttachType_Undefined;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;


                // Same contract as the five-output positioned reader, but the APN strings are
                // returned. Here the trace runs before the lock is taken.
                if (ResultQueueNotEmpty(m_LegacySubscriber)) 
                {
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition", position.ToString());

                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetAttachResultDetailsFromQ(m_LegacySubscriber, out PDNType, out IPAddress, out InterfaceID, out AttachType, out RequestType, out APNRequested, out APNAssigned);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetAttachResultDetailsFromQ");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetAttachResultDetailsFromQ
            /// 
            /// This method gets the LTE attach failure details at specific position
            /// </summary>
            internal void GetAttachResultDetailsFromQ(uint position, out AttachFailureEnum FailureReason)
            {
                //Output variables
                FailureReason = AttachFailureEnum.EPSAttachFailure_None;


                // FailureReason stays EPSAttachFailure_None when the legacy queue is empty or the
                // position is rejected.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition", position.ToString());

                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetAttachResultDetailsFromQ(m_LegacySubscriber, out FailureReason);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetAttachResultDetailsFromQ");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetRachPreambleDetailsFromQ
            /// 
            /// This method gets the  Rach Preamble details
            /// </summary>
            internal bool GetRachPreambleDetailsFromQ(string resQSubscriber, out string RachPreambleIndex, out string SystemFramNo, out string SubFrameNo)
            {
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetRachPreambleDetailsFromQ::Subscriber: " + resQSubscriber);

                // success comes from the entry read only. The three lookups run regardless and are
                // returned as text.
                bool success = GetTestResult(resQSubscriber, ResultEnum.Result_RachPreamble, out resultData);
                DLSMain.InstrumentAPITrace("GetRachPreambleDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "RachPreambleIndex", xmlPos, out RachPreambleIndex);
                GetXMLElementValue(resultData.sXmlstring, "SubFrameNo", xmlPos, out SubFrameNo);
                GetXMLElementValue(resultData.sXmlstring, "SystemFramNo", xmlPos, out SystemFramNo);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRachPreambleDetailsFromQ.RachPreambleIndex:", RachPreambleIndex);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRachPreambleDetailsFromQ.SystemFramNo:", SystemFramNo);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetRachPreambleDetailsFromQ.SubFrameNo:", SubFrameNo);

                return success;
            }

            /// <summary>
            /// CommonResultQueue::GetUlNasGenericTransportMsgDetailsFromQ
            /// 
            /// This method gets the UL NAS GenericTransportMsg details
            /// </summary>
            internal bool GetUlNasGenericTransportMsgDetailsFromQ(string resQSubscriber, out int SystemFrameNo, out int SubFrameNo, out string ContainerType, out string MsgContainer, out string AdditionalInfo)
            {
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();

                DLSMain.InstrumentAPITrace("GetUlNasGenericTransportMsgDetailsFromQ::Subscriber: " + resQSubscriber);

                bool success = GetTestResult(resQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg, out resultData);
                DLSMain.InstrumentAPITrace("GetUlNasGenericTransportMsgDetailsFromQ::Get success details");

                string strElementValue = null;
                // The frame numbers are converted with Convert.ToInt32, so a null lookup result
                // becomes 0 and non-numeric text throws FormatException.
                GetXMLElementValue(resultData.sXmlstring, "SystemFrameNo", xmlPos, out strElementValue);
                SystemFrameNo = Convert.ToInt32(strElementValue);
                strElementValue = null;
                GetXMLElementValue(resultData.sXmlstring, "SubFrameNo", xmlPos, out strElementValue);
                SubFrameNo = Convert.ToInt32(strElementValue);
                strElementValue = null;
                GetXMLElementValue(resultData.sXmlstring, "ContainerType", xmlPos, out ContainerType);
                GetXMLElementValue(resultData.sXmlstring, "MsgContainer", xmlPos, out MsgContainer);
                GetXMLElementValue(resultData.sXmlstring, "AdditionalInfo", xmlPos, out AdditionalInfo);
                //print out returned data
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetUlNasGenericTransportMsgDetailsFromQ.SystemFrameNo:", SystemFrameNo);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetUlNasGenericTransportMsgDetailsFromQ.SubFrameNo:", SubFrameNo);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetUlNasGenericTransportMsgDetailsFromQ.ContainerType:", ContainerType);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetUlNasGenericTransportMsgDetailsFromQ.MsgContainer:", MsgContainer);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetUlNasGenericTransportMsgDetailsFromQ.AdditionalInfo:", AdditionalInfo);

                return success;
            }

            /// <summary>
            /// The outputs stay null unless the entry read succeeds. The handover type is read from
            /// the HoType element.
            /// </summary>
            internal bool GetResultHandoverResultDetailsFromQ(string resQSubscriber, out string SourceCell, out string TargetCell, out string Status, out string HandoverType, out string SRVCCType)
            {
                int xmlPos = 0;
                SourceCell = null;
                TargetCell = null;
                Status = null;
                HandoverType = null;
                SRVCCType = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetResultHandoverResultDetailsFromQ::Subscriber: " + resQSubscriber);

                bool success = GetTestResult(resQSubscriber, ResultEnum.Result_HandoverResult, out resultData);
                if (success)
                {
                    DLSMain.InstrumentAPITrace("GetResultHandoverResultDetailsFromQ::Get success details");
                    GetXMLElementValue(resultData.sXmlstring, "SourceCell", xmlPos, out SourceCell);
                    GetXMLElementValue(resultData.sXmlstring, "TargetCell", xmlPos, out TargetCell);
                    GetXMLElementValue(resultData.sXmlstring, "Status", xmlPos, out Status);
                    GetXMLElementValue(resultData.sXmlstring, "HoType", xmlPos, out HandoverType);
                    GetXMLElementValue(resultData.sXmlstring, "SRVCCType", xmlPos, out SRVCCType);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverResultDetailsFromQ.SourceCell:", SourceCell);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverResultDetailsFromQ.TargetCell:", TargetCell);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverResultDetailsFromQ.Status:", Status);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverResultDetailsFromQ.HandoverType:", HandoverType);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverResultDetailsFromQ.SRVCCType:", SRVCCType);
                }
                return success;
            }

			/// <summary>
			/// Same shape as the handover result reader but for Result_HandoverCommandInitiated,
			/// whose type element is HandoverType rather than HoType.
			/// </summary>
			internal bool GetResultHandoverCommandInitiatedDetailsFromQ(string resQSubscriber, out string SourceCell, out string TargetCell, out string Status, out string HandoverType, out string SRVCCType)
            {
                int xmlPos = 0;
                SourceCell = null;
                TargetCell = null;
                Status = null;
                HandoverType = null;
                SRVCCType = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetResultHandoverCommandInitiatedDetailsFromQ::Subscriber: " + resQSubscriber);

                bool success = GetTestResult(resQSubscriber, ResultEnum.Result_HandoverCommandInitiated, out resultData);
                if (success)
                {
                    DLSMain.InstrumentAPITrace("GetResultHandoverCommandInitiatedDetailsFromQ::Get success details");
                    GetXMLElementValue(resultData.sXmlstring, "SourceCell", xmlPos, out SourceCell);
                    GetXMLElementValue(resultData.sXmlstring, "TargetCell", xmlPos, out TargetCell);
                    GetXMLElementValue(resultData.sXmlstring, "Status", xmlPos, out Status);
                    GetXMLElementValue(resultData.sXmlstring, "HandoverType", xmlPos, out HandoverType);
                    GetXMLElementValue(resultData.sXmlstring, "SRVCCType", xmlPos, out SRVCCType);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.SouceCell:" + SourceCell);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.TargetCell:" + TargetCell);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.Status:" + Status);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.HandoverType:" + HandoverType);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetResultHandoverCommandInitiatedDetails.SRVCCType:" + SRVCCType);
                }
                return success;
            }

            /// <summary>
            /// The caller's array must be at least as long as the number of matching elements. It
            /// is filled in document order.
            /// </summary>
            internal bool GetSubXMLIntElementList(string testResultAsXML, string elementName, ref int[] elementValueList)
            {
                // elementName is used as-is. A null name throws here before any counting.
                DLSMain.InstrumentAPITrace("Get " + elementName.ToString() + " from DLS Result Queue");
                
                int elementCount = -1;
                CountXMLElement(testResultAsXML, elementName, out elementCount);
                if (elementCount <= 0)
                {
                    DLSMain.InstrumentAPITrace("The element is not in the Result file!");
                    // Array.Initialize does not clear the array for int elements, so on this path
                    // the caller's values are left as they were.
                    elementValueList.Initialize();
                    return false;
                }

                // XElement.Parse throws XmlException on malformed XML. Descendants finds matching
                // elements at any depth, in document order, so nested elements with the same name
                // are counted as well.
                XElement testResultAsXMLElement = XElement.Parse(testResultAsXML);
                // Get measurement report xml structure 
                IEnumerable<XElement> elementList = testResultAsXMLElement.Descendants(elementName);

                string elementValue = null;
                for (int i = 0; i < elementCount; i++)
                {
                    // The element's text is used, so Convert.ToInt32 only succeeds if that text
                    // is numeric.
                    elementValue = elementList.ElementAt(i).Value;
                    elementValueList[i] = Convert.ToInt32(elementValue);
                }

                return true;
            }

            /// <summary>
            /// Reads serving-cell values from the entry at the cursor and fills the caller's phyId
            /// array through GetSubXMLIntElementList. Both the entry read's bool and the list
            /// helper's bool are dropped.
            /// </summary>
            internal void GetMeasurementReportDetailsFromQ(string resQSubscriber, out string eAARadioTechnology, out Int32 MeasId, out string eAATriggerType, out int ServRSRP, out int ServRSRQ, out int NumNeighbor,ref int[] phyId )
            {
                int xmlPos = 0;
                string strElementValue = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetMeasurementReportDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_MeasurementReport, out resultData);
                DLSMain.InstrumentAPITrace("GetMeasurementReportDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "eAARadioTechnology", xmlPos, out eAARadioTechnology);
                GetXMLElementValue(resultData.sXmlstring, "MeasId", xmlPos, out strElementValue);
                DLSMain.InstrumentAPITrace("1::ComputeTemp: " + strElementValue);
                // This reader uses MeasId with a capital M, while GetEUTRAMeasurementReportDetails
                // reads measId. Element matching is exact.
                MeasId = Convert.ToInt32(strElementValue);
                strElementValue = null;
                GetXMLElementValue(resultData.sXmlstring, "eAATriggerType", xmlPos, out strElementValue);
                DLSMain.InstrumentAPITrace("2::ComputeTemp: " + strElementValue);
                // Strips every "eAA" so the trigger type is returned without its enum prefix.
                eAATriggerType = strElementValue.Replace("eAA", "");
                strElementValue = null;
                GetXMLElementValue(resultData.sXmlstring, "ServRSRP", xmlPos, out strElementValue);
                ServRSRP = Convert.ToInt32(strElementValue);
                DLSMain.InstrumentAPITrace("3::ComputeTemp: " + strElementValue);
                strElementValue = null;
                GetXMLElementValue(resultData.sXmlstring, "ServRSRQ", xmlPos, out strElementValue);
                DLSMain.InstrumentAPITrace("4::ComputeTemp: " + strElementValue);
                ServRSRQ = Convert.ToInt32(strElementValue);
                strElementValue = null;                
                GetXMLElementValue(resultData.sXmlstring, "NumNeighbor", xmlPos, out strElementValue);
                // NumNeighbor comes from its own element and is not compared with how many phyId
                // values are copied below.
                NumNeighbor = Convert.ToInt32(strElementValue);
                strElementValue = null;
                GetSubXMLIntElementList(resultData.sXmlstring, "phyId", ref phyId);
            }


            /// <summary>
            /// Every neighbour array has 32 slots, so at most 32 neighbours can be stored. Defaults
            /// are EUTRA with event A2 in case the result has no neighbour list.
            /// </summary>
            public void GetEUTRAMeasurementReportDetails(string resQSubscriber, out CeAirAccess.MeasReportEventData measReportEventData)
            {
                int xmlPos = 0;
                string strElementValue = null;
                Int32 tempVariable = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();

                // A fresh MeasReportEventData is built on every call, so nothing from an earlier
                // report carries over into this one.
                measReportEventData = new CeAirAccess.MeasReportEventData();
                measReportEventData.PhyCellIds = new Int32[32];
                measReportEventData.UMTS_RSCP = new Int32[32];
                measReportEventData.UMTS_EcN0 = new Int32[32];
                measReportEventData.RSRP = new Int32[32];
                measReportEventData.RSRQ = new Int32[32];
                measReportEventData.CDMA_PilotStrength = new Int32[32];
                measReportEventData.CDMA_PilotPnPhase = new Int32[32];
                measReportEventData.GSM_Arfcn = new Int32[32];
                measReportEventData.GSM_BandIndicator = new string[32];
                measReportEventData.GSM_NetworkColourCode = new Int32[32];
                measReportEventData.GSM_BaseStationColourCode = new Int32[32];
                measReportEventData.GSM_RSSI = new Int32[32];
                measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_eutra;
                measReportEventData.TriggerType = CeAirAccess.TriggerTypeEnum.eAATriggerTypeEUTRA_EventA2;
                DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + "GetEUTRAMeasurementReportDetails ");
                GetTestResult(resQSubscriber, ResultEnum.Result_MeasurementReport, out resultData);
                // The first measId, rsrpResult and rsrqResult anywhere in the XML become the
                // serving values. The neighbour loops below read theirs from each neighbour's own
                // subtree instead.
                GetXMLElementValue(resultData.sXmlstring, "measId", xmlPos, out strElementValue);
                measReportEventData.MeasId = Convert.ToInt32(strElementValue);
                GetXMLElementValue(resultData.sXmlstring, "TriggerType", xmlPos, out strElementValue);
                // TriggerType must name a TriggerTypeEnum member or be numeric. Its value replaces
                // the EventA2 default set above.
                measReportEventData.TriggerType = (CeAirAccess.TriggerTypeEnum)Enum.Parse(typeof(CeAirAccess.TriggerTypeEnum), strElementValue);
                GetXMLElementValue(resultData.sXmlstring, "rsrpResult", xmlPos, out strElementValue);
                measReportEventData.ServRSRP = Convert.ToInt32(strElementValue);
                GetXMLElementValue(resultData.sXmlstring, "rsrqResult", xmlPos, out strElementValue);
                measReportEventData.ServRSRQ = Convert.ToInt32(strElementValue);
                // Get measurement report xml structure 
                DLSMain.InstrumentAPITrace("Get Radio Technology, Physical Cell IDs and Number of neighbor cell... from DLS Result Queue");
                CountXMLElement(resultData.sXmlstring, "measResultNeighCells", out tempVariable);
                DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";MeasId is " + measReportEventData.MeasId);
                DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";TriggerType is " + measReportEventData.TriggerType);
                DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";ServRSRP is " + measReportEventData.ServRSRP);
                DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";ServRSRQ is " + measReportEventData.ServRSRQ);
               
                // Without neighbour cells only MeasId, trigger type, RSRP and RSRQ are filled.
                if (tempVariable == 0)
                {
                    return;
                }

                else
                {
                    XElement resultfileXMLElement = XElement.Parse(resultData.sXmlstring);
                    // Get measurement report xml structure 
                    IEnumerable<XElement> resultfileElementCheck = resultfileXMLElement.Descendants("measResultNeighCells");
                    // This repeats the presence test on the parsed tree. Both the string count and
                    // the tree search must find measResultNeighCells before any neighbour is read.
                    if (resultfileElementCheck.Count() == 0)
                    {
                        return;
                    }
                    // Only the first child of the first measResultNeighCells decides the
                    // technology branch. Any other name matches no case and leaves NumNeighbor at
                    // its default.
                    XElement resultfileElementXML = resultfileElementCheck.Elements().ElementAt(0);
                    switch (resultfileElementXML.Name.ToString())
                    {
                        case "measResultListEUTRA":
                            measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_eutra;
                            measReportEventData.NumNeighbor = resultfileElementXML.Elements("measResultEUTRA").Count();
                            if (measReportEventData.NumNeighbor > 0)
                            {
                                for (int i = 0; i < measReportEventData.NumNeighbor; i++)
                                {
                                    // Each neighbour is turned back into an XML string, so
                                    // GetXMLElementValue reads the first physCellId, rsrpResult
                                    // and rsrqResult within that neighbour only.
                                    XElement IntraCellInfoXML = resultfileElementXML.Elements("measResultEUTRA").ElementAt(i);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "physCellId", 0, out strElementValue);
                                    measReportEventData.PhyCellIds[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "rsrpResult", 0, out strElementValue);
                                    measReportEventData.RSRP[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "rsrqResult", 0, out strElementValue);
                                    measReportEventData.RSRQ[i] = Convert.ToInt32(strElementValue);
                                }
                            }
                            DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";measResultListEUTRA ");
                            break;
                        case "measResultListUTRA":
                            // RadioTechnology is set only after the loop, from the first
                            // neighbour. With zero measResultUTRA children, the ElementAt(0) below
                            // throws ArgumentOutOfRangeException.
                            measReportEventData.NumNeighbor = resultfileElementXML.Elements("measResultUTRA").Count();
                            if (measReportEventData.NumNeighbor > 0)
                            {
                                for (int i = 0; i < measReportEventData.NumNeighbor; i++)
                                {
                                    XElement IntraCellInfoXML = resultfileElementXML.Elements("measResultUTRA").ElementAt(i);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "physCellId", 0, out strElementValue);
                                    measReportEventData.PhyCellIds[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "utra-RSCP", 0, out strElementValue);
                                    measReportEventData.UMTS_RSCP[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "utra-EcN0", 0, out strElementValue);
                                    measReportEventData.UMTS_EcN0[i] = Convert.ToInt32(strElementValue);
                                }
                            }
                            // UTRA FDD or TDD is decided from the first neighbour's physCellId
                            // child being named "fdd".
                            if (resultfileElementXML.Elements("measResultUTRA").ElementAt(0).Element("physCellId").Elements().ElementAt(0).Name.ToString() == "fdd")
                                measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_utra_FDD;
                            else
                                measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_utra_TDD;
                            DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";measResultListUTRA ");
                            break;
                        case "measResultsCDMA2000":
                            // The CDMA branch first steps into measResultListCDMA2000. Its parent,
                            // the measResultsCDMA2000 element, supplies preRegistrationStatusHRPD.
                            resultfileElementXML = resultfileElementXML.Element("measResultListCDMA2000");
                            measReportEventData.NumNeighbor = resultfileElementXML.Elements("MeasResultCDMA2000").Count();
                            if (measReportEventData.NumNeighbor > 0)
                            {
                                GetXMLElementValue(resultfileElementXML.Parent.ToString(), "preRegistrationStatusHRPD", 0, out strElementValue);
                                // CDMA_PreRegHRPD is set only when at least one neighbour is
                                // present. Otherwise it keeps the default of the new
                                // MeasReportEventData.
                                measReportEventData.CDMA_PreRegHRPD = Convert.ToBoolean(strElementValue);

                                for (int i = 0; i < measReportEventData.NumNeighbor; i++)
                                {
                                    XElement IntraCellInfoXML = resultfileElementXML.Elements("MeasResultCDMA2000").ElementAt(i);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "physCellId", 0, out strElementValue);
                                    measReportEventData.PhyCellIds[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "pilotPnPhase", 0, out strElementValue);
                                    measReportEventData.CDMA_PilotPnPhase[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "pilotStrength", 0, out strElementValue);
                                    measReportEventData.CDMA_PilotStrength[i] = Convert.ToInt32(strElementValue);
                                }
                            }
                            // Throws if there is no cellGlobalId1XRTT element. An empty one means
                            // HRPD, and any content means 1xRTT.
                            if (resultfileElementXML.Elements("cellGlobalId1XRTT").ElementAt(0).IsEmpty)
                                measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_cdma2000_HRPD;
                            else
                                measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_cdma2000_1xRTT;
                            DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";measResultsCDMA2000 ");
                            break;
                        case "measResultListGERAN":
                            measReportEventData.RadioTechnology = CeAirAccess.RadioTechnologyEnum.eAARadioTechnology_geran;
                            measReportEventData.NumNeighbor = resultfileElementXML.Elements("measResultGERAN").Count();
                            if (measReportEventData.NumNeighbor > 0)
                            {
                                for (int i = 0; i < measReportEventData.NumNeighbor; i++)
                                {
                                    XElement IntraCellInfoXML = resultfileElementXML.Elements("measResultGERAN").ElementAt(i);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "arfcn", 0, out strElementValue);
                                    measReportEventData.GSM_Arfcn[i] = Convert.ToInt32(strElementValue);
                                    // bandIndicator is kept as text, while every other GERAN field
                                    // is converted to an int.
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "bandIndicator", 0, out strElementValue);
                                    measReportEventData.GSM_BandIndicator[i] = strElementValue;
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "networkColourCode", 0, out strElementValue);
                                    measReportEventData.GSM_NetworkColourCode[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "baseStationColourCode", 0, out strElementValue);
                                    measReportEventData.GSM_BaseStationColourCode[i] = Convert.ToInt32(strElementValue);
                                    GetXMLElementValue(IntraCellInfoXML.ToString(), "rssi", 0, out strElementValue);
                                    measReportEventData.GSM_RSSI[i] = Convert.ToInt32(strElementValue);
                                }
                            }
                            DLSMain.InstrumentAPITrace("Subscriber: " + resQSubscriber + ";measResultsGERAN ");
                            break;
                    }

                    strElementValue = null;
                    return;
                }
            }
            /// <summary>
            /// CommonResultQueue::GetEPSPDNDisConnectDetailsFromQ
            /// 
            /// This method gets the Disconnect PDN details
            /// </summary>
            internal void GetEPSPDNDisConnectDetailsFromQ(string resQSubscriber, out string EPSBearerID, out string TechType)
            {
                //output variables
                EPSBearerID = null;
                TechType = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetEPSPDNDisConnectDetailsFromQ::Subscriber: " + resQSubscriber);

                // Unlike GetEPSPDNDisconnectDetailFromQ, this returns no bool and reads the
                // EPSBearerID element.
                GetTestResult(resQSubscriber, ResultEnum.Result_EPSPDNDisonnect, out resultData);
                DLSMain.InstrumentAPITrace("GetEPSPDNDisConnectDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "EPSBearerID", xmlPos, out EPSBearerID);
                GetXMLElementValue(resultData.sXmlstring, "TechnologyType", xmlPos, out TechType);
            }

            /// <summary>
            /// CommonResultQueue::GetEPSPDNConnectDetailsFromQ
            /// 
            /// This method gets the LTE UE Attached To PDN details
            /// </summary>
            internal void GetEPSPDNConnectDetailsFromQ(string resQSubscriber, out string EPSBearerID, out string PDNTypeRequested, out string PDNTypeAssigned, out string IP4Addr, out string InterfaceID, out PDNConnRequestTypeEnum RequestType,
                out string APNRequested, out string APNAssigned, out string PCSCFIPv4, out string PCSCFIPv6,out string LinkMtu, out string APNOperatorIdentifierAssigned,out string TechType)
            {
                //output variables
                EPSBearerID = null;
                PDNTypeRequested = null;
                PDNTypeAssigned = null;
                IP4Addr = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                PCSCFIPv4 = null;
                PCSCFIPv6 = null;
                APNOperatorIdentifierAssigned = null;
                LinkMtu = null;
                
                string strElementValue = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_EPSPDNConnect, out resultData);
                DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ::Get success details");
                String strFailReason=null;
                // Only the exact text PASS selects the full read. Any other value, including a
                // missing one, takes the reduced path.
                GetXMLElementValue(resultData.sXmlstring, "FailureReason", xmlPos, out strFailReason);
                // The full set of details is read only when FailureReason is "PASS". Otherwise
                // only the technology, the requested APN and the request type are read, and the
                // rest stay null.
                if (strFailReason == "PASS")
                {
                    GetXMLElementValue(resultData.sXmlstring, "EPSDefaultBearerID", xmlPos, out EPSBearerID);
                    GetXMLElementValue(resultData.sXmlstring, "PDNTypeRequested", xmlPos, out PDNTypeRequested);
                    GetXMLElementValue(resultData.sXmlstring, "PDNTypeAssigned", xmlPos, out PDNTypeAssigned);
                    // IPV4 reads only IPv4AddrOfMobile, and IPV6 only IntfIDOfMobile. Any other
                    // type reads both.
                    if (PDNTypeAssigned == "IPV4")
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IPv4AddrOfMobile", xmlPos, out IP4Addr);
                    }
                    else if (PDNTypeAssigned == "IPV6")
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                    }
                    else
                    {
                        GetXMLElementValue(resultData.sXmlstring, "IPv4AddrOfMobile", xmlPos, out IP4Addr);
                        GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                    }
                    GetXMLElementValue(resultData.sXmlstring, "RequestType", xmlPos, out strElementValue);
                    RequestType = (PDNConnRequestTypeEnum)Enum.Parse(typeof(PDNConnRequestTypeEnum), strElementValue);
                    GetXMLElementValue(resultData.sXmlstring, "APNNWIDRequested", xmlPos, out APNRequested);
                    GetXMLElementValue(resultData.sXmlstring, "APNNWIDAssigned", xmlPos, out APNAssigned);
                    // PCSCFIPv4 is always null in this overload. Only the IPv6 P-CSCF is read.
                    PCSCFIPv4 = null;
                    GetXMLElementValue(resultData.sXmlstring, "PCSCFIPv6", xmlPos, out PCSCFIPv6);
                    GetXMLElementValue(resultData.sXmlstring, "APNOperatorIdentifierAssigned", xmlPos, out APNOperatorIdentifierAssigned);
                    GetXMLElementValue(resultData.sXmlstring, "TechnologyType", xmlPos, out TechType);
                    // LinkMtu is optional. It is read only when present, and its "IPv4 Link MTU:"
                    // prefix is removed, so "IPv4 Link MTU:1400" becomes "1400".
                    int elementCount = 0;
                    CountXMLElement(resultData.sXmlstring, "LinkMtu", out elementCount);
                    DLSLogging.Trace("Get::elementCnt:" + elementCount);
                    DLSLogging.Trace("Get::xmlPos:" + xmlPos);
                    if (elementCount > 0)
                    {
                        GetXMLElementValue(resultData.sXmlstring, "LinkMtu", xmlPos, out LinkMtu);
                        DLSLogging.Trace("Get::LinkMtu:" + LinkMtu);
                        LinkMtu = LinkMtu.Replace("IPv4 Link MTU:", "");
                        DLSLogging.Trace("after process::LinkMtu:" + LinkMtu);
                    }
                    else
                    {
                        LinkMtu = null;
                    }
                }
                else
                {
                    GetXMLElementValue(resultData.sXmlstring, "TechnologyType", xmlPos, out TechType);
                    GetXMLElementValue(resultData.sXmlstring, "APNNWIDRequested", xmlPos, out APNRequested);
                    GetXMLElementValue(resultData.sXmlstring, "RequestType", xmlPos, out strElementValue);
                    // RequestType is parsed on both paths. If the lookup yields null, the failing
                    // path throws instead of returning its three fields.
                    RequestType = (PDNConnRequestTypeEnum)Enum.Parse(typeof(PDNConnRequestTypeEnum), strElementValue);
                }
                strElementValue = null;
            }

             /// <summary>
            /// CommonResultQueue::GetEPSPDNConnectDetailsFromQ
            /// 
            /// This method gets the LTE UE Attached To PDN details
            /// </summary>
            internal void GetEPSPDNConnectDetailsFromQ(string resQSubscriber, out string EPSBearerID, out string PDNTypeRequested, out string PDNTypeAssigned, out string IP4Addr, out string InterfaceID, out PDNConnRequestTypeEnum RequestType,
                out string APNRequested, out string APNAssigned, out string PCSCFIPv4, out string PCSCFIPv6)
            {
                //output variables
                EPSBearerID = null;
                PDNTypeRequested = null;
                PDNTypeAssigned = null;
                IP4Addr = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                PCSCFIPv4 = null;
                PCSCFIPv6 = null;
                // Unlike the thirteen-output overload, this one does not look at FailureReason and
                // reads every field from the entry.
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
                string strElementValue = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_EPSPDNConnect, out resultData);
                DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ::Get success details");
                // This overload reads the IPv4 address from "IP4Addr", while the PASS-based
                // overload reads it from "IPv4AddrOfMobile".
                GetXMLElementValue(resultData.sXmlstring, "EPSDefaultBearerID", xmlPos, out EPSBearerID);
                GetXMLElementValue(resultData.sXmlstring, "PDNTypeRequested", xmlPos, out PDNTypeRequested);
                GetXMLElementValue(resultData.sXmlstring, "PDNTypeAssigned", xmlPos, out PDNTypeAssigned);
                if (PDNTypeAssigned == "IPV4")
                {
                    GetXMLElementValue(resultData.sXmlstring, "IP4Addr", xmlPos, out IP4Addr);
                }
                else if (PDNTypeAssigned == "IPV6")
                {
                    GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                }
                else
                {
                    GetXMLElementValue(resultData.sXmlstring, "IP4Addr", xmlPos, out IP4Addr);
                    GetXMLElementValue(resultData.sXmlstring, "IntfIDOfMobile", xmlPos, out InterfaceID);
                }
                GetXMLElementValue(resultData.sXmlstring, "RequestType", xmlPos, out strElementValue);
                RequestType = (PDNConnRequestTypeEnum)Enum.Parse(typeof(PDNConnRequestTypeEnum), strElementValue);
                GetXMLElementValue(resultData.sXmlstring, "APNNWIDRequested", xmlPos, out APNRequested);
                GetXMLElementValue(resultData.sXmlstring, "APNNWIDAssigned", xmlPos, out APNAssigned);
                // This overload reads the IPv4 P-CSCF from its own PCSCFIPv4 element.
                GetXMLElementValue(resultData.sXmlstring, "PCSCFIPv4", xmlPos, out PCSCFIPv4);
                GetXMLElementValue(resultData.sXmlstring, "PCSCFIPv6", xmlPos, out PCSCFIPv6);
                GetXMLElementValue(resultData.sXmlstring, "PCSCFIPv6", xmlPos, out PCSCFIPv6);
                strElementValue = null;
            }

            /// <summary>
            /// Returns eight of the subscriber overload's ten fields for the legacy queue and holds
            /// the static lock during the read.
            /// </summary>
            internal void GetEPSPDNConnectDetailsFromQ(out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID, 
                out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned, out string PDNTypeRequested)
            {
                //output variables
                EPSBearerID = null;
                PDNTypeAssigned = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                PDNTypeRequested = null;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
                string strElementValue = null;
                
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ::Access to the legacy queue");
                    // The same throwaway variable receives both P-CSCF outputs, because this
                    // overload returns neither.
                    GetEPSPDNConnectDetailsFromQ(m_LegacySubscriber, out EPSBearerID, out PDNTypeRequested, out PDNTypeAssigned, out IPAddress, out InterfaceID, 
                        out RequestType, out APNRequested, out APNAssigned, out strElementValue, out strElementValue);
                }
            }


            /// <summary>
            /// Like the eight-output legacy reader, but it also returns the IPv6 P-CSCF. The IPv4
            /// P-CSCF goes into a local that is dropped.
            /// </summary>
            internal void GetEPSPDNConnectDetailsFromQ(out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID,
                out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned, out string PDNTypeRequested,out string PCSCFIPv6Assigned,
                out string TechnologyType)
            {
                //output variables
                EPSBearerID = null;
                PDNTypeAssigned = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                PDNTypeRequested = null;
                PCSCFIPv6Assigned = null;
                // TechnologyType is returned as "LTE" whatever the result holds. The XML is not
                // read for it.
                TechnologyType = "LTE";
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
                string strElementValue = null;

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSPDNConnectDetailsFromQ:: Access to the legacy queue");
                    GetEPSPDNConnectDetailsFromQ(m_LegacySubscriber, out EPSBearerID, out PDNTypeRequested, out PDNTypeAssigned, out IPAddress, out InterfaceID,
                        out RequestType, out APNRequested, out APNAssigned, out strElementValue, out PCSCFIPv6Assigned);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetEPSPDNConnectDetailsFromQ
            /// 
            /// This method gets the LTE UE Attached To PDN details
            /// </summary>
            internal void GetEPSPDNConnectDetailsFromQ(uint position, out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID, out PDNConnRequestTypeEnum RequestType,
                out string APNRequested, out string APNAssigned, out string PDNTypeRequested)
            {
                //output variables
                EPSBearerID = null;
                PDNTypeAssigned = null;
                IPAddress = null;
                InterfaceID = null;
                APNAssigned = null;
                APNRequested = null;
                PDNTypeRequested = null;
                RequestType = PDNConnRequestTypeEnum.PDNConnectionRequestType_Undefined;
                string strElementValue = null;

                // The outputs keep their null and Undefined defaults when the legacy queue is
                // empty or the position is rejected.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    lock (m_LTEResultQ_Lock)
                    {
                        DLSMain.InstrumentAPITrace("LTEEventResultQ::SetCurrentPosition", position.ToString());
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetEPSPDNConnectDetailsFromQ(m_LegacySubscriber, out EPSBearerID, out PDNTypeRequested, out PDNTypeAssigned, out IPAddress, out InterfaceID,
                            out RequestType, out APNRequested, out APNAssigned, out strElementValue, out strElementValue);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSPDNConnectDetail");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetEPSUEAttachedToPDNDetailsFromQ
            /// 
            /// This method gets the LTE UE Attached To PDN details
            /// </summary>
            internal void GetEPSUEAttachedToPDNDetailsFromQ(string resQSubscriber, out string PDNType, out string IPv4Address, out string IPv6Address)
            {
                //output variables
                PDNType = null;
                IPv4Address = null;
                IPv6Address = null;
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetEPSUEAttachedToPDNDetailsFromQ::Subscriber: " + resQSubscriber);

                // All three fields are read without a success check. PDNType comes from the
                // PDNTypeAssigned element.
                GetTestResult(resQSubscriber, ResultEnum.Result_UEAttachedToPDN, out resultData);
                DLSMain.InstrumentAPITrace("GetEPSUEAttachedToPDNDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "PDNTypeAssigned", xmlPos, out PDNType);
                GetXMLElementValue(resultData.sXmlstring, "IP4Addr", xmlPos, out IPv4Address);
                GetXMLElementValue(resultData.sXmlstring, "IP6Addr", xmlPos, out IPv6Address);
            }

            /// <summary>
            /// CommonResultQueue::GetEPSUEAttachedToPDNDetailsFromQ
            /// 
            /// This method gets the LTE UE Attached To PDN details, default queue
            /// </summary>
            internal void GetEPSUEAttachedToPDNDetails(out string PDNType, out string IPv4Address, out string IPv6Address)
            {
                //output variables
                PDNType = null;
                IPv4Address = null;
                IPv6Address = null;

                // The static lock is held while the legacy cursor's entry is read.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSUEAttachedToPDNDetails::Access to the legacy queue");
                    GetEPSUEAttachedToPDNDetailsFromQ(m_LegacySubscriber, out PDNType, out IPv4Address, out IPv6Address);

                }
            }

            /// <summary>
            /// CommonResultQueue::GetEPSUEAttachedToPDNDetailsFromQ
            /// 
            /// This method gets the EPS UE Attached To PDN details at specific position
            /// </summary>
            internal void GetEPSUEAttachedToPDNDetails(uint position, out string PDNType, out string IPv4Address, out string IPv6Address)
            {
                //output variables
                PDNType = null;
                IPv4Address = null;
                IPv6Address = null;

                // The outputs stay null when the legacy queue is empty or the position is
                // rejected.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetEPSUEAttachedToPDNDetails::SetCurrentPosition", position.ToString());
                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetEPSUEAttachedToPDNDetailsFromQ(m_LegacySubscriber, out PDNType, out IPv4Address, out IPv6Address);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSUEAttachedToPDNDetails");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetRRCStateUpdateDetailsFromQ
            /// 
            /// This method gets the LTE RRC Update details
            /// </summary>
            internal void GetRRCStateUpdateDetailsFromQ(string resQSubscriber, out RRCStateEnum RRCState)
            {
                //output variable
                RRCState = RRCStateEnum.RRCState_Idle;
                int xmlPos = 0;
                string strElementValue = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetRRCStateUpdateDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_RRCStateUpdate, out resultData);
                DLSMain.InstrumentAPITrace("GetRRCStateUpdateDetailsFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "RRCState", xmlPos, out strElementValue);
                // Same parse as the two-output RRC reader, without PhysCellId and without a return
                // value.
                RRCState = (RRCStateEnum)Enum.Parse(typeof(RRCStateEnum), strElementValue);
            }

            /// <summary>
            /// CommonResultQueue::GetDefaultBearerActivateDetailFromQ
            /// 
            /// This method gets the LTE Default Bearer Activation details
            /// </summary>
            internal void GetDefaultBearerActivateDetailFromQ(string resQSubscriber, out string DefaultBearerID, out string UplinkTEID, out string DownlinkTEID)
            {
                // The outputs start as empty strings here, not null as in most readers, but the
                // lookups below overwrite all three.
                DefaultBearerID = "";
                UplinkTEID = "";
                DownlinkTEID = "";
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetDefaultBearerActivateDetailFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_EPSDefaultBearerActivate, out resultData);
                DLSMain.InstrumentAPITrace("GetDefaultBearerActivateDetailFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "EPSDefaultBearerID", xmlPos, out DefaultBearerID);
                GetXMLElementValue(resultData.sXmlstring, "ULTEID", xmlPos, out UplinkTEID);
                GetXMLElementValue(resultData.sXmlstring, "DLTEID", xmlPos, out DownlinkTEID);
            }

            /// <summary>
            /// CommonResultQueue::GetDefaultBearerActivateDetail
            /// 
            /// This method gets the LTE Default Bearer Activation details from the legacy queue
            /// </summary>
            internal void GetDefaultBearerActivateDetail(out string DefaultBearerID, out string UplinkTEID, out string DownlinkTEID)
            {
                DefaultBearerID = "";
                UplinkTEID = "";
                DownlinkTEID = "";

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSDefaultBearerActivateDetail::Access to the legacy queue");
                    // The static lock is held while the default bearer fields are read from the
                    // legacy cursor.
                    GetDefaultBearerActivateDetailFromQ(m_LegacySubscriber, out DefaultBearerID, out UplinkTEID, out DownlinkTEID);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetDedicatedBearerActivateDetailFromQ
            /// 
            /// This method gets the LTE Dedicated Bearer Activation details
            /// </summary>
            internal void GetDedicatedBearerActivateDetailsFromQ(string resQSubscriber, out string DedicatedBearerID, out string LinkedDefaultBearerID, out string UplinkTEID, out string DownlinkTEID)
            {
                DedicatedBearerID = "";
                LinkedDefaultBearerID = "";
                UplinkTEID = "";
                DownlinkTEID = "";
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetDedicatedBearerActivateDetailFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_EPSDedicatedBearerActivate, out resultData);
                DLSMain.InstrumentAPITrace("GetDedicatedBearerActivateDetailFromQ::Get success details");
                GetXMLElementValue(resultData.sXmlstring, "EPSDedicatedBearerID", xmlPos, out DedicatedBearerID);
                GetXMLElementValue(resultData.sXmlstring, "LinkedDefaultBearerID", xmlPos, out LinkedDefaultBearerID);
                GetXMLElementValue(resultData.sXmlstring, "ULTEID", xmlPos, out UplinkTEID);
                GetXMLElementValue(resultData.sXmlstring, "DLTEID", xmlPos, out DownlinkTEID);
            }

            /// <summary>
            /// CommonResultQueue::GetDedicatedBearerActivateDetail
            /// 
            /// This method gets the LTE Dedicated Bearer Activation details from the legacy queue
            /// </summary>
            internal void GetDedicatedBearerActivateDetail(out string DedicatedBearerID, out string UplinkTEID, out string DownlinkTEID)
            {
                // LinkedDefaultBearerID is read and then dropped by this three-output overload.
                DedicatedBearerID = "";
                UplinkTEID = "";
                DownlinkTEID = "";
                string LinkedDefaultBearerID = "";

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSDedicatedBearerActivateDetail::Access to the legacy queue");
                    GetDedicatedBearerActivateDetailsFromQ(m_LegacySubscriber, out DedicatedBearerID, out LinkedDefaultBearerID, out UplinkTEID, out DownlinkTEID);

                }
            }

            /// <summary>
            /// CommonResultQueue::GetDedicatedBearerActivateDetail
            /// 
            /// This method gets the LTE Dedicated Bearer Activation details from the legacy queue
            /// </summary>
            internal void GetDedicatedBearerActivateDetail(out string LinkedDefaultBearerID, out string DedicatedBearerID, out string UplinkTEID, out string DownlinkTEID)
            {
                // The caller receives the linked bearer as the first parameter. The subscriber
                // overload lists the dedicated id first, so the arguments are reordered in the
                // call.
                DedicatedBearerID = "";
                LinkedDefaultBearerID = "";
                UplinkTEID = "";
                DownlinkTEID = "";

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetEPSDedicatedBearerActivateDetail::Access to the legacy queue");
                    GetDedicatedBearerActivateDetailsFromQ(m_LegacySubscriber, out DedicatedBearerID, out LinkedDefaultBearerID, out UplinkTEID, out DownlinkTEID);

                }
            }

            /// <summary>
            /// Reads the GSM channel release entry. PCI comes from CellIndex and the trigger time
            /// from TimeStamp with a capital S.
            /// </summary>
            internal void GetResultGSM2LTEChannelReleaseDetailsFromQ(string resQSubscriber, out string PCI, out string Bandwidth, out string Earfcn, out string TriggerTimeStamp)
            {
                PCI = "";
                Bandwidth = "";
                Earfcn = "";
                TriggerTimeStamp = "";
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetResultGSM2LTEChannelReleaseDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_GSMChannelRelease, out resultData);
                DLSMain.InstrumentAPITrace("GetResultGSM2LTEChannelReleaseDetailsFromQ::Get PCI.. details");
                GetXMLElementValue(resultData.sXmlstring, "CellIndex", xmlPos, out PCI);
                GetXMLElementValue(resultData.sXmlstring, "BandWidth", xmlPos, out Bandwidth);
                GetXMLElementValue(resultData.sXmlstring, "EARFCN", xmlPos, out Earfcn);
                GetXMLElementValue(resultData.sXmlstring, "TimeStamp", xmlPos, out TriggerTimeStamp);
            }

            /// <summary>
            /// Get result from the LTE result queue GSM -> LTE fast return
            /// </summary>
            internal void GetGSM2LTEFastReturnCompleteDetailsFromQ(string resQSubscriber, out string timestamp, out bool IsPassed, out int TimeDelay)
            {
                // TimeDelay stays at 50 when the result has no DeltaTime element.
                timestamp = "";
                IsPassed = false;
                string passed = "";
                int xmlPos = 0;
                TimeDelay = 50;
                string timedelay;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetResultGSM2LTEChannelReleaseDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_GSMFastReturnComplete, out resultData);
                GetXMLElementValue(resultData.sXmlstring, "Timestamp", xmlPos, out timestamp);
                GetXMLElementValue(resultData.sXmlstring, "Passed", xmlPos, out passed);
                GetXMLElementValue(resultData.sXmlstring, "DeltaTime", xmlPos, out timedelay);
                // Passed is converted with Convert.ToBoolean. DeltaTime is optional, and the check
                // below keeps the default of 50 when it is absent.
                IsPassed = Convert.ToBoolean(passed);
                if (timedelay != null)
                {
                    TimeDelay = Convert.ToInt32(timedelay);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetTrackingAreaUpdateRequestDetail
            /// 
            /// This method gets the LTE Tracking Area Request details at default result queue position
            /// </summary>
            internal void GetTrackingAreaUpdateRequestDetail(string resQSubscriber, out string UERadioCapUpdateNeeded)
            {
                UERadioCapUpdateNeeded = "";
                DLSMain.InstrumentAPITrace("Result_LTETAURequest::Access to the legacy queue");
                int xmlPos = 0;
                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("Result_LTETAURequest::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_LTETAURequest, out resultData);
                DLSMain.InstrumentAPITrace("Result_LTETAURequest::Get success details");
                // The value is returned as text, with no boolean conversion applied.
                GetXMLElementValue(resultData.sXmlstring, "UERadioCapUpdateNeeded", xmlPos, out UERadioCapUpdateNeeded);
            }

            /// <summary>
            /// CommonResultQueue::GetIMSAuthenticationDetailsFromQ
            /// 
            /// This method gets the IMS Authentication details
            /// </summary>
            internal void GetIMSAuthenticationDetailsFromQ(string resQSubscriber, out string expectedResponse, out string receivedRespose)
            {
                //Output variables
                expectedResponse = null;
                receivedRespose = null;
                int xmlPos = 0;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetIMSAuthenticationDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_IMSAuthentication, out resultData);
                DLSMain.InstrumentAPITrace("GetIMSAuthenticationDetailsFromQ::Get details");
                // Both responses are returned as text from the entry at the cursor, with no
                // comparison made between them here.
                GetXMLElementValue(resultData.sXmlstring, "ExpectedResponse", xmlPos, out expectedResponse);
                GetXMLElementValue(resultData.sXmlstring, "ReceivedResponse", xmlPos, out receivedRespose);
            }

            /// <summary>
            /// CommonResultQueue::GetIMSAuthenticationDetailsFromQ
            /// 
            /// This method gets the IMS Authentication details at default result queue
            /// </summary>
            internal void GetIMSAuthenticationDetails(out string expectedResponse, out string receivedRespose)
            {
                //Output variables
                expectedResponse = null;
                receivedRespose = null;

                // The static lock is held while the legacy cursor's authentication entry is read.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetIMSAuthenticationDetails::Access to the legacy queue");
                    GetIMSAuthenticationDetailsFromQ(m_LegacySubscriber, out expectedResponse, out receivedRespose);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetIMSAuthenticationDetailsFromQ
            /// 
            /// This method gets the IMS Authentication details at specific position
            /// </summary>
            internal void GetIMSAuthenticationDetails(uint position, out string expectedResponse, out string receivedRespose)
            {
                //Output variables

                expectedResponse = null;
                receivedRespose = null;
                // The outputs stay null when the legacy queue is empty or the position is
                // rejected.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetIMSAuthenticationDetails::SetCurrentPosition", position.ToString());

                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetIMSAuthenticationDetailsFromQ(m_LegacySubscriber, out expectedResponse, out receivedRespose);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetIMSAuthenticationDetails");
                }
            }

            /// <summary>
            /// CommonResultQueue::GetDMFWaitEventDetailsFromQ
            /// 
            /// This method gets the LTE DMF wait event details
            /// </summary>
            internal void GetDMFWaitEventDetailsFromQ(string resQSubscriber, out int eventIndex, out int commandGen, out int currentCommandIndex, out int servNum)
            {
                //output variables
                eventIndex = 0;
                commandGen = 0;
                currentCommandIndex = 0;
                servNum = 0;
                int xmlPos = 0;
                String strRes = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetDMFWaitEventDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_IMSMsgFlowWaitEvent, out resultData);
                DLSMain.InstrumentAPITrace("GetDMFWaitEventDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "EventIndex", xmlPos, out strRes);
                // The values are parsed as Int16, so anything outside -32768 to 32767 throws
                // OverflowException even though the outputs are int. commandGen is read from
                // InstanceID.
                eventIndex = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "InstanceID", xmlPos, out strRes);
                commandGen = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "CurrentCommandIndex", xmlPos, out strRes);
                currentCommandIndex = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "ServerNum", xmlPos, out strRes);
                servNum = Convert.ToInt16(strRes);
            }

            /// <summary>
            /// CommonResultQueue::GetDMFWaitEventDetailsFromQ
            /// 
            /// This method gets the LTE DMF wait event details, default queue
            /// </summary>
            internal void GetDMFWaitEventDetails(ref int eventIndex, ref int commandGen, ref int currentCommandIndex)
            {
                // servNum receives the server number and is dropped.
                int servNum;

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetDMFWaitEventDetails::Access to the legacy queue");
                    // The ref parameters are passed on as out, so their incoming values are
                    // ignored and all three are overwritten.
                    GetDMFWaitEventDetailsFromQ(m_LegacySubscriber, out eventIndex, out commandGen, out currentCommandIndex, out servNum);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetDMFWaitEventDetailsFromQ
            /// 
            /// This method gets the LTE DMF wait event details
            /// </summary>
            internal void GetDMFWaitEventDetails(ref int eventIndex, ref int commandGen, ref int currentCommandIndex, ref int servNum)
            {
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetDMFWaitEventDetails::Access to the legacy queue");
                    GetDMFWaitEventDetailsFromQ(m_LegacySubscriber, out eventIndex, out commandGen, out currentCommandIndex, out servNum);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetDMFWaitEventDetailsFromQ
            /// 
            /// This method gets the LTE DMF wait event details at specific position
            /// </summary>
            internal void GetDMFWaitEventDetails(uint position, ref int eventIndex, ref int commandGen, ref int currentCommandIndex)
            {
                int servNum;

                // When the queue is empty or the position is rejected, the caller's ref values
                // stay as they were, because the out call never runs.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetDMFWaitEventDetails::SetCurrentPosition", position.ToString());

                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetDMFWaitEventDetailsFromQ(m_LegacySubscriber, out eventIndex, out commandGen, out currentCommandIndex, out servNum);
                    }
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }

            /// <summary>
            /// CommonResultQueue::GetDMFWaitEventDetailsFromQ
            /// 
            /// This method gets the LTE DMF wait event details at specific position
            /// </summary>
            internal void GetDMFWaitEventDetails(uint position, ref int eventIndex, ref int commandGen, ref int currentCommandIndex, ref int ServNum)
            {
                // Same as the three-value positioned reader, but the server number is also
                // returned through ServNum.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetDMFWaitEventDetails::SetCurrentPosition", position.ToString());

                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetDMFWaitEventDetailsFromQ(m_LegacySubscriber, out eventIndex, out commandGen, out currentCommandIndex, out ServNum);
                    }
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }

            /// <summary>
            /// direction is assigned only by the parse. A missing Direction element throws before
            /// any output is returned.
            /// </summary>
            internal void GetSIPMessageDetailsFromQ(string resQSubscriber, out int direction, out int instanceID, out int servNum, out string servAddr, out string clieAddr)
            {
                //Output variables

                instanceID = 0;
                servNum = 0;
                servAddr = null;
                clieAddr = null;
                int xmlPos = 0;
                String strRes = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Subscriber: " + resQSubscriber);

                // Reads a Result_CustomizedSIPMessageAvailable entry, not the ordinary SIP type
                // that the other SIP readers use.
                GetTestResult(resQSubscriber, ResultEnum.Result_CustomizedSIPMessageAvailable, out resultData);
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "Direction", xmlPos, out strRes);
                direction = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "InstanceID", xmlPos, out strRes);
                instanceID = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "ServerNum", xmlPos, out strRes);
                servNum = Convert.ToInt16(strRes);
                // The addresses are returned as stored text, with no parsing.
                GetXMLElementValue(resultData.sXmlstring, "ServerAddr", xmlPos, out servAddr);
                GetXMLElementValue(resultData.sXmlstring, "ClientAddr", xmlPos, out clieAddr);
            }

             //This function convert the ascii arrary to char array..This is to resolve the 65535 char limitation issue of WTS
            private void ConvertToBinary(string msgAsc, ref int Length, ref string msgBinary)
            {
                // A null input leaves Length and msgBinary as the caller passed them.
                if (msgAsc == null)
                {
                    DLSMain.InstrumentAPITrace("Ascii string of sip message is null");
                }
                else
                {
                    // Length is reset only on the non-null path, and ends up holding the decoded
                    // char count.
                    Length = 0;
                    // Output is capped at 102400 chars, which is 204800 hex digits. Longer input
                    // overruns the buffer and throws.
                    char[] buffer = new char[1024 * 100];
                    for (int i = 0; i < msgAsc.Length; i++)
                    {
                        // Each odd index closes a two-digit hex pair, so a trailing unpaired digit
                        // is ignored.
                        if (i % 2 == 1)
                        {
                            // Convert.ToUInt32 with base 16 throws FormatException on a non-hex
                            // pair. Each pair gives one char from 0 to 255, so a multi-byte UTF-8
                            // sequence in the hex comes out as several separate chars.
                            char temp = Convert.ToChar(Convert.ToUInt32(msgAsc.Substring(i - 1, 2), 16));
                            buffer[Length++] = temp;
                        }
                    }

                    // Only the filled part of the buffer becomes the string.
                    msgBinary = new string(buffer, 0, Length);
                }
            }

            /// <summary>
            /// The full SIP reader at the subscriber's cursor. It decodes MsgContent from hex into
            /// a char array and parses the header fields as Int16.
            /// </summary>
            internal void GetSIPMessageDetailsFromQ(string resQSubscriber, out string timeStamp, out int direction, out int instanceID, out int servNum, out int length, out char[] msgContent)
            {
                //outpu variables
                timeStamp = null;
                direction = 0;
                instanceID = 0;
                servNum = 0;
                length = 0;
                msgContent = null;
                int xmlPos = 0;
                String strRes = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_SIPMessageAvailable, out resultData);
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "Timestamp", xmlPos, out timeStamp);
                GetXMLElementValue(resultData.sXmlstring, "Direction", xmlPos, out strRes);
                direction = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "ServerNum", xmlPos, out strRes);
                servNum = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "InstanceID", xmlPos, out strRes);
                instanceID = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "Length", xmlPos, out strRes);
                // The parsed Length is overwritten by ConvertToBinary with the decoded char count,
                // unless MsgContent is missing.
                length = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "MsgContent", xmlPos, out strRes);
                string resultValue = "";
                ConvertToBinary(strRes, ref length, ref resultValue);
                // msgContent is always non-null here. It is an empty array when MsgContent is
                // missing.
                msgContent = resultValue.ToCharArray();

            }

            /// <summary>
            /// The reduced SIP reader returns direction, decoded length and content, and traces all
            /// three.
            /// </summary>
            internal void GetSIPMessageDetailsFromQ(string resQSubscriber, out int direction, out int length, out char[] msgContent)
            {
                //outpu variables
                direction = 0;
                length = 0;
                msgContent = null;
                int xmlPos = 0;
                String strRes = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Subscriber: " + resQSubscriber);

                GetTestResult(resQSubscriber, ResultEnum.Result_SIPMessageAvailable, out resultData);
                DLSMain.InstrumentAPITrace("GetSIPMessageDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "Direction", xmlPos, out strRes);
                direction = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "Length", xmlPos, out strRes);
                length = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "MsgContent", xmlPos, out strRes);
                string resultValue = "";
                ConvertToBinary(strRes, ref length, ref resultValue);
                msgContent = resultValue.ToCharArray();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetailsFromQ.Direction", direction);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetailsFromQ.Length", length);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetailsFromQ.MsgContent", msgContent);

            }

            /// <summary>
            /// CommonResultQueue::GetSIPMessageDetailsFromQ
            /// 
            /// This method gets the SIP message length and message content
            /// </summary>
            internal void GetSIPMessageDetails(ref int length, ref char[] msgContent)
            {
                // direction is dropped. length and msgContent are overwritten through out.
                int direction;

                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetSIPMessageDetails::Access to the legacy queue");
                    GetSIPMessageDetailsFromQ(m_LegacySubscriber, out direction, out length, out msgContent);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetSIPMessageDetailsFromQ, for regression test only
            /// 
            /// This method gets the SIP message direds, length and  content
            /// </summary>
            internal void GetSIPMessageDetails(ref int length, ref int direction, ref char[] msgContent)
            {
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetSIPMessageDetails::Access to the legacy queue");
                    GetSIPMessageDetailsFromQ(m_LegacySubscriber, out direction, out length, out msgContent);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetSIPMessageDetailsFromQ
            /// 
            /// This method gets the SIP message length, message content and etc.
            /// </summary>
            internal void GetSIPMessageDetails(ref int length, ref int direction, ref char[] msgContent, ref string TimeStamp, ref int InstanceID, ref int ServerNum)
            {
                // The static lock is held while the full SIP reader runs on the legacy cursor. Its
                // outputs are mapped onto this method's ref parameters.
                lock (m_LTEResultQ_Lock)
                {
                    DLSMain.InstrumentAPITrace("GetSIPMessageDetails::Access to the legacy queue");
                    GetSIPMessageDetailsFromQ(m_LegacySubscriber, out TimeStamp, out direction, out InstanceID, out ServerNum, out length, out msgContent);
                }
            }

            /// <summary>
            /// CommonResultQueue::GetSIPMessageDetailsFromQ
            /// 
            /// This method gets the SIP message length and message content at specific position
            /// </summary>
            internal void GetSIPMessageDetails(uint position, ref int length, ref char[] msgContent)
            {
                int direction;

                // Nothing is traced when the queue is empty, unlike the other positioned readers,
                // and the ref values stay unchanged.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetSIPMessageDetails::SetCurrentPosition", position.ToString());
                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetSIPMessageDetailsFromQ(m_LegacySubscriber, out direction, out length, out msgContent);
                    }
                }
            }

            /// <summary>
            /// CommonResultQueue::GetSIPMessageDetailsFromQ, for regression test only
            /// 
            /// This method gets the SIP message length and message content at specific position
            /// </summary>
            internal void GetSIPMessageDetails(uint position, ref int length, ref int direction, ref char[] msgContent)
            {
                // Same as the two-value positioned reader, but it also returns direction. The
                // caller's ref values are untouched when the queue is empty or the position is
                // rejected.
                if (ResultQueueNotEmpty(m_LegacySubscriber))
                {
                    DLSMain.InstrumentAPITrace("GetSIPMessageDetails::SetCurrentPosition", position.ToString());
                    lock (m_LTEResultQ_Lock)
                    {
                        bool retValue = true;
                        retValue = SetCurrentPositionInResultQ(position);

                        if (retValue)
                            GetSIPMessageDetailsFromQ(m_LegacySubscriber, out direction, out length, out msgContent);
                    }
                }
            }

            /// <summary>
            /// XCAP content is returned as stored, without hex decoding. Direction and Length are
            /// parsed as Int16.
            /// </summary>
            internal void GetXCAPMessageDetailsFromQ(string resQSubscriber, out string timeStamp, out int direction, out int length, out string msgContent)
            {
                //outpu variables
                timeStamp = "";
                direction = 0;
                length = 0;
                msgContent = "";
                int xmlPos = 0;
                String strRes = null;

                CommonResultQueue.ResultQueueData resultData = new CommonResultQueue.ResultQueueData();
                DLSMain.InstrumentAPITrace("GetXCAPMessageDetailsFromQ::Subscriber: " + resQSubscriber);

                // No hex decoding is applied to XCAP entries, which matches how SaveVoLTEMessages
                // writes them.
                GetTestResult(resQSubscriber, ResultEnum.Result_XCAPMessageAvailable, out resultData);
                DLSMain.InstrumentAPITrace("GetXCAPMessageDetailsFromQ::Get details");
                GetXMLElementValue(resultData.sXmlstring, "Timestamp", xmlPos, out timeStamp);
                GetXMLElementValue(resultData.sXmlstring, "Direction", xmlPos, out strRes);
                direction = Convert.ToInt16(strRes);
                GetXMLElementValue(resultData.sXmlstring, "Length", xmlPos, out strRes);
                length = Convert.ToInt16(strRes);
                // length is the stored Length element and is not checked against the content's
                // actual size.
                GetXMLElementValue(resultData.sXmlstring, "MsgContent", xmlPos, out msgContent);

            }

            #endregion

            /// <summary>
            /// The RRCState element is parsed by member name. Renaming a member breaks the parsing
            /// of results that use the old name.
            /// </summary>
            public enum RRCStateEnum: int
            {
                RRCState_Idle = 0,
                RRCState_Connected = 1
            }

            public enum PDNTypeEnum: int
            {
                IPv4 = 0,
                IPv6 = 1,
                IPv4v6 = 2
            }

            /// <summary>
            /// The values must match the AttachType names in the result XML, because they are
            /// parsed with Enum.Parse.
            /// </summary>
            public enum AttachTypeEnum: int
            {
                EPSAttachType_Undefined = -1,
                EPSAttachType_EPSAttach = 1,
                EPSAttachType_CombinedEPSIMSIAttach = 2,
                PDNConnectionRequestType_Unused = 3,
                PDNConnectionRequestType_Emergency = 4,
            }

            /// <summary>
            /// Parsed by member name from RequestType elements. Undefined, -1, is the default
            /// callers see when nothing is read.
            /// </summary>
            public enum PDNConnRequestTypeEnum: int
            {
                PDNConnectionRequestType_Undefined = -1,
                PDNConnectionRequestType_InitialRequest = 1,
                PDNConnectionRequestType_Handover = 2,
                PDNConnectionRequestType_Unused = 3,
                PDNConnectionRequestType_Emergency = 4
            }

            /// <summary>
            /// Parsed by member name from FailureReason in attach failure results. None, 0, is what
            /// callers see when the legacy queue is empty or the position is rejected.
            /// </summary>
            public enum AttachFailureEnum: int
            {
                EPSAttachFailure_None = 0,
                EPSAttachFailure_Unknown = 1,
                EPSAttachFailure_Timeout = 2,
                EPSAttachFailure_AttachTimeoutError = 3,
                EPSAttachFailure_AuthenticationTimeoutError = 4,
                EPSAttachFailure_SecurityTimeoutError = 5,
                EPSAttachFailure_IdentityTimeoutError = 6,
                EPSAttachFailure_AuthenticationFailure = 7,
                EPSAttachFailure_SecurityModeReject = 8,
                EPSAttachFailure_AttachReject = 9,
                EPSAttachFailure_NoResponse = 10
            }
            /// <summary>
            /// Parsed from FailureReason in authentication results. Enum.Parse with no ignoreCase
            /// argument is case-sensitive, so member names must match the XML text exactly.
            /// </summary>
            public enum AuthenticationFailureEnum: int
            {
                EPSAuthenticationFailure_None = 0,
                EPSAuthenticationFailure_LowerLayerFailure = 1,
                EPSAuthenticationFailure_Timeout = 2,
                EPSAuthenticationFailure_NetworkCheckFail = 3,
                EPSAuthenticationFailure_MACFailure = 4,
                EPSAuthenticationFailure_NonEPSAuthentication = 5,
                EPSAuthenticationFailure_SynchFailure = 6,
                EPSAuthenticationFailure_Other = 7,
            }
    }
}
