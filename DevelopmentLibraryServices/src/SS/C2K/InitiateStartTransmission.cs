using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// This class allows to invoke StartCallProcessing() API during the MDN originating mobile call
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StartTransmission : BaseActionStep
    {
        /// <summary>
        /// Reference to instance of DLSMain class.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// StartTransmission Constructor
        /// </summary>
        /// <param name="instance">DLSMain</param>
        public StartTransmission(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            
        }
        /// <summary>
        /// This method makes sure that API is called in correct mode.
        /// </summary>
        /// <returns>Returns an enum with success status after successful completion of the method</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain.SupportedPlatforms _CurrentPlatform;
            _CurrentPlatform = DLSRef.m_PlatformType;
            switch (_CurrentPlatform)
            {
                case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:

                    {
                        // Only the B-series platform is handled; its network emulator is reached
                        // directly through the platform's instrument table.
                        DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].StartCallProcessing();
                        break;
                    }
                default:
                    {
                        // Other platforms throw, and the catch below replaces the message.
                        throw new Exception("StartTransmission.Invoke not supported for Selected Platform");
                    }
            }
            retvalue = DLSResultEnum.DLS_SUCCESS;
            return retvalue;
            }
            catch
            {
                // The original exception and its message are discarded here, so the platform error
                // and instrument errors surface as the same text.
                throw new Exception("Error occurred during StartTransmission Invoke");
            }
        }
    }
    /// <summary>
    /// This class invokes the StartTransmission() method
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class InitiateStartTransmission : StartTransmission
    {
        public InitiateStartTransmission(DLSMain instance)
            :
            base(instance)
        {
        }
    }
}
