/*
 * Reads a B series platform XML file and writes its settings onto the B series platform object
 * held by m_DLSRef. ConfigureDLSForBSeries loads the document and picks the target object, taking
 * it out of the B-and-Q platform when that platform type is selected. It then reads calibration
 * options, the enabled flag and address of each instrument, tester mode, carrier aggregation, GNSS
 * model, network configuration, TCU path and duplex modes, and writes each to that object in that
 * order. When SR8078 is enabled and antenna mapping is on, EnableAntennaMappingDataPresent works
 * out the TCU path from the enabled instruments instead of the LTE Mode text. Some unreadable or
 * unmatched settings are caught or given a fallback, others throw, and anything written before a
 * throw stays on the object.
 */
namespace DevelopmentLibraryServices {
    using System;
    using System.Diagnostics;
    using System.Xml;
    using Miroria;
    
    public partial class DLSUtilities : Miroria.TestManager.IInstrument {
        /// <summary>
        /// Expects value to be the platform file path as a string. Any other type fails the cast
        /// with InvalidCastException after ConfigureIPAddresses has already run. Every XPath lookup
        /// below is relative to RequiredDir and uses the namespace manager built from the loaded
        /// document. Each result is written to the B series object picked at the start, so a caller
        /// sees partial configuration if a later step throws.
        /// </summary>
        private void ConfigureDLSForBSeries(object value)
        {
            string useLastWord = "ConfigureIPAddresses();";
            // Runs before the platform file is touched, so it takes effect even when loading or
            // parsing the file fails further down.
            ConfigureIPAddresses();
            // The same cast is done twice: once for the local path handed to Miroria.Crypto, and
            // once for m_strPlatformFile, which keeps the path on the instance for other members
            // of this partial class.
            string platformFile = (string)value;
            m_strPlatformFile = (string)value; 
            XmlDocument doc = new XmlDocument();
            // The document is not parsed here with XmlDocument.Load. It is taken from the Crypto
            // object's Document property after Encrypted is set to false, so the empty XmlDocument
            // created just above is replaced.
            Miroria.Crypto enc = new Miroria.Crypto(platformFile); 
            enc.Encrypted = false;  
            doc = enc.Document; 
            Platforms.C8100_BSeries BSeriesObject = null;
            // The namespace manager returned here is passed to every SelectNodes,
            // returnStatusOfXPath and returnDataOfXPath call. Queries in this method depend on it
            // matching the document's namespaces.
            XmlNamespaceManager manager = ExtractSchemas(doc);
            useLastWord = "Cast BSeries";
            // A B-and-Q platform holds a B series object reachable through GetBSeriesObject, while
            // a plain B series selection is cast directly. If the selected platform is of neither
            // type, the direct cast throws InvalidCastException. All writes below go to whichever
            // object this step yields.
            if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.BandQSeries)
            {
                Trace.WriteLine("Getting B series object from B and Q class");
                Platforms.C8100_BAndQSeries BAndQ = (Platforms.C8100_BAndQSeries)m_DLSRef.SelectedPlaform;
                BSeriesObject = BAndQ.GetBSeriesObject;
            }
            else
            { 
                BSeriesObject = (Platforms.C8100_BSeries)m_DLSRef.SelectedPlaform;
            }
            string RequiredDir = "Platforms.8100-B Series.Platform";
            useLastWord = "Calibration";
            // The dotted section path and RequiredDir go through AdjustXPath, and the result is
            // prefixed with "//" so the query matches at any depth. Only the first match is used.
            // If nothing matches, the XmlNodeList indexer returns null and reading InnerText
            // throws, which ends the method before the B series object is changed.
            string strCalFilePath = doc.SelectNodes("//" + AdjustXPath("Calibration.Calibration Data File Path", RequiredDir), manager)[0].InnerText;
            // returnStatusOfXPath turns the node into a bool. The result is kept in
            // m_bIgnoreCalFile as well as on the B series object, so other members can see whether
            // calibration overrides are active.
            m_bIgnoreCalFile = returnStatusOfXPath(doc, "Calibration.Override Calibration", RequiredDir, manager);
            // The override list is emptied before the flag is checked. A file with overrides
            // turned off therefore leaves it empty rather than keeping values from an earlier
            // configuration. When overrides are on, ConfigureIgnoreCalLosses refills it.
            BSeriesObject.IgnoreCalFileValues.Clear();
            DLSLogging.Trace("bIgnoreCalFile set to"+m_bIgnoreCalFile.ToString());
            BSeriesObject.IgnoreCalFile = m_bIgnoreCalFile;
            useLastWord = "IgnoreCalFile";
            XmlNodeList PathLossNode;
            XmlNodeList LossTypeNode;
            if(m_bIgnoreCalFile)
            {
                BSeriesObject.IgnoreCalFile = m_bIgnoreCalFile;
                // PathLossType and LossType are fetched as two separate node lists and handed
                // together to ConfigureIgnoreCalLosses, which pairs them up. Both lists come from
                // the same Override Losses section.
                PathLossNode = doc.SelectNodes("//" + AdjustXPath("Calibration.Override Losses.PathLossType", RequiredDir), manager);
                LossTypeNode = doc.SelectNodes("//" + AdjustXPath("Calibration.Override Losses.LossType", RequiredDir), manager);
                ConfigureIgnoreCalLosses(BSeriesObject, PathLossNode, LossTypeNode);
            }

