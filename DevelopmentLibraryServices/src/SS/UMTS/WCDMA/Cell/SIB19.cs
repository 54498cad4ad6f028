/*
 * Configures information element contents and scheduling for a SIB on one cell of the emulator's
 * RNC, either as a single field, value and occurrence or as an array of field sets.
 * SwitchOnArraySettings picks the mode, and the setters call ValidateSingleSettings or
 * ValidateArraySettings with it. Commit sends a dirty single setting first. In array mode it then
 * replays each array entry through the three-argument Commit while bCommitArraySettings is raised,
 * and finally sends the enable flag. Copy loads the step from XML and mirrors a changed single
 * setting into the first array entry. ConfigureSIB19 exposes the same behaviour to COM.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable()] 
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SIB19 : BaseConfigurationStep
    {
        /// <summary>
        /// Raised only while Commit replays the array entries through the single-value setters. It
        /// is passed to ValidateSingleSettings together with the mode flag.
        /// </summary>
        private bool bCommitArraySettings = false;

        private string m_SIB19Field;
        private int m_FieldValue;
        private int m_Occurrence;
        
        private bool m_SwitchOnArraySettings;
        private SIB19FieldSet[] m_SIB19FieldSets;

        /// <summary>
        /// There are separate flags for the single setting and the array, so each path is sent only
        /// when its own data changed.
        /// </summary>
        private bool m_SIBField_IsDirty;
        private bool m_SIBFieldSets_IsDirty;

        /// <summary>
        /// The upper bound handed to ValidateArray whenever a new field-set array is assigned.
        /// </summary>
        private const int MAX_SIB19FIELD_COUNT = 100;

        private bool m_EnableSIB;
        private bool m_EnableSIB_IsDirty;

        [System.ComponentModel.Browsable(false)]
        public string SIBField
        {
            get
            {
                return m_SIB19Field;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_SIB19Field = value;
                m_SIBField_IsDirty = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int FieldValue
        {
            get
            {
                return m_FieldValue;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Occurrence
        {
            get
            {
                return m_Occurrence;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }
        public bool Enable
        {
            get
            {
                return m_EnableSIB;
            }
            set
            {
                m_EnableSIB = value;
                m_EnableSIB_IsDirty = true;
            }
        }
        public SIB19FieldSet[] SIB19FieldSets
        {
            get
            {
                return m_SIB19FieldSets;
            }
            set
            {
                // Both checks run before the field is touched, so if either one throws, the stored
                // array and its dirty flag stay as they were.
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value,MAX_SIB19FIELD_COUNT);
                m_SIB19FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get
            {
                return m_SwitchOnArraySettings;
            }
            set
            {
                // This setter has no dirty flag and sends nothing. It only changes what the other
                // setters' validation receives and whether Commit replays the array.
                m_SwitchOnArraySettings = value;
            }
        }

        /// <summary>
        /// The single values and the first array entry get the same defaults but are not marked
        /// dirty, so a fresh step's first Commit sends only the enable flag (DISABLED). Array mode
        /// is on by default.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;
            m_SIB19Field = "earfcn";
            m_FieldValue = 5230;
            m_Occurrence = 1;
            m_EnableSIB_IsDirty = true;
            m_EnableSIB = false;
            m_SwitchOnArraySettings = true;
            // A one-entry array, so Copy can always write to index 0.
            m_SIB19FieldSets = new SIB19FieldSet[] { new SIB19FieldSet()};
            m_SIB19FieldSets[0].SIBField = "earfcn";
            m_SIB19FieldSets[0].FieldValue = 5230;
            m_SIB19FieldSets[0].Occurrence = 1;
        }

        [NonSerialized()]
        internal Cell CellRef = null;

        public SIB19(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// A plain holder for one field, value and occurrence. The default constructor leaves
        /// SIBField null and FieldValue 0, and sets Occurrence to 1.
        /// </summary>
        public class SIB19FieldSet 
        {
            private string m_SIBField;
            private int m_FieldValue;
            private int m_Occurrence;

            public string SIBField { 
                get { return m_SIBField; }
                set { m_SIBField = value; } 
            }
            public int FieldValue { 
                get { return m_FieldValue; }
                set { m_FieldValue = value; } 
            }
            public int Occurrence { 
                get { return m_Occurrence; }
                set { m_Occurrence = value; } 
            }

            public SIB19FieldSet()
            {
                m_Occurrence = 1;
            }

            public SIB19FieldSet(string SIBField, int Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }

        }

        public override void Copy(System.Xml.XmlNode val)
        {
            object objectCopy = this;
            // Fills this object's members from the XML node, which can raise the dirty flags
            // through the setters.
            BaseStep.AssignValue(ref objectCopy, val);

            // When the XML changed only the single setting, it is copied into entry 0 so the array
            // matches what will be sent.
            if (m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {
                m_SIB19FieldSets[0].SIBField = m_SIB19Field;
                m_SIB19FieldSets[0].FieldValue = m_FieldValue;
                m_SIB19FieldSets[0].Occurrence = m_Occurrence;
            }
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                // For backward compatibility using Baseline xmls, this case will not occur
                m_SIBField_IsDirty = false;
            }
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                // The indices are looked up once and used both in the trace text and to select the
                // NodeB and Cell in the RNC collections.
                int cellIndex = CellRef.GetAACellIndex();
                int nodeBIndex = CellRef.GetAANodeBIndex();
                object instrumenthandle = CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform( DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AAHSWrapper aahsObj = (AAHSWrapper)instrumenthandle;
                AirAccessHSLib.AirAccessHSRNCAPI m_RNCObj = (AirAccessHSLib.AirAccessHSRNCAPI)aahsObj.RNC;

                if (m_SIBField_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + nodeBIndex + "].Cell[" + cellIndex + "].SetSIBIEContents", 
                                                        m_SIB19Field, 1, m_FieldValue);
                    ((AirAccessHSLib.IAirAccessHSCellAPI)((AirAccessHSLib.IAirAccessHSCellCollection)((AirAccessHSLib.IAirAccessHSNodeBAPI)((AirAccessHSLib.IAirAccessHSNodeBCollection)((AirAccessHSLib.IAirAccessHSRNCAPI)m_RNCObj).NodeB)[(object)nodeBIndex]).Cell)[(object)cellIndex]).SetSIBIEContents((AirAccessHSLib.AAHS_SIB_TYPE) 39, m_SIB19Field, m_Occurrence, m_FieldValue);
                    m_SIBField_IsDirty = false;
                }

                if (m_SIBFieldSets_IsDirty && m_SwitchOnArraySettings)
                {
                    // The flag is cleared before the loop because each nested Commit re-enters
                    // this method. If the flag were still set, that nested call would start
                    // replaying the array again.
                    m_SIBFieldSets_IsDirty = false;
                    bCommitArraySettings = true;
                    foreach (SIB19FieldSet FieldSetInstance in m_SIB19FieldSets)
                    {
                        // Each entry is sent through the single-setting path above. Any pending
                        // enable flag goes out during the first nested call, and the return value
                        // of the last nested call is overwritten below.
                        retVal = Commit(FieldSetInstance.SIBField, FieldSetInstance.FieldValue, FieldSetInstance.Occurrence);
                    }
                    bCommitArraySettings = false;
                }

                if (m_EnableSIB_IsDirty)
                {
                    // Maps the boolean onto the instrument's enabled/disabled enumeration.
                    AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED value = m_EnableSIB
                                                                ? AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.ENABLED
                                                                : AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.DISABLED;
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + nodeBIndex + "].Cell[" + cellIndex +
                                               "].SetSIBScheduling", (AirAccessHSLib.AAHS_SIB_TYPE_ENUM)39, value);
                    ((AirAccessHSLib.IAirAccessHSCellAPI)((AirAccessHSLib.IAirAccessHSCellCollection)((AirAccessHSLib.IAirAccessHSNodeBAPI)((AirAccessHSLib.IAirAccessHSNodeBCollection)((AirAccessHSLib.IAirAccessHSRNCAPI)m_RNCObj).NodeB)[(object)nodeBIndex]).Cell)[(object)cellIndex]).SetSIBScheduling((AirAccessHSLib.AAHS_SIB_TYPE_ENUM)39, value);
                    m_EnableSIB_IsDirty = false;
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // The failure is logged, then rethrown as a new Exception that carries only the
                // message and no inner exception.
                DLSMain.InstrumentAPITrace("Exception in WCDMA.Cell.SIB19.Commit, " + ex.Message);
                throw new Exception(ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Assigns through the validating setters and then commits. This is also the per-entry path
        /// used by the array loop in Commit.
        /// </summary>
        public DLSResultEnum Commit(string SIBField, int Value, int Occurrence)
        {
            this.SIBField = SIBField;
            this.FieldValue = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }

        /// <summary>
        /// The new array is validated by the SIB19FieldSets setter before Commit runs.
        /// </summary>
        public DLSResultEnum Commit(SIB19FieldSet[] SIB19FieldSets)
        {
            this.SIB19FieldSets = SIB19FieldSets;
            return Commit();
        }

        /// <summary>
        /// Marks only the scheduling flag, but Commit also sends any other setting that is already
        /// dirty.
        /// </summary>
        public DLSResultEnum Commit(bool Enable)
        {
            this.Enable = Enable;
            return Commit();
        }
    }

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureSIB19 : SIB19
    {
        public ConfigureSIB19(Cell instance)
            : base(instance)
        {
            // The base constructor has already stored this reference and run InitializeVars, so
            // this assignment sets the same value again.
            CellRef = instance;
        }
    }
}
