using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using eAirAccess.API;
using Xunit;
using MC = DevelopmentLibraryServices.SS.UMTS.WCDMA.MeasurementControl;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The WCDMA MEASUREMENT CONTROL sent to the UE: the encoder builds it from the settings it was
    /// given (test-queued encodings), the step sends it on the DL-DCCH through the RNC.
    /// </summary>
    public class SSUmtsMeasurementInvokeTests
    {
        /// <summary>
        /// Runs once through the E2010's UTRAN (B series) and once through the SR3420 (Q series).
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TestManager_ProvidedIntraFrequencyEventsReachTheEncoderAndTheMessageTheRNC(bool bSeries)
        {
            AirAccessHSRNCAPI rnc;
            var dls = SSUmtsRabTests.Connect(bSeries, out rnc);
            var encoder = dls.SS.UMTS.WCDMA.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            var utilities = new DLSUtilities(dls);
            utilities.ProvideMeasurementControlEvent1XParameters(MC.measurementTypesFdd.MEASCTRL_MEASTYPE_CPICH_RSCP, 4);
            utilities.ProvideMeasurementControlEvent1aParameters(MC.triggeringConditions2.MEASCTRL_TC2_ACTIVE_ONLY, 3, 0, 0, 2,
                MC.timeToTrigger.MEASCTRL_TTT_0_MS, MC.reportingAmount.MEASCTRL_RA_1, MC.reportingInterval.MEASCTRL_RI_250_MS);
            utilities.ProvideMeasurementControlEvent1bParameters(MC.triggeringConditions1.MEASCTRL_TC1_MONITORED_ONLY, 2.5, 0.5, 1, MC.timeToTrigger.MEASCTRL_TTT_640_MS);
            utilities.ProvideMeasurementControlEvent1dParameters(1.5, MC.timeToTrigger.MEASCTRL_TTT_100_MS);
            var control = (MC)utilities.GetSys_WCDMA_API_Object(DLSUtilities.WCDMAAPIObjectEnum.MEASUREMENT_CONTROL);
            // Only events B and D are selected, so the 1a parameters provided above are never
            // passed to the encoder.
            control.EventID = MC.eventIDs.MEASCTRL_EVENTID_B | MC.eventIDs.MEASCTRL_EVENTID_D;
            // The encoder returns queued bytes as its encoding, so these two bytes are what the
            // RNC must receive as "20-4A".
            encoder.Encoded.Enqueue(new byte[] { 0x20, 0x4A });

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, control.Invoke());

            Assert.Equal(new object[] { MC.measurementTypesFdd.MEASCTRL_MEASTYPE_CPICH_RSCP, 4 }, encoder.Configured["ConfigureEvent1XParams"]);
            // The reporting-range argument given as the int 1 is recorded as the double 1.0, and
            // the time to trigger as its int value.
            Assert.Equal(new object[] { MC.triggeringConditions1.MEASCTRL_TC1_MONITORED_ONLY, 2.5, 0.5, 1.0, (int)MC.timeToTrigger.MEASCTRL_TTT_640_MS }, encoder.Configured["ConfigureEvent1bParams"]);
            Assert.Equal(new object[] { 1.5, (int)MC.timeToTrigger.MEASCTRL_TTT_100_MS }, encoder.Configured["ConfigureEvent1dParams"]);
            Assert.False(encoder.Configured.ContainsKey("ConfigureEvent1aParams"));
            // No event category was set, so the message is still created as intra frequency 1x
            // with the START type.
            Assert.Equal(new object[] { MC.measurementControlMessageType.MEASCTRL_START, MC.eventCategories.ENCDEC_INTRA_FREQ_1X,
                MC.eventIDs.MEASCTRL_EVENTID_B | MC.eventIDs.MEASCTRL_EVENTID_D }, Assert.Single(encoder.MessagesCreated));
            // The first argument is the same one an explicit DL-DCCH peer message gets in the
            // bearer tests.
            Assert.Equal(new[] { "SendPeerMessage(1,20-4A)" }, rnc.Calls);
        }

        [Fact]
        public void TestManager_InterFrequencyPeriodicalSendsThePeriodicInfoAndNoEvents()
        {
            AirAccessHSRNCAPI rnc;
            var dls = SSUmtsRabTests.Connect(false, out rnc);
            var encoder = dls.SS.UMTS.WCDMA.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            var utilities = new DLSUtilities(dls);
            utilities.ProvideMeasurementControlEvent2XParameters(MC.measurementTypesInterFdd.MEASCTRL_MEASTYPE_INTER_CPICH_RSCP, 6);
            // These 2d parameters are provided but, with periodical reporting, never reach the
            // encoder.
            utilities.ProvideMeasurementControlEvent2dParameters(-10, 1, 2, MC.timeToTrigger.MEASCTRL_TTT_0_MS);
            utilities.ProvideMeasurementControlPeriodicMeasurementInfoParameters(MC.reportingAmount.MEASCTRL_RA_8, MC.reportingIntervalLong.MEASCTRL_RIL_12000_MS);
            var control = (MC)utilities.GetSys_WCDMA_API_Object(DLSUtilities.WCDMAAPIObjectEnum.MEASUREMENT_CONTROL);
            control.EventCategory = MC.eventCategories.ENCDEC_INTER_FREQ_2X;
            control.PeriodicOrEventTriggered = MC.periodicOrEventTrigger.MEASCTRL_POET_PERIODICAL;
            control.EventID = MC.eventIDs.MEASCTRL_EVENTID_D;
            encoder.Encoded.Enqueue(new byte[] { 0x21 });

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, control.Invoke());

            // Key order matters: the 2x parameters are configured before the periodic measurement
            // info.
            Assert.Equal(new[] { "ConfigureEvent2XParams", "ConfigurePeriodicMeasurements" }, encoder.Configured.Keys);
            Assert.Equal(new object[] { (int)MC.reportingAmount.MEASCTRL_RA_8, (int)MC.reportingIntervalLong.MEASCTRL_RIL_12000_MS }, encoder.Configured["ConfigurePeriodicMeasurements"]);
            Assert.Equal(MC.eventCategories.ENCDEC_INTER_FREQ_2X, Assert.Single(encoder.MessagesCreated)[1]);
            Assert.Equal(new[] { "SendPeerMessage(1,21)" }, rnc.Calls);
        }

        [Fact]
        public void IntraFrequencyStep_InvokeCommitsItsEventsThenSendsTheMessage()
        {
            AirAccessHSRNCAPI rnc;
            var dls = SSUmtsRabTests.Connect(true, out rnc);
            var encoder = dls.SS.UMTS.WCDMA.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            var intra = new ConfigureMeasurementControl_IntraFreq(dls.SS.UMTS.WCDMA);
            intra.E1E_Enabled = true;
            intra.E1E_Threshold3G = -15;
            // Invoke has to commit the 1e settings before encoding; these bytes are the message
            // that follows.
            encoder.Encoded.Enqueue(new byte[] { 0x20, 0x01, 0xFF });

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, intra.Invoke());

            // Index 1 of the recorded 1e arguments is the 3G threshold set above.
            Assert.Equal(-15, encoder.Configured["ConfigureEvent1eParams"][1]);
            Assert.Equal(new object[] { MC.measurementControlMessageType.MEASCTRL_START, MC.eventCategories.ENCDEC_INTRA_FREQ_1X,
                MC.eventIDs.MEASCTRL_EVENTID_E }, Assert.Single(encoder.MessagesCreated));
            Assert.Equal(new[] { "SendPeerMessage(1,20-01-FF)" }, rnc.Calls);
        }
    }
}
