using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The UE DTX/DRX activation the call keeps (WCDMA.SetupDTXDRX). Written from its callers:
    /// DLSUtilities hands it out and, when the call drops, marks the next activation a first one
    /// with DTX and DRX off; they set nothing else, so it keeps those three states and sends
    /// nothing (the DTX/DRX parameters go through the cell's PHY.DTXDRXParameters).
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class SetupDTXDRX : BaseConfigurationStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        public SetupDTXDRX(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            FirstTimeDtxDrxAct = true;
            DTXState = false;
            DRXState = false;
        }

        /// <summary>The next activation is the call's first one.</summary>
        public bool FirstTimeDtxDrxAct { get; set; }
        public bool DTXState { get; set; }
        public bool DRXState { get; set; }
    }
}
