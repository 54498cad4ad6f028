using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Enable/Disable sending RRCConnectionReconfiguration message to UE when the level3 RRC entity receives the RRCConnectionReconfigurationComplete message.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)] 
    [ComVisible(true)]
    [Serializable] 
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureRRCConnectionRecfgBinding : EnableLayer3SendRLCRecfg
    {
        public ConfigureRRCConnectionRecfgBinding(eNodeB instance)
            :base(instance)
        {
            // The base constructor has already stored the instance and set every default. This
            // subclass only exposes the same settings under another name.
            m_eNBRef= instance;
        }
    }
}
