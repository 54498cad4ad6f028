/*
 * Checks that DLSUtilities builds a B-series platform from a platform file and connects it. It
 * also checks that DLSUtilities refuses what it cannot run: an unknown platform name, a missing
 * file, a bench with its network emulator switched off, or an instrument that cannot connect.
 * ShippedPlatformFile finds the files beside the library assembly, and BSeriesFileWith writes an
 * edited copy to the temp folder. BSeries sets up a DLSUtilities on any file with a context that
 * drops every message. Refusals show up as exceptions, either from setting the keys or from
 * Connect.
 */
using System;
using System.IO;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibrary.Tests
{
    // DLSUtilities as the test manager drives it: platform, platform file, result folder, context,
    // Connect and Disconnect, against the instrument stand-ins and the shipped platform files.
    public partial class DLSCoreTests
    {
        static string ShippedPlatformFile(string name)
        {
            // Shipped files sit in a Platforms folder beside the assembly that holds DLSMain, each
            // named after its platform.
            return Path.Combine(Path.GetDirectoryName(typeof(DLSMain).Assembly.Location), "Platforms", name + ".xml");
        }

        // A copy of the shipped B-series file with settings changed (pairs of old and new text).
        static string BSeriesFileWith(params string[] changes)
        {
            string text = File.ReadAllText(ShippedPlatformFile("8100-B Series"));
            for (int i = 0; i < changes.Length; i += 2)
            {
                // Each old text must occur in the file, so a change that matches nothing fails
                // here instead of leaving the setting as shipped. Replace changes every
                // occurrence.
                Assert.Contains(changes[i], text);
                text = text.Replace(changes[i], changes[i + 1]);
            }
            // A fresh GUID name keeps the copies of different tests apart.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Context that drops every message; the tests here look only at outcomes and instruments.
        /// </summary>
        class Context : Miroria.TestManager.IInstrumentContext
        {
            public void PostMessage(Miroria.TestManager.TestManagerEventType type, string message) { }
        }

        /// <summary>
        /// Same setup as Select but with any file, so the edited copies can be used. Setting
        /// PlatformFile is where a bad file throws, as the refusal tests show.
        /// </summary>
        static DLSUtilities BSeries(string platformFile)
        {
            var dls = new DLSUtilities();
            dls["Platform"] = "8100-B Series";
            dls["PlatformFile"] = platformFile;
            dls["ResultFolder"] = Path.GetTempPath();
            dls.Context = new Context();
            return dls;
        }

        [Fact]
        public void PlatformFile_SetsTheBenchItNames_CheckedAgainstTheTable()
        {
            var platform = (C8100_BSeries)BSeries(ShippedPlatformFile("8100-B Series")).getSelectedPlatform();
            Assert.True(platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE]);
            Assert.False(platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420]);
            Assert.Equal(BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB, platform.NetworkConfiguration);
            Assert.Equal("127.0.0.1", platform.HypervisorIPAddress);
        }

        [Fact]
        public void PlatformFile_TwoBSCsAndOneGERAN_SelectsThatNetworkLayout()
        {
            // The B-series table lists no instruments for this layout, so it is taken as in
            // validation mode, where the user picks the layout for the instruments at hand.
            string file = BSeriesFileWith("<Network_x0020_Configuration>1 - eNodeB<", "<Network_x0020_Configuration>1 - eNodeB, 2 - BSCs, 1 - GERAN<");
            var dls = new DLSUtilities();
            // ControlMode is set before the keys, since the refusal tests show the file is already
            // checked when PlatformFile is set.
            dls.DLSMain.ControlMode = DLSMain.DLSControlModeEnum.VALIDATION_MODE;
            dls["Platform"] = "8100-B Series";
            dls["PlatformFile"] = file;
            var platform = (C8100_BSeries)dls.getSelectedPlatform();
            Assert.Equal(BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN, platform.NetworkConfiguration);
        }

        [Fact]
        public void Connect_ConnectsTheInstrumentsOfTheBench_AndDisconnectReleasesThem()
        {
            var dls = BSeries(ShippedPlatformFile("8100-B Series"));
            var platform = (C8100_BSeries)dls.getSelectedPlatform();
            dls.Connect();
            var eAA = (eAirAccess.API.eAirAccessAPI)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].InstrumentInstance;
            Assert.True(eAA.Connected);
            dls.Disconnect();
            // Connected is read on the same API object after Disconnect, so the check shows the
            // emulator was disconnected, not just dropped.
            Assert.False(eAA.Connected);
        }

        [Fact]
        public void Platform_RefusesANameItDoesNotKnow()
        {
            // The Platform setter throws for a name that no platform has.
            Assert.ThrowsAny<Exception>(() => new DLSUtilities()["Platform"] = "8100-Z Series");
        }

        [Fact]
        public void PlatformFile_RefusesAConfigurationTheInstrumentsCannotRun()
        {
            // Switching the network emulator off gives a configuration the instruments cannot run,
            // so BSeries throws while the file is being set.
            string file = BSeriesFileWith("<E2010S_x0020_NE_x0020_Enabled>True", "<E2010S_x0020_NE_x0020_Enabled>False");
            Assert.ThrowsAny<Exception>(() => BSeries(file));
        }

        [Fact]
        public void PlatformFile_RefusesAFileThatIsMissing()
        {
            Assert.ThrowsAny<Exception>(() => BSeries(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
        }

        [Fact]
        public void Connect_FailsWhenAnInstrumentCannotConnect_AndKeepsTheInitialPlatform()
        {
            // Wi-Fi is enabled with a model number and an empty IP address. The file is accepted,
            // but the Wi-Fi instrument fails at Connect.
            string file = BSeriesFileWith("<Wi-Fi_x0020_Enabled>False", "<Wi-Fi_x0020_Enabled>True",
                "<Wi-Fi_x0020_IP_x0020_Address>127.0.0.1<", "<Wi-Fi_x0020_Model_x0020_Number>1</Wi-Fi_x0020_Model_x0020_Number><Wi-Fi_x0020_IP_x0020_Address><");
            var dls = BSeries(file);
            var platform = dls.getSelectedPlatform();
            Assert.ThrowsAny<Exception>(() => dls.Connect());
            // A failed Connect leaves the same platform object selected.
            Assert.Same(platform, dls.getSelectedPlatform());
        }
    }
}
