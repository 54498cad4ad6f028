/*
 * Tests the WiFi steps of the location tree against a WiFi simulator API object, and holds the
 * Bench platform the class's tests fit instruments with. Each test builds a WiFi node directly
 * from dls. Access point settings stay on the node until Commit sends the changed ones to the
 * simulator's access points, which are numbered from one while the node's are numbered from zero.
 * Without a fitted simulator Commit throws DLSException, and the unsent settings stay pending.
 */
using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using WiFiSimulatorLib;
using Xunit;
using WiFiNode = DevelopmentLibraryServices.SS.Location.WiFi.WiFi;
using AP = DevelopmentLibraryServices.SS.Location.WiFi.AccessPoint.AccessPoint;

namespace DevelopmentLibrary.Tests
{
    public partial class SSLocationTests
    {
        /// <summary>A test platform holding the instruments a test hands it.</summary>
        class Bench : CTestPlatform
        {
            public Bench(DLSMain dls) : base(dls) { dls.SelectedPlatform = this; }
            /// <summary>
            /// Add can run after steps are built, as the refused-then-sent test does, because the
            /// instrument is looked up when Commit runs.
            /// </summary>
            public void Add(DLSMain.SupportedInstruments key, IInstrument inst) { m_Instruments[key] = inst; }
        }

        /// <summary>
        /// Fits a new WiFiSimAPI, wrapped in WiFiInstument, under the WiFi simulator key and
        /// returns it for assertions.
        /// </summary>
        static WiFiSimAPI WithWiFiSimulator(DLSMain dls)
        {
            var sim = new WiFiSimAPI();
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR, new WiFiInstument(dls) { InstrumentInstance = sim });
            return sim;
        }

        [Fact]
        public void WiFi_AccessPointCommitSendsOnlyWhatWasSetToTheOneBasedAccessPoint()
        {
            var dls = new DLSMain();
            var sim = WithWiFiSimulator(dls);
            var wifi = new WiFiNode(dls);
            // Access point 2 on the node is access point 3 on the simulator, because the node
            // counts from zero and the simulator from one.
            wifi.AccessPoint[2].SSID = "lab";
            wifi.AccessPoint[2].Security = AP.WIFISecurityTypeEnum.WIFI_SEC_WPA2;
            wifi.AccessPoint[2].Enable = true;
            wifi.AccessPoint[2].PowerLevel.TxPower = 10;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, wifi.Commit());
            Assert.Equal("lab", sim.AccessPoints[3]["SetSSID"]);
            Assert.Equal(AP.WIFISecurityTypeEnum.WIFI_SEC_WPA2, sim.AccessPoints[3]["SetSecurity"]);
            Assert.Equal(true, sim.AccessPoints[3]["Enabled"]);
            // TxPower 10 is sent as an unsigned 10.
            Assert.Equal(10u, sim.AccessPoints[3]["SetTransmitpower"]);
            // The MAC address was never set, so nothing is sent for it.
            Assert.False(sim.AccessPoints[3].ContainsKey("SetMACAdd"));
            Assert.Single(sim.AccessPoints);

            // committed values are not sent again
            sim.Calls.Clear();
            // Nothing changed since the last Commit, so this one makes no calls.
            wifi.Commit();
            Assert.Empty(sim.Calls);
        }

        [Fact]
        public void WiFi_ParameterizedAccessPointCommitSendsItsPowerLevels()
        {
            var dls = new DLSMain();
            var sim = WithWiFiSimulator(dls);
            var wifi = new WiFiNode(dls);

            // The parameterised Commit sets every field of access point 0, which is simulator
            // access point 1. The arguments 10, 50 and -60 become transmit power, path loss and
            // receiver power.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, wifi.AccessPoint[0].Commit("001122435263", "lab", AP.WIFIVersionTypeEnum.WIFI_802_11_G, 6, 10, 50, -60, AP.WIFISecurityTypeEnum.WIFI_SEC_WPA2, true));
            Assert.Equal(10u, sim.AccessPoints[1]["SetTransmitpower"]);
            // Path loss and receiver power arrive as floats, while transmit power arrives as
            // unsigned.
            Assert.Equal(50f, sim.AccessPoints[1]["SetPathLoss"]);
            Assert.Equal(-60f, sim.AccessPoints[1]["SetReceiverPower"]);
        }

        [Fact]
        public void WiFi_AccessPointSettingRefusedWithoutASimulatorIsSentWhenOneIsFitted()
        {
            var dls = new DLSMain();
            var bench = new Bench(dls);
            var wifi = new WiFiNode(dls);
            wifi.AccessPoint[0].SSID = "lab";
            // With no simulator fitted, Commit throws DLSException.
            Assert.Throws<DLSException>(() => wifi.Commit());

            var sim = new WiFiSimAPI();
            bench.Add(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR, new WiFiInstument(dls) { InstrumentInstance = sim });
            // The SSID set before the failed Commit is still pending, and it goes out once a
            // simulator is fitted.
            wifi.Commit();
            Assert.Equal("lab", sim.AccessPoints[1]["SetSSID"]);
        }

        [Fact]
        public void WiFi_ReplayFileIsLoadedInReplayModeAndTheSimulatorStartsAndStops()
        {
            var dls = new DLSMain();
            var sim = WithWiFiSimulator(dls);
            var wifi = new WiFiNode(dls);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, wifi.ConfigureLoadWifiReplayFile.Commit("route.txt"));
            Assert.Equal(WIFIOperModeTypeEnum.WIFI_Replay, sim.Mode);
            // The mode is set first, then the file is transferred, then it is loaded.
            Assert.Equal(new[] { "SetWiFiMode(WIFI_Replay)", "TransferReplayFile(route.txt)", "LoadReplayFile(route.txt)" }, sim.Calls);

            wifi.InitiateStartWifi.Invoke();
            Assert.True(sim.Running);
            wifi.InitiateStopWifi.Invoke();
            Assert.False(sim.Running);
        }

        [Fact]
        public void WiFi_RefusesAnUnknownSecurityAndFailsWithoutASimulator()
        {
            var dls = new DLSMain();
            new Bench(dls);
            var wifi = new WiFiNode(dls);
            // WIFI_SEC_OTHER is refused as soon as it is set, before any Commit.
            Assert.ThrowsAny<Exception>(() => wifi.AccessPoint[0].Security = AP.WIFISecurityTypeEnum.WIFI_SEC_OTHER);

            wifi.AccessPoint[0].SSID = "lab";
            Assert.Throws<DLSException>(() => wifi.Commit());
        }
    }
}
