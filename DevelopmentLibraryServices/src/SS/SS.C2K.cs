using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.C2K.C2K m_C2K;

        /// <summary>
        /// The CDMA2000 subtree (DLSMain.SS.C2K): BSC/BTS, eAN/DO sector and the C2K steps, built on first use.
        /// </summary>
        [Element(3)]
        public global::DevelopmentLibraryServices.SS.C2K.C2K C2K
        {
            get
            {
                if (m_C2K == null)
                    m_C2K = new global::DevelopmentLibraryServices.SS.C2K.C2K(DLSRef);
                return m_C2K;
            }
        }
    }
}
