/*
 * Adds no behaviour of its own to Release3GVoiceCall; it only gives that class a second
 * COM-visible name, with a constructor that hands the DLSMain instance to the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// This class releases a 3G voice call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]

    public class Initiate3GVoiceCallRelease: Release3GVoiceCall
    {
        /// <summary>  
        ///  Constructor.
        /// </summary>
        public Initiate3GVoiceCallRelease(DLSMain instance):base(instance) 
        {
            // Runs after the base constructor, so DLSRef ends up as this instance whatever the
            // base constructor assigned.
            DLSRef = instance; 
        }
    }
}
