namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    using System;
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.SS;
    using Miroria.AirAccessLib30;
    using BSCBTS = DevelopmentLibraryServices.SS.C2K.BSC;
    using BSCBTS_BTS = DevelopmentLibraryServices.SS.C2K.BSC.BTS;

    /// <summary>
    /// E2010 : eAA.CDMA.BSC[1]. 
    /// 8100 : Miroria.AirAccessLib30.AATCCHCollection  
    /// Service Configuration for a BSC
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]

    public class ConfigureServiceNegotiation : BaseConfigurationStep
    {
        /// <summary>
        /// Primary is 0, so default(ServiceConfigEnum) equals the Primary default.
        /// </summary>
        public enum ServiceConfigEnum
        {
            ServiceConfig_Primary = 0,
            ServiceConfig_Alternate1,
            ServiceConfig_Alternate2
        };

        /// <summary>
        /// Values are explicit and not contiguous. Commit casts the member to int, so the number
        /// sent is the service option itself, e.g. ServiceOption_32768 sends 32768.
        /// </summary>
        public enum ServiceOptionEnum
        {
            ServiceOption_1 = 1,
            ServiceOption_2 = 2,
            ServiceOption_3 = 3,
            ServiceOption_6 = 6,
            ServiceOption_9 = 9,
            ServiceOption_12 = 12,
            ServiceOption_14 = 14,
            ServiceOption_15 = 15,
            ServiceOption_17 = 17,
            ServiceOption_18 = 18,
            ServiceOption_19 = 19,
            ServiceOption_22 = 22,
            ServiceOption_25 = 25,
            ServiceOption_32 = 32,
            ServiceOption_33 = 33,
            ServiceOption_35 = 35,
            ServiceOption_36 = 36,
            ServiceOption_55 = 55,
            ServiceOption_56 = 56,
            ServiceOption_68 = 68,
            ServiceOption_4100 = 4100,
            ServiceOption_4103 = 4103,
            ServiceOption_32768 = 32768
        }

        /// <summary>
        /// One flag covers all five settings, so changing any one of them resends all of them
        /// together.
        /// </summary>
        bool m_CfgServiceOptions_IsDirty;
        bool m_EnableServiceConfig;
        int m_FFCHRadioConfig;
        int m_RFCHRadioConfig;
        ServiceConfigEnum m_SvcConfig;
        ServiceOptionEnum m_SvcOption;


        #region Properties

        /// <summary>
        /// Sets eAA.CDMA.BSC[1].EnableServiceConfiguration, Optional. Default: false. 
        /// Range: True/false
        /// </summary>
        public bool Enable
        {
            set
            {
                m_EnableServiceConfig = value;
                m_CfgServiceOptions_IsDirty = true;
            }
            get
            {
                return m_EnableServiceConfig;
            }
        }

        /// <summary>
        /// Sets eAA.CDMA.BSC[1].FFCH_RadioConfiguration, Optional. Default: 1. 
        /// Range: 1 - 2
        /// </summary>
        public int FFCH_RadioConfiguration
        {
            set
            {
                m_FFCHRadioConfig = value;
                m_CfgServiceOptions_IsDirty = true;
            }
            get
            {
                return m_FFCHRadioConfig;
            }
        }

        /// <summary>
        /// Sets eAA.CDMA.BSC[1].RFCH_RadioConfiguration, Optional. Default: 1. 
        /// Range: 1 - 2
        /// </summary>
        public int RFCH_RadioConfiguration
        {
            set
            {
                m_RFCHRadioConfig = value;
                m_CfgServiceOptions_IsDirty = true;
            }
            get
            {
                return m_RFCHRadioConfig;
            }
        }

        /// <summary>
        /// Sets eAA.CDMA.BSC[1].ServiceConfigurationType, Optional. Default: Primary. 
        /// Range: Primary, Alternate1 , Alternate2
        /// </summary>
        public ServiceConfigEnum ServiceConfigurationType
        {
            set
            {
                m_SvcConfig = value;
                m_CfgServiceOptions_IsDirty = true;
            }
            get
            {
                return m_SvcConfig;
            }
        }

        /// <summary>
        /// Accesses eAA.CDMA.BSC[1].ServiceOptionType, Optional. Default: ServiceOption_3. 
        /// </summary>
        public ServiceOptionEnum ServiceOptionType
        {
            set
            {
                m_SvcOption = value;
                m_CfgServiceOptions_IsDirty = true;
            }
            get
            {
                return m_SvcOption;
            }
        }

        #endregion  //Properties

        [NonSerialized()]
        internal BSC BSCRef = null;

        /// <summary>
        /// Initializes the Parameters to default values
        /// </summary>
        protected override void InitializeVars()
        {
            m_FFCHRadioConfig = 1;
            m_RFCHRadioConfig = 1;
            m_EnableServiceConfig = false;
            m_SvcConfig = ServiceConfigEnum.ServiceConfig_Primary;
            m_SvcOption = ServiceOptionEnum.ServiceOption_3;
            // The flag is raised after the defaults are set, so the first Commit sends the whole
            // set.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Initializes all the configuration parameters and calls InitializeVars()
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureServiceNegotiation(BSC instance)
        {
            BSCRef = instance;
            InitializeVars();
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CfgServiceOptions_IsDirty = DirtyBitState;
        }


        /// <summary>
        /// Configures the FCH based on the Instrument
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            DLSMain mainRef = BSCRef.C2KRef.DLSRef;
            try
            {
                // The handle is fetched and null-checked on every platform, including the 8100
                // path that never uses it.
                var wrapperAPI = (AirAccessAPI)mainRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR) ;

                if (wrapperAPI == null)
                    throw new Exception("Could not get valid Instrument Handle ");


                // The whole set, including the Enable value, is sent whenever the flag is set, so
                // disabling after an enabled Commit reaches the instrument too.
                if (m_CfgServiceOptions_IsDirty)
                {
                    m_CfgServiceOptions_IsDirty = false;
                    // The FCH frame size is always 20. No property changes it.
                    int FCHFrameSize = 20;

                    // The 8100 B-series uses the eAirAccess object. Other platforms use the SR3452
                    // wrapper, with the same one-based BSC index.
                    if (mainRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        SetCfgServiceOptionsViaEairAccessWrapper(FCHFrameSize);
                    }
                    else
                    {
                    wrapperAPI.BSC[BSCRef.BSCIndex + 1].ConfigureServiceConfiguration(m_SvcConfig,
                                                                    m_EnableServiceConfig,
                                                                    (int)m_SvcOption,
                                                                    FCHFrameSize,
                                                                    m_FFCHRadioConfig,
                                                                    m_RFCHRadioConfig);
                    }
                }

                result = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception ex)
            {
                // Every failure, including the null-handle case, is rethrown with the full
                // exception text in the message.
                throw new Exception("Exception while ConfigureServiceOptions for CDMA BSC " + ex);
            }
            return result;
        }

        /// <summary>
        /// Configure Service Options for 9 series.
        /// </summary>
        private void SetCfgServiceOptionsViaEairAccessWrapper(int FCHFrameSize)
        {
            // The emulator object is resolved here through the E2010 instrument entry, separately
            // from the wrapper handle Commit fetched.
            eAirAccess.API.eAirAccessAPI eAAObject = ((CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + (BSCRef.BSCIndex + 1).ToString() + "].ConfigureServiceConfiguration", m_SvcConfig, m_EnableServiceConfig, m_SvcOption, FCHFrameSize, m_FFCHRadioConfig, m_RFCHRadioConfig);
            eAAObject.CDMA.BSC[BSCRef.BSCIndex + 1].ConfigureServiceConfiguration(m_SvcConfig,
                                                                                  m_EnableServiceConfig,
                                                                                  m_SvcOption,
                                                                                  FCHFrameSize,
                                                                                  m_FFCHRadioConfig,
                                                                                  m_RFCHRadioConfig);
        }

        /// <summary>
        /// LEGACY - DO NOT USE. To be maintained till TaDa scripts migrated to new API
        /// Configures the FCH based on the Instrument
        /// </summary>
        /// <param name="ServiceConfiguration"></param>
        /// <param name="EnableServiceConfiguration"></param>
        /// <param name="ServiceOption"></param>
        /// <param name="FFCHRadioConfiguration"></param>
        /// <param name="RFCHRadioConfiguration"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(ServiceConfigEnum ServiceConfiguration, bool EnableServiceConfiguration, ServiceOptionEnum ServiceOption, int FFCHRadioConfiguration, int RFCHRadioConfiguration)
        {
            // Every setter raises the shared dirty flag, so Commit sends all five values on every
            // call.
            ServiceConfigurationType = ServiceConfiguration;
            ServiceOptionType = ServiceOption;
            Enable = EnableServiceConfiguration;
            RFCH_RadioConfiguration = RFCHRadioConfiguration;
            FFCH_RadioConfiguration = FFCHRadioConfiguration;
            return this.Commit();
        }
    }

}
