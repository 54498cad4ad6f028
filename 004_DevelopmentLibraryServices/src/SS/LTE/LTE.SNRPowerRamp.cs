using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The SNR power ramp step, which drives the channel emulators.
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
    }
}
