/*
 * Wraps the ActivateDedicatedBearer step under another COM-visible name, handing the given
 * DedicatedBearer to the base constructor and also keeping it in DedBearerRef.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DevelopmentLibraryServices.SS.LTE;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface, so COM clients can call members by dispatch or
    /// by vtable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [Browsable(true)]
    public class InitiateDedicatedBearerActivation : ActivateDedicatedBearer
    {
        /// <summary>
        /// Constructor to InitiateDedicatedBearerActivation class 
        /// </summary>
        public InitiateDedicatedBearerActivation(DedicatedBearer instance)
            : base(instance)
        {
            // Runs after the base constructor, so this value is what DedBearerRef holds once
            // construction ends.
            DedBearerRef = instance;
        }
    }
}
