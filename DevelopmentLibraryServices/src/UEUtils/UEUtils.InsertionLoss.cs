using System;

namespace DevelopmentLibraryServices.UEUtils
{
    public partial class UEUtils
    {
        [NonSerialized]
        private ConfigureUEInsertionLoss m_ConfigureUEInsertionLoss;

        /// <summary>
        /// The UE insertion losses written into the B-series platform, built on first use.
        /// </summary>
        public ConfigureUEInsertionLoss ConfigureUEInsertionLoss
        {
            get
            {
                if (m_ConfigureUEInsertionLoss == null)
                    m_ConfigureUEInsertionLoss = new ConfigureUEInsertionLoss(DLSRef);
                return m_ConfigureUEInsertionLoss;
            }
        }
    }
}
