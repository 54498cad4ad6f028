/*
 * Ramps the downlink power of one simulated cell in steps on a background thread, as a test-case
 * step. Invoke calls StartPowerRampThread, which reads RAN_Name to choose the radio technology and
 * cell slot. It then either starts a CustomThread running PowerRampUMTS, PowerRampLTE,
 * PowerRampCDMA1X or PowerRampEVDO, or, when Enabled is false, sets Done on the action whose ramp
 * is running. The static thread fields are shared by every instance, and a new ramp starts only
 * when its slot is null; each worker clears its slot once PowerRamp returns. PowerRamp sets the
 * starting power, then adds Step_Size after each Step_Delay for Total_Steps steps, clamping and
 * committing each value to DLSRef under a lock.
 */
namespace DLTestCaseSteps
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Net.Sockets;

    using DevelopmentLibraryServices;
    using DLTestCase;

    /// <summary>
    /// Test-case action whose ramp settings live in a nested CPower_Ramping_Options instance; most
    /// public properties only forward to that object's fields.
    /// </summary>
    [Serializable()]
    public class CPowerRampAction : CAction
    {
        #region Properties

        public double Starting_Power
        {
            get { return Power_Ramping_Options.Starting_Power; }
            set { Power_Ramping_Options.Starting_Power = value; }
        }

        /// <summary>
        /// Added to the power once per step, so a negative value lowers the power. With the
        /// defaults of -60 start, -2 step and 20 steps, the ramp ends at -60 + (-2 × 20) = -100.
        /// </summary>
        public double Step_Size
        {
            get { return Power_Ramping_Options.Step_Size; }
            set { Power_Ramping_Options.Step_Size = value; }
        }

        /// <summary>
        /// Passed unchanged as the first argument of BaseTestCase.CustomSleep before every step.
        /// </summary>
        public double Step_Delay
        {
            get { return Power_Ramping_Options.Step_Delay; }
            set { Power_Ramping_Options.Step_Delay = value; }
        }

        /// <summary>
        /// Number of increments after the starting power is set; 0 sets only the starting power.
        /// </summary>
        public int Total_Steps
        {
            get { return Power_Ramping_Options.Total_Steps; }
            set { Power_Ramping_Options.Total_Steps = value; }
        }

        /// <summary>
        /// True starts a ramp for RAN_Name; false asks the ramp already running for that slot to
        /// finish by setting its action's Done.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Only the UMTS setter reads this, and only on the stepped calls, not on the initial call
        /// at the starting power.
        /// </summary>
        public CPower_Ramping_Options.AWGNHandlingEnum AWGNHandlingOptions
        {
            get { return Power_Ramping_Options.AWGNHandlingOptions; }
            set { Power_Ramping_Options.AWGNHandlingOptions = value; }
        }

        /// <summary>
        /// Accepted forms start with "eCell", "Cell", "NodeB", "cdmaCell" or "evdoCell". The last
        /// character is parsed as the 1-based cell number, and "NodeBx Celly" is rewritten to "Cell
        /// n" when the ramp starts.
        /// </summary>
        public string RAN_Name
        {
            get { return m_RAN_Name; }
            set { m_RAN_Name = value; }
        }

        #endregion

        #region Private Data

        /// <summary>
        /// Internal so PowerRamp can read the settings from the action passed as the thread
        /// argument.
        /// </summary>
        internal CPower_Ramping_Options Power_Ramping_Options = new CPower_Ramping_Options();


        protected bool m_Enabled = true;
        [DefaultValue("Cell 1")]
        private string m_RAN_Name = "Cell 1";


        /// <summary>
        /// Clamping limits used by SetUMTSCellPower; values outside them are pinned to the nearer
        /// bound rather than rejected. The log messages give these powers in dBm.
        /// </summary>
        private double CELL_POWER_LOWER_BOUND = -105;
        private double CELL_POWER_UPPER_BOUND = -50;

        /// <summary>
        /// Clamping limits used by SetLTECellPower.
        /// </summary>
        private double eCELL_POWER_LOWER_BOUND = -142;
        private double eCELL_POWER_UPPER_BOUND = -40;

        /// <summary>
        /// Clamping limits used by SetCDMA1XCellPower.
        /// </summary>
        private double cdmaCELL_POWER_LOWER_BOUND = -103;
        private double cdmaCELL_POWER_UPPER_BOUND = -34;

        /// <summary>
        /// Clamping limits used by SetEVDOCellPower.
        /// </summary>
        private double evdoCELL_POWER_LOWER_BOUND = -103;
        private double evdoCELL_POWER_UPPER_BOUND = -35;

        /// <summary>
        /// Static, so shared by all actions. Each slot is indexed by cell number minus one, and
        /// null means no ramp is recorded for that cell.
        /// </summary>
        internal static BaseDLTestCase.CustomThread[] m_powerRampThreadUMTS = new BaseDLTestCase.CustomThread[6];
        internal static BaseDLTestCase.CustomThread[] m_powerRampThreadLTE = new BaseDLTestCase.CustomThread[4];
        /// <summary>
        /// CDMA 1X and EVDO each have a single slot, whatever cell number the name carries.
        /// </summary>
        internal static BaseDLTestCase.CustomThread m_powerRampThreadCDMA1X = null;
        internal static BaseDLTestCase.CustomThread m_powerRampThreadEVDO = null;
        #endregion

        #region Constructors/Destructor

        protected CPowerRampAction() { }

        public CPowerRampAction(object parent) : base(parent) { }

        #endregion

        #region Methods
        #region Public

        /// <summary>
        /// Returns DLSOk as soon as the thread is started or stopped. Errors raised during the ramp
        /// are stored in m_LastError instead of being returned here.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            base.Invoke();

            StartPowerRampThread(this);

            return DLSResultEnum.DLSOk;

        }

        /// <summary>
        /// Re-exposed with Browsable(true) so these base properties appear in a property grid.
        /// </summary>
        [Browsable(true)]
        public override bool Done
        {
            get { return base.Done; }
            set { base.Done = value; }
        }

        [Browsable(true)]
        public override bool Blocking
        {
            get { return base.Blocking; }
            set { base.Blocking = value; }
        }

        [Browsable(true)]
        public override int SyncTimeOut
        {
            get { return base.SyncTimeOut; }
            set { base.SyncTimeOut = value; }
        }

        #endregion

        #region Internal

        internal void StartPowerRampThread(object o)
        {
            // Callers pass this action, so the ramp settings and RAN_Name come from it.
            CPowerRampAction powerRampInfo = (CPowerRampAction)o;
            m_LastError = null;

            if (powerRampInfo.RAN_Name.StartsWith("eCell"))
            {
                // Uses only the final digit, so "eCell2" gives index 1 and "eCell12" also gives
                // index 1. A non-digit final character makes int.Parse throw.
                int index = int.Parse(powerRampInfo.RAN_Name.Substring(powerRampInfo.RAN_Name.Length - 1)) - 1;
                // An out-of-range index only posts a message; execution goes on and uses the
                // index.
                if (!(0 <= index && index <= 4))
                {
                    if (TCRef != null)
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The LTE cell Id is incorrect" + index);
                }

                if (powerRampInfo.Enabled)
                {
                    // A non-null slot means a ramp for this cell is still recorded, so a second
                    // one is refused with a message.
                    if (m_powerRampThreadLTE[index] == null)
                    {
                        m_powerRampThreadLTE[index] = new BaseDLTestCase.CustomThread(PowerRampLTE, "Power Ramp LTE cell" + index + 1, powerRampInfo);
                        m_powerRampThreadLTE[index].Start();
                    }
                    else
                    {
                        if (TCRef != null)
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cannot start power ramp thread because already in progress.");
                    }
                }
                else
                {
                    // Stopping only flags the running action's Done; the thread is not aborted
                    // here.
                    if (m_powerRampThreadLTE[index] != null && m_powerRampThreadLTE[index].o != null)
                        ((CPowerRampAction)m_powerRampThreadLTE[index].o).Done = true;
                };
                return;
            }

            if (powerRampInfo.RAN_Name.StartsWith("Cell") || powerRampInfo.RAN_Name.StartsWith("NodeB"))
            {
                if (powerRampInfo.RAN_Name.StartsWith("NodeB"))
                {
                    // if UMTS NodeB name is entered, convert it to cell name
                    // NodeBx Cellx to Cell n
                    int nodeB_ind, cell_ind;
                    // Subtracting 48, the code of '0', turns the digit character into its value.
                    // For "NodeB2 Cell1", position 5 is '2' → 2 and position 11 is '1' → 1. A name
                    // shorter than 12 characters throws IndexOutOfRangeException.
                    nodeB_ind = Convert.ToInt32(powerRampInfo.RAN_Name[5]) - 48;
                    cell_ind = Convert.ToInt32(powerRampInfo.RAN_Name[11]) - 48;
                    if (!(1 <= nodeB_ind && nodeB_ind <= 3 && 1 <= cell_ind && cell_ind <= 2))
                    {
                        throw new Exception("Invalid index in UMTS RAN Name, must follow 'NodeBx Cellx' convention where x is [1-3] for NodeB and [1-2] for Cell");
                    }
                    else
                    {
                        // Numbers the cells two per NodeB: NodeB2 Cell1 gives (2−1)×2+1 = 3, so
                        // "Cell 3". The allowed ranges give Cell 1 to Cell 6, matching the six
                        // UMTS slots.
                        powerRampInfo.RAN_Name = "Cell " + ((nodeB_ind - 1) * 2 + cell_ind);
                    }
                }
                    
                // After the rewrite, "Cell 3" gives index 2.
                int index = int.Parse(powerRampInfo.RAN_Name.Substring(powerRampInfo.RAN_Name.Length - 1)) - 1;
                if (!(0 <= index && index <= 6))
                {
                    if (TCRef != null)
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The UMTS cell Id is incorrect" + index);
                }

                if (powerRampInfo.Enabled)
                {
                    if (m_powerRampThreadUMTS[index] == null)
                    {
                        m_powerRampThreadUMTS[index] = new BaseDLTestCase.CustomThread(PowerRampUMTS, "Power Ramp UMTS cell" + index + 1, powerRampInfo);
                        m_powerRampThreadUMTS[index].Start();
                    }
                    else
                    {
                        if (TCRef != null)
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cannot start power ramp thread because already in progress.");
                    }
                }
                else
                {
                    if (m_powerRampThreadUMTS[index] != null && m_powerRampThreadUMTS[index].o != null)
                        ((CPowerRampAction)m_powerRampThreadUMTS[index].o).Done = true;
                };
                return;
            }
            // No index is parsed here. PowerRamp later takes the last character of the name, so
            // "cdmaCell1" drives BTS[0].
            if (powerRampInfo.RAN_Name.StartsWith("cdmaCell"))
            {
                if (powerRampInfo.Enabled)
                {
                    if (m_powerRampThreadCDMA1X == null)
                    {
                        m_powerRampThreadCDMA1X = new BaseDLTestCase.CustomThread(PowerRampCDMA1X, "Power Ramp CDMA 1X", powerRampInfo);
                        m_powerRampThreadCDMA1X.Start();
                    }
                    else
                    {
                        if (TCRef != null)
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cannot start power ramp thread because already in progress.");
                    }
                }
                else
                {
                    if (m_powerRampThreadCDMA1X != null && m_powerRampThreadCDMA1X.o != null)
                        ((CPowerRampAction)m_powerRampThreadCDMA1X.o).Done = true;
                };
                return;
            }

            if (powerRampInfo.RAN_Name.StartsWith("evdoCell"))
            {
                if (powerRampInfo.Enabled)
                {
                    if (m_powerRampThreadEVDO == null)
                    {
                        m_powerRampThreadEVDO = new BaseDLTestCase.CustomThread(PowerRampEVDO, "Power Ramp EVDO", powerRampInfo);
                        m_powerRampThreadEVDO.Start();
                    }
                    else if (TCRef != null)
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cannot start power ramp thread because already in progress.");
                }
                else
                {
                    if (m_powerRampThreadEVDO != null && m_powerRampThreadEVDO.o != null)
                        ((CPowerRampAction)m_powerRampThreadEVDO.o).Done = true;
                };
                return;
            }

            // Reached only when the name matches none of the prefixes above.
            throw new Exception("Wrong Cell name");
        }

        /// <summary>
        /// Blocks on the UMTS and LTE threads at the given slot, then on the CDMA 1X and EVDO
        /// threads, one after another.
        /// </summary>
        private void WaitUntilPowerRampThreadDone(int index = 0)
        {
            if (m_powerRampThreadUMTS[index] != null)
                m_powerRampThreadUMTS[index].WaitUntilDone();
            if (m_powerRampThreadLTE[index] != null)
                m_powerRampThreadLTE[index].WaitUntilDone();
            if (m_powerRampThreadCDMA1X != null)
                m_powerRampThreadCDMA1X.WaitUntilDone();
            if (m_powerRampThreadEVDO != null)
                m_powerRampThreadEVDO.WaitUntilDone();
        }

        /// <summary>
        /// Aborts and clears every recorded thread. With the default index 0, only slot 0 of the
        /// UMTS and LTE arrays is touched.
        /// </summary>
        internal void StopPowerRampThread(int index = 0)
        {
            if (m_powerRampThreadUMTS[index] != null)
            {
                m_powerRampThreadUMTS[index].Abort();
                m_powerRampThreadUMTS[index] = null;
            }
            if (m_powerRampThreadLTE[index] != null)
            {
                m_powerRampThreadLTE[index].Abort();
                m_powerRampThreadLTE[index] = null;
            }
            if (m_powerRampThreadCDMA1X != null)
            {
                m_powerRampThreadCDMA1X.Abort();
                m_powerRampThreadCDMA1X = null;
            }
            if (m_powerRampThreadEVDO != null)
            {
                m_powerRampThreadEVDO.Abort();
                m_powerRampThreadEVDO = null;
            }
        }

        #endregion

        #region Private
        
        /// <summary>
        /// Worker body. The slot is cleared after PowerRamp returns on every path shown, including
        /// the error returns, so a later Invoke can start a new ramp for this cell.
        /// </summary>
        private void PowerRampUMTS(object o)
        {
            PowerRamp(CPowerRampAction.RadioAccessTechnology.UMTS, o);

            CPowerRampAction pri = (CPowerRampAction)o;
            // RAN_Name was already rewritten from the NodeB form, so this index matches the slot
            // chosen at start.
            int index = int.Parse(pri.RAN_Name.Substring(pri.RAN_Name.Length - 1)) - 1;
            m_powerRampThreadUMTS[index] = null;
        }

        private void PowerRampLTE(object o)
        {
            PowerRamp(CPowerRampAction.RadioAccessTechnology.LTE, o);

            CPowerRampAction pri = (CPowerRampAction)o;
            int index = int.Parse(pri.RAN_Name.Substring(pri.RAN_Name.Length - 1)) - 1;
            m_powerRampThreadLTE[index] = null;
        }
        
        private void PowerRampCDMA1X(object o)
        {
            PowerRamp(CPowerRampAction.RadioAccessTechnology.CDMA1X, o);

            m_powerRampThreadCDMA1X = null;
        }

        private void PowerRampEVDO(object o)
        {
            PowerRamp(CPowerRampAction.RadioAccessTechnology.EVDO, o);

            m_powerRampThreadEVDO = null;
        }

        /// <summary>
        /// Selects which setter PowerRamp calls and which thread slot a worker clears.
        /// </summary>
        public enum RadioAccessTechnology
        {
            UMTS,
            LTE,
            CDMA1X,
            EVDO
        }

        /// <summary>
        /// Runs on the worker thread. Its outcome is reported through m_LastError and m_IsDone on
        /// this action and through messages posted to TCRef.
        /// </summary>
        private void PowerRamp(RadioAccessTechnology RAT, object o)
        {
            CPowerRampAction powerRampInfo = (CPowerRampAction)o;

            CPowerRampAction.CPower_Ramping_Options p;

            // Every branch picks the same options object. A value outside the enum throws before
            // any power is set.
            if (RAT == RadioAccessTechnology.UMTS)
            {
                p = powerRampInfo.Power_Ramping_Options;
            }
            else if (RAT == RadioAccessTechnology.LTE)
            {
                p = powerRampInfo.Power_Ramping_Options;
            }
            else if (RAT == RadioAccessTechnology.CDMA1X)
            {
                p = powerRampInfo.Power_Ramping_Options;
            }
            else if (RAT == RadioAccessTechnology.EVDO)
            {
                p = powerRampInfo.Power_Ramping_Options;
            }
            else
                throw new Exception("Invalid RadioAccessTechnology enum: " + (int)RAT);

            double startingPower = powerRampInfo.Power_Ramping_Options.Starting_Power;
            // Used only in the start and complete messages. It is not clamped, so it can differ
            // from the last power actually applied.
            double endPower = startingPower + powerRampInfo.Power_Ramping_Options.Step_Size * powerRampInfo.Power_Ramping_Options.Total_Steps;
            // Reads RAN_Name of this action, not of the argument, as the 1-based cell number; each
            // setter is given cell_ind − 1.
            int cell_ind = int.Parse(RAN_Name.Substring(RAN_Name.Length - 1));
            if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Start Power Ramp of " + RAT.ToString() + " Cell " + cell_ind + " from " + startingPower.ToString("F2") + " to " + endPower.ToString("F2") + " dBm");


            //override with start power
            double power = p.Starting_Power;

            // The starting power is applied before the first delay. For UMTS this overload resets
            // AWGN handling to Default with a step delta of 0.
            try
            {
                if (RAT == RadioAccessTechnology.UMTS)
                    SetUMTSCellPower(power, cell_ind - 1);
                else if (RAT == RadioAccessTechnology.LTE)
                    SetLTECellPower(power, cell_ind - 1);
                else if (RAT == RadioAccessTechnology.CDMA1X)
                    SetCDMA1XCellPower(power, cell_ind - 1);
                else if (RAT == RadioAccessTechnology.EVDO)
                    SetEVDOCellPower(power, cell_ind - 1);
            }
            catch (Exception e)
            {
                //if set cell power error happens, abort power ramping
                if (m_Error_Handling == ErrorHandlingType.Fail)
                {
                    // The error message is posted only when error handling is Fail, but the
                    // exception is stored and the ramp ends either way.
                    if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Invalid Power Level: " + power);
                }
                // Ending here skips the complete message; the worker wrapper still clears the
                // thread slot afterwards.
                m_LastError = e;
                m_IsDone = true;
                return;
            }

            // Each step sleeps first, so the first change comes one delay after the starting
            // power.
            for (int i = 0; i < p.Total_Steps; i++)
            {
                BaseTestCase.CustomSleep(p.Step_Delay, 50);

                // Setting the action's Tag to "Abort" ends the loop before the next step, and
                // again after a step is applied. The complete message is still posted and done is
                // set.
                if (powerRampInfo.Tag != null && (string)powerRampInfo.Tag == "Abort") break;

                // The running value is never clamped here, only inside the setter. For a UMTS cell
                // starting at -60 with step -2, step 23 gives -106, which is sent as -105, while
                // later steps keep falling.
                power += p.Step_Size;
                // Read again on each step, so a change made during the ramp takes effect on the
                // next UMTS step.
                CPower_Ramping_Options.AWGNHandlingEnum AWGNHandlingOptions = p.AWGNHandlingOptions;

                try
                {
                    if (RAT == RadioAccessTechnology.UMTS)
                        SetUMTSCellPower(power, AWGNHandlingOptions, p.Step_Size, cell_ind - 1);
                    else if (RAT == RadioAccessTechnology.LTE)
                        SetLTECellPower(power, cell_ind - 1);
                    else if (RAT == RadioAccessTechnology.CDMA1X)
                        SetCDMA1XCellPower(power, cell_ind - 1);
                    else if (RAT == RadioAccessTechnology.EVDO)
                        SetEVDOCellPower(power, cell_ind - 1);
                }
                catch (Exception e)
                {
                    //if set cell power error happens, abort power ramping
                    if (m_Error_Handling == ErrorHandlingType.Fail)
                    {
                        if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Invalid Power Level: " + power);
                    }
                    m_LastError = e;
                    m_IsDone = true;
                    return;
                }
                //if done, force exit
                if (powerRampInfo.Tag != null && (string)powerRampInfo.Tag == "Abort") break;
            }

            if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Complete Power Ramp of " + RAT.ToString() + " Cell " + cell_ind + " from " + startingPower.ToString("F2") + " to " + endPower.ToString("F2") + " dBm");
            m_IsDone = true;
        }

        /// <summary>
        /// Applies the power with Default AWGN handling and a zero ramp step delta.
        /// </summary>
        private void SetUMTSCellPower(double cellPower, int index = 0)
        {
            SetUMTSCellPower(cellPower, CPower_Ramping_Options.AWGNHandlingEnum.Default, 0, index);
        }

        /// <summary>
        /// Clamps to [-105, -50]. Fixed_Noise sends the step size as the ramp step delta; Default
        /// and Fixed_SNR both send Default with delta 0.
        /// </summary>
        private void SetUMTSCellPower(double cellPower, CPower_Ramping_Options.AWGNHandlingEnum AWGNHandlingOptions, double AWGNStepSize, int index = 0)
        {
            //limit power to bounds
            if (cellPower < CELL_POWER_LOWER_BOUND)
            {
                cellPower = CELL_POWER_LOWER_BOUND;
            }
            else if (cellPower > CELL_POWER_UPPER_BOUND)
            {
                cellPower = CELL_POWER_UPPER_BOUND;
            }

            if (TCRef != null)
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set UMTS Cell " + (index+1) + " Power to " + cellPower.ToString("F2") + " dBm");

            // Locking DLSRef serialises hardware access between ramp threads for different cells,
            // so each set-and-commit sequence is applied as a unit.
            lock (DLSRef)
            {
                DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.PowerLevel = cellPower;
                // If the AWGN members raise MissingMethodException, that exception is swallowed so
                // the power level set above is still committed.
                try
                {
                    if (AWGNHandlingOptions == CPower_Ramping_Options.AWGNHandlingEnum.Fixed_Noise)
                    {
                        DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.AWGNHandlingOptions = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.TxRxPower.AWGNHandlingEnum.Fixed_Noise;
                        DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.PowerRampStepDelta = AWGNStepSize;
                    }
                    else
                    {
                        DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.AWGNHandlingOptions = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.TxRxPower.AWGNHandlingEnum.Default;
                        DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.PowerRampStepDelta = 0;
                    }
                }
                catch (System.MissingMethodException) { };

                DLSRef.SS.UMTS.WCDMA.Cell[index].PHY.TxRxPower.Commit();
            }

            // Logs the clamped value with the current time into a data series named after the
            // property path it was written to.
            if (TCRef != null) TCRef.AddDataSeriesData("", 0, 0, "DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell[" + index + "].PHY.TxRxPower.PowerLevel", 0, DateTime.Now, cellPower, "", true, "enumColor_Black", "enumLineStyle_Solid", 0);

        }

        /// <summary>
        /// Clamps to [-142, -40] and writes the RSTP value of the eNodeB at the given index.
        /// </summary>
        private void SetLTECellPower(double cellPower, int index = 0)
        {
            //limit power to bounds
            if (cellPower < eCELL_POWER_LOWER_BOUND)
            {
                cellPower = eCELL_POWER_LOWER_BOUND;
            }
            else if (cellPower > eCELL_POWER_UPPER_BOUND)
            {
                cellPower = eCELL_POWER_UPPER_BOUND;
            }

            if (TCRef != null)
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set LTE Cell " + (index+1) + " Power to " + cellPower.ToString("F2") + " dBm");

            lock (DLSRef)
            {
                DLSRef.SS.LTE.eNodeB[index].PHY.PowerLevel.RSTP = cellPower;
                DLSRef.SS.LTE.eNodeB[index].PHY.PowerLevel.Commit();
            }

            if (TCRef != null) TCRef.AddDataSeriesData("", 0, 0, "DevelopmentLibraryServices.SS.LTE.eNodeB[" + index + "].PHY.PowerLevel.RSTP", 0, DateTime.Now, cellPower, "", true, "enumColor_Black", "enumLineStyle_Solid", 0);
        }

        /// <summary>
        /// Clamps to [-103, -34]. The BTS index comes from the cell number, while the BSC is always
        /// entry 0.
        /// </summary>
        private void SetCDMA1XCellPower(double cellPower, int index = 0)
        {
            //limit power to bounds
            if (cellPower < cdmaCELL_POWER_LOWER_BOUND)
            {
                cellPower = cdmaCELL_POWER_LOWER_BOUND;
            }
            else if (cellPower > cdmaCELL_POWER_UPPER_BOUND)
            {
                cellPower = cdmaCELL_POWER_UPPER_BOUND;
            }

            if (TCRef != null)
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set CDMA 1X Cell " + (index+1) + " Power to " + cellPower.ToString("F2") + " dBm");

            lock (DLSRef)
            {
                DLSRef.SS.C2K.BSC[0].BTS[index].PHY.PowerLevel.TxPowerLevel = cellPower;
                DLSRef.SS.C2K.BSC[0].BTS[index].PHY.PowerLevel.Commit();
            }

            if (TCRef != null) TCRef.AddDataSeriesData("", 0, 0, "DevelopmentLibraryServices.SS.C2K.BSC[0].BTS["+index+"].PHY.PowerLevel.TxPowerLevel", 0, DateTime.Now, cellPower, "", true, "enumColor_Black", "enumLineStyle_Solid", 0);

        }

        /// <summary>
        /// Clamps to [-103, -35]. The DO sector index comes from the cell number, while the eAN is
        /// always entry 0.
        /// </summary>
        private void SetEVDOCellPower(double cellPower, int index = 0)
        {
            //limit power to bounds
            if (cellPower < evdoCELL_POWER_LOWER_BOUND)
            {
                cellPower = evdoCELL_POWER_LOWER_BOUND;
            }
            else if (cellPower > evdoCELL_POWER_UPPER_BOUND)
            {
                cellPower = evdoCELL_POWER_UPPER_BOUND;
            }

            if (TCRef != null)
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set EVDO Cell " + (index+1) + " Power to " + cellPower.ToString("F2") + " dBm");

            lock(DLSRef)
            {
                DLSRef.SS.C2K.eAN[0].DOSector[index].PHY.RFParameters.Power = cellPower;
                DLSRef.SS.C2K.eAN[0].DOSector[index].PHY.RFParameters.Commit();
            }

            if (TCRef != null) TCRef.AddDataSeriesData("", 0, 0, "DevelopmentLibraryServices.SS.C2K.eAN[0].DOSector["+index+"].PHY.RFParameters.Power", 0, DateTime.Now, cellPower, "", true, "enumColor_Black", "enumLineStyle_Solid", 0);

        }
        #endregion

        #endregion

        /// <summary>
        /// Plain field holder. Each DefaultValue attribute matches its field initializer, so a
        /// fresh action ramps from -60 in 20 steps of -2.
        /// </summary>
        public class CPower_Ramping_Options : System.Object
        {
            [DefaultValue(-60)]
            public double Starting_Power = -60;

            [DefaultValue(-2)]
            public double Step_Size = -2;

            [DefaultValue(10)]
            public double Step_Delay = 10;

            [DefaultValue(20)]
            public int Total_Steps = 20;

            /// <summary>
            /// Only Fixed_Noise changes behaviour. Fixed_SNR is handled as Default by the UMTS
            /// setter, and the other technologies ignore this setting.
            /// </summary>
            public enum AWGNHandlingEnum { Default, Fixed_Noise, Fixed_SNR };
            public AWGNHandlingEnum AWGNHandlingOptions = AWGNHandlingEnum.Default;
        }
    }
}
