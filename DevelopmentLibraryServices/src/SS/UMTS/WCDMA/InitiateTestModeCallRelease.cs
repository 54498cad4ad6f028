/*
 * Exposes the test-mode call release as a public, COM-visible action. The constructor passes the
 * WCDMA object to the base class, which keeps it for Invoke.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AirAccessHSLib;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]

    public class InitiateTestModeCallRelease : ReleaseTestModeCall
    {
        public InitiateTestModeCallRelease(WCDMA instance) : base(instance) 
        {
            WCDMARef = instance;
        }
    }
}
