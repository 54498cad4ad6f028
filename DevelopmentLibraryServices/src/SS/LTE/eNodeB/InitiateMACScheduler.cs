/*
 * Turns MAC scheduling on or off for one eNodeB of the network emulator when Invoke runs. Enabled
 * only stores a flag; Invoke reads it, logs it and calls EnableMACSchedule or DisableMACSchedule
 * on the eNodeB at eNodeBRef.eNodeBIndex.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateMACScheduler : BaseActionStep
    {
        [NonSerialized]
        private eNodeB eNodeBRef = null;

        private bool m_EnableFlag = false;
        public InitiateMACScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Defaults to false, so invoking a fresh object disables the scheduler rather than doing
        /// nothing.
        /// </summary>
        protected override void InitializeVars()
        {
            m_EnableFlag = false;
        }
        public bool Enabled
        {
            get
            {
                return m_EnableFlag;
            }
            set
            {
                m_EnableFlag = value;
            }
        }
        /// <summary>
        /// Invoke changes no state, so each call resends the current choice.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                //Retrieve instrument handle for A/L3
                CeAirAccess handle = (CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                 
                //Get instance to eAirAccess API object
                eAirAccess.API.eAirAccessAPI api = handle.m_eAAObj;

                DLSLogging.Trace("Enter InitiateMACScheduler:: Enable :", this.m_EnableFlag);
                if (this.m_EnableFlag)
                {
                    DLSLogging.Trace("eAAObj :: EnableMACScheduler");
                    api.LTE.eNodeB[eNodeBRef.eNodeBIndex].EnableMACSchedule();
                }
                else
                {
                    DLSLogging.Trace("eAAObj :: DisableMACScheduler");
                    api.LTE.eNodeB[eNodeBRef.eNodeBIndex].DisableMACSchedule();
                }

                //Success
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Puts the full e.ToString() text, including the stack trace, into the message of
                // a new DLSException.
                throw new DLSException("Error occurred during InitiateMACScheduler: " + e.ToString());
            }
            return result;
        }
    }
}
