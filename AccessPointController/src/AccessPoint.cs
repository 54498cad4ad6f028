using System.Drawing;

namespace AccessPointController
{
	/// <summary> WiFi 802.11 compliance enumeration. </summary>
	public enum AP_RF_Technology
	{
		/// <summary> WiFi 802.11A Compliance </summary>
		WiFi_802_11a,

		/// <summary> WiFi 802.11AC Compliance </summary>
		WiFi_802_11ac,

		/// <summary> WiFi 802.11B Compliance </summary>
		WiFi_802_11b,

		/// <summary> WiFi 802.11B/G Compliance </summary>
		WiFi_802_11bg,

		/// <summary> WiFi OFF (disable wireless) </summary>
		Wifi_OFF
	}

	/// <summary>
	/// Aggregation enumeration type - MPDU or MSDU.
	/// </summary>
	public enum AP_AggregationMode 
	{
		/// <summary> MPDU </summary>
		A_MPDU, 

		/// <summary> MSDU </summary>
		A_MSDU
	}

	/// <summary> Access Point enumeration type for instantiating a specific Access Point architecture. </summary>
	public enum AccessPointType
	{
		/// <summary> Cisco AIR-CAP3702E-A-K9 </summary>
		AIR_CAP3702E_A_K9
	}
    
	/// <summary> 802.11b/g channels supported </summary>
	public enum WiFi_802_11bg_Channel
	{
		/// <summary> Channel 1 </summary>
		Channel_1,
		/// <summary> Channel 2 </summary>
		Channel_2,
		/// <summary> Channel 3 </summary>
		Channel_3,
		/// <summary> Channel 4 </summary>
		Channel_4,
		/// <summary> Channel 5 </summary>
		Channel_5,
		/// <summary> Channel 6 </summary>
		Channel_6,
		/// <summary> Channel 7 </summary>
		Channel_7,
		/// <summary> Channel 8 </summary>
		Channel_8,
		/// <summary> Channel 9 </summary>
		Channel_9,
		/// <summary> Channel 10 </summary>
		Channel_10,
		/// <summary> Channel 11 </summary>
		Channel_11
	}

	/// <summary> 802.11a channels supported </summary>
	public enum WiFi_802_11a_Channel
	{
		/// <summary> Channel 36 </summary>
		Channel_36,
		/// <summary> Channel 40 </summary>
		Channel_40,
		/// <summary> Channel 44 </summary>
		Channel_44,
		/// <summary> Channel 48 </summary>
		Channel_48,
		/// <summary> Channel 52 </summary>
		Channel_52,
		/// <summary> Channel 56 </summary>
		Channel_56,
		/// <summary> Channel 60 </summary>
		Channel_60,
		/// <summary> Channel 64 </summary>
		Channel_64,
		/// <summary> Channel 100 </summary>
		Channel_100,
		/// <summary> Channel 104 </summary>
		Channel_104,
		/// <summary> Channel 108 </summary>
		Channel_108,
		/// <summary> Channel 112 </summary>
		Channel_112,
		/// <summary> Channel 149 </summary>
		Channel_149,
		/// <summary> Channel 153 </summary>
		Channel_153,
		/// <summary> Channel 157 </summary>
		Channel_157,
		/// <summary> Channel 161 </summary>
		Channel_161
	}

	/// <summary> Access Point data rate enumeration </summary>
	public enum DataRateType
	{
		/// <summary> Mandatory - Channel must support data rate for association </summary>
		Mandatory,

		/// <summary> Supported - Extend channel to include supporting data rate for association </summary>
		Supported, 

		/// <summary> Disabled - Do not allow association with selected data rate </summary>
		Disabled
	}

	/// <summary> Authentication mode type enumeration. </summary>
	public enum EncryptionType
	{
		/// <summary> Wired Equivalent Protocol </summary>
		WEP,

		/// <summary> WiFi Protected Access 2 </summary>
		WPA2,

		/// <summary> None </summary>
		None
	}

	/// <summary> Access Point MCS settings enumeration. </summary>
	public enum McsType
	{
		/// <summary> 802.11ac MCS data rates enabled </summary>
		Enabled,

		/// <summary> Only 802.11a/b/g supported </summary>
		Disabled
	}

	/// <summary> Access Point packet aggregation settings enumeration. </summary>
	public enum PacketAggregationType
	{
		/// <summary> MAC Service Data Unit </summary>
		A_MSDU,

		/// <summary> Mac Protocol Data Unit </summary>
		A_MPDU,
		
		/// <summary> None </summary>
		None
	}

	/// <summary> Access Point power control type enumeration for auto or fixed control. </summary>
	public enum TxPowerControlType
	{
		/// <summary> Auto TX power </summary>
		Auto,

		/// <summary> Fixed TX power </summary>
		Fixed
	}
    
	/// <summary> TX Power Level enumeration type supported by this Access Point </summary>
	public enum TxPowerLevelType
	{
		/// <summary> Power Level 1 </summary>
		One,

		/// <summary> Power Level 2 </summary>
		Two,

		/// <summary> Power Level 3 </summary>
		Three,
		
		/// <summary> Power Level 4 </summary>
		Four,
		
		/// <summary> Power Level 5 </summary>
		Five,
		
		/// <summary> Power Level 6 </summary>
		Six
	}

	/// <summary> Access Point channel width enumeration type </summary>
	public enum ChannelWidthType
	{
		/// <summary> 20 MHz wide channel </summary>
		_20MHz,

		/// <summary> 40 MHz wide channel </summary>
		_40MHz,

		/// <summary> 80 MHz wide channel </summary>
		_80MHz
	}
    
	/// <summary> Access Point enumeration type for WiFi MultiMedia support </summary>
		public enum WmmType
	{
		/// <summary> WMM is allowed </summary>
		Allowed,

		/// <summary> WMM is disabled </summary>
		Disabled,

		/// <summary> WMM is required by association </summary>
		Required
	}

	/// <summary> RTP test direction for upload and download testing </summary>
	public enum RTPTestDirection
	{
		/// <summary> Conduct the RTP test as upload. </summary>
		UPLINK,

		/// <summary> Conduct the RTP test as Download. </summary>
		DOWNLINK
	}

}
