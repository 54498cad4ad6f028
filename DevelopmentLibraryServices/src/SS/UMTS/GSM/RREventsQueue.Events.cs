using System;
using Miroria.Interop.UTSInterface;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    public partial class RREventsQueue
    {
        partial class RREventQueue
        {
            [NonSerialized]
            private WCDMANEInst m_WCDMANEInst;

            /// <summary>
            /// Connects to the UTS protocol event source once and has it report the GERAN RR
            /// events; RREventReceived keeps those whose data is an RR event record.
            /// </summary>
            public void SubscribeToEvents()
            {
                if (m_WCDMANEInst != null)
                    return;
                WCDMANEInst inst = new WCDMANEInst();
                inst.GERANRRSignalingProtocolEvent += delegate(DateTime timeStamp, object data) { RREventReceived(data); };
                inst.EnableWCDMANEInstEvent(0, WCDMANEInst.GERAN_RR_PROTOCOL_INFO);
                m_WCDMANEInst = inst;
            }
        }
    }
}
