/*
 * Sends ADB commands to the UE through the ADB interface instrument. The command can be a literal
 * string or a bracketed name such as "[Reset]", which is looked up in the UE file's configured
 * commands. Invoke checks the connection mode and manual override, resolves the command, parses it
 * with ADBStringConverter into one or more command/delay entries, then runs them between Connect
 * and Disconnect. A reset restarts the client ADB control service through ExecuteShellCommand.
 * Results are copied into OKResponse, ErrorResponse and ResponseMessage after each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Creates a DLS automation step that executes ADB commands on the UE <BR></BR>
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ExecuteADBCommand : DevelopmentLibraryServices.BaseActionStep
    {
        /// <summary>
        /// Reference to the DLS library 
        /// </summary>
        [NonSerialized]
        DLSMain DLSRef = null;
        /// <summary>
        /// Fetched in the constructor and fetched again at the start of Invoke.
        /// </summary>
        [NonSerialized]
        DevelopmentLibraryServices.Instruments.CADBInterface ADBC = null;

        /// <summary>
        /// Keep the timeout variable
        /// </summary>
        int m_TimeOut = 0;
        /// <summary>
        /// Cleared by InitializeVars and overwritten from ADBC.Response at the end of a tethered
        /// Invoke.
        /// </summary>
        string m_Response = "";


        /// <summary>
        /// The doubled braces are literal text, since this constant is only concatenated into error
        /// messages and never passed to string.Format.
        /// </summary>
        private const string format = "{{Command1},Delay1}...{{CommandN},DelayN}";

        string m_ADBCommand = "";

        /// <summary>
        /// Either a literal ADB string, a brace-formatted sequence, or a configured command name in
        /// square brackets.
        /// </summary>
        public string ADBCommand
        {
            get { return m_ADBCommand; }
            set { m_ADBCommand = value; }
        }

        /// <summary>
        /// Passed through to the instrument to say whether a reply should be awaited.
        /// </summary>
        bool m_CheckForResponse = true;

        public bool CheckForResponse
        {
            get { return m_CheckForResponse; }
            set { m_CheckForResponse = value; }
        }

        /// <summary>
        /// Written only on the ADB execution paths. Manual and non-tethered runs leave the previous
        /// value in place, because InitializeVars does not reset it.
        /// </summary>
        bool m_OKResponse = false;

        public bool OKResponse
        {
            get { return m_OKResponse; }
        }

        bool m_ErrorResponse = false;

        public bool ErrorResponse
        {
            get { return m_ErrorResponse; }
        }

        public string ResponseMessage
        {
            get { return m_Response; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">Reference to DLS library</param>
        public ExecuteADBCommand(DevelopmentLibraryServices.DLSMain instance)
        {
            DLSRef = instance;
            ADBC = (DevelopmentLibraryServices.Instruments.CADBInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE];
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Response = "";
        }

        /// <summary>
        /// Stops the client ADB control service, waits 3 s, starts it and waits another 3 s. Each
        /// shell call uses an 8 s sync timeout.
        /// </summary>
        private void RestartADBService()
        {
            ExecuteShellCommand exec = new ExecuteShellCommand(DLSRef);
            exec.ExecutionTarget = ExecuteShellCommand.ExecutionTargetType.Client;
            exec.SyncTimeOut = 8;
            exec.ShellCommand = "net stop \"Miroria ADB Control\"";
            exec.Invoke();
            CustomSleep(3);
            exec.ShellCommand = "net start \"Miroria ADB Control\"";
            exec.Invoke();
            CustomSleep(3);
        }

        /// <summary>
        /// Returns DLS_SUCCESS or throws. Every failure is wrapped in a DLSException that carries
        /// only the inner message.
        /// </summary>
        public override DevelopmentLibraryServices.DLSResultEnum Invoke()
        {
            bool bReset = false;
            try
            {
                // In non-tethered mode nothing is sent to the UE and ResponseMessage is not
                // updated.
                if (DLSRef.UEUtils.CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered)
                {
                    DevelopmentLibraryServices.DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered");
                    return DLSResultEnum.DLS_SUCCESS;
                }

                UEUtilities util = new UEUtilities();
                ADBC = (DevelopmentLibraryServices.Instruments.CADBInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE];
                bool bOkResp = false;
                bool bErrResp = false;
                
                // Manual override replaces ADB with a blocking dialog asking the operator to
                // perform the step. Brackets are stripped and the name is turned into a readable
                // label, for example "[EnsureIdle]" is shown as "Ensure Idle".
                if (DLSRef.UEUtils.CustomizeADBInterface.ManualOverride == true)
                {
                    if (m_ADBCommand != null && m_ADBCommand != "")
                    {
                        string CmdDetailString = "";
                        if (m_ADBCommand.StartsWith("[") == true && m_ADBCommand.EndsWith("]") == true)
                        {
                            CmdDetailString = m_ADBCommand.Substring(1, m_ADBCommand.Length - 2);
                        }
                        else
                        {
                            CmdDetailString = m_ADBCommand;

                        }
                        MessageBox.Show("Perform " + GetDetailString(CmdDetailString) + " procedure and press OK. ", "UE Manual Control Engaged");
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        throw new DLSException("Name of manual procedure can not be empty.");
                    }
                }
                if (m_ADBCommand != null && m_ADBCommand != "")
                {
                    string adbcomm = "ADB";
                    if (m_ADBCommand.StartsWith("[") == true && m_ADBCommand.EndsWith("]") == true)
                    {
                        adbcomm = m_ADBCommand.Substring(1, m_ADBCommand.Length - 2);
                        // The reset flag is chosen from the bracketed name before lookup, so it
                        // selects ExecuteCommandReset and the service restart even though the
                        // string sent is the configured one.
                        if (adbcomm == "Reset")
                        {
                            bReset = true;
                        }
                        // A bracketed name must match a configured command name exactly, including
                        // case. The first match supplies the real ADB string, and a missing name
                        // throws.
                        CustomizeADBInterface.CommandsType[] commands = DLSRef.UEUtils.CustomizeADBInterface.Commands;
                        if (commands != null && commands.Length > 0)
                        {
                            bool bFound = false;
                            for (int nIndex = 0; nIndex < commands.Length; nIndex++)
                            {
                                if (adbcomm == commands[nIndex].Name.ToString())
                                {
                                    adbcomm = commands[nIndex].ADB_String;
                                    bFound = true;
                                    break;
                                }

                            }
                            if (bFound == false)
                            {
                                throw new DevelopmentLibraryServices.DLSException("No ADB command of type \"" + adbcomm + "\" is configured in UE file.");
                            }
                        }
                        else
                        {
                            throw new DevelopmentLibraryServices.DLSException("No ADB command is configured in UE file.");
                        }
                    }
                    else
                    {
                        adbcomm = m_ADBCommand;
                    }


                    // A string not starting with '{' becomes one entry with delay -1. A
                    // brace-formatted string yields one entry per command.
                    ADBCMDINFO[] cmdinfo = ADBStringConverter(adbcomm);                          
                    // A single entry uses SyncTimeOut as the instrument timeout and then sleeps
                    // for its delay. A delay of -1 or 0 means no sleep.
                    if (cmdinfo.Length == 1)
                    {
                        ADBC.Connect();
                        if (!bReset)
                            ADBC.ExecuteCommand(cmdinfo[0].ADBString, m_CheckForResponse, m_TimeOut, ref bOkResp, ref bErrResp);
                        else
                            ADBC.ExecuteCommandReset(cmdinfo[0].ADBString, m_CheckForResponse, m_TimeOut, ref bOkResp, ref bErrResp);
                        

                        if (cmdinfo[0].Delay > 0)
                        {
                            CustomSleep(cmdinfo[0].Delay);
                        }
                        ADBC.Disconnect();
                        if (bReset)
                        {
                            RestartADBService();
                        }
                        m_OKResponse = bOkResp;
                        m_ErrorResponse = bErrResp;
                    }
                    else if (cmdinfo.Length > 1)
                    {
                        // With several entries, all of them share one connection unless an entry
                        // asks to disconnect.
                        ADBC.Connect();
                        for (int i = 0; i < cmdinfo.Length; i++)
                        {
                            // Here the entry's delay, not SyncTimeOut, is passed as the timeout
                            // argument, and the step then sleeps for that same delay. Only the
                            // last command's OK/error flags survive the loop.
                            ADBC.ExecuteCommand(cmdinfo[i].ADBString, m_CheckForResponse, cmdinfo[i].Delay, ref bOkResp, ref bErrResp);

                            // A disconnect entry closes the connection, waits its delay, restarts
                            // the ADB service and reconnects before the next command.
                            if (cmdinfo[i].bDisconnect == true)
                            {
                                ADBC.Disconnect();

                                if (cmdinfo[i].Delay > 0)
                                {
                                    CustomSleep(cmdinfo[i].Delay);
                                }
                                RestartADBService();
                                ADBC.Connect();
                            }
                            else
                            {
                                if (cmdinfo[i].Delay > 0)
                                    CustomSleep(cmdinfo[i].Delay);
                            }
                        }
                        ADBC.Disconnect();
                        if (bReset)
                        {
                            RestartADBService();
                        }

                        m_OKResponse = bOkResp;
                        m_ErrorResponse = bErrResp;
                    }

                }

                //Pass the Response from ADBInterface to ExecuteADBCommand
                m_Response = ADBC.Response;

                return DevelopmentLibraryServices.DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception ex)
            {
                throw new DLSException("Error occurred during ExecuteADBCommand Invoke. " + ex.Message);
            }
            finally
            {
                // Runs whenever a reset was requested, including after an exception. After a
                // successful reset the service is therefore restarted once more here.
                if (bReset)
                {
                    RestartADBService();
                }
            }
        }

        /// <summary>
        /// If no value set, returns 0.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override int SyncTimeOut
        {
            get
            {
                return m_TimeOut;
            }
            set
            {
                m_TimeOut = value;
            }
        }

        /// <summary>
        /// Waits without freezing the UI: it sleeps in 500 ms steps and pumps Windows messages
        /// between them. The wait is therefore rounded up to the next half second, so 3 s takes
        /// about 6 steps and 0 or a negative value returns at once.
        /// </summary>
        internal static void CustomSleep(double seconds)
        {
            DateTime start = DateTime.Now;
            DateTime end = DateTime.Now;
            TimeSpan ts = end.Subtract(start);
            while (ts.TotalSeconds < seconds)
            {
                Thread.Sleep(500);
                Application.DoEvents();
                end = DateTime.Now;
                ts = end.Subtract(start);
            }
        }

        /// <summary>
        /// One parsed command: the text to send, its delay in seconds, and whether to disconnect
        /// and restart the service after it.
        /// </summary>
        public class ADBCMDINFO
        {
            public String ADBString;
            public int Delay;
            public bool bDisconnect;



        }
        /// <summary>
        /// Parses "{{cmd},delay}" sequences. Split treats "{{" as the single separator character
        /// '{', so every '{' splits the text and the empty pieces are skipped. Example: "{{shell
        /// ls},2}{{reboot},0};" gives ("shell ls", 2, no disconnect) and ("reboot", 0, disconnect).
        /// An empty input throws an index error here.
        /// </summary>
        public ADBCMDINFO[] ADBStringConverter(String adbstring)
        {
            List<ADBCMDINFO> ADBCMDINFOArray = new List<ADBCMDINFO>();
            ADBCMDINFO AdbCmd = new ADBCMDINFO();

            if (adbstring[0] == '{')
            {
                if (adbstring[1] == '{')
                {
                    // Each piece still holds its closing text, for example "shell ls},2}" or
                    // "reboot},0};".
                    string[] adbstringarray = adbstring.Split("{{".ToCharArray());
                    foreach (string str in adbstringarray)
                    {
                        AdbCmd = new ADBCMDINFO();
                        AdbCmd.ADBString = "";
                        AdbCmd.Delay = 0;
                        AdbCmd.bDisconnect = false;
                        if (str == "")
                        {
                            continue;
                        }

                        // The command text runs up to the first '}'. A piece without one is
                        // rejected.
                        int first = str.IndexOf('}');
                        if (first == -1)
                        {
                            throw new DevelopmentLibraryServices.DLSException("Wrong ADB String Format, Please use format: " + format);
                        }
                        AdbCmd.ADBString = str.Substring(0, first);

                        // IndexOf returns -1 when there is no comma, so adding 1 makes 0 mean "no
                        // delay given".
                        int second = str.IndexOf(',', first) + 1;

                        if (second == 0)
                        {
                            int third = str.IndexOf('}', first + 1);
                            // Without a comma, the command must be closed by "}}" and gets delay
                            // 0. A disconnect then needs two ';' after it: "cmd}};;" disconnects,
                            // while "cmd}};" does not.
                            if (third == (first + 1))
                            {
                                AdbCmd.Delay = 0;
                                third = str.IndexOf(';', first + 2);
                                int fourth = str.IndexOf(';', third + 1);
                                if (fourth != -1)
                                {
                                    AdbCmd.bDisconnect = true;

                                }

                                ADBCMDINFOArray.Add(AdbCmd);
                            }
                            else
                            {
                                throw new DevelopmentLibraryServices.DLSException("Wrong ADB String Format, Please use format: " + format);
                            }


                        }
                        else
                        {
                            int third = str.IndexOf('}', second);
                            if (third == -1)
                            {
                                throw new DevelopmentLibraryServices.DLSException("Wrong ADB String Format, Please use format: " + format);
                            }


                            // The delay is the text between the comma and the next '}'. Example:
                            // in "shell ls},2}" that is "2". Non-numeric text such as "0;" makes
                            // Convert.ToInt32 throw.
                            int i = Convert.ToInt32(str.Substring(second, third - second));
                            if (i < 0)
                            {
                                throw new DevelopmentLibraryServices.DLSException("Delay Should be a Positive Integer, Please Check the Delay for ADB Command: " + AdbCmd.ADBString);
                            }
                            AdbCmd.Delay = i;

                            // Any ';' after the closing '}' of the delay marks a disconnect for
                            // this entry.
                            int fourth = str.IndexOf(';', third + 1);

                            if (fourth != -1)
                            {
                                AdbCmd.bDisconnect = true;
                            }
                            ADBCMDINFOArray.Add(AdbCmd);


                        }

                    }





                }
                else
                {
                    throw new DevelopmentLibraryServices.DLSException("Wrong ADB String Format, Please use format: " + format);
                }

            }
            else
            {
                // A literal command gets delay -1, which Invoke treats as no wait.
                AdbCmd.ADBString = adbstring;
                AdbCmd.Delay = -1;
                AdbCmd.bDisconnect = false;

                ADBCMDINFOArray.Add(AdbCmd);
            }



            return ADBCMDINFOArray.ToArray<ADBCMDINFO>();



        }

        /// <summary>
        /// Maps configured command names to labels for the manual-override dialog. The match is
        /// exact and case-sensitive.
        /// </summary>
        internal string GetDetailString(string ADBCmd)
        {
            string MapVal = "";
            switch (ADBCmd)
            {
                case "EnsureIdle":
                    MapVal = "Ensure Idle";
                    break;
                case "OriginateVoiceCall":
                    MapVal = "Originate Voice Call";
                    break;
                case "AnswerVoiceCall":
                    MapVal = "Answer Voice Call";
                    break;
                case "EndCall":
                    MapVal = "EndCall";
                    break;
                case "Reset":
                    MapVal = "Reset";
                    break;

                case "ClearMRUTable":
                    MapVal = "Clear MRU Table";
                    break;
                case "WriteMRUTable":
                    MapVal = "Write MRU Table";
                    break;
                case "EnableIMSClient":
                    MapVal = "Enable IMS Client";
                    break;
                case "DisableIMSClient":
                    MapVal = "Disable IMS Client";
                    break;
                case "SendSMS":
                    MapVal = "Send SMS";
                    break;
                case "AttachToInternetPDN":
                    MapVal = "Attach To Internet PDN";
                    break;
                case "DetachFromInternetPDN":
                    MapVal = "Detach From Internet PDN";
                    break;
                case "AttachToIMSPDN":
                    MapVal = "Attach To IMS PDN";
                    break;
                case "DetachFromIMSPDN":
                    MapVal = "Detach From IMS PDN";
                    break;
                case "InitiatePositionSession":
                    MapVal = "Initiate Position Session";
                    break;
                case "RetrieveHandsetLocation":
                    MapVal = "Retrieve Handset Location";
                    break;
                case "AbortPositionSession":
                    MapVal = "Abort Position Session";
                    break;
                case "RejectVoiceCall":
                    MapVal = "Reject Voice Call";
                    break;
                case "Swap Voice Calls":
                    MapVal = "Swap Voice Calls";
                    break;
                case "ReleaseActiveVoiceCallResumeOther":
                    MapVal = "Release Active Voice Call Resume Other";
                    break;
                case "JoinVoiceCall":
                    MapVal = "Join Voice Call";
                    break;
                case "OriginateVoiceCall2":
                    MapVal = "Originate Voice Call 2";
                    break;
                case "HoldVoiceCall":
                    MapVal = "Hold Voice Call";
                    break;
                case "RetrieveSMS":
                    MapVal = "Retrieve SMS";
                    break;
                case "DropCaller1":
                    MapVal = "Drop Caller 1";
                    break;
                case "DropCaller2":
                    MapVal = "Drop Caller 2";
                    break;
                case "deleteall":
                    MapVal = "delete all";
                    break;
                case "add":
                    MapVal = "add";
                    break;
                case "OriginateVideoCall":
                    MapVal = "OriginateVideoCall";
                    break;
                default:
                    // Names without a mapping are shown as they are.
                    MapVal = ADBCmd;
                    break;
            }

            return MapVal;

        }





    }
}
