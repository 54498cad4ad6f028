// Stand-in for the E2010 network emulator's IMS network node (eAirAccess.API Network.IMSService[])
// and its traffic impairment settings (eAirAccessInterfaces.CImpairConfig), as the SS Network steps
// call them. Properties keep what is written; actions record themselves in Calls.
using System;
using System.Collections.Generic;

namespace eAirAccessInterfaces
{
    public class CImpairConfig
    {
        public bool DelayEnabled { get; set; }
        public short MinDelay { get; set; }
        public short MaxDelay { get; set; }
        public bool JitterEnabled { get; set; }
        public short MaxJitter { get; set; }
        public bool FrameLossRateEnabled { get; set; }
        public double FrameLossRate { get; set; }
        public bool FrameErrorRateEnabled { get; set; }
        public double FrameErrorRate { get; set; }
        public UInt16 Seed { get; set; }
    }
}
