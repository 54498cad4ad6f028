/*
 * Holds the radio settings for one access-point configuration step and shows them as grouped,
 * ordered properties. On Commit it pushes those settings to the device through an APController
 * session. The RadioFrequency and ChannelBandwidth setters keep the channel width consistent with
 * the chosen technology. The RadioFrequency, ChannelBG and ChannelA setters refresh the read-only
 * Frequency through CalculateFrequency, which picks the 2.4 GHz or the 5 GHz table. Commit
 * dispatches on AccessPointSettings.Model and handles only AIR_CAP3702E_A_K9, where
 * ProcessCisco3702e sends one ordered command sequence and records the outcome in ErrorDescription
 * and Error.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace AccessPointController
{
    #region COM Specific Class
    /// <summary>
    /// Configuration class for AccessPointController step.
    /// </summary>
    /// <remarks>
    /// Class attributtes:<br></br>
    ///    TypeConverterAttribute is used for populate property grid in step <br></br>
    /// COM Classes <br></br>
    ///    ComVisibleAttribute is required for calling method from COM. <br></br>
    ///    ClassInterfaceAttribute is used for specify dual dispatch interface.<br></br>
    /// </remarks>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(PropertySorter))]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class ConfigAP : BaseConfigurationStep
    {
        #region Property Field Variables
        /// <summary>
        /// Selected radio technology. It drives width clamping, which frequency table is used,
        /// which transmit level is sent and which networks ProcessCisco3702e enables at the end.
        /// </summary>
        private AP_RF_Technology _rfTech = AP_RF_Technology.WiFi_802_11bg;
        /// <summary>
        /// When true, ProcessCisco3702e sends the MCS set, the aggregation mode and the 11n enable.
        /// When false, it sends none of those three commands.
        /// </summary>
        private bool _use11n = true;
        /// <summary>
        /// Cached centre frequency in MHz, starting at 2412. Only the Calculate methods rewrite it.
        /// It is shown in the grid but never passed to the controller.
        /// </summary>
        private float _frequency = 2412;
        /// <summary>
        /// The twelve rate settings all start as Supported and are copied one to one into
        /// AP_802_11_DATA_RATES on commit.
        /// </summary>
        private DataRateType _rate1 = DataRateType.Supported;
        private DataRateType _rate2 = DataRateType.Supported;
        private DataRateType _rate5_5 = DataRateType.Supported;
        private DataRateType _rate11 = DataRateType.Supported;
        private DataRateType _rate6 = DataRateType.Supported;
        private DataRateType _rate9 = DataRateType.Supported;
        private DataRateType _rate12 = DataRateType.Supported;
        private DataRateType _rate18 = DataRateType.Supported;
        private DataRateType _rate24 = DataRateType.Supported;
        private DataRateType _rate36 = DataRateType.Supported;
        private DataRateType _rate48 = DataRateType.Supported;
        private DataRateType _rate54 = DataRateType.Supported;
        /// <summary>
        /// The sixteen MCS settings have no initializer, so they start at the enum's default value.
        /// On commit, only those equal to Disabled change the matching flag in AP_802_11n_MCS.
        /// </summary>
        private McsType _mcs0;
        private McsType _mcs1;
        private McsType _mcs2;
        private McsType _mcs3;
        private McsType _mcs4;
        private McsType _mcs5;
        private McsType _mcs6;
        private McsType _mcs7;
        private McsType _mcs8;
        private McsType _mcs9;
        private McsType _mcs10;
        private McsType _mcs11;
        private McsType _mcs12;
        private McsType _mcs13;
        private McsType _mcs14;
        private McsType _mcs15;
        /// <summary>
        /// Stored without any range check and passed unchanged to SetFragmentationThreshold
        /// together with the current technology.
        /// </summary>
        private int _fragThreshold = 2400;
        /// <summary>
        /// On commit, A_MPDU selects AP_AggregationMode.A_MPDU and any other value selects A_MSDU.
        /// </summary>
        private PacketAggregationType _packetAggregation = PacketAggregationType.A_MPDU;
        /// <summary>
        /// Chooses the WLAN index passed to SelectWLAN: WPA2 gives 1, WEP gives 2 and None gives 3.
        /// </summary>
        private EncryptionType _encryptionType = EncryptionType.WPA2;
        private TxPowerControlType _powerControl = TxPowerControlType.Fixed;
        /// <summary>
        /// No initializer, so the width starts at the enum's default value until a setter changes
        /// it. RadioFrequency and ChannelBandwidth force it to _20MHz for b and bg.
        /// </summary>
        private ChannelWidthType _channelWidth;
        /// <summary>
        /// No initializer, so the 2.4 GHz channel starts at the enum's default value. SetChannel
        /// receives it on every commit, even when a 5 GHz technology is selected.
        /// </summary>
        private WiFi_802_11bg_Channel _channelBG;
        /// <summary>
        /// Starts at Channel_161. Like _channelBG, it is sent to SetChannel on every commit
        /// whichever band is active.
        /// </summary>
        private WiFi_802_11a_Channel _channelA = WiFi_802_11a_Channel.Channel_161;
        /// <summary>
        /// Sent together with the WLAN index in SelectWLAN, so it reaches the device only when the
        /// encryption value is one of the three mapped cases.
        /// </summary>
        private WmmType _wmm = WmmType.Required;
        /// <summary>
        /// Outcome text of the last supported commit. It is reset to NO ERROR on success and set to
        /// EXCEPTION: plus the message on failure.
        /// </summary>
        private string _errorDescription = "NO ERROR";
        /// <summary>
        /// True only after ProcessCisco3702e caught an exception; the next successful commit clears
        /// it.
        /// </summary>
        private bool _error;
        #endregion

        #region Properties
        /// <summary>
        /// The numeric prefixes in the category names set the order of the groups, and
        /// PropertyOrder sets the order of entries within each group.
        /// </summary>
        [Category("1. General Settings")]
        [Description("The WiFi techonology to be used.")]
        [PropertyOrder(100)]
        [DisplayName("Radio Frequency")]
        public AP_RF_Technology RadioFrequency
        {
            get { return _rfTech; }
            set
            {
                // The value is stored before the checks below, so they and CalculateFrequency see
                // the new technology rather than the old one.
                _rfTech = value;

                // b and bg support only 20 MHz here, so any wider setting is dropped as soon as
                // one of them is chosen.
                if ((_rfTech == AP_RF_Technology.WiFi_802_11b) || (_rfTech == AP_RF_Technology.WiFi_802_11bg))
                {
                    _channelWidth = ChannelWidthType._20MHz;
                }
                else if ((_rfTech != AP_RF_Technology.WiFi_802_11ac) && (_channelWidth == ChannelWidthType._80MHz))
                {
                    // Technologies other than ac fall back to 20 MHz from 80 MHz, while a 40 MHz
                    // width is left as is. For example, switching from ac at 80 MHz to a leaves 20
                    // MHz, but switching from ac at 40 MHz to a keeps 40 MHz.
                    _channelWidth = ChannelWidthType._20MHz;
                }
                // Runs after the width adjustment because the 5 GHz table depends on the width.
                // For Wifi_OFF no table applies, and Frequency keeps its previous value.
                CalculateFrequency();

            }
        }

        [Category("1. General Settings")]
        [Description("The RF chanel bandwidth to be used.")]
        [PropertyOrder(110)]
        [DisplayName("Channel Bandwidth")]
        public ChannelWidthType ChannelBandwidth
        {
            get { return _channelWidth; }
            set
            {
                // For b and bg the requested width is ignored and 20 MHz is stored instead, which
                // is the same rule the RadioFrequency setter enforces.
                if ((_rfTech == AP_RF_Technology.WiFi_802_11b) || (_rfTech == AP_RF_Technology.WiFi_802_11bg))
                {
                    _channelWidth = ChannelWidthType._20MHz;
                    return;
                }

                // A request for 80 MHz is never rejected: it is kept only for ac and silently
                // becomes 20 MHz for every other technology.
                if (value == ChannelWidthType._80MHz)
                {
                    if (_rfTech == AP_RF_Technology.WiFi_802_11ac)
                    {
                        _channelWidth = value;
                        return;
                    }
                    else
                    {
                        _channelWidth = ChannelWidthType._20MHz;
                        return;
                    }
                }

                // Other widths, such as 20 MHz or 40 MHz for a and ac, are stored exactly as
                // requested.
                _channelWidth = value;
            }
        }

        [Category("1. General Settings")]
        [Description("The WiFi encryption to be used.")]
        [PropertyOrder(200)]
        [DisplayName("Encryption")]
        public EncryptionType Encryption
        {
            // On commit, WPA2, WEP and None map to WLAN 1, 2 and 3. Any other value matches no
            // case, so no SelectWLAN command is sent.
            get { return _encryptionType; }
            set { _encryptionType = value; }
        }

        [Category("1. General Settings")]
        [Description("The enables or disables WMM mode.")]
        [PropertyOrder(250)]
        [DisplayName("WMM")]
        public WmmType WMM
        {
            // Only reaches the device through SelectWLAN, together with the WLAN index chosen from
            // Encryption.
            get { return _wmm; }
            set { _wmm = value; }
        }

        [Category("1. General Settings")]
        [Description("The channel to use for 802.11bg network.")]
        [PropertyOrder(300)]
        [DisplayName("Channel B/G")]
        public WiFi_802_11bg_Channel ChannelBG
        {
            get { return _channelBG; }
            set
            {
                // The new channel changes Frequency only while the technology is b or bg. Under
                // any other technology it is just stored for SetChannel.
                _channelBG = value;
                CalculateFrequency();
            }
        }

        [Category("1. General Settings")]
        [Description("The channel to use for the 802.11a network.")]
        [PropertyOrder(400)]
        [DisplayName("Channel A")]
        public WiFi_802_11a_Channel ChannelA
        {
            get { return _channelA; }
            // Likewise, the new channel changes Frequency only while the technology is a or ac.
            // Example: a at 20 MHz with Channel_36 gives 5180.
            set { _channelA = value; CalculateFrequency(); }
        }

        [Category("1. General Settings")]
        [Description("Returns the frequency for the current configuration")]
        [PropertyOrder(500)]
        [DisplayName("Frequency")]
        public float Frequency
        {
            // Read-only; it is set by CalculateFrequency, which the RadioFrequency, ChannelBG and
            // ChannelA setters call. Example: bg with Channel_6 gives 2437.
            get { return _frequency; }
        }

        [Category("1. General Settings")]
        [Description("Gets or sets the fragmentation threshold")]
        [PropertyOrder(600)]
        [DisplayName("Fragmentation Threshold")]
        public int FragmentationThreshold
        {
            get { return _fragThreshold; }
            // Stored as given, with no range check; ProcessCisco3702e passes it to
            // SetFragmentationThreshold for the current technology.
            set { _fragThreshold = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 1.0")]
        [PropertyOrder(501)]
        [DisplayName("1.0")]
        public DataRateType Rate_1
        {
            // Each rate property maps to the DATA_RATE field with the same number in
            // AP_802_11_DATA_RATES. SetChannelRate receives all twelve together with the
            // technology, whatever the band.
            get { return _rate1; }
            set { _rate1 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 2.0")]
        [PropertyOrder(502)]
        [DisplayName("2.0")]
        public DataRateType Rate_2
        {
            get { return _rate2; }
            set { _rate2 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 5.5")]
        [PropertyOrder(503)]
        [DisplayName("5.5")]
        public DataRateType Rate_5_5
        {
            get { return _rate5_5; }
            set { _rate5_5 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 6.0")]
        [PropertyOrder(504)]
        [DisplayName("6.0")]
        public DataRateType Rate_6
        {
            get { return _rate6; }
            set { _rate6 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 9.0")]
        [PropertyOrder(505)]
        [DisplayName("9.0")]
        public DataRateType Rate_9
        {
            get { return _rate9; }
            set { _rate9 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 11.0")]
        [PropertyOrder(506)]
        [DisplayName("11.0")]
        public DataRateType Rate_11
        {
            get { return _rate11; }
            set { _rate11 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 12.0")]
        [PropertyOrder(507)]
        [DisplayName("12.0")]
        public DataRateType Rate_12
        {
            get { return _rate12; }
            set { _rate12 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 18.0")]
        [PropertyOrder(508)]
        [DisplayName("18.0")]
        public DataRateType Rate_18
        {
            get { return _rate18; }
            set { _rate18 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 24.0")]
        [PropertyOrder(509)]
        [DisplayName("24.0")]
        public DataRateType Rate_24
        {
            get { return _rate24; }
            set { _rate24 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 36.0")]
        [PropertyOrder(510)]
        [DisplayName("36.0")]
        public DataRateType Rate_36
        {
            get { return _rate36; }
            set { _rate36 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 48.0")]
        [PropertyOrder(511)]
        [DisplayName("48.0")]
        public DataRateType Rate_48
        {
            get { return _rate48; }
            set { _rate48 = value; }
        }

        [Category("2. Data Rates")]
        [Description("Enables Data Rate 54.0")]
        [PropertyOrder(512)]
        [DisplayName("54.0")]
        public DataRateType Rate_54
        {
            get { return _rate54; }
            set { _rate54 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables support for 802.11n.")]
        [PropertyOrder(100)]
        [DisplayName("Enable 802.11n")]
        public bool Use11n
        {
            // Gates the MCS, aggregation and 11n enable commands. When false, ProcessCisco3702e
            // sends none of them, so the device's 11n state is not touched.
            get { return _use11n; }
            set { _use11n = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Sets the packet aggregation method to be used.")]
        [PropertyOrder(110)]
        [DisplayName("Packet Aggregation")]
        public PacketAggregationType PacketAggregation
        {
            // Only A_MPDU is told apart; every other value is sent as A_MSDU.
            get { return _packetAggregation; }
            set { _packetAggregation = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 0.")]
        [PropertyOrder(200)]
        [DisplayName("MCS 0")]
        public McsType MCS_0
        {
            // MCS entries 0 to 15 are read on commit only when Use11n is true. Disabled clears the
            // matching flag, and any other value leaves the flag as a new AP_802_11n_MCS holds it.
            get { return _mcs0; }
            set { _mcs0 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 1.")]
        [PropertyOrder(201)]
        [DisplayName("MCS 1")]
        public McsType MCS_1
        {
            get { return _mcs1; }
            set { _mcs1 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 2.")]
        [PropertyOrder(202)]
        [DisplayName("MCS 2")]
        public McsType MCS_2
        {
            get { return _mcs2; }
            set { _mcs2 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 3.")]
        [PropertyOrder(203)]
        [DisplayName("MCS 3")]
        public McsType MCS_3
        {
            get { return _mcs3; }
            set { _mcs3 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 4.")]
        [PropertyOrder(204)]
        [DisplayName("MCS 4")]
        public McsType MCS_4
        {
            get { return _mcs4; }
            set { _mcs4 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 5.")]
        [PropertyOrder(205)]
        [DisplayName("MCS 5")]
        public McsType MCS_5
        {
            get { return _mcs5; }
            set { _mcs5 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 6.")]
        [PropertyOrder(206)]
        [DisplayName("MCS 6")]
        public McsType MCS_6
        {
            get { return _mcs6; }
            set { _mcs6 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 7.")]
        [PropertyOrder(207)]
        [DisplayName("MCS 7")]
        public McsType MCS_7
        {
            get { return _mcs7; }
            set { _mcs7 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 8.")]
        [PropertyOrder(208)]
        [DisplayName("MCS 8")]
        public McsType MCS_8
        {
            get { return _mcs8; }
            set { _mcs8 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 9.")]
        [PropertyOrder(209)]
        [DisplayName("MCS 9")]
        public McsType MCS_9
        {
            get { return _mcs9; }
            set { _mcs9 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 10.")]
        [PropertyOrder(210)]
        [DisplayName("MCS 10")]
        public McsType MCS_10
        {
            get { return _mcs10; }
            set { _mcs10 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 11.")]
        [PropertyOrder(211)]
        [DisplayName("MCS 11")]
        public McsType MCS_11
        {
            get { return _mcs11; }
            set { _mcs11 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 12.")]
        [PropertyOrder(212)]
        [DisplayName("MCS 12")]
        public McsType MCS_12
        {
            get { return _mcs12; }
            set { _mcs12 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 13.")]
        [PropertyOrder(213)]
        [DisplayName("MCS 13")]
        public McsType MCS_13
        {
            get { return _mcs13; }
            set { _mcs13 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 14.")]
        [PropertyOrder(214)]
        [DisplayName("MCS 14")]
        public McsType MCS_14
        {
            get { return _mcs14; }
            set { _mcs14 = value; }
        }

        [Category("3. 801.11n Settings")]
        [Description("Enables MCS 15.")]
        [PropertyOrder(215)]
        [DisplayName("MCS 15")]
        public McsType MCS_15
        {
            get { return _mcs15; }
            set { _mcs15 = value; }
        }

        [Category("4. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(200)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            // Read-only; ProcessCisco3702e sets it to NO ERROR, or to EXCEPTION: followed by the
            // exception message.
            get { return _errorDescription; }
        }

        [Category("4. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(300)]
        [DisplayName("Error Status")]
        public bool Error
        {
            // Read-only. It is true after a failed commit and false after a successful one, and
            // Commit leaves it unchanged for unsupported models.
            get { return _error; }
        }
        #endregion

        #region UnitTestAdapter methods
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigAP()
            : base()
        {
        }

        /// <summary>
        /// Dispatches on the model stored in AccessPointSettings and handles only
        /// AIR_CAP3702E_A_K9. Every other model returns DLS_ERROR without touching ErrorDescription
        /// or Error.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Starts as an error so that the default branch reports failure.
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;

            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                    retCode = ProcessCisco3702e();
                    break;
                default:
                    // do nothing
                    break;
            }
            return retCode;
        }

        /// <summary>
        /// Applies every setting over a single APController session built from the stored
        /// credentials, IP and port. Any exception is turned into DLS_ERROR plus a stored message
        /// instead of escaping to the caller.
        /// </summary>
        private DLSResultEnum ProcessCisco3702e()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;

            try
            {
                // The using block disposes the controller both when the sequence completes and
                // when a command throws.
                using (APController controller = new APController(AccessPointSettings.Username,
                                                                   AccessPointSettings.Password,
                                                                   AccessPointSettings.IP,
                                                                   AccessPointSettings.Port))
                {
                    // turn off both networks
                    controller.SetNetworkState_11a(false);
                    // The networks are turned back on only by the switch on _rfTech near the end.
                    // A throw anywhere in between therefore leaves both bands off.
                    controller.SetNetworkState_11b(false);
                    controller.SetFragmentationThreshold(_fragThreshold, _rfTech);

                    // Encryption values other than the three listed match no case, so no WLAN is
                    // selected on this commit.
                    switch (_encryptionType)
                    {
                        case EncryptionType.WPA2:
                            controller.SelectWLAN(1, _wmm);
                            break;
                        case EncryptionType.WEP:
                            controller.SelectWLAN(2, _wmm);
                            break;
                        case EncryptionType.None:
                            controller.SelectWLAN(3, _wmm);
                            break;
                    }

                    // Both the 2.4 GHz and the 5 GHz channels are sent on every commit, whichever
                    // technology is selected.
                    controller.SetChannel(_channelBG, _channelA);

                    // The transmit level depends on the band: TxLevelBandA for a and ac,
                    // TxLevelBandB for b and bg. For Wifi_OFF no power command is sent, and the
                    // first argument is always false.
                    if ((_rfTech == AP_RF_Technology.WiFi_802_11a) || (_rfTech == AP_RF_Technology.WiFi_802_11ac))
                    {
                        controller.SetPowerControl(false, AccessPointSettings.TxLevelBandA, _rfTech);
                    }
                    else if ((_rfTech == AP_RF_Technology.WiFi_802_11b) || (_rfTech == AP_RF_Technology.WiFi_802_11bg))
                    {
                        controller.SetPowerControl(false, AccessPointSettings.TxLevelBandB, _rfTech);
                    }

                    // Every configured rate is copied, so the device receives the full table
                    // regardless of band.
                    AP_802_11_DATA_RATES rates = new AP_802_11_DATA_RATES();

                    rates.DATA_RATE_1_0 = _rate1;
                    rates.DATA_RATE_2_0 = _rate2;
                    rates.DATA_RATE_5_5 = _rate5_5;
                    rates.DATA_RATE_11_0 = _rate11;
                    rates.DATA_RATE_6_0 = _rate6;
                    rates.DATA_RATE_9_0 = _rate9;
                    rates.DATA_RATE_12_0 = _rate12;
                    rates.DATA_RATE_18_0 = _rate18;
                    rates.DATA_RATE_24_0 = _rate24;
                    rates.DATA_RATE_36_0 = _rate36;
                    rates.DATA_RATE_48_0 = _rate48;
                    rates.DATA_RATE_54_0 = _rate54;

                    controller.SetChannelRate(rates, _rfTech);

                    if (_use11n)
                    {
                        // Only Disabled entries are written. Entries with any other value keep the
                        // initial value of the new AP_802_11n_MCS.
                        AP_802_11n_MCS mcs = new AP_802_11n_MCS();
                        if (_mcs0 == McsType.Disabled) mcs.MCS_0 = false;
                        if (_mcs1 == McsType.Disabled) mcs.MCS_1 = false;
                        if (_mcs2 == McsType.Disabled) mcs.MCS_2 = false;
                        if (_mcs3 == McsType.Disabled) mcs.MCS_3 = false;
                        if (_mcs4 == McsType.Disabled) mcs.MCS_4 = false;
                        if (_mcs5 == McsType.Disabled) mcs.MCS_5 = false;
                        if (_mcs6 == McsType.Disabled) mcs.MCS_6 = false;
                        if (_mcs7 == McsType.Disabled) mcs.MCS_7 = false;
                        if (_mcs8 == McsType.Disabled) mcs.MCS_8 = false;
                        if (_mcs9 == McsType.Disabled) mcs.MCS_9 = false;
                        if (_mcs10 == McsType.Disabled) mcs.MCS_10 = false;
                        if (_mcs11 == McsType.Disabled) mcs.MCS_11 = false;
                        if (_mcs12 == McsType.Disabled) mcs.MCS_12 = false;
                        if (_mcs13 == McsType.Disabled) mcs.MCS_13 = false;
                        if (_mcs14 == McsType.Disabled) mcs.MCS_14 = false;
                        if (_mcs15 == McsType.Disabled) mcs.MCS_15 = false;

                        // MCS, aggregation and the 11n enable are sent in this order, all for the
                        // current technology.
                        controller.Set802_11nMCS(mcs, _rfTech);
                        controller.SetAggregationMode(_rfTech, _packetAggregation == PacketAggregationType.A_MPDU ? AP_AggregationMode.A_MPDU : AP_AggregationMode.A_MSDU);
                        // This branch only enables 11n; with Use11n false, no 11n state command is
                        // sent at all.
                        controller.SetNetworkState_11n(true, _rfTech);
                    }

                    // Final enable step, where each technology turns its own networks on. Both ac
                    // and bg enable two networks (11ac and 11a, or 11g and 11b). The a and b cases
                    // each enable one and switch off the other (11ac or 11g).
                    switch (_rfTech)
                    {
                        // Wifi_OFF repeats the switch-off from the start and leaves both bands
                        // off.
                        case AP_RF_Technology.Wifi_OFF:
                            controller.SetNetworkState_11a(false);
                            controller.SetNetworkState_11b(false);
                            break;
                        case AP_RF_Technology.WiFi_802_11a:
                            controller.SetNetworkState_11ac(false);
                            controller.SetNetworkState_11a(true);
                            break;
                        case AP_RF_Technology.WiFi_802_11ac:
                            controller.SetNetworkState_11ac(true);
                            controller.SetNetworkState_11a(true);
                            break;
                        case AP_RF_Technology.WiFi_802_11b:
                            controller.SetNetworkState_11g(false);
                            controller.SetNetworkState_11b(true);
                            break;
                        case AP_RF_Technology.WiFi_802_11bg:
                            controller.SetNetworkState_11g(true);
                            controller.SetNetworkState_11b(true);
                            break;
                        default:
                            // An unlisted technology throws only after all earlier commands were
                            // sent. The catch below turns the throw into DLS_ERROR with an error
                            // message.
                            throw new Exception("Unknown Radio Technology");
                    }

                    // The width is sent last, after the networks are enabled, and it is sent even
                    // for Wifi_OFF.
                    controller.SetChannelWidth(_channelWidth, _rfTech);
                }

                // Reached only when the using block finished without a throw. Success is therefore
                // reported only after every command returned and the controller was disposed.
                _errorDescription = "NO ERROR";
                _error = false;
                retCode = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception ex)
            {
                // Only ex.Message is kept; the exception type and any inner exception are not
                // stored.
                _errorDescription = "EXCEPTION: " + ex.Message;
                _error = true;
                retCode = DLSResultEnum.DLS_ERROR;
            }

            return retCode;
        }

        /// <summary>
        /// Maps the 5 GHz channel to a centre frequency in MHz for the current width. At 20 MHz,
        /// channel n gives 5000 + 5n, so Channel_36 gives 5180 and Channel_161 gives 5805. An
        /// unlisted channel or width leaves _frequency unchanged.
        /// </summary>
        private void Calculate802_11aFrequency()
        {
            switch (_channelWidth)
            {
                case ChannelWidthType._20MHz:
                    switch (_channelA)
                    {
                        case WiFi_802_11a_Channel.Channel_36:
                            _frequency = 5180;
                            break;
                        case WiFi_802_11a_Channel.Channel_40:
                            _frequency = 5200;
                            break;
                        case WiFi_802_11a_Channel.Channel_44:
                            _frequency = 5220;
                            break;
                        case WiFi_802_11a_Channel.Channel_48:
                            _frequency = 5240;
                            break;
                        case WiFi_802_11a_Channel.Channel_52:
                            _frequency = 5260;
                            break;
                        case WiFi_802_11a_Channel.Channel_56:
                            _frequency = 5280;
                            break;
                        case WiFi_802_11a_Channel.Channel_60:
                            _frequency = 5300;
                            break;
                        case WiFi_802_11a_Channel.Channel_64:
                            _frequency = 5320;
                            break;
                        case WiFi_802_11a_Channel.Channel_100:
                            _frequency = 5500;
                            break;
                        case WiFi_802_11a_Channel.Channel_104:
                            _frequency = 5520;
                            break;
                        case WiFi_802_11a_Channel.Channel_108:
                            _frequency = 5540;
                            break;
                        case WiFi_802_11a_Channel.Channel_112:
                            _frequency = 5560;
                            break;
                        case WiFi_802_11a_Channel.Channel_149:
                            _frequency = 5745;
                            break;
                        case WiFi_802_11a_Channel.Channel_153:
                            _frequency = 5765;
                            break;
                        case WiFi_802_11a_Channel.Channel_157:
                            _frequency = 5785;
                            break;
                        case WiFi_802_11a_Channel.Channel_161:
                            _frequency = 5805;
                            break;
                    }
                    break;
                case ChannelWidthType._40MHz:
                    // Pairs are 36/40, 44/48, 52/56, 60/64, 100/104, 108/112, 149/153 and 157/161,
                    // and each pair returns its midpoint. For example, 44 and 48 give (5220 +
                    // 5240) / 2 = 5230.
                    switch (_channelA)
                    {
                        case WiFi_802_11a_Channel.Channel_36:
                        case WiFi_802_11a_Channel.Channel_40:
                            _frequency = 5190;
                            break;
                        case WiFi_802_11a_Channel.Channel_44:
                        case WiFi_802_11a_Channel.Channel_48:
                            _frequency = 5230;
                            break;
                        case WiFi_802_11a_Channel.Channel_52:
                        case WiFi_802_11a_Channel.Channel_56:
                            _frequency = 5270;
                            break;
                        case WiFi_802_11a_Channel.Channel_60:
                        case WiFi_802_11a_Channel.Channel_64:
                            _frequency = 5310;
                            break;
                        case WiFi_802_11a_Channel.Channel_100:
                        case WiFi_802_11a_Channel.Channel_104:
                            _frequency = 5510;
                            break;
                        case WiFi_802_11a_Channel.Channel_108:
                        case WiFi_802_11a_Channel.Channel_112:
                            _frequency = 5550;
                            break;
                        case WiFi_802_11a_Channel.Channel_149:
                        case WiFi_802_11a_Channel.Channel_153:
                            _frequency = 5755;
                            break;
                        case WiFi_802_11a_Channel.Channel_157:
                        case WiFi_802_11a_Channel.Channel_161:
                            _frequency = 5795;
                            break;
                    }
                    break;
                case ChannelWidthType._80MHz:
                    // Groups of four start at 36, 52, 100 and 149, and every member returns the
                    // group's midpoint. For example, 100 to 112 give (5500 + 5560) / 2 = 5530.
                    switch (_channelA)
                    {
                        case WiFi_802_11a_Channel.Channel_36:
                        case WiFi_802_11a_Channel.Channel_40:
                        case WiFi_802_11a_Channel.Channel_44:
                        case WiFi_802_11a_Channel.Channel_48:
                            _frequency = 5210;
                            break;
                        case WiFi_802_11a_Channel.Channel_52:
                        case WiFi_802_11a_Channel.Channel_56:
                        case WiFi_802_11a_Channel.Channel_60:
                        case WiFi_802_11a_Channel.Channel_64:
                            _frequency = 5290;
                            break;
                        case WiFi_802_11a_Channel.Channel_100:
                        case WiFi_802_11a_Channel.Channel_104:
                        case WiFi_802_11a_Channel.Channel_108:
                        case WiFi_802_11a_Channel.Channel_112:
                            _frequency = 5530;
                            break;
                        case WiFi_802_11a_Channel.Channel_149:
                        case WiFi_802_11a_Channel.Channel_153:
                        case WiFi_802_11a_Channel.Channel_157:
                        case WiFi_802_11a_Channel.Channel_161:
                            _frequency = 5775;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps 2.4 GHz channels 1 to 11 to 2407 + 5n MHz, so Channel_6 gives 2437.
        /// </summary>
        private void Calculate802_11bFrequency()
        {
            switch (_channelBG)
            {
                case WiFi_802_11bg_Channel.Channel_1:
                    _frequency = 2412;
                    break;
                case WiFi_802_11bg_Channel.Channel_2:
                    _frequency = 2417;
                    break;
                case WiFi_802_11bg_Channel.Channel_3:
                    _frequency = 2422;
                    break;
                case WiFi_802_11bg_Channel.Channel_4:
                    _frequency = 2427;
                    break;
                case WiFi_802_11bg_Channel.Channel_5:
                    _frequency = 2432;
                    break;
                case WiFi_802_11bg_Channel.Channel_6:
                    _frequency = 2437;
                    break;
                case WiFi_802_11bg_Channel.Channel_7:
                    _frequency = 2442;
                    break;
                case WiFi_802_11bg_Channel.Channel_8:
                    _frequency = 2447;
                    break;
                case WiFi_802_11bg_Channel.Channel_9:
                    _frequency = 2452;
                    break;
                case WiFi_802_11bg_Channel.Channel_10:
                    _frequency = 2457;
                    break;
                case WiFi_802_11bg_Channel.Channel_11:
                    _frequency = 2462;
                    break;
                // Any channel value outside 1 to 11 leaves _frequency at its previous value.
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses the table by technology: a and ac use the 5 GHz table, which also reads
        /// _channelWidth, while b and bg use the 2.4 GHz table.
        /// </summary>
        private void CalculateFrequency()
        {
            switch (_rfTech)
            {
                case AP_RF_Technology.WiFi_802_11a:
                case AP_RF_Technology.WiFi_802_11ac:
                    Calculate802_11aFrequency();
                    break;
                case AP_RF_Technology.WiFi_802_11b:
                case AP_RF_Technology.WiFi_802_11bg:
                    Calculate802_11bFrequency();
                    break;
                // Wifi_OFF and any other technology keep the last computed frequency.
                default:
                    break;
            }
        }
        #endregion
    }
    #endregion
}
