using System;
using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Sends one encoded RRC message to the UE on a downlink logical channel (RRC.SendPeerMessage).
    /// Written from its callers (RRC builds it, DLSUtilities hands it out); the logical channels are
    /// those RRCSignalingQueue reports messages on, the message is given as hex bytes.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class SendPeerMessage : BaseActionStep
    {
        [NonSerialized]
        internal Cell CellRef = null;
        private RRCSignalingQueue.LogicalChannel m_LogicalChannel;
        private string m_MessageData;

        public RRCSignalingQueue.LogicalChannel LogicalChannel
        {
            get { return m_LogicalChannel; }
            set { m_LogicalChannel = value; }
        }
        /// <summary>The encoded RRC message as hex bytes, for example "2A0C".</summary>
        public string MessageData
        {
            get { return m_MessageData; }
            set { m_MessageData = value; }
        }

        public SendPeerMessage(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Defaults are the downlink DCCH and an empty message. Invoking with these unchanged
            // sends a zero-length byte array.
            m_LogicalChannel = RRCSignalingQueue.LogicalChannel.LOG_CHAN_DL_DCCH;
            m_MessageData = "";
        }

        /// <summary>
        /// The arguments are stored in the properties, so a later parameterless Invoke resends the
        /// same channel and message.
        /// </summary>
        public DLSResultEnum Invoke(RRCSignalingQueue.LogicalChannel LogicalChannel, string MessageData)
        {
            this.LogicalChannel = LogicalChannel;
            this.MessageData = MessageData;
            return Invoke();
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                // Spaces are dropped first, so "2A 0C" and "2A0C" both give { 0x2A, 0x0C }. The
                // byte count is half the digit count rounded down, so an odd last digit is not
                // sent: "2A0" gives { 0x2A }. A pair that is not hex makes Convert.ToByte throw.
                string hex = m_MessageData.Replace(" ", "");
                byte[] message = new byte[hex.Length / 2];
                for (int i = 0; i < message.Length; i++)
                    message[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                // This trace is written before the send and shows the message text as given, not
                // the parsed bytes.
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SendPeerMessage", m_LogicalChannel, m_MessageData);
                AAHSRNC.SendPeerMessage((int)m_LogicalChannel, message);
            }
            catch (Exception ex)
            {
                // Every failure leaves as DLSError, including bad hex and a null MessageData.
                // DLS_SUCCESS therefore means the RNC call returned.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.SendPeerMessage") + ex.Message);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class InitiateSendPeerMessage : SendPeerMessage
    {
        public InitiateSendPeerMessage(Cell instance)
            : base(instance)
        {
            this.CellRef = instance;
        }
    }
}
