using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The physical layer steps that also reach the protocol tester through the B-series platform.
    /// </summary>
    public partial class PHY
    {
        /// <summary>
        /// Built with this PHY on first read. Later reads return the same object.
        /// </summary>
        private ConfigureCellIdentity m_ConfigureCellIdentity;
        public ConfigureCellIdentity ConfigureCellIdentity
        {
            get
            {
                if (m_ConfigureCellIdentity == null)
                    m_ConfigureCellIdentity = new ConfigureCellIdentity(this);
                return m_ConfigureCellIdentity;
            }
        }

        /// <summary>
        /// Older name, returning the same object as ConfigureCellIdentity.
        /// </summary>
        public CellIdentity CellIdentity
        {
            get { return ConfigureCellIdentity; }
        }

        /// <summary>
        /// This step has no alias and is read only through this name.
        /// </summary>
        private GetFrameNumbers m_GetFrameNumbers;
        public GetFrameNumbers GetFrameNumbers
        {
            get
            {
                if (m_GetFrameNumbers == null)
                    m_GetFrameNumbers = new GetFrameNumbers(this);
                return m_GetFrameNumbers;
            }
        }
    }

    /// <summary>
    /// The MAC steps that also reach the protocol tester through the B-series platform.
    /// </summary>
    public partial class MAC
    {
        /// <summary>
        /// These MAC steps are built with the owning eNodeB, not with this MAC. Each is kept for
        /// the life of this MAC.
        /// </summary>
        private ConfigureULStaticGrant m_ConfigureULStaticGrant;
        public ConfigureULStaticGrant ConfigureULStaticGrant
        {
            get
            {
                if (m_ConfigureULStaticGrant == null)
                    m_ConfigureULStaticGrant = new ConfigureULStaticGrant(eNodeBRef);
                return m_ConfigureULStaticGrant;
            }
        }

        private ConfigureDLDynamicAllSubframe m_ConfigureDLDynamicAllSubframe;
        public ConfigureDLDynamicAllSubframe ConfigureDLDynamicAllSubframe
        {
            get
            {
                if (m_ConfigureDLDynamicAllSubframe == null)
                    m_ConfigureDLDynamicAllSubframe = new ConfigureDLDynamicAllSubframe(eNodeBRef);
                return m_ConfigureDLDynamicAllSubframe;
            }
        }

        private ConfigureConnectedModeDRXParameters m_ConfigureConnectedModeDRXParameters;
        public ConfigureConnectedModeDRXParameters ConfigureConnectedModeDRXParameters
        {
            get
            {
                if (m_ConfigureConnectedModeDRXParameters == null)
                    m_ConfigureConnectedModeDRXParameters = new ConfigureConnectedModeDRXParameters(eNodeBRef);
                return m_ConfigureConnectedModeDRXParameters;
            }
        }

        private ConfigureTTIBundling m_ConfigureTTIBundling;
        public ConfigureTTIBundling ConfigureTTIBundling
        {
            get
            {
                if (m_ConfigureTTIBundling == null)
                    m_ConfigureTTIBundling = new ConfigureTTIBundling(eNodeBRef);
                return m_ConfigureTTIBundling;
            }
        }
    }

    /// <summary>
    /// The RRC steps that also reach the protocol tester through the B-series platform.
    /// </summary>
    public partial class RRC
    {
        /// <summary>
        /// These RRC steps are built with the owning eNodeB. Each is created once and reused.
        /// </summary>
        private GetRachPreambleDetails m_GetRachPreambleDetails;
        public GetRachPreambleDetails GetRachPreambleDetails
        {
            get
            {
                if (m_GetRachPreambleDetails == null)
                    m_GetRachPreambleDetails = new GetRachPreambleDetails(eNodeBRef);
                return m_GetRachPreambleDetails;
            }
        }

        private ConfigureSIB2 m_ConfigureSIB2;
        public ConfigureSIB2 ConfigureSIB2
        {
            get
            {
                if (m_ConfigureSIB2 == null)
                    m_ConfigureSIB2 = new ConfigureSIB2(eNodeBRef);
                return m_ConfigureSIB2;
            }
        }

        private ConfigureIdentifiers m_ConfigureIdentifiers;
        public ConfigureIdentifiers ConfigureIdentifiers
        {
            get
            {
                if (m_ConfigureIdentifiers == null)
                    m_ConfigureIdentifiers = new ConfigureIdentifiers(eNodeBRef);
                return m_ConfigureIdentifiers;
            }
        }

        /// <summary>
        /// Same object as ConfigureIdentifiers, typed as its base class.
        /// </summary>
        public Identifiers Identifiers
        {
            get { return ConfigureIdentifiers; }
        }

        /// <summary>
        /// This step has only its plain name, with no Configure form.
        /// </summary>
        private ASSecurity m_ASSecurity;
        public ASSecurity ASSecurity
        {
            get
            {
                if (m_ASSecurity == null)
                    m_ASSecurity = new ASSecurity(eNodeBRef);
                return m_ASSecurity;
            }
        }

        private ConfigureRACHRspEnabled m_ConfigureRACHRspEnabled;
        public ConfigureRACHRspEnabled ConfigureRACHRspEnabled
        {
            get
            {
                if (m_ConfigureRACHRspEnabled == null)
                    m_ConfigureRACHRspEnabled = new ConfigureRACHRspEnabled(eNodeBRef);
                return m_ConfigureRACHRspEnabled;
            }
        }

        /// <summary>
        /// This name differs from ConfigureRACHRspEnabled only in letter case. It returns that same
        /// object, so both spellings share one state.
        /// </summary>
        public ConfigureRACHRspEnabled ConfigureRachRspEnabled
        {
            get { return ConfigureRACHRspEnabled; }
        }

        private ConfigureRachPreambleReport m_ConfigureRachPreambleReport;
        public ConfigureRachPreambleReport ConfigureRachPreambleReport
        {
            get
            {
                if (m_ConfigureRachPreambleReport == null)
                    m_ConfigureRachPreambleReport = new ConfigureRachPreambleReport(eNodeBRef);
                return m_ConfigureRachPreambleReport;
            }
        }
    }

    /// <summary>
    /// The eNodeB NAS steps (built with the identifiers, which reach the protocol tester).
    /// </summary>
    public partial class NAS
    {
        /// <summary>
        /// Built with this NAS rather than with the eNodeB.
        /// </summary>
        private MobilityManagement m_MobilityMgmt;
        public MobilityManagement MobilityMgmt
        {
            get
            {
                if (m_MobilityMgmt == null)
                    m_MobilityMgmt = new MobilityManagement(this);
                return m_MobilityMgmt;
            }
        }
    }
}
