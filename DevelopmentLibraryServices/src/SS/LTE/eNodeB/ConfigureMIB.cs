using System;
using System.Xml;
using System.Collections;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    //////////////////////////////////////////////////////////////////
    //CONFIGURE MIB-SPECIFIC CODE
    //////////////////////////////////////////////////////////////////

    /// <summary>
    /// Step class to configure MIB fields
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureMIB : BaseConfigurationStep
    {
        ///<summary>Enum for all the configurable MIB fields</summary>
        public enum MIBFieldEnum 
        {
            MIBField_dlBandwidth,
            MIBField_phich_resource
        };
        /// <summary> MIB configuration class
        /// </summary>
        [Serializable]
        public class MIBFieldSet
        {
            ///<summary>Private variable which holds the MIB field</summary>
            private MIBFieldEnum m_MIBField;
            ///<summary>Private variable which holds the field value</summary>
            private string m_FieldValue;
            ///<summary>Private variable which holds the Occurance index</summary>
            private int m_Occurrence;

            ///<summary>Default constructor</summary>
            public MIBFieldSet()
            {
                m_FieldValue = "oneSixth";
                m_MIBField = MIBFieldEnum.MIBField_phich_resource;
                m_Occurrence = 0;
            }
            ///<value>MIB Field enum</value>
            public MIBFieldEnum MIBField
            {
                get { return m_MIBField; }
                set { m_MIBField = value; }
            }
            public string FieldValue
            {
                get { return m_FieldValue; }
                set { m_FieldValue = value; }
            }
            public int Occurrence
            {
                get { return m_Occurrence; }
                set { m_Occurrence = value; }
            }
            ///<param name="MIBField">MIB field</param>
            ///<param name="Value">MIB Value</param>
            ///<param name="Occurrence">MIB field occurrence</param>
            public MIBFieldSet(MIBFieldEnum MIBField, string Value,int Occurrence=1)
            {
                this.MIBField = MIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        };

        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        ///<summary>Maximum number of MIB field sets</summary>
        private const int MAX_MIBFIELD_COUNT = 2;

        ///<summary>Private variable which holds the MIB field</summary>
        private MIBFieldEnum m_MIBField;

        ///<summary>Private variable which holds the actual Field</summary>
        private string m_FieldValue;

        ///<summary>Private variable to hold array settings switch</summary>
        private bool m_SwitchOnArraySettings;

        ///<summary>Private variable which holds the MIB field sets</summary>
        private MIBFieldSet[] m_MIBFieldSets;

        ///<summary>Private variable which holds the Occurance index</summary>
        private short m_Occurrence;

        ///<summary>Private variable which turns on/off Configuration </summary>
        private bool bCommitArraySettings = false;

        ///<summary>Dirty Bit for MIB field</summary>
        private bool m_MIBField_IsDirty = false;

        ///<summary>Dirty Bit for MIBFieldSets</summary>
        private bool m_MIBFieldSets_IsDirty = false;

        ///<summary>Property to switch off Array settings</summary>
        [System.ComponentModel.Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set { m_SwitchOnArraySettings = value; }
        }
        ///<summary>Property to set Occurance of the variable</summary>
        [System.ComponentModel.Browsable(false)]
        public short Occurrence
        {
                get { return m_Occurrence; }
            set
            {
                //Validate settings first
                ValidateSingleSettings(SwitchOnArraySettings, bCommitArraySettings);
                
                m_Occurrence = value;
                m_MIBField_IsDirty = true;
            }
        }
        ///<summary>Property to set the MIB field.</summary>
        [System.ComponentModel.Browsable(false)]
        public MIBFieldEnum MIBField
        {
            get { return m_MIBField; }
            set { 
                //Validate settings first
                ValidateSingleSettings(SwitchOnArraySettings, bCommitArraySettings);
                m_MIBField = value; 
                m_MIBField_IsDirty = true;
            }
        }
        ///<summary>Property to set value for a MIB configuration.</summary>
        [System.ComponentModel.Browsable(false)]
        public string Value
        {
            get
            {
                //For user to read MIB value
                string val = null;

                try
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (eAAObj != null)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].GetSIBFieldAsString", m_MIBField);
                        // The MIB field is read through the SIB string accessor, always at
                        // occurrence 1, whatever Occurrence holds.
                        val = eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString(m_MIBField, 1);
                    }
                    else//Look into the variable
                    {
                        // With no emulator session the last value assigned through the setter is
                        // returned instead of a live read.
                        return m_FieldValue;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including a missing emulator entry, is rethrown as a plain
                    // Exception with the original message appended and the inner exception
                    // dropped.
                    throw new Exception("Could not get SIB2 value"+e.Message);
                }
                return val;
            }
            set { 
                //Validate settings first
                ValidateSingleSettings(SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value; 
                m_MIBField_IsDirty = true;
            }
        }
        ///<summary>Property to set MIB Field Settings.</summary>
        public MIBFieldSet[] MIBFieldSets
        {
            get { return m_MIBFieldSets; }
            set 
            {
                // The array is checked against the switch and limited to MAX_MIBFIELD_COUNT
                // entries before it replaces the current sets and marks them dirty.
                ValidateArraySettings(SwitchOnArraySettings);
                ValidateArray(value, MAX_MIBFIELD_COUNT);
                m_MIBFieldSets = value;
                m_MIBFieldSets_IsDirty = true;
            }
        }
        /// <summary>
        /// MIB configuration step class
        /// </summary>
        /// <param name="instance">Reference to the eNodeB</param>
        public ConfigureMIB(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// To copy XML definition
        /// </summary>
        /// <param name="val"></param>
        public override void Copy(XmlNode val) 
        {
            object o = this;
            ArrayList FieldSetList = new ArrayList();//Stores FieldSets indices
            // Defaults are restored first so that only the field sets defined in the XML take
            // effect; the dirty bits are cleared here too.
            InitializeVars();//Setting default value of OccurrenceCount then only defined FieldSet values will be considered
            // Blank field sets are removed from the node, and their indices are collected in
            // FieldSetList for the fix-up below.
            eNodeBRef.CleanupEmptyNodes(ref val, ref FieldSetList);//Remove blank MIBFieldSets/None just to additional processing later
            BaseStep.AssignValue(ref o, val);
            
            if (eNodeBRef.CheckForFieldSets(val))//Only when there are MIBFieldSets this portion applies
            {
                int iCount = 0;
                MIBFieldEnum[] MIBFieldValues = (MIBFieldEnum[])Enum.GetValues(typeof(ConfigureMIB.MIBFieldEnum));
                foreach (MIBFieldSet MIBFieldSet in m_MIBFieldSets)
                {
                    // A set left at the constructor defaults (occurrence 0, phich_resource) is
                    // treated as blank. It takes the enum value at the next index saved in
                    // FieldSetList, in order, and occurrence 1.
                    if (MIBFieldSet.Occurrence == 0 && MIBFieldSet.MIBField == MIBFieldEnum.MIBField_phich_resource)//This covers case all MIBFieldsets are empty & phich_reource set to None
                    {
                        // iCount moves forward only on blank sets, so the number of blank sets
                        // must not exceed the number of entries in FieldSetList.
                        MIBFieldSet.MIBField = MIBFieldValues[(int)FieldSetList[iCount]];
                        MIBFieldSet.Occurrence = 1;//This is the only occurence for all MIBs
                        iCount++;
                    }
                }
            }
            else if (m_MIBField_IsDirty && m_MIBFieldSets_IsDirty)//Checks for both. If user sets both then the single MIBField setting is dropped.
            {
                //Clean up m_MIBField_IsDirty
                m_MIBField_IsDirty = false;
            }
            else if (m_MIBField_IsDirty && !m_MIBFieldSets_IsDirty)
            {
                //Either MIBField or MIBFieldSets dirty at a time
                m_MIBFieldSets[0].MIBField = m_MIBField;
                m_MIBFieldSets[0].FieldValue = m_FieldValue;
                m_MIBFieldSets[0].Occurrence = m_Occurrence;
            }
        }
        ///<summary>Initializes all the variables necessary</summary>
        protected override void InitializeVars() 
        {
            m_MIBField_IsDirty = false;
            m_MIBFieldSets_IsDirty = false;
            m_MIBField = MIBFieldEnum.MIBField_phich_resource;
            m_FieldValue = "oneSixth";
            m_SwitchOnArraySettings = true;
            m_Occurrence = 1;
            // The default is a single set, phich_resource with "oneSixth", even though up to two
            // are allowed.
            m_MIBFieldSets = new MIBFieldSet[1];
            m_MIBFieldSets[0] = new MIBFieldSet();
            m_MIBFieldSets[0].MIBField = MIBFieldEnum.MIBField_phich_resource;
            m_MIBFieldSets[0].FieldValue = "oneSixth";
        }
        ///<summary>MIB configuration function - Commit Function</summary>
        ///<returns>DLSMain.DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                if (m_MIBField_IsDirty)
                {
                    // The flag is cleared before the call, so the field is not resent if the call
                    // throws.
                    m_MIBField_IsDirty = false;//Cleaning up as Validation being done in Commit
                    // Occurrence 0 is rejected by the emulator, so it is raised to 1 before the
                    // call.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;//to avoid zero occur error
                    }
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].SetSIBFieldAsString", m_MIBField, m_Occurrence, m_FieldValue);
                    eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_MIBField, m_Occurrence, m_FieldValue);
                }
                // Array sets are sent only while SwitchOnArraySettings is on. The flag is cleared
                // first, because each per-set Commit below reenters this method.
                if (m_MIBFieldSets_IsDirty && m_SwitchOnArraySettings)
                {
                    m_MIBFieldSets_IsDirty = false;//Cleaning up as Validation being done in Commit
                    // The flag is raised while sets are replayed through the single-field setters,
                    // so their validation accepts them. If a set throws, the flag stays raised.
                    bCommitArraySettings = true; //Deliberately setting to on, off at the end.
                    foreach (MIBFieldSet MIBFieldSet in m_MIBFieldSets)
                    {
                        // Each set goes out as a single-field commit, and only the result of the
                        // last one is kept in tmp. tmp is then overwritten with success anyway.
                        tmp = Commit(MIBFieldSet.MIBField, (short)MIBFieldSet.Occurrence, MIBFieldSet.FieldValue);
                    }
                    bCommitArraySettings = false;
                }
                tmp = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB2.Commit, " + e.Message);
                throw new Exception(e.Message);
            }

            return tmp;
        }
        ///<summary>Function to set MIB Field (single occurance)</summary>
        ///<param name="MIBField">MIB Field</param>
        ///<param name="Occurrence">Occurance of MIB field</param>
        ///<param name="Value">Value of Field</param>
        ///<returns>DLSMain.DLSResultEnum</returns>
        public DLSResultEnum Commit(MIBFieldEnum MIBField, short Occurrence, string Value)
        {
            // The field, the value and the occurrence are assigned first, which marks the single
            // field dirty. The parameterless Commit then sends them.
            this.MIBField = MIBField;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }
        ///<summary>Function to set MIB Field Sets</summary>
        ///<param name="MIBFieldSets">MIB Field Set</param>
        ///<returns>DLSMain.DLSResultEnum</returns>
        public DLSResultEnum Commit(MIBFieldSet[] MIBFieldSets)
        {
            this.MIBFieldSets = MIBFieldSets;
            return Commit();
        }
    }
}
