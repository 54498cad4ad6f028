namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The SS.ChannelEmulator.Channel[] entries (and VR5 ports) a WCDMA cell's downlink goes through,
    /// numbered as ChannelEmulator.Channel.Channel.RFUnitChannelEnum and VR5PortEnum number them:
    /// the SR5500 fader inputs are entries 2 to 5, the VR5 unit 1 A5/A7 inputs entries 12 and 14,
    /// which are its ports A5 and A7.
    /// </summary>
    public static class ChannelDownlink
    {
        public enum ChannelMapEnum
        {
            Chan_VR5_Unit_1_Fader_A5 = 5,
            Chan_VR5_Unit_1_Fader_A7 = 7,
            Chan_SR5500_Fader0_RF_A1 = 2,
            Chan_SR5500_Fader0_RF_A2 = 3,
            Chan_SR5500_Fader1_RF_A1 = 4,
            Chan_SR5500_Fader1_RF_A2 = 5,
            VR5_Unit_1_Fader_RF_A5 = 12,
            VR5_Unit_1_Fader_RF_A7 = 14,
        }
    }
}

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>The 8100 platforms' NodeB layout: the emulator's NodeBs (numbered from 1) by the
    /// fader path they take; NodeB 2 takes the second SR5500 channel and the VR5 A7 port.</summary>
    public static class C8100
    {
        public enum AANodeBMappingEnum
        {
            NODEB_TYPE1 = 0,
            NODEB_TYPE2,
            NODEB_TYPE3,
        }
    }
}
