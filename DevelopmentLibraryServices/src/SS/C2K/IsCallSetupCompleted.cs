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
	public class IsCallSetupCompleted : CallSetupCompleted
	{
		/// <summary>
		/// COM-visible and browsable wrapper; all behaviour comes from CallSetupCompleted.
		/// </summary>
		public IsCallSetupCompleted(DLSMain instance) : base(instance)
		{  }
	}
}
