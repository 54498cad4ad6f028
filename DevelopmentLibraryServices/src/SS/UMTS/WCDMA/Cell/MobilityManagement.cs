using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Diagnostics;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	/// <summary>
	/// Mobility Management class
	/// </summary>
	[Serializable]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.Browsable(false)]
	public class MobilityManagement : BaseConfigurationStep
	{
		/// <summary>
		/// Mobile Country Code
		/// </summary>
		public string MCC
		{
			get { return m_MCC; }
			set { 
				m_MCC = value;
				// MCC and MNC share one flag because the instrument takes them together in a
				// single SetPLMNParams call.
				m_PLMN_IsDirty = true;
			}
		}
		private string m_MCC;
	
		/// <summary>
		/// Mobile Network Code
		/// </summary>
		public string MNC
		{
			get { return m_MNC; }
			set { 
				m_MNC = value;
				m_PLMN_IsDirty = true;
			}
		}
		private string m_MNC;
		private bool m_PLMN_IsDirty;

		/// <summary>
		/// Decimal value for Location Area Code
		/// </summary>
		public int LAC
		{
			get { return m_LAC; }
			set { 
				m_LAC = value;
				m_LAC_IsDirty = true;
			}
		}
		private int m_LAC;
		private bool m_LAC_IsDirty;

		/// <summary>
		/// Decimal value for Route Area Code
		/// </summary>
		public int RAC
		{
			get { return m_RAC; }
			set { 
				m_RAC = value;
				m_RAC_IsDirty = true;
			}
		}
		private int m_RAC;
		private bool m_RAC_IsDirty;

		/// <summary>
		/// Location Update Timer
		/// </summary>
		public int LocationUpdateTimer { get { return CellRef.WCDMARef.CNMobilityMgrRef.LocationUpdateTimer; } set { CellRef.WCDMARef.CNMobilityMgrRef.LocationUpdateTimer = value; } }

		/// <summary>
		/// Routing Area Update Timer
		/// </summary>
		public int RoutingUpdateTimer { get { return CellRef.WCDMARef.CNMobilityMgrRef.RoutingUpdateTimer; } set { CellRef.WCDMARef.CNMobilityMgrRef.RoutingUpdateTimer = value; } }

        /// <summary>
        /// Field access to parent instance
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;

        #region "Constructors"

        /// <summary>
        /// Constructor for new instantiation
        /// </summary>
        /// <param name="instance"></param>
        public MobilityManagement(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        #endregion

        #region "Methods"

		protected override void InitializeVars()
		{
			m_MCC = "001";
			m_MNC = "01";
			// All flags start set, so the first Commit sends every default value to the
			// instrument.
			m_PLMN_IsDirty = true;
			// LAC and RAC both default to the cell's NodeB index, so each cell starts with its own
			// area codes, for example NodeB 2 gives LAC 2 and RAC 2.
			m_LAC = CellRef.GetAANodeBIndex();
			m_LAC_IsDirty = true;
			m_RAC = CellRef.GetAANodeBIndex();
			m_RAC_IsDirty = true;
			// These go through the properties, so CellRef must already be set before
			// InitializeVars runs.
			LocationUpdateTimer = 6; 
			RoutingUpdateTimer = 6;
		}

		/// <summary>
		/// Passing true forces a full resend on the next Commit, and passing false marks the
		/// instrument as already in step with these values.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_LAC_IsDirty = DirtyBitState;
			m_PLMN_IsDirty = DirtyBitState;
			m_RAC_IsDirty = DirtyBitState;
		}

		/// <summary>
		/// Commit all the specified cell parameters to the platform
		/// </summary>
		/// <returns>DLS Result as enumerated type</returns>
        public override DLSResultEnum Commit()
        {
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;
			try
			{
				// first get the instrument
				AAHSWrapper aaWrapper = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
				AirAccessHSRNCAPI myRNC = (AirAccessHSRNCAPI)aaWrapper.RNC;
				int nodeb = CellRef.GetAANodeBIndex();
				DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + nodeb);

				// Each value group is sent only when its dirty flag is set, and the flag is
				// cleared only after its own call returns. If a later call throws, the groups
				// already sent stay clean and the rest stay dirty for the next Commit.
				if (m_PLMN_IsDirty)
				{
					DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.CN.RNC[1].NodeB["+nodeb.ToString()+"].SetPLMNParams", m_MCC, m_MNC);
					((IAirAccessHSNodeBAPI)myRNC.NodeB[nodeb]).SetPLMNParams(m_MCC, m_MNC);
					m_PLMN_IsDirty = false;
				}

				if (m_LAC_IsDirty)
				{
					DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.CN.RNC[1].NodeB["+nodeb.ToString()+"].SetAreaCode", AAHS_AREA_CODE_ENUM.AAHS_LAC, m_LAC);
					((IAirAccessHSNodeBAPI)myRNC.NodeB[nodeb]).SetAreaCode(AAHS_AREA_CODE_ENUM.AAHS_LAC, m_LAC);
					m_LAC_IsDirty = false;
				}

				if (m_RAC_IsDirty)
				{
					DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.CN.RNC[1].NodeB["+nodeb.ToString()+"].SetAreaCode", AAHS_AREA_CODE_ENUM.AAHS_RAC, m_RAC);
					((IAirAccessHSNodeBAPI)myRNC.NodeB[nodeb]).SetAreaCode(AAHS_AREA_CODE_ENUM.AAHS_RAC, m_RAC);
					m_RAC_IsDirty = false;
				}

				// The timers have no dirty flags here; they are stored on the core network
				// mobility manager and sent by its own Commit on every call.
				CellRef.WCDMARef.CNMobilityMgrRef.Commit();

				result = DLSResultEnum.DLS_SUCCESS;
			}
			catch (Exception e)
			{
                // Any failure, including a bad instrument cast, becomes a DLSError, so a caller
                // never receives DLS_ERROR from this method.
                throw new DLSError("Error in configuring Mobility Management parameter", e);
			}

            return result;
        }

		/// <summary>
		/// Commit all the specified cell parameters to the platform
		/// </summary>
		/// <param name="MCC">Mobile Country Code</param>
		/// <param name="MNC">Mobile Network Code</param>
		/// <param name="LAC">Location Area Code</param>
		/// <param name="RAC">Routing Area Code</param>
		/// <param name="LocUpdateTimer">Location Update Timer</param>
		/// <param name="RoutingUpdateTimer">Routing Area Update Timer</param>
		/// <returns>DLS Result as enumerated type</returns>
		public DLSResultEnum Commit(string MCC, string MNC, int LAC, int RAC, int LocUpdateTimer, int RoutingUpdateTimer)
        {
			// The setters mark every group dirty even when a value is unchanged, so this overload
			// always resends everything.
			this.MCC = MCC;
			this.MNC = MNC;
			this.LAC = LAC;
			this.RAC = RAC;
			this.LocationUpdateTimer = LocUpdateTimer; 
			this.RoutingUpdateTimer = RoutingUpdateTimer;
            return Commit();
        }
        #endregion
    }

}
