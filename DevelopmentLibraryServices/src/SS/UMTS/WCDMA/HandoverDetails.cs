#region Name Spaces
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
#endregion

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The UMTS Handover Details query status Class.  This Class will be used 
    /// for retrieving the UMTS Handover details from the network emulator
    /// This class inherits from the Base QueryStep Class.
    /// </summary>
    #region Class Attributes
    /// <summary>
    /// This class is a serializable class
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    #endregion
    public class HandoverDetails: BaseQueryStep
    {
        #region Enum
        /// <summary>
        /// Cell base mask to get cell value
        /// </summary>
        private const int WCDMA_CELL_1_MASK = 0x00000001;
        /// <summary>
        /// One bit per WCDMA_Cells value in enum order, so the requested cells can be compared with
        /// the instrument's active set mask; NodeB1_Cell1 plus NodeB2_Cell1 gives 0x01 | 0x04 =
        /// 0x05.
        /// </summary>
        private const int WCDMA_CELL_2_MASK = 0x00000002;
        private const int WCDMA_CELL_3_MASK = 0x00000004;
        private const int WCDMA_CELL_4_MASK = 0x00000008;
        private const int WCDMA_CELL_5_MASK = 0x00000010;
        private const int WCDMA_CELL_6_MASK = 0x00000020;

        /// <summary>
        /// The emulator reference is not serialized and must be set again after deserialization.
        /// </summary>
        [NonSerialized()]
        internal WCDMA WCDMARef;


        /// <summary>
        /// UE notified NW about result of handover procedure
        /// </summary>
        public enum HOResult
        {
            HOResult_NoResult = 0,
            /// <summary>
            /// UE successfully performed handover
            /// </summary>
            HOResult_Success,
            /// <summary>
            /// UE can't perform handover
            /// </summary>
            HOResult_Failure,
        }
        /// <summary>
        /// Possible active cells
        /// </summary>
        public enum WCDMA_Cells
        {
            NodeB1_Cell1 = 0,
            NodeB1_Cell2,
            NodeB2_Cell1,
            NodeB2_Cell2,
            NodeB3_Cell1,
            NodeB3_Cell2,
        }
        #endregion

        #region Member variables

        /// <summary>
        /// Instrument specific handover result
        /// </summary>
        private HOResult m_HOResult;
       
        /// <summary>
        /// Active set cells which should query
        /// </summary>
        private WCDMA_Cells[] m_ActiveSetCells;

        /// <summary>
        /// RRC signaling queue name used for store handover results
        /// </summary>
        private string m_handoverResultsQueueName;
        
        /// <summary>
        /// number of attempts
        /// </summary>
        private int m_numOfAttempts;

        /// <summary>
        /// Time between attempts
        /// </summary>
        private int m_sleepTimeBetweenAttempts;
        #endregion

        #region Properties
        /// <summary>
        /// Get State Information
        /// </summary>
        public override bool Error
        {
            // Error mirrors Synced, which only a successful active-set match sets, so a reported
            // failure or no-result outcome also reads as an error even though Query returned
            // DLS_SUCCESS.
            get
            {
                if (Synced) 
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets the UMTS Handover result status
        /// </summary>
        [Category("Misc")]
        [Browsable(true)]
        [ComVisibleAttribute(true)]
        [Description("Gets the UMTS Handover result status")]
        public HOResult HandoverResult
        {
            get
            {
                return m_HOResult;
            }
        }

        /// <summary>
        /// Defines Current Active Set Cells for Handover check
        /// </summary>
        [Browsable(false)]
        [Category("Misc")]
        [ComVisibleAttribute(false)]
        [Description("Defines Current Active Set Cells for Handover check")]
        public WCDMA_Cells[] ActiveSetSells
        {
            get
            {
                return m_ActiveSetCells;
            }
            // Same backing field as ActiveSetCells; both setters write and trace the same array.
            set
            {
                // A null array throws in the trace loop right after the field is assigned, and
                // later makes Query fail on its Length check.
                m_ActiveSetCells = value;
                string strTrace = "ActiveSetSells = ";
                foreach (WCDMA_Cells pCell in m_ActiveSetCells)
                {
                    strTrace += pCell.ToString() + " ";
                }
                DLSMain.InstrumentAPITrace(strTrace);
            }
        }

        /// <summary>
        /// Defines Current Active Set Cells for Handover check
        /// </summary>
        [Category("Misc")]
        [Description("Defines Current Active Set Cells for Handover check")] 
        [ComVisibleAttribute(true)]
        [Browsable(true)]
        public WCDMA_Cells[] ActiveSetCells
        {
            get
            {
                return m_ActiveSetCells;
            }
            set
            {
                m_ActiveSetCells = value;
                string strTrace = "ActiveSetCells = ";
                foreach (WCDMA_Cells pCell in m_ActiveSetCells)
                {
                    strTrace += pCell.ToString() + " ";
                }
                DLSMain.InstrumentAPITrace(strTrace);
            }
        }

        #endregion

        #region Constructors / Destructor
        /// <summary>
        /// The WCDMA HandoverDetails Class Constructor
        /// </summary>
        /// <param name="instance"> WCDMA instance</param>
        public HandoverDetails(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        /// <summary>
        /// 10 attempts at 500 ms give roughly 5 seconds each for the handover wait and for the
        /// active-set wait.
        /// </summary>
        protected override void InitializeVars()
        {
            Synced = false;
            m_HOResult = HOResult.HOResult_NoResult;
            m_ActiveSetCells = new WCDMA_Cells[0];
            m_handoverResultsQueueName = "HandoverResultsQueue";
            m_numOfAttempts = 10;
            m_sleepTimeBetweenAttempts = 500;
        }

        /// <summary>
        /// The WCDMA HandoverDetails Class Destructor
        /// </summary>
        ~HandoverDetails()
        {
            // Only drops the array reference; no unmanaged resource is released here.
            m_ActiveSetCells = null;
        }

        #endregion

        #region Class Methods
        /// <summary>
        /// Derived class Query, This Method will be used by the UMTS HandoverDetails Query class
        /// in order to get handover result and cell status
        /// </summary>
        /// <returns>DLS_SUCCESS if query completed successfully and DLS_ERROR if query failed</returns>
        public override DLSResultEnum Query()
        {
            DLSMain.InstrumentAPITrace("HandoverDetails: Query() Enter");

            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            Synced = false; // default is false
            // Reset on every call so a previous Success or Failure is never reported for this run.
            m_HOResult = HOResult.HOResult_NoResult;

            try
            {
                int wcdmaCellMask = 0;
                int foundMessageIndex = -1;
                RRCSignalingQueue.UL_DCCH_Message requestedMessage = RRCSignalingQueue.UL_DCCH_Message.MessageType_Any;
                // start RRC signaling queue
                DLSMain.InstrumentAPITrace("Start UMTS logging queue");
                // Logging captures every message type and channel; the filtering to UL-DCCH
                // handover replies happens later in FindMessage.
                WCDMARef.LogRRCSignalingQueue.RRC_UL_DCCH_Message = RRCSignalingQueue.UL_DCCH_Message.MessageType_Any;
                WCDMARef.LogRRCSignalingQueue.RRC_LogicalChannel = RRCSignalingQueue.LogicalChannel.LOG_CHAN_Any;
                WCDMARef.LogRRCSignalingQueue.StartLogging(m_handoverResultsQueueName);

                //sleep some time and check RRC signaling queue for handover complete or failure message
                int counterAttempts = m_numOfAttempts;
                // Each pass looks for reconfiguration complete, then failure, then
                // handover-to-UTRAN complete; requestedMessage keeps the type that was found,
                // which later decides the outcome.
                while (foundMessageIndex == -1 && counterAttempts > 0)
                {
                    // An empty queue skips the searches but still spends one attempt and one
                    // sleep.
                    if (WCDMARef.LogRRCSignalingQueue.Count(m_handoverResultsQueueName) != 0)
                    {
                        // try to find PhysicalChannelReconfigurationComplete message
                        requestedMessage = RRCSignalingQueue.UL_DCCH_Message.UL_DCCH_PhysicalChannelReconfigurationComplete;
                        WCDMARef.LogRRCSignalingQueue.FindMessage(m_handoverResultsQueueName, (int)requestedMessage,
                                                                RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH,
                                                                -1, -1, out foundMessageIndex);
                        if (foundMessageIndex != -1)
                            break;

                        DLSMain.InstrumentAPITrace("FindMessage - " + requestedMessage.ToString() + " still not found");

                        // try to find PhysicalChannelReconfigurationFailure message
                        requestedMessage = RRCSignalingQueue.UL_DCCH_Message.UL_DCCH_PhysicalChannelReconfigurationFailure;
                        WCDMARef.LogRRCSignalingQueue.FindMessage(m_handoverResultsQueueName, (int)requestedMessage,
                                                                RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH,
                                                                -1, -1, out foundMessageIndex);

                        if (foundMessageIndex != -1)
                            break;
                        
                        DLSMain.InstrumentAPITrace("FindMessage - " + requestedMessage.ToString() + " still not found");

                        // try to find HandoverToUTRANComplete message
                        requestedMessage = RRCSignalingQueue.UL_DCCH_Message.UL_DCCH_HandoverToUTRANComplete;
                        WCDMARef.LogRRCSignalingQueue.FindMessage(m_handoverResultsQueueName, (int)requestedMessage,
                                                                RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH,
                                                                -1, -1, out foundMessageIndex);

                        if (foundMessageIndex != -1)
                            break;

                        DLSMain.InstrumentAPITrace("FindMessage - " + requestedMessage.ToString() + " still not found");
                    }

                        
                    // no handover results received yet, sleep some time
                    DLSMain.InstrumentAPITrace("FindMessage - Handover complete messages still not found, sleeping ...");
                    // The sleep runs even on passes that searched, so a message found on a later
                    // pass has already cost the earlier waits.
                    Thread.Sleep(m_sleepTimeBetweenAttempts);
                    counterAttempts--;
                }

                // clear Log Queue
                DLSMain.InstrumentAPITrace("Clearing Handover Reqults Queue");
                // The queue is cleared and stopped on every path that gets here, so the next query
                // starts with an empty log.
                WCDMARef.LogRRCSignalingQueue.Clear(m_handoverResultsQueueName);
                WCDMARef.LogRRCSignalingQueue.StopLogging(m_handoverResultsQueueName);
                // Zero attempts left means nothing was found; a break leaves the counter at least
                // 1. A missing reply is returned as DLS_SUCCESS with NoResult, not as an error.
                if (counterAttempts == 0)
                {
                    DLSMain.InstrumentAPITrace("FindMessage - Warning, Handover messages not found after given time period");
                    m_ErrMsg = "Handover messages not found after given time period";
                    DLSMain.InstrumentAPITrace("Handover Result = No Result!");
                    m_HOResult = HOResult.HOResult_NoResult;

                    Result = DLSResultEnum.DLS_SUCCESS;
                    return Result;
                }

                DLSMain.InstrumentAPITrace("FindMessage - " + requestedMessage.ToString() + " found, messageIndex = " + foundMessageIndex);

                // A reported failure ends the query before call state or active set are checked;
                // the result is still DLS_SUCCESS.
                if (requestedMessage == RRCSignalingQueue.UL_DCCH_Message.UL_DCCH_PhysicalChannelReconfigurationFailure)
                {
                    DLSMain.InstrumentAPITrace("Handover Result = Failure!");
                    m_ErrMsg = "Reconfiguration Failure occured";
                    m_HOResult = HOResult.HOResult_Failure;

                    Result = DLSResultEnum.DLS_SUCCESS;
                    return Result;
                }

                // check that call is active
                DLSMain.InstrumentAPITrace("Getting Call State");
                // Runs the shared call-state query; either a voice or a data call counts as a
                // surviving call.
                WCDMARef.GetCallState.Query();
                if (WCDMARef.GetCallState.DataCallActive || WCDMARef.GetCallState.VoiceCallActive)
                {
                    DLSMain.InstrumentAPITrace("Call is active");
                }
                else
                {
                    DLSMain.InstrumentAPITrace("No active calls detected");
                    m_ErrMsg = "No active calls detected";
                    DLSMain.InstrumentAPITrace("Handover Result = Failure!");
                    m_HOResult = HOResult.HOResult_Failure;

                    Result = DLSResultEnum.DLS_SUCCESS;
                    return Result;
                }


                //active set query, test that have required cells after HO
                DLSMain.InstrumentAPITrace("Checking Active Set contents");

                // sanity check on query cells
                if (m_ActiveSetCells.Length == 0)
                {
                    throw new DLSException("Error: No Active Set Cells found in query list. Active Set query list must contain at least one cell");
                }

                // create cell query mask
                foreach (WCDMA_Cells cell in m_ActiveSetCells)
                {
                    switch (cell)
                    {
                        case WCDMA_Cells.NodeB1_Cell1:
                            wcdmaCellMask |= WCDMA_CELL_1_MASK;
                            break;
                        case WCDMA_Cells.NodeB1_Cell2:
                            wcdmaCellMask |= WCDMA_CELL_2_MASK;
                            break;
                        case WCDMA_Cells.NodeB2_Cell1:
                            wcdmaCellMask |= WCDMA_CELL_3_MASK;
                            break;
                        case WCDMA_Cells.NodeB2_Cell2:
                            wcdmaCellMask |= WCDMA_CELL_4_MASK;
                            break;
                        case WCDMA_Cells.NodeB3_Cell1:
                            wcdmaCellMask |= WCDMA_CELL_5_MASK;
                            break;
                        case WCDMA_Cells.NodeB3_Cell2:
                            wcdmaCellMask |= WCDMA_CELL_6_MASK;
                            break;
                        default:
                            Synced = false;
                            throw new DLSException("Unsupported target cell" + cell.ToString());
                    }
                }

                // query Active Set
                counterAttempts = m_numOfAttempts;
                // The active set may still be updating after the handover reply, so a mismatch is
                // retried with the same wait and attempt count as above.
                while(counterAttempts > 0)
                {
                    DLSMain.InstrumentAPITrace("Getting Active Set from Instrument");
                    WCDMARef.ActiveSet.Query();

                    //compare Active Set results with requested cells
                    if (WCDMARef.ActiveSet.CurrentActiveSet > 0)
                    {
                        DLSMain.InstrumentAPITrace("Active Set contains the following mask: " + WCDMARef.ActiveSet.CurrentActiveSet.ToString());

                        // The match must be exact: extra or missing cells both count as a
                        // mismatch.
                        if (WCDMARef.ActiveSet.CurrentActiveSet == wcdmaCellMask)
                        {
                            //OK, Active Set contains all requested cells. Handover successful
                            string strTrace = "Active Set contains all requested cells: ";
                            foreach (WCDMA_Cells pCell in m_ActiveSetCells)
                            {
                                strTrace += pCell.ToString() + " ";
                            }
                            DLSMain.InstrumentAPITrace(strTrace);
                            DLSMain.InstrumentAPITrace("Handover Result = Success!");
                            m_ErrMsg = "Handover successfull";
                            m_HOResult = HOResult.HOResult_Success;
                            Synced = true;
                            Result = DLSResultEnum.DLS_SUCCESS;
                            return Result;
                        }
                        else
                        {
                            // cell masks do not match, sleep some time
                            DLSMain.InstrumentAPITrace("Current Active Set and requested cells are not match, sleeping ...");
                            Thread.Sleep(m_sleepTimeBetweenAttempts);
                            counterAttempts--;
                        }
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("No cells detected in Active Set!");
                        m_ErrMsg = "No cells detected in Active Set!";
                        DLSMain.InstrumentAPITrace("Handover Result = Failure!");
                        m_HOResult = HOResult.HOResult_Failure;
                        Result = DLSResultEnum.DLS_SUCCESS;
                        return Result;
                    }
                }
                // Reached only after all retries mismatched, since every other exit returns inside
                // the loop.
                if (counterAttempts == 0)
                {
                    DLSMain.InstrumentAPITrace("Current Active Set and requested cells are not match!");
                    m_ErrMsg = "Current Active Set and requested cells are not match!";
                    DLSMain.InstrumentAPITrace("Handover Result = Failure!");
                    m_HOResult = HOResult.HOResult_Failure;
                    Result = DLSResultEnum.DLS_SUCCESS;

                }
              
            }
            catch (System.Exception e)
            {
                // Errors, including the empty-list and unsupported-cell cases, reach the caller as
                // a DLSError.
                throw new DLSError("Error occurred during UMTS Handover Details Query", e);
            }

            return Result;
        }
        #endregion
    }
}
