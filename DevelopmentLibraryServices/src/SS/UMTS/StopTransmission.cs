using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// <para>
    /// StopTransmission stops call processing in the instrument.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>Includes the following properties and methods:</para>
    /// <para>Methods:</para>
    /// <para>Invoke</para>
    /// </remarks>
    [Serializable(), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class StopTransmission : BaseActionStep 
    {

        [NonSerialized()]
        private DLSMain DLSRef;
        

        /// <summary>
        /// <para>This method is used to initialize the UmtsStopTransmission instance.</para>
        /// </summary>
        /// <param name="instance">The variable that holds the DLS Instance.</param>
        public StopTransmission(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }


        /// <summary>
        /// <para>Initialize Step default values </para>
        /// </summary>       
        protected override void InitializeVars()
        {
           
        }
        /// <summary>
        /// <para>
        /// Invokes the command to stop transmission in the instrument.
        /// </para>
        /// </summary>
        /// <returns>DLS_SUCCESS if the operation succeeds.
        /// </returns>

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            try
            {
                // In VALIDATION_MODE the user controls the instrument directly, so this reports
                // success without stopping anything.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return DLSResultEnum.DLS_SUCCESS;

                // Only B-series platforms are handled. Every other platform type, including the
                // combined one, throws; the throw is wrapped in a DLSException below.
                switch (DLSRef.m_PlatformType)
                {
                    case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:

                        DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].StopCallProcessing();
                        break;
                    default:
                        throw new Exception("StartTransmission.Invoke not supported for Selected Platform");
                }

                RetVal = DLSResultEnum.DLS_SUCCESS;
            }


            catch (Exception excep)
            {
                // All failures, including the unsupported-platform case, leave as a DLSException;
                // DLS_ERROR is never returned.
                throw new DLSException(excep);
            }

            return RetVal;
           
        }
    }
}
