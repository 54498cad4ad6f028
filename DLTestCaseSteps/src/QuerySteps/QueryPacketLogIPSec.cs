/*
 * Filters and decodes ESP packets from a capture log. Each packet first goes through the base
 * analysis. For ESP packets it then applies the optional SPI filter, decrypts and authenticates
 * with keys chosen by direction, rebuilds the inner packet and runs it through the base analysis
 * again with the outer result as parent. Decode errors are posted once per distinct message for
 * each log, because the list of reported messages is cleared at the start of each
 * AnalyzePacketLog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using SharpPcap;
using PacketDotNet;

using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using static DLTestCaseSteps.TansportLayer.IPSec;

namespace DLTestCaseSteps.QuerySteps
{
  public class QueryPacketLogIPSec<T> : QueryPacketLog<T> where T: ESPInfo, new()
  {
    public QueryPacketLogIPSec() : base()
    {
    }

    string m_spi = string.Empty;
    /// <summary>
    /// Integer form of SPI used for filtering, where 0 means no filter, so an SPI of "0" also
    /// disables it. For example, "0x1A2B" is stripped to "1A2B" and parsed as 6699. Set it only
    /// through the SPI setter so it stays in step with m_spi.
    /// </summary>
    int m_ispi = 0;
    [Category("IPSec - ESP")]
    [Description("Security Parameter Index (SPI) to filter ESP packets. Hex string with or without \"0x\" prefix. Ignored if blank.")]
    public string SPI
    {
      set
      {
        m_spi = value;
        try
        {
          // Only a lowercase "0x" prefix is stripped; int.Parse with HexNumber rejects "0X" and
          // any other prefix, and an empty value clears the filter.
          if (m_spi.StartsWith("0x")) m_spi = m_spi.Substring(2);
          m_ispi = m_spi.Length == 0 ? 0 : int.Parse(m_spi, NumberStyles.HexNumber);
        }
        catch (Exception ex)
        {
          // The message quotes the value as the caller gave it, prefix included, rather than the
          // stripped string.
          throw new Exception("Error parsing ESP SPI \"" + value + "\": " + ex.Message);
        }
      }
      get
      {
        return m_spi;
      }
    }

    private EncryptionType m_encAlgorithm = EncryptionType.PlainText;
    [Category("IPSec - ESP")]
    [Description("Encryption algorithm for ESP packets.")]
    public EncryptionType EncryptionAlgorithm
    {
      set
      {
        m_encAlgorithm = value;
      }
      get
      {
        return m_encAlgorithm;
      }
    }

    string m_encKey = string.Empty;
    [Category("IPSec - ESP")]
    [Description("Encryption key for ESP packets. Hex string with or without \"0x\" prefix.")]
    public string EncryptionKey
    {
      set
      {
        m_encKey = value;
      }
      get
      {
        return m_encKey;
      }
    }

    private AuthenticationType m_authAlgorithm = AuthenticationType.None;
    [Category("IPSec - ESP")]
    [Description("Authentication algorithm for ESP packets.")]
    public AuthenticationType AuthenticationAlgorithm
    {
      set
      {
        m_authAlgorithm = value;
      }
      get
      {
        return m_authAlgorithm;
      }
    }

    string m_authKey = string.Empty;
    [Category("IPSec - ESP")]
    [Description("Authentication key for ESP packets. Hex string with or without \"0x\" prefix.")]
    public string AuthenticationKey
    {
      set
      {
        m_authKey = value;
      }
      get
      {
        return m_authKey;
      }
    }

    public enum EncapsulationModeType { Transport, Tunnel };
    private EncapsulationModeType m_encapsulationMode = EncapsulationModeType.Tunnel;
    [Category("Options")]
    [Description("ESP payload may be encapsulated in two ways: transport mode or tunnel mode (RFC 4303).")]
    public EncapsulationModeType EncapsulationMode
    {
      set
      {
        m_encapsulationMode = value;
      }
      get
      {
        return m_encapsulationMode;
      }
    }

    bool m_extendedSequenceNumber = false;
    [Category("Options")]
    [Description("Extended (64-bit) Sequence Number (ESN).  Default is false (32-bit number).\nNote: IKEv2 default is true (RFC 4303).")]
    public bool ExtendedSequenceNumber
    {
      set
      {
        m_extendedSequenceNumber = value;
      }
      get
      {
        return m_extendedSequenceNumber;
      }
    }

    /// <summary>
    /// Messages already posted during the current log, checked before posting so each distinct
    /// error appears only once.
    /// </summary>
    ArrayList lastError = new ArrayList();

    /// <summary>
    /// Write-only: a null or empty value clears the list, and any other value is appended to it.
    /// </summary>
    [Browsable(false)]
    public string LastError
    {
      set
      {
        if (String.IsNullOrEmpty(value))
          lastError.Clear();
        else
          lastError.Add(value);
      }
    }

    protected override void AnalyzePacketLog(string filename)
    {
      // Clearing first lets errors already reported in an earlier log be reported again for this
      // one.
      lastError.Clear();
      base.AnalyzePacketLog(filename);
    }

    protected override T AnalyzePacket(RawCapture rawPacket, T parent = null)
    {
      // A null base result means the base analysis rejected the packet, and it is returned as null
      // untouched.
      T result = base.AnalyzePacket(rawPacket, parent);
      if (result != null)
      {
        Packet p = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
        IPPacket ip = p.Extract<IPPacket>();
        if ((ip != null) && (ip.PayloadData != null) && (ip.Protocol == ProtocolType.IPSecEncapsulatingSecurityPayload))
        {
          // The SPI is read from the ESP header only when a filter is set, and ESP packets with
          // another SPI are dropped.
          if (m_ispi != 0)
          {
            int spi = ESPPacket.GetSPI(ip.PayloadData);
            if (spi != m_ispi) return null;
          }
          // Decode ESP payload
          string ek = EncryptionKey;
          string ak = AuthenticationKey;
          // When the packet runs against the configured Direction, both keys are blanked so the
          // packet is parsed without them. For example, with Direction set to Uplink, a downlink
          // packet gets empty keys. The empty encryption key also suppresses error reporting
          // below.
          if ((result.IsUplink && Direction == TransferDirectionType.DownLink) || (!result.IsUplink && Direction == TransferDirectionType.Uplink))
          {
            ek = string.Empty;
            ak = string.Empty;
          }
          ESPPacket esp = ESPPacket.parse(ip.PayloadData, m_extendedSequenceNumber, m_encAlgorithm, ek, m_authAlgorithm, ak);
          if (esp != null)
          {
            if (esp.Success)
            {
              try
              {
                T result2 = null;
                // Transport mode also passes the outer IP packet to ModifyPayload, while tunnel
                // mode passes only the next-header value and the decrypted payload.
                switch (m_encapsulationMode)
                {
                  case EncapsulationModeType.Transport:
                    result.espPacket = ModifyPayload(rawPacket, ip, esp.NextHeader, esp.DecryptedPayload);
                    result2 = base.AnalyzePacket(result.espPacket, result);
                    break;
                  case EncapsulationModeType.Tunnel:
                    result.espPacket = ModifyPayload(rawPacket, esp.NextHeader, esp.DecryptedPayload);
                    result2 = base.AnalyzePacket(result.espPacket, result);
                    break;
                }
                // The inner result takes over the outer packet's direction and espPacket and links
                // back to it as parent. If the base analysis rejects the rebuilt packet, the whole
                // packet is dropped.
                if (result2 != null)
                {
                  result2.IsUplink = result.IsUplink;
                  result2.espPacket = result.espPacket;
                  result2.parent = result;
                  result = result2;
                }
                else
                {
                  result = null;
                }
              }
              catch (InvalidOperationException)
              {
                // Only this exception type also discards the decrypted payload; both handlers
                // record the message in esp.LastError and keep the outer result.
                esp.DecryptedPayload = null;
                esp.LastError = "Invalid operation exception";
              }
              catch (Exception ex)
              {
                esp.LastError = ex.Message;
              }
            }
            // Handle ESP errors
            if (!esp.Success)
            {
              // Endpoint fields are cleared because they describe an outer packet whose inner
              // contents could not be decoded.
              result.SourceIPAddress = string.Empty;
              result.SourcePort = 0;
              result.DestinationIPAddress = string.Empty;
              result.DestinationPort = 0;
              // Errors are reported only when an encryption key was actually used for this packet,
              // meaning a key is configured and the direction matched.
              if (ek.Length > 0)
              {
                string err = string.Empty;
                string direction = result.IsUplink ? "Uplink" : "Downlink";
                if (!esp.Authenticated)
                {
                  err = "Error authenticating " + direction + " ESP packet.";
                }
                if (!esp.Decrypted)
                {
                  if (err.Length > 0) err += ' ';
                  err += "Error decrypting " + direction + " ESP packet.";
                }
                // A trailing period is ensured so the fixed suffix reads as its own sentence.
                if (esp.LastError.Length > 0)
                {
                  if (err.Length > 0) err += ' ';
                  err += esp.LastError;
                  if (!err.EndsWith(".")) err += '.';
                }
                // The suffix is always appended, so err is never empty at the next check. An
                // example message is "Error decrypting Uplink ESP packet. Bad key?".
                err += " Bad key?";
                if (err.Length > 0)
                {
                  // Posting is skipped when this exact text was already reported in the current
                  // log.
                  if (!lastError.Contains(err))
                  {
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, err);
                    LastError = err;
                  }
                }
              }
            }
            // Add ESP data to IP results
            if (result != null)
            {
              // Values are written onto the final result, which is the inner one after a
              // successful decode. That way the outer tunnel addresses sit alongside the inner
              // packet's own endpoints.
              result.SPI = esp.SPI;
              result.ESPSequenceNumber = esp.SequenceNumber;
              result.OuterSourceIPAddress = ip.SourceAddress.ToString();
              result.OuterDestinationIPAddress = ip.DestinationAddress.ToString();
            }
          }
        }
      }
      return result;
    }
  }
}
