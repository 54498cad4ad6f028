using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
    /// <summary>
    /// One EV-DO sector of an eAN (DLSMain.SS.C2K.eAN[i].DOSector[j]): its PHY and LAYER3 steps.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class DOSector : BaseConfigurationStep
    {
        [NonSerialized()]
        internal eAN eANRef;

        /// <summary>
        /// Zero-based; the instrument collections are one-based, so calls and traces add 1.
        /// </summary>
        private int m_DOSectorIndex;
        public int DOSectorIndex { get { return m_DOSectorIndex; } }

        private PHY m_PHY;
        [Element(1)]
        public PHY PHY { get { return m_PHY; } }

        private LAYER3 m_LAYER3;
        [Element(2)]
        public LAYER3 LAYER3 { get { return m_LAYER3; } }

        /// <summary>
        /// PHY and LAYER3 get this sector, and their steps are built with it too, so every leaf
        /// step reaches the eAN and the sector index directly.
        /// </summary>
        public DOSector(eAN instance, int DOSectorIndex)
        {
            eANRef = instance;
            m_DOSectorIndex = DOSectorIndex;
            m_PHY = new PHY(this);
            m_LAYER3 = new LAYER3(this);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// The sector's physical layer: enable, RF parameters, sector identity, power level.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class PHY : BaseConfigurationStep
    {
        [NonSerialized()]
        private DOSector DOSectorRef;
        private ConfigureEnableSector m_EnableSector;
        private ConfigureRFParameters m_RFParameters;
        private SectorIdentity m_SectorIdentity;
        private ConfigurePowerLevel m_PowerLevel;

        /// <summary>
        /// Each step appears under two names that return the same object, so a value set through
        /// one is seen through the other.
        /// </summary>
        public EnableSector EnableSector { get { return m_EnableSector; } }
        public ConfigureEnableSector ConfigureEnableSector { get { return m_EnableSector; } }
        public RFParameters RFParameters { get { return m_RFParameters; } }
        public ConfigureRFParameters ConfigureRFParameters { get { return m_RFParameters; } }
        public SectorIdentity SectorIdentity { get { return m_SectorIdentity; } }
        public ConfigurePowerLevel ConfigurePowerLevel { get { return m_PowerLevel; } }

        public PHY(DOSector instance)
        {
            DOSectorRef = instance;
            m_EnableSector = new ConfigureEnableSector(instance);
            m_RFParameters = new ConfigureRFParameters(instance);
            m_SectorIdentity = new SectorIdentity(instance);
            m_PowerLevel = new ConfigurePowerLevel(instance);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// The sector's overhead messages: sector parameters, QuickConfig, other-RAT neighbour list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class LAYER3 : BaseConfigurationStep
    {
        [NonSerialized()]
        private DOSector DOSectorRef;
        private ConfigureSectorParameters m_SectorParameters;
        private ConfigureQuickConfigMessage m_QuickConfigMessage;
        private ConfigureOtherRATNeighborListMessage m_OtherRATNeighborListMessage;

        /// <summary>
        /// As in PHY, each pair of names shares one step object.
        /// </summary>
        public SectorParameters SectorParameters { get { return m_SectorParameters; } }
        public ConfigureSectorParameters ConfigureSectorParameters { get { return m_SectorParameters; } }
        public QuickConfigMessage QuickConfigMessage { get { return m_QuickConfigMessage; } }
        public ConfigureQuickConfigMessage ConfigureQuickConfigMessage { get { return m_QuickConfigMessage; } }
        public OtherRATNeighborListMessage OtherRATNeighborListMessage { get { return m_OtherRATNeighborListMessage; } }
        public ConfigureOtherRATNeighborListMessage ConfigureOtherRATNeighborListMessage { get { return m_OtherRATNeighborListMessage; } }

        public LAYER3(DOSector instance)
        {
            DOSectorRef = instance;
            m_SectorParameters = new ConfigureSectorParameters(instance);
            m_QuickConfigMessage = new ConfigureQuickConfigMessage(instance);
            m_OtherRATNeighborListMessage = new ConfigureOtherRATNeighborListMessage(instance);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// The sector ID the sector broadcasts.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class SectorIdentity : BaseConfigurationStep
    {
        [NonSerialized()]
        private DOSector DOSectorRef;
        private string m_SectorID;
        private bool m_SectorID_IsDirty;
        /// <summary>
        /// Any set marks the ID dirty, even to its current value, and Commit then writes it.
        /// </summary>
        public string SectorID { get { return m_SectorID; } set { m_SectorID = value; m_SectorID_IsDirty = true; } }

        public SectorIdentity(DOSector instance)
        {
            DOSectorRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Empty and not dirty, so Commit sends nothing until SectorID is set.
            m_SectorID = "";
            m_SectorID_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            // In validation mode the flag stays set, so the value is sent on the first Commit
            // outside it.
            if (m_SectorID_IsDirty && DOSectorRef.eANRef.C2KRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // The trace and the DOSector lookup below both use one-based numbers: sector index
                // 0 is DOSector[1].
                DLSMain.InstrumentAPITrace("Set::CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].SectorID", m_SectorID);
                ((IAADOSector)DOSectorRef.eANRef.GetAN().DOSector[DOSectorRef.DOSectorIndex + 1]).SectorID = m_SectorID;
                m_SectorID_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
