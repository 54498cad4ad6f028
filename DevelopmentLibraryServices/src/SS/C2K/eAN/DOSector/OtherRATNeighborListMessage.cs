/*
 * Builds and writes the OtherRAT neighbor list overhead message for one DO sector of one eAN on
 * the network emulator. Property setters only store values and set one of two dirty flags: one
 * flag covers the six fixed OtherRAT fields, the other covers a single field addressed by an XPath
 * string and its value. Commit writes each dirty group with a read-modify-write on the instrument:
 * get the sector's current message, set fields, then store the message back. Q-series platforms
 * use the SR3452 handle and all others use the E2010 eAirAccess object. The two overloads of
 * Commit set the properties first and then run the same path.
 */
using eAirAccess.API;
using Miroria.AirAccessLib30;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{ 
	#region "Channel Config"	
	/// <summary>
    /// OtherRATNeighborList Message class
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class OtherRATNeighborListMessage : BaseConfigurationStep
    {
        //Constants
        const int DEFAULT_DL_EARFCN = 5230;
     
        // reference to the sector
        [NonSerializedAttribute()]
        private DOSector DOSectorRef = null;

        //OtherRAT neighbor list fields
        private int m_EARFCN;
        /// <summary>
        /// Values stored here reach the instrument only during a Commit while the six-field flag is
        /// set.
        /// </summary>
        private int m_ThreshX;
        private int m_MeasurementBandwidth;
        private int m_PLMNID;
        private int m_ThreshServing;
        private int m_MaxReselectionTimer;

        #region Member Variables
        /// <summary>
        /// Starts as a copy of EARFCN taken in InitializeVars. Later changes to EARFCN do not
        /// update it.
        /// </summary>
        private int m_XPathFieldValue;
        private string m_XPathField;
        /// <summary>
        /// Commit checks and clears these two flags separately, so changing a single property only
        /// re-sends the group that property belongs to.
        /// </summary>
        bool m_XPathField_IsDirty = false;
        bool m_OtherRATParameters_IsDirty = false;
        #endregion

        #region Constructors
        public OtherRATNeighborListMessage(DOSector instance)
        {
            DOSectorRef = instance;
            // InitializeVars marks the six-field group dirty, so the first Commit writes all six
            // fields.
            InitializeVars();
        }
        #endregion
        /// <summary>
        /// Method to Set all the variables to default values if they are not assinged by the user
        /// </summary>
        protected override void InitializeVars()
        {
            // DEFAULT_DL_EARFCN is 5230, so a new step carries EARFCN 5230 unless it is set.
            m_EARFCN = DEFAULT_DL_EARFCN;
            m_ThreshX = 0;
            m_MeasurementBandwidth = 0;
            m_PLMNID = 4127;
            m_ThreshServing = 0;
            m_MaxReselectionTimer = 0;
            
            // The default XPath target is the EARFCN path with the EARFCN default as its value; it
            // is not written until an XPath property is set.
            m_XPathField = "OtherRAT/EUTRAFrequency/EARFCN";
            m_XPathFieldValue = this.m_EARFCN;

            // The six-field group starts dirty so a step committed without any property set still
            // pushes the full default message.
            m_OtherRATParameters_IsDirty = true;
            m_XPathField_IsDirty = false;
        }
        /// <summary>
        /// Sets both flags to the same state. Passing false means the next Commit writes nothing.
        /// Passing true forces both groups, and the XPath group then writes whatever path and value
        /// it currently holds, even the EARFCN default path with 5230.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_OtherRATParameters_IsDirty = DirtyBitState;
            m_XPathField_IsDirty = DirtyBitState;            
        }

        #region OtherRAT properties     
       
        /// <summary>
        /// Like the other five OtherRAT setters, this one marks the whole six-field group dirty. A
        /// Commit then rewrites all six fields, not just this one.
        /// </summary>
        public int EARFCN
        {
            get { return m_EARFCN; }
            set { m_EARFCN = value; m_OtherRATParameters_IsDirty = true; }
        }

        public int ThreshX
        {
            get { return m_ThreshX; }
            set { m_ThreshX = value; m_OtherRATParameters_IsDirty = true; }
        }

        public int MeasurementBandwidth
        {
            get { return m_MeasurementBandwidth; }
            set { m_MeasurementBandwidth = value; m_OtherRATParameters_IsDirty = true; }
        }

        public int PLMNID
        {
            get { return m_PLMNID; }
            set { m_PLMNID = value; m_OtherRATParameters_IsDirty = true; }
        }

        public int ThreshServing
        {
            get { return m_ThreshServing; }
            set { m_ThreshServing = value; m_OtherRATParameters_IsDirty = true; }
        }

        public int MaxReselectionTimerIncluded
        {
            get { return m_MaxReselectionTimer; }
            set { m_MaxReselectionTimer = value; m_OtherRATParameters_IsDirty = true; }
        }

        #endregion

        #region Proprties for XPath update
        /// <summary>
        /// The path is passed unchanged as the field name to SetField, so it must name a field in
        /// the OtherRAT neighbor list message. Setting either the name or the value marks the XPath
        /// group dirty.
        /// </summary>
        public string XPathFieldName
        {
            get { return m_XPathField; }
            set { m_XPathField = value; m_XPathField_IsDirty = true; }
        }

        public int XPathFieldValue
        {
            get { return m_XPathFieldValue; }
            set { m_XPathFieldValue = value; m_XPathField_IsDirty = true; }
        }
        #endregion

        #region Public Methods and Overridden Method

        /// <summary>
        /// Method to configure the OtherRATNeighborList overhead message of the sector
        /// This method internally calls eAA to do the configurations
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            //Variables used
            DLSResultEnum intResult = DLSResultEnum.DLS_ERROR;            

            try
            {
                // When both groups are dirty, the six-field group is written first and the XPath
                // field second. If the XPath names one of the six paths, its value is the one left
                // in the message, e.g. EARFCN 5230 then XPath EARFCN 100 gives 100.
                if (m_OtherRATParameters_IsDirty)
                {
                    // The flag is cleared before any instrument call. If a call below throws, the
                    // group is not resent by a later Commit unless one of its properties is set
                    // again or SetDirtyBits(true) is called.
                    m_OtherRATParameters_IsDirty = false;

                    // Only the Q-series takes the SR3452 path. Every other platform type falls
                    // through to the E2010 eAirAccess branch.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DOSectorRef.eANRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        object C2K = DOSectorRef.eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                        // The zero-based eAN and sector indexes are shifted by one for the
                        // instrument's collections, e.g. eANIndex 0 and DOSectorIndex 1 address
                        // AN[1].DOSector[2]. The message is read first, so fields this step does
                        // not set keep their current instrument values when it is stored back.
                        CDMAMessage CDMA_DOSectorOverheadMessage = ((IAirAccessAPI)C2K).AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList);

                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/EARFCN,", m_EARFCN);
                        // SetField takes the value first and the XPath second. Each write is
                        // traced just before it with the same path and value.
                        CDMA_DOSectorOverheadMessage.SetField(m_EARFCN, "OtherRAT/EUTRAFrequency/EARFCN");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/ThreshX,", m_ThreshX);
                        CDMA_DOSectorOverheadMessage.SetField(m_ThreshX, "OtherRAT/EUTRAFrequency/ThreshX");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/MeasurementBandwidth,", m_MeasurementBandwidth);
                        CDMA_DOSectorOverheadMessage.SetField(m_MeasurementBandwidth, "OtherRAT/EUTRAFrequency/MeasurementBandwidth");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/PLMNID/PLMNID,", m_PLMNID);
                        CDMA_DOSectorOverheadMessage.SetField(m_PLMNID, "OtherRAT/EUTRAFrequency/PLMNID/PLMNID");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/ThreshServing,", m_ThreshServing);
                        CDMA_DOSectorOverheadMessage.SetField(m_ThreshServing, "OtherRAT/ThreshServing");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/MaxReselectionTimer,", m_MaxReselectionTimer);
                        CDMA_DOSectorOverheadMessage.SetField(m_MaxReselectionTimer, "OtherRAT/MaxReselectionTimerIncluded");

                        ((IAirAccessAPI)C2K).AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList, CDMA_DOSectorOverheadMessage);
                    }
                    else //EV DO Commands
                    {
                        // The E2010 entry is cast to CeAirAccess to reach its eAirAccess object. A
                        // missing or mistyped entry surfaces through the catch below.
                        eAirAccessAPI eAirAccess_EVDO = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

                        // The same one-based index shift and read-before-write as the Q-series
                        // branch apply here, through the CDMA.eAN collection.
                        CDMAMessage CDMA_DOSectorOverheadMessage = eAirAccess_EVDO.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList);

                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/EARFCN,", m_EARFCN);
                        CDMA_DOSectorOverheadMessage.SetField(m_EARFCN, "OtherRAT/EUTRAFrequency/EARFCN");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/ThreshX,", m_ThreshX);
                        CDMA_DOSectorOverheadMessage.SetField(m_ThreshX, "OtherRAT/EUTRAFrequency/ThreshX");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/MeasurementBandwidth,", m_MeasurementBandwidth);
                        CDMA_DOSectorOverheadMessage.SetField(m_MeasurementBandwidth, "OtherRAT/EUTRAFrequency/MeasurementBandwidth");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/EUTRAFrequency/PLMNID/PLMNID,", m_PLMNID);
                        CDMA_DOSectorOverheadMessage.SetField(m_PLMNID, "OtherRAT/EUTRAFrequency/PLMNID/PLMNID");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/ThreshServing,", m_ThreshServing);
                        CDMA_DOSectorOverheadMessage.SetField(m_ThreshServing, "OtherRAT/ThreshServing");
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField(OtherRAT/MaxReselectionTimer,", m_MaxReselectionTimer);
                        CDMA_DOSectorOverheadMessage.SetField(m_MaxReselectionTimer, "OtherRAT/MaxReselectionTimerIncluded");

                        eAirAccess_EVDO.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList, CDMA_DOSectorOverheadMessage);
                    }
                }

                // The XPath group fetches the message again rather than reusing the earlier copy,
                // so it starts from what the six-field group just stored.
                if (m_XPathField_IsDirty)
                {
                    m_XPathField_IsDirty = false;

                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DOSectorRef.eANRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        object C2K = DOSectorRef.eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                        CDMAMessage CDMA_DOSectorOverheadMessage = ((IAirAccessAPI)C2K).AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList);

                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField", m_XPathField, m_XPathFieldValue);
                        // A single field is written here. Its name comes straight from
                        // XPathFieldName, and its value is an int like the six fixed fields.
                        CDMA_DOSectorOverheadMessage.SetField(m_XPathFieldValue, m_XPathField);

                        ((IAirAccessAPI)C2K).AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList, CDMA_DOSectorOverheadMessage);
                    }
                    else //EV DO Commands
                    {
                        eAirAccessAPI eAirAccess_EVDO = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

                        CDMAMessage CDMA_DOSectorOverheadMessage = eAirAccess_EVDO.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList);

                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATNeighborListMessage.SetField", m_XPathField, m_XPathFieldValue);
                        CDMA_DOSectorOverheadMessage.SetField(m_XPathFieldValue, m_XPathField);

                        eAirAccess_EVDO.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.aadDOOverheadMsgOtherRATNeighborList, CDMA_DOSectorOverheadMessage);
                    }
                    
                }

                // Result Success
                intResult = DLSResultEnum.DLS_SUCCESS;
             }
            catch (Exception e)
            {
                // Any failure, including an instrument or cast error, becomes a plain Exception
                // whose message ends with the inner exception's text. The inner exception is not
                // attached as InnerException.
                throw new Exception("Exception while Configuring EVDO OtherRATNeighborListMessage Message" + e);
            }

            // Reaching this point always means DLS_SUCCESS, even when neither flag was dirty and
            // nothing was written.
            return intResult;
        }

        /// <summary>
        /// Method to set the OtherRATNeighborList fields and configure the message
        /// This method internally calls eAA to do the configurations
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Commit(int EARFCN, int ThreshX, int MeasurementBandwidth, int PLMNID, int ThreshServing, int MaxReselectionTimer)
        {
            // Assigning through the properties rather than the fields sets the six-field flag, so
            // the Commit below writes all six values.
            this.EARFCN = EARFCN;
            this.ThreshX = ThreshX;
            this.MeasurementBandwidth = MeasurementBandwidth;
            this.PLMNID = PLMNID;
            this.ThreshServing = ThreshServing;
            this.MaxReselectionTimerIncluded = MaxReselectionTimer;

            //Commit Configured OtherRAT Parameters
            return Commit();
        }

        /// <summary>
        /// For XPath updates
        /// </summary>
        /// <param name="XPathFieldName"></param>
        /// <param name="XPathFieldValue"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(string XPathFieldName, int XPathFieldValue)
        {
            // Only the XPath flag is set here. If the six-field group is still dirty, for example
            // from construction, the following Commit writes it first.
            this.XPathFieldName = XPathFieldName;
            this.XPathFieldValue = XPathFieldValue;

            //Commit Configured XPath field
            return Commit();
        }

        #endregion
    }

    /// <summary>
    /// OtherRATNeighborListMessage configuration class
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
    public class ConfigureOtherRATNeighborListMessage : OtherRATNeighborListMessage
    {
        //Constructor
        public ConfigureOtherRATNeighborListMessage(DOSector instance)
            : base(instance)
        {
        }
    }

	#endregion
}
