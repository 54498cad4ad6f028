// Stand-in for the E2010 network emulator's CDMA2000 side (eAirAccess.API): the FCH received frame
// counts per frame rate, as GetFCHFrameStatisticsDetail (DevelopmentLibraryServices/src/SS/C2K) reads them for
// QueryFCHFrameStatistics. The counts hold only what a test gives.
using System.Collections.Generic;

namespace eAirAccess.API
{
    public partial class CDMANode
    {
        /// <summary>FCH received frame counts per frame rate, per BSC, as a test gives them.</summary>
        public Dictionary<int, int[]> FCHFrameRXCounts = new Dictionary<int, int[]>();

        public void GetFCHFrameStatistics(int bscId, ref int[] rxCounts)
        { int[] c; if (FCHFrameRXCounts.TryGetValue(bscId, out c)) rxCounts = (int[])c.Clone(); }
    }
}
