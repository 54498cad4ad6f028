using System.Linq;
using System.Collections.Generic;
using System;

/*
sysinfo

Manufacturer's Name.............................. Cisco Systems Inc.
Product Name..................................... Cisco Controller
Product Version.................................. 7.6.100.0
Internal Temperature............................. +30 C
External Temperature............................. +30 C
Fan Status....................................... 4050 rpm

Uptime........................................... 86107 seconds
System Time...................................... Wed May 15 09:39:50 2013
Redundancy Mode.................................. N/A
IP Address....................................... 192.168.3.2
MAC Address...................................... 2c:97:11:92:e8:fc
--More-- or (q)uit
Base Radio MAC................................... 2c:97:11:92:e8:ec
Foreign AP support............................... Disabled
DNS Server IP Address............................ 0.0.0.0
Restart Count.................................... 0
Web Server Port.................................. Default

Build Type....................................... DATA + WPS

System Name...................................... Cisco_92:e8:fc
System Location.................................. default location
System Contact....................................
Foreign AP support enabled........................ Yes
Master Mode enabled............................... Yes
AES Key Wrap enabled.............................. No
SNMP Port......................................... 161
SNMP Trap Port.................................... 162
CAPWAP Path MTU................................... 1485
Telnet Timeout.................................... 5
Cisco AP Default Master........................... Disabled
Mgmt Via Wireless Interface....................... Disabled
Mgmt Via Dynamic Interface........................ Disabled
Bridge MAC addr table aging timeout............... 30
Symmetric Tunneling Mode.......................... Disabled
Aggressive Load Balancing......................... Disabled
Statistics Timer.................................. 180
CLI Logging Timeout............................... Never
Allow Old Firmware On AP.......................... Allowed
Classic mDNS gateway support...................... Disabled
Re-anchor roamed voice clients.................... Disabled
Apple Talk........................................ Disabled
LWAPP Transport Mode.............................. Layer 3
LWAPP Transport MTU Path Discovery................ Disabled
Web Color Theme................................... Blue
Maximum Login Sessions Per User .................. Unlimited
Cisco Discovery Protocol.......................... Enabled
HTTP Profiling Port............................... 80
HTTP Captive Portal Authentication Port........... 80
SSH Port.......................................... 22

Idle Client Exclusion Timeout..................... 60
Coverage Hole Detection........................... Enabled
Service Port Interface............................ Enabled
Service Port VLAN ID.............................. 0
Service Port IP Address........................... 0.0.0.0
Service Port Netmask.............................. 0.0.0.0
Service Port IPv6 Address......................... 
Service Port IPv6 Prefix Length................... 128
Service Port IPv6 Gateway......................... ::
Service Port IPv6 Enabled.......................... No
Service Port NAT Addresses........................ Enabled
Management Gateway Address........................ 192.168.3.1
Management Gateway IPv6 Address...................

Management VLAN ID................................ Untagged
Management IP Address............................. 192.168.3.2
Management Netmask................................. 255.255.255.0
Management IPv6 Address........................... 
Management IPv6 Prefix Length..................... 128
Management IPv6 Gateway........................... ::

Virtual Gateway IP Address........................ 192.0.2.1
Multicast IP Address.............................. 239.1.1.1
IPv6 Multicast Address............................ ::
Mobility Domain ID for 802.11r.................... 0xe3dd
Mobility Keepalive interval....................... 30
Mobility Keepalive count.......................... 3
Mobility Group Members Configured................. 1
Mobility Control Message DSCP Value............... 0
Mobility Protocol Port............................ 16666
Default Mobility Domain........................... default
Multicast Mode.................................... Disabled
Multicast Mode over VxLAN......................... Disabled
IGMP snooping..................................... Disabled
Mdns snooping..................................... Disabled
Pim-SM to DTLS mcast forwarding charge............ Enabled

Mobility Domain Information
Mobility Domain Name             MAC Address        IP Address       Group Name           Multicast IP     Status
--------------------             -----------        ----------       ----------           ------------     ------
default                          00:00:00:00:00:00  0.0.0.0                               0.0.0.0          Up
--More-- or (q)uit
Mobility Anchor Information
IP Address              AN Packet Echo Resp         
--------------          -------------------
 

Tunnel Information:

LBS SSID Configuration            : Disabled
LBS SSID Statistics                 
    Total RX Data Packets         : 0                  
    Total TX Data Packets         : 0                  
    Total Data Bytes RX           : 0                  
    Total Data Bytes TX           : 0
*/

namespace AccessPointController
{
    /// <summary>
    /// Parses "sysinfo" output into static fields. The returned instance simply exposes them.
    /// </summary>
    public class ResponseSysinfo
    {
        private const string MANUFACTURER = "Manufacturer's Name";
        private const string PRODUCT_NAME = "Product Name";
        private const string PRODUCT_VERSION = "Product Version";
        private const string INTERNAL_TEMPERATURE = "Internal Temperature";
        private const string EXTERNAL_TEMPERATURE = "External Temperature";
        private const string FAN_STATUS = "Fan Status";
        private const int TRIM_LENGTH = 50;

        #region Definitions

        /// <summary>
        /// These fields are public static and start at "NOT SET". A value survives across parses
        /// until the same label appears again.
        /// </summary>
        public static string _manufacturer = "NOT SET";
        public static string _productName = "NOT SET";
        public static string _version = "NOT SET";
        public static string _tempInternal = "NOT SET";
        public static string _tempExternal = "NOT SET";
        public static string _fanStatus = "NOT SET";
        #endregion

        #region Properties
        public string Manufacturer
        {
            get
            {
                return _manufacturer;
            }
        }

        public string ProductName
        {
            get
            {
                return _productName;
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
        }

        public string TempInternal
        {
            get
            {
                return _tempInternal;
            }
        }

        public string TempExternal
        {
            get
            {
                return _tempExternal;
            }
        }

        public string FanStatus
        {
            get
            {
                return _fanStatus;
            }
        }
        #endregion

        #region Methods

        private static string ExtractParameter(string TextStr)
        {
            Debug.WriteTrace("ResponseSysinfo - ExtractParameter(\"" + TextStr + "\")");
            string retVal = "";

            retVal = TextStr.Remove(0, TRIM_LENGTH);
            retVal = retVal.TrimEnd(new char[] { '\n', '\r' });

            Debug.WriteTrace("ResponseSysinfo - ExtractParameter(\"" + retVal + "\")");

            return retVal;
        }

        /// <summary>
        /// Every line is tested against every label, and a later match overwrites an earlier one. A
        /// line containing "Product Name" anywhere updates the product name.
        /// </summary>
        public static ResponseSysinfo Extract(List<String> Data)
        {
            ResponseSysinfo rd = new ResponseSysinfo();

            try
            {
                Debug.WriteTrace("ResponseSysinfo - Extract()");
                foreach (string responseString in Data)
                {
                    if (responseString.Contains(MANUFACTURER))
                    {
                        _manufacturer = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(PRODUCT_NAME))
                    {
                        _productName = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(PRODUCT_VERSION))
                    {
                        _version = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(INTERNAL_TEMPERATURE))
                    {
                        _tempInternal = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(EXTERNAL_TEMPERATURE))
                    {
                        _tempExternal = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(FAN_STATUS))
                    {
                        _fanStatus = ExtractParameter(responseString);
                    }
                } //foreach (string responseString in data)
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "ResponseSysinfo - Extract()");
                // The exception is rethrown after logging, so the calling step's catch turns it
                // into Fail.
                throw;
            }

            return rd;
        } // ResponseSysInfo - Extract

        #endregion
    } // ResponseSysInfo
} // AccessPointController
