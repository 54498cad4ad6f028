/*
 * Exposes the EVDO application personality step as a COM-visible, browsable, serializable class
 * that adds no members and passes the eAN instance to its base.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureEVDOAppPersonality : EVDOAppPersonality
    {
        public ConfigureEVDOAppPersonality(eAN instance) : base(instance)
        {
        }
    }
}
