/*
 * Owns the GSS RPS step objects and a GSSRPSType setting that defaults to GSS6425. Each step is
 * built once in the constructor against the same DLSMain and exposed through a read-only property.
 * Commit on the engine defers to the base step's commit only on a test drive system; otherwise it
 * reports success without doing anything. A construction failure in any step is wrapped in one
 * DLSException, so a caller gets either a fully built engine or none.
 */
using System;
using System.Runtime.InteropServices;  
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class GSSRPSEngine : BaseConfigurationStep
    {
        #region Variables
        [NonSerialized()]
        internal DLSMain DLSRef;

        #endregion

        #region Private member variables

        /// <summary>
        /// Can be read and written at any time. Within this class it is set only by InitializeVars
        /// and through the GSSRPSType property.
        /// </summary>
        private GSSRPSTypeEnum m_GSSRPSType;

        /// <summary>
        /// All ten steps are created in the constructor and never replaced, so the getters return
        /// the same instances for the engine's whole lifetime.
        /// </summary>
        private InitiatePlay m_InitiatePlay;
        private InitiateStop m_InitiateStop;
        private ConfigureAttenuatorHandler m_ConfigureAttenuatorHandler;
        private ConfigureLoadFile m_ConfigureLoadFile;
        private GetStatus m_GetStatus;
        private ConfigureSetConfig m_ConfigureSetConfig;
        private GetDirectoryFiles m_GetDirectoryFiles;
        private InitiateFileDownload m_InitiateFileDownload;
        private GetIsFileExists m_GetIsFileExists;
        private ConfigureMediaType m_ConfigureMediaType;

        #endregion

        #region Public Properties

        public InitiatePlay InitiatePlay
        {
            get { return m_InitiatePlay; }
        }

        public InitiateStop InitiateStop
        {
            get { return m_InitiateStop; }
        }

        public ConfigureAttenuatorHandler ConfigureAttenuatorHandler
        {
            get { return m_ConfigureAttenuatorHandler; }
        }

        public ConfigureLoadFile ConfigureLoadFile
        {
            get { return m_ConfigureLoadFile; }
        }

        public GetStatus GetStatus
        {
            get { return m_GetStatus; }
        }

        public ConfigureSetConfig ConfigureSetConfig
        {
            get { return m_ConfigureSetConfig; }
        }

        public GetDirectoryFiles GetDirectoryFiles
        {
            get { return m_GetDirectoryFiles; }
        }
        public InitiateFileDownload InitiateFileDownload
        {
            get { return m_InitiateFileDownload; }
        }
        
        public GetIsFileExists GetIsFileExists
        {
            get { return m_GetIsFileExists; }
        }

        public ConfigureMediaType ConfigureMediaType
        {
            get { return m_ConfigureMediaType; }
        }

        public GSSRPSTypeEnum GSSRPSType
        {
            get { return m_GSSRPSType; }
            set { m_GSSRPSType = value; }
        }

        #endregion

        #region Constructors
        public GSSRPSEngine(DLSMain instance)
        {
            try
            {
                DLSRef = instance;
                // Order matters only when something fails: if a later step's constructor throws,
                // the steps already built are discarded along with the engine.
                m_InitiatePlay = new InitiatePlay(DLSRef);
                m_InitiateStop = new InitiateStop(DLSRef);
                m_ConfigureAttenuatorHandler = new ConfigureAttenuatorHandler(DLSRef);
                m_ConfigureLoadFile = new ConfigureLoadFile(DLSRef);
                m_GetStatus = new GetStatus(DLSRef);
                m_ConfigureSetConfig = new ConfigureSetConfig(DLSRef);
                m_GetDirectoryFiles = new GetDirectoryFiles(DLSRef);
                m_InitiateFileDownload = new InitiateFileDownload(DLSRef);
                m_GetIsFileExists = new GetIsFileExists(DLSRef);
                m_ConfigureMediaType = new ConfigureMediaType(DLSRef);
                
                // Runs after all the steps exist; it logs an initialization trace and then sets
                // the default type.
                InitializeVars();
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Location.GSSRPS.GSSRPSEngine Initialization Error");
                throw new DLSException("Location.GSSRPS.GSSRPSEngine Initialization Failed. Error: " + e.Message, e);
            }
        }
        #endregion

        #region Overridden Methods

        protected override void InitializeVars()
        {
            DLSMain.InstrumentAPITrace("Location.GSSRPS.GSSRPSEngine Initializing");
            m_GSSRPSType = GSSRPSTypeEnum.GSS6425;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // On a platform that is not a test drive system, DLS_SUCCESS is returned without
                // calling base.Commit, so this path sends nothing to any instrument.
                if(DLSRef.IsTestDriveSystem())
                    result = base.Commit();
                else
                    result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The whole caught exception is wrapped, so callers always see a DLSException
                // rather than the original exception type.
                throw new DLSException(e);
            }

            return result;
        }

        #endregion
    }
}
