// Stand-in for the RRC ASN.1 (UPER) encoder of the WCDMA MEASUREMENT CONTROL message: the encoder/
// decoder object the WCDMA node holds and its encoder (MessageCreator), which the intra- and
// inter-frequency measurement control steps configure event by event. A plain stand-in: it keeps
// the parameters it is configured with and the cells it is given; it encodes nothing. The steps
// name MessageCreator with no using, so it lives in their namespace.
using System;
using System.Collections.Generic;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    public class RrcAsn1EncoderDecoder
    {
        public MessageCreator RrcAsn1Encoder { get; } = new MessageCreator();
    }

    [Serializable]
    public partial class MessageCreator
    {
        /// <summary>The parameters of the last call of each Configure* member, by member name.</summary>
        public Dictionary<string, object[]> Configured { get; } = new Dictionary<string, object[]>();
        public List<uint> IntraFreqCells { get; } = new List<uint>();
        public List<uint[]> InterFreqCells { get; } = new List<uint[]>();

        public void ConfigureEvent1XParams(Enum measType, int filterCoeff) { Configured["ConfigureEvent1XParams"] = new object[] { measType, filterCoeff }; }
        public void ConfigureEvent1aParams(Enum tc2, double reportingRange, double w, double hysteresis, int reportingDeactivationThreshold, int timeToTrigger, int reportingAmount, int reportingInterval)
        { Configured["ConfigureEvent1aParams"] = new object[] { tc2, reportingRange, w, hysteresis, reportingDeactivationThreshold, timeToTrigger, reportingAmount, reportingInterval }; }
        public void ConfigureEvent1bParams(Enum tc1, double reportingRange, double w, double hysteresis, int timeToTrigger)
        { Configured["ConfigureEvent1bParams"] = new object[] { tc1, reportingRange, w, hysteresis, timeToTrigger }; }
        public void ConfigureEvent1bParams(Enum tc1, double reportingRange, double w, double hysteresis, int timeToTrigger, int reportingAmount, int reportingInterval)
        { Configured["ConfigureEvent1bParams"] = new object[] { tc1, reportingRange, w, hysteresis, timeToTrigger, reportingAmount, reportingInterval }; }
        public void ConfigureEvent1cParams(double hysteresis, int replacementActivationThreshold, int timeToTrigger, int reportingAmount, int reportingInterval)
        { Configured["ConfigureEvent1cParams"] = new object[] { hysteresis, replacementActivationThreshold, timeToTrigger, reportingAmount, reportingInterval }; }
        public void ConfigureEvent1dParams(double hysteresis, int timeToTrigger) { Configured["ConfigureEvent1dParams"] = new object[] { hysteresis, timeToTrigger }; }
        public void ConfigureEvent1eParams(Enum tc1, int threshold3G, double hysteresis, int timeToTrigger)
        { Configured["ConfigureEvent1eParams"] = new object[] { tc1, threshold3G, hysteresis, timeToTrigger }; }
        public void ConfigureEvent1fParams(Enum tc1, int threshold3G, double hysteresis, int timeToTrigger)
        { Configured["ConfigureEvent1fParams"] = new object[] { tc1, threshold3G, hysteresis, timeToTrigger }; }
        public void AddNewIntraFreqCell(uint primaryScramblingCode) { IntraFreqCells.Add(primaryScramblingCode); }

        public void ConfigureEvent2XParams(Enum measType, int filterCoeff) { Configured["ConfigureEvent2XParams"] = new object[] { measType, filterCoeff }; }
        public void ConfigurePeriodicMeasurements(int reportingAmount, int reportingInterval)
        { Configured["ConfigurePeriodicMeasurements"] = new object[] { reportingAmount, reportingInterval }; }
        public void ConfigureEvent2bParams(int thresholdUsed, double wUsed, double hysteresis, int timeToTrigger, int thresholdNonUsed, double wNonUsed)
        { Configured["ConfigureEvent2bParams"] = new object[] { thresholdUsed, wUsed, hysteresis, timeToTrigger, thresholdNonUsed, wNonUsed }; }
        public void ConfigureEvent2dParams(int thresholdUsed, double wUsed, double hysteresis, int timeToTrigger)
        { Configured["ConfigureEvent2dParams"] = new object[] { thresholdUsed, wUsed, hysteresis, timeToTrigger }; }
        public void ConfigureEvent2fParams(int thresholdUsed, double wUsed, double hysteresis, int timeToTrigger)
        { Configured["ConfigureEvent2fParams"] = new object[] { thresholdUsed, wUsed, hysteresis, timeToTrigger }; }
        public void AddNewInterFreqCell(uint dlChannelNumber, uint primaryScramblingCode) { InterFreqCells.Add(new[] { dlChannelNumber, primaryScramblingCode }); }
    }
}
