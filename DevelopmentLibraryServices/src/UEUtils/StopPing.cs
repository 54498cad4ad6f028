/*
 * Stops continuous pinging on the data client instrument. Invoke first lets UEUtilities create the
 * data client if needed. It then reads the handle again, so the call goes to the current instance
 * rather than the one the constructor cached. Any failure is replaced by an Exception with a fixed
 * message.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.UEUtils
{
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class StopPing : BaseActionStep
    {
        [NonSerialized]
        private DLSMain DLSRef = null;

        [NonSerialized]
        private CDataClient DC = null;

        public StopPing(DLSMain instance)
        {
            DLSRef = instance;
            DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

            InitializeVars();

        }

        protected override void InitializeVars()
        {




        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;

            try
            {
                //Make sure things are connected
                UEUtilities _utils = new UEUtilities();
                _utils.InstantiateDCIfNeeded(DLSRef);

                DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
                DLSLogging.Trace("DevelopmentLibraryServices.UEUtils.StopPing.Invoke()");
                this.DC.EndContinuousPinging();

                return retVal;
            }
            catch
            {
                // The new Exception carries neither the original message nor an inner exception.
                throw new Exception("Error occurred during StopPing Invoke");
            }
        }

    }//END class
}
