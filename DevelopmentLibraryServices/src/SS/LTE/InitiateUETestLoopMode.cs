/*
 * Tells the network emulator's first MME whether to activate a UE test loop mode during attach,
 * and which mode to use. The constructor keeps the LTE reference and resets the action to
 * disabled, mode A. Enable and UETestLoopMode only store values; nothing reaches the instrument
 * until Invoke runs. Invoke finds the emulator through the LTE reference's selected platform,
 * traces the call, then sends both stored values in one call. It returns DLS_SUCCESS once that
 * call returns, and any failure surfaces as a DLSException rather than as a status.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]  
    public class InitiateUETestLoopMode : BaseActionStep
    {

        public enum UETestLoopModeEnum
        { 
          UETestLoopMode_A,
          UETestLoopMode_B,
          UETestLoopMode_C,
        };

        /*******************************************
         * Public Action attributes 
         * *****************************************/     
        [NonSerialized]
        private LTE LTERef;
        /// <summary>
        /// The action's own enum value is passed to the instrument as is, with no translation into
        /// an instrument enum.
        /// </summary>
        private UETestLoopModeEnum m_TestLoopMode; 
        private bool m_Enable; 
        public bool Enable
        {
            get
            {
                return m_Enable;
            }
            set
            {
                m_Enable = value;
            }
        }
        public UETestLoopModeEnum UETestLoopMode
        {
            get
            {
                return m_TestLoopMode;
            }
            set
            {
                m_TestLoopMode = value;
            }
        }
        
        // Start of public APIs
        protected override void InitializeVars()
        {
            m_Enable = false;
            // These defaults (test mode off, mode A) are what Invoke sends if neither property is
            // ever set.
            m_TestLoopMode = UETestLoopModeEnum.UETestLoopMode_A;
        }
        public InitiateUETestLoopMode(LTE instance)
        {
             LTERef = instance;
             InitializeVars();
        }

        
        // Invokes the Specified action
        public override DLSResultEnum Invoke()
        {         
           DLSResultEnum ActionStatus = DLSResultEnum.DLS_ERROR;
            
            try
            {
                // The emulator is looked up again on every call. The LTE reference must therefore
                // be set, and the platform must hold this instrument; if not, the lookup or cast
                // throws and is wrapped below.
                CeAirAccess Ca = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI eAADev = Ca.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[0].ActivateUETestModeDuringAttach", m_Enable, m_TestLoopMode);
                eAADev.CoreNetwork.MME[0].ActivateUETestModeDuringAttach(m_Enable, m_TestLoopMode);
                ActionStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is kept, not the exception object
                // itself.
                throw new DLSException("Error occurred during ActivateUETestModeDuringAttach : " + ex.Message);
                
            }
            return ActionStatus;
        }        
    }       
}
