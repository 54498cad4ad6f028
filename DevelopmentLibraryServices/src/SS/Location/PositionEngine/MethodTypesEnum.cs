/*
 * Location method choices numbered implicitly from MS_Based (0) to CellID (9). Inserting or
 * reordering members changes the codes of every member after them.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the location method choice
    /// </summary>
    public enum MethodTypesEnum
    {
        MS_Based,
        MS_Assisted,
        StandAlone,
        MS_BasedPref,
        MS_AssistedPref,
        eCID,
        NoPosition,
        GNSS_SET_Assisted,
        GNSS_SET_Based,
        CellID
    };
}
