/*
 * Reads the call state of one base station controller from the E2010 network emulator and caches
 * it for later reads through State. CallState is hidden from designers and editors, while
 * GetCallState adds only COM visibility and browsable attributes over the same behaviour. Callers
 * run Query first: until a query succeeds, State holds Disabled and Error reports true.
 */
using System;
using System.Runtime.InteropServices;


using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.SS.C2K.BSC;









namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class CallState : BaseQueryStep
    {
        /// <summary>
        /// Marked NonSerialized, so this owner reference is null after deserialization because the
        /// constructor does not run then.
        /// </summary>
        [NonSerialized]
        private BSC BSCRef;
        C2K.CallStateEnum m_CallState;

        public C2K.CallStateEnum State
        {
            get
            {
                return (m_CallState);
            }
        }

        public CallState(BSC instance)
        {
            BSCRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            // Resetting Synced makes Error report true until a query succeeds.
            m_CallState = C2K.CallStateEnum.AACallState_Disabled;
            m_SyncTimeOut = 0;
        }

        /// <summary>
        /// Error is the inverse of Synced, which only a completed Query sets.
        /// </summary>
        public override bool Error
        {
            get
            {
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum b_Result = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess eAirAccess = (CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments
                    [DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAA = eAirAccess.m_eAAObj;
                DLSMain.InstrumentAPITrace
                    ("Get::eAA.CDMA.BSC[" + (BSCRef.BSCIndex + 1) + "].CallState");
                // The emulator's BSC collection is addressed with BSCIndex + 1, so BSCIndex 0
                // selects BSC[1]. The trace string above uses the same expression so logs match
                // the call.
                IAABSC bsc = ((IAABSC)(eAA.CDMA.BSC[(BSCRef.BSCIndex + 1)]));
                // The instrument value is cast to C2K.CallStateEnum by its number, so the two
                // enums must share numeric values.
                m_CallState = (C2K.CallStateEnum)bsc.CallState;
                Synced = true;
                if (Synced == true)
                {
                    b_Result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch
            {
                // Any failure, such as a missing instrument or an invalid cast, is rethrown as a
                // new Exception, so Query either returns DLS_SUCCESS or throws.
                throw new Exception("Error occurred during DoSessionInit query");
            }
            return b_Result;
        }

    }
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Always)]
    public class GetCallState : CallState
    {
        public GetCallState(BSC instance) : base(instance)
        { 
        }
    }

}
