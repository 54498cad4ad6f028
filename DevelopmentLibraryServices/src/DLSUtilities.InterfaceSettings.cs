/*
 * Reads session-context XML parameter files from the results folder and copies their values into
 * the UE utility customization objects, the selected platform and the SS core network settings.
 * Most methods build a path under m_DLSRef.ResultsFolder, load it either through ImportForm or
 * directly as an XmlDocument, and assign properties on m_DLSRef.UEUtils. IsUEControlModeManual
 * returns a result and also sets ManualOverride and ScriptOverride, and ConfigureUEScriptInterface
 * only reads ScriptOverride, so the script step depends on that method having run first.
 * ConfigureIPAddresses and ConfigureDataClient both write the data client's server and client IP
 * addresses from the same peripheral file, so whichever runs later decides the values. Most
 * failures are rethrown as DLSException, while ConfigureIgnoreCalLosses and ConfigureDataClient
 * log them and carry on.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : Miroria.TestManager.IInstrument
    {
        /// <summary>
        /// Pairs the two node lists by position: the path-loss name at index i selects an
        /// IgnoreCalFileEntries key, and the number at index i of nodeLossType is added under that
        /// key to Bseries.IgnoreCalFileValues. Names are compared exactly, including case and the
        /// doubled spaces some trace texts show, and a name matching none of the literals is
        /// skipped without any trace.
        /// </summary>
        void ConfigureIgnoreCalLosses(DevelopmentLibraryServices.Platforms.C8100_BSeries Bseries, XmlNodeList nodePathLossType, XmlNodeList nodeLossType)
        {

            // The loop length comes from nodePathLossType alone, and nodeLossType is read with the
            // same counter, so it needs at least as many nodes.
            for (int index = 0; index < nodePathLossType.Count; index++)
            {
                string strPathLoss = nodePathLossType[index].InnerText;
                double loss = System.Convert.ToDouble(nodeLossType[index].InnerText);
                // A throw from Add or Trace inside this block is caught per entry, so the loop
                // moves on to the next index and one bad entry does not stop the rest.
                try
                {
                    // Each check is a separate if rather than else-if; because every literal is
                    // different, at most one branch adds a value for any one index.
                    if (strPathLoss == "1st eNodeB Main")
                    {
                        DLSLogging.Trace("Found 1st eNodeB at Loss:" + loss.ToString() + "index:" + index.ToString());
                        // The enum member is cast to int because IgnoreCalFileValues is keyed by
                        // the integer value of the entry, not by the enum type itself.
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_eNodeB_Main, loss);
                    }

                    if (strPathLoss == "1st eNodeB Div")
                    {
                        DLSLogging.Trace("Found 1st eNodeB  Div at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_eNodeB_Div, loss);

                    }

                    if (strPathLoss == "1st eNodeB Uplink")
                    {
                        DLSLogging.Trace("Found 1st eNodeB Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_eNodeB_Uplink, loss);
                    }


                    if (strPathLoss == "2nd eNodeB Main")
                    {
                        DLSLogging.Trace("Found 2nd eNodeB at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_eNodeB_Main, loss);
                    }

                    if (strPathLoss == "2nd eNodeB Uplink")
                    {
                        DLSLogging.Trace("Found 2nd eNodeB Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_eNodeB_Uplink, loss);
                    }

                    if (strPathLoss == "2nd eNodeB Div")
                    {
                        DLSLogging.Trace("Found 2nd eNodeB  Div at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_eNodeB_Div, loss);

                    }


                    // "eNodeB Uplink" with no ordinal maps to its own key, separate from the first
                    // and second eNodeB uplink keys above.
                    if (strPathLoss == "eNodeB Uplink")
                    {
                        DLSLogging.Trace("Found eNodeB Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.eNodeB_Uplink, loss);
                    }

                    if (strPathLoss == "1st 1x BTS")
                    {
                        DLSLogging.Trace("Found 1st BTS at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_BTS, loss);
                    }

                    if (strPathLoss == "1st EVDO Sector")
                    {
                        DLSLogging.Trace("Found 1st DO Sector at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_DOSector, loss);
                    }

                    if (strPathLoss == "1st EVDO Uplink")
                    {
                        DLSLogging.Trace("Found 1st DO Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_DOUplink, loss);
                    }

                    if (strPathLoss == "1st CDMA Uplink")
                    {
                        DLSLogging.Trace("Found 1st CDMA Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_CDMAUplink, loss);
                    }


                    if (strPathLoss == "1st UTRAN")
                    {
                        DLSLogging.Trace("Found 1st UTRAN at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_UMTS, loss);

                    }

                    if (strPathLoss == "1st UTRAN Div")
                    {
                        DLSLogging.Trace("Found 1st UTRAN Div at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.First_UMTS_Div, loss);
                    }

                    if (strPathLoss == "2nd UTRAN")
                    {
                        DLSLogging.Trace("Found 2nd UTRAN at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_UMTS, loss);

                    }

                    if (strPathLoss == "2nd UTRAN Div")
                    {
                        DLSLogging.Trace("Found 2nd UTRAN Div at Loss:" + loss.ToString() + "index:" + index.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_UMTS_Div, loss);
                    }

                    // Like "eNodeB Uplink", the unnumbered UTRAN uplink has its own key, distinct
                    // from the first and second UTRAN entries.
                    if (strPathLoss == "UTRAN Uplink")
                    {
                        DLSLogging.Trace("Found UTRAN Uplink at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.UMTS_Uplink, loss);
                    }

                    if (strPathLoss == "2nd GERAN")
                    {
                        DLSLogging.Trace("Found 2nd GERAN at Loss:" + loss.ToString());
                        Bseries.IgnoreCalFileValues.Add((int)DevelopmentLibraryServices.Platforms.C8100_BSeries.IgnoreCalFileEntries.Second_GERAN, loss);
                    }
                }
                catch (Exception ex)
                {
                    // The failing path name and the exception's message and stack trace are
                    // logged; nothing is added for this index and the exception is not rethrown.
                    DLSLogging.Trace("Error with Parsing : PathLossType = ", strPathLoss, ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Scans the peripheral Miroria Data Client section by hand and copies the client and
        /// server IP addresses into CustomizeDataClient. A missing file leaves both properties as
        /// they were, while any exception, including a failed XML load, is rethrown wrapped in
        /// DLSException.
        /// </summary>
        void ConfigureIPAddresses()
        {
            try
            {
                DLSLogging.Trace("Peripherals.Miroria Data Client:");
                string strCFolder = m_DLSRef.ResultsFolder;
                // The path is joined with a literal backslash, so ResultsFolder is expected
                // without a trailing separator.
                String ParamFile = strCFolder + @"\Session Context\Peripheral Parameter Sections\Miroria Data Client.xml";
                FileInfo fInfo = new FileInfo(ParamFile);
                if (fInfo.Exists)
                {
                    XmlDocument parameterSection = new XmlDocument();
                    parameterSection.Load(ParamFile);
                    // The parameters are taken as the children of the first child of the
                    // document's first node; XmlNodeList returns null for an index that is out of
                    // range, which the next check turns into an early return.
                    XmlNode parameterNode = parameterSection.FirstChild.ChildNodes[0];
                    if (parameterNode == null)
                        return;

                    for (int i = 0; i < parameterNode.ChildNodes.Count; i++)
                    {
                        string strKey = parameterNode.ChildNodes.Item(i).Name;
                        string strValue = parameterNode.ChildNodes.Item(i).InnerText;
                        // Element names hold spaces encoded as _x0020_, the XmlConvert form, so
                        // the key is matched in that encoded form; Contains also accepts any
                        // longer name that includes it.
                        if (strKey.Contains("Client_x0020_IP_x0020_Address"))
                        {
                            DLSLogging.Trace("Found Client IP Address:" + strValue);
                            m_DLSRef.UEUtils.CustomizeDataClient.ClientIPAddress = strValue;
                        }
                        // The two checks are independent, so if several children match, the last
                        // one in document order sets the property.
                        if (strKey.Contains("Server_x0020_IP_x0020_Address"))
                        {
                            DLSLogging.Trace("Found Server IP Address:" + strValue);
                            m_DLSRef.UEUtils.CustomizeDataClient.ServerIPAddress = strValue;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Reads the UE antenna-mapping section and sets m_bEnableAntennaMapping and
        /// m_AntennaMappingData. The file is walked in document order, and the enable flag read so
        /// far decides whether the mapping data that follows is kept.
        /// </summary>
        void ConfigureAntennaMappingWizardInterface()
        {
            try
            {

                string strCFolder = m_DLSRef.ResultsFolder;

                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\UE AntennaMapping.xml";
                FileInfo fInfo = new FileInfo(ParamFile);

                if (fInfo.Exists)
                {
                    XmlDocument parameterSection = new XmlDocument();
                    parameterSection.Load(ParamFile);
                    XmlNode parameterNode = parameterSection.FirstChild.ChildNodes[0];
                    if (parameterNode == null)
                        return;

                    for (int i = 0; i < parameterNode.ChildNodes.Count; i++)
                    {
                        string strKey = parameterNode.ChildNodes.Item(i).Name;
                        string strValue = parameterNode.ChildNodes.Item(i).InnerText;
                        // Convert.ToBoolean accepts "True" or "False" in any case; other text
                        // throws and ends up wrapped in DLSException.
                        if (strKey.Contains("EnableAntennaMapping"))
                        {
                            DLSLogging.Trace("Found EnableAntennaMapping:" + strValue);
                            m_bEnableAntennaMapping = Convert.ToBoolean(strValue);
                        }
                        // This flag is checked on each child as it is reached, so
                        // AntennaMappingData is only kept when EnableAntennaMapping came earlier
                        // in the file or the field was already true from a previous run. If the
                        // data comes first, it is skipped.
                        if (m_bEnableAntennaMapping)
                        {
                            if (strKey.Contains("AntennaMappingData"))
                            {
                                DLSLogging.Trace("Found: AntennaMappingData:" + strValue);
                                // InnerText has already decoded one level of entities, so these
                                // replacements turn any text that is still escaped after that
                                // decoding back into angle brackets.
                                strValue = strValue.Replace("&gt;", ">");
                                strValue = strValue.Replace("&lt;", "<");
                                m_AntennaMappingData = strValue;
                            }
                        }
                    }
                }
                else
                {
                    // With no file, mapping is switched off, but m_AntennaMappingData keeps
                    // whatever value it had before.
                    m_bEnableAntennaMapping = false;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Imports the UE and peripheral Miroria Data Client sections through ImportForm, maps
        /// their connection-mode and interface strings onto CDataClient enums, and writes shell
        /// commands, IP addresses, connection and FTP settings into CustomizeDataClient. Any
        /// exception is only logged, so properties assigned before the failure keep their new
        /// values and the rest keep their old ones.
        /// </summary>
        void ConfigureDataClient()
        {
            try
            {


                string strCFolder = m_DLSRef.ResultsFolder;

                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\Miroria Data Client.xml";
                DLSUtilities.ImportForm form = new DLSUtilities.ImportForm(ParamFile);
                DLSUtilities.UE_MiroriaDataClient UE_MiroriaDataClient = new DLSUtilities.UE_MiroriaDataClient();
                form.ImportValues("UE.Miroria Data Client", "Locals", UE_MiroriaDataClient);

                // Process information regarding shell commands
                CDataClient.NetworkInterfaceIdentificationMethod tempConnectionIdenMethod = CDataClient.NetworkInterfaceIdentificationMethod.NETWORK_ASSIGNED_IP_ADDRESS; /*defaults to the connection ip address*/
                // Casting -1 gives a value outside the named modes, so an unrecognised
                // Connection_Mode string is passed on as that out-of-range value rather than as
                // one of the listed modes.
                CDataClient.ConnectionModes tempConnectionMode = (CDataClient.ConnectionModes)(-1); /*defaults to non of the modes below*/

                // The strings are compared exactly; for example "Network interface card" with a
                // lower-case i matches no case and leaves the mode at -1.
                switch (UE_MiroriaDataClient.General.Connection_Mode)
                {
                    case "Dial-up Networking":
                        tempConnectionMode = CDataClient.ConnectionModes.DIALUP_NETWORKING;
                        break;

                    case "Network Interface Card":
                        tempConnectionMode = CDataClient.ConnectionModes.NETWORK_INTERFACE_CARD;

                        // The identification method is only read for the NIC mode; for every other
                        // mode it stays at NETWORK_ASSIGNED_IP_ADDRESS, though it is written only
                        // in the NIC branch further down.
                        switch (UE_MiroriaDataClient.Network_Interface_Card.Interface_Identification_Method)
                        {
                            case "Network Assigned IP Address":
                                tempConnectionIdenMethod = CDataClient.NetworkInterfaceIdentificationMethod.NETWORK_ASSIGNED_IP_ADDRESS;
                                break;

                            case "Device Interface Name":
                                tempConnectionIdenMethod = CDataClient.NetworkInterfaceIdentificationMethod.DEVICE_INTERFACE_NAME;
                                break;

                            default: break;
                        }
                        break;

                    case "Internet Connection Sharing":
                        tempConnectionMode = CDataClient.ConnectionModes.INTERNET_CONNECTION_SHARING;
                        break;
                    case "Non-Tethered":
                        tempConnectionMode = CDataClient.ConnectionModes.NON_TETHERED;
                        break;
                    default: break;
                } // End of switch (UE_MiroriaDataClient.General.Connection_Mode)

                // Configure the new data client parameters in DLSMain
                this.m_DLSRef.UEUtils.CustomizeDataClient.PreRegistrationShellCommandString = UE_MiroriaDataClient.Shell_Commands.Pre_Registration.Command_String;
                this.m_DLSRef.UEUtils.CustomizeDataClient.PreRegistrationShellCommandTimeout = UE_MiroriaDataClient.Shell_Commands.Pre_Registration.Timeout;
                this.m_DLSRef.UEUtils.CustomizeDataClient.PreCallShellCommandString = UE_MiroriaDataClient.Shell_Commands.Pre_Call.Command_String;
                this.m_DLSRef.UEUtils.CustomizeDataClient.PreCallShellCommandTimeout = UE_MiroriaDataClient.Shell_Commands.Pre_Call.Timeout;
                this.m_DLSRef.UEUtils.CustomizeDataClient.PostCallShellCommandString = UE_MiroriaDataClient.Shell_Commands.Post_Call.Command_String;
                this.m_DLSRef.UEUtils.CustomizeDataClient.PostCallShellCommandTimeout = UE_MiroriaDataClient.Shell_Commands.Post_Call.Timeout;

                // This is the same peripheral file ConfigureIPAddresses parses by hand, here read
                // through ImportForm instead.
                String paramFilePeripheral = strCFolder + @"\Session Context\Peripheral Parameter Sections\Miroria Data Client.xml";
                form = new DLSUtilities.ImportForm(paramFilePeripheral);
                DLSUtilities.Platform_MiroriaDataClient Peripheral_MiroriaDataClient = new DLSUtilities.Platform_MiroriaDataClient();
                form.ImportValues("Peripherals.Miroria Data Client.Peripheral", "Locals", Peripheral_MiroriaDataClient);

                m_DLSRef.UEUtils.CustomizeDataClient.ServerIPAddress = Peripheral_MiroriaDataClient.Miroria_Data_Client.Server_IP_Address;
                m_DLSRef.UEUtils.CustomizeDataClient.ClientIPAddress = Peripheral_MiroriaDataClient.Miroria_Data_Client.Client_IP_Address;

                //Updated Data CLient
                this.m_DLSRef.UEUtils.CustomizeDataClient.ConnectionMode = tempConnectionMode;

                // Now set the body of data to the selected connection type
                if (tempConnectionMode == CDataClient.ConnectionModes.NETWORK_INTERFACE_CARD)
                {
                    // Dial-up, Non-Tethered and the -1 mode set neither the identification method
                    // nor the device interface name, so those keep earlier values.
                    this.m_DLSRef.UEUtils.CustomizeDataClient.InterfaceIdentificationMethod = tempConnectionIdenMethod;
                    // The device interface name is only copied when the NIC is identified by name;
                    // with an IP-address method the name property is left alone.
                    if (tempConnectionIdenMethod == CDataClient.NetworkInterfaceIdentificationMethod.DEVICE_INTERFACE_NAME)
                        this.m_DLSRef.UEUtils.CustomizeDataClient.DeviceInterfaceName = UE_MiroriaDataClient.Network_Interface_Card.Device_Interface_Name;
                }
                // This is an else if, because an if eithger matches the connID or not.
                else if (tempConnectionMode == CDataClient.ConnectionModes.INTERNET_CONNECTION_SHARING)
                {
                    //Likewise, we'll only search for an interface by name. 
                    this.m_DLSRef.UEUtils.CustomizeDataClient.DeviceInterfaceName = UE_MiroriaDataClient.Internet_Connection_Sharing.Device_Interface_Name;
                }

                // The property name is spelled ConnectionVerifiction on CustomizeDataClient and
                // must be written that way here.
                this.m_DLSRef.UEUtils.CustomizeDataClient.ConnectionVerifiction = UE_MiroriaDataClient.General.Connection_Verification_Type;
                this.m_DLSRef.UEUtils.CustomizeDataClient.ConnectionVerificationDelay = UE_MiroriaDataClient.General.Connection_Verification_Delay;
                // The two FTPModeType enums belong to different types, so each value is mapped
                // explicitly; a mode that is neither Active nor Passive leaves FTPMode unchanged.
                if (UE_MiroriaDataClient.FTP_Options.FTP_Mode == UE_MiroriaDataClient.FTPOptionsType.FTPModeType.Active)
                    m_DLSRef.UEUtils.CustomizeDataClient.FTPMode = UEUtils.CustomizeDataClient.FTPModeType.Active;
                else if (UE_MiroriaDataClient.FTP_Options.FTP_Mode == UE_MiroriaDataClient.FTPOptionsType.FTPModeType.Passive)
                    m_DLSRef.UEUtils.CustomizeDataClient.FTPMode = UEUtils.CustomizeDataClient.FTPModeType.Passive;
            }
            catch (Exception ex)
            {
                DLSLogging.Trace("Error with Parsing : Section = ", "Miroria Data Client", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Imports the UE AT Interface section and copies the client IP, serial port settings and
        /// AT command list into CustomizeATInterface. It returns early in manual control mode, and
        /// any exception is rethrown wrapped in DLSException.
        /// </summary>
        void ConfigureATInterface()
        {
            try
            {
                
                string strCFolder = m_DLSRef.ResultsFolder;

                // Besides returning the manual state, this call sets ManualOverride and
                // ScriptOverride from the UE Interface file, so those flags are refreshed even
                // when this method goes on past the check.
                if (IsUEControlModeManual())
                {
                    DLSLogging.Trace("UE Control Mode is Manual");
                    return;
                }
                
                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\UE AT Interface.xml";
                DLSUtilities.ImportForm form = new DLSUtilities.ImportForm(ParamFile);
                DLSUtilities.UE_UEATInterface UE_UEATInterface = new DLSUtilities.UE_UEATInterface();
                form.ImportValues("UE.UE AT Interface", "Locals", UE_UEATInterface);

                DLSLogging.Trace("configure ueATInterface" + "UE.UE_AT_Interface.Client_IP_Address;" + UE_UEATInterface.UE_AT_Interface.Client_IP_Address);

                m_DLSRef.UEUtils.CustomizeATInterface.ClientIPAddress = UE_UEATInterface.UE_AT_Interface.Client_IP_Address;

                // DTR stuff
                m_DLSRef.UEUtils.CustomizeATInterface.PortName = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Port;
                m_DLSRef.UEUtils.CustomizeATInterface.BitsPerSecond = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Bits_Per_Second;
                m_DLSRef.UEUtils.CustomizeATInterface.DataBits = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Data_Bits;
                m_DLSRef.UEUtils.CustomizeATInterface.Parity = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Parity;
                // Stop bits and flow control arrive in the form stored in the file and are turned
                // into enums by helpers, while the other port settings are assigned as they are.
                m_DLSRef.UEUtils.CustomizeATInterface.StopBits = ConvertToStopBitsEnum(UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Stop_Bits);
                m_DLSRef.UEUtils.CustomizeATInterface.FlowControl = ConvertToFlowControlEnum(UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Flow_Control);
                m_DLSRef.UEUtils.CustomizeATInterface.DTR_Enable = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Enable_DTR;
                m_DLSRef.UEUtils.CustomizeATInterface.RTS_Enable = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.Enable_RTS;
                m_DLSRef.UEUtils.CustomizeATInterface.NewLine = UE_UEATInterface.UE_AT_Interface.COM_Port_Settings.New_Line;
                // The command array is replaced, not merged: its length equals the imported count,
                // so zero imported commands leave an empty array.
                m_DLSRef.UEUtils.CustomizeATInterface.Commands = new DevelopmentLibraryServices.UEUtils.CustomizeATInterface.CommandsType[UE_UEATInterface.UE_AT_Interface.Commands.Length];
                for (int i = 0; i < UE_UEATInterface.UE_AT_Interface.Commands.Length; i++)
                {
                    m_DLSRef.UEUtils.CustomizeATInterface.Commands[i] = new DevelopmentLibraryServices.UEUtils.CustomizeATInterface.CommandsType();
                    m_DLSRef.UEUtils.CustomizeATInterface.Commands[i].AT_String = UE_UEATInterface.UE_AT_Interface.Commands[i].AT_String;
                    // Casting between the two CommandNameType enums keeps the underlying integer,
                    // so names line up only when both enums number their members the same way.
                    m_DLSRef.UEUtils.CustomizeATInterface.Commands[i].Name = (DevelopmentLibraryServices.UEUtils.CustomizeATInterface.CommandsType.CommandNameType)UE_UEATInterface.UE_AT_Interface.Commands[i].Name;
                    m_DLSRef.UEUtils.CustomizeATInterface.Commands[i].Port_Type = UE_UEATInterface.UE_AT_Interface.Commands[i].Port_Type;

                }

            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Copies the UE Script Interface section into CustomizeScriptInterface and then commits
        /// it, but only when ScriptOverride is already true. Exceptions inside the try, including a
        /// timeout that is not an integer, are rethrown wrapped in DLSException.
        /// </summary>
        void ConfigureUEScriptInterface()
        {

            // ResultsFolder is read before the try, so a throw here is not wrapped in
            // DLSException.
            string strCFolder = m_DLSRef.ResultsFolder;
            int index = 0;
            try
            {
                // Nothing in this method sets ScriptOverride; it holds whatever
                // IsUEControlModeManual last wrote, so that method must run first for this check
                // to reflect the current file.
                if (m_DLSRef.UEUtils.CustomizeScriptInterface.ScriptOverride == false)
                {
                    DLSLogging.Trace("ConfigureUEScriptInterface: UE Control Method is not script");
                    return;
                }

                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\UE Script Interface.xml";

                DLSUtilities.ImportForm form = new DLSUtilities.ImportForm(ParamFile);
                DLSUtilities.UE_UEScriptInterface UE_UEScriptInterface = new DLSUtilities.UE_UEScriptInterface();
                form.ImportValues("UE.UE Script Interface", "Locals", UE_UEScriptInterface);

                m_DLSRef.UEUtils.CustomizeScriptInterface.ClientIPAddress = UE_UEScriptInterface.UE_Script_Interface.Client_IP_Address;

                m_DLSRef.UEUtils.CustomizeScriptInterface.Commands = new DevelopmentLibraryServices.UEUtils.CustomizeScriptInterface.CommandsType[UE_UEScriptInterface.UE_Script_Interface.Commands.Length];
                // After the loop, the whole step is committed once through BaseConfigurationStep,
                // so commands take effect only after every entry has been converted.
                for (index = 0; index < UE_UEScriptInterface.UE_Script_Interface.Commands.Length; index++)
                {
                    m_DLSRef.UEUtils.CustomizeScriptInterface.Commands[index] = new DevelopmentLibraryServices.UEUtils.CustomizeScriptInterface.CommandsType();
                    m_DLSRef.UEUtils.CustomizeScriptInterface.Commands[index].Script_String = UE_UEScriptInterface.UE_Script_Interface.Commands[index].Script_String;
                    m_DLSRef.UEUtils.CustomizeScriptInterface.Commands[index].Name = UE_UEScriptInterface.UE_Script_Interface.Commands[index].Name;
                    // int.Parse needs a plain integer string; for example "30" gives 30, while
                    // "30s" or an empty string throws FormatException.
                    m_DLSRef.UEUtils.CustomizeScriptInterface.Commands[index].Script_Timeout = int.Parse(UE_UEScriptInterface.UE_Script_Interface.Commands[index].Script_Timeout);
                }
                (m_DLSRef.UEUtils.CustomizeScriptInterface as BaseConfigurationStep).Commit();
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Imports the UE ADB Interface section and copies the client IP, user credentials and ADB
        /// command list into CustomizeADBInterface. Like the AT method, it returns early in manual
        /// control mode and rethrows any failure wrapped in DLSException.
        /// </summary>
        void ConfigureADBInterface()
        {
            try
            {
                string strCFolder = m_DLSRef.ResultsFolder;
                if (IsUEControlModeManual())
                {
                    DLSLogging.Trace("UE Control Mode is Manual");
                    return;
                }

                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\UE ADB Interface.xml";
                DLSUtilities.ImportForm form = new DLSUtilities.ImportForm(ParamFile);
                DLSUtilities.UE_UEADBInterface UE_UEADBInterface = new DLSUtilities.UE_UEADBInterface();
                form.ImportValues("UE.UE ADB Interface", "Locals", UE_UEADBInterface);

                m_DLSRef.UEUtils.CustomizeADBInterface.ClientIPAddress = UE_UEADBInterface.UE_ADB_Interface.Client_IP_Address;
                m_DLSRef.UEUtils.CustomizeADBInterface.UserName = UE_UEADBInterface.UE_ADB_Interface.User_Name;
                m_DLSRef.UEUtils.CustomizeADBInterface.Password = UE_UEADBInterface.UE_ADB_Interface.Password;

                // Only the IP address and user name are traced; the password is assigned but not
                // written to the log.
                DLSLogging.Trace((object) (  "[ADB] IP:" + m_DLSRef.UEUtils.CustomizeADBInterface.ClientIPAddress + 
                                            "Username:" + m_DLSRef.UEUtils.CustomizeADBInterface.UserName) );

                m_DLSRef.UEUtils.CustomizeADBInterface.Commands = new DevelopmentLibraryServices.UEUtils.CustomizeADBInterface.CommandsType[UE_UEADBInterface.UE_ADB_Interface.Commands.Length];

                for (int i = 0; i < UE_UEADBInterface.UE_ADB_Interface.Commands.Length; i++)
                {
                    m_DLSRef.UEUtils.CustomizeADBInterface.Commands[i] = new DevelopmentLibraryServices.UEUtils.CustomizeADBInterface.CommandsType();
                    m_DLSRef.UEUtils.CustomizeADBInterface.Commands[i].ADB_String = UE_UEADBInterface.UE_ADB_Interface.Commands[i].ADB_String;
                    // As with the AT commands, the name is converted by numeric enum cast, so the
                    // two CommandNameType enums must share their integer values.
                    m_DLSRef.UEUtils.CustomizeADBInterface.Commands[i].Name = (DevelopmentLibraryServices.UEUtils.CustomizeADBInterface.CommandsType.CommandNameType)UE_UEADBInterface.UE_ADB_Interface.Commands[i].Name;
                    // The timeout is stored as text in the imported section and parsed here;
                    // anything that is not an integer throws and is wrapped in DLSException.
                    m_DLSRef.UEUtils.CustomizeADBInterface.Commands[i].ADB_Timeout = int.Parse(UE_UEADBInterface.UE_ADB_Interface.Commands[i].ADB_Timeout);

                }

            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }
        /// <summary>
        /// Reads UE_Control_Method from the UE Interface section and sets both override flags as a
        /// side effect: Manual gives ManualOverride true and ScriptOverride false, Script gives the
        /// reverse, and any other method clears both. It returns true only for Manual.
        /// </summary>
        bool IsUEControlModeManual()
        {
            bool bManualOverride = false;
            try
            {
                string strCFolder = m_DLSRef.ResultsFolder;

                String ParamFile = strCFolder + @"\Session Context\UE Parameter Sections\UE Interface.xml";

                DLSUtilities.ImportForm form = new DLSUtilities.ImportForm(ParamFile);
                DLSUtilities.UE_UEInterface UE_UEInterface = new DLSUtilities.UE_UEInterface();
                form.ImportValues("UE.UE Interface", "Locals", UE_UEInterface);
                DLSLogging.Trace("UE control method =", UE_UEInterface.Locals.UE_Control_Method);
                // Each branch writes both flags, so a value left over from an earlier call never
                // survives a later one.
                if (UE_UEInterface.Locals.UE_Control_Method == DLSUtilities.UE_UEInterface.Misc_Type.UEControlMethodTypeEnum.Manual)
                {
                    m_DLSRef.UEUtils.CustomizeATInterface.ManualOverride = true;
                    m_DLSRef.UEUtils.CustomizeScriptInterface.ScriptOverride = false;
                    bManualOverride = true;
                }
                else if (UE_UEInterface.Locals.UE_Control_Method == DLSUtilities.UE_UEInterface.Misc_Type.UEControlMethodTypeEnum.Script)
                {
                    m_DLSRef.UEUtils.CustomizeATInterface.ManualOverride = false;
                    m_DLSRef.UEUtils.CustomizeScriptInterface.ScriptOverride = true;
                }
                else
                {
                    m_DLSRef.UEUtils.CustomizeATInterface.ManualOverride = false;
                    m_DLSRef.UEUtils.CustomizeScriptInterface.ScriptOverride = false;
                }
                return bManualOverride;

            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Reads up to three PCSCF IPv6 addresses from the platform file, passes them to the
        /// B-series platform unless the platform is the UMTS proxy, and records them in
        /// SS.CoreNetwork. The method has no catch block, so any failure propagates to the caller.
        /// </summary>
        void ConfigurePSCSF()
        {
            string testFilePath = m_strPlatformFile;
            XmlDocument testDocument = new XmlDocument();

            Miroria.Crypto crypto = new Miroria.Crypto(testFilePath);
            // Encrypted is set to false before Document is read, and the XPath queries below run
            // on the document that Crypto returns.
            crypto.Encrypted = false;

            testDocument = crypto.Document;
            XmlNamespaceManager schemaManager = DLSUtilities.ExtractSchemas(testDocument);
            string strPath = "Platforms.8100-B Series.Platform";
            //Get the PCSCF addresses to be configured.
            DLSLogging.Trace("Get PCSCF list of Addressess:");
            XmlNodeList nodePCSCFAddresses = testDocument.SelectNodes("//" + DLSUtilities.AdjustXPath("Core Network.PDN Gateway.PCSCF Addresses.PCSCF Address", strPath), schemaManager);
            DLSLogging.Trace("Get PCSCF list of Addressess:Count:" + nodePCSCFAddresses.Count.ToString());
            // With no PCSCF Address nodes, neither the platform nor the SS core network settings
            // are changed.
            if (nodePCSCFAddresses.Count > 0)
            {
                ArrayList PCSCFArrayList = new ArrayList();
                // The list is padded to three empty strings so the platform call always gets three
                // arguments; for example, one configured address gives an address followed by two
                // empty strings.
                for (int nPCSCF = 0; nPCSCF < 3; nPCSCF++)
                    PCSCFArrayList.Add("");

                // Math.Min caps the copy at three, so addresses beyond the third are ignored.
                for (int nPCSCFIndex = 0; nPCSCFIndex < Math.Min(3, nodePCSCFAddresses.Count); nPCSCFIndex++)
                {
                    // A path starting with "//" searches the whole document even when called on a
                    // node, so the index picks the nth IPv6 Address in document order rather than
                    // one under the current PCSCF node.
                    PCSCFArrayList[nPCSCFIndex] = nodePCSCFAddresses[nPCSCFIndex].SelectNodes("//" + DLSUtilities.AdjustXPath("PCSCF Address.IPv6 Address", strPath), schemaManager)[nPCSCFIndex].InnerText.Trim();
                    DLSLogging.Trace("PCSCF Address:IPV6:" + (string)PCSCFArrayList[nPCSCFIndex]);
                }
                // The UMTS proxy platform skips the platform call, but the SS flags below are
                // still set for it.
                if (m_DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.C8100_UMTSProxy)
                {
                    
                    DevelopmentLibraryServices.Platforms.C8100_BSeries cPlatform = null;

                    // For the combined B and Q platform, the B-series object is taken from it, so
                    // the same ConfigureCN_PCSCFAddresses call serves both platform types.
                    if (m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.C8100_B_And_Q_Series)
                    {
                        DevelopmentLibraryServices.Platforms.C8100_BAndQSeries BandQPlatform = (DevelopmentLibraryServices.Platforms.C8100_BAndQSeries)(m_DLSRef.SelectedPlaform);
                        cPlatform = BandQPlatform.GetBSeriesObject;
                    }
                    else
                    {
                        cPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)(m_DLSRef.SelectedPlaform);
                    }
                    //Invoke the platform DLS class and configure the specified PCSCF addressees.
                    cPlatform.ConfigureCN_PCSCFAddresses((string)PCSCFArrayList[0], (string)PCSCFArrayList[1], (string)PCSCFArrayList[2]);
                }
                // The switch follows the raw node count, so for example two nodes flag PCSCF slots
                // 1 and 2 and leave slot 3 untouched, while more than three nodes match no case
                // and leave every SS slot unchanged even though three addresses were sent to the
                // platform.
                switch (nodePCSCFAddresses.Count)
                {
                    case 1: m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr = (string)PCSCFArrayList[0];
                        break;
                    case 2: m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr = (string)PCSCFArrayList[0];
                        m_DLSRef.SS.CoreNetwork.PCSCF_2_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_2_IPv6Addr = (string)PCSCFArrayList[1];
                        break;
                    case 3: m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr = (string)PCSCFArrayList[0];
                        m_DLSRef.SS.CoreNetwork.PCSCF_2_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_2_IPv6Addr = (string)PCSCFArrayList[1];
                        m_DLSRef.SS.CoreNetwork.PCSCF_3_IPv6Addr_Configured = true;
                        m_DLSRef.SS.CoreNetwork.PCSCF_3_IPv6Addr = (string)PCSCFArrayList[2];
                        break;
                }
            }
        }

    } // End of class DLSUtilities.
} // End of namespace DevelopmentLibraryServices.
