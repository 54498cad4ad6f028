// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the UMTS nodes the
// SS UMTS steps reach (RNC -> NodeB -> Cell, UE, SR3420 root). The E2010 reaches the same nodes
// through eAirAccess.UTRAN. Each node keeps what it is told, in order, in Calls
// ("Name(arg,arg...)"); nothing is answered that a caller did not set.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    /// <summary>What a node was told to do, in order.</summary>
    public class AAHSCallLog : List<string>
    {
        public void Record(string name, params object[] args) { Add(name + "(" + string.Join(",", args) + ")"); }
    }

    public partial class IAirAccessHSAPI
    {
        public AAHSCallLog UMTSCalls = new AAHSCallLog();
        public void SetInterferenceCellsStates(AAHS_CELL_ID_BITMAP_ENUM cells) { UMTSCalls.Record("SetInterferenceCellsStates", (int)cells); }

        /// <summary>The call as the emulator sees it; a test sets it (no call until then).</summary>
        public AAHS_CALL_STATE_ENUM CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_IDLE;
        public AAHS_CALL_PROCESSING_STATE_ENUM CallProcessingState = AAHS_CALL_PROCESSING_STATE_ENUM.CALLPROCSTATE_NONE;
        public AAHS_CALL_TYPES_ENUM CallType = AAHS_CALL_TYPES_ENUM.AAHS_CALL_NONE;
        public AAHS_CALL_STATE_ENUM GetCallState() { return CallState; }
        public AAHS_CALL_PROCESSING_STATE_ENUM GetCallProcessingState() { return CallProcessingState; }
        public AAHS_CALL_TYPES_ENUM GetCallType() { return CallType; }

        public AAHS_APP_MODE_ENUM AppMode;
        public void SetAppMode(AAHS_APP_MODE_ENUM mode) { AppMode = mode; UMTSCalls.Record("SetAppMode", mode); }

        /// <summary>The SMS the UE sent, oldest first; only a test puts one here.</summary>
        public Queue<AAHS_STRUCT_SMS_MSG> ReceivedSMS = new Queue<AAHS_STRUCT_SMS_MSG>();
        public void GetSMSMsg(ref AAHS_STRUCT_SMS_MSG message, ref AAHS_BOOL received)
        {
            received = ReceivedSMS.Count > 0 ? AAHS_BOOL.AAHS_TRUE : AAHS_BOOL.AAHS_FALSE;
            if (ReceivedSMS.Count > 0)
                message = ReceivedSMS.Dequeue();
        }
    }

    /// <summary>The coclass-side name of the RNC; the RNC items are reached under both names.</summary>
    public partial class AirAccessHSRNCAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public IAirAccessHSNodeBCollection NodeB { get { return ((IAirAccessHSRNCAPI)this).NodeB; } }
        /// <summary>The UE's RRC state, as set (0 until set).</summary>
        public int RRCState;
        public void SetRRCState(object state) { RRCState = Convert.ToInt32(state); Calls.Record("SetRRCState", RRCState); }
        public int GetRRCState() { return RRCState; }
        public void SetNumPages(int pages) { Calls.Record("SetNumPages", pages); }
        public void SetRABEntryParams(AAHS_RAB_ENTRY_ENUM entry, AAHS_RAB_TYPE_ENUM type, AAHS_TRAFFIC_CLASS_ENUM trafficClass, AAHS_SSD_TYPE_ENUM ssd, object ulRate, object dlRate)
        {
            Calls.Record("SetRABEntryParams", entry, type, trafficClass, ssd, Convert.ToInt32(ulRate), Convert.ToInt32(dlRate));
        }
        public void SetMAChsSDUSize(AAHS_UE_CATEGORY_ENUM category, int size) { Calls.Record("SetMAChsSDUSize", (int)category, size); }
        public void SetUTRANDRXCycleLength(AAHS_UTRAN_DRX_CYCLE_LEN_ENUM length) { Calls.Record("SetUTRANDRXCycleLength", length); }
        public void SetTGPSParams(AAHS_TGPS_TYPE_ENUM tgps, object direction, AAHS_COMP_TGMP_ENUM purpose, int repetitions, object tgsn, object tgl1, object tgl2, int tgd, int tgpl1)
        {
            Calls.Record("SetTGPSParams", tgps, Convert.ToInt32(direction), purpose, repetitions, Convert.ToInt32(tgsn), Convert.ToInt32(tgl1), Convert.ToInt32(tgl2), tgd, tgpl1);
        }
        public void SetTGPSPowerControlParams(AAHS_TGPS_TYPE_ENUM tgps, object frameType, double deltaSIR1, double deltaSIRAfter1, double deltaSIR2, double deltaSIRAfter2, object rpp, object itp)
        {
            Calls.Record("SetTGPSPowerControlParams", tgps, Convert.ToInt32(frameType), deltaSIR1, deltaSIRAfter1, deltaSIR2, deltaSIRAfter2, Convert.ToInt32(rpp), Convert.ToInt32(itp));
        }
        public void SetNumTGPS(AAHS_ENABLE_TGPS_ENUM count) { Calls.Record("SetNumTGPS", (int)count); }
        public void SetTGPSState(AAHS_BOOL_ON_OFF state) { Calls.Record("SetTGPSState", state); }
    }
    public partial class IAirAccessHSRNCAPI : AirAccessHSRNCAPI { }

    /// <summary>The NodeBs of an RNC, numbered from 1; a NodeB exists once it is reached.</summary>
    public partial class IAirAccessHSNodeBCollection
    {
        readonly Dictionary<int, IAirAccessHSNodeBAPI> items = new Dictionary<int, IAirAccessHSNodeBAPI>();
        public IAirAccessHSNodeBAPI this[object index]
        {
            get
            {
                IAirAccessHSNodeBAPI nodeB;
                if (!items.TryGetValue(Convert.ToInt32(index), out nodeB))
                    items[Convert.ToInt32(index)] = nodeB = new IAirAccessHSNodeBAPI();
                return nodeB;
            }
        }
    }

    public partial class IAirAccessHSNodeBAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public IAirAccessHSCellCollection Cell = new IAirAccessHSCellCollection();
        public void SetMAChsHARQTransmission(int maxTransmissions, int rv1, int rv2, int rv3, int rv4) { Calls.Record("SetMAChsHARQTransmission", maxTransmissions, rv1, rv2, rv3, rv4); }
        public void SetHICHCustomPattern(int repetitions, AAHS_EDCH_PATTERN_SCOPE_ENUM scope, int length, byte[] pattern) { Calls.Record("SetHICHCustomPattern", repetitions, scope, length, BitConverter.ToString(pattern)); }
        public void SetRGCHCustomPattern(int repetitions, AAHS_EDCH_PATTERN_SCOPE_ENUM scope, int length, byte[] pattern) { Calls.Record("SetRGCHCustomPattern", repetitions, scope, length, BitConverter.ToString(pattern)); }
        public void SetAGCHCustomPattern(int repetitions, int interval, AAHS_EDCH_PATTERN_SCOPE_ENUM scope, int length, object pattern) { Calls.Record("SetAGCHCustomPattern", repetitions, interval, scope, length, BitConverter.ToString((byte[])pattern)); }
        public void ActivateMACeCustomPattern(int frame) { Calls.Record("ActivateMACeCustomPattern", frame); }
        public void SetMAChsTBSSelectionMethodState(object method) { Calls.Record("SetMAChsTBSSelectionMethodState", Convert.ToInt32(method)); }
        public void SetMAChsFixedCQI(int cqi) { Calls.Record("SetMAChsFixedCQI", cqi); }
        public void SetMAChsFixedTBSParams(int tbs, object modulation, int codes, int pduSize) { Calls.Record("SetMAChsFixedTBSParams", tbs, Convert.ToInt32(modulation), codes, pduSize); }
        public void SetCQItoTFRCMapping(byte[] row) { Calls.Record("SetCQItoTFRCMapping", BitConverter.ToString(row)); }
        public void SetMAChsCustomSchedulerState(AAHS_BOOL state) { Calls.Record("SetMAChsCustomSchedulerState", (int)state); }
        public void SetEDCHETFCIPOTable(byte[] table) { Calls.Record("SetEDCHETFCIPOTable", BitConverter.ToString(table)); }
    }

    /// <summary>The cells of a NodeB, numbered from 1.</summary>
    public partial class IAirAccessHSCellCollection
    {
        readonly Dictionary<int, IAirAccessHSCellAPI> items = new Dictionary<int, IAirAccessHSCellAPI>();
        public IAirAccessHSCellAPI this[object index]
        {
            get
            {
                IAirAccessHSCellAPI cell;
                if (!items.TryGetValue(Convert.ToInt32(index), out cell))
                    items[Convert.ToInt32(index)] = cell = new IAirAccessHSCellAPI();
                return cell;
            }
        }
    }

    public partial class IAirAccessHSCellAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public void SetDPCHGains(double min, double max, double initial, double current) { Calls.Record("SetDPCHGains", min, max, initial, current); }
        public void SetSIBIEContents(AAHS_SIB_TYPE sib, string field, int occurrence, int value) { Calls.Record("SetSIBIEContents", sib, field, occurrence, value); }
        public void SetSIBScheduling(AAHS_SIB_TYPE_ENUM sib, AAHS_BOOL_ENABLED_DISABLED state) { Calls.Record("SetSIBScheduling", (int)sib, state); }
        public void SetCommonChannelGain(AAHS_COMMON_CHANNEL_ENUM channel, double gain) { Calls.Record("SetCommonChannelGain", channel, gain); }
        public void SetPCPICHAndRelatedGains(double pcpich, double aich, double pich) { Calls.Record("SetPCPICHAndRelatedGains", pcpich, aich, pich); }
        public void SetAdversarialModeParams(object data) { Calls.Record("SetAdversarialModeParams", BitConverter.ToString((byte[])data)); }
        public void SetTimer(AAHS_RRC_TIMER_ENUM timer, int value) { Calls.Record("SetTimer", timer, value); }
    }

    public partial class AirAccessHSUEAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public void ClearUEInformation() { Calls.Record("ClearUEInformation"); }
        public void SetDefaultCapability(UECategory category, int value) { Calls.Record("SetDefaultCapability", category, value); DefaultCapability[category] = value; }
    }

    public enum AAHS_CELL_ID_BITMAP_ENUM { }
    public enum AAHS_SIB_TYPE { SIB1 = 1, SIB3 = 3, SIB4 = 4, SIB5 = 5, SIB7 = 7, SIB11 = 11, SIB19 = 19 }
    public enum AAHS_CALL_STATE_ENUM { AAHS_CALL_STATE_CONNECTED = 0, AAHS_CALL_ACTIVE_STATE = 0, AAHS_CALL_STATE_IDLE = 1 }
    public enum AAHS_CALL_PROCESSING_STATE_ENUM { CALLPROCSTATE_NONE = 0, AAHS_CALL_STARTED = 1 }
    public enum AAHS_CALL_TYPES_ENUM
    {
        AAHS_CALL_NONE, AAHS_CALL_TYPES_12_2KBPS, AAHS_CALL_TYPES_DPCH, AAHS_CALL_TYPES_DPCH_E_PCH, AAHS_CALL_TYPES_DPCH_E_HS_DSCH_ENHANCED_UP,
        AAHS_SPARE_AAHS_CALL_TYPES_DPCH_E_HS_DSCH_UPA, AAHS_SPARE_AAHS_CALL_TYPES_DPCH_EHANCED_UP, AAHS_CALL_DATA, AAHS_CALL_DATA_MOBILE_ORIG,
        AAHS_CALL_DATA_MOBILE_TERM, AAHS_CALL_PS_STREAM, AAHS_CALL_VIDEO_CS, AAHS_CALL_VIDEO_CSPS, AAHS_CALL_TYPE_HSDPA, AAHS_CALL_TYPE_HSDPA_HS_DSCH,
        AAHS_CALL_TYPE_HSDPA_HS_PDSCH_STEP, AAHS_CALL_TYPE_HSDPA_HS_SCCH_PERSIST, AAHS_CALL_TYPE_HSDPA_HS_SCCH_STREAMING, AAHS_CALL_TYPE_HSDPA_CLOSED_LOOP_MIMO,
    }
    public enum AAHS_EDCH_PATTERN_SCOPE_ENUM { }
    public enum AAHS_SIB_TYPE_ENUM { }
    public enum AAHS_COMMON_CHANNEL_ENUM
    {
        AAHS_PSCH_COMMON_CHANNEL, AAHS_SSCH_COMMON_CHANNEL, AAHS_PCCPCH_COMMON_CHANNEL, AAHS_SCCPCH_COMMON_CHANNEL, AAHS_HS_PDSCH_COMMON_CHANNEL,
        AAHS_HS_SCCH_COMMON_CHANNEL, AAHS_E_AGCH_COMMON_CHANNEL, AAHS_HICH_COMMON_CHANNEL, AAHS_E_RGCH_COMMON_CHANNEL,
    }
    public enum AAHS_RRC_TIMER_ENUM { AAHS_UMTS_323_TIMER, AAHS_UMTS_RRC_CON_REJ_WAIT_TIME }
    public enum AAHS_UTRAN_DRX_CYCLE_LEN_ENUM { AAHS_UTRAN_DRX_CYCLE_LEN_3 = 3, AAHS_UTRAN_DRX_CYCLE_LEN_4, AAHS_UTRAN_DRX_CYCLE_LEN_5, AAHS_UTRAN_DRX_CYCLE_LEN_6, AAHS_UTRAN_DRX_CYCLE_LEN_7, AAHS_UTRAN_DRX_CYCLE_LEN_8, AAHS_UTRAN_DRX_CYCLE_LEN_9 }
    public enum AAHS_TGPS_TYPE_ENUM { AAHS_TGPS_1, AAHS_TGPS_2, AAHS_TGPS_3 }
    public enum AAHS_COMP_TGMP_ENUM { AAHS_COMP_TGMP_MEASURE_FDD, AAHS_COMP_TGMP_MEASURE_GSM_RSSI, AAHS_COMP_TGMP_MEASURE_GSM_BSIC, AAHS_COMP_TGMP_MEASURE_EUTRA }
    public enum AAHS_ENABLE_TGPS_ENUM { }
    public enum AAHS_BOOL_ON_OFF { AAHS_BOOL_ON_OFF_FALSE, AAHS_BOOL_ON_OFF_TRUE }
    public enum AAHS_UE_CATEGORY_ENUM { }
    public enum AAHS_APP_MODE_ENUM { AAHS_APP_MODE_NORMAL, AAHS_APP_MODE_TEST }
    public enum AAHS_BOOL { AAHS_FALSE = 0, AAHS_TRUE = 1, AAHS_BOOL_NO = 0, AAHS_BOOL_YES = 1 }
    public struct AAHS_STRUCT_SMS_MSG
    {
        public byte[] byAddr;
        public int nAddrLen;
        public byte[] byTxt;
        public int nTxtLen;
    }
    public enum AAHS_RAB_ENTRY_ENUM { AAHS_RAB_ENTRY_1, AAHS_RAB_ENTRY_2 }
    public enum AAHS_RAB_TYPE_ENUM { AAHS_RAB_TYPE_MULTIPLE }
    public enum AAHS_TRAFFIC_CLASS_ENUM { AAHS_TRAFFIC_CLASS_BACKGROUND }
    public enum AAHS_SSD_TYPE_ENUM { AAHS_SSD_LOOPED_BACK }
    public enum UECategory { HSDSCH_CATEGORY = 0, EDCH_CATEGORY = 1, FDPCH = 2 }
}
