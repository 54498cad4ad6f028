/*
 * Public, COM-visible form of CustomizeAuthCipheringResponse that adds no behaviour; the base
 * constructor already stores the cell and resets the values, and this constructor then assigns
 * CellRef once more.
 */
using System;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	[Serializable]
	[Browsable(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[ComVisible(true)]
	public class ConfigureAuthCipheringResponse : CustomizeAuthCipheringResponse
	{
		public ConfigureAuthCipheringResponse(Cell instance)
			: base(instance) { CellRef = instance; }
	}
}
