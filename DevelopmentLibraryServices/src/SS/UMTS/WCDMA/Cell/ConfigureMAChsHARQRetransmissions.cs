/*
 * Exposes the HARQ retransmission configuration of MAChsHARQRetransmissions to COM, editors and
 * property browsers, adding no behaviour beyond its constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class ConfigureMAChsHARQRetransmissions : MAChsHARQRetransmissions
    {

        /// <summary>Internal constructor
        /// 
        /// </summary>
        /// <param name="instance">The Cell object to which this object belongs to
        /// </param>
        public ConfigureMAChsHARQRetransmissions(Cell instance)
            : base(instance)
        {
            // The base constructor has already stored instance and reset the defaults; this stores
            // the same reference again.
            CellRef = instance;
        }

    }
}
