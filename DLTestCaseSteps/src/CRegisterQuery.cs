/*
 * Waits in the background for a simulated UE to register, on UMTS, LTE, CDMA 1X or EVDO. Query
 * passes the step to StartRegistrationThread, which chooses a wait routine from RAN_Name and
 * RegistrationType and runs it on a CustomThread. Each routine polls the simulator through DLSRef
 * until it sees registration, until it has polled SyncTimeOut times, or until Tag is "Abort". The
 * routines share state with the step: isRegistered is what Error reports, m_IsDone is cleared at
 * the start and set at the end, and m_RegistrationThread is non-null while a wait is running.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;

using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;

using DLTestCase;


namespace DLTestCaseSteps
{
	/// <summary>
	/// A steps that performs a snap shot of the current registration state.
	/// <summary>
	[Serializable]
	public class CRegisterQuery : CQuery
	{
		[System.ComponentModel.DefaultValue(ERegistrationRequirement.Register)]
		private ERegistrationRequirement m_RegistrationType = ERegistrationRequirement.Register;

		[System.ComponentModel.DefaultValue("Cell 1")]
		private string m_RAN_Name = "Cell 1";

		/// <summary>
		/// The thread registration is performed in.
		/// </summary>
		internal BaseDLTestCase.CustomThread m_RegistrationThread = null;

		/// <summary>
		/// The RegistrationType of this <c>CRegisterQuery</c>.
		/// </summary>
		public ERegistrationRequirement RegistrationType 
		{
			get { return m_RegistrationType; }
			set { m_RegistrationType = value; }
		}

		/// <summary>
		/// The current RAN (Radio Access Network, UMTS cell path) name.
		/// </summary>
		public string RAN_Name
		{
			get { return m_RAN_Name; }
			set { m_RAN_Name = value; }
		}

		/// <summary>
		/// Only Register starts a wait. With RAN_Name starting "eCell", any other value does
		/// nothing; with any other RAN_Name, any other value throws "Wrong Registration type.".
		/// </summary>
		public enum ERegistrationRequirement
		{
			None,
			Register,
			DoNotRegister,
			Reject
		}

		/// <summary>
		/// Protected default constructor since this class is not to be instantiated outside of its parent class.
		/// </summary>
		protected CRegisterQuery()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CRegisterQuery( object parent ) :
			base( parent )
		{
			
		}

		/// <summary>
		/// Starts the registration thread.
		/// </summary>
		/// <returns></returns>
		public override DLSResultEnum Query()
		{
			base.Query();
			// The step passes itself, and the thread gets it back as its object argument.
			StartRegistrationThread(this);

			// Pass is returned before the thread has polled anything. The outcome is read later
			// through Error.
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
				// isRegistered is false from the moment a routine starts until it sees
				// registration, so Error stays true while a wait is running and after a timeout.
				return !isRegistered;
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

		[System.ComponentModel.Browsable(true)]
		public override bool Blocking
		{
			get
			{
				return base.Blocking;
			}
			set
			{
				base.Blocking = value;
			}
		}

		/// <summary>
		/// SyncTimeOut
		/// <para>
		/// The query will be checked if registered until SyncTimeOut is reached after the registration has started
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
        internal bool isRegistered = false;

		internal void StartRegistrationThread(object o)
		{
			CRegisterQuery p = (CRegisterQuery)o;

			if (p.RAN_Name.StartsWith("eCell"))
			{
				// The cell number is the last character of the name, made zero-based. For example,
				// "eCell3" gives 3 - 1 = 2. A last character that is not a digit makes int.Parse
				// throw.
				int cellID = int.Parse(p.RAN_Name.Substring((p.RAN_Name.Length - 1))) - 1;

				// Only ids 0 to 4 are accepted. An id outside that range posts an ERROR message
				// but does not return.
				if (0 > cellID || 4 < cellID)
				{
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The LTE cell Id is incorrect" + cellID);
				}

				if (p.RegistrationType == ERegistrationRequirement.Register)
				{
					// A non-null thread reference means a wait is already running. Each routine
					// sets it back to null when it finishes, so a new Query can only start a wait
					// after that.
					if (m_RegistrationThread == null)
					{
						m_RegistrationThread = new BaseDLTestCase.CustomThread(EnsureRegistrationLTE, "Start Registration Query", p);
						m_RegistrationThread.Start();
					}
					else
					{
						if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Cannot start Registration thread because already in progress.");
					}
				}
			}
			else if (p.RAN_Name == "Cell 1" && p.RegistrationType == ERegistrationRequirement.Register)
			{
				if (m_RegistrationThread == null)
				{
					m_RegistrationThread = new BaseDLTestCase.CustomThread(EnsureRegistrationUMTS, "Start Registration Query", p);
					m_RegistrationThread.Start();
				}
				else
				{
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Cannot start Registration thread because already in progress.");
				}
			}
			else if (p.RAN_Name == "cdmaCell 1" && p.RegistrationType == ERegistrationRequirement.Register)
			{
				if (m_RegistrationThread == null)
				{
					m_RegistrationThread = new BaseDLTestCase.CustomThread(EnsureRegistrationCDMA1X, "Start Registration Query", p);
					m_RegistrationThread.Start();
				}
				else
				{
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Cannot start Registration thread because already in progress.");
				}

			}
			else if (p.RAN_Name == "evdoCell 1" && p.RegistrationType == ERegistrationRequirement.Register)
			{
				if (m_RegistrationThread == null)
				{
					m_RegistrationThread = new BaseDLTestCase.CustomThread(EnsureRegistrationEVDO, "Start Registration Query", p);
					m_RegistrationThread.Start();
				}
				else
				{
					if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Cannot start Registration thread because already in progress.");
				}
			}
			else
				throw new Exception( "Wrong Registration type." );
			
		}

		internal void EnsureRegistrationUMTS(object o)
		{			
			isRegistered = false;
            m_IsDone = false;

	        // This local reads the timeout from the step passed in and hides the property of the
	        // same name. It counts polls, not time. Each poll follows one CustomSleep(1, 50) call.
	        int SyncTimeOut = ((CQuery)o).SyncTimeOut;

			UMTS_CELL_MAP_ENUM registeredCell;

			if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Ensure Registration");

			// Every access to the simulator is made while holding a lock on DLSRef, so polls are
			// serialised with any other code that locks the same object.
			lock (DLSRef)
			{
				DLSRef.SS.UMTS.Registration.Query();
				// The result of this first read is not used to set isRegistered. Registration can
				// only be detected inside the loop, after at least one sleep. If SyncTimeOut is 0,
				// the loop never runs and the timeout error is posted.
				registeredCell = DLSRef.SS.UMTS.Registration.RegisteredCell;
			}
			int queryCount = 0;

			while( queryCount < SyncTimeOut && !isRegistered ) 
			{
				BaseTestCase.CustomSleep( 1, 50 );

				lock (DLSRef)
				{
					DLSRef.SS.UMTS.Registration.Query();
					registeredCell = DLSRef.SS.UMTS.Registration.RegisteredCell;
					// Any cell other than None counts as registered.
					if (registeredCell != UMTS_CELL_MAP_ENUM.None)
					{
						isRegistered = true;
					}
				}

				queryCount++;
				// The abort check runs after each poll, so an "Abort" tag stops the wait within
				// one sleep.
				if (((CQuery)o).Tag != null && ((string)((CQuery)o).Tag) == "Abort")
					break;
			}

			if (isRegistered)
			{
				// The cell is reported as the integer value of the enum.
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UE is registered on Cell " + (int)registeredCell);
				if (TCRef != null) TCRef.AddXAxisAnnotation("UE registered on UMTS", "enumLabelPosition_Middle", "enumColor_Green", "Events", null);
			}
			else
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Timeout waiting for UE to register");
			}
            // The thread reference is released first. m_IsDone is set last, after every message
            // has been posted.
            m_RegistrationThread = null;
            m_IsDone = true;
		}

		internal void EnsureRegistrationLTE(object o)
		{
            m_IsDone = false;

			CRegisterQuery p = (CRegisterQuery)o;

			// The cell id is parsed again here from the step passed in, using the same rule as
			// StartRegistrationThread.
			int cellID = int.Parse(p.RAN_Name.Substring((p.RAN_Name.Length - 1))) - 1;

			if (0 > cellID || 4 < cellID)
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The LTE cell Id is incorrect" + cellID);
			}

            // isRegistered is reset only after the cell check, so Error can still show the
            // previous result while the id is being parsed.
            isRegistered = false;
            int SyncTimeOut = ((CQuery)o).SyncTimeOut;

			lock (DLSRef)
			{
				// The eNodeB query's own SyncTimeOut is set to 0, and the waiting is done by this
				// method's loop. The search criterion is RRC Connected.
				DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.SyncTimeOut = 0;
				DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.SearchCriterion = DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.RRCStateConnected;
				DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.Query();
			}

			// Unlike the UMTS routine, this first reply can already count as registered, so no
			// sleep happens when the UE is connected at the start.
			if (DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.RRCState == DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum.RRCState_Connected)
			{				
				isRegistered = true;
			}

			int queryCount = 0;

			while (queryCount < SyncTimeOut && !isRegistered)
			{
				BaseTestCase.CustomSleep(1, 50);

				lock (DLSRef)
				{
					DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.Query();
					// Registered here means the chosen eNodeB reports RRC state Connected.
					isRegistered = (DLSRef.SS.LTE.eNodeB[cellID].RRC.IsRRCStateUpdateCompleted.RRCState == DevelopmentLibraryServices.SS.LTE.eNodeB.RRCStateUpdated.RRCStateEnum.RRCState_Connected ? true : false);
				}
				queryCount++;
				if (((CQuery)o).Tag != null && ((string)((CQuery)o).Tag) == "Abort")
					break;
			}

			if (isRegistered)
			{
				// cellID + 1 turns the id back into the one-based number from the name.
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UE is registered on LTE Cell " + (cellID+1));
				if (TCRef != null) TCRef.AddXAxisAnnotation("UE registered on LTE", "enumLabelPosition_Middle", "enumColor_Green", "Events", null);
			}
			else
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Timeout waiting for UE to register");
			}
            m_RegistrationThread = null;
            m_IsDone = true;
		}


		internal void EnsureRegistrationCDMA1X(object o)
		{			
			isRegistered = false;
            m_IsDone = false;
            
			int SyncTimeOut = ((CQuery)o).SyncTimeOut;

			lock (DLSRef)
			{
				// As on LTE, the simulator query is given a SyncTimeOut of 0, and this loop does
				// the waiting.
				DLSRef.SS.C2K.Registration.SyncTimeOut = 0;
				DLSRef.SS.C2K.Registration.Query();
			}

			// For CDMA 1X, the UE counts as registered when the Registration query reports no
			// Error.
			isRegistered = !DLSRef.SS.C2K.Registration.Error;

			int queryCount = 0;

			while (queryCount < SyncTimeOut && !isRegistered)
			{
				BaseTestCase.CustomSleep(1, 50);

				lock (DLSRef)
				{
					DLSRef.SS.C2K.Registration.Query();
					isRegistered = !DLSRef.SS.C2K.Registration.Error;
				}
				queryCount++;
				if (((CQuery)o).Tag != null && ((string)((CQuery)o).Tag) == "Abort")
					break;
			}

			if (isRegistered)
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UE is registered on CDMA 1X Cell 1");
				if (TCRef != null) TCRef.AddXAxisAnnotation("UE registered on CDMA 1X", "enumLabelPosition_Middle", "enumColor_Green", "Events", null);
			}
			else
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Timeout waiting for UE to register");
			}
			m_RegistrationThread = null;
			m_IsDone = true;
		}


		internal void EnsureRegistrationEVDO(object o)
		{			
			isRegistered = false;
            m_IsDone = false;

			int SyncTimeOut = ((CQuery)o).SyncTimeOut;

			lock (DLSRef)
			{
				// For EVDO, success is a DO session being initiated, which this code treats as
				// registration.
				DLSRef.SS.C2K.DOSessionInitiated.SyncTimeOut = 0;
				DLSRef.SS.C2K.DOSessionInitiated.Query();
			}

			// The UE counts as registered when DOSessionInitiated reports no Error.
			isRegistered = !DLSRef.SS.C2K.DOSessionInitiated.Error;

			int queryCount = 0;

			while( queryCount < SyncTimeOut && !isRegistered ) 
			{
				BaseTestCase.CustomSleep( 1, 50 );

				lock (DLSRef)
				{
					DLSRef.SS.C2K.DOSessionInitiated.Query();
					isRegistered = !DLSRef.SS.C2K.DOSessionInitiated.Error;
				}
				queryCount++;
				if (((CQuery)o).Tag != null && ((string)((CQuery)o).Tag) == "Abort")
					break;
			}
			
			if (isRegistered)
			{
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UE negotiated session on EVDO Cell 1");
				if (TCRef != null) TCRef.AddXAxisAnnotation("UE negotiated session on EVDO", "enumLabelPosition_Middle", "enumColor_Green", "Events", null);
			}
			else
			{
				// The message says register even though the check is for a session. Error still
				// reports it through isRegistered.
				if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Timeout waiting for UE to register");
			}
			// The thread reference is cleared and m_IsDone is set last, in the same order as the
			// other routines.
			m_RegistrationThread = null;
			m_IsDone = true;

		}

	}
}
