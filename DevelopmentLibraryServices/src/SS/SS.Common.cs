using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.Common.Common m_Common;

        /// <summary>
        /// The common actions (DLSMain.SS.Common): start and stop transmission, built on first use.
        /// </summary>
        [Element(8)]
        public global::DevelopmentLibraryServices.SS.Common.Common Common
        {
            get
            {
                if (m_Common == null)
                    m_Common = new global::DevelopmentLibraryServices.SS.Common.Common(DLSRef);
                return m_Common;
            }
        }
    }
}
