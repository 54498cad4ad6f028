using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.UMTS.UMTS m_UMTS;

        /// <summary>
        /// The UMTS subtree (DLSMain.SS.UMTS): WCDMA, GSM and NAS steps, built on first use.
        /// </summary>
        [Element(2)]
        public global::DevelopmentLibraryServices.SS.UMTS.UMTS UMTS
        {
            get
            {
                if (m_UMTS == null)
                    m_UMTS = new global::DevelopmentLibraryServices.SS.UMTS.UMTS(DLSRef);
                return m_UMTS;
            }
        }

        /// <summary>The UMTS subtree is built anew on its next use.</summary>
        internal void ResetUMTS()
        {
            m_UMTS = null;
        }
    }
}
