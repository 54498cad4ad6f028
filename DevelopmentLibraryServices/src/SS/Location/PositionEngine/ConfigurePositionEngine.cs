using System;

namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Which position server the position engine works with (SSE or QPoint).
    /// </summary>
    public class ConfigurePositionEngine : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;

        private PositionServerTypeEnum m_PositionServerType;

        public PositionServerTypeEnum PositionServerType
        {
            get { return m_PositionServerType; }
            set { m_PositionServerType = value; }
        }

        public ConfigurePositionEngine(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Every new step starts on SSE. The setter stores the choice with no dirty flag.
            m_PositionServerType = PositionServerTypeEnum.SSE;
        }
    }
}
