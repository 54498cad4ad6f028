/*
 * Exposes the compressed-mode enable step to COM clients as a visible subclass, adding no
 * behaviour of its own, so all validation, stored parameters and hardware calls come from its base
 * class.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /**
     * @addata<UMTS_FDD>
	 * @addata<UMTS_1xRTT>
	 * @addata<UMTS_GSM>
	 * @addata<UMTS_GPRS>
     * @addata<UMTS_LTE_FDD>
     */
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class InitiateEnableCompressedMode : EnableCompressedMode
    {
        /// <summary>
        /// The base constructor already stores the instance and loads the default settings, so the
        /// assignment in the body writes the same reference again.
        /// </summary>
        public InitiateEnableCompressedMode(WCDMA instance)
            : base(instance) { WCDMARef = instance; }
    }
}
