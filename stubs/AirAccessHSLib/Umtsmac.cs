// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the members the
// WCDMA cell's HSPA channelisation codes, MAC-hs/MAC-e scheduler, MAC-ehs entity and RRC release
// steps reach. Calls are kept in order in the node's Calls; getters
// return only what was set.
using System;

namespace AirAccessHSLib
{
    /// <summary>The coclass of the RNC; its RRC state reads back as the enum the caller set.</summary>
    public partial class AirAccessHSRNCAPIClass : IAirAccessHSRNCAPI
    {
        public new AAHS_RRC_STATE_ENUM GetRRCState() { return (AAHS_RRC_STATE_ENUM)RRCState; }
    }

    public partial class IAirAccessHSNodeBAPI
    {
        public void SetEDCHParams(object channelizationCode, object tti, int pduSize) { Calls.Record("SetEDCHParams", Convert.ToInt32(channelizationCode), Convert.ToInt32(tti), pduSize); }
        public void SetMACeFeedbackParams(int schedInfoPowerOffset, object happyBitDelay) { Calls.Record("SetMACeFeedbackParams", schedInfoPowerOffset, Convert.ToInt32(happyBitDelay)); }
        public void SetMACeParams(object parameters)
        {
            object[] p = (object[])parameters;
            Calls.Record("SetMACeParams", (int)(AAHS_BOOL)p[0], BitConverter.ToString((byte[])p[1]));
        }
        public void SetMAChsSchedulerParams(AAHS_MACHS_SCHEDULER_ALGORITHM_ENUM algorithm, object interTTI, int numHARQProcesses) { Calls.Record("SetMAChsSchedulerParams", (int)algorithm, Convert.ToInt32(interTTI), numHARQProcesses); }
        public void SetMAChsSchedulerMode(AAHS_MACHS_SCHEDULER_MODE_ENUM mode) { Calls.Record("SetMAChsSchedulerMode", (int)mode); }
        public void SetMACehsConfiguration(int entity) { Calls.Record("SetMACehsConfiguration", entity); }
    }

    public partial class IAirAccessHSCellAPI
    {
        public void SetHSDSCHChannelParams(int maxNumHSPDSCHCodes, int value) { Calls.Record("SetHSDSCHChannelParams", maxNumHSPDSCHCodes, value); }
        public void SetHSSCCHChannelParams(int numCodes, int code1, int code2, int code3, int code4) { Calls.Record("SetHSSCCHChannelParams", numCodes, code1, code2, code3, code4); }
        public void SetPhysicalChannelChannelizationCode(AAHS_PHYSICAL_CHANNEL_ENUM channel, int code) { Calls.Record("SetPhysicalChannelChannelizationCode", (int)channel, code); }
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct AAHS_STRUCT_MAC_E_PARAMS_V1
    {
        public int two_step_index_threshold;
        public int three_step_index_threshold;
        public int pl_non_max;
        public int si_periodicity;
    }

    public enum AAHS_RRC_STATE_ENUM { AAHS_RRC_STATE_CELL_FACH, AAHS_RRC_STATE_CELL_DCH, AAHS_RRC_STATE_CELL_PCH, AAHS_RRC_STATE_URA_PCH, AAHS_RRC_STATE_IDLE }
    public enum AAHS_MACHS_SCHEDULER_ALGORITHM_ENUM { AAHS_MACHS_SCHEDULER_ALGORITHM_DEFAULT }
    public enum AAHS_MACHS_SCHEDULER_MODE_ENUM { AAHS_MACHS_SCHEDULER_MODE_NORMAL, AAHS_MACHS_SCHEDULER_MODE_RIGID }
    public enum AAHS_PHYSICAL_CHANNEL_ENUM
    {
        AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF4 = 8, AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF8, AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF16, AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF32,
        AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF64, AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF128, AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF256, AAHS_PHYSICAL_CHANNEL_HICH_RGCH, AAHS_PHYSICAL_CHANNEL_AGCH
    }
}
