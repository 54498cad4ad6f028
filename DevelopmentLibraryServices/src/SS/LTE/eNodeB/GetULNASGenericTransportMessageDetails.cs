/*
 * Finds an uplink NAS generic transport message among the network emulator's results and exposes
 * its frame numbers, container type, container text and extra info. Query uses one of two queues.
 * When the common LTE queue is not started, it searches the instrument's own results queue;
 * otherwise it searches the shared event queue, read per subscriber. Both keep a position between
 * calls. A position beyond the queue length resets to 0 and forces a find-first; otherwise
 * SearchCriterion chooses first, next or last. Synced is cleared at the start of each Query and
 * set only when a message is found and read, and Error reports the opposite.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using DevelopmentLibraryServices.Instruments;
    using eAirAccess;
    using eAirAccess.API;
    using eAirAccessInterfaces;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual), EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
    public class GetULNASGenericTransportMessageDetails : BaseQueryStep
    {
        private int m_SystemFrameNo;
        private int m_SubFrameNo;
        private ContainerTypeEnum m_ContainerType;
        private string m_MsgContainer;
        private string m_AdditionalInfo;
        private string m_TimeStamp;
        private string m_Description;
        /// <summary>
        /// Queue position of the last match. It is kept across Query calls, so FindNext continues
        /// from it.
        /// </summary>
        private uint m_ResultQPosition;
        private SearchCriterionEnum m_Search;
        /// <summary>
        /// Set when the position was reset for passing the queue length, and forces a find-first
        /// while the position is 0. Only the instrument-queue path clears it after a successful
        /// read.
        /// </summary>
        private bool m_Reset;
        /// <summary>
        /// Only the event-queue path uses this. It names the subscriber whose view of the shared
        /// queue is searched and read.
        /// </summary>
        private string m_ResQSubscriber;

        /// <summary>
        /// Starts at position 0 with FindNext and no pending reset. On the instrument queue, the
        /// first Query therefore calls FindNext from position 0.
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_SystemFrameNo = 0;
            this.m_SubFrameNo = 0;
            this.m_ContainerType = ContainerTypeEnum.NONE;
            this.m_MsgContainer = null;
            this.m_AdditionalInfo = null;
            base.m_SyncTimeOut = 0;
            this.m_ResultQPosition = 0;
            this.m_Search = SearchCriterionEnum.FindNext;
            this.m_Reset = false;
            this.m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Not serialized, so a deserialized copy has a null reference here, and Query fails with a
        /// DLSException until the field is set again.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        public GetULNASGenericTransportMessageDetails(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.InitializeVars();
        }

        public int SystemFrameNo
        {
            get
            {
                return this.m_SystemFrameNo;
            }
        }

        public int SubFrameNo
        {
            get
            {
                return this.m_SubFrameNo;
            }
        }

        public ContainerTypeEnum ContainerType
        {
            get
            {
                return this.m_ContainerType;
            }
        }

        public string MsgContainer
        {
            get
            {
                return this.m_MsgContainer;
            }
        }

        public string AdditionalInfo
        {
            get
            {
                return this.m_AdditionalInfo;
            }
        }

        /// <summary>
        /// Error is true until a search succeeds on either the instrument-queue path or the
        /// event-queue path.
        /// </summary>
        public override bool Error
        {
            get
            {
                if (base.Synced)
                {
                    return false;
                }
                return true;
            }
        }

        public string Description
        {
            get
            {
                return this.m_Description;
            }
        }

        /// <summary>
        /// Throws FormatException if the stored timestamp is not parseable; before any successful
        /// read, while it is still null, DateTime.MinValue is returned.
        /// </summary>
        public override DateTime TimeStamp
        {
            get
            {
                return string.IsNullOrEmpty(this.m_TimeStamp) ? DateTime.MinValue : DateTime.Parse(this.m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get
            {
                return this.m_TimeStamp;
            }
        }

        /// <summary>
        /// Ignored while a reset is pending at position 0; the next search is then always a
        /// find-first.
        /// </summary>
        [Category("Options")]
        public SearchCriterionEnum SearchCriterion
        {
            get
            {
                return this.m_Search;
            }
            set
            {
                this.m_Search = value;
            }
        }

        [Category("Options"), Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get
            {
                return this.m_ResQSubscriber;
            }
            set
            {
                this.m_ResQSubscriber = value;
            }
        }

        /// <summary>
        /// Returns DLS_ERROR without throwing when no message is found, when the result type is not
        /// configured for the subscriber, or when the details read fails. Instrument errors are
        /// rethrown as DLSException.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // Receives the container type as an int from the instrument-queue API before it is
            // cast.
            int tContainerType = 0;
            bool found = false;
            // Cleared first, so any outcome other than a completed read leaves Error true.
            base.Synced = false;
            CeAirAccess.eAAResultEnum msgType = CeAirAccess.eAAResultEnum.eAAResult_UlNasGenericTransportMsg;
            try
            {
                CeAirAccess ceAirAccess = (CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI m_eAAObj = ceAirAccess.m_eAAObj;
                if (!ceAirAccess.IsLTECommonQueueStarted)
                {
                    // For example, a position of 12 against a queue length of 10 becomes 0 with a
                    // reset pending, so the next branch does a find-first whatever the criterion.
                    // A position equal to the length is not reset.
                    if (this.m_ResultQPosition > ceAirAccess.GetResultQLength())
                    {
                        DLSLogging.Trace("Current Position: " + this.m_ResultQPosition + ";ResultQLength" + ceAirAccess.GetResultQLength());
                        DLSLogging.Trace("The result position has been reset");
                        this.m_ResultQPosition = 0;
                        this.m_Reset = true;
                    }
                    if ((this.m_ResultQPosition == 0) && this.m_Reset)
                    {
                        found = ceAirAccess.FindFirstResultFromQ(msgType, out this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindFirst)
                    {
                        found = ceAirAccess.FindFirstResultFromQ(msgType, out this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindNext)
                    {
                        found = ceAirAccess.FindNextResultFromQ(msgType, ref this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindLast)
                    {
                        found = ceAirAccess.FindLastResultFromQ(msgType, out this.m_ResultQPosition);
                    }
                    // When nothing is found, the result stays DLS_ERROR and the fields keep the
                    // previous match's details.
                    if (found)
                    {
                        string strTimeStamp = "";
                        string strDescription = "";
                        bool isSuccess = false;
                        // Retrieves the timestamp and description of the found result and stores
                        // them in m_TimeStamp and m_Description.
                        ceAirAccess.m_eAAObj.ResultsQ.GetTestResult(eAAResultEnum.eAAResult_UlNasGenericTransportMsg, ref strTimeStamp, ref strDescription, ref isSuccess);
                        this.m_TimeStamp = strTimeStamp;
                        this.m_Description = strDescription;
                        DLSLogging.Trace("GetULNASGenericTransportMessageDetails Detail Information  {  ====================");
                        DLSLogging.Trace("Msg Type eAAResult_UlNasGenericTransportMsg");
                        DLSLogging.Trace("TimeStamp : " + strTimeStamp);
                        DLSLogging.Trace("Description : " + strDescription);
                        DLSLogging.Trace("GetULNASGenericTransportMessageDetails Detail Information  }  ====================");
                        DLSLogging.Trace("Search the message with the criterion: " + this.m_Search);
                        DLSLogging.Trace("get::eAA.ResultsQ.GetULNASGenericTransportMessageDetails: Position-" + this.m_ResultQPosition);
                        // Fills the frame numbers, container text and extra info through ref
                        // parameters. Casting the int container type yields an unnamed enum value
                        // if it is outside 0–2.
                        m_eAAObj.ResultsQ.GetUlNasGenericTransportMsgDetails(ref this.m_SystemFrameNo, ref this.m_SubFrameNo, ref tContainerType, ref this.m_MsgContainer, ref this.m_AdditionalInfo);
                        this.m_ContainerType = (ContainerTypeEnum)tContainerType;
                        DLSLogging.Trace("eAA.LTE.GetULNASGenericTransportMessageDetails Query information", this.m_SystemFrameNo, this.m_SubFrameNo, this.m_ContainerType, this.m_MsgContainer, this.m_AdditionalInfo);
                        base.Synced = true;
                        // Clearing the reset flag here lets the following queries obey
                        // SearchCriterion again.
                        this.m_Reset = false;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {
                    DLSLogging.Trace("DLS Result Queue: GetResults", "Result_UlNasGenericTransportMsg");
                    CLTEEventResultQueue rq = ceAirAccess.LTEEventQueue;
                    // If the subscriber has not configured this result type, Query returns
                    // DLS_ERROR without searching, and Synced stays false.
                    if (!rq.ResultTypeConfiged(this.m_ResQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg))
                    {
                        DLSLogging.Trace("Warning:Not configure ResultEnum.Result_UlNasGenericTransportMsg result type in the queue");
                        return DLSResultEnum.DLS_ERROR;
                    }
                    // The length check still uses the instrument's result queue length, even
                    // though this path searches the event queue.
                    if (this.m_ResultQPosition > ceAirAccess.GetResultQLength())
                    {
                        DLSLogging.Trace("Current Position: " + this.m_ResultQPosition + ";ResultQLength" + ceAirAccess.GetResultQLength());
                        DLSLogging.Trace("The result position has been reset");
                        this.m_ResultQPosition = 0;
                        this.m_Reset = true;
                    }
                    if ((this.m_ResultQPosition == 0) && this.m_Reset)
                    {
                        found = rq.FindFirstResultFromQ(this.m_ResQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg, out this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindFirst)
                    {
                        found = rq.FindFirstResultFromQ(this.m_ResQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg, out this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindNext)
                    {
                        found = rq.FindNextResultFromQ(this.m_ResQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg, ref this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindLast)
                    {
                        found = rq.FindLastResultFromQ(this.m_ResQSubscriber, ResultEnum.Result_UlNasGenericTransportMsg, out this.m_ResultQPosition);
                    }
                    if (found)
                    {
                        bool isSuccess = true;
                        string strContainerType;
                        isSuccess = rq.GetUlNasGenericTransportMsgDetailsFromQ(this.m_ResQSubscriber, out this.m_SystemFrameNo, out this.m_SubFrameNo, out strContainerType, out this.m_MsgContainer, out this.m_AdditionalInfo);
                        // Parsing happens before isSuccess is checked. A container string that is
                        // not a member name throws here and becomes a DLSException, rather than
                        // producing the failed-read return below.
                        this.m_ContainerType = (ContainerTypeEnum)Enum.Parse(typeof(ContainerTypeEnum), strContainerType);
                        DLSLogging.Trace("GetUlNasGenericTransportMsgDetailsFromQ tContainerType", strContainerType, "m_ContainerType", this.m_ContainerType);
                        // On a failed read the method returns DLS_ERROR, but the out fields
                        // already hold whatever the queue wrote.
                        if (!isSuccess)
                        {
                            DLSLogging.Trace("GetUlNasGenericTransportMsgDetailsFromQ fail");
                            return result;
                        }
                        DLSLogging.Trace("GetUlNasGenericTransportMsgDetailsFromQ success");
                        base.Synced = true;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
            return result;
        }

        /// <summary>
        /// The implicit values NONE=0, LPP=1 and LS=2 are what the instrument-queue path casts
        /// from. The event-queue path parses the same names as strings.
        /// </summary>
        public enum ContainerTypeEnum
        {
            NONE,
            LPP,
            LS
        }

        public enum SearchCriterionEnum
        {
            FindFirst,
            FindNext,
            FindLast
        }
    }
}
