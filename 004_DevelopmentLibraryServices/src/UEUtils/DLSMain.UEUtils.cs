using System;

namespace DevelopmentLibraryServices
{
    public partial class DLSMain
    {
        [NonSerialized]
        private UEUtils.UEUtils m_UEUtils = null;

        /// <summary>
        /// The UE utilities (data client, AT, ADB and shell steps), built on first use.
        /// </summary>
        public UEUtils.UEUtils UEUtils
        {
            get
            {
                if (m_UEUtils == null)
                    m_UEUtils = new UEUtils.UEUtils(this);
                return m_UEUtils;
            }
        }
    }
}
