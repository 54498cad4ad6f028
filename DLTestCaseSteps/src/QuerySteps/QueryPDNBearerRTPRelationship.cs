/*
 * Checks that RTP media packets exchanged with a configured peer address and port travelled inside
 * the GTP tunnel of the expected default or dedicated bearer. Query validates the settings and
 * finds an Ethernet capture under the result folder. AnalyzePacketLog then reads it into gtpLog's
 * uplink and downlink lists, one entry of timestamp and tunnel id per matching RTP packet.
 * SaveGTPLog writes that log to disk, and QueryTEID reads the expected uplink and downlink TEIDs
 * from the air access instrument's result queue. VerifyPDNBearerRTPRelationship compares the two.
 * gtpLog must exist before AnalyzePacketLog runs, and QueryTEID must set the TEID fields before
 * verification reads them.
 */
using System;
using System.Net;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DLTestCase;
using System.Net.Sockets;
using SharpPcap;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using PacketDotNet;
using PacketDotNet.Utils;
using System.Net.NetworkInformation;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
	/// <summary>
	/// Description of QueryPDNBearerRTPRelationship.
	/// </summary>
    public class QueryPDNBearerRTPRelationship : CQuery
	{
		/// <summary>
		/// Query builds the capture location from these as ResultFolder\EthernetPacketLog and
		/// passes the file prefix to FindLatestEthernetPacketLog.
		/// </summary>
		private string resultDirectoryName = "EthernetPacketLog";
		private string resultFileName      = "EthernetPacket";
				
        /// <summary>
        /// GetRTPLogFileFullPath uses these to place the serialized log. Query replaces gtpLog with
        /// a new GTPLog on every run, so its lists only hold packets from the capture just read.
        /// </summary>
        private string GTPLogDirectoryName = "GTPLog";
        private string GTPLogFileName      = "GTPPacket";
        private GTPLog gtpLog = null;
        
        /// <summary>
        /// QueryTEID fills these and AnalyzePacketLog's packets are compared against them.
        /// QueryTEID resets them to 0 only when the instrument lookup is not null, and 0 in both
        /// fields is reported as not found.
        /// </summary>
        private uint currentUplinkTEID = 0;
        private uint currentDownlinkTEID = 0;
        
        /// <summary>
        /// Dedicated makes QueryTEID search CreateBearerReqResult entries with
        /// GetDedicatedBearerActivateDetail. Default searches CreateBearerRspSentResult entries
        /// with GetDefaultBearerActivateDetail.
        /// </summary>
        public enum BearerType
        {
        	Default,
        	Dedicated
        }
        
        [Category("Options")]
        public BearerType Bearer
        {
        	get
        	{
        		return bearerType;
        	}
        	set
        	{
        		bearerType = value;
        	}
        }
        
        /// <summary>
        /// Selects which packet list, or both, VerifyPDNBearerRTPRelationship checks against which
        /// expected TEID.
        /// </summary>
        public enum TransferDirection
        {
        	Uplink, 
        	DownLink,
        	Bidirection
        }
        
        [Category("Options")]
        public TransferDirection Direction
        {
        	get
        	{
        		return direction;
        	}
        	set
        	{
        		direction = value;
        	}
        }
        
        private BearerType bearerType = BearerType.Default;
        private TransferDirection direction = TransferDirection.Uplink;
        
        /// <summary>
        /// The setter silently keeps the previous value when IsValideIP rejects the new one. The
        /// address family of this value decides whether AnalyzePacketLog looks for inner IPv6 or
        /// IPv4 packets.
        /// </summary>
        private string destinationIP = "fd00:0:20:1:0:4543:484f:1";
        [Description("Other Party IP, Relative to DUT")]
		[Category("Conditions")]
		public string DestinationIP
		{
			get
			{
				return destinationIP;
			}
			set
			{
				if( VoLTEUtility.Service.IsValideIP( value ) )
				{
					destinationIP = value;
				}
			}
		}
		
		/// <summary>
		/// Holds a single port such as "7000" or an inclusive range such as "7000-7010", split on
		/// '-' in AnalyzePacketLog. As with DestinationIP, a value VerifyPort rejects is dropped
		/// without notice.
		/// </summary>
		private string destinationPort = "7000";
		[Description("Other Party Port, Relative to DUT")]
		[Category("Conditions")]
		public string DestinationPort
		{
			get
			{
				return destinationPort;
			}
			set
			{
				if( VoLTEUtility.Service.VerifyPort( value ) )
				{
					destinationPort = value;
				}
			}
		}
    			
		/// <summary>
		/// Set by each Query call: true on invalid settings, a missing capture or failed
		/// verification, false on a pass.
		/// </summary>
		private bool error = false;
		
		[Browsable(false), XmlIgnore]
        public override bool Error
        {
        	get
        	{
        		return error;
        	}
        }
        
        /// <summary>
        /// Starts true and Query never changes it, so it only changes through the setter.
        /// </summary>
        private bool done = true;
        
        [Browsable(false), XmlIgnore]
        public override bool Done
        {
        	get
        	{
        		return done;
        	}
        	set
        	{
        		done = value;
        	}
        }
        
        /// <summary>
        /// The port is checked before the IP, so with both invalid only the port error is posted.
        /// Problems inside QueryTEID only post messages and do not stop the run, so the
        /// verification step alone decides pass or error after the capture is read.
        /// </summary>
        public override DLSResultEnum Query()
        {
        	if( !VoLTEUtility.Service.VerifyPort( this.DestinationPort ) )
        	{
        		error = true;
        		TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid" );
				return DLSResultEnum.Error;
        	}
        	else if( !VoLTEUtility.Service.IsValideIP( this.DestinationIP ) )
        	{
        		error = true;
        		TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid" );
				return DLSResultEnum.Error;
        	}
        	
        	// The path is joined with a literal backslash, so the result folder is expected
        	// without a trailing separator.
        	string resultFolder = TCRef.ResultFolder + @"\" + this.resultDirectoryName;
        	string latestPacketLogFullPath = VoLTEUtility.Service.FindLatestEthernetPacketLog( resultFolder, this.resultFileName );
        	
        	// An empty string from the lookup means no capture log was found, and the step fails
        	// before any instrument access.
        	if( latestPacketLogFullPath.Equals("") )
        	{
        		error = true;
        		TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed" );
        		return DLSResultEnum.Error;
        	}
        	
        	gtpLog = new GTPLog();
        	
        	// The capture device is opened here and read to its end by AnalyzePacketLog before it
        	// is stopped, so the stop call must stay after the analysis.
        	ICaptureDevice captureDevice = PcapService.Service.StartToReadCaptureFile( latestPacketLogFullPath );
        	AnalyzePacketLog( captureDevice );
        	PcapService.Service.StopReadingCaptureFile( captureDevice );
        	
        	// The log is saved before the TEID lookup and verification, so the file records
        	// observed tunnel ids whatever the outcome.
        	this.SaveGTPLog();
        	
        	QueryTEID();
        	
        	if( this.VerifyPDNBearerRTPRelationship() )
        	{
        		error = false;
				return DLSResultEnum.Pass;
        	}
        	else
        	{
	        	error = true;
				return DLSResultEnum.Error;
        	}
        }
        
        /// <summary>
        /// Walks backward from the newest PDNConnectRspResult to the first one whose APN matches
        /// PDN[0] of the core network, which gives the UE IPv4 address. From that queue position it
        /// scans forward for bearer activation results tied to that address and takes the first
        /// match's TEIDs. The queue cursor is restored afterward when its position could be read.
        /// </summary>
        void QueryTEID()
        {
        	CeAirAccess ceAirAccess = (CeAirAccess)( TCRef.DLSRef.SelectedPlaform.Instruments[ DLSMain.SupportedInstruments.DLSAS ]);
        	if( ceAirAccess != null )
        	{
        		currentUplinkTEID = 0;
        		currentDownlinkTEID = 0;
        		string ueIPv4Address = "";
        		string ueIPv6Address = "";
        		string PDNType = "";
        		string protConfigOptions =  "";
        		string apn = "";
        		string registeredECGI = "";
        		string registeredTAC = "";
        		CeAirAccess.PDNConnRequestTypeEnum requestType = CeAirAccess.PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
        		
        		uint currentPosition = 0;
        		// The cursor is saved because the Find calls below move it. suspendedResult
        		// records whether a position was obtained and so whether it can be restored at the
        		// end.
        		bool suspendedResult = ceAirAccess.GetCurrentPositionInResultQ( out currentPosition );
        		bool foundPDNConnect = false;
        		
        		// FindLastResultFromQ positions on the newest connect response and
        		// FindPreviousResultFromQ steps to older ones. The loop ends at the first APN
        		// match or when no older response remains, leaving the cursor on the matched
        		// entry.
        		if( ceAirAccess.FindLastResultFromQ( CeAirAccess.eAAResultEnum.PDNConnectRspResult ) )
				{
					do
					{
						ceAirAccess.GetEPSPDNConnectDetailsFromQ( out ueIPv4Address, out registeredECGI, out registeredTAC, out PDNType, out requestType, out apn, out ueIPv6Address, out protConfigOptions );
						
						// Both sides are upper-cased, so the APN match ignores case. Only the
						// first configured PDN entry is consulted.
						if( apn.ToUpper().Equals( this.TCRef.DLSRef.SS.CoreNetwork.PDN[0].APNNetworkIdentifier.ToUpper() ) )
						{
							foundPDNConnect = true;
						}
						
						if( foundPDNConnect )
							break;
					} while( ceAirAccess.FindPreviousResultFromQ( CeAirAccess.eAAResultEnum.PDNConnectRspResult ) );
				}
				
				if( foundPDNConnect )
				{
					// FindNextResultFromQ continues forward from the matched PDN connect response,
					// so only bearer results queued after it are considered.
					if( bearerType.Equals( BearerType.Dedicated ) )
					{
						bool resultFound = false;

						do
						{
	        				resultFound = ceAirAccess.FindNextResultFromQ( CeAirAccess.eAAResultEnum.CreateBearerReqResult );
	        				
	        				if( resultFound )
	        				{
	        					string ebi = "";
	        					string activatingApn = "";
	        					
	        					string uplinkTEID = "";
	        					string downlinkTEID = "";
	        					
			        			ceAirAccess.GetDedicatedBearerActivateDetail( out activatingApn, out ebi, out uplinkTEID, out downlinkTEID );
			        			
			        			// The activation detail's first output is compared with the UE
			        			// IPv4 address from the PDN connect result. The first match ends
			        			// the search.
			        			if( activatingApn.Equals( ueIPv4Address ) )
			        			{
			        				// The "0x" prefix is stripped and the rest parsed as hex, for
			        				// example "0x0000ABCD" becomes 43981. Non-hex text throws
			        				// FormatException, and more than eight significant hex digits
			        				// throws OverflowException.
			        				currentUplinkTEID = uint.Parse( uplinkTEID.Replace("0x",""), System.Globalization.NumberStyles.HexNumber );
			        				currentDownlinkTEID = uint.Parse( downlinkTEID.Replace("0x",""), System.Globalization.NumberStyles.HexNumber );
			        				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Uplink TEID is " + this.currentUplinkTEID.ToString() );
			        				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Downlink TEID is " + this.currentDownlinkTEID.ToString() );
			        				break;
			        			}
		        			}
	        			} while( resultFound );
	        			
	        			// Only the case where both TEIDs are still 0 is reported. If either was
	        			// parsed, the lookup counts as found.
	        			if( this.currentUplinkTEID == 0 && this.currentDownlinkTEID == 0 )
	        			{
	        				TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Cannot Find the TEID for " + bearerType.ToString() + " Bearer" );
	        			}
					}
					else
					{
						// Same forward scan as the dedicated branch, but over
						// CreateBearerRspSentResult entries, whose detail carries no bearer id.
						bool resultFound = false;

						do
						{
	        				resultFound = ceAirAccess.FindNextResultFromQ( CeAirAccess.eAAResultEnum.CreateBearerRspSentResult );
	        				
	        				if( resultFound )
	        				{
	        					string activatingApn = "";
	        					
	        					string uplinkTEID = "";
	        					string downlinkTEID = "";
	        					
			        			ceAirAccess.GetDefaultBearerActivateDetail( out activatingApn, out uplinkTEID, out downlinkTEID );
			        			
			        			if( activatingApn.Equals( ueIPv4Address ) )
			        			{
			        				currentUplinkTEID = uint.Parse( uplinkTEID.Replace("0x",""), System.Globalization.NumberStyles.HexNumber );
			        				currentDownlinkTEID = uint.Parse( downlinkTEID.Replace("0x",""), System.Globalization.NumberStyles.HexNumber );
			        				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Uplink TEID is " + this.currentUplinkTEID.ToString() );
			        				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Downlink TEID is " + this.currentDownlinkTEID.ToString() );
			        				break;
			        			}
		        			}
	        			} while( resultFound );
	        			
	        			if( this.currentUplinkTEID == 0 && this.currentDownlinkTEID == 0 )
	        			{
	        				TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Cannot Find the TEID for " + bearerType.ToString() + " Bearer" );
	        			}
					}
				}
				else
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "Cannot Find IMS PDN Information" );
				}
				
				// Puts the result queue cursor back where it was before this method moved it.
				if( suspendedResult )
				{
					ceAirAccess.SetCurrentPositionInResultQ( currentPosition );
				}
        	}
        }

        /// <summary>
        /// Creates the GTP log directory if needed and numbers the new file by how many .gtp files
        /// already sit in it. With three existing files the result is GTPPacket3.gtp.
        /// </summary>
        private string GetRTPLogFileFullPath()
        {
            string gtpLogDirectoryFullPath = TCRef.ResultFolder + @"\" + GTPLogDirectoryName;
            if (!Directory.Exists(gtpLogDirectoryFullPath))
            {
                Directory.CreateDirectory(gtpLogDirectoryFullPath);
            }
            string[] fileEntries = Directory.GetFiles(gtpLogDirectoryFullPath, "*.gtp", SearchOption.TopDirectoryOnly);
            
            string fileName = GTPLogFileName + fileEntries.Length.ToString() + ".gtp";
            
            return gtpLogDirectoryFullPath + @"\" + fileName;
        }

        /// <summary>
        /// Serializes the whole gtpLog, both packet lists, to the path from GetRTPLogFileFullPath.
        /// </summary>
        private void SaveGTPLog()
        {
            string gtpLogFileFullPath = GetRTPLogFileFullPath();

            XmlSerializerService.Service.SerializeToFile(gtpLog, gtpLogFileFullPath);
        }
                
        /// <summary>
        /// Reads packets until GetNextPacket returns null and keeps only Ethernet frames carrying
        /// UDP whose payload parses as GTP. The inner packet is parsed only when its IP version
        /// matches DestinationIP's family. An inner destination equal to DestinationIP counts as
        /// uplink and its UDP destination port is tested. An inner source equal to DestinationIP
        /// counts as downlink and its UDP source port is tested. Only payloads that parse as RTP
        /// are recorded, with the capture timestamp and the outer GTP tunnel id.
        /// </summary>
        private void AnalyzePacketLog( ICaptureDevice device )
        {
        	bool isIPv6 = VoLTEUtility.Service.IsIPv6Address( this.DestinationIP );
			RawCapture nextPacket = device.GetNextPacket();
			while( nextPacket != null )
			{
				if( nextPacket.LinkLayerType == LinkLayers.Ethernet )
				{
					Packet packet = PacketDotNet.Packet.ParsePacket( nextPacket.LinkLayerType, nextPacket.Data );
					UdpPacket udpPacket = packet.Extract<UdpPacket>();
					if( udpPacket != null )
					{
						if( udpPacket.PayloadData != null )
						{
							GTPPacket gtpPacket = GTPPacket.parse( udpPacket.PayloadData ); 
							if( gtpPacket != null )
							{
								// The first four bits of the tunnelled payload are the IP version
								// field: a payload starting 0x45 gives 4 and one starting 0x60
								// gives 6.
								int ipVersion = BigEndianBitsConverter.BigEndianBitsToUInt4( gtpPacket.Payload, 0 );
								
								if( isIPv6 )
								{
									if( ipVersion == 6 )
									{
										IPv6Packet ipPacket = null;
										
										// A parse failure is swallowed and leaves ipPacket null,
										// so that packet is skipped rather than ending the whole
										// read.
										try
										{
											ipPacket = new IPv6Packet( new ByteArraySegment( gtpPacket.Payload ) );
										}
										catch
										{}
			
										if( ipPacket != null )
										{
											// DestinationIP was already checked by IsValideIP in
											// Query before this runs.
											if( ipPacket.DestinationAddress.Equals( IPAddress.Parse( this.DestinationIP ) ) )
											{
												Packet rtpTransportPacket = ipPacket.PayloadPacket;
												if( rtpTransportPacket is UdpPacket )
												{
													ushort destinationPort = ( rtpTransportPacket as UdpPacket ).DestinationPort;
													// "7000-7010" splits into two parts and matches
													// ports 7000 through 7010 inclusive, so 7005 passes.
													// "7000" gives one part and needs an exact match.
													// ushort.Parse throws when a part is not a number
													// from 0 to 65535.
													string[] portRanges = this.DestinationPort.Split('-');
													if( portRanges.Length > 1 )
													{
														if( ( ushort.Parse( portRanges[0] ) <= destinationPort ) && 
															( destinationPort <= ushort.Parse( portRanges[1] ) ) )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																// The timestamp comes from the capture record and
																// the TEID from the outer GTP header, which is the
																// value later compared with currentUplinkTEID.
																gtpLog.UplinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
													else
													{
														if( ushort.Parse( portRanges[0] ) == destinationPort )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.UplinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
												}
											}
											else if( ipPacket.SourceAddress.Equals( IPAddress.Parse( this.DestinationIP ) ) )
											{
												// Packets sent from the peer are downlink, so the
												// peer's UDP source port is tested against the same
												// DestinationPort setting.
												Packet rtpTransportPacket = ipPacket.PayloadPacket;
												if( rtpTransportPacket is UdpPacket )
												{
													ushort sourcePort = ( rtpTransportPacket as UdpPacket ).SourcePort;
													string[] portRanges = this.DestinationPort.Split('-');
													if( portRanges.Length > 1 )
													{
														if( ( ushort.Parse( portRanges[0] ) <= sourcePort ) && 
															( sourcePort <= ushort.Parse( portRanges[1] ) ) )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.DownlinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
													else
													{
														if( ushort.Parse( portRanges[0] ) == sourcePort )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.DownlinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
												}
											}										
										}
									}
								}
								else
								{
									// Same address, port and RTP checks as the IPv6 branch,
									// applied to inner IPv4 packets when DestinationIP is an IPv4
									// address.
									if( ipVersion == 4 )
									{
										IPv4Packet ipPacket = null;
										
										try
										{
											ipPacket = new IPv4Packet( new ByteArraySegment( gtpPacket.Payload ) );
										}
										catch
										{}
			
										if( ipPacket != null )
										{
											if( ipPacket.DestinationAddress.Equals( IPAddress.Parse( this.DestinationIP ) ) )
											{
												Packet rtpTransportPacket = ipPacket.PayloadPacket;
												if( rtpTransportPacket is UdpPacket )
												{
													ushort destinationPort = ( rtpTransportPacket as UdpPacket ).DestinationPort;
													string[] portRanges = this.DestinationPort.Split('-');
													if( portRanges.Length > 1 )
													{
														if( ( ushort.Parse( portRanges[0] ) <= destinationPort ) && 
															( destinationPort <= ushort.Parse( portRanges[1] ) ) )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.UplinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
													else
													{
														if( ushort.Parse( portRanges[0] ) == destinationPort )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.UplinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
												}
											}
											else if( ipPacket.SourceAddress.Equals( IPAddress.Parse( this.DestinationIP ) ) )
											{
												Packet rtpTransportPacket = ipPacket.PayloadPacket;
												if( rtpTransportPacket is UdpPacket )
												{
													ushort sourcePort = ( rtpTransportPacket as UdpPacket ).SourcePort;
													string[] portRanges = this.DestinationPort.Split('-');
													if( portRanges.Length > 1 )
													{
														if( ( ushort.Parse( portRanges[0] ) <= sourcePort ) && 
															( sourcePort <= ushort.Parse( portRanges[1] ) ) )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.DownlinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
													else
													{
														if( ushort.Parse( portRanges[0] ) == sourcePort )
														{
															RTPPacket rtpPacket = RTPPacket.parse( rtpTransportPacket.PayloadData );
															if( rtpPacket != null )
															{											
																gtpLog.DownlinkPacketList.Add( new GTPInfo(){ TimeStamp = nextPacket.Timeval.Date, TEID = gtpPacket.TunnelEndpointId } );
															}
														}
													}
												}
											}										
										}
									}
								}
							}
						}
					}
				}
				// Advancing here, outside every filter, means skipped packets cannot stall the
				// loop.
				nextPacket = device.GetNextPacket();
			}
        }
        
        /// <summary>
        /// An empty list fails, with a message, because with no RTP packets there is no evidence of
        /// the bearer. Otherwise every entry must carry the expected TEID and the first mismatch is
        /// reported by index. For entries with TEIDs 5, 5, 7 and an expected 5, packet 2 is
        /// reported and false is returned.
        /// </summary>
        private bool VerifySingleDirectionBearerRTPRelationship( List<GTPInfo> packetList, uint TEID )
        {
        	if( packetList.Count > 0 )
        	{
	        	for( int i = 0; i < packetList.Count; i++ )
	        	{
	        		if( !packetList[i].TEID.Equals( TEID ) )
	        		{
	        			TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Packet " 
	        			                  + i.ToString() + " went over bearer with TEID " 
	        			                  + packetList[i].TEID.ToString() + " instead of " + TEID.ToString() );
	        			return false;
	        		}
	        	}
	        	
	        	return true;
        	}
        	else
        	{
        		TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "RTP packets not found for specified direction." );
        		return false;
        	}
        }
        
        /// <summary>
        /// Returns false only from a failing branch. Each direction posts its own progress and
        /// result messages.
        /// </summary>
        private bool VerifyPDNBearerRTPRelationship()
        {
        	if( this.Direction.Equals( TransferDirection.Uplink ) )
			{
				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Verifying uplink TEID" );
				if( this.VerifySingleDirectionBearerRTPRelationship( this.gtpLog.UplinkPacketList, this.currentUplinkTEID ) )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Specified Uplink RTP Packets Go Over the " + this.Bearer.ToString() + " Bearer" );
				}
				else
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "The Specified Uplink RTP Packets did not Go Over the " + this.Bearer.ToString() + " Bearer, Verification Failed" );
					return false;
				}
			}
			else if( this.Direction.Equals( TransferDirection.DownLink ) )
			{
				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Verifying downlink TEID" );
				if( this.VerifySingleDirectionBearerRTPRelationship( this.gtpLog.DownlinkPacketList, this.currentDownlinkTEID ) )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Specified Downlink RTP Packets Go Over the " + this.Bearer.ToString() + " Bearer" );
				}
				else
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "The Specified Downlink RTP Packets did not Go Over the " + this.Bearer.ToString() + " Bearer, Verification Failed" );
					return false;
				}
			}
			else if( this.Direction.Equals( TransferDirection.Bidirection ) )
			{
				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Verifying uplink TEID" );
				// Both directions are evaluated before any decision, so mismatch details for each
				// are posted even when both fail. The branches below then report both together,
				// only downlink, or only uplink.
				bool setUplinkTEIDVerificationResult = this.VerifySingleDirectionBearerRTPRelationship( this.gtpLog.UplinkPacketList, this.currentUplinkTEID );
				TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Verifying downlink TEID" );
				bool setDownlinkTEIDVerificationResult = this.VerifySingleDirectionBearerRTPRelationship( this.gtpLog.DownlinkPacketList, this.currentDownlinkTEID );
								
				if( setUplinkTEIDVerificationResult && setDownlinkTEIDVerificationResult )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Specified Bidirection RTP Packets Go Over the " + this.Bearer.ToString() + " Bearer" );
				}
				else if( !setUplinkTEIDVerificationResult && !setDownlinkTEIDVerificationResult )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "The Specified Bidirection RTP Packets did not Go Over the " + this.Bearer.ToString() + " Bearer, Verification Failed" );
					return false;
				}
				else if( !setDownlinkTEIDVerificationResult )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "The Specified Downlink RTP Packets did not Go Over the " + this.Bearer.ToString() + " Bearer, Verification Failed" );
					return false;
				}
				else if( !setUplinkTEIDVerificationResult )
				{
					TCRef.PostMessage( BaseTestCase.eEvents.ERROR, "The Specified Uplink RTP Packets did not Go Over the " + this.Bearer.ToString() + " Bearer, Verification Failed" );
					return false;
				}
			}
			
        	return true;
        }
	}
}
