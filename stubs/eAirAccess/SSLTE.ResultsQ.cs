// Stand-in for the E2010 network emulator's result queue (eAirAccess.API), the detail readers the
// SS LTE queries use: as the other readers, they hand out the current entry's detail values in
// the order the test gave them, converted to the caller's variable types.
using System;

namespace eAirAccess.API
{
    public partial class ResultsQueue
    {
        public void GetResultHandOverResultDetails<T1, T2, T3, T4, T5>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); }
        public void GetCDMADANSMSDetails<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
        public void GetMOSMSOverSGsReceivedDetails<T1, T2>(ref T1 a1, ref T2 a2) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); }
        public void GetRachPreambleDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetUlNasGenericTransportMsgDetails<T1, T2, T3, T4, T5>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); }
    }
}
