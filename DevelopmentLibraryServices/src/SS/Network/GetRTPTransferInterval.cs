/*
 * Query step that reads an offline packet capture and checks the timing of RTP packets carried
 * inside GTP tunnels to or from one configured IP address and port or port range. Query validates
 * the settings, opens the capture through PcapService, lets AnalyzePacketLog sort matching RTP
 * packets into uplink and downlink timestamp lists held in rtpLog, then closes the capture and
 * asks VerifyRTPTransferInterval for a verdict. The verdict is stored in m_passed and exposed
 * through Error, while Query itself returns DLS_SUCCESS whenever the analysis completes without an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using SharpPcap;
using PacketDotNet;
using DevelopmentLibraryServices.SS.Network.RTPUtil;

namespace DevelopmentLibraryServices.SS.Network
{
	/// <summary>
	/// GetRTPTransferInterval[CT].
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Browsable(true)]
	public class GetRTPTransferInterval : BaseQueryStep
	{
		/// <summary>
		/// EachTwo requires every gap between consecutive packets to fall in the accepted window;
		/// Average checks only the mean gap over the whole list.
		/// </summary>
		public enum VerificationType { EachTwo, Average };
		/// <summary>
		/// With Bidirection, both the uplink and the downlink list must pass.
		/// </summary>
		public enum TransferDirection { Uplink, DownLink, Bidirection };

		/// <summary>
		/// Recreated on every Query, so packets from an earlier run never carry over into a new
		/// verdict.
		/// </summary>
		private RTPLog rtpLog               = null;

		private string m_FilePath;
		/// <summary>
		/// Starts false, so Error reports true until a verification passes; the early returns in
		/// Query leave the previous value unchanged.
		/// </summary>
		private bool m_passed;

		/// <summary>
		/// Expected gap in milliseconds; with the default tolerances of 2 the accepted window is 18
		/// to 22 ms inclusive.
		/// </summary>
		private int m_interval                  = 20;
		/// <summary>
		/// Added to Interval to form the upper bound of the accepted window.
		/// </summary>
		private int m_toleranceUpper            = 2;
		/// <summary>
		/// Subtracted from Interval to form the lower bound of the accepted window.
		/// </summary>
		private int m_toleranceLower            = 2;
		private VerificationType m_verification = VerificationType.Average;

		private TransferDirection m_direction   = TransferDirection.Uplink;
		/// <summary>
		/// Compared with both addresses of the tunnelled inner IP packet: a destination match
		/// counts the packet as uplink, a source match as downlink.
		/// </summary>
		private string m_destinationIP        = "";
		/// <summary>
		/// Holds either a single port or a range written as low-high; AnalyzePacketLog splits on
		/// '-' to tell the two forms apart.
		/// </summary>
		private string m_destinationPort      = "10002";

		/// <summary>
		/// /GetRTPTransferInterval[CT].
		/// </summary>
		public GetRTPTransferInterval() : base()
		{
		}

		/// <summary>
		/// Error[CT].
		/// </summary>
		public override bool Error
		{
			get
			{
				// Error is the inverse of the last stored verification result.
				return (!m_passed);
			}
		}

		/// <summary>
		/// FilePath[CT].
		/// </summary>
		[Category("Conditions"),
		 Description("Full Path And Name For The Ethernet Packet Log File")]
		public string FilePath
		{
			get
			{
				return m_FilePath;
			}

			set
			{
				m_FilePath = value;
			}
		}

		/// <summary>
		/// Interval[CT].
		/// </summary>
		[Category("Options"),
		 Description("Expected Interval, In Millisecond")]
		public int Interval
		{
			get
			{
				return m_interval;
			} 
			
			set
			{
				m_interval = value;
			}
		}
		
		/// <summary>
		/// ToleranceUpper
		/// </summary>
		[Category("Options"),
		 Description("Interval Tolerance, In Millisecond")]
		public int ToleranceUpper
		{
			get
			{
				return m_toleranceUpper;
			} 
			
			set
			{
				m_toleranceUpper = value;
			}
		}
 		
		/// <summary>
		/// ToleranceLower
		/// </summary>
		[Category("Options"),
		 Description("Interval Tolerance, In Millisecond")]
		public int ToleranceLower
		{
			get
			{
				return m_toleranceLower;
			} 
			
			set
			{
				m_toleranceLower = value;
			}
		}
 
		/// <summary>
		/// Verification[CT].
		/// </summary>
		[Category("Options")]
		public VerificationType Verification
		{
			get
			{
				return m_verification;
			}

			set
			{
				m_verification = value;
			}
		}

		/// <summary>
		/// Direction[CT].
		/// </summary>
		[Category("Options")]
		public TransferDirection Direction
		{
			get
			{
				return m_direction;
			}

			set
			{
				m_direction = value;
			}
		}

		/// <summary>
		/// DestinationIP[CT].
		/// </summary>
		[Category("Conditions"),
		 Description("Other Party IP, Relative to DUT")]
		public string DestinationIP
		{
			get
			{
				return m_destinationIP;
			} 
			
			set
			{
				// A value that fails validation is ignored and the previous address kept, with no
				// error raised.
				if (VoLTEUtility.Service.IsValideIP(value))
				{
					m_destinationIP = value;
				}
				else
				{
					//do nothing
				}
			}
		}
		
		/// <summary>
		/// DestinationPort[CT].
		/// </summary>
		[Category("Conditions"),
		 Description("Other Party Port, Relative to DUT")]
		public string DestinationPort
		{
			get
			{
				return m_destinationPort;
			} 
			
			set
			{
				// A value that fails validation is ignored and the previous port text kept.
				if (VoLTEUtility.Service.VerifyPort(value))
				{
					m_destinationPort = value;
				}
				else
				{
					//do nothing
				}
			}
		} 

		/// <summary>
		/// Query[CT].
		/// </summary> 
		public override DLSResultEnum Query()
		{
			DLSResultEnum returnValue        = DLSResultEnum.DLS_ERROR; 
			string fileName                  = "";
			ICaptureDevice offlineDev        = null;      

			try
			{
				// Both settings are checked before any file is opened; a failure returns DLS_ERROR
				// without changing m_passed.
				if(!VoLTEUtility.Service.VerifyPort(DestinationPort))
				{
					DLSLogging.Trace("Destination Port Setting is Invalid");
					return DLSResultEnum.DLS_ERROR;
				}

				if(!VoLTEUtility.Service.IsValideIP(DestinationIP))
				{
					DLSLogging.Trace("Destination IP Setting is Invalid");
					return DLSResultEnum.DLS_ERROR;
				}

				fileName = FilePath;

				// A null or empty path fails the step before any capture is opened.
				if (string.IsNullOrEmpty(fileName))
				{
					DLSLogging.Trace("Ethernet Packet Log does not Exist, Verification Failed");
					return DLSResultEnum.DLS_ERROR;
				}

				rtpLog = new RTPLog();
				// The capture is closed only after AnalyzePacketLog has read it to the end; if
				// analysis throws, StopReadingCaptureFile is skipped and the exception is
				// rewrapped below.
				offlineDev = PcapService.Service.StartToReadCaptureFile(fileName, null);
				AnalyzePacketLog(offlineDev);
				PcapService.Service.StopReadingCaptureFile(offlineDev, null);

				// Query reports DLS_SUCCESS even when verification fails; callers read the pass or
				// fail outcome through Error.
				m_passed = VerifyRTPTransferInterval();
				returnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception ex)
			{
				// Any exception, including a port text that ushort.Parse rejects, is rethrown as a
				// plain Exception that carries only the original message.
				string errMsg = "Error occurred during  GetRTPTransferInterval query : " + ex.Message.ToString();
				throw new Exception(errMsg);
			}

			return returnValue;
		}

		/// <summary>
		/// AnalyzePacketLog[MF].
		/// </summary>
		private void AnalyzePacketLog(ICaptureDevice device)
		{
			// The address family of DestinationIP decides whether only IPv6 or only IPv4 inner
			// packets are examined; packets of the other family are skipped.
			bool isIPv6            = VoLTEUtility.Service.IsIPv6Address(DestinationIP);
			RawCapture offlinePkt  = null; 
		 
			// Packets are read until GetNextPacket returns null at the end of the capture.
			while ((offlinePkt = device.GetNextPacket()) != null)
			{
				// Only Ethernet frames are parsed; other link layers are skipped.
				if (offlinePkt.LinkLayerType == LinkLayers.Ethernet) 
				{
					Packet  packet     = Packet.ParsePacket(offlinePkt.LinkLayerType, offlinePkt.Data);		
					UdpPacket udp      = packet.Extract<UdpPacket>();	

					if (udp != null)
					{
						if (udp.PayloadData != null)
						{ 
							// The UDP payload is parsed as GTP, and the GTP payload is then
							// treated as the tunnelled user IP packet; a null result skips the
							// datagram.
							GTPPacket gtp = GTPPacket.parse(udp.PayloadData);
							if (gtp != null)
							{
							 	// The value read from the start of the inner packet is compared
							 	// with 6 or 4 below to pick the IP parser; any other value drops
							 	// the packet.
							 	int ipHeaderVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtp.Payload, 0);
							
								if (isIPv6)
								{
									if (ipHeaderVersion == 6)
									{
										IPv6Packet ipv6Packet = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtp.Payload));
										if (ipv6Packet != null)
										{
											// Inner traffic addressed to DestinationIP is uplink
											// and is matched on its UDP destination port;
											// DestinationIP is parsed again for every packet.
											if (ipv6Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
											{
												Packet payload = ipv6Packet.PayloadPacket;
												if (payload is UdpPacket)
												{
													ushort port = (payload as UdpPacket).DestinationPort; 
													// A range such as 10002-10010 splits into two parts
													// and is matched inclusively, so port 10005 is
													// accepted; a single value such as 10002 must match
													// exactly; parts after the second are ignored.
													string[] portRange = DestinationPort.Split('-');
													if (portRange.Length > 1)   
													{
														if (ushort.Parse(portRange[0]) <= port && port <= ushort.Parse(portRange[1]))
														{ 
															// Only payloads that RTPPacket.parse accepts are
															// logged, and the stored time is the capture time of
															// the outer frame, not the RTP timestamp.
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
													else
													{
														if (ushort.Parse(portRange[0]) == port)
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
												}
												else
												{
													//non-udp payload
												}
											}
											else if (ipv6Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
											{
												// Inner traffic sent from DestinationIP is downlink,
												// so its UDP source port is matched instead of its
												// destination port.
												Packet payload = ipv6Packet.PayloadPacket;
												if (payload is UdpPacket)
												{
													ushort port = (payload as UdpPacket).SourcePort;
													string[] portRange = DestinationPort.Split('-');
													if (portRange.Length > 1)
													{
														if (ushort.Parse(portRange[0]) <= port && port <= ushort.Parse(portRange[1]))
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
													else
													{
														if (ushort.Parse(portRange[0]) == port)
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
												}
												else
												{
													//non-udp payload
												}
											}
											else
											{
											 
											}
										}
										else
										{
										 
										}
									}
									else
									{
									 
									}
								}
								else
								{
									//isIPv4
									if (ipHeaderVersion == 4)
									{
										// The IPv4 branch follows the IPv6 one step for step: a
										// destination match gives uplink and a source match gives
										// downlink.
										IPv4Packet ipv4Packet = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtp.Payload));
										if (ipv4Packet != null)
										{
											if (ipv4Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
											{
												Packet payload = ipv4Packet.PayloadPacket;
												if (payload is UdpPacket)
												{
													ushort port = (payload as UdpPacket).DestinationPort;
													string[] portRange = DestinationPort.Split('-');
													if (portRange.Length > 1)
													{
														if (ushort.Parse(portRange[0]) <= port && port <= ushort.Parse(portRange[1]))
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
													else
													{
														if (ushort.Parse(portRange[0]) == port)
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
												}
												else
												{
													//non-udp payload
												}
											}
											else if (ipv4Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
											{
												Packet payload = ipv4Packet.PayloadPacket;
												if (payload is UdpPacket)
												{
													ushort port = (payload as UdpPacket).SourcePort;
													string[] portRange = DestinationPort.Split('-');
													if (portRange.Length > 1)
													{
														if (ushort.Parse(portRange[0]) <= port && port <= ushort.Parse(portRange[1]))
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
													else
													{
														if (ushort.Parse(portRange[0]) == port)
														{
															RTPPacket rtpPacket = RTPPacket.parse(payload.PayloadData);
															if (rtpPacket != null)
															{
																rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = offlinePkt.Timeval.Date });
															}
															else
															{
																//non rtp packet
															}
														}
														else
														{
															//expected port not found
														}
													}
												}
												else
												{
													//non-udp payload
												}
											}
											else
											{
											 
											}
										}
										else
										{
										 
										}
									}
									else
									{
								 
									}
								}
							}
							else
							{
								//non gtp packet
							}
						}
						else
						{
							//no udp payload
						}
					}
					else 
					{
						//non udp packet
					}
				}
				else
				{
				}
			}
		}

		/// <summary>
		/// VerifyEachTwoInterval[MF].
		/// </summary>
		private bool VerifyEachTwoInterval(List<RTPInfo> packetList, bool isUplink)
		{
			// Walks consecutive pairs in capture order and stops at the first gap outside Interval
			// - ToleranceLower to Interval + ToleranceUpper, logging that gap.
			RTPInfo prevPkt = null;

			// An empty list fails with a trace message, while a list with a single packet has no
			// pairs and passes.
			if (packetList.Count > 0)
			{
				prevPkt = packetList[0];
				for (int i = 1; i < packetList.Count; i++)
				{
					// With Interval 20 and both tolerances 2, packets at 0, 20 and 43 ms give gaps
					// of 20 ms (accepted) and 23 ms (rejected).
					double tsDelta = (packetList[i].TimeStamp - prevPkt.TimeStamp).TotalMilliseconds;
					if (Interval - ToleranceLower <= tsDelta && tsDelta <= Interval + ToleranceUpper)
					{
						prevPkt = packetList[i];
					}
					else
					{
						if (isUplink)
						{
							DLSLogging.Trace("The Time Interval between Two RTP Packets (Uplink) is " + tsDelta.ToString() + " Milliseconds");
						}
						else
						{
							DLSLogging.Trace("The Time Interval between Two RTP Packets (Downlink) is " + tsDelta.ToString() + " Milliseconds");
						}
				
						return false;
					}
				}
 
				return true;
			}
			else
			{
				DLSLogging.Trace("No RTP Packet Found");
				return false;
			}
		}

		/// <summary>
		/// VerifyAverageInterval[MF].
		/// </summary>
		private bool VerifyAverageInterval(List<RTPInfo> packetList, bool isUplink)
		{
			RTPInfo firstPkt = null;

			// Fewer than two packets give no gap to measure, so the check fails without writing a
			// trace message.
			if (packetList.Count > 1)
			{
				firstPkt = packetList[0];

				double durationInMS = 0;
				durationInMS = (packetList[packetList.Count - 1].TimeStamp - packetList[0].TimeStamp).TotalMilliseconds;

				// Only the first and last timestamps matter: five packets spanning 84 ms give 84 /
				// 4 = 21 ms, inside the default 18 to 22 ms window.
				double averageInterval = durationInMS / (packetList.Count - 1);

				if (isUplink)
				{
					DLSLogging.Trace("The Average Time Interval between RTP Packets (Uplink) is " + averageInterval.ToString() + " Milliseconds");
				}
				else
				{
					DLSLogging.Trace("The Average Time Interval between RTP Packets (Downlink) is " + averageInterval.ToString() + " Milliseconds");
				}

				if (Interval - ToleranceLower <= averageInterval && averageInterval <= Interval + ToleranceUpper)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// VerifyRTPTransferInterval[MF].
		/// </summary>
		private bool VerifyRTPTransferInterval()
		{
			bool uplinkResult   = false;
			bool downLinkResult = false;

			// Any Verification value other than EachTwo takes the average branch.
			if (Verification.Equals(VerificationType.EachTwo))
			{
				if (Direction.Equals(TransferDirection.Uplink))
				{
					if (VerifyEachTwoInterval(rtpLog.UplinkPacketList, true))
					{
						DLSLogging.Trace("Successfully Verified, the Time Interval between Two Uplink RTP Packets is Expected (" + Interval.ToString() + ")");
					}
					else
					{
						DLSLogging.Trace("The Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed");
						return false;
					}
				}
				else if (Direction.Equals(TransferDirection.DownLink))
				{
					if (VerifyEachTwoInterval(rtpLog.DownlinkPacketList, false))
					{
						DLSLogging.Trace("Successfully Verified, the Time Interval between Two Downlink RTP Packets is Expected (" + Interval.ToString() + ")");
					}
					else
					{
						DLSLogging.Trace("The Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed");
						return false;
					}
				}
				else if (Direction.Equals(TransferDirection.Bidirection))
				{
					// Both lists are checked even when the first one fails, so the trace below can
					// name which direction failed.
					uplinkResult   = VerifyEachTwoInterval(rtpLog.UplinkPacketList, true);
					downLinkResult = VerifyEachTwoInterval(rtpLog.DownlinkPacketList, false);

					if (uplinkResult && downLinkResult)
					{
						DLSLogging.Trace("Successfully Verified, the Time Interval between Two RTP Packets is Expected (" + Interval.ToString() + ") for Bidirection");
					}
					else
					{
						if (!uplinkResult && !downLinkResult)
						{
							DLSLogging.Trace("The Time Interval between Two RTP Packets is Unexpected for Bidirection, Verification Failed");
						}
						else if (uplinkResult)
						{
							DLSLogging.Trace("The Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed");
						}
						else if (downLinkResult)
						{
							DLSLogging.Trace("The Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed");
						}

						return false;
					}
				}
			}
			else
			{
				if (Direction.Equals(TransferDirection.Uplink))
				{
					if (VerifyAverageInterval(rtpLog.UplinkPacketList, true))
					{
						DLSLogging.Trace("Successfully Verified, the Average Time Interval between Two Uplink RTP Packets is Expected (" + Interval.ToString() + ")");
					}
					else
					{
						DLSLogging.Trace("The Average Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed");
						return false;
					}
				}
				else if (Direction.Equals(TransferDirection.DownLink))
				{
					if (VerifyAverageInterval(rtpLog.DownlinkPacketList, false))
					{
						DLSLogging.Trace("Successfully Verified, the Average Time Interval between Two Downlink RTP Packets is Expected (" + Interval.ToString() + ")");
					}
					else
					{
						DLSLogging.Trace("The Average Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed");
						return false;
					}
				}
				else if (Direction.Equals(TransferDirection.Bidirection))
				{
					// As with EachTwo, both averages are computed and logged before the combined
					// result is judged.
					uplinkResult = VerifyAverageInterval(rtpLog.UplinkPacketList, true);
					downLinkResult = VerifyAverageInterval(rtpLog.DownlinkPacketList, false);

					if (uplinkResult && downLinkResult)
					{
						DLSLogging.Trace("Successfully Verified, the Average Time Interval between Two RTP Packets is Expected (" + Interval.ToString() + ") for Bidirection");
					}
					else
					{
						if (!uplinkResult && !downLinkResult)
						{
							DLSLogging.Trace("The Average Time Interval between Two RTP Packets is Unexpected for Bidirection, Verification Failed");
						}
						else if (uplinkResult)
						{
							DLSLogging.Trace("The Average Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed");
						}
						else if (downLinkResult)
						{ 
							DLSLogging.Trace("The Average Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed");
						}

						return false;
					}
				}
			}

			// Reached when the check for the selected direction has passed.
			return true;
		}
	}
}
