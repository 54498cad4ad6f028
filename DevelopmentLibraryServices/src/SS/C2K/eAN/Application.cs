using System;

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
    /// <summary>
    /// eAN configuration step that holds the EVDO application personality configuration.
    /// </summary>
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    Serializable
    ]
    public class Application : BaseConfigurationStep
    {
        #region Members
        /// <summary>
        /// eAN object to access the commands to configure EVDO data service personality
        /// </summary>
        [NonSerialized]
        private eAN eANRef = null;

        /// <summary>
        /// Interface objects for configuration
        /// </summary>
        private EVDOAppPersonality m_EVDOAppPersonality = null;//Interface for m_EvdoAppPersonality
        /// <summary>
        /// The configuration step and the EVDOAppPersonality interface are the same object, so
        /// changes through either are seen by both.
        /// </summary>
        private ConfigureEVDOAppPersonality configureEVDOAppPersonality = null;

        #endregion

        #region Constructor
        #region Constructor

        /// <summary>
        /// Constructor for eAN.Application.
        /// <SnippetLink>SnippetC2KPPPRLP</SnippetLink>
        /// </summary>
        /// <param name="instance">Instance of the eAN from root of the API</param>
        public Application(eAN instance)
        {
            eANRef = instance;
            // Created once per Application and bound to the same eAN instance.
            configureEVDOAppPersonality = new ConfigureEVDOAppPersonality(instance);
            // The cast requires ConfigureEVDOAppPersonality to implement EVDOAppPersonality;
            // otherwise the constructor throws InvalidCastException.
            m_EVDOAppPersonality = (EVDOAppPersonality)configureEVDOAppPersonality;
            InitializeVars();
        }
        #endregion

        #endregion

        #region Properties
        #region EVDO Application Personality
        /// <summary>
        /// Holds the current EVDO Configuration
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false),
        System.Xml.Serialization.XmlIgnore(),
        System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
         System.Runtime.Serialization.IgnoreDataMember]
        public EVDOAppPersonality EVDOAppPersonality
        {
            // Hidden from COM, XML and data-contract serialization; callers outside .NET use
            // ConfigureEVDOAppPersonality instead.
            get
            {
                return m_EVDOAppPersonality;
            }
        }
        #endregion

        #region ConfigureEVDOPersonality
        /// <summary>
        /// Holds the reference for ConfigureEVDOPersonality
        /// </summary>
        public ConfigureEVDOAppPersonality ConfigureEVDOAppPersonality
        {
            get
            {
                return configureEVDOAppPersonality;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region InitializeVars

        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Sets/ ReSet Dirty bit for the whole Application
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }
        #endregion

        #region Commit Wrapper
        /// <summary>
        /// Description:Commits the temporary configuration changes to the actual testset & performs validation checks
        /// </summary>
        /// <remark>This method in turn calls the corresponding commit methods of the individual parameters</remark>
        /// <returns>Returns ssSuccess or ssError</returns>
        public override DLSResultEnum Commit()
        {
            // Commit only defers to the base step and does not commit the personality step itself;
            // its own Commit must be called separately.
            DLSResultEnum Result = DLSResultEnum.DLS_SUCCESS;
            Result = base.Commit();

            return (Result);
        }
        #endregion
        #endregion
    }// BaseApplication
}// Ends DevelopmentLibraryServices.SS.C2K.eAN
