/*
 * Exposes the GSM cell RF settings and Commit of Common as a COM-visible, browsable type. It adds
 * no members and stores the same Cell that the base constructor already stored.
 */
namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	using System;
	using System.Xml.Serialization;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Configuration Parameters for GSM/EDGE/GPRS Tx/Rx RF Channel 
	/// </summary>
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Serializable]

	public class ConfigureRFChannel : Common
	{
		//Constructor
        public ConfigureRFChannel(Cell instance)
            : base(instance)
		{
			BTSRef = instance;
		}

	}
}
