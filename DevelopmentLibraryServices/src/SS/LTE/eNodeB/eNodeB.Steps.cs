using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The physical layer steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class PHY
    {
        /// <summary>
        /// These PHY steps are built with this PHY on first read and kept. An older-name property
        /// returns that same object, so neither name holds separate state.
        /// </summary>
        private ConfigurePhysicalChannelPower m_ConfigurePhysicalChannelPower;
        public ConfigurePhysicalChannelPower ConfigurePhysicalChannelPower
        {
            get
            {
                if (m_ConfigurePhysicalChannelPower == null)
                    m_ConfigurePhysicalChannelPower = new ConfigurePhysicalChannelPower(this);
                return m_ConfigurePhysicalChannelPower;
            }
        }

        /// <summary>
        /// Same object as ConfigurePhysicalChannelPower, typed as its base class.
        /// </summary>
        public PhysicalChannelPower PhysicalChannelPower
        {
            get { return ConfigurePhysicalChannelPower; }
        }

        /// <summary>
        /// This step has no older name.
        /// </summary>
        private ConfigureUESpecificSearchSpace m_ConfigureUESpecificSearchSpace;
        public ConfigureUESpecificSearchSpace ConfigureUESpecificSearchSpace
        {
            get
            {
                if (m_ConfigureUESpecificSearchSpace == null)
                    m_ConfigureUESpecificSearchSpace = new ConfigureUESpecificSearchSpace(this);
                return m_ConfigureUESpecificSearchSpace;
            }
        }

        private ConfigureCyclicPrefix m_ConfigureCyclicPrefix;
        public ConfigureCyclicPrefix ConfigureCyclicPrefix
        {
            get
            {
                if (m_ConfigureCyclicPrefix == null)
                    m_ConfigureCyclicPrefix = new ConfigureCyclicPrefix(this);
                return m_ConfigureCyclicPrefix;
            }
        }

        /// <summary>
        /// Same object as ConfigureCyclicPrefix.
        /// </summary>
        public CyclicPrefix CyclicPrefix
        {
            get { return ConfigureCyclicPrefix; }
        }

        /// <summary>
        /// The COM-visible subclass is the one built, so COM callers and the older
        /// DownLinkTransmissionMode name reach one object. Its mode starts dirty as SISO.
        /// </summary>
        private ConfigureDownLinkTransmissionMode m_ConfigureDownLinkTransmissionMode;
        public ConfigureDownLinkTransmissionMode ConfigureDownLinkTransmissionMode
        {
            get
            {
                if (m_ConfigureDownLinkTransmissionMode == null)
                    m_ConfigureDownLinkTransmissionMode = new ConfigureDownLinkTransmissionMode(this);
                return m_ConfigureDownLinkTransmissionMode;
            }
        }

        /// <summary>
        /// Typed as the base class. Values set here are the ones a Commit through
        /// ConfigureDownLinkTransmissionMode sends.
        /// </summary>
        public DownLinkTransmissionMode DownLinkTransmissionMode
        {
            get { return ConfigureDownLinkTransmissionMode; }
        }

        private ConfigureULPowerControl m_ConfigureULPowerControl;
        public ConfigureULPowerControl ConfigureULPowerControl
        {
            get
            {
                if (m_ConfigureULPowerControl == null)
                    m_ConfigureULPowerControl = new ConfigureULPowerControl(this);
                return m_ConfigureULPowerControl;
            }
        }

        /// <summary>
        /// Same object as ConfigureULPowerControl.
        /// </summary>
        public ULPowerControl ULPowerControl
        {
            get { return ConfigureULPowerControl; }
        }

        private ConfigureCellTimingDelay m_ConfigureCellTimingDelay;
        public ConfigureCellTimingDelay ConfigureCellTimingDelay
        {
            get
            {
                if (m_ConfigureCellTimingDelay == null)
                    m_ConfigureCellTimingDelay = new ConfigureCellTimingDelay(this);
                return m_ConfigureCellTimingDelay;
            }
        }

        /// <summary>
        /// Same object as ConfigureCellTimingDelay.
        /// </summary>
        public CellTimingDelay CellTimingDelay
        {
            get { return ConfigureCellTimingDelay; }
        }

        private ConfigurePositioningReferenceSignal m_ConfigurePositioningReferenceSignal;
        public ConfigurePositioningReferenceSignal ConfigurePositioningReferenceSignal
        {
            get
            {
                if (m_ConfigurePositioningReferenceSignal == null)
                    m_ConfigurePositioningReferenceSignal = new ConfigurePositioningReferenceSignal(this);
                return m_ConfigurePositioningReferenceSignal;
            }
        }

        /// <summary>
        /// Same object as ConfigurePositioningReferenceSignal.
        /// </summary>
        public PositioningReferenceSignal PositioningReferenceSignal
        {
            get { return ConfigurePositioningReferenceSignal; }
        }

        /// <summary>
        /// CFI, CQI reporting, SR config index, power range and AGC target channel type have only
        /// their Configure names.
        /// </summary>
        private ConfigureCFI m_ConfigureCFI;
        public ConfigureCFI ConfigureCFI
        {
            get
            {
                if (m_ConfigureCFI == null)
                    m_ConfigureCFI = new ConfigureCFI(this);
                return m_ConfigureCFI;
            }
        }

        private ConfigureCQIReporting m_ConfigureCQIReporting;
        public ConfigureCQIReporting ConfigureCQIReporting
        {
            get
            {
                if (m_ConfigureCQIReporting == null)
                    m_ConfigureCQIReporting = new ConfigureCQIReporting(this);
                return m_ConfigureCQIReporting;
            }
        }

        private ConfigureSRConfigIndex m_ConfigureSRConfigIndex;
        public ConfigureSRConfigIndex ConfigureSRConfigIndex
        {
            get
            {
                if (m_ConfigureSRConfigIndex == null)
                    m_ConfigureSRConfigIndex = new ConfigureSRConfigIndex(this);
                return m_ConfigureSRConfigIndex;
            }
        }

        private ConfigurePowerRange m_ConfigurePowerRange;
        public ConfigurePowerRange ConfigurePowerRange
        {
            get
            {
                if (m_ConfigurePowerRange == null)
                    m_ConfigurePowerRange = new ConfigurePowerRange(this);
                return m_ConfigurePowerRange;
            }
        }

        private ConfigureAGCTargetChannelType m_ConfigureAGCTargetChannelType;
        public ConfigureAGCTargetChannelType ConfigureAGCTargetChannelType
        {
            get
            {
                if (m_ConfigureAGCTargetChannelType == null)
                    m_ConfigureAGCTargetChannelType = new ConfigureAGCTargetChannelType(this);
                return m_ConfigureAGCTargetChannelType;
            }
        }
    }

    /// <summary>
    /// The MAC scheduler steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class MAC
    {
        /// <summary>
        /// These MAC steps are built with the owning eNodeB, not with this MAC, and none has an
        /// older name.
        /// </summary>
        private InitiateMACScheduler m_InitiateMACScheduler;
        public InitiateMACScheduler InitiateMACScheduler
        {
            get
            {
                if (m_InitiateMACScheduler == null)
                    m_InitiateMACScheduler = new InitiateMACScheduler(eNodeBRef);
                return m_InitiateMACScheduler;
            }
        }

        private ConfigureUECategory m_ConfigureUECategory;
        public ConfigureUECategory ConfigureUECategory
        {
            get
            {
                if (m_ConfigureUECategory == null)
                    m_ConfigureUECategory = new ConfigureUECategory(eNodeBRef);
                return m_ConfigureUECategory;
            }
        }

        private ConfigureMSG4Enable m_ConfigureMSG4Enable;
        public ConfigureMSG4Enable ConfigureMSG4Enable
        {
            get
            {
                if (m_ConfigureMSG4Enable == null)
                    m_ConfigureMSG4Enable = new ConfigureMSG4Enable(eNodeBRef);
                return m_ConfigureMSG4Enable;
            }
        }
    }

    /// <summary>
    /// The RRC steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class RRC
    {
        /// <summary>
        /// Builds the COM-visible ConfigureSIB1, whose field sets start empty and clean.
        /// </summary>
        private ConfigureSIB1 m_ConfigureSIB1;
        public ConfigureSIB1 ConfigureSIB1
        {
            get
            {
                if (m_ConfigureSIB1 == null)
                    m_ConfigureSIB1 = new ConfigureSIB1(eNodeBRef);
                return m_ConfigureSIB1;
            }
        }

        /// <summary>
        /// Typed as the base class. Field sets assigned here are sent by a Commit through either
        /// name.
        /// </summary>
        public SIB1 SIB1
        {
            get { return ConfigureSIB1; }
        }

        /// <summary>
        /// This step has no older name.
        /// </summary>
        private CustomizeRRCConnectionRequest m_CustomizeRRCConnectionRequest;
        public CustomizeRRCConnectionRequest CustomizeRRCConnectionRequest
        {
            get
            {
                if (m_CustomizeRRCConnectionRequest == null)
                    m_CustomizeRRCConnectionRequest = new CustomizeRRCConnectionRequest(eNodeBRef);
                return m_CustomizeRRCConnectionRequest;
            }
        }

        private ConfigureMIB m_ConfigureMIB;
        public ConfigureMIB ConfigureMIB
        {
            get
            {
                if (m_ConfigureMIB == null)
                    m_ConfigureMIB = new ConfigureMIB(eNodeBRef);
                return m_ConfigureMIB;
            }
        }

        private ConfigureSIB3 m_ConfigureSIB3;
        public ConfigureSIB3 ConfigureSIB3
        {
            get
            {
                if (m_ConfigureSIB3 == null)
                    m_ConfigureSIB3 = new ConfigureSIB3(eNodeBRef);
                return m_ConfigureSIB3;
            }
        }

        /// <summary>
        /// Same object as ConfigureSIB3.
        /// </summary>
        public SIB3 SIB3
        {
            get { return ConfigureSIB3; }
        }

        /// <summary>
        /// SIB4 and SIB5 have only their Configure names.
        /// </summary>
        private ConfigureSIB4 m_ConfigureSIB4;
        public ConfigureSIB4 ConfigureSIB4
        {
            get
            {
                if (m_ConfigureSIB4 == null)
                    m_ConfigureSIB4 = new ConfigureSIB4(eNodeBRef);
                return m_ConfigureSIB4;
            }
        }

        private ConfigureSIB5 m_ConfigureSIB5;
        public ConfigureSIB5 ConfigureSIB5
        {
            get
            {
                if (m_ConfigureSIB5 == null)
                    m_ConfigureSIB5 = new ConfigureSIB5(eNodeBRef);
                return m_ConfigureSIB5;
            }
        }

        private ConfigureSIB6 m_ConfigureSIB6;
        public ConfigureSIB6 ConfigureSIB6
        {
            get
            {
                if (m_ConfigureSIB6 == null)
                    m_ConfigureSIB6 = new ConfigureSIB6(eNodeBRef);
                return m_ConfigureSIB6;
            }
        }

        /// <summary>
        /// Same object as ConfigureSIB6.
        /// </summary>
        public SIB6 SIB6
        {
            get { return ConfigureSIB6; }
        }

        private ConfigureSIB7 m_ConfigureSIB7;
        public ConfigureSIB7 ConfigureSIB7
        {
            get
            {
                if (m_ConfigureSIB7 == null)
                    m_ConfigureSIB7 = new ConfigureSIB7(eNodeBRef);
                return m_ConfigureSIB7;
            }
        }

        /// <summary>
        /// Same object as ConfigureSIB7.
        /// </summary>
        public SIB7 SIB7
        {
            get { return ConfigureSIB7; }
        }

        private ConfigureSIB8 m_ConfigureSIB8;
        public ConfigureSIB8 ConfigureSIB8
        {
            get
            {
                if (m_ConfigureSIB8 == null)
                    m_ConfigureSIB8 = new ConfigureSIB8(eNodeBRef);
                return m_ConfigureSIB8;
            }
        }

        /// <summary>
        /// Same object as ConfigureSIB8.
        /// </summary>
        public SIB8 SIB8
        {
            get { return ConfigureSIB8; }
        }

        /// <summary>
        /// SIB16 and SI info have only their Configure names.
        /// </summary>
        private ConfigureSIB16 m_ConfigureSIB16;
        public ConfigureSIB16 ConfigureSIB16
        {
            get
            {
                if (m_ConfigureSIB16 == null)
                    m_ConfigureSIB16 = new ConfigureSIB16(eNodeBRef);
                return m_ConfigureSIB16;
            }
        }

        private ConfigureSIInfo m_ConfigureSIInfo;
        public ConfigureSIInfo ConfigureSIInfo
        {
            get
            {
                if (m_ConfigureSIInfo == null)
                    m_ConfigureSIInfo = new ConfigureSIInfo(eNodeBRef);
                return m_ConfigureSIInfo;
            }
        }

        private InitiateRRCConnectionRelease m_InitiateRRCConnectionRelease;
        public InitiateRRCConnectionRelease InitiateRRCConnectionRelease
        {
            get
            {
                if (m_InitiateRRCConnectionRelease == null)
                    m_InitiateRRCConnectionRelease = new InitiateRRCConnectionRelease(eNodeBRef);
                return m_InitiateRRCConnectionRelease;
            }
        }

        /// <summary>
        /// The older name differs in wording and type. ReleaseRRCConnection returns the
        /// InitiateRRCConnectionRelease object.
        /// </summary>
        public ReleaseRRCConnection ReleaseRRCConnection
        {
            get { return InitiateRRCConnectionRelease; }
        }

        private ConfigureRRCConnectionRejectConfiguration m_ConfigureRRCConnectionRejectConfiguration;
        public ConfigureRRCConnectionRejectConfiguration ConfigureRRCConnectionRejectConfiguration
        {
            get
            {
                if (m_ConfigureRRCConnectionRejectConfiguration == null)
                    m_ConfigureRRCConnectionRejectConfiguration = new ConfigureRRCConnectionRejectConfiguration(eNodeBRef);
                return m_ConfigureRRCConnectionRejectConfiguration;
            }
        }

        /// <summary>
        /// The Customize name returns the ConfigureRRCConnectionRejectConfiguration object, and
        /// both share one state.
        /// </summary>
        public CustomizeRRCConnectionRejectConfiguration CustomizeRRCConnectionRejectConfiguration
        {
            get { return ConfigureRRCConnectionRejectConfiguration; }
        }

        /// <summary>
        /// Each eNodeB's RRC holds its own instance of this step.
        /// </summary>
        private ConfigureRRCConnReestablishReqResponsePerENodeB m_ConfigureRRCConnReestablishReqResponsePerENodeB;
        public ConfigureRRCConnReestablishReqResponsePerENodeB ConfigureRRCConnReestablishReqResponsePerENodeB
        {
            get
            {
                if (m_ConfigureRRCConnReestablishReqResponsePerENodeB == null)
                    m_ConfigureRRCConnReestablishReqResponsePerENodeB = new ConfigureRRCConnReestablishReqResponsePerENodeB(eNodeBRef);
                return m_ConfigureRRCConnReestablishReqResponsePerENodeB;
            }
        }

        private ConfigureRRCConnectionRecfgBinding m_ConfigureRRCConnectionRecfgBinding;
        public ConfigureRRCConnectionRecfgBinding ConfigureRRCConnectionRecfgBinding
        {
            get
            {
                if (m_ConfigureRRCConnectionRecfgBinding == null)
                    m_ConfigureRRCConnectionRecfgBinding = new ConfigureRRCConnectionRecfgBinding(eNodeBRef);
                return m_ConfigureRRCConnectionRecfgBinding;
            }
        }

        private ConfigureRadioBearerInfoIncl m_ConfigureRadioBearerInfoIncl;
        public ConfigureRadioBearerInfoIncl ConfigureRadioBearerInfoIncl
        {
            get
            {
                if (m_ConfigureRadioBearerInfoIncl == null)
                    m_ConfigureRadioBearerInfoIncl = new ConfigureRadioBearerInfoIncl(eNodeBRef);
                return m_ConfigureRadioBearerInfoIncl;
            }
        }

        private ConfigureRachConfigDedicatedInHandover m_ConfigureRachConfigDedicatedInHandover;
        public ConfigureRachConfigDedicatedInHandover ConfigureRachConfigDedicatedInHandover
        {
            get
            {
                if (m_ConfigureRachConfigDedicatedInHandover == null)
                    m_ConfigureRachConfigDedicatedInHandover = new ConfigureRachConfigDedicatedInHandover(eNodeBRef);
                return m_ConfigureRachConfigDedicatedInHandover;
            }
        }

        private ConfigureMeasurement m_ConfigureMeasurement;
        public ConfigureMeasurement ConfigureMeasurement
        {
            get
            {
                if (m_ConfigureMeasurement == null)
                    m_ConfigureMeasurement = new ConfigureMeasurement(eNodeBRef);
                return m_ConfigureMeasurement;
            }
        }

        /// <summary>
        /// The send step and the following get step are separate objects with separate state.
        /// </summary>
        private InitiateSendDLNASGenericTransportMessage m_InitiateSendDLNASGenericTransportMessage;
        public InitiateSendDLNASGenericTransportMessage InitiateSendDLNASGenericTransportMessage
        {
            get
            {
                if (m_InitiateSendDLNASGenericTransportMessage == null)
                    m_InitiateSendDLNASGenericTransportMessage = new InitiateSendDLNASGenericTransportMessage(eNodeBRef);
                return m_InitiateSendDLNASGenericTransportMessage;
            }
        }

        private GetULNASGenericTransportMessageDetails m_GetULNASGenericTransportMessageDetails;
        public GetULNASGenericTransportMessageDetails GetULNASGenericTransportMessageDetails
        {
            get
            {
                if (m_GetULNASGenericTransportMessageDetails == null)
                    m_GetULNASGenericTransportMessageDetails = new GetULNASGenericTransportMessageDetails(eNodeBRef);
                return m_GetULNASGenericTransportMessageDetails;
            }
        }
    }

    /// <summary>
    /// The RLC steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class RLC
    {
        /// <summary>
        /// Sets up the given dedicated radio bearer on this eNodeB.
        /// </summary>
        internal DLSResultEnum ConfigureDRB(DedicatedRB.DRBEnum DRBNumber)
        {
            // The trace comes before the validation check, so validation runs still record the
            // call.
            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].ConfigureDRB", DRBNumber);
            // In validation mode nothing reaches the instrument and success is returned.
            if (eNodeBRef.LTERef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return DLSResultEnum.DLS_SUCCESS;
            eAirAccess.API.eAirAccessAPI eAADev = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            // DRBNumber is sent as its integer value, so the numbering of DRBEnum is what the
            // instrument receives. Exceptions here are not wrapped in DLSException as they are in
            // a Commit.
            eAADev.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureDRB((int)DRBNumber);
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Built with this RLC, not with the eNodeB.
        /// </summary>
        private ConfigureDedicatedRadioBearers m_ConfigureDedicatedRadioBearers;
        public ConfigureDedicatedRadioBearers ConfigureDedicatedRadioBearers
        {
            get
            {
                if (m_ConfigureDedicatedRadioBearers == null)
                    m_ConfigureDedicatedRadioBearers = new ConfigureDedicatedRadioBearers(this);
                return m_ConfigureDedicatedRadioBearers;
            }
        }

        /// <summary>
        /// Same object as ConfigureDedicatedRadioBearers.
        /// </summary>
        public DedicatedRB DedicatedRB
        {
            get { return ConfigureDedicatedRadioBearers; }
        }
    }

    /// <summary>
    /// The whole-eNodeB steps, each built on first use. An older name of a step returns the same
    /// object as its current name.
    /// </summary>
    public partial class eNodeB
    {
        /// <summary>
        /// The property name ends in a lower-case "log" while the type is ConfigureCQILog. There is
        /// only the one object.
        /// </summary>
        private ConfigureCQILog m_ConfigureCQIlog;
        public ConfigureCQILog ConfigureCQIlog
        {
            get
            {
                if (m_ConfigureCQIlog == null)
                    m_ConfigureCQIlog = new ConfigureCQILog(this);
                return m_ConfigureCQIlog;
            }
        }

        private ConfigureL3LogCtrl m_ConfigureL3LogCtrl;
        public ConfigureL3LogCtrl ConfigureL3LogCtrl
        {
            get
            {
                if (m_ConfigureL3LogCtrl == null)
                    m_ConfigureL3LogCtrl = new ConfigureL3LogCtrl(this);
                return m_ConfigureL3LogCtrl;
            }
        }

        /// <summary>
        /// The property name is plural and the type singular. There is only one object.
        /// </summary>
        private ConfigureTotalNumOfSoftChannelBit m_ConfigureTotalNumOfSoftChannelBits;
        public ConfigureTotalNumOfSoftChannelBit ConfigureTotalNumOfSoftChannelBits
        {
            get
            {
                if (m_ConfigureTotalNumOfSoftChannelBits == null)
                    m_ConfigureTotalNumOfSoftChannelBits = new ConfigureTotalNumOfSoftChannelBit(this);
                return m_ConfigureTotalNumOfSoftChannelBits;
            }
        }

        /// <summary>
        /// The property spells "Ho" where the type spells "HO".
        /// </summary>
        private ConfigureWaitUlNasDuringHOReestablish m_ConfigureWaitUlNasDuringHoReestablish;
        public ConfigureWaitUlNasDuringHOReestablish ConfigureWaitUlNasDuringHoReestablish
        {
            get
            {
                if (m_ConfigureWaitUlNasDuringHoReestablish == null)
                    m_ConfigureWaitUlNasDuringHoReestablish = new ConfigureWaitUlNasDuringHOReestablish(this);
                return m_ConfigureWaitUlNasDuringHoReestablish;
            }
        }

        /// <summary>
        /// This is a different object from ConfigureWaitUlNasDuringHoReestablish, so setting one
        /// does not change the other.
        /// </summary>
        private EnabledWaitUlNasDuringHOReestablish m_EnabledWaitUlNasDuringHOReestablish;
        public EnabledWaitUlNasDuringHOReestablish EnabledWaitUlNasDuringHOReestablish
        {
            get
            {
                if (m_EnabledWaitUlNasDuringHOReestablish == null)
                    m_EnabledWaitUlNasDuringHOReestablish = new EnabledWaitUlNasDuringHOReestablish(this);
                return m_EnabledWaitUlNasDuringHOReestablish;
            }
        }

        private EnableLayer3SendRLCRecfg m_EnableLayer3SendRLCRecfg;
        public EnableLayer3SendRLCRecfg EnableLayer3SendRLCRecfg
        {
            get
            {
                if (m_EnableLayer3SendRLCRecfg == null)
                    m_EnableLayer3SendRLCRecfg = new EnableLayer3SendRLCRecfg(this);
                return m_EnableLayer3SendRLCRecfg;
            }
        }

        /// <summary>
        /// These eNodeB-level steps are built with this eNodeB.
        /// </summary>
        private LogMACThroughput m_LogMACThroughput;
        public LogMACThroughput LogMACThroughput
        {
            get
            {
                if (m_LogMACThroughput == null)
                    m_LogMACThroughput = new LogMACThroughput(this);
                return m_LogMACThroughput;
            }
        }

        private ConfigureDedicatedSRSParameters m_ConfigureDedicatedSRSParameters;
        public ConfigureDedicatedSRSParameters ConfigureDedicatedSRSParameters
        {
            get
            {
                if (m_ConfigureDedicatedSRSParameters == null)
                    m_ConfigureDedicatedSRSParameters = new ConfigureDedicatedSRSParameters(this);
                return m_ConfigureDedicatedSRSParameters;
            }
        }

        private ConfigurePHR m_ConfigurePHR;
        public ConfigurePHR ConfigurePHR
        {
            get
            {
                if (m_ConfigurePHR == null)
                    m_ConfigurePHR = new ConfigurePHR(this);
                return m_ConfigurePHR;
            }
        }

        /// <summary>
        /// This get step is a separate object from ConfigurePHR and keeps its own state.
        /// </summary>
        private GetPHRDetails m_GetPHRDetails;
        public GetPHRDetails GetPHRDetails
        {
            get
            {
                if (m_GetPHRDetails == null)
                    m_GetPHRDetails = new GetPHRDetails(this);
                return m_GetPHRDetails;
            }
        }

        private ConfigureTimingAdvance m_ConfigureTimingAdvance;
        public ConfigureTimingAdvance ConfigureTimingAdvance
        {
            get
            {
                if (m_ConfigureTimingAdvance == null)
                    m_ConfigureTimingAdvance = new ConfigureTimingAdvance(this);
                return m_ConfigureTimingAdvance;
            }
        }

        private InitiatePeriodicCQIReporting m_InitiatePeriodicCQIReporting;
        public InitiatePeriodicCQIReporting InitiatePeriodicCQIReporting
        {
            get
            {
                if (m_InitiatePeriodicCQIReporting == null)
                    m_InitiatePeriodicCQIReporting = new InitiatePeriodicCQIReporting(this);
                return m_InitiatePeriodicCQIReporting;
            }
        }

        /// <summary>
        /// The aperiodic request is a separate object from the periodic reporting step.
        /// </summary>
        private InitiateAperiodicCQIReportRequest m_InitiateAperiodicCQIReportRequest;
        public InitiateAperiodicCQIReportRequest InitiateAperiodicCQIReportRequest
        {
            get
            {
                if (m_InitiateAperiodicCQIReportRequest == null)
                    m_InitiateAperiodicCQIReportRequest = new InitiateAperiodicCQIReportRequest(this);
                return m_InitiateAperiodicCQIReportRequest;
            }
        }

        private ConfigureTDDFDDMode m_ConfigureTDDFDDMode;
        public ConfigureTDDFDDMode ConfigureTDDFDDMode
        {
            get
            {
                if (m_ConfigureTDDFDDMode == null)
                    m_ConfigureTDDFDDMode = new ConfigureTDDFDDMode(this);
                return m_ConfigureTDDFDDMode;
            }
        }

        /// <summary>
        /// The feedback mode step is a separate object from ConfigureTDDFDDMode.
        /// </summary>
        private ConfigureTDDFeedBackMode m_ConfigureTDDFeedBackMode;
        public ConfigureTDDFeedBackMode ConfigureTDDFeedBackMode
        {
            get
            {
                if (m_ConfigureTDDFeedBackMode == null)
                    m_ConfigureTDDFeedBackMode = new ConfigureTDDFeedBackMode(this);
                return m_ConfigureTDDFeedBackMode;
            }
        }
    }
}
