using System;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// Names of the DLS step types as a test case reaches them from DLSMain.
    /// </summary>
    internal static class DLSNames
    {
        /// <summary>The path under DLSMain.SS of a step type named from the SS tree (e.g. "UMTS.WCDMA.Cell.X").</summary>
        internal static string GetFullPathOfType(string typePath)
        {
            return "DLSMain.SS." + typePath + " ";
        }
    }
}