            // The calibration file path is stored whether or not overrides are active;
            // IgnoreCalFile decides which one applies.
            BSeriesObject.CalibrationFilePath = strCalFilePath;
            useLastWord = "E2010 Enabled";
            // All instrument enable flags are read up front into locals. They are applied to
            // IsInstrumentPresentEx only further down, after the tester mode branch, and several
            // also gate which addresses are written. Reading them all first means a missing flag
            // fails here before any presence flag is changed.
            bool E2010S_NE_Enabled = returnStatusOfXPath(doc, "Available Instruments.E2010S NE Enabled", RequiredDir, manager);
            bool E2010S_CE_Enabled = returnStatusOfXPath(doc, "Available Instruments.E2010S CE Enabled", RequiredDir, manager);
            bool SR8078_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR8078 Enabled", RequiredDir, manager);
            bool SR3452_1_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR3452 #1 Enabled", RequiredDir, manager);
            bool SR3452_2_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR3452 #2 Enabled", RequiredDir, manager);
            useLastWord = "SR3462_Enabled";
            // This key must be kept exactly as written, with _x0020_ in place of the space. The
            // other keys in this block pass literal spaces.
            bool SR3462_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR3462_x0020_Enabled", RequiredDir, manager);
            bool SR3420_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR3420 Enabled", RequiredDir, manager);
            bool VR5_1_Enabled = returnStatusOfXPath(doc, "Available Instruments.VR5 #1 Enabled", RequiredDir, manager);
            bool SR5500_1_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR5500 #1 Enabled", RequiredDir, manager);
            bool SR5500_2_Enabled = returnStatusOfXPath(doc, "Available Instruments.SR5500 #2 Enabled", RequiredDir, manager);
            useLastWord = "RF_Interconnect_Panel_Enabled";
            bool RF_Interconnect_Panel_Enabled = returnStatusOfXPath(doc, "Available Instruments.RF Interconnect Panel Enabled", RequiredDir, manager);
            bool RF_Interconnect_Panel_2_Enabled = returnStatusOfXPath(doc, "Available Instruments.RF Interconnect Panel #2 Enabled", RequiredDir, manager);
            useLastWord = "Wifi_Enabled";
            bool Wifi_Enabled = returnStatusOfXPath(doc, "Available Instruments.Wi-Fi Enabled", RequiredDir, manager);
            bool GNSS_Simulator_Enabled = returnStatusOfXPath(doc, "Available Instruments.GNSS Simulator Enabled", RequiredDir, manager);
            bool PosServer_Enabled = returnStatusOfXPath(doc, "Available Instruments.PosServer Enabled", RequiredDir, manager);
            bool GSSRPS_Enabled = returnStatusOfXPath(doc, "Available Instruments.GSSRPS Enabled", RequiredDir, manager);
            useLastWord = "Agilent8960_Enabled";
            bool Agilent8960_Enabled = returnStatusOfXPath(doc, "Available Instruments.Agilent 8960 Enabled", RequiredDir, manager);

