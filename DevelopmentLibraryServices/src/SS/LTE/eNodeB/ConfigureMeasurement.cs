/*
 * Holds a complete LTE measurement configuration for one eNodeB and sends it to the instrument
 * through eAirAccessAPI. Property setters only store values and raise dirty flags; nothing reaches
 * the instrument until Commit. Commit writes the enable flag, rejects a mix of event-triggered and
 * periodical reporting, clears the instrument's report list and sends the gap and quantity
 * settings. It then walks the enabled report kinds in a fixed order (A1 to A5, B1, B2, EUTRA
 * periodical, IRAT periodical) and gives each profile the next slot, up to eight. For each slot it
 * calls AddMeasurement with the profile's measurement-object index, RAT and trigger type, lets the
 * nested report class write its fields into that slot, and calls ApplyMeasurementConfig last;
 * Query only reads back the PER string.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public partial class ConfigureMeasurement : BaseConfigurationStep, IQueryStep
    {

        #region Const
        /// <summary>
        /// Upper bound shared by several checks. mapToMeasObjectIndex must stay below it, every
        /// array property passes it to ValidateArray, and the four index-map arrays are sized by
        /// it. Commit stops handing out report slots once m_MeasurementNdx reaches it, so at most 8
        /// reports across all event and periodical kinds are written in one commit.
        /// </summary>
        public const int MAX_MEASUREMENT_REPORT_PROFILES = 8;
        /// <summary>
        /// Neighbor cap checked by MeasurementObject.Commit(bool). A _Count above 4 throws a
        /// DLSException before any neighbor parameter of that object is sent, although the object's
        /// common parameters have already been written by then.
        /// </summary>
        public const int MAX_NEIGHBOR_CELLS_PER_RAT = 4;
        #endregion

        #region Labels
        /// <summary>
        /// Category names for the property grid. The numeric prefixes make categories 0 to 4 sort
        /// in the order the configuration is built: general, gap, quantity, report, measurement
        /// object.
        /// </summary>
        internal const string label_generalCfg = "0 - General Config";
        internal const string label_gapCfg = "1 - Gap Config";
        internal const string label_quantityCfg = "2 - Quantity Config";
        internal const string label_rptCfg = "3 - Report Config";
        internal const string label_MeasObj = "4 - Meausurement Object Config";
        internal const string label_misc = "Misc";
        internal const string label_queryPara = "Output Parameters";
        #endregion

        #region Enums
        /// <summary>
        /// Measurement Gap Pattern enums
        /// </summary>
        public enum MeasurementGapPatternEnum
        {
            /// <summary>
            /// Passed unchanged to MeasurementReport.MeasurementGapPattern and
            /// SetMeasGapConfiguration. The GapOffset description ties gp0 to offsets 0-39 and gp1
            /// to offsets 0-79, so a change of pattern may need a new offset.
            /// </summary>
            MeasurementGapPattern_gp0,
            MeasurementGapPattern_gp1,
        }
      
        /// <summary>
        /// Report Amount enums
        /// </summary>
        public enum ReportAmountEnum
        {
            /// <summary>
            /// Implicit ordinals run from r1 = 0 to infinity = 7. ReportConfig.Commit assigns the
            /// value directly to MeasurementReport.ReportAmount for every report type, and the
            /// ReportConfig constructor defaults it to r4.
            /// </summary>
            r1,
            r2,
            r4,
            r8,
            r16,
            r32,
            r64,
            infinity
        }

        /// <summary>
        /// Report Interval enums
        /// </summary>
        public enum ReportIntervalEnum
        {
            /// <summary>
            /// Ordinals run from ms120 = 0 to min60 = 12. Every report type writes this value in
            /// ReportConfig.Commit, including event-triggered ones, with ms120 as the constructor
            /// default.
            /// </summary>
            ms120,
            ms240,
            ms480,
            ms640,
            ms1024,
            ms2048,
            ms5120,
            ms10240,
            min1,
            min6,
            min12,
            min30,
            min60
        }

        /// <summary>
        /// TimeToTrigger enums.
        /// </summary>
        public enum TimeToTriggerEnum
        {
            /// <summary>
            /// Ordinals run from ms0 = 0 to ms5120 = 15. Only ReportConfigEvent exposes a setter
            /// for it, but ReportConfig.Commit writes it for every report type, so periodical
            /// reports send the default ms0.
            /// </summary>
            ms0,
            ms40,
            ms64,
            ms80,
            ms100,
            ms128,
            ms160,
            ms256,
            ms320,
            ms480,
            ms512,
            ms640,
            ms1024,
            ms1280,
            ms2560,
            ms5120,
        }

        /// <summary>
        /// EUTRA Report threshold supported in A1,A2,A4.
        /// </summary>
        public enum thresholdEUTRAChoice
        {
            /// <summary>
            /// Numbering starts at 1, so RSRP = 1 and RSRQ = 2. The Commit methods compare only
            /// against threashold_RSRP, so any other value, including a 0 produced by a cast, takes
            /// the RSRQ branch.
            /// </summary>
            threashold_RSRP = 1,
            threashold_RSRQ
        }

        /// <summary>
        /// UTRA report threshold supported in event B1, B2.
        /// </summary>
        public enum thresholdUTRAChoice
        {
            /// <summary>
            /// Numbering starts at 1 (RSCP = 1, EcN0 = 2). ReportConfigB1 and ReportConfigB2 test
            /// only for threashold_UTRA_RSCP, so any other value selects the Ec/N0 threshold. The
            /// choice matters only when the measurement object is UTRA FDD.
            /// </summary>
            threashold_UTRA_RSCP = 1,
            threashold_UTRA_EcN0
        }
        
        /// <summary>
        /// QuantityConfig filter coefficient
        /// </summary>
        public enum AllowedMeasBandwidthEnum
        {
            /// <summary>
            /// Ordinals 0 to 5 match the 0-5 range in the property description.
            /// EUTRAMeasurementObject.Commit sends allowedMeasBandwidth.ToString(), which is the
            /// member name, e.g. "mbw25" for the default, not the ordinal 2.
            /// </summary>
            mbw6 = 0,
            mbw15,
            mbw25,
            mbw50,
            mbw75,
            mbw100
        }

        /// <summary>
        /// Offset frequency enum for EUTRA and UTRA measurement objects
        /// </summary>
        public enum OffsetFreqEnum
        {
            /// <summary>
            /// Explicit start at 0 puts dB0 at ordinal 15, matching the "15 is 0dB" calibration in
            /// the parameter notes. Steps are 1 dB between -6 and +6 dB and 2 dB beyond that: dB_24
            /// is 0 and dB24 is 30. Commit sends the member name, e.g. "dB0".
            /// </summary>
            dB_24 = 0,
            dB_22,
            dB_20,
            dB_18,
            dB_16,
            dB_14,
            dB_12,
            dB_10,
            dB_8,
            dB_6,
            dB_5,
            dB_4,
            dB_3,
            dB_2,
            dB_1,
            dB0,
            dB1,
            dB2,
            dB3,
            dB4,
            dB5,
            dB6,
            dB8,
            dB10,
            dB12,
            dB14,
            dB16,
            dB18,
            dB20,
            dB22,
            dB24
        }

        /// <summary>
        /// CellIndividualOffset for EUTRA measurement Object
        /// </summary>
        public enum CellIndividualOffsetEnum
        {
            /// <summary>
            /// Same layout as OffsetFreqEnum without an explicit start, so dB_24 is again 0 and dB0
            /// is 15. One entry per neighbor is kept in MeasurementObject.m_cellIndvOffset and is
            /// sent as the member name inside the EUTRA neighbor loop.
            /// </summary>
            dB_24,
            dB_22,
            dB_20,
            dB_18,
            dB_16,
            dB_14,
            dB_12,
            dB_10,
            dB_8,
            dB_6,
            dB_5,
            dB_4,
            dB_3,
            dB_2,
            dB_1,
            dB0,
            dB1,
            dB2,
            dB3,
            dB4,
            dB5,
            dB6,
            dB8,
            dB10,
            dB12,
            dB14,
            dB16,
            dB18,
            dB20,
            dB22,
            dB24
        }

        /// <summary>
        /// MeasurementReprot.ReportQuantity
        /// </summary>
        public enum ReportQuantityEnum
        {
            /// <summary>
            /// Assigned directly to MeasurementReport.ReportQuantity. The ReportConfigA,
            /// ReportConfigA3_A6, ReportConfigA5 and ReportConfigEUTRAPeriodical constructors all
            /// default it to both.
            /// </summary>
            sameAsTriggerQuantity,
            both
        }
        
        /// <summary>
        /// MeasurementReprot.PurposeType.
        /// </summary>
        public enum EUTRAPeriodicalPurposeTYPE
        {
            /// <summary>
            /// ConfigureMeasurement.Commit reads this to pick the trigger type: reportCGI maps to
            /// the periodical reportCGI trigger, and every other value maps to
            /// reportStrongestCells.
            /// </summary>
            EUTRAReportPurpose_reportStrongestCells,
            EUTRAReportPurpose_reportCGI
        }

        /// <summary>
        /// IRAT MeasurementReprot.PurposeType.
        /// </summary>
        public enum IRATPeriodicalPurposeTYPE
        {
            /// <summary>
            /// Each member maps to its own periodical IRAT trigger in the switch inside
            /// ConfigureMeasurement.Commit. A value outside these three leaves the trigger at
            /// eAATriggerType_NotSupported.
            /// </summary>
            IRATReportPurpose_reportStrongestCells,
            IRATReportPurpose_reportStrongestCellsForSON,
            IRATReportPurpose_reportCGI
        }
        
        /// <summary>
        /// Target Radio technologies.
        /// </summary>
        public enum RadioTechnologyEnum
        {
            /// <summary>
            /// Numbering starts at 1 (eutra = 1 up to cdma2000_1xRTT = 6). The B1 and B2 threshold
            /// switches handle utra_FDD, geran and both CDMA kinds; eutra and utra_TDD reach their
            /// default branch and throw a DLSException.
            /// </summary>
            RadioTechnology_eutra=1,
            RadioTechnology_geran,
            RadioTechnology_utra_FDD,
            RadioTechnology_utra_TDD,
            RadioTechnology_cdma2000_HRPD,
            RadioTechnology_cdma2000_1xRTT,
        }

        /// <summary>
        /// Sent as the member name ("type1XRTT" or "typeHRPD") by CDMAMeasurementObject.Commit. The
        /// CDMAMeasurementObject constructor sets typeHRPD.
        /// </summary>
        public enum CDMATypeEnum
        {
            type1XRTT,
            typeHRPD,
        }

        /// <summary>
        /// Explicit bc0 = 0 gives ordinals 0 to 17. CDMAMeasurementObject.Commit sends the member
        /// name, e.g. "bc0", not the number.
        /// </summary>
        public enum CDMABandClassEnum
        {
            bc0=0,
	        bc1,
	        bc2,
	        bc3,
	        bc4,
	        bc5,
	        bc6,
	        bc7,
	        bc8,
	        bc9,
	        bc10,
	        bc11,
	        bc12,
	        bc13,
	        bc14,
	        bc15,
	        bc16,
	        bc17
        }

        /// <summary>
        /// Extended case : event B1, B2, A3, A5
        /// </summary>
        public enum TriggerTypeEnum
        {
            /// <summary>
            /// ConfigureMeasurement.Commit passes one fixed member per report loop to the
            /// ReportConfigA, ReportConfigA3_A6 and ReportConfigA5 Commit overloads. Each overload
            /// throws for any member outside the events it handles, but only once its threshold
            /// flag is set.
            /// </summary>
            TriggerTypeEUTRA_EventA1,
            TriggerTypeEUTRA_EventA2,
            TriggerTypeEUTRA_EventA3,
            TriggerTypeEUTRA_EventA4,
            TriggerTypeEUTRA_EventA5,
            TriggerTypeIRAT_EventB1,
            TriggerTypeIRAT_EventB2,
            TriggerTypeEUTRA_Periodical_reportStrongestCells,
            TriggerTypeEUTRA_Periodical_reportCGI,
            TriggerTypeIRAT_Periodical_reportStrongestCells,
            TriggerTypeIRAT_Periodical_reportStrongestCellsForSON,
            TriggerTypeIRAT_Periodical_reportCGI,
            TriggerType_NotSupported
        }

        /// <summary>
        /// Report configuration parameters.
        /// </summary>
        public enum ReportParamEnum
        {
            /// <summary>
            /// Names mirror the eAAReportParamEnum members that the Commit methods pass to
            /// SetReportParam. The trailing markers record the ordinals of the two purpose entries:
            /// 6 for EUTRA and 15 for IRAT.
            /// </summary>
            eAAReportParamEUTRA_A1_Threshold_RSRP,
            eAAReportParamEUTRA_A1_Threshold_RSRQ,
            eAAReportParamEUTRA_A2_Threshold_RSRP,
            eAAReportParamEUTRA_A2_Threshold_RSRQ,
            eAAReportParamEUTRA_A4_Threshold_RSRP,
            eAAReportParamEUTRA_A4_Threshold_RSRQ,
            eAAReportParamEUTRA_Periodical_Purpose, //< 6
            eAAReportParamIRAT_B1_Threshold_CDMA,
            eAAReportParamIRAT_B1_Threshold_UTRA_RSCP,
            eAAReportParamIRAT_B1_Threshold_UTRA_EcN0,
            eAAReportParamIRAT_B2_Threshold1_RSRP,
            eAAReportParamIRAT_B2_Threshold1_RSRQ,
            eAAReportParamIRAT_B2_Threshold2_CDMA,
            eAAReportParamIRAT_B2_Threshold2_UTRA_RSCP,
            eAAReportParamIRAT_B2_Threshold2_UTRA_EcN0,
            eAAReportParamIRAT_Periodical_Purpose,      //< 15
            eAAReportParamEUTRA_A3_Offset,
            eAAReportParamEUTRA_A3_ReportOnLeave,
            eAAReportParamEUTRA_A5_Threshold1_RSRP,
            eAAReportParamEUTRA_A5_Threshold1_RSRQ,
            eAAReportParamEUTRA_A5_Threshold2_RSRP,
            eAAReportParamEUTRA_A5_Threshold2_RSRQ,
            eAAReportParamIRAT_B2_Threshold2_GERAN,
            eAAReportParamIRAT_B1_Threshold_GERAN

        }       

        /// <summary>
        /// defines the EUTRA Measurement Object parameters
        /// </summary>
        /// eAAMeasObjEUTRA_carrierFreq                 value carrier frequency in OpenLTE format; e.g. specify 5230 for 2600 MHz,
        ///                                         carrier. RSCP threshold. Example 50 is the index to 100th element of DMT.
        /// eAAMeasObjEUTRA_allowedMeasBandwidth    0 to 5 as defined in enum MeasObjEUTRAParamEnum
        /// eAAMeasObjEUTRA_presenceAntennaPort1    For cell specific reference signals. FALSE(0) or TRUE(1)
        /// eAAMeasObjEUTRA_neighCellConfig         0 to 3 as defined in enum MeasObjEUTRAParamEnum
        /// eAAMeasObjEUTRA_offsetFreq              0 to 30 Calibrated dB; 15 is 0dB.
        /// eAAMeasObjEUTRA_cellForWhichToReportCGI 0 to 503 as defined in enum MeasObjEUTRAParamEnum
        /// eAAMeasObjEUTRA_nNeighborCells          0 to 4
        /// eAAMeasObjEUTRA_cellIndex               1 to 32
        /// eAAMeasObjEUTRA_physCellId              0 to 503
        /// eAAMeasObjEUTRA_cellIndvOffset          0 to 30 Calibrated dB; 15 is 0dB.
        public enum EUTRAParamEnum
        {
            /// <summary>
            /// Order mirrors the MeasObjEUTRAParamEnum identifiers used in
            /// EUTRAMeasurementObject.Commit. The last four entries are per-neighbor values and are
            /// only written inside that method's neighbor loop.
            /// </summary>
            MeasObjEUTRA_carrierFreq,                 //<- value ()  Scalar;<- Default 0;
            MeasObjEUTRA_allowedMeasBandwidth,            //<- value ()  Scalar;<- Default 2;
            MeasObjEUTRA_presenceAntennaPort1,            //<- value ()  Scalar;<- Default 0;
            MeasObjEUTRA_neighCellConfig,                 //<- value ()  Scalar;<- Default 1;
            MeasObjEUTRA_offsetFreq,                      //<- value ()  Scalar;<- Default 15;
            MeasObjEUTRA_cellForWhichToReportCGI,         //<- value ()  Scalar;<- Default 0;
            MeasObjEUTRA_nNeighborCells,                  //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function; Default 0;
            MeasObjEUTRA_cellIndex,                       //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
            MeasObjEUTRA_physCellId,                      //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
            MeasObjEUTRA_cellIndvOffset                  //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
        }

        /// <summary>
        /// defines the UTRA measurement object parameters
        /// </summary>
        /// eAAMeasObjUTRA_carrierFreq                 0 to 16383
        /// eAAMeasObjUTRA_offsetFreq            0 to 30 Calibrated dB; 15 is 0dB.
        /// eAAMeasObjUTRAA_cellForWhichToReportCGI_FDD 0 to 511
        /// eAAMeasObjUTRA_nNeighborCells          0 to 4
        /// eAAMeasObjUTRA_cellIndex               1 to 32
        /// eAAMeasObjUTRA_physCellId              0 to 511
        public enum UTRAParamEnum
        {
            /// <summary>
            /// Mirrors MeasObjUTRAParamEnum as used by UTRAMeasurementObject.Commit. Carrier,
            /// offset and CGI are always sent; the last three entries go out only when _Count is
            /// above zero.
            /// </summary>
            MeasObjUTRA_carrierFreq,                 //<- value ()  Scalar;<- Default 0;
            MeasObjUTRA_offsetFreq,            //<- value ()  Scalar;<- Default 15;
            MeasObjUTRAA_cellForWhichToReportCGI_FDD,     //<- value ()  Scalar;<- Default 0;
            MeasObjUTRA_nNeighborCells,                  //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function; Default 0;
            MeasObjUTRA_cellIndex,                       //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
            MeasObjUTRA_physCellId                      //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
        }

        /// <summary>
        /// defines the CDMA measurement object parameters
        /// </summary>
        /// eAAMeasObjCDMA_cdma2000_Type                0 (CDMA 2000_1xRTT) or 1 (CDMA2000_HRPD)
        /// eAAMeasObjCDMA_bandClassExt                 0 - not supported 
        /// eAAMeasObjCDMA_bandClass                    0 to 32 Each band is described by band class number and arfcn.
        /// eAAMeasObjCDMA_arfcn                        0 to 2047 Each band is described by band class number and arfcn.
        /// eAAMeasObjCDMA_searchWindowSize             0 to 15
        /// eAAMeasObjCDMA_offsetFreq                   dB value is (value-15)
        /// eAAMeasObjCDMA_cellForWhichToReportCGI      0 to 511
        /// eAAMeasObjCDMA_nNeighborCells               0 to 4
        /// eAAMeasObjCDMA_cellIndex                    1 to 32
        /// EAAMeasObjCDMA_physCellId                   0 to 511
        public enum CDMAParamEnum
        {
            /// <summary>
            /// Mirrors MeasObjCDMAParamEnum as used by CDMAMeasurementObject.Commit. The first
            /// seven entries are sent on every commit; the neighbor count, cell index and physical
            /// ID are sent only for a positive _Count.
            /// </summary>
            MeasObjCDMA_cdma2000_Type,                 //<- value ()  Scalar;<- Default 0 = 1xRTT;
            MeasObjCDMA_bandClassExt,            //<- value ()  Scalar;<- Default 0;
            MeasObjCDMA_bandClass,     //<- value ()  Scalar;<- Default 0;
            MeasObjCDMA_arfcn,                  //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function; Default 0;
            MeasObjCDMA_searchWindowSize,                       //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
            MeasObjCDMA_offsetFreq,
            MeasObjCDMA_cellForWhichToReportCGI,                      //<- value ()  Scalar;<- Note: it can only be set by SetNeighborCellParamEUTRA function;
            MeasObjCDMA_nNeighborCells,
            MeasObjCDMA_cellIndex,
            MeasObjCDMA_physCellId,
        }

        #endregion //Enums

        #region Nested classe: structures

        /// <summary>
        /// Report configuration structure for a signle profile. 
        /// </summary>
        /// This class contains generic items, shared by all report configurations.
        /// for impelementaion of Commit() or Query(), used configuration parameters based on their trigger type:
        /// 
        /// Event A1/A2/A3/A4 - CL_EUTRA_RestConfigA1_A2_A4 or CL_EUTRA_RestConfigA3_A5, ReportConfigEUTRA.choice = EUTRA_Event
        /// Event B2          - CL_IRAT_RestConfigB2
        /// Event B1          - CL_IRAT_RestConfigB1
        /// Periodical Report - CL_EUTRA_RestConfigPeriodical, CL_IRAT_RestConfigPeriodical
        /// 
        /// Event A5 and B2 requires two threshold, so has two sets of fields self named threshold1/2Choice. 
        /// 
        /// Measurement.ApplyMeasurementConfig() will configure eNodeB on profiles stored in eAirAccess object
        ///     ApplyMeasurementConfig() calls SetMeasReportTriggerEUTRA() or SetMeasReportTriggerIRAT(), based on the TriggerType
        ///     then call SetReportParam().
        ///     SetReportParam() accept a ReportParamType and value; dispatch the task based on Rat type and triggerindex 
        [Serializable]
        public class ReportConfig
        {
            #region Labes and Enums
            /// <summary>
            /// Property-grid category names for the report classes. lable_eventThresh2 has the same
            /// text as lable_eventThresh, so properties tagged with either land in one category.
            /// </summary>
            internal const string lable_reportConfig = "reportConfig";
            internal const string lable_measObjectChoice = "measObjectChoice";
            internal const string lable_eventThresh = "EventThreshold";
            internal const string lable_eventThresh2 = "EventThreshold";
            #endregion

            #region Fields
            /// <summary>
            /// Generic fields written by ReportConfig.Commit for every report type: amount,
            /// interval, hysteresis and time-to-trigger.
            /// </summary>
            private ConfigureMeasurement.ReportAmountEnum m_ReportAmount;
            private ConfigureMeasurement.ReportIntervalEnum m_ReportInterval;
            /// <summary>
            /// Measurement-object index handed to AddMeasurement by ConfigureMeasurement.Commit.
            /// The setter keeps it within -1 to 7, and the constructor sets it to 0.
            /// </summary>
            private int m_MapToMeasObjectIndex;
            //ReportConfigEvent fields
            internal int m_hysteresis;
            internal ConfigureMeasurement.TimeToTriggerEnum m_timeToTrigger;
            //ReportConfigA
            internal ConfigureMeasurement.thresholdEUTRAChoice m_threshEUTRAChoice;
            internal string m_thresholdRSRP;
            internal string m_thresholdRSRQ;
            /// <summary>
            /// Raised by every EUTRA threshold setter, including B2 threshold 1. The constructor
            /// clears it, so the default thresholds below are never sent until some setter runs. No
            /// Commit clears it, so once raised, every later commit resends the thresholds.
            /// </summary>
            internal bool m_EUTRAThresh_IsDirty;
            //ReportConfigA3_A6
            internal string m_Offset;
            /// <summary>
            /// Sent by ReportConfigA3_A6.Commit as "1" when true and "0" when false.
            /// </summary>
            internal bool m_ReportOnLeave;
            //ReportConfigA5
            internal string m_threshold1_RSRP;
            internal string m_threshold1_RSRQ;
            internal string m_threshold2_RSRP;
            internal string m_threshold2_RSRQ;
            //ReportConfigB1
            internal ConfigureMeasurement.thresholdUTRAChoice m_thresUTRAChoice;
            /// <summary>
            /// B1 thresholds, sent unchanged as text. Only one is sent per commit, chosen by
            /// m_MeasObjectChoice and, for UTRA FDD, by m_thresUTRAChoice. The default EcN0 "30"
            /// means (30 - 49)/2 = -9.5 dB per the property description.
            /// </summary>
            internal string m_thresholdRSCP;
            internal string m_thresholdEcN0;
            internal string m_thresholdCDMA;
            internal string m_thresholdGERAN;
            /// <summary>
            /// Raised by every ReportConfigB1 setter, including measObjectChoice. When it is false,
            /// ReportConfigB1.Commit stops after the generic fields.
            /// </summary>
            internal bool m_B1Thresh_IsDirty;
            //ReportConfigB2
            internal string m_threshold2RSCP;
            internal string m_threshold2EcN0;
            internal string m_threshold2CDMA;
            internal string m_threshold2GERAN;
            /// <summary>
            /// Shared by ReportConfigB1, ReportConfigB2 and ReportConfigIRATPeriodical. It picks
            /// which threshold parameter is sent and is also passed as the RAT to AddMeasurement.
            /// The default utra_FDD means a new IRAT profile targets UTRA FDD.
            /// </summary>
            internal ConfigureMeasurement.RadioTechnologyEnum m_MeasObjectChoice; // type enum RadioTech
            /// <summary>
            /// Gates the threshold-2 switch in ReportConfigB2.Commit. It is raised by the
            /// threshold-2 setters and by ReportConfigB2.measObjectChoice, and is independent of
            /// the flag that gates threshold 1.
            /// </summary>
            internal bool m_B2Thresh2_IsDirty;
            //ReportConfigEUTRAPeriodical.SetReportParam(ReportParamEUTRAPurpose)
            internal ConfigureMeasurement.EUTRAPeriodicalPurposeTYPE m_purpose_EUTRA;
            //ReportConfigIRATPeriodical
            internal ConfigureMeasurement.IRATPeriodicalPurposeTYPE m_purpose_IRAT;
            #endregion //Fields

            #region Properties
            /// <summary>
            /// The maximum number of measurement reports to be sent before view all conditions
            /// are no longer met. for early termination.
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ConfigureMeasurement.ReportAmountEnum reportAmount
            {
                get { return m_ReportAmount; }
                set { m_ReportAmount = value; }
            }
           
            /// <summary>
            /// The measurement Report interval, applies only to a periodical trigger type.
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ConfigureMeasurement.ReportIntervalEnum reportInterval
            {
                get { return m_ReportInterval; }
                set { m_ReportInterval = value; }
            }
            
            /// <summary>
            /// Index of MeasurementObject instance, This instance specifies the object, 
            /// on which the measurement should be performed.  Number of Measurement object equals to number of 
            /// this classes.
            /// 
            /// ApplyMeasurementConfig() will configure the eNodeB, using this index.
            /// </summary>
            [Category(lable_measObjectChoice)]
            [Description("")]
            public int mapToMeasObjectIndex
            {
                get { return m_MapToMeasObjectIndex; }
                set
                {
                    // -1 is accepted as well as 0 to 7. For example, 8 or -2 throws a DLSException
                    // carrying the value, and the stored index keeps its previous value.
                    if (value < -1 || value >= ConfigureMeasurement.MAX_MEASUREMENT_REPORT_PROFILES)
                    {
                        throw new DLSException("Map to a wrong Measurement Object, ", value);
                    }
                    m_MapToMeasObjectIndex = value;
                }
            }
            #endregion //Properties

            #region Auxillary methods
            /// <summary>
            /// Sets or clears all three threshold flags together. Only the constructor calls it,
            /// with false, so every profile starts with nothing pending beyond the generic fields.
            /// </summary>
            private void setDirtyBit(bool value)
            {
                this.m_EUTRAThresh_IsDirty = value;
                this.m_B1Thresh_IsDirty = value;
                this.m_B2Thresh2_IsDirty = value;
            }
            #endregion

            #region Initialization
            /// <summary>
            /// default constructor.  Initialize the vars to default values.
            /// </summary>
            public ReportConfig()
            {
                // Clearing the flags first means the threshold defaults below are local values
                // only; a Commit sends them only after a setter marks them dirty.
                this.setDirtyBit(false);
                this.m_ReportAmount = ReportAmountEnum.r4;
                this.m_ReportInterval = ReportIntervalEnum.ms120;
                this.m_MapToMeasObjectIndex=0;

                // Event-related fields. Default thresholds are stored as text such as "40" (RSRP,
                // i.e. -100 dBm) and "10" (RSRQ, i.e. -15 dB) because the API takes string values.
                this.m_hysteresis = 0;
                this.m_timeToTrigger = TimeToTriggerEnum.ms0;
                this.m_threshEUTRAChoice = thresholdEUTRAChoice.threashold_RSRP;
                this.m_thresholdRSRP = "40";
                this.m_thresholdRSRQ = "10";
                this.m_Offset = "-9"; 
                this.m_ReportOnLeave = false;
                this.m_threshold1_RSRP = "9";
                this.m_threshold1_RSRQ = "27";
                this.m_threshold2_RSRP = "56";
                this.m_threshold2_RSRQ = "11";
                this.m_thresholdRSCP = "34";
                this.m_thresholdEcN0 = "30";
                this.m_thresholdCDMA = "16";
                this.m_thresholdGERAN = "16";
                this.m_thresUTRAChoice = thresholdUTRAChoice.threashold_UTRA_RSCP;
                this.m_threshold2RSCP = "34";
                this.m_threshold2EcN0 = "30";
                this.m_threshold2CDMA = "16";
                this.m_threshold2GERAN = "16";
                // New IRAT profiles target UTRA FDD, so B1 and B2 send the RSCP threshold unless
                // the RAT or the threshold choice is changed.
                this.m_MeasObjectChoice = RadioTechnologyEnum.RadioTechnology_utra_FDD;
                this.m_purpose_EUTRA = EUTRAPeriodicalPurposeTYPE.EUTRAReportPurpose_reportStrongestCells;
                this.m_purpose_IRAT = IRATPeriodicalPurposeTYPE.IRATReportPurpose_reportStrongestCells;
            }
            #endregion //Initialization

            #region Commit & Query

            /// <summary>
            /// Configure the eNodeB profile.
            /// 
            /// This Commit uses generic fields.
            /// Its code will be extened in derived classes
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public virtual void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // Writes the four generic fields into
                // eNodeB[eNodeBIndex].MeasurementReport[ReportNdx], each traced first. Every
                // subclass Commit calls this before its own writes. The subclasses' Commit methods
                // hide this one rather than overriding it, so the version that runs depends on the
                // static type; ConfigureMeasurement.Commit calls through the typed arrays.
                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString() 
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].ReportAmount = ", reportAmount);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportAmount = reportAmount;

                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].reportInterval = ", reportInterval);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportInterval = reportInterval;

                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].hysteresis = ", m_hysteresis);
                // Sent even for periodical profiles, which have no setter for it and therefore
                // always send 0.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].Hysteresis = m_hysteresis;

                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].timeToTrigger = ", m_timeToTrigger);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].TimeToTrigger = m_timeToTrigger;
            }

            #endregion //Commit & Query
        }

        /// <summary>
        /// This class is a place holder for report configuration in event trigger type. 
        /// </summary>
        [Serializable]
        public class ReportConfigEvent : ReportConfig
        {
            #region Fields
           
            #endregion //Fields

            #region Properties
            /// <summary>
            /// hysteresis IE. Value is calculated as IE*0.5 dB
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public int hysteresis
            {
                // Half-dB units per the summary: a value of 4 means 2 dB. The setter does no range
                // check and raises no dirty flag, because ReportConfig.Commit sends it on every
                // commit anyway.
                get { return m_hysteresis; }
                set { m_hysteresis = value; }
            }
         
            /// <summary>
            /// trigger time, specify a time duration event must be fulfilled to trigger a report.
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ConfigureMeasurement.TimeToTriggerEnum timeToTrigger
            {
                // Raises no dirty flag; the generic Commit sends it on every call.
                get { return m_timeToTrigger; }
                set { m_timeToTrigger = value; }
            }
            #endregion //Properties

            #region Initialization
          
            #endregion //Initialization

            #region Commit & Query

            /// <summary>
            /// Configure the eNodeB's report profile.
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public new void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // Only forwards to ReportConfig.Commit. It is declared with new, so a call through
                // a ReportConfig reference goes straight to the virtual base method instead.
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);
          
            }

            #endregion //Commit & Query
        }

        /// <summary>
        /// Configuration structure for EUTRA Event A1/A2.
        /// 
        /// Commit() will configure eNodeB's Configure on A1/A2. 
        /// </summary>
        [Serializable]
        public class ReportConfigA : ReportConfigEvent
        {
            #region Fields
           
            //Report Quantity
            private ReportQuantityEnum m_ReportQuantity;
     
            #endregion //Fields

            #region Properties
            /// <summary>
            /// report: rsrp, rsqp or both
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ReportQuantityEnum reportQuantity
            {
                get { return m_ReportQuantity; }
                set { m_ReportQuantity = value; }
            }

            /// <summary>
            /// choice of threshold type, RSRP or RSRQ.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("")]
            public thresholdEUTRAChoice threshChoice
            {
                // Changing the choice raises the threshold flag so the next Commit sends the
                // threshold of the newly chosen kind.
                get { return m_threshEUTRAChoice; }
                set 
                {
                    m_threshEUTRAChoice = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold in RSRP. Value is calculated as actual dBm = IE -140.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 97; The actual value is value - 140dBm")]
            public string threshold_RSRP
            {
                get { return m_thresholdRSRP; }
                set
                {
                    // Stored as given, without parsing or range checking; the text is passed to
                    // SetReportParam unchanged.
                    m_thresholdRSRP = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold in RSRQ. Value is calculated as IE/2 - 20 dB
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 34; The actual value is (value - 40)/2 dB")]
            public string threshold_RSRQ
            {
                get { return m_thresholdRSRQ; }
                set
                {
                    // Same rule as threshold_RSRP: stored without a check and marked for sending.
                    m_thresholdRSRQ = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constrctor. Iniialize the configure to default values
            /// </summary>
            public ReportConfigA()
            {
                // The base constructors have already set the generic defaults and cleared the
                // threshold flags; only the quantity is specific to this class.
                m_ReportQuantity = ConfigureMeasurement.ReportQuantityEnum.both;
            }
            #endregion //Initialization

            #region Commit & Query

            /// <summary>
            /// push the configuration to eairAccess object
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx, ConfigureMeasurement.TriggerTypeEnum eventType)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);
                // specific parameters...
                
                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].ReportQuantity = ", reportQuantity);
                // ReportQuantity is written on every commit, before the dirty check, so it does
                // not depend on any threshold setter having run.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportQuantity = reportQuantity; 

                // With no threshold setter called, Commit ends here. The eventType is not examined
                // on this path, so an unsupported event only throws once thresholds are dirty.
                if (!m_EUTRAThresh_IsDirty)
                    return;
                // Used only to label the trace lines below.
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].SetReportParam";
                // Each supported event sends exactly one threshold, of the kind chosen by
                // threshChoice. For example, A2 with threshChoice RSRQ and threshold_RSRQ "10"
                // sends eAAReportParamEUTRA_A2_Threshold_RSRQ with "10", i.e. (10 - 40)/2 = -15
                // dB.
                switch (eventType)
	            {
                    case TriggerTypeEnum.TriggerTypeEUTRA_EventA1:
                        if (threshChoice == thresholdEUTRAChoice.threashold_RSRP)
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A1_Threshold_RSRP, threshold_RSRP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A1_Threshold_RSRP, threshold_RSRP);
                        }
                        else
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A1_Threshold_RSRQ, threshold_RSRQ);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A1_Threshold_RSRQ, threshold_RSRQ);
                        }
                        break;
                    case TriggerTypeEnum.TriggerTypeEUTRA_EventA2:
                        if (threshChoice == thresholdEUTRAChoice.threashold_RSRP)
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A2_Threshold_RSRP, threshold_RSRP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A2_Threshold_RSRP, threshold_RSRP);
                        }
                        else
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A2_Threshold_RSRQ, threshold_RSRQ);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A2_Threshold_RSRQ, threshold_RSRQ);
                        }
                        break;
                    case TriggerTypeEnum.TriggerTypeEUTRA_EventA4:
                        if (threshChoice == thresholdEUTRAChoice.threashold_RSRP)
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A4_Threshold_RSRP, threshold_RSRP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A4_Threshold_RSRP, threshold_RSRP);
                        }
                        else
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A4_Threshold_RSRQ, threshold_RSRQ);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A4_Threshold_RSRQ, threshold_RSRQ);
                        }
                        break;
                    // Reached for A3, A5, B-events or periodical types. The generic fields and
                    // ReportQuantity have already been written to the slot when this throws.
                    default:
                        throw new DLSException("this event is not supported by class ReportConfigA: ", eventType);
                }
                return;
            }

            #endregion //Commit & Query
        }

        /// <summary>
        /// Configuration structure for EUTRA Event A3/A6
        /// </summary>   
        [Serializable]
        public class ReportConfigA3_A6 : ReportConfigEvent
        {
            #region Fields            
            //Report Quantity
            private ReportQuantityEnum m_ReportQuantity;
            #endregion //Fields

            #region Properties
            /// <summary>
            /// report quantity: rsrp or rsrq or both
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ReportQuantityEnum reportQuantity
            {
                // Written unconditionally by this class's Commit, like the other report
                // quantities.
                get { return m_ReportQuantity; }
                set { m_ReportQuantity = value; }
            }
         
            /// <summary>
            /// specifies the value for Ofn and Ocn: value range -30 to 30.
            /// value*0.5 dB
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: -30 - 30;The actual value is IE value * 0.5 dB. ")]
            public string Offset
            {
                get { return m_Offset; }
                set
                {
                    // Half-dB text passed unchanged: "-9" means -4.5 dB and "6" means 3 dB. The
                    // setter raises the shared EUTRA threshold flag, which gates both A3
                    // parameters together.
                    m_Offset = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// report on lease: TRUE or FALSE
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: true/false; ")]
            public bool ReportOnLeave
            {
                get { return m_ReportOnLeave; }
                set
                {
                    // Also raises the EUTRA flag, so changing only this value still resends the
                    // offset as well.
                    m_ReportOnLeave = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }
            #endregion //Properties

            #region Initialization
        
            /// <summary>
            /// Constructor. Default configuration.
            /// </summary>
            public ReportConfigA3_A6()
            {
                // Only the quantity default is set here; the offset default "-9" comes from
                // ReportConfig.
                m_ReportQuantity = ConfigureMeasurement.ReportQuantityEnum.both;
            }
            #endregion //Initialization

            #region Commit & Query

            /// <summary>
            /// push the configuration to the eNodeB profile
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx, ConfigureMeasurement.TriggerTypeEnum eventType)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);

                // specific parameters....
              
                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                  + "].MeasurementReport[" + ReportNdx.ToString() + "].ReportQuantity = ", reportQuantity);
                // As in ReportConfigA, the quantity goes out before the dirty check.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportQuantity = reportQuantity;

                // Without a dirty flag neither the offset nor ReportOnLeave is sent, and eventType
                // is not examined.
                if (!m_EUTRAThresh_IsDirty)
                    return;
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                        + "].MeasurementReport[" + ReportNdx.ToString() + "].SetReportParam";
                switch (eventType)
                {
                    // Sends the offset text unchanged and then ReportOnLeave translated to "1" or
                    // "0". These two writes are not traced, unlike the other report parameters.
                    case TriggerTypeEnum.TriggerTypeEUTRA_EventA3:
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A3_Offset, this.m_Offset);
                        if (this.m_ReportOnLeave)
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A3_ReportOnLeave, "1");
                        else
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A3_ReportOnLeave, "0");
                        break;
                    // Any trigger other than A3 throws here, after the generic fields and quantity
                    // were written.
                    default:
                        throw new DLSException("this event is not supported by class ReportConfigA3_A6: ", eventType);
                }                
            }

            #endregion //Commit & Query
        }
       
        /// <summary>
        /// Configuration structure for EUTRA Event A5
        /// </summary>
        [Serializable]
        public class ReportConfigA5 : ReportConfigEvent
        {
            #region Fields
        
            //Report Quantity
            private ReportQuantityEnum m_ReportQuantity;

            #endregion //Fields

            #region Properties            
            /// <summary>
            /// report quantity: rsrp/rsrq/both
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ReportQuantityEnum reportQuantity
            {
                // Written unconditionally by this class's Commit.
                get { return m_ReportQuantity; }
                set { m_ReportQuantity = value; }
            }
            
            /// <summary>
            /// thresholds: rsrp            
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("")]
            public thresholdEUTRAChoice threshChoice
            {
                // One choice governs both A5 thresholds: they are always sent as an RSRP pair or
                // as an RSRQ pair, never mixed.
                get { return m_threshEUTRAChoice; }
                set
                {
                    m_threshEUTRAChoice = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold in RSRP.  Value is calculated as actual dBm = IE - 140.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 97; The actual value is value - 140dBm")]
            public string threshold1_RSRP
            {
                get { return m_threshold1_RSRP; }
                set
                {
                    // Every threshold setter raises the same flag, so changing any one of the four
                    // resends the whole chosen pair.
                    m_threshold1_RSRP = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold in RSRQ.  Value is calculated as IE/2 - 20 dB.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 34; The actual value is (value - 40)/2 dB")]
            public string threshold1_RSRQ
            {
                get { return m_threshold1_RSRQ; }
                set
                {
                    m_threshold1_RSRQ = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold2 is numerically higher than threshold1.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 97; The actual value is value - 140dBm")]
            public string threshold2_RSRP
            {
                get { return m_threshold2_RSRP; }
                set
                {
                    m_threshold2_RSRP = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }
            /// <summary>
            /// Threshold 2 in RSRQ
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 34; The actual value is (value - 40)/2 dB")]
            public string threshold2_RSRQ
            {
                get { return m_threshold2_RSRQ; }
                set
                {
                    m_threshold2_RSRQ = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }
           
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constructor. Default configuration.
            /// </summary>
            public ReportConfigA5()
            {
                // Threshold defaults come from ReportConfig: RSRP "9"/"56" and RSRQ "27"/"11".
                m_ReportQuantity = ConfigureMeasurement.ReportQuantityEnum.both;
            }
            #endregion //Initialization

            #region Commit & Query
            /// <summary>
            /// push the configuration to the eNodeB profile
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx, ConfigureMeasurement.TriggerTypeEnum eventType)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);

                // specific parameters....
                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                   + "].MeasurementReport[" + ReportNdx.ToString() + "].ReportQuantity = ", reportQuantity);
                // Written before the dirty check, so it goes out on every commit.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportQuantity = reportQuantity;
            
                // Without a dirty flag neither threshold goes out and eventType is not checked.
                if (!m_EUTRAThresh_IsDirty)
                    return;
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                        + "].MeasurementReport[" + ReportNdx.ToString() + "].SetReportParam";
                switch (eventType)
                {
                    // Threshold1 is sent before threshold2 of the same kind. With the RSRP
                    // defaults, the slot gets "9" (-131 dBm) and then "56" (-84 dBm).
                    case TriggerTypeEnum.TriggerTypeEUTRA_EventA5:
                        if (threshChoice == thresholdEUTRAChoice.threashold_RSRP)
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold1_RSRP, m_threshold1_RSRP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold1_RSRP, m_threshold1_RSRP);
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold2_RSRP, m_threshold2_RSRP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold2_RSRP, m_threshold2_RSRP);
                        }
                        else
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold1_RSRQ, m_threshold1_RSRQ);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold1_RSRQ, m_threshold1_RSRQ);
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold2_RSRQ, m_threshold2_RSRQ);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamEUTRA_A5_Threshold2_RSRQ, m_threshold2_RSRQ);
                        }
                        break;
                    default:
                        // Only EventA5 is accepted; anything else throws after the generic fields
                        // were written.
                        throw new DLSException("this event is not supported by class ReportConfigA5: ", eventType);
                }
            }

            #endregion //Commit & Query
        }
     
        /// <summary>
        /// Configuration structure for Event B1.
        /// </summary>
        [Serializable]
        public class ReportConfigB1 : ReportConfigEvent
        {
            #region Fields

            #endregion //Fields

            #region Properties
            /// <summary>
            /// Choice of threshold type for UTRA technologies.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("")]
            public thresholdUTRAChoice threshChoice
            {
                // Shares m_thresUTRAChoice with ReportConfigB2.threshold2Choice. It only affects
                // the UTRA FDD case of Commit.
                get { return m_thresUTRAChoice; }
                set
                {
                    m_thresUTRAChoice = value;
                    m_B1Thresh_IsDirty = true;
                }
            }
            
            /// <summary>
            /// Threshold in RSCP, applies to UTRAN FDD and TDD.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: -5 - 91; the actual value is value - 110 dBm")]
            public string threshold_UTRA_RSCP
            {
                get { return m_thresholdRSCP; }
                set
                {
                    // Threshold text is stored unchecked and sent only if the measurement object
                    // is UTRA FDD and the RSCP choice is active.
                    m_thresholdRSCP = value;
                    m_B1Thresh_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold in Ec/N0, applies to UTRAN FDD.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 49; the actual value is (value - 49)/2 dB")]
            public string threshold_UTRA_EcN0
            {
                get { return m_thresholdEcN0; }
                set
                {
                    // Sent only for UTRA FDD with a choice other than RSCP.
                    m_thresholdEcN0 = value;
                    m_B1Thresh_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold for CDMA code
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 63")]
            public string threshold_CDMA
            {
                get { return m_thresholdCDMA; }
                set
                {
                    // Used for both CDMA2000 kinds (HRPD and 1xRTT); the value is sent as text.
                    m_thresholdCDMA = value;
                    m_B1Thresh_IsDirty = true;
                }
            }
            
            /// <summary>
            /// threshold for GERAN
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 63")]
            public string threshold_GERAN
            {
                get { return m_thresholdGERAN; }
                set
                {
                    // Sent only when measObjectChoice is geran.
                    m_thresholdGERAN = value;
                    m_B1Thresh_IsDirty = true;
                }
            }

            /// <summary>
            /// indicate the type of measurement object to be monitored on.
            /// </summary>
            [Category(lable_measObjectChoice)]
            [Description("indicate which measurement Object is mapped to this report configuation")]
            public ConfigureMeasurement.RadioTechnologyEnum measObjectChoice
            {
                get { return m_MeasObjectChoice; }
                set
                {
                    // Changing the RAT changes which threshold parameter Commit sends, so the flag
                    // is raised here too. ConfigureMeasurement.Commit also passes this value as
                    // the RAT to AddMeasurement.
                    m_MeasObjectChoice = value;
                    this.m_B1Thresh_IsDirty = true;
                }
            }
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constructor function includes reasonable default values.
            /// </summary>
            public ReportConfigB1()
            {
            }
            #endregion //Initialization

            #region Commit & Query
            /// <summary>
            /// push the configuration to the eNodeB profile
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);

                // specific parameters....
                if (!m_B1Thresh_IsDirty || m_B1Thresh_IsDirty == false)
                    return;
                // Used only to label the trace lines.
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].SetReportParam";
                // Chooses the threshold parameter by RAT. With the defaults (utra_FDD, RSCP
                // choice), it sends eAAReportParamIRAT_B1_Threshold_UTRA_RSCP with "34". geran
                // sends the GERAN threshold, and both CDMA kinds share the CDMA threshold.
                switch (measObjectChoice)
                {
                    case RadioTechnologyEnum.RadioTechnology_utra_FDD:
                        if (threshChoice == thresholdUTRAChoice.threashold_UTRA_RSCP)
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_UTRA_RSCP, threshold_UTRA_RSCP);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_UTRA_RSCP, threshold_UTRA_RSCP);
                        }
                        else
                        {
                            DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_UTRA_EcN0, threshold_UTRA_EcN0);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_UTRA_EcN0, threshold_UTRA_EcN0);
                        }
                        break;
                    case RadioTechnologyEnum.RadioTechnology_geran:
                        DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_GERAN, threshold_GERAN);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_GERAN, threshold_GERAN);
                        break;
                    case RadioTechnologyEnum.RadioTechnology_cdma2000_HRPD:
                    case RadioTechnologyEnum.RadioTechnology_cdma2000_1xRTT:
                        DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_CDMA, threshold_CDMA);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B1_Threshold_CDMA, threshold_CDMA);
                        break;
                    default:
                        // eutra and utra_TDD land here. The generic fields are already written to
                        // the slot when this throws.
                        throw new DLSException("This Radio Tech is not supported by ReportConfigB: ", measObjectChoice);
                }                
            }

            #endregion //Commit & Query
        }

        /// <summary>
        /// Configuration structure for Event B2.
        /// </summary>
        [Serializable]
        public class ReportConfigB2 : ReportConfigEvent
        {
            #region Fields

            #endregion //Fields

            #region Properties

            /// <summary>
            /// Choice of reference signal for Threshold 1
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("")]
            public thresholdEUTRAChoice threshold1Choice
            {
                // Writes the same field as ReportConfigA.threshChoice and raises the EUTRA flag,
                // which gates only threshold 1 in this class.
                get { return m_threshEUTRAChoice; }
                set
                {
                    m_threshEUTRAChoice = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold in RSRP; value is calculated as actual dBm = IE - 140.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 97; The actual value is value - 140dBm")]
            public string threshold1_RSRP
            {
                get { return m_thresholdRSRP; }
                set
                {
                    // Backed by m_thresholdRSRP, default "40", i.e. 40 - 140 = -100 dBm per the
                    // description.
                    m_thresholdRSRP = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold in RSRQ; value is calculated as IE/2 - 20 dB
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value Range: 0 - 34; The actual value is (value - 40)/2 dB")]
            public string threshold1_RSRQ
            {
                get { return m_thresholdRSRQ; }
                set
                {
                    // Backed by m_thresholdRSRQ, default "10", i.e. (10 - 40)/2 = -15 dB.
                    m_thresholdRSRQ = value;
                    m_EUTRAThresh_IsDirty = true;
                }
            }

            /// <summary>
            /// choice for threshold type
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("")]
            public thresholdUTRAChoice threshold2Choice
            {
                get { return m_thresUTRAChoice; }
                set
                {
                    // Writes m_thresUTRAChoice, the same field ReportConfigB1.threshChoice uses,
                    // but raises the threshold-2 flag instead of the B1 flag.
                    m_thresUTRAChoice = value;
                    m_B2Thresh2_IsDirty = true;
                }
            }

            /// <summary>
            /// Threshold 2 in RSCP, applies to UTRAN FDD and TDD type.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: -5 - 91; the actual value is value - 110 dBm")]
            public string threshold2_UTRA_RSCP
            {
                get { return m_threshold2RSCP; }
                set
                {
                    // Kept in m_threshold2RSCP, separate from B1's m_thresholdRSCP; the default is
                    // also "34".
                    m_threshold2RSCP = value;
                    m_B2Thresh2_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold 2 in Ec/N0, applies to UTRAN FDD.
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 49; the actual value is (value - 49)/2 dB")]
            public string threshold2_UTRA_EcN0
            {
                get { return m_threshold2EcN0; }
                set
                {
                    // Sent only for UTRA FDD with a threshold2Choice other than RSCP.
                    m_threshold2EcN0 = value;
                    m_B2Thresh2_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold 2 for CDMA code
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 63")]
            public string threshold2_CDMA
            {
                get { return m_threshold2CDMA; }
                set
                {
                    // Shared by both CDMA2000 kinds.
                    m_threshold2CDMA = value;
                    m_B2Thresh2_IsDirty = true;
                }
            }

            /// <summary>
            /// threshold 2 for GERAN
            /// </summary>
            [Category(lable_eventThresh)]
            [Description("Value range: 0 - 63")]
            public string threshold2_GERAN
            {
                get { return m_threshold2GERAN; }
                set
                {
                    // Sent only when measObjectChoice is geran.
                    m_threshold2GERAN = value;
                    m_B2Thresh2_IsDirty = true;
                }
            }

            /// <summary>
            /// indicating which type of Measurement Object is monitored
            /// </summary>
            [Category(lable_measObjectChoice)]
            [Description("indicate which measurement Object is mapped to this report configuation")]
            public ConfigureMeasurement.RadioTechnologyEnum measObjectChoice
            {
                get { return m_MeasObjectChoice; }
                set
                {
                    // Raises only the threshold-2 flag. Threshold 1 is an EUTRA value and does not
                    // depend on the IRAT target.
                    m_MeasObjectChoice = value;
                    this.m_B2Thresh2_IsDirty = true;
                }
            }
            
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constructor function includes reasonable default values.
            /// </summary>
            public ReportConfigB2()
            { }    
            #endregion //Initialization

            #region Commit & Query
            
            /// <summary>
            /// Push the local vars to eairAccess object
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);
                // specific parameters....
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                   + "].MeasurementReport[" + ReportNdx.ToString() + "].SetReportParam";
                // The two thresholds are gated independently: threshold 1 when an EUTRA threshold
                // setter ran, threshold 2 when a threshold-2 setter or measObjectChoice ran.
                // Either may go out without the other. Calling ToString on a string returns the
                // same text.
                if (this.m_EUTRAThresh_IsDirty == true)
                {
                    // Any choice other than RSRP sends the RSRQ value.
                    if (threshold1Choice == ConfigureMeasurement.thresholdEUTRAChoice.threashold_RSRP)
                    {
                        DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold1_RSRP, threshold1_RSRP);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold1_RSRP, threshold1_RSRP.ToString());
                    }
                    else
                    {
                        DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold1_RSRQ, threshold1_RSRQ);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold1_RSRQ, threshold1_RSRQ.ToString());
                    }
                }
                if (this.m_B2Thresh2_IsDirty == true)
                {
                    // Same RAT dispatch as B1, but using the threshold-2 parameters and values.
                    switch (measObjectChoice)
                    {
                        case RadioTechnologyEnum.RadioTechnology_utra_FDD:
                            if (threshold2Choice == thresholdUTRAChoice.threashold_UTRA_RSCP)
                            {
                                DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_UTRA_RSCP, threshold2_UTRA_RSCP);
                                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_UTRA_RSCP, threshold2_UTRA_RSCP);
                            }
                            else
                            {
                                DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_UTRA_EcN0, threshold2_UTRA_EcN0);
                                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_UTRA_EcN0, threshold2_UTRA_EcN0);
                            }
                            break;
                        case RadioTechnologyEnum.RadioTechnology_geran:
                                DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_GERAN, threshold2_GERAN);
                                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_GERAN, threshold2_GERAN);
                            break;
                        case RadioTechnologyEnum.RadioTechnology_cdma2000_HRPD:
                        case RadioTechnologyEnum.RadioTechnology_cdma2000_1xRTT:
                                DLSLogging.Trace(methodName, eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_CDMA, threshold2_CDMA);
                                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetReportParam(eAAReportParamEnum.eAAReportParamIRAT_B2_Threshold2_CDMA, threshold2_CDMA);
                            break;
                        default:
                            // If threshold 1 was dirty it has already been written when this
                            // throws for eutra or utra_TDD.
                            throw new DLSException("This Radio Tech is not supported by ReportConfigB2: ", measObjectChoice);
                    }

                }
                return;
            }
                        
            #endregion //Commit & Query
        }

        /// <summary>
        /// Configuration structure for periodical report, when purpose is reportstrongestcells
        /// </summary>
        [Serializable]
        public class ReportConfigEUTRAPeriodical : ReportConfig
        {
            #region Fields
           
            //Report Quantity
            private ReportQuantityEnum m_ReportQuantity;
          
            #endregion //Fields

            #region Properties
            /// <summary>
            /// report Quantity
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ReportQuantityEnum reportQuantity
            {
                // Written unconditionally by this class's Commit.
                get { return m_ReportQuantity; }
                set { m_ReportQuantity = value; }
            }
            /// <summary>
            /// specify which triggertype should be used
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ConfigureMeasurement.EUTRAPeriodicalPurposeTYPE purpose
            {
                // Not written by this class; ConfigureMeasurement.Commit turns it into the
                // periodical trigger passed to AddMeasurement.
                get { return m_purpose_EUTRA; }
                set { m_purpose_EUTRA = value; }
            }
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constructor function, includes reasonable default values.
            /// </summary>
            public ReportConfigEUTRAPeriodical()
            {
                // The purpose default, reportStrongestCells, comes from ReportConfig.
                m_ReportQuantity = ConfigureMeasurement.ReportQuantityEnum.both;
            }
            #endregion //Initialization

            #region Commit & Query

            /// <summary>
            /// Push local data to eairAccess object.
            /// 
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);
                
                // sepcific parameters
                DLSLogging.Trace("set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString() 
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].ReportQuantity = ", reportQuantity);
                // Besides the generic fields, only the quantity is sent. There are no thresholds
                // and no dirty check for periodical reports.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].ReportQuantity = reportQuantity;
            }

            #endregion //Commit & Query
        }
    
        /// <summary>
        /// Configuration structure for periodical report, when purpose is reportstrongestcells
        /// </summary>
        [Serializable]
        public class ReportConfigIRATPeriodical : ReportConfig
        {
            #region Fields
               
            #endregion //Fields

            #region Properties
     
            /// <summary>
            /// specify which triggertype should be used
            /// </summary>
            [Category(lable_reportConfig)]
            [Description("")]
            public ConfigureMeasurement.IRATPeriodicalPurposeTYPE purpose
            {
                // Read by ConfigureMeasurement.Commit to pick the IRAT periodical trigger; this
                // class never sends it itself.
                get { return m_purpose_IRAT; }
                set { m_purpose_IRAT = value; }
            }

            /// <summary>
            /// indicating which measurement Object is monitored
            /// </summary>
            [Category(lable_measObjectChoice)]
            [Description("indicate which measurement Object is mapped to this report configuation")]
            public ConfigureMeasurement.RadioTechnologyEnum measObjectChoice
            {
                // Unlike the B1 and B2 setters, this one raises no flag.
                // ConfigureMeasurement.Commit reads the backing field directly when calling
                // AddMeasurement.
                get { return m_MeasObjectChoice; }
                set { m_MeasObjectChoice = value; }
            }
            #endregion //Properties

            #region Initialization
            /// <summary>
            /// Constructor function, includes reasonable default values.
            /// </summary>
            public ReportConfigIRATPeriodical()
            {
            }
            #endregion //Initialization

            #region Commit & Query
            /// <summary>
            /// push the local data to eNodeB profile
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            /// <param name="ReportNdx"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // general parameters...
                base.Commit(eAAObject, eNodeBIndex, ReportNdx);
            }

            #endregion //Commit & Query
        }

        //Derived callss
        /// <summary>
        /// Configures the eNB regarding MeasurementObject. Eight instances represents
        /// the maximum number of Measurement Object configured.  The index to the instanve
        /// can be mapped to a report configuration using mapToMeasObjectIndex. 
        /// 
        /// All neighbors of a specify cell represented by this instance configured in one step,
        /// because eNB only caches the neighbor for the most recent measurement object instance;
        /// 
        /// if another measurement object re-configures neighbors, for example, MeasurementObject1
        /// re-configures neighbors, the neighbors for MeasurementOjbect0 are lost.
        /// </summary>
        [Serializable]
        public class MeasurementObject
        {
            /// <summary>
            /// Base for the per-RAT measurement objects. It holds the CGI cell and a neighbor list
            /// made of parallel arrays indexed 0 to _Count - 1. Its Commit(bool) only validates: it
            /// throws if any array is shorter than _Count, if _Count exceeds 4, or, with true, if
            /// cellIndvOffset is too short.
            /// </summary>
            public const string lable_nbrs = "Neighbors";
            /// <summary>
            /// Cell ID(as a string) of the serving cell from which the report occurred.
            /// 0 to 503 or 511, value means, no CGI report
            /// </summary>
            internal string m_cellForWhichToReportCGI;
            /// <summary>
            /// Raised by the subclass setters for the CGI cell.
            /// </summary>
            internal bool m_cellForWhichToReportCGI_IsDirty;

            /// <summary>
            /// Neighbor count. It is not checked when set; it is checked when a subclass commits. A
            /// zero or negative count passes that check and skips all neighbor writes.
            /// </summary>
            private int m_nNeighborCells;
            /// <summary>
            /// Parallel arrays may be longer than _Count; entries past _Count are never sent.
            /// </summary>
            private string[] m_cellIndex;
            private string[] m_physCellID;
            /// <summary>
            /// Only the EUTRA object sends these offsets, which is why only Commit(true) checks
            /// their length.
            /// </summary>
            internal ConfigureMeasurement.CellIndividualOffsetEnum[] m_cellIndvOffset;
          
            /// <summary>
            /// number of neighbors of serving cell
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value Range: 0 - 4")]
            public int _Count
            {
                // Setting this does not resize the arrays. Commit fails if they hold fewer than
                // _Count entries, or if _Count is above 4.
                get { return m_nNeighborCells;}
                set { m_nNeighborCells = value; }
            }

            /// <summary>
            /// Physical Cell ID for the neighbors.  Use _Count, 
            /// to make sure you have correct size in the arrays.
            /// 
            /// In string, in decimal.
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value range: EUTRA (0 - 503); UTRA(- 0 511); CDMA(0 - 511)")]
            public string[] physCellID
            {
                get { return m_physCellID; }
                // The new array replaces the old one as given; its length is checked only against
                // _Count at commit time.
                set { m_physCellID = value; }
            }
            /// <summary>
            /// Indexes for the neighbors. 
            /// Use _Count, to make sure you have the correct size in the arrays.
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value range: 1 - 32")]
            public string[] cellIndex
            {
                get { return m_cellIndex; }
                // Cell index text for each neighbor, sent as is at the position matching
                // physCellID.
                set { m_cellIndex = value; }
            }
            
            /// <summary>
            /// constructor: Initialize the configuration to default values.
            /// </summary>
            public MeasurementObject()
            {
                // With _Count 0, the two preset neighbors are not sent. Raising _Count to 2 would
                // send cellIndex "1" with physCellID "100" and cellIndex "2" with "101", both with
                // offset dB0.
                m_cellForWhichToReportCGI = "0";
                m_nNeighborCells = 0;
               
                this.m_cellIndex = new string[] { "1", "2" };
                this.m_physCellID = new string[] { "100", "101" };

                this.m_cellIndvOffset = new CellIndividualOffsetEnum[] { CellIndividualOffsetEnum.dB0, CellIndividualOffsetEnum.dB0 };
                // Assigning the field directly above skips the subclass setters, so the CGI flag
                // starts false here.
                m_cellForWhichToReportCGI_IsDirty = false;
            }

            /// <summary>
            /// Write config to eNodeB profile
            /// Common parameters are set in this function.
            /// </summary>
            public void Commit(bool isEUTRANbr = false)
            {
                //Check array length against nNeighborCells.
                if (this.cellIndex.GetLength(0) < this._Count || this.physCellID.GetLength(0) < this._Count
                    || (isEUTRANbr && this.m_cellIndvOffset.GetLength(0) < this._Count)
                    || this._Count > ConfigureMeasurement.MAX_NEIGHBOR_CELLS_PER_RAT)
                    throw new DLSException("Commit MeasurementObject - Neighbor cells, _Count is large than real number of neighbors");
            }

        }

        /// <summary>
        /// Local var the configuration for a EUTRA measurement object, along with some
        /// 'functional like' method to set the configuration to a eAirAccess object.
        /// 
        /// To overcome the universal dumb feature of eAirAccess Dll:
        /// 
        ///     If the neighborCellConfig is not specified as 2, frequencies for
        ///     other EUTRA neighbors are not retained; 
        ///     
        ///     carrierfrequency for the last committed neighbor stored as the serving cell carrier frequency.
        /// </summary>
        [Serializable]
        public class EUTRAMeasurementObject : MeasurementObject
        {
            /// <summary>
            /// EUTRA object settings. Each setter raises its own flag and the constructor clears
            /// them, but Commit does not read any of these flags: every call sends all the common
            /// parameters.
            /// </summary>
            private AllowedMeasBandwidthEnum m_allowedMeasBandwidth;
            private bool m_allowedMeasBandwidth_IsDirty;

            /// <summary>
            /// Enum whose member name is sent, e.g. "dB0" (ordinal 15, i.e. 0 dB).
            /// </summary>
            internal OffsetFreqEnum m_offsetFreq;
            // eAAMeasObjEUTRA_carrierFreq: Conversion from burst state to spec-specified ARFCN is not supported.
            private string m_carrierFreq;
            /// <summary>
            /// Shared by the carrierFreq and offsetFreq setters.
            /// </summary>
            internal bool m_Freq_IsDirty;

            private bool m_presenceAntennaPort1;
            private bool m_presenceAntennaPort1_IsDirty;

            /// <summary>
            /// Value 0 to 3 that Commit turns into a two-character bit string before sending.
            /// </summary>
            private int m_neighCellConfig;
            private bool m_neighCellConfig_IsDirty;

            /// <summary>
            /// Offset to be applied to the measurement results of the cell and expressed in dB.
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: 0 - 30")]
            public OffsetFreqEnum offsetFreq
            {
                get { return m_offsetFreq; }
                set
                {
                    // Raises the frequency flag shared with carrierFreq.
                    m_offsetFreq = value;
                    this.m_Freq_IsDirty = true;
                }
            }

            /// <summary>
            /// Configuration of neighbouring cells
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: 0 - 3")]
            public int neighCellConfig
            {
                get { return m_neighCellConfig; }
                set
                {
                    if (m_neighCellConfig > 3 || m_neighCellConfig < 0)
                    {
                        throw new DLSException("neighCellConfig Value is out of range: [0,3]", m_neighCellConfig);
                    }
                    // Stores the value and raises its flag; Commit later converts it, e.g. 2
                    // becomes "10".
                    m_neighCellConfig = value;
                    m_neighCellConfig_IsDirty = true;
                }
            }
 
            /// <summary>
            /// EUTRA carrierfrequency in OpenLTE format; e.g. specify 5230 for 2600 MHz.
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: 0 - 65535")]
            public string carrierFreq
            {
                get { return m_carrierFreq; }
                set
                {
                    // Not range-checked here; the text goes to SetEUTRAMeasurementParam unchanged.
                    m_carrierFreq = value;
                    m_Freq_IsDirty = true;
                }
            }

            /// <summary>
            /// Physical Cell ID of the cell from which the report occurred
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: 0 - 503")]
            public string cellForWhichToReportCGI
            {
                get { return m_cellForWhichToReportCGI; }
                set
                {
                    // Raises the base class's CGI flag. Commit sends this value only in the
                    // neighbor branch, when _Count is above zero.
                    m_cellForWhichToReportCGI = value;
                    m_cellForWhichToReportCGI_IsDirty = true;
                }
            }
            
            /// <summary>
            /// allowed measurement bandwidth, value 0 to 5
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: 0 - 5")]
            public AllowedMeasBandwidthEnum allowedMeasBandwidth
            {
                get { return m_allowedMeasBandwidth; }
                set
                {
                    // Sent as the member name, e.g. "mbw25" rather than 2.
                    m_allowedMeasBandwidth = value;
                    this.m_allowedMeasBandwidth_IsDirty = true;
                }
            }

            /// <summary>
            /// Presence antenna port 1: TRUE if all neighbors have two common cell-specific refence signals; TRUE or FALSE
            /// </summary>
            [Category("EUTRAMeasObject")]
            [Description("Value range: true/false")]
            public bool presenceAntennaPort1
            {
                get { return m_presenceAntennaPort1; }
                set
                {
                    // Sent as bool.ToString(), i.e. "True" or "False", not 1 or 0.
                    m_presenceAntennaPort1 = value;
                    this.m_presenceAntennaPort1_IsDirty = true;
                }
            }

            /// <summary>
            /// Cell specific offset to be applied when evaluating triggering condition for this cell, value 0 - 30
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value range: 0 - 30")]
            public ConfigureMeasurement.CellIndividualOffsetEnum[] cellIndvOffset
            {
                get { return m_cellIndvOffset; }
                // Needs at least _Count entries whenever Commit is called with neighborConfig
                // true, or Commit(true) throws.
                set { m_cellIndvOffset = value; }
            }
          
            /// <summary>
            /// Initialize the fields to default values.
            /// </summary>
            public EUTRAMeasurementObject()
            {
                // Several defaults go through setters and raise dirty flags, which the lines below
                // clear. m_cellForWhichToReportCGI_IsDirty is not in that list, so a new EUTRA
                // object starts with it true.
                carrierFreq = "5230";
                offsetFreq = OffsetFreqEnum.dB0;
                m_presenceAntennaPort1 = false;
                m_allowedMeasBandwidth = AllowedMeasBandwidthEnum.mbw25;

                // Default 1 maps to "01" in Commit.
                neighCellConfig = 1;
                cellForWhichToReportCGI = "0";
                
                // Clears the flags raised by the setter calls above so a fresh object shows no
                // pending changes.
                m_neighCellConfig_IsDirty = false;
                m_allowedMeasBandwidth_IsDirty = false;
                m_Freq_IsDirty = false;
                m_presenceAntennaPort1_IsDirty = false;
            }

            /// <summary>
            /// Write config data to eNodeB profile,including: carrier, offset, neighCellConfig.
            /// Common parameters are set in this function.
            /// </summary>
            /// Rest of the parameters will be set in derived classes measurement - generic and specific parameters.            
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx, bool neighborConfig)
            {
                // Parameters in this section must be set:
                // common: eAAMeasObjEUTRA_carrierFreq and eAAMeasObjEUTRA_neighCellConfig and eAAMeasObjEUTRA_offsetFreq 
                //          and eAAMeasObjEUTRA_presenceAntennaPort1 and eAAMeasObjEUTRA_allowedMeasBandwidth                

                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                       + "].MeasurementReport[" + ReportNdx.ToString() + "].SetEUTRAMeasurementParam";

                // Every EUTRA parameter, including those in the neighbor loop, is sent with index
                // 1. The four common parameters are sent first, on each call, whatever their dirty
                // flags say.
                DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_allowedMeasBandwidth, 1, this.allowedMeasBandwidth);
                // The member name is sent, e.g. "mbw25".
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_allowedMeasBandwidth, 1, this.allowedMeasBandwidth.ToString());

                DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_carrierFreq, 1, carrierFreq);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_carrierFreq, 1, carrierFreq);
               
                DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_offsetFreq, 1, this.offsetFreq);
                // The member name is sent, e.g. "dB0".
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_offsetFreq, 1, this.offsetFreq.ToString());
              
                DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_presenceAntennaPort1, 1, this.presenceAntennaPort1);
                // bool.ToString() gives "True" or "False".
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_presenceAntennaPort1, 1, this.presenceAntennaPort1.ToString());

                // Converts 0 to 3 into two binary digits: 0 gives "00", 1 gives "01", 2 gives
                // "10", 3 gives "11". Any other value keeps the preset "01" after a trace line.
                string neighBour = "01";
                switch (neighCellConfig)
                {
                    case 0:
                        neighBour = "00";
                        break;
                    case 1:
                        neighBour = "01";
                        break;
                    case 2:
                        neighBour = "10";
                        break;
                    case 3:
                        neighBour = "11";
                        break;
                    default:
                        // Out-of-range values fall through with "01" still set, so a parameter is
                        // always sent.
                        DLSLogging.Trace("MeasObjEUTRAParamEnum.MeasObjEUTRA_neighCellConfig value is out of range", neighborConfig);
                        break;
                }
              
                DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_neighCellConfig, 1, neighBour);
                // Always sent, even when neighbors are not.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_neighCellConfig, 1, neighBour);

                // With false, the method ends after the common parameters and the eNodeB's
                // neighbor list is not touched.
                if (neighborConfig)
                {
                    // Validates before any neighbor write. A failure here leaves the common
                    // parameters above already sent.
                    Commit(true);
                    // With no neighbors, neither the neighbor count nor the CGI cell is sent.
                    if (_Count > 0)
                    {
                        DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_nNeighborCells, 1, this._Count.ToString());
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_nNeighborCells, 1, this._Count.ToString());

                        DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_cellForWhichToReportCGI, 1, this.cellForWhichToReportCGI);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_cellForWhichToReportCGI, 1, this.cellForWhichToReportCGI);

                        // Runs i from 1 to _Count while the arrays are read at i - 1. The index
                        // argument stays 1, and the three values for each neighbor go out back to
                        // back. With the defaults and _Count 2, it sends "1", "100", "dB0", then
                        // "2", "101", "dB0".
                        for (short i = 1; i <= this._Count; i++)
                        {
                            DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_cellIndex, 1, this.cellIndex[i - 1]);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_cellIndex, 1, this.cellIndex[i - 1]);

                            DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_physCellId, 1, this.physCellID[i - 1]);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_physCellId, 1, this.physCellID[i - 1]);

                            DLSLogging.Trace(methodName, MeasObjEUTRAParamEnum.MeasObjEUTRA_cellIndvOffset, 1, this.cellIndvOffset[i - 1]);
                            eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetEUTRAMeasurementParam(MeasObjEUTRAParamEnum.MeasObjEUTRA_cellIndvOffset, 1, this.cellIndvOffset[i - 1].ToString());
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Data struucture which wraps E2010 API calls of measurement object configuration
        /// </summary>        
        [Serializable]
        public class UTRAMeasurementObject : MeasurementObject
        {
            // eAAMeasObjUTRA_carrierFreq:carrierFreq: upper 8bit: frequency band, lowest 16 bits: ARFCN
            private string m_carrierFreq;
          
            /// <summary>
            /// Plain text in the range -15 to 15, unlike the EUTRA enum offset; it is sent
            /// unchanged.
            /// </summary>
            private string m_offsetFreq;
            /// <summary>
            /// Raised by the carrierFreq and offsetFreq setters. Commit sends both values
            /// regardless of this flag.
            /// </summary>
            private bool m_Freq_IsDirty;

            /// <summary>
            /// 0 to 16383; The upper 8 bits is frequency band, the lowest 16 bits is ARFCN.
            /// </summary>
            [Category("UTRAMeasObject")]
            [Description("Value range: 0 - 16383")]
            public string carrierFreq
            {
                get { return m_carrierFreq; }
                set
                {
                    // Text passed unchanged to SetUTRAMeasurementParam; the default is "10700".
                    m_carrierFreq = value;
                    this.m_Freq_IsDirty = true;
                }
            }

            /// <summary>
            /// Physical Cell ID for the cell for which cell id should be reported.
            /// </summary>            
            [Category("UTRAMeasObject")] 
            [Description("Value range: 0 - 511")]
            public string cellForWhichToReportCGI_FDD
            {
                get { return m_cellForWhichToReportCGI; }
                set
                {
                    // Sent on every UTRA commit, regardless of neighbors.
                    m_cellForWhichToReportCGI = value;
                    this.m_cellForWhichToReportCGI_IsDirty = true;
                }
            }

            /// <summary>
            /// This IE indicates an offset that is added to the measurement result of 
            /// every cell of this cellMeasurement Object
            /// value string, [-15 - 15]
            /// </summary>
            [Category("UTRAMeasObject")]
            [Description("Value range: -15 - 15")]
            public string offsetFreq
            {
                get { return m_offsetFreq; }
                set
                {
                    // For example, "0" is sent as "0". No range check is made here.
                    m_offsetFreq = value;
                    this.m_Freq_IsDirty = true;
                }
            }
            /// <summary>
            /// Number of reported neighbors.  Value range: 1 - 4
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value Range: 1 - 4")]
            public new int _Count
            {
                // Redeclared with new only to carry a different description. Both getter and
                // setter delegate to the base, so either view reads and writes the same count.
                get
                { return base._Count; }
                set
                { base._Count = value; }
            }



            /// <summary>
            /// Initialize to default values.
            /// </summary>
            public UTRAMeasurementObject()
            {
                // The two setter calls raise the frequency flag, which is cleared below. The CGI
                // field is set directly, so its flag stays false. _Count 1 means the first preset
                // neighbor (cellIndex "1", physCellID "100") will be sent.
                carrierFreq = "10700";
                offsetFreq = "0";
                m_cellForWhichToReportCGI = "100";
                _Count = 1;
                
                m_Freq_IsDirty = false;               
            }          

            /// <summary>
            /// Write config data to eNodeB profile, 
            /// including carrier, offset, cellForWhichToReportId, neighbors.
            /// Common parameters are set in this function.
            /// </summary>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                // Carrier, offset and CGI are always sent first. The neighbors follow only after
                // validation, and there is no switch to skip them as in the EUTRA object.
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                      + "].MeasurementReport[" + ReportNdx.ToString() + "].SetUTRAMeasurementParam";
                DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRA_carrierFreq, this.carrierFreq);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRA_carrierFreq, 1, this.carrierFreq);
             
                DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRA_offsetFreq, this.offsetFreq);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRA_offsetFreq, 1, this.offsetFreq);
             
                DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRAA_cellForWhichToReportCGI_FDD, this.cellForWhichToReportCGI_FDD);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRAA_cellForWhichToReportCGI_FDD, 1, this.cellForWhichToReportCGI_FDD);
                
                // Validation without the cellIndvOffset check. If it throws, the three common
                // parameters are already on the instrument.
                Commit(false);
                // push the lcoal data to eNodeB profile
                if (_Count > 0)
                {
                    // Sent only when there is at least one neighbor.
                    DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRA_nNeighborCells, 1, this._Count);
                    eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRA_nNeighborCells, 1, this._Count.ToString());
                 
                    // Unlike the EUTRA loop, the index argument is i, so neighbor k goes to
                    // position k: with the defaults, position 1 gets cellIndex "1" and physCellId
                    // "100".
                    for (short i = 1; i <= this._Count; ++i)
                    {
                        DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRA_cellIndex, i, this.cellIndex[i - 1]);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRA_cellIndex, i, this.cellIndex[i - 1]);

                        DLSLogging.Trace(methodName, MeasObjUTRAParamEnum.MeasObjUTRA_physCellId, i, this.physCellID[i - 1]);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetUTRAMeasurementParam(MeasObjUTRAParamEnum.MeasObjUTRA_physCellId, i, this.physCellID[i - 1]);
                    }
                }
            }
        }
               
        /// <summary>
        /// GERAN Measurement Object.  It provides necessary parameters to e2010 NEM
        /// to set/update/verify external RAT info regarding GERAN.  Since GERA RAT is not supported
        /// by NEM., thi class only provides the structure and interfaces to GERAN measurement 
        /// object setting/reading/verifying.
        /// </summary>
        [Serializable]
        public class GERAMeasurementObject : MeasurementObject
        {
            /// <summary>
            /// GERAN settings held as integers and sent with ToString(). Each has a flag that the
            /// constructor raises and Commit clears, but Commit sends every value regardless.
            /// </summary>
            private int m_startingAFRCN;
            private int m_bandIndicator;
            private int m_offsetFreq;
            private int m_nccPermitted;
            private int m_networkColourCode;
            private int m_baseStationColourCode;
            private bool m_startingAFRCN_IsDirty;
            private bool m_bandIndicator_IsDirty;
            private bool m_offsetFreq_IsDirty;
            private bool m_nccPermitted_IsDirty;
            private bool m_networkColourCode_IsDirty;
            private bool m_baseStationColourCode_IsDirty;

            #region Properties
            /// <summary>
            /// Starting ARFCN in cell's BCCH band carrier. Value of [0..1023].
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0 - 1023")]
            public int StartingAFRCN
            {
                get { return m_startingAFRCN; }
                set
                {
                    // The flag is raised before the value is stored; the order has no effect on
                    // what Commit sends.
                    m_startingAFRCN_IsDirty = true;
                    m_startingAFRCN = value;
                }
            }

            /// <summary>
            /// Defines cell BCCH band. Value of [0..1]
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0/1")]
            public int BandIndicator
            {
                get { return m_bandIndicator; }
                set
                {
                    m_bandIndicator_IsDirty = true;
                    m_bandIndicator = value;
                }
            }
            /// <summary>
            /// Calibrated offset. Value of [0..30]
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0-30")]
            public int OffsetFreq
            {
                get { return m_offsetFreq; }
                set
                {
                    m_offsetFreq_IsDirty = true;
                    m_offsetFreq = value;
                }
            }

            /// <summary>
            /// Network Color Code (NCC) of BS identity code to be used when neighbor cell is not included in NCC permitted. Value of [0..255]
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0/1")]
            public int NccPermitted
            {
                get { return m_nccPermitted; }
                set
                {
                    m_nccPermitted_IsDirty = true;
                    m_nccPermitted = value;
                }
            }

            /// <summary>
            /// Network Color code part of neighbor cell BSIC. Value of [0..7]
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0-7")]
            public int NetworkColourCode
            {
                get { return m_networkColourCode; }
                set
                {
                    m_networkColourCode_IsDirty = true;
                    m_networkColourCode = value;
                }
            }

            /// <summary>
            /// Basestation color code part of Neighor Cell BSIC. Value of [0..7]
            /// </summary>
            [Category("GERAMeasObject")]
            [Description("Value range: 0-7")]
            public int BaseStationColourCode
            {
                get { return m_baseStationColourCode; }
                set
                {
                    m_baseStationColourCode_IsDirty = true;
                    this.m_baseStationColourCode = value;
                }
            }
            #endregion Properties

            #region Initialization
            /// <summary>
            /// Unlike the other measurement objects, which start clean, a new GERAN object starts
            /// with every flag raised.
            /// </summary>
            public GERAMeasurementObject()
            {
                this.InitiateVars();
                this.SetDirtyBits(true);
            }

            internal void InitiateVars()
            {
                this.m_bandIndicator = 0;
                this.m_startingAFRCN = 520;
                // Evaluates to 0, which Commit sends as "0".
                this.m_offsetFreq = 15 - 15;
                // Sent as the text "255".
                this.m_nccPermitted = 255;
                this.m_networkColourCode = 0;
                this.m_baseStationColourCode = 0;
            }

            /// <summary>
            /// Sets all six flags to the same value.
            /// </summary>
            internal void SetDirtyBits(bool DirtyBit)
            {
                m_bandIndicator_IsDirty = DirtyBit;
                m_baseStationColourCode_IsDirty = DirtyBit;
                m_nccPermitted_IsDirty = DirtyBit;
                m_networkColourCode_IsDirty = DirtyBit;
                m_offsetFreq_IsDirty = DirtyBit;
                m_startingAFRCN_IsDirty = DirtyBit;
            }
            #endregion Initialization

            #region CommitQuery
            /// <summary>
            /// Sends all six GERAN parameters in a fixed order, each at index 1, and clears each
            /// flag just before its write. It neither validates nor sends the neighbor arrays
            /// inherited from MeasurementObject.
            /// </summary>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].SetGERANMeasurementParam";
                // Clearing before the call means a failing write still leaves that flag false.
                m_startingAFRCN_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_startingAFRCN, this.m_startingAFRCN);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_startingAFRCN, 1, this.m_startingAFRCN.ToString());
                
                m_bandIndicator_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_bandIndicator, this.m_bandIndicator);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_bandIndicator, 1, this.m_bandIndicator.ToString());
                
                m_offsetFreq_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_offsetFreq, this.m_offsetFreq);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_offsetFreq, 1, this.m_offsetFreq.ToString());

                m_nccPermitted_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_nccPermitted, this.m_nccPermitted);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_nccPermitted, 1, this.m_nccPermitted.ToString());

                m_networkColourCode_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_networkColourCode, this.m_networkColourCode);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_networkColourCode, 1, this.m_networkColourCode.ToString());
                
                m_baseStationColourCode_IsDirty = false;
                DLSLogging.Trace(methodName, MeasObjGERANParamEnum.MeasObjGERAN_baseStationColourCode, this.m_baseStationColourCode);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetGERANMeasurementParam(MeasObjGERANParamEnum.MeasObjGERAN_baseStationColourCode, 1, this.m_baseStationColourCode.ToString());
            }

            #endregion //CommitQuery
        }

        /// <summary>
        /// CDMA2000 measurement object. Its Commit sends band, carrier, search window, offset, type
        /// and CGI, then the neighbors after a validation step. Dirty flags are raised by the
        /// setters but are not read when committing.
        /// </summary>
        [Serializable]
        public class CDMAMeasurementObject : MeasurementObject
        {
            /// <summary>
            /// m_cdmaType_IsDirty tracks the type. m_band_IsDirty is shared by bandClass and
            /// bandClassExt. m_CDMAPara1_IsDirty is shared by arfcn, searchWindowSize and
            /// offsetFreq.
            /// </summary>
            private CDMATypeEnum m_cdma2000_Type;
            private bool m_cdmaType_IsDirty;
            private string m_bandClassExt;
            private CDMABandClassEnum m_bandClass;
            private bool m_band_IsDirty;
            private string m_arfcn;
            private string m_searchWindowSize;
            private string m_offsetFreq;
            private bool m_CDMAPara1_IsDirty;

            #region Properties

            /// <summary>
            /// specify type of cdma network.  
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("")]
            public CDMATypeEnum cdma2000_Type
            {
                get { return m_cdma2000_Type; }
                set
                {
                    // Sent as the member name, e.g. "typeHRPD".
                    m_cdma2000_Type = value;
                    m_cdmaType_IsDirty = true;
                }
            }

            /// <summary>
            /// For future use.  Value must be set to 0.
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("ValueRange: 0")]
            public string bandClassExt
            {
                get { return m_bandClassExt; }
                set
                {
                    // Stored as text and sent unchanged; the summary asks for "0".
                    m_bandClassExt = value;
                    m_band_IsDirty = true;
                }
            }

            /// <summary>
            /// Band class.  Value of 0 to 32, with 17 to 32 reserved. Each band is described by band class number and arfcn.
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("Value Range: 0 - 32")]
            public CDMABandClassEnum bandClass
            {
                get { return m_bandClass; }
                set
                {
                    // Enum member name is sent, e.g. "bc0", not the number.
                    m_bandClass = value;
                    m_band_IsDirty = true;
                }
            }

            /// <summary>
            /// Value of 0 to 2047.  Index of pseudo-random noise offset in a CDMA system.
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("Value range: 0 -- 2047")]
            public string arfcn
            {
                get { return m_arfcn; }
                set
                {
                    // Text sent unchanged. The constructor sets "283" through this setter and then
                    // clears the flag.
                    m_arfcn = value;
                    m_CDMAPara1_IsDirty = true;
                }
            }

            /// <summary>
            /// 0 to 15.  The size of pilot correlator search window.
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("value range: 0 - 15")]
            public string searchWindowSize
            {
                get { return m_searchWindowSize; }
                set
                {
                    // Text in the range 0 to 15, sent unchanged; the constructor sets "7"
                    // directly, bypassing this setter.
                    m_searchWindowSize = value;
                    m_CDMAPara1_IsDirty = true;
                }
            }

            /// <summary>
            /// Physical Cell ID of the cell for which cell id is compared to reoprt cell id.
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("value range: 0 - 511")]
            public string cellForWhichToReportCGI
            {
                get { return m_cellForWhichToReportCGI; }
                set
                {
                    // Sent on every CDMA commit.
                    m_cellForWhichToReportCGI = value;
                    m_cellForWhichToReportCGI_IsDirty = true;
                }
            }

            /// <summary>
            /// indicates an offset that is added to the measment result of every cell of this cellMeasurement Object
            /// </summary>
            [Category("CDMAMeasObject")]
            [Description("")]
            public string offsetFreq
            {
                get { return m_offsetFreq; }
                set
                {
                    // Text sent unchanged. The constructor sets "0" through this setter.
                    m_offsetFreq = value;
                    m_CDMAPara1_IsDirty = true;
                }
            }
            /// <summary>
            /// Number of reported neighbors.  Value range: 1 - 4
            /// </summary>
            [Category(lable_nbrs)]
            [Description("Value Range: 1 - 4")]
            public new int _Count
            {
                // Same delegation as UTRAMeasurementObject._Count: both views share the base
                // count.
                get
                { return base._Count; }
                set
                { base._Count = value; }
            }


            /// <summary>
            /// Initialize to default values.
            /// </summary>
            public CDMAMeasurementObject()
            {

                // Setter calls raise the band and parameter flags, which the last lines clear. The
                // window size, type and CGI are set directly. _Count 1 means the first preset
                // neighbor is sent.
                arfcn = "283";
                bandClass = CDMABandClassEnum.bc0;
                bandClassExt = "0";
                m_searchWindowSize = "7";
                m_cdma2000_Type = CDMATypeEnum.typeHRPD;
                offsetFreq = "0";
                m_cellForWhichToReportCGI = "108";
                _Count = 1;
                // Clears the flags raised by the setter calls above.
                m_CDMAPara1_IsDirty = false;
                m_band_IsDirty = false;
                m_cdmaType_IsDirty = false;
            }
            #endregion Properties

            #region Commit
                      
            /// <summary>
            /// Sends arfcn, offset, window size, band class (member name), band class extension,
            /// type (member name) and CGI at index 1, in that order. It then validates and writes
            /// the neighbors. With the defaults, the instrument gets "283", "0", "7", "bc0", "0",
            /// "typeHRPD", "108".
            /// </summary>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex, int ReportNdx)
            {
                string methodName = "set::eAA.LTE.eNodeB[" + eNodeBIndex.ToString()
                                    + "].MeasurementReport[" + ReportNdx.ToString() + "].SetCDMAMeasurementParam";
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_arfcn, this.arfcn);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_arfcn, 1, this.arfcn);

                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_offsetFreq, this.offsetFreq);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_offsetFreq, 1, this.offsetFreq);

                
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_searchWindowSize, this.searchWindowSize);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_searchWindowSize, 1, this.searchWindowSize);
                
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_bandClass, this.bandClass);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_bandClass, 1, this.bandClass.ToString());
                
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_bandClassExt, this.bandClassExt);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_bandClassExt, 1, this.bandClassExt);
                
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_cdma2000_Type, this.cdma2000_Type);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_cdma2000_Type, 1, this.cdma2000_Type.ToString());
                
                DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_cellForWhichToReportCGI, this.cellForWhichToReportCGI);
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_cellForWhichToReportCGI, 1, this.cellForWhichToReportCGI);
                
                // Validation without the offset-array check. If it throws, the seven parameters
                // above have already been written.
                Commit(false);
                
                if (_Count > 0)
                {
                    DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_nNeighborCells, 1, this._Count.ToString());
                    eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_nNeighborCells, 1, this._Count.ToString());
                 
                    // Neighbor k is written at index k, as in the UTRA object.
                    for (short i = 1; i <= this._Count; ++i)
                    {
                        DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_cellIndex, i, this.cellIndex[i-1]);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_cellIndex, i, this.cellIndex[i-1]);
                      
                        DLSLogging.Trace(methodName, MeasObjCDMAParamEnum.MeasObjCDMA_physCellId, i, physCellID[i-1]);
                        eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport[ReportNdx].SetCDMAMeasurementParam(MeasObjCDMAParamEnum.MeasObjCDMA_physCellId, i, this.physCellID[i-1]);
                    }
                }
            }
            #endregion //Commit
        }

        #endregion Nested classe: structures

        #region Nested classes: Configurations

        /// <summary>
        /// Data structure for Quantity configuration for EUTRA.
        /// There is only one instance for EUTRA QC. So there is no flow control items;
        /// Commit is enabled, once user calls SetMeasurementQuantityConfig on eNodeB.MeasurementReport; Otherwise, 
        /// measurement report is configured using default values.
        /// </summary>
        [Serializable]
        public class QuantityConfigEUTRA
        {
            #region Label and enums
            /// <summary>
            /// Property-grid categories for the RSRP and RSRQ halves of the quantity configuration.
            /// </summary>
            internal const string label_rsrpConfig = "Quantity Config - RSRP";
            internal const string label_rsrqConfig = "Quantity Config - RSRQ";
            /// <summary>
            /// fc0 applies if value 0, fc1 value 1, and  fcTable[FC value]
            /// Example filter coefficient: 3, applies to value 13.
            /// Example filter coefficient: 11, applies to value 0.
            /// </summary>
            public enum FilterCoefficientEnum
            {
                /// <summary>
                /// Explicit fc0 = 0 and sequential numbering make names and ordinals diverge after
                /// fc9: fc11 is 10, fc13 is 11 and fc19 is 14. The value is passed to
                /// SetMeasQuantityParamEUTRA as the enum itself.
                /// </summary>
                fc0 = 0,
                fc1,
                fc2,
                fc3,
                fc4,
                fc5,
                fc6,
                fc7,
                fc8,
                fc9,
                fc11,
                fc13,
                fc15,
                fc17,
                fc19
            }
            #endregion

            #region Fields
            /// <summary>
            /// Invariant kept by both setters: at least one of RSRP and RSRQ stays enabled.
            /// </summary>
            private bool m_fcRSRPEnabled;
            private bool m_fcRSRQEnabled;
            private FilterCoefficientEnum m_filterCoefficientRSRP;
            private FilterCoefficientEnum m_filterCoefficientRSRQ;
            #endregion

            #region Properties
            /// <summary>
            /// Property-grid category and description for the RSRQ enable flag.
            /// </summary>
            [Category(label_rsrqConfig)]
            [Description("Enable RSRQ quantity configuration")]
            public bool ConfigRSRQEnabled
            {
                get { return m_fcRSRQEnabled; }
                set
                {
                    // The new value is stored first and then checked. If both would end up false,
                    // the pair is reset to RSRP on, RSRQ off, and a DLSException is thrown.
                    // Setting RSRQ false while RSRP is on is accepted.
                    m_fcRSRQEnabled = value;
                    if (this.m_fcRSRPEnabled == false
                     && this.m_fcRSRQEnabled == false)
                    {
                        m_fcRSRQEnabled = false;
                        m_fcRSRPEnabled = true;
                        throw new DLSException("At least one of RSRP and RSRQ should be enabled, set back to the default", m_fcRSRPEnabled, m_fcRSRQEnabled);
                    }
                }
            }

            [Category(label_rsrpConfig)]
            [Description("Enable RSRP quantity configuration")]
            public bool ConfigRSRPEnabled
            {
                get { return m_fcRSRPEnabled; }
                set
                {
                    // Mirror of the RSRQ setter. From the defaults (RSRP on, RSRQ off), setting
                    // this to false makes both false, so the pair reverts to RSRP on and the
                    // setter throws.
                    m_fcRSRPEnabled = value;
                    if (this.m_fcRSRPEnabled == false
                        && this.m_fcRSRQEnabled == false)
                    {
                        m_fcRSRQEnabled = false;
                        m_fcRSRPEnabled = true;
                        throw new DLSException("At least one of RSRP and RSRQ should be enabled, set back to the default", m_fcRSRPEnabled, m_fcRSRQEnabled);
                    }
                }
            }

            /// <summary>
            /// Sent on every commit even when RSRP is not enabled.
            /// </summary>
            [Category(label_rsrpConfig)]
            [Description("filter coefficient value")]
            public FilterCoefficientEnum FilterCoefficientRSRP
            {
                get { return m_filterCoefficientRSRP; }
                set { m_filterCoefficientRSRP = value; }
            }

            /// <summary>
            /// Sent on every commit even when RSRQ is not enabled, as with the RSRP coefficient.
            /// </summary>
            [Category(label_rsrqConfig)]
            [Description("filter coefficient value")]
            public FilterCoefficientEnum FilterCoefficientRSRQ
            {
                get { return m_filterCoefficientRSRQ; }
                set { m_filterCoefficientRSRQ = value; }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Class constructor, applies default values
            /// </summary>
            public QuantityConfigEUTRA()
            {
                // Default is RSRP only, with coefficient fc3 for both quantities.
                this.m_fcRSRPEnabled = true;
                this.m_fcRSRQEnabled = false;
                this.m_filterCoefficientRSRP = FilterCoefficientEnum.fc3;
                this.m_filterCoefficientRSRQ = FilterCoefficientEnum.fc3;
            }

            /// <summary>
            /// Method Commit, calls eAirAcces API to push the configurations.
            /// </summary>
            /// <param name="eAAObject"></param>
            /// <param name="eNodeBIndex"></param>
            public void Commit(eAirAccessAPI eAAObject, int eNodeBIndex)
            {
                //configure QcConfig for RSRP and/or RSRQ
                eAAMeasQuantityEUTRAEnum quantifierCoefficient = eAAMeasQuantityEUTRAEnum.eAAMeasQuantityEUTRA_RSRP;
                // Both enabled selects RSRP_RSRQ, RSRP alone selects RSRP, RSRQ alone selects
                // RSRQ. The initial RSRP value covers the both-off state, which the setters
                // prevent anyway.
                if (this.m_fcRSRPEnabled && this.m_fcRSRQEnabled)
                    quantifierCoefficient = eAAMeasQuantityEUTRAEnum.eAAMeasQuantityEUTRA_RSRP_RSRQ;
                else if (this.m_fcRSRPEnabled)
                    quantifierCoefficient = eAAMeasQuantityEUTRAEnum.eAAMeasQuantityEUTRA_RSRP;
                else if (this.m_fcRSRQEnabled)
                    quantifierCoefficient = eAAMeasQuantityEUTRAEnum.eAAMeasQuantityEUTRA_RSRQ;

                // The pieces are joined without separators, e.g.
                // "eAAMeasQuantityEUTRA_RSRPRSRP:fc3RSRQ:fc3".
                DLSLogging.Trace(quantifierCoefficient.ToString()
                    + "RSRP:" + this.m_filterCoefficientRSRP
                    + "RSRQ:" + this.m_filterCoefficientRSRQ);
                // Called on the eNodeB's MeasurementReport collection rather than on a single
                // slot, so the quantity setting applies to the whole measurement configuration.
                eAAObject.LTE.eNodeB[eNodeBIndex].MeasurementReport.SetMeasQuantityParamEUTRA(quantifierCoefficient, this.m_filterCoefficientRSRP, this.m_filterCoefficientRSRQ);
            }
            #endregion
        }

        #endregion Nested Classes: Configurations

        #region Auxiliary fields

        /// <summary>
        /// Commit and Query reach the instrument through this reference. Because it is excluded
        /// from serialization, a deserialized instance needs it set again before either method is
        /// called.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef;
        /// <summary>
        /// Copied from the eNodeB at construction and used as the eNodeB index in every API call.
        /// </summary>
        private int m_eNodeBIndex;

        /// <summary>
        /// Set only by the event/periodical conflict check in Commit. A later successful commit
        /// does not reset it; only InitializeVars does.
        /// </summary>
        private bool m_error;
        /// <summary>
        /// Next free report slot during Commit. It restarts at 0 each commit, and afterwards equals
        /// the number of report profiles written, exposed as MeasurementCount.
        /// </summary>
        private int m_MeasurementNdx;

        //backup the index into sum Report
        private int[] EUTRAMeasObjIndexMap;
        /// <summary>
        /// Sized by InitializeVars, and every entry is reset to -1 at the start of each committing
        /// pass.
        /// </summary>
        private int[] UTRAMeasObjIndexMap;
        private int[] CDMAMeasObjIndexMap;
        private int[] GERAMeasObjIndexMap;
        #endregion //Auxiliary fields

        #region Inner/Implementation fields

        #region General Config
        /// <summary>
        /// General settings. The pattern and offset share one dirty flag, so a change to either
        /// resends both.
        /// </summary>
        private MeasurementGapPatternEnum m_GapPattern;
        private int m_GapOffset;
        private bool m_GapPattern_IsDirty;
        /// <summary>
        /// Gates the whole report configuration in Commit. Its dirty flag only decides whether the
        /// enable state itself is written.
        /// </summary>
        private bool m_MeasurementEnabled;
        private bool m_MeasurementEnabled_IsDirty;
        #endregion //General Config

        #region Measurement Object Configuration storage
        /// <summary>
        /// One array per RAT. InitializeVars fills each with four default objects, and the array
        /// setters run ValidateArray with the cap of 8.
        /// </summary>
        private UTRAMeasurementObject[] m_MeasObjectUTRASet;
        private CDMAMeasurementObject[] m_MeasObjectCDMASet;
        private EUTRAMeasurementObject[] m_MeasObjectEUTRASet;
        private GERAMeasurementObject[] m_MeasObjectGERASet;
        #endregion

        #region Report configuration storage

        /// <summary>
        /// Each report kind has an enable flag, a profile array and a dirty flag. Commit decides
        /// what to send from the enable flags and arrays alone.
        /// </summary>
        private bool m_A1Enabled;
        /// <summary>
        /// A1, A2 and A4 share ReportConfigA; the trigger type passed to its Commit decides which
        /// threshold parameter is sent.
        /// </summary>
        private ReportConfigA[] m_A1ReportConfigSet;
        private bool m_A1Event_IsDirty;

        private bool m_A2Enabled;
        private ReportConfigA[] m_A2ReportConfigSet;
        private bool m_A2Event_IsDirty;

        private bool m_A3Enabled;
        /// <summary>
        /// Profiles for A3, committed with TriggerTypeEUTRA_EventA3.
        /// </summary>
        private ReportConfigA3_A6[] m_A3ReportConfigSet;
        private bool m_A3Event_IsDirty;

        private bool m_A4Enabled;
        private ReportConfigA[] m_A4ReportConfigSet;      
        private bool m_A4Event_IsDirty;


        private bool m_A5Enabled;
        /// <summary>
        /// Profiles for A5, each sending a threshold pair.
        /// </summary>
        private ReportConfigA5[] m_A5ReportConfigSet;
        private bool m_A5Event_IsDirty;
        
        private bool m_B1Enabled;
        /// <summary>
        /// The B1 and B2 profiles carry their own RAT, which is passed to AddMeasurement.
        /// </summary>
        private ReportConfigB1[] m_B1EventParamSet;
        private bool m_B1Event_IsDirty;
        
        private bool m_B2Enabled;
        private ReportConfigB2[] m_B2EventParamSet;
        private bool m_B2Event_IsDirty;
        
        private bool m_EUTRAPeriodicalEnable;
        /// <summary>
        /// Periodical profiles. Commit rejects them if enabled together with events of the same
        /// family.
        /// </summary>
        private ReportConfigEUTRAPeriodical[] m_ReportConfigEUTRAPeriodical;
        private bool m_EUTRAPeriodical_IsDirty;
     
        private bool m_IRATPeriodicalEnable;
        private ReportConfigIRATPeriodical[] m_ReportConfigIRATPeriodical;
        private bool m_IRATPeriodical_IsDirty;
        #endregion

        #region Quantity configuration storage
        // RSRQConfigEnabled and RSRPConfigEnabled with default
        private bool m_QuantityConfigEUTRAIncluded;
        /// <summary>
        /// Only element 0 is ever committed.
        /// </summary>
        private QuantityConfigEUTRA[] m_QuantityConfigETURA;
        /// <summary>
        /// Raised by the EUTRAQuantityConfig setter; Commit includes the quantity configuration
        /// whenever m_QuantityConfigEUTRAIncluded is true.
        /// </summary>
        private bool m_QuantityConfigEUTRA_IsDirty;
        #endregion

        //for debugging
        private string m_PERString;

        #endregion //Inner/Implementation fields

        #region Auxiliary methods        
        #endregion //Auxiliary methods

        #region Interface members


        #endregion //Interface members

        #region Public members

        #region Query Results Accessors
        /// <summary>
        /// True after Commit found event and periodical reporting enabled together.
        /// </summary>
        public bool Error
        {
            get { return m_error; }
        }

        /// <summary>
        /// Evaluated on every read, so it gives the current UTC time, not the time of the last
        /// commit.
        /// </summary>
        public DateTime TimeStamp { get { return DateTime.UtcNow; } }

        /// <summary>
        /// Current UTC time formatted by DateTime.ToString() with the current culture.
        /// </summary>
        public string TimeStampAsString { get { return DateTime.UtcNow.ToString(); } }
        #endregion //Query Results Accessors

        #region Configuration Fields
        #region General Config
        /// <summary>
        /// Changing this raises a flag so Commit writes the new state once. Everything else in
        /// Commit is gated on the value itself.
        /// </summary>
        [Description("Enable/disable Measurement. This only can be changed in RRC-IDLE state")]
        [CategoryAttribute(label_generalCfg)]
        public bool MeasurementEnabled
        {
            get { return m_MeasurementEnabled; }
            set
            {
                // Stored locally and marked dirty; Commit writes it to MeasurementEnabled only
                // while this flag is set.
                m_MeasurementEnabled = value;
                this.m_MeasurementEnabled_IsDirty = true;
            }
        }

        /// <summary>
        /// Despite its name, this selects the gap pattern. It shares the gap flag with GapOffset.
        /// </summary>
        [Category(label_gapCfg)]
        [Description("Set Measurement Gap Pattern ")]
        public MeasurementGapPatternEnum GapOffsetChoice
        {
            get { return m_GapPattern; }
            set
            {
                // Stored locally; the gap flag makes the next Commit resend both pattern and
                // offset.
                m_GapPattern = value;
                this.m_GapPattern_IsDirty = true;
            }
        }

        /// <summary>
        /// Property-grid category and range description for the gap offset.
        /// </summary>
        [Category(label_gapCfg)]
        [Description("Set Measurement Gap Offset: gp0: range 0 -39; gp1: range 0 - 79 ")]
        public int GapOffset
        {
            get { return m_GapOffset; }
            set
            {
                // No range check here. With the default gp0 and offset 13, the offset lies within
                // the 0-39 range given for gp0.
                m_GapOffset = value; 
                this.m_GapPattern_IsDirty = true;
            }
        }
        #endregion //General Config

        #region Misc info
        /// <summary>
        /// Property-grid category for the read-only PER string.
        /// </summary>
        [Category(label_queryPara)]
        [Description("PerString")]
        public string PERString
        {
            // Holds the InitializeVars value until Query replaces it with the instrument's PER
            // string.
            get { return m_PERString; }
        }
        /// <summary>
        /// Property-grid category and description for the count of reports added by the last
        /// commit.
        /// </summary>
        [Description("Number of Measurement added")]      
        [Category(label_queryPara)]
        public int MeasurementCount
        {
            // Number of report slots written by the most recent committing pass.
            get { return this.m_MeasurementNdx; }
        }
        #endregion

        #region MeasObject
          #region EUTRA Measurement Object config
          /// <summary>
          /// Property-grid category for the EUTRA measurement-object array.
          /// </summary>
          [Category(label_MeasObj)]
          [Description("")]
          public EUTRAMeasurementObject[] MeasObjectEUTRA
          {
            get { return m_MeasObjectEUTRASet; }
            set 
             { 
                 // Each array setter passes the new array and the cap of 8 to ValidateArray before
                 // storing it.
                 ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES);
              m_MeasObjectEUTRASet = value;
             }
          }
          #endregion       

          #region UTRA Measurement Object config
          /// <summary>
          /// Property-grid category for the UTRA measurement-object array.
          /// </summary>
          [Category(label_MeasObj)]
          [Description("")]
          public UTRAMeasurementObject[] MeasObjectUTRA
          {
              get { return m_MeasObjectUTRASet; }
              set 
              {
                  // Checked against the cap of 8 before it replaces the current array.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES);
                  m_MeasObjectUTRASet = value; 
              }
          }
          #endregion

          #region CDMA Measurement Object config
          /// <summary>
          /// Property-grid category for the CDMA measurement-object array.
          /// </summary>
          [Category(label_MeasObj)]
          [Description("")]
          public CDMAMeasurementObject[] MeasObjectCDMA
          {
              get { return m_MeasObjectCDMASet; }
              set 
              {
                  // Checked against the cap of 8 before it replaces the current array.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  this.m_MeasObjectCDMASet = value; 
              }
          }
          #endregion

          #region GERA Measurement Object config
          /// <summary>
          /// Property-grid category for the GERAN measurement-object array.
          /// </summary>
          [Category(label_MeasObj)]
          [Description("")]
          public GERAMeasurementObject[] MeasObjectGERA
          {
              get { return m_MeasObjectGERASet; }
              set 
              {
                  // Checked against the cap of 8 before it replaces the current array.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_MeasObjectGERASet = value; 
              }
          }
          #endregion     
        #endregion

        #region Report config
       
          #region eventA1 config
          /// <summary>
          /// Property-grid category for the A1 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool A1Enabled
          {
              get { return m_A1Enabled; }
              set
              {
                  // Disabled by default. When true, Commit gives every A1 profile a slot before
                  // any other kind.
                  m_A1Enabled = value;
                  this.m_A1Event_IsDirty = true;
              }
          }

          /// <summary>
          /// Property-grid category for the A1 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigA[] A1ReportConfig
          {
              get { return m_A1ReportConfigSet; }
              set
              {
                  // All entries are committed, in array order, while slots remain.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_A1ReportConfigSet = value; 
                  this.m_A1Event_IsDirty = true;
              }
          }
          #endregion //config eventA1

          #region eventA2 config
          /// <summary>
          /// Property-grid category for the A2 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool A2Enabled
          {
              get { return m_A2Enabled; }
              set
              {
                  // A2 is the only event enabled by InitializeVars.
                  m_A2Enabled = value; 
                  this.m_A2Event_IsDirty = true;
              }
          }
          
          /// <summary>
          /// Property-grid category for the A2 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigA[] A2ReportConfig
          {
              get { return m_A2ReportConfigSet; }
              set
              {
                   // A2 profiles take the slots right after A1.
                   ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                    m_A2ReportConfigSet = value; 
                    this.m_A2Event_IsDirty = true;
              }
          }
          #endregion //config eventA2          

          #region eventA3 config
          /// <summary>
          /// Property-grid category for the A3 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool A3Enabled
          {
              get { return m_A3Enabled; }
              set
              {
                  // When true, A3 profiles are committed after A2, each sending the offset and
                  // ReportOnLeave.
                  m_A3Enabled = value; 
                  this.m_A3Event_IsDirty = true;
              }
          }
          
          /// <summary>
          /// Property-grid category for the A3 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigA3_A6[] A3ReportConfig
          {
              get { return m_A3ReportConfigSet; }
              set
              {
                  // A3 profiles take the slots after A2.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_A3ReportConfigSet = value; 
                  this.m_A3Event_IsDirty = true;
              }
          }
          #endregion //config eventA3         

          #region eventA4 config
          /// <summary>
          /// Property-grid category for the A4 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool A4Enabled
          {
              get { return m_A4Enabled; }
              set
              {
                  // When true, A4 profiles are committed after A3.
                  m_A4Enabled = value; 
                  this.m_A4Event_IsDirty = true;
              }
          }
          
          /// <summary>
          /// Property-grid category for the A4 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigA[] A4ReportConfig
          {
              get { return m_A4ReportConfigSet; }
              set
              {
                  // A4 profiles take the slots after A3.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_A4ReportConfigSet = value;  
                  this.m_A4Event_IsDirty = true;
              }
          }

          #endregion //config eventA4

          #region eventA5 config
          /// <summary>
          /// Property-grid category for the A5 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool A5Enabled
          {
              get { return m_A5Enabled; }
              set
              {
                  // When true, A5 profiles are committed after A4, each sending two thresholds.
                  m_A5Enabled = value; 
                  this.m_A5Event_IsDirty = true;
              }
          }
          
          /// <summary>
          /// Property-grid category for the A5 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigA5[] A5ReportConfig
          {
              get { return m_A5ReportConfigSet; }
              set
              {
                  // A5 profiles take the slots after A4.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES);
                  m_A5ReportConfigSet = value;
                  this.m_A5Event_IsDirty = true;
              }
          }
          #endregion
                   
          #region eventB1 config           
          /// <summary>
          /// Property-grid category for the B1 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool B1Enabled
          {
              get { return m_B1Enabled; }
              set
              {
                  // B1 together with IRATPeriodicalEnable makes Commit stop with an error.
                  m_B1Enabled = value; 
                  this.m_B1Event_IsDirty = true;
              }
          }
          
          /// <summary>
          /// Property-grid category for the B1 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigB1[] B1ReportConfig
          {
              get { return m_B1EventParamSet; }
              set
              {
                  // B1 profiles take the slots after the A-events.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_B1EventParamSet = value; 
                  this.m_B1Event_IsDirty = true;
              }
          }
          #endregion //eventB1
          
          #region eventB2 config       
          /// <summary>
          /// Property-grid category for the B2 enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public bool B2Enabled
          {
              get { return m_B2Enabled; }
              set
              {
                  // B2 together with IRATPeriodicalEnable makes Commit stop with an error.
                  m_B2Enabled = value; 
                  this.m_B2Event_IsDirty = true;
              }
          }       
          
          /// <summary>
          /// Property-grid category for the B2 profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("")]
          public ReportConfigB2[] B2ReportConfig
          {
              get { return m_B2EventParamSet; }
              set 
              {
                  // B2 profiles take the slots after B1.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_B2EventParamSet = value;
                  this.m_B2Event_IsDirty = true;
              }
          }
          #endregion //eventB2

          #region eUTRAPeriodical config
          /// <summary>
          /// Property-grid category and description for the EUTRA periodical enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("Enalbe EUTRA Periodical Report. changing this avlue to true will disable all event configuation")]
          public bool EUTRAPeriodicalEnable
          {
              get { return m_EUTRAPeriodicalEnable; }
              set
              {
                  // The setter leaves the event flags unchanged. If this is true while any A-event
                  // is enabled, Commit logs the conflict, sets Error and returns DLS_ERROR.
                  m_EUTRAPeriodicalEnable = value;
                  this.m_EUTRAPeriodical_IsDirty = true;
              }
          }
         
          /// <summary>
          /// Property-grid category and attributes for the EUTRA periodical profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [FixedSize(1)]
          [Description("purpose")]
          public ReportConfigEUTRAPeriodical[] EUTRAPerReportConfig
          {
              get { return m_ReportConfigEUTRAPeriodical; }
              set 
              {
                  // Checked against the cap of 8 like the other profile arrays.
                  ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); 
                  m_ReportConfigEUTRAPeriodical = value; 
                  this.m_EUTRAPeriodical_IsDirty = true;
              }
          }
          #endregion //eUTRAPeriodical   

          #region iRatPeriodical config
       
          /// <summary>
          /// Property-grid category and description for the IRAT periodical enable flag.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("Enalbe EUTRA Periodical Report. ")]
          public bool IRATPeriodicalEnable
          {
              get { return m_IRATPeriodicalEnable; }
              set 
              {
                  // Conflicts only with B1 and B2. It can be combined with A-events or EUTRA
                  // periodical reporting.
                  m_IRATPeriodicalEnable = value;
                  this.m_IRATPeriodical_IsDirty = true;
              }
          }
       
          /// <summary>
          /// Property-grid category for the IRAT periodical profile array.
          /// </summary>
          [Category(label_rptCfg)]
          [Description("purpose")]
          public ReportConfigIRATPeriodical[] IRATPerReportConfig
          {
              get { return m_ReportConfigIRATPeriodical; }
              // Checked against the cap of 8 and marked dirty like the other profile arrays.
              set { ValidateArray(value, MAX_MEASUREMENT_REPORT_PROFILES); m_ReportConfigIRATPeriodical = value; this.m_IRATPeriodical_IsDirty = true; }
          }
          #endregion //iRatPeriodical       
        #endregion //End of Report configuration

        #region QuantityConfig
    
          /// <summary>
          /// Property-grid category and description for the quantity-configuration flag.
          /// </summary>
          [Category(label_quantityCfg)]
          [Description("Include Quantity Configuration for EUTRA")]
          public bool EnableEUTRAQuantityConfig
          {
              // Set to true by InitializeVars, so every committing pass sends the first
              // QuantityConfigEUTRA entry.
              get { return m_QuantityConfigEUTRAIncluded; }
              // No setter, the QuantityConfig should always be included for EUTRA because it determines how we measure RSRP and RSRQ data
          }

          /// <summary>
          /// Property-grid category and description for the quantity-configuration array.
          /// </summary>
          [Category(label_quantityCfg)]
          [Description("Layer 3 filtering coefficients for EUTRA")]
          public QuantityConfigEUTRA[] EUTRAQuantityConfig
          {
              get { return m_QuantityConfigETURA; }
              // Not validated. Commit reads element 0, so an empty array makes Commit fail there,
              // and the failure reaches the caller wrapped in a DLSException.
              set { m_QuantityConfigETURA = value; m_QuantityConfigEUTRA_IsDirty = true; }
          }
        #endregion
        #endregion //Configuration Fields

        #endregion //Public members

        #region Constructors

        /// <summary>
        /// The eNodeB index is copied once here, so later changes on the eNodeB object do not reach
        /// this step. InitializeVars then sets every default.
        /// </summary>
        public ConfigureMeasurement(eNodeB instance)
        {
            eNodeBRef = instance;
            m_eNodeBIndex = instance.eNodeBIndex;
            this.InitializeVars();
        }
        #endregion //Constructors

        #region (Private) Operations
        #endregion //(Private) Operations

        #region (Internal) Operations
        /// <summary>
        /// Sets or clears every top-level dirty flag together. The flags inside measurement objects
        /// and report profiles are not touched.
        /// </summary>
        internal void setDirtyBit(bool value)
        {
            m_MeasurementEnabled_IsDirty = value;
            m_GapPattern_IsDirty = value;
            m_A1Event_IsDirty = value;
            m_A2Event_IsDirty = value;
            m_A3Event_IsDirty = value;
            m_A4Event_IsDirty = value;
            m_A5Event_IsDirty = value;
            m_B1Event_IsDirty = value;
            m_B2Event_IsDirty = value;
            m_EUTRAPeriodical_IsDirty = value;
            m_IRATPeriodical_IsDirty = value;
            m_QuantityConfigEUTRA_IsDirty = value;
        }
        #endregion //(Internal) Operations

        #region (Protected) Operations
        /// <summary>
        /// Restores the preset configuration: measurement disabled, gap gp0 with offset 13, four
        /// default objects per RAT, one default profile per report kind, only A2 enabled, and
        /// quantity configuration included. All top-level flags end cleared, so a Commit right
        /// after construction writes nothing and returns DLS_SUCCESS.
        /// </summary>
        protected override void InitializeVars()
        {
            // Initialize the eAirAccess measurement configuration to preset DLS values.           
            m_error = false;
            // Initial value reported by PERString until Query reads the instrument's string.
            m_PERString = "030004241015A00010009632F0000940012080000110C000";

            this.m_GapOffset = 13;
            this.m_GapPattern = MeasurementGapPatternEnum.MeasurementGapPattern_gp0;
            
            // Measurement starts disabled and not dirty, so Commit does nothing until
            // MeasurementEnabled is set.
            this.m_MeasurementEnabled = false; 
            m_MeasurementNdx = 0;

            // All four maps get 8 entries, which Commit resets to -1 before use.
            this.EUTRAMeasObjIndexMap = new int[MAX_MEASUREMENT_REPORT_PROFILES];
            this.UTRAMeasObjIndexMap = new int[MAX_MEASUREMENT_REPORT_PROFILES];
            this.CDMAMeasObjIndexMap = new int[MAX_MEASUREMENT_REPORT_PROFILES];
            this.GERAMeasObjIndexMap = new int[MAX_MEASUREMENT_REPORT_PROFILES];
            // Four objects per RAT, each with its own class defaults.
            m_MeasObjectEUTRASet = new EUTRAMeasurementObject[] {new EUTRAMeasurementObject(), 
                                                                 new EUTRAMeasurementObject(), 
                                                                 new EUTRAMeasurementObject(), 
                                                                 new EUTRAMeasurementObject()};
            m_MeasObjectUTRASet = new UTRAMeasurementObject[] {new UTRAMeasurementObject(), 
                                                               new UTRAMeasurementObject(), 
                                                               new UTRAMeasurementObject(), 
                                                               new UTRAMeasurementObject()};
            m_MeasObjectCDMASet = new CDMAMeasurementObject[] {new CDMAMeasurementObject(), 
                                                               new CDMAMeasurementObject(), 
                                                               new CDMAMeasurementObject(), 
                                                               new CDMAMeasurementObject()};
            m_MeasObjectGERASet = new GERAMeasurementObject[] {new GERAMeasurementObject(), 
                                                               new GERAMeasurementObject(), 
                                                               new GERAMeasurementObject(), 
                                                               new GERAMeasurementObject()};

            //report configuration                                                          
            this.m_A1Enabled = false;
            this.m_A1ReportConfigSet = new ReportConfigA[] { new ReportConfigA()};
            // A2 is on by default, so enabling measurement alone yields one A2 report in slot 0.
            this.m_A2Enabled = true;
            this.m_A2ReportConfigSet = new ReportConfigA[] { new ReportConfigA() };
            this.m_A3Enabled = false;
            this.m_A3ReportConfigSet = new ReportConfigA3_A6[] { new ReportConfigA3_A6() };
            this.m_A4Enabled = false;
            this.m_A4ReportConfigSet = new ReportConfigA[] { new ReportConfigA() };
            this.m_A5Enabled = false;
            this.m_A5ReportConfigSet = new ReportConfigA5[] { new ReportConfigA5() };
            this.m_B1Enabled = false;
            this.m_B1EventParamSet = new ReportConfigB1[] { new ReportConfigB1() };
            this.m_B2Enabled = false;
            this.m_B2EventParamSet = new ReportConfigB2[] { new ReportConfigB2() };
            this.m_EUTRAPeriodicalEnable = false;
            this.m_ReportConfigEUTRAPeriodical = new ReportConfigEUTRAPeriodical[]{ new ReportConfigEUTRAPeriodical() };
            this.m_IRATPeriodicalEnable = false;
            this.m_ReportConfigIRATPeriodical = new ReportConfigIRATPeriodical[] { new ReportConfigIRATPeriodical() };

            // Sets the flag behind the read-only EnableEUTRAQuantityConfig, and one default
            // quantity configuration.
            this.m_QuantityConfigEUTRAIncluded = true;
            this.m_QuantityConfigETURA = new QuantityConfigEUTRA[]{new QuantityConfigEUTRA()};
            // Clears the dirty flags the property setters would otherwise have raised.
            this.setDirtyBit(false);
        }
        #endregion //(Protected) Operations

        #region Commit & Query
        /// <summary>
        /// Writes configuration parameters to eairAccess object
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR on the conflict path, which returns early.
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            try
            {
                // Resolves the instrument's API object through the eNodeB, LTE and DLS references.
                // A failed lookup or cast throws and is rethrown as a DLSException below.
                eAirAccessAPI eAAObject = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Writes the enable state only when it changed, and clears the flag first.
                if (this.m_MeasurementEnabled_IsDirty)
                {
                    this.m_MeasurementEnabled_IsDirty = false;
                    DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.Enabled = ", this.m_MeasurementEnabled);
                    eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementEnabled = this.m_MeasurementEnabled;
                }

                // All further work runs only while measurement is enabled; disabling sends just
                // the enable flag.
                if (this.m_MeasurementEnabled)
                {
                    // validate for un-consitent configuration: event triggered && preiodical: 
                    if ((this.A1Enabled || this.A2Enabled || this.A3Enabled || this.A4Enabled || this.A5Enabled)
                         && this.EUTRAPeriodicalEnable
                        || (this.B1Enabled || this.B2Enabled)
                         && this.IRATPeriodicalEnable) 
                    {
                        // Reached when && binds before ||: any A-event plus EUTRA periodical, or
                        // B1/B2 plus IRAT periodical. For example, A2 with IRAT periodical passes,
                        // but B1 with IRAT periodical stops here. The enable flag may already have
                        // been written.
                        DLSLogging.Trace("Periodical report and Event Trigger report can't be setup at the same time. ");
                        // m_error stays true after this, even after a later successful commit.
                        this.m_error = true;
                        return ret;
                    }
                    //reset the measurement report
                    DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.RemoveAll");
                    // Clears the instrument's report list so slots are rebuilt from 0, matching
                    // the counter reset below.
                    eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.RemoveAll();
                    // enable customized measureemnt configuration.
                    DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.CustomizedMeasConfigEnabled = true");
                    // Switches the eNodeB to the customized measurement configuration built by the
                    // steps below.
                    eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.CustomizedMeasConfigEnabled = true;

                    //config measurement gap
                    if (this.m_GapPattern_IsDirty)
                    {
                        // Sent only when pattern or offset changed. The flag is not cleared here,
                        // so once raised it resends on every later commit.
                        DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.MeasurementGapPattern = ", this.m_GapPattern);
                        eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.MeasurementGapPattern = this.m_GapPattern;

                        DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.GapOffset= ", this.m_GapOffset);
                        // The offset is sent as a property and again through
                        // SetMeasGapConfiguration below.
                        eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.GapOffset = this.m_GapOffset;

                        // Passes the same pattern and offset, with three fixed flags, after the
                        // two property writes.
                        eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.SetMeasGapConfiguration(false, true, true, this.m_GapPattern, this.m_GapOffset);
                    }

                    //config quantityconfig
                    if (this.m_QuantityConfigEUTRAIncluded)
                    {
                        // Extra entries only produce a trace line and are ignored.
                        if (this.m_QuantityConfigETURA.GetLength(0) > 1)
                        {
                            DLSLogging.Trace("Only support 1 QuantityConfig size, so commit the 1st configuration");
                        }
                        // Trace line for the quantity configuration step.
                        DLSLogging.Trace("set::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.QuantityConfigEUTRA = true");

                        // Sends the quantity setting for the whole eNodeB; element 0 must exist.
                        this.m_QuantityConfigETURA[0].Commit(eAAObject, m_eNodeBIndex);
                    }

                    //config A1
                    int i=0;
                    // Slot numbering restarts for every commit.
                    m_MeasurementNdx = 0;
                    // Resets all four index maps before the report loops.
                    for (i = 0; i < MAX_MEASUREMENT_REPORT_PROFILES; i++)
                    {
                        // Every map entry becomes -1 at the start of each committing pass.
                        EUTRAMeasObjIndexMap[i] = -1;
                        UTRAMeasObjIndexMap[i] = -1;
                        CDMAMeasObjIndexMap[i] = -1;
                        GERAMeasObjIndexMap[i] = -1;
                    }

                    i=0;
                    // Each loop runs while its kind is enabled, a slot is free and profiles
                    // remain. The fixed order decides the slots: with A2 holding two profiles and
                    // B1 one, A2 gets slots 0 and 1 and B1 gets slot 2. Once 8 slots are used, the
                    // remaining kinds are skipped without a trace line.
                    while(this.A1Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.A1ReportConfig.GetLength(0))
                    {
                        // AddMeasurement is called first with the profile's object index, the RAT
                        // and the trigger. The profile's Commit then writes into the same slot
                        // number.
                        AddMeasurement(this.A1ReportConfig[i].mapToMeasObjectIndex, RadioTechnologyEnum.RadioTechnology_eutra, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA1);
                        this.A1ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx, TriggerTypeEnum.TriggerTypeEUTRA_EventA1);
                        // The slot and profile counters advance together after each profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config A2
                    i = 0;
                    // A2 continues from the slot where A1 stopped.
                    while(this.A2Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.A2ReportConfig.GetLength(0))
                    {
                        // Registers the A2 profile with its object index before its fields are
                        // written.
                        AddMeasurement(this.A2ReportConfig[i].mapToMeasObjectIndex, RadioTechnologyEnum.RadioTechnology_eutra, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA2);
                        // The trigger type passed here is what makes ReportConfigA send A2
                        // thresholds.
                        this.A2ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx, TriggerTypeEnum.TriggerTypeEUTRA_EventA2);
                        // Advances the slot and profile counters after each A2 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config A3
                    i = 0;
                    // A3 continues from the slot where A2 stopped.
                    while(this.A3Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.A3ReportConfig.GetLength(0))
                    {
                        // Registers the A3 profile with its object index before its fields are
                        // written.
                        AddMeasurement(this.A3ReportConfig[i].mapToMeasObjectIndex,  RadioTechnologyEnum.RadioTechnology_eutra, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA3);
                        // A3 profiles send their offset and ReportOnLeave once their EUTRA flag is
                        // raised.
                        this.A3ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx, TriggerTypeEnum.TriggerTypeEUTRA_EventA3);
                        // Advances the slot and profile counters after each A3 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config A4
                    i=0;
                    // A4 continues from the slot where A3 stopped.
                    while(this.A4Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.A4ReportConfig.GetLength(0))
                    {
                        // Registers the A4 profile with its object index before its fields are
                        // written.
                        AddMeasurement(this.A4ReportConfig[i].mapToMeasObjectIndex, RadioTechnologyEnum.RadioTechnology_eutra, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA4);
                        // Uses the ReportConfigA overload with the A4 trigger, which sends the A4
                        // threshold parameters.
                        this.A4ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx, TriggerTypeEnum.TriggerTypeEUTRA_EventA4);
                        // Advances the slot and profile counters after each A4 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config A5
                    i=0;
                    // A5 continues from the slot where A4 stopped.
                    while(this.A5Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.A5ReportConfig.GetLength(0))
                    {
                        // Registers the A5 profile with its object index before its fields are
                        // written.
                        AddMeasurement(this.A5ReportConfig[i].mapToMeasObjectIndex, RadioTechnologyEnum.RadioTechnology_eutra, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA5);
                        // Sends the A5 threshold pair once the profile's EUTRA flag is raised.
                        this.A5ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx, TriggerTypeEnum.TriggerTypeEUTRA_EventA5);
                        // Advances the slot and profile counters after each A5 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config B1
                    i=0;
                    // B1 continues from the slot where A5 stopped.
                    while(this.B1Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.B1ReportConfig.GetLength(0))
                    {     
                    
                        // B1 passes each profile's own measObjectChoice as the RAT, unlike the
                        // A-events, which always use eutra.
                        AddMeasurement(this.B1ReportConfig[i].mapToMeasObjectIndex, this.B1ReportConfig[i].measObjectChoice , eAATriggerTypeEnum.eAATriggerTypeIRAT_EventB1);
                        // Writes the B1 generic fields and, if dirty, its RAT-specific threshold.
                        this.B1ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx);
                        // Advances the slot and profile counters after each B1 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config B2
                    i=0;
                    // B2 continues from the slot where B1 stopped.
                    while(this.B2Enabled && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.B2ReportConfig.GetLength(0))
                    {
                        // B2 also passes the profile's own RAT.
                        AddMeasurement(this.B2ReportConfig[i].mapToMeasObjectIndex, this.B2ReportConfig[i].measObjectChoice, eAATriggerTypeEnum.eAATriggerTypeIRAT_EventB2);
                        // Writes the B2 generic fields and whichever of its two thresholds is
                        // dirty.
                        this.B2ReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx);
                        // Advances the slot and profile counters after each B2 profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config EUTRAPeriodcal
                    i=0;
                    // EUTRA periodical profiles follow the events.
                    while(this.EUTRAPeriodicalEnable && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.EUTRAPerReportConfig.GetLength(0))
                    {
                        eAATriggerTypeEnum triggerType;
                        // reportCGI maps to the CGI trigger; any other purpose maps to
                        // reportStrongestCells.
                        if (this.EUTRAPerReportConfig[i].purpose == EUTRAPeriodicalPurposeTYPE.EUTRAReportPurpose_reportCGI)
                            triggerType = eAATriggerTypeEnum.eAATriggerTypeEUTRA_Periodical_reportCGI;
                        else
                            triggerType = eAATriggerTypeEnum.eAATriggerTypeEUTRA_Periodical_reportStrongestCells;
                        // Periodical EUTRA profiles always register with the eutra RAT.
                        AddMeasurement(this.EUTRAPerReportConfig[i].mapToMeasObjectIndex,
                            RadioTechnologyEnum.RadioTechnology_eutra, triggerType);
                        // Writes only the generic fields and the quantity for this slot.
                        this.EUTRAPerReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx);
                        // Advances the slot and profile counters after each EUTRA periodical
                        // profile.
                        m_MeasurementNdx++; i++;
                    }
                    //config IRATPeriodical
                    i=0;
                    // IRAT periodical profiles take the last slots.
                    while (this.IRATPeriodicalEnable && m_MeasurementNdx < MAX_MEASUREMENT_REPORT_PROFILES && i < this.IRATPerReportConfig.GetLength(0))
                    {
                        // Stays NotSupported only for a purpose outside the three handled below.
                        eAATriggerTypeEnum triggerType = eAATriggerTypeEnum.eAATriggerType_NotSupported;
                        // Maps each of the three purposes to its own trigger type.
                        switch (this.IRATPerReportConfig[i].purpose)
                        {
                            case IRATPeriodicalPurposeTYPE.IRATReportPurpose_reportCGI:
                                triggerType = eAATriggerTypeEnum.eAATriggerTypeIRAT_Periodical_reportCGI;
                                break;
                            case IRATPeriodicalPurposeTYPE.IRATReportPurpose_reportStrongestCells:
                                triggerType = eAATriggerTypeEnum.eAATriggerTypeIRAT_Periodical_reportStrongestCells;
                                break;
                            case IRATPeriodicalPurposeTYPE.IRATReportPurpose_reportStrongestCellsForSON:
                                triggerType = eAATriggerTypeEnum.eAATriggerTypeIRAT_Periodical_reportStrongestCellsForSON;
                                break;
                        }
                        // Reads the RAT field directly, which holds the same value as
                        // measObjectChoice.
                        AddMeasurement(this.IRATPerReportConfig[i].mapToMeasObjectIndex,
                            IRATPerReportConfig[i].m_MeasObjectChoice, triggerType);
                        // Writes only the generic fields for this slot.
                        this.IRATPerReportConfig[i].Commit(eAAObject, this.m_eNodeBIndex, m_MeasurementNdx);
                        // Advances the slot and profile counters after each IRAT periodical
                        // profile.
                        m_MeasurementNdx++; i++;
                    }
                    
                    //apply this measurement configuraitons m_MeasurementNdx
                    DLSLogging.Trace("eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.ApplyMeasurementConfig");
                    // Called once, after every slot is filled.
                    eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.ApplyMeasurementConfig();

                    // The count is read back only for the trace line; it is not compared with
                    // m_MeasurementNdx.
                    DLSLogging.Trace("get::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.Count =",
                       eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.Count);
                    
                }

                // Also returned when measurement is disabled and only the enable flag, or nothing,
                // was written.
                ret = DLSResultEnum.DLS_SUCCESS;
                return ret;
            }
            catch (Exception ex)
            {
                // Any failure, including DLSExceptions thrown by profile Commits, is rethrown
                // wrapped in a new DLSException. Writes made before the failure stay on the
                // instrument.
                throw new DLSException(ex);
            }
        }
        
        /// <summary>
        /// Reads back from eairaccess object to DLS
        /// </summary>
        /// <returns></returns>        
        public DLSResultEnum Query()
        {
            // Returned unchanged only if the read fails, and that path throws instead.
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            try
            {
                // Same instrument lookup as Commit, so it also needs eNodeBRef set.
                eAirAccessAPI eAAObject = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Replaces the local PER string with the instrument's current one.
                this.m_PERString = eAAObject.LTE.eNodeB[m_eNodeBIndex].MeasurementReport.PERString;
                DLSLogging.Trace("get::eAA.LTE.eNodeB[" + m_eNodeBIndex.ToString() + "].MeasurementReport.PERString = ", m_PERString);
                // Success once the PER string has been read and traced.
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Read failures reach the caller wrapped in a DLSException.
                throw new DLSException(ex);
            }
            // Returns DLS_SUCCESS after a successful read.
            return ret;
        }
        #endregion //Commit & Query
    }
}
