using System;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Creates a DLS auotmation step to configure the UE insertion loss <BR></BR>
    /// Only works for C8100 Platform <BR></BR>
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureUEInsertionLoss : DevelopmentLibraryServices.BaseConfigurationStep
    {

        #region Variable Declaration/Definition

        /// <summary>
        /// Reference to the DLS library
        /// </summary>
        [NonSerialized]
        DLSMain DLSRef = null;

        /// <summary>
        /// NonSerialized applies only to the main loss field. The other fields and the dirty flags
        /// are serialized with the step.
        /// </summary>
        [NonSerialized]
        private double m_dMainAntennaLoss = 0.0;
        private bool m_bMainAntennaLoss_IsDirty = false;

        private double m_dDivAntennaLoss = 0.0;
        private bool m_bDivAntennaLoss_IsDirty = false;

        private DevelopmentLibraryServices.Platforms.C8100_BSeries.PlatformUEInsertionLoss[] m_UEMainInsertionLossSet;
        private bool m_UEMainInsertionLossSet_IsDirty = false;

        private DevelopmentLibraryServices.Platforms.C8100_BSeries.PlatformUEInsertionLoss[] m_UEDiversityInsertionLossSet;
        private bool m_UEDiversityInsertionLossSet_IsDirty = false;


        /// <summary>
        /// Defines the insertion loss to be applied for the Tx and Rx paths on The UE Main Antenna <BR></BR>
        /// The insertion loss is defined in db and and be positive value or negative to define the <BR></BR>
        /// appropriate loss or gain <BR></BR>
        /// </summary>
        public double MainAntennaLoss
        {
            get
            {
                return m_dMainAntennaLoss;
            }

            set
            {
                // The range is inclusive. For example, 30 and -30 are accepted, while 30.5 throws
                // and leaves both the value and the dirty flag unchanged.
                if (Math.Abs(value) > Math.Abs(30))
                    throw new DevelopmentLibraryServices.DLSException("Main must be in range +-30");

                m_dMainAntennaLoss = value;
                m_bMainAntennaLoss_IsDirty = true;
            }
        }

        /// <summary>
        /// Defines the insertion loss to be applied for the Tx and Rx paths on The UE Diversity Antenna <BR></BR>
        /// The insertion loss is defined in db and and be positive value or negative to define the <BR></BR>
        /// appropriate loss or gain <BR></BR>
        /// </summary>
        public double DivAntennaLoss
        {
            get
            {
                return m_dDivAntennaLoss;
            }

            set
            {
                // The same inclusive ±30 limit applies as for the main antenna.
                if (Math.Abs(value) > Math.Abs(30))
                    throw new DevelopmentLibraryServices.DLSException("Div must be in range +-30");

                m_dDivAntennaLoss = value;
                m_bDivAntennaLoss_IsDirty = true;
            }
        }


        /// <summary>
        /// Configures the UE Insertion Loss <BR></BR>
        /// Defines the insertion loss to be applied for the Tx and Rx paths on The UE Main Antenna <BR></BR>
        /// The insertion loss is defined in db and and be positive value or negative to define the <BR></BR>
        /// appropriate loss or gain <BR></BR>
        /// Frequency is in MHz <BR></BR>
        /// </summary>
        public Platforms.C8100_BSeries.PlatformUEInsertionLoss[] UEMainInsertionLossSet
        {
            get
            {
                return m_UEMainInsertionLossSet;
            }

            set
            {
                // No null or length check is made here. Whatever is assigned is passed to the
                // platform on the next Commit.
                m_UEMainInsertionLossSet = value;
                m_UEMainInsertionLossSet_IsDirty = true;
            }
        }

        /// <summary>
        /// Configures the UE Insertion Loss <BR></BR>
        /// Defines the insertion loss to be applied for the Tx and Rx paths on The UE Divirsity Antenna <BR></BR>
        /// The insertion loss is defined in db and and be positive value or negative to define the <BR></BR>
        /// appropriate loss or gain <BR></BR>
        /// Frequency is in MHz <BR></BR>
        /// </summary>
        public Platforms.C8100_BSeries.PlatformUEInsertionLoss[] UEDiversityInsertionLossSet
        {
            get
            {
                return m_UEDiversityInsertionLossSet;
            }

            set
            {
                m_UEDiversityInsertionLossSet = value;
                m_UEDiversityInsertionLossSet_IsDirty = true;
            }
        }

        #endregion

        #region Methods

        protected override void InitializeVars()
        {
            m_dMainAntennaLoss = 0.0;
            m_bMainAntennaLoss_IsDirty = false;
            m_dDivAntennaLoss = 0.0;
            m_bDivAntennaLoss_IsDirty = false;
            // The defaults hold one default entry each but are not marked dirty, so Commit does
            // not send them unless a set is assigned.
            m_UEMainInsertionLossSet = new Platforms.C8100_BSeries.PlatformUEInsertionLoss[] { new Platforms.C8100_BSeries.PlatformUEInsertionLoss() };
            m_UEDiversityInsertionLossSet = new Platforms.C8100_BSeries.PlatformUEInsertionLoss[] { new Platforms.C8100_BSeries.PlatformUEInsertionLoss() };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <paramref name="instance"/>
        public ConfigureUEInsertionLoss(DevelopmentLibraryServices.DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Only values changed since the last Commit are pushed, in a fixed order: main scalar,
        /// diversity scalar, main set, diversity set.
        /// </summary>
        public override DevelopmentLibraryServices.DLSResultEnum Commit()
        {
            DevelopmentLibraryServices.DLSResultEnum result = DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
            try
            {
                // The cast throws if the selected platform is not C8100_BSeries. The catch below
                // then hides the cause behind a generic message.
                DevelopmentLibraryServices.Platforms.C8100_BSeries csPlatform = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
                if (m_bMainAntennaLoss_IsDirty)
                {
                    // The flag is cleared before the platform call. If that call throws, the value
                    // is not retried on the next Commit unless it is set again.
                    m_bMainAntennaLoss_IsDirty = false;
                    DLSMain.InstrumentAPITrace("UEUtils.ConfigureUEInsertionLoss:MainAntennaLoss:", MainAntennaLoss);
                    csPlatform.UEMainInsertionLoss = MainAntennaLoss;
                }

                if (m_bDivAntennaLoss_IsDirty)
                {
                    m_bDivAntennaLoss_IsDirty = false;
                    DLSMain.InstrumentAPITrace("UEUtils.ConfigureUEInsertionLoss:DivAntennaLoss:", DivAntennaLoss);
                    csPlatform.UEDiversityInsertionLoss = DivAntennaLoss;
                }

                if (m_UEMainInsertionLossSet_IsDirty)
                {
                    m_UEMainInsertionLossSet_IsDirty = false;
                    DLSMain.InstrumentAPITrace("UEUtils.ConfigureUEInsertionLoss:UEMainInsertionLossSet:", m_UEMainInsertionLossSet);
                    csPlatform.UEMainInsertionLossSet = m_UEMainInsertionLossSet;
                }
                if (m_UEDiversityInsertionLossSet_IsDirty)
                {
                    m_UEDiversityInsertionLossSet_IsDirty = false;
                    DLSMain.InstrumentAPITrace("UEUtils.ConfigureUEInsertionLoss:UEDiversityInsertionLossSet:", m_UEDiversityInsertionLossSet);
                    csPlatform.UEDiversityInsertionLossSet = m_UEDiversityInsertionLossSet;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch
            {
                // The inner exception is discarded. Values committed before the failure remain
                // applied on the platform.
                throw new Exception("Error occurred during SS.UEUtils.ConfigureUEInsertionLoss");

            }
            return result;
        }

        /// <summary>
        /// Combined Method Main/Diversity with user settable properties
        /// </summary>
        /// <paramref name="MainInsertionSet"/>
        /// <paramref name="DiversityInsertionSet"/>
        /// <seealso cref="DevelopmentLibraryServices.DLSResultEnum"/>
        public DLSResultEnum Commit(Platforms.C8100_BSeries.PlatformUEInsertionLoss[] MainInsertionSet, Platforms.C8100_BSeries.PlatformUEInsertionLoss[] DiversityInsertionSet)
        {
            UEMainInsertionLossSet = MainInsertionSet;
            UEDiversityInsertionLossSet = DiversityInsertionSet;
            return Commit();
        }
        /// <summary>
        /// Combined Method Main/Diversity with user settable properties
        /// </summary>
        /// <paramref name="MainInsertion"/>
        /// <paramref name="DiversityInsertion"/>
        /// <seealso cref="DevelopmentLibraryServices.DLSResultEnum"/>
        public DLSResultEnum Commit(double MainInsertion, double DiversityInsertion)
        {
            // If DiversityInsertion is out of range, MainInsertion is already stored and marked
            // dirty when the setter throws, and it is sent on a later Commit.
            MainAntennaLoss = MainInsertion;
            DivAntennaLoss = DiversityInsertion;
            return Commit();
        }

        #endregion
    }

}
