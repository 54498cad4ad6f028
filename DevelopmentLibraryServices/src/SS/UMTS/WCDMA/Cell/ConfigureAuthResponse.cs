/*
 * Public, COM-visible form of CustomizeAuthResponse that adds no behaviour; the base constructor
 * already stores the cell and resets the defaults, and this constructor then assigns CellRef once
 * more.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	[Serializable]
	[Browsable(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[ComVisible(true)]
	public class ConfigureAuthResponse : CustomizeAuthResponse
	{
		public ConfigureAuthResponse(Cell instance)
			: base(instance)	{ CellRef = instance; }
	}
}
