/*
 * Narrows the IPSec packet-log query to ESP traffic and checks expected outer and inner addresses
 * and ports on the captured packets. AnalyzePacket lets the base class build each ESPInfo, then
 * re-parses the raw frame and keeps it only when the IP protocol is ESP. VerifyPackets receives
 * the collected list and a direction, and compares packet fields against the six expected-value
 * properties; an empty string, or a port of zero or below, turns a check off. VerifyExists chooses
 * between requiring every packet to match and requiring that none does, and the inner checks run
 * only when EncryptionKey is non-empty. Outcomes are reported as RESULT messages through TCRef.
 */
using System;
using System.Collections.Generic;
using DLTestCase;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using DTO = DLTestCaseSteps.DTO;
using SharpPcap;
using PacketDotNet;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Provides a step-based query for the packet logging facilities
    /// </summary>
    public class QueryESPPacketInfo : QueryPacketLogIPSec<DLTestCaseSteps.DTO.ESPInfo>
    {
        /// <summary>
        /// The expected ESP Outer Source IP address
        /// </summary>
        [Category( "Expected Results" ), Description( "Verify outer source IP address is the same in all ESP packets, if non-blank.  Otherise, just return source address." )]
      public string OuterSourceIPAddress
      {
         // Backs the outer source check, which the empty default skips. Any other value is
         // compared with string Equals against each packet's OuterSourceIPAddress, so the text
         // must match exactly, with no address parsing or normalization.
         get { return m_outerSrcIPAddress; }
         set { m_outerSrcIPAddress = value; }
      }

        /// <summary>
        /// The expected ESP Outer Destination IP address
        /// </summary>
        [Category( "Expected Results" ), Description( "Verify outer destination IP address is the same in all ESP packets, if non-blank.  Otherise, just return destination address." )]
      public string OuterDestinationIPAddress
      {
         // Same rules as the outer source value, compared against each packet's
         // OuterDestinationIPAddress.
         get { return m_outerDestIPAddress; }
         set { m_outerDestIPAddress = value; }
      }

        /// <summary>
        /// The expected ESP Inner Source IP address
        /// </summary>
        [Category( "Expected Results" ), Description( "Verify inner source IP address is the same in all ESP packets, if non-blank and IPSec provided.  Otherise, just return source address, if  and IPSec provided." )]
      public string InnerSourceIPAddress
      {
         // Compared against each packet's SourceIPAddress, not an outer field, and consulted only
         // when EncryptionKey is non-empty; an empty value skips the check.
         get { return m_innerSrcIPAddress; }
         set { m_innerSrcIPAddress = value; }
      }

      /// <summary>
      /// The expected ESP Inner Source Port
      /// </summary>
        [Category("Expected Results"), Description("Verify inner source port is the same in all ESP packets, if not -1 and IPSec provided.  Otherise, just return source port, if  and IPSec provided.")]
      public int InnerSourcePort
      {
         // The check runs only for values above zero, so the default -1 and also 0 disable it;
         // otherwise the value is compared with each packet's SourcePort.
         get { return m_innerSrcPort; }
         set { m_innerSrcPort = value; }
      }

        /// <summary>
        /// The expected ESP Inner Destination IP address
        /// </summary>
        [Category( "Expected Results" ), Description( "Verify inner destination IP address is the same in all ESP packets, if non-blank and IPSec provided.  Otherise, just return destination address, if  and IPSec provided." )]
      public string InnerDestinationIPAddress
      {
         // Compared against each packet's DestinationIPAddress under the same conditions as
         // InnerSourceIPAddress.
         get { return m_innerDestIPAddress; }
         set { m_innerDestIPAddress = value; }
      }

      /// <summary>
      /// The expected ESP Inner Destination Port
      /// </summary>
        [Category("Expected Results"), Description("Verify inner destination port is the same in all ESP packets, if not -1 and IPSec provided.  Otherise, just return destination port, if  and IPSec provided.")]
      public int InnerDestinationPort
      {
         // Like InnerSourcePort, active only above zero; compared with each packet's
         // DestinationPort.
         get { return m_innerDestPort; }
         set { m_innerDestPort = value; }
      }

      /// <summary>
      /// Analyze packet
      /// </summary>
      /// <param name="rawPacket">Raw packet from pcap</param>
      /// <param name="parent">Parent packet</param>
      /// <returns>Analyzed packet</returns>
      override protected DLTestCaseSteps.DTO.ESPInfo AnalyzePacket( RawCapture rawPacket, DLTestCaseSteps.DTO.ESPInfo parent = null )
      {
            // let base class handle the basics first
            DLTestCaseSteps.DTO.ESPInfo packet = base.AnalyzePacket( rawPacket, parent );

            // A null from the base means the capture was rejected there, so no re-parse is done.
            if ( packet != null )
            {
                // Parses the raw bytes again from the capture's link layer type and pulls out the
                // IP layer to read its protocol number.
                var linkLayerPacket = PacketDotNet.Packet.ParsePacket( rawPacket.LinkLayerType, rawPacket.Data );
                var ipPacket = linkLayerPacket.Extract<PacketDotNet.IPPacket>();
                // Anything that is not ESP gets null, the same value produced when the base
                // rejects a packet, so only ESP packets come out of this override.
                if ( ipPacket.Protocol != PacketDotNet.ProtocolType.IPSecEncapsulatingSecurityPayload )
                {
                    packet = null;
                }
            }
            // For an ESP packet, the base result is returned unchanged.
            return packet;
      }

      /// <summary>
      /// Verify the expected addresses and ports of the packets
      /// </summary>
      /// <param name="packetList">Packets to verify</param>
      /// <param name="direction">Transmit or receive</param>
      /// <returns>True if the packets meet the expectations</returns>
        override protected bool VerifyPackets( List<DLTestCaseSteps.DTO.ESPInfo> packetList,
                QueryPacketLog<DLTestCaseSteps.DTO.ESPInfo>.TransferDirectionType direction )
      {
            // An empty list skips every field check and goes straight to the existence decision in
            // the else branch.
            if ( packetList.Count > 0 )
            {
                // validate Outer Source IP address
                if ( OuterSourceIPAddress.Length > 0 )
                {
                    if ( VerifyExists == VerifyExistsType.Exists )
                    {
                        // verify match
                        foreach ( var p in packetList )
                        {
                            if ( !p.OuterSourceIPAddress.Equals( OuterSourceIPAddress ) )
                            {
                                TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT,
                                    "ESP Outer Source IP Address " + p.OuterSourceIPAddress + " does not match " + OuterSourceIPAddress );
                                return false;
                            }
                        }
                        // Reached only after the loop found no mismatch, so one summary message is
                        // posted per check rather than one per packet.
                        TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                            "All ESP Outer Source IP Addresses match " + OuterSourceIPAddress );
                    }
                    else
                    {
                        // verify non-match
                        foreach ( var p in packetList )
                        {
                            // Any VerifyExists value other than Exists lands in this branch, so
                            // here a single equal packet is a failure.
                            if ( p.OuterSourceIPAddress.Equals( OuterSourceIPAddress ) )
                            {
                                TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                    "ESP Outer Source IP Address " + p.OuterSourceIPAddress + " matches " 
                                    + OuterSourceIPAddress + " (not expected)" );                            
                                return false;
                            }
                        }
                        TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                            "ESP Outer Source IP Address " + OuterSourceIPAddress + " not found (expected)" );
                    }
                }
                // validate Outer Destination IP address
                if ( OuterDestinationIPAddress.Length > 0 )
                {
                    // Same two-mode pattern as the outer source check, applied to
                    // OuterDestinationIPAddress; it runs only if the outer source check did not
                    // already return false.
                    if ( VerifyExists == VerifyExistsType.Exists )
                    {
                        // verify match
                        foreach ( var p in packetList )
                        {
                            if ( !p.OuterDestinationIPAddress.Equals( OuterDestinationIPAddress ) )
                            {
                                TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT,
                                    "ESP Outer Destination IP Address " + p.OuterDestinationIPAddress + " does not match " + OuterDestinationIPAddress );
                                return false;
                            }
                        }
                        TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                            "All ESP Outer Destination IP Addresses match " + OuterDestinationIPAddress );
                    }
                    else
                    {
                        // verify non-match
                        foreach ( var p in packetList )
                        {
                            if ( p.OuterDestinationIPAddress.Equals( OuterDestinationIPAddress ) )
                            {
                                TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                    "ESP Outer Destination IP Address " + p.OuterDestinationIPAddress + " matches " 
                                    + OuterDestinationIPAddress + " (not expected)" );
                                return false;
                            }
                        }
                        TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                            "ESP Outer Destination IP Address " + OuterDestinationIPAddress 
                            + " not found (expected)" );
                    }
                }

                // validate Inner Source IP address, only if IPSec was provided
                if ( EncryptionKey.Length > 0 )
                {
                    // The inner checks sit inside the EncryptionKey test, so with an empty key all
                    // four are skipped even when their expected values are set, and the result
                    // rests on the outer checks alone.
                    if ( InnerSourceIPAddress.Length > 0 )
                    {
                        if ( VerifyExists == VerifyExistsType.Exists )
                        {
                            // verify match
                            foreach ( var p in packetList )
                            {
                                // Inner values come from the packet's plain SourceIPAddress,
                                // DestinationIPAddress, SourcePort and DestinationPort rather than
                                // from its Outer fields.
                                if ( !p.SourceIPAddress.Equals( InnerSourceIPAddress ) )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Source IP Address " + p.SourceIPAddress + " does not match " + InnerSourceIPAddress );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "All ESP Inner Source IP Addresses match " + InnerSourceIPAddress );
                        }
                        else
                        {
                            // verify non-match
                            foreach ( var p in packetList )
                            {
                                // In this mode one packet carrying the value fails the step, even
                                // if every other packet differs.
                                if ( p.SourceIPAddress.Equals( InnerSourceIPAddress ) )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Source IP Address " + p.SourceIPAddress + " matches " 
                                        + InnerSourceIPAddress + " (not expected)" );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "ESP Inner Source IP Address " + InnerSourceIPAddress + " not found (expected)" );
                        }
                    }

                    // validate Inner Source Port
                    if ( InnerSourcePort > 0 )
                    {
                        // Port checks compare integers with != and ==. For example, expected 5000
                        // against packet ports 5000, 5000, 5001 fails Exists on the third packet
                        // and fails any other mode on the first.
                        if ( VerifyExists == VerifyExistsType.Exists )
                        {
                            // verify match
                            foreach ( var p in packetList )
                            {
                                if ( p.SourcePort != InnerSourcePort )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Source Port " + p.SourcePort + " does not match " + InnerSourcePort );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "All ESP Inner Source Portes match " + InnerSourcePort );
                        }
                        else
                        {
                            // verify non-match
                            foreach ( var p in packetList )
                            {
                                if ( p.SourcePort == InnerSourcePort )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Source Port " + p.SourcePort + " matches " + InnerSourcePort + " (not expected)" );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "ESP Inner Source Port " + InnerSourcePort + " not found (expected)" );
                        }
                    }

                    // validate Inner Destination IP address
                    if ( InnerDestinationIPAddress.Length > 0 )
                    {
                        // Mirrors the inner source address check, using DestinationIPAddress.
                        if ( VerifyExists == VerifyExistsType.Exists )
                        {
                            // verify match
                            foreach ( var p in packetList )
                            {
                                if ( !p.DestinationIPAddress.Equals( InnerDestinationIPAddress ) )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT,
                                        "ESP Inner Destination IP Address " + p.DestinationIPAddress + " does not match " + InnerDestinationIPAddress );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "All ESP Inner Destination IP Addresses match " + InnerDestinationIPAddress );
                        }
                        else
                        {
                            // verify non-match
                            foreach ( var p in packetList )
                            {
                                if ( p.DestinationIPAddress.Equals( InnerDestinationIPAddress ) )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Destination IP Address " + p.DestinationIPAddress + " matches " 
                                        + InnerDestinationIPAddress + " (not expected)" );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "ESP Inner Destination IP Address " + InnerDestinationIPAddress 
                                + " not found (expected)" );
                        }
                    }

                    // validate Inner Destination Port
                    if ( InnerDestinationPort > 0 )
                    {
                        // Last check in the chain; it mirrors the inner source port check, using
                        // DestinationPort.
                        if ( VerifyExists == VerifyExistsType.Exists )
                        {
                            // verify match
                            foreach ( var p in packetList )
                            {
                                if ( p.DestinationPort != InnerDestinationPort )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Destination Port " + p.DestinationPort + " does not match " + InnerDestinationPort );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "All ESP Inner Destination Portes match " + InnerDestinationPort );
                        }
                        else
                        {
                            // verify non-match
                            foreach ( var p in packetList )
                            {
                                if ( p.DestinationPort == InnerDestinationPort )
                                {
                                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                        "ESP Inner Destination Port " + p.DestinationPort + " matches "
                                        + InnerDestinationPort + " (not expected)" );
                                    return false;
                                }
                            }
                            TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                                "ESP Inner Destination Port " + InnerDestinationPort + " not found (expected)" );
                        }
                    }
                }
                // Reached only when every enabled check passed; if no expectations were set, a
                // non-empty list passes here with no RESULT posted.
                return true;
            }
            else
            {
                // With no packets, Exists fails and any other mode passes, each posting a message
                // that includes direction.ToString() so the report shows which side found nothing.
                if ( VerifyExists == VerifyExistsType.Exists )
                {
                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                        "No matching " + direction.ToString() + " ESP packets found" );
                    return false;
                }
                else
                {
                    TCRef.PostMessage( DLTestCase.BaseTestCase.eEvents.RESULT, 
                        "No matching " + direction.ToString() + " ESP packets found (expected)" );
                    return true;
                }
            }
      }

      /// <summary>
      /// Expected-value state shared by the properties and VerifyPackets; the defaults (empty
      /// strings and -1 ports) leave every check off until a value is set.
      /// </summary>
      private string m_outerSrcIPAddress = string.Empty;
      private string m_outerDestIPAddress = string.Empty;
      private string m_innerSrcIPAddress = string.Empty;
      private int m_innerSrcPort = -1;
      private string m_innerDestIPAddress = string.Empty;
      private int m_innerDestPort = -1;
    }
}
