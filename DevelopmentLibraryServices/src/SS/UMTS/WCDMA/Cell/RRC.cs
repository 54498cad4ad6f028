using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices; // For ComVisible attribute.
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{	
	/// <summary>
	/// Summary description for RRC.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class RRC: BaseConfigurationStep
	{
		#region Private_Vars
		/// <summary>
		/// Excluded from serialization, so a deserialized RRC has no cell reference until something
		/// sets it again, and Commit would then fail on CellRef.
		/// </summary>
		[NonSerialized]
		internal Cell CellRef = null;
		/// <summary>
		/// Each public-facing field below is filled in the constructor with the same object as its
		/// Configure counterpart, so both properties reach one shared instance.
		/// </summary>
		private CustomizeRRCConnRequest m_CustRRCConnect = null;
		private SIB1 m_SIB1 = null;
		private SIB3 m_SIB3 = null;
		private SIB4 m_SIB4 = null;
		private SIB19 m_SIB19 = null;
		private PSRABParameters m_psRABParams = null;
		private NumPages m_numPages = null;
		private TestModeFRCConfiguration m_testModeFRCConfiguration = null;
		private TestModeRMCConfiguration m_testModeRMCConfiguration = null;
		private SRBParameters m_srbParameters = null;
		private SendPeerMessage m_SendPeerMessage = null;
		private ReconfigureDataRate m_ReconfigureDataRate = null;
		private ReselectionParameters m_ReselectionParameters = null;
		private	PagingDRXCycle m_PagingDRXCycle = null;
		private BarredState m_BarredState = null;
		private CSRABParameters m_csRABParams = null;
		// Configuration Objects
		private ConfigureRRCConnRequest m_CfgRRCConnect = null;
		private ConfigureSIB1 m_CfgSIB1 = null;
		private ConfigureSIB3 m_CfgSIB3 = null;
		private ConfigureSIB4 m_CfgSIB4 = null;
		private ConfigureSIB19 m_CfgSIB19 = null;
		private ConfigurePSRABParameters m_CfgpsRABParams = null;
		private ConfigureNumPages m_CfgnumPages = null;
		private ConfigureTestModeFRCConfiguration m_CfgtestModeFRCConfiguration = null;
		private ConfigureTestModeRMCConfiguration m_CfgtestModeRMCConfiguration = null;
		private ConfigureSRBParameters m_CfgsrbParameters = null;
		private InitiateSendPeerMessage m_CfgSendPeerMessage = null;
		private InitiateReconfigureDataRate m_CfgReconfigureDataRate = null;
		private ConfigureReselectionParameters m_CfgReselectionParameters = null;
		private ConfigurePagingDRXCycle m_CfgPagingDRXCycle = null;
		private ConfigureBarredState m_CfgBarredState = null;
		private ConfigureCSRABParameters m_CfgscsRABParams = null;
		private ConfigureRRCTimer m_ConfigureRRCTimer = null;
		private ConfigureSIBContents m_ConfigureSIBContents = null;
		private ConfigureAICHTestModeParams m_ConfigureAICHTestModeParams = null;
		private InitiateRRCConnectionRelease m_initRRCConnectionRelease = null;
		private GetEUTRACapabilityInformation m_GetEUTRACapabilityInformation = null;
		private	InitiateSetRRCState m_InitiateSetRRCState = null;
		private GetRRCState m_GetRRCState = null;
		#endregion
		#region Public_Properties
		/// <summary>
		/// Hidden from COM, the editor and both serializers; callers reach the same object through
		/// ConfigureRRCConnRequest, which is the visible name.
		/// </summary>
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public CustomizeRRCConnRequest CustomizeRRCConnRequest
		{
			get 
			{
				return m_CustRRCConnect;
			}
		}
		public ConfigureRRCConnRequest ConfigureRRCConnRequest
		{
			get 
			{
				return m_CfgRRCConnect;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SIB1 SIB1
		{
			get 
			{
				return m_SIB1;
			}
		}
		public ConfigureSIB1 ConfigureSIB1
		{
			get 
			{
				return m_CfgSIB1;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SIB3 SIB3
		{
			get 
			{
				return m_SIB3;
			}
		}
		public ConfigureSIB3 ConfigureSIB3
		{
			get 
			{
				return m_CfgSIB3;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SIB4 SIB4
		{
			get 
			{
				return m_SIB4;
			}
		}
		public ConfigureSIB4 ConfigureSIB4
		{
			get 
			{
				return m_CfgSIB4;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SIB19 SIB19
		{
			get 
			{
				return m_SIB19;
			}
		}
		public ConfigureSIB19 ConfigureSIB19
		{
			get 
			{
				return m_CfgSIB19;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public PSRABParameters PSRABParameters
		{
			get 
			{
				return m_psRABParams;
			}
		}
		public ConfigurePSRABParameters ConfigurePSRABParameters
		{
			get 
			{
				return m_CfgpsRABParams;
			}
		}
		public ConfigureNumPages ConfigureNumPages
		{
			get 
			{
				return m_CfgnumPages;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public TestModeFRCConfiguration TestModeFRCConfiguration
		{
			get 
			{
				return m_testModeFRCConfiguration;
			}
		}
		public ConfigureTestModeFRCConfiguration ConfigureTestModeFRCConfiguration
		{
			get 
			{
				return m_CfgtestModeFRCConfiguration;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public TestModeRMCConfiguration TestModeRMCConfiguration
		{
			get 
			{
				return m_testModeRMCConfiguration;
			}
		}
		public ConfigureTestModeRMCConfiguration ConfigureTestModeRMCConfiguration
		{
			get 
			{
				return m_CfgtestModeRMCConfiguration;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SendPeerMessage SendPeerMessage 
		{
			get 
			{
				return m_SendPeerMessage; 
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public NumPages NumPages
		{
			get 
			{
				return m_numPages;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public SRBParameters SRBParameters
		{
			get 
			{
				return m_srbParameters;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public ReselectionParameters ReselectionParameters
		{
			get 
			{
				return m_ReselectionParameters;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public PagingDRXCycle PagingDRXCycle
		{
			get 
			{
				return m_PagingDRXCycle;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public BarredState BarredState
		{
			get 
			{
				return m_BarredState;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public ReconfigureDataRate ReconfigureDataRate
		{
			get 
			{
				return m_ReconfigureDataRate;
			}
		}
		[ComVisible(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[IgnoreDataMember]
		[XmlIgnore]
		public CSRABParameters CSRABParameters
		{
			get 
			{
				return m_csRABParams;
			}
		}
		public ConfigureBarredState ConfigureBarredState
		{
			get 
			{
				return m_CfgBarredState;
			}
		}
		public ConfigureSIBContents ConfigureSIBContents
		{
			get 
			{
				return m_ConfigureSIBContents;
			}
		}

		public ConfigureAICHTestModeParams ConfigureAICHTestModeParams
		{
			get 
			{
				return m_ConfigureAICHTestModeParams;
			}
		}
		public GetEUTRACapabilityInformation GetEUTRACapabilityInformation
		{
			get 
			{
				return m_GetEUTRACapabilityInformation;
			}
		}

		public InitiateRRCConnectionRelease InitiateRRCConnectionRelease
		{
			get 
			{
				return m_initRRCConnectionRelease;
			}
		}

		public InitiateSetRRCState InitiateSetRRCState
		{
			get 
			{
				return m_InitiateSetRRCState;
			}
		}

		public ConfigureRRCTimer ConfigureRRCTimer
		{
			get 
			{
				return m_ConfigureRRCTimer;
			}
		}

		public ConfigureReselectionParameters ConfigureReselectionParameters
		{
			get 
			{
				return m_CfgReselectionParameters;
			}
		}

		public ConfigureCSRABParameters ConfigureCSRABParameters
		{
			get 
			{
				return m_CfgscsRABParams;
			}
		}

		public ConfigurePagingDRXCycle ConfigurePagingDRXCycle 
		{ 
			get 
			{ 
				return m_CfgPagingDRXCycle; 
			} 
		}
		
		public InitiateSendPeerMessage InitiateSendPeerMessage 
		{ 
			get 
			{ 
				return m_CfgSendPeerMessage; 
			} 
		}

		public ConfigureSRBParameters ConfigureSRBParameters
		{
			get 
			{
				return m_CfgsrbParameters;
			}
		}
		
		public InitiateReconfigureDataRate InitiateReconfigureDataRate
		{
			get 
			{ 
				return m_CfgReconfigureDataRate; 
			} 
		}

		public GetRRCState GetRRCState
		{
			get 
			{
				return m_GetRRCState;
			}
		}

		#endregion

		#region Public_Methods
		/// <summary>
		/// The cell passed in is handed to every child step, so all of them address the same cell
		/// on the instrument.
		/// </summary>
		public RRC(Cell instance)
		{
			CellRef = instance;

			//Config Objects
			m_CfgRRCConnect = new ConfigureRRCConnRequest(instance);
			m_CfgSIB1 = new ConfigureSIB1(instance);
			m_CfgSIB3 = new ConfigureSIB3(instance);
			m_CfgSIB4 = new ConfigureSIB4(instance);
			m_CfgSIB19 = new ConfigureSIB19(instance);
			m_CfgpsRABParams = new ConfigurePSRABParameters(instance);
			m_CfgnumPages = new ConfigureNumPages(instance);
			m_CfgtestModeFRCConfiguration = new ConfigureTestModeFRCConfiguration(instance);
			m_CfgtestModeRMCConfiguration = new ConfigureTestModeRMCConfiguration(instance);
			m_CfgsrbParameters = new ConfigureSRBParameters(instance);
			m_CfgSendPeerMessage = new InitiateSendPeerMessage(instance);
			m_CfgReconfigureDataRate = new InitiateReconfigureDataRate(instance);
			m_CfgReselectionParameters = new ConfigureReselectionParameters(instance);
			m_CfgPagingDRXCycle = new ConfigurePagingDRXCycle(instance);
			m_CfgBarredState = new ConfigureBarredState(instance);
			m_CfgscsRABParams = new ConfigureCSRABParameters(instance);
			m_ConfigureSIBContents = new ConfigureSIBContents(instance);
			m_ConfigureAICHTestModeParams = new ConfigureAICHTestModeParams(instance);
			m_ConfigureRRCTimer = new ConfigureRRCTimer(instance);
			m_initRRCConnectionRelease = new InitiateRRCConnectionRelease(instance);
			m_GetEUTRACapabilityInformation = new GetEUTRACapabilityInformation(instance);
			m_InitiateSetRRCState = new InitiateSetRRCState(instance);
			m_GetRRCState = new GetRRCState(instance);

			// PUBLIC OBJECTS
			m_CustRRCConnect = m_CfgRRCConnect;
			// These assignments alias rather than copy: a change made through SIB1 is the same
			// change seen through ConfigureSIB1, and Commit works through these aliases.
			m_SIB1 = m_CfgSIB1;
			m_SIB3 = m_CfgSIB3;
			m_SIB4 = m_CfgSIB4;
			m_SIB19 = m_CfgSIB19;
			m_psRABParams = m_CfgpsRABParams;
			m_numPages = m_CfgnumPages;
			m_testModeFRCConfiguration = m_CfgtestModeFRCConfiguration;
			m_testModeRMCConfiguration = m_CfgtestModeRMCConfiguration;
			m_srbParameters = m_CfgsrbParameters;
			m_SendPeerMessage = m_CfgSendPeerMessage;
			m_ReselectionParameters =  m_CfgReselectionParameters;
			m_PagingDRXCycle = m_CfgPagingDRXCycle;
			m_BarredState = m_CfgBarredState;
			m_ReconfigureDataRate = m_CfgReconfigureDataRate;
			m_csRABParams = m_CfgscsRABParams;

			// Initialize RRC Vars..
			Initializevars();

		}
		/// <summary>
		/// Sets every dirty flag so that the first Commit sends the full configuration.
		/// </summary>
		private void Initializevars()
		{
			SetDirtyBits(true);
		}
		/// <summary>
		/// This body is empty, so it does not touch the child steps' own dirty flags; each child
		/// marks itself dirty when it is constructed.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
		}

		/// <summary>
		/// Pushes each RRC sub-configuration to the instrument in a fixed order; an exception from
		/// any child stops the steps after it.
		/// </summary>
		public override DLSResultEnum Commit()
		{
			// The result is the first child's result, and becomes DLS_ERROR if any later child
			// returns DLS_ERROR.
			DLSResultEnum res = m_CustRRCConnect.Commit();

			res = MergeResult(res, m_SIB1.Commit());
			res = MergeResult(res, m_SIB3.Commit());
			res = MergeResult(res, m_SIB4.Commit());
			res = MergeResult(res, m_SIB19.Commit());
			res = MergeResult(res, m_psRABParams.Commit());
			res = MergeResult(res, m_numPages.Commit());
			// Only the test-mode bearer that matches the current RB mode is committed; with any
			// other mode neither FRC nor RMC settings are sent.
			if (CellRef.WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC)
				res = MergeResult(res, m_testModeFRCConfiguration.Commit());
			else if (CellRef.WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_RMC)
				res = MergeResult(res, m_testModeRMCConfiguration.Commit());
			res = MergeResult(res, m_srbParameters.Commit());
			res = MergeResult(res, m_ReselectionParameters.Commit());
			res = MergeResult(res, m_PagingDRXCycle.Commit());
			res = MergeResult(res, m_BarredState.Commit());
			res = MergeResult(res, m_csRABParams.Commit());
			// The objects that have no public alias field (SIB contents, AICH test mode, RRC
			// timer) are committed through their Configure fields directly.
			res = MergeResult(res, m_ConfigureSIBContents.Commit());
			res = MergeResult(res, m_ConfigureAICHTestModeParams.Commit());
			res = MergeResult(res, m_ConfigureRRCTimer.Commit());

			return res;
		}

		private static DLSResultEnum MergeResult(DLSResultEnum res, DLSResultEnum next)
		{
			return next == DLSResultEnum.DLS_ERROR ? next : res;
		}
		#endregion
	}
}
