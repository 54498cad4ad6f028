using System;
using System.Runtime.InteropServices;
using eAirAccess;


using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Starts/stops logging and queries for status of logging
    /// <para>This implementation is only available for LTE systems.</para>
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class LogLayer1Layer2 : LogStatistics
    {
        public LogLayer1Layer2(LTE instance)
            : base(instance)
        {
            // The base constructor already assigns LTERef and initializes the defaults; this
            // repeats the assignment.
            LTERef = instance;
        }


    
    }
}
