#region NameSpaces
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using System.ComponentModel;

using System.Windows.Forms;
#endregion

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// This Class will be used for retrieving WCDMA HandoverDetails query from the instrument
    /// This class inherits from the Base HandoverDetails Class.
    /// </summary>
    #region Class Attributes

    /// <summary>
    /// This is a serializable class, Always ComVisible
    /// </summary>
    [ComVisibleAttribute(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    #endregion
    public class GetHandoverDetails : HandoverDetails
    {

        /// <summary>
        /// WCDMA HandoverDetails Query Class Constructor.
        /// This Class will be used for retrieving the HandoverDetails query from the instrument
        /// </summary>
        /// <param name="instance">an instance</param>
        public GetHandoverDetails(WCDMA instance): base(instance)
        {
            // The base constructor has already stored this reference and reset the defaults.
            WCDMARef = instance;
        }

    }


}
