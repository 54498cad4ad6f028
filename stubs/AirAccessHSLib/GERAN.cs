// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the GERAN NE (BSC
// -> BTS) the SS UMTS GSM steps reach; the E2010 reaches the same objects through
// eAirAccess.GERAN. The coclass-side and interface-side names are one object here. Parameters the
// callers pass their own enums in are VARIANTs (object), as in the interop. Each node keeps what
// it is told in Calls ("Name(arg,...)") and what it is set to in its properties.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    public partial class GERANNEAPI
    {
        public enum GERAN_CS_CALL_TYPE { GERAN_CS_CALL_TYPE_FR, GERAN_CS_CALL_TYPE_HR, GERAN_CS_CALL_TYPE_EFR, GERAN_CS_CALL_TYPE_AMR }

        public AAHSCallLog Calls = new AAHSCallLog();
        /// <summary>The cell the UE is camped on, as a test sets it (0: none).</summary>
        public int ActiveCell;
        public int GetActiveCell() { return ActiveCell; }
        public GERANNEBSC BSC { get { return ((IGERANNEAPI)this).BSC; } }
        public void SetCSCallType(object callType) { Calls.Record("SetCSCallType", Convert.ToInt32(callType)); }
        public void SetGSMAMRFilePath(string path) { Calls.Record("SetGSMAMRFilePath", path); }
        public void SetGSMAudioPlaybackStartStopParams(object initMode, int startTime, object nextMode) { Calls.Record("SetGSMAudioPlaybackStartStopParams", Convert.ToInt32(initMode), startTime, Convert.ToInt32(nextMode)); }
        public void SetGSMDLAudioMode(object mode) { Calls.Record("SetGSMDLAudioMode", Convert.ToInt32(mode)); }
        public void SetSIB13Field(string field, global::AAHSLib.SystemInfoGerted13 si13) { Calls.Record("SetSIB13Field", field, si13.si13_disable_tx_integration); }
    }
    public partial class IGERANNEAPI : GERANNEAPI { }

    public partial class IGERANNEBSC
    {
        public IGERANNEBTSCollection BTS = new IGERANNEBTSCollection();
    }
    public partial class GERANNEBSC : IGERANNEBSC { }

    /// <summary>The BTSs of the BSC, numbered from 1; a BTS exists once it is reached.</summary>
    public partial class IGERANNEBTSCollection
    {
        readonly Dictionary<int, IGERANNEBTS> items = new Dictionary<int, IGERANNEBTS>();
        public IGERANNEBTS this[object index]
        {
            get
            {
                int i = Convert.ToInt32(index);
                IGERANNEBTS bts;
                if (!items.TryGetValue(i, out bts))
                    items[i] = bts = new IGERANNEBTS();
                return bts;
            }
        }
    }

    public partial class IGERANNEBTS
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public int lac { get; set; }
        public int RAC { get; set; }
        public string mcc { get; set; }
        public string mnc { get; set; }
        /// <summary>The TRX state last set (0 until set).</summary>
        public int TrxStatus;
        public void InsertSibFieldValue(object sibType, string field, int value) { Calls.Record("InsertSibFieldValue", Convert.ToInt32(sibType), field, value); }
        public void SetGSMCellTrxStatus(object state) { TrxStatus = Convert.ToInt32(state); Calls.Record("SetGSMCellTrxStatus", TrxStatus); }
        public int GetGSMCellTrxStatus() { return TrxStatus; }
        public void SetAdversarialModeParams(object data) { Calls.Record("SetAdversarialModeParams", BitConverter.ToString((byte[])data)); }
        public void AddEutranCellParaGeran(byte[] data) { Calls.Record("AddEutranCellParaGeran", BitConverter.ToString(data)); }
        public void HandoverToCell() { Calls.Record("HandoverToCell"); }
    }

    public enum GERAN_SIB_TYPE { GERAN_SIB_1 = 1, GERAN_SIB2 = 2, GERAN_SIB_TYPE_3 = 3 }
}

namespace AAHSLib
{
    /// <summary>The GPRS SI13 the GERAN NE broadcasts.</summary>
    public class SystemInfoGerted13
    {
        public byte si13_disable_tx_integration;
    }
}
