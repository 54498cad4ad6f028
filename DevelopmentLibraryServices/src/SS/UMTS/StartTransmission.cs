/*
 * Starts call processing on the E2010 network emulator from a UMTS script step. Invoke reads the
 * control mode, platform type and instrument table through the DLSMain reference passed to the
 * constructor.
 */
using System;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// Hidden from editors and property browsers and marked serializable, while the DLSMain
    /// reference below is excluded from serialization.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.SerializableAttribute]
    public class StartTransmission : BaseActionStep
    {
        [NonSerialized]
        DLSMain DLSRef;

        public StartTransmission(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// The step has no parameters, so there is nothing to reset.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum lReturnValue = DLSResultEnum.DLS_ERROR;
            try
            {
                // Validation mode returns success without touching any instrument.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return DLSResultEnum.DLS_SUCCESS;
                // Only 8100 B-series is supported; every other platform throws, wrapped as a
                // DLSException.
                switch (DLSRef.m_PlatformType )
                {

                    case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:

                        DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].StartCallProcessing();
                        break;
                    default:
                        throw new System.Exception("StartTransmission.Invoke not supported for Selected Platform");
                }
                lReturnValue = DLSResultEnum.DLS_SUCCESS;
                return lReturnValue;
            }
            catch (System.Exception e)
            {

                // Every exception, including the unsupported-platform one raised above, is wrapped
                // by passing the exception itself rather than only its message.
                throw new DLSException(e);
            }
        }
    }
}
