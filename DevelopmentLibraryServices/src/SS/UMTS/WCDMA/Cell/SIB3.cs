/*
 * Sends one information element of a SIB to the network emulator for one cell. Setting SIBField,
 * FieldValue or Occurrence marks the step dirty. Commit then looks up the cell and NodeB indices
 * and the RNC handle, writes the element only if it is dirty, and clears the flag afterwards. The
 * three-argument Commit sets all three values and commits them in one call. SIB3 fixes the SIB
 * type, and ConfigureSIB3 is the browsable, COM-visible form of it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Configuration step that writes one information element of one SIB of one emulated cell
    /// (RRC.SIB3, RRC.SIB4, RRC.ReselectionParameters; RRC.PagingDRXCycle for SIB1). Written from
    /// its callers: BarredState commits fields such as cellBarredChoice through Commit(field,
    /// value, occurrence); the field goes out as SIB1's does.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SIBInformationElement : BaseConfigurationStep
    {
        /// <summary>
        /// Fixed at construction, so every commit of this object writes into the same SIB.
        /// </summary>
        readonly AAHS_SIB_TYPE m_SIBType;
        string m_SIBFieldName;
        int m_FieldValue;
        int m_Occurrence;
        /// <summary>
        /// Set by any of the three property setters and cleared only after a successful send.
        /// </summary>
        private bool m_SIBField_IsDirty;

        public string SIBField
        {
            get { return (m_SIBFieldName); }
            set
            {
                m_SIBFieldName = value;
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

        protected SIBInformationElement(Cell instance, AAHS_SIB_TYPE sibType)
        {
            CellRef = instance;
            m_SIBType = sibType;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Nothing is sent until a field is set.
            m_SIBField_IsDirty = false;
            // A commit that never sets Occurrence sends occurrence 1.
            m_Occurrence = 1;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum functionReturnValue = DLSResultEnum.DLS_ERROR;

            try
            {
                // These lookups run on every commit, before the dirty check.
                int AACellIndex = CellRef.GetAACellIndex();
                int AANodeBIndex = CellRef.GetAANodeBIndex();

                AAHSWrapper AAWrapper = (AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI rnc = (AirAccessHSRNCAPI)AAWrapper.RNC;

                if (m_SIBField_IsDirty)
                {
                    string apiCmd = "AAHS.CN.RNC[1].NodeB[" + AANodeBIndex + "].Cell[" + AACellIndex + "].SetSIBIEContents";
                    DLSMain.InstrumentAPITrace(apiCmd, m_SIBType, m_SIBFieldName, m_Occurrence, m_FieldValue);
                    rnc.NodeB[AANodeBIndex].Cell[AACellIndex].SetSIBIEContents(m_SIBType, m_SIBFieldName, m_Occurrence, m_FieldValue);
                    // If SetSIBIEContents throws, this line is skipped and the flag stays set, so
                    // the next Commit sends the element again.
                    m_SIBField_IsDirty = false;
                }
                // A commit with nothing dirty also reports success.
                functionReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in WCDMA.Cell." + m_SIBType + ".Commit, " + ex.Message);
                // Only the message is kept, not the exception type or stack. Failures surface as
                // exceptions, so DLS_ERROR is never returned.
                throw new Exception(ex.Message);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Each setter marks the step dirty, so this overload always sends, even when the values
        /// are unchanged.
        /// </summary>
        public DLSResultEnum Commit(string SIBField, int Value, int Occurrence)
        {
            this.SIBField = SIBField;
            this.FieldValue = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SIB3 : SIBInformationElement
    {
        /// <summary>
        /// Passes SIB3 as the type, so this class and its subclasses write SIB3 elements.
        /// </summary>
        public SIB3(Cell instance)
            : base(instance, AAHS_SIB_TYPE.SIB3)
        {
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSIB3 : SIB3
    {
        public ConfigureSIB3(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
