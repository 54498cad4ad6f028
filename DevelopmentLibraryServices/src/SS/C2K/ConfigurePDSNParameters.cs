/*
 * Holds PDSN packet-data settings for one C2K instance and sends them to a network emulator when
 * Commit runs. Setters only store values and raise dirty flags, and Commit sends just the groups
 * whose flags are set. Each flag is cleared before its value is sent. There are three groups: the
 * VJ compression flag, the PPP inactivity timer, and a packet-call group made of IP service type,
 * Um auth mode and the maximum number of auth requests. On the 8100 B-series platform the timer
 * and packet-call groups go through the E2010 instrument's eAirAccess object, and otherwise
 * through the SR3452 AirAccessAPI handle.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.C2K
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)] 
    public class ConfigurePDSNParameters : BaseConfigurationStep
    {
        #region Enums Declaration & definiitons

        public enum PPPAuthProtocolEnum
        {
            PPPAuthProtocol_None        = 0,
            PPPAuthProtocol_CHAPMD5     = 1,
            PPPAuthProtocol_PAP         = 2,
            PPPAuthProtocol_EAP         = 3,
        }

        public enum UmPPPAuthModeEnum
        {
            UmPPPAuthMode_Disabled      = 0,
            UmPPPAuthMode_Mandatory     = 1,
            UmPPPAuthMode_Optional      = 2,
        }

        public enum IPServiceTypeEnum
        {
            IPServiceType_SimpleIPOnly      = 0,
            IPServiceType_MobileIPOnly      = 1,
            IPServiceType_MobileIPPreferred = 2,
        }

        #endregion

        #region Instance Declaration & definiitons

        /// <summary>
        /// Not serialized, so a deserialized copy has this null until it is assigned again, and
        /// Commit would then fail on C2KRef.DLSRef.
        /// </summary>
        [NonSerialized]
        internal C2K                    C2KRef                                        = null;
        private  IPServiceTypeEnum      m_IPServiceType                                      ;
        private  UmPPPAuthModeEnum      m_AuthMode                                           ;
        /// <summary>
        /// Shared by IPServiceType, UmAuthenticationMode and MaxAuthProtocolRequests, so changing
        /// any one of them resends all three together in a single ConfigurePacketCall.
        /// </summary>
        private  bool                   m_CfgPacketCall_IsDirty                   = default;
        private  double                 m_PPPInactivityTimer                                 ;   
        /// <summary>
        /// Separate from the packet-call flag, so the timer can be sent on its own without
        /// reconfiguring the packet call.
        /// </summary>
        private  bool                   m_PPPInactivityTimer_IsDirty              = default;
        private  int                    m_MaxAuthProtocolRequests                            ; 
        private  bool                   m_VJCompressionHeaderEnable                          ;
        private  bool                   m_VJCompressionHeaderEnable_Isdirty       = default;        
      
        /// <summary>
        /// Property to get/set Configure VJ Compression.
        /// </summary>  
        public bool VJCompressionHeaderEnable
        {
            get => m_VJCompressionHeaderEnable;
            set
            {
                m_VJCompressionHeaderEnable = value;
                // Marks dirty even when the new value equals the old one, so the next Commit sends
                // it again regardless.
                m_VJCompressionHeaderEnable_Isdirty = true;
            }
        }

        /// <summary>
        /// Property to get/set the maximum Authentication Request Attempts.
        /// </summary>
        public int MaxAuthProtocolRequests
        {
            get => m_MaxAuthProtocolRequests;
            set
            {
                m_MaxAuthProtocolRequests = value;
                // Shares the packet-call flag, so the device gets this count together with the
                // current service type and auth mode.
                m_CfgPacketCall_IsDirty     = true;
            }
     
        }

        /// <summary>
        /// Property to get/set the ip service type to either SimpleIP Only or Mobile Ip Only.
        /// </summary>
        public IPServiceTypeEnum IPServiceType
        {
            get =>  m_IPServiceType;
            set
            {
                m_IPServiceType = value;
                m_CfgPacketCall_IsDirty     = true;
            }
        }

        /// <summary>
        /// Property to get/set the Um Authentication Mode
        /// </summary>
        public UmPPPAuthModeEnum UmAuthenticationMode
        {
            get => m_AuthMode;
            set
            {
                m_AuthMode = value;
                m_CfgPacketCall_IsDirty = true;
            }
        }
        
        /// <summary>
        /// Property to get/set PPP Inactivity Data
        /// </summary>
        public double PPPInactivityTimer
        {
            get => m_PPPInactivityTimer;
            set
            {
                m_PPPInactivityTimer = value;
                m_PPPInactivityTimer_IsDirty = true;
            }
        }

        /// <summary>
        /// Runs InitializeVars, which sets the defaults and marks only the packet-call group dirty.
        /// </summary>
        public ConfigurePDSNParameters(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Defaults are one auth request, SimpleIP only, Mandatory auth mode, an 1800 timer and
            // VJ compression off.
            m_MaxAuthProtocolRequests           = 1;

            m_IPServiceType                     = IPServiceTypeEnum.IPServiceType_SimpleIPOnly;
            m_AuthMode                          = UmPPPAuthModeEnum.UmPPPAuthMode_Mandatory;

            m_PPPInactivityTimer                = 1800;

            m_VJCompressionHeaderEnable         = false;

            // Raises only the packet-call flag, so a first Commit sends SimpleIP/Mandatory/1 but
            // leaves the 1800 timer and VJ off unsent until their properties are assigned.
            SetDirtyBits                (true)  ;
        }

        /// <summary>
        /// INTERNAL USE :Method to set the dity bits to caller desired state.
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Touches only the packet-call flag; the VJ and timer flags keep their current state.
            m_CfgPacketCall_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            // Any failure is rethrown by the catch below, so in practice the method either returns
            // DLS_SUCCESS or throws.
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain DLSRef = C2KRef.DLSRef;

                // Fetched and null-checked on every call, even when no flag is dirty, so a missing
                // SR3452 handle makes Commit throw on all platforms.
                object m_objHandle = DLSRef.GetInstrumentHandleFromPlatform (DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                if (m_objHandle == null)
                    throw (new Exception("Could not get valid Instrument Handle "));

                //Configure the VJ Compression header
                if (m_VJCompressionHeaderEnable_Isdirty)
                {
                    // Cleared before the device call, so if that call throws, the value is not
                    // resent on the next Commit unless the property is set again.
                    m_VJCompressionHeaderEnable_Isdirty = false;
                    ((IAAPDSN)((IAAPDSNCollection)((AirAccessAPI)m_objHandle).PDSN)[1]).VJCompressionEnabled = m_VJCompressionHeaderEnable;
                }

                //Configure the PPP inactivity timer
                if (m_PPPInactivityTimer_IsDirty)
                {
                    m_PPPInactivityTimer_IsDirty = false;

                    // B-series sends the timer through the E2010 eAirAccess object, while other
                    // platforms write it to PDSN 1 of the SR3452 handle.
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetPPPInactivityTimerViaEairAccessWrapper();

                    else
                        ((IAAPDSN)((IAAPDSNCollection)((AirAccessAPI)m_objHandle).PDSN)[1]).PPPInactivityTimer 
                            = m_PPPInactivityTimer;
                }

                if (m_CfgPacketCall_IsDirty)
                {
                    m_CfgPacketCall_IsDirty = false;
                    
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)                       
                        SetCfgPacketCallViaEairAccessWrapper();

                    else
                    {
                        // Both protocol lists are fixed: PAP and CHAP-MD5 one way, PAP only both
                        // ways. No property here changes them.
                        AAPPPAuthProtocolEnum[] pAuthProtocolsUniDirectional = { AAPPPAuthProtocolEnum.PPPAuthProtocol_PAP
                        , AAPPPAuthProtocolEnum.PPPAuthProtocol_CHAPMD5 };

                        AAPPPAuthProtocolEnum[] pAuthProtocolsBiDirectional = { AAPPPAuthProtocolEnum.PPPAuthProtocol_PAP };

                        ((IAAPDSN)((IAAPDSNCollection)((AirAccessAPI)m_objHandle).PDSN)[1]).ConfigurePacketCall((AAIPServiceTypeEnum)m_IPServiceType
                                                                                                                , (AAUmPPPAuthModeEnum)m_AuthMode
                                                                                                                , ref pAuthProtocolsUniDirectional
                                                                                                                , ref pAuthProtocolsBiDirectional
                                                                                                                , m_MaxAuthProtocolRequests);
                    }

                }
                // Reached only when every dirty group was sent without an exception.
                retResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Also wraps the null-handle exception thrown above, so callers see a DLSException
                // in every failure case.
                throw new DLSException("Exception in ConfigurePDSNParameters.Commit", e);
            }


            return retResult;
        }

        /// <summary>
        /// Internal Wrapper to access API directly incase of Bseries system
        /// </summary>
        private void SetPPPInactivityTimerViaEairAccessWrapper()
        {
            // The timer is written to CDMA.PDSN[1], while the packet-call settings below go to
            // CoreNetwork.PDSN[1].
            eAirAccessAPI eAAOBJ = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            ((IAAPDSN)eAAOBJ.CDMA.PDSN[1]).PPPInactivityTimer = m_PPPInactivityTimer;
        }

        /// <summary>
        /// Internal Wrapper to access API directly incase of Bseries system
        /// </summary>
        private void SetCfgPacketCallViaEairAccessWrapper()
        {
            // Same fixed protocol lists as the non-B-series path in Commit, so both platforms get
            // identical auth settings.
            AAPPPAuthProtocolEnum[] pAuthProtocolsUniDirectional = { AAPPPAuthProtocolEnum.PPPAuthProtocol_PAP
                        , AAPPPAuthProtocolEnum.PPPAuthProtocol_CHAPMD5 };

            AAPPPAuthProtocolEnum[] pAuthProtocolsBiDirectional = { AAPPPAuthProtocolEnum.PPPAuthProtocol_PAP };

            // Service type and auth mode are cast by integer value, so this depends on the local
            // enum values (0, 1, 2) matching the library enums.
            eAirAccessAPI eAAOBJ = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            ((IAAPDSN)eAAOBJ.CoreNetwork.PDSN[1]).ConfigurePacketCall((AAIPServiceTypeEnum)m_IPServiceType
                                                                                                                    , (AAUmPPPAuthModeEnum)m_AuthMode
                                                                                                                    , ref pAuthProtocolsUniDirectional
                                                                                                                    , ref pAuthProtocolsBiDirectional
                                                                                                                    , m_MaxAuthProtocolRequests);
        }

        /// <summary>
        /// this API call will allow user to Set the PDSN parameters regarding Authentication and others, This will also set the ip service type to either 
        /// SimpleIP Only or Mobile Ip Only.
        /// </summary>
        public DLSResultEnum Commit( IPServiceTypeEnum IPServiceType
                                                        , UmPPPAuthModeEnum UmAuthMode
                                                        , int MaxAuthProtocolRequests )
        {
            //Set the local property to api call parameter values
            this.IPServiceType              = IPServiceType;
            // Assigning through the properties raises the packet-call flag even for unchanged
            // values. Pending VJ or timer changes are also sent by the Commit below.
            UmAuthenticationMode            = UmAuthMode;
            this.MaxAuthProtocolRequests    = MaxAuthProtocolRequests;

            //Call the Commit to set the SR3452 parameters
            return Commit();
        }

    }
}
#endregion
