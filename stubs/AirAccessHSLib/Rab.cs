// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the RNC's radio
// bearer requests that the SS UMTS WCDMA cell RRC steps SRBParameters, CSRABParameters,
// SendPeerMessage and ReconfigureDataRate make. The RNC records each in Calls.
using System;

namespace AirAccessHSLib
{
    public partial class AirAccessHSRNCAPI
    {
        public void SetSRBDataRate(object rate) { Calls.Record("SetSRBDataRate", Convert.ToInt32(rate)); }
        public void SetCSRABDataRate(object rate) { Calls.Record("SetCSRABDataRate", Convert.ToInt32(rate)); }
        public void SendPeerMessage(int logicalChannel, byte[] message) { Calls.Record("SendPeerMessage", logicalChannel, BitConverter.ToString(message)); }
        public void ReconfigureDataRate(object ulRate, object dlRate) { Calls.Record("ReconfigureDataRate", Convert.ToInt32(ulRate), Convert.ToInt32(dlRate)); }
    }
}
