using System;
using System.IO;
using System.Linq;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibrary.Tests
{
    // DevelopmentLibraryServices' VR5 driver against the VR5 stand-in, as the B-series platform connects it.
    public partial class DLSCoreTests
    {
        // About 47 s, all in DevelopmentLibraryServices' own pauses: connecting this bench sends the E2010's path loss to VR5 B1/B2 twice
        // (14 s, with a 5 s pause each time), the connection setup waits 20 s after it is sent, each command 1 s.
        [Fact]
        public void VR5_TheDriverOfA2eNodeB2UTRANBench_SetsAndReadsBackTheVR5_WithNoErrorQueued()
        {
            var emu = new VR5Emulator.VR5Emulator(0);
            emu.Start();
            try
            {
                // the shipped calibration file has no steps for the second eNodeB and the UTRANs
                string cal = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                File.WriteAllText(cal, "<Calibration>" + string.Concat(Enumerable.Range(1, 99).Select(id => "<CalibrationStep><ID>" + id + "</ID>" +
                    "<DataPoint><Frequency>700</Frequency><ActualPow>-30</ActualPow><PathLoss>-10.0</PathLoss></DataPoint>" +
                    "<DataPoint><Frequency>2700</Frequency><ActualPow>-30</ActualPow><PathLoss>-10.0</PathLoss></DataPoint></CalibrationStep>")) + "</Calibration>");
                var dls = Select("8100-B Series", BSeriesFileWith("B-Series Platform Files/8100-BSeries-Calibration.xml", cal,
                    "<VR5_x0020__x0023_1_x0020_Enabled>False", "<VR5_x0020__x0023_1_x0020_Enabled>True",
                    "<SR5500_x0020__x0023_1_x0020_Enabled>False", "<SR5500_x0020__x0023_1_x0020_Enabled>True",
                    "<VR5_x0020__x0023_1_x0020_Communication_x0020_Port>5025<", "<VR5_x0020__x0023_1_x0020_Communication_x0020_Port>" + emu.Port + "<",
                    "<SR3420_x0020_Enabled>False", "<SR3420_x0020_Enabled>True", ">1 - eNodeB<", ">2 - eNodeB, 2 - UTRAN<"));
                var platform = (C8100_BSeries)dls.getSelectedPlatform();
                var vr5 = (VR5ChannelEmulator)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                emu.Execute("EMUL:PLAY");
                emu.Execute("PORT:A1:INP -10");
                // this bench connects only when *OPT? reports 8 RF channels; then the VR5 is reset
                dls.Connect();
                Assert.Equal("STOP", emu.PlayState);
                Assert.False(emu.Settings.ContainsKey("PORT:A1:INP"));

                var ce = dls.getSysObject().ChannelEmulator;
                ce.Timeout_for_ConnSetup = 22;
                ce.VR5ConnectionSetup = VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_2X2_UNI;
                Assert.Equal("QUAD_2X2_UNI", emu.Topology);
                Assert.Single(emu.Log, c => c == "SYSTem:CONnection:LIBrary?");

                vr5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB1, 25, false);
                vr5.SetVR5DLChannelPower(0, VR5ChannelEmulator.VR5PortEnum.PortA1, -30.25, false);
                vr5.SetVR5DLChannelPower(0, VR5ChannelEmulator.VR5PortEnum.PortB1, -40.5);
                Assert.Equal("20", emu.Settings["PORT:B1:OCBL"]);
                Assert.Equal("OFF", emu.Settings["RLINK:AB88:STAT"]); // the setup's port line, sent with no wait
                platform.m_TransmissionActive = true;
                double a1 = 0, b1 = 0;
                vr5.AutoSetVR5InputPort(0, VR5ChannelEmulator.VR5PortEnum.PortA1, ref a1, false);
                vr5.AutoSetVR5InputPort(0, VR5ChannelEmulator.VR5PortEnum.PortB1, ref b1);
                Assert.Equal(new[] { -30.25, -40.5 }, new[] { a1, b1 });

                // WCDMA TxRxPower's Fixed_Noise ramp reads the C/N ratio before anything sets it
                Assert.Equal(0, vr5.GetVR5CNRatio(0, VR5ChannelEmulator.VR5PortEnum.PortB1));
                Assert.Empty(emu.Errors);
                vr5.SetVR5CNRatio(0, VR5ChannelEmulator.VR5PortEnum.PortB1, 12.5);
                Assert.Equal(12.5, vr5.GetVR5CNRatio(0, VR5ChannelEmulator.VR5PortEnum.PortB1));

                vr5.SetVR5EmulatorState(0, VR5ChannelEmulator.EmulatorState.PLAY);
                Assert.Equal("PLAY", emu.PlayState);
                vr5.SetVR5EmulatorState(0, VR5ChannelEmulator.EmulatorState.STOP);
                Assert.Equal("STOP", emu.PlayState);
                Assert.Empty(emu.Errors);

                // EnsureIdle's line clears the error queue (*CLS): DEE:STAT shows it was taken
                vr5.EnsureIdle();
                Assert.Equal("OFF", emu.Settings["DEE:STAT"]);
                Assert.Empty(emu.Errors);
                dls.Disconnect();
                File.Delete(cal);
            }
            finally { emu.Stop(); }
        }
    }
}
