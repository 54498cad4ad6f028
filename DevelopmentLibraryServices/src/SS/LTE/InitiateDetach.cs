/*
 * Asks the network emulator's core network to start a detach from its first MME, as a single
 * action step. The constructor keeps the LTE object it is given, and Invoke reaches the emulator
 * instrument through that object's selected platform.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateDetach : BaseActionStep
    {
        [NonSerialized]
        LTE LTERef = null;

        protected override void InitializeVars()
        {
        }

        public InitiateDetach(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Invoke only ever returns DLS_SUCCESS. Any failure, including a failed cast or
                // lookup here, is rethrown as a plain Exception that carries only the original
                // message behind a prefix.
                DevelopmentLibraryServices.Instruments.CeAirAccess pInstrument = (DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI pAPI = pInstrument.m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[0].InitiateDetach");
                pAPI.CoreNetwork.MME[0].InitiateDetach();
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new Exception("Error occurred during InitiateDetach : " + e.Message);
            }
            return result;
        }
    }
}
