/*
 * Holds the P-CSCF address settings and the emergency-request flag for one PDN. Each setter stores
 * its value locally and raises a matching dirty flag. Commit later pushes only the flagged values
 * to the instrument and clears their flags. Some setters reject values that conflict with the
 * stored address type, so the type should be assigned before the addresses. The constructor runs
 * InitializeVars, which loads defaults and clears every dirty flag, so a fresh object sends
 * nothing until a property is assigned. On the 8100 B-series platform Commit writes to PGW 0's PDN
 * at this object's index; on any other platform it only logs, and any failure is rethrown as a
 * DLSException.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigureIMSAddresses : BaseConfigurationStep
    {
        #region "Private variables"
        /// <summary>
        /// Marked NonSerialized, so serialization does not restore it, yet Commit reads the
        /// platform type and the instrument table through it.
        /// </summary>
        [field: NonSerialized()]internal CoreNetwork coreNetworkRef;
        /// <summary>
        /// Supplies PDNIndex, which selects the PDN slot on the instrument and decides whether
        /// SupportEmergencyRequest may be sent.
        /// </summary>
        internal PDN PDNRef;
    
        /// <summary>
        /// The address and Configured setters check this value when they run, so changing it
        /// afterwards does not revalidate values already stored.
        /// </summary>
        private PCSCFAddressTypeEnum m_AddrType;
            private bool m_AddrType_IsDirty;
    
        /// <summary>
        /// Each address string is paired with one _IsDirty flag below, and Commit sends the string
        /// only while that flag is set.
        /// </summary>
        private string m_PCSCF_ipv4_Addr1;
            private string m_PCSCF_ipv4_Addr2;
            private string m_PCSCF_ipv6_Addr1;
            private string m_PCSCF_ipv6_Addr2;
            private string m_PCSCF_ipv6_Addr3;
            private bool m_PCSCF_ipv4_Addr1_IsDirty;
            private bool m_PCSCF_ipv4_Addr2_IsDirty;
            private bool m_PCSCF_ipv6_Addr1_IsDirty;
            private bool m_PCSCF_ipv6_Addr2_IsDirty;
            private bool m_PCSCF_ipv6_Addr3_IsDirty;

        /// <summary>
        /// Per-address enable flags, sent by Commit just before the matching address string.
        /// </summary>
        private bool m_PCSCF_ipv4_Addr1_Configured;
            private bool m_PCSCF_ipv4_Addr2_Configured;
            private bool m_PCSCF_ipv6_Addr1_Configured;
            private bool m_PCSCF_ipv6_Addr2_Configured;
            private bool m_PCSCF_ipv6_Addr3_Configured;
    
            /// <summary>
            /// Dirty flags for the enable flags, kept apart from the address dirty flags so that
            /// toggling an address on or off does not resend its text.
            /// </summary>
            private bool m_PCSCF_ipv4_Addr1_Configured_IsDirty;
            private bool m_PCSCF_ipv4_Addr2_Configured_IsDirty;
            private bool m_PCSCF_ipv6_Addr1_Configured_IsDirty;
            private bool m_PCSCF_ipv6_Addr2_Configured_IsDirty;
            private bool m_PCSCF_ipv6_Addr3_Configured_IsDirty;
    
            private bool m_SupportEmergencyRequest;
        private bool m_SupportEmergencyRequest_IsDirty;


        #endregion
        #region "Public variables"
    
        /// <summary>
        /// PGW produce p-cscf ipv6 address ,p-cscf ipv4 address or both,default is PCSCFAddressType_IPv6
        /// Note : Valid only at the time of default PDN registration,If default PDN is already configured it can not be reconfigured.
        /// </summary>
        public PCSCFAddressTypeEnum PCSCFAddressType
        {
            get { return m_AddrType; }
            // No validation here; switching the type does not clear or recheck addresses or
            // Configured flags that were set under the previous type.
            set
            {
                m_AddrType = value;
                m_AddrType_IsDirty = true;
            }
        }

        /// <summary>
        /// If IPv6 Address type is not configured
        /// </summary>
        [CategoryAttribute("IPv6")]
        public bool PCSCF_1_IPv6Addr_Configured
        {
            get { return m_PCSCF_ipv6_Addr1_Configured; }
            set
            {
                // Only enabling is blocked, and only when the type is IPv4. Setting false always
                // passes and still marks the flag dirty. Under IPv6 or IPv4v6, true is accepted.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4 && value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                m_PCSCF_ipv6_Addr1_Configured = value;
                m_PCSCF_ipv6_Addr1_Configured_IsDirty = true;
            }
        }
        [CategoryAttribute("IPv6")]
        public bool PCSCF_2_IPv6Addr_Configured
        {
            get { return m_PCSCF_ipv6_Addr2_Configured; }
            set
            {
                // Same rule as PCSCF_1_IPv6Addr_Configured: true is refused only while the type is
                // IPv4.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4 && value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                m_PCSCF_ipv6_Addr2_Configured = value;
                m_PCSCF_ipv6_Addr2_Configured_IsDirty = true;
            }
        }
        [CategoryAttribute("IPv6")]
        public bool PCSCF_3_IPv6Addr_Configured
        {
            get { return m_PCSCF_ipv6_Addr3_Configured; }
            set
            {
                // Same rule as the other IPv6 enable flags.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4 && value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                m_PCSCF_ipv6_Addr3_Configured = value;
                m_PCSCF_ipv6_Addr3_Configured_IsDirty = true;
            }
        }
        [CategoryAttribute("IPv6")]
        public string PCSCF_1_IPv6Addr
        {
            get { return m_PCSCF_ipv6_Addr1; }
            set
            {
                // Unlike the Configured setters, any assignment is refused under IPv4, whatever
                // the value. IPv6 and IPv4v6 both accept it. The string's format is not checked
                // anywhere in this class.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6.");
                }
                m_PCSCF_ipv6_Addr1 = value;
                m_PCSCF_ipv6_Addr1_IsDirty = true;
            }
        }

        [CategoryAttribute("IPv6")]
        public string PCSCF_2_IPv6Addr
        {
            get { return m_PCSCF_ipv6_Addr2; }
            set
            {
                // Same type check as PCSCF_1_IPv6Addr.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6.");
                }
                m_PCSCF_ipv6_Addr2 = value;
                m_PCSCF_ipv6_Addr2_IsDirty = true;
            }
        }

        [CategoryAttribute("IPv6")]
        public string PCSCF_3_IPv6Addr
        {
            get { return m_PCSCF_ipv6_Addr3; }
            set
            {
                // Same type check as PCSCF_1_IPv6Addr.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6.");
                }
                m_PCSCF_ipv6_Addr3 = value;
                m_PCSCF_ipv6_Addr3_IsDirty = true;
            }
        }

        /// <summary>
        ///  If IPv4 Address type is not configured
        /// </summary>
        [CategoryAttribute("IPv4")]
        public bool PCSCF_1_IPv4Addr_Configured
        {
            get { return m_PCSCF_ipv4_Addr1_Configured; }
            set
            {
                // Mirror of the IPv6 enable check: true is refused only while the type is IPv6,
                // and false is always accepted.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6 && value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                m_PCSCF_ipv4_Addr1_Configured = value;
                m_PCSCF_ipv4_Addr1_Configured_IsDirty = true;
            }
        }
        [CategoryAttribute("IPv4")]
        public bool PCSCF_2_IPv4Addr_Configured
        {
            get { return m_PCSCF_ipv4_Addr2_Configured; }
            set
            {
                // Same condition as PCSCF_1_IPv4Addr_Configured.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6 && value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                m_PCSCF_ipv4_Addr2_Configured = value;
                m_PCSCF_ipv4_Addr2_Configured_IsDirty = true;
            }
        }
        [CategoryAttribute("IPv4")]
        public string PCSCF_1_IPv4Addr
        {
            get { return m_PCSCF_ipv4_Addr1; }
            set
            {
                // Refused under IPv6 for any value; IPv4 and IPv4v6 accept it.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6))
                {
                    throw new DLSException("PCSCFAddressType is not IPv4.");
                }
                m_PCSCF_ipv4_Addr1 = value;
                m_PCSCF_ipv4_Addr1_IsDirty = true;
            }
        }

        [CategoryAttribute("IPv4")]
        public string PCSCF_2_IPv4Addr
        {
            get { return m_PCSCF_ipv4_Addr2; }
            set
            {
                // Same type check as PCSCF_1_IPv4Addr.
                if ((m_AddrType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6))
                {
                    throw new DLSException("PCSCFAddressType is not IPv4.");
                }
                m_PCSCF_ipv4_Addr2 = value;
                m_PCSCF_ipv4_Addr2_IsDirty = true;
            }
        }

        /// <summary>
        /// Once PDN 2 connection is established, UE will send "Emergency" APN indicator
        /// If TRUE : Core network will accept RSI and PDN1 establishment request with Emergency APN
        /// If FALSE : Core Net will send AKA Reject as we wont support Emergency service
        /// Default False, PDN id should be >=2.
        /// </summary>
        public bool SupportEmergencyRequest
        {
            get { return m_SupportEmergencyRequest; }
            set
            {
                // The PDN index is not checked here. A value set on PDN index 0 is accepted now
                // and only fails when Commit runs.
                m_SupportEmergencyRequest = value;
                m_SupportEmergencyRequest_IsDirty = true;
            }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// References are stored before InitializeVars, although InitializeVars touches only local
        /// fields.
        /// </summary>
        public ConfigureIMSAddresses(CoreNetwork instance, PDN PDNRef)
        {
            coreNetworkRef = instance;
            this.PDNRef = PDNRef;
            InitializeVars();
        }

        ~ConfigureIMSAddresses()
        {
        }
        #endregion

        #region "Internal Methods"
        /// <summary>
        /// Sets all twelve dirty flags to the same state. Passing true makes the next Commit resend
        /// every value. Passing false drops any pending changes without sending them.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_AddrType_IsDirty = DirtyBitState;

            m_SupportEmergencyRequest_IsDirty = DirtyBitState;

            m_PCSCF_ipv4_Addr1_IsDirty = DirtyBitState;
            m_PCSCF_ipv4_Addr2_IsDirty = DirtyBitState;

            m_PCSCF_ipv6_Addr1_IsDirty = DirtyBitState;
            m_PCSCF_ipv6_Addr2_IsDirty = DirtyBitState;
                m_PCSCF_ipv6_Addr3_IsDirty = DirtyBitState;

            m_PCSCF_ipv4_Addr1_Configured_IsDirty = DirtyBitState;
            m_PCSCF_ipv4_Addr2_Configured_IsDirty = DirtyBitState;

            m_PCSCF_ipv6_Addr1_Configured_IsDirty = DirtyBitState;
            m_PCSCF_ipv6_Addr2_Configured_IsDirty = DirtyBitState;
            m_PCSCF_ipv6_Addr3_Configured_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Defaults are written straight to the fields, bypassing the setters, so no type checks
        /// run and no dirty flags are raised. With the type set to IPv6, only IPv6 address 1 is
        /// marked configured.
        /// </summary>
        protected override void InitializeVars()
        {
            //only ipv6 is configured
            m_AddrType = PCSCFAddressTypeEnum.PCSCFAddressType_IPv6;
            m_PCSCF_ipv4_Addr1 = "192.168.253.4";
            m_PCSCF_ipv4_Addr2 = "192.168.253.5";
            m_PCSCF_ipv6_Addr1 = "FD00:0:20:1:0:0:1:4";
            m_PCSCF_ipv6_Addr2 = "FD00:0:20:1:0:0:1:5";
            m_PCSCF_ipv6_Addr3 = "0::0";

            m_PCSCF_ipv4_Addr1_Configured = false;
            m_PCSCF_ipv4_Addr2_Configured = false;
            m_PCSCF_ipv6_Addr1_Configured = true;
            m_PCSCF_ipv6_Addr2_Configured = false;
            m_PCSCF_ipv6_Addr3_Configured = false;

            m_SupportEmergencyRequest = false;

            // Because every flag ends cleared, a Commit on a new object sends none of these
            // defaults. A property must be assigned, or SetDirtyBits(true) called, before anything
            // is sent.
            SetDirtyBits(false);
        }


        public override DLSResultEnum Commit()
        {
            // The catch block rethrows, so in practice this method either returns DLS_SUCCESS or
            // throws.
            DLSResultEnum functionReturn = DLSResultEnum.DLS_ERROR;
            try
            {
                // Only this platform is programmed from here; every other platform falls through
                // to a log message.
                if (coreNetworkRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccess.API.eAirAccessAPI eAirAccessObj;
                    // A missing instrument entry or a failed cast throws here and is wrapped by
                    // the catch below.
                    eAirAccessObj = ((Instruments.CeAirAccess)(coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;
                    // Each dirty flag is cleared before its write. If the write throws, that value
                    // stays marked clean and a retry will not resend it. Any throw also ends
                    // Commit, so the flags checked after it remain set.
                    if (m_SupportEmergencyRequest_IsDirty )
                    {
                        m_SupportEmergencyRequest_IsDirty = false;
                        // Every trace line records the instrument property path and the value, and
                        // is emitted before the write is attempted.
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].SupportEmergencyRequest", m_SupportEmergencyRequest);
                        //supported only for non-default PDN
                        if (PDNRef.PDNIndex > 0)
                            eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].SupportEmergencyRequest = m_SupportEmergencyRequest;
                        else
                            throw new DLSError("CS8 IT can not support configure SupportEmergencyReques attribute for default PDN(PDN 1)");
                    }
                    // The address type is sent before any address or enable flag, so the
                    // instrument receives the new type ahead of values that depend on it.
                    if (m_AddrType_IsDirty )
                    {
                        m_AddrType_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFAddressType", m_AddrType);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFAddressType = m_AddrType;
                    }
                    // For each address, the enable flag is written before the address string, IPv4
                    // entries first and then IPv6.
                    if (m_PCSCF_ipv4_Addr1_Configured_IsDirty )
                    {
                        m_PCSCF_ipv4_Addr1_Configured_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv4Address_1_Configured", m_PCSCF_ipv4_Addr1_Configured);
                        // As with every write in this branch, the value goes to PGW index 0; no
                        // other gateway is addressed.
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv4Address_1_Configured = m_PCSCF_ipv4_Addr1_Configured;
                    }
                    if (m_PCSCF_ipv4_Addr1_IsDirty )
                    {
                        m_PCSCF_ipv4_Addr1_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv4Address_1", m_PCSCF_ipv4_Addr1);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv4Address_1 = m_PCSCF_ipv4_Addr1;
                    }
                    if (m_PCSCF_ipv4_Addr2_Configured_IsDirty )
                    {
                        m_PCSCF_ipv4_Addr2_Configured_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv4Address_2_Configured", m_PCSCF_ipv4_Addr2_Configured);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv4Address_2_Configured = m_PCSCF_ipv4_Addr2_Configured;
                    }
                    if (m_PCSCF_ipv4_Addr2_IsDirty )
                    {
                        m_PCSCF_ipv4_Addr2_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv4Address_2", m_PCSCF_ipv4_Addr2);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv4Address_2 = m_PCSCF_ipv4_Addr2;
                    }
                    if (m_PCSCF_ipv6_Addr1_Configured_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr1_Configured_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_1_Configured", m_PCSCF_ipv6_Addr1_Configured);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_1_Configured = m_PCSCF_ipv6_Addr1_Configured;
                    }
                    if (m_PCSCF_ipv6_Addr1_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr1_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_1", m_PCSCF_ipv6_Addr1);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_1 = m_PCSCF_ipv6_Addr1;
                    }
                    if (m_PCSCF_ipv6_Addr2_Configured_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr2_Configured_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_2_Configured", m_PCSCF_ipv6_Addr2_Configured);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_2_Configured = m_PCSCF_ipv6_Addr2_Configured;
                    }
                    if (m_PCSCF_ipv6_Addr2_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr2_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_2", m_PCSCF_ipv6_Addr2);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_2 = m_PCSCF_ipv6_Addr2;
                    }
                    // The third address exists only in the IPv6 family, so this block and the next
                    // have no IPv4 counterpart.
                    if (m_PCSCF_ipv6_Addr3_Configured_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr3_Configured_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_3_Configured", m_PCSCF_ipv6_Addr3_Configured);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_3_Configured = m_PCSCF_ipv6_Addr3_Configured;
                    }
                    if (m_PCSCF_ipv6_Addr3_IsDirty )
                    {
                        m_PCSCF_ipv6_Addr3_IsDirty = false;
                        DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].PCSCFIPv6Address_3", m_PCSCF_ipv6_Addr3);
                        eAirAccessObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].PCSCFIPv6Address_3 = m_PCSCF_ipv6_Addr3;
                    }
                }
                else
                {
                    // On other platforms nothing is written and the dirty flags stay set, but the
                    // method still reports success.
                    DLSLogging.Trace("DLSMain.SupportedPlatforms.PLATFORM_C2K_Only commit done from Core Network class only");
                }
                // Reached only if every dirty value above was written without an exception.
                functionReturn = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Wraps every failure, including the DLSError from the emergency check, into a
                // DLSException.
                throw new DLSException(e);
            }
            return functionReturn;
        }
        #endregion

        #region "Enumerations"
        /// <summary>
        /// Numeric values are 1, 2 and 3. IPv4v6 passes both the IPv4 and the IPv6 setter checks,
        /// so only that type lets every address be set.
        /// </summary>
        public enum PCSCFAddressTypeEnum
        {
            PCSCFAddressType_IPv4 = 1,
            PCSCFAddressType_IPv6 = 2,
            PCSCFAddressType_IPv4v6 = 3
        }

        #endregion
    }
}
