using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configures the fields in system information block type 5(SIB5). This step configures the eNodeB's SIB5, while
    /// the TAU accept in the ConnectionRelease command is responsible to for sending that information out to the UE.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureSIB5 : BaseConfigurationStep
    {
        #region SIB5 Fields
        
        /// <summary>
        /// List of fields available for SIB5 Configuration
        /// </summary>
        public enum SIB5FieldEnum : int
        {
            /// <summary>
            /// Number of inter-frequency carriers to allocate memory for.
            /// </summary>
            eAASIB5Field_InterFreqCarries_Num,

            /// <summary>
            /// The carrier to which the neighboring cells on LTE belong.  The frequency is specified in MHz. A valid value is anywhere between 2200 and 5999.
            /// </summary>
            eAASIB5Field_CarrierFreq,

            /// <summary>
            /// Required minimum RX level requirement in the given cell. E-UTRA specification section 6.3.6, table 6.3.6-1.  A valid value is anywhere between -120(-240 dBm) to -22(-44 dBm).
            /// </summary>
            eAASIB5Field_q_RxlevMin,

            /// <summary>
            /// cell reselection timer value for E-UTRAN/LTE in sec. Valid value is anywhere between 0 and 7.
            /// </summary>
            eAASIB5Field_t_ReselectionEUTRA,

            /// <summary>
            /// Threashold value to be used for reselection to a higher priority RAT/frequency than the current serving. Valid value is anywhere between 0 and 62.
            /// </summary>
            eAASIB5Field_ThreshXHigh,

            /// <summary>
            /// Threashold value to be used for reselection to a lower priority RAT/frequency than the current serving. Valid value is anywhere between 0 and 62.
            /// </summary>
            eAASIB5Field_ThreshXLow,

            /// <summary>
            /// Priority assigned to a frequency. Used in the mobility to judge whether measurement is necessary and at a later stage for reselection to the right carrier. A valid value is anywhere between 0 and 7.
            /// </summary>
            eAASIB5Field_CellReselectionPriority,

            /// <summary>
            /// Number of neighboring cell to be communicated to the UE in SIB5. A valid value is anywhere between 0 and 16.
            /// </summary>
            eAASIB5Field_NeighCellConfig,

            /// <summary>
            /// Offset value to be used for row/cell selection or reselection to a frequency band other than current serving/attached band. Valid value is anywhere between -254 and 254.
            /// </summary>
            eAASIB5Field_q_OffsetFreq,

            /// <summary>
            /// Required minimum quality requirement in the given cell. E-UTRA specification section 6.3.7, table 6.3.7-1.  A valid value is anywhere between -34 to -3.
            /// </summary>
            eAASIB5Field_q_QuakMin,

            /// <summary>
            /// Number of neighboring cell to be communicated to the UE in SIB5. A valid value is anywhere between 0 and 16
            /// </summary>
            eAASIB5Field_InterFreqNeighCells_Num,

            /// <summary>
            /// Physical Cell ID of the Neighboring cell. There are 504 PCI's in total. A valid value is anywhere between 0 and 503.
            /// </summary>
            eAASIB5Field_CellPhysicalCellId,

            /// <summary>
            /// offset specific for measured cell, used during random access reselection. A valid value is anywhere between -24 to 24.
            /// </summary>
            eAASIB5Field_Cell_q_OffsetCell,

            /// <summary>
            /// Whether Cell Reselection Priority information shall be sent to the UE
            /// </summary>
            eAASIB5Field_cellReselectionPriority_Enabled,

            /// <summary>
            /// Whether qualMin should be sent to the UE
            /// </summary>
            eAASIB5Field_q_QualMin_Enabled,

 	        /// <summary>
        	/// Whether InterFreqNeignbouringCellList should be sent to UE
	        /// </summary>
            eAASIB5Field_NeighCell_Enabled,

            /// <summary>
            /// CRS Antenna Port1 configuration
            /// </summary>
            eAASIB5Field_PresenceAntennaPort1,

            /// <summary>
            /// Treshold value to be used for re-selection towards Higher priority RAT/frequency than the current
            /// serving one. Valid values range is 0 to 31.
            /// </summary>
            eAASIB5Field_threshX_HighQ_R9,

            /// <summary>
            /// Treshold value to be used for re-selection towards Lower priority RAT/Frequency than the current
            /// serving orc one. Valid values range is 0 to 31.
            /// </summary>
            eAASIB5Field_threshX_LowQ_R9,

            /// <summary>
            /// Treshold value to decide whether to include the QLow and QHigh parameters. The softwrae can inlcude all additional q parameters for reselection by setting this to false. Valid values are 0 (excluded) or 1 (included).
            /// </summary>
            eAASIB5Field_threshX_Q_R9_Included

        } 
        #endregion
        
        /// <summary>
        /// Single-field settings (SIBField, Value, Occurrence) and the array settings in
        /// m_SIB5FieldSets are two separate ways to configure, and each has its own dirty flag.
        /// </summary>
        private SIB5FieldEnum m_SIBField;
        private string m_FieldValue;
        private bool m_SwitchOnArraySettings;
        private SIB5FieldSet[] m_SIB5FieldSets;
        private bool m_SIBField_IsDirty;
        private bool m_SIBFieldSets_IsDirty;
        private short m_Occurrence;
        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set { m_SwitchOnArraySettings = value; }
        }

        /// <summary>
        /// This is the instance of LTE this step belongs to.
        /// </summary>
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;
        
        // Flag used internally, and set only by the child class comitting settings.
        private bool bCommitArraySettings = false;

        /// <summary>
        /// Initializer
        /// </summary>
        public ConfigureSIB5(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        #region Component Properties

        /// <summary>
        /// Occurrence of the field to be configured.  For example, Neighbor Cell list spes all the cells
        /// for which informaiton is to be sent to the UE.  In this case, there will multiple occurrence of
        /// neighboring cells, so Occurrence = 1 to X, where X is the maximum number of Neighboring cells.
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
                // The single-field setters check the mode against the array switch, unless Commit
                // is replaying array entries.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// SIB5 Field to configure
        /// </summary>
        [Browsable(false)]
        public SIB5FieldEnum SIBField
        {
            get { return m_SIBField; }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_SIBField = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Value of SIB5 Field
        /// </summary>
        [Browsable(false)]
        public string Value
        {
            get
            {
                // Reads from the instrument when it is connected; the locally stored value comes
                // back only if the instrument object is null.
                string MSIB5Value = null;
                try
                {
                    eAirAccess.API.eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)
                        eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    if (eAA != null)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", m_SIBField);
                        // The read always uses occurrence 1, whatever Occurrence is set to.
                        MSIB5Value = eAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString((eAirAccess.API.LTEApi.SIB5Enum)m_SIBField, (short)1);
                    }
                    else
                        return m_FieldValue;
                }
                catch (Exception e)
                {
                    // Get the Error in to a string
                    throw new Exception("Could not get SIB5 value" + e.Message);
                }
                return MSIB5Value;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Set this property to configure SIB5 fields as an array of configurations.
        /// </summary>
        public SIB5FieldSet[] SIB5FieldSets
        {
            get
            {
                return m_SIB5FieldSets;
            }
            set
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                // Rejects arrays longer than MAX_SIB5FIELD_COUNT, which is 17.
                ValidateArray(value, MAX_SIB5FIELD_COUNT);
                m_SIB5FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Copies information from XMLNode placed in by the DLS Editor GUI to the respective
        /// Public properties created for the Step.
        /// </summary>
        /// <param name="val">XML Node passed in by the DLS Editor containing all the step's properties.</param>
        public override void Copy(XmlNode val)
        {
            object obj = this as object;
            // All fields are reset before the XML is applied, so any property missing from the
            // node falls back to its default.
            InitializeVars();

            // Remove all null elements from the node
            ArrayList DeletedNodes = new ArrayList();
            // Empty nodes are removed, and their positions are recorded in DeletedNodes so that
            // array entries can be remapped below.
            eNodeBRef.CleanupEmptyNodes(ref val, ref DeletedNodes);
            BaseStep.AssignValue(ref obj, val);

            //This part of the code is added to copy the array if it is set
            if (eNodeBRef.CheckForFieldSets(val))
            {
                int NodeCount = 0;
                SIB5FieldEnum[] temp = (SIB5FieldEnum[])Enum.GetValues(typeof(SIB5FieldEnum));
                // Entries still holding the default constructor values (CellPhysicalCellId,
                // occurrence 0) are assumed to have lost their field, so each one takes its field
                // from the next position in DeletedNodes, used in order.
                foreach (SIB5FieldSet aSetting in this.m_SIB5FieldSets)
                {
                    if (aSetting.Occurrence == 0)
                    {
                        if (aSetting.SIBField == SIB5FieldEnum.eAASIB5Field_CellPhysicalCellId)
                        {
                            // This relies on DeletedNodes holding enum ordinals; there must be at
                            // least as many of them as there are defaulted entries, or the index
                            // goes out of range.
                            aSetting.SIBField = temp[(int)DeletedNodes[NodeCount]];
                            NodeCount++;
                            // Needed for increment since the first one is the mandatory cell.
                            aSetting.Occurrence = 1;
                        }
                    }
                }
            }
            else
            {
                // first set of parameters used for arrays and then set of parameters for single field are at the config step level. 
                // i.e.: the 1st 4 will be used for Arrays then you'll have other configuration parameters like cell barring at the 
                // config step level that will apply to the single field methods. The comment above is for the 2nd if statement.

                // If both settings are turned on.  Prefer Array settings

                if (m_SIBField_IsDirty == true && m_SIBFieldSets_IsDirty == true)
                {
                    m_SIBField_IsDirty = false;
                }
                else if (m_SIBField_IsDirty == true && m_SIBFieldSets_IsDirty == false)
                {
                    // When only the single settings changed, they are copied into the first array
                    // entry so that array commit sends them too.
                    m_SIB5FieldSets[0].SIBField = m_SIBField;
                    m_SIB5FieldSets[0].FieldValue = m_FieldValue;
                    m_SIB5FieldSets[0].Occurrence = m_Occurrence;
                }
            }
        }

        /// <summary>
        /// Commit settings to hardware.
        /// </summary>
        
        public override DLSResultEnum Commit()
        {
            DLSResultEnum dlsresult = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI MEAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)
                    eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // Commit the single SIB5 Field if needed.
                if (m_SIBField_IsDirty == true)
                {
                    // Cleared before the instrument call, so a failed write is not tried again on
                    // the next Commit.
                    m_SIBField_IsDirty = false;
                    if (m_Occurrence == 0)
                    {
                        // The instrument treats occurrence 0 as invalid, so a zero occurrence is
                        // sent as 1.
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                    MEAA.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString((eAirAccess.API.LTEApi.SIB5Enum)m_SIBField, m_Occurrence, m_FieldValue);
                }

                // Commit the Array of settings if used.
                if (m_SIBFieldSets_IsDirty == true && m_SwitchOnArraySettings == true)
                {
                    m_SIBFieldSets_IsDirty = false;

                    // Each array entry is sent through the single-field Commit overload; the flag
                    // lets those setters run while in array mode.
                    bCommitArraySettings = true;
                    // Results from individual entries are overwritten by the unconditional success
                    // below; a failure shows up only as an exception.
                    foreach (SIB5FieldSet aSetting in m_SIB5FieldSets)
                        dlsresult = Commit(aSetting.SIBField, (short)aSetting.Occurrence, aSetting.FieldValue);
                    // If an entry throws, this line is never reached and the flag stays true
                    // afterwards.
                    bCommitArraySettings = false;
                }

                // Success is reported even when nothing was dirty and nothing was sent.
                dlsresult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB5.Commit, " + e.Message);
                throw new Exception(e.Message);
            }

            return dlsresult;
        }


        /// <summary>
        /// Overload for Commit() that configures a single SIB5 Field.
        /// </summary>
        /// <param name="SIB5Field">SIB5 Configuration value to modify.</param>
        /// <param name="Value">Value to configure the field as (in string form).</param>
        public DLSResultEnum Commit(SIB5FieldEnum SIB5Field, string Value)
        {
            // Occurrence is left unchanged, so the value from the last call is used again; it is
            // sent as 1 if it is 0.
            SIBField = SIB5Field;
            this.Value = Value;
            return Commit();
        }
        
        /// <summary>
        /// Overload for Commit() that configures a single SIB5 Field.
        /// </summary>
        /// <param name="SIB5Field">SIB5 Configuration value to modify.</param>
        /// <param name="Occurrence">SIB5 Configuration Occurrence</param>
        /// <param name="Value">Value to configure the field as (in string form).</param>
        public DLSResultEnum Commit(SIB5FieldEnum SIB5Field, short Occurrence, string Value)
        {
            SIBField = SIB5Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }

        /// <summary>
        /// Overload for Commit() that configures a an array of SIB5 Fields
        /// </summary>
        /// <param name="SIB5FieldSets">Array of SIB5 Configurations to apply.</param>
        public DLSResultEnum Commit(SIB5FieldSet[] SIB5FieldSets)
        {

            this.SIB5FieldSets = SIB5FieldSets;
            return Commit();
        }

        /// <summary>
        /// One field write: field, value as a string, and occurrence. The default entry
        /// (CellPhysicalCellId, "1", occurrence 0) is what Copy treats as a placeholder to remap.
        /// </summary>
        [Serializable]
        public class SIB5FieldSet
        {
            private SIB5FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            public SIB5FieldEnum SIBField
            {
                get { return m_SIBField; }
                set { m_SIBField = value; }
            }


            public string FieldValue
            {
                get { return m_Value; }
                set { m_Value = value; }
            }


            public int Occurrence
            {
                get { return m_Occurrence; }
                set { m_Occurrence = value; }
            }

            public SIB5FieldSet()
            {
                m_SIBField = SIB5FieldEnum.eAASIB5Field_CellPhysicalCellId;
                m_Value = "1";
                m_Occurrence = 0;
            }


            /// <summary>
            /// Occurrence defaults to 1, so entries built this way are never picked up by the
            /// placeholder remapping in Copy.
            /// </summary>
            public SIB5FieldSet(SIB5FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }

        /// <summary>
        /// Initializes variables and defautl values.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;
            m_SIBField = SIB5FieldEnum.eAASIB5Field_CellPhysicalCellId;
            m_FieldValue = "1";
            m_Occurrence = 1;

            // Array mode is on by default and starts with a single placeholder entry.
            m_SwitchOnArraySettings = true;
            m_SIB5FieldSets = new SIB5FieldSet[1] { new SIB5FieldSet() };

            m_SIB5FieldSets[0].SIBField = SIB5FieldEnum.eAASIB5Field_CellPhysicalCellId;
            m_SIB5FieldSets[0].FieldValue = "1";
        }

        // Constants
        private const int MAX_SIB5FIELD_COUNT = 17; // There can only be 16 neighboring cells to handover to, plus one serving cell.
    }
}
