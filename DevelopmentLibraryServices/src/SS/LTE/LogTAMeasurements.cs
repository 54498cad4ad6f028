/*
 * Turns timing advance (TA) measurement reporting on or off on the first eNodeB of the network
 * emulator, with optional TA measurement simulation. StartLogging reads LoggingState. StartLogging
 * turns on simulation (when SimulationEnabled) before measurements, skipping either one if the
 * instrument reports it already on. StopLogging hands off to StopLogging, which turns measurements
 * off and also turns simulation off when SimulationEnabled is set. Every instrument call targets
 * eNodeB[0]. Failures are rethrown as DLSException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Starts/stops logging of TA measurements. For How eNB to send TA to UE check LTE Attach Parameters
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LogTAMeasurements: BaseLoggingStep
    {
        [NonSerialized]
        internal LTE LTERef;

        /// <summary>
        /// Passed to TAMeasurementEnable both when enabling and when disabling; InitializeVars sets
        /// it to 400.
        /// </summary>
        private int m_TA_ReportingPeriod;

        /// <summary>
        /// Starts as StartLogging, so StartLogging enables measurements unless this is set to
        /// StopLogging first.
        /// </summary>
        private loggingState m_loggingstate;

        /// <summary>
        /// Not reset by InitializeVars; it keeps the C# default of false until set.
        /// </summary>
        private bool m_EnableSimulation;
        /// <summary>
        /// SRS timing handed to TAMeasurementSimulation; defaults to 0 because InitializeVars does
        /// not set it.
        /// </summary>
        private int m_SimulationSRSTiming;
        /// <summary>
        /// Set true only when this object issues the enable call itself. If the instrument already
        /// had the feature on, the flag keeps its earlier value.
        /// </summary>
        private bool m_TAMeasurementEnabled;
        private bool m_TASimulatedMeasurementEnabled;

        public bool SimulationEnabled
        {
            get { return m_EnableSimulation; }
            set { m_EnableSimulation = value; }
        }

        /// <summary>
        /// Reflects this object's own enable and disable calls, not a fresh read of the instrument.
        /// </summary>
        public bool TAMeasurementEnabled
        {
            get { return m_TAMeasurementEnabled; }
        }

        public bool TASimulatedMeasurementEnabled
        {
            get { return m_TASimulatedMeasurementEnabled; }
        }

        public int SimulatedSRSTimingValue
        {
            get { return m_SimulationSRSTiming; }
            set { m_SimulationSRSTiming = value; }
        }

        /// <summary>
        /// Reporting period for TA response
        /// Default value=400
        /// </summary>
        public int ReportingPeriod
        {
            get { return m_TA_ReportingPeriod; }
            set { m_TA_ReportingPeriod = value; }
        }

        /// <summary>
        /// Indicates if TA measurements are to be enabled or disabled
        /// </summary>
        [Category("Logging Parameters")]
        [Browsable(true)]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">LTE instance</param>
        public LogTAMeasurements(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes the TA measurement settings
        /// </summary>
        protected override void InitializeVars()
        {
            m_TA_ReportingPeriod = 400;
            m_loggingstate = loggingState.StartLogging;
            m_TAMeasurementEnabled = false;
            m_TASimulatedMeasurementEnabled = false;
        }//InitializeVars()

        /// <summary>
        /// Commits the configuration to the instrument
        /// It uses LoggingState, SimulationEnabled and ReportingPeriod to configure TA measurements
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                    (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                DLSLogging.Trace("Executing LogTAMeasurements.Startlogging() : Logging State = " + m_loggingstate.ToString());
                // The same method serves both directions, so callers choose the action through
                // LoggingState.
                if (m_loggingstate == loggingState.StartLogging)
                {
                    if (m_EnableSimulation)
                    {
                        // The instrument's own state is checked first, so an enabled simulation is
                        // not re-issued with a possibly different SRS timing.
                        if (eAAObj.LTE.eNodeB[0].MAC_Log.IsTAMeasurementSimulationEnabled)
                            DLSLogging.Trace("TAMeasurementsimulation already enabled");
                        else
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementSimulation", true, m_SimulationSRSTiming);
                            eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementSimulation(true, m_SimulationSRSTiming);
                            m_TASimulatedMeasurementEnabled = true;
                        }
                    }

                    // Measurements are checked the same way, so ReportingPeriod takes effect only
                    // when measurements are currently off on the instrument.
                    if (eAAObj.LTE.eNodeB[0].MAC_Log.IsTAMeasurementEnabled)
                        DLSLogging.Trace("TAMeasurements already enabled");
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.TAMeasurementEnable", true, m_TA_ReportingPeriod);
                        eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementEnable(true, m_TA_ReportingPeriod);
                        m_TAMeasurementEnabled = true;
                    }
                }
                else
                {
                    // The stop path still ends with StartLogging returning DLS_SUCCESS.
                    StopLogging();
                }
                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return lResult;
        }

        /// <summary>
        /// Commits the configuration to the instrument.
        /// It uses the given ReportingPeriod to configure TA measurements.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum StartLogging(int ReportingPeriod)
        {
            // Stores the period, which also stays in place for later StartLogging and StopLogging
            // calls.
            this.ReportingPeriod = ReportingPeriod;

            return StartLogging();
        }

        /// <summary>
        /// Disables without checking the instrument state. Simulation is turned off only if
        /// SimulationEnabled is true at the time of this call.
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                    (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.TAMeasurementEnable", false, m_TA_ReportingPeriod);
                // The stored reporting period is sent along with the false flag.
                eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementEnable(false, m_TA_ReportingPeriod);
                m_TAMeasurementEnabled = false;

                if (m_EnableSimulation)
                {
                    DLSMain.InstrumentAPITrace("eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementSimulation", false, m_SimulationSRSTiming);
                    eAAObj.LTE.eNodeB[0].MAC_Log.TAMeasurementSimulation(false, m_SimulationSRSTiming);
                    m_TASimulatedMeasurementEnabled = false;
                }

                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return lResult;
        }


        /// <summary>
        /// Shadows nothing outside this class. StartLogging = 0 enables and StopLogging = 1
        /// disables.
        /// </summary>
        public enum loggingState
        {
            StartLogging = 0,
            StopLogging = 1
        } 
    }
}
