/*
 * Asks the network emulator's first MME to insert an ESM notification for IMS re-establishment.
 * The constructor keeps the LTE object. Invoke later goes from that object to the selected
 * platform's network-emulator instrument, writes the API call to the trace, and then makes the
 * call. Invoke returns DLS_SUCCESS or throws, because any exception is rethrown as a DLSException
 * with the inner message appended, so the DLS_ERROR start value is never returned.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Inserts an ESM notification for IMS re-establishment from the network.
    /// </summary> 
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateESMNotification : BaseActionStep
    {
        /// <summary>
        /// Not serialized, so a deserialized copy has no LTE reference; it is set only by the
        /// constructor.
        /// </summary>
        [NonSerialized]
        private LTE LTERef;
        #region private methods
        //------------------------------------------------
        //Initializes the private variables to default values.
        //------------------------------------------------
        protected override void InitializeVars()
        {

        }//end of InitializeVars
        #endregion
        #region constructor
        public InitiateESMNotification(LTE instance): base()
        {
            LTERef = instance;
            InitializeVars();
        }//end of InitiateESMNotification
        #endregion constructor

        #region autoactions
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess instObj =
                    (DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI m_eAAObj = instObj.m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[0].InsertESMNotificationforIMSReEstablishmentMessage");
                // Only MME index 0 is addressed, and the trace line above is written before the
                // call, so the log shows the attempt even if the call throws.
                m_eAAObj.CoreNetwork.MME[0].InsertESMNotificationforIMSReEstablishmentMessage();
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during InsertESMNotificationforIMSReEstablishmentMessage : " + ex.Message);
            }
            return result;
        }//end of Invoke
        #endregion
    }//end of InitiateESMNotification
}//end of namespace 
