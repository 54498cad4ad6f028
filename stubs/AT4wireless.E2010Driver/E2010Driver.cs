// Stand-in for the E2010 driver (AT4wireless.E2010Driver): the channel emulator, AWGN and RF
// sessions a caller opens per unit address, and the UDP bridge to the protocol tester. Each unit
// address keeps its settings in a static table (the device), so a later session on the same
// address reads what an earlier one wrote.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AT4wireless.E2010Driver
{
    public enum Connector { CON_1, CON_2, CON_3, TX1_A, TX1_B, TX2_A, TX2_B, TX_RX_A, TX_RX_B, Tx1_A, Tx1_B, Tx2_A, Tx2_B, TxRx_A, TxRx_B, eTx1, eTx2, eTx3, eTx4, eRx1, E2010_CHANNEL_EMULATOR_DL_TYPE }
    public enum HWSet { HWSetA, HWSetB }
    public enum ConnectionScenario { Bypass, CH_1OUT_1CH, CH_1OUT_2CH, CH_1OUT_4CH, CH_2OUT_4CH, CH_3OUT_4C }
    public enum CorrelationMode { CM_LOW, CM_MEDIUM, CM_HIGH, CM_CUSTOM }
    public enum StandardFadingProfile { NONE, EPA5, EVA5, EVA70, ETU70, ETU300 }
    public enum State { OFF, ON }
    /// <summary>Same order as CE2010ChannelEmulator.AWGNBandwidthEnum.</summary>
    public enum AWGNBandwidth { AWGN1_08, AWGN1_8, AWGN2_7, AWGN4_5, AWGN5_76, AWGN9, AWGN11_52, AWGN13_5, AWGN18, AWGN_NOFILT, awgn_RESERVED }

    /// <summary>The settings one E2010 unit holds.</summary>
    public class E2010Unit
    {
        public static readonly Dictionary<string, E2010Unit> Units = new Dictionary<string, E2010Unit>();
        public static E2010Unit At(string address)
        {
            lock (Units)
            {
                E2010Unit u;
                if (!Units.TryGetValue(address ?? "", out u)) Units[address ?? ""] = u = new E2010Unit();
                return u;
            }
        }
        public Dictionary<HWSet, ConnectionScenario> Scenario = new Dictionary<HWSet, ConnectionScenario>();
        public Dictionary<HWSet, CorrelationMode> Correlation = new Dictionary<HWSet, CorrelationMode>();
        public Dictionary<HWSet, StandardFadingProfile> Fading = new Dictionary<HWSet, StandardFadingProfile>();
        public Dictionary<HWSet, double[]> CorrelationMatrix = new Dictionary<HWSet, double[]>();
        public Dictionary<Connector, double> Frequency = new Dictionary<Connector, double>();
        public Dictionary<Connector, State> AWGNState = new Dictionary<Connector, State>();
        public Dictionary<Connector, double> PSD = new Dictionary<Connector, double>();
        public Dictionary<Connector, AWGNBandwidth> Bandwidth = new Dictionary<Connector, AWGNBandwidth>();
        public Dictionary<Connector, double> TxAttenuation = new Dictionary<Connector, double>();
        public Dictionary<Connector, double> RxAttenuation = new Dictionary<Connector, double>();
        public static T Get<K, T>(Dictionary<K, T> d, K k) { T v; d.TryGetValue(k, out v); return v; }
    }

    public abstract class E2010Session : IDisposable
    {
        protected readonly E2010Unit Unit;
        protected E2010Session(string address) { Unit = E2010Unit.At(address); }
        public void Dispose() { }
    }

    public interface IChannelEmu : IDisposable
    {
        void SetConnectionScenario(HWSet set, ConnectionScenario scenario);
        ConnectionScenario GetConnectionScenario(HWSet set);
        void SetCorrelationMode(HWSet set, CorrelationMode mode);
        CorrelationMode GetCorrelationMode(HWSet set);
        void SetStandardFadingProfile(HWSet set, StandardFadingProfile profile);
        StandardFadingProfile GetStandardFadingProfile(HWSet set);
        void SetCorrelationMatrixParameters(HWSet set, double alpha, double beta);
    }

    public class ChannelEmu : E2010Session, IChannelEmu
    {
        public ChannelEmu(string address) : base(address) { }
        public void SetConnectionScenario(HWSet set, ConnectionScenario scenario) { Unit.Scenario[set] = scenario; }
        public ConnectionScenario GetConnectionScenario(HWSet set) { return E2010Unit.Get(Unit.Scenario, set); }
        public void SetCorrelationMode(HWSet set, CorrelationMode mode) { Unit.Correlation[set] = mode; }
        public CorrelationMode GetCorrelationMode(HWSet set) { return E2010Unit.Get(Unit.Correlation, set); }
        public void SetStandardFadingProfile(HWSet set, StandardFadingProfile profile) { Unit.Fading[set] = profile; }
        public StandardFadingProfile GetStandardFadingProfile(HWSet set) { return E2010Unit.Get(Unit.Fading, set); }
        public void SetCorrelationMatrixParameters(HWSet set, double alpha, double beta) { Unit.CorrelationMatrix[set] = new[] { alpha, beta }; }
    }

    public interface IAWGN : IDisposable
    {
        void SetFrequency(Connector c, double frequency);
        void SwitchOn(Connector c);
        void SwitchOff(Connector c);
        State GetInstrumentationState(Connector c);
        void SetPSD(Connector c, double psd);
        double GetPSD(Connector c);
        void SetBandwidth(Connector c, AWGNBandwidth bandwidth);
        AWGNBandwidth GetBandwidth(Connector c);
    }

    public class AWGN : E2010Session, IAWGN
    {
        public AWGN(string address) : base(address) { }
        public void SetFrequency(Connector c, double frequency) { Unit.Frequency[c] = frequency; }
        public void SwitchOn(Connector c)
        {
            if (E2010Unit.Get(Unit.AWGNState, c) == State.ON) throw new InvalidOperationException("AWGN already on");
            Unit.AWGNState[c] = State.ON;
        }
        public void SwitchOff(Connector c) { Unit.AWGNState[c] = State.OFF; }
        public State GetInstrumentationState(Connector c) { return E2010Unit.Get(Unit.AWGNState, c); }
        public void SetPSD(Connector c, double psd) { Unit.PSD[c] = psd; }
        public double GetPSD(Connector c) { return E2010Unit.Get(Unit.PSD, c); }
        public void SetBandwidth(Connector c, AWGNBandwidth bandwidth) { Unit.Bandwidth[c] = bandwidth; }
        public AWGNBandwidth GetBandwidth(Connector c) { return E2010Unit.Get(Unit.Bandwidth, c); }
    }

    public interface IRF : IDisposable
    {
        void SetTxAttenuation(Connector c, double attenuation);
        double GetTxAttenuation(Connector c);
        void SetRxAttenuation(Connector c, double attenuation);
    }

    public class RF : E2010Session, IRF
    {
        public RF(string address) : base(address) { }
        public void SetTxAttenuation(Connector c, double attenuation) { Unit.TxAttenuation[c] = attenuation; }
        public double GetTxAttenuation(Connector c) { return E2010Unit.Get(Unit.TxAttenuation, c); }
        public void SetRxAttenuation(Connector c, double attenuation) { Unit.RxAttenuation[c] = attenuation; }
    }

    /// <summary>
    /// The UDP link to the protocol tester's command bridge: a command goes out as one datagram
    /// and the reply is the datagram that comes back ("" when none comes within ReplyTimeout).
    /// Without an address it goes to 127.0.0.1 on DefaultPort.
    /// </summary>
    public class SocketUtilPTBridge
    {
        public static int DefaultPort = 62300;
        public static int ReplyTimeout = 2000;
        public string Host { get; set; }
        public int Port { get; set; }
        public UdpClient udp { get; set; }

        public SocketUtilPTBridge() : this("127.0.0.1", DefaultPort) { }
        public SocketUtilPTBridge(string host, int port) { Host = host; Port = port; }

        public void OpenSocket() { if (udp == null) { udp = new UdpClient(); udp.Connect(Host, Port); } }
        public void CloseSocket() { if (udp != null) { udp.Close(); udp = null; } }
        public void Send(string message) { OpenSocket(); byte[] b = Encoding.ASCII.GetBytes(message); udp.Send(b, b.Length); }

        public string TransceiveMsg(string message)
        {
            using (UdpClient client = new UdpClient())
            {
                client.Client.ReceiveTimeout = ReplyTimeout;
                client.Connect(Host, Port);
                byte[] b = Encoding.ASCII.GetBytes(message);
                client.Send(b, b.Length);
                IPEndPoint from = null;
                try { return Encoding.ASCII.GetString(client.Receive(ref from)); }
                catch (SocketException) { return ""; }
            }
        }
    }
}
