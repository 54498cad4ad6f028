using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// NAS detach step of the LTE NAS group; it holds no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureDetach : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public ConfigureDetach(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// NAS T3396 timer step of the LTE NAS group; it holds no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureT3396Timer : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public ConfigureT3396Timer(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// Step that chooses the NAS messages put in the result queue; it holds no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureNASMessageInResultQ : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public ConfigureNASMessageInResultQ(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// Older name of ConfigureICMPv6UnsolicitedRouterAdv, kept for existing scripts; no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureICMPv6UnsolicitedRouterAdvertisement : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public ConfigureICMPv6UnsolicitedRouterAdvertisement(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The ICMPv6 unsolicited router advertisement step.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureICMPv6UnsolicitedRouterAdv : ConfigureICMPv6UnsolicitedRouterAdvertisement
    {
        public ConfigureICMPv6UnsolicitedRouterAdv(NAS instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// Older name of ConfigureIPv6RouterSolicitationResponse, kept for existing scripts; no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeIPv6RouterSolicitation : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public CustomizeIPv6RouterSolicitation(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The response to an IPv6 router solicitation.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureIPv6RouterSolicitationResponse : CustomizeIPv6RouterSolicitation
    {
        public ConfigureIPv6RouterSolicitationResponse(NAS instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// Older name of ConfigureServiceRequestResponse, kept for existing scripts; no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeServiceRequest : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public CustomizeServiceRequest(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The response to a service request.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureServiceRequestResponse : CustomizeServiceRequest
    {
        public ConfigureServiceRequestResponse(NAS instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// Older name of ConfigureHSSParameters: the HSS authentication settings the UE file gives (AMF, OP variant, RAND, secret key, SQN).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HSSParameters : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public HSSParameters(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        public string AMF { get; set; }
        public string OPVar { get; set; }
        public string RAND { get; set; }
        public string SecretKey { get; set; }
        public string SQN { get; set; }

        public DLSResultEnum Commit(string SecretKey, string RAND, string OPVar, string SQN, string AMF)
        {
            this.SecretKey = SecretKey;
            this.RAND = RAND;
            this.OPVar = OPVar;
            this.SQN = SQN;
            this.AMF = AMF;
            return Commit();
        }
    }

    /// <summary>
    /// The HSS authentication settings.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureHSSParameters : HSSParameters
    {
        public ConfigureHSSParameters(NAS instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// Older name of ConfigureMMEIdentifiers, kept for existing scripts; no settings of its own.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MMEIdentifiers : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public MMEIdentifiers(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The MME identifiers step.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureMMEIdentifiers : MMEIdentifiers
    {
        public ConfigureMMEIdentifiers(NAS instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// Older name of ConfigureAuthenticationParameters, which holds its behaviour: the NAS authentication settings the UE file gives (enabled, algorithm).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EnableAuthentication : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef;

        public enum LTENASAuthenticationAlgorithmEnum
        {
            MileNage,
            TestSIM
        }

        public EnableAuthentication(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        public bool AuthenticationEnable { get; set; }
        public LTENASAuthenticationAlgorithmEnum AuthenticationAlgorithm { get; set; }

        public DLSResultEnum Commit(bool AuthenticationEnable, LTENASAuthenticationAlgorithmEnum AuthenticationAlgorithm)
        {
            this.AuthenticationEnable = AuthenticationEnable;
            this.AuthenticationAlgorithm = AuthenticationAlgorithm;
            return Commit();
        }
    }
}
