using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using AthenaController;
using AthenaServer;
using DevelopmentLibraryServices;
using DorteRa.Athena;
using DorteRa.Athena.Classes;
using DorteRa.XmlUtilities;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The Athena steps as a test case runs them, against the server stand-in on a free
    /// 127.0.0.1 port, which the interface settings point at.
    /// </summary>
    public class AthenaTests : IDisposable
    {
        private readonly AthenaTestServer server = new AthenaTestServer(0);

        public AthenaTests()
        {
            // These settings are static and shared by every test. The tests of one xUnit class run
            // one at a time, so each test can point them at its own server.
            AthenaInterfaceSettingsManager.IPAddress = "127.0.0.1";
            AthenaInterfaceSettingsManager.ServerPort = server.Port;
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Commits the step, then starts the saved test on the server as the operator's Athena
        /// client does (nothing in the library sends it): one message, and the action ID it gets
        /// back kept in the test settings.
        /// </summary>
        private int ConfigureAndStart(ConfigureTest step)
        {
            Assert.Equal(DLSResultEnum.Success, step.Commit());
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                // The test settings that Commit saved are sent as they are.
                AthenaMessage.Write(client.GetStream(), AthenaTestSettings.ThroughputTest);
                var ack = (AthenaAckV1)AthenaMessage.Read(client.GetStream());
                // GetTestStatus and GetThroughputResults ask about whichever action ID is kept
                // here.
                AthenaTestSettings.ActionId = ack.ActionID;
                return ack.ActionID;
            }
        }

        private static ConfigureTest FixedDownlink(short packetSize)
        {
            return new ConfigureTest { Direction = DirectionEnum.Downlink, Duration = 1, DownlinkTraffic = TrafficEnum.Fixed, DownlinkFixedModeInterval = 10, DownlinkPacketSize = packetSize };
        }

        private static string Status()
        {
            var step = new GetTestStatus();
            Assert.Equal(DLSResultEnum.Success, step.Query());
            Assert.False(step.Error);
            return step.teststatus;
        }

        private static string StatusAfterRun()
        {
            var clock = Stopwatch.StartNew();
            string status;
            // The status is polled every 100 ms for up to 10 s. When time runs out the last status
            // is returned, still "InProgress", and the caller's assertion fails on it.
            while ((status = Status()) == "InProgress" && clock.Elapsed < TimeSpan.FromSeconds(10))
                System.Threading.Thread.Sleep(100);
            return status;
        }

        [Fact]
        public void ConfigureTest_Commit_KeepsTheTestForTheOtherSteps()
        {
            var step = new ConfigureTest { Direction = DirectionEnum.Uplink, Duration = 7, DownlinkPacketSize = 256, UplinkPacketSize = 512, UplinkTraffic = TrafficEnum.Burst, UplinkBurstPeriod = BurstEnum._200ms, UplinkBurstTrafficToPauseRatio = TrafficRationEnum.OneToFour, UplinkFixedModeInterval = 9 };

            Assert.Equal(DLSResultEnum.Success, step.Commit());
            Assert.False(step.Error);

            string file = Path.Combine(AthenaInterfaceSettingsManager.Folder, "AthenaTestSettings.xml");
            var saved = ((AthenaTestSettingsData)XmlFileHandler.ReadFromFile(file, typeof(AthenaTestSettingsData))).ThroughputTest;
            Assert.Equal(DirectionEnum.Uplink, saved.Direction);
            Assert.Equal(7, saved.Duration);
            Assert.Equal(256, saved.Downlink.PacketSize);
            // DownlinkTraffic was never set, so it is saved as Maximum. The downlink packet size
            // is saved even though the direction is uplink.
            Assert.Equal(TrafficEnum.Maximum, saved.Downlink.TrafficMode);
            Assert.Equal(512, saved.Uplink.PacketSize);
            Assert.Equal(TrafficEnum.Burst, saved.Uplink.TrafficMode);
            Assert.Equal(BurstEnum._200ms, saved.Uplink.BurstDuration);
            Assert.Equal(TrafficRationEnum.OneToFour, saved.Uplink.TrafficToPauseRatio);
            Assert.Equal(9, saved.Uplink.Interval);
        }

        [Fact]
        public void ConfigureTest_InTheEditor_ListsItsPropertiesByTheirOrder()
        {
            var step = new ConfigureTest();
            // The DeclaringType filter leaves out properties inherited from the base step.
            var own = typeof(ConfigureTest).GetProperties().Where(p => p.DeclaringType == typeof(ConfigureTest)).Select(p => p.Name).ToList();

            var listed = TypeDescriptor.GetConverter(step).GetProperties(null, step, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>().Select(p => p.Name).Where(own.Contains);

            // The expected order is not declaration order: Error and ErrorDescription sit among
            // the step's own settings.
            Assert.Equal(new[] { "Duration", "ErrorDescription", "Protocol", "Direction", "DownlinkPacketSize", "Error", "DownlinkTraffic",
                "DownlinkBurstPeriod", "DownlinkBurstTrafficToPauseRatio", "DownlinkFixedModeInterval", "UplinkPacketSize", "UplinkTraffic",
                "UplinkBurstPeriod", "UplinkBurstTrafficToPauseRatio", "UplinkFixedModeInterval" }, listed);
        }

        [Fact]
        public void GetTestStatus_FollowsTheTestFromRunningToComplete()
        {
            ConfigureAndStart(FixedDownlink(1000));

            // The 1 s duration keeps the test running long enough for the first query to see it in
            // progress.
            Assert.Equal("InProgress", Status());
            Assert.Equal("Complete", StatusAfterRun());
        }

        [Fact]
        public void GetThroughputResults_GivesTheCountsAndTheThroughputTimesAThousand()
        {
            ConfigureAndStart(FixedDownlink(1000));
            Assert.Equal("Complete", StatusAfterRun());

            var step = new GetThroughputResults();
            Assert.Equal(DLSResultEnum.Success, step.Query());
            Assert.False(step.Error);
            Assert.InRange(step.PacketsSentDownlink, 10, 101);
            Assert.Equal(step.PacketsSentDownlink, step.PacketsReceivedDownlink);
            // 1000-byte packets over 1 s: received * 8000 bits in Mbps, times 1000.
            Assert.Equal(step.PacketsReceivedDownlink * 8.0, step.AverageThroughPutDownlink, 1);
            Assert.Equal(0, step.PacketsSentUplink);
            Assert.Equal(0f, step.AverageThroughPutUplink);
        }

        [Fact]
        public void GetTestStatus_ReportsQueuedFailedRefusedAndUnknownActionsInTheTestManagersWords()
        {
            int running = ConfigureAndStart(FixedDownlink(1000));
            int failing = ConfigureAndStart(FixedDownlink(-1));
            int tcp = ConfigureAndStart(new ConfigureTest { Protocol = ProtocolEnum.TCP, Duration = 1 });

            // ActionId here still holds the TCP action's ID, from the last start.
            Assert.Equal("Expired", Status());                      // Pending: queued behind the first
            AthenaTestSettings.ActionId = running;
            Assert.Equal("Complete", StatusAfterRun());
            AthenaTestSettings.ActionId = failing;
            Assert.Equal("Expired", StatusAfterRun());              // Error: no packet of size -1
            AthenaTestSettings.ActionId = tcp;
            Assert.Equal("Expired", StatusAfterRun());              // NotImplemented
            // No action with this ID was ever started.
            AthenaTestSettings.ActionId = tcp + 100;
            Assert.Equal("Unknown", Status());
        }

        [Fact]
        public void Steps_ReportAnErrorWhenNoServerListens()
        {
            // The server is stopped before any query, so every connection is refused. Status stays
            // at its initial "Pending".
            server.Stop();
            var status = new GetTestStatus();
            var results = new GetThroughputResults();

            Assert.Equal(DLSResultEnum.Error, status.Query());
            Assert.True(status.Error);
            Assert.NotEqual("No Error", status.ErrorDescription);
            Assert.Equal("Pending", status.teststatus);
            Assert.Equal(DLSResultEnum.Error, results.Query());
            Assert.True(results.Error);
        }
    }
}
