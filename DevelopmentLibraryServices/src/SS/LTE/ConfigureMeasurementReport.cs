/*
 * Holds the pending settings for one measurement report slot of the emulated LTE cell and pushes
 * them to the network emulator instrument. Each public setter stores its value and marks one of
 * six change groups dirty. Commit runs under a lock shared by every instance and sends only the
 * dirty groups to eNodeB[0].MeasurementReport[ReportNdx], clearing each group's flag once its call
 * returns. It then applies the measurement configuration for all reports. The Commit overloads set
 * one group through its properties and then run the same Commit, while InitializeVars restores
 * defaults with every group clean.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [Browsable(false)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ConfigureMeasurementReport : BaseConfigurationStep
    {
        /// <summary>
        /// Excluded from serialization; Commit reaches the instrument only through this reference,
        /// so a deserialized copy needs it set again before Commit runs.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        /// <summary>
        /// Index of the report slot within eNodeB[0].MeasurementReport that every Commit call
        /// addresses; it is not range-checked here.
        /// </summary>
        internal int ReportNdx;

        #region Internal vars used to support public properties
        /// <summary>
        /// Public fields: assigning them directly skips m_ReportParam_IsDirty, so Commit only sends
        /// such a change if a property setter has also marked the group.
        /// </summary>
        public ReportParamEnum m_ReportParam;
        public string m_ReportParamValue;
        /// <summary>
        /// Shared by ReportParameter and ReportParameterValue, so changing either one sends both
        /// current values together in the next Commit.
        /// </summary>
        private bool m_ReportParam_IsDirty;

        internal ConfigureMeasurementControl.RadioTechnologyEnum m_RATMode;
        private bool m_RATMode_IsDirty;

        internal ConfigureMeasurementControl.TriggerTypeEnum m_TriggerType;
        private bool m_TriggerType_IsDirty;

        //EUTRA params
        internal EUTRAParamEnum m_LTEParam;
        internal short m_LTEOccurrence;
        internal string m_LTEValue;
        /// <summary>
        /// One flag covers m_LTEParam, m_LTEOccurrence and m_LTEValue, so setting any of the three
        /// EUTRA properties makes Commit send all three current values in one
        /// SetEUTRAMeasurementParam call; the UTRA and CDMA groups follow the same pattern.
        /// </summary>
        private bool m_LTEParams_IsDirty;

	    //UTRA params
        internal UTRAParamEnum m_UMTSParam;
        internal short m_UMTSOccurrence;
        internal string m_UMTSValue;
        private bool m_UMTSParams_IsDirty;

	    //CDMA params
        internal CDMAParamEnum m_CDMAParam;
        internal short m_CDMAOccurrence;
        internal string m_CDMAValue;
        private bool m_CDMAParams_IsDirty;
        #endregion

        #region Public API properties
        /// <summary>
        /// This and the following setters mark their group dirty even when the new value equals the
        /// old one, so the next Commit resends it.
        /// </summary>
        public ConfigureMeasurementControl.RadioTechnologyEnum RadioTechnology
        {
            get { return m_RATMode; }
            set { m_RATMode = value; m_RATMode_IsDirty = true; }
        }

        public ConfigureMeasurementControl.TriggerTypeEnum TriggerType
        {
            get { return m_TriggerType; }
            set { m_TriggerType = value; m_TriggerType_IsDirty = true; }
        }

        public ReportParamEnum ReportParameter
        {
            get { return m_ReportParam; }
            set { m_ReportParam = value; m_ReportParam_IsDirty = true; }
        }

        public string ReportParameterValue
        {
            get { return m_ReportParamValue; }
            set { m_ReportParamValue = value; m_ReportParam_IsDirty = true; }
        }

        public CDMAParamEnum CDMAParameter
        {
            get { return m_CDMAParam; }
            set { m_CDMAParam = value; m_CDMAParams_IsDirty = true; }
        }
        public short CDMAParamOccurrence
        {
            get { return m_CDMAOccurrence; }
            set { m_CDMAOccurrence = value; m_CDMAParams_IsDirty = true; }
        }
        public string CDMAParamValue
        {
            get { return m_CDMAValue; }
            set { m_CDMAValue = value; m_CDMAParams_IsDirty = true; }
        }

        public UTRAParamEnum UTRAParameter
        {
            get { return m_UMTSParam; }
            set { m_UMTSParam = value; m_UMTSParams_IsDirty = true; }
        }
        public short UTRAParamOccurrence
        {
            get { return m_UMTSOccurrence; }
            set { m_UMTSOccurrence = value; m_UMTSParams_IsDirty = true; }
        }
        public string UTRAParamValue
        {
            get { return m_UMTSValue; }
            set { m_UMTSValue = value; m_UMTSParams_IsDirty = true; }
        }

        public EUTRAParamEnum EUTRAParameter
        {
            get { return m_LTEParam; }
            set { m_LTEParam = value; m_LTEParams_IsDirty = true; }
        }
        public short EUTRAParamOccurrence
        {
            get { return m_LTEOccurrence; }
            set { m_LTEOccurrence = value; m_LTEParams_IsDirty = true; }
        }
        public string EUTRAParamValue
        {
            get { return m_LTEValue; }
            set { m_LTEValue = value; m_LTEParams_IsDirty = true; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeVars runs last, so a new instance starts with defaults and every flag clear; a
        /// Commit straight after construction sends no parameters and only applies the
        /// configuration.
        /// </summary>
        public ConfigureMeasurementReport(LTE instance, int ReportNdx)
        {
            this.LTERef = instance;
            this.ReportNdx = ReportNdx;
            InitializeVars();
        }
        #endregion

        #region Override for BaseConfigurationStep
        /// <summary>
        /// Each group gets a starting value, for example EUTRA starts as allowedMeasBandwidth with
        /// occurrence 0 and value "0". SetDirtyBits(false) at the end keeps these defaults from
        /// being sent by the next Commit.
        /// </summary>
        protected override void InitializeVars()
        {
            m_RATMode = ConfigureMeasurementControl.RadioTechnologyEnum.RadioTechnology_eutra;
            m_TriggerType = ConfigureMeasurementControl.TriggerTypeEnum.TriggerTypeEUTRA_EventA2;

            m_CDMAParam = CDMAParamEnum.MeasObjCDMA_arfcn;
            m_CDMAOccurrence = 0;
            m_CDMAValue = "0";

            m_LTEParam = EUTRAParamEnum.MeasObjEUTRA_allowedMeasBandwidth;
            m_LTEOccurrence = 0;
            m_LTEValue = "0";

            m_UMTSParam = UTRAParamEnum.MeasObjUTRA_carrierFreq;
            m_UMTSOccurrence = 0;
            m_UMTSValue = "0";
            m_ReportParam = ReportParamEnum.eAAReportParamEUTRA_A1_Threshold_RSRP;
            m_ReportParamValue = "0";
            SetDirtyBits(false);
        }

        #endregion            

        /// <summary>
        /// Sets all six change flags to the same state; true makes the next Commit send every group
        /// with its current values, false drops pending changes without sending them.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RATMode_IsDirty = DirtyBitState;
            m_TriggerType_IsDirty = DirtyBitState; ;
            m_CDMAParams_IsDirty = DirtyBitState;
            m_LTEParams_IsDirty = DirtyBitState;
            m_UMTSParams_IsDirty = DirtyBitState;
            m_ReportParam_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Static, so Commit calls from every instance, whatever their ReportNdx, run one at a time
        /// against the instrument.
        /// </summary>
        [NonSerialized]
        protected static object m_ConfigureMeasurementReport_Lock = new object();
        /// <summary>
        /// Sends groups in a fixed order: report parameter, radio technology, trigger type, CDMA,
        /// EUTRA, UTRA. Each flag is cleared only after its call returns, so if one call throws,
        /// groups already sent stay clean while the failing group and later ones stay dirty for the
        /// next attempt.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum functionReturnStatus;
            lock (m_ConfigureMeasurementReport_Lock)
            {
                functionReturnStatus = DLSResultEnum.DLS_ERROR;
                try
                {
                    // Fetches the network emulator instrument from the selected platform and casts
                    // it; a failed cast lands in the catch below like any other error.
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    if (m_ReportParam_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].SetReportParam", m_ReportParam, m_ReportParamValue);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].SetReportParam(m_ReportParam, m_ReportParamValue);
                        m_ReportParam_IsDirty = false;
                    }

                    if (m_RATMode_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].RadioAccessTechnology", m_RATMode);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].RadioAccessTechnology = m_RATMode;
                        m_RATMode_IsDirty = false;
                    }

                    if (m_TriggerType_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].TriggerType", m_TriggerType);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].TriggerType = m_TriggerType;
                        m_TriggerType_IsDirty = false;
                    }

                    if (m_CDMAParams_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].SetCDMAMeasurementParam", m_CDMAParam, m_CDMAOccurrence, m_CDMAValue);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(m_CDMAParam, m_CDMAOccurrence, m_CDMAValue);
                        m_CDMAParams_IsDirty = false;
                    }

                    if (m_LTEParams_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].SetEUTRAMeasurementParam", m_LTEParam, m_LTEOccurrence, m_LTEValue);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(m_LTEParam, m_LTEOccurrence, m_LTEValue);
                        m_LTEParams_IsDirty = false;
                    }

                    if (m_UMTSParams_IsDirty)
                    {
                        DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport[" + ReportNdx + "].SetUTRAMeasurementParam", m_UMTSParam, m_UMTSOccurrence, m_UMTSValue);
                        eAAObj.LTE.eNodeB[0].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(m_UMTSParam, m_UMTSOccurrence, m_UMTSValue);
                        m_UMTSParams_IsDirty = false;
                    }

                    // Runs even when no flag was dirty, and acts on the MeasurementReport
                    // collection as a whole rather than on slot ReportNdx.
                    DevelopmentLibraryServices.DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport.ApplyMeasurementConfig");
                    eAAObj.LTE.eNodeB[0].MeasurementReport.ApplyMeasurementConfig();
                    functionReturnStatus = DLSResultEnum.DLS_SUCCESS;
                }
                catch (Exception exp)
                {
                    // Every failure leaves as a DLSException wrapping the original, so callers see
                    // an exception rather than a DLS_ERROR return value.
                    throw new DevelopmentLibraryServices.DLSException(exp);
                }             
            }
            return functionReturnStatus;
        }

        /// <summary>
        /// Both setters raise their flags, so the Commit that follows sends radio technology and
        /// trigger type plus any other groups that were already dirty.
        /// </summary>
        public DLSResultEnum Commit(ConfigureMeasurementControl.RadioTechnologyEnum RadioTechnology, ConfigureMeasurementControl.TriggerTypeEnum TriggerType)
        {
            this.RadioTechnology = RadioTechnology;
            this.TriggerType = TriggerType;
            return Commit();
        }

        public DLSResultEnum Commit(ReportParamEnum ReportParameter, string ReportValue)
        {
            this.ReportParameter = ReportParameter;
            this.ReportParameterValue = ReportValue;
            return Commit();
        }

        /// <summary>
        /// Occurrence and Value travel with the chosen parameter in one call;
        /// Commit(MeasObjCDMA_arfcn, 0, "0") sends arfcn, occurrence 0 and value "0" through
        /// SetCDMAMeasurementParam.
        /// </summary>
        public DLSResultEnum Commit(CDMAParamEnum CDMAParameter, short Occurrence, string Value)
        {
            this.CDMAParameter = CDMAParameter;
            this.CDMAParamOccurrence = Occurrence;
            this.CDMAParamValue = Value;
            return Commit();
        }

        public DLSResultEnum Commit(EUTRAParamEnum EUTRAParameter, short Occurrence, string Value)
        {
            this.EUTRAParameter = EUTRAParameter;
            this.EUTRAParamOccurrence = Occurrence;
            this.EUTRAParamValue = Value;
            return Commit();
        }

        public DLSResultEnum Commit(UTRAParamEnum UTRAParameter, short Occurrence, string Value)
        {
            this.UTRAParameter = UTRAParameter;
            this.UTRAParamOccurrence = Occurrence;
            this.UTRAParamValue = Value;
            return Commit();
        }
        #region Enums

            public enum ReportListOperationEnum
            {
                AddReportObject = 0,
                RemoveReportObject,
                ClearAllReportObjects
            }

            public enum MeasurementGapPatternEnum
            {
                MeasurementGapPattern_gp0 = 0,
                MeasurementGapPattern_gp1,
            }

            /// <summary>
            /// Members count from 0 in declaration order, and the stored value is handed unchanged
            /// to SetCDMAMeasurementParam, so reordering members changes what the instrument call
            /// receives.
            /// </summary>
            public enum CDMAParamEnum
            {
                MeasObjCDMA_cdma2000_Type = 0,
                MeasObjCDMA_bandClassExt,
                MeasObjCDMA_bandClass,
                MeasObjCDMA_arfcn,
                MeasObjCDMA_searchWindowSize,
                MeasObjCDMA_offsetFreq,
                MeasObjCDMA_cellForWhichToReportCGI,
                MeasObjCDMA_nNeighborCells,
                MeasObjCDMA_cellIndex,
                MeasObjCDMA_physCellId
            }

            public enum EUTRAParamEnum
            {
                MeasObjEUTRA_carrierFreq = 0,
                MeasObjEUTRA_allowedMeasBandwidth,
                MeasObjEUTRA_presenceAntennaPort1,
                MeasObjEUTRA_neighCellConfig,
                MeasObjEUTRA_offsetFreq,
                MeasObjEUTRA_cellForWhichToReportCGI,
                MeasObjEUTRA_nNeighborCells
            }

            public enum UTRAParamEnum
            {
                MeasObjUTRA_carrierFreq = 0,
                MeasObjUTRA_offsetFreq,
                MeasObjUTRAA_cellForWhichToReportCGI_FDD,
                MeasObjUTRA_nNeighborCells,
                MeasObjUTRA_cellIndex,
                MeasObjUTRA_physCellId
            }

            /// <summary>
            /// InitializeVars defaults to the first member, eAAReportParamEUTRA_A1_Threshold_RSRP,
            /// with value "0".
            /// </summary>
            public enum ReportParamEnum
            {
                eAAReportParamEUTRA_A1_Threshold_RSRP = 0,
                eAAReportParamEUTRA_A1_Threshold_RSRQ,
                eAAReportParamEUTRA_A2_Threshold_RSRP,
                eAAReportParamEUTRA_A2_Threshold_RSRQ,
                eAAReportParamEUTRA_A4_Threshold_RSRP,
                eAAReportParamEUTRA_A4_Threshold_RSRQ,
                eAAReportParamEUTRA_Periodical_Purpose,
                eAAReportParamIRAT_B1_Threshold_CDMA,
                eAAReportParamIRAT_B1_Threshold_UTRA_RSCP,
                eAAReportParamIRAT_B1_Threshold_UTRA_EcN0,
                eAAReportParamIRAT_B2_Threshold1_RSRP,
                eAAReportParamIRAT_B2_Threshold1_RSRQ,
                eAAReportParamIRAT_B2_Threshold2_CDMA,
                eAAReportParamIRAT_B2_Threshold2_UTRA_RSCP,
                eAAReportParamIRAT_B2_Threshold2_UTRA_EcN0,
                eAAReportParamIRAT_Periodical_Purpose
            }
        #endregion
    }
}
