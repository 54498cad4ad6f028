using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using AirAccessLib30 = Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    /// <summary>
    /// Holds supplemental channel settings for one BSC and pushes them to the network emulator on
    /// Commit. Each setter marks the step dirty so Commit only sends when something changed.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSCH :BaseConfigurationStep
    {
        private bool m_CfgSCH_IsDirty = false;
        private ServiceConfigEnum m_SvcConfig;
        private bool m_EnableFSCH;
        private bool m_EnableRSCH;
        private int m_FSCHRadioCfg;
        private int m_RSCHRadioCfg;
        private SCHCodingEnum m_FSCHCoding;
        private SCHCodingEnum m_RSCHCoding;
        private SCHMuxOptionEnum m_FSCH_MUXOption;
        private SCHMuxOptionEnum m_RSCH_MUXOption;
        /// <summary>
        /// Not serialized, so a deserialized instance has a null BSCRef and Commit would fail on
        /// its first dereference until the reference is set again.
        /// </summary>
        [NonSerialized]
        internal BSC BSCRef = null; //store Object Ref of BSC..

        //#########################################################
        //				Constructor
        //#########################################################
        public ConfigureSCH(BSC instance)
        {
            BSCRef = instance;
            // Defaults are applied and the step starts dirty, so the first Commit always sends the
            // full configuration even if no property was touched.
            InitializeVars();
        }

        //#########################################################
        //				 public Enumeration Enums
        //#########################################################
        public enum SCHCodingEnum    //LHS Name = pInstrument->Params()->ccAASCHCoding_ConvolutionalOnly
        {
            AASCHCoding_ConvolutionalOnly = 0,
            AASCHCoding_ConvolutionalOrTurbo = 1
        }
        public enum SCHMuxOptionEnum    //LHS Name = pInstrument->Params()->ccMuxOption_0x3
        {
            /// <summary>
            /// Numeric values are the decimal form of the hex in each name; the value is cast
            /// straight to the library enum,
            /// so the number, not the name, reaches the instrument.
            /// </summary>
            MuxOption_0x3 = 3,							// RS 1,2 (9.6, 14.4 kbps), Mux PDU #0
            MuxOption_0x909 = 2313,						// RS 1,2 (9.6, 14.4 kbps), Mux PDU #0, LLAC (no SCR), no FCS
            MuxOption_0x809 = 2057,						// RS 1,2 (9.6, 14.4 kbps), Mux PDU #0, LLAC (50%  SCR)
            MuxOption_0x811 = 2065,						// RS 1,2 (9.6, 14.4 kbps), Mux PDU #0, LLAC (60%  SCR)
            MuxOption_0x821 = 2081,						// RS 1,2 (9.6, 14.4 kbps), Mux PDU #0, LLAC (90%  SCR)
            MuxOption_0x905 = 2309,						// RS 1
            MuxOption_0x911 = 2321,						// RS 2
            /// <summary>
            /// 0x921 is 2337, matching its name.
            /// </summary>
            MuxOption_0x921 = 2337
        }
        public enum ServiceConfigEnum
        {
            ServiceConfig_Primary = 0,
            ServiceConfig_Alternate1 = 1,
            ServiceConfig_Alternate2 = 2
        }

        //#########################################################
        //				 Exposed public properties..
        //#########################################################
        public ServiceConfigEnum ServiceConfigurationType
        {
            get { return m_SvcConfig; }
            set { this.m_SvcConfig = value; m_CfgSCH_IsDirty = true; }
        }

        public bool EnableFSCH
        {
            get { return m_EnableFSCH; }
            set { this.m_EnableFSCH = value; m_CfgSCH_IsDirty = true; }
        }

        public bool EnableRSCH
        {
            get { return m_EnableRSCH; }
            set { this.m_EnableRSCH = value; m_CfgSCH_IsDirty = true; }
        }
        public int FSCHRadioConfiguration
        {
            get { return m_FSCHRadioCfg; }
            set { this.m_FSCHRadioCfg = value; m_CfgSCH_IsDirty = true; }
        }

        public int RSCHRadioConfiguration
        {
            get { return m_RSCHRadioCfg; }
            set { this.m_RSCHRadioCfg = value; m_CfgSCH_IsDirty = true; }
        }

        public SCHCodingEnum FSCHCodingScheme
        {
            get { return m_FSCHCoding; }
            set { this.m_FSCHCoding = value; m_CfgSCH_IsDirty = true; }
        }

        public SCHCodingEnum RSCHCodingScheme
        {
            get { return m_RSCHCoding; }
            set { this.m_RSCHCoding = value; m_CfgSCH_IsDirty = true; }
        }

        public SCHMuxOptionEnum FSCHMUXOption
        {
            get { return m_FSCH_MUXOption; }
            set { this.m_FSCH_MUXOption = value; m_CfgSCH_IsDirty = true; }
        }

        public SCHMuxOptionEnum RSCHMUXOption
        {
            get { return m_RSCH_MUXOption; }
            set { this.m_RSCH_MUXOption = value; m_CfgSCH_IsDirty = true; }
        }

        //Default value assignment..
        protected override void InitializeVars()
        {
            m_SvcConfig = ServiceConfigEnum.ServiceConfig_Primary;
            m_EnableFSCH = false;
            m_EnableRSCH = false;
            // Radio configuration 3 is the default for both directions.
            m_FSCHRadioCfg = 3;
            m_RSCHRadioCfg = 3;
            m_FSCHCoding = SCHCodingEnum.AASCHCoding_ConvolutionalOnly;
            m_RSCHCoding = SCHCodingEnum.AASCHCoding_ConvolutionalOnly;
            m_FSCH_MUXOption = SCHMuxOptionEnum.MuxOption_0x3;
            m_RSCH_MUXOption = SCHMuxOptionEnum.MuxOption_0x3;

            // Marks the fresh defaults as pending so they are sent on the next Commit.
            this.SetDirtyBits(true);
        }

        /// <summary>
        /// This method is function to set dirty bit for Configure SCH which is config content dirty bits
        /// </summary>
        /// <inheritdoc />
        /// <param name="DirtyBitState">
        /// TRUE - To mark dirty bit after customer changed value
        /// FALSE - To clear dirty bit after commiting value
        /// </param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
                m_CfgSCH_IsDirty = DirtyBitState;
        }

        //#########################################################
        /// <summary>
        /// This method applies Configured values to CDMA Call Processing system.
        /// </summary>
        // ###############################################################
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR only on paths that throw; any path that returns normally returns
            // DLS_SUCCESS, including when nothing was dirty.
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            DLSMain DLSRef = this.BSCRef.C2KRef.DLSRef;
            try
            {
                // Get a local variable to hold the instrument object..
                object eAirAccessObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                // The handle is fetched and checked even on the 8100 B-series path, which does not
                // use it, so a missing SR3452 handle fails Commit on that platform too.
                if (eAirAccessObj == null)
                    throw new Exception("Could not get valid Instrument Handle ");

                if (this.m_CfgSCH_IsDirty == true)
                {
                    // The dirty bit is cleared before the instrument call, so if the call throws
                    // the settings are not retried by the next Commit unless a property is set
                    // again.
                    m_CfgSCH_IsDirty = false;
                    // Passed as the symmetric radio configuration duration; the wrapper path
                    // passes the same 20 as a literal, so both must be changed together.
                    int symmetricRCDuration = 20;	// Symmetric Radio Config Duration

                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        // The 8100 B-series platform goes through the E2010 wrapper object instead
                        // of the SR3452 handle.
                        SetCfgSCHViaEairAccessWrapper();
                    }
                    else
                    {
                        ((Miroria.AirAccessLib30.IAABSC)((Miroria.AirAccessLib30.IAABSCCollection)((Miroria.AirAccessLib30.IAirAccessAPI)eAirAccessObj).BSC)[BSCRef.BSCIndex + 1]).ConfigureSCH(
                                (Miroria.AirAccessLib30.BSCSCHEnum3)(m_SvcConfig),
                                (Miroria.AirAccessLib30.AASCHEnum)((uint)AirAccessLib30.AASCHEnum.AASCHEnum_Both), symmetricRCDuration,
                                m_EnableFSCH, m_FSCHRadioCfg, (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_FSCH_MUXOption),
                                (AirAccessLib30.AASCHCodingEnum)(m_FSCHCoding), m_EnableRSCH, m_RSCHRadioCfg,
                                (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_RSCH_MUXOption),
                                (AirAccessLib30.AASCHCodingEnum)(m_RSCHCoding));
                    }
                }

                RetVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception MyThrownException)
            {
                // Every failure, including the missing-handle case, is rethrown as a plain
                // Exception whose message embeds the inner exception text; the original is not
                // kept as InnerException.
                throw new Exception("Exception while ConfigureSCH for CDMA BSC " + MyThrownException);
            }

            return (RetVal);
        }

        /// <summary>
        /// Same call as the non-B-series branch of Commit, but through the E2010 wrapper's
        /// eAirAccess object, with an API trace first. Casts the instrument entry directly, so a
        /// missing or differently typed E2010 entry throws here.
        /// </summary>
        private void SetCfgSCHViaEairAccessWrapper()
        {
            eAirAccess.API.eAirAccessAPI eAAObj = ((Instruments.CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + (BSCRef.BSCIndex + 1).ToString() + "].ConfigureSCH",
                m_SvcConfig,
                (Miroria.AirAccessLib30.AASCHEnum)((uint)AirAccessLib30.AASCHEnum.AASCHEnum_Both), 20, m_EnableFSCH, m_FSCHRadioCfg,
                (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_FSCH_MUXOption),
                (AirAccessLib30.AASCHCodingEnum)(m_FSCHCoding), m_EnableRSCH, m_RSCHRadioCfg,
                (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_RSCH_MUXOption),
                (AirAccessLib30.AASCHCodingEnum)(m_RSCHCoding));
            ((Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[BSCRef.BSCIndex + 1]).ConfigureSCH(
                (Miroria.AirAccessLib30.BSCSCHEnum3)(m_SvcConfig),
                (Miroria.AirAccessLib30.AASCHEnum)((uint)AirAccessLib30.AASCHEnum.AASCHEnum_Both), 20,
                m_EnableFSCH, m_FSCHRadioCfg, (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_FSCH_MUXOption),
                (AirAccessLib30.AASCHCodingEnum)(m_FSCHCoding), m_EnableRSCH, m_RSCHRadioCfg,
                (Miroria.AirAccessLib30.AASCHMuxOptionEnum3)(m_RSCH_MUXOption),
                (AirAccessLib30.AASCHCodingEnum)(m_RSCHCoding)
                );
        }

        //#########################################################
        // Commit
        /// <summary>
        /// This method updates Configured values to CDMA Call Processing system.
        /// </summary>
        /// <inheritdoc />
        /// <returns>
        /// RetVal, one of the values from the DLSResultEnum.
        /// </returns>
        /// <param name="SvcConfigType">
        /// Specifies the service configuration to modify. Service configuration is used to define the service options and radio configurations
        /// valid for a particular call.
        /// <list type="table">
        ///  <listheader>
        ///   <term>Term</term>
        ///   <description>Description</description>
        ///  </listheader>
        ///  <item>
        ///   <term>ServiceConfig_Primary</term>
        ///   <description>Associate SCH Configuration with primary service</description>
        ///  </item>
        ///  <item>
        ///   <term>ServiceConfig_Alternate1</term>
        ///   <description>Associate SCH Configuration with alternate #1 service</description>
        ///  </item>
        ///  <item>
        ///   <term>ServiceConfig_Alternate2</term>
        ///   <description>Associate SCH Configuration with alternate #2 service</description>
        ///  </item>
        /// </list>
        /// </param>
        /// <param name="EnableFSCH">
        /// When selected, indicates that Fundamental Channel is enabled.
        /// </param>
        /// <param name="FSCHCoding">
        /// Selects Fundamental Turbo or Convolutional coding.
        /// </param>
        /// <param name="FSCHRadioCfg">
        /// Indicates the Radio Configuration value for the Fundamental Channel; must be even (2, 4, 6, 8...20) for backward
        /// compatibility and odd (1, 3, 5, 7...19) for forward compatibility.
        /// </param>
        /// <param name="FSCHMUXOption">
        /// Indicates the mux option value for the Fundamental Channel, same as Radio Configuration value.
        /// </param>
        /// <param name="EnableRSCH">
        /// When selected, indicates that Fundamental Channel has been enabled.
        /// </param>
        /// <param name="RSCHCoding">
        /// Selects Supplemental Turbo or Convolutional coding.
        /// </param>
        /// <param name="RSCHRadioCfg">
        /// Indicates the Radio Configuration value for the Supplemental channel. In backward compatibility, specifies an
        /// even integer from 2 to 20, while in forward compatibility, its an odd integer from 1 to 19.
        /// </param>
        /// <param name="RSCHMuxOption">
        /// Indicates the Mux option value for the Supplemental channel, same as Radio Configuration value.
        /// </param>
        public DLSResultEnum Commit(ServiceConfigEnum SvcConfigType,
                                    bool EnableFSCH,
                                    SCHCodingEnum FSCHCoding,
                                    int FSCHRadioCfg,
                                    SCHMuxOptionEnum FSCHMUXOption,
                                    bool EnableRSCH,
                                    SCHCodingEnum RSCHCoding,
                                    int RSCHRadioCfg,
                                    SCHMuxOptionEnum RSCHMuxOption)
        {
            // Each setter marks the step dirty, so this overload always sends to the instrument
            // even when the values equal the current ones.
            this.ServiceConfigurationType = SvcConfigType;
            this.EnableFSCH = EnableFSCH;
            this.FSCHCodingScheme = FSCHCoding;
            this.FSCHRadioConfiguration = FSCHRadioCfg;
            this.FSCHMUXOption = FSCHMUXOption;
            this.EnableRSCH = EnableRSCH;
            this.RSCHCodingScheme = RSCHCoding;
            this.RSCHRadioConfiguration = RSCHRadioCfg;
            this.RSCHMUXOption = RSCHMuxOption;

            // Any failure arrives as an exception from Commit, not as a DLS_ERROR return.
            return (Commit());
        }
    }
}
