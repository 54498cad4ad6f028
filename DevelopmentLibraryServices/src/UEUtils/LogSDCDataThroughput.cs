/*
 * Polls the data client instrument for instantaneous download and upload throughput on a
 * background thread and exposes the latest readings as properties. StartLogging acts on
 * LoggingState: in the start state it stops any live worker, zeroes the readings, sets the shared
 * m_IsAlive flag and starts Run; in the stop state it calls StopLogging. Run loops every 100 ms
 * while m_IsAlive is true. StopLogging clears that flag, waits up to one second for the thread to
 * end and aborts it otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Obtain data throughput from the data client instrument
    /// </summary>
	[Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class LogSDCDataThroughput : BaseLoggingStep
	{
		#region PUBLIC ENUM
		/// <summary>
		/// Enumeration representing the logging actions to perform
		/// </summary>
		public enum loggingState
		{
			StartLogging = 0,
			StopLogging = 1
		}
		#endregion
        
        #region CONSTS
        /// <summary>
        /// Pause between polls in Run, so the readings refresh at most about ten times a second.
        /// </summary>
        const int INTERVAL_SLEEP = 100;  // ms
        #endregion

		#region PRIVATE MEMBERS
		[NonSerialized]
		private DLSMain DLSRef = null;

		[NonSerialized]
        DevelopmentLibraryServices.Instruments.CDataClient DC = null;

        /// <summary>
        /// Written by the worker thread and read through the properties on the caller's thread;
        /// they keep the last polled values after logging stops and are zeroed only on start or by
        /// InitializeVars.
        /// </summary>
        private double m_DLInstThroughput;
        private double m_ULInstThroughput;

        /// <summary>
        /// Loop flag shared by caller and worker: set before the thread starts and cleared by
        /// StopLogging to end the loop; an exception in Run ends the thread without clearing it.
        /// </summary>
        private Boolean m_IsAlive;
		private Thread m_Thread;
		private loggingState m_loggingstate;
		#endregion

		#region CONSTRUCTORS
		public LogSDCDataThroughput(DLSMain instance)
		{
			// initialize the member first.
			DLSRef = instance;
			DC = (DevelopmentLibraryServices.Instruments.CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
			InitializeVars();
		}
		#endregion

		protected override void InitializeVars()
		{
			m_DLInstThroughput = 0;
			m_ULInstThroughput = 0;
			m_IsAlive = false;
			// Defaults to the start state, so the first StartLogging call begins polling.
			m_loggingstate = loggingState.StartLogging;
		}		

		/// <summary>
		/// Gets the current download throughput
		/// </summary>
        public double DLInstThroughput
        {
            get
            {
                return m_DLInstThroughput;
            }
        }

        public double ULInstThroughput
        {
            get
            {
                return m_ULInstThroughput;
            }
        }

		/// <summary>
		/// Gets the current logging state
		/// </summary>
		[Browsable(true), Category("Logging Parameters")]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value;
            }
        }
        
		/// <summary>
		/// Starts polling the data client throughput
		/// </summary>
        /// <returns></returns>
		public override DLSResultEnum StartLogging()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_SUCCESS;
			DLSLogging.Trace(new object[] { "Executing LogSDCDataThroughput.Startlogging() : Logging State = " + m_loggingstate.ToString() });
			try
			{
                if (m_loggingstate == loggingState.StartLogging)
                {
                    DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "LogSDCDataThroughput StartLogging()." });
                    // Stops the previous worker first so that a restart does not leave the old
                    // thread polling into the same fields.
                    if (m_Thread != null && m_Thread.IsAlive)
                    {
                        DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "StartLogging: thread is still alive, stop it" });
                        StopLogging();
                    }
                    m_DLInstThroughput = 0;
                    m_ULInstThroughput = 0;
                    // Set before Start so the new thread's loop condition is already true when Run
                    // begins.
                    m_IsAlive = true;

                    m_Thread = new Thread(new ThreadStart(Run));
                    // A background thread does not keep the process alive at exit if polling is
                    // never stopped.
                    m_Thread.IsBackground = true;
                    m_Thread.Priority = ThreadPriority.Normal;

                    DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "LogSDCDataThroughput starting the working thread." });
                    m_Thread.Start();
                }
                else
                {
                    // In the stop state StartLogging does the same work as StopLogging.
                    StopLogging();
                }
			}
			catch(Exception ex)
			{
				DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, ex.ToString() });
				throw new DLSException(ex);
			}
			return dlsResult;
		}

		/// <summary>
		/// Stops polling the data client throughput
		/// </summary>
		/// <returns></returns>
		public override DLSResultEnum StopLogging()
		{
			DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "LogSDCDataThroughput StopLogging()." });
			try
			{
				if(m_IsAlive)
				{
					DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "StopLogging() stop the thread" });
                    m_IsAlive = false;
					// Gives Run up to 1000 ms to notice the cleared flag, which its 100 ms sleep
					// normally allows; otherwise the thread is aborted.
					if (!m_Thread.Join(1000))
					{
						DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "StopLogging() force to abort the thread" });
                        m_IsAlive = false;
						m_Thread.Abort();
					}
					DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "StopLogging() stop the thread successful" });
				}
				else
				{
					// The flag is already cleared but a thread object remains, for example after
					// InitializeVars; a thread still running is aborted.
					if (m_Thread != null )
					{
						DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "Warning StopLogging() it's an abnormal situation." });
						if (m_Thread.IsAlive)
						{
							DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "StopLogging() force to abort the thread in exception case" });
							m_Thread.Abort();
						}
					}
				}
                // Cleared on both paths so the next StartLogging creates a fresh thread.
                m_Thread = null;
			}
			catch(Exception ex)
			{
				DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, ex.ToString() });
				throw new DLSException(ex.ToString()) ;
			}
			return DLSResultEnum.DLS_SUCCESS;
		}

        private void Run()
        {
            DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_ALL, "The LogSDCDataThroughput thread will be running." });
            try
            {
                UEUtilities UE = new UEUtilities();
                // Creates the data client instrument if it is absent, on the worker thread, before
                // the lookup below.
                UE.InstantiateDCIfNeeded(DLSRef);
                DC = (DevelopmentLibraryServices.Instruments.CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
                while (m_IsAlive)
                {
                    // do the logging.
                    m_DLInstThroughput = DC.GetDownloadInstantaneousThroughput();
                    m_ULInstThroughput = DC.GetUploadInstantaneousThroughput();

                    Thread.Sleep(INTERVAL_SLEEP);
                }
            }
            catch (Exception ex)
            {
                DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.USR_DBG, ex.ToString() });
                // No caller catches on the worker thread, so the trace line above is the main
                // record of the failure, and the thread ends.
            }
        }

	}    
}
