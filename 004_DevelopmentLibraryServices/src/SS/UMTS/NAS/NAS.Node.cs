using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// The NAS node of the UMTS tree (DLSMain.SS.UMTS.NAS): SMS, IMS media gateway and NAS
    /// signalling steps.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NAS : BaseConfigurationStep
    {
        [NonSerialized]
        internal UMTS UMTSRef;

        public NAS(UMTS instance)
        {
            UMTSRef = instance;
            InitializeVars();
        }
    }
}
