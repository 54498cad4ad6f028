using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Structure specifying the entries for the CQI to TRC look up table
    /// </summary>
    [Serializable]
    public struct CQItoTFRCMappingStruct
    {
        /// <summary>
        /// A integer specifying the TBS table value 
        /// </summary> 
        public Int32 TBS;

        /// <summary>
        /// A integer specifying the number of HSPDSCH to be active
        /// </summary> 
        public Int32 NumberofHSPDSCH;

        /// <summary>
        ///   A ModulationSchemeEnum specifying the modulation scheme to be used. 
        /// </summary>
        public ModulationSchemeEnum ModulationScheme;

        /// <summary>
        /// A integer specifying the HSPDSCH power offset
        /// </summary>
        public Int32 PowerOffset;
    }
}
