/*
 * Collects channel emulator output power readings from either an SR5500 or a VR5 instrument. For
 * SR5500, StartLogging reaches the instrument's suite object and starts a spooling manager per
 * unit, at most two, whose periodic callbacks copy counts and powers into static arrays. For VR5
 * it starts one background thread that repeatedly queries eight ports and writes into the same
 * arrays. The read-only properties build their results from those arrays, while StopLogging, and
 * the Done setter for SR5500, stop the managers or signal the thread to end.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

using Miroria.WirelessChEmulator;
using Miroria.WirelessChEmulator.RealTime;
using DLTestCase;

namespace DLTestCaseSteps
{
    [Serializable]
    public class DEELogging : BaseStepEx,  DevelopmentLibraryServices.ILoggingStep
    {
        /// <summary>
        /// Ports polled per VR5 pass; they map in pairs onto slot i/2 of the four-slot arrays
        /// below, with odd ports going to file1 and even ports to file2.
        /// </summary>
        private static int vr5ChanNum = 8;
        /// <summary>
        /// Static, so every instance shares these and sees whatever was written last. Slots 0 and 1
        /// hold the first and second SR5500 unit; for VR5, slots 0 to 3 hold port pairs 1-2 through
        /// 7-8.
        /// </summary>
        private static int[] states = new int[4];
        private static int[] state = new int[4];
        private static int[] loop = new int[4];
        private static double[] file1 = new double[4];
        private static double[] file2 = new double[4];
        private static double[] out1 = new double[4];
        private static double[] out2 = new double[4];

        [NonSerialized]
        private SR5500Suite sr5500SuitesObj = null;
        private DevelopmentLibraryServices.Instruments.VR5ChannelEmulator VR5CE = null;
        /// <summary>
        /// Static, so only one VR5 poll thread can run across all instances; a non-null value also
        /// serves as the "already running" flag.
        /// </summary>
        internal static BaseDLTestCase.CustomThread m_QueryDataFromVR5Thread = null;
        [NonSerialized]
        private SR5500RevSpoolingManager[] m_RealTimeManager = new SR5500RevSpoolingManager[2];
        public InstrumentType m_instType = InstrumentType.SR5500;
        public int m_queryInterval = 5;


        private bool loggingEnabled = true;
        /// <summary>
        /// Volatile because the stopping thread writes it while the poll thread reads it between
        /// queries.
        /// </summary>
        [NonSerialized]
        private volatile bool m_StopVR5Query = false;

        #region constructors
        protected DEELogging() { ;}
        public DEELogging(object parent) : base(parent) { ;}
        #endregion

        #region Public Methods

        static public void PDPUpdate( int unitIndex, PDPSampleObj objCurrPacket )
        {

        }

        /// <summary>
        /// Periodic callback for unit 0. It stores the sample count, the state and loop numbers,
        /// and the set and measured output power of channels 0 and 1, all in slot 0.
        /// </summary>
        static public void PeriodicUpdate1( PeriodicReportingArgs objCurrPacket )
        {
            states[0] = objCurrPacket.NumSamples;
            state[0] = objCurrPacket.DeeStateNum;
            loop[0] = objCurrPacket.DeeLoopNum;
            file1[0] = objCurrPacket.get_SetOutputPower(0);
            file2[0] = objCurrPacket.get_SetOutputPower(1);
            out1[0] = objCurrPacket.get_ChanOutputPower(0);
            out2[0] = objCurrPacket.get_ChanOutputPower(1);
        }

        static public void PeriodicUpdate2( PeriodicReportingArgs objCurrPacket )
        {
            states[1] = objCurrPacket.NumSamples;
            state[1] = objCurrPacket.DeeStateNum;
            loop[1] = objCurrPacket.DeeLoopNum;
            file1[1] = objCurrPacket.get_SetOutputPower(0);
            file2[1] = objCurrPacket.get_SetOutputPower(1);
            out1[1] = objCurrPacket.get_ChanOutputPower(0);
            out2[1] = objCurrPacket.get_ChanOutputPower(1);
        }

        public static void RealTimeStatusReport(string txt, int idx)
        {
        }

        internal void StartQueryDataFromVR5Thread( object o )
        {
            DEELogging d = ( DEELogging )o;
                
            // Refuses a second start while a poll thread reference is still held; the reference is
            // cleared only when the loop exits on Abort or stop.
            if ( m_QueryDataFromVR5Thread == null )
            {
                // Cleared before starting so a stop request left over from a previous run does not
                // end the new loop at once.
                d.m_StopVR5Query = false;
                m_QueryDataFromVR5Thread = new BaseDLTestCase.CustomThread(new System.Threading.ParameterizedThreadStart(QueryDataFromVR5),
                                        "Start Querying Data From VR5", d);
                m_QueryDataFromVR5Thread.Start();
            }
            else if (TCRef != null)
            {
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, "Cannot start query data thread because already in progress.");
            }
        }
        /// <summary>
        /// Thread body. Each pass queries ports 1 to 8, then sleeps for the rest of
        /// DEEQueryTimeInterval, measured from the start of the pass. With 5 seconds and a
        /// 1.2-second pass it sleeps 3.8 seconds; a pass longer than the interval gets no sleep.
        /// </summary>
        internal void QueryDataFromVR5( object o )
        {
            DEELogging d = ( DEELogging )o;
            DateTime newTime;
            DateTime refTime = DateTime.Now;

   
            int[] vr5ChannelIdx = new int[vr5ChanNum];

            //Disable TCP Echo
            d.VR5CE.SendCommand("SYSTem:RPI:TCPEcho False");
            while (true)
            {
                newTime = refTime;
                String command= "";
                String answer = "";
                for (int i = 1; i < vr5ChanNum+1; ++i)
                {
                    command = "PORT:B" + i.ToString() + ":MEASure:OLEVel?;";
                    lock (d.VR5CE)
                    {
                        d.VR5CE.SendQuery(command, 500, 1, out answer);
                    }
                    // Replies of six characters or fewer leave the previous value in place; longer
                    // replies are cut to their first six characters before parsing.
                    if (answer.Length > 6)
                    {
                        answer = answer.Substring(0, 6);
                        // Port i=1 goes to file1[0], i=2 to file2[0], i=7 to file1[3] and i=8 to
                        // file2[3].
                        if (i % 2 == 0)
                        {
                            file2[i / 2 - 1] = double.Parse(answer);
                        }
                        else
                        {
                            file1[i / 2] = double.Parse(answer);
                        }
                    }
                    // The loop stops when Tag is the string "Abort" or when logging is stopped.
                    if ((d.Tag != null && (string)d.Tag == "Abort") || d.m_StopVR5Query) break;

                }

                refTime = System.DateTime.Now;
                TimeSpan diff = refTime.Subtract(newTime);
                if (diff.TotalSeconds < d.DEEQueryTimeInterval)
                {
                    BaseTestCase.CustomSleep(d.DEEQueryTimeInterval - diff.TotalSeconds);
                }

                // This second check ends the outer loop; the one inside the port loop only cuts
                // the current pass short.
                if ((d.Tag != null && (string)d.Tag == "Abort") || d.m_StopVR5Query) break;
                
            }
            m_QueryDataFromVR5Thread = null;
            
            m_IsDone = true;
        }


        #endregion
        #region Public Methods
        public virtual System.Collections.Hashtable Options
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// When logging is disabled, this stops any logging instead of starting it. Any exception
        /// is written to the trace output and reported as Dls_Error rather than propagated.
        /// </summary>
        public virtual DevelopmentLibraryServices.DLSResultEnum StartLogging()
        {
            try
            {
                if (loggingEnabled)
                {
                    if (m_instType == InstrumentType.SR5500)
                    {
                        // Looked up from the selected platform's instrument table; if the entry is
                        // of another type, the cast throws and the catch turns that into
                        // Dls_Error.
                        DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator deeObj =
                            (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)
                            DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.SR5500];

                        // Get hold of the suite object that was created in the instrument class 
                        System.Reflection.MethodInfo suiteObjMethod = deeObj.GetType().GetMethod
                            ("GetSuiteObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                        // retrieve any suites and assign them here
                        sr5500SuitesObj = (SR5500Suite)suiteObjMethod.Invoke(deeObj, null);
                        SR5500[] Units; // Unit objects
                        // GET SHORTCUTS TO INSTRUMENT UNITS
                        Units = new SR5500[sr5500SuitesObj.NumUnits];
                        // One entry per unit the suite reports, but only Units[0] and, with two
                        // units, Units[1] are used below.
                        for( int i=0; i < sr5500SuitesObj.NumUnits; i++)
                        {
                            Units[i] = (SR5500)(sr5500SuitesObj.get_Unit(i));
                        }

                        // Start real-time reporting for each unit
                        m_RealTimeManager[0] = new SR5500RevSpoolingManager(Units[0], null, 0,
                                        new SR5500RevSpoolingManager.PeriodicUpdateDelegate(PeriodicUpdate1),
                                        new SR5500RevSpoolingManager.PDPUpdateDelegate(PDPUpdate),
                                        new SR5500RevSpoolingManager.RealTimeStatusReportDelegate(RealTimeStatusReport));
                        m_RealTimeManager[0].IAmActive = true;
                        m_RealTimeManager[0].StartReporting();
                        // The check is for exactly two units, so a suite with more than two gets a
                        // manager for the first unit only.
                        if (sr5500SuitesObj.NumUnits == 2)
                        {
                            m_RealTimeManager[1] = new SR5500RevSpoolingManager(Units[1], null, 1,
                                            new SR5500RevSpoolingManager.PeriodicUpdateDelegate(PeriodicUpdate2),
                                            new SR5500RevSpoolingManager.PDPUpdateDelegate(PDPUpdate),
                                            new SR5500RevSpoolingManager.RealTimeStatusReportDelegate(RealTimeStatusReport));
                            m_RealTimeManager[1].IAmActive = true;
                            m_RealTimeManager[1].StartReporting();
                        }
                    }
                    else
                    {
                        
                        // VR5 path: the instrument is stored in VR5CE for the poll thread, which
                        // receives this instance as its argument.
                        VR5CE = (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)
                            DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.VR5];
                        StartQueryDataFromVR5Thread(this);
                    }
                    
                    return DevelopmentLibraryServices.DLSResultEnum.Dls_OK;
                }
                else
                {
                    StopLogging();
                    return DevelopmentLibraryServices.DLSResultEnum.Dls_OK;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                return DevelopmentLibraryServices.DLSResultEnum.Dls_Error;
            }
        }

        /// <summary>
        /// Stops SR5500 reporting. For VR5 it signals the running poll thread through the instance
        /// stored in the thread, not through this one, so any VR5 instance can stop it.
        /// </summary>
        private void disableDEERealTimeMonitoring()
        {
            if (m_instType == InstrumentType.SR5500)
            {
                if (m_RealTimeManager[0] != null)
                {
                    m_RealTimeManager[0].StopReporting();
                    // The second manager is stopped only when the first exists, but both slots are
                    // cleared either way.
                    if (m_RealTimeManager[1] != null) m_RealTimeManager[1].StopReporting();
                }
                m_RealTimeManager[0] = null;
                m_RealTimeManager[1] = null;
            }
            else
            {
                if ((m_QueryDataFromVR5Thread != null) && (m_QueryDataFromVR5Thread.o != null))
                {
                     DEELogging d = ( DEELogging )m_QueryDataFromVR5Thread.o;
                     d.m_StopVR5Query = true;
                     d.Done = true;
                }
            }
        }

        private void StopQueryDataFromVR5()
        {
        }
        public int StateNum { get { return state[0];} }
        public int NumStates { get { return states[0];} }
        public int LoopNum { get { return loop[0];} }
        /// <summary>
        /// Returns a new array on each call, interleaving file1 and file2 per slot. For VR5,
        /// element n is port n+1; for SR5500, elements 0 to 3 are the set powers of the two
        /// channels of unit 0 and then unit 1.
        /// </summary>
        public double[] OutputPower {
            get
            {
                double[] Temp = new double[8];
                Temp[0] = file1[0];
                Temp[1] = file2[0];
                Temp[2] = file1[1];
                Temp[3] = file2[1];
                Temp[4] = file1[2];
                Temp[5] = file2[2];
                Temp[6] = file1[3];
                Temp[7] = file2[3];
                return Temp;
            }
        }
        /// <summary>
        /// Same layout, built from out1 and out2, which only the SR5500 periodic callbacks fill.
        /// </summary>
        public double[] ChannelPower
        {
            get
            {
                double[] Temp = new double[8];
                Temp[0] = out1[0];
                Temp[1] = out2[0];
                Temp[2] = out1[1];
                Temp[3] = out2[1];
                Temp[4] = out1[2];
                Temp[5] = out2[2];
                Temp[6] = out1[3];
                Temp[7] = out2[3];
                return Temp;
            }
        }

        #endregion
        #region Test Case Step Properties
        public enum InstrumentType
        {
            SR5500,
            VR5,
        }

        [Browsable(true)]
        public InstrumentType DEEInstrumentType
        {
            get { return m_instType; }
            set { m_instType = value; }
        }

        [Browsable(true)]
        public int DEEQueryTimeInterval
        {
            get { return m_queryInterval; }
            set { m_queryInterval = value; }
        }
        [Browsable(true)]
        public override bool Done
        {
            get
            {
                return base.Done;
            }
            set
            {
                base.Done = value;
                // Any assignment, true or false, stops SR5500 reporting.
                if (m_instType == InstrumentType.SR5500)
                {
                    // Stop Reporting on termination
                    disableDEERealTimeMonitoring();
                }
            }
        }        
        [Browsable(true)]
        public bool Enabled
        {
            get
            {
                return loggingEnabled;
            }
            set
            {
                loggingEnabled = value;
            }
        }
        [Browsable(true)]
        public override bool Blocking { get { return false; } set { ;} } // no need to block
        [Browsable(true)]
        public override int SyncTimeOut
        {
            get { return base.SyncTimeOut; }
            set { base.SyncTimeOut = value; }
        }
        #endregion

        #region ILoggingStep Members

        /// <summary>
        /// Does the same teardown as disableDEERealTimeMonitoring and always returns Dls_OK; for
        /// VR5 it only requests the stop and does not wait for the thread to end.
        /// </summary>
        public virtual  DevelopmentLibraryServices.DLSResultEnum StopLogging()
        {
            disableDEERealTimeMonitoring();      
            return DevelopmentLibraryServices.DLSResultEnum.Dls_OK;
        }

        #endregion
    }
}