            // Tester mode and duplex scheme are read here but acted on only in the branch below.
            // The other strings in this block are instrument addresses and ports held in locals
            // until the enabled checks further down.
            string TesterMode = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.Tester Mode", RequiredDir, manager);
            string ProtocolTesterDuplexScheme = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.Protocol Tester Duplex Scheme", RequiredDir, manager);
            string strE2010IPAddress = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.E2010S IP Address", RequiredDir, manager);
            // The hypervisor address is the only address written straight away and without regard
            // to any enabled flag. TCU, SR5500, Wi-Fi, GSSRPS and VR5 addresses are written later,
            // and only if their instrument is enabled.
            BSeriesObject.HypervisorIPAddress = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.Hypervisor IP Address", RequiredDir, manager);
            string strTCUIPAddress = returnDataOfXPath(doc, "SR8078 Test Configuration Unit.SR8078 IP Address", RequiredDir, manager);
            useLastWord = "SR3452_1_IP_Address";
            string strCEAirAccess1IPAddress = returnDataOfXPath(doc, "SR3452 CDMA Network Emulator.SR3452 #1 IP Address", RequiredDir, manager);
            string strCEAirAccess2IPAddress = returnDataOfXPath(doc, "SR3452 CDMA Network Emulator.SR3452 #2 IP Address", RequiredDir, manager);
            string strSR3420IPAddress = returnDataOfXPath(doc, "SR3420 WCDMA Network Emulator.SR3420 IP Address", RequiredDir, manager);
            string strVR5IPAddress = returnDataOfXPath(doc, "VR5 HD Spatial Channel Emulator.VR5 #1 IP Address", RequiredDir, manager);
            string strVR5CommunicationPort = returnDataOfXPath(doc, "VR5 HD Spatial Channel Emulator.VR5 #1 Communication Port", RequiredDir, manager);
            useLastWord = "SR5500_1_IP_Address";
            string strSR5500Chan1IPAddress = returnDataOfXPath(doc, "SR5500 Wireless Channel Emulator.SR5500 #1 IP Address", RequiredDir, manager);
            string strSR5500Chan2IPAddress = returnDataOfXPath(doc, "SR5500 Wireless Channel Emulator.SR5500 #2 IP Address", RequiredDir, manager);
            string strWifiSimulatorIPAddress = returnDataOfXPath(doc, "Wi-Fi Simulator.Wi-Fi IP Address", RequiredDir, manager);
            string strGSSRPSIPAddress = returnDataOfXPath(doc, "GSSRPS GNSS Record and Playback System.GSSRPS IP Address", RequiredDir, manager);
            
            // The test below is a substring match. Any Tester Mode text containing "Protocol
            // Tester" takes the first branch, which marks the protocol tester present and the
            // E2010S NE absent. Every other value takes the second branch, which does the reverse
            // and also calls ConfigurePSCSF.
            useLastWord = "Protocol Tester";
            //Set the Tester Advanced Options
            if (TesterMode.Contains("Protocol Tester"))
            {
                DLSLogging.Trace("Enabling Protocol Test and Disable E2010NE ");
                BSeriesObject.IsProtocolTesterAvailable = true;
                // The entry stored under PROTOCOL_TESTER in the selected platform's instrument
                // table is cast to CProtocolTester. An entry of another type makes the cast throw
                // InvalidCastException.
                BSeriesObject.PTObject = (Instruments.CProtocolTester)m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.PROTOCOL_TESTER];
                
