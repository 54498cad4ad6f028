namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using DevelopmentLibraryServices;

   
   
    
    /// <summary>
    /// WCDMA forced-registration step exposed to COM with a dual interface. All of its behavior
    /// comes from ForceRegistration.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ComVisible(true)]
    [EditorBrowsable( EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)] 
    public class InitiateForceRegistration: ForceRegistration
    {
        /// <summary>
        /// WCDMARef is assigned after the base constructor has run, so code inside the base
        /// constructor does not see this assignment.
        /// </summary>
        public InitiateForceRegistration(WCDMA instance): base(instance){ WCDMARef = instance; }
    }
}
