/*
 * Holds three GERAN mobility timer values (GPRS attach, location area update and routing area
 * update), each paired with a dirty flag, and sends only the changed ones to a network emulator on
 * Commit. The setters check the range and mark their value dirty. The constructor sets every timer
 * to 6 and marks all three dirty, so the first Commit sends them all. Commit takes the AAHSWrapper
 * handle from the platform and, depending on its control application, either calls SetTimer
 * through the GERANNE interface or goes through CallEAirAccessCommit. Each flag is cleared after
 * its SetTimer call returns.
 */
using System;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    [Serializable()] //Note: this class cannot be derived from any InstrumentLike Class (like the Cell Class). This is because, all objects created using this class
                    //are cloned for scripting. And during cloning the references have to be handled appropriately. Maintaining the references of instrument classes
                    //used for scripting are not possible now (WCS reference is static).
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureMobilityTimers : BaseConfigurationStep
    {
        /// <summary>
        /// Each timer field has a flag that its setter raises and Commit clears once the value has
        /// been sent, so an unchanged timer is not written to the instrument again.
        /// </summary>
        private int m_GPRSAttachTimer;
        private bool m_GPRSAttachTimer_IsDirty;
        private int m_LocationAreaUpdateTimer;
        private bool m_LocationAreaUpdateTimer_IsDirty;
        private int m_RoutingAreaUpdateTimer;
        private bool m_RoutingAreaUpdateTimer_IsDirty;

        public int GPRSAttachTimer
        {
            get
            {
                return m_GPRSAttachTimer;
            }
            set
            {
                // The value is stored only after the range check passes, so a rejected value
                // never reaches the field or the next commit.
                if ((value < 0) || (value > 255))
                    throw new DLSError("Invalid GPRS Attach Timer value (Value should be in the range 0 - 255 minutes). Current value is " + value.ToString());
                m_GPRSAttachTimer = value;
                m_GPRSAttachTimer_IsDirty = true;
            }
        }
        public int LocationAreaUpdateTimer
        {
            get
            {
                return m_LocationAreaUpdateTimer;
            }
            set
            {
                // The value must be a multiple of 6 within 0–255, so 252 is the largest accepted
                // value. For example, 30 passes, while 31 and 258 are rejected. As with the setter
                // above, a rejected value is not stored.
                if ((value < 0) || (value > 255) || ((value % 6) != 0))
                    throw new DLSError("Invalid Location Area Update Timer value (Value should be in the range 0 - 255 minutes and in the order of 6 minutes). Current value is " + value.ToString());
                m_LocationAreaUpdateTimer = value;
                m_LocationAreaUpdateTimer_IsDirty = true;
            }
        }
        public int RoutingAreaUpdateTimer
        {
            get
            {
                return m_RoutingAreaUpdateTimer;
            }
            set
            {
                // Same rule as the location area timer: 12 and 252 are accepted, while 255 is
                // rejected because 255 % 6 is 3.
                if ((value < 0) || (value > 255) || ((value % 6) != 0))
                    throw new DLSError("Invalid Routing Area Update Timer value (Value should be in the range 0 - 255 minutes and in the order of 6 minutes). Current value is " + value.ToString());
                m_RoutingAreaUpdateTimer = value;
                m_RoutingAreaUpdateTimer_IsDirty = true;
            }
        }
        /// <summary>
        /// Excluded from serialization, so a deserialized copy has no owning Cell until one is
        /// assigned. Commit reaches the platform through this reference.
        /// </summary>
        [NonSerialized()]
        internal Cell BTSRef = null;

        public ConfigureMobilityTimers(Cell instance)
        {
            // The owner is stored before InitializeVars runs, so it is already set by the time
            // anything can commit.
            BTSRef = instance;
            InitializeVars();
        }
        
        protected override void InitializeVars()
        {
            // The defaults are written to the fields directly and skip the setters, so no
            // validation runs here. The value 6 still meets every setter's rule.
            m_GPRSAttachTimer = 6;
            m_LocationAreaUpdateTimer = 6;
            m_RoutingAreaUpdateTimer = 6;
            // Marks all three timers as pending, so a freshly built step sends every default on
            // its first Commit.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Sets all three flags to one state. Passing false makes Commit send nothing until a
        /// setter raises a flag again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_GPRSAttachTimer_IsDirty = DirtyBitState;
            m_LocationAreaUpdateTimer_IsDirty = DirtyBitState;
            m_RoutingAreaUpdateTimer_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Gets the eAirAccess API object from the platform's instrument list and sends each dirty
        /// timer. The timer-to-enum mapping is the same as in the AAHS branch of Commit: GPRS
        /// attach to GMM_WAITING_GPRS_ATTACH, location area update to MM_WAITING_TIMER_HOLD,
        /// routing area update to GMM_WAITING_GPRS_RESUME_COMPLETE.
        /// </summary>
        private void CallEAirAccessCommit()
        {
            eAirAccess.API.eAirAccessAPI objEAAObj = ((Instruments.CeAirAccess)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            if (m_GPRSAttachTimer_IsDirty)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_ATTACH.ToString() + ", Timer Value : "+ m_GPRSAttachTimer.ToString());
                objEAAObj.GERAN.SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_ATTACH, m_GPRSAttachTimer);
                // The flag is cleared only after SetTimer returns. If the call throws, the flag
                // stays set and the later timers are skipped, so the next Commit sends them again.
                m_GPRSAttachTimer_IsDirty = false;
            }

            if (m_LocationAreaUpdateTimer_IsDirty)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.MM_WAITING_TIMER_HOLD.ToString() + ", Timer Value : " + m_LocationAreaUpdateTimer.ToString());
                objEAAObj.GERAN.SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.MM_WAITING_TIMER_HOLD, m_LocationAreaUpdateTimer);
                m_LocationAreaUpdateTimer_IsDirty = false;
            }

            if (m_RoutingAreaUpdateTimer_IsDirty)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_RESUME_COMPLETE.ToString() + ", Timer Value : " + m_RoutingAreaUpdateTimer.ToString());
                objEAAObj.GERAN.SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_RESUME_COMPLETE, m_RoutingAreaUpdateTimer);
                m_RoutingAreaUpdateTimer_IsDirty = false;
            }
        }
        /// <summary>
        /// Failure reaches the caller as a DLSError that wraps the original exception. Once the try
        /// block completes, the value returned is DLS_SUCCESS.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                object instrumenthandle = BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform( DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AAHSWrapper aahsObj = (AAHSWrapper)instrumenthandle;
                // If the control application matches neither case, nothing is sent and every flag
                // stays set, but the method still reports success.
                switch (aahsObj.m_ControlApp)
                {
                    case AAHSWrapper.AAHSControlApplicationEnum.AAHS:
                        AirAccessHSLib.GERANNEAPI m_GERANNEObj = (AirAccessHSLib.GERANNEAPI)aahsObj.GERANNE;
                        

                        // Each timer is checked and sent on its own, so setting only the routing
                        // area timer produces one SetTimer call.
                        if (m_GPRSAttachTimer_IsDirty)
                        {
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_ATTACH.ToString() + ", Timer Value : " + m_GPRSAttachTimer.ToString());
                            ((AirAccessHSLib.IGERANNEAPI)m_GERANNEObj).SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_ATTACH, m_GPRSAttachTimer);
                            m_GPRSAttachTimer_IsDirty = false;
                        }

                        if (m_LocationAreaUpdateTimer_IsDirty)
                        {
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.MM_WAITING_TIMER_HOLD.ToString() + ", Timer Value : " + m_LocationAreaUpdateTimer.ToString());
                            ((AirAccessHSLib.IGERANNEAPI)m_GERANNEObj).SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.MM_WAITING_TIMER_HOLD, m_LocationAreaUpdateTimer);
                            m_LocationAreaUpdateTimer_IsDirty = false;
                        }

                        if (m_RoutingAreaUpdateTimer_IsDirty)
                        {
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, " eAAObject.GERAN.SetTimer: Timer Type: " + AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_RESUME_COMPLETE.ToString() + ", Timer Value : " + m_RoutingAreaUpdateTimer.ToString());
                            ((AirAccessHSLib.IGERANNEAPI)m_GERANNEObj).SetTimer(AirAccessHSLib.GERAN_TIMER_ENUM.GMM_WAITING_GPRS_RESUME_COMPLETE, m_RoutingAreaUpdateTimer);
                            m_RoutingAreaUpdateTimer_IsDirty = false;
                        }

                        break;

                    case AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS:
                        CallEAirAccessCommit();
                        break;

                }
                
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception excp)
            {
                throw new DLSError("Error in configuring Mobility Timers ", excp);
            }

            return retVal;
        }
        /// <summary>
        /// The values go through the setters in this order, so validation runs before any
        /// instrument call. For example, with (10, 31, 12) the GPRS attach value 10 is stored and
        /// marked dirty, then 31 throws. Commit is not reached, and the 10 is sent on the next
        /// successful Commit.
        /// </summary>
        public DLSResultEnum Commit(int GPRSAttachTimer, int LocationAreaUpdateTimer, int RoutingAreaUpdateTimer)
        {
            this.GPRSAttachTimer = GPRSAttachTimer;
            this.LocationAreaUpdateTimer = LocationAreaUpdateTimer;
            this.RoutingAreaUpdateTimer = RoutingAreaUpdateTimer;
            return Commit();
        }
    }
}
