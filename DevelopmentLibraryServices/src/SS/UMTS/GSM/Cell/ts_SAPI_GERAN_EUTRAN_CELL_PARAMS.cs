/*
 * An internal struct of four unsigned 32-bit fields for an E-UTRAN cell: the physical cell ID,
 * EARFCN, a fast-return setting and the measurement bandwidth.
 */
using System;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    internal struct ts_SAPI_GERAN_EUTRAN_CELL_PARAMS
    {
        public UInt32 EutranPhysicalCellId;
        public UInt32 EutranEarfcn;
        public UInt32 EnableFastReturn;
        public UInt32 MeasurementBandwidth;
    }
}
