using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The attach query (which in validation mode compares the LTE and UMTS cell powers) and the SNR
    /// power ramp (which drives the channel emulators).
    /// </summary>
    public partial class LTE
    {
        private SNRPowerRamp m_SNRPowerRamp;
        public SNRPowerRamp SNRPowerRamp
        {
            get
            {
                if (m_SNRPowerRamp == null)
                    m_SNRPowerRamp = new SNRPowerRamp(DLSRef);
                return m_SNRPowerRamp;
            }
        }

        private IsAttachCompleted m_IsAttachCompleted;
        public IsAttachCompleted IsAttachCompleted
        {
            get
            {
                if (m_IsAttachCompleted == null)
                    m_IsAttachCompleted = new IsAttachCompleted(this);
                return m_IsAttachCompleted;
            }
        }

        public Registration Registration
        {
            get { return IsAttachCompleted; }
        }
    }
}
