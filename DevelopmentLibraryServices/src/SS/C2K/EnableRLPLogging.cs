/*
 * Turns RLP data logging on the emulator on or off from the EnabledState value. Invoke traces the
 * request and then, on the 8100 B-series platform, writes the state to the E2010 eAirAccess CDMA
 * object and returns success. On other platforms it fetches the SR3452 handle, makes no change and
 * returns DLS_ERROR. InitiateEnableRLPLogging behaves the same but is exposed to COM and to
 * editors.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EnableRLPLogging : BaseActionStep
    {
        /// <summary>
        /// Not serialized, so a deserialized step has this null and Invoke would fail until it is
        /// set.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef            = null    ;
        private bool    m_RLPLoggingEnabledState        ;

        public bool EnabledState
        {
            get
            {
                return m_RLPLoggingEnabledState;
            }
            set
            {
                m_RLPLoggingEnabledState = value;
            }
        }

        public EnableRLPLogging ( DLSMain instance )
        {
            DLSRef            = instance  ;
            InitializeVars ( )            ;
        }

        protected override void InitializeVars ( )
        {
            m_RLPLoggingEnabledState = false;
        }
     
        public override DLSResultEnum Invoke ()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Traced before the platform check, so the request is logged even on platforms
                // where nothing is changed.
                DLSMain.InstrumentAPITrace ("set::eAA.CDMA.RLPDataLoggingEnabled"
                    , m_RLPLoggingEnabledState);
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments
                        [DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    //Enable RLP Logging.
                    eAAObj.CDMA.RLPDataLoggingEnabled = m_RLPLoggingEnabledState;
                    Result = DLSResultEnum.DLS_SUCCESS;
                }

                else
                {
                     object m_objHandle = DLSRef.GetInstrumentHandleFromPlatform
                        ( DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    // On platforms other than B-series, the handle is fetched but logging is left
                    // untouched and an error is reported.
                    Result = DLSResultEnum.DLS_ERROR;
                }
                return Result;
            }
            catch (Exception Ex)
            {
                // Wraps any failure, including a failed cast or a missing instrument entry, in a
                // DLSException.
                throw new DLSException(Ex);
            }
        }

        public DLSResultEnum Invoke(bool EnabledState)
        {
            try
            {
                this.EnabledState = EnabledState;
                return Invoke();
            }
            catch (Exception e)
            {
                // Callers get a plain Exception that carries only the message, with the original
                // exception not attached.
                throw (new Exception(e.Message));
            }
        }
    }

    /// <summary>
    /// Adds nothing to the base step and exists only to expose it to COM with a dual interface and
    /// to show it in editors, where the base class is hidden.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]       
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class InitiateEnableRLPLogging : DevelopmentLibraryServices.SS.C2K.EnableRLPLogging
    {
        public InitiateEnableRLPLogging(DLSMain instance)
            : base(instance)
        {

        }
    }
}
