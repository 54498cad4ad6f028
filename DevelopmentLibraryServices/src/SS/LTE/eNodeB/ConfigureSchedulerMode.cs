using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Contains methods that correspond to eNodeB Methods of ConfigureSchedulerMode and its overloads.
    /// </summary> 
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureSchedulerMode : SchedulerMode
    {
        /// <summary>
        /// Overloaded constructor for the Configure Scheduler Mode. Sets the default values of the parameters.
        /// </summary>
        /// <param name="instance">Instance of eNodeB</param>
        public ConfigureSchedulerMode(eNodeB instance)
            : base(instance)
        {
            // The base constructor already sets this reference; assigning it again here changes
            // nothing.
            eNodeBRef = instance;
        }
    }
}
