/*
 * Builds the LTE NAS steps and exposes them as one object. InitializeVars constructs each
 * configuration and initiate step plus the decode query step, builds the signalling queue logger
 * from the owning LTE instance, and then points the legacy properties at those same objects. Every
 * step property has only a getter, so a caller can change a step's settings but can only get new
 * step objects by running InitializeVars again. The decode query step reads the signalling queue
 * back through this object's LogNASSignalingQueue property each time it runs. Commit hands off to
 * the base step and turns a MissingMethodException into success.
 */
namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using DevelopmentLibraryServices;



    using DevelopmentLibraryServices.SS.LTE.NAS;
    /// <summary>
    /// Groups the LTE NAS configuration steps behind one object. Each step is created with this
    /// instance as its owner, so the steps are rebuilt whenever InitializeVars runs.
    /// </summary>
    [Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)] 
    public class NAS : BaseConfigurationStep
    {
        /// <summary>
        /// Holds the same object as m_CfgSecParams. It is only reachable through the hidden
        /// Security property.
        /// </summary>
        private Security       m_Security;

        private ConfigureDetach                 m_CfgDetach;

        /// <summary>
        /// This field is assigned only in InitializeVars, where the detach step is created inside
        /// the compatibility region. The same holds for every step field here.
        /// </summary>
        public ConfigureDetach        ConfigureDetach
        {
            get { return m_CfgDetach; }
        }

        private ConfigureICMPv6UnsolicitedRouterAdv     m_CfgIcmp;
        public ConfigureICMPv6UnsolicitedRouterAdv ConfigureICMPv6UnsolicitedRouterAdv
        {
            get { return m_CfgIcmp; }
        }

        private ConfigurePaging  m_ConfigPaging;
        public ConfigurePaging ConfigurePaging
        {
            get { return m_ConfigPaging; }
        }

        private ConfigureNASMessageInResultQ  m_ConfigNASMsgInResQ;
        public ConfigureNASMessageInResultQ ConfigureNASMessageInResultQ
        {
            get { return m_ConfigNASMsgInResQ; }
        }

        private ConfigurePagingForSIBChanged  m_ConfigPagingForSIBChanged;
        public ConfigurePagingForSIBChanged ConfigurePagingForSIBChanged
        {
            get { return m_ConfigPagingForSIBChanged; }
        }

        private ConfigureAdditionalPDNConnResponse m_CfgAddPDNRsp;
        public ConfigureAdditionalPDNConnResponse ConfigureAdditionalPDNConnResponse
        {
            get { return m_CfgAddPDNRsp; }
        }

        private ConfigureAttachRequestResponse m_CfgAttachReqRsp;
        public ConfigureAttachRequestResponse ConfigureAttachRequestResponse
        {
            get { return m_CfgAttachReqRsp; }
        }

        private ConfigureAuthenticationRequest m_CfgAuthReq;
        public ConfigureAuthenticationRequest ConfigureAuthenticationRequest
        {
            get { return m_CfgAuthReq; }
        }

        private ConfigureAuthenticationResponse m_CfgAuthRsp;
        public ConfigureAuthenticationResponse ConfigureAuthenticationResponse
        {
            get { return m_CfgAuthRsp; }
        }

        private ConfigureIPv6RouterSolicitationResponse m_CfgIPv6RSRsp;
        public ConfigureIPv6RouterSolicitationResponse ConfigureIPv6RouterSolicitationResponse
        {
            get { return m_CfgIPv6RSRsp; }
        }

        private ConfigureServiceRequestResponse m_CfgSvcReqRsp;
        public ConfigureServiceRequestResponse ConfigureServiceRequestResponse
        {
            get { return m_CfgSvcReqRsp; }
        }

        private ConfigureAuthenticationParameters m_CfgAuthParams;
        public ConfigureAuthenticationParameters ConfigureAuthenticationParameters
        {
            get { return m_CfgAuthParams; }
        }

        private ConfigureHSSParameters m_CfgHSSParams;
        public ConfigureHSSParameters ConfigureHSSParameters
        {
            get { return m_CfgHSSParams; }
        }

        private ConfigureMMEIdentifiers m_CfgMME;
        public ConfigureMMEIdentifiers ConfigureMMEIdentifiers
        {
            get { return m_CfgMME; }
        }

        private ConfigureSecurityParameters m_CfgSecParams;
        public ConfigureSecurityParameters ConfigureSecurityParameters
        {
            get { return m_CfgSecParams; }
        }

        private ConfigureSecurityModeCommand m_CfgSecModeCmd;
        public ConfigureSecurityModeCommand ConfigureSecurityModeCommand
        {
            get { return m_CfgSecModeCmd; }
        }

        private ConfigureSMSMessageoverSGs m_CfgSMSMessageOverSGs;
        public ConfigureSMSMessageoverSGs ConfigureSMSMessageoverSGs
        {
            get { return m_CfgSMSMessageOverSGs; }
        }

        /// <summary>
        /// GetNASMessageDecodeDetails reads this property through its NASRef on every Query. A
        /// decode step therefore searches whichever queue this NAS holds at that moment, even after
        /// InitializeVars has replaced the queue.
        /// </summary>
        private LogNASSignalingQueue m_LogNasQueue;
        public LogNASSignalingQueue LogNASSignalingQueue
        {
            get { return m_LogNasQueue; }
        }

        private ConfigureTrackingAreaUpdateRequestResponse m_CfgTAUReq;    
        /// <summary>
        /// The property name drops the Response suffix of its type, so scripts must use
        /// ConfigureTrackingAreaUpdateRequest here. The same holds for
        /// ConfigureExtendedServiceRequest below.
        /// </summary>
        public ConfigureTrackingAreaUpdateRequestResponse ConfigureTrackingAreaUpdateRequest
        {
            get { return m_CfgTAUReq; }
        }

        private ConfigureExtendedServiceRequestResponse m_CfgExtServReq;
        public ConfigureExtendedServiceRequestResponse ConfigureExtendedServiceRequest
        {
            get { return m_CfgExtServReq; }
        }

        private InitiateSMSMessageOverSGs m_InitSMSOverSGs;
        public InitiateSMSMessageOverSGs InitiateSMSMessageOverSGs
        {
            get
            { 
              return m_InitSMSOverSGs;
            }
        }

        private ConfigureEmergencyAttachRequestResponse m_ConfigureEmgAttachRequestResponse;
        public ConfigureEmergencyAttachRequestResponse ConfigureEmergencyAttachRequestResponse
        {
            get { return m_ConfigureEmgAttachRequestResponse; }
        }

        private GetNASMessageDecodeDetails m_GetNASMsgDecodeDetails;
        /// <summary>
        /// Each rebuild of this NAS gives a fresh decode step whose own InitializeVars has reset
        /// the subscriber, ASN path, search field, occurrence, search type and criterion to their
        /// defaults. Queries set up on the earlier step object must be configured again on the new
        /// one.
        /// </summary>
        public GetNASMessageDecodeDetails GetNASMessageDecodeDetails
        {
          get
          {
            return m_GetNASMsgDecodeDetails;
          }
        }

        private InitiateTestModeProcedureEnable m_InitiateTestModeProcedureEnable;
        public InitiateTestModeProcedureEnable InitiateTestModeProcedureEnable
        {
          get
          {
            return m_InitiateTestModeProcedureEnable;
          }
        }

        private InitiateSendDLNASUETestModeMsg m_InitiateSendDLNASUETestModeMsg;
        public InitiateSendDLNASUETestModeMsg InitiateSendDLNASUETestModeMsg
        {
          get
          {
            return m_InitiateSendDLNASUETestModeMsg;
          }
        }

        private ConfigureEPSNetworkFeatureEnabled m_ConfigureEPSNetworkFeatureEnabled;
        public ConfigureEPSNetworkFeatureEnabled ConfigureEPSNetworkFeatureEnabled
        {
            get
            {
                return m_ConfigureEPSNetworkFeatureEnabled;
            }
        }

        private ConfigureEPSNetworkFeaturePerTACEnabled m_ConfigureEPSNetworkFeaturePerTACEnabled;
        public ConfigureEPSNetworkFeaturePerTACEnabled ConfigureEPSNetworkFeaturePerTACEnabled
        {
            get
            {
                return m_ConfigureEPSNetworkFeaturePerTACEnabled;
            }
        }

        private ConfigurePDNConnectivityRejectPerAPN m_ConfigurePDNConnectivityRejectPerAPN;
        public ConfigurePDNConnectivityRejectPerAPN ConfigurePDNConnectivityRejectPerAPN
        {
            get
            {
                return m_ConfigurePDNConnectivityRejectPerAPN;
            }
        }

         /// <summary>
         /// Created near the end of the compatibility region as a new object and not an alias, so
         /// no legacy name reaches it.
         /// </summary>
         private ConfigureT3396Timer m_ConfigureT3396Timer;
        public ConfigureT3396Timer ConfigureT3396Timer
        {
          get
          {
            return m_ConfigureT3396Timer;
          }
        }

         private GetTrackingAreaUpdateRequestDetails m_GetTrackingAreaUpdateRequestDetails;
        public GetTrackingAreaUpdateRequestDetails GetTrackingAreaUpdateRequestDetails
        {
          get
          {
            return m_GetTrackingAreaUpdateRequestDetails;
          }
        }
        
       
     
        #region Backword Compatibility

        /// <summary>
        /// Old name kept for existing scripts. It returns the same object as
        /// ConfigureSecurityParameters. The attributes hide it from XML and data-contract
        /// serialization, COM and IntelliSense, so the shared object is not written or shown twice.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public Security Security
        {
            get { return m_Security; }
        }

        /// <summary>
        /// Same object as m_CfgAttachReqRsp, so a change made through CustomizeAttachRequest also
        /// shows under ConfigureAttachRequestResponse.
        /// </summary>
        private CustomizeAttachRequest m_RejectUEAttach;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeAttachRequest CustomizeAttachRequest
        {
            get { return m_RejectUEAttach; }
        }

        /// <summary>
        /// Set from m_CfgAuthRsp in the same InitializeVars run, so this legacy name and
        /// ConfigureAuthenticationResponse reach one step.
        /// </summary>
        private CustomizeAuthenticationResponse m_RejectUEAuth;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeAuthenticationResponse CustomizeAuthenticationResponse
        {
            get { return m_RejectUEAuth; }
        }

        /// <summary>
        /// Points at the ConfigureAdditionalPDNConnResponse step, whatever the reject-style field
        /// name suggests.
        /// </summary>
        private CustomizeAdditionalPDNConnectivity m_RejectPDNConn;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeAdditionalPDNConnectivity CustomizeAdditionalPDNConnectivity
        {
            get { return m_RejectPDNConn; }
        }

        /// <summary>
        /// The long-named legacy property and ConfigureICMPv6UnsolicitedRouterAdv return one
        /// object. Only the short name is visible to COM and to XML and data-contract
        /// serialization.
        /// </summary>
        private ConfigureICMPv6UnsolicitedRouterAdvertisement m_ConfigureICMPv6;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public ConfigureICMPv6UnsolicitedRouterAdvertisement ConfigureICMPv6UnsolicitedRouterAdvertisement
        {
            get { return m_ConfigureICMPv6; }
        }

        /// <summary>
        /// Refers to the ConfigureIPv6RouterSolicitationResponse step, so edits here show under
        /// that property too.
        /// </summary>
        private CustomizeIPv6RouterSolicitation m_IPv6RouterSolicit;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeIPv6RouterSolicitation CustomizeIPv6RouterSolicitation
        {
            get { return m_IPv6RouterSolicit; }
        }

        /// <summary>
        /// EnableAuthentication reaches ConfigureAuthenticationParameters, so a setting changed
        /// through this old name also shows under the new one.
        /// </summary>
        private EnableAuthentication m_EnableAuth;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public EnableAuthentication EnableAuthentication
        {
            get { return m_EnableAuth; }
        }

        /// <summary>
        /// Set from the HSS parameters step, so HSSParameters and ConfigureHSSParameters are one
        /// object.
        /// </summary>
        private HSSParameters m_HSS;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public HSSParameters HSSParameters
        {
            get { return m_HSS; }
        }

        /// <summary>
        /// This alias comes from the security mode command step, not from
        /// ConfigureSecurityParameters, which is what the hidden Security property returns instead.
        /// Changes made through UESecurityCapability therefore land in
        /// ConfigureSecurityModeCommand.
        /// </summary>
        private UESecurityCapability m_UESecurityCap;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public UESecurityCapability UESecurityCapability
        {
            get { return m_UESecurityCap; }
        }

        /// <summary>
        /// Shares its object with ConfigureServiceRequestResponse.
        /// </summary>
        private CustomizeServiceRequest m_ServiceRequest;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeServiceRequest CustomizeServiceRequest
        {
            get { return m_ServiceRequest; }
        }
        
        /// <summary>
        /// Shares its object with ConfigureAuthenticationRequest.
        /// </summary>
        private CustomizeAuthenticationRequest m_AuthRequest;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public CustomizeAuthenticationRequest CustomizeAuthenticationRequest
        {
            get { return m_AuthRequest; }
        }

        /// <summary>
        /// Shares its object with ConfigureMMEIdentifiers.
        /// </summary>
        private MMEIdentifiers m_MMEIdentifiers;
        [XmlIgnore()]
        [EditorBrowsable( EditorBrowsableState.Never)]
        [ComVisible(false)]
        [IgnoreDataMember()]
        public MMEIdentifiers MMEIdentifiers
        {
            get { return m_MMEIdentifiers; }
        }

        #endregion        

        /// <summary>
        /// Not serialized, so after deserialization it stays null until a constructor sets it.
        /// InitializeVars depends on it.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef = null;

        /// <summary>
        /// The owning LTE instance must not be null, because InitializeVars reads LTERef.DLSRef.
        /// </summary>
        public NAS(LTE instance)
		{
            // This must be assigned before InitializeVars, which dereferences LTERef when it
            // builds the NAS queue logger.
            LTERef = instance;            
			InitializeVars();
		}

        /// <summary>
        /// Builds every step with this NAS as owner, then points the legacy fields at the same
        /// objects. Running it again replaces all of them, and references held by callers then go
        /// stale.
        /// </summary>
        protected override void InitializeVars()
		{
            // The steps are built before the compatibility region because the alias assignments
            // there copy these fields. An alias moved above its source would capture null on the
            // first run, or the replaced object on a later run, and the two names would then drift
            // apart.
            m_CfgIcmp         = new ConfigureICMPv6UnsolicitedRouterAdv(this);
            m_CfgAddPDNRsp    = new ConfigureAdditionalPDNConnResponse(this);
            m_CfgAttachReqRsp = new ConfigureAttachRequestResponse(this);
            m_CfgAuthReq      = new ConfigureAuthenticationRequest(this);
            m_CfgAuthRsp      = new ConfigureAuthenticationResponse(this);
            m_CfgIPv6RSRsp    = new ConfigureIPv6RouterSolicitationResponse(this);
            m_CfgSvcReqRsp    = new ConfigureServiceRequestResponse(this);
            m_CfgAuthParams   = new ConfigureAuthenticationParameters(this);
            m_CfgHSSParams    = new ConfigureHSSParameters(this);
            m_CfgMME          = new ConfigureMMEIdentifiers(this);
            m_CfgSecParams    = new ConfigureSecurityParameters(this);
            m_CfgSecModeCmd   = new ConfigureSecurityModeCommand(this);
            // Unlike the other steps, this one is built from the LTE instance's DLSRef and not
            // from this NAS.
            m_LogNasQueue     = new LogNASSignalingQueue(LTERef.DLSRef);
            m_CfgTAUReq = new ConfigureTrackingAreaUpdateRequestResponse(this);
            m_CfgExtServReq = new ConfigureExtendedServiceRequestResponse(this);
            m_InitSMSOverSGs  = new InitiateSMSMessageOverSGs(this);      
            m_ConfigureEmgAttachRequestResponse = new ConfigureEmergencyAttachRequestResponse(this);
            // Its constructor only stores this NAS and resets its own search fields. It reaches
            // the queue through LogNASSignalingQueue only at query time, so its position relative
            // to m_LogNasQueue in this method does not matter.
            m_GetNASMsgDecodeDetails = new GetNASMessageDecodeDetails(this);

            m_InitiateTestModeProcedureEnable = new InitiateTestModeProcedureEnable(this);

            m_InitiateSendDLNASUETestModeMsg = new InitiateSendDLNASUETestModeMsg(this);
            
            m_CfgSMSMessageOverSGs = new ConfigureSMSMessageoverSGs(this);            
            m_ConfigureEPSNetworkFeatureEnabled = new ConfigureEPSNetworkFeatureEnabled(this);
            m_ConfigureEPSNetworkFeaturePerTACEnabled = new ConfigureEPSNetworkFeaturePerTACEnabled(this);
            m_ConfigurePDNConnectivityRejectPerAPN = new ConfigurePDNConnectivityRejectPerAPN(this);

            #region Backward Compatibility
            //compatibility for APIs before introducing namespaces
            m_Security              = m_CfgSecParams;

            // Created here with no legacy alias. ConfigureDetach is the only way to reach it.
            m_CfgDetach             = new ConfigureDetach(this);

            // The legacy fields below are aliases and not copies. Each one shares state with the
            // current property it is set from.
            m_RejectUEAttach        = m_CfgAttachReqRsp;
            m_RejectUEAuth          = m_CfgAuthRsp;
            m_RejectPDNConn         = m_CfgAddPDNRsp;
            m_ConfigureICMPv6       = m_CfgIcmp;
            m_IPv6RouterSolicit     = m_CfgIPv6RSRsp;
            m_EnableAuth            = m_CfgAuthParams;
            m_ServiceRequest        = m_CfgSvcReqRsp;
            m_HSS                   = m_CfgHSSParams;
            m_UESecurityCap         = m_CfgSecModeCmd;

            // These steps are new objects, not aliases, even though they sit inside the
            // compatibility region.
            m_ConfigPaging          = new ConfigurePaging(this);
            m_ConfigNASMsgInResQ    = new ConfigureNASMessageInResultQ(this);
            m_ConfigPagingForSIBChanged = new ConfigurePagingForSIBChanged(this);

            // These two aliases come after the new steps above. That is harmless, because their
            // sources, the authentication request and MME steps, were built at the top of the
            // method.
            m_AuthRequest           = m_CfgAuthReq;
            m_MMEIdentifiers        = m_CfgMME;

            // Built after every alias has been set. Like the paging steps, these objects have no
            // legacy counterpart.
            m_ConfigureT3396Timer   = new ConfigureT3396Timer(this);
            m_GetTrackingAreaUpdateRequestDetails = new GetTrackingAreaUpdateRequestDetails(this);
            #endregion

            SetDirtyBits( true );
		}

		internal void SetDirtyBits( bool DirtyBitState )
		{}		

		
		/// <summary>
		/// A MissingMethodException from the base commit is logged and reported as DLS_SUCCESS, so
		/// a caller cannot tell a skipped commit from a real one. Every other exception still
		/// propagates.
		/// </summary>
		public override DLSResultEnum Commit()
		{
            try
            {            
                // When the base commit completes without throwing, its result is returned
                // unchanged. Only the missing-method case below is rewritten.
                return base.Commit();
            }
            catch (System.MissingMethodException)
            {
                DLSLogging.Trace("CS8IT Method not found, ignoring ...");
                return DLSResultEnum.DLS_SUCCESS;
            }
		}

    }
}
