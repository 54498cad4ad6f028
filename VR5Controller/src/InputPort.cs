namespace VR5Controller
{
    /// <summary>
    /// Input settings of one emulator port; Name is the port token used in PORT: commands.
    /// </summary>
    public class InputPortSettings
    {
        public string Name;
        public SourceSignalBW ChannelBandwidth;
        public double CableLoss;
        public double CrestFactor;
        public double ExpectedPower;
        public InputMeasType MeasType;
        public InputMeasTrigMode TrigMeasMode;
        public double TrigThreshold;
        public double Frequency;

        public InputPortSettings(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Input settings of the four emulator ports.
    /// </summary>
    public class InputPort
    {
        public InputPortSettings A1 = new InputPortSettings("A1");
        public InputPortSettings A2 = new InputPortSettings("A2");
        public InputPortSettings B1 = new InputPortSettings("B1");
        public InputPortSettings B2 = new InputPortSettings("B2");
    }
}
