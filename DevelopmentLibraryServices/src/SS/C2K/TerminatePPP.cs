namespace DevelopmentLibraryServices.SS.C2K
{
    using System;
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.SS;
    using eAirAccess;
    using eAirAccess.API;
    using Miroria.AirAccessLib30;
    using System.Runtime.InteropServices;
    using System.ComponentModel.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;


    /// <summary>
    /// HRPD : HSGW Device Lifecycle : Termiate PPP session
    /// </summary>
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class TerminatePPP : BaseStep, IActionStep
    {

        [NonSerialized()]
        private DLSMain DLSRef;
        public TerminatePPP(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Initializes the Parameters to default values
        /// </summary>
        protected override void InitializeVars()
        {
        }
        /// <summary>
        /// Invokes Terminate PPP API (Both for Legacy (E2010) & Timo (8100). Its a convenient method. Calls both HSGW[0], and PDSN[1]'s Terminate PPP session. Note that this also destroys A10, A11 and R-P interface.
        /// Meant for quick testing PPP sessions, use appropriate device specific API for specific purpose
        /// </summary>
        /// <returns>Success or Error</returns>

        public virtual DLSResultEnum Invoke()
        {
            DLSResultEnum res = DLSResultEnum.DLS_ERROR;
            try
            {
                // 8100 support
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    // On the 8100 B-series the eAirAccess object comes from the E2010 instrument
                    // entry. Other platforms use the SR3452 wrapper.
                    CeAirAccess CeAA = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                    eAirAccessAPI eAAObject = CeAA.m_eAAObj;
                    DLSMain.InstrumentAPITrace("eAA.CoreNetwork.HSGW.TerminatePPPSession");
                    // HSGW is terminated first. If it throws, the PDSN[1] session is left as it
                    // is.
                    eAAObject.CoreNetwork.HSGW.TerminatePPPSession();
                    DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PDSN[1].TerminatePPPSession");
                    eAAObject.CoreNetwork.PDSN[1].TerminatePPPSession();
                }
                else
                {
                    // The wrapper handle is not null-checked. A null handle fails on the next
                    // call, and that failure is wrapped below.
                    AirAccessAPI WrapperAPI = (AirAccessAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    DLSMain.InstrumentAPITrace("eAA.CoreNetwork.HSGW.TerminatePPPSession");
                    WrapperAPI.HSGW.TerminatePPPSession();
                    DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PDSN[1].TerminatePPPSession");
                    WrapperAPI.PDSN[1].TerminatePPPSession();
                }
                res = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception ex)
            {
                // Every failure is rethrown as DLSException, so Invoke never returns DLS_ERROR.
                throw new DLSException(ex);

            }
            return res;
        }

    }

    // Kept for Backwards compatibility. Shouldn't be used in new scripts
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateTerminatePPP : TerminatePPP
    {
        /// <summary>
        /// Kept only as a COM- and editor-visible name for TerminatePPP. Its behaviour is
        /// identical.
        /// </summary>
        public InitiateTerminatePPP(DLSMain instance)
            : base(instance)
        {
        }

    }
}
