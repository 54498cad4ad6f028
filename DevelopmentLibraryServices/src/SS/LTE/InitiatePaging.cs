using System;
using System.Runtime.InteropServices;
using System.Xml; // for xml parsing
using NationalInstruments.TestStand.Interop.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Steps to Initiate paging procedure by MME on LTE
    /// This will send a S1AP Paging Request message
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiatePaging : BaseActionStep
    {
        [NonSerialized]
        LTE LTERef;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">dls instance</param>
        public InitiatePaging(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Invoke the step to initiate paging procedure
        /// This will send S1AP Paging messages towards UE
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // reference to InstrumentInterface
                CeAirAccess eAirRef = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI eAAObj = eAirRef.m_eAAObj;

                // using the DLS call for syntax" eAA.CoreNetwork.MME[0].InitiatePaging
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[0].InitiatePaging");
                // Only MME index 0 is used, so a second MME is never paged here.
                eAAObj.CoreNetwork.MME[0].InitiatePaging();

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the message is kept and the inner exception is dropped, so the original
                // stack trace is lost.
                throw new DLSException("Error occurred during InitiatePaging : " + ex.Message);
            }
            return result;
        }
    }
}
