/*
 * Reads a Q-series platform configuration XML from the path given as value and copies its settings
 * onto the Q-series platform object held by m_DLSRef. That object comes straight from
 * SelectedPlaform, or through GetQSeriesObject when the combined B/Q platform type is selected.
 * Instrument enable flags, IP addresses, the network configuration, the test mode and the
 * calibration file path are read in turn. Every lookup uses the same "Platforms.8100-Q
 * Series.Platform" section and the namespace manager built once from the document, and most values
 * are traced. ConfigurePSCSF is called only after the network configuration has been stored.
 */
using System;
using System.Xml;

namespace DevelopmentLibraryServices
{
	public partial class DLSUtilities : Miroria.TestManager.IInstrument
	{
        /// <summary>
        /// value must be a string path, because the casts below throw InvalidCastException for any
        /// other type.
        /// </summary>
        private void ConfigureDLSForQSeries(object value)
        {
            string objWavePath = (String)value;
            // The path is stored in m_strPlatformFile before any parsing, so the field is updated
            // even if a later step throws.
            m_strPlatformFile = (String)value;
            Miroria.Crypto crypto = new Miroria.Crypto(objWavePath);
            crypto.Encrypted = false;
            XmlDocument configDoc = crypto.Document;
            // This namespace manager is passed to every lookup below, so it has to be built before
            // the first one.
            XmlNamespaceManager nsmgr = ExtractSchemas(configDoc);
            DevelopmentLibraryServices.Platforms.C8100_QSeries qseriesPlatformObj = null;
            // For QSeries_BandSeries the selected platform is a combined object, and its Q-series
            // part is reached through GetQSeriesObject. Any other type is cast directly to
            // C8100_QSeries, which throws if the selected platform is another class.
            if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.QSeries_BandSeries)
            {
                DevelopmentLibraryServices.Platforms.C8100_BAndQSeries b_q_PlatfomObj = (DevelopmentLibraryServices.Platforms.C8100_BAndQSeries)m_DLSRef.SelectedPlaform;
                qseriesPlatformObj = b_q_PlatfomObj.GetQSeriesObject;
            }
            else
            {
                qseriesPlatformObj = (DevelopmentLibraryServices.Platforms.C8100_QSeries)m_DLSRef.SelectedPlaform;
            }


            DLSLogging.Trace("Reading Platform File");
            bool enableUMTS_GSM = returnStatusOfXPath(configDoc, "Available Instruments.QSeries SR3420 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("enableUMTS_GSM"+enableUMTS_GSM);
            // Each enable flag is written into IsInstrumentPresentEx, indexed by its
            // AvailableInstrumentEnum member.
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3420] = enableUMTS_GSM;
            bool enableWTS_1 = returnStatusOfXPath(configDoc, "Available Instruments.QSeries WTS_122 #1 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("enableWTS_1" + enableWTS_1);
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.WTS122_1] = enableWTS_1;


            // SR8078Enabled is kept in its own variable because it later decides whether the TCU
            // address and the test configuration are applied.
            bool SR8078Enabled = returnStatusOfXPath(configDoc, "Available Instruments.QSeries SR8078 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("SR8078Enabled" + SR8078Enabled);
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR8078    ] = SR8078Enabled;
            

            bool enableCDMA_1x = returnStatusOfXPath(configDoc, "Available Instruments.QSeries SR3452 #1 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("enableCDMA_1x 3452 #1" + enableCDMA_1x);
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3452_1] = enableCDMA_1x;
            // enableCDMA_1x is reused for slot #2. The slot #1 value has already been stored under
            // SR3452_1, so overwriting the variable loses nothing.
            enableCDMA_1x = returnStatusOfXPath(configDoc, "Available Instruments.QSeries SR3452 #2 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("enableCDMA_1x 3452 #2" + enableCDMA_1x);
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3452_2] =  enableCDMA_1x;

