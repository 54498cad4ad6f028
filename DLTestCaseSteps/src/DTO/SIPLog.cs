/*
 * Presents one direction of a SIP packet log as a cursor for the ISIPMessageQueue interface. The
 * constructor fixes the list for the chosen direction and puts the cursor at -1, before the first
 * message. The FindSIPMessage overloads move the cursor and report whether it rests on a message,
 * and the GetMessage overloads read the message under it. Because activeList is the same list
 * object the base log holds, packets added later in that direction become reachable without
 * rebinding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevelopmentLibraryServices.SS.Network;

namespace DLTestCaseSteps.DTO
{
    public class SIPLog : PacketLog<SIPInfo>, ISIPMessageQueue
    {
        private List<SIPInfo> activeList;
        private int currentIndex;
        private Direction direction;

        /// <summary>
        /// SIP Log
        /// </summary>
        public SIPLog(String resultFolder, Direction direction)
            : base(resultFolder)
        {
            activeList = Get(direction);
            currentIndex = -1;
            this.direction = direction;
        }

        /// <summary>
        /// Runs only the base internal constructor; activeList stays unset, so the cursor members
        /// rely on instances built by the public constructor.
        /// </summary>
        internal SIPLog()
        {
        }

        #region ISIPMessageQueue members
        object ISIPMessageQueue.CurrentPosition
        {
            get { return currentIndex; }
            // The boxed value has to be an int, or the unbox throws InvalidCastException.
            set { currentIndex = (int)value; }
        }

        public bool EndOfData
        {
            // The cursor at -1 does not count as end of data, but any index at or past Count does.
            get { return currentIndex >= activeList.Count; }
        }

        public bool FindSIPMessage()
        {
            // Moves at most one past the last element: with two messages, successive calls from -1
            // return true, true, then false, and the cursor stays at 2.
            if (currentIndex < activeList.Count)
            {
                currentIndex++;
            }
            return !EndOfData;
        }

        public bool FindSIPMessage(object SearchRules)
        {
            QueueSearchRules rules = ((QueueSearchRules)SearchRules);

            switch (rules.SearchMethod)
            {
                case QueueSearchRules.QueueNavigationMethod.FindFirst:
                    // FindFirst on an empty list sets 0, which equals Count, so it returns false.
                    currentIndex = 0;
                    break;
                case QueueSearchRules.QueueNavigationMethod.FindLast:
                    // Max keeps the cursor at 0 for an empty list, which gives false; otherwise
                    // the cursor lands on the last message.
                    currentIndex = Math.Max(activeList.Count - 1, 0);
                    break;
                case QueueSearchRules.QueueNavigationMethod.FindNext:
                    if (currentIndex < activeList.Count)
                        currentIndex++;
                    break;
                case QueueSearchRules.QueueNavigationMethod.FindPrevious:
                    if (currentIndex > 0)
                        currentIndex--;
                    break;
                // Any other mode returns false without moving the cursor.
                default:
                    return false;
            }

            return !EndOfData;
        }

        public void FindSIPMessage(int timeout, out string timestamp, out string description, out bool passed)
        {
            timestamp = String.Empty;
            description = String.Empty;
            passed = false;

            if (FindSIPMessage())
            {
                timestamp = activeList[currentIndex].TimeStamp.ToString();
                passed = true;
            }
        }

        /// <summary>
        /// The GetMessage overloads index the list directly, so the cursor must lie between 0 and
        /// Count - 1 or the indexer throws; the timestamp/description/passed overload also accepts
        /// a cursor past the end and reports it through passed.
        /// </summary>
        public void GetMessage(out string message, out int direction)
        {
            message = activeList[currentIndex].Message;
            direction = (int)this.direction;
        }

        public void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum)
        {
            message = activeList[currentIndex].Message;
            direction = (int)this.direction;
            timestamp = activeList[currentIndex].TimeStamp.ToString();
            instanceId = activeList[currentIndex].InstanceID;
            serverNum = activeList[currentIndex].ServerNum;
        }

        public void GetMessage(out string timestamp, out string description, out bool passed)
        {
            timestamp = EndOfData ? String.Empty : activeList[currentIndex].TimeStamp.ToString();
            description = String.Empty;
            passed = !EndOfData;
        }
        #endregion
    }
}
