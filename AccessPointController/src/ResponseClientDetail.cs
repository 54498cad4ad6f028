using System.Linq;
using System.Collections.Generic;
using System;

/*
show client detail 12:6e:11:a7:3d:7e
Client MAC Address............................. 12:6e:11:a7:3d:7e
Client IP Address.............................. 192.168.44.131
Client Username ...............................
AP MAC Address................................. 2c:97:11:92:e8:ec
Client State................................... Associated
Wireless LAN Id................................ 2
Wireless LAN Network Name (SSID)............... lab_test
Hotspot (802.11u).............................. Not Supported
BSSID.......................................... 2c:97:11:92:e8:ed
Connected For ................................. 595 secs
Channel........................................ 157
IP Address..................................... 192.168.44.131
Gateway Address................................ 0.0.0.0
Netmask........................................ 0.0.0.0
IPv6 Address................................... 

Association Id................................. 1
Authentication Algorithm....................... Open System
Reason Code.................................... 0
Status Code.................................... 0

Session Timeout................................ 1800 secs
Client CCX version............................. No CCX support
Client E2E version............................. No E2E support
Mirroring...................................... Disabled
QoS Level...................................... Silver
Diff Serv Code Point (DSCP).................... 0
802.1P Priority Tag.............................. 0
WMM Support.................................... Enabled
 APSD ACs...................................... BK BE VI VO
QoS Map Support................................ Enabled
Apple Clients.................................. Unknown
Mobile Station EDCA Parameters (Upstream):
   Cw Max..................................... 1023
   Cw Min..................................... 15
   TXOP....................................... 94
Mobile Station QoS Parameters (Upstream):
   Average Data Rate.......................... 0 kbps
   Burst Data Rate............................ 0 kbps
   Average Realtime Data Rate................. 0 kbps
   Burst Realtime Data Rate................... 0 kbps
Mobile Station EDCA Parameters (Downstream):
   Cw Max..................................... 1023
   Cw Min..................................... 15
   TXOP....................................... 94
Mobile Station QoS Parameters (Downstream):
   Average Data Rate.......................... 0 kbps
   Burst Data Rate............................ 0 kbps
   Average Realtime Data Rate................. 0 kbps
   Burst Realtime Data Rate................... 0 kbps

802.11 Mobility State.......................... Local
Power Save..................................... OFF
Current Rate................................... M7.0
Supported Rates................................ 9.0,12.0,18.0,24.0,36.0,48.0,54.0
802.11n MCS Rates.............................. 0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15

802.11w Status................................. Disabled
Operating System Statistics.................... Not Available
Mobility Neighbor role......................... MA
Called Station SSID............................ lab_test
WGB vlan override.............................. false
CTS Sent Count................................. 0
CTS Rcvd Count................................. 0
RTS Sent Count................................. 0
RTS Rcvd Count................................. 0
RTS Retries.................................... 0
Data Sent Count................................ 6 ?????
Data Rcvd Count................................ 68
Duplicate MIC Failure.......................... 0
Duplicate Bcast count.......................... 0
Policy Errors.................................. 0
Even Parity.................................... 0
EWC MFP Detection.............................. No
Rx Packets from Client......................... 68
Tx Packets to Client........................... 6
Tx Retries..................................... 0
Retries to Client.............................. 0
Tx Drops to Client............................. 0
Excessive Tx Retries to Client................. 0
Duplicate Rx Packet Count...................... 0
Key Index...................................... 0
Key Rotation Interface......................... Disabled
Mgmt Replay Counters........................... Not Supported
Bytes from Wireless Client..................... 9822
Bytes to Wireless Client....................... 1002 ?????
(Error Flags) - Packet/MIC/Repl/Mgmt
   Rcvd from client............................ 0 / 0 / 0 / 0
   Sent to client.............................. 0 / 0 / 0 / 0
(Error Reasons) - Packet/MIC/Repl/Mgmt
   Rcvd from client............................ 0 / 0 / 0 / 0
   Sent to client.............................. 0 / 0 / 0 / 0
Last update from client........................ Tue May 14 08:53:00 2013 ?????

Client MFP is Capable.......................... Yes 
Client MFP is Required......................... No
Interface...................................... management
Fast BSS Transition Capable.................... No
FT Roaming Step for 11r is selected........... 0
FT Roaming type................................ DS

Radio Signal Strength Indicator................ -44 dBm ??????
Signal to Noise Ratio.......................... 62 dB ???????
Nearby AP Statistics:
    AP (slot 0, WLAN 2): -44 dBm

Local Policies:
   State Transition Policy..................... Roam On RSSI
   Site Policy................................. No Site Policy

Cisco Audio Metrics:
   Last Update from Client..................... Tue May 14 08:54:13 2013
   AAD Exception count......................... 0
   Glitch count................................ N/A
   Access delay (in ms)........................ N/A
   Roam out of SSID............................ Not Available
   Roam out of Channel......................... Not Available
   Roam equal RSSI with match SI............... Not Available
   Roam equal RSSI without match SI............ Not Available
   Roam weak RSSI with match SI................ Not Available
   Roam weak RSSI without match SI............. Not Available
   Roam load balancing......................... Not Available
   Roam good SNR with match SI................. Not Available
   Roam good SNR without match SI.............. Not Available
   Roam rapid reassociations................... Not Available
   Roam delay (in ms).......................... N/A

Voice Statistics:
-------------------------------
Avg         Avg     Avg   Min  Timestamp                              Pkt      Roam
RSSI      Slot(s)   SNR  SNR   Hrs:Mins:Secs Mon:Date:Year            Loss     Count

   -44         0      62   7    08:54:13      Tue May 14 2013        0        0
Last 90 Pkt  Last 15 Pkt  Total Pkts  Total Retries  Rx Usage  Tx Usage
Avg Metric   Avg Metric   
0%          0%           1345        0              0%        0%
Low Retry    Low Retry   Med Retry   Med Retry   High Retry  High Retry
%Pkts        Cnt         %Pkts       Cnt         %Pkts       Cnt
0.00/10.00/0.0            0           0           0

Roamed-voice Statistics:
Last roamed at                : Not Available
From AP slotid                : 
with rssi                     :            dbm    snr: 
to AP slotid                  : 
with rssi                     :            dbm    snr: 
Roam-reason                   : 
AVG roam-time                 : Not Available
Max roam-time                 : Not Available
Max roam-time at              : Not Available
Total number of roams         : 0
Total roams since last report : 
Roam reason invalid           : Not Available
No. of intervals since last report:   in mins each

Roam History:
------------
Timestamp            Hrs:Mins:Secs Mon:Date:Year
Previous-AP
Reason
SSID
Time (in secs)

Mobility Role: Unassociated 

Mobility Roam Type:                   None

Security Policy Completed           No 

Policy Manager State:Idle 

Policy Type:                          N/A 
Authentication Key Management :       N/A
Encryption Cipher:                    N/A

Protected Management Frame - 802.11w  No 
Web Based Authentication              Unknown 

More or (q)uit>
Pre Auth Interfaces
Current Domain security policy
Dom:CCKM Cipher:AES Auth: Key Mgmt: CCKM
Cur:CCKM Cipher:AES Auth:802.1X kt: Dot1x
See the acl per pre configured domain
Releases configured/added per pre-configured domain
N0- RELEASE2S-33-EE127-(1194) Default V31R012
N1- WLAN_SMM_3.IGS_9.3_20130305.001.01_1414_POLVOR_FTDEF-18.4.1.01-Default V31R012
N2- WLAN_SMM_3.IGS_9.3_20130418.001.01_1420_POLVOR_NODEF-18.4.1.01-Default V31R012
N3- 20130418.001.01_1420_POLVOR_switchOnSystemWorkQueue-Default V31R012
N4- 20130418.001.01_1420_POLVOR_newDataQueue-Default V31R012


Tunnel Statistics:

    Proto    Rx Exits Rx Errors  Tx Frms Tx Errors         MTU
(0)IP  GRE          0         0        0         0           0


Service Info:
Service Name              Up Time(secs)       Service IP      Service IPv6
------------              -------------       ----------      ------------

No service information available.

Peer Service Info:
Service Name       Peer State             Up Time(secs)       Peer IP         Peer IPv6
------------       ----------             -------------       -------         ---------
*/

