using System;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// Class for Configuring SI1 Parameters for 2G BTS
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SI1 : BaseConfigurationStep
    {
        /// <summary>
        /// The BTS link is not serialized; after deserialization a dirty Commit fails when it reads
        /// BTSRef.
        /// </summary>
        [field: NonSerializedAttribute()]
        internal Cell BTSRef = null;
        /// <summary>
        /// Gets and Sets the SIB Field
        /// </summary>
        public String SIBField
        {
            get 
            { 
                return m_SI1Field; 
            }
            set 
            { 
                m_SI1Field = value; 
                m_SIBField_IsDirty = true; 
            }
        }
        /// <summary>
        /// Gets and Sets the Field Value
        /// </summary>
        public int FieldValue
        {
            get 
            { 
                return m_FieldValue; 
            }
            set 
            { 
                m_FieldValue = value; 
                m_SIBField_IsDirty = true; 
            }
        }

        private String m_SI1Field;
        private int m_FieldValue;
        private bool m_SIBField_IsDirty;
        
        /// <summary>
        /// Constructor for SI1 Parameters
        /// </summary>
        /// <param name="instance">Reference Pointer to the Cell <see cref="Cell"/></param>
        public SI1(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes the member Vars
        /// </summary>
        override protected void InitializeVars()
        {
            // Starts clean, so Commit sends nothing until SIBField or FieldValue is set.
            m_SIBField_IsDirty = false;
            m_SI1Field = string.Empty;
            m_FieldValue = 0;
        }

        /// <summary>
        /// Implements the SI1 parameter configuration
        /// </summary>
        /// <returns>Success/Failure</returns>
        override public DLSResultEnum Commit()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            
                // A clean state still returns success, so repeating Commit without changes sends
                // no instrument command.
                if (m_SIBField_IsDirty)
                {
                    AAHSWrapper Handle = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    IGERANNEBSC TempBSCHandle = (IGERANNEBSC)Handle.GERANNEBSC;

                    // The BTS collection is addressed one based, so BTSIndex 0 selects BTS[1] in
                    // both the trace and the call.
                    DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1).ToString() + "].InsertSibFieldValue", AirAccessHSLib.GERAN_SIB_TYPE.GERAN_SIB_1, m_SI1Field, m_FieldValue);

                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)TempBSCHandle.BTS)[BTSRef.BTSIndex + 1]).InsertSibFieldValue(AirAccessHSLib.GERAN_SIB_TYPE.GERAN_SIB_1, m_SI1Field, m_FieldValue);

                    // Only one field and value pair is held; each setter replaces it, so only the
                    // last pair before Commit is sent.
                    m_SIBField_IsDirty = false;
                }
                RetVal = DLSResultEnum.DLS_SUCCESS;
            return RetVal;            
        }

        /// <summary>
        /// Overloaded function for configuring the SI1 parameters.
        /// </summary>
        /// <param name="SIBField">Gets the SIB Field in string format</param>
        /// <param name="Value">Gets the Field Value</param>
        /// <returns>Success/Failure</returns>
        public DLSResultEnum Commit(string SIBField, int Value)
        {
            this.SIBField = SIBField;
            this.FieldValue = Value;
            return Commit();
        }
    }

    /// <summary>
    /// Class for Configure the SI1 Parameters on 2G BTS
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureSIB1 : SI1
    {
        /// <summary>
        /// Constructor for the SIB1 Parameter
        /// </summary>
        /// <param name="instance">Reference pointer to the Cell object <see cref="Cell"/></param>
        public ConfigureSIB1(Cell instance) : base(instance)
        {
            // BTSRef is assigned again after the base constructor set it; this subclass adds COM
            // and designer visibility over SI1.
            BTSRef = instance;
        }
    }
}
