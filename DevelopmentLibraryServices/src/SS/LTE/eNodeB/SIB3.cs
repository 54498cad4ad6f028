using System;
using System.Collections;
using System.Xml;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Provides Configuration for the SIB3 block
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SIB3 : BaseConfigurationStep
    {
        /// <summary>
        /// Upper bound on the number of entries accepted by the SIB3FieldSets setter, checked
        /// through ValidateArray.
        /// </summary>
        private const int MAX_SIB3FIELD_COUNT = 20;
        /// <summary>
        /// SIB3 fields
        /// </summary>
        public enum SIB3FieldEnum
        {
            /// <summary>
            /// Integer of range 0..31
            /// </summary>
            eAASIB3Field_threshServingLow = 0,
            /// <summary>
            /// Integer of range 0..7
            /// </summary>
            eAASIB3Field_cellReselectionPriority = 1,
            /// <summary>
            /// Non-Intra frequency search search, Integer of range 0..31
            /// </summary>
            eAASIB3Field_sNonIntraSearch = 2,
            /// <summary>
            /// Non-Intra frequency search Boolean Field (Disabled if true)
            /// </summary>
            eAASIB3Field_sNonIntraSearchEnabled = 3,
            /// <summary>
            /// Integer of range 0..24
            /// </summary>
            eAASIB3Field_qHyst = 4,
            /// <summary>
            /// Intra frequency search, Integer of range 0..31
            /// </summary>
            eAASIB3Field_sIntraSearch = 5,
            /// <summary>
            /// Integer of range -70..-22
            /// </summary>
            eAASIB3Field_qRxLevMin = 6,
            /// <summary>
            /// Intra frequency search Boolean Field (Disabled if true)
            /// </summary>
            eAASIB3Field_sIntraSearchEnabled = 7,
            /// <summary>
            /// Antenna port 1 presence, Integer of range 0..31
            /// </summary>
            eAASIB3Field_PresenceAntennaPort1 = 8,
            /// <summary>
            /// Release 9 intra routine search
            /// </summary>
            eAASIB3Field_sIntraSearch_v920 = 9,
            /// <summary>
            /// Release 9 intra frequency P param
            /// </summary>
            eAASIB3Field_s_IntraSearchP_r9 = 10,
            /// <summary>
            /// Release 9 intra frequency Q param
            /// </summary>
            eAASIB3Field_s_IntraSearchQ_r9 = 11,
            /// <summary>
            /// Release 9 Non-intra frequency search search
            /// </summary>
            eAASIB3Field_sNonIntraSearch_v920 = 12,
            /// <summary>
            /// Release 9 non-Intra frequency P param
            /// </summary>
            eAASIB3Field_s_NonIntraSearchP_r9 = 13,
            /// <summary>
            /// Release 9 non-Intra frequency Q param
            /// </summary>
            eAASIB3Field_s_NonIntraSearchQ_r9 = 14,
            /// <summary>
            /// Optional field. BOOLEAN that defines whether or not qQualMin is included
            /// </summary>
            eAASIB3Field_qQualMin_r9Included = 15,
            /// <summary>
            /// Required only when the qQualMin_Included field is true. Integer range -34..-3
            /// </summary>
            eAASIB3Field_qQualMin_r9 = 16,
            /// <summary>
            /// Optional field. BOOLEAN that defines whether or not threshServingLowQ-r9 is included
            /// </summary>
            eAASIB3Field_threshServingLowQ_r9Included = 17,
            /// <summary>
            /// Required if threshServingLowQ_r9Included is true. Integer range 0..31.
            /// </summary>
            eAASIB3Field_threshServingLowQ_r9 = 18,
        }
        ///<summary>
        ///<exclude/>
        ///</summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        /// <summary>
        /// True only while Commit is replaying the field sets one by one, so the single-field
        /// setters can tell a replay from a direct caller.
        /// </summary>
        private bool bCommitArraySettings = false;
        private SIB3.SIB3FieldEnum m_SIBField;
        private string m_FieldValue;
        private bool m_SwitchOnArraySettings;
        private SIB3.SIB3FieldSet[] m_SIB3FieldSets;
        /// <summary>
        /// Set by SIBField, Value and Occurrence; Commit clears it before the single-field write
        /// and Copy reads it to decide whether to mirror the single field into the first field set.
        /// </summary>
        private bool m_SIBField_IsDirty;
        private bool m_SIBFieldSets_IsDirty;
        private short m_Occurrence;

        /// <summary>
        /// What is responsible for reading in SIB fields sorted as Acending order contained in array
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set { m_SwitchOnArraySettings = value; }
        }

        /// <summary>
        /// The occurance value of the SIB3 field being written to. This must be a non-zero value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public short Occurrence
        {
            get{return m_Occurrence;}
            // The range of values is not checked here; a zero is replaced by 1 only at Commit
            // time.
            set{ ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings); m_Occurrence = value;m_SIBField_IsDirty = true;}
        }

        /// <summary>
        /// The SIB3 field being written to
        /// </summary>
        [System.ComponentModel.Browsable(false)]  
        public SIB3.SIB3FieldEnum SIBField
        {
            get {return m_SIBField; }
            set {ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings); m_SIBField = value; m_SIBField_IsDirty = true;}
        }

        /// <summary>
        /// String that contains the formatted value of the SIB Field
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Value
        {
            get
            {
                string sValue = null;
                try
                {
                    // Reads the live value from the emulator when it is connected, and falls back
                    // to the locally held string when the instrument object is null.
                    eAirAccess.API.eAirAccessAPI m_eAirAccessAPI = ((Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (m_eAirAccessAPI != null)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", m_SIBField);
                        // The read uses the selected Occurrence, with 0 treated as 1 as in Commit.
                        sValue = m_eAirAccessAPI.LTE.eNodeB[(this.eNodeBRef.eNodeBIndex)].GetSIBFieldAsString(m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                    else
                        return this.m_FieldValue;
                }

                catch (System.Exception e1)
                {
                    // The instrument's message is appended directly after the prefix with no
                    // separator between them.
                    throw new System.Exception("Could not get SIB3 value" + e1.Message);
                }

                return sValue;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;

            }
        }

        /// <summary>
        /// Set of SIB3 settings to write to SIB3 fields concurrently. Each SIB3FieldSet represents a SIB3Field that will be written to. Each SIB3FieldSet consist of a SIB3 field type,the occrance of that SIB field to write to and a string respesntation of that fields value.
        /// </summary>
        [System.ComponentModel.Description("According to 36.331,  SIB3-threshServingLowQ-r9  have some dependance with SIB1/5/6.The dependance details:1  if SIB3-threshServingLowQ-r9  included,  1.1 then SIB1- cellSelectionInfo-v920 should include, 1.2 if SIB5 enabled, then SIB5 -threshX-HighQ-r9 and SIB5-threshX-LowQ-r9 should include,1.3 if SIB6 enabled, then SIB6 -threshX-HighQ-r9 and SIB6-threshX-LowQ-r9 should include,2 if SIB3-threshServingLowQ-r9  NOT included,  2.1  ignore SIB1- cellSelectionInfo-v920 included or not, 2.2 if SIB5 enabled, then SIB5 -threshX-HighQ-r9 and SIB5-threshX-LowQ-r9 should NOT include,2.3 if SIB6 enabled, then SIB6 -threshX-HighQ-r9 and SIB6-threshX-LowQ-r9 should NOT include")]
        public SIB3.SIB3FieldSet[] SIB3FieldSets
        {
            get { return this.m_SIB3FieldSets; }
            // The mode and size checks run before the array is stored, so a rejected array leaves
            // the previous field sets in place.
            set { ValidateArraySettings(m_SwitchOnArraySettings); ValidateArray(value, SIB3.MAX_SIB3FIELD_COUNT); m_SIB3FieldSets = value; m_SIBFieldSets_IsDirty = true; }
        }

        /// <summary>
        /// Constructor accepting eNodeB as instance
        /// </summary>
        /// <param name="instance"></param>
        public SIB3(eNodeB instance)
        {
            this.eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Copy object's atrributes into current instance
        /// </summary>
        /// <param name="val"></param>
        public override void Copy(System.Xml.XmlNode val)
        {
            object target = this;
            ArrayList temp = new ArrayList();

            // The object is reset to its defaults first, so any property absent from the XML falls
            // back to its default rather than keeping an earlier value.
            InitializeVars();
            // Empty nodes are stripped from the XML, and temp collects data that the loop below
            // uses to index into the field-value table.
            this.eNodeBRef.CleanupEmptyNodes(ref val, ref temp);

            AssignValue(ref target, (XmlNode)val);

            if (eNodeBRef.CheckForFieldSets(val))
            {
                int j = 0;
                // The first four enum values are rotated so that positions 0..3 become
                // cellReselectionPriority, sNonIntraSearch, sNonIntraSearchEnabled,
                // threshServingLow; every other position keeps its own enum value.
                SIB3.SIB3FieldEnum[] SIB3FieldValues = (SIB3FieldEnum[])Enum.GetValues(typeof(SIB3.SIB3FieldEnum));
                SIB3.SIB3FieldEnum fTemp = SIB3FieldValues[0];
                SIB3FieldValues[0] = SIB3FieldValues[1];
                SIB3FieldValues[1] = SIB3FieldValues[2];
                SIB3FieldValues[2] = SIB3FieldValues[3];
                SIB3FieldValues[3] = fTemp;

                foreach (SIB3.SIB3FieldSet fs in m_SIB3FieldSets)
                {                    
                    // An entry still at the default constructor's state (occurrence 0 with
                    // cellReselectionPriority) is treated as unfilled and given its real field
                    // from temp, in the order the entries appear.
                    if (fs.Occurrence == 0 && fs.SIBField == SIB3.SIB3FieldEnum.eAASIB3Field_cellReselectionPriority)
                    {                       
                        fs.SIBField = SIB3FieldValues[(int)temp[j]];
                        j++;
                        // Occurrence 0 is invalid on the instrument, so a restored entry is given
                        // the first occurrence.
                        fs.Occurrence = 1;
                    }
                }
            }  
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                // When both a single field and field sets were loaded, the field sets win and the
                // single-field write is dropped.
                m_SIBField_IsDirty = false;

            }
            else if(m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {
                // When only the single field was loaded, it is mirrored into the default one-entry
                // array so the array path writes the same value.
                m_SIB3FieldSets[0].SIBField = this.m_SIBField;
                m_SIB3FieldSets[0].FieldValue = this.m_FieldValue;
                m_SIB3FieldSets[0].Occurrence = this.m_Occurrence;
            }   
        }

        /// <summary>
        /// Will Invoke sending parameter down to device.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;

            try
            {
                //Retreive access to instrument API
                eAirAccess.API.eAirAccessAPI m_eAirAccessAPI = ((Instruments.CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (this.m_SIBField_IsDirty)
                {
                    // Occurrence numbering starts at 1, so a zero is promoted to 1 before the
                    // write.
                    if (this.m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        this.m_Occurrence = 1;
                    }
                    // The flag is cleared before the call, so a write that throws is not retried
                    // by the next Commit.
                    this.m_SIBField_IsDirty = false;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", this.m_SIBField, this.m_Occurrence, this.m_FieldValue);
                    m_eAirAccessAPI.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].SetSIBFieldAsString(this.m_SIBField, this.m_Occurrence, this.m_FieldValue);
                }

                if (this.m_SIBFieldSets_IsDirty && this.m_SwitchOnArraySettings)
                {
                    this.m_SIBFieldSets_IsDirty = false;
                    // Raised around the loop because each nested Commit goes through the
                    // single-field setters, which check this flag.
                    this.bCommitArraySettings = true;
                    foreach (SIB3.SIB3FieldSet fs in this.m_SIB3FieldSets)
                        lResult = Commit(fs.SIBField, (short)fs.Occurrence, fs.FieldValue);
                    this.bCommitArraySettings = false;
                }
                // Success is reported whenever no exception occurred; the per-entry results from
                // the loop are overwritten.
                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e1)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB3.Commit, " + e1.Message);
                throw new System.Exception(e1.Message);
            }

            return lResult;
        }

        /// <summary>
        /// Configures SIB3 Data with the following parameters
        /// </summary>
        /// <param name="SIB3Field">SIB3 field being written to</param>
        /// <param name="Value">formatted string respentation of the value at that SIB3 field</param>
        public DLSResultEnum Commit(SIB3.SIB3FieldEnum SIB3Field, string Value)
        {
            this.SIBField = SIB3Field;
            this.Value = Value;
            return Commit();
        }

        /// <summary>
        /// Configures SIB3 Data with the following parameters
        /// </summary>
        /// <param name="SIB3Field">SIB3 field being written to</param>
        /// <param name="Occurrence">The occurance of the field tp write to. Will default to 1 if 0 is passed into the function. Use this value to specify the further occurances of writing to a SIB3 field. By default all fields have at least 1 occurace</param>
        /// <param name="Value">formatted string respentation of the value at that SIB3 field</param>
        public DLSResultEnum Commit(SIB3.SIB3FieldEnum SIB3Field, short Occurrence, string Value)
        {
            this.SIBField = SIB3Field;
            this.Value = Value;
            // Occurrence is assigned last, but the order does not matter because all three values
            // are stored before Commit sends them.
            this.Occurrence = Occurrence;
            return Commit();
        }

        /// <summary>
        /// Set of SIB3 settings to write to SIB3 fields concurrently. Each SIB3FieldSet represents a SIB3Field that will be written to. Each SIB3FieldSet consist of a SIB3 field type,the occrance of that SIB field to write to and a string respesntation of that fields value.
        /// </summary>
        /// <param name="SIB3FieldSets"> SIB3FieldSet represents a SIB3Field that will be written to. Each SIB3FieldSet consist of a SIB3 field type,the occrance of that SIB field to write to and a string respesntation of that fields value.</param>
        public DLSResultEnum Commit(SIB3.SIB3FieldSet[] SIB3FieldSets)
        {
            this.SIB3FieldSets = SIB3FieldSets;
            return Commit();
        }
        /// <summary>
        /// Wraps the sim SIB3Field and respective value with the desired 
        /// occurance to send to the eAA.
        /// </summary>
        [Serializable]
        public class SIB3FieldSet
        {
            private SIB3.SIB3FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            /// <summary>
            /// The SIBField that will be written to
            /// </summary>
            public SIB3.SIB3FieldEnum SIBField
            {
                get{return m_SIBField;}
                set{m_SIBField = value;}
            }

            /// <summary>
            /// String that respresents the SIB3 field value
            /// </summary>
            public string FieldValue
            {
                get{return this.m_Value;}
                set{this.m_Value = value;}
            }

            /// <summary>
            /// The occurance of the SIBField to write to
            /// </summary>
            public int Occurrence
            {
                get{return this.m_Occurrence;}
                set{this.m_Occurrence = value;}
            }

            /// <summary>
            /// Default Constructor
            /// </summary>
            public SIB3FieldSet()
            {
                // Occurrence 0 together with cellReselectionPriority is the marker that Copy looks
                // for to identify an unfilled entry.
                this.m_Occurrence = 0;
                this.m_Value = "4";
                this.m_SIBField = SIB3.SIB3FieldEnum.eAASIB3Field_cellReselectionPriority;
            }

            /// <summary>
            /// Constructor allowing initilization of SIB3 field to be written to
            /// </summary>
            /// <param name="SIBField">SIB3 field to ne written to</param>
            /// <param name="Value"> The String Respentation of the value to write to the SIB3 field</param>
            /// <param name="Occurrence"> The occurance of the SIBField to write to. Default is 1</param>
            public SIB3FieldSet(SIB3.SIB3FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }

        /// <summary>
        /// Initial the members of the SIB3 Object
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_SIBField_IsDirty = false;
            this.m_SIBFieldSets_IsDirty = false;
            this.m_SIBField = SIB3.SIB3FieldEnum.eAASIB3Field_cellReselectionPriority;
            this.m_FieldValue = "4";
            this.m_Occurrence = 1;
            // Array mode is on by default, so Commit also writes the field-set array, which here
            // holds the single default entry.
            this.m_SwitchOnArraySettings = true;
            this.m_SIB3FieldSets = new SIB3FieldSet[]
                                {
                                    new SIB3FieldSet()
                                };
            this.m_SIB3FieldSets[0].SIBField = SIB3.SIB3FieldEnum.eAASIB3Field_cellReselectionPriority;
            this.m_SIB3FieldSets[0].FieldValue = "4";
        }
    }

    /// <summary>
    /// Provides public Configuration for the SIB3 block
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureSIB3 : SIB3
    {
        /// <summary>
        /// Constructor for ConfigureSIB3 class.
        /// </summary>
        public ConfigureSIB3(eNodeB instance)
            : base(instance)
        {
            eNodeBRef = instance;
        }
    }
}
