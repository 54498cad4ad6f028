using System;
using System.Runtime.InteropServices;  
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using eAirAccess.API;
namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Configure LTE Inactivity
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigureIPInactivityProcedure : BaseConfigurationStep
    {
        #region Variables
        [NonSerialized()]
        internal LTE lteRef;       
        /// <summary>
        /// InactivityTimer
        /// </summary>
        private short m_nTimer;
        /// <summary>
        /// Action to be taken when IP data inactive
        /// </summary>
        private InactProcEnum m_eInactivityProc;
        /// <summary>
        /// Ensure the SetDirty bit is set to indicate the variables are changed.
        /// </summary>
        private bool m_bIsDirty;
        #endregion
        #region Constructor
        public ConfigureIPInactivityProcedure(LTE instance)
        {
            lteRef = instance;
            //Assign default values for all the variables  
            InitializeVars();
        }
        #endregion
        #region Overriden voids
        
        protected override void InitializeVars()
        {
            m_nTimer = 0;
            m_eInactivityProc = InactProcEnum.RRCConnRelease;
            // Starts dirty, unlike the eNodeB steps, so the first Commit always sends the defaults
            // (timer disabled, RRC connection release).
            m_bIsDirty = true;           
        }
        #endregion
        #region public enum InactProcEnum definiton
        /// <summary>
        /// enum definition
        /// </summary>
        public enum InactProcEnum
        {
            /// <summary>
            /// Declaration order sets the values: No_Action is 0 and RRCConnRelease is 1.
            /// </summary>
            No_Action,
            RRCConnRelease,
        }
        #endregion
        #region public Variables and properties
        /// <summary>
        /// Get/Set ConfigureIPInactivityProcedure InactivityProcedure
        /// </summary>
        public InactProcEnum InactivityProcedure
        {
            get
            {
                return m_eInactivityProc;
            }
            set
            {
                m_eInactivityProc = value;
                m_bIsDirty = true;
            }
        }

        /// <summary>
        /// Get/Set current active config property m_nTimer
        /// </summary>
        public short Timer
        {
            get
            {
                return m_nTimer;
            }
            set
            {
                m_nTimer = value;
                m_bIsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Commits LTE IPInactivity procedure Configuration to the instrument
        /// </summary>
        /// <returns>Returns the status after committing DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;

            // Cast outside the try block, so a missing emulator throws an uncaught cast or lookup
            // exception and not DLSException.
            eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)lteRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            bool bIsTimerEnabled;
            bool bInactiveProc;
            // A timer of 0 means the timer is disabled; 0 is still passed as the value. For
            // example, Timer = 30 sends (true, 30, ...).
            if(m_nTimer == 0)
            {
                bIsTimerEnabled = false;
            }
            else
            {
                bIsTimerEnabled = true;
            }
            // Any value other than RRCConnRelease, including undefined enum values, is sent as no
            // action.
            if(m_eInactivityProc == InactProcEnum.RRCConnRelease)
            {
                bInactiveProc = true;
            }
            else    // no action
            {
                bInactiveProc = false;
            }



            try
            {
                //check if the dirty bit is set then only configure the trigger properties           
                if (m_bIsDirty)
                {                   
                    // Cleared before the call, so a failed configuration is not retried unless a
                    // property is set again.
                    m_bIsDirty = false;
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure IP InactivityProcedure: InactivityProc =  " + this.m_eInactivityProc + "  Timer = " + this.m_nTimer);
                    // Always configures the first SGW, index 0.
                    m_eAAObj.CoreNetwork.SGW[0].ConfigureIPInactiveTimer(bIsTimerEnabled, m_nTimer, bInactiveProc);
                }
            }
            catch (Exception e)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, e.ToString());
                throw new DLSException(e);
            }
            return result;
        }


    
    }
}
