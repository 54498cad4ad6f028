/*
 * Holds two HSGW timer values for the network emulator and sends only the ones changed since the
 * last send. Each timer has a dirty flag that its setter raises, and InitializeVars raises both,
 * so the defaults of 0 and 1800 go out on the first Commit. Commit uses the eAirAccess API on the
 * 8100 B-series platform and the AirAccess API otherwise. It writes each dirty value as a string
 * and clears its flag, and the two-argument Commit sets both timers and then takes the same path.
 */
using System;
namespace DevelopmentLibraryServices.SS.C2K
{
    [Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureHSGWParameters : BaseConfigurationStep
    {
        /// <summary>Internal reference to C2K</summary>
        [NonSerialized]
        internal C2K C2KRef = null;

        /// <summary>
        /// Paired with its _IsDirty flag: Commit sends this value to the emulator only while that
        /// flag is true.
        /// </summary>
        double m_ContMaintenanceTimer;
        bool m_ContMaintenanceTimer_IsDirty;

        double m_PPPInactivityTimer;
        bool m_PPPInactivityTimer_IsDirty;

        public ConfigureHSGWParameters(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            SetDirtyBits(true);

            m_ContMaintenanceTimer = 0;
            m_PPPInactivityTimer = 1800;
        }

        /// <summary>
        /// Passing true makes the next Commit resend both timers even if unchanged; passing false
        /// makes it send neither until a setter runs again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ContMaintenanceTimer_IsDirty = DirtyBitState;
            m_PPPInactivityTimer_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Set the Context Maintenance Timer in the HSGW
        /// </summary>
        public double ContextMaintenanceTimer
        {
            get
            {
                return m_ContMaintenanceTimer;
            }
            set
            {
                // Any assignment marks the timer dirty, even one that repeats the current value,
                // so it is resent on the next Commit.
                m_ContMaintenanceTimer = value;
                m_ContMaintenanceTimer_IsDirty = true;
            }
        }

        /// <summary>
        /// Set the PPP Inactivity Timer in the HSGW
        /// </summary>
        public double PPPInactivityTimer
        {
            get
            {
                return m_PPPInactivityTimer;
            }
            set
            {
                m_PPPInactivityTimer = value;
                m_PPPInactivityTimer_IsDirty = true;
            }
        }

        /// <summary>
        /// Call this method to commit any configured parameters to the instrument
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR unless at least one timer is written, so a Commit with nothing
            // dirty, such as a second call right after a successful one, reports DLS_ERROR.
            DLSResultEnum retval = DLSResultEnum.DLS_ERROR;

            // In validation mode nothing is sent and the dirty flags are left as they are, so the
            // values still go out on a later Commit outside that mode.
            if (C2KRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                return DLSResultEnum.DLS_SUCCESS;
            }

            // check if platform is a8100_AB or a8100_BSeries   
            if (C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
            {
                // Takes the E2010 emulator entry from the selected platform's instruments and uses
                // its eAirAccess object for the HSGW settings.
                Instruments.CeAirAccess NetworkEmulatorInstrument = (Instruments.CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = NetworkEmulatorInstrument.m_eAAObj;
                if (m_PPPInactivityTimer_IsDirty)
                {
                    m_PPPInactivityTimer_IsDirty = false;
                    DLSMain.InstrumentAPITrace(@"Set::eAA.CoreNetwork.HSGW.PPPInactivityTimer", m_PPPInactivityTimer);
                    // The double is sent through ToString, so 1800 becomes "1800", and a
                    // fractional value uses the current culture's decimal separator.
                    eAA.CoreNetwork.HSGW.PPPInactivityTimer = m_PPPInactivityTimer.ToString();
                    retval = DLSResultEnum.DLS_SUCCESS;
                }
                if (m_ContMaintenanceTimer_IsDirty)
                {
                    m_ContMaintenanceTimer_IsDirty = false;
                    DLSMain.InstrumentAPITrace(@"Set::eAA.CoreNetwork.HSGW.ContextMaintenanceTimer", m_ContMaintenanceTimer);
                    eAA.CoreNetwork.HSGW.ContextMaintenanceTimer = m_ContMaintenanceTimer.ToString();
                    retval = DLSResultEnum.DLS_SUCCESS;
                }

            }

            else
            {
                // On any other platform the SR3452 handle is cast to the AirAccess API, which has
                // the same HSGW timer properties.
                Miroria.AirAccessLib30.AirAccessAPI aaHTTP = (Miroria.AirAccessLib30.AirAccessAPI)C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                if (m_PPPInactivityTimer_IsDirty)
                {
                    m_PPPInactivityTimer_IsDirty = false;
                    DLSMain.InstrumentAPITrace(@"Set::AAC2K.HSGW.PPPInactivityTimer", m_PPPInactivityTimer);
                    aaHTTP.HSGW.PPPInactivityTimer = m_PPPInactivityTimer.ToString();
                    retval = DLSResultEnum.DLS_SUCCESS;
                }
                if (m_ContMaintenanceTimer_IsDirty)
                {
                    m_ContMaintenanceTimer_IsDirty = false;
                    DLSMain.InstrumentAPITrace(@"Set::AAC2K.HSGW.ContextMaintenanceTimer", m_ContMaintenanceTimer);
                    aaHTTP.HSGW.ContextMaintenanceTimer = m_ContMaintenanceTimer.ToString();
                    retval = DLSResultEnum.DLS_SUCCESS;
                }
            }
            return retval;
        }

        /// <summary>
        /// Commit any configured parameters to the instrument.
        /// <para>Shortcut so that you can set several parameters and commit at the same time</para>
        /// </summary>
        /// <param name="ContextMaintenanceTimer">The Context Maintenance Timer</param>
        /// <param name="PPPInactivityTimer">PPP Inactivity Timer</param>
        public DLSResultEnum Commit(double ContextMaintenanceTimer, double PPPInactivityTimer)
        {
            // Going through the setters marks both timers dirty, so the Commit that follows writes
            // both of them.
            this.ContextMaintenanceTimer = ContextMaintenanceTimer;
            this.PPPInactivityTimer = PPPInactivityTimer;

            return Commit();
        }
    }
}
