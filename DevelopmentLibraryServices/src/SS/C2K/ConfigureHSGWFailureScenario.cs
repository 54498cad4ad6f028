using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// <para>This feature is supported with the following server software:</para>
    /// <para>C2K RXTX FW : 21.10.71.32276 onwards</para>
    /// <para>C2K-IS2000 RXTX FW : 11.20.21.11810 onwards</para>
    /// <para>1XEVDO RXTX FW : 15.10.101.33322 onwards</para>
    /// <para>1XEVDO-REVA RXTX FW : 16.10.104.32998 onwards</para>
    /// <para>1XEVDO-REVB RXTX FW : 17.10.107.32847 onwards</para>
    /// </summary>
    /// <remarks>This feature is supported on the 8100 DLX2 emulator only.</remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureHSGWFailureScenario : BaseConfigurationStep
    {
        /// <summary>
        /// Commit passes these values to SimulateFailure as int, so the numbers must not change.
        /// HSGWFailure_SendVSNCPConfigReject takes 3 implicitly, following 2.
        /// </summary>
        public enum HSGWFailureEnum
        {
            /// <summary>
            /// <para>HSGW not available: During Radio Link Protocol establishment, the HRPD Serving Gateway does not not reply to signaling on the A10/A11 interface.</para>
            /// <para>The HSGW will not initiate PPP Temination, so the UE should terminate the PPP link. </para>
            /// </summary>
            HSGWFailure_NoReplySignalingonA10A11 = 1,
            /// <summary>
            /// <para>HSGW not available: After Radio link establishment, the HRPD Serving Gateway neither sends LCP Configuration Request messages to the UE nor responds to LCP Configuration Request messages from the UE. </para>
            /// </summary>
            HSGWFailure_NoSendResponseLCPRequestMsg = 2,
            /// <summary>
            /// <para>No IP address Avaiable: After LCP Negotiation, the HRPD Serving Gateway does not have an IP address to assign to the UE, so the HSGW sends a VSNCP configration Reject with error code 7 followed by an LCP Terminate Request message. </para>
            /// </summary>
            HSGWFailure_SendVSNCPConfigReject
        }
        private HSGWFailureEnum m_HSGWFailure;

        /// <summary>
        /// Configure HSGW Failure reason:
        /// HSGWFailure_NoReplySignalingonA10A11 - HSGW not available: During Radio Link Protocol establishment, the HRPD Serving Gateway does not not reply to signaling on the A10/A11 interface.
        /// The HSGW will not initiate PPP Temination, so the UE should terminate the PPP link. 
        /// HSGWFailure_NoSendResponseLCPRequestMsg - HSGW not available:After Radio link establishment, the HRPD Serving Gateway neither sends LCP Configuration Request messages to the UE nor responds to LCP Configuration Request messages from the UE. 
        /// HSGWFailure_SendVSNCPConfigReject - No IP address Avaiable: After LCP Negotiation, the HRPD Serving Gateway does not have an IP address to assign to the UE, so the HSGW sends a VSNCP configration Reject with error code 7 followed by an LCP Terminate Request message. 
        /// </summary>
        [Description("Configure HSGW Failure reason: "+
        "HSGWFailure_NoReplySignalingonA10A11 - HSGW not available: During Radio Link Protocol establishment, the HRPD Serving Gateway does not not reply to signaling on the A10/A11 interface. "+
        "The HSGW will not initiate PPP Temination, so the UE should terminate the PPP link."+
        "HSGWFailure_NoSendResponseLCPRequestMsg - HSGW not available:After Radio link establishment, the HRPD Serving Gateway neither sends LCP Configuration Request messages to the UE nor responds to LCP Configuration Request messages from the UE. "+
        "HSGWFailure_SendVSNCPConfigReject - No IP address Avaiable: After LCP Negotiation, the HRPD Serving Gateway does not have an IP address to assign to the UE, so the HSGW sends a VSNCP configration Reject with error code 7 followed by an LCP Terminate Request message.")]
        public HSGWFailureEnum HSGWFailure
        {
            get { return m_HSGWFailure; }
            set
            {
                // Any assignment marks the step dirty, even an unchanged one.
                m_HSGWFailure = value;
                m_HSGWFailure_IsDirty = true;
            }
        }

        private bool m_EnableHSGWFailure;

        /// <summary>
        /// Whether enable HSGW Failure, if disable the feature, the Faliure reason will not configured to the emulator.
        /// </summary>
        [Description("Whether enable HSGW Failure, if disable the feature, the Faliure reason will not configured to the emulator."
        )]
        public bool EnableHSGWFailure
        {
            get { return m_EnableHSGWFailure; }
            // Shares the reason's dirty bit. Changing either property resends the whole state:
            // SimulateFailure with the current reason when enabled, ClearFailures when disabled.
            set { m_EnableHSGWFailure = value; m_HSGWFailure_IsDirty = true; }
        }

        /// <summary>
        /// One flag covers both HSGWFailure and EnableHSGWFailure.
        /// </summary>
        private bool m_HSGWFailure_IsDirty;

        [NonSerialized]
        internal C2K C2KRef = null;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ConfigureHSGWFailureScenario(C2K instance)
        {
            this.C2KRef = instance;

            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Failure is disabled and nothing is dirty, so a Commit before any assignment sends
            // nothing.
            m_HSGWFailure = HSGWFailureEnum.HSGWFailure_NoSendResponseLCPRequestMsg;
            m_EnableHSGWFailure = false;
            m_HSGWFailure_IsDirty = false;
        }
        /// <summary>
        /// Applies the HSGW failure configuration to the emulator.
        /// </summary>
        /// <returns>A DLSResultEnum indicating Success or Error</returns>
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR when nothing is dirty. Only validation mode or an actual write
            // returns DLS_SUCCESS.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                //if validation mode is enabled,just return back to command caller
                if (C2KRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return DLSResultEnum.DLS_SUCCESS;

                // Dirty bits
                if (m_HSGWFailure_IsDirty == true)
                {
                    // Reset the dirty bit
                    m_HSGWFailure_IsDirty = false;

                    // B-series platforms use the E2010 eAirAccess object. Every other platform
                    // uses the SR3452 handle.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES == this.C2KRef.DLSRef.m_PlatformType)
                    {
                        eAirAccessAPI eAAObj = ((CeAirAccess)this.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                        if (m_EnableHSGWFailure == true)
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.SimulateFailure(" + this.m_HSGWFailure + ")");
                            // Sends the enum's numeric value, for example 2 for
                            // HSGWFailure_NoSendResponseLCPRequestMsg.
                            eAAObj.CoreNetwork.HSGW.SimulateFailure((int)m_HSGWFailure);
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.ClearFailures()");
                            eAAObj.CoreNetwork.HSGW.ClearFailures();
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                    else
                    {
                        Object aiCoreNetwork;
                        // The handle is cast to AirAccessAPI below. A different instrument type
                        // throws InvalidCastException, which is rewrapped at the catch.
                        aiCoreNetwork = C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        if (m_EnableHSGWFailure == true)
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.SimulateFailure(" + this.m_HSGWFailure + ")");
                            ((IAAHSGW)((AirAccessAPI)aiCoreNetwork).HSGW).SimulateFailure((int)m_HSGWFailure);
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("eAA.CoreNetwork.ClearFailures()");
                            ((IAAHSGW)((AirAccessAPI)aiCoreNetwork).HSGW).ClearFailures();
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with only the message, so the original exception type and stack are
                // lost.
                throw new Exception(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Sets the HSGW failure reason and enable state, then applies them to the emulator.
        /// </summary>
        /// <returns>A DLSResultEnum indicating Success or Error</returns>
        public DLSResultEnum Commit(HSGWFailureEnum HSGWFailure, bool EnableHSGWFailure)
        {
            // Going through the properties marks the step dirty, so outside validation mode this
            // always writes, even with unchanged values.
            this.HSGWFailure = HSGWFailure;
            this.EnableHSGWFailure = EnableHSGWFailure;
            return Commit();
        }
    }
}
