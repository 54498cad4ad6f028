/*
 * Holds System Information Block 1 field edits for a cell and writes them to the network
 * emulator's RNC through SetSIBIEContents. A single edit is a field name, an integer value and an
 * occurrence. An array of SIB1FieldSet items carries several edits, and each is committed by
 * passing it through the single-edit path. Two dirty flags record which form changed, and Copy
 * reconciles them after values are loaded from XML. An array-mode flag and an in-progress flag are
 * passed to validation helpers before any setter stores its value.
 */
using System;
using System.ComponentModel;
using AirAccessHSLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SIB1 : BaseConfigurationStep
    {
        #region "private Members"

        /// <summary>
        /// Upper bound passed to ValidateArray when SIB1FieldSets is assigned.
        /// </summary>
        private const int MAX_SIB1FIELD_COUNT = 100;
        string m_SIB1Field;
        int m_FieldValue;
        int m_Occurrence;
        /// <summary>
        /// Set to true by InitializeVars. Commit sends the array only while this is true.
        /// </summary>
        bool m_SwitchOnArraySettings;
        SIB1FieldSet[] m_SIB1FieldSets;
        /// <summary>
        /// True only while Commit walks the array, so the single-field setters reached through
        /// Commit(string,int,int) are validated knowing an array commit is running.
        /// </summary>
        private bool bCommitArraySettings = false;

        #endregion

        #region "Dirty Bits Control"

        /// <summary>
        /// Set by the three single-field setters. Together with the array flag it starts false, so
        /// a fresh object sends nothing on Commit.
        /// </summary>
        private bool m_SIBField_IsDirty;
        /// <summary>
        /// Set only by the SIB1FieldSets setter.
        /// </summary>
        private bool m_SIBFieldSets_IsDirty;

        #endregion

        #region "Properties"
        [Browsable(false)]
        public string SIBField
        {
            get { return (m_SIB1Field); }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_SIB1Field = value;
                m_SIBField_IsDirty = true;

            }
        }

        [Browsable(false)]
        public int FieldValue
        {
            get { return (m_FieldValue); }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_FieldValue = value;
                m_SIBField_IsDirty = true;

            }
        }

        [Browsable(false)]
        public int Occurrence
        {
            get { return (m_Occurrence); }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_Occurrence = value;
                m_SIBField_IsDirty = true;

            }
        }

        public SIB1FieldSet[] SIB1FieldSets
        {
            get { return m_SIB1FieldSets; }
            set
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_SIB1FIELD_COUNT);
                m_SIB1FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set
            {
                // Changing the mode marks nothing dirty. It only feeds validation and decides
                // whether Commit sends the array.
                m_SwitchOnArraySettings = value;
            }
        }
        #endregion

        /// <summary>
        /// One SIB1 edit. Occurrence defaults to 1 in both constructors, while the parameterless
        /// one leaves the name null and the value 0.
        /// </summary>
        public class SIB1FieldSet
        {
            string m_SIBField;
            int m_FieldValue;
            int m_Occurrence;
            public SIB1FieldSet()
            {
                m_Occurrence = 1;
            }
            public string SIBField
            {
                get { return (m_SIBField); }
                set
                {

                    m_SIBField = value;

                }
            }

            public int FieldValue
            {
                get { return (m_FieldValue); }
                set
                {

                    m_FieldValue = value;

                }
            }

            public int Occurrence
            {
                get { return (m_Occurrence); }
                set
                {

                    m_Occurrence = value;

                }
            }
            public SIB1FieldSet(string SIBField, int Value, int Occurrence = 1)
            {
                this.SIBField = SIBField; FieldValue = Value; this.Occurrence = Occurrence;
            }
        }

        [NonSerialized]
        internal Cell CellRef = null;

        public SIB1(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes the properties of this class
        /// </summary>   
        protected override void InitializeVars()
        {
            m_SIBField_IsDirty = false;
            m_SIBFieldSets_IsDirty = false;
            // Default edit sets field t_312 to 10 at occurrence 1. It is held both as the single
            // edit and as the one array entry.
            m_SIB1Field = "t_312";
            m_FieldValue = 10;
            m_Occurrence = 1;
            m_SwitchOnArraySettings = true;            
            m_SIB1FieldSets = new SIB1FieldSet[1];
            m_SIB1FieldSets[0] = new SIB1FieldSet();
            m_SIB1FieldSets[0].SIBField = "t_312";
            m_SIB1FieldSets[0].FieldValue = 10;

        }

        /// <summary>
        /// Copies all the properties from the ConfigurationStep object
        /// </summary>
        /// <param name="val">The XMLNode from which to get the values</param>
        public override void Copy(System.Xml.XmlNode val)
        {
            // AssignValue takes a ref object, so a local stands in for this.
            object o = this;
            AssignValue(ref o, val);

            // If the XML set only single-field values, they are copied into the first array entry
            // so both forms agree. The array flag stays false, so Commit sends the single edit
            // directly.
            if ((m_SIBField_IsDirty && (m_SIBFieldSets_IsDirty == false)))
            {
                m_SIB1FieldSets[0].SIBField = m_SIB1Field;
                m_SIB1FieldSets[0].FieldValue = m_FieldValue;
                m_SIB1FieldSets[0].Occurrence = m_Occurrence;
            }
            else if ((m_SIBField_IsDirty && m_SIBFieldSets_IsDirty))
            {
                // When both forms were set, dropping the single flag makes Commit skip the direct
                // call and send only the array entries, and only if array mode is on.
                m_SIBField_IsDirty = false;
            }
        }

        /// <summary>
        /// Commits all the settings in this object
        /// </summary>    
        /// <returns>DLSResult</returns>    
        /// <remarks>
        /// <para>Commits all the settings in this object, configuring the phone as per the settings </para>        
        /// </remarks>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum functionReturnValue = DLSResultEnum.DLS_ERROR;

            try
            {
                int AACellIndex = CellRef.GetAACellIndex();
                int AANodeBIndex = CellRef.GetAANodeBIndex();

                AAHSWrapper AAWrapper = (AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI rnc = (AirAccessHSRNCAPI)AAWrapper.RNC;

                // The single edit goes first, then the array, and both can be sent in one Commit.
                if (m_SIBField_IsDirty)
                {
                    string apiCmd = "AAHS.CN.RNC[1].NodeB[" + AANodeBIndex + "].Cell[" + AACellIndex + "].SetSIBIEContents";
                    DLSMain.InstrumentAPITrace(apiCmd, AAHS_SIB_TYPE.SIB1, m_SIB1Field, m_Occurrence, m_FieldValue);
                    rnc.NodeB[AANodeBIndex].Cell[AACellIndex].SetSIBIEContents(AAHS_SIB_TYPE.SIB1, m_SIB1Field, m_Occurrence, m_FieldValue);
                    m_SIBField_IsDirty = false;
                }
                if (m_SIBFieldSets_IsDirty && m_SwitchOnArraySettings)
                {
                    // The flag is cleared before the loop because each item goes through
                    // Commit(string,int,int), which calls this method again. With the flag already
                    // false, that inner call sends only its own single edit and does not restart
                    // the loop. For example, two entries produce two SetSIBIEContents calls.
                    m_SIBFieldSets_IsDirty = false;
                    // Marks the loop as running so the single-field setters validate against it.
                    // It is reset after the loop.
                    bCommitArraySettings = true;
                    foreach (var FieldSet in m_SIB1FieldSets)
                    {
                        // Each item's result is overwritten by the success assigned after the
                        // loop.
                        functionReturnValue = Commit(FieldSet.SIBField, FieldSet.FieldValue, FieldSet.Occurrence);

                    }
                    bCommitArraySettings = false;
                }
                // Success is returned whenever no exception occurs, including when nothing was
                // dirty. A null RNC shows up only as an exception when something is dirty.
                functionReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {

                DLSMain.InstrumentAPITrace("Exception in WCDMA.Cell.SIB1.Commit, " + ex.Message);
                // After tracing, the error is rethrown as a plain Exception carrying only the
                // message.
                throw new Exception(ex.Message);
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Commits all the settings in this object
        /// </summary>   
        /// <param name="SIBField">SIB1 Field Name </param>  
        /// <param name="Value">Value for the field </param>  
        /// <param name="Occurrence">Occurrence of the Field Name </param>    
        /// /// <returns>DLSResult</returns>    
        /// <remarks>
        /// <para>Commits all the settings in this object, configuring the phone as per the settings </para>        
        /// </remarks>
        public DLSResultEnum Commit(string SIBField, int Value, int Occurrence)
        {
            // Going through the properties marks the single edit dirty, so the following Commit
            // sends it.
            this.SIBField = SIBField;
            this.FieldValue = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }
        /// <summary>
        /// Commits all the settings in this object
        /// </summary>   
        /// <param name="SIB1FieldSets">Array of FieldSet </param>  
        /// <returns>DLSResult</returns>    
        /// <remarks>
        /// <para>Commits all the settings in this object, configuring the phone as per the settings </para>        
        /// </remarks>
        public DLSResultEnum Commit(SIB1FieldSet[] SIB1FieldSets)
        {
            // The array setter validates, stores and marks the array dirty. Commit then sends it
            // only if SwitchOnArraySettings is true.
            this.SIB1FieldSets = SIB1FieldSets;          
            return Commit();
        }
    }
}
