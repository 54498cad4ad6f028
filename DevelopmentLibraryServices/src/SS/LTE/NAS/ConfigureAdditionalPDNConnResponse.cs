/*
 * Exposes the additional PDN connectivity response settings as a COM-visible, browsable class; its
 * properties, range checks and Commit come from the base class.
 */
using System;
using System.Runtime.InteropServices;

// Publicly available Services
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// AutoDual gives COM clients a dual interface, so they can bind early or by name.
    /// </summary>
    [Serializable()]
    [ComVisible(true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Always)]  // User will see this new Class.
    [System.ComponentModel.BrowsableAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAdditionalPDNConnResponse : CustomizeAdditionalPDNConnectivity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigureAdditionalPDNConnResponse(NAS instance) : base(instance)
        {
            // The base constructor has already stored this same instance and reset the defaults
            // before this line runs.
            NASRef = instance;
        }

    }
}
