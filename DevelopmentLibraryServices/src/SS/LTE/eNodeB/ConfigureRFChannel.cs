using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configures the downlink and uplink carrier frequencies of the eNodeB instance.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureRFChannel : RFChannel
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">LTE eNodeB instance</param>
        public ConfigureRFChannel(PHY instance)
            : base(instance)
        {
            // The base constructor has already received the instance; this assignment keeps the
            // derived class's reference pointing at the same PHY.
            PHYRef = instance;
        }
    }
}
