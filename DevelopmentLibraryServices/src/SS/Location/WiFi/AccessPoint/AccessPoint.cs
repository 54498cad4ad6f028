using System;
using WiFiSimulatorLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.Location.WiFi.AccessPoint
{
    /// <summary>
    /// Summary description for einstance of APAccessPoint.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AccessPoint : BaseConfigurationStep
    {
        /// <summary>
        /// The standard values accepted by the Standard setter, in declaration order.
        /// </summary>
        public enum WIFIVersionTypeEnum
        {
            WIFI_802_11,
            WIFI_802_11_A,
            WIFI_802_11_B,
            WIFI_802_11_G,
            WIFI_802_11_N,
            /*KEEP AT LAST*/
            NO_OF_WIFI_STANDARDS
        }

        public enum WIFISecurityTypeEnum
        {
            /// <summary>
            /// The Security setter accepts only the first four values, so WIFI_SEC_OTHER is
            /// rejected with an exception.
            /// </summary>
            WIFI_SEC_UNSECURED,
            WIFI_SEC_WEP,
            WIFI_SEC_WPA,
            WIFI_SEC_WPA2,
            WIFI_SEC_OTHER,
        }

        /// <summary>
        /// This bound is used as an exclusive limit, so an SSID may hold 0 to 32 characters.
        /// </summary>
        const int SSID_LEN = 33; // 32 characters + "/0" terminating char
        /// <summary>
        /// The MacAddress setter allows at most MAC_ADDR_LEN - 1 = 12 characters.
        /// </summary>
        const int MAC_ADDR_LEN = 13; //12 characters + "/0" terminating char
        const int MAX_AP_SUPPORTED = 24;

        [NonSerializedAttribute()]
        internal WiFi WIFIRef;

        private uint m_APNdx;

        internal uint APIndex
        {
            get { return m_APNdx; }
        }

        private bool m_APMacAdd_IsDirty;
        private string m_MacAddress;

        /// <summary>
        /// MAC Address of the APAccess point.
        /// <para>Must be of the form “001122435263″, where characters should be in the range a-f, A-F, 0-9.
        /// Note that a max of 12 characters shall be accepted and hence MacAddress should be 12 characters.
        /// The characters ‘:’ shall not be entered.
        /// </para>
        /// </summary>
        public string MacAddress
        {
            get { return m_MacAddress; }
            set
            {
                // A null value throws NullReferenceException here, before any validation message.
                // Strings shorter than 12 characters, such as "0A", pass this check.
                if (value.Length <= (MAC_ADDR_LEN - 1))
                {
                    // The value must be one or more hex digits with no separators. "001122435263"
                    // passes; "00:11:22" and "" fail.
                    if (System.Text.RegularExpressions.Regex.IsMatch(value, @"\A\b[0-9a-fA-F]+\b\Z"))
                    {
                        this.m_APMacAdd_IsDirty = true;
                        this.m_MacAddress = String.Copy(value);
                    }
                    else
                    {
                        throw new DLSException("Access Point Mac Address Value should have characters from (a-f, A-F, 0-9)");
                    }
                }
                else
                {
                    throw new DLSException("Access Point Mac Address Value should be 12 character, hexadecimal encoded string");
                }
            }
        }

        private bool m_APSSID_IsDirty;
        private string m_SSID;
        /// <summary>
        /// SSID of the APAccess point
        /// </summary>
        public string SSID
        {
            get { return m_SSID; }
            set
            {
                // "" is accepted and marked dirty; a 33-character SSID throws.
                if (value.Length < SSID_LEN)
                {
                    this.m_APSSID_IsDirty = true;
                    this.m_SSID = String.Copy(value);
                }
                else
                {
                    throw new System.Exception("Access Point SSID Value String should be of max 32 characters");
                }
            }
        }

        private bool m_APStandard_IsDirty;
        private WIFIVersionTypeEnum m_Standard;
        /// <summary>
        /// WIFI Standard of the APAccess point
        /// </summary>
        public WIFIVersionTypeEnum Standard
        {
            get { return m_Standard; }
            set
            {
                if (value == WIFIVersionTypeEnum.WIFI_802_11 ||
                    value == WIFIVersionTypeEnum.WIFI_802_11_A ||
                    value == WIFIVersionTypeEnum.WIFI_802_11_B ||
                    value == WIFIVersionTypeEnum.WIFI_802_11_G ||
                    value == WIFIVersionTypeEnum.WIFI_802_11_N)
                {
                    this.m_APStandard_IsDirty = true;
                    this.m_Standard = value;
                }
                else
                {
                    throw new System.Exception("Access Point Standard Value is not valid");
                }
            }
        }

        private bool m_APChID_IsDirty;
        private uint m_ChannelID;
        /// <summary>
        /// Channel of the APAccess point. Channel Id ranges from 1 to 14
        /// </summary>
        public uint ChannelID
        {
            get { return m_ChannelID; }
            set
            {
                // Zero is rejected here, although InitializeVars stores 0 as the starting channel.
                if (value >= 1 && value <= 14)
                {
                    this.m_APChID_IsDirty = true;
                    this.m_ChannelID = value;
                }
                else
                {
                    throw new System.Exception("Access Point Channel id should be 1 to 14");
                }
            }
        }

        private bool m_APSecurity_IsDirty;
        private WIFISecurityTypeEnum m_Security;
        /// <summary>
        /// Security Mode of the APAccess point
        /// </summary>
        public WIFISecurityTypeEnum Security
        {
            get { return m_Security; }
            set
            {
                if (value == WIFISecurityTypeEnum.WIFI_SEC_UNSECURED ||
                    value == WIFISecurityTypeEnum.WIFI_SEC_WEP ||
                    value == WIFISecurityTypeEnum.WIFI_SEC_WPA ||
                    value == WIFISecurityTypeEnum.WIFI_SEC_WPA2)
                {
                    this.m_APSecurity_IsDirty = true;
                    this.m_Security = value;
                }
                else
                {
                    throw new System.Exception("Access Point Security Value is not valid");
                }
            }
        }

        private bool m_APEnable_IsDirty;
        private WiFiSimulatorLib.WiFiSimAPI WifiSimObj = null;
        private bool m_Enable;
        /// <summary>
        /// Enable/Disable Mode of the APAccess point
        /// </summary>
        public bool Enable
        {
            get { return m_Enable; }
            set
            {
                // Both branches do the same thing, so any bool marks Enable dirty. The final else
                // can never be reached.
                if (value == true )
                {
                    this.m_APEnable_IsDirty = true;
                    this.m_Enable = value;
                }
                else if (value == false) 
                {
                    this.m_APEnable_IsDirty = true;
                    this.m_Enable = value;
                }
                else
                {
                    throw new System.Exception("Access Point Enable Value is not valid");
                }
            }
        }

        private PowerLevel m_PowerLevel;
        /// <summary>
        /// Various Power Level Parameter related to the APAccess point
        /// </summary>
        public PowerLevel PowerLevel
        {
            get { return m_PowerLevel; }
        }

        /// <summary>
        /// The PowerLevel child gets the same WiFi instance and AP index, so Commit here also
        /// commits that AP's power settings.
        /// </summary>
        public AccessPoint(WiFi WIFIInstance, uint APNdx)
        {
            this.m_APNdx = APNdx;
            this.WIFIRef = WIFIInstance;
            this.m_PowerLevel = new PowerLevel(WIFIInstance, APNdx);
            this.InitializeVars();
        }

        /// <summary>
        /// Resets the stored values and clears the dirty flags, so a fresh object sends nothing to
        /// the simulator until a property is assigned. The placeholder values set here are never
        /// pushed on their own.
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_APMacAdd_IsDirty = false;
            this.m_APSSID_IsDirty = false;
            this.m_APStandard_IsDirty = false;
            this.m_APChID_IsDirty = false;
            this.m_APSecurity_IsDirty = false;
            this.m_MacAddress = " ";
            this.m_SSID = " ";
            this.m_Standard = WIFIVersionTypeEnum.WIFI_802_11;
            this.m_ChannelID = 0;
            this.m_Security = WIFISecurityTypeEnum.WIFI_SEC_UNSECURED;
        }

        /// <summary>
        /// Commit is the function, which does the actual configuring by calling the commands one by one on the 
        /// basis of which variable is dirty.
        /// Once the command is executed, the respective dirty variable is set to 'false'
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Commit sends each dirty setting in a fixed order: MAC, SSID, standard, channel,
            // security, then enable/disable, and finally the power-level commit. A failure stops
            // the sequence, so the later settings are not sent.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR; ;

            try
            {
                // Set the MAC add of WIFI AP
                if (this.m_APMacAdd_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Tell the DLS Instance about it
                    DLSMain.InstrumentAPITrace("WIFI.SetMACAdd", this.m_APNdx + 1, this.m_MacAddress);
                    // The simulator receives the zero-based AP index plus one, so AP index 0 is
                    // addressed as access point 1. The same offset applies to every command below.
                    this.WifiSimObj.SetMACAdd(this.m_APNdx + 1, m_MacAddress);
                    // The flag is cleared after the simulator call, so if the call throws, this
                    // setting is resent on the next Commit; the same holds for the blocks below.
                    this.m_APMacAdd_IsDirty = false;
                }

                // Set the SSID of the WIFI AP instance
                if (this.m_APSSID_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Tell the DLS Instance about it
                    DLSMain.InstrumentAPITrace("WIFI.SetSSID", this.m_APNdx + 1, this.m_SSID);
                    this.WifiSimObj.SetSSID(this.m_APNdx + 1, m_SSID);
                    this.m_APSSID_IsDirty = false;
                }

                // Set the Standard of WIFI AP
                if (this.m_APStandard_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Tell the DLS Instance about it
                    DLSMain.InstrumentAPITrace("WIFI.SetWifiStandard", this.m_APNdx + 1, this.m_Standard);
                    this.WifiSimObj.SetWiFiStandard(this.m_APNdx + 1, m_Standard);
                    this.m_APStandard_IsDirty = false;
                }

                // Set the Channel Id of WIFI AP
                if (this.m_APChID_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Tell the DLS Instance about it
                    DLSMain.InstrumentAPITrace("WIFI.SetChannelId", this.m_APNdx + 1, this.m_ChannelID);
                    this.WifiSimObj.SetChannelId(this.m_APNdx + 1, m_ChannelID);
                    this.m_APChID_IsDirty = false;
                }

                // Set the Security of WIFI AP
                if (this.m_APSecurity_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Tell the DLS Instance about it
                    DLSMain.InstrumentAPITrace("WIFI.SetSecurity", this.m_APNdx + 1, this.m_Security);
                    this.WifiSimObj.SetSecurity(this.m_APNdx + 1, m_Security);
                    this.m_APSecurity_IsDirty = false;
                }

                // Enable or disable the WIFI AP
                if (this.m_APEnable_IsDirty == true)
                {
                    // Get the Handle from the Platform's instrument collection
                    this.WifiSimObj = (WiFiSimAPI)this.WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    // Enable maps to two separate simulator commands rather than one call with a
                    // flag.
                    if (this.m_Enable == true)
                    {
                        // Tell the DLS Instance about it
                        DLSMain.InstrumentAPITrace("WIFI.SetEnableAccessPoint", this.m_APNdx + 1);
                        this.WifiSimObj.SetEnableAccessPoint(this.m_APNdx + 1);
                    }
                    else
                    {
                        // Tell the DLS Instance about it
                        DLSMain.InstrumentAPITrace("WIFI.SetDisableAccessPoint", this.m_APNdx + 1);
                        this.WifiSimObj.SetDisableAccessPoint(this.m_APNdx + 1);
                    }
                    this.m_APEnable_IsDirty = false;
                }

                // Commit all the Power level configurations for the AP object
                this.m_PowerLevel.Commit();

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure, including one from PowerLevel.Commit, is rethrown as DLSException
                // with the original as the inner exception. DLS_ERROR is therefore never returned.
                throw new DLSException("Error occurred during commit process: " + e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// A Parametrized version of Commit and this stops the calling function from configuring them individually.
        /// All the member variables are set in one single call and the final commit is done at the final stage of this function.
        /// </summary>
        public DLSResultEnum Commit(string macadd, string ssid, WIFIVersionTypeEnum std, uint chid, uint txp, float pathloss, float rxp, WIFISecurityTypeEnum sec, bool enable)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR; ;

            try
            {
                this.m_APMacAdd_IsDirty = true;
                this.m_MacAddress = string.Copy(macadd);

                this.m_APSSID_IsDirty = true;
                this.m_SSID = string.Copy(ssid);

                this.m_APStandard_IsDirty = true;
                this.m_Standard = std;

                this.m_APChID_IsDirty = true;
                this.m_ChannelID = chid;

                this.m_APSecurity_IsDirty = true;
                this.m_Security = sec;

                this.m_APEnable_IsDirty = true;
                this.m_Enable = enable;

                this.m_PowerLevel.TxPower = txp;
                this.m_PowerLevel.PathLoss = pathloss;
                this.m_PowerLevel.RxPower = rxp;

                // Errors from Commit arrive already wrapped, so the message gains a second prefix.
                result = this.Commit();
            }
            catch (System.Exception e)
            {
                throw new DLSException("Error occurred during parameterized commit process: " + e.Message, e);
            }

            return result;
        }

    }
}
