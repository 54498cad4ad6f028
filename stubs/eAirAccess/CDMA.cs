// Stand-in for the E2010 network emulator's CDMA node (eAirAccess.API): RF I/O and the C2K
// message queue. The queue holds only what a test adds.
using System;
using System.Collections.Generic;
using Miroria.AirAccessLib30;

namespace eAirAccess.API
{
    public partial class CDMANode
    {
        public AAIOConfigEnum RFIOConfiguration { get; set; }
        public C2KMessageQueue C2KMessageQ = new C2KMessageQueue();
    }

    /// <summary>One CDMA message as the emulator logs it.</summary>
    public class C2KMessage
    {
        public Enum MessageType, Protocol, CodeChannel;
        public short PN, CDMAChannel;
        public string TimeStamp, Description;
    }

    public partial class C2KMessageQueue
    {
        public List<C2KMessage> Messages = new List<C2KMessage>();
        int position = -1;
        public int NumMessages { get { return Messages.Count; } }
        public void Clear() { Messages.Clear(); position = -1; }

        bool Matches(int i, Enum type) { return Messages[i].MessageType.ToString() == type.ToString(); }
        bool Find(int from, int step, Enum type)
        {
            for (int i = from; i >= 0 && i < Messages.Count; i += step)
                if (Matches(i, type)) { position = i; return true; }
            return false;
        }
        public bool FindFirst(int criteria, Enum type, Enum protocol, short pn, short channel, Enum code) { return Find(0, 1, type); }
        public bool FindLast(int criteria, Enum type, Enum protocol, short pn, short channel, Enum code) { return Find(Messages.Count - 1, -1, type); }
        public bool FindNext(int criteria, Enum type, Enum protocol, short pn, short channel, Enum code) { return Find(position + 1, 1, type); }
        public bool FindPrevious(int criteria, Enum type, Enum protocol, short pn, short channel, Enum code) { return position > 0 && Find(position - 1, -1, type); }
        public bool IsMessageInBuffer(int criteria, Enum type, Enum protocol, short pn, short channel, Enum code) { for (int i = 0; i < Messages.Count; i++) if (Matches(i, type)) return true; return false; }

        public void GetMessage<T1, T2, T3, T4, T5, T6, T7>(out T1 type, out T2 protocol, out T3 pn, out T4 channel, out T5 code, out T6 timeStamp, out T7 description)
        {
            C2KMessage m = Messages[position];
            type = Values.As<T1>(m.MessageType); protocol = Values.As<T2>(m.Protocol); pn = Values.As<T3>(m.PN);
            channel = Values.As<T4>(m.CDMAChannel); code = Values.As<T5>(m.CodeChannel); timeStamp = Values.As<T6>(m.TimeStamp); description = Values.As<T7>(m.Description);
        }
        public void PopMessage<T1, T2, T3, T4, T5, T6, T7>(out T1 type, out T2 protocol, out T3 pn, out T4 channel, out T5 code, out T6 timeStamp, out T7 description)
        {
            position = 0;
            GetMessage(out type, out protocol, out pn, out channel, out code, out timeStamp, out description);
            Messages.RemoveAt(0);
            position = -1;
        }
    }
}
