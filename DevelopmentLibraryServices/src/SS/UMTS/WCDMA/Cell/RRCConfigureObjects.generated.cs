using System;
using System.Runtime.InteropServices; // For ComVisible attribute.
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	#region ConfigureRRCConnRequest

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Always)] // This can be seen in Intellisense
	[Browsable(true)]
	public class ConfigureRRCConnRequest: CustomizeRRCConnRequest
	{
		/// <summary>
		/// The base constructor has already set CellRef and the defaults; this class only makes the
		/// step visible to COM and to the editor.
		/// </summary>
		public ConfigureRRCConnRequest(Cell instance):base(instance)
		{
			CellRef = instance;
		}
	}

	#endregion
}
