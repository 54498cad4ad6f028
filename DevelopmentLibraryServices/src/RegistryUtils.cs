using System;
using Microsoft.Win32;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Reads the DLS settings (DebugBreak, TraceMode, CommLogPath, LoggingEnabled ...) from the
    /// registry; a value that is not set reads as null.
    /// </summary>
    internal static class RegistryUtils
    {
        internal const string DLSKey = @"Software\Miroria\DevelopmentLibraryServices";

        internal static object ReadKey(string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DLSKey))
                {
                    if (key != null)
                    {
                        object o = key.GetValue(name);
                        if (o != null)
                            return o;
                    }
                }
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DLSKey))
                {
                    return key == null ? null : key.GetValue(name);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
