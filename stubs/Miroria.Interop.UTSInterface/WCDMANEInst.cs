// Stand-in for the UTS protocol event source of the SR3420 (Miroria.Interop.UTSInterface COM
// interop): the WCDMA NE instance that reports RRC, NAS and GERAN RR protocol messages to the
// clients that enabled them. The UTS is one per bench, so every client object is served by the
// one source; the messages it reports are only those a test hands to Report.
using System;
using System.Collections.Generic;

namespace Miroria.Interop.UTSInterface
{
    public delegate void WCDMANEInstProtocolEventHandler(DateTime TimeStamp, object Data);

    public enum EWCDMANE_INST_LOG_MASK_PARAMETER_TYPE { WCDMANE_LOG_MASK_PARAMETER_TYPE_ALL }

    public interface IWCDMANEInst
    {
        void EnableWCDMANEInstEvent(int disableMask, int enableMask);
    }

    public class WCDMANEInst : IWCDMANEInst
    {
        /// <summary>The protocol event ids a client enables.</summary>
        public const int UTRAN_RRC_PROTOCOL_INFO = 32;
        public const int NAS_PROTOCOL_INFO = 128;
        public const int GERAN_RR_PROTOCOL_INFO = 0x00008000;

        static readonly List<WCDMANEInst> clients = new List<WCDMANEInst>();

        public event WCDMANEInstProtocolEventHandler WCDMANERRCSignalingProtocolEvent;
        public event WCDMANEInstProtocolEventHandler WCDMANENASSignalingProtocolEvent;
        public event WCDMANEInstProtocolEventHandler GERANRRSignalingProtocolEvent;

        /// <summary>The event ids this client has enabled.</summary>
        public int EnabledEvents { get; private set; }
        public int LogMask { get; private set; }

        public WCDMANEInst()
        {
            lock (clients)
                clients.Add(this);
        }

        /// <summary>Switches the given event ids off, then the given ids on.</summary>
        public void EnableWCDMANEInstEvent(int disableMask, int enableMask)
        {
            EnabledEvents = (EnabledEvents & ~disableMask) | enableMask;
        }

        public void set_WCDMANELogMaskParameter(EWCDMANE_INST_LOG_MASK_PARAMETER_TYPE parameter, int value)
        {
            LogMask = value;
        }

        /// <summary>
        /// The UTS reports one protocol message (eventId: one of the *_PROTOCOL_INFO ids) to every
        /// client that has enabled it.
        /// </summary>
        public static void Report(int eventId, DateTime timeStamp, object data)
        {
            WCDMANEInst[] all;
            lock (clients)
                all = clients.ToArray();
            foreach (WCDMANEInst client in all)
            {
                if ((client.EnabledEvents & eventId) == 0)
                    continue;
                WCDMANEInstProtocolEventHandler handler =
                    eventId == UTRAN_RRC_PROTOCOL_INFO ? client.WCDMANERRCSignalingProtocolEvent :
                    eventId == NAS_PROTOCOL_INFO ? client.WCDMANENASSignalingProtocolEvent :
                    eventId == GERAN_RR_PROTOCOL_INFO ? client.GERANRRSignalingProtocolEvent : null;
                if (handler != null)
                    handler(timeStamp, data);
            }
        }
    }
}
