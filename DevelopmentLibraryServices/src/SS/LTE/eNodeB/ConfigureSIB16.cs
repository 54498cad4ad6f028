using System;
using eAirAccess.API;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.SS.LTE;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The ConfigureSIB16 class has the methods and properties used to enable or 
    /// disable ConfigureSIB16 to the LTEEMU
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureSIB16 : BaseConfigurationStep
    {
        // max 10 fields can be set at a time
        private const int MAX_SIB16FIELD_COUNT = 10;

        /// <summary>
        /// These are passed straight to SetSIBFieldAsString, so their order and the explicit 0
        /// start define the values the emulator receives. Do not reorder or insert members in the
        /// middle.
        /// </summary>
        public enum SIB16FieldEnum
        {
            SIB16Field_Time_Info_R11_Included = 0,               //Include Time_Info-R11 in SystemInformation.
            SIB16Field_Day_Light_Saving_Time_R11_Included,       //Include Day_Light_Saving_Time_R11 in SystemInformation.
            SIB16Field_Day_Light_Saving_Time_R11,                //Day_Light_Saving_Time_R11 value either ture or false
            SIB16Field_Leap_Seconds_R11_Included,                //Include Leap_Seconds_R11 in SystemInformation.
            SIB16Field_Leap_Seconds_R11,                         //Leap_Seconds_R11 value either ture or false 
            SIB16Field_Local_Time_Offset_R11_Included,           //Include Local_Time_Offset_R11 in SystemInformation.
            SIB16Field_Local_Time_Offset_R11,                    //Local_Time_Offset_R11 value either ture or false 

        };


        private SIB16FieldEnum m_SIBField;
        private bool m_SIBField_IsDirty;

        private SIB16FieldSet[] m_SIB16FieldSets;
        private bool m_SIBFieldSets_IsDirty;

        private string m_FieldValue;
        private System.Int16 m_Occurrence;


        /// <summary>
        /// Set the SIBData Fields thru out an array of structure.
        /// Max 10 fields are supported at a time
        /// </summary>
        public SIB16FieldSet[] SIB16FieldSets
        {
            get
            {
                return m_SIB16FieldSets;
            }
            set
            {
                // The array is validated against the maximum of ten entries before it is stored or
                // marked dirty. If validation throws, the previous array and flag stay unchanged.
                ValidateArray(value, MAX_SIB16FIELD_COUNT);
                m_SIB16FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        /// <summary>
        /// The eNodeB reference.
        /// </summary>
        [NonSerialized]
        internal  eNodeB eNodeBRef = null;

        /// <summary>
        /// Set only while a batch is being sent. It is raised and lowered around the loop in
        /// Commit.
        /// </summary>
        private bool bCommitArraySettings = false;

        /// <summary>
        /// Constructor to ConfigureSIB16 class 
        /// </summary>
        public ConfigureSIB16(eNodeB instance)
        {
            // eNodeBRef is set before InitializeVars because Commit needs it to reach the emulator
            // and the eNodeB index.
            eNodeBRef = instance;
            InitializeVars();
        }


        /// <summary>
        /// Initializes this object's private members
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIBField = SIB16FieldEnum.SIB16Field_Time_Info_R11_Included;
            m_FieldValue = "ture";
            m_Occurrence = 1;
            // Only the batch flag is cleared here. The single-field flag keeps its default of
            // false, so a freshly built step sends nothing from the single-field path.
            SetDirtyBits(false);
            // The default batch holds one entry that includes Time_Info_R11 with occurrence 0,
            // which is sent as 1.
            m_SIB16FieldSets = new SIB16FieldSet[] { new SIB16FieldSet() };
            m_SIB16FieldSets[0].SIBField = SIB16FieldEnum.SIB16Field_Time_Info_R11_Included;
            m_SIB16FieldSets[0].FieldValue = "true";
        }

        /// <summary>
        /// Sets the Dirty bits of the corresponding SIBField values
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SIBFieldSets_IsDirty = DirtyBitState;
        }


        /// <summary>
        /// Overrides test execution; invokes the correct method of this instrument object.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Requires the E2010 network emulator to be registered on the selected platform as
                // a CeAirAccess instance. Otherwise the cast or lookup throws, and the exception
                // is wrapped below.
                eAirAccessAPI eAAObj =
                    ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_SIBField_IsDirty : ", m_SIBField_IsDirty);
                if (m_SIBField_IsDirty)
                {
                    m_SIBField_IsDirty = false;

                    // An Occurrence of 0 is raised to 1 before sending. SIB16FieldSet defaults
                    // Occurrence to 0, so default batch entries go out as occurrence 1.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_SIBField, m_Occurrence, m_FieldValue : ",
                                        m_SIBField, m_Occurrence, m_FieldValue);
                    // Only the fields last stored by Commit(field, occurrence, value) or by the
                    // defaults are sent. The batch flag is checked separately after this.
                    eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(m_SIBField, m_Occurrence, m_FieldValue);
                }

                if (m_SIBFieldSets_IsDirty)
                {
                    m_SIBFieldSets_IsDirty = false;

                    // Force Commit against any set fields even if the field is not dirty
                    bCommitArraySettings = true;
                    foreach (SIB16FieldSet s in m_SIB16FieldSets)
                    {
                        // The nested Commit(field, occurrence, value) sets this flag itself, so
                        // the single-field branch fires once per entry. Processing stops at the
                        // first entry whose call throws.
                        m_SIBField_IsDirty = true;
                        // Occurrence is an int here but is cast to Int16. In the default unchecked
                        // context, values outside -32768..32767 wrap silently. Each pass
                        // overwrites result, and the value is replaced below anyway.
                        result = Commit(s.SIBField, (System.Int16)s.Occurrence, s.FieldValue);
                    }
                    bCommitArraySettings = false;
                }
                // Always return success
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure surfaces as DLSError. A batch entry that fails is wrapped once by
                // the nested call and again here.
                throw new DLSError(e);
            }
            return result;
        }

        /// <summary>
        /// sets eNode B parameters for SIB16 using values set for this class.
        /// </summary>
        /// <param name="DLSResultEnum">SIB16FieldEnum SIB16Field, Occurrence of this particular Field, Value</param>
        /// <value>Field Value type.</value>
        public DLSResultEnum Commit(SIB16FieldEnum SIB16Field, short Occurrence, string Value)
        {
            m_SIBField = SIB16Field;
            m_FieldValue = Value;
            m_Occurrence = Occurrence;
            m_SIBField_IsDirty = true;
            return Commit();
        }

        /// <summary>
        /// sets eNode B parameters for SIBField using array of structures.
        /// </summary>
        /// <param name="DLSResultEnum">SIB16FieldSet[] SIB16FieldSets</param>
        /// <value>Array of SIB Field Value type.</value>
        public DLSResultEnum Commit(SIB16FieldSet[] SIB16FieldSets)
        {
            // Assigns through the property rather than the field, so the ten-entry limit is
            // enforced before committing.
            this.SIB16FieldSets = SIB16FieldSets;
            return Commit();
        }

        /// <summary>Define the available SIB16 set parameters.</summary>
        [Serializable]
        public class SIB16FieldSet
        {
            private SIB16FieldEnum m_SIBField;
            private string m_Value;
            private int m_Occurrence;

            /// <summary>
            /// Gets and sets SIBField.
            /// </summary>
            public SIB16FieldEnum SIBField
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
            /// Gets and sets Field Value Wrapper.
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
            /// Gets and sets Occurrence of the field default zero.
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
            /// Class constructor.
            /// </summary>
            public SIB16FieldSet()
            {
                m_SIBField = SIB16FieldEnum.SIB16Field_Time_Info_R11_Included;
                m_Value = "true";
                // Zero is never sent; Commit raises it to 1.
                m_Occurrence = 0;
            }
            /// <summary>
            /// Parameterized constructor.
            /// </summary>
            public SIB16FieldSet(SIB16FieldEnum SIBField, string Value, int Occurrence)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }
    }
}
