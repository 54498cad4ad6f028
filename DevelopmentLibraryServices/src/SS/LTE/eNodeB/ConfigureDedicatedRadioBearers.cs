using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    //
    // Configure Dedicated Radio Bearers - Construct to configure the Dedicated Radio Bearers - DRB using DL and convenience params
    //
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureDedicatedRadioBearers : DedicatedRB
    {
        /// <summary>
        /// The base constructor already stores this reference; assigning it again here has the same
        /// result.
        /// </summary>
        public ConfigureDedicatedRadioBearers(RLC instance)
            :base(instance)
        {
            RLCRef = instance;
        }
    }
}
