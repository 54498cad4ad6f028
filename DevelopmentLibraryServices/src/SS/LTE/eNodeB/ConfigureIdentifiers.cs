using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
	/// Configuration step for the eNodeB Station Identifiers configuration step.
    ///  <p> For Details Refer LTE Documentation : \<DLSInstallPath\/Help/Manuals/LTE/SS/DevelopmentLibraryServices_LTE_SS.chm </p>
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
    
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
  
	public class ConfigureIdentifiers: Identifiers
	{
		/// <summary>
		/// This is a Constructor with one parameter Instance of eNod.
		/// </summary>
		/// <param name="instance"></param>
		public ConfigureIdentifiers(eNodeB instance): base(instance)
		{
			// The base constructor receives the same instance. This assignment sets eNodeBRef
			// again, as this class sees it, after the base constructor has run.
			eNodeBRef = instance;
		}
	}
}
