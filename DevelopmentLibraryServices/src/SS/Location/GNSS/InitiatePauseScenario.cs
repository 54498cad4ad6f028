/*
 * A pause-scenario action that only writes a trace entry and reports success. It makes no call to
 * the GNSS simulator, so the scenario state is unaffected.
 */
namespace DevelopmentLibraryServices.SS.Location.GNSS
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.Instruments;

	/// <summary>
	/// DevLib Step for Pausing Scenario 
	/// </summary>
	[Browsable(false)] 
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable]
	public class InitiatePauseScenario : BaseActionStep
	{
		

		[NonSerialized]
		internal DLSMain DLSRef;
		public InitiatePauseScenario(DLSMain instance)
		{

			this.DLSRef = instance;
			this.InitializeVars();
		}

		/// <summary>
		/// Initialize the InitiateScenario
		/// </summary>
		protected override void InitializeVars()
		{
		}

		/// <summary>
		/// Pauses the Scenario
		/// </summary>
		public override DLSResultEnum Invoke()
		{
			DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
			try
			{
				DLSMain.InstrumentAPITrace("GNSS Engine Pausing Scenario");
				// Success is reported without any instrument action, so the catch block is reached
				// only if the trace call itself throws.
				ReturnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				throw new DLSException("GNSS Engine PauseScenario Failed. Error: " + e.Message, e);
			}

			return ReturnValue;
		}
	}
}
