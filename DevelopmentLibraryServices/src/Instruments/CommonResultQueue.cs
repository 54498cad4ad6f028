/*
 * Keeps a separate bounded list of result records for each named subscriber, and copies each
 * enqueued record to every subscriber that is enabled and configured for its result type.
 * Subscribers are created by Enable, given their accepted types by StartLogging, paused by
 * StopLogging and dropped by Disable, and all queues live in one Hashtable keyed by subscriber
 * name. Besides first-in reading through Dequeue and Peek, each queue has a cursor: the Find
 * methods move it to a matching record, and GetTestResult and the out overloads read from it.
 * Enqueue, Dequeue and the add, remove, clear and logging switches wait on a one-slot semaphore
 * around their changes. A static event is signalled when a record reaches the queue named
 * MeasurementEventHandling, and a set of XML helpers parses a record's text to count elements and
 * pull out values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace DevelopmentLibraryServices.Instruments
{
    public class CommonResultQueue
    {

        /// <summary>
        /// Static, so one event is shared by every instance of this class. Because it auto-resets,
        /// each Set in Enqueue releases one waiting thread and then closes again.
        /// </summary>
        [NonSerialized]
        public static System.Threading.AutoResetEvent m_LTEevent = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// Replacing the event through this setter changes it for all instances, including any
        /// queue that is already signalling it.
        /// </summary>
        public static System.Threading.AutoResetEvent LTEevent
        {
            get { return m_LTEevent; }
            set { m_LTEevent = value; }
        }


        /// <summary>
        /// One result record: the type tag drives routing in Enqueue and matching in the cursor
        /// searches, and the XML text is what the XML helpers parse.
        /// </summary>
        public class ResultQueueData
        {
            public ResultEnum eResultType;
            public string sXmlstring;
        }

        protected class ResultQueue
        {
            public List<ResultQueueData> queueInstance;
            public bool isEnabled;
            public List<ResultEnum> lResultType;
            /// <summary>
            /// Cursor into queueInstance used by the Find methods and GetTestResult. A value of -1
            /// means "not set"; Enqueue shifts it down when it trims old entries.
            /// </summary>
            public int iCurrentPosition;

            public ResultQueue()
            {
                // The capacity is only a preallocation; the size limit itself is enforced by the
                // trimming in Enqueue.
                queueInstance = new List<ResultQueueData>(MAX_QUEUE_SIZE);
                lResultType = new List<ResultEnum>();
                iCurrentPosition = -1;
                isEnabled = false;
            }
        }

        /// <summary>
        /// Enqueue trims a queue once it holds 1450 (1500 - 50) records, removing the oldest 750
        /// (1500 / 2).
        /// </summary>
        private const int MAX_QUEUE_SIZE = 1500;
        /// <summary>
        /// Maps a subscriber name to its ResultQueue. The Hashtable indexer returns null for a
        /// missing key, so the casts followed by field access throughout this class throw
        /// NullReferenceException unless existence has been checked first.
        /// </summary>
        protected Hashtable m_Queues = new Hashtable();


        public Semaphore qSem;

        public CommonResultQueue()
        {

            // Initial and maximum count of 1 makes this a mutual-exclusion lock. It is not
            // reentrant, so code that already holds it must call only helpers that do not wait on
            // it; Enqueue and Dequeue keep to this.
            qSem = new Semaphore(1, 1);
            Initialize();
        }

        /// <summary>
        /// Holds the type that ResultTypeMatches compares against. Each Find method sets it
        /// immediately before its FindIndex or FindLastIndex call.
        /// </summary>
        private ResultEnum mResultTypeCheck;
        internal void Initialize()
        {
            // Empties or recreates the table, so every subscriber, along with its records, types
            // and cursor, is discarded.
            DLSMain.InstrumentAPITrace( "CommonResultQueue (Initialize): (Re)Initialize all event Queue.");
            if (m_Queues == null)
            {
                m_Queues = new Hashtable();
            }
            else
            {
                m_Queues.Clear();
            }
        }


        internal void Cleanup()
        {
            // After this, m_Queues is null and most members would dereference it. Initialize must
            // run again before the queue is used.
            if (m_Queues != null)
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (Cleanup): Cleanup all event Queue.");
                ClearQueueForAllSubscribers();
                m_Queues = null;
            }
        }

        #region Enableness Utility
        /// <summary>
        /// Check whether the subscriber exists and enables
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal bool SubscriberEnable(string Subscriber)
        {
            bool bReturnValue = false;
            // Precondition: the subscriber must exist, because a missing key yields null here.
            // SubscriberExistAndEnable performs that check first.
            if (((ResultQueue)m_Queues[Subscriber]).isEnabled)
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }

        /// <summary>
        /// Check whether the subscriber exists
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal bool SubscriberExists(string Subscriber)
        {
            bool bReturnValue = false;
            if (m_Queues.ContainsKey(Subscriber))
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }

        /// <summary>
        /// Check whether the subscriber exists and enables
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal bool SubscriberExistAndEnable(string Subscriber)
        {
            if (!SubscriberExists(Subscriber))
            {
                return false;
            }
            if (!SubscriberEnable(Subscriber))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check whether the result type fit in the configed result type
        /// </summary>
        /// <param name="inputResult"></param>
        /// <returns></returns>
        internal bool ResultTypeMatches(ResultQueueData inputResult)
        {
            // Used as the Predicate for FindIndex and FindLastIndex. A Predicate takes only the
            // element, so the target type comes in through mResultTypeCheck instead of through a
            // parameter.
            bool bReturnValue = false;
            if (inputResult.eResultType == mResultTypeCheck)
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }

        /// <summary>
        /// Check whether the result type equals configed result type
        /// </summary>
        /// <param name="inputResult"></param>
        /// <returns></returns>
        internal bool ResultTypeConfiged(string Subscriber, ResultEnum inputType)
        {
            bool bReturnValue = false;

            if (!SubscriberExists(Subscriber))
            {
                DLSLogging.Trace("Warning:Did not exist subscriber: "+Subscriber);
                return bReturnValue;
            }

            // This list stays empty until StartLogging supplies one, so a freshly enabled
            // subscriber has no configured types.
            if (((ResultQueue)m_Queues[Subscriber]).lResultType.Contains(inputType))
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }

        /// <summary>
        /// Check whether the result queue has content
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal bool ResultQueueNotEmpty(string Subscriber)
        {
            bool bReturnValue = false;
            // Same precondition as SubscriberEnable: callers check SubscriberExists first.
            if (((ResultQueue)m_Queues[Subscriber]).queueInstance.Count != 0)
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }


        /// <summary>
        /// Check whether the position is in the Q size
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        internal bool ConfigedPositionInRange(string Subscriber, uint position)
        {
            bool bReturnValue = false;
            // The int count and the uint position are both promoted to long for the comparison. An
            // empty queue gives -1 >= position, which is false, and a count of 3 accepts positions
            // 0 through 2.
            if ((((ResultQueue)m_Queues[Subscriber]).queueInstance.Count - 1 >= position) &&
                (0 <= position))
            {
                bReturnValue = true;
            }
            return bReturnValue;
        }

        #endregion

        #region Utility for handing Xmlstring
        internal bool CountXMLElement(string testResultAsXML, string elementName, out int elementCnt)
        {
            if (testResultAsXML==null)
            {
                // A null input reports a count of -1 with a false result. Callers test the count
                // rather than the return value.
                DLSMain.InstrumentAPITrace("The Result XML file is null!");
                elementCnt = -1;
                return false;
            }
            // XElement.Parse throws on malformed text. Descendants matches the name at any depth
            // below the root, but not the root element itself.
            XElement RootElement = XElement.Parse(testResultAsXML);

            var Element = from pElement in RootElement.Descendants(elementName)
                          where pElement != null
                          select pElement;

            elementCnt = Element.Count();
            return true;
        }

        internal bool GetXMLElementValue(string testResultAsXML, string elementName, int elementPos, out string elementValue)
        {
            DLSMain.InstrumentAPITrace("Get " + elementName.ToString() + " from DLS Result Queue");
            int elementCnt = -1;
            // The return value is ignored; a null input leaves the count at -1, and the check
            // below turns that into a false result.
            CountXMLElement(testResultAsXML, elementName, out elementCnt);
            if (0 >= elementCnt)
           {
               elementValue = null;
               DLSMain.InstrumentAPITrace("The element is not in the Result file!"); 
               return false;
            }
            // Valid positions are 0 to count - 1. For example, with 3 matching elements,
            // elementPos 3 is rejected.
            if ((elementCnt <= elementPos) || (0 > elementPos))
           {
               elementValue = null;
               DLSMain.InstrumentAPITrace("The element position is out of range!");
               return false;
            }

           XElement RootElement = XElement.Parse(testResultAsXML);
           var Element = from pElement in RootElement.Descendants(elementName)
                          where pElement != null
                          select pElement;
            // IsEmpty is true only for a self-closing element such as <Status/>, which is reported
            // as a failure. <Status></Status> is not IsEmpty; it has no children and an empty
            // Value, so it returns null with true.
            if (!Element.ElementAt(elementPos).IsEmpty)
            {
                if (Element.ElementAt(elementPos).Value == "")
                {
                    if (Element.ElementAt(elementPos).HasElements == false)
                    {
                        elementValue = null;
                        DLSMain.InstrumentAPITrace("Result Queue did not return any value of " + elementName);
                        return true;
                    }
                    else
                    {
                        // Value joins the text of all descendants, so this branch is reached only
                        // when the children hold no text. For <Status><Pass/></Status>, it returns
                        // the first child's name, "Pass".
                        elementValue = Element.ElementAt(elementPos).Elements().ElementAt(0).Name.ToString();
                    }
                }
                else
                {
                    // For an element with children that contain text, this is all of their text
                    // concatenated, not only the element's own text.
                    elementValue = Element.ElementAt(elementPos).Value;
                }
                DLSMain.InstrumentAPITrace("Retrieve value:" + elementValue);
                return true;
            }
            else
            {
                DLSMain.InstrumentAPITrace("The element content is empty!"); 
                elementValue = null;
                return false;
            }
        }

        internal bool GetXMLElementListValue(string testResultAsXML, string elementName, int elementPos, ref string[] elementValueList)
        {
            DLSMain.InstrumentAPITrace("Get " + elementName.ToString() + " from DLS Result Queue");
            int elementCnt = -1;
            CountXMLElement(testResultAsXML, elementName, out elementCnt);
            if (0 >= elementCnt)
            {
                DLSMain.InstrumentAPITrace("The element is not in the Result file!");
                return false;
            }
            // Fails only when the element is absent or elementPos is negative or larger than the
            // count.
            if ((elementCnt < elementPos) || (0 > elementPos))
            {
                DLSMain.InstrumentAPITrace("The element position is out of range!");
                return false;
            }


            XElement RootElement = XElement.Parse(testResultAsXML);
            var Element = from pElement in RootElement.Descendants(elementName)
                          where pElement != null
                          select pElement;
            return true;
        }

        internal bool GetSubXMLElementList(string testResultAsXML, string elementName, ref string[] elementValueList)
        {
            DLSMain.InstrumentAPITrace("Get " + elementName.ToString() + " from DLS Result Queue");
            int elementCnt = -1;
            CountXMLElement(testResultAsXML, elementName, out elementCnt);
            if (0 >= elementCnt)
            {
                DLSMain.InstrumentAPITrace("The element is not in the Result file!");
                return false;
            }
            XElement RootElement = XElement.Parse(testResultAsXML);
            var Element = from pElement in RootElement.Descendants(elementName)
                          where pElement != null
                          select pElement;
            // Precondition: the caller's array must have at least elementCnt slots, or the
            // assignment throws IndexOutOfRangeException.
            for (int i = 0; i < elementCnt; i++)
            {
                // ToString gives each matching element's full XML markup, tags included, rather
                // than its text value.
                elementValueList[i] = Element.ElementAt(i).ToString();
            }
            return true;
        }
        #endregion
        
        internal int SubscriberCount()
        {
            if (m_Queues != null)
            {
                // Counts subscribers whether or not they are enabled. The -1 branch is taken only
                // after Cleanup.
                return m_Queues.Keys.Count;
            }
            else
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (SubscriberCount): Result Q non-exist.");
                return -1;
            }
        }

        internal virtual void Enable(string Subscriber)
        {
            if (SubscriberExists(Subscriber))
            {
                // Re-enabling an existing subscriber keeps its records, configured types and
                // cursor.
                DLSMain.InstrumentAPITrace("CommonResultQueue (Enable): Already have the Subscriber:" + Subscriber);
                ((ResultQueue)m_Queues[Subscriber]).isEnabled = true;
            }
            else
            {
                // The new queue is enabled but has an empty type list, so Enqueue delivers nothing
                // to it until StartLogging sets its types.
                ResultQueue newResultQueue = new ResultQueue();
                newResultQueue.isEnabled = true;
                qSem.WaitOne();
                m_Queues.Add(Subscriber, newResultQueue);
                qSem.Release();
            }
        }

        internal virtual void Disable(string Subscriber)
        {
            // Removes the subscriber and all its stored records. StopLogging, by contrast, only
            // pauses delivery.
            if (SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (Disable): Disable Subscriber: " + Subscriber);
                qSem.WaitOne();
                m_Queues.Remove(Subscriber);
                qSem.Release();
            }
            else
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (Disable): Error. Not exist or enable Subscriber: " + Subscriber);
            }
        }

        internal virtual void StartLogging(string Subscriber, List<ResultEnum> lLogResultType)
        {
            DLSMain.InstrumentAPITrace("CommonResultQueue (StartLogging): StartLogging for Subscriber: " + Subscriber);
            // Has no effect for an unknown subscriber, so Enable has to come first.
            if (m_Queues.ContainsKey(Subscriber))
            {
                qSem.WaitOne();
                ((ResultQueue)m_Queues[Subscriber]).isEnabled = true;
                ((ResultQueue)m_Queues[Subscriber]).lResultType = lLogResultType;
                qSem.Release();
            }
        }

        internal virtual void StopLogging(string Subscriber)
        {
            // Keeps the records and the cursor; Enqueue simply skips a disabled subscriber until
            // StartLogging or Enable turns it back on.
            if (m_Queues.ContainsKey(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (StopLogging): StopLogging for Subscriber: " + Subscriber);
                qSem.WaitOne();
                ((ResultQueue)m_Queues[Subscriber]).isEnabled = false;
                qSem.Release();
            }
        }

        internal virtual int Count(string Subscriber)
        {
            // Returns -1 for an unknown subscriber and 0 for an existing empty queue. Dequeue and
            // Peek test for > 0, so both cases give them null.
            int returnValue = -1;
            if (SubscriberExists(Subscriber))
            {
                returnValue = ((ResultQueue)m_Queues[Subscriber]).queueInstance.Count;
                DLSMain.InstrumentAPITrace("CommonResultQueue (Count):: Subscriber: " + Subscriber+
                    ":: Count: "+returnValue);
            }

            return returnValue;
        }


        internal virtual void ClearQueueForAllSubscribers()
        {
            // Removes every subscriber entry, not just their records, so each one must be enabled
            // again.
            qSem.WaitOne();
            m_Queues.Clear();
            qSem.Release();
        }



        /// <summary>
        /// Clear result queue for the configued Subscriber
        /// </summary>
        /// <param name="Subscriber"></param>
        internal virtual void Clear(string Subscriber)
        {
            if (SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (Clear): Clean queue data for Subscriber: " + Subscriber);
                // The cursor goes back to -1 (not set) together with the records.
                qSem.WaitOne();
                ((ResultQueue)m_Queues[Subscriber]).queueInstance.Clear();
                ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = -1;
                qSem.Release();
            }
            else
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (Clear): Error. Not exist" + Subscriber);
            }
        }
        /// <summary>
        /// Get and Erase the first data from iCurrentIteratorResultQ
        /// Pop the first data from the queue
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal ResultQueueData Dequeue(string Subscriber)
        {
            ResultQueueData returnData = null;
            // The semaphore is held across both the count check and the removal. Count does not
            // wait on qSem, so calling it here cannot deadlock.
            qSem.WaitOne();
            if (Count(Subscriber) > 0)
            {
                // Removing index 0 shifts every record down by one while iCurrentPosition is left
                // as it is, so the cursor then refers to the record that followed the one it
                // pointed at.
                returnData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt(0);
                ((ResultQueue)m_Queues[Subscriber]).queueInstance.RemoveAt(0);
            }
            qSem.Release();
            return returnData;
        }

        /// <summary>
        /// Get the first data from the queue
        /// Remind that it will not remove the data after get this
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        internal ResultQueueData Peek(string Subscriber)
        {
            ResultQueueData returnData = null;
            // Returns null for an unknown or empty subscriber; the record stays in the queue.
            if (Count(Subscriber) > 0)
            {
                returnData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt(0);
            }
            return returnData;
        }


        /// <summary>
        /// Inserts an object at the end of the queue. 
        /// Erases oldest entry from queue if maximuim retention space is reached. 
        /// Copy to all enabled subscriber queues
        /// </summary>
        /// <param name="inputdata"></param>
        internal void Enqueue(ResultQueueData inputdata)
        {
            // The whole fan-out runs under the semaphore, so Enable, Disable and the other locked
            // calls cannot change the table while Keys is being enumerated.
            qSem.WaitOne();
            foreach (string subscriber in m_Queues.Keys)
            {
                // Each key comes from Keys, so the existence part always holds; this check skips
                // subscribers that are stopped.
                if (!SubscriberExistAndEnable(subscriber))
                {
                    continue;
                }

                DLSLogging.Trace("CommonResultQueue (Enqueue): Subscriber "+subscriber+ " is enabled");

                // Only subscribers whose StartLogging list contains the record's type receive it.
                if (!ResultTypeConfiged(subscriber, inputdata.eResultType))
                {
                    continue;
                }

                DLSLogging.Trace("CommonResultQueue (Enqueue): The result type has been configured: " + inputdata.eResultType);
                // Example: at 1450 records with the cursor at 1000, the oldest 750 are removed,
                // leaving 700, and the cursor moves to 250. A cursor at 300 would give -450, which
                // is clamped to -1 (not set).
                if (((ResultQueue)m_Queues[subscriber]).queueInstance.Count >= MAX_QUEUE_SIZE - 50)
                {
                    DLSMain.InstrumentAPITrace("CommonResultQueue (Enqueue): Clear half number of data");
                    ((ResultQueue)m_Queues[subscriber]).queueInstance.RemoveRange(0, MAX_QUEUE_SIZE / 2);
                    ((ResultQueue)m_Queues[subscriber]).iCurrentPosition = Math.Max(-1, ((ResultQueue)m_Queues[subscriber]).iCurrentPosition - MAX_QUEUE_SIZE / 2);
                }

                ((ResultQueue)m_Queues[subscriber]).queueInstance.Add(inputdata);
                DLSMain.InstrumentAPITrace("CommonResultQueue (Enqueue): Add data to the queue.");

                // An exact, case-sensitive name match. The event is set only after the record is
                // added, so a woken waiter can already read it.
                if (subscriber == "MeasurementEventHandling")
                {
                    LTEevent.Set();
                }

            }
            qSem.Release();
        }

        internal void CopyToArray(string Subscriber, out object[] dataArray)
        {
            // Precondition: the subscriber exists. The array is a snapshot of the record
            // references, typed as object.
            dataArray = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ToArray();
        }

        internal bool SetCurrentPositionInResultQ(string Subscriber, uint PosInQueue)
        {
            // Setting the cursor does not take the semaphore.
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (SetCurrentPostionInResultQ): Subscriber doesn't exist ");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (SetCurrentPostionInResultQ): ResultQ is empty ");
                return false;
            }
            if (!ConfigedPositionInRange(Subscriber, PosInQueue))
            {
                // For example, with 3 records, the message reports the range 0 to 2.
                DLSMain.InstrumentAPITrace("CommonResultQueue (SetCurrentPostionInResultQ): The valid position is from 0 to " + (Count(Subscriber) - 1));
                return false;
            }
            ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = (int)PosInQueue;
            
            return true;
        }

        internal bool GetCurrentPositionInResultQ(string Subscriber, out uint PosInQueue)
        {
            PosInQueue = 0;
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (SetCurrentPostionInResultQ): Subscriber doesn't exist ");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (SetCurrentPostionInResultQ): ResultQ is empty ");
                return false;
            }
            // A cursor of -1 means no position has been set since creation, Clear, a failed trim
            // or a failed search.
            if (((ResultQueue)m_Queues[Subscriber]).iCurrentPosition < 0)
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (GetCurrentPostionInResultQ): Position is not set ");
                return false;
            }
            // iCurrentPosition is cast to uint once it is known to be set.
            PosInQueue = (uint)((ResultQueue)m_Queues[Subscriber]).iCurrentPosition;

            return true;
        }

        /// <summary>
        /// Find resultEnum with requested subscriber from the first
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <returns></returns>
        internal virtual bool FindFirstResultFromQ(string Subscriber, ResultEnum resultEnum)
        {
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Error. Subscriber doesn't exist");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Error. Result queue is empty");
                return false;
            }
            if (!ResultTypeConfiged(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Error. Result type is not configured");
                return false;
            }
            // Must be set before the search, because ResultTypeMatches reads it.
            mResultTypeCheck = resultEnum;
            // Searches from the oldest record; the index is counted from the current head of the
            // list.
            int resultPos = ((ResultQueue)m_Queues[Subscriber]).queueInstance.FindIndex(ResultTypeMatches);


            if (resultPos == -1)
            {
                // When nothing matches, the cursor goes to 0 rather than -1, so GetTestResult will
                // then read the head record.
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Not found. Set position to 0");
                ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = 0;
                return false;
            }
            DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Result found. Set position to " + resultPos);
            ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = resultPos;
            return true;
        }

        /// <summary>
        /// Find resultEnum with requested subscriber and return the found one
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        internal virtual bool FindFirstResultFromQ(string Subscriber, ResultEnum resultEnum, out ResultQueueData outputData)
        {
            uint Pos = 0;
            // On success the cursor holds a non-negative index, so GetCurrentPositionInResultQ
            // succeeds and Pos is the found record.
            if (FindFirstResultFromQ(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindFirstResultFromQ): Result found. Fetch the data");
                GetCurrentPositionInResultQ(Subscriber, out Pos);
                outputData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt((int)Pos);
                return true;
            }
            outputData = null;
            return false;
        }

       

        /// <summary>
        /// Find resultEnum with requested subscriber from the last
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <returns></returns>
        internal virtual bool FindLastResultFromQ(string Subscriber, ResultEnum resultEnum)
        {
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindLastResultFromQ): Error. Subscriber doesn't exist");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindLastResultFromQ): Error. Result queue is empty");
                return false;
            }
            if (!ResultTypeConfiged(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindLastResultFromQ): Error. Result type is not configured");
                return false;
            }
            mResultTypeCheck = resultEnum;

            // Searches backward from the newest record, so a match here is the most recent record
            // of that type.
            int resultPos = ((ResultQueue)m_Queues[Subscriber]).queueInstance.FindLastIndex(ResultTypeMatches);


            if (resultPos == -1)
            {
                // As in FindFirstResultFromQ, a miss leaves the cursor at 0.
                DLSMain.InstrumentAPITrace( "CommonResultQueue (FindLastResultFromQ): Not found. Set position to 0");
                ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = 0;
                return false;
            }
            DLSMain.InstrumentAPITrace( "CommonResultQueue (FindLastResultFromQ): Result found. Set position to ", resultPos);
            ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = resultPos;
            return true;
        }


        /// <summary>
        /// Find resultEnum with requested subscriber and return the found one
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        internal virtual bool FindLastResultFromQ(string Subscriber, ResultEnum resultEnum, out ResultQueueData outputData)
        {
            uint Pos = 0;
            // Same flow as the FindFirstResultFromQ overload, using the newest match.
            if (FindLastResultFromQ(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (FindLastResultFromQ): Result found. Fetch the data");
                GetCurrentPositionInResultQ(Subscriber, out Pos);
                outputData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt((int)Pos);
                return true;
            }
            outputData = null;
            return false;
        }


        /// <summary>
        /// Find resultEnum with requested subscriber from the Next of current position
        /// In fact, this has to limit to end of Queue for countResultType items
        /// Available when countResultType>=1
        /// Will return error when reaching: the end of Queue, not found
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <returns></returns>
        internal virtual bool FindNextResultFromQ(string Subscriber, ResultEnum resultEnum)
        {
            // The cursor is read before the existence check and treated as -1 for a missing
            // subscriber. An unset cursor (-1) makes the search start at index 0.
            int curPos = SubscriberExists(Subscriber) ? ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition : -1;

            DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ).tmpCurPos:" + curPos.ToString() );
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ): Error. Subscriber doesn't exist");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ): Error. Result queue is empty");
                return false;
            }
            if (!ResultTypeConfiged(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ): Error. Result type is not configured");
                return false;
            }
            // Example: with 5 records and the cursor at 4, 4 + 1 >= 5, so there is nothing after
            // it and the call fails.
            if (curPos + 1 >= ((ResultQueue)m_Queues[Subscriber]).queueInstance.Count)
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ)m_Queues[Subscriber]).queueInstance.Count:" 
                    + ((ResultQueue)m_Queues[Subscriber]).queueInstance.Count);
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ): Error. Current position is last one, can't support next finding");
                return false;
            }

            mResultTypeCheck = resultEnum;
            // Searches forward from the record just after the cursor through to the end.
            int resultPos = ((ResultQueue)m_Queues[Subscriber]).queueInstance.FindIndex(curPos+ 1, ResultTypeMatches);

            if (resultPos == -1)
            {
                // A miss leaves the cursor where it was.
                DLSMain.InstrumentAPITrace( "CommonResultQueue (FindNextResultFromQ): Not found. Set position back to last used position:" + curPos);
                ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = curPos;
                return false;
            }
            DLSMain.InstrumentAPITrace( "CommonResultQueue (FindNextResultFromQ): Result found. Set position to " + resultPos);
            ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = resultPos;
            return true;
        }

        /// <summary>
        /// Find resultEnum with requested subscriber and return the found one
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        internal virtual bool FindNextResultFromQ(string Subscriber, ResultEnum resultEnum, out ResultQueueData outputData)
        {
            uint Pos = 0;
            // Same flow as the FindFirstResultFromQ overload, using the next match after the
            // cursor.
            if (FindNextResultFromQ(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindNextResultFromQ): Result found. Fetch the data");
                GetCurrentPositionInResultQ(Subscriber, out Pos);
                outputData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt((int)Pos);
                return true;
            }
            outputData = null;
            return false;
        }


        /// <summary>
        /// Find resultEnum with requested subscriber from the Previous of current position
        /// In fact, this has to limit to the start of Queue
        /// Available when there exist more than 1 resultEnum message in whole queue
        /// Will return error when reaching: the head of Queue, not found
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <returns></returns>
        internal virtual bool FindPreviousResultFromQ(string Subscriber, ResultEnum resultEnum)
        {
            // The cursor is read before the checks, as in FindNextResultFromQ.
            int curPos = SubscriberExists(Subscriber) ? ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition : -1;
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindPreviousResultFromQ): Error. Subscriber doesn't exist");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindPreviousResultFromQ): Error. Result queue is empty");
                return false;
            }
            if (!ResultTypeConfiged(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindPreviousResultFromQ): Error. Result type is not configured");
                return false;
            }
            // Covers both an unset cursor (-1) and a cursor already at the head (0).
            if (curPos <= 0)
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (FindPreviousResultFromQ): Error. Current position is first one, can't support previous finding");
                return false;
            }

            mResultTypeCheck = resultEnum;
            // This FindLastIndex overload scans backward from curPos - 1 to index 0. For example,
            // a cursor at 5 checks indices 4, 3, 2, 1 and 0 in that order.
            int resultPos = ((ResultQueue)m_Queues[Subscriber]).queueInstance.FindLastIndex(curPos - 1, ResultTypeMatches);
            if (resultPos == -1)
            {
                // A miss leaves the cursor where it was.
                DLSMain.InstrumentAPITrace( "CommonResultQueue (FindPreviousResultFromQ): Not found. Set position back to last used position:" + curPos);
                ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = curPos;
                return false;
            }
            DLSMain.InstrumentAPITrace( "CommonResultQueue (FindPreviousResultFromQ): Result found. Set position to " + resultPos);
            ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition = resultPos;
            return true;
        }

        /// <summary>
        /// Find resultEnum with requested subscriber and return the found one
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        internal virtual bool FindPreviousResultFromQ(string Subscriber, ResultEnum resultEnum, out ResultQueueData outputData)
        {
            uint Pos = 0;
            // Same flow as the FindFirstResultFromQ overload, using the nearest earlier match.
            if (FindPreviousResultFromQ(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (FindPreviousResultFromQ): Result found. Fetch the data");
                GetCurrentPositionInResultQ(Subscriber, out Pos);
                outputData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt((int)Pos);
                return true;
            }
            outputData = null;
            return false;
        }

        /// <summary>
        /// To get result from result queue : per subscriber; per result type
        /// Make sure that, 
        /// 1) the configured result type is different with each other
        /// 2) defined "current position" as the first input in constructor
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <param name="resultEnum"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        internal virtual bool GetTestResult(string Subscriber, ResultEnum resultEnum, out ResultQueueData outputData)
        {
            // The cursor is read before the checks, as in the Find methods.
            int curPos = SubscriberExists(Subscriber) ? ((ResultQueue)m_Queues[Subscriber]).iCurrentPosition : -1;

            outputData = null;

            DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Entering :: Subscriber:" + Subscriber);
            if (!SubscriberExists(Subscriber))
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Error. Subscriber doesn't exist");
                return false;
            }
            if (!ResultQueueNotEmpty(Subscriber))
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Error. Result queue is empty");
                return false;
            }
            if (!ResultTypeConfiged(Subscriber, resultEnum))
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Error. Result type is not configured");
                return false;
            }
            
            // Needed because the cursor can fall outside the list: it stays -1 until a search or
            // SetCurrentPositionInResultQ sets it, and Dequeue shrinks the list without moving it.
            if (curPos < 0 || curPos >= ((ResultQueue)m_Queues[Subscriber]).queueInstance.Count)
            {
                DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Error. Current position is out of range");
                return false;
            }
            // Does not search: it requires the record at the cursor to have the requested type,
            // and it leaves the cursor unchanged, so repeated calls return the same record.
            outputData = ((ResultQueue)m_Queues[Subscriber]).queueInstance.ElementAt(curPos);
            if (resultEnum != outputData.eResultType)
            {
                DLSMain.InstrumentAPITrace("CommonResultQueue (GetTestResult): Error. Result Type mismatch, expectedType:"+
                    resultEnum + ";CurrentType-" + outputData.eResultType);
                outputData = null;
                return false;
            }
            DLSMain.InstrumentAPITrace( "CommonResultQueue (GetTestResult): Leaving :: Subscriber:" + Subscriber);
            return true;
        }
    }
}
