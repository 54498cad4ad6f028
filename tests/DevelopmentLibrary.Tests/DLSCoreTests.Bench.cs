/*
 * Drives DLSUtilities through platform selection, Connect and Disconnect of a whole bench, then
 * checks that steps on the system object reach the right instrument. Platform and UE parameter
 * files are written to temp folders, either written directly or made by text replacement in a
 * shipped platform file. Instruments are reached through the platform's Instruments table,
 * DLSMain's instrument handles, or private fields read by reflection. Each test connects and
 * disconnects its own bench and deletes the files it wrote once its assertions pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.UEUtils;

namespace DevelopmentLibrary.Tests
{
    // A connected bench: its instruments and the steps that reach them, through the platform as DLSUtilities and DLSMain join them.
    public partial class DLSCoreTests
    {
        [Fact]
        public void AntennaMapping_FromTheUEFile_SetsTheTCUPath_AndThePathLossOfEachConnectionFollowsIt()
        {
            // A unique folder per test holds the UE parameter section that ResultFolder points
            // DLSUtilities at; the section enables antenna mapping with the dedicated-mode value.
            string dir = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
            string sections = Path.Combine(dir, "Session Context", "UE Parameter Sections");
            Directory.CreateDirectory(sections);
            File.WriteAllText(Path.Combine(sections, "UE AntennaMapping.xml"),
                "<UE><Antenna_x0020_Mapping><EnableAntennaMapping>True</EnableAntennaMapping>" +
                "<AntennaMappingData>SR8078_LTE_DEDICATED_MODE</AntennaMappingData></Antenna_x0020_Mapping></UE>");
            // the dedicated-mode path (calibration step 6) loses 20 dB
            string cal = Path.Combine(dir, "cal.xml");
            // Calibration step 6 has two data points, at 700 and 2700 MHz, each with a -20.0 dB
            // path loss.
            File.WriteAllText(cal, "<Calibration><CalibrationStep><ID>6</ID>" +
                "<DataPoint><Frequency>700</Frequency><ActualPow>-30</ActualPow><PathLoss>-20.0</PathLoss></DataPoint>" +
                "<DataPoint><Frequency>2700</Frequency><ActualPow>-30</ActualPow><PathLoss>-20.0</PathLoss></DataPoint></CalibrationStep></Calibration>");
            var dls = new DLSUtilities();
            dls.Context = new Context();
            dls["Platform"] = "8100-B Series";
            dls["ResultFolder"] = dir;
            // The arguments act as find-and-replace pairs: one pair enables the SR8078, the other
            // swaps the shipped calibration path for this temp file.
            dls["PlatformFile"] = BSeriesFileWith("<SR8078_x0020_Enabled>False", "<SR8078_x0020_Enabled>True",
                "B-Series Platform Files/8100-BSeries-Calibration.xml", cal);
            var platform = (C8100_BSeries)dls.getSelectedPlatform();
            // The TCU path is already set from the UE file before Connect.
            Assert.Equal(C8100_BSeries.TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE, platform.TCUPath);
            dls.Connect();
            var sys = dls.getSysObject();
            // The -20.0 dB loss appears as attenuation 20.0 on the first channel, to three decimal
            // places.
            Assert.Equal(20.0, sys.ChannelEmulator.Channel[0].Attenuation.PrimaryRFAttenuation, 3);
            dls.Disconnect();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AntennaMapping_EntityTextInTheUEFile_IsKeptAsTheMarkupItStandsFor()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
            string sections = Path.Combine(dir, "Session Context", "UE Parameter Sections");
            Directory.CreateDirectory(sections);
            // The entities are escaped twice; XML reading removes one level, and the field must
            // end up holding the markup itself.
            File.WriteAllText(Path.Combine(sections, "UE AntennaMapping.xml"),
                "<UE><Antenna_x0020_Mapping><EnableAntennaMapping>True</EnableAntennaMapping>" +
                "<AntennaMappingData>&amp;lt;Map&amp;gt;&amp;lt;Port&amp;gt;1&amp;lt;/Port&amp;gt;&amp;lt;/Map&amp;gt;</AntennaMappingData></Antenna_x0020_Mapping></UE>");
            var dls = new DLSUtilities();
            dls["ResultFolder"] = dir;
            // The private method is invoked by reflection with only ResultFolder set: no context,
            // platform or Connect.
            typeof(DLSUtilities).GetMethod("ConfigureAntennaMappingWizardInterface", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dls, null);
            Assert.Equal("<Map><Port>1</Port></Map>", typeof(DLSUtilities).GetField("m_AntennaMappingData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dls));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void QSeries_ACalibrationFileNamedByThePlatformFile_IsLoadedWhenTheBenchWithItsTCUConnects()
        {
            // calibration step 41 (the combined-mode TCU path) at 700 MHz reads -30 dBm
            string cal = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Calibration step 41 at 700 MHz must read back -30 from the table once the bench is
            // connected.
            File.WriteAllText(cal, "<Calibration><CalibrationStep><ID>41</ID>" +
                "<DataPoint><Frequency>700</Frequency><ActualPow>-30</ActualPow><PathLoss>-20.0</PathLoss></DataPoint></CalibrationStep></Calibration>");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Enables the SR8078, disables the SR3420, replaces the UTRAN value with None, and
            // points the calibration path at the temp file.
            File.WriteAllText(file, File.ReadAllText(ShippedPlatformFile("8100-Q Series"))
                .Replace("<QSeries_x0020_SR8078_x0020_Enabled>False", "<QSeries_x0020_SR8078_x0020_Enabled>True")
                .Replace("<QSeries_x0020_SR3420_x0020_Enabled>True", "<QSeries_x0020_SR3420_x0020_Enabled>False")
                .Replace(">1 - UTRAN<", ">0 - None<")
                .Replace("Q-Series Platform Files/QSeries-Calibration.xml", cal));
            var dls = Select("8100-Q Series", file);
            var q = (C8100_QSeries)dls.getSelectedPlatform();
            dls.Connect();
            // The calibration store is the platform's private m_CalStore, read by reflection.
            var store = (CCalibration)typeof(C8100_QSeries).GetField("m_CalStore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(q);
            Assert.Equal(-30.0, store.GetActualPowerFromTable(41, 700, false), 3);
            dls.Disconnect();
            File.Delete(file);
            File.Delete(cal);
        }

        [Fact]
        public void Peripherals_ConnectWithTheBench_AndAUEUtilsStepReachesTheDataClientThroughDLSMain()
        {
            var dls = Select("8100-B Series");
            // m_DLSRef is the DLSMain behind this bench, whose instrument handles and UEUtils
            // steps the test uses.
            DLSMain main = dls.m_DLSRef;
            dls.Connect();
            var dataClient = (CDataClient)main.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            // After Connect the data client reports a connection attempt, and the AT interface
            // handle is a CATInterface.
            Assert.True(dataClient.m_bIsConnectedAttempt);
            Assert.IsType<CATInterface>(main.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE]);
            // The step is taken from DLSMain.UEUtils, so Invoke goes through DLSMain to the
            // connected data client.
            ExecuteShellCommand step = main.UEUtils.ExecuteShellCommand;
            step.ShellCommand = "ifconfig";
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());
            // The data client's private m_DataClient object keeps a public Calls list of strings,
            // where the shell command must be recorded as
            // ExecuteShellCommandOnClient(ifconfig,60).
            object frontPanel = typeof(CDataClient).GetField("m_DataClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataClient);
            Assert.Contains("ExecuteShellCommandOnClient(ifconfig,60)", (List<string>)frontPanel.GetType().GetField("Calls").GetValue(frontPanel));
            dls.Disconnect();
        }

        [Fact]
        public void ProtocolTester_ThePlatformFileBringsItOn_AndTheBandwidthStepReachesItThroughTheBench()
        {
            using (var tester = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var received = new List<string>();
                // The UDP responder records every command, answers ones starting with < with an
                // XML Success result and others with 1.0,OK, and ends when the client is disposed
                // and Receive throws.
                var replies = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var from = new IPEndPoint(IPAddress.Any, 0);
                            string cmd = Encoding.ASCII.GetString(tester.Receive(ref from));
                            lock (received) received.Add(cmd);
                            byte[] b = Encoding.ASCII.GetBytes(cmd.StartsWith("<") ? "<Result>Success</Result>" : "1.0,OK");
                            tester.Send(b, b.Length, from);
                        }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true };
                replies.Start();
                int defaultPort = AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort;
                // DefaultPort is static, so it is pointed at the UDP responder for this test and
                // restored in finally for the others.
                AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = ((IPEndPoint)tester.Client.LocalEndPoint).Port;
                try
                {
                    // Switching Tester Mode from Network Emulator to Protocol Tester brings the
                    // protocol tester onto the bench.
                    var dls = Select("8100-B Series", BSeriesFileWith("<Tester_x0020_Mode>Network Emulator", "<Tester_x0020_Mode>Protocol Tester"));
                    var platform = (C8100_BSeries)dls.getSelectedPlatform();
                    // The Instruments entry for the protocol tester is the same object as
                    // PTObject.
                    Assert.Same(platform.Instruments[DLSMain.SupportedInstruments.PROTOCOL_TESTER], platform.PTObject);
                    dls.Connect();
                    var bandwidth = dls.getSysObject().LTE.eNodeB[0].PHY.Bandwidth;
                    bandwidth.DownlinkBandWidth = DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ;
                    Assert.Equal(DLSResultEnum.DLS_SUCCESS, bandwidth.Commit());
                    lock (received)
                        Assert.Contains(received, c => c.Contains("<Name>SetBandwidth</Name><Param Name=\"CellId\">1</Param><Param Name=\"Bandwidth\">n100</Param>"));
                    dls.Disconnect();
                }
                finally { AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = defaultPort; }
            }
        }

        [Fact]
        public void Bandwidth_TheUplinkValueLeavesTheDownlinkBandwidthSent()
        {
            DLSMain dls;
            var eAA = SSCoreNetworkTests.E2010(out dls);
            var bandwidth = dls.SS.LTE.eNodeB[0].PHY.Bandwidth;
            // Commit takes 20 MHz and then 10 MHz; the MIB bandwidth field reading 20 shows the 20
            // MHz downlink value was sent and the 10 MHz value did not replace it.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bandwidth.Commit(DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ,
                DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_10_MHZ));
            Assert.Equal("20", eAA.LTE.eNodeB[0].GetSIBFieldAsString(eAirAccessInterfaces.eAAMIBFieldEnum.eAA_MIBBandWidth, (short)0));
        }

        [Fact]
        public void AWGN_SwitchedOnOnAnE2010Channel_GetsTheBandwidthOfTheLTEDownlink()
        {
            var dls = Select("8100-B Series", BSeriesFileWith("<E2010S_x0020_CE_x0020_Enabled>False", "<E2010S_x0020_CE_x0020_Enabled>True"));
            dls.Connect();
            // Each unit's Bandwidth record is cleared under the Units lock after Connect, so only
            // writes from the interferer commit are counted.
            lock (AT4wireless.E2010Driver.E2010Unit.Units)
                foreach (var unit in AT4wireless.E2010Driver.E2010Unit.Units.Values) unit.Bandwidth.Clear();
            var sys = dls.getSysObject();
            sys.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth = DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_5_MHZ;
            var interferer = dls.getSys_ChannelObject(1).Interferer;
            interferer.AWGNEnable = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, interferer.Commit());
            // With a 5 MHz downlink, at least one unit must hold exactly two Bandwidth entries,
            // both AWGN4_5.
            lock (AT4wireless.E2010Driver.E2010Unit.Units)
                Assert.Contains(AT4wireless.E2010Driver.E2010Unit.Units.Values, u => u.Bandwidth.Count == 2 && u.Bandwidth.Values.All(b => b == AT4wireless.E2010Driver.AWGNBandwidth.AWGN4_5));
            dls.Disconnect();
        }

        [Fact]
        public void BearerActivated_TheDedicatedBearerOfTheCoreNetworkReadsTheE2010OfTheBench()
        {
            var dls = Select("8100-B Series");
            dls.Connect();
            var eAA = (eAirAccess.API.eAirAccessAPI)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].InstrumentInstance;
            var bearer = dls.getSysObject().CoreNetwork.PDN[0].DedicatedBearer[1];
            // While the E2010's dedicated bearer 1 is not activated, Activated.Query returns
            // DLS_ERROR; once IsActivated is set, IsBearerActivationCompleted succeeds.
            Assert.Equal(DLSResultEnum.DLS_ERROR, bearer.Activated.Query());
            eAA.CoreNetwork.PGW[0].PDN[0].DedicatedBearer[1].IsActivated = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.IsBearerActivationCompleted.Query());
            dls.Disconnect();
        }

        [Fact]
        public void IsStateDormant_ReadsThePDSNStateOfTheSR3452OfTheQBench()
        {
            // Enables SR3452 #1 and changes the UTRAN value to BSC in a copy of the shipped
            // Q-Series file.
            string text = File.ReadAllText(ShippedPlatformFile("8100-Q Series"))
                .Replace("<QSeries_x0020_SR3452_x0020__x0023_1_x0020_Enabled>False", "<QSeries_x0020_SR3452_x0020__x0023_1_x0020_Enabled>True")
                .Replace(">1 - UTRAN<", ">1 - BSC<");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, text);
            var dls = Select("8100-Q Series", file);
            dls.Connect();
            var aa = (Miroria.AirAccessLib30.AirAccessAPI)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR].InstrumentInstance;
            // PDSN 1 is set Dormant on the instrument; with RANType HRPD and Timeout 0, Query must
            // succeed and leave the C2K PDSNState at Dormant.
            aa.PDSN[1].State = Miroria.AirAccessLib30.AAPDSNStateEnum.AAPDSNState_Dormant;
            var dormant = dls.getSysObject().C2K.IsStateDormant;
            dormant.RANType = DevelopmentLibraryServices.SS.C2K.IsStateDormant.ENUM_RAN_TYPE.HRPD;
            dormant.Timeout = 0;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dormant.Query());
            Assert.Equal(DevelopmentLibraryServices.SS.C2K.PDSNState.PDSNStateEnum.PDSNState_Dormant, dls.getSysObject().C2K.PDSNState.State);
            dls.Disconnect();
            File.Delete(file);
        }

        // The VR5 channel emulator ends each line with CR only: the VR5 of the bench answers it.
        [Fact]
        public void VR5_ABenchWithTheSR5500ItFeeds_ConnectsTheVR5OverTelnet()
        {
            // The emulator's Identity is the reply that *IDN? must return.
            var emu = new VR5Emulator.VR5Emulator(0) { Identity = "VR5 stand-in,VR5,21,1.0" };
            emu.Start();
            try
            {
                // Enables VR5 #1 and SR5500 #1, and replaces communication port 5025 with the
                // emulator's free port.
                var dls = Select("8100-B Series", BSeriesFileWith(
                    "<VR5_x0020__x0023_1_x0020_Enabled>False", "<VR5_x0020__x0023_1_x0020_Enabled>True",
                    "<SR5500_x0020__x0023_1_x0020_Enabled>False", "<SR5500_x0020__x0023_1_x0020_Enabled>True",
                    "<VR5_x0020__x0023_1_x0020_Communication_x0020_Port>5025<", "<VR5_x0020__x0023_1_x0020_Communication_x0020_Port>" + emu.Port + "<"));
                var vr5 = (VR5ChannelEmulator)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                dls.Connect();
                // After Connect the VR5 reports connected, and a raw *IDN? query returns the
                // emulator's identity.
                Assert.True(vr5.IsConnected);
                string idn;
                vr5.SendQuery("*IDN?", out idn);
                Assert.Equal("VR5 stand-in,VR5,21,1.0", idn);
                dls.Disconnect();
            }
            finally { emu.Stop(); }
        }
    }
}
