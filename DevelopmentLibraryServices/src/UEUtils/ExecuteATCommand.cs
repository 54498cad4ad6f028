/*
 * Sends AT commands to a UE through the shared AT interface instrument as one action step. Invoke
 * resolves the command text, either a bracketed name looked up in the configured command table or
 * a raw string, and splits it into command/delay entries with ATStringConverter. It then connects,
 * sends each entry, waits its delay and disconnects, restarting the AT control service after a
 * reset or a flagged entry. Responses and send timestamps are copied from the instrument into
 * fields that callers read through the properties after Invoke returns. When manual override is
 * configured nothing is sent; a message box asks the operator to perform the step instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.UEUtils
{
	[Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ExecuteATCommand : BaseActionStep
	{
        private const string format = "{{Command1},Delay1}...{{CommandN},DelayN}";
		[NonSerialized]
		private DLSMain DLSRef = null;
		[NonSerialized]
		DevelopmentLibraryServices.Instruments.CATInterface ATC = null;
        private string m_ATCommand = "";
        /// <summary>
        /// Set through SyncTimeOut and passed to the instrument only when the command text yields a
        /// single entry; multi-entry strings pass each entry's Delay in that argument position
        /// instead.
        /// </summary>
        private int m_TimeOut = 0;
        private string m_Response = "";
        /// <summary>
        /// Defaults to true and is not reset by InitializeVars, so it carries over between runs.
        /// </summary>
        private bool m_CheckForResponse = true;
        private bool m_OKResponse = false;
        private bool m_IsTimeATArrvialNeeded = false;
        /// <summary>
        /// These are filled from the instrument after a send only when m_IsTimeATArrvialNeeded is
        /// set; otherwise they keep the values InitializeVars gave them.
        /// </summary>
        private string m_TimeATSentToUE = "";
        private bool m_ErrorResponse = false;
        /// <summary>
        /// Empty means every sent entry updates the timestamp fields; a value restricts updates to
        /// entries with exactly that AT text.
        /// </summary>
        private string m_TargetAT = "";
        private long m_TicksATSentToUE = 0;
        private long m_TicksOffset = 0;

		public ExecuteATCommand(DLSMain instance)
		{
			// initialize the member first.
			DLSRef = instance;
			// Casts whatever the instrument table holds in the AT interface slot; Invoke repeats
			// this lookup after InstantiateATIfNeeded.
			ATC = (DevelopmentLibraryServices.Instruments.CATInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE];
			InitializeVars();
		}

        /// <summary>
        /// Clears the response and all timestamp state, including the user-set
        /// IsTimeATArrvialNeeded and TargetATString, but leaves the command text, timeout,
        /// CheckForResponse and the OK/error flags as they were.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Response = "";
            m_IsTimeATArrvialNeeded = false;
            m_TicksATSentToUE = 0;
            m_TimeATSentToUE = "";
            m_TargetAT = "";
            m_TicksOffset = 0;
        }

        // Shared
        public String ATCommand { get { return m_ATCommand;} set { m_ATCommand = value; } }
        public Boolean CheckForResponse { get { return m_CheckForResponse; } set { m_CheckForResponse = value; } }
        public Boolean OKResponse { get { return m_OKResponse; } }
        public Boolean ErrorResponse { get { return m_ErrorResponse; } }

        [Category("TimeStamp"), Description("Get the time of AT issued to UE at laptop.")]
        public Boolean IsTimeATArrvialNeeded { get { return this.m_IsTimeATArrvialNeeded; } set { this.m_IsTimeATArrvialNeeded = value; } }
        [Category("TimeStamp"), Description("Get the time of AT issued to UE at laptop.")]
        public String TimeATArrival { get { return m_TimeATSentToUE; } }
        [Category("TimeStamp"), Description("Get the time of AT issued to UE at laptop.")]
        public long TickATArrival { get { return m_TicksATSentToUE; } }

        [Category("TimeStamp"), Description("Get the target AT for timestamp issued to UE at laptop.")]
        public String TargetATString { get { return m_TargetAT; } set { m_TargetAT = value; } }
        [Category("TimeStamp"), Description("Get the time of AT issued to UE at laptop.")]
        public long TicksOffset { get { return m_TicksOffset; } }

        /// <summary>
        /// Get the result of the command.
        /// </summary>
        public string ResponseMessage
        {
            get
            {
                return m_Response;
            }
        }

        /// <summary>
        /// Stops and then starts the AT control Windows service on the client machine through a
        /// shell step with an 8-second sync timeout, pausing 3 seconds after each so the service
        /// can change state before the next connect.
        /// </summary>
        private void RestartATService()
        {
            ExecuteShellCommand ESC = new ExecuteShellCommand(DLSRef);
            ESC.ExecutionTarget = ExecuteShellCommand.ExecutionTargetType.Client;
            ESC.SyncTimeOut = 8;
            ESC.ShellCommand = "net stop \"Miroria AT Control\"";
            ESC.Invoke();
            CustomSleep(3.0);
            ESC.ShellCommand = "net start \"Miroria AT Control\"";
            ESC.Invoke();
            CustomSleep(3.0);
        }
  
        // Shared
        public override DLSResultEnum Invoke()
        {
            // Declared outside the try so the finally block can restart the AT service after a
            // reset whether the send succeeded or threw.
            Boolean IsReset = false;
            try
            {
                UEUtilities uu = new UEUtilities();
                // Creates the AT interface instrument if it is absent, so the lookup below can
                // find it.
                uu.InstantiateATIfNeeded(DLSRef);
                ATC = (DevelopmentLibraryServices.Instruments.CATInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE];
                if (ATC != null)
                {
                    // The instrument has to know before sending whether to record send times,
                    // since the timestamps are read back from it afterwards.
                    ATC.IsTimeATArrvialNeeded = this.m_IsTimeATArrvialNeeded;
                }
                Boolean OkResponse = false;
                Boolean ErrorResponse = false;

                // In manual override the step sends nothing: it shows a blocking message box
                // naming the procedure and reports success, while an empty command still throws.
                if (DLSRef.UEUtils.CustomizeATInterface.ManualOverride == true)
                {
                    if (this.m_ATCommand != null && this.m_ATCommand != "")
                    {
                        string cmdString = "";
                        // A bracketed name such as "[EndVoiceCall]" is shown as "End Voice Call"
                        // through GetDetailString; any other text is shown as typed.
                        if (this.m_ATCommand.StartsWith("[") && this.m_ATCommand.EndsWith("]"))
                        {
                            cmdString = this.m_ATCommand.Substring(1, this.m_ATCommand.Length - 2);
                        }
                        else
                        {
                            cmdString = this.m_ATCommand;
                        }
                        System.Windows.Forms.MessageBox.Show("Perform " + GetDetailString(cmdString) + " procedure and press OK. ", "UE Manual Control Engaged");
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                        throw new Exception("Name of manual procedure can not be empty.");
                }
                if (this.m_ATCommand != null && this.m_ATCommand != "")
                {
                    string ATCmd = "AT";
                    // Brackets mark a named command: "[Reset]" becomes "Reset", sets the reset
                    // flag, and is replaced by the AT_String of the first configured command whose
                    // Name matches exactly; no match or an empty table throws.
                    if (this.m_ATCommand.StartsWith("[") && this.m_ATCommand.EndsWith("]"))
                    {
                        ATCmd = this.m_ATCommand.Substring(1, this.m_ATCommand.Length - 2);
                        if (ATCmd == "Reset")
                        {
                            IsReset = true;
                        }
                        CustomizeATInterface.CommandsType[] cmds = DLSRef.UEUtils.CustomizeATInterface.Commands;
                        if (cmds != null && cmds.Length > 0)
                        {
                            Boolean found = false;
                            for (Int32 i = 0; i < cmds.Length; i++)
                            {
                                if (ATCmd == cmds[i].Name.ToString())
                                {
                                    ATCmd = cmds[i].AT_String;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                throw new DLSException("No AT command of type \"" + ATCmd + "\" is configured in UE file.");
                            }
                        }
                        else
                        {
                            throw new DLSException("No AT command is configured in UE file.");
                        }
                    }
                    else
                    {
                        // direct string performs as delay ZERO
                        ATCmd = this.m_ATCommand;
                    }

                    // For example "{{ATA},2}{{ATH},0};" gives two entries, ATA with delay 2 and
                    // ATH with delay 0 flagged for disconnect, while the plain text "ATZ" gives
                    // one entry with Delay -1.
                    ATCMDINFO[] cmdinfo = ATStringConverter(ATCmd);
                    // A single entry uses the step's SyncTimeOut; a Reset goes through
                    // ExecuteCommandReset, and its delay, skipped when -1 or 0, runs while still
                    // connected, before the disconnect and service restart.
                    if (cmdinfo.Length == 1)
                    {
                        ATC.Connect();
                        if (!IsReset)
                            ATC.ExecuteCommand(cmdinfo[0].ATString, this.m_CheckForResponse, this.m_TimeOut, ref OkResponse, ref ErrorResponse);
                        else
                            ATC.ExecuteCommandReset(cmdinfo[0].ATString, this.m_CheckForResponse, this.m_TimeOut, ref OkResponse, ref ErrorResponse);
                        if (this.m_IsTimeATArrvialNeeded)
                        {
                            this.m_TicksATSentToUE = ATC.TickATSentToUE;
                            this.m_TimeATSentToUE = ATC.TimeATSentToUE;
                            this.m_TicksOffset = ATC.TicksOffset;
                        }
                        if (cmdinfo[0].Delay > 0)
                        {
                            CustomSleep((double)cmdinfo[0].Delay);
                        }
                        ATC.Disconnect();
                        if (IsReset)
                        {
                            RestartATService();
                        }
                        // The flags are copied only after a send, so if the text parses to no
                        // entries they keep their previous values.
                        this.m_OKResponse = OkResponse;
                        this.m_ErrorResponse = ErrorResponse;
                    }
                    else if (cmdinfo.Length > 1)
                    {
                        ATC.Connect();
                        for (int i = 0; i < cmdinfo.Length; i++)
                        {
                           // OkResponse and ErrorResponse are overwritten by each send, so after
                           // the loop they hold the last entry's outcome.
                           ATC.ExecuteCommand(cmdinfo[i].ATString, this.m_CheckForResponse, cmdinfo[i].Delay, ref OkResponse, ref ErrorResponse);
                           if (this.m_IsTimeATArrvialNeeded)
                           {
                               // With TargetATString empty each send overwrites the timestamps,
                               // leaving the last entry's values; with it set to "ATH", only the
                               // entry whose ATString is exactly "ATH" is recorded.
                               if (this.m_TargetAT == "")
                               {
                                   this.m_TicksATSentToUE = ATC.TickATSentToUE;
                                   this.m_TimeATSentToUE = ATC.TimeATSentToUE;
                                   this.m_TicksOffset = ATC.TicksOffset;
                               }
                               else if (this.m_TargetAT == cmdinfo[i].ATString)
                               {
                                   this.m_TicksATSentToUE = ATC.TickATSentToUE;
                                   this.m_TimeATSentToUE = ATC.TimeATSentToUE;
                                   this.m_TicksOffset = ATC.TicksOffset;
                               }
                           }
                            // A flagged entry drops the connection, waits its delay, restarts the
                            // AT service and reconnects before the next entry; the restart after
                            // the loop happens only for Reset.
                            if (cmdinfo[i].bDisconnect)
                            {
								ATC.Disconnect();
                                if (cmdinfo[i].Delay > 0)
                                {
                                    CustomSleep((double)cmdinfo[i].Delay);
                                }
      
								RestartATService();

								ATC.Connect();
                            }
                            else
                            {
                                if (cmdinfo[i].Delay > 0)
                                    CustomSleep((double)cmdinfo[i].Delay);
                            }
                        }
                        ATC.Disconnect();
                        if (IsReset)
                        {
                            RestartATService();
                        }
                        this.m_OKResponse = OkResponse;
                        this.m_ErrorResponse = ErrorResponse;
                    }


                }
                // Also read when the command text is empty, in which case the response is whatever
                // the instrument last held.
                this.m_Response = ATC.Response;
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch(Exception ex)
            {
                // Every failure, including the DLSExceptions thrown above, is rewrapped keeping
                // only its message; the inner exception and its stack are not attached.
                throw new DLSException("Error occurred during ExecuteATCommand Invoke. " + ex.Message);
            }
            finally
            {
                // Runs after a normal return as well; IsReset is set only on the bracketed path,
                // so manual override and raw strings never restart here.
                if (IsReset)
                {
                    RestartATService();
                }
            }
        }

        /// <summary>
        /// Stored in m_TimeOut and handed unchanged to the instrument for single-entry sends.
        /// </summary>
        [Browsable(true)]
		public override Int32 SyncTimeOut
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
        /// Waits at least the given seconds in 500 ms steps, pumping the Windows message queue each
        /// step so a UI thread stays responsive; zero or negative returns at once, and 3.0 takes
        /// about six steps and may overshoot by up to half a second.
        /// </summary>
        internal static void CustomSleep(double seconds)
        {
            DateTime st = DateTime.Now;
            DateTime et = DateTime.Now;
            TimeSpan ts = et.Subtract(st);
            while(ts.TotalSeconds < seconds)
            {
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
                et = DateTime.Now;
                ts = et.Subtract(st);
            }
        }

        /// <summary>
        /// string to get should be in below format,.
        /// {{Command1},Delay1}...{{CommandN},DelayN}
        /// if the string is "abcdefg", then it will be regards as
        /// {{abcdefg},0}
        /// </summary>
        /// <param name="atstring"></param>
        /// <returns></returns>
        public ATCMDINFO[] ATStringConverter(string atstring)
        {
            List<ATCMDINFO> cmdinfolist = new List<ATCMDINFO>();
            ATCMDINFO cmdinfo = new ATCMDINFO();
            // Text not starting with '{' becomes one raw command with Delay -1; text starting with
            // '{' must start with "{{" or it throws.
            if (atstring[0] == '{')
            {
                if (atstring[1] == '{')
                {
                    // Splits on every '{' character rather than the two-character sequence, so
                    // "{{ATA},2}{{ATH},0};" yields "", "", "ATA},2}", "", "ATH},0};", and the
                    // empty pieces are skipped below.
                    string[] cmdstringlist = atstring.Split("{{".ToCharArray());
                    foreach(string s in cmdstringlist)
                    {
                        cmdinfo = new ATCMDINFO();
                        cmdinfo.ATString = "";
                        cmdinfo.Delay = 0;
                        cmdinfo.bDisconnect = false;
                        if (s == "")
                        {
                            continue;
                        }

                        // The command text runs up to the first '}', so a command cannot itself
                        // contain '}'.
                        int endpos1 = s.IndexOf('}');
                        if (endpos1 == -1)
                        {
                            throw new Exception("Wrong AT String Format, Please use format: {{Command1},Delay1}...{{CommandN},DelayN}");
                        }
                        cmdinfo.ATString = s.Substring(0, endpos1);

                        // IndexOf returns -1 when no comma follows, so startpos2 is 0 exactly when
                        // the delay part is missing.
                        int startpos2 = s.IndexOf(',', endpos1) + 1;
                        if (startpos2 == 0)
                        {
                            // means ',' is missing, try to serach for following '}';
                            // it should be '}'
                            int endpos2 = s.IndexOf('}', endpos1 + 1);
                            // Without a comma the piece must look like "ATH}}": a second '}'
                            // directly after the first gives delay 0, and a disconnect then needs
                            // two ';' after it, as in "ATH}};;".
                            if (endpos2 == endpos1 + 1)
                            {
                                cmdinfo.Delay = 0;
                                endpos2 = s.IndexOf(';', endpos2 + 1);
                                int endpos3 = endpos2 == -1 ? -1 : s.IndexOf(';', endpos2 + 1);
                                if (endpos3 != -1)
                                {
                                    cmdinfo.bDisconnect = true;
                                }
                                cmdinfolist.Add(cmdinfo);
                            }
                            else
                            {
                                throw new Exception("Wrong AT String Format, Please use format: {{Command1},Delay1}...{{CommandN},DelayN}");
                            }
                        }
                        else
                        {
                            int endpos2 = s.IndexOf('}', startpos2);
                            if (endpos2 == -1)
                            {
                                throw new Exception("Wrong AT String Format, Please use format: {{Command1},Delay1}...{{CommandN},DelayN}");
                            }
                            // For "ATA},2}" the delay text is s.Substring(5, 1) = "2"; text such
                            // as "0;" (a ';' inside the braces) makes Convert.ToInt32 throw a
                            // FormatException.
                            int i = Convert.ToInt32(s.Substring(startpos2, endpos2 - startpos2));
                            if (i < 0)
                            {
                                throw new Exception("Delay Should be a Positive Integer, Please Check the Delay for AT Command: " + cmdinfo.ATString);
                            }
                            cmdinfo.Delay = i;
                            // Any ';' after the '}' that closes the delay flags the entry, as in
                            // "ATH},0};".
                            int endpos3 = s.IndexOf(';', endpos2 + 1);
                            if (endpos3 != -1)
                            {
                                cmdinfo.bDisconnect = true;
                            }
                            cmdinfolist.Add(cmdinfo);

                        }
                    }
                }
                else
                {
                    throw new Exception("Wrong AT String Format, Please use format: {{Command1},Delay1}...{{CommandN},DelayN}");
                }
            }
            else
            {
                cmdinfo.ATString = atstring;
                cmdinfo.Delay = -1;
                cmdinfo.bDisconnect = false;
                cmdinfolist.Add(cmdinfo);
            }
            return cmdinfolist.ToArray();
        }

        /// <summary>
        /// Maps configured command names to spaced text for the manual-override prompt; names not
        /// listed are returned unchanged.
        /// </summary>
        internal string GetDetailString(string ATCmd)
        {
            string returnValue = "";
            switch (ATCmd)
            { 
                case "EnsureIdle":
                    returnValue = "Ensure Idle";
                    break;
                case "OriginateVoiceCall":
                    returnValue = "Originate Voice Call";
                    break;
                case "AnswerVoiceCall":
                    returnValue = "Answer Voice Call";
                    break;
                case "EndVoiceCall":
                    returnValue = "End Voice Call";
                    break;
                case "Reset":
                    returnValue = "Reset";
                    break;
                case "ClearMRUTable":
                    returnValue = "Clear MRU Table";
                    break;
                case "WriteMRUTable":
                    returnValue = "Write MRU Table";
                    break;
                case "EnableIMSClient":
                    returnValue = "Enable IMS Client";
                    break;
                case "DisableIMSClient":
                    returnValue = "Disable IMS Client";
                    break;
                case "SendSMS":
                    returnValue = "Send SMS";
                    break;
                case "AttachToInternetPDN":
                    returnValue = "Attach To Internet PDN";
                    break;
                case "DetachFromInternetPDN":
                    returnValue = "Detach From Internet PDN";
                    break;
                case "AttachToIMSPDN":
                    returnValue = "Attach To IMS PDN";
                    break;
                case "DetachFromIMSPDN":
                    returnValue = "Detach From IMS PDN";
                    break;
                case "InitiatePositionSession":
                    returnValue = "Initiate Position Session";
                    break;
                case "RetrieveHandsetLocation":
                    returnValue = "Retrieve Handset Location";
                    break;
                case "AbortPositionSession":
                    returnValue = "Abort Position Session";
                    break;
                case "RejectVoiceCall":
                    returnValue = "Reject Voice Call";
                    break;
                case "Swap Voice Calls":
                    returnValue = "Swap Voice Calls";
                    break;
                case "ReleaseActiveVoiceCallResumeOther":
                    returnValue = "Release Active Voice Call Resume Other";
                    break;
                case "JoinVoiceCall":
                    returnValue = "Join Voice Call";
                    break;
                case "OriginateVoiceCall2":
                    returnValue = "Originate Voice Call 2";
                    break;
                case "HoldVoiceCall":
                    returnValue = "Hold Voice Call";
                    break;
                case "RetrieveSMS":
                    returnValue = "Retrieve SMS";
                    break;
                case "DropCaller1":
                    returnValue = "Drop Caller 1";
                    break;
                case "DropCaller2":
                    returnValue = "Drop Caller 2";
                    break;
                default:
                    returnValue = ATCmd;
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// One parsed entry: the AT text, a delay that CustomSleep treats as seconds (-1 for raw
        /// text, which every sleep check skips because only positive values wait), and whether to
        /// disconnect and restart the service after sending.
        /// </summary>
        public class ATCMDINFO
        {
            public string ATString;
            public int Delay;
            public bool bDisconnect;
        }

    }
}
