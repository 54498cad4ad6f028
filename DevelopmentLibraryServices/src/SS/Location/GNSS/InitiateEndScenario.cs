/*
 * Stops the running GNSS simulator scenario. Invoke traces the Stop call, gets the simulator
 * handle through the DLSMain instance stored by the constructor, and calls Stop on it. The action
 * holds no settings of its own.
 */
using System;
using System.Runtime;
using System.Xml.Serialization;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// This action stops the scenario.
    /// e.g: DLSRef.Location.GNSS.InitiateEndScenario().Invoke();
    /// </summary>
    public class InitiateEndScenario : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        public InitiateEndScenario(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// GNSS-EndScenario
        /// </summary>

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            GPSSimulator instrumentHandle = null;
            try
            {
                //Trace command to be invoked
                DLSMain.InstrumentAPITrace("GNSS.Stop");

                // The trace is logged before this lookup. A failure in the lookup, the cast or
                // Stop is rethrown as a DLSException that carries the inner exception, so this
                // method returns only DLS_SUCCESS.
                instrumentHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                instrumentHandle.Stop();

                retResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("GNSS Engine EndScenario Failed. Error: " + e.Message, e);
            }
            return retResult;
        }

    }
}
