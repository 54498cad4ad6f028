/*
 * Holds one on/off setting for CDMA 1xRTT operation without pre-registration and sends it to the
 * network emulator when Commit runs. Assigning the property marks it dirty. Commit acts only on a
 * dirty value, writes it to MME[0] through the eAirAccess object on the 8100 B-series platform,
 * then clears the flag. The platform and instrument are reached through the shared CoreNetwork
 * reference given to the constructor.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// Toggles the MME[0] option for CDMA 1xRTT operation without pre-registration.
    /// </summary>
    [Serializable()]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureCDMA1xRTTNoPreRegistrationEnabled : BaseConfigurationStep
    {
        #region variable declarations
        private bool m_EnabledCDMA1xRTTNoPreRegistration;
        /// <summary>
        /// Tells Commit whether the value still has to be sent; Commit clears it once it has
        /// handled the value.
        /// </summary>
        private bool m_EnabledCDMA1xRTTNoPreRegistration_IsDirty;
        /// <summary>
        /// The CoreNetwork reference is left out of serialization, so it is not saved with the
        /// setting.
        /// </summary>
        [NonSerialized()]
        internal CoreNetwork coreNetworkRef;
        #endregion

        #region properties

        public bool EnabledCDMA1xRTTNoPreRegistration
        {
            get 
            { 
                return m_EnabledCDMA1xRTTNoPreRegistration; 
            }
            set 
            { 
                m_EnabledCDMA1xRTTNoPreRegistration = value; 
                // Any assignment marks the value dirty, even one equal to the current value, so
                // Commit sends it again.
                m_EnabledCDMA1xRTTNoPreRegistration_IsDirty = true; 
            }
        }
        #endregion

        public ConfigureCDMA1xRTTNoPreRegistrationEnabled(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Starts clean, so false is never pushed unless the property is set.
        /// </summary>
        protected override void InitializeVars()
        {
          
            m_EnabledCDMA1xRTTNoPreRegistration = false;
            m_EnabledCDMA1xRTTNoPreRegistration_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum ret = DLSResultEnum.DLS_SUCCESS;
            try
            {
                // When nothing is dirty, nothing is sent and ret stays DLS_SUCCESS, as in the
                // sibling steps.
                if (m_EnabledCDMA1xRTTNoPreRegistration_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("Enbale TFT controlling =" + m_EnabledCDMA1xRTTNoPreRegistration.ToString());
                    if(coreNetworkRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        // The cast throws if the registered instrument is not a CeAirAccess; the
                        // catch below wraps that failure.
                        eAirAccessAPI z3 = ((Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        z3.CoreNetwork.MME[0].CDMA1xRTTNoPreRegistration = m_EnabledCDMA1xRTTNoPreRegistration;
                        ret = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        // On other platforms the instrument handle is fetched but the value is not
                        // applied, and DLS_ERROR is returned.
                        object NEObj = coreNetworkRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                       
                        ret = DLSResultEnum.DLS_ERROR;

                    }
                    // Both branches clear the flag, so a DLS_ERROR on another platform is not
                    // retried by the next Commit. A thrown exception skips this line and leaves
                    // the value pending.
                    m_EnabledCDMA1xRTTNoPreRegistration_IsDirty = false;
                }                
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return ret;
        }
    };
}
