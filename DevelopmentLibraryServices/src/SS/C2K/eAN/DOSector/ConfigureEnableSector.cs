/*
 * COM-visible, browsable form of EnableSector: it adds no members, so the receiver and transmitter
 * flags and their dirty-bit Commit behave exactly as in the base.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
	/// <exclude/>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
	public class ConfigureEnableSector : EnableSector
	{
		public ConfigureEnableSector(DOSector instance) : base(instance)
		{  }
	}
}
