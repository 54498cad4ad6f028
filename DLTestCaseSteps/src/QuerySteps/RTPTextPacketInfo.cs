/*
 * Bundles a raw byte block with two integer counters, all starting empty or zero.
 */
namespace DLTestCaseSteps.QuerySteps
{
    public class RTPTextPacketInfo
    {
        public byte[] RTPTextBlock = new byte[0];
        public int BlockLength = 0;
        public int RTPTextTxnCnt = 0;
    };
}
