// Stand-in for the E2010 network emulator's result and message queues (eAirAccess.API). The
// queues hold only what a test adds (Add); the finders move a current position, and the
// Get...Details readers hand out the current entry's detail values in the order the test gave
// them, converted to the caller's variable types. Result positions count from 1, as the callers
// take position 0 for "none found yet": position 0 is before the first entry.
using System;
using System.Collections.Generic;

namespace eAirAccess.API
{
    /// <summary>Converts a stored value to the type of the caller's variable.</summary>
    public static class Values
    {
        public static T As<T>(object v)
        {
            if (v == null) return default(T);
            if (v is T) return (T)v;
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t.IsEnum) return (T)(v is string || v is Enum ? Enum.Parse(t, v.ToString()) : Enum.ToObject(t, v));
            return (T)Convert.ChangeType(v, t);
        }
        public static T At<T>(object[] values, int i) { return As<T>(values != null && i < values.Length ? values[i] : null); }
    }

    public class ResultEntry
    {
        public Enum Type;
        public string TimeStamp, Description;
        public bool Passed;
        public object[] Details;
    }

    public partial class ResultsQueue
    {
        public List<ResultEntry> Entries = new List<ResultEntry>();
        int position = -1; // index into Entries, -1 before the first

        public void Add(Enum type, string timeStamp, string description, bool passed, params object[] details)
        {
            Entries.Add(new ResultEntry { Type = type, TimeStamp = timeStamp, Description = description, Passed = passed, Details = details });
        }
        public short NumEntries { get { return (short)Entries.Count; } }
        public void Clear() { Entries.Clear(); position = -1; }
        public bool SetCurrentPosition(uint p) { if (p > Entries.Count) return false; position = (int)p - 1; return true; }
        public bool GetCurrentPosition(ref uint p) { p = (uint)(position + 1); return true; }

        bool Matches(int i, Enum type) { return Entries[i].Type.ToString() == type.ToString(); }
        bool Find(int from, int step, Enum type)
        {
            for (int i = from; i >= 0 && i < Entries.Count; i += step)
                if (Matches(i, type)) { position = i; return true; }
            return false;
        }
        public bool FindFirst(Enum type) { return Find(0, 1, type); }
        public bool FindLast(Enum type) { return Find(Entries.Count - 1, -1, type); }
        public bool FindNext(Enum type) { return Find(position + 1, 1, type); }
        public bool FindPrevious(Enum type) { return position > 0 && Find(position - 1, -1, type); }

        /// <summary>The current entry's result, when it is of the type asked for.</summary>
        public void GetTestResult(Enum type, ref string timeStamp, ref string description, ref bool passed)
        {
            if (position < 0 || position >= Entries.Count || !Matches(position, type)) return;
            ResultEntry e = Entries[position];
            timeStamp = e.TimeStamp; description = e.Description; passed = e.Passed;
        }

        object[] CurrentDetails()
        {
            if (position < 0 || position >= Entries.Count) throw new InvalidOperationException("no current result");
            return Entries[position].Details;
        }

        public void GetLTEUECapabilityDetails<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
        public void GetEPSUEAttachedToPDNDetails<T1, T2, T3>(ref T1 a1, ref T2 a2, ref T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetEVDOSessionTransferResult<T1, T2>(ref T1 a1, ref T2 a2) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); }
        public void GetMoIPRegistrationDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetDataLinkEstablishedDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetSIPMessageDetails<T1, T2, T3>(ref T1 a1, ref T2 a2, ref T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetSIPMessageDetails<T1, T2, T3, T4, T5, T6>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); }
        public void GetMeasurementReportDetails<T1, T2, T3, T4, T5, T6, T7>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); }
        public void GetUTRAMeasurementReportDetails<T1, T2, T3>(ref T1 a1, ref T2 a2, ref T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetEUTRAMeasurementReportDetails<T1, T2, T3>(ref T1 a1, ref T2 a2, ref T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetResultHandoverCommandInitiatedDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetCDMAMeasurementReportCGIInfo<T1, T2>(ref T1 a1, ref T2 a2) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); }
        public void GetCDMAMeasurementReportDetails<T1, T2, T3, T4>(out T1 a1, out T2 a2, out T3 a3, out T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetIMSMsgFlowWaitEventDetails<T1, T2, T3>(ref T1 a1, ref T2 a2, ref T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetIMSMsgFlowWaitEventDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetIMSAuthenticationDetails<T1, T2>(ref T1 a1, ref T2 a2) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); }
        public void GetEPSDefaultBearerActivateDetail<T1, T2, T3>(out T1 a1, out T2 a2, out T3 a3) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); }
        public void GetEPSDedicatedBearerActivateDetail<T1, T2, T3, T4>(out T1 a1, out T2 a2, out T3 a3, out T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetLTELTERedirectionResultDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetServiceRequestDetails<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
        public void GetS1UEContextEstablishedDetails<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
        public void GetEPSAuthenticationDetails<T1, T2>(ref T1 a1, ref T2 a2) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); }
        public void GetEPSAttachDetails<T1, T2, T3, T4, T5, T6, T7>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); }
        public void GetEPSPDNConnectDetail<T1, T2, T3, T4, T5, T6, T7, T8, T9>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8, ref T9 a9) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); a8 = Values.At<T8>(d, 7); a9 = Values.At<T9>(d, 8); }
        public void GetEPSPDNConnectDetail<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8, ref T9 a9, ref T10 a10) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); a8 = Values.At<T8>(d, 7); a9 = Values.At<T9>(d, 8); a10 = Values.At<T10>(d, 9); }
        public void GetEPSPDNConnectDetail<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8, ref T9 a9, ref T10 a10, ref T11 a11) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); a8 = Values.At<T8>(d, 7); a9 = Values.At<T9>(d, 8); a10 = Values.At<T10>(d, 9); a11 = Values.At<T11>(d, 10); }
        public void GetEPDGPDNConnectDetail<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8, ref T9 a9, ref T10 a10, ref T11 a11) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); a8 = Values.At<T8>(d, 7); a9 = Values.At<T9>(d, 8); a10 = Values.At<T10>(d, 9); a11 = Values.At<T11>(d, 10); }
        public void GetUEAttachedToPDNDetails<T1, T2, T3, T4>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); }
        public void GetEPSAttachDetails<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
    }

    public class MessageEntry
    {
        public Enum Type;
        public object[] Fields;
    }

    public partial class MessageQueue
    {
        public List<MessageEntry> Entries = new List<MessageEntry>();
        int position = -1;

        /// <summary>A test adds a message: its type, then timestamp, description, logical channel, RRC PDU, NAS PDU, SF, SFN.</summary>
        public void Add(Enum type, params object[] fields) { Entries.Add(new MessageEntry { Type = type, Fields = fields }); }
        public int NumEntries { get { return Entries.Count; } }
        public void Clear() { Entries.Clear(); position = -1; }

        bool Matches(int i, Enum type) { string t = type.ToString(); return t.EndsWith("_Any") || t.EndsWith("_ALL_MESSAGE") || Entries[i].Type.ToString() == t; }
        bool Find(int from, int step, Enum type)
        {
            for (int i = from; i >= 0 && i < Entries.Count; i += step)
                if (Matches(i, type)) { position = i; return true; }
            return false;
        }
        public bool FindFirst(Enum type) { return Find(0, 1, type); }
        public bool FindLast(Enum type) { return Find(Entries.Count - 1, -1, type); }
        public bool FindNext(Enum type) { return Find(position + 1, 1, type); }
        public bool FindPrevious(Enum type) { return position > 0 && Find(position - 1, -1, type); }
        public bool IsMessageEmbedded(Enum type) { for (int i = 0; i < Entries.Count; i++) if (Matches(i, type)) return true; return false; }

        MessageEntry Current() { if (position < 0 || position >= Entries.Count) throw new InvalidOperationException("no current message"); return Entries[position]; }
        public void GetMessage<T1, T2, T3, T4, T5>(out T1 type, out T2 timeStamp, out T3 description, out T4 channel, out T5 rrcPdu)
        {
            MessageEntry m = Current(); object[] f = m.Fields;
            type = Values.As<T1>(m.Type); timeStamp = Values.At<T2>(f, 0); description = Values.At<T3>(f, 1); channel = Values.At<T4>(f, 2); rrcPdu = Values.At<T5>(f, 3);
        }
        public void GetMessage<T1, T2, T3, T4, T5, T6, T7, T8>(out T1 type, out T2 timeStamp, out T3 description, out T4 channel, out T5 rrcPdu, out T6 nasPdu, out T7 sf, out T8 sfn)
        {
            GetMessage(out type, out timeStamp, out description, out channel, out rrcPdu);
            object[] f = Current().Fields;
            nasPdu = Values.At<T6>(f, 4); sf = Values.At<T7>(f, 5); sfn = Values.At<T8>(f, 6);
        }
    }
}
