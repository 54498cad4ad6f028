/*
 * Wraps the result queue, the message queue and the CDMA C2K message queue of the instrument
 * object m_eAAObj, tracing each call through DLSMain.InstrumentAPITrace. Result-queue readers
 * first check NumEntries, and their position overloads move the queue cursor with
 * SetCurrentPosition and read from it under one static lock so the move and the read stay paired.
 * Message-queue wrappers pass searches straight to the library and return its bool, while the Get,
 * GetMessage and Pop wrappers copy library enum values into this class's enums by numeric cast.
 * Many wrappers turn a library exception into DLSException, but the Find wrappers let it through
 * unchanged and PopC2KMessage turns it into false. The file also holds plain data holder classes
 * and enums, and an event hook that feeds test results into the shared LTE event result queue.
 */
namespace DevelopmentLibraryServices.Instruments
{
    using System;
    using eAirAccessInterfaces;
    using eAirAccess.API;

    public partial class CeAirAccess : BaseInstrument
    {
        /// <summary>
        /// Static, so one lock object serves every CeAirAccess instance. Each positional read below
        /// takes it around the SetCurrentPosition call and the read that follows, so another
        /// positional read in this class cannot move the cursor in between.
        /// </summary>
        [NonSerialized]
        private static object m_ResultQ_Lock = new object();

