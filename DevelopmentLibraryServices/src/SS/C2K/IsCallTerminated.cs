using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K
{
	/// <exclude/>	
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
	public class IsCallTerminated : CallTerminated
	{
		/// <summary>
		/// COM-visible and browsable wrapper; all behaviour comes from CallTerminated.
		/// </summary>
		public IsCallTerminated(DLSMain instance) : base(instance)
		{  }
	}
}
