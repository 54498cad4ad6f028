/*
 * Enables the Global Positioning Board on the GNSS simulator. Invoke writes a trace line, gets the
 * simulator handle through the DLSMain instance stored by the constructor, and calls EnableGPB.
 * The action holds no settings, so InitializeVars has nothing to reset.
 */
using System;
using System.Runtime;
using System.Xml.Serialization;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// This action enables Global Positioning Board.
    /// e.g: DLSRef.Location.GNSS.InitiateEnableGPB().Invoke();
    /// </summary>
    public class InitiateEnableGPB : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        public InitiateEnableGPB(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {

        }

        public override DLSResultEnum Invoke()
        {
            GPSSimulator instrumentHandle = null;
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            try
            {
                //Trace command to be invoked
                DLSMain.InstrumentAPITrace("GNSS.EnableGPB");
                
                // The trace is written before this lookup, so it is logged even if the lookup or
                // the cast fails. Any such failure, or one from EnableGPB, is rethrown as a
                // DLSException that keeps the inner exception.
                instrumentHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);

                //To enable the Global Positioning Board:
                instrumentHandle.EnableGPB();
                retResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("GNSS Engine EnableGPB Failed. Error: " + e.Message, e);
            }
            return retResult;
        }
    }
}
