using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;
using eAirAccess.API;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.C2K
{
	/// <exclude/>	
	[Serializable()]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CallTerminated : BaseQueryStep
	{
		/// <summary>
		/// Reference to DLSMain
		/// </summary>
		[field :NonSerialized]
        private DLSMain DLSRef;

		/// <summary>
		/// Stays null until a matching result is read; TimeStamp then throws from DateTime.Parse
		/// while TimeStampAsString returns null.
		/// </summary>
		private String m_TimeStamp;
		private String m_Description;
		private LTEDefinition.QueryTypeEnum m_ResultType;

		public CallTerminated(DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Initializes the Internal variables to default values.		
		/// </summary>
		/// <returns>
		/// void
		/// </returns>
		protected override void InitializeVars()
		{
			Synced = false;
			m_TimeStamp = null;
			m_Description = null;

			m_SyncTimeOut = 0;
			// Defaults to the first matching entry; FindNext and FindPrevious move from the
			// position the result queue keeps between calls.
			m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
		}


		/// <summary>
		/// IfError is true then no call termination was reported.
		/// </summary>
		public override bool Error
		{
			get
			{
				if(Synced==true)
				{
					return false;
				}
				return true;
			}
		}
        
		/// <summary>
		/// Result description string.
		/// </summary>
		public String Description 
		{
			get
			{
				return(m_Description);
			}
		}

        /// <summary>
		/// Result timestamp.
		/// </summary>
		public override DateTime TimeStamp
		{
			get
			{
				return (DateTime.Parse(m_TimeStamp));
			}
		}

		/// <summary>
		/// Returns the time the event happened in hours, minutes & seconds:   HH:MM:SS.mmm
		/// </summary>	
		public override string TimeStampAsString
		{
			get
			{
				return (m_TimeStamp);
			}
		}		

		/// <summary>
		/// Set/Get the query type of the result Queue
		/// </summary>
		[Category("Options"), Description("Get/set the query type of the result Queue")]
		public LTEDefinition.QueryTypeEnum QueryType
		{
			get
			{
				return m_ResultType;
			}
			set
			{
				m_ResultType = value;
			}
		}

		/// <summary>
		/// Executes the query and stores the results internally.
		/// </summary>
		/// <returns>
		/// <see cref="DevelopmentLibraryServices.DLSResultEnum">DevelopmentLibraryServices.DLSResults Structure</see>
		/// </returns>
		public override DLSResultEnum Query()
		{
			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
                CeAirAccess Instrument = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObjr0 = Instrument.m_eAAObj;

				bool QueryResult = false;
				// Cleared so Error is true unless this query finds and reads a passing result.
				Synced = false;
				
				switch (m_ResultType)
				{
					case LTEDefinition.QueryTypeEnum.FindFirstResult:
						DLSLogging.Trace(new Object[]{"eAADLSObject.FindFirst:" , (eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated});
						QueryResult = eAAObjr0.ResultsQ.FindFirst((eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated);    	
						break;
					case LTEDefinition.QueryTypeEnum.FindNextResult:
						DLSLogging.Trace(new Object[]{"eAADLSObject.FindNext:" , (eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated});
						QueryResult = eAAObjr0.ResultsQ.FindNext((eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated);    						
						break;
					case LTEDefinition.QueryTypeEnum.FindPreviousResult:
						DLSLogging.Trace(new Object[]{"eAADLSObject.FindPrevious:" , (eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated});
						QueryResult = eAAObjr0.ResultsQ.FindPrevious((eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated);
						break;
					case LTEDefinition.QueryTypeEnum.FindLastResult:
						DLSLogging.Trace(new Object[]{"eAADLSObject.FindLast:" , (eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated});
						QueryResult = eAAObjr0.ResultsQ.FindLast((eAAResultEnum)eAAResultEnum.eAAResult_CallTerminated);    						
						break;
                    default:
						// Any other query type ends up in the catch below and is rethrown as the
						// generic query error, losing this message.
						throw new DLSException("Error Query Type in GetCellHandoverDetails API.");
				}
				
				if(true == QueryResult)
				{
					DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult" , new Object[]{eAAObjr0.ToString()});
					// Synced receives the pass flag of the result itself, so a result that was found
					// but did not pass still leaves Error true.
					eAAObjr0.ResultsQ.GetTestResult(eAAResultEnum.eAAResult_CallTerminated , ref m_TimeStamp , ref m_Description , ref Synced);

					DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult: GetTestResult return value: TimeStamp is " + m_TimeStamp + "; Description is " + m_Description + "Passed is " + Synced);

					if(Synced == true)
					{	
						DLSMain.InstrumentAPITrace("Call Terminated");
						returnVal = DLSResultEnum.DLS_SUCCESS;	
					}
					else
					{
						DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult: can not GetTestResult correctly: TimeStamp is " + m_TimeStamp + "; Description is " + m_Description + "Passed is " + Synced);
						returnVal = DLSResultEnum.DLS_ERROR;	
					}
				}
				else
				{
					DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult: can not find out message: eAirAccessInterfaces.eAAResultEnum.eAAResult_CallTerminated");
					returnVal = DLSResultEnum.DLS_ERROR;	
				}
			}
			catch
			{
				// Every failure, including a missing instrument, becomes one generic exception
				// without the inner details.
				throw(new Exception("Error occurred during CallTerminated query"));
			}
			return returnVal;
		}
	}
}
