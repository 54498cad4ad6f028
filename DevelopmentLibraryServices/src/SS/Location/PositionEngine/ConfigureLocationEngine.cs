/*
 * Holds the location position engine's protocol, transport, air-interface and HTML-logging
 * choices, with one dirty flag raised by every setter. Commit returns DLS_SUCCESS without sending
 * anything to an instrument and without clearing that flag. The flag stays set until it is reset
 * through LCSEngine_IsDirty.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    using System;
    using System.ComponentModel;
using System.Runtime.InteropServices;

    /// <summary>
    /// Class for configuring the location Position engine.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureLocationEngine : BaseConfigurationStep
    {
        #region "Fields"
        [NonSerialized]
        internal DLSMain DLSRef;
        #endregion

        #region "Local Variables"
        private bool m_EnableHTMLLogging;
        private LBSProtocolsEnum m_LBSProtocol;
        private TransportTypeEnum m_TransportType;
        private AirInterfaceEnum m_AirInterface;
        private bool m_LCSEngine_IsDirty;
        #endregion
        
        #region Constructor
        public ConfigureLocationEngine(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Only logging and the flag get values here; the three enum fields keep their type's zero
        /// value until a setter runs.
        /// </summary>
        protected override void InitializeVars()
        {
            m_EnableHTMLLogging = true;
            m_LCSEngine_IsDirty = false;             
        }

        #endregion

        #region Properties
        public LBSProtocolsEnum LBSProtocol
        {
            get { return m_LBSProtocol; }

            set
            {
                m_LBSProtocol = value;
                // Every setter raises the flag, even when the new value equals the old one.
                m_LCSEngine_IsDirty = true;
            }
        }

        public TransportTypeEnum TransportType
        {
            get { return m_TransportType; }

            set
            {
                m_TransportType = value;
                m_LCSEngine_IsDirty = true;
            }
        }

        public AirInterfaceEnum AirInterface
        {
            get { return m_AirInterface; }

            set
            {
                m_AirInterface = value;
                m_LCSEngine_IsDirty = true;
            }
        }

        public bool EnableHTMLLogging
        {
            get { return m_EnableHTMLLogging; }

            set
            {
                m_EnableHTMLLogging = value;
                m_LCSEngine_IsDirty = true;
            }
        }

        #region "Supporting Variables to Keep track of Dirty"
        /// <summary>
        /// Hidden from property grids, but public so other code can read or reset the
        /// pending-change state.
        /// </summary>
        [Browsable(false)]
        public bool LCSEngine_IsDirty
        {
            get { return m_LCSEngine_IsDirty; }

            set { m_LCSEngine_IsDirty = value; }
        }

        #endregion
        #endregion

        #region "Generic Functions"
        public override DLSResultEnum Commit()
        {
           // No instrument call happens here, whatever the dirty state.
           return DLSResultEnum.DLS_SUCCESS;
        }

        #endregion
    }
}
