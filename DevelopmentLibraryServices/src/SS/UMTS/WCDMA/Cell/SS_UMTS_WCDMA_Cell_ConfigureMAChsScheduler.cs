/*
 * Sends MAC-hs scheduler settings for a cell's NodeB to the network emulator. Two groups of
 * settings are tracked by separate dirty flags: the scheduler parameters (algorithm, inter-TTI,
 * HARQ process count) and the scheduler mode. Commit sends each dirty group and clears its flag
 * once the instrument call returns. The mode is refused while a 3G voice or data call is active.
 * ConfigureMAChsScheduler offers the same behaviour as a browsable, COM-visible class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;

using LoggingFactory;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class MAChsScheduler : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        /// <summary>
        /// Set to 0 in InitializeVars and not changed elsewhere in this class; it is sent as the
        /// scheduler algorithm in every parameter update.
        /// </summary>
        private int m_SchedulerAlgorithm;

        #region PropertyInterTTI

        /// <summary>
        /// Values start at 1, so each member's number equals the inter-TTI count it names.
        /// </summary>
        public enum MAChsInterTTIEnum
        {
            MACHS_INTER_TTI_1 = 1,
            MACHS_INTER_TTI_2,
            MACHS_INTER_TTI_3,
            MACHS_INTER_TTI_4,
            MACHS_INTER_TTI_5,
            MACHS_INTER_TTI_6,
        }

        private MAChsInterTTIEnum m_InterTTI;
        public MAChsInterTTIEnum InterTTI
        {
            get { return m_InterTTI; }
            set
            {
                m_InterTTI = value;
                m_SchedulerAlgorithm_IsDirty = true;
            }
        }

        #endregion // PropertyInterTTI

        #region PropertyNumHARQProcesses

        public enum MAChsNumHARQProcessesEnum
        {
            /// <summary>
            /// Numbered from 1, so the int cast in Commit gives the process count directly; for
            /// example, MACHS_NUM_HARQ_PROCESSES_6 sends 6.
            /// </summary>
            MACHS_NUM_HARQ_PROCESSES_1 = 1,
            MACHS_NUM_HARQ_PROCESSES_2,
            MACHS_NUM_HARQ_PROCESSES_3,
            MACHS_NUM_HARQ_PROCESSES_4,
            MACHS_NUM_HARQ_PROCESSES_5,
            MACHS_NUM_HARQ_PROCESSES_6
        }

        private MAChsNumHARQProcessesEnum m_NumHARQProcesses;
        public MAChsNumHARQProcessesEnum NumHARQProcesses
        {
            get { return m_NumHARQProcesses; }
            set
            {
                m_NumHARQProcesses = value;
                m_SchedulerAlgorithm_IsDirty = true;
            }
        }

        /// <summary>
        /// Shared by InterTTI and NumHARQProcesses; setting either one resends both, together with
        /// the algorithm.
        /// </summary>
        private bool m_SchedulerAlgorithm_IsDirty;
        #endregion // PropertyNumHARQProcesses

        #region PropertySchedulerMode

        public enum MAChsSchedulerModeEnum //11.3.9.1
        {
            MACHS_SCHED_ALGO_NORMAL,
            MACHS_SCHED_ALGO_RIGID,
        }

        private MAChsSchedulerModeEnum m_SchedulerMode;
        public MAChsSchedulerModeEnum SchedulerMode
        {
            get { return m_SchedulerMode; }
            set
            {
                m_SchedulerMode = value;
                m_SchedulerMode_IsDirty = true;
            }
        }

        private bool m_SchedulerMode_IsDirty;
        #endregion // PropertySchedulerMode

        //constructor for instantiating parent instances
        public MAChsScheduler(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_SchedulerAlgorithm = 0;
            m_InterTTI = MAChsInterTTIEnum.MACHS_INTER_TTI_1;
            m_NumHARQProcesses = MAChsNumHARQProcessesEnum.MACHS_NUM_HARQ_PROCESSES_6;
            m_SchedulerMode = MAChsSchedulerModeEnum.MACHS_SCHED_ALGO_NORMAL;

            SetDirtyBits(true);
        }
        /// <summary>
        /// Sets both flags together; InitializeVars passes true, so the first Commit sends every
        /// setting.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SchedulerAlgorithm_IsDirty = DirtyBitState;
            m_SchedulerMode_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum ReturnResult = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper AAHS =
                    (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPIClass RNC = (AirAccessHSRNCAPIClass)AAHS.RNC;

                // Get the NodeB reference index
                Int32 BTSIndex = CellRef.GetAANodeBIndex();

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + BTSIndex);


                // Parameters are sent before the mode, so if the mode check then throws, the
                // parameters are already sent and their flag cleared while the mode stays dirty.
                if (m_SchedulerAlgorithm_IsDirty)
                {
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + BTSIndex + "].SetMAChsSchedulerParams", m_SchedulerAlgorithm, m_InterTTI, m_NumHARQProcesses);
                    RNC.NodeB[BTSIndex].SetMAChsSchedulerParams((AAHS_MACHS_SCHEDULER_ALGORITHM_ENUM)m_SchedulerAlgorithm, m_InterTTI, (int)m_NumHARQProcesses);
                    m_SchedulerAlgorithm_IsDirty = false;
                }

                // The call checks read the CallState flags as they stand; this method does not
                // query the call state itself, so they reflect the most recent Query made
                // elsewhere.
                if (m_SchedulerMode_IsDirty)
                {
                    //The scheduler mode may only be set when no Voice or Data Call is active.
                    if (CellRef.WCDMARef.CallState.VoiceCallActive == true)
                    {
                        throw new DLSError("Active 3G Voice Call found. No call may be active while setting the MAChs Scheduler Mode. ");
                    }
                    if (CellRef.WCDMARef.CallState.DataCallActive == true)
                    {
                        throw new DLSError("Active Data Call found. No call may be active while setting the MAChs Scheduler Mode.");
                    }

                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + BTSIndex + "].SetMAChsSchedulerMode", m_SchedulerMode);
                    RNC.NodeB[BTSIndex].SetMAChsSchedulerMode((AAHS_MACHS_SCHEDULER_MODE_ENUM)m_SchedulerMode);
                    m_SchedulerMode_IsDirty = false;
                }

                ReturnResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Errors, including the call-active DLSErrors, are rethrown wrapped, so Commit
                // either returns DLS_SUCCESS or throws.
                throw new DLSError("Error in configuring the MAC Scheduler Parameters", e);
            }
            return ReturnResult;
        }

        /// <summary>
        /// Assigning through the properties marks the parameter group dirty even when the values
        /// are unchanged, so this overload always resends the parameters.
        /// </summary>
        public DLSResultEnum Commit(MAChsInterTTIEnum InterTTI, MAChsNumHARQProcessesEnum NumHARQProcesses)
        {
            this.InterTTI = InterTTI;
            this.NumHARQProcesses = NumHARQProcesses; 
            return Commit();
        }

        /// <summary>
        /// Likewise the mode is always resent here, and so is always subject to the no-call check.
        /// </summary>
        public DLSResultEnum Commit(MAChsSchedulerModeEnum SchedulerMode)
        {
            this.SchedulerMode = SchedulerMode;
            return Commit();
        }

    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureMAChsScheduler : MAChsScheduler
    {
        /// <summary>
        /// The base constructor already stores instance in CellRef and runs InitializeVars; this
        /// subclass adds only the COM and designer attributes.
        /// </summary>
        public ConfigureMAChsScheduler(Cell instance)
            : base(instance)
        {
            CellRef = instance;
        }
    }
}
