using System;
using Miroria.Interop.UTSInterface;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    public partial class GeranRRQueue
    {
        private partial class GeranRRSignalingProtocolEventQueue
        {
            /// <summary>
            /// Connects to the UTS protocol event source and takes its messages; Enable then
            /// switches their reporting on.
            /// </summary>
            public void SubscribeToEvents()
            {
                WCDMANEInst inst = new WCDMANEInst();
                inst.GERANRRSignalingProtocolEvent += wcdmaNEInst_GERANRRSignalingProtocolEvent;
                m_WCDMANEInst = inst;
            }

            /// <summary>
            /// Lets go of the UTS protocol event source (after Disable switched the reporting off).
            /// </summary>
            public void UnsubscribeToEvents()
            {
                WCDMANEInst inst = m_WCDMANEInst as WCDMANEInst;
                if (inst != null)
                    inst.GERANRRSignalingProtocolEvent -= wcdmaNEInst_GERANRRSignalingProtocolEvent;
                m_WCDMANEInst = null;
            }
        }
    }
}
