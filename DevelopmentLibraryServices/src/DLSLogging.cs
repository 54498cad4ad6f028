/*
 * Builds one-line trace messages for the library, names the calling method by walking the call
 * stack, and sends each message to the debugger trace output, a size-capped log file, subscribed
 * listeners and an optional extra writer. Each entry point takes a shared lock, picks a filter and
 * a caller name, and then calls the private WriteLine. That method uses TraceMessage to split its
 * values into a parenthesized argument list and a free-text info section. Filter bits gate every
 * output except the debugger trace. DLSLogFile owns the file: it applies registry settings when
 * created, writes a header and footer, and rolls over to numbered segments when MaxSize is
 * reached.
 */
namespace DevelopmentLibraryServices
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DLSLogging
    {
        #region Member Variables

        // Constants
        //
        internal static Object BOP = "Beginning of Parameters";
        /// <summary>
        /// BOP and EOP are marker objects that TraceMessage.Add compares by reference. After BOP,
        /// plain values go to the argument list; after EOP, they go to the info text.
        /// </summary>
        internal static Object EOP = "End of Parameters";

        /// <summary>
        /// NOP is the same object as EOP. Callers that prepend NOP therefore send every following
        /// plain value to the info text, unless a later BOP switches back.
        /// </summary>
        internal static Object NOP = EOP;
        /// <summary>
        /// STACK_TRACE appends the current call stack, minus the logging frames, to the message.
        /// NO_STACK_TRACE makes an exception print only its Message instead of its full ToString.
        /// </summary>
        internal static Object STACK_TRACE = "Stack Trace";
        internal static Object NO_STACK_TRACE = "No Stack Trace";

        /// <summary>
        /// Bit flags: a message reaches the file, the listeners and the writer only when its bit is
        /// also set in Filter. The aliases below share values with the main members, so they select
        /// the same bits.
        /// </summary>
        public enum DLSFilter
        {
            DLS_DBG = 0x0001,   //(2 pow 0)  1
            DLS_FUNC = 0x0002,   //(2 pow 1)  2
            DLS_EXC = 0x0004,   //(2 pow 2)  4

            /// <summary>
            /// DLS_ALL is 1 | 2 | 4 = 7, covering the library's own message kinds.
            /// </summary>
            DLS_ALL = (DLS_DBG | DLS_FUNC | DLS_EXC),

            // User defined filters
            //
            USR_DBG = 0x0100,   //(2 pow 8)  256 
            USR_INFO = 0x0200,   //(2 pow 9)  512
            USR_RSLT = 0x0400,   //(2 pow 10) 1024
            USR_WARN = 0x0800,   //(2 pow 11) 2048
            USR_EVENT = 0x1000,   //(2 pow 12) 4096

            /// <summary>
            /// USR_ALL is 0x1F00 (7936). Filter defaults to DLS_ALL, so USR_* messages reach only
            /// the debugger output until Filter includes these bits.
            /// </summary>
            USR_ALL = (USR_DBG | USR_INFO | USR_RSLT | USR_WARN | USR_EVENT),

            // Other names some steps and instruments use for the same filters.
            DEBUG = DLS_DBG,
            DETAILED = DLS_DBG,
            DLS = DLS_DBG,
            INSTRUMENT = DLS_FUNC,
            INFO_2 = USR_INFO,
            INFO_3 = USR_INFO,
            DLS_ALERT = USR_WARN
        };

        public enum DLSTraceMode
        {
            HideMethod = 0,     // No method information

            SimpleName = 1,     // Name

            Declaration = 2,    // ClassName.Name

            FullName = 3,     // Namespace.ClassName.Name

            Prototype = 4    // Return-Type Namespace.ClassName.Name (Parm-Types Parm-Names)
        };

        // Thread safe lock to serialize access from tasks
        // to this DLSLogging class.
        //
        private static object m_DLSLogging_Lock = new object();

        /// <summary>
        /// Set by the first Initialize call, so the TraceMode registry value is read only once. A
        /// TraceMode assigned before the first traced call may be overwritten by that value.
        /// </summary>
        private static bool m_initialized = false;

        private static DLSFilter m_filter = DLSFilter.DLS_ALL;
        private static DLSTraceMode m_traceMode = DLSTraceMode.Declaration;

        /// <summary>
        /// The single log file object. Its constructor runs when this class is initialized and
        /// applies the registry settings.
        /// </summary>
        private static DLSLogFile m_logfile = new DLSLogFile();
        /// <summary>
        /// An extra writer supplied through LogWriter. WriteLine sets it to null after the first
        /// write that throws.
        /// </summary>
        private static System.IO.StreamWriter m_stream = null;

        // Define a user-defined delegate to provide message interception
        internal delegate void TraceMessageHandler(DLSFilter msgtype, string message);

        /// <summary>
        /// Listeners are started through BeginInvoke, so handlers run on another thread, outside
        /// the lock.
        /// </summary>
        internal static event TraceMessageHandler OnTraceMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Forwards to the log file. Turning it on while no stream is open opens a file at once.
        /// </summary>
        public static bool Enabled
        {
            set { m_logfile.Enabled = value; }
            get { return m_logfile.Enabled; }
        }

        public static DLSFilter Filter
        {
            set { m_filter = value; }
            get { return m_filter; }
        }

        public static DLSTraceMode TraceMode
        {
            set { m_traceMode = value; }
            get { return m_traceMode; }
        }

        /// <summary>
        /// Setting a path restarts segment numbering at 0. A name with no extension is treated as a
        /// directory, and a name with no backslash goes under the default data path's Logs folder.
        /// </summary>
        public static string LogPath
        {
            set { m_logfile.FileName = value; }
            get { return m_logfile.FileName; }
        }

        /// <summary>
        /// Kept apart from the log file. It receives the same filtered messages, but USR_* kinds
        /// get only their info text.
        /// </summary>
        public static System.IO.StreamWriter LogWriter
        {
            set { m_stream = value; }
            get { return m_stream; }
        }

        /// <summary>
        /// Values up to 2048 are read as megabytes, larger ones as bytes, and negatives as 0. A
        /// value of 0 turns off rollover.
        /// </summary>
        public static int MaxSize
        {
            set { m_logfile.MaxSize = value; }
            get { return m_logfile.MaxSize; }
        }

        #endregion

        #region Internal Methods

        internal static void OutputAssemblyVersions()
        {
            m_logfile.OutputAssemblyVersions();
        }

        /// <summary>
        /// Generic trace entry point. An optional leading DLSFilter chooses the message kind;
        /// without one the message is DLS_DBG.
        /// </summary>
        internal static void Trace(params object[] args)
        {
            // Use a Monitor to serialize access to this class. This is required
            // in situations where Dynamic Instrumentation tasks are using it
            // to generate logs.
            //
            lock (m_DLSLogging_Lock)
            {
                // Offset 1 makes GetMethodName start at the frame that called Trace, skipping any
                // frame whose method name ends in "Trace".
                String name = GetMethodName(1, false);

                // The filter is stripped so it is not logged as a value. For example,
                // Trace(DLSFilter.USR_INFO, "ready") logs "ready" as USR_INFO info text.
                if (args != null && args.Length > 0 && args[0] is DLSFilter)
                {	// The first argument is the message type (filter)
                    object[] args2 = new object[args.Length - 1];
                    Array.Copy(args, 1, args2, 0, args2.Length);

                    // DLS_FUNC goes to FunctionTrace, which keeps the values in the argument list.
                    // Its own stack walk skips Trace because that name ends in "Trace", and
                    // re-entering the lock on the same thread is allowed.
                    if ((DLSFilter)args[0] == DLSFilter.DLS_FUNC)
                        FunctionTrace(args2);
                    else
                        WriteLine((DLSFilter)args[0], name, NOP, args2);
                }
                else	// Regular trace (without filter)
                    WriteLine(DLSFilter.DLS_DBG, name, NOP, args);
            }
        }

        /// <summary>
        /// Logs a call with its arguments as DLS_FUNC. For example, FunctionTrace(5, "x") from
        /// Foo.Bar gives "DLS Instrument API: Foo.Bar(5, \"x\")" in Declaration mode.
        /// </summary>
        internal static void FunctionTrace(params object[] args)
        {
            // Use a Monitor to serialize access to this class. This is required
            // in situations where Dynamic Instrumentation tasks are using it
            // to generate logs.
            //
            lock (m_DLSLogging_Lock)
            {
                String name = GetMethodName(1, false);
                WriteLine(DLSFilter.DLS_FUNC, name, args);
            }
        }

        /// <summary>
        /// Works like FunctionTrace, but the caller supplies the name, so there is no stack walk
        /// and no TraceMode formatting.
        /// </summary>
        internal static void InstrumentTrace(string name, params object[] args)
        {
            // Use a Monitor to serialize access to this class. This is required
            // in situations where Dynamic Instrumentation tasks are using it
            // to generate logs.
            //
            lock (m_DLSLogging_Lock)
            {
                WriteLine(DLSFilter.DLS_FUNC, name, args);
            }
        }

        /// <summary>
        /// Logs as DLS_EXC. The exception is placed in the info section after any other info, with
        /// its stack trace unless NO_STACK_TRACE is among the args.
        /// </summary>
        internal static void ExceptionTrace(Exception exception, params object[] args)
        {
            // Use a Monitor to serialize access to this class. This is required
            // in situations where Dynamic Instrumentation tasks are using it
            // to generate logs.
            //
            lock (m_DLSLogging_Lock)
            {
                // Starting past frame 2 skips ExceptionTrace and its direct caller, so the logged
                // name is the caller's caller, unless that name ends in "Trace".
                int frameOffset = 2;
                Exception baseException = exception.GetBaseException();

                // When the root of the exception chain is an ApplicationException, the walk starts
                // one frame further up.
                if (baseException is System.ApplicationException)
                    frameOffset = 3;

                String name = GetMethodName(frameOffset, true);
                WriteLine(DLSFilter.DLS_EXC, name, args, exception);
            }
        }

        /// <summary>
        /// The name may be a bare method name or free text. Filter 0 lets WriteLine choose DLS_FUNC
        /// or DLS_DBG from the message's shape.
        /// </summary>
        internal static void LegacyTrace(string name, params object[] args)
        {
            // Use a Monitor to serialize access to this class. This is required
            // in situations where Dynamic Instrumentation tasks are using it
            // to generate logs.
            //
            lock (m_DLSLogging_Lock)
            {
                // A single word such as "Connect" is used as the method name itself. Text with
                // spaces or punctuation, such as "Setting power", is logged as text under the
                // caller's name.
                if (Regex.IsMatch(name, @"^\w+$"))
                {
                    WriteLine((DLSFilter)0, name, args);
                }
                else
                {
                    String originalName = name;
                    name = GetMethodName(1, false);

                    // From a property setter with no further values, the text becomes the single
                    // argument and WriteLine renders it as an assignment, for example Cell.Power =
                    // "text". Otherwise NOP sends the text and all the values into the info
                    // section.
                    if (name.Contains(".set_") && args.Length == 0)
                        WriteLine((DLSFilter)0, name, originalName);
                    else
                        WriteLine((DLSFilter)0, name, NOP, originalName, args);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Dispose all objects being used in this class.
        /// </summary>
        internal static void Close()
        {
            // Closing writes the footer and releases the file. Setting Enabled or LogPath later
            // opens a new one.
            if (m_logfile != null)
                m_logfile.Close();
        }

        /// <summary>
        /// Write a message to the log.
        /// </summary>
        public static void WriteLine(DLSFilter msgtype, params object[] args)
        {
            // Takes the shared lock because the private WriteLine relies on its callers holding
            // it.
            lock (m_DLSLogging_Lock)
            {
                // Frame 2 is the method that called this WriteLine. The values after NOP become
                // info text, so WriteLine(USR_RSLT, "Pass") yields the info "Pass".
                String name = GetMethodName(1, false);
                WriteLine(msgtype, name, NOP, args);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Formats and dispatches one message; callers hold m_DLSLogging_Lock. A msgtype of 0 means
        /// no kind has been chosen yet, and it is replaced by DLS_FUNC or DLS_DBG below.
        /// </summary>
        private static void WriteLine(DLSFilter msgtype, string name, params object[] args)
        {
            TraceMessage msg = new TraceMessage(args);

            // Long names keep their tail. A 50-character name becomes ".." plus its last 43
            // characters, 45 characters in all.
            if (name.Length > 45)
                name = ".." + name.Substring(name.Length - 45 + 2);

            string fullMessage, ts;

            // The setter form needs exactly one raw element in args. Calls that pass NOP plus
            // values always have at least two elements, so they never take this form.
            if (name.Contains(".set_") && args.Length == 1)
            {
                fullMessage = "DLS Instrument API: " + name.Replace(".set_", ".") + " = " + msg.Args;
                if (msgtype == (DLSFilter)0)
                    msgtype = DLSFilter.DLS_FUNC;
            }
            else if (msg.HasArgs)
            {
                fullMessage = "DLS Instrument API: " + name + '(' + msg.Args + ')';
                if (msgtype == (DLSFilter)0)
                    msgtype = DLSFilter.DLS_FUNC;
            }
            else
            {
                fullMessage = "DLS Trace API";

                // HideMethod removes the name only in this branch. Call and setter messages always
                // show it.
                if (m_traceMode != DLSTraceMode.HideMethod)
                    fullMessage += ": " + name;

                if (msgtype == (DLSFilter)0)
                    msgtype = DLSFilter.DLS_DBG;
            }

            // The info part starts at column 62 so info sections line up. DLS_FUNC lines get ": "
            // before the padding; other kinds get two spaces.
            if (msg.HasOtherInfo)
            {
                if (msgtype == DLSFilter.DLS_FUNC)
                    fullMessage += ": ";
                else
                    fullMessage += "  ";

                fullMessage = fullMessage.PadRight(62);
                fullMessage += msg.Info;
            }

            // The timestamp uses a 12-hour clock with milliseconds and an AM/PM marker. It is
            // prefixed only to log file lines.
            ts = System.DateTime.Now.ToString("[h:mm:ss.fff tt]  ");

            // Output to debugger
            System.Diagnostics.Trace.WriteLine(fullMessage);

            // Output to log file
            if ((m_filter & msgtype) != 0)
                m_logfile.WriteLine(ts + fullMessage);

            // Output to listeners
            if (OnTraceMessage != null && (m_filter & msgtype) != 0)
            {
                // Off to the delegates!
                //
                Delegate[] delegates = OnTraceMessage.GetInvocationList();

                foreach (Delegate d in delegates)
                {
                    // Each listener gets name(args) when there is no info text. When info text
                    // exists, it gets only that text.
                    if (msg.Info == "")	// Give them the parameters
                        ((TraceMessageHandler)d).BeginInvoke(msgtype, name + '(' + msg.Args + ')', null, null);
                    else				// Ugh! Just give them the info section...
                        ((TraceMessageHandler)d).BeginInvoke(msgtype, msg.Info, null, null);
                }
            }

            // Output to TextWrite Stream
            if (m_stream != null && (m_filter & msgtype) != 0)
            {
                try
                {
                    // Messages carrying any USR_* bit get only their info text on the writer.
                    // Library messages get the full line without the timestamp.
                    if ((msgtype & DLSFilter.USR_ALL) != 0)
                        m_stream.WriteLine(msg.Info);
                    else
                        m_stream.WriteLine(fullMessage);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("DLSLogging:WriteLine: Exception: " + e.ToString());
                    // After a failure the writer is dropped, and later messages skip it until
                    // LogWriter is set again.
                    m_stream = null;
                }
            }
        }

        /// <summary>
        /// Sorts a flat or nested value list into three parts: the argument list, the info text,
        /// and an optional exception plus stack trace. processArgs starts true and is switched by
        /// the marker objects and by TraceValue, so the order of the values decides where each one
        /// lands.
        /// </summary>
        private class TraceMessage
        {
            private string args = string.Empty;
            private string info = string.Empty;
            private string trace = string.Empty;
            private Exception exception = null;
            private bool processArgs = true;
            private bool stackTrace = true;

            public bool HasArgs { get { return args.Length > 0; } }
            /// <summary>
            /// An exception alone counts as info, so ExceptionTrace messages always get an info
            /// section.
            /// </summary>
            public bool HasOtherInfo { get { return (info.Length > 0 || trace.Length > 0) || exception != null; } }

            public string Args { get { return args; } }

            public string Info
            {
                get
                {
                    // Any user or calculated trace messages are appended up front
                    //
                    string messages = info;

                    // Any exceptions come after the trace messages
                    //
                    if (exception != null)
                    {
                        if (messages.Length > 0)
                            messages += ", ";

                        // Outside FullName mode a leading "System." is cut, so
                        // "System.TimeoutException: ..." becomes "TimeoutException: ...".
                        string exMsg = stackTrace ? exception.ToString() : exception.Message;

                        if (exMsg.StartsWith("System.") && m_traceMode != DLSTraceMode.FullName)
                            exMsg = exMsg.Substring(7);

                        // The inner-exception separator line is removed to shorten the log.
                        messages += exMsg.Replace("   --- End of inner exception stack trace ---\r\n", "");
                    }

                    // Finally, any stack trace
                    //
                    if (trace.Length > 0)
                    {
                        if (messages.Length > 0)
                            messages += ", ";

                        messages += "Stack Trace:" + System.Environment.NewLine + trace;
                    }

                    return messages;
                }
            }

            public TraceMessage(object[] args)
            {
                foreach (object obj in args)
                    Add(obj);
            }

            private void Add(object obj)
            {
                // A null shows as NULL in the argument list and is ignored in the info section.
                if (obj == null)
                {
                    if (processArgs)
                    {
                        if (args.Length > 0)
                            args += ", ";

                        args += "NULL";
                    }
                }
                else if (obj == BOP)
                {
                    processArgs = true;
                }
                else if (obj == EOP)
                {
                    processArgs = false;
                }
                else if (obj == STACK_TRACE)
                {
                    // Switching to info mode here sends any values after STACK_TRACE into the info
                    // text.
                    processArgs = false;

                    // Get the current stack trace
                    //
                    trace = Environment.StackTrace;

                    // Make the logs a little more compact
                    //
                    trace = trace.Replace("DevelopmentLibraryServices.", "DLS.");

                    // Break up the trace into lines
                    //
                    string[] lines = trace.Split('\n');

                    // Remove the lines that correspond to the logging code
                    // and generate a new code snippet from the remaining lines.
                    // 
                    int start = 0;
                    while (!lines[start].Contains("DLSLogging")) start++;
                    while (lines[start].Contains("DLSLogging")) start++;
                    // Skips lines up to the first frame that mentions DLSLogging and then past the
                    // whole run of such lines. Only the frames of the code that asked for the
                    // trace are kept.
                    trace = String.Join("\n", lines, start, lines.Length - start);
                }
                else if (obj == NO_STACK_TRACE)
                {
                    stackTrace = false;
                }
                else if (obj is Exception)
                {
                    // Only the first exception is kept; later ones are ignored.
                    if (exception == null)	// Don't allow multiple exceptions
                        exception = (Exception)obj;
                }
                else if (obj is TraceValue)
                {
                    // A TraceValue also switches to info mode, so values after it go to the info
                    // text too.
                    processArgs = false;

                    if (info.Length > 0)
                        info += ", ";

                    info += obj.ToString();
                }
                else if (obj is object[])
                {
                    // Nested arrays, such as a params array passed through another params call,
                    // are flattened in order. The current mode carries through them.
                    object[] objs = obj as object[];
                    foreach (object o in objs)
                        Add(o);
                }
                else
                {
                    string txt = obj.ToString();

                    // Strings are quoted only in the argument list, so the info text reads as
                    // plain prose.
                    if (obj is String && processArgs)
                        txt = '\"' + txt + '\"';

                    if (processArgs)
                    {
                        if (args.Length > 0)
                            args += ", ";

                        args += txt;
                    }
                    else if (txt.Length > 0)
                    {
                        // Insert a space or two as appropriate
                        //
                        if (info.Length > 0)
                        {
                            char last = info[info.Length - 1];

                            // Joins info pieces. Nothing is inserted after a space or "=", or
                            // before text that starts with a space or comma. After ":" or "," a
                            // single space is added; otherwise ", ". So "Count"+"5" gives "Count,
                            // 5", "Count:"+"5" gives "Count: 5", and "x="+"5" gives "x=5".
                            if ((last != ' ' && last != '=') && (txt[0] != ' ' && txt[0] != ','))
                            {
                                if (last == ':' || last == ',')
                                    info += " ";
                                else
                                    info += ", ";
                            }
                        }

                        info += txt;
                    }
                }
            }
        }

        /// <summary>
        /// Its fields are static, so every instance shares one stream, name, size count and segment
        /// number. Size is tracked as characters plus two per line, not measured on disk.
        /// </summary>
        private class DLSLogFile
        {
            private static StreamWriter m_stream = null;
            private static bool m_enabled = false;
            private static string m_filename = null;
            private static int m_bytesWritten = 0;
            private static int m_maxFileSize = 0;
            private static int m_segmentNumber = 0;

            private const string DefaultFilename = "DLS_{0}.log";
            private const string DefaultTimeFormat = "yyyyMMdd_HHmmss";
            private const int DefaultMaxFileSize = 5 * 1024 * 1024; // 5 MB

            /// <summary>
            /// Registry values are applied in the order they are read. If both CommLoggingEnabled
            /// and LoggingEnabled exist, LoggingEnabled sets the final flag. Enabling comes last,
            /// so the file opens with the name and size already applied.
            /// </summary>
            public DLSLogFile()
            {
                object o = null;

                // Check Registry Settings
                //
                o = RegistryUtils.ReadKey("CommLogPath");
                if (o != null)
                {
                    FileName = (string)o;
                }

                o = RegistryUtils.ReadKey("CommLogMaxSize");
                if (o != null)
                {
                    MaxSize = (int)o;
                }

                o = RegistryUtils.ReadKey("CommLoggingEnabled");
                if (o != null)
                {
                    Enabled = ((int)o == 1);
                }

                o = RegistryUtils.ReadKey("LoggingEnabled");
                if (o != null)
                {
                    Enabled = ((int)o == 1);
                }
            }

            // Destructor
            //
            ~DLSLogFile()
            {
                // If the object is collected while a stream is still open, the footer is written
                // and the file closed.
                CloseLog();
            }

            #region Properties

            public bool Enabled
            {
                get { return m_enabled; }
                set
                {
                    m_enabled = value;
                    // A file is opened only when none is open. With no name set, GetLogFilename
                    // picks a timestamped name in the default Logs folder.
                    if (m_enabled && m_stream == null)
                    {
                        string fileName = GetLogFilename();
                        SetLogFilename(fileName);
                    }
                }
            }

            public string FileName
            {
                get { return m_filename; }
                set
                {
                    // A new path starts a fresh segment sequence and is resolved through
                    // GetLogFilename. An empty value only closes the open log and keeps the stored
                    // name.
                    m_segmentNumber = 0;

                    if (!string.IsNullOrEmpty(value))
                        value = GetLogFilename(value);

                    SetLogFilename(value);
                }
            }

            public System.IO.StreamWriter Stream
            {
                get { return m_stream; }
                set
                {
                    // Replacing the stream first closes the old one, which writes the footer
                    // through it.
                    if (m_stream != null)
                        CloseLog();

                    m_stream = value;
                    m_bytesWritten = 0;
                }
            }

            public int MaxSize
            {
                get { return m_maxFileSize; }
                set
                {
                    // For example, 5 becomes 5 * 1048576 = 5242880 bytes, 4096 stays 4096 bytes,
                    // and -3 becomes 0.
                    if (value < 0)
                        value = 0;

                    if (value <= 2048)
                        value = value * 1048576; // If '2048', means MB...

                    m_maxFileSize = value;
                }
            }

            #endregion

            #region Public Methods

            public void Close()
            {
                CloseLog();
            }

            public void WriteLine(string message)
            {
                try
                {
                    // Writes are skipped while logging is disabled, when there is no stream, or
                    // when the stream can no longer write.
                    if (m_stream != null && m_enabled && m_stream.BaseStream.CanWrite)
                    {
                        if (m_maxFileSize > 0)
                        {
                            // The rollover check runs before writing. With MaxSize 1048576 and
                            // 1048570 already counted, a 10-character line (10 + 2) goes over, so
                            // the next segment file is opened and the line goes there.
                            if (m_bytesWritten + message.Length + 2 > m_maxFileSize)
                            {
                                m_segmentNumber++;
                                m_bytesWritten = 0;
                                string filename = GetLogFilename();
                                SetLogFilename(filename);
                            }
                        }

                        m_stream.WriteLine(message);
                        // Two characters are added for the line terminator that WriteLine appends.
                        m_bytesWritten += message.Length + 2;
                    }
                }

                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("DLSLogFile:WriteLine: Exception: " + e.ToString());
                    // A failed write drops the stream. Later lines are skipped until Enabled or
                    // FileName opens a new file.
                    m_stream = null;
                }
            }

            #endregion

            private void SetLogFilename(string filename)
            {
                // Any open file is closed, footer included, before the name changes.
                CloseLog();

                if (!string.IsNullOrEmpty(filename))
                {
                    // If this is a directory...
                    //
                    if (string.IsNullOrEmpty(System.IO.Path.GetExtension(filename)))
                    {
                        // A path with no extension is treated as a directory and gets a file named
                        // DLS_yyyyMMdd_HHmmss.log, built from the current time.
                        string directory = filename;
                        string timestamp = DateTime.Now.ToString(DefaultTimeFormat);
                        filename = string.Format(DefaultFilename, timestamp);
                        filename = System.IO.Path.Combine(directory, filename);
                    }

                    m_filename = filename;

                    // While logging is disabled, only the name is stored; the file opens when
                    // Enabled is set.
                    if (m_enabled)
                        OpenLog();
                }
            }

            private void OpenLog()
            {
                if (!string.IsNullOrEmpty(m_filename))
                {
                    try
                    {
                        string dirname = System.IO.Path.GetDirectoryName(m_filename);

                        // Missing directories are created. Any failure here or in opening is
                        // reported to the debugger trace and leaves no stream.
                        if (!System.IO.Directory.Exists(dirname))
                            System.IO.Directory.CreateDirectory(dirname);

                        m_stream = new System.IO.StreamWriter(m_filename);
                        // AutoFlush pushes each line to the file as soon as it is written.
                        m_stream.AutoFlush = true;
                        m_bytesWritten = 0;

                        System.Diagnostics.Trace.WriteLine("DLS Trace API: Logfile: " + m_filename);

                        // The header goes through WriteLine, so it counts toward the segment size.
                        OutputLogHeader();
                    }

                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("DLSLogging:OpenLog: Exception: " + e.ToString());
                    }
                }
            }

            private void CloseLog()
            {
                if (m_stream != null && !string.IsNullOrEmpty(m_filename))
                {
                    try
                    {
                        // If the stream can no longer write, the file is reopened for appending so
                        // the footer still lands at its end.
                        if (!m_stream.BaseStream.CanWrite)
                        {
                            m_stream = new StreamWriter(m_filename, true);
                        }

                        OutputLogFooter();
                        m_stream.Close();
                    }

                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("DLSLogging:CloseLog: Exception: " + e.ToString());
                    }

                    finally
                    {
                        // The stream is cleared whether or not the footer and close succeed.
                        m_stream = null;
                    }
                }
            }

            internal void OutputAssemblyVersions()
            {
                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                Assembly entryAssembly = Assembly.GetEntryAssembly();

                if (assemblies.Length > 0)
                {
                    int loadCount = 0;

                    foreach (Assembly assembly in assemblies)
                    {
                        // This assembly and the entry assembly are left out because the header
                        // already lists them.
                        if (assembly != thisAssembly && assembly != entryAssembly)
                        {
                            string assemblyInfo = GetAssemblyInfo(assembly);

                            if (assemblyInfo.Length > 0)
                            {
                                // The heading line is written only before the first assembly that
                                // yields information.
                                if (loadCount++ == 0)
                                    WriteLine("\r\nOther assemblies in AppDomain:");

                                WriteLine(assemblyInfo);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the start time, this assembly's info and location, the entry assembly's info
            /// and location when there is one, the other loaded assemblies, and a divider.
            /// </summary>
            internal void OutputLogHeader()
            {
                WriteLine("Log started at " + DateTime.Now.ToString());

                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                AssemblyName thisAssemblyName = thisAssembly.GetName();

                WriteLine(GetAssemblyInfo(thisAssembly));
                WriteLine(thisAssembly.Location);

                Assembly entryAssembly = Assembly.GetEntryAssembly();

                if (entryAssembly != null)
                {
                    WriteLine("\r\nMain Program: " + GetAssemblyInfo(entryAssembly));
                    WriteLine(entryAssembly.Location);
                }

                OutputAssemblyVersions();

                WriteLine("--------------------------------------------------");
            }

            private void OutputLogFooter()
            {
                WriteLine("--------------------------------------------------");
                WriteLine("Log closed at " + DateTime.Now.ToString());

                WriteLine("\r\nAppDomain:");

                // Unlike the header, the footer lists every loaded assembly that yields
                // information, including this one and the entry assembly.
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    string assemblyInfo = GetAssemblyInfo(assembly);

                    if (assemblyInfo.Length > 0)
                        WriteLine(assemblyInfo);
                }
            }

            private string GetLogFilename()
            {
                return GetLogFilename(m_filename);
            }

            private string GetLogFilename(string filename)
            {
                // With no name, a timestamped default of the form DLS_yyyyMMdd_HHmmss.log is used.
                if (string.IsNullOrEmpty(filename))
                {
                    string timestamp = DateTime.Now.ToString(DefaultTimeFormat);
                    filename = string.Format(DefaultFilename, timestamp);
                }

                // Segment numbers go before the extension. For "C:\Logs\run.log", segment 1 gives
                // "C:\Logs\run-1.log". Segment 2 cuts that name at its last '-', giving
                // "C:\Logs\run-2.log".
                if (m_segmentNumber > 0)
                {
                    string ext = System.IO.Path.GetExtension(filename);
                    int extpos = filename.Length - ext.Length;

                    if (m_segmentNumber > 1)
                    {
                        extpos = filename.LastIndexOf('-');
                    }

                    filename = filename.Substring(0, extpos);
                    filename = string.Format("{0}-{1:d}{2}", filename, m_segmentNumber, ext);
                }

                // A name without a backslash is placed in the Logs folder under DLSMain's default
                // data path.
                if (!filename.Contains(@"\"))
                {
                    filename = System.IO.Path.Combine(DLSMain.GetDefaultDLSDataPath() + "Logs", filename);
                }

                return filename;
            }

            /// <summary>
            /// Returns "Name, Version=...", adding FileVersion and ProductVersion when they differ.
            /// It returns an empty string for assemblies with no file location, for those whose
            /// file CompanyName contains the string checked below, and on any error.
            /// </summary>
            private string GetAssemblyInfo(Assembly assembly)
            {
                string assemblyInfo = string.Empty;

                try
                {
                    AssemblyName assemblyName = assembly.GetName();
                    string name = assemblyName.Name;

                    // Ignore assemblies with no file location
                    //
                    if (string.IsNullOrEmpty(assembly.Location))
                        return assemblyInfo;

                    FileVersionInfo fInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

                    if (fInfo == null)
                        return assemblyInfo;

                    if (string.IsNullOrEmpty(fInfo.CompanyName) || !fInfo.CompanyName.Contains("Microsoft"))
                    {
                        string aVersion = assemblyName.Version.ToString();
                        string fVersion = fInfo.FileVersion;
                        string pVersion = fInfo.ProductVersion;

                        if (aVersion.EndsWith(".0.0.0") &&
                            aVersion.Substring(0, aVersion.IndexOf('.')) == fVersion.Substring(0, fVersion.IndexOf('.')))
                        {
                            assemblyInfo = name + ", Version=" + fVersion;
                        }
                        else
                        {
                            assemblyInfo = name + ", Version=" + aVersion;

                            if (fVersion != aVersion)
                                assemblyInfo += ", FileVersion=" + fVersion;
                        }

                        // ProductVersion is appended only when it differs from both other
                        // versions, such as ", ProductVersion=3.2" in the example above.
                        if (pVersion != aVersion && pVersion != fVersion)
                            assemblyInfo += ", ProductVersion=" + pVersion;
                    }
                }

                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("DLSLogging:GetAssemblyInfo: Exception: " + e.ToString());
                }

                return assemblyInfo;
            }

            // Returns just name and version (with no culture or public key
            //
            private string GetAssemblyInfo(AssemblyName assembly)
            {
                string name = assembly.FullName;
                return name.Substring(0, name.IndexOf(", Culture"));
            }
        }

        /// <summary>
        /// Reads the TraceMode registry value on first use; later calls do nothing.
        /// </summary>
        private static void Initialize()
        {
            if (!m_initialized)
            {
                m_initialized = true;

                // Check Registry Settings
                //
                object o = RegistryUtils.ReadKey("TraceMode");
                if (o != null)
                {
                    // The registry value is cast directly to DLSTraceMode, so 0 to 4 select
                    // HideMethod through Prototype.
                    m_traceMode = (DLSTraceMode)o;
                }
            }
        }

        /// <summary>
        /// Frame 0 is this method and the loop pre-increments, so the first frame examined is
        /// frameOffset + 1. needFileInfo asks StackFrame to load file and line data.
        /// </summary>
        private static string GetMethodName(int frameOffset, bool needFileInfo)
        {
            int frame = frameOffset;

            Initialize();  // Give the registry a chance to impact 'm_traceMode'

            // Skip the method calls that call this method
            while (true)
            {
                StackFrame stackFrame = new StackFrame(++frame, needFileInfo);
                MethodBase method = stackFrame.GetMethod();

                // Any method whose name ends in "Trace" is skipped, including a caller's own
                // method such as RunTrace.
                if (!method.Name.EndsWith("Trace"))
                {
                    string methodName = method.Name;

                    // An indexer setter is reported by its type name, for example "Table" instead
                    // of "set_Item".
                    if (methodName == "set_Item")
                        methodName = method.DeclaringType.Name;

                    // Constructors are named ".ctor". Declaration gives "Foo.ctor", FullName gives
                    // "DLS.Ns.Foo.ctor", and HideMethod or SimpleName give just "Foo".
                    if (method.MemberType == MemberTypes.Constructor)
                    {
                        switch (m_traceMode)
                        {
                            case DLSTraceMode.HideMethod:
                            case DLSTraceMode.SimpleName:
                            default:
                                methodName = method.DeclaringType.Name;
                                break;

                            case DLSTraceMode.Declaration:
                                methodName = method.DeclaringType.Name + methodName;
                                break;

                            case DLSTraceMode.FullName:
                                string name = method.DeclaringType.FullName;
                                name = name.Replace("DevelopmentLibraryServices.", "DLS.");
                                methodName = name + methodName;
                                break;

                            case DLSTraceMode.Prototype:
                                methodName = method.ToString();
                                break;
                        }
                    }
                    else
                    {
                        // For a method Bar in DevelopmentLibraryServices.Ns.Foo: SimpleName and
                        // HideMethod give "Bar", Declaration gives "Foo.Bar", FullName gives
                        // "DLS.Ns.Foo.Bar", and Prototype gives the reflection signature, such as
                        // "Void Bar(Int32)".
                        switch (m_traceMode)
                        {
                            case DLSTraceMode.HideMethod:
                            case DLSTraceMode.SimpleName:
                                break;

                            case DLSTraceMode.Declaration:
                                methodName = method.DeclaringType.Name + '.' + methodName;
                                break;

                            case DLSTraceMode.FullName:
                                string name = method.DeclaringType.FullName;
                                name = name.Replace("DevelopmentLibraryServices.", "DLS.");
                                methodName = name + '.' + methodName;
                                break;

                            case DLSTraceMode.Prototype:
                                methodName = method.ToString();
                                break;
                        }
                    }

                    return methodName;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds a named value for the info section. Passing one to a trace call also sends the values
    /// after it to the info text.
    /// </summary>
    internal class TraceValue
    {
        private string name;
        private object value;

        public TraceValue(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public override string ToString()
        {
            string value_s = value.ToString();

            if (value is string)
                value_s = '\"' + value_s + '\"';

            string separator;
            char last = name[name.Length - 1];

            // The separator depends on the name's last character and the value's type. ("Count",
            // 3) gives "Count=3", ("Name", "abc") gives Name: "abc", ("Mode:", x) gives "Mode: x",
            // and a name ending in a space or "=" is used as is.
            if (last == ' ' || last == '=')
                separator = string.Empty;
            else if (last == ':')
                separator = " ";
            else if (value is int || value is bool || value is float || value is double || value is decimal)
                separator = "=";
            else
                separator = ": ";

            return name + separator + value_s;
        }
    }
}
