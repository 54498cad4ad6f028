using System;
using System.ComponentModel;

using DevelopmentLibraryServices;

using DLTestCase;


namespace DLTestCaseSteps
{
	/// <summary>
	/// A step that determines if the UE's Radio Resource Control (RRC) state is the same as expected.
	/// <summary>
	[Serializable]
	public class CRRStateQuery : CQuery
	{
		[Description("Set the value to the LTE RRC state to be expected.")]
		[DefaultValue(default(DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum))]
		public DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum SetRRCState
		{
			get { return m_eRRCState; }
			set { m_eRRCState = value; }
		}
		private DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum m_eRRCState = 0;
		[NonSerialized]
		private DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum? eRRCState = null;

        /// <summary>
		/// Protected default constructor since this class is not to be instantiated outside of its parent class.
		/// </summary>
		protected CRRStateQuery()
		{

		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public CRRStateQuery( object parent ) :
			base( parent )
		{
			
		}

		/// <summary>
		/// This determines if the returned RRC state is the same as expected.
		/// </summary>
		/// <returns></returns>
		public override DLSResultEnum Query() 
		{
			base.Query();

			// Cleared first so that Error reports a failure if GetRRCStateLTE throws.
			eRRCState = null;
			eRRCState = GetRRCStateLTE(m_SyncTimeOut);

			return DLSResultEnum.Pass;
		}

		/// <summary>
		/// Error
		/// <para>
		/// The query results in an error state if its timeout or generates 
		/// an exception during execution.
		/// </para>
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		public override bool Error 
		{
			get 
			{
				// A null state, meaning no query result yet, always counts as an error. The
				// HasValue test is needed because a lifted comparison with null returns true only
				// by inequality.
				return eRRCState != m_eRRCState || !eRRCState.HasValue;
			}
		}

		/// <summary>
		/// Done
		/// <para>
		/// The query is complete when UE's returned state matches the requested value.
		/// </para>
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		public override bool Done 
		{
			get 
			{
				return base.Done; 
			}
			set 
			{
				base.Done = value;
			}
		}


		/// <summary>
		/// SyncTimeOut
		/// <para>
		/// The wait duration for UE to be in expected state before to detect a failure.
		/// </para>
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		public override int SyncTimeOut
		{
			get
			{
				return base.SyncTimeOut;
			}
			set
			{
				base.SyncTimeOut = value;
			}
		}

		/// <summary>
		/// This step is used to query a RRC state from a LTE eNodeB.
		/// </summary>
		/// <param name="timeoutInSeconds">
		/// The seconds timeout will reach.
		/// </param>
		internal DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum GetRRCStateLTE(int timeoutInSeconds = 5)
		{
			int iTimeInSecCounter = 0;
			string rrcstate = "";

			DLSRef.SS.LTE.eNodeB[0].RRC.RRCStateUpdated.Query();
			var returnedRRCState = DLSRef.SS.LTE.eNodeB[0].RRC.RRCStateUpdated.RRCState;

			if (returnedRRCState != m_eRRCState)
			{
				while (returnedRRCState != m_eRRCState && iTimeInSecCounter < timeoutInSeconds)
				{
					BaseTestCase.CustomSleep(1, 50);
					iTimeInSecCounter++;

					DLSRef.SS.LTE.eNodeB[0].RRC.RRCStateUpdated.Query();
					returnedRRCState = DLSRef.SS.LTE.eNodeB[0].RRC.RRCStateUpdated.RRCState;
				}
			}

			// Every state other than RRCState_Connected is logged as "Idle".
			if(returnedRRCState == DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum.RRCState_Connected)
				rrcstate = "Connected";
			else
				rrcstate = "Idle";

			if (returnedRRCState == m_eRRCState)
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "LTE RRC State Query: Pass (RRC State = "+rrcstate+")");
			}
			else
			{
				// Failure is posted as a RESULT event too, as a pass is; the outcome shows in the
				// text and in Error.
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "LTE RRC State Query: Fail (RRC State = "+rrcstate+")");
			}
			m_IsDone = true;
			return returnedRRCState;
		}
	}
}
