namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System.Runtime.InteropServices;
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

	/// <summary>
	/// Action Procedure to setup Voice Call. Input argument control the nature of Voice Call
	/// </summary>
	/// API: Experimental
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class Initiate3GVoiceCallSetup : EstablishCSCall
	{
		/// <summary>
		/// Default Constructor - preferably instantiation from Actions Framework
		/// </summary>
        public Initiate3GVoiceCallSetup(WCDMA instance)
            : base(instance)
		{
	    	// The base constructor already set this reference; assigning it again does not change
	    	// it.
	    	WCDMARef = instance;
		}
	}
}