namespace AccessPointController
{
	/// <summary>
	/// Parses "show client detail" output. Every value is held in a field of the instance returned
	/// by Extract.
	/// </summary>
	public class ResponseClientDetail
	{
		private const string RSSI_STRING = "Radio Signal Strength Indicator";
		private const string SNR_STRING = "Signal to Noise Ratio";
        private const string CURRENT_RATE = "Current Rate";
        private const string SUPPORTED_RATES = "Supported Rates";
        /// <summary>
        /// The trailing dot keeps this from matching "Client IP Address" and the gateway lines.
        /// Both "Client IP Address." and "IP Address." still match it, and the last one seen wins.
        /// </summary>
        private const string IP_ADDRESS = "IP Address.";
        private const string WMM_SUPPORT = "WMM Support";
		/// <summary>
		/// Values begin at column 50 on this output's dotted lines. A shorter line makes Remove
		/// throw.
		/// </summary>
		private const int TRIM_LENGTH = 50;
		#region Definitions
		/// <summary>
		/// Each instance holds its own values. A value is set only when its label appears in the
		/// output.
		/// </summary>
		private float _rssi = 0;
		private float _snr = 0;
        private string _currentRate = "";
        private string _wmmSuport = "";
        private string _ipAddress = "";
		#endregion

		#region Properties

