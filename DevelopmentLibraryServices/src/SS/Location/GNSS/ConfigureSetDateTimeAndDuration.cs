/*
 * Sets the start date, start time and duration of the GNSS simulator run. Each of the three string
 * setters raises one shared dirty flag. If that flag is set, Commit gets the simulator handle from
 * DLSRef, passes all three strings unchanged to SetSystemTimeDuration, then clears the flag. The
 * constructor starts clean, so Commit sends nothing until a setter runs.
 */
using System;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;
using Miroria.Drivers.GPSSimulator;
using Miroria.Drivers.SMLCMgrClient;
using System.Windows;


namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    public class ConfigureSetDateTimeAndDuration : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;

        /// <summary>variables representing fields in this class</summary>
        private bool m_StartDate_IsDirty;
        private string m_StartDate;
        private string m_StartTime;
        private string m_Duration;

        /// <summary>
        /// No format checks are made here; the strings reach the simulator exactly as assigned.
        /// </summary>
        public string StartDate
        {
            get { return m_StartDate; }
            set
            {
                m_StartDate_IsDirty = true;
                m_StartDate = value;

            }
        }
        public string StartTime
        {
            get { return m_StartTime; }
            set
            {
                m_StartDate_IsDirty = true;
                m_StartTime = value;

            }
        }
        public string Duration
        {
            get { return m_Duration; }
            set
            {
                m_StartDate_IsDirty = true;
                m_Duration = value;
            }
        }
        public ConfigureSetDateTimeAndDuration(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            SetDirtyBits(false);
        }
        protected override void InitializeVars()
        {

            m_StartDate = "";
            m_StartTime = "";
            m_Duration = "";
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_StartDate_IsDirty = DirtyBitState;
        }
        public override DLSResultEnum Commit()
        {
            Miroria.Drivers.GPSSimulator.GPSSimulator scriptFile = null;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                //Get instance to Script file
                if (m_StartDate_IsDirty)
                {

                    DLSMain.InstrumentAPITrace("GNSS.SetSystemTimeDuration", StartDate, StartTime, Duration);             
                    // Looked up on every dirty Commit rather than kept, using the DLSRef given to
                    // the constructor.
                    scriptFile = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                 
                    //Invoke that particular action        
                    scriptFile.SetSystemTimeDuration(StartDate, StartTime, Duration);
                    // Cleared only after the simulator call returns, so a failed call leaves the
                    // flag set and the next Commit resends.
                    m_StartDate_IsDirty = false;                 
                }
                // Also reached when nothing was dirty, in which case no simulator call was made.
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception.
                throw new DLSException("GNSS Engine SetStartTimeAndDuration Failed. Error: " + e.Message, e);

            }
            return result;
        }
        /// <summary>
        /// Changing even one field sends all three values, so unchanged ones go out with whatever
        /// they hold. This overload assigns all three and so always sends.
        /// </summary>
        public DLSResultEnum Commit(string StartDate, string StartTime, string Duration)
        {
            this.StartDate = StartDate;
            this.StartTime = StartTime;
            this.Duration = Duration;
            return Commit();
        }

    }
}
