using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Configuration step that writes one SIB4 information element of one emulated cell
    /// (RRC.SIB4). Written from its callers: BarredState commits fields such as cellBarredChoice
    /// through Commit(field, value, occurrence); the field goes out as SIB1's does.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SIB4 : BaseConfigurationStep
    {
        string m_SIB4Field;
        int m_FieldValue;
        int m_Occurrence;
        private bool m_SIBField_IsDirty;

        public string SIBField
        {
            get { return (m_SIB4Field); }
            set
            {
                m_SIB4Field = value;
                m_SIBField_IsDirty = true;
            }
        }

        public int FieldValue
        {
            get { return (m_FieldValue); }
            set
            {
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        public int Occurrence
        {
            get { return (m_Occurrence); }
            set
            {
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }

        [NonSerialized]
        internal Cell CellRef = null;

        public SIB4(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Nothing is sent until a field is set.
            m_SIBField_IsDirty = false;
            m_Occurrence = 1;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum functionReturnValue = DLSResultEnum.DLS_ERROR;

            try
            {
                int AACellIndex = CellRef.GetAACellIndex();
                int AANodeBIndex = CellRef.GetAANodeBIndex();

                AAHSWrapper AAWrapper = (AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI rnc = (AirAccessHSRNCAPI)AAWrapper.RNC;

                if (m_SIBField_IsDirty)
                {
                    string apiCmd = "AAHS.CN.RNC[1].NodeB[" + AANodeBIndex + "].Cell[" + AACellIndex + "].SetSIBIEContents";
                    DLSMain.InstrumentAPITrace(apiCmd, AAHS_SIB_TYPE.SIB4, m_SIB4Field, m_Occurrence, m_FieldValue);
                    rnc.NodeB[AANodeBIndex].Cell[AACellIndex].SetSIBIEContents(AAHS_SIB_TYPE.SIB4, m_SIB4Field, m_Occurrence, m_FieldValue);
                    m_SIBField_IsDirty = false;
                }
                functionReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in WCDMA.Cell.SIB4.Commit, " + ex.Message);
                throw new Exception(ex.Message);
            }
            return functionReturnValue;
        }

        public DLSResultEnum Commit(string SIBField, int Value, int Occurrence)
        {
            this.SIBField = SIBField;
            this.FieldValue = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSIB4 : SIB4
    {
        public ConfigureSIB4(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
