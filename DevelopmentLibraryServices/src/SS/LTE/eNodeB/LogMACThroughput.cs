/*
 * A logging step that turns MAC throughput logging on the E2010 emulator's eNodeB on or off, and
 * reads back the average DL and UL throughput. StartLogging acts on LoggingState: StartLogging
 * begins instrument logging, and StopLogging is passed on to StopLogging. m_IsLogging records
 * whether this step started logging, and StopLogging calls the instrument only when it is set.
 * Query converts the byte-per-second figures into the megabit values shown by the two throughput
 * properties. Each operation first clears m_Passed and sets it only on success, so Error reflects
 * the most recent call.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using System;
    using System.Diagnostics;
    using DevelopmentLibraryServices.Instruments;
    using System.ComponentModel;


    /// <summary>
    /// DLS Step for for MAC Throughput Logging
    /// </summary>
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Serializable]
	public class LogMACThroughput : BaseLoggingStep, IQueryStep
	{
        /// <summary>
        /// Outcome of the latest StartLogging, StopLogging or Query call. It is false until one of
        /// them succeeds.
        /// </summary>
        private bool m_Passed;
		[Description("Start/Stop logging via set the state")]
		[Category("Logging Parameters")]
        public LoggingStates LoggingState
		{
			get
			{
                return this.m_LoggingState;
			}
			set
			{
                this.m_LoggingState = value;
			}
		}

        private LoggingStates m_LoggingState;
        private double m_ULAvgTput;
        private double m_DLAvgTput;

		[Category("MAC DL Throughput")]
        [Description("Average DL Throughput during the logging(Unit:Mbps)")] 
		public double DLAverageThroughput
		{
			get
            {
                return this.m_DLAvgTput;
            }
		}

		[Category("MAC UL Throughput")]
        [Description("Average UL Throughput during the logging(Unit:Mbps)")] 
		public double ULAverageThroughput
		{
			get
			{
				return this.m_ULAvgTput;
			}
		}

		/// <summary>
		/// This is the inverse of m_Passed, so it reads true before any operation has run and after
		/// any operation that threw.
		/// </summary>
		[Category("Misc")]
		public bool Error
		{
			get
			{
				return !this.m_Passed;
			}
		}

		/// <summary>
		/// The getters of this property and TimeStamp always throw; this step records no time
		/// stamp.
		/// </summary>
		public string TimeStampAsString
		{
			get
			{
                throw new DLSException("not supported");
			}
		}

		public DateTime TimeStamp
		{
			get
			{
				throw new DLSException("not supported");
			}
		}

		public enum LoggingStates : int
		{

			StartLogging = 0, 

			StopLogging = 1, 
		}


        internal eNodeB eNodeBRef;

		//Assembly class constructor
        public LogMACThroughput(eNodeB instance)
		{
            this.eNodeBRef = instance;
            this.m_Passed = false;

			this.InitializeVars();
		}

        /// <summary>
        /// Initialize LogMACThroughput Parameters
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_LoggingState = LoggingStates.StartLogging; //default behaviour
            this.m_ULAvgTput = 0;
            this.m_DLAvgTput = 0;
            // m_IsLogging is presumably a field of BaseLoggingStep, since this class does not
            // declare it. Resetting it means a freshly built step never sends a stop to the
            // instrument.
            this.m_IsLogging = false;
        }

        protected bool IsLogging()
		{
            return this.m_IsLogging;
		}

		#region "-- Instrument Control"

		/// <summary>
		/// Starts the MAC Throughput Logger. This method is required by DLS framework.
		/// </summary>
        public override DLSResultEnum StartLogging()
		{
            DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
            this.m_Passed = false;
            DLSLogging.Trace("Executing LogMACThroughput.Startlogging() : Logging State = " + this.m_LoggingState.ToString());
        
			try
			{
                eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)
                    this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                
                // The state set beforehand decides what the framework's start call does.
                // StopLogging clears m_Passed and sets it again itself, so ReturnValue and
                // m_Passed both come from that call.
                if (this.m_LoggingState == LoggingStates.StartLogging)
                {
				    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex + "].MAC_Log.StartMACThroughputLogging");
					eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].MAC_Log.StartMACThroughputLogging();
                    this.m_IsLogging = true;
                    this.m_Passed = true;
                    ReturnValue = DLSResultEnum.DLS_SUCCESS;

                }
				else
                {
					DLSMain.InstrumentAPITrace("Logging state: " + this.m_LoggingState);
                    ReturnValue = this.StopLogging();
                }

            }
			catch(Exception e)
			{
				throw new DLSException("Get error when start MAC throughput logging:" + e.Message);
			}

			return ReturnValue;
		}

		/// <summary>
		/// Stops the MAC Throughput Logger. This method is required by DLS framework.
		/// </summary>
		public override DLSResultEnum StopLogging()
		{
            DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
            this.m_Passed = false;
            DLSLogging.Trace("Executing LogMACThroughput.Stoplogging() : Logging State = " + this.m_LoggingState.ToString());
        
			try
			{
                eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex + "].MAC_Log.StopMACThroughputLogging");
                // When this step has not started logging, no instrument call is made and the stop
                // still counts as success.
                if (!this.IsLogging())
                {
                    DLSLogging.Trace("MACThroughput Logging has stopped.");
                }
                else
                {
					eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].MAC_Log.StopMACThroughputLogging();
                    this.m_IsLogging = false;

                }

                this.m_Passed = true;
                ReturnValue = DLSResultEnum.DLS_SUCCESS;

            }
			catch(Exception e)
			{
				throw new DLSException("Get error when stop MAC throughput logging" + e.Message);
			}

			return ReturnValue;
		}

        /// <summary>
        /// Query the eAA to get the average DL/UL MAC throughput
        /// </summary>
        public DLSResultEnum Query()
        {
            DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
            this.m_Passed = false;
            DLSLogging.Trace("LogMACThroughput.Query(): Get MAC throughput");

            try
            {

                eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

				long DLTput = eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].MAC_Log.GetDLMACThroughputinBytesPerSecond();

                DLSLogging.Trace("Get::MAC DL average throughput(byte/s): ", DLTput);
                // The conversion multiplies by 8 and divides by 2^20. For example, 131072 bytes/s
                // × 8 = 1048576 bits/s, which gives 1.0.
                this.m_DLAvgTput = (Convert.ToDouble(DLTput) * 8.0) / 1048576.0;  // convert to Mbps
                DLSLogging.Trace("Get::MAC DL average throughput(Mbps): ", this.m_DLAvgTput);
                
				long ULTput = eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].MAC_Log.GetULMACThroughputinBytesPerSecond();
                DLSLogging.Trace("Get: MAC UL average throughput(byte/s):", ULTput);
                this.m_ULAvgTput = (Convert.ToDouble(ULTput) * 8.0) / 1048576.0;  // convert to Mbps
                DLSLogging.Trace("Get: MAC UL average throughput(Mbps):", this.m_ULAvgTput);

                this.m_Passed = true;
                ReturnValue = DLSResultEnum.DLS_SUCCESS;

            }
            catch(Exception e)
            {
                this.m_Passed = false;
                // This passes the inner message as a second argument instead of appending it as
                // the other methods do. m_Passed is already false at this point and stays false.
                throw new DLSException("Get error when query the MAC throughput", e.Message);
            }
            return ReturnValue;
        }

		#endregion
		
	}
}
