using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GMMResponse = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.NAS.GMMCustomizeRequestResponseEnum;
using GMMCause = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.NAS.GMMCustomizeRejectCauseEnum;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// The NAS steps of one GSM cell (DLSMain.SS.UMTS.GSM.Cell[i].NAS), written from DLSUtilities:
    /// the cell's mobility management and LAU request steps, and the answers to the UE's GPRS attach
    /// and PDP context activation requests.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NAS : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell BTSRef;

        private ConfigureAttachRequest m_ConfigureAttachRequest;
        private ConfigurePDPContextActRequest m_ConfigurePDPContextActRequest;

        public NAS(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Both steps get the cell, not this node, so their Commit reaches the instrument
            // through the cell's GSMRef and BTSIndex.
            m_ConfigureAttachRequest = new ConfigureAttachRequest(BTSRef);
            m_ConfigurePDPContextActRequest = new ConfigurePDPContextActRequest(BTSRef);
        }

        /// <summary>
        /// These return the cell's own steps, so the same objects are reachable both from the cell
        /// and from its NAS node.
        /// </summary>
        public MobilityManagement MobilityMgmt { get { return BTSRef.MobilityManagement; } }
        public CustomizeLAURequest CustomizeLAURequest { get { return BTSRef.CustomizeLAURequest; } }

        public ConfigureAttachRequest ConfigureAttachRequest { get { return m_ConfigureAttachRequest; } }
        public CustomizeAttachRequest CustomizeAttachRequest { get { return m_ConfigureAttachRequest; } }

        public ConfigurePDPContextActRequest ConfigurePDPContextActRequest { get { return m_ConfigurePDPContextActRequest; } }
        public CustomizePDPContextActRequest CustomizePDPContextActRequest { get { return m_ConfigurePDPContextActRequest; } }
    }

    /// <summary>
    /// How the BTS answers a GMM or SM request of the UE: accept, ignore, or reject with a GMM
    /// cause, sent as the BTS's adversarial mode parameters like CustomizeLAURequest (service type
    /// NAS.U.SPC, service flag, request mode, customization, cause).
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CustomizeGMMRequest : BaseConfigurationStep
    {
        /// <summary>
        /// Fixed per subclass at construction. Only the customization and the cause can change
        /// afterwards.
        /// </summary>
        private readonly byte m_ServiceFlag;
        private readonly byte m_RequestMode;
        private GMMResponse m_Customization;
        private GMMCause m_RejectCause;
        /// <summary>
        /// One flag covers both Customization and Cause, so changing either one resends all five
        /// bytes.
        /// </summary>
        private bool m_Customization_IsDirty;

        [NonSerialized]
        internal Cell BTSRef = null;

        protected CustomizeGMMRequest(Cell instance, byte serviceFlag, byte requestMode)
        {
            BTSRef = instance;
            m_ServiceFlag = serviceFlag;
            m_RequestMode = requestMode;
            InitializeVars();
        }

        public GMMResponse Customization
        {
            get { return m_Customization; }
            set
            {
                m_Customization = value;
                m_Customization_IsDirty = true;
            }
        }

        public GMMCause Cause
        {
            get { return m_RejectCause; }
            set
            {
                m_RejectCause = value;
                m_Customization_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            m_Customization = GMMResponse.RSP_ACCEPT;
            m_RejectCause = GMMCause.CONGESTION;
            // Starting dirty makes the first Commit send the defaults (accept, cause CONGESTION)
            // even if nothing was set.
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Customization_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper aahsObj = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.IGERANNEBSC bsc = (AirAccessHSLib.GERANNEBSC)aahsObj.GERANNEBSC;
                // The bytes go in the order service type, service flag, request mode,
                // customization, cause. Each enum is narrowed to a single byte.
                byte[] numbers = new byte[] { 0x02, m_ServiceFlag, m_RequestMode, (byte)m_Customization, (byte)m_RejectCause };
                // With no change since the last send, Commit makes no instrument call and still
                // returns success.
                if (m_Customization_IsDirty)
                {
                    // The trace is written before the call, so it also records attempts that then
                    // throw.
                    DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1).ToString() + "].SetAdversarialModeParams",
                        numbers[0], numbers[1], numbers[2], numbers[3], numbers[4]);
                    bsc.BTS[BTSRef.BTSIndex + 1].SetAdversarialModeParams(numbers);
                    // Cleared only after the instrument call returns. If the call throws, the flag
                    // stays set and the next Commit resends.
                    m_Customization_IsDirty = false;
                }
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The message names the concrete step, e.g. UMTS.GSM.Cell.ConfigureAttachRequest.
                throw new DLSError("Error occurred during UMTS.GSM.Cell." + GetType().Name, e);
            }
            return retVal;
        }

        public DLSResultEnum Commit(GMMResponse Customization, GMMCause Cause)
        {
            // Goes through the setters, so the values are sent even when they equal the last ones.
            this.Customization = Customization;
            this.Cause = Cause;
            return Commit();
        }
    }

    /// <summary>The answer to the UE's GPRS attach request (GMM, request mode 1).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizeAttachRequest : CustomizeGMMRequest
    {
        public CustomizeAttachRequest(Cell instance) : base(instance, 0x03, 0x01) { }
    }

    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigureAttachRequest : CustomizeAttachRequest
    {
        public ConfigureAttachRequest(Cell instance) : base(instance) { BTSRef = instance; }
    }

    /// <summary>The answer to the UE's PDP context activation request (SM, request mode 0).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizePDPContextActRequest : CustomizeGMMRequest
    {
        public CustomizePDPContextActRequest(Cell instance) : base(instance, 0x04, 0x00) { }
    }

    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigurePDPContextActRequest : CustomizePDPContextActRequest
    {
        public ConfigurePDPContextActRequest(Cell instance) : base(instance) { BTSRef = instance; }
    }
}
