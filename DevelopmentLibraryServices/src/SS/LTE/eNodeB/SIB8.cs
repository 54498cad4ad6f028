/*
 * Holds and sends LTE SIB8 settings for one eNodeB of the network emulator through two paths: a
 * single field/occurrence/value triple, or an array of SIB8FieldSet entries. Property setters
 * record which path is pending in two dirty flags. Copy resets the state, fills it from an XML
 * node and reconciles the two paths; Commit then writes whatever is dirty to the eAirAccess API.
 * The array path is replayed through the three-argument Commit, so each entry passes back through
 * the single-field path.
 */
using System;
using System.Xml;
using System.Collections;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Hidden from property browsers and IntelliSense; ConfigureSIB8 is the visible, COM-exposed
    /// wrapper.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Serializable]
    public class SIB8 : BaseConfigurationStep
    {
        #region Variables and Properties
        /// <summary>
        /// One entry of the array path: which SIB8 field, its value as text, and which occurrence
        /// of it. An occurrence of 0 is sent as 1 by Commit.
        /// </summary>
        [Serializable]
        public class SIB8FieldSet
        {
            private SIB8FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            #region Properties

            public SIB8FieldEnum SIBField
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

            #endregion
            #region Constructors

            /// <summary>
            /// The default entry (searchWindowSize, "7", occurrence 0) doubles as the placeholder
            /// Copy looks for: any entry still holding searchWindowSize with occurrence 0 after XML
            /// loading gets relabelled there.
            /// </summary>
            public SIB8FieldSet()
            {
                m_SIBField = SIB8FieldEnum.eAASIB8Field_searchWindowSize;
                m_Value = "7";
                m_Occurrence = 0;
            }

            public SIB8FieldSet(SIB8FieldEnum SIBField, string Value, int Occurrence)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
            #endregion
        }

        /// <summary>
        /// Enum.GetValues returns these members in declaration order, so Copy's index lookup
        /// depends on this order from position 18 onward; positions 0 to 17 are overwritten there
        /// with a different ordering.
        /// </summary>
        public enum SIB8FieldEnum
        {
            eAASIB8Field_searchWindowSize,
            eAASIB8Field_cellReselectionParametersHRPD_bandclass,
            eAASIB8Field_cellReselectionParametersHRPD_bandClassList_cellReselectionPriority,
            eAASIB8Field_cellReselectionParametersHRPD_threshX_high,
            eAASIB8Field_cellReselectionParametersHRPD_threshX_low,
            eAASIB8Field_cellReselectionParametersHRPD_neighCellList_bandClass,
            eAASIB8Field_cellReselectionParametersHRPD_neighCellList_arfcn,
            eAASIB8Field_cellReselectionParametersHRPD_t_ReselectionCDMA2000,
            eAASIB8Field_cellReselectionParameters1xRTT_bandclass,
            eAASIB8Field_cellReselectionParameters1xRTT_bandClassList_cellReselectionPriority,
            eAASIB8Field_cellReselectionParameters1xRTT_threshX_high,
            eAASIB8Field_cellReselectionParameters1xRTT_threshX_low,
            eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_bandClass,
            eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_arfcn,
            eAASIB8Field_cellReselectionParameters1xRTT_t_ReselectionCDMA2000,
            eAASIB8Field_cellReselectionParametersHRPD_neighCellList_physCellid1,
            eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_physCellid1,
            eAASIB8Field_cdmaEutraSyncFlag,
            eAASIB8Field_cdmaSyncAsyncTime,
            eAASIB8Field_systemTimeInfocdma2000_Enabled,
            eAASIB8Field_searchWindowSize_Enabled,
            eAASIB8Field_parametersHRPD_Enabled,
            eAASIB8Field_parameters1XRTT_Enabled,
            eAASIB8Field_cellReselectionParametersHRPD_Enabled,
            eAASIB8Field_cellReselectionParameters1XRTT_Enabled,
            eAASIB8Field_PreRegistrationInfoHRPD_Allowed,
            eAASIB8Field_PreRegistrationInfoHRPD_ZoneId,
            eAASIB8Field_PreRegistrationInfoHRPD_secondary_ZoneId_Num,
            eAASIB8Field_PreRegistrationInfoHRPD_secondary_ZoneId1,
            eAASIB8Field_PreRegistrationInfoHRPD_secondary_ZoneId2,
            eAASIB8Field_cellReselectionParameters1xRTT_neighborCellNum,
            eAASIB8Field_csfbRegistrationParam1XRTT_included,
            eAASIB8Field_csfbRegistrationParam1XRTT_sid,
            eAASIB8Field_csfbRegistrationParam1XRTT_nid,
            eAASIB8Field_csfbRegistrationParam1XRTT_multipleSID,
            eAASIB8Field_csfbRegistrationParam1XRTT_multipleNID,
            eAASIB8Field_csfbRegistrationParam1XRTT_homeReg,
            eAASIB8Field_csfbRegistrationParam1XRTT_foreignSIDReg,
            eAASIB8Field_csfbRegistrationParam1XRTT_foreignNIDReg,
            eAASIB8Field_csfbRegistrationParam1XRTT_parameterReg,
            eAASIB8Field_csfbRegistrationParam1XRTT_powerUpReg,
            eAASIB8Field_csfbRegistrationParam1XRTT_registrationPeriod,
            eAASIB8Field_csfbRegistrationParam1XRTT_registrationZone,
            eAASIB8Field_csfbRegistrationParam1XRTT_totalZone,
            eAASIB8Field_csfbRegistrationParam1XRTT_zoneTimer,
            eAASIB8Field_csfbRegistrationParam1XRTTv920_included,
            eAASIB8Field_csfbRegistrationParam1XRTTv920_powerDownReg,
            eAASIB8Field_acBarringConfig1XRTT_included,
            eAASIB8Field_acBarringConfig1XRTT_0to9,
            eAASIB8Field_acBarringConfig1XRTT_10,
            eAASIB8Field_acBarringConfig1XRTT_11,
            eAASIB8Field_acBarringConfig1XRTT_12,
            eAASIB8Field_acBarringConfig1XRTT_13,
            eAASIB8Field_acBarringConfig1XRTT_14,
            eAASIB8Field_acBarringConfig1XRTT_15,
            eAASIB8Field_acBarringConfig1XRTT_msg,
            eAASIB8Field_acBarringConfig1XRTT_reg,
            eAASIB8Field_acBarringConfig1XRTT_emg,
            eAASIB8Field_csfbSupportForDualRxUEs_r9_included,
            eAASIB8Field_csfbSupportForDualRxUEs_r9
        }//end enum

        /// <summary>
        /// Passed with each new array to ValidateArray in the SIB8FieldSets setter.
        /// </summary>
        private const int MAX_SIB8FIELD_COUNT = 58;

        /// <summary>
        /// Owning eNodeB, giving access to the instrument, the eNodeB index and the XML helpers;
        /// being non-serialized, it is null in a deserialized copy until reassigned.
        /// </summary>
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;
        private SIB8FieldEnum m_SIBField;
        private string m_FieldValue;                    //String
        /// <summary>
        /// True only while Commit replays the array. The single-field setters called from
        /// Commit(field, occurrence, value) hand it to ValidateSingleSettings, so during that
        /// replay they see it set.
        /// </summary>
        private bool bCommitArraySettings = false;
        /// <summary>
        /// When false, Commit skips sending the array entries but still clears the array dirty
        /// flag.
        /// </summary>
        private bool m_SwitchOnArraySettings;
        private SIB8FieldSet[] m_SIB8FieldSets;
        private short m_Occurrence;
        /// <summary>
        /// Set by the Occurrence, SIBField and Value setters; tells Commit to send the single
        /// triple.
        /// </summary>
        private bool m_SIBField_IsDirty;
        /// <summary>
        /// Set by the SIB8FieldSets setter; tells Commit to send the array.
        /// </summary>
        private bool m_SIBFieldSets_IsDirty;

        [Browsable(false)]
        public short Occurrence
        {
            get
            {
                return m_Occurrence;
            }
            set
            {
                // Each single-field setter validates against the array mode before storing, then
                // marks the single path dirty.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }

        [Browsable(false)]
        public SIB8FieldEnum SIBField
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

        [Browsable(false)]
        public string Value
        {
            get
            {
                string RetVal = null;
                try
                {
                    // Reads the value back from the emulator rather than returning the stored
                    // m_FieldValue. After a set but before Commit, the getter can therefore show
                    // the instrument's older value. The cached value is returned only when the
                    // instrument has no API object.
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if ((eAAObj != null))
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", m_SIBField);

                        // An occurrence of 0 is read as occurrence 1, matching what Commit sends.
                        RetVal = eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].GetSIBFieldAsString(m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                    else
                        return this.m_FieldValue;
                }
                catch (Exception ue)
                {
                    // Any failure, including the cast or the API call, is rethrown with the
                    // original message appended directly to this text.
                    throw new Exception("Could not get SIB8 value" + ue.Message);
                }

                return RetVal;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        public SIB8FieldSet[] SIB8FieldSets
        {
            get
            {
                return m_SIB8FieldSets;
            }
            set
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                // The whole array is checked and replaced, never merged. The reference is stored
                // as given, so later edits to the caller's array change what Commit sends.
                ValidateArray(value, MAX_SIB8FIELD_COUNT);
                m_SIB8FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get
            {
                return m_SwitchOnArraySettings;
            }
            // Unlike the other setters, this one neither validates nor marks anything dirty.
            set
            {
                m_SwitchOnArraySettings = value;
            }
        }
        #endregion
        #region Constructors
        public SIB8(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Rebuilds the step from an XML node. InitializeVars runs first, so both dirty flags start
        /// false and only properties assigned from the XML can set them. CleanupEmptyNodes may edit
        /// val and fills al, which later supplies enum indices for placeholder entries.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object objDLSstep = this;
            InitializeVars();
            ArrayList al = new ArrayList();
            this.eNodeBRef.CleanupEmptyNodes(ref val, ref al);
            BaseStep.AssignValue(ref objDLSstep, val);

            if (this.eNodeBRef.CheckForFieldSets(val))
            {
                Int32 k = 0;
                // GetValues yields every member in declaration order; the first 18 slots are then
                // overwritten. An index from al below 18 therefore picks from the reordered list,
                // and one at 18 or above from declaration order. For example, al[k] = 2 selects
                // cellReselectionParameters1xRTT_bandclass, while al[k] = 20 selects
                // searchWindowSize_Enabled.
                SIB8FieldEnum[] SIBValues = (SIB8FieldEnum[])Enum.GetValues(typeof(SIB8FieldEnum));

                SIBValues[0] = SIB8FieldEnum.eAASIB8Field_cdmaEutraSyncFlag;
                SIBValues[1] = SIB8FieldEnum.eAASIB8Field_cdmaSyncAsyncTime;
                SIBValues[2] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_bandclass;
                SIBValues[3] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_bandClassList_cellReselectionPriority;
                SIBValues[4] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_arfcn;
                SIBValues[5] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_bandClass;
                SIBValues[6] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_neighCellList_physCellid1;
                SIBValues[7] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_t_ReselectionCDMA2000;
                SIBValues[8] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_threshX_high;
                SIBValues[9] = SIB8FieldEnum.eAASIB8Field_cellReselectionParameters1xRTT_threshX_low;
                SIBValues[10] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_bandclass;
                SIBValues[11] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_bandClassList_cellReselectionPriority;
                SIBValues[12] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_neighCellList_arfcn;
                SIBValues[13] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_neighCellList_bandClass;
                SIBValues[14] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_neighCellList_physCellid1;
                SIBValues[15] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_t_ReselectionCDMA2000;
                SIBValues[16] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_threshX_high;
                SIBValues[17] = SIB8FieldEnum.eAASIB8Field_cellReselectionParametersHRPD_threshX_low;

                // Only entries still shaped like the default placeholder (searchWindowSize with
                // occurrence 0) are relabelled. Each takes the next index from al in order and
                // gets occurrence 1; other entries stay unchanged. al needs at least as many boxed
                // int entries as there are placeholders, each within the array's bounds.
                foreach (SIB8FieldSet sfs in m_SIB8FieldSets)
                {
                    if (sfs.Occurrence == 0 && sfs.SIBField == SIB8FieldEnum.eAASIB8Field_searchWindowSize)
                    {
                        sfs.SIBField = SIBValues[(int)al[k]];
                        k++;
                        sfs.Occurrence = 1;
                    }
                }
            }
            else if (m_SIBField_IsDirty && m_SIBFieldSets_IsDirty)
            {
                m_SIBField_IsDirty = false;
            }
            else if (m_SIBField_IsDirty && !m_SIBFieldSets_IsDirty)
            {
                m_SIB8FieldSets[0].SIBField = m_SIBField;
                m_SIB8FieldSets[0].FieldValue = m_FieldValue;
                m_SIB8FieldSets[0].Occurrence = m_Occurrence;
            }

        }

        /// <summary>
        /// Sends the single triple first, then the array, each only if its dirty flag is set. With
        /// neither flag set it returns success without calling the API.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum rResult = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                if (m_SIBField_IsDirty)  //Single field Instruction implementation
                {
                    // The flag is cleared before the API call, so a failing call is not retried by
                    // a later Commit.
                    m_SIBField_IsDirty = false;
                    // Occurrence 0 is stored back as 1, so the step keeps 1 afterwards.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", this.m_SIBField, this.m_Occurrence, this.m_FieldValue);
                    eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_SIBField, m_Occurrence, m_FieldValue);
                }

                if (m_SIBFieldSets_IsDirty)
                {
                    // Cleared before the loop because each entry goes through Commit(field,
                    // occurrence, value), which calls this method again. With the flag already
                    // false, that nested call takes only the single-field branch and does not
                    // restart the loop.
                    m_SIBFieldSets_IsDirty = false;
                    bCommitArraySettings = true;
                    
                    SIB8FieldSet sfSet = default(SIB8FieldSet);
                    //switching off Arraysettings for finegrained control on each SIBValue set.
                    if (m_SwitchOnArraySettings)
                        foreach (SIB8FieldSet sfSetx in m_SIB8FieldSets)
                        {
                           sfSet = sfSetx;
                            
                           // Each call overwrites m_SIBField, m_FieldValue and m_Occurrence, so
                           // after the loop they hold the last entry. Occurrence 0 becomes 1, and
                           // the int is cast to short in the default unchecked context, so 40000
                           // would arrive as -25536.
                           rResult = Commit(sfSet.SIBField, (sfSet.Occurrence == 0 ? (short)1 : (short)sfSet.Occurrence), sfSet.FieldValue);
                         }
                    bCommitArraySettings = false;
                }
                // Success is reported whenever no exception escapes; the per-entry results from
                // the loop are overwritten here.
                rResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Failures are traced, then rethrown as a new Exception carrying only the message.
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB8.Commit, " + ex.Message);
                throw new Exception(ex.Message);
            }
            return rResult;
        }

        /// <summary>
        /// Leaves Occurrence unchanged, so whatever occurrence was set before carries over into
        /// this commit.
        /// </summary>
        public DLSResultEnum Commit(SIB8FieldEnum SIB8Field, string Value)
        {
            this.SIBField = SIB8Field;
            this.Value = Value;
            return Commit();

        }
        /// <summary>
        /// Sets field, value and occurrence through the validating setters, which mark the single
        /// path dirty, then commits. The array loop in Commit uses this overload for every entry.
        /// </summary>
        public DLSResultEnum Commit(SIB8FieldEnum SIB8Field, short Occurrence, string Value)
        {
            this.SIBField = SIB8Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();

        }

        /// <summary>
        /// Replaces the whole array through its validating setter and commits; a single triple
        /// still pending is sent too, before the array.
        /// </summary>
        public DLSResultEnum Commit(SIB8FieldSet[] SIB8FieldSets)
        {
            this.SIB8FieldSets = SIB8FieldSets;
            return Commit();
        }

        /// <summary>
        /// Resets to a state with nothing pending: both dirty flags false, a single triple of
        /// searchWindowSize, "7", occurrence 1, and array mode on. The one-entry array keeps the
        /// default occurrence 0, so Copy treats that entry as a placeholder.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;
            
            m_SIBField = SIB8FieldEnum.eAASIB8Field_searchWindowSize;
            m_FieldValue = "7";
            m_Occurrence = 1;

            m_SwitchOnArraySettings = true;
            m_SIB8FieldSets = new SIB8FieldSet[] { new SIB8FieldSet() };
            m_SIB8FieldSets[0].SIBField = SIB8FieldEnum.eAASIB8Field_searchWindowSize;
            m_SIB8FieldSets[0].FieldValue = "7";
        }
        #endregion
    }
}
