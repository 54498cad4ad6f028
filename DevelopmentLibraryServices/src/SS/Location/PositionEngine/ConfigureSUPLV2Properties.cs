/*
 * Stores SUPL version 2 settings for the position engine in two groups, each with its own dirty
 * flag. The first group holds general session options: timer, version range, negotiation, and SUPL
 * INIT/START content. The second holds emergency SLP addressing: FQDN, IPv4/IPv6 addresses,
 * address choice and certificate file. Every property setter raises its group's flag, and the
 * multi-argument Commit overwrites both groups at once and raises both flags. Both flags start
 * raised, and they are lowered only through the public SUPLV2ImmedDirtyStat and
 * SUPLV2PEmergDirtyStat setters.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    using System;
    using System.ComponentModel;
using System.Runtime.InteropServices;

    /// <summary>
    /// Class to configure SUPLV2 properties
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSUPLV2Properties : BaseConfigurationStep
    {
        #region "Constants"

        /// <summary>
        /// Default ST6 timer value, applied by InitializeVars; no unit is defined in this class.
        /// </summary>
        private const int Default_ST6Timer = 30;
        /// <summary>
        /// The default supported major-version range is 1 to 2. The setters and Commit accept any
        /// int pair without checking that the minimum does not exceed the maximum.
        /// </summary>
        private const int Default_MinMajorVersion = 1;
        private const int Default_MaxMajorVersion = 2;
        /// <summary>
        /// Loaded into the ESLP fields by InitializeVars; the IPv4 default also seeds
        /// m_ESLP_IPAddress.
        /// </summary>
        private const string Default_ESLP_IPv4Address = "192.168.0.35";
        private const string Default_ESLP_IPv6Address = "0:0:0:0:0:ffff:c0a8:0023";
        private const string Default_ESLP_FQDN = "e-slp.location-lab.example";

        #endregion

        #region "Fields"

        [NonSerialized]
        internal DLSMain DLSRef;

        /// <summary>
        /// Session group: any setter of these fields raises m_SUPLV2Prop_Immed_IsDirty.
        /// </summary>
        private int m_ST6_Timer;
        private int m_MinimumSupportedMajorVersion;
        private int m_MaximumSupportedMajorVersion;
        private bool m_AllowPosMethodNegotiation;
        private bool m_AllowReportingModeNegotiation;
        private bool m_ReattemptSessionwithLowerVersion;
        private bool m_IncludeInitialApproximatePosition;
        private bool m_IncludeSupportedNetworkInformationInSUPLINIT;

        // SUPL V2 Properties
        private bool m_SUPLV2Prop_Immed_IsDirty;

        // ESLP
        private string m_ESLP_FQDN;
        private string m_ESLP_IPAddress;
        private string m_ESLP_IPv4Address;
        private string m_ESLP_IPv6Address;
        /// <summary>
        /// Certificate file path for the emergency SLP, stored as given with no check that the file
        /// exists.
        /// </summary>
        private string m_ESLP_ServerCertificateFile;
        private bool m_Include_ESLP_AddressinSUPLINIT;
        /// <summary>
        /// The address choice selects FQDN or IP address, and the IP address type selects IPv4 or
        /// IPv6.
        /// </summary>
        private ESLPAddressChoiceEnum m_ESLP_AddressChoice;
        private ESLPIPAddressTypesEnum m_ESLP_IPAddressType;
        /// <summary>
        /// Emergency group flag, raised by every ESLP setter and by Commit.
        /// </summary>
        private bool m_SUPLV2Prop_Emerg_IsDirty;

        #endregion

        #region "Constructor"

        public ConfigureSUPLV2Properties(DLSMain instance)
        {
            DLSRef = instance;
            // Defaults are loaded here rather than by field initializers, so both dirty flags are
            // raised from the start.
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Positioning-method and reporting-mode negotiation are on by default. Lower-version
            // retry, approximate position, and network information in SUPL INIT are off.
            m_ST6_Timer = Default_ST6Timer;
            m_AllowPosMethodNegotiation = true;
            m_AllowReportingModeNegotiation = true;
            m_IncludeInitialApproximatePosition = false;
            m_ReattemptSessionwithLowerVersion = false;
            m_IncludeSupportedNetworkInformationInSUPLINIT = false;
            m_MinimumSupportedMajorVersion = Default_MinMajorVersion;
            m_MaximumSupportedMajorVersion = Default_MaxMajorVersion;
            // Raised at construction so the default session settings count as pending.
            m_SUPLV2Prop_Immed_IsDirty = true;
            m_ESLP_FQDN = Default_ESLP_FQDN;
            m_ESLP_IPAddress = Default_ESLP_IPv4Address;
            m_ESLP_IPv4Address = Default_ESLP_IPv4Address;
            m_ESLP_IPv6Address = Default_ESLP_IPv6Address;
            m_ESLP_ServerCertificateFile = @"C:\Program Files\Example Labs\TestDrive ULTS\SERVERCERTIFICATES\eslp_location-lab.cer";
            // Emergency defaults: the SLP address is included in SUPL INIT and given as an IPv4
            // address.
            m_Include_ESLP_AddressinSUPLINIT = true;
            m_ESLP_AddressChoice = ESLPAddressChoiceEnum.IPAddress;
            m_ESLP_IPAddressType = ESLPIPAddressTypesEnum.IPv4;
            m_SUPLV2Prop_Emerg_IsDirty = true;
        }

        #endregion

        #region "Supporting Variables to Keep track of dirty"

        /// <summary>
        /// Hidden from property grids; this public setter is the only way in this class to lower
        /// the session flag.
        /// </summary>
        [Browsable(false)]
        public bool SUPLV2ImmedDirtyStat
        {
            get { return m_SUPLV2Prop_Immed_IsDirty; }
            set { m_SUPLV2Prop_Immed_IsDirty = value; }
        }

        /// <summary>
        /// Does the same for the emergency group. True means an ESLP setter or Commit ran, or
        /// defaults were loaded, since the flag was last lowered.
        /// </summary>
        [Browsable(false)]
        public bool SUPLV2PEmergDirtyStat
        {
            get { return m_SUPLV2Prop_Emerg_IsDirty; }
            set { m_SUPLV2Prop_Emerg_IsDirty = value; }
        }

        #endregion

        #region Properties

        public bool ReattemptSessionwithLowerVersion
        {
            get { return m_ReattemptSessionwithLowerVersion; }

            set
            {
                m_ReattemptSessionwithLowerVersion = value;
                // Session setters raise the flag unconditionally, even when the new value equals
                // the old one.
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }

        public bool AllowReportingModeNegotiation
        {
            get { return m_AllowReportingModeNegotiation; }

            set
            {
                m_AllowReportingModeNegotiation = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }

        public bool AllowPosMethodNegotiation
        {
            get { return m_AllowPosMethodNegotiation; }

            set
            {
                m_AllowPosMethodNegotiation = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }


        public bool IncludeSupportedNetworkInformationInSUPLINIT
        {
            get { return m_IncludeSupportedNetworkInformationInSUPLINIT; }

            set
            {
                m_IncludeSupportedNetworkInformationInSUPLINIT = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }
        
        public bool IncludeInitialApproximatePosition
        {
            get { return m_IncludeInitialApproximatePosition; }

            set
            {
                m_IncludeInitialApproximatePosition = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }
        
        public int ST6_Timer
        {
            get { return m_ST6_Timer; }

            set
            {
                // No range check: a timer of 0 or a negative value is stored as given.
                m_ST6_Timer = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }
        
        public int MaximumSupportedMajorVersion
        {
            get { return m_MaximumSupportedMajorVersion; }

            set
            {
                // Min and max are set independently, so an intermediate state such as minimum 2
                // and maximum 1 is accepted.
                m_MaximumSupportedMajorVersion = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }
        
        public int MinimumSupportedMajorVersion
        {
            get { return m_MinimumSupportedMajorVersion; }

            set
            {
                m_MinimumSupportedMajorVersion = value;
                m_SUPLV2Prop_Immed_IsDirty = true;
            }
        }
        #region ESLP Address

        public string E_SLP_FQDN
        {
            // The @ prefix is C#'s verbatim-identifier marker and leaves the returned value
            // unchanged.
            get { return @m_ESLP_FQDN; }

            set
            {
                m_ESLP_FQDN = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }
        
        public string E_SLP_IPv4Address
        {
            get { return @m_ESLP_IPv4Address; }

            set
            {
                m_ESLP_IPv4Address = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }
        
        public string E_SLP_IPv6Address
        {
            get { return @m_ESLP_IPv6Address; }

            set
            {
                m_ESLP_IPv6Address = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }

        /// <summary>
        /// Choosing FQDN or IP address does not clear the other address fields, so every address
        /// value stays stored.
        /// </summary>
        public ESLPAddressChoiceEnum E_SLP_AddressChoice
        {
            get { return @m_ESLP_AddressChoice; }

            set
            {
                m_ESLP_AddressChoice = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }

        public ESLPIPAddressTypesEnum E_SLPIPAddressType
        {
            get { return @m_ESLP_IPAddressType; }

            set
            {
                m_ESLP_IPAddressType = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }

        public string E_SLP_ServerCertificateFile
        {
            get { return @m_ESLP_ServerCertificateFile; }

            set
            {
                m_ESLP_ServerCertificateFile = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }

        /// <summary>
        /// Controls whether the emergency SLP address goes into SUPL INIT, and belongs to the
        /// emergency group.
        /// </summary>
        public bool Include_E_SLP_AddressinSUPLINIT
        {
            get { return m_Include_ESLP_AddressinSUPLINIT; }

            set
            {
                m_Include_ESLP_AddressinSUPLINIT = value;
                m_SUPLV2Prop_Emerg_IsDirty = true;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Configure the SUPLV2 state for the position engine.
        /// </summary>
        /// <param name="l_ReattemptSessionwithLowerVersion">Allow Reatempt with Lower Version</param>
        /// <param name="l_AllowReportingModeNegotiation">Allow Reporting Mode</param>
        /// <param name="l_AllowPosMethodNegotiation">Allow PosMethod Negotiation</param>
        /// <param name="l_IncludeSupportedNetworkInformationInSUPLINIT">Include Supported Network Information in SUPLINIT </param>
        /// <param name="l_IncludeInitialApproximatePostion">Include Initial Approximate Postion in SUPLSTART</param>
        /// <param name="l_ST6_Timer">ST6 Timer</param>
        /// <param name="l_MinimumSupportedMajorVersion">Minimum Major Version</param>
        /// <param name="l_MaximumSupportedMajorVersion">Maximum Major Version</param>
        /// <param name="l_ESLP_FQDN">ESLP Full Qualified Domain Name</param>
        /// <param name="l_ESLP_IPv4Address">ESLP IPv4 Address</param>
        /// <param name="l_ESLP_IPv6Address">ESLP IPv6 Address</param>
        /// <param name="l_ESLP_ServerCertificateFile">ESLP Server Certificate</param>
        /// <param name="l_Include_ESLP_AddressinSUPLINIT">Include ESLP Address in SUPLINIT</param>
        /// <param name="l_ESLP_AddressChoice">ESLP Address Choice - IPAddress or FQDN</param>
        /// <param name="l_ESLP_IPAddressType">ESLP IP Address Type - IPv4 or IPv6</param>
        /// <returns>Returns DLS_SUCCESS.</returns>
        public DLSResultEnum Commit(bool l_ReattemptSessionwithLowerVersion,
                                bool l_AllowReportingModeNegotiation,
                                bool l_AllowPosMethodNegotiation,
                                bool l_IncludeSupportedNetworkInformationInSUPLINIT,
                                bool l_IncludeInitialApproximatePostion,
                                int l_ST6_Timer,
                                int l_MinimumSupportedMajorVersion,
                                int l_MaximumSupportedMajorVersion,
                                string l_ESLP_FQDN,
                                string l_ESLP_IPv4Address,
                                string l_ESLP_IPv6Address,
                                string l_ESLP_ServerCertificateFile,
                                bool l_Include_ESLP_AddressinSUPLINIT,
                                ESLPAddressChoiceEnum l_ESLP_AddressChoice,
                                ESLPIPAddressTypesEnum l_ESLP_IPAddressType)
        {
            // Writes straight to the fields, bypassing the setters, and raises both flags
            // explicitly below; values are stored with no validation.
            this.m_ST6_Timer = l_ST6_Timer;
            this.m_AllowPosMethodNegotiation = l_AllowPosMethodNegotiation;
            this.m_AllowReportingModeNegotiation = l_AllowReportingModeNegotiation;
            this.m_ReattemptSessionwithLowerVersion = l_ReattemptSessionwithLowerVersion;
            this.m_MinimumSupportedMajorVersion = l_MinimumSupportedMajorVersion;
            this.m_MaximumSupportedMajorVersion = l_MaximumSupportedMajorVersion;
            this.m_IncludeInitialApproximatePosition = l_IncludeInitialApproximatePostion;
            this.m_IncludeSupportedNetworkInformationInSUPLINIT = l_IncludeSupportedNetworkInformationInSUPLINIT;
            // Raised even if every session value is unchanged.
            this.m_SUPLV2Prop_Immed_IsDirty = true;
            // The emergency group is overwritten in full, so a caller changing one ESLP value must
            // pass the current values for the rest, e.g. from the E_SLP_ getters.
            this.m_ESLP_FQDN = l_ESLP_FQDN;
            this.m_ESLP_IPv4Address = l_ESLP_IPv4Address;
            this.m_ESLP_IPv6Address = l_ESLP_IPv6Address;
            this.m_ESLP_IPAddressType = l_ESLP_IPAddressType;
            this.m_ESLP_AddressChoice = l_ESLP_AddressChoice;
            this.m_ESLP_ServerCertificateFile = l_ESLP_ServerCertificateFile;
            this.m_Include_ESLP_AddressinSUPLINIT = l_Include_ESLP_AddressinSUPLINIT;
            this.m_SUPLV2Prop_Emerg_IsDirty = true;

            // Success is returned unconditionally; nothing is sent to an instrument here.
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
