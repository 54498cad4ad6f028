namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
    /// <summary>
	/// Action Procedure to Release 3G Data Call on PS Domain
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]

	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class Initiate3GDataCallRelease : Release3GDataCall
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="DLSMain">class object</param>
		public Initiate3GDataCallRelease(DevelopmentLibraryServices.DLSMain instance)
            : base (instance)
		{
            // The base constructor already set this reference; assigning it again does not change
            // it.
            DLSRef = instance;
        }
	}

}
