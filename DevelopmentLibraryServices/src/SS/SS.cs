using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS
{
    /// <summary>
    /// The root of the system-simulator step tree (DLSMain.SS). Each subtree (LTE, UMTS, C2K,
    /// CoreNetwork, Network, Location, ChannelEmulator) is added in its own part of this class.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class SS : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;

        public SS(DLSMain dlsRef)
        {
            DLSRef = dlsRef;
            InitializeVars();
        }
    }
}
