using System;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// Chooses the recorded file the engine plays: Commit hands the file name to the engine's
    /// InitiatePlay.
    /// </summary>
    public class ConfigureLoadFile : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        private String m_FileName;
        private bool m_FileName_IsDirty;

        public String FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                m_FileName_IsDirty = true;
            }
        }

        public ConfigureLoadFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The empty default is never handed to the engine. Commit does nothing until FileName
            // is set.
            m_FileName = "";
            m_FileName_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            if (m_FileName_IsDirty)
            {
                // Cleared before the handoff. If setting the engine's FileName throws, the next
                // Commit does nothing until FileName is set again.
                m_FileName_IsDirty = false;
                DLSMain.InstrumentAPITrace("GSSRPS.LoadFile", m_FileName);
                DLSRef.SS.Location.GSSRPSEngine.InitiatePlay.FileName = m_FileName;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        public DLSResultEnum Commit(String FileName)
        {
            this.FileName = FileName;
            return Commit();
        }
    }
}
