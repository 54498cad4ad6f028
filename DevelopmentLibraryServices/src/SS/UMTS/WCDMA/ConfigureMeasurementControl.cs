/*
 * Makes MeasurementControl visible to COM and editor browsing through an auto-dual class
 * interface. The constructor passes the WCDMA instance to the base and stores it again in
 * WCDMARef.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureMeasurementControl : MeasurementControl
    {
        public ConfigureMeasurementControl(WCDMA instance)
            : base(instance)
        {
            base.WCDMARef = instance;
        }
    }
}