                // Only the exact strings "FDD" and "TDD" change the scheme. Any other text,
                // including different letter case, leaves ProtocolTesterDuplexScheme as it was.
                // The other branch, by contrast, always forces FDD.
                if(ProtocolTesterDuplexScheme == "FDD")
                    BSeriesObject.ProtocolTesterDuplexScheme = Platforms.C8100_BSeries.ProtocolTesterDuplexSchemeEnum.FDD;
                else if (ProtocolTesterDuplexScheme == "TDD")
                    BSeriesObject.ProtocolTesterDuplexScheme = Platforms.C8100_BSeries.ProtocolTesterDuplexSchemeEnum.TDD;
                // Set the CA/non-CA and PPC/non-PPC mode
                try
                {
                    // In this branch only two outcomes exist. "No-Carrier Aggregation Mode" gives
                    // NoCarrierAggregationMode, and any other text, including the two
                    // combined-mode strings, gives CarrierAggregationMode. For example, "Combined
                    // Mode_CA(E2010A)_non-CA(E2010B)" becomes CarrierAggregationMode here but
                    // CombinedMode_CA_nonCA in the other branch.
                    string PPC_NONPPC_Mode = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.Carrier Aggregation Mode", RequiredDir, manager);
                    DLSLogging.Trace("Set Carrier Aggregation Mode to ", PPC_NONPPC_Mode);
                    if (PPC_NONPPC_Mode == "No-Carrier Aggregation Mode")
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.NoCarrierAggregationMode;
                    }
                    else
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.CarrierAggregationMode;
                    }
                }
                catch (Exception e)
                {
                    // When reading the setting throws, CAMode keeps whatever value the B series
                    // object already held, and configuration carries on.
                    DLSLogging.Trace("There is no PPC Mode setting in Platform file.");
                }
                //Protocol Tester has the same dll with Comparser NE , and No different of interface. so seperate it here.
                BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester] = true;
                // E2010S_NE is marked absent here whatever the file's E2010S NE Enabled flag says,
                // because this branch gives that slot to the protocol tester.
                BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.E2010S_NE] = false;
            }
            else
            {
                DLSLogging.Trace("Enabling Protocol Test and Disable E2010NE ");
                // Outside protocol tester mode the duplex scheme is always reset to FDD, and the
                // E2010S NE presence comes straight from the file's flag.
                BSeriesObject.ProtocolTesterDuplexScheme = Platforms.C8100_BSeries.ProtocolTesterDuplexSchemeEnum.FDD;
                //Both Protocol Tester and Comparser NE have the same dll file.
                BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester] = false;
                BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.E2010S_NE] = E2010S_NE_Enabled;
                // Called only in this branch, after the Protocol_Tester and E2010S_NE presence
                // flags have been set just above.
                ConfigurePSCSF();
                // Set the CA/non-CA and PPC/non-PPC mode
                try
                {
                    // Here each of the three known strings has its own mode, and any other
                    // non-throwing value falls through to CombinedMode_nonCA_CA. For example,
                    // "Carrier Aggregation Mode" gives CarrierAggregationMode, while a misspelt
                    // value gives CombinedMode_nonCA_CA rather than an error.
                    string PPC_NONPPC_Mode = returnDataOfXPath(doc, "E2010S Broadband Wireless Test Set.Carrier Aggregation Mode", RequiredDir, manager);
                    DLSLogging.Trace("Set Carrier Aggregation Mode to ", PPC_NONPPC_Mode);
                    if (PPC_NONPPC_Mode == "No-Carrier Aggregation Mode")
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.NoCarrierAggregationMode;
                    }
                    else if (PPC_NONPPC_Mode == "Carrier Aggregation Mode")
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.CarrierAggregationMode;
                    }
                    else if (PPC_NONPPC_Mode == "Combined Mode_CA(E2010A)_non-CA(E2010B)")
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.CombinedMode_CA_nonCA;
                    }
                    else
                    {
                        BSeriesObject.CAMode = Platforms.C8100_BSeries.CarrierAggregationModeEnum.CombinedMode_nonCA_CA;
                    }
                }
                catch (Exception e)
                {
                    // As in the protocol branch, a read failure leaves CAMode unchanged and is
                    // only traced.
                    DLSLogging.Trace("There is no CA Mode setting in Platform file.");
                }

            }
            useLastWord = "E2010S_CE_Enabled";
            // These presence flags are applied the same way in both tester mode branches.
            // Protocol_Tester and E2010S_NE were already set inside the branch.
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.E2010S_CE] = E2010S_CE_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR8078] = SR8078_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR3452_1] = SR3452_1_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR3452_2] = SR3452_2_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR3462] = SR3462_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR3420] = SR3420_Enabled;
            useLastWord = "SR5500_1_Enabled";
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR5500_1] = SR5500_1_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SR5500_2] = SR5500_2_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel] = RF_Interconnect_Panel_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel_2] = RF_Interconnect_Panel_2_Enabled;
            try
            {
                // Only the two exact model strings are recognised. "1 - GSS6300" selects
                // GNSSMode_6300, and "0 - GSS6560/GSS6700/GSS8000" or any other text selects
                // GNSSMode_6700. If the read throws, the bare catch takes any exception and
                // GNSSModeType keeps its previous value.
                string bGNSS_ModeType = returnDataOfXPath(doc, "GNSS.GNSS Box Model", RequiredDir, manager);
                switch (bGNSS_ModeType)
                {
                    case "0 - GSS6560/GSS6700/GSS8000":
                        DLSLogging.Trace("0 - GSS6560/GSS6700/GSS8000 is selected, " + bGNSS_ModeType);
                        BSeriesObject.GNSSModeType = Platforms.C8100_BSeries.GNSSModeTypeEnum.GNSSMode_6700;
                        break;
                    case "1 - GSS6300":
                        DLSLogging.Trace("1 - GSS6300 is selected, " + bGNSS_ModeType);
                        BSeriesObject.GNSSModeType = Platforms.C8100_BSeries.GNSSModeTypeEnum.GNSSMode_6300;
                        break;
                    default:
                        DLSLogging.Trace("default value for GNSS Mode Type, " + bGNSS_ModeType);
                        BSeriesObject.GNSSModeType = Platforms.C8100_BSeries.GNSSModeTypeEnum.GNSSMode_6700;
                        break;
                }
            }
            catch
            {
                DLSLogging.Trace("Didn't find out GNSS_ModeType string in Platform file!");
            }

            //monitor the new instruments added for HLTS
            useLastWord = "new instruments added for HLTS";
            // Presence flags for the Wi-Fi, GNSS simulator, position server, GSSRPS, VR5 and 8960
            // instruments are copied from the file's flags without further checks.
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.WiFi] = Wifi_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.SimGen] = GNSS_Simulator_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.PosServer] = PosServer_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.GSSRPS] = GSSRPS_Enabled;
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1] = VR5_1_Enabled;
            useLastWord = "Agilent8960";
            BSeriesObject.IsInstrumentPresentEx[Platforms.BasePlatform.AvailableInstrumentEnum.Agilent8960] = Agilent8960_Enabled;

            // Each address is written only when its instrument is enabled. A disabled instrument's
            // address in the file is ignored, and the object keeps whatever address it already
            // held. The TCU uses its own property, while the others go through SetIPAddress keyed
            // by the instrument enum.
            if (SR8078_Enabled)
                BSeriesObject.TCUIPAddress = strTCUIPAddress;
            if (SR5500_1_Enabled)
                BSeriesObject.SetIPAddress(Platforms.BasePlatform.AvailableInstrumentEnum.SR5500_1, strSR5500Chan1IPAddress);
            if (SR5500_2_Enabled)
                BSeriesObject.SetIPAddress(Platforms.BasePlatform.AvailableInstrumentEnum.SR5500_2, strSR5500Chan2IPAddress);
            if (Wifi_Enabled)
                BSeriesObject.SetIPAddress(Platforms.BasePlatform.AvailableInstrumentEnum.WiFi, strWifiSimulatorIPAddress);
            if (GSSRPS_Enabled)
                BSeriesObject.SetIPAddress(Platforms.BasePlatform.AvailableInstrumentEnum.GSSRPS, strGSSRPSIPAddress);
            useLastWord = "VR5_1_Enabled";
            if (VR5_1_Enabled)
            {
                BSeriesObject.SetIPAddress(Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1, strVR5IPAddress);
                // VR5 also takes its communication port, passed as the raw string read from the
                // file.
                BSeriesObject.SetCommunicationPort(Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1, strVR5CommunicationPort);
            }
            if (Wifi_Enabled)
            {
                // The Wi-Fi model number is read only when Wi-Fi is enabled, so its node matters
                // only in that case.
                string strWifiSimulatorModelnumber = returnDataOfXPath(doc, "Wi-Fi Simulator.Wi-Fi Model Number", RequiredDir, manager);
                BSeriesObject.SetModelNumber(Platforms.BasePlatform.AvailableInstrumentEnum.WiFi, strWifiSimulatorModelnumber);
            }
            if (Agilent8960_Enabled)
            {
                string strCEGPIBModelnumber = returnDataOfXPath(doc, "GPIB System.GPIB Address", RequiredDir, manager);
            }
            // The network configuration is matched against full display strings. No prefix
            // matching takes place, so "1 - eNodeB, 1 - BSC, 1 - eAN, 1 - UTRAN" selects
            // NetworkConfig_1eNB_1BSC_1eAN_1UTRAN and never the shorter "1 - eNodeB, 1 - BSC, 1 -
            // eAN" case.
            string strNetworkConfiguration = returnDataOfXPath(doc, "Network Configuration.Network Configuration", RequiredDir, manager);
            useLastWord = "Network_Configuration:"+strNetworkConfiguration;
            // The network configuration must match one of these display strings exactly, including
            // spaces and commas. Any other value, or an empty one, throws NotImplementedException
            // and aborts the rest of the configuration.
            switch (strNetworkConfiguration)
            {
                case "0 - None":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_None;
                    break;
                case "1 - eNodeB":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - eAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN;
                    break;
                // Counts above one use the plural "BSCs", as in "1 - eNodeB, 2 - BSCs". "2 - BSC"
                // in singular would not match and would reach the throwing default.
                case "1 - eNodeB, 2 - BSCs":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC;
                    break;
                case "1 - eNodeB, 2 - BSCs, 1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN;
                    break;
                case "1 - eNodeB, 2 - BSCs, 1 - UTRAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN;
                    break;
                case "1 - eNodeB, 2 - BSCs, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - eAN, 1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - eAN, 1 - UTRAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - eAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN;
                    break;
                case "1 - eNodeB, 1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN;
                    break;
                case "1 - eNodeB, 2 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN;
                    break;
                case "1 - eNodeB, 1 - UTRAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN;
                    break;
                case "1 - eNodeB, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN;
                    break;
                case "1 - eNodeB, 1 - BSC":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - UTRAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN;
                    break;
                case "1 - eNodeB, 1 - BSC, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN;
                    break;
                case "2 - eNodeB":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB;
                    break;
                case "2 - eNodeB, 1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN;
                    break;
                case "2 - eNodeB, 1 - UTRAN, 1 - GERAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN;
                    break;
                case "2 - eNodeB, 2 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN;
                    break;
                case "2 - eNodeB, 1 - BSC, 1 - eAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN;
                    break;
                case "3 - eNodeB":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_3eNB;
                    break;
                case "4 - eNodeB":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_4eNB;
                    break;
                case "1 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN;
                    break;
                case "2 - UTRAN":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2UTRAN;
                    break;
                // This is the only case that joins its parts with " + " rather than ", ".
                case "6 - UTRAN + 4 - GSM":
                    BSeriesObject.NetworkConfiguration = Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM;
                    break;
                default:
                    // When this throws, the LTE mode, antenna mapping, duplex and platform
                    // configuration steps below do not run. Everything already written to the B
                    // series object above stays in place.
                    throw new NotImplementedException();
            }
            useLastWord = "netconfig";
            // Both values are read whether or not SR8078 is enabled. They are used only inside the
            // SR8078 block below, and the diversity flag only in Combined Mode.
            string LTEMode = returnDataOfXPath(doc, "SR8078 Test Configuration Unit.LTE Mode", RequiredDir, manager);
            bool CDMADiversity = returnStatusOfXPath(doc, "SR8078 Test Configuration Unit.CDMA Diversity Enabled", RequiredDir, manager);
            //Get all the configured instrument list and set the antenna mapping wizard 
            useLastWord = "SR8078_Enabled";

            if (SR8078_Enabled)
            { 
                DLSLogging.Trace("Now Setting UE Antenna Mapping Capabilities ... ");
            
                // Runs before m_bEnableAntennaMapping is tested, and only when SR8078 is enabled.
                ConfigureAntennaMappingWizardInterface();

                // With antenna mapping off, the TCU path comes from the LTE Mode text. With it on,
                // the path comes from EnableAntennaMappingDataPresent instead.
                if (!m_bEnableAntennaMapping)
                {
                    // This switch has no default. An LTE Mode string that matches no case leaves
                    // TCUPath at its previous value, which the trace line after the switch
                    // records.
                    switch (LTEMode)
                    {
                        case "Standalone Mode":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.STANDALONE_MODE;
                            break;
                        case "Dedicated Mode":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE;
                            break;
                        case "Combined Mode":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE;
                            // CDMADiversityEnabled is set only for Combined Mode; every other mode
                            // leaves it untouched.
                            BSeriesObject.CDMADiversityEnabled = CDMADiversity;
                            break;
                        case "SVDO Configuration 1":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_1;
                            break;
                        // "SVDO Configuration 1 UMTS" maps to the same TCU path as "SVDO
                        // Configuration 1".
                        case "SVDO Configuration 1 UMTS":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_1;
                            break;
                        case "SVDO Configuration 2":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_2;
                            break;
                        case "SVDO Configuration 3":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_3;
                            break;
                        case "SVDO Configuration 4":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_4;
                            break;
                        case "SVDO Configuration 5":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_5;
                            break;
                        case "SVDO Configuration 6":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_6;
                            break;
                        case "SVDO Configuration 7":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_7;
                            break;
                        case "SVDO Configuration 8":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_SVDO_CONFIG_8;
                            break;
                        case "CA DT Configuration":
                            BSeriesObject.TCUPath = Platforms.C8100_BSeries.TCUPathConfigEnum.SR8078_CA_DT_CONFIG;
                            break;

                    }//switch
                    DLSLogging.Trace("m_bEnableAntennaMapping is False:TCUPath:" + BSeriesObject.TCUPath.ToString());
                }
                else
                {
                    try
                    {
                        // Any exception from reading the duplex flag or from
                        // EnableAntennaMappingDataPresent is wrapped in a DLSException. That
                        // includes the no-matching-TCU-configuration error, and it ends the
                        // method.
                        bool bDuplex_Mode = returnStatusOfXPath(doc, "SR3452 CDMA Network Emulator.Duplex Mode", RequiredDir, manager);
                        EnableAntennaMappingDataPresent(E2010S_NE_Enabled, E2010S_CE_Enabled, SR8078_Enabled, SR3452_1_Enabled,
                                                SR3452_2_Enabled, SR3462_Enabled, SR3420_Enabled, SR5500_1_Enabled, SR5500_2_Enabled, bDuplex_Mode);
                    }
                    catch (Exception e)
                    {
                        throw new DLSException(e);
                    }
                }//else
            }//if SR8078_Enabled
            //Set Duplexers
            useLastWord = "Duplex_Mode";
            // The CDMA duplex flag is read unconditionally but applied only when at least one of
            // SR3452 #1, SR3452 #2 or SR3462 is enabled. True gives DUPLEX and false gives
            // NON_DUPLEX. If none of the three is enabled, CDMADuplexMode keeps its previous
            // value.
            bool CE_TDD_Mode_Selected = returnStatusOfXPath(doc, "SR3452 CDMA Network Emulator.Duplex Mode", RequiredDir, manager);
            if ((SR3452_1_Enabled) ||
                (SR3452_2_Enabled) ||
                (SR3462_Enabled))
            {
                if (CE_TDD_Mode_Selected)
                    BSeriesObject.CDMADuplexMode = Instruments.CeAirAccess.CDMADuplexOptionsEnum.DUPLEX;
                else
                    BSeriesObject.CDMADuplexMode = Instruments.CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX;
            }
            useLastWord = "Duplex_Mode2";
            // The else below pairs with the inner if, so nothing is set when E2010S_NE_Enabled is
            // false. The test uses the file's flag, not IsInstrumentPresentEx, so in protocol
            // tester mode, where E2010S_NE was marked absent, LTEDuplexMode is still set when the
            // file enables it.
            bool E2010S_TDD_Mode_Selected = returnStatusOfXPath(doc, "E2010S Broadband Wireless Test Set.Duplex Mode", RequiredDir, manager);
            if (E2010S_NE_Enabled)
                if (E2010S_TDD_Mode_Selected)
                    BSeriesObject.LTEDuplexMode = Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX;
                else
                    BSeriesObject.LTEDuplexMode = Instruments.CeAirAccess.LTEDuplexOptionsEnum.NON_DUPLEX;
            
            try
            {
                string platformConfiguration = "NOT Support";

                // Only the exact string "CA DT with External/Internal Fader Platform" selects the
                // CA DT setup. Every other value sets PlatformConfiguration to the enum's NULL
                // member.
                platformConfiguration = returnDataOfXPath(doc, "Platform Configuration.Platform Configuration", RequiredDir, manager);
                DLSLogging.Trace("platformConfiguration : ", platformConfiguration);

                if (platformConfiguration == "CA DT with External/Internal Fader Platform")
                {
                    
                    BSeriesObject.PlatformConfiguration = Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup;
                }
                else
                {
                    
                    BSeriesObject.PlatformConfiguration = Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.NULL;
                }
            }
            catch (Exception e)
            {
                // A read failure here becomes a DLSException whose message carries the original
                // exception's text.
                throw new DLSException("Current B Series build does not support platform Configuration : " + e.Message);
            }
        }
        /// <summary>
        /// This builds the TCU path from the enabled instruments and the CDMA duplex flag, using
        /// m_AntennaMappingData. It throws when no TCU configuration matches that combination.
        /// The B series object is taken from SelectedPlaform as in ConfigureDLSForBSeries.
        /// </summary>
        private void EnableAntennaMappingDataPresent(bool E2010S_NE_Enabled, bool E2010S_CE_Enabled, bool SR8078_Enabled, bool SR3452_1_Enabled, 
            bool SR3452_2_Enabled, bool SR3462_Enabled, bool SR3420_Enabled, bool SR5500_1_Enabled, bool SR5500_2_Enabled, bool bDuplex_Mode)
        {
            // The target object is picked the same way as in ConfigureDLSForBSeries: taken out of
            // a B-and-Q platform when that type is selected, otherwise cast directly.
            Platforms.C8100_BSeries BSeriesObject = 
                                    (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.BandQSeries)
                                    ? ((Platforms.C8100_BAndQSeries)m_DLSRef.SelectedPlaform).GetBSeriesObject
                                    : (Platforms.C8100_BSeries)m_DLSRef.SelectedPlaform;
            // Starts as NONE and is passed by ref, so SeqFileHelper can replace it with the
            // matched configuration. It is read only when SeqFileHelper reports success.
            Miroria.SP8100_BSeries.AntennaMapUtility.UEAntennaConfig.eTCUAntennaMapping mapped_tcu_config = 
                                    Miroria.SP8100_BSeries.AntennaMapUtility.UEAntennaConfig.eTCUAntennaMapping.NONE;
            //Read equipment antenna details from MTF               
            Miroria.SP8100_BSeries.AntennaMapUtility.DLSSeqFileHelper Tmp = new Miroria.SP8100_BSeries.AntennaMapUtility.DLSSeqFileHelper();
            
            // The nine instrument flags and the CDMA duplex flag are passed together with
            // m_AntennaMappingData. The bool result decides whether a TCU path is written or an
            // exception is thrown.
            bool ret = Tmp.SeqFileHelper(E2010S_NE_Enabled, E2010S_CE_Enabled, SR8078_Enabled,
                                        SR3452_1_Enabled, SR3452_2_Enabled, SR3462_Enabled, 
                                        SR3420_Enabled, SR5500_1_Enabled, SR5500_2_Enabled, 
                                        bDuplex_Mode, m_AntennaMappingData, ref mapped_tcu_config);

            DLSLogging.Trace("m_bEnableAntennaMapping is True:SeqFileHelper Status:" + ret.ToString());
            if (ret)
            {
                // The cast converts by underlying integer value, so eTCUAntennaMapping and
                // TCUPathConfigEnum must keep matching numbers for each configuration. For
                // example, if a mapping member has value 5, the path becomes whichever
                // TCUPathConfigEnum member has value 5. If none has that value, the number is
                // still stored and ToString prints it as a plain number.
                BSeriesObject.TCUPath = (Platforms.C8100_BSeries.TCUPathConfigEnum)(mapped_tcu_config);
                DLSLogging.Trace("m_bEnableAntennaMapping is True:BSeries.TCUPath:" + BSeriesObject.TCUPath.ToString());
            }
            else
            {
                DLSLogging.Trace("m_bEnableAntennaMapping is True:TCUPath No Matching TCU Config");
                // A plain Exception is thrown here. When called from ConfigureDLSForBSeries it is
                // caught and rethrown wrapped in a DLSException, and the TCU path is left
                // unchanged.
                throw new Exception("No Matching TCU configuration");
            }                        
        }
    }
}//Namespace
