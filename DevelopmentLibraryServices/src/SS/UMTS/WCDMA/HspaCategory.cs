using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The HS-DSCH (HSDPA) and E-DCH (HSUPA) categories the emulator takes the UE for
    /// (WCDMA.HspaCategory). Written from its caller, DLSUtilities.GetHspaCategories: Query reads
    /// them from the emulator's UE, where ConfigureUEDefaultCapability sets them.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class HspaCategory : BaseQueryStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        private int m_HsdpaCategory;
        private int m_HsupaCategory;

        public HspaCategory(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            // Both categories read 0 until a Query succeeds. Error tells callers apart from a real
            // answer.
            m_HsdpaCategory = 0;
            m_HsupaCategory = 0;
        }

        public int HsdpaCategory { get { return m_HsdpaCategory; } }
        public int HsupaCategory { get { return m_HsupaCategory; } }

        public override bool Error { get { return !Synced; } }

        public override DLSResultEnum Query()
        {
            // This is cleared first so that a Query that throws leaves Error true.
            Synced = false;
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSUEAPI ue = (AirAccessHSUEAPI)wrap.UE;
                DLSMain.InstrumentAPITrace("AAHS.UE.GetDefaultCapability", UECategory.HSDSCH_CATEGORY, UECategory.EDCH_CATEGORY);
                // HSDPA is read first. If the E-DCH read throws, HsdpaCategory already holds the
                // new value while Error stays true.
                m_HsdpaCategory = ue.GetDefaultCapability(UECategory.HSDSCH_CATEGORY);
                m_HsupaCategory = ue.GetDefaultCapability(UECategory.EDCH_CATEGORY);
                Synced = true;
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during HspaCategory Query", ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
