/*
 * Static logging front end over DebugTrace, targeting AP_Log.txt in a folder under the
 * machine-wide common application data path named from the manufacturer and product constants.
 * Open and Close swallow any exception. Each Write method prefixes the message with its level, or
 * for exceptions appends the exception text, and passes one line to DebugTrace.Log with no guard.
 */
using System;

namespace AccessPointController
{
    public class Debug
    {
        #region Constants
        private const string MANUFACTURE_NAME = "DorteRa Solutions";
        private const string PRODUCT_NAME = "WiFi ATS";
        /// <summary>
        /// Built once when the type is first used; the folder path ends in a separator, and Open
        /// combines it with DEBUG_LOG to get the file path.
        /// </summary>
        private static string APPLICATION_FOLDER = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), MANUFACTURE_NAME + "\\" + PRODUCT_NAME + "\\");
        private static string DEBUG_LOG = "AP_Log.txt";
        #endregion

        #region Methods
        public static void Open() 
        { 
            try 
            { 
                DebugTrace.Open(System.IO.Path.Combine(APPLICATION_FOLDER, DEBUG_LOG)); 
            } 
            catch { }
        }
        public static void Close() 
        { 
            try 
            { 
                DebugTrace.Close(); 
            } 
            catch { }
        }
        public static void WriteException(Exception Ex, string Msg)
        {
            // Ex.ToString() gives the exception type, message and stack trace; a null Ex throws a
            // NullReferenceException here.
            DebugTrace.Log(Msg + " EXCEPTION: " + Ex.ToString());
        }
        public static void WriteDebug(string Msg)
        {
            DebugTrace.Log("DEBUG-" + Msg);
        }
        public static void WriteInfo(string Msg)
        {
            DebugTrace.Log("INFO-" + Msg);
        }
        public static void WriteTrace(string Msg)
        {
            DebugTrace.Log("TRACE-" + Msg);
        }
        #endregion
    }
}
