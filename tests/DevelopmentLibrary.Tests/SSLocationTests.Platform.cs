/*
 * Runs the GNSS simulator and GSS record/playback steps through DLSMain.SS.Location. Each test
 * fits its instrument on the class's Bench and then reads the calls and status the instrument
 * recorded. WithSimGen fits a GPS simulator under the GNSS6700 SIMGEN key, while the GSS test fits
 * the RPS driver under the GSSRPS key itself. A scenario or file is loaded by a Commit before the
 * start or play step acts on it.
 */
using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using GSSRPSDriver;
using Miroria.Drivers.GPSSimulator;
using SIMGENDRVLib;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The GNSS and GSS record/playback groups, reached through DLSMain.SS.Location; they wait
    /// with SS.Location for the platforms (C8100_BSeries).
    /// </summary>
    public partial class SSLocationTests
    {
        /// <summary>
        /// Each call makes a new simulator on a new Bench, which becomes dls's selected platform.
        /// </summary>
        static GPSSimulator WithSimGen(DLSMain dls)
        {
            var sim = new GPSSimulator();
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN, new GNSSInstrument(dls) { InstrumentInstance = sim });
            return sim;
        }

        [Fact]
        public void GNSS_LoadedScenarioRunsWithTheNormalTrigger()
        {
            var dls = new DLSMain();
            var sim = WithSimGen(dls);
            var gnss = dls.SS.Location.GNSS;

            // Commit takes the scenario path as its argument instead of a property set beforehand.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, gnss.ConfigureScenarioLoadFile.Commit("drive.scn"));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, gnss.InitiateStartScenario.Invoke());
            // The load made at Commit is followed by trigger 0 and Run, in this order.
            Assert.Equal(new[] { "LoadScenario(drive.scn)", "Trigger(0)", "Run()" }, sim.Calls);
            Assert.Equal(SimStatusType.scenarioRunning, sim.Status);
        }

        [Fact]
        public void GNSS_RefusesAnotherFileTypeAndASyncedRunWithoutSimulatorHardware()
        {
            var dls = new DLSMain();
            var sim = WithSimGen(dls);
            var location = dls.SS.Location;

            // A file other than .scn is refused, and nothing reaches the simulator.
            Assert.ThrowsAny<Exception>(() => location.GNSS.ConfigureScenarioLoadFile.Commit("drive.txt"));
            Assert.Empty(sim.Calls);

            location.GNSS.ConfigureScenarioLoadFile.Commit("drive.scn");
            // With syncing to the RPS emulator asked for and no such hardware fitted, the start
            // throws before Run is sent.
            location.ConfigureHLTSParameters.SyncPosAPPWithRPSEmulator = true;
            Assert.ThrowsAny<Exception>(() => location.GNSS.InitiateStartScenario.Invoke());
            Assert.DoesNotContain("Run()", sim.Calls);
        }

        [Fact]
        public void GNSS_DisablingAnEnabledFileTurnsItsAidingSlotOff()
        {
            var dls = new DLSMain();
            var sim = WithSimGen(dls);
            var gnss = dls.SS.Location.GNSS;

            // The file is enabled first, so the disable has an enabled file to turn off.
            gnss.InitiateEnableGNSSFile.Invoke("route.umt", 1);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, gnss.InitiateDisableGNSSFile.Invoke("route.umt", 1));
            // The file enabled in slot 1 is tracked under the key prefixed with "Aiding:".
            Assert.False(sim.EnabledFiles["Aiding:route.umt"]);
        }

        [Fact]
        public void GSSRPS_LoadedFileIsPlayedAndStopped()
        {
            var dls = new DLSMain();
            // The driver is built with the loopback address and "0", then fitted under the GSSRPS
            // key.
            var rps = new GSSRPSDriverAPI("127.0.0.1", "0");
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS, new GSSRPSInstrument(dls) { InstrumentInstance = rps });
            var engine = dls.SS.Location.GSSRPSEngine;

            // no file chosen: nothing is played
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, engine.InitiatePlay.Invoke());
            Assert.Empty(rps.Calls);

            engine.ConfigureLoadFile.Commit("drive.rps");
            engine.InitiatePlay.Invoke();
            // Play carries the loaded file name between 0 and OFF, values this test does not set.
            Assert.Equal(new[] { "Play(0,drive.rps,OFF)" }, rps.Calls);
            Assert.Equal(RPSStatusEnum.RPS_STATUS_RUNNING, rps.GetStatus());
            engine.InitiateStop.Invoke();
            // Stop takes the driver from running back to idle.
            Assert.Equal(RPSStatusEnum.RPS_STATUS_IDLE, rps.GetStatus());
        }
    }
}
