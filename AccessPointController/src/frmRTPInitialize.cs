namespace AccessPointController
{
    /// <summary>
    /// Operator prompt of RTPPrioritizationTest: the prompt of ConnectionSwitchOnTest under its own
    /// title, whose instruction text is the hint.
    /// </summary>
    public class frmRTPInitialize : frmConnectionSwitchOn
    {
        public frmRTPInitialize()
        {
            Text = "RTP Prioritization Test";
        }

        public string Hint
        {
            get { return OnOffText; }
            set { OnOffText = value; }
        }
    }
}
