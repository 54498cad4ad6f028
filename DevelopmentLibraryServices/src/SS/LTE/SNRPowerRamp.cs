/*
 * Ramps the transmit power (RSTP) of eNodeB 0 in fixed dB steps toward a target, pausing between
 * steps. The target is TargetSNR plus the channel emulator's downlink AWGN power density, minus
 * PDSCH_PA. It runs only on the 8100 B-series platform. Invoke reads the current RSTP and the
 * noise density, computes the whole number of steps and the leftover dB, applies the steps one at
 * a time, and then adds the leftover in one jump. The four parameters have no range checks, and
 * any failure is reported as a DLSException.
 */
namespace DevelopmentLibraryServices.SS.LTE
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using eAirAccess;
    using eAirAccess.API;

    using Instruments;

    /// <summary>
    /// SNRPowerRamp.
    /// </summary>
    [Serializable]
    [Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
    public class SNRPowerRamp : BaseActionStep
    {
        /// <summary>
        /// Not serialized; Invoke uses it to reach the platform type and the instrument table.
        /// </summary>
        [NonSerialized] private DLSMain DLSRef;
        private double m_TargetSNR = 0.0;
        private int m_stepSizeIndB = 4;
        /// <summary>
        /// Subtracted from TargetSNR plus noise density when the target power is computed.
        /// </summary>
        private double m_pA = -3; //(dB)
        private int m_delayInSec = 2; // delay in secs
        private const double NOISE_FLOOR = -98.0;

        /// <summary>
        /// Initializes the SNRPowerRamp class.
        /// </summary>
        /// <param name="instance">Instance.</param>
        public SNRPowerRamp(DLSMain instance)
        {
            this.DLSRef = instance;
            this.InitializeVars();
        }

        /// <summary>
        /// Nothing to reset here; the defaults come from the field initializers.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Target SNR.
        /// </summary>
        public double TargetSNR
        {
            get { return this.m_TargetSNR; }
            set
            {
                this.m_TargetSNR = value;
            }
        }

        /// <summary>
        /// Step size in dB.
        /// </summary>
        public int StepSizeIndB
        {
            get { return this.m_stepSizeIndB; }
            set
            {
                // Not range-checked; a step size of 0 makes the division in Invoke throw, which is
                // wrapped in DLSException.
                this.m_stepSizeIndB = value;
            }
        }

        /// <summary>
        /// PDSCH_PA in dB.
        /// </summary>
        public double PDSCH_PA
        {
            get { return this.m_pA; }
            set
            {
                this.m_pA = value;
            }
        }

        /// <summary>
        /// Delay in secs between each increment.
        /// </summary>
        public int DelayBetweenIncrementsInSec
        {
            get { return this.m_delayInSec; }
            set
            {
                this.m_delayInSec = value;
            }
        }

        /// <summary>
        /// Invokes SNR Power Ramp scenario .
        /// </summary>
        /// <returns>DLS_SUCCESS</returns>
        ///  <exception cref="DLSException">Error occurred during SNRPowerRamp Invoke:</exception>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain.SupportedPlatforms platform = this.DLSRef.m_PlatformType;
                // Every platform other than PLATFORM_8100_BSERIES throws before any instrument is
                // touched.
                switch (platform)
                {
                    case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
                        break;
                    default:
                        throw new Exception("SNRPowerRamp.Invoke not supported for Selected Platform");
                }

                double rsre = 0;
                double eb2pedb = -95.0;
                double iotdb = -95.0;
                var ptrPlatformObject = (CeAirAccess)this.DLSRef.SelectedPlaform.Instruments[
                    DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                var ptrE2010ChannelEmulator = (CE2010ChannelEmulator)this.DLSRef.SelectedPlaform.Instruments[
                    DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR];
                var eAA = ptrPlatformObject.m_eAAObj;

                // The starting power is the current RSTP of eNodeB 0, and it is not changed until
                // the loop below.
                iotdb = eAA.LTE.eNodeB[0].RSTP;
                ptrE2010ChannelEmulator.GetAWGNPSD(AT4wireless.E2010Driver.Connector.E2010_CHANNEL_EMULATOR_DL_TYPE, out rsre, 0);
                DLSMain.InstrumentAPITrace("SNRPowerRamp.Invoke", iotdb, this.m_TargetSNR, rsre, this.m_pA, this.m_stepSizeIndB);

                // With TargetSNR 10, a noise density of -100 and a pA of -3, the target is 10 +
                // (-100) - (-3) = -87.
                eb2pedb = this.m_TargetSNR + rsre - this.m_pA;

                // The difference is truncated toward zero before dividing. From -95 to -84.3 the
                // difference 10.7 becomes 10, giving 2 steps of 4 dB; the 0.3 dB is never applied.
                int steps = (int)(eb2pedb - iotdb) / this.m_stepSizeIndB;
                int rem = 0;
                int residue = (int)(eb2pedb - iotdb);
                // The remainder takes the sign of the difference, so 10 gives 2 and -10 gives
                // steps -2 and remainder -2.
                System.Math.DivRem(residue, this.m_stepSizeIndB, out rem);

                DLSMain.InstrumentAPITrace("SNRPowerRamp.Invoke new rstp", eb2pedb);
                // Runs |steps| times. Each pass moves RSTP by one step size in the direction of
                // the sign of steps, then sleeps the delay in milliseconds, including after the
                // last step.
                for (int i = 0; i < System.Math.Abs(steps); i++)
                {
                    eAA.LTE.eNodeB[0].RSTP += System.Math.Sign(steps) * this.m_stepSizeIndB;
                    DLSMain.InstrumentAPITrace("SNRPowerRamp.Invoke step", eAA.LTE.eNodeB[0].RSTP);
                    System.Threading.Thread.Sleep(this.m_delayInSec * 1000);
                }

                DLSMain.InstrumentAPITrace("SNRPowerRamp.Invoke rem", rem);
                // The leftover dB is applied in one jump with no delay after it.
                eAA.LTE.eNodeB[0].RSTP += rem;

                result = DLSResultEnum.DLS_SUCCESS;
                return result;
            }
            catch (Exception e)
            {
                throw new DLSException("Error occurred during SNRPowerRamp Invoke:", e);
            }
        }

        /// <summary>
        /// Set the SNR power ramp parameters and invoke the scenario .
        /// </summary>
        /// <param name="targetSNR">The Target SNR.</param>
        /// <param name="stepSizeIndB">The Step Size In dB.</param>
        /// <param name="pdsch_pA">Physical Downlink Shared Channel pA .</param>
        /// <param name="delayInSec">The delay between each power ramp step in Secs.</param>
        /// <returns>DLSResultEnum</returns>
        public DLSResultEnum Invoke(double targetSNR, int stepSizeIndB, double pdsch_pA, int delayInSec)
        {
            // Stored directly into the fields, with the same lack of checks as the properties.
            this.m_delayInSec = delayInSec;
            this.m_pA = pdsch_pA;
            this.m_stepSizeIndB = stepSizeIndB;
            this.m_TargetSNR = targetSNR;
            return this.Invoke();
        }
    }
}
