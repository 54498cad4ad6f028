using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime;
using System.ComponentModel;
using System.Xml.Serialization;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    // This class contains methods to set/get the value of an eNB SIB7 field.

    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SIB7 : BaseConfigurationStep
    {

        #region Numeric type holders
        /// <summary>
        /// This matches the 17 members of SIB7FieldEnum, so an array can hold at most one entry per
        /// field.
        /// </summary>
        private const int MAX_SIB7FIELD_COUNT = 17;
        #endregion

        #region Enumeration type holders

        /// <summary>
        /// This enum represents supported SIB7 fields by e2010
        /// </summary>
        public enum SIB7FieldEnum
        {
            /// <summary>
            /// Time Reselection for GERAN 
            /// </summary>
            eAASIB7Field_t_ReselectionGERAN,

            /// <summary>
            /// CarrierFreqsInfo count for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_Num,

            /// <summary>
            /// StartingARFCN for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_startingARFCN,

            /// <summary>
            /// BandIndicator for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_bandIndicator,

            /// <summary>
            /// FollowingARFCNs for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_followingARFCNs,

            /// <summary>
            /// List Of ARFCN values for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_explicitListOfARFCNs_ARFCN_ValueGERAN,

            /// <summary>
            /// Equally Spaced space between ARFCN for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_equallySpacedARFCNs_arfcn_Spacing,

            /// <summary>
            /// Number of following ARFCN  for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_equallySpacedARFCNs_numberOfFollowingARFCNs,

            /// <summary>
            /// ARFCNs values for bit reference bit map for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_variableBitMapOfARFCNs,

            /// <summary>
            /// Cell Reselection priority Include for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_cellReselectionPriority_include,

            /// <summary>
            /// Celll Reselection priority for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_cellReselectionPriority,

            /// <summary>
            /// NCC Permitted  for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_ncc_Permitted,

            /// <summary>
            /// Offseet, Rx min level for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_q_RxLevMin,

            /// <summary>
            /// Maximum Tx Power in GERAN include for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_p_MaxGERAN_include,

            /// <summary>
            /// Maximum Tx power in GERAN for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_p_MaxGERAN,

            /// <summary>
            /// High Threshold value for GERAN  
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_threshX_High,

            /// <summary>
            /// Low Threshold value for GERAN 
            /// </summary>
            eAASIB7Field_CarrierFreqsInfoGERAN_commonInfo_threshX_Low

        }
        #endregion

        #region Class type holders

        /// <summary>
        /// This class contains grouping of Field names and their values.
        /// </summary>
        [Serializable]
        public class SIB7FieldSet
        {
            private SIB7FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            /// <summary>
            /// Holds the FieldName.
            /// </summary>
            public SIB7FieldEnum SIBField
            {
                get
                {
                    return m_SIBField;
                }
                set
                {
                    m_SIBField = value;
                }
            }

            /// <summary>
            /// Holds the Field Value.
            /// </summary>
            public string FieldValue
            {
                get
                {
                    return m_Value;
                }
                set
                {
                    m_Value = value;
                }
            }

            /// <summary>
            /// Holds the Occurrence value.
            /// </summary>
            public int Occurrence
            {
                get
                {
                    return m_Occurrence;
                }
                set
                {
                    m_Occurrence = value;
                }
            }

            /// <summary>
            /// Initializes a new instance of the SIB7FieldSet class.
            /// </summary>
            public SIB7FieldSet()
            {
                // A default entry uses Occurrence 0 together with the first enum member, which
                // Copy treats as a placeholder whose field still has to be filled in from the XML
                // cleanup list.
                m_SIBField = SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
                m_Value = "1";
                m_Occurrence = 0;
            }

            /// <summary>
            /// Initializes a new instance of the SIB7FieldSet class.
            /// </summary>
            public SIB7FieldSet(SIB7FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                // Occurrence defaults to 1 here, unlike the parameterless constructor, so entries
                // built in code are never treated as placeholders by Copy.
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }

        #endregion

        #region internal classes holders
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion

        #region private member declaration
        /// <summary>
        /// SIBSourcedField Rx Array validation flag
        /// </summary>
        private bool m_SwitchOnArraySettings = false;
        private bool bCommitArraySettings = false;
        #endregion

        #region private attribute holders
        private SIB7FieldEnum m_SIBField = SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
        private string m_FieldValue;
        private short m_Occurrence;
        private SIB7FieldSet[] m_SIB7FieldSets = null;

        #endregion

        #region private dirty bit holders
        private bool m_SIBField_IsDirty = false;
        private bool m_SIBFieldSets_IsDirty = false;
        #endregion

        #region public attribute holders
        /// <summary>
        /// Holds the value of array SetValue(),GetValue() switch status.
        /// </summary>
        /// <value>
        /// if the attribute is set to true then Multiple values can be
        /// configured as an array SIB7FieldSet[] SIB7FieldSets.
        /// If set to false, SetValue(), GetValue() will work
        /// for singleton SIB7 properties in the class.
        /// </value>
        [Browsable(false)]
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
        }

        /// <summary>
        /// Allows to set/get occurrence for dynamic fields from eAA.
        /// </summary>
        [Browsable(false)]
        public short Occurrence
        {
            get
            {
                return m_Occurrence;
            }
            set
            {
                // The single-field setters are validated against both the array switch and the
                // in-commit flag, which allows array commits to route each entry through these
                // setters.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }


        /// <summary>
        /// Allows to set/get SIBField for eNodeB object.
        /// </summary>
        [Browsable(false)]
        public SIB7FieldEnum SIBField
        {
            get
            {
                return m_SIBField;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_SIBField = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// This method allows setting and getting values of SIBField.
        /// </summary>
        /// <example>
        /// To set the values for individual SIBField, the following code snippet can be used : <br />
        /// Eg: DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.Value(SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN).Value = "3"; <br />
        /// </example>
        [Browsable(false)]
        public string Value
        {
            get
            {
                string returnValue = null;
                try
                {
                    // If no eAA object is attached, the getter gives back the locally cached value
                    // instead of reading from the instrument.
                    eAirAccess.API.eAirAccessAPI instrumentHandle = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (instrumentHandle == null)
                    {
                        returnValue = m_FieldValue;
                    }
                    else
                    {
                        //Trace command to be invoked
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].GetSIBFieldAsString", m_SIBField);
                        // The read uses the selected Occurrence, with 0 treated as 1 as in Commit.
                        returnValue = instrumentHandle.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString(m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Could not get SIB7 value" + e.Message);
                }

                return returnValue;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// This method allows to configure individual SIB7 parameter from SIB7 list array.
        /// </summary>
        /// <example>
        /// To set the SIB7 field values for individual SIB7 in the array, we use the following code snippet : <br />
        /// Eg: 
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets = new DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSet[2] ;<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[0].SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[0].FieldValue = "1";<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[0].Occurrence = 1;<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[1].SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_CarrierFreqsInfoGERAN_Num;<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[1].FieldValue = "2";<br />
        /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.SIB7.SIB7FieldSets[1].Occurrence = 1;<br />
        /// </example>
        public SIB7FieldSet[] SIB7FieldSets
        {
            get
            {
                return m_SIB7FieldSets;
            }
            set
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_SIB7FIELD_COUNT);
                m_SIB7FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the SIB7 class.
        /// </summary>
        public SIB7(eNodeB instance) 
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This method initializes the variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;

            m_SIBField = SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
            m_FieldValue = "1";
            m_Occurrence = 1; //Support for individual SIB7 value setting-Static SIB7 fields

            // Array mode is on by default, so the single-field setters are validated in array mode
            // unless the caller switches it off.
            m_SwitchOnArraySettings = true;

            // The array always holds one default entry, so Copy's single-field branch can write
            // into element 0 without checking for null.
            m_SIB7FieldSets = new SIB7FieldSet[1];
            m_SIB7FieldSets[0] = new SIB7FieldSet();
            
            m_SIB7FieldSets[0].SIBField = SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
            m_SIB7FieldSets[0].FieldValue = "1";
        }

        /// <summary>
        /// This method allows to set the configuration of the current object based on the parameters passed as XML nodes.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object thisBoxed = (object)this;
            ArrayList cleanupList = new ArrayList();
              
            // Resetting first stops values from an earlier configuration carrying over into fields
            // that the XML leaves out.
            InitializeVars();
            eNodeBRef.CleanupEmptyNodes(ref val, ref cleanupList);
            BaseStep.AssignValue(ref thisBoxed, val);

            // Placeholder entries are filled in order from cleanupList. If there are more
            // placeholders than cleanupList indexes, the lookup goes out of range.
            if (eNodeBRef.CheckForFieldSets(val))
            {
                SIB7FieldEnum[] fieldEnumList = (SIB7FieldEnum[])Enum.GetValues(typeof(SIB7FieldEnum));
                int fieldCount = 0;
                foreach (SIB7FieldSet field in m_SIB7FieldSets)
                {
                    if (field.Occurrence == 0 && field.SIBField == SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN)
                    {
                        field.SIBField = fieldEnumList[(int)cleanupList[fieldCount]];
                        fieldCount++;
                        field.Occurrence = 1;
                    }
                }
            }
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                // When both the single field and the array were set, the array wins and the single
                // field is not committed.
                m_SIBField_IsDirty = false; // Ignore SIBField, Array version is used.
            }
            else if (m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {
                // Only the single field was given, so it is copied into element 0, letting array
                // and single commits send the same value.
                m_SIB7FieldSets[0].SIBField = m_SIBField;
                m_SIB7FieldSets[0].FieldValue = m_FieldValue;
                m_SIB7FieldSets[0].Occurrence = m_Occurrence;
           }
        }

        /// <summary>
        /// This method commits the configured SIB7 fields and also returns the result.
        /// </summary>
        /// <returns>
        /// Returns the result if all the parameters are configured fine, otherwise an exception is thrown.
        /// </returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // get the instrument handle
                eAirAccess.API.eAirAccessAPI instrumentHandle = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (m_SIBField_IsDirty)
                {
                    m_SIBField_IsDirty = false;

                    // Occurrence 0 is silently raised to 1 before sending, because the instrument
                    // takes occurrences starting at 1.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }
                    //Trace command to be invoked
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                    instrumentHandle.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_SIBField, m_Occurrence, m_FieldValue);
                }

                // bCommitArraySettings is raised around the loop so that each entry can pass
                // through the single-field setters and call Commit again. If one entry throws, the
                // flag stays true.
                if (m_SIBFieldSets_IsDirty && m_SwitchOnArraySettings)
                {
                    m_SIBFieldSets_IsDirty = false;
                    bCommitArraySettings = true;
                    foreach (SIB7FieldSet eachField in m_SIB7FieldSets)
                    {
                        // Each nested Commit sends the entry through the single-field path. Only
                        // the last result is kept, and it is then overwritten with success.
                        result = Commit(eachField.SIBField, (short)eachField.Occurrence, eachField.FieldValue);
                    }
                    bCommitArraySettings = false;
                }

                result = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB7.Commit, " + e.Message);
                // The rethrow keeps only the message and drops the stack trace and the exception
                // type.
                throw new Exception(e.Message);
            }

            return result;
        }

        /// <summary>
        /// This method commits the similar SIB7 fields.
        /// </summary>
        public DLSResultEnum Commit(SIB7FieldEnum SIB7Field, string Value)
        {
            this.SIBField = SIB7Field;
            this.Value = Value;
            return this.Commit();
        }

        /// <summary>
        /// This method commits the similar SIB7 fields for configured occurrences.
        /// </summary>
        public DLSResultEnum Commit(SIB7FieldEnum SIB7Field, short Occurrence, string Value)
        {
            // Value is set before Occurrence; both setters mark the single field dirty, so the
            // order does not change what Commit sends.
            this.SIBField = SIB7Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return this.Commit();
        }

        /// <summary>
        /// This method commits different SIB7 fields from the array of SIB7FieldSet class. 
        /// Each field from array has its associated value in eNodeB.
        /// </summary>
        public DLSResultEnum Commit(SIB7FieldSet[] SIB7FieldSets)
        {
            this.SIB7FieldSets = SIB7FieldSets;
            return this.Commit();
        }

    }
}
