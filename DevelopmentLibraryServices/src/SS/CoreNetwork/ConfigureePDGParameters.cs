/*
 * Keeps the IKEv2, EAP and IPsec settings for the ePDG entry at index 0 of the core network and
 * writes them to the E2010 emulator's eAirAccess object. Each setting has a value field and its
 * own dirty flag. Setters store the value and raise the flag, and Commit writes only flagged
 * values, clearing each flag just before its write. The constructor calls InitializeVars, which
 * raises all ten flags and loads defaults, so the first Commit writes every setting. Commit logs
 * and swallows missing method, member or field exceptions, returning DLS_ERROR, and wraps any
 * other failure from the writes in a DLSException.
 */
namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    using System;
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.SS;
    using eAirAccess;
    using eAirAccess.API;
    using Miroria.AirAccessLib30;
    using System.Runtime.InteropServices;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    /// <summary>
    /// eAA.CoreNetwork.ePDG[1]. Parameters
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]

    public class ConfigureePDGParameters : BaseConfigurationStep
    {
        /// <summary>
        /// Ref to CoreNetwork object
        /// </summary>
        [NonSerialized()]
        internal CoreNetwork coreNetworkRef;

        #region IKEv2AuthMethod

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2AuthMethod
        /// </summary>
        private IKEv2AuthMethodEnum m_iKEv2AuthMethod;
        /// <summary>
        /// Dirty bit for m_iKEv2AuthMethod
        /// </summary>
        private bool m_iKEv2AuthMethod_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IKEv2AuthMethod. Optional. 
        /// Default : IKEv2AuthMethod_RsaSignature
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public IKEv2AuthMethodEnum IKEv2AuthMethod
        {
            // Properties : Strings - start
            set
            {
                // There is no comparison with the stored value, so assigning the same value again
                // still raises the flag and Commit writes it again.
                m_iKEv2AuthMethod = value;
                m_iKEv2AuthMethod_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                // Returns the stored value, which is not read back from the instrument and may
                // differ from it until Commit has run.
                return m_iKEv2AuthMethod;
            }
        }

        #endregion IKEv2AuthMethod

        #region IKEv2PresharedKey

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2PresharedKey
        /// </summary>
        private string m_iKEv2PresharedKey;
        /// <summary>
        /// Dirty bit for m_iKEv2PresharedKey
        /// </summary>
        private bool m_iKEv2PresharedKey_IsDirty;

        /// <summary>
        /// IKEv2 pre-shared key. Optional. 
        /// Default : 0
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public String IKEv2PresharedKey
        {
            // Properties : Strings - start
            set
            {
                // Marks the key dirty like the other setters. Commit writes it, and the trace
                // masks the value.
                m_iKEv2PresharedKey = value;
                m_iKEv2PresharedKey_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                // Returns the key unmasked; only the Commit trace hides it.
                return m_iKEv2PresharedKey;
            }
        }

        #endregion IKEv2PresharedKey

        #region IKEv2Integrity

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2Integrity
        /// </summary>
        private IKEv2IntegrityEnum m_iKEv2Integrity;
        /// <summary>
        /// Dirty bit for m_iKEv2Integrity
        /// </summary>
        private bool m_iKEv2Integrity_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IKEv2Integrity. Optional. 
        /// Default : IKEv2Integrity_HMAC96_MD5
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public IKEv2IntegrityEnum IKEv2Integrity
        {
            // Properties : Strings - start
            set
            {
                // Any IKEv2IntegrityEnum value is accepted here, including an integer cast outside
                // the named members; nothing is checked before Commit.
                m_iKEv2Integrity = value;
                m_iKEv2Integrity_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_iKEv2Integrity;
            }
        }

        #endregion IKEv2Integrity

        #region IKEv2Encryption

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2Encryption
        /// </summary>
        private IKEv2EncryptionEnum m_iKEv2Encryption;
        /// <summary>
        /// Dirty bit for m_iKEv2Encryption
        /// </summary>
        private bool m_iKEv2Encryption_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IKEv2Encryption. Optional. 
        /// Default : IKEv2Encryption_NULL
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public IKEv2EncryptionEnum IKEv2Encryption
        {
            // Properties : Strings - start
            set
            {
                // For example, IKEv2Encryption_AES128 stores the value 2, counting from
                // IKEv2Encryption_NULL = 0.
                m_iKEv2Encryption = value;
                m_iKEv2Encryption_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_iKEv2Encryption;
            }
        }

        #endregion IKEv2Encryption

        #region IKEv2DHGroup

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2DHGroup
        /// </summary>
        private IKEv2DHGroupEnum m_iKEv2DHGroup;
        /// <summary>
        /// Dirty bit for m_iKEv2DHGroup
        /// </summary>
        private bool m_iKEv2DHGroup_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IKEv2DHGroup. Optional. 
        /// Default : IKEv2DHGroup_768_bit_MODP
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public IKEv2DHGroupEnum IKEv2DHGroup
        {
            // Properties : Strings - start
            set
            {
                // Example: IKEv2DHGroup_2048_bit_MODP is member 3, after the 768, 1024 and
                // 1536-bit groups at 0 to 2.
                m_iKEv2DHGroup = value;
                m_iKEv2DHGroup_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_iKEv2DHGroup;
            }
        }

        #endregion IKEv2DHGroup

        #region IKEv2PseudoRandomFunction

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IKEv2PseudoRandomFunction
        /// </summary>
        private IKEv2PseudoRandomFunctionEnum m_iKEv2PseudoRandomFunction;
        /// <summary>
        /// Dirty bit for m_iKEv2PseudoRandomFunction
        /// </summary>
        private bool m_iKEv2PseudoRandomFunction_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IKEv2PseudoRandomFunction. Optional. 
        /// Default : IKEv2PseudoRandomFunction_HMAC_MD5
        /// </summary>
        [Category("IKE v2 Phase 1 Setting")]
        public IKEv2PseudoRandomFunctionEnum IKEv2PseudoRandomFunction
        {
            // Properties : Strings - start
            set
            {
                // The flag stays raised through any number of sets, so a single Commit writes only
                // the last value and then clears it.
                m_iKEv2PseudoRandomFunction = value;
                m_iKEv2PseudoRandomFunction_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_iKEv2PseudoRandomFunction;
            }
        }

        #endregion IKEv2PseudoRandomFunction

        #region Aaa Eap Algorithm

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].EAPAlgorithm
        /// </summary>
        private AAAEAPAlgorithm m_aaaEapAlgo;
        /// <summary>
        /// Dirty bit for m_aaaEapAlgo
        /// </summary>
        private bool m_aaaEapAlgo_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].EAPAlgorithm. Optional. 
        /// Default : AAAEAPAlgorithm_AKA
        /// </summary>
        [Category("EAP setting")]
        public AAAEAPAlgorithm AaaEapAlgo
        {
            // Properties : Strings - start
            set
            {
                // AAAEAPAlgorithm has one named member, AAAEAPAlgorithm_AKA = 0, so in normal use
                // this can only restore the default, while still raising the flag.
                m_aaaEapAlgo = value;
                m_aaaEapAlgo_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_aaaEapAlgo;
            }
        }
        
        #endregion Aaa Eap Algorithm

        #region IPSecIntegrity

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IPSecIntegrity
        /// </summary>
        private IPSecIntegrityEnum m_ipSecIntegrity;
        /// <summary>
        /// Dirty bit for m_ipSecIntegrity
        /// </summary>
        private bool m_ipSecIntegrity_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IPSecIntegrity. Optional. 
        /// Default : IPSecIntegrity_HMAC96_MD5
        /// </summary>
        [Category("IPsec Tunnel Definition")]
        public IPSecIntegrityEnum IpSecIntegrity
        {
            // Properties : Strings - start
            set
            {
                // Like every setter here, this touches only its own flag, so a Commit after
                // setting just IpSecIntegrity writes just this one property.
                m_ipSecIntegrity = value;
                m_ipSecIntegrity_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_ipSecIntegrity;
            }
        }

        #endregion IPSecIntegrity

        #region IPSecEncryption

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IPSecEncryption
        /// </summary>
        private IPSecEncryptionEnum m_ipSecEncryption;
        /// <summary>
        /// Dirty bit for m_ipSecEncryption
        /// </summary>
        private bool m_ipSecEncryption_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IPSecEncryption. Optional. 
        /// Default : IPSecEncryption_NULL
        /// </summary>
        [Category("IPsec Tunnel Definition")]
        public IPSecEncryptionEnum IpSecEncryption
        {
            // Properties : Strings - start
            set
            {
                // Example: IPSecEncryption_AES256 stores 4, the last of the five members counting
                // from NULL = 0.
                m_ipSecEncryption = value;
                m_ipSecEncryption_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_ipSecEncryption;
            }
        }

        #endregion IPSecEncryption

        #region IPSecDHGroup

        /// <summary>
        /// Co-responds to eAA.CoreNetwork.ePDG[1].IPSecDHGroup
        /// </summary>
        private IPSecDHGroupEnum m_ipSecDHGroup;
        /// <summary>
        /// Dirty bit for m_ipSecDHGroup
        /// </summary>
        private bool m_ipSecDHGroup_IsDirty;

        /// <summary>
        /// Sets eAA.CoreNetwork.ePDG[1].IPSecDHGroup. Optional. 
        /// Default : IPSecDHGroup_768_bit_MODP
        /// </summary>
        [Category("IPsec Tunnel Definition")]
        public IPSecDHGroupEnum IpSecDHGroup
        {
            // Properties : Strings - start
            set
            {
                // Setting this does not affect the IKEv2 DH group; the two groups have separate
                // fields and flags and are written independently.
                m_ipSecDHGroup = value;
                m_ipSecDHGroup_IsDirty = true;
            }
            // Properties : Strings - end

            get
            {
                return m_ipSecDHGroup;
            }
        }        

        #endregion IPSecDHGroup

        /// <summary>
        /// Starts at 1, not 0: RsaSignature is 1 and PreSharedKeys is 2. So
        /// default(IKEv2AuthMethodEnum) is 0, which names no member, and InitializeVars sets
        /// RsaSignature explicitly.
        /// </summary>
        public enum IKEv2AuthMethodEnum
        {
            IKEv2AuthMethod_RsaSignature=1,
            IKEv2AuthMethod_PreSharedKeys
        }

        /// <summary>
        /// Six members numbered 0 to 5, starting from HMAC96_MD5, which is the value InitializeVars
        /// assigns.
        /// </summary>
        public enum IKEv2IntegrityEnum
        {
            IKEv2Integrity_HMAC96_MD5=0,
            IKEv2Integrity_HMAC96_SHA1,
            IKEv2Integrity_AES_XCBC_MAC96,
            IKEv2Integrity_HMAC_SHA2_256_128,
            IKEv2Integrity_HMAC_SHA2_384_192,
            IKEv2Integrity_HMAC_SHA2_512_256
        }

        public enum IKEv2EncryptionEnum
        {
            /// <summary>
            /// Members 0 to 4; NULL at 0 is both the first member and the value InitializeVars
            /// assigns.
            /// </summary>
            IKEv2Encryption_NULL=0,
            IKEv2Encryption_3DES,
            IKEv2Encryption_AES128,
            IKEv2Encryption_AES192,
            IKEv2Encryption_AES256
        }

        public enum IKEv2DHGroupEnum
        {
            /// <summary>
            /// Eight groups numbered 0 to 7 in increasing size; the 768-bit group at 0 is the
            /// default.
            /// </summary>
            IKEv2DHGroup_768_bit_MODP=0,
            IKEv2DHGroup_1024_bit_MODP,
            IKEv2DHGroup_1536_bit_MODP,
            IKEv2DHGroup_2048_bit_MODP,
            IKEv2DHGroup_3072_bit_MODP,
            IKEv2DHGroup_4096_bit_MODP,
            IKEv2DHGroup_6144_bit_MODP,
            IKEv2DHGroup_8192_bit_MODP
        }

        /// <summary>
        /// No explicit start, so the members take 0 to 5 by the language default, with HMAC_MD5 as
        /// 0.
        /// </summary>
        public enum IKEv2PseudoRandomFunctionEnum
        {
            IKEv2PseudoRandomFunction_HMAC_MD5,
            IKEv2PseudoRandomFunction_HMAC_SHA1,
            IKEv2PseudoRandomFunction_AES128_XCBC,
            IKEv2PseudoRandomFunction_HMAC_SHA2_256,
            IKEv2PseudoRandomFunction_HMAC_SHA2_384,
            IKEv2PseudoRandomFunction_HMAC_SHA2_512,
        }

        /// <summary>
        /// Its only member is 0, and Commit converts it with DLSUtil.NBitEnumToNBitInt before
        /// writing.
        /// </summary>
        public enum AAAEAPAlgorithm
        {
            AAAEAPAlgorithm_AKA = 0
        }

        /// <summary>
        /// Five members, 0 to 4. It has no AES_XCBC_MAC96 entry, so equal names do not share
        /// numbers with the IKEv2 integrity enum: HMAC_SHA2_256_128 is 2 here but 3 there.
        /// </summary>
        public enum IPSecIntegrityEnum
        {
            IPSecIntegrity_HMAC96_MD5=0,
            IPSecIntegrity_HMAC96_SHA1,
            IPSecIntegrity_HMAC_SHA2_256_128,
            IPSecIntegrity_HMAC_SHA2_384_192,
            IPSecIntegrity_HMAC_SHA2_512_256,
        }

        public enum IPSecEncryptionEnum
        {
            IPSecEncryption_NULL=0,
            IPSecEncryption_3DES,
            IPSecEncryption_AES128,
            IPSecEncryption_AES192,
            IPSecEncryption_AES256
        }

        public enum IPSecDHGroupEnum
        {
            /// <summary>
            /// Matches IKEv2DHGroupEnum member for member, so IPSecDHGroup_2048_bit_MODP is also 3.
            /// </summary>
            IPSecDHGroup_768_bit_MODP=0,
            IPSecDHGroup_1024_bit_MODP,
            IPSecDHGroup_1536_bit_MODP,
            IPSecDHGroup_2048_bit_MODP,
            IPSecDHGroup_3072_bit_MODP,
            IPSecDHGroup_4096_bit_MODP,
            IPSecDHGroup_6144_bit_MODP,
            IPSecDHGroup_8192_bit_MODP
        }

        #region Constructor
        /// <summary>
        /// Constructor. DO NOT USE
        /// </summary>
        public ConfigureePDGParameters(CoreNetwork instance)
        {
            // The reference is stored before InitializeVars runs. Commit reaches the instrument
            // through coreNetworkRef.DLSRef, and the field is not serialized, so a deserialized
            // instance lacks it.
            coreNetworkRef = instance;
            InitializeVars();
        }
        #endregion Constructor

        /// <summary>
        /// Sets the dirty bit for the properties of the ePDG parameters
        /// </summary>
        /// <param name="State"></param>
        private void SetDirtyBits(bool State)
        {
            // Covers all ten flags. A new setting needs a flag here as well as a guarded block in
            // Commit, or InitializeVars will not mark it for the first write.
            m_iKEv2AuthMethod_IsDirty = State;
            m_iKEv2PresharedKey_IsDirty = State;
            m_iKEv2Integrity_IsDirty = State;
            m_iKEv2Encryption_IsDirty = State;
            m_iKEv2DHGroup_IsDirty = State;
            m_iKEv2PseudoRandomFunction_IsDirty = State;
            m_aaaEapAlgo_IsDirty = State;
            m_ipSecIntegrity_IsDirty = State;
            m_ipSecEncryption_IsDirty = State;
            // A flag set to false makes Commit skip that setting even if its stored value differs
            // from the instrument's.
            m_ipSecDHGroup_IsDirty = State;
        }

        /// <summary>
        /// Initializes the Parameters to default values
        /// </summary>
        protected override void InitializeVars()
        {
            // The defaults below go straight into the fields, not through the setters, so this
            // call is what marks them for the first Commit; the order of the two steps does not
            // matter.
            SetDirtyBits(true);
            this.m_iKEv2AuthMethod = IKEv2AuthMethodEnum.IKEv2AuthMethod_RsaSignature;
            // The default key is the one-character string "0", matching the documented default of
            // 0.
            this.m_iKEv2PresharedKey = "0";
            this.m_iKEv2Integrity = IKEv2IntegrityEnum.IKEv2Integrity_HMAC96_MD5;
            this.m_iKEv2Encryption = IKEv2EncryptionEnum.IKEv2Encryption_NULL;
            this.m_iKEv2DHGroup = IKEv2DHGroupEnum.IKEv2DHGroup_768_bit_MODP;
            this.m_iKEv2PseudoRandomFunction = IKEv2PseudoRandomFunctionEnum.IKEv2PseudoRandomFunction_HMAC_MD5;
            this.m_aaaEapAlgo = AAAEAPAlgorithm.AAAEAPAlgorithm_AKA;
            this.m_ipSecIntegrity = IPSecIntegrityEnum.IPSecIntegrity_HMAC96_MD5;
            this.m_ipSecEncryption = IPSecEncryptionEnum.IPSecEncryption_NULL;
            this.m_ipSecDHGroup = IPSecDHGroupEnum.IPSecDHGroup_768_bit_MODP;            
        }

        /// <summary>
        /// Transports all configuration data to the instrument
        /// </summary>
        /// <returns>Success / Failure</returns>
        public override DLSResultEnum Commit()
        {
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter ConfigurePDGParameter");

            // Fetched before the try block, so a failure in this lookup or in the cast to
            // CeAirAccess escapes unwrapped rather than becoming a DLSException.
            eAirAccessAPI eAAObject = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            
            DLSResultEnum res = DLSResultEnum.DLS_ERROR;
            // Writes run in a fixed order: IKEv2 settings first, then EAP, then IPsec. The order
            // matters only when a write throws, since it decides which later settings are left
            // pending.
            try
            {
                // Each block clears its flag before writing. If a write throws, that setting's
                // flag is already cleared while the later ones keep theirs, so the next Commit
                // resends only the settings after the failing one.
                if (m_iKEv2AuthMethod_IsDirty)
                {
                    m_iKEv2AuthMethod_IsDirty = false;
                    // The trace label names ePDG[0], the same index the assignment uses.
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IKEv2AuthMethod=", m_iKEv2AuthMethod);
                    eAAObject.CoreNetwork.ePDG[0].IKEv2AuthMethod = m_iKEv2AuthMethod;
                }

                if (m_iKEv2PresharedKey_IsDirty)
                {
                    m_iKEv2PresharedKey_IsDirty = false;
                    // The trace shows eight asterisks in place of the key, whatever its length;
                    // the real value is still written on the next line.
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].Ikev2PresharedKey=", "********");
                    eAAObject.CoreNetwork.ePDG[0].IKEv2PresharedKey = m_iKEv2PresharedKey;
                }

                if (m_iKEv2Integrity_IsDirty)
                {
                    // This and the following blocks repeat the same pattern: clear the flag, trace
                    // the value, then write it.
                    m_iKEv2Integrity_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IKEv2Integrity=", m_iKEv2Integrity);
                    eAAObject.CoreNetwork.ePDG[0].IKEv2Integrity = m_iKEv2Integrity;
                }

                if (m_iKEv2Encryption_IsDirty)
                {
                    m_iKEv2Encryption_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IKEv2Encryption=", m_iKEv2Encryption);
                    eAAObject.CoreNetwork.ePDG[0].IKEv2Encryption = m_iKEv2Encryption;
                }

                if (m_iKEv2DHGroup_IsDirty)
                {
                    m_iKEv2DHGroup_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IKEv2DHGroup=", m_iKEv2DHGroup);
                    eAAObject.CoreNetwork.ePDG[0].IKEv2DHGroup = m_iKEv2DHGroup;
                }

                if (m_iKEv2PseudoRandomFunction_IsDirty)
                {
                    m_iKEv2PseudoRandomFunction_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IKEv2PseudoRandomFunction=", m_iKEv2PseudoRandomFunction);
                    eAAObject.CoreNetwork.ePDG[0].IKEv2PseudoRandomFunction = m_iKEv2PseudoRandomFunction;
                }

                if (m_aaaEapAlgo_IsDirty)
                {
                    m_aaaEapAlgo_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].AaaEapAlgo=", m_aaaEapAlgo);
                    // Unlike the other settings, the EAP algorithm is passed through
                    // DLSUtil.NBitEnumToNBitInt instead of being assigned as the enum.
                    eAAObject.CoreNetwork.ePDG[0].EAPAlgorithm = DLSUtil.NBitEnumToNBitInt(m_aaaEapAlgo);
                }

                if (m_ipSecIntegrity_IsDirty)
                {
                    m_ipSecIntegrity_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IPSecIntegrity=", m_ipSecIntegrity);
                    eAAObject.CoreNetwork.ePDG[0].IPSecIntegrity = m_ipSecIntegrity;
                }

                if (m_ipSecEncryption_IsDirty)
                {
                    m_ipSecEncryption_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IPSecEncryption=", m_ipSecEncryption);
                    eAAObject.CoreNetwork.ePDG[0].IPSecEncryption = m_ipSecEncryption;
                }

                if (m_ipSecDHGroup_IsDirty)
                {
                    m_ipSecDHGroup_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.ePDG[0].IPSecDHGroup=", m_ipSecDHGroup);
                    eAAObject.CoreNetwork.ePDG[0].IPSecDHGroup = m_ipSecDHGroup;
                }     

                // Reached only when every flagged write has completed without an exception.
                res = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {

                // Missing method, member or field exceptions are only logged, not rethrown. res
                // stays DLS_ERROR, and the writes after the failing one wait for the next Commit.
                if((ex is MissingMethodException)||(ex is MissingMemberException)||(ex is MissingFieldException))
                {
                    DLSLogging.Trace("API not supported in this CS8IT version, ignoring exception");
                }
                else
                {
                    // Any other exception from the writes is wrapped in a DLSException, and the
                    // flags of the settings not yet written stay raised.
                    throw new DLSException(ex);
                }

            }

            // DLS_SUCCESS after all flagged writes; DLS_ERROR only when a missing-member exception
            // was swallowed.
            return res;
        }
    }



}
