// Stand-in for the uplink RRC message reader of Miroria.DataClient.NET (MessageReader), the part
// the WCDMA cell's GetEUTRACapabilityInformation uses: it reads a message a test has described (by
// its bytes) and answers with the message type and the E-UTRA capability fields the test gave for
// it; a message no test described is not available. It sits in the global namespace, where the
// step finds it without a using.
using System;
using System.Collections.Generic;

public class MessageReader
{
    /// <summary>UL-CCCH message types, numbered as the RRC signalling queue reports them.</summary>
    public enum RRCULCCCHMessage { rrcConnectionRequest = 1 }

    /// <summary>UL-DCCH message types, numbered as the RRC signalling queue reports them.</summary>
    public enum RRCULMessage { rrcInitialDirectTransfer = 5, rrcConnectionSetupComplete = 18 }

    /// <summary>What a test says an uplink RRC message decodes to.</summary>
    public class Message
    {
        public int MessageType;
        public bool EUTRAInfoPresent;
        public bool EUTRA_FDDSupport;
        public bool EUTRA_TDDSupport;
        public bool EUTRA_FDDSupportInterRATHO;
    }

    /// <summary>The messages a test has described, by their bytes (BitConverter.ToString).</summary>
    public static readonly Dictionary<string, Message> Messages = new Dictionary<string, Message>();

    Message m_Message;

    public void DecodeULCCCHMessageType(byte[] data, ref int messageType, ref bool available) { Decode(data, ref messageType, ref available); }

    public void DecodeULMessageType(byte[] data, ref int messageType, ref bool available) { Decode(data, ref messageType, ref available); }

    void Decode(byte[] data, ref int messageType, ref bool available)
    {
        available = data != null && Messages.TryGetValue(BitConverter.ToString(data), out m_Message);
        if (available)
            messageType = m_Message.MessageType;
    }

    /// <summary>The NAS message a described direct transfer carries is part of what the test gave.</summary>
    public void GetULDirectTransferInfo() { }

    public void GetEUTRACapabilityInfo(out bool present, out bool fddSupport, out bool tddSupport)
    {
        present = m_Message.EUTRAInfoPresent;
        fddSupport = m_Message.EUTRA_FDDSupport;
        tddSupport = m_Message.EUTRA_TDDSupport;
    }

    public void GetRRCConnectionSetupCompleteInfo(out bool present, out bool fddSupport, out bool fddSupportInterRATHO)
    {
        present = m_Message.EUTRAInfoPresent;
        fddSupport = m_Message.EUTRA_FDDSupport;
        fddSupportInterRATHO = m_Message.EUTRA_FDDSupportInterRATHO;
    }
}
