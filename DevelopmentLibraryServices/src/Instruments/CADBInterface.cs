/*
 * Runs one command string per call on a remote host by driving two hidden cmd.exe processes, and
 * returns their combined text output as Response. ExecuteCommand is the main path. It first clears
 * any existing winrs.exe session. It then opens a winrs shell to the instrument's IPAddress inside
 * the first process and has TranslateCommands type the matching adb command lines into that shell.
 * Finally it clears winrs again and kills both shells. Output arrives on background reader threads
 * through the two data handlers, which append to m_log. Nothing tracks command completion, so
 * every stage is paced by fixed Thread.Sleep calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace DevelopmentLibraryServices.Instruments {

    /// <summary>
    /// Remote adb instrument. Each ExecuteCommand call builds and tears down its own shells and
    /// remote session, so no process state is kept between calls.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CADBInterface : BaseInstrument {

        /// <summary>
        /// Passed as nCmdShow to ShowWindow. In Win32, 0 is the value that hides a window.
        /// </summary>
        const int SwHide = 0;
        const int m_iRetry = 2;

        private String m_Password;
        private String m_ClientIPAddress;
        private String m_UserName;
        /// <summary>
        /// Collects stdout and stderr text from both shells during one ExecuteCommand. It is
        /// cleared at the start of each call and copied into m_Response at the end.
        /// </summary>
        private String m_log;
        /// <summary>
        /// Stays null when the parameterless constructor is used; Connect then skips the
        /// validation-mode check.
        /// </summary>
        private DLSMain DLSRef;

        [DllImport("user32.dll", EntryPoint="ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);



        public String UserName {
            get {
                return m_UserName;
            }
            set {
                m_UserName = value;
            }
        }

        public String ClientIPAddress {
            get {
                return m_ClientIPAddress;
            }
            set {
                m_ClientIPAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the password.
        /// </summary>
        public String Password {
            get {
                return m_Password;
            }
            set {
                m_Password = value;
            }
        }

        /// <summary>
        /// Gets the response to set and get commands.
        /// </summary>
        public String Response {
            get {
                return m_Response;
            }
        }

        /// <summary>
        /// Holds the last ExecuteCommand output. It is empty until a call finishes, and also empty
        /// if that call threw.
        /// </summary>
        private String m_Response="";




        /// <summary>
        /// CADBInterface constructor. calls InitializeVars.
        /// </summary>
        /// <param name="Instance"></param>
        public CADBInterface(DLSMain Instance) {
            DLSRef = Instance;
            InitializeVars();
        }

        /// <summary>
        /// Default constructor. Calls InitializeVars.
        /// </summary>
        public CADBInterface() {
            InitializeVars();
        }

        /// <summary>
        /// Var initializer for CADBInterface
        /// </summary>
        public void InitializeVars() {
            // Credential defaults for the winrs login. m_ClientIPAddress is set here, but
            // CreateRemoteConnection builds its target from the base IPAddress property instead.
            m_UserName = "labuser";
            m_ClientIPAddress = "192.168.0.61";
            m_Password = "<password>";  
            m_Response= "";
        }

        /// <summary>
        /// Only traces the call. In validation mode it returns early, and any exception from
        /// tracing is rethrown as a DLSException with a Connect prefix.
        /// </summary>
        public override void Connect() {
            try {
                DLSMain.InstrumentAPITrace("ADB CONNECT");
                if (DLSRef != null && DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                 return;
            }
            catch (Exception ex) {
                throw new DLSException("ADB Interface Client Connect: " + ex.Message, ex);
            }
        }

        public override void Disconnect()
        {
            try
            {
                DLSMain.InstrumentAPITrace("ADB DISCONECT");
            }
            catch (Exception ex)
            {
                throw new DLSException("ADB Interface Client Disconnect: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Ensures Idle by calling Connect.
        /// </summary>
        public override void EnsureIdle() {
            // EnsureIdle has no state of its own to restore, so it simply repeats Connect.
            Connect();
        }


        /// <summary>
        /// Uses two hidden cmd shells. P2 only kills winrs.exe, once before the session opens and
        /// once after the commands run. This keeps one remote session from carrying over into the
        /// next call. P1 opens the session and receives the translated commands. The fixed sleeps
        /// give each typed line time to run, because nothing waits for command completion. Output
        /// from both shells is collected into m_log, which becomes the Response.
        /// </summary>
        public void ExecuteCommand(String ADBString, Boolean CheckForResponse, int Timeout, ref Boolean OKResponseRecd, ref Boolean ErrorResponseRecd)
        {
            DLSMain.InstrumentAPITrace("[ADB] EXECUTE COMMAND");

            // Both buffers are cleared before any shell starts so output from an earlier call
            // cannot appear in this Response.
            m_Response = "";
            m_log = "";

            try
            {
                DateTime timeStarted = DateTime.Now;
                DLSMain.InstrumentAPITrace("ADBSerialControlClient.SendCommand", ADBString, timeStarted);

                using (Process P1 = new Process())
                {
                    P1.StartInfo.UseShellExecute = false;
                    P1.StartInfo.RedirectStandardOutput = true;
                    P1.StartInfo.RedirectStandardError = true;
                    // Uses the full system-directory path to cmd.exe rather than relying on a PATH
                    // lookup.
                    P1.StartInfo.FileName = Path.Combine(Environment.SystemDirectory, "cmd.exe");
                    P1.StartInfo.RedirectStandardInput = true;
                    P1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    P1.OutputDataReceived += new DataReceivedEventHandler(ProcessOutputDataHandler);
                    P1.ErrorDataReceived += new DataReceivedEventHandler(ProcessErrorDataHandler);
                    P1.Start();
                    // Asynchronous reading has to begin after Start; without it the two handlers
                    // never fire.
                    P1.BeginOutputReadLine();
                    P1.BeginErrorReadLine();
                    // Only Windows gives the shell a console window to hide; Mono reports none.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        while (P1.MainWindowHandle == (IntPtr)0) P1.Refresh();
                        // The loop above calls Refresh because Process caches MainWindowHandle;
                        // the cached value would stay zero and the loop would never end.
                        ShowWindow(P1.MainWindowHandle, SwHide);
                    }


                    // The second shell only runs taskkill, so the kill commands never get typed
                    // into the remote session that P1 is running.
                    Process P2 = new Process();
                    P2.StartInfo.UseShellExecute = false;
                    P2.StartInfo.RedirectStandardOutput = true;
                    P2.StartInfo.RedirectStandardError = true;
                    P2.StartInfo.FileName = Path.Combine(Environment.SystemDirectory, "cmd.exe");
                    P2.StartInfo.RedirectStandardInput = true;
                    P2.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    P2.OutputDataReceived += new DataReceivedEventHandler(ProcessOutputDataHandler);
                    P2.ErrorDataReceived += new DataReceivedEventHandler(ProcessErrorDataHandler);
                    P2.Start();
                    P2.BeginOutputReadLine();
                    P2.BeginErrorReadLine();
                    // Only Windows gives the shell a console window to hide; Mono reports none.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        while (P2.MainWindowHandle == (IntPtr)0) P2.Refresh();
                        ShowWindow(P2.MainWindowHandle, SwHide);
                    }

                    DLSMain.InstrumentAPITrace("Process 2 - Before execute adb command: taskkill /IM winrs.exe /F");
                    // Ends any winrs session left from an earlier call before P1 opens a new one.
                    P2.StandardInput.WriteLine("taskkill /IM winrs.exe /F");
                    Thread.Sleep(500);
                    // Login and adb lines all go to P1's stdin, so after the winrs line they are
                    // read by the remote cmd rather than the local one.
                    CreateRemoteConnection(P1);


                    TranslateCommands(P1, ADBString);
                    Thread.Sleep(1000);
                    DLSMain.InstrumentAPITrace("Process 2 - After execute adb command: taskkill /IM winrs.exe /F");
                    // The second taskkill drops the remote session so the next call starts without
                    // it.
                    P2.StandardInput.WriteLine("taskkill /IM winrs.exe /F");
                    Thread.Sleep(500);


                    DLSMain.InstrumentAPITrace("Process KILL");
                    // Both shells are still waiting for input at this point, so Kill is what ends
                    // them.
                    P1.Kill();
                    P2.Kill();


                    DLSMain.InstrumentAPITrace("Process CLOSE");
                    P1.Close();
                    P2.Close();
                    // Any output the handlers appended up to this point becomes the Response.
                    m_Response = m_log;


                    DLSMain.InstrumentAPITrace("EXECUTE COMMAND SUCCESSFUL");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a malformed command from TranslateCommands, reaches
                // callers as a DLSException.
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Adds a distinct trace line, then behaves exactly like ExecuteCommand.
        /// </summary>
        internal void ExecuteCommandReset(String ADBString, Boolean CheckForResponse, int Timeout, ref Boolean OKResponseRecd, ref Boolean ErrorResponseRecd)
        {
            DLSMain.InstrumentAPITrace("EXECUTE COMMAND RESET");

            ExecuteCommand(ADBString, CheckForResponse, Timeout, ref OKResponseRecd, ref ErrorResponseRecd); 
        }

        private void CreateRemoteConnection(Process process)
        {
            DLSMain.InstrumentAPITrace("REMOTE CONNECTION");
            // Adds the target to WinRM's client TrustedHosts so the winrs login that follows is
            // accepted.
            process.StandardInput.WriteLine("winrm set winrm/config/client @{TrustedHosts=\"" + IPAddress + "\"}");
            Thread.Sleep(100);
            // Opens a remote cmd on port 5985 over HTTP with UserName and Password on the command
            // line. Every later line written to this process runs on the remote host.
            process.StandardInput.WriteLine("winrs -r:http://" + IPAddress + ":5985 -u:" + UserName + " -p:" + Password + " \"cmd\"");
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Output and error lines are appended to m_log without separators, so consecutive lines
        /// run together. The shell echoes each typed line, the winrs line with its password too,
        /// so the trace shows the password masked.
        /// </summary>
        public void ProcessOutputDataHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // At end of stream Data is null; concatenating null adds nothing, so m_log is
            // unchanged.
            m_log = m_log + outLine.Data;
            // Masking is applied only to the trace. m_log, and therefore Response, keeps the text
            // as received.
            DLSMain.InstrumentAPITrace("[ADB] " + (outLine.Data == null || String.IsNullOrEmpty(m_Password) ? outLine.Data : outLine.Data.Replace(m_Password, "****")));
        }

        public void ProcessErrorDataHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Stderr goes into the same m_log as stdout, so error text is mixed into Response in
            // arrival order.
            m_log = m_log + outLine.Data;
            DLSMain.InstrumentAPITrace("[ADB] " + (outLine.Data == null || String.IsNullOrEmpty(m_Password) ? outLine.Data : outLine.Data.Replace(m_Password, "****")));
        }

        /// <summary>
        /// Checks the keywords in this order: audiocall prefix, exact reboot, exact delete all, add
        /// prefix, OriginateVoiceCall prefix, EndCall prefix, and otherwise raw lines. Prefix
        /// checks are case-sensitive and match any text that begins with the keyword.
        /// </summary>
        static void TranslateCommands(Process process, String ADBCommand)
        {
            DLSMain.InstrumentAPITrace("Execute adb command: " + ADBCommand);
            String[] parts;
            String phonenumber;
            String contactName;

            if (ADBCommand.StartsWith("audiocall"))
            {
                // For "audiocall 123", parts[1] is "123". With no second word the index throws,
                // and the error surfaces through ExecuteCommand.
                parts = ADBCommand.Split(' ');
                phonenumber = parts[1];
                process.StandardInput.WriteLine("adb shell am start -a android.intent.action.CALL -d tel:" + phonenumber);
            }
            else if (ADBCommand == "reboot")
            {
                process.StandardInput.WriteLine("adb reboot");
            }
            else if (ADBCommand == "delete all")
            {
                process.StandardInput.WriteLine("adb shell pm clear com.android.providers.contacts");
            }
            else if (ADBCommand.StartsWith("add"))
            {
                // For "add Name 123", the contact is "Name" and the number is "123", so a name
                // containing a space would shift the number.
                parts = ADBCommand.Split(' ');
                contactName = parts[1];
                phonenumber = parts[2];

                process.StandardInput.WriteLine("adb shell am start -a android.intent.action.INSERT -t vnd.android.cursor.dir/contact -e name '" + contactName + "' -e phone " + phonenumber);
                Thread.Sleep(2000);
                // Key event 4 is sent twice with pauses after the insert screen opens, to back out
                // of it.
                process.StandardInput.WriteLine("adb shell input keyevent 4");
                Thread.Sleep(1000);
                process.StandardInput.WriteLine("adb shell input keyevent 4");
                Thread.Sleep(500);
            }
            // OriginateVoiceCall,<number>,<x1>,<y1>,<x2>,<y2>;
            else if (ADBCommand.StartsWith("OriginateVoiceCall"))
            {
                // For "OriginateVoiceCall,123,10,20,30,40;" the parts are the keyword, 123, 10,
                // 20, 30 and "40;". The dialer opens for 123, then taps land at (10,20) and at
                // "40;" as written.
                parts = ADBCommand.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                phonenumber = parts[1];
                process.StandardInput.WriteLine("adb shell am start -a android.intent.action.DIAL tel:" + phonenumber);
                Thread.Sleep(3000);
                process.StandardInput.WriteLine("adb shell input tap " + parts[2] + " " + parts[3]);
                Thread.Sleep(1000);
                process.StandardInput.WriteLine("adb shell input tap " + parts[4] + " " + parts[5]);
                Thread.Sleep(500);

            }
            // EndCall
            // E.g: adb shell input keyevent KEYCODE_ENDCALL 
            else if (ADBCommand.StartsWith("EndCall"))
            {
                process.StandardInput.WriteLine("adb shell input keyevent KEYCODE_ENDCALL");
            }
            //Normal ADB commands.
            else
            {
                // "a;b" writes a, waits 2 s, writes b and waits 2 s; each piece is sent as typed,
                // including empty pieces.
                String[] adbCommandList = ADBCommand.Split(';');

                foreach (String command in adbCommandList)
                {
                    process.StandardInput.WriteLine(command);
                    Thread.Sleep(2000);
                }
            }
        }
    }
}
