/*
 * Reads the equipment's manufacturer, model, firmware version and serial number through a
 * UEMuxController and exposes them, with an error flag and message, as read-only properties
 * grouped for a property grid. Query opens the controller and copies the four values from the
 * ResponseInfo returned by Info. It then records either success or the caught exception's message
 * and returns Pass or Error.
 */
using System;
using AccessPointController;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;

namespace UEMuxController
{
	[ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ComVisible(true)]
	[Serializable()]
	public class QueryInfo : BaseQueryStep
	{
		/// <summary>
		/// The four info strings start empty and the description starts at Unknown Error, so the
		/// properties have values before Query runs.
		/// </summary>
		public QueryInfo() : base()
		{
			_manufacturer = "";
			_model = "";
			_version = "";
			_serialNumber = "";
			_errorDescription = "Unknown Error";

			InitializeVars();
		}
		private string _manufacturer;
		private string _model;
		private string _version;
		private string _serialNumber;
		private string _errorDescription;
		private bool _error;

		[Category("1. Information")]
		[Description("The manufacturer of the equipment.")]
		[PropertyOrder(100)]
		[DisplayName("Manufacturer")]
		public string Manufacturer
		{ get { return _manufacturer; } }

		[Category("1. Information")]
		[Description("The model numner of the equipment.")]
		[PropertyOrder(200)]
		[DisplayName("Model")]
		public string Model
		{ get { return _model; } }


		[Category("1. Information")]
		[Description("The version of firmware in the equipment.")]
		[PropertyOrder(300)]
		[DisplayName("Version")]
		public string Version
		{ get { return _version; } }

		[Category("1. Information")]
		[Description("The serial number of the equipment.")]
		[PropertyOrder(400)]
		[DisplayName("Serial Number")]
		public string SerialNumber
		{ get { return _serialNumber; } }


		[Category("2. Error Info")]
		[Description("Contains the error description.")]
		[PropertyOrder(100)]
		[DisplayName("Error Description")]
		public string ErrorDescription
		{ get { return _errorDescription; } }

		[Category("2. Error Info")]
		[Description("Indicates if an error has occured.")]
		[PropertyOrder(200)]
		[DisplayName("Error Status")]
		public override bool Error
		{ get { return _error; } }

		/// <summary>
		/// Failures from building the controller, from Info or from disposing it are caught and
		/// reported through Error, ErrorDescription and the Error result rather than thrown.
		/// </summary>
		public override DLSResultEnum Query()
		{
			DLSResultEnum retVal = DLSResultEnum.Error;

			try
			{
				//Declare the controller
				using( UEMuxController uemc = new UEMuxController() )
				{
					//Read the Info
					ResponseInfo RetInfo = uemc.Info();
                    // Copying the values here keeps this step's results even if a later extraction
                    // overwrites ResponseInfo's shared static fields.
                    _model = RetInfo.Model;
                    _manufacturer = RetInfo.Manufacturer;
                    _version = RetInfo.Version;
                    _serialNumber = RetInfo.SerialNumber;                    
				}

				// This runs only after the using block has disposed the controller, so a failure
				// during disposal also ends in the catch.
				_errorDescription = "No Error";
				_error = false;
				retVal = DLSResultEnum.Pass;
			}
			catch (System.Exception ex)
			{
				//Catch and display any error messages
				_errorDescription = "Error: Unexpected error: " + ex.Message;
				// If Info fails, the four info fields keep whatever a previous successful Query
				// stored.
				_error = true;
				retVal = DLSResultEnum.Error;
			}

			return retVal;
		}
	}
}
