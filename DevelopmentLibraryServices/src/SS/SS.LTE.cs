using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        /// <summary>
        /// Left out of serialization; a deserialized SS rebuilds this subtree from DLSRef on the
        /// next read.
        /// </summary>
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.LTE.LTE m_LTE;

        /// <summary>
        /// The LTE subtree (DLSMain.SS.LTE), built on first use.
        /// </summary>
        [Element(1)]
        public global::DevelopmentLibraryServices.SS.LTE.LTE LTE
        {
            get
            {
                if (m_LTE == null)
                    m_LTE = new global::DevelopmentLibraryServices.SS.LTE.LTE(DLSRef);
                return m_LTE;
            }
        }
    }
}
