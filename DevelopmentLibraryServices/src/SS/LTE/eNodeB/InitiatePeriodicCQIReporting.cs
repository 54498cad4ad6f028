using System;
using DevelopmentLibraryServices.SS;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Provides public functionality to set and receive command to the eNodeB to enable CQI reporting.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InitiatePeriodicCQIReporting : BaseActionStep
    {        
        [NonSerialized]
        private eNodeB eNodeBRef = null;        

        /// <summary>
        /// Constructor accepting eNodeB as instance
        /// </summary>
        /// <param name="instance"></param>
        public InitiatePeriodicCQIReporting(eNodeB instance)
        {
            this.eNodeBRef = instance;           
        }

        /// <summary>
        /// Implements a LTE InitiatePeriodicCQIReporting message Command
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                //Retreive access to instrument API
                eAirAccess.API.eAirAccessAPI m_eAirAccessAPI = ((Instruments.CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace("Entering InitiatePeriodicCQIReporting");
                // The instance holds no settings, so each Invoke sends the same enable request to
                // the instrument.
                m_eAirAccessAPI.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].EnableCQIReport();              

                //Set result.
                lResult = DLSResultEnum.DLS_SUCCESS;
            }

            catch (System.Exception e1)
            {
                // ToString carries the inner exception's type and stack trace into the message,
                // unlike the other steps, which use Message.
                throw new DLSException("Error occurred during InitiatePeriodicCQIReporting.Invoke: " + e1.ToString());
            }

            return lResult; 
        } 
    }
}