            bool enableCDMA_EVDO = returnStatusOfXPath(configDoc, "Available Instruments.QSeries SR3462 Enabled", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("enableCDMA_EVDO 3462" + enableCDMA_EVDO);
            qseriesPlatformObj.IsInstrumentPresentEx[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3462] = enableCDMA_EVDO;
           
            // When SR8078 is disabled, TCUIPAddress is left unchanged.
            if (SR8078Enabled)
            	qseriesPlatformObj.TCUIPAddress = returnDataOfXPath(configDoc, "SR8078 Test Configuration Unit.SR8078 IP Address", "Platforms.8100-Q Series.Platform", nsmgr);
            // The WTS and hypervisor addresses are read and stored whatever the instrument flags
            // say.
            String IPWTS = returnDataOfXPath(configDoc,"WTS Configuration.WTS IPAddress", "Platforms.8100-Q Series.Platform", nsmgr);
            qseriesPlatformObj.HypervisorIPAddress = returnDataOfXPath(configDoc, "WTS Configuration.Hypervisor IP Address", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("WTSIPAddress"+IPWTS);
            qseriesPlatformObj.WTSIPAddress = IPWTS;
            
            
            // nwConfig starts as the cast value -1. Every switch case either assigns a member or
            // throws, so -1 is never stored in NetworkConfiguration.
            DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum nwConfig = (DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum) ( -1);
            string nwConfigString = returnDataOfXPath(configDoc, "QSeriesNetwork Configuration Type.Network Configuration Type", "Platforms.8100-Q Series.Platform", nsmgr);

            DLSLogging.Trace("Network_Configuration" + nwConfigString);
            // The text must match a case exactly, including spacing and letter case. For example,
            // the case "1 - BSC, 1-eAN" has no spaces around its second hyphen, so a file value "1
            // - BSC, 1 - eAN" reaches default and throws NotSupportedException. A null value also
            // reaches default.
            switch (nwConfigString)
            {
                case "0 - None":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_None;
                    break;
                case "1 - eNodeB":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB;
                    break;

                case "1 - eNodeB, 1 - BSC, 1 - eAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN;
                    break;

                case "1 - eNodeB, 1 - BSC, 1 - eAN, 1 - UTRAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN;
                    break;

                case "1 - eNodeB, 1 - UTRAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN;
                    break;

                case "1 - eNodeB, 2 - UTRAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN;
                    break;

                case "1 - eNodeB, 1 - UTRAN, 1 - GERAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN;
                    break;

                case "1 - eNodeB, 1 - GERAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN;
                    break;

                case "1 - eNodeB, 1 - BSC":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC;
                    break;

                case "1 - eNodeB, 1 - BSC, 1 - UTRAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN;
                    break;

                case "1 - UTRAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN;
                    break;

                case "2 - UTRAN":
                   nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2UTRAN;
                    break;

                case "1 - BSC":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1BSC;
                    break;

                case "1 - BSC, 1-eAN":
                    nwConfig = DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1BSC_1eAN;
                    break;
		default:
                    throw new System.NotSupportedException("Unsupported network configuration: " + nwConfigString);
            }

                // NetworkConfiguration is assigned before ConfigurePSCSF runs, so that call always
                // happens after the new value is in place.
                qseriesPlatformObj.NetworkConfiguration = nwConfig;
                ConfigurePSCSF();
			

            
			// Configuration and Mode are always read, but they are applied only when SR8078 is
			// enabled. cdmaDiv is only traced.
			string Configuration = returnDataOfXPath(configDoc, "Test Configuration.Configuration", "Platforms.8100-Q Series.Platform", nsmgr);
            string Mode = returnDataOfXPath(configDoc, "Test Configuration.Mode", "Platforms.8100-Q Series.Platform", nsmgr);

            bool cdmaDiv = returnStatusOfXPath(configDoc, "Test Configuration.CDMA Diversity", "Platforms.8100-Q Series.Platform", nsmgr);
            DLSLogging.Trace("Configuration:" + Configuration + " Mode : " + Mode + " CDMA_Diversity: " + cdmaDiv);
            if (SR8078Enabled)
			{
            	qseriesPlatformObj.TestConfiguration = Configuration;

				// Unlike the network configuration switch, an unknown or null Mode throws nothing
				// here. Any text other than the two exact strings sets TCUPath to INVALID.
				switch (Mode)
				{
					case "Combined Mode":
						qseriesPlatformObj.TCUPath = DevelopmentLibraryServices.Platforms.C8100_QSeries.TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE;
						break;
					case"Dedicated Mode":
						qseriesPlatformObj.TCUPath = DevelopmentLibraryServices.Platforms.C8100_QSeries.TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE;
						break;
					default :
						qseriesPlatformObj.TCUPath = DevelopmentLibraryServices.Platforms.C8100_QSeries.TCUPathConfigEnum.INVALID;
						break;
				}

				// The trace text names m_bEnableAntennaMapping, but the only value it logs is
				// TCUPath.
				DLSLogging.Trace("m_bEnableAntennaMapping is False:"+"TCUPath:"+qseriesPlatformObj.TCUPath);

			}
            // The calibration path is queried directly, and the "//" prefix searches the whole
            // document. If no node matches, the XmlNodeList indexer returns null for index 0 and
            // reading InnerText throws NullReferenceException. When several nodes match, only the
            // first one is used.
            String CalibFile = configDoc.SelectNodes("//" + AdjustXPath("Calibration.Calibration Data File", "Platforms.8100-Q Series.Platform"), nsmgr)[0].InnerText;
            qseriesPlatformObj.WTSCalibrationFilePath = CalibFile;
            return;
        }
	}
}