        /// <summary>
        /// Reads the CDMA measurement report at the result queue's current position without moving
        /// the cursor or taking m_ResultQ_Lock. The caller always gets non-null arrays: preset
        /// 32-element zero arrays when the queue is empty, the library's arrays when they are
        /// non-null, or fresh 32-element zero arrays in place of null ones. A library exception
        /// surfaces as DLSException.
        /// </summary>
        public void GetCDMAMeasurementReportDetails(out bool PreRegHRPD,
                                                                                    out int[] PilotPnPhase,
                                                                                    out int[] PilotStrength,
                                                                                    out bool CGIInfoAvailable)
        {
            // C# needs every out parameter assigned before any exit, and these values are exactly
            // what the caller receives when the queue has no entries.
            PilotPnPhase = new int[32];
            PilotStrength = new int[32];
            PreRegHRPD = false;
            CGIInfoAvailable = false;

            try
            {
                // An empty result queue is not an error here: the method only traces it and
                // returns the defaults set above.
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCDMAMeasurementReportDetails");
                    // The library call replaces all four outputs, so the preset arrays are dropped
                    // and the library's arrays, which may be null, take their place.
                    m_eAAObj.ResultsQ.GetCDMAMeasurementReportDetails(out PreRegHRPD, out PilotPnPhase, out PilotStrength, out CGIInfoAvailable);

                    int i = 0;
                    // A null from the library is replaced so that callers can index PilotPnPhase
                    // without a null check; the replacement always has 32 elements, whatever
                    // length a non-null library array has.
                    if (PilotPnPhase == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PilotPnPhase to Zeroes instead of null");
                        PilotPnPhase = new int[32];

                        for (i = 0; i < 32; i++)
                        {
                            PilotPnPhase[i] = 0;
                        }
                    }

                    // Same replacement for PilotStrength, done on its own because the library can
                    // return one array null and the other set.
                    if (PilotStrength == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PilotStrength to Zeroes instead of null");
                        PilotStrength = new int[32];

                        for (i = 0; i < 32; i++)
                        {
                            PilotStrength[i] = 0;
                        }
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetCDMAMeasurementReportDetails");
                }

            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Positional variant of the reader above: it moves the cursor to position and then reads,
        /// both inside m_ResultQ_Lock. When SetCurrentPosition returns false the read is skipped,
        /// and the caller gets the preset defaults, two 32-element zero arrays and two false flags,
        /// with nothing logged about the failed move.
        /// </summary>
        public void GetCDMAMeasurementReportDetails(uint position,
                                                                                    out bool PreRegHRPD,
                                                                                    out int[] PilotPnPhase,
                                                                                    out int[] PilotStrength,
                                                                                    out bool CGIInfoAvailable)
        {
            PilotPnPhase = new int[32];
            PilotStrength = new int[32];
            PreRegHRPD = false;
            CGIInfoAvailable = false;

            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    // Both trace lines are written before the lock is taken, so the log shows the
                    // attempt even when positioning then fails.
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCDMAMeasurementReportDetails");

                    bool ReturnValue;
                    // Holding the lock over both calls keeps a concurrent positional read from
                    // retargeting the shared cursor between SetCurrentPosition and
                    // GetCDMAMeasurementReportDetails.
                    lock (m_ResultQ_Lock)
                    {
                        ReturnValue = true;
                        ReturnValue = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                        if (ReturnValue == true)
                            m_eAAObj.ResultsQ.GetCDMAMeasurementReportDetails(out PreRegHRPD, out PilotPnPhase, out PilotStrength, out CGIInfoAvailable);
                    }
                    // The null replacement runs after the lock is released, because it only
                    // touches this call's own outputs and not the shared queue.
                    int i = 0;
                    if (PilotPnPhase == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PilotPnPhase to Zeroes instead of null");
                        PilotPnPhase = new int[32];

                        for (i = 0; i < 32; i++)
                        {
                            PilotPnPhase[i] = 0;
                        }
                    }

                    if (PilotStrength == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PilotStrength to Zeroes instead of null");
                        PilotStrength = new int[32];

                        for (i = 0; i < 32; i++)
                        {
                            PilotStrength[i] = 0;
                        }
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetCDMAMeasurementReportDetails");
                }
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Fills the three ref values from the library's GetIMSMsgFlowWaitEventDetails at the
        /// current queue position. With ref parameters the caller's values stay exactly as passed
        /// in when the queue is empty, so the caller cannot tell "empty" apart from "unchanged" by
        /// the values alone.
        /// </summary>
        public void GetDMFWaitEventDetails(ref int eventIndex, ref int commandGen, ref int currentCommandIndex)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDMFWaitEventDetails");
                    m_eAAObj.ResultsQ.GetIMSMsgFlowWaitEventDetails(ref eventIndex, ref commandGen, ref currentCommandIndex);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Same read as the three-value overload, but calls the library overload that also fills
        /// ServNum; ServNum likewise keeps the caller's value when the queue is empty.
        /// </summary>
        public void GetDMFWaitEventDetails(ref int eventIndex, ref int commandGen, ref int currentCommandIndex, ref int ServNum)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDMFWaitEventDetails");
                    m_eAAObj.ResultsQ.GetIMSMsgFlowWaitEventDetails(ref eventIndex, ref commandGen, ref currentCommandIndex, ref ServNum);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Positional form of the three-value read: the cursor moves to position under
        /// m_ResultQ_Lock, and the read happens only if SetCurrentPosition returns true. On an
        /// empty queue or a failed move, all ref values keep what the caller passed.
        /// </summary>
        public void GetDMFWaitEventDetails(uint position, ref int eventIndex, ref int commandGen, ref int currentCommandIndex)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDMFWaitEventDetails");

                    bool ReturnValue;
                    lock (m_ResultQ_Lock)
                    {
                        ReturnValue = true;
                        // The library's bool decides whether the read runs; its value is not
                        // returned or traced, so a failed move is seen only as unchanged ref
                        // values.
                        ReturnValue = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                        if (ReturnValue == true)
                            m_eAAObj.ResultsQ.GetIMSMsgFlowWaitEventDetails(ref eventIndex, ref commandGen, ref currentCommandIndex);
                    }
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Positional form of the four-value read, including ServNum, with the same lock, the same
        /// SetCurrentPosition gate and the same rule that ref values are left untouched when
        /// nothing is read.
        /// </summary>
        public void GetDMFWaitEventDetails(uint position, ref int eventIndex, ref int commandGen, ref int currentCommandIndex, ref int ServNum)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDMFWaitEventDetails");
                    bool ReturnValue;
                    lock (m_ResultQ_Lock)
                    {
                        ReturnValue = true;
                        ReturnValue = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                        if (ReturnValue == true)
                            m_eAAObj.ResultsQ.GetIMSMsgFlowWaitEventDetails(ref eventIndex, ref commandGen, ref currentCommandIndex, ref ServNum);
                    }
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDMFWaitEventDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Copies the expected and received authentication responses from the current result-queue
        /// entry into the caller's strings. Both strings keep their incoming values when the queue
        /// is empty.
        /// </summary>
        public void GetIMSAuthenticationDetails(ref string expectedResponse, ref string receivedRespose)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetIMSAuthenticationDetails");
                    m_eAAObj.ResultsQ.GetIMSAuthenticationDetails(ref expectedResponse, ref receivedRespose);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetIMSAuthenticationDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Positional form of the authentication read: the cursor move and the read run under
        /// m_ResultQ_Lock, and the read is skipped when SetCurrentPosition returns false, leaving
        /// both strings as the caller passed them.
        /// </summary>
        public void GetIMSAuthenticationDetails(uint position, ref string expectedResponse, ref string receivedRespose)
        {
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetIMSAuthenticationDetails");

                    bool ReturnValue;
                    lock (m_ResultQ_Lock)
                    {
                        ReturnValue = true;
                        ReturnValue = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                        if (ReturnValue == true)
                            m_eAAObj.ResultsQ.GetIMSAuthenticationDetails(ref expectedResponse, ref receivedRespose);
                    }
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetIMSAuthenticationDetails");
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Returns the library's raw short count without tracing or exception wrapping, so a null
        /// m_eAAObj gives a NullReferenceException here rather than a DLSException.
        /// </summary>
        internal short GetResultQLength()
        {
            return m_eAAObj.ResultsQ.NumEntries;
        }
        /// <summary>
        /// Clears the general message queue and returns DLS_SUCCESS. When m_eAAObj is null it
        /// throws DLSException rather than returning a result, so callers must handle the
        /// exception.
        /// </summary>
        public DLSResultEnum ClearMessageQ()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            if (m_eAAObj != null)
            {
                DLSMain.InstrumentAPITrace("eAA.MessageQ.Clear");
                m_eAAObj.MessageQ.Clear();
                // Traces the entry count read right after Clear, which puts the queue length after
                // clearing into the log.
                DLSMain.InstrumentAPITrace("Get::eAA.MessageQ.NumEntries", m_eAAObj.MessageQ.NumEntries);
                result = DLSResultEnum.DLS_SUCCESS;
            }
            else
            {
                throw new DLSException("eAirAccess  ClearMessageQ failed. Object not created");
            }

            return result;
        }
        /// <summary>
        /// The four Find wrappers have no try block: a library exception reaches the caller
        /// unwrapped, unlike the Get wrappers, and a null m_eAAObj gives a NullReferenceException.
        /// </summary>
        public bool FindFirstMessageFromQ(eAAMessageTypeEnum MessageTypeEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.MessageQ.FindFirst", MessageTypeEnum);
            return m_eAAObj.MessageQ.FindFirst(MessageTypeEnum);
        }

        /// <summary>
        /// Same tracing and pass-through as FindFirstMessageFromQ, calling the library's FindLast
        /// with the given message type.
        /// </summary>
        public bool FindLastMessageFromQ(eAAMessageTypeEnum MessageTypeEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.MessageQ.FindLast", MessageTypeEnum);
            return m_eAAObj.MessageQ.FindLast(MessageTypeEnum);
        }

        /// <summary>
        /// Same tracing and pass-through, calling the library's FindNext; its bool result is
        /// returned unchanged.
        /// </summary>
        public bool FindNextMessageFromQ(eAAMessageTypeEnum MessageTypeEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.MessageQ.FindNext", MessageTypeEnum);
            return m_eAAObj.MessageQ.FindNext(MessageTypeEnum);
        }

        /// <summary>
        /// Same tracing and pass-through, calling the library's FindPrevious.
        /// </summary>
        public bool FindPreviousMessageFromQ(eAAMessageTypeEnum MessageTypeEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.MessageQ.FindPrevious", MessageTypeEnum);
            return m_eAAObj.MessageQ.FindPrevious(MessageTypeEnum);
        }

        /// <summary>
        /// Reads one message from the general message queue through the library's five-value
        /// GetMessage. The library's type and channel come back in interface-typed locals and are
        /// cast by numeric value into this class's enum types, so the two enum sets must share
        /// values for the mapping to hold.
        /// </summary>
        public void GetMessageFromQ(out eAAMessageTypeEnum MessageType, 
                                                        out string timeStamp, 
                                                        out string description, 
                                                        out eAALogicalChannelEnum LogicalChannel, 
                                                        out string RRCPDU)
        {
            // These defaults meet C#'s rule that out parameters are assigned before exit; on
            // success the library call and the casts below replace all of them.
            timeStamp = null;
            description = null;
            LogicalChannel = eAALogicalChannelEnum.eAALogicalChannel_BCCH_BCH;
            RRCPDU = null;


            MessageType = eAAMessageTypeEnum.eAAMessageType_Any;
            eAirAccessInterfaces.eAAMessageTypeEnum TmpMsgType;  //Temporary variables to get messages for V1.4 version
            eAirAccessInterfaces.eAALogicalChannelEnum TmpLogicalChannel;

            try
            {
                DLSMain.InstrumentAPITrace("eAA.MessageQ.GetMessage");
                m_eAAObj.MessageQ.GetMessage(out TmpMsgType, out timeStamp, out description, out TmpLogicalChannel, out RRCPDU);
                // Casting by underlying value: a library channel numbered 2 becomes whichever
                // member of this class's enum is numbered 2, even if it has a different name.
                LogicalChannel = (eAALogicalChannelEnum)TmpLogicalChannel;
                MessageType = (eAAMessageTypeEnum)TmpMsgType;

            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }

        }

        /// <summary>
        /// Extended form of GetMessageFromQ that also returns NASPDU, SF and SFN through the
        /// library's eight-value GetMessage. It maps the type and channel enums by numeric cast in
        /// the same way and then traces the decoded fields; RRCPDU and NASPDU are not written to
        /// the trace.
        /// </summary>
        public void GetMessageFromQ(out eAAMessageTypeEnum MessageType,
                                                        out string Timestamp,
                                                        out string Description,
                                                        out eAALogicalChannelEnum LogicalChannel,
                                                        out string RRCPDU,
                                                        out string NASPDU,
                                                        out int SF,
                                                        out int SFN)
        {
            Timestamp = null;
            Description = null;
            LogicalChannel = eAALogicalChannelEnum.eAALogicalChannel_BCCH_BCH;
            RRCPDU = null;


            MessageType = eAAMessageTypeEnum.eAAMessageType_Any;
            eAirAccessInterfaces.eAAMessageTypeEnum TmpMsgType;  //Temporary variables to get messages for V1.4 version
            eAirAccessInterfaces.eAALogicalChannelEnum TmpLogicalChannel;

            // NASPDU, SF and SFN get their defaults after the temporaries are declared; all three
            // are still out parameters, so each must be set before any exit.
            NASPDU = null;
            SF = 0;
            SFN = 0;

            try
            {
                DLSMain.InstrumentAPITrace("eAA.MessageQ.GetMessage");
                m_eAAObj.MessageQ.GetMessage(out TmpMsgType,
                                                        out Timestamp,
                                                        out Description,
                                                        out TmpLogicalChannel,
                                                        out RRCPDU,
                                                        out NASPDU,
                                                        out SF,
                                                        out SFN);
                MessageType = (eAAMessageTypeEnum)TmpMsgType;
                LogicalChannel = (eAALogicalChannelEnum)TmpLogicalChannel;
                // The trace logs the raw library enum values held in the temporaries, not the cast
                // results, next to the timestamp, description, SF and SFN.
                DLSMain.InstrumentAPITrace("eAA.MessageQ.GetMessage" + ",eAAMessageType,Timestamp,Description,eAALogicalChannel,SF,SFN", TmpMsgType, Timestamp, Description, TmpLogicalChannel, SF, SFN);
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }

        }

        /// <summary>
        /// Returns the library's IsMessageEmbedded answer for the given type. The local result only
        /// carries the value to the return, and any library failure becomes a DLSException.
        /// </summary>
        public bool IsMessageEmbedded(eAAMessageTypeEnum eAAMessage)
        {
            bool result = false;

            try
            {
                DLSMain.InstrumentAPITrace("eAA.MessageQ.IsMessageEmbedded", eAAMessage);
                result = m_eAAObj.MessageQ.IsMessageEmbedded(eAAMessage);
                return result;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Clears the CDMA C2K message queue reached through m_eAAObj.CDMA, with the same contract
        /// as ClearMessageQ: DLS_SUCCESS on success and a DLSException when m_eAAObj is null.
        /// </summary>
        public DLSResultEnum ClearC2KMessageQ()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            if (m_eAAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.MessageQ.Clear");
                m_eAAObj.CDMA.C2KMessageQ.Clear();
                // The count traced here is the C2K queue's NumMessages property, which plays the
                // role NumEntries plays for the general queue.
                DLSMain.InstrumentAPITrace("Get::AAC2K.MessageQ.NumEntries", m_eAAObj.CDMA.C2KMessageQ.NumMessages);
                result = DLSResultEnum.DLS_SUCCESS;
            }
            else
            {
                throw new DLSException("AAC2K  ClearMessageQ failed. Object not created");
            }

            return result;
        }

        /// <summary>
        /// Passes the C2K search straight to the library. PN and CDMAChannel are narrowed to short,
        /// so in an unchecked context a value above 32767 wraps, for example 40000 becomes -25536.
        /// CodeChannel is cast by numeric value into the library's code channel enum.
        /// </summary>
        public bool FindFirstMessageFromC2KQ(int SearchCriteria,
                                                                                   CDMAMessageEnum MessageType,
                                                                                   CDMAProtocolEnum Protocol,
                                                                                   int PN,
                                                                                   int CDMAChannel,
                                                                                   CDMACodeChannelEnum CodeChannel)
        {
            DLSMain.InstrumentAPITrace("C2K.MessageQ.FindFirst", MessageType);
            return m_eAAObj.CDMA.C2KMessageQ.FindFirst(SearchCriteria,
                                                       MessageType,
                                                       Protocol,
                                                       (short)PN,
                                                       (short)CDMAChannel,
                                                       (Miroria.AirAccessLib30.AACodeChannelEnum)CodeChannel);
        }

        /// <summary>
        /// Same argument narrowing and code channel cast as FindFirstMessageFromC2KQ, calling the
        /// library's FindLast; only MessageType goes into the trace.
        /// </summary>
        public bool FindLastMessageFromC2KQ(int SearchCriteria,
                                                                                   CDMAMessageEnum MessageType,
                                                                                   CDMAProtocolEnum Protocol,
                                                                                   int PN,
                                                                                   int CDMAChannel,
                                                                                   CDMACodeChannelEnum CodeChannel)
        {
            DLSMain.InstrumentAPITrace("C2K.MessageQ.FindLast", MessageType);
            return m_eAAObj.CDMA.C2KMessageQ.FindLast(SearchCriteria,
                                                      MessageType,
                                                      Protocol,
                                                      (short)PN,
                                                      (short)CDMAChannel,
                                                      (Miroria.AirAccessLib30.AACodeChannelEnum)CodeChannel);
        }

        /// <summary>
        /// Same argument conversion, calling FindNext. As with the other C2K Find wrappers,
        /// exceptions are not wrapped in DLSException.
        /// </summary>
        public bool FindNextMessageFromC2KQ(int SearchCriteria,
                                                                                   CDMAMessageEnum MessageType,
                                                                                   CDMAProtocolEnum Protocol,
                                                                                   int PN,
                                                                                   int CDMAChannel,
                                                                                   CDMACodeChannelEnum CodeChannel)
        {
            DLSMain.InstrumentAPITrace("C2K.MessageQ.FindNext", MessageType);
            return m_eAAObj.CDMA.C2KMessageQ.FindNext(SearchCriteria,
                                                      MessageType,
                                                      Protocol,
                                                      (short)PN,
                                                      (short)CDMAChannel,
                                                      (Miroria.AirAccessLib30.AACodeChannelEnum)CodeChannel);
        }

        /// <summary>
        /// Same argument conversion, calling FindPrevious and returning the library's bool
        /// unchanged.
        /// </summary>
        public bool FindPreviousMessageFromC2KQ(int SearchCriteria,
                                                                                CDMAMessageEnum MessageType,
                                                                                CDMAProtocolEnum Protocol,
                                                                                int PN,
                                                                                int CDMAChannel,
                                                                                CDMACodeChannelEnum CodeChannel)
        {
            DLSMain.InstrumentAPITrace("C2K.MessageQ.FindPrevious", MessageType);
            return m_eAAObj.CDMA.C2KMessageQ.FindPrevious(SearchCriteria,
                                                          MessageType,
                                                          Protocol,
                                                          (short)PN,
                                                          (short)CDMAChannel,
                                                          (Miroria.AirAccessLib30.AACodeChannelEnum)CodeChannel);
        }

        /// <summary>
        /// Reads one C2K message through the library's GetMessage and maps its type, protocol and
        /// code channel back to this class's enums by numeric cast. The parameters are ref, but on
        /// success every one of them is overwritten, so their incoming values are not used.
        /// </summary>
        public void GetMessageFromC2KQ(ref CDMAMessageEnum MessageType,
                                                                    ref CDMAProtocolEnum Protocol,
                                                                    ref string timeStamp,
                                                                    ref int PN,
                                                                    ref int CDMAChannel,
                                                                    ref CDMACodeChannelEnum CodeChannel,
                                                                    ref string description)
        {
            // These two strings are nulled before the try, so if the library throws, the caller's
            // earlier timestamp and description are already gone.
            timeStamp = null;
            description = null;
            try
            {
                // Locals typed with the library's enums receive the out values; their initial
                // values are replaced by the call.
                Miroria.AirAccessLib30.AACDMAMessageEnum eAAMessageType = Miroria.AirAccessLib30.AACDMAMessageEnum.AACDMAMessage_Any;
                Miroria.AirAccessLib30.AAProtocolEnum eAAProtocl = Miroria.AirAccessLib30.AAProtocolEnum.AAProtocol_C2K_1XRTT;
                Miroria.AirAccessLib30.AACodeChannelEnum eAACodeChannel = Miroria.AirAccessLib30.AACodeChannelEnum.AACodeChannel_F_FCH;

                DLSMain.InstrumentAPITrace("AAC2K.MessageQ.GetMessage");
                m_eAAObj.CDMA.C2KMessageQ.GetMessage(out eAAMessageType,
                                                                    out eAAProtocl,
                                                                    out PN,
                                                                    out CDMAChannel,
                                                                    out eAACodeChannel,
                                                                    out timeStamp,
                                                                    out description);
                MessageType = (CDMAMessageEnum)eAAMessageType;
                Protocol = (CDMAProtocolEnum)eAAProtocl;
                // CodeChannel maps by value into CDMACodeChannelEnum, whose members run 0 to 4 in
                // declaration order; a library value outside that range still casts, but names no
                // member.
                CodeChannel = (CDMACodeChannelEnum)eAACodeChannel;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Internal check for whether a matching C2K message is in the buffer. Unlike the public
        /// Find wrappers, it takes the library's protocol and code channel enums directly, so only
        /// PN and CDMAChannel are converted, by narrowing to short.
        /// </summary>
        internal bool IsC2KMessageEmbedded(int SearchCriteria,
                                                        CDMAMessageEnum MessageType,
                                                        Miroria.AirAccessLib30.AAProtocolEnum Protocol,
                                                        int PN,
                                                        int CDMAChannel,
                                                        Miroria.AirAccessLib30.AACodeChannelEnum CodeChannel)
        {
            bool result = false;

            try
            {
                DLSMain.InstrumentAPITrace("AAC2K.MessageQ.IsC2KMessageEmbedded", MessageType);
                result = m_eAAObj.CDMA.C2KMessageQ.IsMessageInBuffer(SearchCriteria,
                                                                    MessageType,
                                                                    Protocol,
                                                                    (short)PN,
                                                                    (short)CDMAChannel,
                                                                    CodeChannel);
                return result;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Pops one C2K message and reports success by its bool. It returns false when the queue
        /// has no messages and also when anything throws, without rethrowing or tracing the
        /// exception. On the empty path, timeStamp and description are null and every other ref
        /// parameter keeps the caller's value.
        /// </summary>
        public bool PopC2KMessage(ref CDMAMessageEnum MessageType,
                                                            ref CDMAProtocolEnum Protocol,
                                                            ref string timeStamp,
                                                            ref int PN,
                                                            ref int CDMAChannel,
                                                            ref CDMACodeChannelEnum CodeChannel,
                                                            ref string description)
        {
            timeStamp = null;
            description = null;
            try
            {
                Miroria.AirAccessLib30.AACDMAMessageEnum eAAMessageType = Miroria.AirAccessLib30.AACDMAMessageEnum.AACDMAMessage_Any;
                Miroria.AirAccessLib30.AAProtocolEnum eAAProtocl = Miroria.AirAccessLib30.AAProtocolEnum.AAProtocol_C2K_1XRTT;
                Miroria.AirAccessLib30.AACodeChannelEnum eAACodeChannel = Miroria.AirAccessLib30.AACodeChannelEnum.AACodeChannel_F_FCH;

                // The trace is written before the count check, so an attempt on an empty queue
                // still shows in the log.
                DLSMain.InstrumentAPITrace("AAC2K.MessageQ.PopMessage");
                if (m_eAAObj.CDMA.C2KMessageQ.NumMessages > 0)
                {
                    m_eAAObj.CDMA.C2KMessageQ.PopMessage(out eAAMessageType,
                                                                    out eAAProtocl,
                                                                    out PN,
                                                                    out CDMAChannel,
                                                                    out eAACodeChannel,
                                                                    out timeStamp,
                                                                    out description);
                    MessageType = (CDMAMessageEnum)eAAMessageType;
                    Protocol = (CDMAProtocolEnum)eAAProtocl;
                    CodeChannel = (CDMACodeChannelEnum)eAACodeChannel;
                    // True means the library's PopMessage returned without throwing and the enum
                    // outputs were mapped by numeric cast like in GetMessageFromC2KQ.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }


        #region Conveniance functions

        /// <summary>
        /// Plain holder for an explicit-scheduler setting: starting RB, RB count, modulation and
        /// TBSize as public fields with default values until a caller sets them.
        /// </summary>
        public class CSPSExplicitScheduler
        {
            public CSPSExplicitScheduler()
            {
            }

            public short StartRB;
            public short NumRB;
            public ModulationEnum Modulation;
            public int TBSize;
        }

        /// <summary>
        /// Plain holder for uplink SPS settings. The _Included flags sit next to the values they
        /// qualify; nothing in this class links a flag to its value.
        /// </summary>
        public class CSPSULConfig
        {
            public CSPSULConfig()
            {
            }

            public SPSIntervalEnum ULInterval;
            public SPSimpicitReleaseAfterEnum impicitReleaseAfter;
            public bool p0_Persistent_Included;
            public short NominalPUSCH_Peristent;
            public short p0_UE_PUSCH_Persistent;
            public bool twoIntervalsConfig_Included;
            public bool twoIntervalsConfig;
        }

        /// <summary>
        /// Plain holder for downlink SPS settings. sizeofN1_PUCCH_AN_PersistentList is a separate
        /// field from the array, so keeping the count and the array length equal is up to whoever
        /// fills the object.
        /// </summary>
        public class CSPSDLConfig
        {
            public CSPSDLConfig()
            {
            }
            public SPSIntervalEnum DLInterval;
            public short numofConfSPS_Processes;
            public short sizeofN1_PUCCH_AN_PersistentList;
            public short[] N1_PUCCH_AN_PersistentList;
        }

        /// <summary>
        /// Plain holder for one subframe of an extended explicit-scheduler setting, keyed by its
        /// SFN field, with TransferEnabled next to the RB range, modulation and TBsize.
        /// </summary>
        public class CExtExplicitScheudlerSubframeConfig
        {
            public CExtExplicitScheudlerSubframeConfig()
            {
            }

            public short SFN;
            public bool TransferEnabled;
            public short StartRB;
            public short NumofRB;
            public ModulationEnum Modulation;
            public int TBsize;
        }


        #endregion




        /// <summary>
        /// Holder for one measurement report event across radio technologies. NumNeighbor is a
        /// separate count and nothing here ties it to the lengths of the per-neighbor arrays; the
        /// CDMA fields share the bool and int[] types of GetCDMAMeasurementReportDetails' outputs.
        /// </summary>
        public class MeasReportEventData
        {
            public MeasReportEventData()
            {
            }

            public string Timestamp;
            public string Description;
            public RadioTechnologyEnum RadioTechnology;
            public TriggerTypeEnum TriggerType;
            public int MeasId;
            public int ServRSRP;
            public int ServRSRQ;
            public int NumNeighbor;
            public int[] PhyCellIds;
            public int[] RSRP;
            public int[] RSRQ;
            public int[] UMTS_RSCP;
            public int[] UMTS_EcN0;
            public bool CDMA_PreRegHRPD;
            public int[] CDMA_PilotPnPhase;
            public int[] CDMA_PilotStrength;
            public int[] GSM_Arfcn;
            public String[] GSM_BandIndicator;
            public int[] GSM_NetworkColourCode;
            public int[] GSM_BaseStationColourCode;
            public int[] GSM_RSSI;
        }


        public enum CDMADuplexOptionsEnum
        {
            DUPLEX,
            NON_DUPLEX
        }

        /// <summary>
        /// The numeric order of these members matters, because the C2K wrappers convert to and from
        /// the library's code channel enum by value: F_SYNC is 0, F_PCH 1, F_FCH 2, R_ACH 3 and
        /// R_FCH 4.
        /// </summary>
        public enum CDMACodeChannelEnum
        {
            AACodeChannel_F_SYNC,
            AACodeChannel_F_PCH,
            AACodeChannel_F_FCH,
            AACodeChannel_R_ACH,
            AACodeChannel_R_FCH,
        }



        /// <summary>
        /// Reads the default bearer ID and the uplink and downlink TEIDs from the result queue.
        /// Unlike the CDMA and DMF readers it does not check NumEntries first, so what happens on
        /// an empty queue is up to the library; the empty-string presets only meet C#'s out rule.
        /// </summary>
        public void GetDefaultBearerActivateDetail(out string DefaultBearerID, out string UplinkTEID, out string DownlinkTEID)
        {
            DefaultBearerID = "";
            UplinkTEID = "";
            DownlinkTEID = "";


            try
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSDefaultBearerActivateDetail");
                m_eAAObj.ResultsQ.GetEPSDefaultBearerActivateDetail(out DefaultBearerID, out UplinkTEID, out DownlinkTEID);

            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// The empty-string presets are replaced by the library call; a library exception becomes
        /// DLSException.
        /// </summary>
        public void GetDedicatedBearerActivateDetail(out string DedicatedBearerID, out string UplinkTEID, out string DownlinkTEID)
        {
            DedicatedBearerID = "";
            UplinkTEID = "";
            DownlinkTEID = "";


            try
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSDedicatedBearerActivateDetail");
                // This overload calls GetEPSDedicatedBearerActivateDetail and does not return the
                // linked bearer ID. The four-argument overload below also returns that ID.
                string LinkedDedicatedBearerID;
                m_eAAObj.ResultsQ.GetEPSDedicatedBearerActivateDetail(out DedicatedBearerID,
                                                                      out LinkedDedicatedBearerID,
                                                                      out UplinkTEID,
                                                                      out DownlinkTEID);

            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// This signature lists the linked bearer ID first, while the library call takes the
        /// dedicated ID first. The outs are matched by name in the call, so each value reaches the
        /// right parameter even though the positions differ.
        /// </summary>
        public void GetDedicatedBearerActivateDetail(out string LinkedDedicatedBearerID,
                                                          out string DedicatedBearerID,
                                                          out string UplinkTEID,
                                                          out string DownlinkTEID)
        {
            DedicatedBearerID = "";
            LinkedDedicatedBearerID = "";
            UplinkTEID = "";
            DownlinkTEID = "";


            try
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSDedicatedBearerActivateDetail");
                m_eAAObj.ResultsQ.GetEPSDedicatedBearerActivateDetail(out DedicatedBearerID,
                                                                      out LinkedDedicatedBearerID,
                                                                      out UplinkTEID,
                                                                      out DownlinkTEID);

            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// The handler is called only when one is attached, so a SIP message with no subscriber is
        /// only traced. OnSIPMessageAvailable is read twice, so a handler detached between the check and the call can
        /// leave it null at the call.
        /// </summary>
        private void HandleSIPMessageAvailable(int ServerNum, int InstanceID)
        {
            // The trace comes before the subscriber check, so every SIP message event is logged
            // whether or not a handler is attached.
            DLSMain.InstrumentAPITrace("Event Occurred: SIP Message available");

            if (OnSIPMessageAvailable != null)
            {
                OnSIPMessageAvailable(ServerNum, InstanceID);
            }
        }

        /// <summary>
        /// Values are explicit and none is 0, so default(AttachTypeEnum) is the unnamed value 0
        /// rather than eAAEPSAttachType_Undefined, which is -1.
        /// </summary>
        public enum AttachTypeEnum
        {
            eAAEPSAttachType_Undefined = -1,
            eAAEPSAttachType_EPSAttach = 1,
            eAAEPSAttachType_CombinedEPSIMSIAttach = 2,
            eAAPDNConnectionRequestType_Unused = 3,
            eAAPDNConnectionRequestType_Emergency = 4,
        }

        #region Braodcast Event Handler

        /// <summary>
        /// Each call adds another handler to the library's event, so two calls without an
        /// unsubscribe in between make every test result go into the queue twice.
        /// </summary>
        internal void SubscribeITResult()
        {
            m_eAAObj.TestResultAvailable += new eAirAccessInterfaces.TestResultEventHandler(ITResultQHandler);
        }

        internal void UnsubscribeITResult()
        {
            // A freshly built delegate still removes the earlier one, because C# delegates compare
            // equal when they share target and method; if none is attached, the removal does
            // nothing.
            m_eAAObj.TestResultAvailable -= new eAirAccessInterfaces.TestResultEventHandler(ITResultQHandler);
        }

        private delegate bool ActionInProgress();

        /// <summary>
        /// Forwards a test result into DLSRef.LTEEventResultQueue only while
        /// DLSRef.IsEventResultQStart is set. Otherwise it traces just the result type and drops
        /// the XML.
        /// </summary>
        private void ITResultQHandler(eAirAccessInterfaces.eAAResultEnum ResultType, string sXmlString)
        {
            // This first read skips the lock when collection is off, and the read inside the lock
            // is repeated because the flag may change while this thread waits for
            // DLSMain.EventResultQ_Lock.
            if (DLSRef.IsEventResultQStart)
            {
                lock (DLSMain.EventResultQ_Lock)
                {
                    // The library's result type is cast by numeric value to ResultEnum, so both
                    // enums must number their results alike.
                    if (DLSRef.IsEventResultQStart)
                        DLSRef.LTEEventResultQueue.InsertLTEResultQEvent((ResultEnum)ResultType, sXmlString);
                }
            }
            else
                DLSMain.InstrumentAPITrace("Event Occurs::ResultType:" + ResultType.ToString());
        }
        #endregion

        #region LTE Shortcuts, Enumerations and Conveniance Functions

        #region Enumerations

        #region SP03 Enumerations

        /// <summary>
        /// None is 0, so a default-initialised AttachFailureEnum reads as no failure; the other
        /// values run from 1 to 10 with no gaps.
        /// </summary>
        public enum AttachFailureEnum
        {
            eAAEPSAttachFailure_None = 0,
            eAAEPSAttachFailure_Unknown = 1,
            eAAEPSAttachFailure_Timeout = 2,
            eAAEPSAttachFailure_AttachTimeoutError = 3,
            eAAEPSAttachFailure_AuthenticationTimeoutError = 4,
            eAAEPSAttachFailure_SecurityTimeoutError = 5,
            eAAEPSAttachFailure_IdentityTimeoutError = 6,
            eAAEPSAttachFailure_AuthenticationFailure = 7,
            eAAEPSAttachFailure_SecurityModeReject = 8,
            eAAEPSAttachFailure_AttachReject = 9,
            eAAEPSAttachFailure_NoResponse = 10,
        }

        /// <summary>
        /// Same layout as AttachFailureEnum: None is 0 and the failure reasons run from 1 to 7.
        /// </summary>
        public enum AuthenticationFailureEnum
        {
            eAAEPSAuthenticationFailure_None = 0,
            eAAEPSAuthenticationFailure_LowerLayerFailure = 1,
            eAAEPSAuthenticationFailure_Timeout = 2,
            eAAEPSAuthenticationFailure_NetworkCheckFail = 3,
            eAAEPSAuthenticationFailure_MACFailure = 4,
            eAAEPSAuthenticationFailure_NonEPSAuthentication = 5,
            eAAEPSAuthenticationFailure_SynchFailure = 6,
            eAAEPSAuthenticationFailure_Other = 7,
        }
        #endregion

        #endregion

        #endregion
    }
}
