using System;
using System.Runtime.InteropServices;

#region SET Namespaces
using DevelopmentLibraryServices.Instruments;
#endregion 

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureFixedUEIPaddress : BaseConfigurationStep
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized step has no core network and Commit
        /// cannot reach the emulator.
        /// </summary>
        [field: NonSerializedAttribute()]
        internal CoreNetwork coreNetworkRef = null;
        internal PDN PDNRef = null;

        #region SET Configuration Variables
        private string m_ipv4Addr = null;
        private bool m_ipv4Addr_IsDirty = false;

        private string m_ipv6Prefix = null;
        private bool m_ipv6Prefix_IsDirty = false;

        #endregion

        #region SET Configuration properties

        public string IPv4Address
        {
            get {
                return m_ipv4Addr; 
            }
            set {
                    m_ipv4Addr = value;
                    m_ipv4Addr_IsDirty = true;
                }
        }

        public string IPv6Prefix
        {
            get
            {
                return m_ipv6Prefix; 
            }
            set
            { 
                m_ipv6Prefix = value;
                m_ipv6Prefix_IsDirty = true;
            }
        }
        #endregion

        public ConfigureFixedUEIPaddress(CoreNetwork instance, PDN PDNRef)
        {
            coreNetworkRef = instance;
            this.PDNRef = PDNRef;

            //Default initialization
            InitializeVars();
        }
        ~ConfigureFixedUEIPaddress()
        {
        }

        /// <summary>
        /// We need to set and unset dirty bits for various configuration variables. 
        /// This function intends to do it at one place only
        /// </summary>
        /// <param name="DirtyBitState">True/False</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ipv4Addr_IsDirty = DirtyBitState;
            m_ipv6Prefix_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            // PDNRef must be non-null here, since the constructor calls this.
            int defaultPDNIndex = PDNRef.PDNIndex;

            //Add 1 so that default PDN can be indexed as 1,2....
            defaultPDNIndex++;

            m_ipv4Addr = "192.168.9." + defaultPDNIndex.ToString();
            m_ipv6Prefix = "FD10:7F28:26B0:" + defaultPDNIndex.ToString();
            // Defaults stay local; Commit sends nothing until a property is set.
            SetDirtyBits(false);
        }

        /// <summary>
        /// Commits the leftover configuration that were not set explicitly. A similar named overloaded function also exists.
        /// White box testing would include configurations that were either set or left to default values.
        /// With commit function overload, any configuration can manipulated in different step of control flow.
        /// </summary>
        /// <returns>DLSResult</returns>
        public override DLSResultEnum Commit()
        {
            // This lookup and cast sit outside the try, so a missing or differently typed emulator
            // instrument surfaces as a raw exception rather than a DLSException.
            eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_ipv4Addr_IsDirty)
                {
                    // Each flag is cleared before its write, so if the write throws, that value
                    // stays marked clean and a later Commit will not resend it unless the property
                    // is set again.
                    m_ipv4Addr_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].UEIPv4Address", m_ipv4Addr);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].UEIPv4Address = m_ipv4Addr;
                }
                if (m_ipv6Prefix_IsDirty)
                {
                    m_ipv6Prefix_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].UEIPv6Prefix", m_ipv6Prefix);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].UEIPv6Prefix = m_ipv6Prefix;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception expObj)
            {
                throw new DLSException(expObj);
            }

            return result;
        }

        /// <summary>
        /// Use this function in the TCC-calling function for a TC-specific configuration that must be run-time cofigurable
        /// while HopRouter/Any other calls, which sets the common configuration, cannot be modified. In that scnerio, there can be a common-config commit call
        /// and TC-specific commit calls. Depending on the conditions in the calling function, we can create the control flow.  
        /// </summary> 
        /// <returns>DLSResult</returns>
        public DLSResultEnum Commit(string IPv4Address,
                                    string IPv6Prefix)
        {
            // Going through the setters marks both values dirty, so both are always sent, null
            // included.
            this.IPv4Address = IPv4Address;
            this.IPv6Prefix = IPv6Prefix;
            return Commit();
        }
    }
}
