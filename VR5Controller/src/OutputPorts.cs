namespace VR5Controller
{
    /// <summary>
    /// Output and noise settings of one emulator port; Name is the port token used in PORT: commands.
    /// </summary>
    public class OutputPortSettings
    {
        public string Name;
        public double CableLoss;
        public double OutputPower;
        public double NoiseBandwidth;
        public double ReceiverBandwidth;
        public double CtoNRatio;
        public bool NoiseEnabled;

        public OutputPortSettings(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Output settings of the four emulator ports.
    /// </summary>
    public class OutputPorts
    {
        public OutputPortSettings A1 = new OutputPortSettings("A1");
        public OutputPortSettings A2 = new OutputPortSettings("A2");
        public OutputPortSettings B1 = new OutputPortSettings("B1");
        public OutputPortSettings B2 = new OutputPortSettings("B2");
    }
}
