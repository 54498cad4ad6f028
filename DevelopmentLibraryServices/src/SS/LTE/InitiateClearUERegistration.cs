/*
 * Declares a COM-visible, serializable subclass of ClearUERegistration that adds only a
 * constructor, which passes the LTE instance to the base constructor and then stores it in LTERef.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

using eAirAccess.API;
using eAirAccessInterfaces;
using ConstStrings = DevelopmentLibraryServices.Instruments.CeAirAccess.eAAConstStringEnum;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Summary for InitiateClearUERegistration
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class InitiateClearUERegistration : ClearUERegistration
    {
        /// <summary>
        /// Class contructor which, create all required objects
        /// </summary>
        public InitiateClearUERegistration(LTE instance)
            : base(instance)
        {

            // This runs after the base constructor has received the same instance, so LTERef holds
            // it once construction ends.
            LTERef = instance;
            
        }
    }
}
