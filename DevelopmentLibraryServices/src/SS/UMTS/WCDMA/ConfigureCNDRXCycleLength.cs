using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The WCDMA step for the CN DRX cycle length (WCDMA.ConfigureCNDRXCycleLength). Written from its caller, DLSUtilities'
    /// WCDMA object getter, which only hands it out; no parameter of it is set anywhere, so it
    /// holds none and its Commit has nothing to send.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureCNDRXCycleLength : BaseConfigurationStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        public ConfigureCNDRXCycleLength(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Commit()
        {
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
