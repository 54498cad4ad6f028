/*
 * Adds the NAS property to LTE, which builds its NAS step object on first read, with this instance
 * as owner, and returns that same object afterwards.
 */
using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    public partial class LTE
    {
        private NAS.NAS m_NAS;

        /// <summary>
        /// The LTE NAS response steps (DLSMain.SS.LTE.NAS).
        /// </summary>
        public NAS.NAS NAS
        {
            get
            {
                if (m_NAS == null)
                    m_NAS = new NAS.NAS(this);
                return m_NAS;
            }
        }
    }
}
