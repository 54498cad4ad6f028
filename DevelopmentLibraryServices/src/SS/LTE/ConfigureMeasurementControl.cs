/*
 * Stages LTE measurement-reporting settings for the network emulator and pushes them to its first
 * eNodeB through the eAirAccess API. Property setters only store values and raise one of three
 * dirty flags. Setting ProfileOperation also appends the operation to a queue. Commit sends the
 * enable flag if it changed. Only while measurement is enabled does it replay the queued
 * add/remove/clear operations, read back the report count, send the gap settings, apply the
 * configuration and commit that many per-report profiles. The parameterised Commit overloads set
 * properties and then call Commit, and Query reads the PER string back from the emulator.
 */
using System;
using System.Runtime.InteropServices;
using eAirAccess.API;

using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Configure Measurement reporting on the Network Emulator - LTE
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    [Serializable]
    public class ConfigureMeasurementControl : BaseConfigurationStep, IQueryStep
    {
        /// <summary>Max measurement report objects</summary>
        public int MAX_MEASUREMENT_REPORT_PROFILES = 4;

        /// <summary>
        /// Marked NonSerialized, so this reference is not carried through serialization and is null
        /// on a deserialized copy until reassigned; Commit and Query both dereference it to reach
        /// the emulator.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;
        #region DEFINES

        #region Enums

        /// <summary>
        /// Measurement gap pattern 
        /// </summary>
        public enum MeasurementGapPatternEnum
        {
            /// <summary>Measurement gap pattern 0 - 40ms </summary>
            MeasurementGapPattern_gp0,

            /// <summary>Measurement gap pattern 1 - 80ms </summary>
            MeasurementGapPattern_gp1
        }

        /// <summary>
        /// Report Radio technology
        /// </summary>
        public enum RadioTechnologyEnum
        {
            /// <summary>EUTRA </summary>
            RadioTechnology_eutra = 1, 
        
            /// <summary>UTRA FDD</summary>
            RadioTechnology_utra_FDD = 3, 
            
            /// <summary>UTRA TDD</summary>
            RadioTechnology_utra_TDD, 
            
            /// <summary>HRPD</summary>
            RadioTechnology_cdma2000_HRPD, 
            
            /// <summary>1xRTT</summary>
            RadioTechnology_cdma2000_1xRTT
        }

        /// <summary>
        /// ReportObject List operation
        /// </summary>
        public enum ReportListOperationEnum
        {
            /// <summary>Add report object to list</summary>
            AddReportObject,

            /// <summary>Remove last object from list</summary>
            RemoveReportObject,

            /// <summary>Clear list of report objects</summary>
            ClearAllReportObjects
        }

        /// <summary>
        /// Report Trigger Type
        /// </summary>
        public enum TriggerTypeEnum
        {
            /// <summary>EUTRA Event A1</summary>
            TriggerTypeEUTRA_EventA1, 
            /// <summary>EUTRA Event A2</summary>
            TriggerTypeEUTRA_EventA2, 
            /// <summary>EUTRA Event A3</summary>
            TriggerTypeEUTRA_EventA3, 
            /// <summary>EUTRA Event A4</summary>
            TriggerTypeEUTRA_EventA4, 
            /// <summary>EUTRA Event A5</summary>
            TriggerTypeEUTRA_EventA5, 
            /// <summary>IRAT Event B1</summary>
            TriggerTypeIRAT_EventB1, 
            /// <summary>IRAT Event B2</summary>
            TriggerTypeIRAT_EventB2, 
            /// <summary>EUTRA periodical report strongest cells</summary>
            TriggerTypeEUTRA_Periodical_reportStrongestCells, 
            /// <summary>EUTRA periodical report CGI</summary>
            TriggerTypeEUTRA_Periodical_reportCGI, 
            /// <summary>IRAT periodical report strongest cells</summary>
            TriggerTypeIRAT_Periodical_reportStrongestCells, 
            /// <summary>IRAT periodical report strongest cells for SON</summary>
            TriggerTypeIRAT_Periodical_reportStrongestCellsForSON,
            /// <summary>IRAT periodical report CGI</summary>
            TriggerTypeIRAT_Periodical_reportCGI,
            /// <summary>Not supported</summary>
            TriggerType_NotSupported 
        }

        #endregion

        // DataMembers
        private int m_RepObjCount;
        /// <summary>
        /// Last operation assigned through ProfileOperation. Commit replays m_OperationList instead
        /// of reading this field.
        /// </summary>
        private ReportListOperationEnum m_Operation;
        private RadioTechnologyEnum m_Technology;
        private TriggerTypeEnum m_Trigger;
        private MeasurementGapPatternEnum m_GapPattern;
        private Int32 m_GapOffset;
        private bool m_MeasurementEnabled;
        /// <summary>
        /// Each dirty flag is set by a property setter and cleared by Commit once its group is
        /// sent. A cleared flag means the emulator already holds that group's value.
        /// </summary>
        private bool m_MeasurementEnabled_IsDirty;
        /// <summary>
        /// Shared by GapPattern and GapOffset, so changing either sends both values together.
        /// </summary>
        private bool m_GapPattern_IsDirty;
        /// <summary>
        /// Raised by ProfileOperation, RadioTechnology and TriggerType. Only ProfileOperation
        /// queues an entry, so changing technology or trigger alone leads Commit to replay an empty
        /// queue and just re-read the count.
        /// </summary>
        private bool m_Operation_IsDirty;
        private string m_PERString;
        private System.Collections.ArrayList m_OperationList; // to dynamically add report objects.
        /// <summary>
        /// Fixed at MAX_MEASUREMENT_REPORT_PROFILES entries, one per report index. Commit updates
        /// the first m_RepObjCount of them.
        /// </summary>
        private ConfigureMeasurementReport[] m_MeasurementReports;
        /// <summary>
        /// Static, so Commit calls on every instance of this class are serialised against each
        /// other, not just calls on one object.
        /// </summary>
        [NonSerialized]
        protected static object m_ConfigureMeasurementControl_Lock = new object();

        /// <summary>
        /// True if error in querying instrument.
        /// </summary>
        public bool Error
        {
            get
            {
                // Has no state behind it and always reports no error.
                return false;
            }
        }

        /// <summary>Timestamp</summary>
        public DateTime TimeStamp
        {
            get
            {
                // This query has no timestamp, so reading the property always throws.
                throw new DLSException("TimeStamp property not supported for this Query");
            }
        }

        /// <summary>Timestamp as string</summary>
        public string TimeStampAsString
        {
            get
            {
                throw new DLSException("TimeStampAsString property not supported for this Query");
            }
        }

        /// <summary>Array of Measuremetn report objects</summary>
        [System.ComponentModel.Browsable(false)]
        [Element(1)]
        public ConfigureMeasurementReport[] ConfigureMeasurementReport
        {
            get
            {
                return this.m_MeasurementReports;
            }
        }
        /// <summary>Measurement enabled - Set true/false - to enable</summary>
        public bool MeasurementEnabled
        {
            get
            {
                return this.m_MeasurementEnabled;
            }
            set
            {
                this.m_MeasurementEnabled = value;
                // The flag is raised even when the value is unchanged, so the next Commit resends
                // it.
                this.m_MeasurementEnabled_IsDirty = true;
            }
        }

        /// <summary>Set Gap Pattern</summary>
        public MeasurementGapPatternEnum GapPattern
        {
            get
            {
                return this.m_GapPattern;
            }
            set
            {
                this.m_GapPattern = value;
                this.m_GapPattern_IsDirty = true;
            }
        }

        /// <summary>Number of Report objects added</summary>
        public int ReportObjectCount
        {
            get
            {
                return this.m_RepObjCount;
            }
        }

        /// <summary>Programmed PER string</summary>
        public string PERString
        {
            get
            {
                return this.m_PERString;
            }
        }

        /// <summary>Add/Remove/Clear Report Objects</summary>
        public ReportListOperationEnum ProfileOperation
        {
            get
            {
                return this.m_Operation;
            }
            set
            {
                this.m_Operation = value;
                this.m_Operation_IsDirty = true;
                // Every assignment queues one more entry, even a repeat of the same value.
                // Assigning AddReportObject twice leads the next enabled Commit to call Add twice.
                this.m_OperationList.Add(this.m_Operation);
            }
        }

        /// <summary>Report Radio technology</summary>
        public RadioTechnologyEnum RadioTechnology
        {
            get
            {
                return this.m_Technology;
            }
            set
            {
                this.m_Technology = value;
                // The technology is not stored with a queued operation. Every Add replayed by
                // Commit uses whatever value this field holds at that moment.
                this.m_Operation_IsDirty = true;
            }
        }

        /// <summary>Trigger type</summary>
        public TriggerTypeEnum TriggerType
        {
            get
            {
                return this.m_Trigger;
            }
            set
            {
                this.m_Trigger = value;
                // Like RadioTechnology, this is read when Commit replays the queue, not when an
                // Add is queued.
                this.m_Operation_IsDirty = true;
            }
        }

        /// <summary>Gap Offset</summary>
        public Int32 GapOffset
        {
            get
            {
                return this.m_GapOffset;
            }
            set
            {
                this.m_GapOffset = value;
                // GapOffset is sent only together with GapPattern, and only while measurement is
                // enabled.
                this.m_GapPattern_IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureMeasurementControl(LTE instance)
        {
            this.LTERef = instance;
            // Field initializers run before the constructor body, so
            // MAX_MEASUREMENT_REPORT_PROFILES is already 4 here. The array therefore gets four
            // slots, and slot i gets a report object built with index i.
            this.m_MeasurementReports = new ConfigureMeasurementReport[MAX_MEASUREMENT_REPORT_PROFILES];
            for (int i = 0; i < MAX_MEASUREMENT_REPORT_PROFILES; i++)
                this.m_MeasurementReports[i] = new ConfigureMeasurementReport(instance, i);
            // Runs after the report array exists. It resets only this class's own fields and
            // leaves the report objects untouched.
            this.InitializeVars();
        }

        /// <summary>
        /// Default init for member variables
        /// </summary>
        protected override void InitializeVars()
        {
            // With a count of 1, a Commit before any list operation updates only report profile 0.
            this.m_RepObjCount = 1; // Set to 1 by default in the PS.
            this.m_PERString = "030004241015A00010009632F0000940012080000110C000";
            this.m_Technology = RadioTechnologyEnum.RadioTechnology_eutra;
            this.m_Trigger = TriggerTypeEnum.TriggerTypeEUTRA_EventA2;
            this.m_Operation_IsDirty = false;
            this.m_Operation = ReportListOperationEnum.AddReportObject;
            this.m_GapOffset = 0;
            this.m_GapPattern = MeasurementGapPatternEnum.MeasurementGapPattern_gp0;
            // The gap and enable flags start dirty so the first Commit pushes the defaults.
            // Operations start clean with an empty queue.
            this.m_GapPattern_IsDirty = true;

            this.m_MeasurementEnabled = false;
            this.m_MeasurementEnabled_IsDirty = true;
            // The argument is only the initial capacity, here 3. The ArrayList still grows past it
            // when more operations are queued.
            this.m_OperationList = new System.Collections.ArrayList(MAX_MEASUREMENT_REPORT_PROFILES - 1);	
        }

        /// <summary>
        /// Applies the settings on the Network Emulator.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // Acquired before the try, so the finally releases the lock only once it is actually
            // held.
            System.Threading.Monitor.Enter(m_ConfigureMeasurementControl_Lock);
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // Looks up the emulator's API object through the selected platform's instrument
                // table on each call. Every later step goes through its eNodeB[0].
                eAirAccessAPI eAAInstance = ((CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform).Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Configure enable/disable.
                if (this.m_MeasurementEnabled_IsDirty)
                {
                    DLSLogging.Trace("set::eAA.LTE.eNodeB[0].MeasurementReport.Enabled", this.m_MeasurementEnabled);
                    eAAInstance.LTE.eNodeB[0].MeasurementEnabled = this.m_MeasurementEnabled;
                    // The enable flag is sent whether the value is true or false, so disabling
                    // reaches the emulator too.
                    this.m_MeasurementEnabled_IsDirty = false;
                }
                int i;
                // When measurement is disabled, the operation queue and the gap settings are left
                // pending with their dirty flags still set. They are sent by the first Commit that
                // runs with measurement enabled.
                if (this.m_MeasurementEnabled)
                {
                    if (this.m_Operation_IsDirty)
                    {
                        /* Add/Remove certain number of report objects from the list */
                        DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport operation item count", this.m_OperationList.Count);

                        // Operations are replayed in the order they were assigned, because
                        // remove-last and clear depend on what earlier adds left in the list.
                        for (i = 0; i < this.m_OperationList.Count; i++)
                        {
                            switch ((ReportListOperationEnum)this.m_OperationList[i])
                            {
                                case ReportListOperationEnum.AddReportObject:
                                    DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport.Add", this.m_Technology, this.m_Trigger);
                                    eAAInstance.LTE.eNodeB[0].MeasurementReport.Add(this.m_Technology, this.m_Trigger);
                                    break;
                                case ReportListOperationEnum.RemoveReportObject:
                                    DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport.RemoveLast");
                                    eAAInstance.LTE.eNodeB[0].MeasurementReport.RemoveLast();
                                    break;
                                case ReportListOperationEnum.ClearAllReportObjects:
                                    DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport.RemoveAll");
                                    eAAInstance.LTE.eNodeB[0].MeasurementReport.RemoveAll();
                                    break;
                            }
                        }
                        // The queue is emptied only after every entry succeeded. If a call throws
                        // partway, the whole queue, including entries already sent, stays queued
                        // for the next Commit.
                        this.m_OperationList.Clear();
                        DLSLogging.Trace("get::eAA.LTE.eNodeB[0].MeasurementReport.Count");
                        // The count is read back from the emulator rather than tracked locally, so
                        // ReportObjectCount and the profile loop below follow the emulator's own
                        // list.
                        this.m_RepObjCount = eAAInstance.LTE.eNodeB[0].MeasurementReport.Count;
                        this.m_Operation_IsDirty = false;
                    }
                    if (this.m_GapPattern_IsDirty)
                    {
                        DLSLogging.Trace("set::eAA.LTE.eNodeB[0].MeasurementReport.MeasurementGapPattern", this.m_GapPattern);
                        eAAInstance.LTE.eNodeB[0].MeasurementReport.MeasurementGapPattern = this.m_GapPattern;
                        DLSLogging.Trace("set::eAA.LTE.eNodeB[0].MeasurementReport.GapOffset", this.m_GapOffset);
                        eAAInstance.LTE.eNodeB[0].MeasurementReport.GapOffset = this.m_GapOffset;
                        this.m_GapPattern_IsDirty = false;
                    }

                    /* Update report obj and PER each time */
                    DLSLogging.Trace("eAA.LTE.eNodeB[0].MeasurementReport.ApplyMeasurementConfig");
                    // Runs on every enabled Commit, even when no dirty flag was set, so the
                    // emulator re-applies its measurement configuration each time.
                    eAAInstance.LTE.eNodeB[0].MeasurementReport.ApplyMeasurementConfig();

                    /* Update ConfigureMeasurementReport Profiles */
                    for (i = 0; i < this.m_RepObjCount; i++)
                        this.m_MeasurementReports[i].Commit();
                }

                // Success is reached whether or not measurement was enabled. A disabled Commit
                // still counts as success after sending only the enable flag.
                result = DLSResultEnum.DLS_SUCCESS;
                return result;
            }
            catch (Exception e)
            {
                // Every exception is wrapped in a new DLSException, including one that is already
                // a DLSException, and the finally still releases the lock.
                throw new DLSException(e);
            }
            finally
            {
                System.Threading.Monitor.Exit(m_ConfigureMeasurementControl_Lock);
            }
        }
        /// <summary>
        /// Adds a measurement report object based on Technology and Trigger type.
        /// </summary>
        /// <param name="ProfileOperation"></param>
        /// <param name="Technology"></param>
        /// <param name="Trigger"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(ReportListOperationEnum ProfileOperation, RadioTechnologyEnum Technology, TriggerTypeEnum Trigger)
        {
            // Queues the operation first, then sets technology and trigger. Because those values
            // are read only when Commit replays the queue, any Adds queued earlier and still
            // pending also use these new values.
            this.ProfileOperation = ProfileOperation;
            this.RadioTechnology = Technology;
            this.TriggerType = Trigger;
            return Commit(); ;
        }

        /// <summary>
        /// Sets measurement gap pattern and offset
        /// </summary>
        /// <param name="GapPattern"></param>
        /// <param name="GapOffset"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(MeasurementGapPatternEnum GapPattern, int GapOffset)
        {
            // Both setters raise the shared gap flag, so the order of these two assignments does
            // not matter.
            this.GapOffset = GapOffset;
            this.GapPattern = GapPattern;
            return Commit();
        }

        /// <summary>
        /// Enables or disables Measurement reporting on the Network Emulator
        /// </summary>
        /// <param name="MeasurementEnabled"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(bool MeasurementEnabled)
        {
            // Goes through the property so the enable flag is marked dirty and resent even if the
            // value is unchanged.
            this.MeasurementEnabled = MeasurementEnabled;
            return Commit();
        }

        /// <summary>
        /// Query - Gets you the PER String
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Query()
        {
            // Returns success or throws, so the DLS_ERROR initial value is never returned. Unlike
            // Commit, this method takes no lock.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccessAPI eAAInstance = ((CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform).Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                DLSLogging.Trace("get::eAA.LTE.eNodeB[0].MeasurementReport.PERString");
                // Replaces the default string set in InitializeVars. PERString returns the value
                // from the most recent successful Query.
                this.m_PERString = eAAInstance.LTE.eNodeB[0].MeasurementReport.PERString;
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }
    }
}
