/*
 * Checks captured Ethernet packets against optional expected source and destination addresses and
 * ports. The base packet-log query decodes each capture through AnalyzePacket and passes the
 * decoded list to VerifyPackets for one transfer direction. AnalyzePacket first decodes the outer
 * frame. When its UDP payload parses as GTP, it decodes the capture again from the GTP payload and
 * uses that inner result instead. VerifyExists sets the mode: in Exists mode every packet must
 * match each configured value, and otherwise no packet may match it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using DevelopmentLibraryServices;
using PacketDotNet;
using SharpPcap;

namespace DLTestCaseSteps.QuerySteps
{
	public class QueryEthernetPacketInfo : QueryPacketLog<EthernetInfo>
	{
		/// <summary>
		/// Empty string disables the source address check; a non-empty value must be text that
		/// IPAddress.Parse accepts, or VerifyPackets throws.
		/// </summary>
		private string m_SrcIPAddress = String.Empty;
		[Description("Verify source IP address is this value for all Ethernet packets. Ignored if blank.")]
		[Category("Expected Results")]
		public string SourceIPAddress
		{
			get { return m_SrcIPAddress; }
			set { m_SrcIPAddress = value; }
		}

		/// <summary>
		/// -1 disables the check; 0 counts as a real port because VerifyPackets tests for values of
		/// 0 or more.
		/// </summary>
		private int m_SrcPort = -1;
		[Description("Verify source port is this value for all Ethernet packets. Ignored if -1.")]
		[Category("Expected Results")]
		public int SourcePort
		{
			get { return m_SrcPort; }
			set { m_SrcPort = value; }
		}

		private string m_DestIPAddress = String.Empty;
		[Description("Verify destination IP address is this value for all Ethernet packets. Ignored if blank.")]
		[Category("Expected Results")]
		public string DestinationIPAddress
		{
			get { return m_DestIPAddress; }
			set { m_DestIPAddress = value; }
		}

		private int m_DestPort = -1;
		[Description("Verify destination port is this value for all Ethernet packets. Ignored if -1.")]
		[Category("Expected Results")]
		public int DestinationPort
		{
			get { return m_DestPort; }
			set { m_DestPort = value; }
		}

		/// <summary>
		/// The capture is parsed twice: once for the outer frame and once for the frame built from
		/// the GTP payload. The outer result is kept unless the inner one has both a source address
		/// and a non-zero source port.
		/// </summary>
		protected override EthernetInfo AnalyzePacket(RawCapture rawPacket, EthernetInfo parent = null)
		{
			EthernetInfo df = base.AnalyzePacket(rawPacket, parent);

			// A null from the base analysis means the packet was not accepted, so no tunnel
			// decoding is tried.
			if (df != null)
			{
                Packet packet = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                var udp = packet.Extract<UdpPacket>();

                if (udp != null && udp.PayloadData != null)
                {
                    GTPPacket gtp = GTPPacket.parse(udp.PayloadData);

                    if (gtp != null)
                    {
                        // The rebuilt capture is analysed with the outer result as parent, so the
                        // inner decode has the outer frame's context.
                        rawPacket = ModifyPayload(rawPacket, (int)gtp.MessageType, gtp.Payload);
                        EthernetInfo ipv4Packet = base.AnalyzePacket(rawPacket, df);

                        // An inner result with an empty source address or port 0 is treated as
                        // unusable, so the outer frame's values are reported.
                        if (ipv4Packet != null && ipv4Packet.SourceIPAddress.Length > 0 && ipv4Packet.SourcePort != 0)
                            df = ipv4Packet;
                    }
                }
			}

			return df;
		}

		/// <summary>
		/// The four checks run in a fixed order: source IP, source port, destination IP,
		/// destination port. The first failing packet posts an ERROR and returns false, so later
		/// checks never run. For example, with SourcePort 5060 in Exists mode and packets on ports
		/// 5060 and 5061, the second packet fails and the destination checks are skipped.
		/// </summary>
		protected override bool VerifyPackets(List<EthernetInfo> packetList, TransferDirectionType direction)
		{
			if (packetList.Count > 0)
			{
				if (SourceIPAddress.Length > 0)
				{
					// The stored addresses are compared as strings with the parsed address's
					// ToString form, so a packet passes only if its stored text is in that same
					// form.
					IPAddress address = IPAddress.Parse(SourceIPAddress);

					if (VerifyExists == VerifyExistsType.Exists)
					{
						foreach (EthernetInfo df in packetList)
						{
							if (!df.SourceIPAddress.Equals(address.ToString()))
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Source IP Address " + df.SourceIPAddress + " does not match " + address);
								return false;
							}
						}

						TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "All Source IP Addresses match " + address);
					}
					else
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.SourceIPAddress.Equals(address.ToString()))
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Source IP Address " + df.SourceIPAddress + " matches " + address + " (not expected)");
								return false;
							}
						}

                        TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "Source IP Address " + address + " not found (expected)");
					}
				}

				if (SourcePort >= 0)
				{
					if (VerifyExists == VerifyExistsType.Exists)
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.SourcePort != SourcePort)
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Source Port " + df.SourcePort + " does not match " + SourcePort);
								return false;
							}
						}

                        TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "All Source Portes match " + SourcePort);
					}
					else
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.SourcePort == SourcePort)
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Source Port " + df.SourcePort + " matches " + SourcePort + " (not expected)");
								return false;
							}
						}

						TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "Source Port " + SourcePort + " not found (expected)");
					}
				}

				if (DestinationIPAddress.Length > 0)
				{
					IPAddress address = IPAddress.Parse(DestinationIPAddress);

					if (VerifyExists == VerifyExistsType.Exists)
					{
						foreach (EthernetInfo df in packetList)
						{
							if (!df.DestinationIPAddress.Equals(address.ToString()))
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Destination IP Address " + df.DestinationIPAddress + " does not match " + address);
								return false;
							}
						}

						TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "All Destination IP Addresses match " + address);
					}
					else
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.DestinationIPAddress.Equals(address.ToString()))
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Destination IP Address " + df.DestinationIPAddress + " matches " + address + " (not expected)");
								return false;
							}
						}

                        TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "Destination IP Address " + address + " not found (expected)");
					}
				}

				if (DestinationPort >= 0)
				{
					if (VerifyExists == VerifyExistsType.Exists)
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.DestinationPort != DestinationPort)
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Destination Port " + df.DestinationPort + " does not match " + DestinationPort);
								return false;
							}
						}

                        TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "All Destination Portes match " + DestinationPort);
					}
					else
					{
						foreach (EthernetInfo df in packetList)
						{
							if (df.DestinationPort == DestinationPort)
							{
								TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Destination Port " + df.DestinationPort + " matches " + DestinationPort + " (not expected)");
								return false;
							}
						}

                        TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "Destination Port " + DestinationPort + " not found (expected)");
					}
				}

				return true;
			}

			// An empty list fails in Exists mode and passes in the other mode.
			if (VerifyExists == VerifyExistsType.Exists)
			{
				TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "No matching " + direction.ToString() + " Ethernet packets found");
				return false;
			}

			TCRef.PostMessage(BaseDLTestCase.eEvents.RESULT, "No matching " + direction.ToString() + " Ethernet packets found (expected)");
			return true;
		}
	} // class QueryEthernetPacketInfo
} // namespace DLTestCaseSteps.QuerySteps
