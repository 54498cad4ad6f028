/*
 * Exposes the HSGW state query to COM and design-time browsers by reusing HSGWState, which reads
 * the state and sets Synced.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
	public class GetHSGWState : HSGWState
	{
		public GetHSGWState(DLSMain instance) : base(instance)
		{  }
	}
}
