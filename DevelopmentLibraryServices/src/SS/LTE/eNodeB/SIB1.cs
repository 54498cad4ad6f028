using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configuration step that writes SIB1 fields (the PLMN identity) to one eNodeB, one field set
    /// (field, value, occurrence) at a time. The UE file's PLMN settings set it for every eNodeB.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SIB1 : BaseConfigurationStep
    {
        /// <summary>
        /// MCC is declared first, so a default or unset field is MCC.
        /// </summary>
        public enum SIB1FieldEnum
        {
            MCC,
            MNC
        }

        [Serializable]
        public class SIB1FieldSet
        {
            public SIB1FieldEnum SIBField { get; set; }
            public string FieldValue { get; set; }
            public int Occurrence { get; set; }

            /// <summary>
            /// Until set, SIBField stays MCC, Occurrence 0 and FieldValue null.
            /// </summary>
            public SIB1FieldSet()
            {
            }

            public SIB1FieldSet(SIB1FieldEnum SIBField, string FieldValue, int Occurrence)
            {
                this.SIBField = SIBField;
                this.FieldValue = FieldValue;
                this.Occurrence = Occurrence;
            }
        }

        [NonSerialized]
        internal eNodeB eNodeBRef;

        private SIB1FieldSet[] m_SIB1FieldSets;
        private bool m_SIB1FieldSets_IsDirty;
        /// <summary>
        /// Only assigning the property marks it dirty. Changing elements of the held array in place
        /// is not sent until an array is assigned again. A null array makes Commit fail with a
        /// DLSException.
        /// </summary>
        public SIB1FieldSet[] SIB1FieldSets
        {
            get { return m_SIB1FieldSets; }
            set
            {
                m_SIB1FieldSets = value;
                m_SIB1FieldSets_IsDirty = true;
            }
        }

        public SIB1(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The step starts empty and clean, so Commit sends nothing until field sets are
            // assigned.
            m_SIB1FieldSets = new SIB1FieldSet[0];
            SetDirtyBits(false);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SIB1FieldSets_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            try
            {
                // There is no control-mode check here, so every dirty Commit reaches the
                // instrument.
                if (m_SIB1FieldSets_IsDirty)
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    foreach (SIB1FieldSet set in m_SIB1FieldSets)
                    {
                        // Any field other than MCC maps to the MNC field.
                        eAASIB1FieldEnum field = set.SIBField == SIB1FieldEnum.MCC ? eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mcc : eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mnc;
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].SetSIBFieldAsString", field, set.Occurrence, set.FieldValue);
                        // In an unchecked context the cast keeps the low 16 bits, so an occurrence
                        // of 65537 is sent as 1. Sets go out in array order, so a repeated field
                        // and occurrence is written twice and the later value is sent last.
                        eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString(field, (short)set.Occurrence, set.FieldValue);
                    }
                    // If a send throws partway, the flag stays set, and the next Commit resends
                    // every set, including those already written.
                    m_SIB1FieldSets_IsDirty = false;
                }
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ExceptionInfo)
            {
                throw new DLSException(ExceptionInfo);
            }
        }
    }

    /// <summary>
    /// The COM-visible, browsable form of SIB1.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureSIB1 : SIB1
    {
        public ConfigureSIB1(eNodeB instance)
            : base(instance)
        {
        }
    }
}
