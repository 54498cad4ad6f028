using System;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    public partial class ConfigureMeasurement
    {
        /// <summary>
        /// Adds measurement report slot m_MeasurementNdx to the eNodeB: the technology and trigger
        /// of the report, and the measurement object it reports on. Commit then writes the
        /// report's parameters into that slot.
        /// </summary>
        private void AddMeasurement(int measObjectIndex, RadioTechnologyEnum technology, eAATriggerTypeEnum trigger)
        {
            eAirAccessAPI eAAObject = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSLogging.Trace("eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.Add", technology, trigger, measObjectIndex);
            eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.Add(technology, trigger);
            eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport[m_MeasurementNdx].MeasObjectIndex = measObjectIndex;
        }
    }
}
