using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Class to configure eNB SIB4 parameters.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigureSIB4 : BaseConfigurationStep
    {
        /// <summary>
        /// SIB4FieldSets setter rejects arrays longer than this, so at most three field sets can be
        /// committed in one call.
        /// </summary>
        private const int MAX_SIB4FIELD_COUNT = 3;

        #region private Parameters
        // Assignable parameters
        private SIB4FieldEnum m_SIBField;
        private string m_FieldValue;
        private bool m_SwitchOnArraySettings;
        private SIB4FieldSet[] m_SIB4FieldSets;
        private bool m_SIBField_IsDirty;
        private bool m_SIBFieldSets_IsDirty;
        /// <summary>
        /// Zero is treated as unset: Commit raises it to 1 before sending, and Copy fills
        /// zero-occurrence sets.
        /// </summary>
        private short m_Occurrence;
        #endregion
        #region public Parameters
        #region option properties
        /// <summary>
        /// Array settings to set SIB4 parameters. Only one at a time can be used.
        /// {single settings || array settings}. DEFAULT is TRUE.
        /// </summary> 
        [Browsable(false)]//exclude internal variable from showing on UI
        public bool SwitchOnArraySettings
        {
            get
            {
                return m_SwitchOnArraySettings;
            }
            set
            {
                m_SwitchOnArraySettings = value;
            }
        }//end of SwitchOnArraySettings

        /// <summary>
        /// For some SIB4 Fields, multiple settings are required unique to a particular criteria. Set Occurrence
        /// unique to the specific SIB4Field being set.
        /// </summary>
        [Browsable(false)]//exclude internal variable from showing on UI
        public short Occurrence
        {
            get
            {
                return m_Occurrence;
            }
            set
            {
                // Fails while array settings are in use, except during the array commit loop,
                // where bCommitArraySettings lets each set go through the single-field path.
                ValidateSingleSettings(SwitchOnArraySettings, this.bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }//end of Occurrence

        /// <summary>
        /// SIB4 field to configure.
        /// </summary>
        [Browsable(false)]//exclude internal variable from showing on UI
        public SIB4FieldEnum SIBField
        {
            get
            {
                return m_SIBField;
            }
            set
            {
                ValidateSingleSettings(SwitchOnArraySettings, this.bCommitArraySettings);
                m_SIBField = value;
                m_SIBField_IsDirty = true;
            }
        }//end of SIBField

        /// <summary>
        /// Set or Get value of the SIB4 Field specified.
        /// Get property retrieves actual SIB4 parameter from eAA NPA.
        /// </summary>
        [Browsable(false)]//exclude internal variable from showing on UI        
        public string Value
        {
            get
            {
                string result = null;

                try
                {
                    // Reads the live value from the emulator; when no emulator object is
                    // connected, the last value assigned locally is returned instead.
                    eAirAccess.API.eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (m_eAAObj != null)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", m_SIBField);
                        // Reads the occurrence set in Occurrence, taking 0 as 1 like Commit does.
                        result = m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString(m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                    else
                    {
                        return m_FieldValue;
                    }
                }
                catch (Exception ex)
                {
                    // The original exception message is appended directly after the text, with no
                    // separator.
                    throw new Exception("Could not get SIB4 value" + ex.Message);
                }
                return result;
            }
            set
            {
                ValidateSingleSettings(SwitchOnArraySettings, this.bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }//end of Value

        /// <summary>
        /// Set N number of SIB4InfoElementinfo. Only 3 allowed.
        /// Use this configure all SIB4 fields.
        /// </summary>
        public SIB4FieldSet[] SIB4FieldSets
        {
            get
            {
                return m_SIB4FieldSets;
            }
            set
            {
                // Rejected unless array settings are switched on, so SwitchOnArraySettings must be
                // true before the sets are assigned.
                ValidateArraySettings(SwitchOnArraySettings);
                ValidateArray(value, MAX_SIB4FIELD_COUNT);
                m_SIB4FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }//end of SIB4FieldSets
        #endregion option properties
        #endregion
        #region protected or internal properties
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion protected or internal properties
        #region private properties
        /// <summary>
        /// Only true while Commit walks the field sets, letting the single-setting setters run from
        /// inside the array loop.
        /// </summary>
        private bool bCommitArraySettings = false;
        #endregion private properties
        #region constructor
        /// <summary>
        /// constructor of ConfigureSIB4
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureSIB4(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion constructor
        #region public method for API
        /// <summary>
        /// Copies the settings of the eNodeB.ConfigureSIB4 from an XML node.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object obj = this;
            System.Collections.ArrayList emptyNodes = new System.Collections.ArrayList();
            // Resets the defaults first, so any field absent from the XML keeps its default rather
            // than a value from an earlier step.
            InitializeVars();
            eNodeBRef.CleanupEmptyNodes(ref val, ref emptyNodes);
            BaseStep.AssignValue(ref obj, val);
            // Field sets left at the constructor defaults (occurrence 0, NeighCell_Num) are taken
            // as empty XML entries and get their field from the matching position in emptyNodes,
            // in order.
            if (eNodeBRef.CheckForFieldSets(val))
            {
                int emptyIndex = 0;
                SIB4FieldEnum[] fields = (SIB4FieldEnum[])Enum.GetValues(typeof(SIB4FieldEnum));
                foreach (SIB4FieldSet fieldSet in m_SIB4FieldSets)
                {
                    if (fieldSet.Occurrence == 0 && fieldSet.SIBField == SIB4FieldEnum.eAASIB4Field_NeighCell_Num)
                    {
                        // Each empty node index is used as an enum position; this relies on the
                        // empty nodes lining up one to one with the default-valued sets.
                        fieldSet.SIBField = fields[(int)emptyNodes[emptyIndex]];
                        emptyIndex++;
                        fieldSet.Occurrence = 1;
                    }
                }
            }
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                m_SIBField_IsDirty = false;
            }
            else if (m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {
                // A single setting alone is copied into the first field set, which InitializeVars
                // always creates.
                m_SIB4FieldSets[0].SIBField = m_SIBField;
                m_SIB4FieldSets[0].FieldValue = m_FieldValue;
                m_SIB4FieldSets[0].Occurrence = m_Occurrence;
            }
        }//end of Copy

        /// <summary>
        /// Commit the eNodeB.ConfigureSIB4
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (m_SIBField_IsDirty == true)
                {
                    // Cleared before the instrument call so that the nested Commit calls below
                    // don't send the same field twice.
                    this.m_SIBField_IsDirty = false;

                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                    m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_SIBField, m_Occurrence, m_FieldValue);
                }
                // Each set goes through Commit(field, occurrence, value), which marks the single
                // field dirty and recurses into this method to send it.
                if (m_SIBFieldSets_IsDirty == true && SwitchOnArraySettings == true)
                {
                    this.m_SIBFieldSets_IsDirty = false;
                    this.bCommitArraySettings = true;

                    foreach (SIB4FieldSet SIB4FieldSet in m_SIB4FieldSets)
                    {
                        // Each result is overwritten, and DLS_SUCCESS is set after the loop
                        // anyway; a failing set shows up only as a thrown exception.
                        result = Commit(SIB4FieldSet.SIBField, (short)SIB4FieldSet.Occurrence, SIB4FieldSet.FieldValue);
                    }
                    this.bCommitArraySettings = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB4.Commit, " + e.Message);
                // Rethrown with the message only, so the original exception type and stack trace
                // are lost.
                throw new Exception(e.Message);
            }

            return result;
        }//end of Commit
        /// <summary>
        /// Commit eNodeB.ConfigureSIB4.
        /// </summary>
        /// <param name="SIB4Field">SIB4 field to configure.</param>
        /// <param name="Value">Value of the SIB4 field.</param>
        public DLSResultEnum Commit(SIB4FieldEnum SIB4Field, string Value)
        {
            SIBField = SIB4Field;
            this.Value = Value;
            return Commit();
        }//end of Commit
        /// <summary>
        /// The value is assigned before the occurrence, but both only mark the single field dirty,
        /// so the order doesn't change what gets sent.
        /// </summary>
        public DLSResultEnum Commit(SIB4FieldEnum SIB4Field, short Occurrence, string Value)
        {
            SIBField = SIB4Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }//end of Commit
        public DLSResultEnum Commit(SIB4FieldSet[] SIB4FieldSets)
        {
            this.SIB4FieldSets = SIB4FieldSets;
            return Commit();
        }//end of Commit        
        #endregion public method for API
        #region protected and private methods
        /// <summary>
        /// initializes default values of private variables
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;
            m_SIBField = SIB4FieldEnum.eAASIB4Field_NeighCell_Num;
            m_FieldValue = "1";
            m_Occurrence = 1;
            m_SwitchOnArraySettings = true;            
            // Keeps one default element so that Copy and Reset can always write to index 0.
            m_SIB4FieldSets = new SIB4FieldSet[] { new SIB4FieldSet() }; //initialize to 1 for Reset
            m_SIB4FieldSets[0].SIBField = SIB4FieldEnum.eAASIB4Field_NeighCell_Num;
            m_SIB4FieldSets[0].FieldValue = "1";
        }//end of InitializeVars
        #endregion protected and private methods
        /// <summary>
        /// Library data structure & associated definitions
        /// </summary>
        public enum SIB4FieldEnum
        {
            ///<summary>
            /// The Neighbour cell number.
            ///</summary>
            eAASIB4Field_NeighCell_Num,

            ///<summary>
            /// The physical Cell Id value for the selected Neighbour cell.
            ///</summary>
            eAASIB4Field_physCellId,

            ///<summary>
            /// q_OffsetCell value for the selected Neighbour cell. 
            ///</summary>
            eAASIB4Field_q_OffsetCell,
        }//end of SIB4FieldEnum
        /// <summary>
        /// SIB4 InfoElement used to set SIB4 parameters.
        /// See SIB4FieldEnum enumerations for excat definition of SIB4 parameters.
        /// </summary>
        [Serializable]
        public class SIB4FieldSet
        {
            private SIB4FieldEnum m_SIBField; //SIB4 field to alter
            private string m_Value;           //New value
            private int m_Occurrence;         //Occurrence of SIB4 field
            public SIB4FieldEnum SIBField
            {
                get
                {
                    return this.m_SIBField;
                }
                set
                {
                    m_SIBField = value;
                }
            }
            public string FieldValue
            {
                get
                {
                    return this.m_Value;
                }
                set
                {
                    m_Value = value;
                }
            }
            public int Occurrence
            {
                get
                {
                    return this.m_Occurrence;
                }
                set
                {
                    m_Occurrence = value;
                }
            }

            /// <summary>
            /// Occurrence 0 marks a set that Copy has not filled yet; Commit casts it to short
            /// unchanged.
            /// </summary>
            public SIB4FieldSet()
            {
                this.m_Occurrence = 0;
                this.m_SIBField = SIB4FieldEnum.eAASIB4Field_NeighCell_Num;
                this.m_Value = "1";
            }
            public SIB4FieldSet(SIB4FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }
    }//end of ConfigureSIB4
}//end of namespace LTE
