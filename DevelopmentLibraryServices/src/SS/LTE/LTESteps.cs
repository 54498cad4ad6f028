using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The PDP context step the test manager reaches through DLSMain.SS.LTE; it holds no settings
    /// of its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PDPContextEstablished : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;

        public PDPContextEstablished(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The combined attach step the test manager reaches through DLSMain.SS.LTE; it holds no
    /// settings of its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureCombinedAttachProcedure : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;

        public ConfigureCombinedAttachProcedure(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The handover step the test manager reaches through DLSMain.SS.LTE; it holds no settings of
    /// its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateHandover : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;

        public InitiateHandover(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
    }
}
