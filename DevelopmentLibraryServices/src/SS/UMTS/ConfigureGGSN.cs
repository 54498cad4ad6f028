using System;

using System.Runtime.InteropServices;
using System.Windows.Forms;

using eAirAccess.API;
using AirAccessHSLib;




namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary> Gateway GPRS Support Node (GGSN)  configuration
    /// <p>
    /// <u>Definition</u>: This configuration step allows to configure a specific GGSN
    /// <p>
    /// <u>Physical configuration</u>: there is no physical configuration associated to this network configuration
    /// </summary> 
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
    public class ConfigureGGSN : BaseConfigurationStep
    {
        // an instance of the parent object
        [NonSerialized]
        private DLSMain DLSRef;

        #region Set/Get
        // UEIPAddress
        //-----------------------------------------
        private String m_UEIPaddress;
        private String m_UEGateway;
        private String m_UEPrimaryDNS;
        private String m_UESecondaryDNS;
        private Boolean m_UEIPaddr_IsDirty = false;
        private Boolean m_UEGateway_IsDirty = false;
        private Boolean m_UEPrimDNS_IsDirty = false;
        private Boolean m_UESecDNS_IsDirty = false;
        /// <summary>
        /// Method to specify the parameter to be set value for paramater GPRSUEIPAddress, <br>
        /// </summary> 
        /// <remarks> Mandatory Parameter
        /// </remarks> 
        public String UEIPAddress
        {
            set
            {
                m_UEIPaddress = value;
                m_UEIPaddr_IsDirty = true;
            }
            get
            {
                return m_UEIPaddress;
            }
        }

        /// <summary>
        /// Method to specify the parameter to be set value for paramater  GGSNPrimaryDNS , <br>
        /// </summary> 
        /// <remarks> Mandatory Parameter
        /// </remarks> 
        public String PrimaryDNS
        {
            set
            {
                m_UEPrimaryDNS = value;
                m_UEPrimDNS_IsDirty = true;
            }
            get
            {
                return m_UEPrimaryDNS;
            }
        }
        /// <summary>
        /// Method to specify the parameter to be set value for paramater  GGSNSecondaryDNS , <br>
        /// </summary> 
        /// <remarks> Mandatory Parameter
        /// </remarks> 
        public String SecondaryDNS
        {
            set
            {
                m_UESecondaryDNS = value;
                m_UESecDNS_IsDirty = true;
            }
            get
            {
                return m_UESecondaryDNS;
            }
        }
        #endregion


        // Start of class implementation
        //=======================================================

        // Class Constructor
        //------------------------------------------------------------
        public ConfigureGGSN(DLSMain instance)
        {
            //Set the DLSRef of the Util
            DLSRef = instance;
            InitializeVars();
            this.SetDirtyBits(false);
        }



        /// <summary>
        /// m_UEGateway_IsDirty is not reset here and nothing shown ever reads it.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            //Network configurations
            m_UEIPaddr_IsDirty = DirtyBitState;
            m_UEPrimDNS_IsDirty = DirtyBitState;
            m_UESecDNS_IsDirty = DirtyBitState;
        }

        //Default values to be set
        //--------------------------------------------------------------------
        protected override void InitializeVars()
        {
            //Network configurations
            //-------------------------------
            m_UEIPaddress = "192.168.0.55";
            m_UEPrimaryDNS = "0.0.0.0";
            m_UESecondaryDNS = "0.0.0.0";
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                switch (DLSRef.m_PlatformType)
                {
                    case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
                        //Use this instrument for configuration of Network parameters
                        DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence");

                        bool isNEInstrumentPresent = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent
                                    [DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.E2010S_NE];


                        // A missing E2010 on a B-series platform is only traced and reported as
                        // success, so the caller cannot tell that nothing was configured.
                        if (isNEInstrumentPresent == true)
                        {

                            Instruments.CeAirAccess AABseriesAPI = (Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                            eAirAccessAPI pAABSeriesAPI = AABseriesAPI.m_eAAObj;

                            // Configure GPRS UE IP Address
                            // Ue IP Address applies only for E2010
                            if (m_UEIPaddr_IsDirty == true)
                            {
                                // The flag is cleared before the instrument call, so if the call
                                // throws, the value counts as sent and a later Commit will not
                                // retry it unless the property is set again.
                                m_UEIPaddr_IsDirty = false;

                                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.GGSN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR, m_UEIPaddress);
                                pAABSeriesAPI.CoreNetwork.GGSN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR, m_UEIPaddress);

                            }

                            // Configure GPRS Prim DNS  
                            if (m_UEPrimDNS_IsDirty == true)
                            {
                                m_UEPrimDNS_IsDirty = false;

                                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.GGSN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM, m_UEPrimaryDNS);
                                pAABSeriesAPI.CoreNetwork.GGSN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM, m_UEPrimaryDNS);

                            }

                            // Configure GPRS Secondary DNS
                            if (m_UESecDNS_IsDirty == true)
                            {
                                m_UESecDNS_IsDirty = false;

                                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.GGSN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC, m_UESecondaryDNS);
                                pAABSeriesAPI.CoreNetwork.GGSN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC, m_UESecondaryDNS);

                            }

                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("UMTS_ONLY: Warning - Unable to configure GGSN Network, Instrument not present");
                            return DLSResultEnum.DLS_SUCCESS;
                        }
                        rc = DLSResultEnum.DLS_SUCCESS;
                        break;

                    case DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES:
                        //Use this instrument for configuration of Network parameters

                        bool isSR3420Present = ((DevelopmentLibraryServices.Platforms.C8100_QSeries)DLSRef.SelectedPlaform).IsInstrumentPresent
                                    [DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3420];


                        // On Q-series a missing SR3420 returns DLS_ERROR, unlike the B-series
                        // branch, which returns success.
                        if (isSR3420Present == true)
                        {
                            DLSMain.InstrumentAPITrace("UMTS_ONLY: Setting GGSN parameters");

                            Instruments.CAirAccessHS AABseriesAPI = (Instruments.CAirAccessHS)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR];
                            AirAccessHSLib.AirAccessHSAPI pAABSeriesAPI = AABseriesAPI.m_AAObj;

                            // Configure GPRS UE IP Address
                            if (m_UEIPaddr_IsDirty == true)
                            {
                                m_UEIPaddr_IsDirty = false;

                                DLSMain.InstrumentAPITrace("AA.CN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR, m_UEIPaddress);
                                pAABSeriesAPI.CN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR, m_UEIPaddress);

                            }

                            // Configure GPRS Prim DNS  
                            if (m_UEPrimDNS_IsDirty == true)
                            {
                                m_UEPrimDNS_IsDirty = false;

                                DLSMain.InstrumentAPITrace("AA.CN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM, m_UEPrimaryDNS);
                                pAABSeriesAPI.CN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM, m_UEPrimaryDNS);

                            }

                            // Configure GPRS Secondary DNS
                            if (m_UESecDNS_IsDirty == true)
                            {
                                m_UESecDNS_IsDirty = false;

                                DLSMain.InstrumentAPITrace("AA.CN.SetIPParam",
                                    AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC, m_UESecondaryDNS);
                                pAABSeriesAPI.CN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC, m_UESecondaryDNS);

                            }

                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Cannot configure GGSN parameters without a SR3420");
                            return DLSResultEnum.DLS_ERROR;
                        }
                        rc = DLSResultEnum.DLS_SUCCESS;
                        break;

                    // Platforms other than B-series and Q-series throw; the catch below rewraps
                    // this, so the caller sees the prefixed message.
                    default:
                        throw new System.Exception("ConfigureGGSN.Commit not supported for Selected Platform");
                }
                return rc;
            }
            catch (System.Exception exp)
            {
                // Rethrows as a plain System.Exception rather than a DLSException, unlike the UE
                // capability step, so callers catching DLSException will miss it.
                throw new System.Exception("Error occurred during ConfigureGGSN Commit" + exp.Message);
            }
        }
        /// <summary> Convenient function to configure all the parameters in one command
        /// <p> 
        /// This function act on the E2010/SR3420 instrument  and all the parameters of this step 
        /// </summary> 
        /// <param name="UEIPAddress">
        /// GPRS UE IP Address. Corresponds class element <see cref="ConfigureGGSN.UEIPAddress">UEIPAddress</see>
        /// </param>  
        /// <param name="PrimaryDNS">
        /// GPRS Primary DNS Address. Corresponds class element <see cref="ConfigureGGSN.PrimaryDNS">PrimaryDNS</see>
        /// </param>  
        /// <param name="SecondaryDNS">
        /// GPRS Secondary DNS Address. Corresponds class element <see cref="ConfigureGGSN.SecondaryDNS">SecondaryDNS</see>
        /// </param>  
        public DLSResultEnum Commit(String UEIPAddress, String PrimaryDNS, String SecondaryDNS)
        {
            // Each setter marks its field dirty even when the value is unchanged, so all three
            // parameters are always sent by this overload.
            this.UEIPAddress = UEIPAddress;
            this.PrimaryDNS = PrimaryDNS;
            this.SecondaryDNS = SecondaryDNS;

            return Commit();
        }
    }
}
