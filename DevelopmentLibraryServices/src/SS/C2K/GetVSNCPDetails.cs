/*
 * Marks the VSNCP query as browsable, COM-visible and dual-interface. All query behaviour, and the
 * DLSMain handle passed to the constructor, come from VSNCPDetails.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetVSNCPDetails : VSNCPDetails
    {
        #region constructor

        public GetVSNCPDetails(DLSMain instance)
            : base(instance)
        {
        }

        #endregion constructor
    }
}
