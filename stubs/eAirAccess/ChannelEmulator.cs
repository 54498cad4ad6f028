// Stand-in for the E2010 network emulator's LTE node (eAirAccess.API): the RF insertion loss
// the SS.ChannelEmulator attenuation step sets per channel.
namespace eAirAccess.API
{
    public partial class LTENode
    {
        public void SetRFInsertionLoss(int channel, double tx1Loss, double tx2Loss, double rxLoss) { Calls.Record("SetRFInsertionLoss", channel, tx1Loss, tx2Loss, rxLoss); }
    }
}
