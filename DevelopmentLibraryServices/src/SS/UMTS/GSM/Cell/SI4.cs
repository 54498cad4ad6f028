using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// One field of the cell's SI4, set in the GERAN NE's BTS as SI3 sets its own.
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SI4 : BaseConfigurationStep
    {
        private string m_SI4Field;
        private int m_FieldValue;
        private bool m_SIBField_IsDirty;
        [NonSerialized]
        internal Cell BTSRef = null;

        public string SIBField
        {
            set
            {
                this.m_SI4Field = value;
                this.m_SIBField_IsDirty = true;
            }
            get
            {
                return this.m_SI4Field;
            }
        }

        public int FieldValue
        {
            set
            {
                this.m_FieldValue = value;
                this.m_SIBField_IsDirty = true;
            }
            get
            {
                return this.m_FieldValue;
            }
        }

        public SI4(Cell instance)
        {
            this.BTSRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Starts clean, so a Commit before any field is set makes no instrument call.
            this.m_SIBField_IsDirty = false;
            this.m_SI4Field = String.Empty;
            this.m_FieldValue = 0;
        }

        public override DLSResultEnum Commit()
        {
            // With nothing changed since the last send there is no call, and the result is still
            // success.
            if (this.m_SIBField_IsDirty)
            {
                AAHSWrapper DLSWrap = (AAHSWrapper)(this.BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR));
                GERANNEBSC APIRNC = (GERANNEBSC)DLSWrap.GERANNEBSC;
                DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS[" + (this.BTSRef.BTSIndex + 1).ToString() + "].InsertSibFieldValue",
                                       new object[] { GERAN_SIB_TYPE.Aeroflex_GERAN_SIB_TYPE_4, this.m_SI4Field, this.m_FieldValue });
                // BTS numbers on the instrument are 1-based. Exceptions here are neither caught
                // nor wrapped, and the dirty flag then stays set for a retry.
                APIRNC.BTS[this.BTSRef.BTSIndex + 1].InsertSibFieldValue(GERAN_SIB_TYPE.Aeroflex_GERAN_SIB_TYPE_4, this.m_SI4Field, this.m_FieldValue);
                this.m_SIBField_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        public DLSResultEnum Commit(string SIBField, int Value)
        {
            // The setters mark the step dirty, so this overload always sends.
            this.SIBField = SIBField;
            this.FieldValue = Value;
            return this.Commit();
        }
    }

    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureSIB4 : SI4
    {
        public ConfigureSIB4(Cell instance)
            : base(instance)
        {
        }
    }
}
