using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// How the cell answers one NAS request of the UE: accept, ignore, or reject with a cause. Sent
    /// as the cell's adversarial mode parameters, the five bytes CustomizeAuthResponse and
    /// CustomizeAuthCipheringResponse send: service type NAS.U.SPC, service flag, request mode,
    /// customization, cause. Written from the NAS node that makes the steps below.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public abstract class CustomizeNASRequest : BaseConfigurationStep
    {
        private readonly byte m_ServiceFlag;
        private readonly byte m_RequestMode;
        private readonly string m_StepName;
        protected byte m_Customization;
        protected byte m_RejectCause;
        protected bool m_Customization_IsDirty;

        [NonSerialized]
        internal Cell CellRef = null;

        /// <summary>
        /// The service flag and request mode are fixed per subclass and never change afterwards.
        /// InitializeVars runs here, before any subclass constructor body.
        /// </summary>
        protected CustomizeNASRequest(Cell instance, byte serviceFlag, byte requestMode, string stepName)
        {
            CellRef = instance;
            m_ServiceFlag = serviceFlag;
            m_RequestMode = requestMode;
            m_StepName = stepName;
            InitializeVars();
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Customization_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // The indexes are read outside the try, so a failure here is not wrapped in a
            // DLSError.
            int index = CellRef.GetAACellIndex();
            int nodeB_index = CellRef.GetAANodeBIndex();
            try
            {
                AAHSWrapper AAHS = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI RNC = (AirAccessHSRNCAPI)AAHS.RNC;
                // Byte order is fixed: the service type, then service flag, request mode,
                // customization and cause. For example, CustomizeRAURequest at its defaults sends
                // {0x02, 0x03, 0x01, RSP_ACCEPT, CONGESTION}.
                byte[] argGIs = new byte[] { 0x02, m_ServiceFlag, m_RequestMode, m_Customization, m_RejectCause };
                // The array is built on every Commit but sent only when a setting changed.
                if (m_Customization_IsDirty)
                {
                    DLSMain.InstrumentAPITrace(string.Format("AAHS.CN.RNC[1].NodeB[{0}].Cell[{1}].SetAdversarialModeParams", nodeB_index, index),
                        argGIs[0], argGIs[1], argGIs[2], argGIs[3], argGIs[4]);
                    RNC.NodeB[nodeB_index].Cell[index].SetAdversarialModeParams(argGIs);
                    // The flag is cleared only after the RNC call returns, so a failed send is
                    // retried on the next Commit.
                    m_Customization_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The inner exception is kept whole, unlike the rate steps that append only its
                // message.
                throw new DLSError("Error occurred during UMTS.Cell." + m_StepName, e);
            }
            return result;
        }
    }

    /// <summary>A GMM or SM request, answered with the GMM customization and reject causes.</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public abstract class CustomizeGMMRequest : CustomizeNASRequest
    {
        protected CustomizeGMMRequest(Cell instance, byte serviceFlag, byte requestMode, string stepName)
            : base(instance, serviceFlag, requestMode, stepName) { }

        public NAS.GMMCustomizeRequestResponseEnum Customization
        {
            get { return (NAS.GMMCustomizeRequestResponseEnum)m_Customization; }
            set
            {
                m_Customization = (byte)value;
                m_Customization_IsDirty = true;
            }
        }

        public NAS.GMMCustomizeRejectCauseEnum Cause
        {
            get { return (NAS.GMMCustomizeRejectCauseEnum)m_RejectCause; }
            set
            {
                m_RejectCause = (byte)value;
                m_Customization_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            // Defaults are accept with cause CONGESTION. The cause byte is sent even while the
            // answer is accept.
            m_Customization = (byte)NAS.GMMCustomizeRequestResponseEnum.RSP_ACCEPT;
            m_RejectCause = (byte)NAS.GMMCustomizeRejectCauseEnum.CONGESTION;
            // Starting dirty makes the first Commit send the defaults.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Both setters mark the step dirty, so this overload always sends.
        /// </summary>
        public DLSResultEnum Commit(NAS.GMMCustomizeRequestResponseEnum Customization, NAS.GMMCustomizeRejectCauseEnum Cause)
        {
            this.Customization = Customization;
            this.Cause = Cause;
            return Commit();
        }
    }

    /// <summary>The answer to the UE's GPRS attach request (GMM, request mode 0).</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CustomizeAttachRequest : CustomizeGMMRequest
    {
        /// <summary>
        /// Attach and RAU share service flag 0x03; only the request mode tells them apart.
        /// </summary>
        public CustomizeAttachRequest(Cell instance) : base(instance, 0x03, 0x00, "CustomizeAttachRequest") { }
    }

    /// <summary>The answer to the UE's routing area update request (GMM, request mode 1).</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CustomizeRAURequest : CustomizeGMMRequest
    {
        public CustomizeRAURequest(Cell instance) : base(instance, 0x03, 0x01, "CustomizeRAURequest") { }
    }

    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigureRAURequest : CustomizeRAURequest
    {
        /// <summary>
        /// The base constructor already set CellRef; this repeats it.
        /// </summary>
        public ConfigureRAURequest(Cell instance) : base(instance) { CellRef = instance; }
    }

    /// <summary>The answer to the UE's PDP context activation request (SM, request mode 0).</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CustomizePDPContextActRequest : CustomizeGMMRequest
    {
        /// <summary>
        /// SM uses service flag 0x04 but takes the GMM customization and cause enums.
        /// </summary>
        public CustomizePDPContextActRequest(Cell instance) : base(instance, 0x04, 0x00, "CustomizePDPContextActRequest") { }
    }

    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigurePDPContextActRequest : CustomizePDPContextActRequest
    {
        public ConfigurePDPContextActRequest(Cell instance) : base(instance) { CellRef = instance; }
    }

    /// <summary>The answer to the UE's location updating request (MM, request mode 0), with the MM
    /// customization and causes of CustomizeAuthResponse.</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CustomizeLAURequest : CustomizeNASRequest
    {
        /// <summary>
        /// MM uses service flag 0x02 with request mode 0.
        /// </summary>
        public CustomizeLAURequest(Cell instance) : base(instance, 0x02, 0x00, "CustomizeLAURequest") { }

        public CustomizeAuthResponse.MMCustomizeRequestEnum Customization
        {
            get { return (CustomizeAuthResponse.MMCustomizeRequestEnum)m_Customization; }
            set
            {
                m_Customization = (byte)value;
                m_Customization_IsDirty = true;
            }
        }

        public CustomizeAuthResponse.MMRejectCauseEnum Cause
        {
            get { return (CustomizeAuthResponse.MMRejectCauseEnum)m_RejectCause; }
            set
            {
                m_RejectCause = (byte)value;
                m_Customization_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            m_Customization = (byte)CustomizeAuthResponse.MMCustomizeRequestEnum.RSP_ACCEPT;
            // Defaults are accept with cause IMSI unknown in HLR; both bytes are sent at first
            // Commit.
            m_RejectCause = (byte)CustomizeAuthResponse.MMRejectCauseEnum.MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_HLR;
            SetDirtyBits(true);
        }

        public DLSResultEnum Commit(CustomizeAuthResponse.MMCustomizeRequestEnum Customization, CustomizeAuthResponse.MMRejectCauseEnum RejectCause)
        {
            this.Customization = Customization;
            this.Cause = RejectCause;
            return Commit();
        }
    }

    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigureLAURequest : CustomizeLAURequest
    {
        public ConfigureLAURequest(Cell instance) : base(instance) { CellRef = instance; }
    }
}
