using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The HS-DSCH UE category groups that share one CQI to TFRC table; the value is the group's
    /// index in the tables (and in maxCatInGroup) of ConfigureCQItoTFRCMapping.
    /// </summary>
    public enum UECategoryGroup
    {
        UECategory_1_6 = 0,
        UECategory_7_8,
        UECategory_9,
        UECategory_10,
        UECategory_11_12,
        UECategory_13,
        UECategory_14,
    }
}
