using System;
using System.Diagnostics;

using DevelopmentLibraryServices;

using DLTestCase;

using DevelopmentLibraryServices.Instruments;
using static DevelopmentLibraryServices.Instruments.CDataClient;


namespace DLTestCaseSteps
{
	/// <summary>
	/// A steps that performs a snapshot of the WLAN transfer state.
	/// <summary>
	[Serializable]
	public class CTransferQuery : CQuery
	{
		[NonSerialized]
		private  bool m_bTransferActive = false;

		private int m_TimeOut = 600;

	    /// <summary>
		/// Protected default constructor since this class is not to be instantiated outside of its parent class.
		/// </summary>
		protected CTransferQuery()
		{

		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public CTransferQuery( object parent ) :
			base( parent )
		{
			
		}

		/// <summary>
		/// Performs the transfer continuity test.
		/// </summary>
		/// <returns></returns>
		public override DLSResultEnum Query()
		{
			// The result is kept in m_bTransferActive and read through Error; Query itself always
			// returns Pass.
			base.Query();
			m_bTransferActive = GetTransferActive(m_TimeOut);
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
				// Error is true until a run has finished successfully, and also when no run has
				// happened, since the field starts false and is not serialized.
				return !m_bTransferActive;
			}
		}

		/// <summary>
		/// Done
		/// <para>
		/// The query is complete when the transfer check has finished.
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
		/// The duration us to which the query will time out.
		/// </para>
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public override int SyncTimeOut
		{
			get
			{
				return m_TimeOut;
			}
			set
			{
				m_TimeOut = value;
			}
		}

		/// <summary>
		/// Polls once per second until three consecutive samples show traffic, or until every
		/// sample up to a timeout below three has. Any idle sample resets the run, so with a
		/// timeout of 5 the sequence active, idle, active, active, active passes on the fifth
		/// second. m_ToBeDone ends the wait early, and the result then counts as a failure.
		/// </summary>
		internal bool GetTransferActive(int timeoutInSeconds = 5)
		{
            int iTimeInSecCounter = 0;
            int transferActiveNum = 0;
            bool finishedQuery = false;
            bool transferActive = false;

			while (iTimeInSecCounter < timeoutInSeconds && !m_ToBeDone)
			{
				// The counter is capped at the smaller of 3 and the timeout, so the success test
				// below can only ever meet one of its two equalities.
				if (transferActiveNum < 3 && transferActiveNum < timeoutInSeconds)
				{
					BaseTestCase.CustomSleep(1, 50);
					iTimeInSecCounter++;

					transferActive = this.IsTransferActive();
					if(transferActive == true)
					{
						transferActiveNum++;
					}
					else
					{
						transferActiveNum = 0;
					}							
				}
				
				// With a timeout of 2, two active samples in a row are enough; with a timeout of 0
				// the loop never runs and the query fails.
				if (transferActiveNum == 3 || transferActiveNum == timeoutInSeconds)
				{
					finishedQuery = true;
					Trace.WriteLine("\tquery successfully, transferActiveNum=" + transferActiveNum + ", timeoutInSeconds=" + timeoutInSeconds);
					break;
				}
			}

			// Throughput is logged once after polling whatever the outcome, so the report shows
			// the rates at the moment the wait ended.
			CDataClient.LastTransferDirection lastTransferDirection = (CDataClient.LastTransferDirection)((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).TransferDirection;
						
			if (lastTransferDirection != CDataClient.LastTransferDirection.NONE)
			{
				if (lastTransferDirection == CDataClient.LastTransferDirection.DOWNLOAD ||
					lastTransferDirection == CDataClient.LastTransferDirection.BIDIRECTIONAL)
				{
					double downloadThroughput;
					downloadThroughput = ((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).GetDownloadInstantaneousThroughput();
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Instantaneous Download Throughput = " + downloadThroughput.ToString("F2") + " Kbps");
				}

				if (lastTransferDirection == CDataClient.LastTransferDirection.UPLOAD ||
					lastTransferDirection == CDataClient.LastTransferDirection.BIDIRECTIONAL)
				{
					double uploadThroughput;
					uploadThroughput = ((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).GetUploadInstantaneousThroughput();
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Instantaneous Upload Throughput = " + uploadThroughput.ToString("F2") + " Kbps");
				}
			}

			// Both branches post a RESULT event; the outcome shows in the text, the annotation
			// colour and in Error.
			if (finishedQuery)
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Transfer Active Query: Pass");
				if (TCRef != null) TCRef.AddXAxisAnnotation("Transfer Continuity Successful", "enumLabelPosition_Middle", "enumColor_Green", "Events", null);
			}
			else
			{
			    if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Transfer Active Query: Fail, TransferActive=" + transferActive.ToString() + ", TransferActiveNum=" + transferActiveNum);
			    if (TCRef != null) TCRef.AddXAxisAnnotation("Transfer Continuity Failed", "enumLabelPosition_Middle", "enumColor_Red", "Events", null);
			}
			// Set after logging so that Done does not turn true before the messages are posted.
			m_IsDone = true;
			return finishedQuery;
			 
		}

		/// <summary>
		/// Active means a direction is reported and every direction in use shows non-zero
		/// instantaneous throughput. With BIDIRECTIONAL, a stalled upload alone counts as idle.
		/// </summary>
		private bool IsTransferActive()
		{
			CDataClient.LastTransferDirection lastTransferDirection = (CDataClient.LastTransferDirection)((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).TransferDirection;

			bool bTransferActive = true;

			if (lastTransferDirection == CDataClient.LastTransferDirection.NONE)
				bTransferActive = false;

			if (lastTransferDirection == CDataClient.LastTransferDirection.DOWNLOAD ||
				lastTransferDirection == CDataClient.LastTransferDirection.BIDIRECTIONAL)
			{
				double downloadThroughput;
				downloadThroughput = ((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).GetDownloadInstantaneousThroughput();
				if (downloadThroughput == 0) 
					bTransferActive = false;
			}

			if (lastTransferDirection == CDataClient.LastTransferDirection.UPLOAD ||
				lastTransferDirection == CDataClient.LastTransferDirection.BIDIRECTIONAL)
			{
				double uploadThroughput;
				uploadThroughput = ((CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.DataClient]).GetUploadInstantaneousThroughput();
				if (uploadThroughput == 0) 
					bTransferActive = false;
			}

			return bTransferActive;
		}
	}
}
