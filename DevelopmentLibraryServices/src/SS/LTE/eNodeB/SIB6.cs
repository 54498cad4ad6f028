/*
 * Configures SIB6 broadcast fields on one eNodeB of the network emulator, either as one field,
 * occurrence and value, or as an array of field sets. Setters validate, store and raise a dirty
 * flag. Copy loads a step from XML and reconciles the single and array forms. Commit sends only
 * what is dirty to SetSIBFieldAsString. The array is committed by feeding each set back through
 * the single-field Commit overload, which calls Commit again.
 */
using System;
using System.Xml;

using System.Collections;
using DevelopmentLibraryServices.Instruments;

using eAirAccess;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class SIB6 : BaseConfigurationStep
    {
        /// <summary>
        /// Upper bound on array length, passed to ValidateArray when SIB6FieldSets is assigned.
        /// </summary>
        private const int MAX_SIB6FIELD_COUNT = 14;
        private SIB6FieldEnum m_SIBField;
        private string m_FieldValue;
        private bool m_SwitchOnArraySettings;                       // SwitchOnArraySets
        private SIB6FieldSet[] m_SIB6FieldSets;                     // SIB6FieldSets
        /// <summary>
        /// Commit clears each flag before sending, so a value is sent once per change. The array
        /// flag is also checked by Copy when it decides which form wins.
        /// </summary>
        private bool m_SIBField_IsDirty;
        private bool m_SIBFieldSets_IsDirty;        
        private short m_Occurrence;

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
        public short Occurrence
        {
            get
            {
                return m_Occurrence;
            }
            set
            {
                // Validation receives the array switch and bCommitArraySettings, which is true
                // only while Commit is looping over field sets.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Routine to control the SIB Field to be broadcasted
        /// </summary>
        /// 
        [System.ComponentModel.Browsable(false)]
        public SIB6FieldEnum SIBField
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
        /// Routine to set broadcast value
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Value
        {
            get
            {
                string ReturnVal = null;

                try
                {
                    eAirAccessAPI api = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (api != null)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].GetSIBFieldAsString", m_SIBField);
                        // Reads back the selected occurrence (0 is read as 1, as in Commit); the local
                        // value is returned only when no API object exists.
                        ReturnVal = api.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString(m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                    else
                        ReturnVal = this.m_FieldValue;

                }
                catch (Exception e)
                {
                    // The inner message is appended directly after the fixed text, and the
                    // original exception is not kept.
                    throw new Exception("Could not get SIB6 value" + e.Message);
                }

                return ReturnVal;

            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }

        }


        public SIB6FieldSet[] SIB6FieldSets
        {
            get
            {
                return m_SIB6FieldSets;
            }
            set
            {
                // The array is checked against the switch and against MAX_SIB6FIELD_COUNT (14)
                // before it is stored.
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_SIB6FIELD_COUNT);
                m_SIB6FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        [NonSerialized]
        internal eNodeB eNodeBRef = null;       //reference to the current instance of the eNodeB object
        /// <summary>
        /// True only for the duration of the array loop in Commit.
        /// </summary>
        private bool bCommitArraySettings = false;

        public SIB6(eNodeB instance)
        {

            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Defaults are one single field FDD_Num = "1" at occurrence 1, plus array mode on with one
        /// set at occurrence 0. Both dirty flags are cleared, so committing a fresh step sends
        /// nothing.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;

            this.m_SIBField = SIB6FieldEnum.eAASIB6Field_FDD_Num;
            this.m_FieldValue = "1";
            this.m_Occurrence = 1;
            this.m_SwitchOnArraySettings = true;
            this.m_SIB6FieldSets = new SIB6FieldSet[1] { new SIB6FieldSet() };
            this.m_SIB6FieldSets[0].SIBField = SIB6FieldEnum.eAASIB6Field_FDD_Num;
            this.m_SIB6FieldSets[0].FieldValue = "1";
        }

        /// <summary>
        /// State is reset before the XML is applied, so fields not present in the XML keep their
        /// defaults rather than earlier values.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object BS = this;
            ArrayList arrayList = new System.Collections.ArrayList();
            InitializeVars();
            eNodeBRef.CleanupEmptyNodes(ref val, ref arrayList);
            AssignValue(ref BS, val);
            if (eNodeBRef.CheckForFieldSets(val))
            {

                int index = 0;
                SIB6FieldEnum[] SIBField = (SIB6FieldEnum[])Enum.GetValues(typeof(SIB6FieldEnum));

                // A set still at its default (occurrence 0, FDD_Num) takes its field from the next
                // arrayList entry, read as an index into the enum values. Enum.GetValues sorts
                // those values by number: t_ReselectionUTRA (0), FDD_Num (3), FDD_carrierFreq (4),
                // and so on. So an entry of 2 selects FDD_carrierFreq. Entries must be boxed ints.
                foreach (SIB6FieldSet FieldSets in m_SIB6FieldSets)
                {
                    if (FieldSets.Occurrence == 0 && FieldSets.SIBField == SIB6FieldEnum.eAASIB6Field_FDD_Num)
                    {
                        FieldSets.SIBField = SIBField[(int)(arrayList[index])];
                        index++;
                        FieldSets.Occurrence = 1;
                    }
                }
            }
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                m_SIBField_IsDirty = false;
            }
            else if (m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {

                m_SIB6FieldSets[0].SIBField = m_SIBField;
                m_SIB6FieldSets[0].FieldValue = m_FieldValue;
                m_SIB6FieldSets[0].Occurrence = m_Occurrence;

            }
        }

        /// <summary>
        /// Routine to change the SIB field being broadcasted
        /// </summary>
        /// <returns>DLS_SUCCESS if the parameter and value were validated and set into the prolab library. 
        /// DLS_WARNING if the Field was read only but the specified value matches with the present value.
        /// DLS_ERROR if the Field was read only or if the value couldnot be set into the prolab library</returns>
        /// 
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI api = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                SIB6FieldSet tempFieldSets;
                if (m_SIBField_IsDirty)
                {
                    m_SIBField_IsDirty = false;

                    // Occurrence 0 is rewritten to 1 before sending, and the stored value is
                    // changed as well.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                    api.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_SIBField, m_Occurrence, m_FieldValue);

                }

                // Array sets are sent only while array mode is on; otherwise the dirty flag stays
                // set.
                if (m_SIBFieldSets_IsDirty && m_SwitchOnArraySettings == true)
                {
                    // Clearing the flag before the loop matters: each set goes through
                    // Commit(field, occurrence, value), and that overload calls Commit() again.
                    // With the flag already false, the nested call sends only the single field and
                    // does not loop over the array again.
                    m_SIBFieldSets_IsDirty = false;
                    bCommitArraySettings = true;
                    foreach (SIB6FieldSet simFieldSets in m_SIB6FieldSets)
                    {
                        tempFieldSets = simFieldSets as SIB6FieldSet;
                        // The int occurrence is narrowed to short. A set left at occurrence 0 is
                        // sent as 1 by the nested call.
                        retVal = Commit(tempFieldSets.SIBField, (short)(tempFieldSets.Occurrence), (string)tempFieldSets.FieldValue);
                    }
                    bCommitArraySettings = false;
                }
                // Per-set results are replaced here, so a failure reaches the caller only as an
                // exception.
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB6.Commit, " + e.Message);
                throw new Exception(e.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Occurrence keeps its current value.
        /// </summary>
        public DLSResultEnum Commit(SIB6FieldEnum SIB6Field, string Value)
        {
            SIBField = SIB6Field;
            this.Value = Value;
            return Commit();
        }

        public DLSResultEnum Commit(SIB6FieldEnum SIB6Field, short Occurrence, string Value)
        {
            SIBField = SIB6Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }

        /// <summary>
        /// Goes through the SIB6FieldSets setter, so validation and the array dirty flag apply.
        /// </summary>
        public DLSResultEnum Commit(SIB6FieldSet[] SIB6FieldSets)
        {
            this.SIB6FieldSets = SIB6FieldSets;

            return Commit();
        }
        /// <summary>
        /// The enumeration for the SIB6 fields supported
        /// <list type="bullet">
        /// <description>FDD Num</description>
        /// <description>FDD Carrier Freq</description>
        /// <description>FDD Cell ReselectionPriority</description>
        /// <description>FDD threshX_High</description>
        /// <description>FDD threshX_Low</description>
        /// <description>FDD q_RxLevMin</description>
        /// <description>FDD p_MaxUTRA</description>
        /// <description>FDD q_QualMin</description>
        /// <description>FDD threshXHighQR9</description>
        /// <description>FDD threshXLowQR9</description>
        /// <description>FDD threshX_Q_R9_Included</description>
        /// <description>FDD t_ReselectionUTRA</description>
        /// </list>
        /// </summary>
        /// 
        public enum SIB6FieldEnum
        {
            /// <summary>
            /// Numeric values are part of the contract: 0 for t_ReselectionUTRA, then 3 to 13 from
            /// FDD_Num onward. Copy indexes the values in this sorted order.
            /// </summary>
            eAASIB6Field_t_ReselectionUTRA,
            eAASIB6Field_FDD_Num = 3,
            eAASIB6Field_FDD_carrierFreq,
            eAASIB6Field_FDD_CellReselectionPriority,
            eAASIB6Field_FDD_threshX_High,
            eAASIB6Field_FDD_threshX_Low,
            eAASIB6Field_FDD_q_RxLevMin,
            eAASIB6Field_FDD_p_MaxUTRA,
            eAASIB6Field_FDD_q_QualMin,
            eAASIB6Field_FDD_threshXHighQR9,
            eAASIB6Field_FDD_threshXLowQR9,
            eAASIB6Field_FDD_threshX_Q_R9_Included,            
            

        }

        [Serializable]
        public class SIB6FieldSet
        {
            private SIB6FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            /// <summary>
            /// Routine to get/set SIBField
            /// </summary>
            /// 
            public SIB6FieldEnum SIBField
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
            /// Routine to get/set Value
            /// </summary>
            /// 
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
            /// Routine to get/set Occurrence
            /// </summary>
            /// 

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
            /// Information about SIB6FieldSet.
            /// </summary>
            /// 

            public SIB6FieldSet()
            {
                // Occurrence 0 marks a set as untouched, which is what Copy looks for when it
                // assigns fields from arrayList.
                m_SIBField = SIB6FieldEnum.eAASIB6Field_FDD_Num;
                m_Value = "1";
                m_Occurrence = 0;

            }
            /// <summary>
            /// Occurrence defaults to 1 here, so sets built with this constructor are not rewritten
            /// by Copy.
            /// </summary>
            public SIB6FieldSet(SIB6FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }

    }
}
