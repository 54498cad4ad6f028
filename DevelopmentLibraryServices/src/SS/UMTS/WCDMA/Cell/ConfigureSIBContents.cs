using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Which system information blocks one emulated cell broadcasts (RRC.ConfigureSIBContents).
    /// Written from its caller, DLSUtilities.EnableSIB5_bis: SIB5bis scheduling is switched the way
    /// SIB19 switches its own.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSIBContents : BaseConfigurationStep
    {
        /// <summary>
        /// SIB type number of SIB5bis, counted as SIB19's 39 is: its place in the SIB-Type list of
        /// 3GPP TS 25.331, masterInformationBlock being 0.
        /// </summary>
        private const int SIB_TYPE_5BIS = 30;

        private bool m_SIB5_bis_Enabled;
        private bool m_SIB5_bis_Enabled_IsDirty;

        public bool SIB5_bis_Enabled
        {
            get { return m_SIB5_bis_Enabled; }
            set
            {
                m_SIB5_bis_Enabled = value;
                m_SIB5_bis_Enabled_IsDirty = true;
            }
        }

        [NonSerialized]
        internal Cell CellRef = null;

        public ConfigureSIBContents(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Dirty from the start, as SIB19's Enable is, so the first Commit writes the default
            // (SIB5bis not broadcast).
            m_SIB5_bis_Enabled = false;
            m_SIB5_bis_Enabled_IsDirty = true;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                int cellIndex = CellRef.GetAACellIndex();
                int nodeBIndex = CellRef.GetAANodeBIndex();
                AAHSWrapper aahsObj = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI rnc = (AirAccessHSRNCAPI)aahsObj.RNC;

                if (m_SIB5_bis_Enabled_IsDirty)
                {
                    AAHS_BOOL_ENABLED_DISABLED value = m_SIB5_bis_Enabled ? AAHS_BOOL_ENABLED_DISABLED.ENABLED : AAHS_BOOL_ENABLED_DISABLED.DISABLED;
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + nodeBIndex + "].Cell[" + cellIndex + "].SetSIBScheduling", (AAHS_SIB_TYPE_ENUM)SIB_TYPE_5BIS, value);
                    rnc.NodeB[nodeBIndex].Cell[cellIndex].SetSIBScheduling((AAHS_SIB_TYPE_ENUM)SIB_TYPE_5BIS, value);
                    m_SIB5_bis_Enabled_IsDirty = false;
                }
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in WCDMA.Cell.ConfigureSIBContents.Commit, " + ex.Message);
                throw new Exception(ex.Message);
            }
            return retVal;
        }
    }
}
