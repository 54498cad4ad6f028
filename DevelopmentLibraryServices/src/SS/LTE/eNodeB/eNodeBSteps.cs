using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configuration step that writes the PDSCH power offsets pA and pB (dB) of one eNodeB; the
    /// channel emulator's play state reads them to turn a cell power into a channel power.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PhysicalChannelPower : BaseConfigurationStep
    {
        [NonSerialized]
        internal PHY PHYRef = null;

        private double m_pA;
        private double m_pB;
        private bool m_Power_IsDirty;

        public double pA
        {
            get { return m_pA; }
            set { m_pA = value; m_Power_IsDirty = true; }
        }

        public double pB
        {
            get { return m_pB; }
            set { m_pB = value; m_Power_IsDirty = true; }
        }

        public PhysicalChannelPower(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_pA = 0;
            m_pB = 0;
            m_Power_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            try
            {
                if (m_Power_IsDirty)
                {
                    eAirAccess.API.eAirAccessAPI eAADev = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex + "].pA/pB", m_pA, m_pB);
                    eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].pA = m_pA;
                    eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].pB = m_pB;
                    m_Power_IsDirty = false;
                }
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ExceptionInfo)
            {
                throw new DLSException(ExceptionInfo);
            }
        }
    }

    /// <summary>
    /// The COM-visible, browsable form of PhysicalChannelPower.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigurePhysicalChannelPower : PhysicalChannelPower
    {
        public ConfigurePhysicalChannelPower(PHY instance)
            : base(instance)
        {
        }
    }

    /// <summary>
    /// The UE-specific search space step of the PHY group; it holds no settings of its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureUESpecificSearchSpace : BaseConfigurationStep
    {
        [NonSerialized]
        internal PHY PHYRef;

        public ConfigureUESpecificSearchSpace(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The RRC connection request customisation of the RRC group; it holds no settings of its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeRRCConnectionRequest : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public CustomizeRRCConnectionRequest(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }
}
