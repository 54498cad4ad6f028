/*
 * A serializable pair of an ETFCI value and its power offset, both Int32.
 */
using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    public struct ETFCIPOConfigEntryStruct
    {
        public Int32 ETFCI;

        public Int32 PowerOffset;
    }
}