		public float RSSI
		{
			get
			{
				return _rssi;
			}
		}//RSSI

		public float SNR
		{
			get
			{
				return _snr;
			}
		}//SNR

		public string CurrentRate
		{
			get
			{
				return _currentRate;
			}
		}//CurrentRate

        public string WMM
        {
            get
            {
                return _wmmSuport;
            }
        }//WMM

        public string IP
        {
            get
            {
                return _ipAddress;
            }
        }//IP

		#endregion

		#region Methods

        /// <summary>
        /// Drops the fixed-width label and removes CR/LF from both ends. Surrounding spaces are
        /// kept.
        /// </summary>
        private static string ExtractParameter(string TextStr)
        {
            string retVal = "";
            try
            {
                retVal = TextStr.Remove(0, TRIM_LENGTH);
                retVal = retVal.Trim(new char[] { '\r', '\n' });
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "ResponseClientDetail - ExtractParameter()");
                throw;
            }
            return retVal;
        }

        public static ResponseClientDetail Extract(List<String> Data)
        {
            ResponseClientDetail rd = new ResponseClientDetail();
            try
            {
                Debug.WriteTrace("ResponseClientDetail - Extract()");
                foreach (string responseString in Data)
                {
                    Debug.WriteDebug("ResponseString: " + responseString);
                }
                foreach (string responseString in Data)
                {
                    // Contains also matches the "Nearby AP" and "Roam ... RSSI" lines only if they
                    // hold this full label. A line such as "Roam On RSSI" does not.
                    if (responseString.Contains(RSSI_STRING))
                    {
                        Debug.WriteDebug("RSSI string: " + responseString);
                        string rssiString = ExtractParameter(responseString);
                        if (!rssiString.Contains("Unavailable"))
                        {
                            // TrimEnd only strips the unit letters and CR/LF. For "-44 dBm",
                            // trimming leaves "-44 " and Convert parses that as -44.
                            rd._rssi = Convert.ToSingle(rssiString.TrimEnd(new char[] { 'd', 'B', 'm', '\r', '\n' }));
                        }
                        else
                        {
                            // -999 is the sentinel for a reading the controller reports as
                            // "Unavailable".
                            rd._rssi = -999;
                        }
                    }
                    if (responseString.Contains(SNR_STRING))
                    {
                        Debug.WriteDebug("SNR string: " + responseString);
                        string snrString = ExtractParameter(responseString);
                        if (!snrString.Contains("Unavailable"))
                        {
                            // The SNR unit is "dB", and 'm' in the trim set is simply unused for
                            // it. "62 dB" parses as 62.
                            rd._snr = Convert.ToSingle(snrString.TrimEnd(new char[] { 'd', 'B', 'm', '\r', '\n' }));
                        }
                        else
                        {
                            rd._snr = -999;
                        }
                    }
                    // Both "Current Rate" and later lines that contain it, such as "Average Data
                    // Rate" lines, are tested. Only lines holding this exact text overwrite the
                    // value, and the last such line wins.
                    if (responseString.Contains(CURRENT_RATE))
                    {
                        Debug.WriteDebug("Current Rate string: " + responseString);
                        rd._currentRate = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(WMM_SUPPORT))
                    {
                        Debug.WriteDebug("WMM string: " + responseString);
                        rd._wmmSuport = ExtractParameter(responseString);
                    }
                    if (responseString.Contains(IP_ADDRESS))
                    {
                        Debug.WriteDebug("IP string: " + responseString);
                        rd._ipAddress = ExtractParameter(responseString);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "ResponseClientDetail - Extract()");
                throw;
            }
            // The returned instance carries its own data. Its properties read the instance
            // fields set above.
            return rd;
        } // Extract

		#endregion
		
	}//ResponseClientDetail
}
