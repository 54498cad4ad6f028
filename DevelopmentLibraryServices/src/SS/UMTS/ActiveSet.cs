/*
 * Finds which radio technology currently holds an active set on the instrument, and how large that
 * set is. Query reads the RAN state and asks the GSM active-set step first when GERAN is enabled.
 * It falls back to the WCDMA step when GSM reports none and UTRAN is enabled, then caches the
 * result in m_Technology and m_ActiveSet. In validation mode the getters return NONE and 0 instead
 * of the cached values. GetActiveSet exposes the same behaviour as the COM-visible, browsable
 * type.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS
{
	[Serializable]
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]  // Hide from Customer
	public class ActiveSet : BaseQueryStep
	{
		#region Member Variables
		[NonSerialized]
		internal UMTS UMTSRef;

		private UMTS.UMTS_TECHNOLOGIES_ENUM m_Technology;
		private int m_ActiveSet = 0;

		#endregion


		#region Public Properties

		public UMTS.UMTS_TECHNOLOGIES_ENUM Technology
		{
			get 
			{ 
				// Validation mode is checked before the cache is read, so a result from an earlier
				// Query is hidden.
				if(this.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return  UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;
				else
				{
				    return this.m_Technology; 
				}
			}
		}

		public int CurrentActiveSet
		{
			get
			{
				if(this.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
				{
					return 0 ;
				}
				else
				{
					return this.m_ActiveSet;
				}
			}
		}

        /// <summary>
        /// True until a Query completes, and again after one throws, because Query clears Synced
        /// first.
        /// </summary>
        public override bool Error
        {
            get
            {
                if (this.Synced)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
		#endregion

		#region Constructors
		public ActiveSet(UMTS instance)
		{
			this.UMTSRef = instance;
			this.InitializeVars();
		}

		/// <summary>
		/// Method to initialize the class parameters.
		/// </summary>
		protected override void InitializeVars()
		{
			this.Synced = false;
			// A zero timeout is the only value under which Query contacts the instrument.
			this.m_SyncTimeOut = 0;
			
			this.m_Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;
        }
		#endregion

		#region Query
		/// <summary>
		/// Method to query the technology and active set of the device on the instrument.
		/// </summary>
		public override DLSResultEnum Query()
		{
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;

			this.Synced = false;

			int AS = 0;
			UMTS.UMTS_TECHNOLOGIES_ENUM Tech = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;

			// With a nonzero m_SyncTimeOut nothing is queried and DLS_ERROR is returned, leaving
			// the cached values untouched.
			if (this.m_SyncTimeOut == 0)
			{
				try
				{
					UMTS.UMTS_RAN_STATE_ENUM UMTSRANState = this.UMTSRef.GetUMTSRANState();

					if (UMTSRANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED || 
						UMTSRANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_GERAN_ENABLED)
					{
                        this.UMTSRef.GSM.ActiveSet.Query();
						AS = this.UMTSRef.GSM.ActiveSet.CurrentActiveSet;
						if (AS > 0)
						{
							Tech = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_GSM;
						}
					}

					// Example: with state UTRAN_GERAN_ENABLED, GSM reports 0 and WCDMA reports 3,
					// giving WCDMA with an active set of 3. If GSM reports 2, WCDMA is never
					// asked.
					if (Tech == UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE)
					{
						if (UMTSRANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED || 
							UMTSRANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_GERAN_ENABLED)
						{
							this.UMTSRef.WCDMA.ActiveSet.Query();
							AS = this.UMTSRef.WCDMA.ActiveSet.CurrentActiveSet;
							if (AS > 0) Tech = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_WCDMA;
						}
					}

					this.Synced = true;

					this.m_Technology = Tech;
					this.m_ActiveSet = AS;

                    Result = DLSResultEnum.DLS_SUCCESS;
				}
				catch(Exception e)
				{
					// Any failure, including one from the nested GSM or WCDMA queries, is rethrown
					// as a DLSError carrying the caught exception.
					throw(new DLSError(@"Error occurred during UMTS Active Set Query", e));
				}
			}
            return Result;
		}
		#endregion
	}

	/// <summary>
	/// Client level object for viewing the active set
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	public class GetActiveSet : ActiveSet
	{
		// Constructor
		public GetActiveSet(UMTS instance) : base(instance) { UMTSRef = instance; }
	}

}
