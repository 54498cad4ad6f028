using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The LTE-wide steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class LTE
    {
        /// <summary>
        /// The null check is unlocked. One instance per LTE object holds only while first reads are
        /// not made from two threads at once.
        /// </summary>
        private PDPContextEstablished m_PDPContextEstablished;
        public PDPContextEstablished PDPContextEstablished
        {
            get
            {
                if (m_PDPContextEstablished == null)
                    m_PDPContextEstablished = new PDPContextEstablished(this);
                return m_PDPContextEstablished;
            }
        }

        private ConfigureCombinedAttachProcedure m_ConfigureCombinedAttachProcedure;
        public ConfigureCombinedAttachProcedure ConfigureCombinedAttachProcedure
        {
            get
            {
                if (m_ConfigureCombinedAttachProcedure == null)
                    m_ConfigureCombinedAttachProcedure = new ConfigureCombinedAttachProcedure(this);
                return m_ConfigureCombinedAttachProcedure;
            }
        }

        /// <summary>
        /// Starting a handover and querying its details use separate cached objects, so reading
        /// GetCellHandoverDetails does not touch this step's settings.
        /// </summary>
        private InitiateHandover m_InitiateHandover;
        public InitiateHandover InitiateHandover
        {
            get
            {
                if (m_InitiateHandover == null)
                    m_InitiateHandover = new InitiateHandover(this);
                return m_InitiateHandover;
            }
        }

        private IsServiceRequestReceived m_IsServiceRequestReceived;
        public IsServiceRequestReceived IsServiceRequestReceived
        {
            get
            {
                if (m_IsServiceRequestReceived == null)
                    m_IsServiceRequestReceived = new IsServiceRequestReceived(this);
                return m_IsServiceRequestReceived;
            }
        }

        /// <summary>
        /// The older name ServiceRequested builds IsServiceRequestReceived if needed and returns it
        /// as the older type.
        /// </summary>
        public ServiceRequested ServiceRequested
        {
            get { return IsServiceRequestReceived; }
        }

        /// <summary>
        /// The extended service request has its own cached step and settings, apart from
        /// IsServiceRequestReceived.
        /// </summary>
        private IsExtendedServiceRequestReceived m_IsExtendedServiceRequestReceived;
        public IsExtendedServiceRequestReceived IsExtendedServiceRequestReceived
        {
            get
            {
                if (m_IsExtendedServiceRequestReceived == null)
                    m_IsExtendedServiceRequestReceived = new IsExtendedServiceRequestReceived(this);
                return m_IsExtendedServiceRequestReceived;
            }
        }

        private IsTrackingAreaUpdateCompleted m_IsTrackingAreaUpdateCompleted;
        public IsTrackingAreaUpdateCompleted IsTrackingAreaUpdateCompleted
        {
            get
            {
                if (m_IsTrackingAreaUpdateCompleted == null)
                    m_IsTrackingAreaUpdateCompleted = new IsTrackingAreaUpdateCompleted(this);
                return m_IsTrackingAreaUpdateCompleted;
            }
        }

        private InitiateClearUERegistration m_InitiateClearUERegistration;
        public InitiateClearUERegistration InitiateClearUERegistration
        {
            get
            {
                if (m_InitiateClearUERegistration == null)
                    m_InitiateClearUERegistration = new InitiateClearUERegistration(this);
                return m_InitiateClearUERegistration;
            }
        }

        /// <summary>
        /// The older name ClearUERegistration reads the same cached field as
        /// InitiateClearUERegistration.
        /// </summary>
        public ClearUERegistration ClearUERegistration
        {
            get { return InitiateClearUERegistration; }
        }

        private InitiateClearSSInformation m_InitiateClearSSInformation;
        public InitiateClearSSInformation InitiateClearSSInformation
        {
            get
            {
                if (m_InitiateClearSSInformation == null)
                    m_InitiateClearSSInformation = new InitiateClearSSInformation(this);
                return m_InitiateClearSSInformation;
            }
        }

        private InitiateDetach m_InitiateDetach;
        public InitiateDetach InitiateDetach
        {
            get
            {
                if (m_InitiateDetach == null)
                    m_InitiateDetach = new InitiateDetach(this);
                return m_InitiateDetach;
            }
        }

        /// <summary>
        /// Kept apart from InitiateDetach, so the two hold separate settings.
        /// </summary>
        private InitiateImplicitDetach m_InitiateImplicitDetach;
        public InitiateImplicitDetach InitiateImplicitDetach
        {
            get
            {
                if (m_InitiateImplicitDetach == null)
                    m_InitiateImplicitDetach = new InitiateImplicitDetach(this);
                return m_InitiateImplicitDetach;
            }
        }

        private InitiateUEContextRelease m_InitiateUEContextRelease;
        public InitiateUEContextRelease InitiateUEContextRelease
        {
            get
            {
                if (m_InitiateUEContextRelease == null)
                    m_InitiateUEContextRelease = new InitiateUEContextRelease(this);
                return m_InitiateUEContextRelease;
            }
        }

        /// <summary>
        /// ReleaseUEContext and InitiateUEContextRelease are distinct steps with distinct cached
        /// objects, not two names for one.
        /// </summary>
        private ReleaseUEContext m_ReleaseUEContext;
        public ReleaseUEContext ReleaseUEContext
        {
            get
            {
                if (m_ReleaseUEContext == null)
                    m_ReleaseUEContext = new ReleaseUEContext(this);
                return m_ReleaseUEContext;
            }
        }

        private IsUEContextReleaseCompleted m_IsUEContextReleaseCompleted;
        public IsUEContextReleaseCompleted IsUEContextReleaseCompleted
        {
            get
            {
                if (m_IsUEContextReleaseCompleted == null)
                    m_IsUEContextReleaseCompleted = new IsUEContextReleaseCompleted(this);
                return m_IsUEContextReleaseCompleted;
            }
        }

        private ConfigureKeepUeActiveAfterTau m_ConfigureKeepUeActiveAfterTau;
        public ConfigureKeepUeActiveAfterTau ConfigureKeepUeActiveAfterTau
        {
            get
            {
                if (m_ConfigureKeepUeActiveAfterTau == null)
                    m_ConfigureKeepUeActiveAfterTau = new ConfigureKeepUeActiveAfterTau(this);
                return m_ConfigureKeepUeActiveAfterTau;
            }
        }

        private ConfigureIPInactivityProcedure m_ConfigureIPInactivityProcedure;
        public ConfigureIPInactivityProcedure ConfigureIPInactivityProcedure
        {
            get
            {
                if (m_ConfigureIPInactivityProcedure == null)
                    m_ConfigureIPInactivityProcedure = new ConfigureIPInactivityProcedure(this);
                return m_ConfigureIPInactivityProcedure;
            }
        }

        private InitiatePaging m_InitiatePaging;
        public InitiatePaging InitiatePaging
        {
            get
            {
                if (m_InitiatePaging == null)
                    m_InitiatePaging = new InitiatePaging(this);
                return m_InitiatePaging;
            }
        }

        /// <summary>
        /// The handover, redirection and reselection queries each keep their own cached object and
        /// last results.
        /// </summary>
        private GetCellHandoverDetails m_GetCellHandoverDetails;
        public GetCellHandoverDetails GetCellHandoverDetails
        {
            get
            {
                if (m_GetCellHandoverDetails == null)
                    m_GetCellHandoverDetails = new GetCellHandoverDetails(this);
                return m_GetCellHandoverDetails;
            }
        }

        private GetCellRedirectionDetails m_GetCellRedirectionDetails;
        public GetCellRedirectionDetails GetCellRedirectionDetails
        {
            get
            {
                if (m_GetCellRedirectionDetails == null)
                    m_GetCellRedirectionDetails = new GetCellRedirectionDetails(this);
                return m_GetCellRedirectionDetails;
            }
        }

        private GetCellReselectionDetails m_GetCellReselectionDetails;
        public GetCellReselectionDetails GetCellReselectionDetails
        {
            get
            {
                if (m_GetCellReselectionDetails == null)
                    m_GetCellReselectionDetails = new GetCellReselectionDetails(this);
                return m_GetCellReselectionDetails;
            }
        }

        private GetGSM2LTEFastReturnDetails m_GetGSM2LTEFastReturnDetails;
        public GetGSM2LTEFastReturnDetails GetGSM2LTEFastReturnDetails
        {
            get
            {
                if (m_GetGSM2LTEFastReturnDetails == null)
                    m_GetGSM2LTEFastReturnDetails = new GetGSM2LTEFastReturnDetails(this);
                return m_GetGSM2LTEFastReturnDetails;
            }
        }

        /// <summary>
        /// The fast-return and fast-return-complete queries are separate cached steps. Reading one
        /// does not refresh the other.
        /// </summary>
        private GetGSM2LTEFastReturnCompleteDetails m_GetGSM2LTEFastReturnCompleteDetails;
        public GetGSM2LTEFastReturnCompleteDetails GetGSM2LTEFastReturnCompleteDetails
        {
            get
            {
                if (m_GetGSM2LTEFastReturnCompleteDetails == null)
                    m_GetGSM2LTEFastReturnCompleteDetails = new GetGSM2LTEFastReturnCompleteDetails(this);
                return m_GetGSM2LTEFastReturnCompleteDetails;
            }
        }

        /// <summary>
        /// Settings made on the CSFB configuration step stay on its cached object for every later
        /// call setup.
        /// </summary>
        private ConfigureCSFBProcedure m_ConfigureCSFBProcedure;
        public ConfigureCSFBProcedure ConfigureCSFBProcedure
        {
            get
            {
                if (m_ConfigureCSFBProcedure == null)
                    m_ConfigureCSFBProcedure = new ConfigureCSFBProcedure(this);
                return m_ConfigureCSFBProcedure;
            }
        }

        private InitiateCSFBCallSetup m_InitiateCSFBCallSetup;
        public InitiateCSFBCallSetup InitiateCSFBCallSetup
        {
            get
            {
                if (m_InitiateCSFBCallSetup == null)
                    m_InitiateCSFBCallSetup = new InitiateCSFBCallSetup(this);
                return m_InitiateCSFBCallSetup;
            }
        }

        private IsUEContextModificationWithCSFBCompleted m_IsUEContextModificationWithCSFBCompleted;
        public IsUEContextModificationWithCSFBCompleted IsUEContextModificationWithCSFBCompleted
        {
            get
            {
                if (m_IsUEContextModificationWithCSFBCompleted == null)
                    m_IsUEContextModificationWithCSFBCompleted = new IsUEContextModificationWithCSFBCompleted(this);
                return m_IsUEContextModificationWithCSFBCompleted;
            }
        }

        private ConfigureSRVCC m_ConfigureSRVCC;
        public ConfigureSRVCC ConfigureSRVCC
        {
            get
            {
                if (m_ConfigureSRVCC == null)
                    m_ConfigureSRVCC = new ConfigureSRVCC(this);
                return m_ConfigureSRVCC;
            }
        }

        private ConfigureRunningInSRVCCScenario m_ConfigureRunningInSRVCCScenario;
        public ConfigureRunningInSRVCCScenario ConfigureRunningInSRVCCScenario
        {
            get
            {
                if (m_ConfigureRunningInSRVCCScenario == null)
                    m_ConfigureRunningInSRVCCScenario = new ConfigureRunningInSRVCCScenario(this);
                return m_ConfigureRunningInSRVCCScenario;
            }
        }

        /// <summary>
        /// The four SCell steps are cached independently. Nothing here imposes an order between
        /// addition, activation, deactivation and release.
        /// </summary>
        private InitiateSCellAddition m_InitiateSCellAddition;
        public InitiateSCellAddition InitiateSCellAddition
        {
            get
            {
                if (m_InitiateSCellAddition == null)
                    m_InitiateSCellAddition = new InitiateSCellAddition(this);
                return m_InitiateSCellAddition;
            }
        }

        private InitiateSCellActivate m_InitiateSCellActivate;
        public InitiateSCellActivate InitiateSCellActivate
        {
            get
            {
                if (m_InitiateSCellActivate == null)
                    m_InitiateSCellActivate = new InitiateSCellActivate(this);
                return m_InitiateSCellActivate;
            }
        }

        private InitiateSCellDeactivate m_InitiateSCellDeactivate;
        public InitiateSCellDeactivate InitiateSCellDeactivate
        {
            get
            {
                if (m_InitiateSCellDeactivate == null)
                    m_InitiateSCellDeactivate = new InitiateSCellDeactivate(this);
                return m_InitiateSCellDeactivate;
            }
        }

        private InitiateSCellRelease m_InitiateSCellRelease;
        public InitiateSCellRelease InitiateSCellRelease
        {
            get
            {
                if (m_InitiateSCellRelease == null)
                    m_InitiateSCellRelease = new InitiateSCellRelease(this);
                return m_InitiateSCellRelease;
            }
        }

        private IsSMSoverSGsReceived m_IsSMSoverSGsReceived;
        public IsSMSoverSGsReceived IsSMSoverSGsReceived
        {
            get
            {
                if (m_IsSMSoverSGsReceived == null)
                    m_IsSMSoverSGsReceived = new IsSMSoverSGsReceived(this);
                return m_IsSMSoverSGsReceived;
            }
        }

        private InitiateUETestLoopMode m_InitiateUETestLoopMode;
        public InitiateUETestLoopMode InitiateUETestLoopMode
        {
            get
            {
                if (m_InitiateUETestLoopMode == null)
                    m_InitiateUETestLoopMode = new InitiateUETestLoopMode(this);
                return m_InitiateUETestLoopMode;
            }
        }

        private LogLayer2Statistics m_LogLayer2Statistics;
        public LogLayer2Statistics LogLayer2Statistics
        {
            get
            {
                if (m_LogLayer2Statistics == null)
                    m_LogLayer2Statistics = new LogLayer2Statistics(this);
                return m_LogLayer2Statistics;
            }
        }

        /// <summary>
        /// The older name LogStatsCounters returns LogLayer2Statistics and builds it on first use.
        /// </summary>
        public LogStatsCounters LogStatsCounters
        {
            get { return LogLayer2Statistics; }
        }

        /// <summary>
        /// The SRS timing and nearby SRS timing logs are separate cached steps with their own
        /// settings.
        /// </summary>
        private LogSRSTimingMeasurement m_LogSRSTimingMeasurement;
        public LogSRSTimingMeasurement LogSRSTimingMeasurement
        {
            get
            {
                if (m_LogSRSTimingMeasurement == null)
                    m_LogSRSTimingMeasurement = new LogSRSTimingMeasurement(this);
                return m_LogSRSTimingMeasurement;
            }
        }

        private LogNearBySRSTimingMeasurement m_LogNearBySRSTimingMeasurement;
        public LogNearBySRSTimingMeasurement LogNearBySRSTimingMeasurement
        {
            get
            {
                if (m_LogNearBySRSTimingMeasurement == null)
                    m_LogNearBySRSTimingMeasurement = new LogNearBySRSTimingMeasurement(this);
                return m_LogNearBySRSTimingMeasurement;
            }
        }

        private LogTAMeasurements m_LogTAMeasurements;
        public LogTAMeasurements LogTAMeasurements
        {
            get
            {
                if (m_LogTAMeasurements == null)
                    m_LogTAMeasurements = new LogTAMeasurements(this);
                return m_LogTAMeasurements;
            }
        }

        private GetLayer1Layer2BinToCSV m_GetLayer1Layer2BinToCSV;
        public GetLayer1Layer2BinToCSV GetLayer1Layer2BinToCSV
        {
            get
            {
                if (m_GetLayer1Layer2BinToCSV == null)
                    m_GetLayer1Layer2BinToCSV = new GetLayer1Layer2BinToCSV(this);
                return m_GetLayer1Layer2BinToCSV;
            }
        }

        private ConfigureMeasurementControl m_ConfigureMeasurementControl;
        public ConfigureMeasurementControl ConfigureMeasurementControl
        {
            get
            {
                if (m_ConfigureMeasurementControl == null)
                    m_ConfigureMeasurementControl = new ConfigureMeasurementControl(this);
                return m_ConfigureMeasurementControl;
            }
        }

        private GetMeasurementReportDetails m_GetMeasurementReportDetails;
        public GetMeasurementReportDetails GetMeasurementReportDetails
        {
            get
            {
                if (m_GetMeasurementReportDetails == null)
                    m_GetMeasurementReportDetails = new GetMeasurementReportDetails(this);
                return m_GetMeasurementReportDetails;
            }
        }

        private ConfigureEPSMMTimers m_ConfigureEPSMMTimers;
        public ConfigureEPSMMTimers ConfigureEPSMMTimers
        {
            get
            {
                if (m_ConfigureEPSMMTimers == null)
                    m_ConfigureEPSMMTimers = new ConfigureEPSMMTimers(this);
                return m_ConfigureEPSMMTimers;
            }
        }

        private ConfigurePerformanceOptimizationTarget m_ConfigurePerformanceOptimizationTarget;
        public ConfigurePerformanceOptimizationTarget ConfigurePerformanceOptimizationTarget
        {
            get
            {
                if (m_ConfigurePerformanceOptimizationTarget == null)
                    m_ConfigurePerformanceOptimizationTarget = new ConfigurePerformanceOptimizationTarget(this);
                return m_ConfigurePerformanceOptimizationTarget;
            }
        }

        private InitiateESMNotification m_InitiateESMNotification;
        public InitiateESMNotification InitiateESMNotification
        {
            get
            {
                if (m_InitiateESMNotification == null)
                    m_InitiateESMNotification = new InitiateESMNotification(this);
                return m_InitiateESMNotification;
            }
        }

        private GetE911CallbackDetails m_GetE911CallbackDetails;
        public GetE911CallbackDetails GetE911CallbackDetails
        {
            get
            {
                if (m_GetE911CallbackDetails == null)
                    m_GetE911CallbackDetails = new GetE911CallbackDetails(this);
                return m_GetE911CallbackDetails;
            }
        }

        private InitiateResetUEPositioningStoredInfoMessage m_InitiateResetUEPositioningStoredInfoMessage;
        public InitiateResetUEPositioningStoredInfoMessage InitiateResetUEPositioningStoredInfoMessage
        {
            get
            {
                if (m_InitiateResetUEPositioningStoredInfoMessage == null)
                    m_InitiateResetUEPositioningStoredInfoMessage = new InitiateResetUEPositioningStoredInfoMessage(this);
                return m_InitiateResetUEPositioningStoredInfoMessage;
            }
        }

        private StopTransmission m_StopTransmission;
        public StopTransmission StopTransmission
        {
            get
            {
                // Unlike its neighbours, this step is built from DLSRef, not from the LTE object.
                if (m_StopTransmission == null)
                    m_StopTransmission = new StopTransmission(DLSRef);
                return m_StopTransmission;
            }
        }

        private ConfigureIkev2AuthEvent m_ConfigureIkev2AuthEvent;
        public ConfigureIkev2AuthEvent ConfigureIkev2AuthEvent
        {
            get
            {
                if (m_ConfigureIkev2AuthEvent == null)
                    m_ConfigureIkev2AuthEvent = new ConfigureIkev2AuthEvent(this);
                return m_ConfigureIkev2AuthEvent;
            }
        }

        private ConfigureRRCConnReestablishReqResponseAllENodeB m_ConfigureRRCConnReestablishReqResponseAllENodeB;
        public ConfigureRRCConnReestablishReqResponseAllENodeB ConfigureRRCConnReestablishReqResponseAllENodeB
        {
            get
            {
                if (m_ConfigureRRCConnReestablishReqResponseAllENodeB == null)
                    m_ConfigureRRCConnReestablishReqResponseAllENodeB = new ConfigureRRCConnReestablishReqResponseAllENodeB(this);
                return m_ConfigureRRCConnReestablishReqResponseAllENodeB;
            }
        }
    }
}
