using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The WCDMA RRC measurement control steps (intra frequency 1x, inter frequency 2x), built on
    /// DLSMain.SS.UMTS.WCDMA as a test case builds them, configuring the node's RRC ASN.1 encoder.
    /// </summary>
    public class SSUmtsMeasurementTests
    {
        [Fact]
        public void MeasurementControl_IntraAndInterFrequencySettingsReachTheEncoder()
        {
            // No platform is connected; the encoder only records what it is configured with.
            var wcdma = new DLSMain().SS.UMTS.WCDMA;
            var encoder = wcdma.RrcAsn1EncoderDecoder.RrcAsn1Encoder;

            var intra = new ConfigureMeasurementControl_IntraFreq(wcdma);
            intra.UTRANMeasurementType_FDD = MeasurementControlBase.measurementTypesFdd.MEASCTRL_MEASTYPE_CPICH_RSCP;
            intra.UtranFilterCoeff = 5;
            intra.E1A_Enabled = true;
            intra.E1A_ReportingRange = 4.5;
            intra.E1A_TimeToTrigger = MeasurementControlBase.timeToTrigger.MEASCTRL_TTT_640_MS;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, intra.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, intra.AddIntraFrequencyNeighborCell(123));

            var inter = new ConfigureMeasurementControl_InterFreq(wcdma);
            inter.E2D_Enabled = true;
            inter.E2D_ThresholdUsed = -9;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, inter.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, inter.AddInterFrequencyNeighborCell(10700, 45));

            Assert.Equal(new object[] { MeasurementControlBase.measurementTypesFdd.MEASCTRL_MEASTYPE_CPICH_RSCP, 5 }, encoder.Configured["ConfigureEvent1XParams"]);
            // Fields left unset go out as the step's defaults: monitored only, 0.0, 0.0, 2,
            // infinite amount, 1000 ms interval.
            Assert.Equal(new object[] { MeasurementControl_IntraFreq.triggeringConditions2.MEASCTRL_TC2_MONITORED_ONLY, 4.5, 0.0, 0.0, 2,
                (int)MeasurementControlBase.timeToTrigger.MEASCTRL_TTT_640_MS, (int)MeasurementControlBase.reportingAmount.MEASCTRL_RA_INFINITY,
                (int)MeasurementControlBase.reportingInterval.MEASCTRL_RI_1000_MS }, encoder.Configured["ConfigureEvent1aParams"]);
            // Event 1b was not enabled, so nothing is configured for it.
            Assert.False(encoder.Configured.ContainsKey("ConfigureEvent1bParams"));
            Assert.Equal(new uint[] { 123 }, encoder.IntraFreqCells);
            // The inter-frequency measurement type and coefficient were not set, so ECNO and 3 are
            // the defaults.
            Assert.Equal(new object[] { MeasurementControl_InterFreq.measurementTypesInterFdd.MEASCTRL_MEASTYPE_INTER_CPICH_ECNO, 3 }, encoder.Configured["ConfigureEvent2XParams"]);
            // Only the threshold -9 was given; 0.0, 2.0 and 640 ms are defaults.
            Assert.Equal(new object[] { -9, 0.0, 2.0, (int)MeasurementControlBase.timeToTrigger.MEASCTRL_TTT_640_MS }, encoder.Configured["ConfigureEvent2dParams"]);
            // The two arguments reach the encoder as one pair, in the order given.
            Assert.Equal(new[] { new uint[] { 10700, 45 } }, encoder.InterFreqCells);
        }
    }
}
