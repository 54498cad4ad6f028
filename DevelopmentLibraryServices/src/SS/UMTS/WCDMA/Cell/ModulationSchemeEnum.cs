namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Enumeration for the modulation scheme that is used to fill the CQI-Table
    /// </summary>
    public enum ModulationSchemeEnum
    {
        /// <summary>
        /// Explicit codes from 0 to 2 order the schemes QPSK, 16QAM, 64QAM; the CQI table stores
        /// these codes.
        /// </summary>
        MODULATION_SCHEME_QPSK = 0,
        MODULATION_SCHEME_16QAM = 1,
        MODULATION_SCHEME_64QAM = 2
    };
}
