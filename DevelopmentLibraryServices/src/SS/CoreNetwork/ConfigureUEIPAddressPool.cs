/*
 * Holds the start and end of the UE IPv4 address range and of the UE IPv6 prefix range, and sends
 * them to the first PGW of the network emulator. Each setter stores its value and raises one of
 * two dirty flags, one per address family. Commit sends only the pairs whose flag is raised, then
 * lowers that flag. Commit reads the platform type and instrument table through the CoreNetwork
 * given to the constructor.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureUEIPAddressPool : BaseConfigurationStep
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized object has no reference until one is
        /// assigned, and Commit dereferences it.
        /// </summary>
        [NonSerialized()]
        internal CoreNetwork coreNetworkRef;

        #region Variable declarations

        private string m_ipv4AddrStart;
        private string m_ipv4AddrEnd;
        /// <summary>
        /// One flag covers both ends of the IPv4 range, so changing either end sends the start and
        /// end together.
        /// </summary>
        private bool m_ipv4AddrStart_IsDirty;

        private string m_ipv6PrefixStart;
        private string m_ipv6PrefixEnd;
        /// <summary>
        /// Covers both IPv6 prefixes in the same way.
        /// </summary>
        private bool m_ipv6PrefixStart_IsDirty;
        #endregion

        #region Public properties

        public string IPv4AddressStart
        {
            get 
            { 
                return m_ipv4AddrStart; 
            }
            set 
            { 
                m_ipv4AddrStart = value;
                m_ipv4AddrStart_IsDirty = true;
            }
        }

        public string IPv4AddressEnd
        {
            get 
            { 
                return m_ipv4AddrEnd; 
            }
            set 
            { 
                m_ipv4AddrEnd = value; 
                // Raises the flag shared with the start, so the whole IPv4 range goes out on the
                // next Commit.
                m_ipv4AddrStart_IsDirty = true; 
            }
        }

        public string IPv6PrefixStart
        {
            get 
            { 
                return m_ipv6PrefixStart; 
            }
            set 
            { 
                m_ipv6PrefixStart = value; 
                m_ipv6PrefixStart_IsDirty = true;
            }
        }

        public string IPv6PrefixEnd
        {
            get 
            { 
                return m_ipv6PrefixEnd; 
            }
            set 
            { 
                m_ipv6PrefixEnd = value; 
                // Raises the flag shared with IPv6PrefixStart, so both prefixes are resent.
                m_ipv6PrefixStart_IsDirty = true; 
            }

        }
        #endregion

        public ConfigureUEIPAddressPool(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The defaults bypass the setters, so both flags stay false and Commit sends nothing
            // until a property is assigned.
            m_ipv4AddrStart = "192.168.9.1";
            m_ipv4AddrEnd = "192.168.9.253";
            m_ipv6PrefixStart = "FD00:0:0:1";
            m_ipv6PrefixEnd = "FD00:0:0:A";
        }


        public override DLSResultEnum Commit()
        {
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            try
            {
                
                // The pool is sent from here only on this platform. On any other platform Commit
                // just logs and still returns success.
                if(coreNetworkRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccessAPI z3 = ((Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (m_ipv4AddrStart_IsDirty)
                    {
                        DLSLogging.Trace("eAA.CoreNetwork.PGW[0].ConfigureUEIPv4Address", m_ipv4AddrStart, m_ipv4AddrEnd);
                        z3.CoreNetwork.PGW[0].ConfigureUEIPv4Address(m_ipv4AddrStart, m_ipv4AddrEnd);
                        // The flag is cleared only after the call returns. If the call throws, the
                        // flag stays raised and the next Commit resends the range.
                        m_ipv4AddrStart_IsDirty = false;
                    }

                    if (m_ipv6PrefixStart_IsDirty)
                    {
                        DLSLogging.Trace("eAAObject.CoreNetwork.PGW[0].ConfigureUEIPv6Prefix", m_ipv6PrefixStart, m_ipv6PrefixEnd);
                        z3.CoreNetwork.PGW[0].ConfigureUEIPv6Prefix(m_ipv6PrefixStart, m_ipv6PrefixEnd);
                        m_ipv6PrefixStart_IsDirty = false;
                    }
                   
                }
                else
                {
                    DLSLogging.Trace("DLSMain.SupportedPlatforms.PLATFORM_C2K_Only commit done from Core Network class only");
                }

                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Any failure, including the instrument lookup and cast, reaches the caller as a
                // DLSException, so a normal return always carries DLS_SUCCESS.
                throw new DLSException(e);
            }

            return ret;
        }

        public DLSResultEnum Commit(string IPv4AddressStart, string IPv4AddressEnd, string IPv6PrefixStart, string IPv6PrefixEnd)
        {
            // Assigning through the setters raises both flags, so both ranges are sent even when
            // the values are unchanged.
            this.IPv4AddressStart = IPv4AddressStart;
            this.IPv4AddressEnd = IPv4AddressEnd;
            this.IPv6PrefixStart = IPv6PrefixStart;
            this.IPv6PrefixEnd = IPv6PrefixEnd;
            return Commit();
        }
    };
}
