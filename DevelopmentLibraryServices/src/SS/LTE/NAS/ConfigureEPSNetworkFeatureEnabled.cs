using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// Configures whether MME 0 includes the EPS network feature support element.
    /// </summary>
    [Serializable]
    public class ConfigureEPSNetworkFeatureEnabled : BaseConfigurationStep
    {
        [NonSerialized]
        internal NAS NASRef = null;
        [Category("EPSNetworkFeatureIncluded")]
        [Description("Enable flag for EPSNetworkFeatureIncluded True includes EPSNetworkFeature and False removes EPSNetworkFeature ")]
        public bool EPSNetworkFeatureIncluded
        {
            get { return m_bEPSNetworkFeatureIncluded; }
            // The value is always marked dirty, even when it is unchanged, so the next Commit
            // resends it.
            set
            {
                this.m_bEPSNetworkFeatureIncluded = value;
                this.m_bEPSNetworkFeatureIncluded_IsDirty = true;
            }
        }
        internal bool m_bEPSNetworkFeatureIncluded = true;
        internal bool m_bEPSNetworkFeatureIncluded_IsDirty = false;

        /// <constructor>
        /// Constructor. Instantiates an instance of the class. 
        /// </constructor>
        /// <param name="instance">class parent instance</param>
        public ConfigureEPSNetworkFeatureEnabled(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            m_bEPSNetworkFeatureIncluded = true;
            // A new step starts dirty, so the first Commit always sends the default of true.
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_bEPSNetworkFeatureIncluded_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// This method commits the settings to the instruments in the selected platform. Use this method to 
        /// configure and apply the settings to the instruments in the selected platform.
        /// Note: Only the settings that have been changed and are pending commit are applied by this method.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;
            // The handle is fetched before the dirty check, so a platform without the emulator
            // fails even when nothing is pending.
            eAirAccess.API.eAirAccessAPI eAA = (eAirAccess.API.eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
            int iMMEIndex = 0;
            if (m_bEPSNetworkFeatureIncluded_IsDirty != false)
            {
                // The flag is cleared before the call, so if the call throws the change is not
                // retried.
                m_bEPSNetworkFeatureIncluded_IsDirty = false;
                // The trace is labelled Get even though this call sets the value.
                DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + iMMEIndex.ToString() + "].ConfigureEPSNetworkFeatureEnabled",m_bEPSNetworkFeatureIncluded);
                eAA.CoreNetwork.MME[iMMEIndex].ConfigureEPSNetworkFeatureEnabled(m_bEPSNetworkFeatureIncluded);
                retCode = DLSResultEnum.DLS_SUCCESS;
            }            
            return retCode;
        }

    }
}
