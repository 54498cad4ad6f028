using System;
using System.IO;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// Lists the files of a directory (the recorded files fetched by InitiateFileDownload).
    /// </summary>
    public class GetDirectoryFiles : BaseQueryStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        private String m_DirectoryName;
        private String[] m_Files;

        public String DirectoryName
        {
            get { return m_DirectoryName; }
            set { m_DirectoryName = value; }
        }

        public String[] Files
        {
            get { return m_Files; }
        }

        public override bool Error
        {
            // True until a Query succeeds. InitializeVars clears Synced again.
            get { return Synced ? false : true; }
        }

        public GetDirectoryFiles(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Files = new String[0];
            Synced = false;
        }

        public override DLSResultEnum Query()
        {
            try
            {
                DLSMain.InstrumentAPITrace("GSSRPS.GetDirectoryFiles", m_DirectoryName);
                // Lists only the files directly in the directory, as full paths. A null, empty or
                // missing directory throws, and the exception is rethrown as DLSException.
                String[] files = Directory.GetFiles(m_DirectoryName);
                for (int i = 0; i < files.Length; i++)
                    files[i] = Path.GetFileName(files[i]);
                // The default string comparer sorts the names, so the order does not depend on the
                // file system's enumeration order.
                Array.Sort(files);
                // Replaced only on success. After a failed Query, Files and Synced keep their
                // earlier values.
                m_Files = files;
                Synced = true;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.GetDirectoryFiles Query" + ex.Message, ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        public DLSResultEnum Query(String DirectoryName)
        {
            m_DirectoryName = DirectoryName;
            return Query();
        }
    }
}
