using System;
using System.Collections;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;



namespace DevelopmentLibraryServices.Platforms
{
	/// <summary>
	/// This class represents a Miroria 8100B test platform.  The platform consist of the 
	/// following major sub-system.
	/// 1. RF Interconnect
	/// 2. Calibration Set
	/// 3. Network Emulators
	/// 4. SmartCell Modules and SmartCell Manager
	/// 
	/// The RF Interconnect sub-system supports multiple paths between the UE and the network.
	/// it also houses various signal routing and GSM specific modules for 8100B.  The signal 
	/// path between the UE and the network emulators can be configured by choosing the 
	/// appropriate <see cref="NetworkConfiguration"/> on the BPlatform object. By default,
	/// the BPlatform object is configured for a LTE network.  
	///  
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)

	]
	public partial class C8100_BSeries: BasePlatform
	{
		#region Private Data Members

		/// <summary>
		/// const used to denote 0 number of instances allowed while creating configuration 
		/// instances 
		/// </summary>
		private const int NONE_ALLOWED = 0;

		/// <summary>
		/// constant specifing only one instance is allowed of a particular kind.  This value 
		/// is used to specify variable value "INSTRUMENT_UTRAN_NETWORK_EMULATOR". if more than 
		/// one instance is given with the configuration value "INSTRUMENT_UTRAN_NETWORK_EMULATOR"
		/// the serialization algorithm fails
		/// </summary>
		private const int ONLY_ONE_OF = 1;

		/// <summary>
		/// constant specifying the max limit of instances.  If more than 6 instances are given 
		/// for an instrument kind the serialization algorithm fails
		/// </summary>
		private const int AT_MOST_SIX = 6;

		/// <summary>
		/// constant specifying the max limit of instances.  This value is used to specify variable 
		/// value "INSTRUMENT_GSM_NETWORK_EMULATOR".  if more than 4 instances are given with the 
		/// configuration value for key "INSTRUMENT_GSM_NETWORK_EMULATOR". the serialization 
		/// algorithm fails
		/// </summary>
		private const int AT_MOST_FOUR = 4;
	
		/// <summary>
		/// Layer 2 mode enum value.
		/// </summary>
		private TCUModeEnum m_TCUMode;

		/// <summary>
		/// Layer 2 RF path enum value.
		/// </summary>
		private TCUPathConfigEnum m_TCUPath;

		/// <summary>
		/// RF Interconnect sub sytem of the platform 
		/// </summary>
		private RF_Interconnect_Panel_ModeEnum m_RF_Interconnect_Panel_Path_1st;
		
		/// <summary>
		/// RF Interconnect sub sytem of the platform 
		/// </summary>
		private RF_Interconnect_Panel_ModeEnum m_RF_Interconnect_Panel_Path_2nd;

		/// <summary>
		/// Changed only through CDMADiversityEnabled, which also pushes the value to the SR8078
		/// TCU.
		/// </summary>
		private bool m_CDMADiversityEnabled;
		/// <summary>
		/// A string property object holding the local system path to the Route-Utran calibration
		/// files necessary to run this platform.  If this path is not supplied to the platform object
		/// then the calibration factors (platform specific) are loaded from the inbuilt values 
		/// of the platform object. User can change the calibration set file by explicitly mentioning
		/// a different path here. This change is picked up when the platform object is start 
		/// (invoking BPlatform.Start method).
		/// </summary>
		private string m_CalibrationFilePath;

		/// <summary>
		/// Dirty flag indicating change in calibration file path.  This flag is used by DLS method 
		/// while starting a platform object to invoke the corresponding calibration file save action 
		/// on the underlying instrument.
		/// </summary>
		private bool m_CalibrationFilePath_IsDirty;

		/// <summary>
		/// Private data member to set the UE Insertion Loss
		/// </summary>
		private double m_UEMainInsertionLoss;

		/// <summary>
		/// Private data member to set the UE Diversity Insertion Loss
		/// </summary>
		private double m_UEDiversityInsertionLoss;

		/// <summary>
		/// Private data member to set the UE Uplink Insertion Loss
		/// </summary>
		private double m_UEUplinkInsertionLoss;

		/// <summary>
		/// Private data member to indicate that the protocol tester is avialable
		/// </summary>
		private bool m_IsProtocolTesterAvailable;

		/// <summary>
		/// Set GNSS mode type
		/// </summary>
		private GNSSModeTypeEnum m_GNSSModeType;

		/// <summary>
		/// reference to DLSMain object which encapsulates all instrument API commands.
		/// </summary>
		[NonSerialized]
		private DLSMain m_DLSRef;
		#endregion

        
		#region Private Static Members
		/// <summary>
		/// Array of instrumentConfiguration instances holding configuration information about the
		/// platform.  This array is initialized at class load time.  This array is used to check 
		/// the validity of new platform object.   
		/// </summary>
		internal static CAvailableInstruments m_AvailableInstrumentsPresent;

		/// <summary>
		/// Array of instrmentConfiguration objects representing various prior defined valid 
		/// instrument sets build into BSeries platform.  This array is created at the startup.
		/// </summary>
		private static InstrumentConfiguration[] ValidInstrumentConfigurations;

		#endregion

		/// <summary>
		/// Read/write property holding the platform configuration type.
		/// </summary>
		public PlatformConfigurationTypeEnum PlatformConfiguration
		{
			get
			{
				return m_PlatformConfiguration;
			}
			set
			{
				m_PlatformConfiguration = value;
			}
		}

		public ProtocolTesterDuplexSchemeEnum ProtocolTesterDuplexScheme
		{
			get
			{
				return m_eProtocolTesterDuplexScheme;
			}
			set
			{
                m_eProtocolTesterDuplexScheme = value;
			}
		}

		public CarrierAggregationModeEnum CAMode
		{
			get
			{
				return m_CAMode;
			}
			set
			{
				m_CAMode = value;
			}
		}

		/// <summary>
		/// Property to set the member variable
		/// </summary>
		public bool IsProtocolTesterAvailable
		{
			get
			{
				return m_IsProtocolTesterAvailable;
			}
			set
			{
				m_IsProtocolTesterAvailable = value;
			}
		}

		/// <summary>
		/// Property to allow an external client to and modifty the internal ProtocolTester
		/// object.
		/// </summary>
		public CProtocolTester PTObject
		{
			get
			{
				return m_PTRef;
			}
			set
			{
				m_PTRef = value;
			}
		}

		/// <summary>
		/// This is a read only property.  The property is TRUE if NetworkConfiguration = 2eNB, 
		/// 2eNB_1BSC_1eAN, 2eNB_1UTRAN, 2eNB_1UTRAN_1GERAN or 2eNB_2UTRAN
		/// </summary>
		public bool IsE2010DualCellEnabled
		{
			get
			{
				// Listed in full because the enum's dual-eNB values share no flag that could be
				// tested instead.
				if ((NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB) ||
					(NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN) ||
					(NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN) ||
					(NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN) ||
					(NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN))
					return true;
				else
					return false;
			}
		}

		public bool Is3420DBBPresent
		{
			get
			{
				// All four instruments must be present together. Any one missing means the DBB
				// path file is not chosen.
				if (IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE] 
					&& IsInstrumentPresent[AvailableInstrumentEnum.SR8078] 
					&& IsInstrumentPresent[AvailableInstrumentEnum.SR3420]
					&& IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		///   Reference to the DLSMain object.
		/// </summary>
		internal DLSMain DLS
		{
			get{ return m_DLSRef; }
		}
		public Hashtable IgnoreCalFileValues
		{
			get
			{
				return m_htIgnoreCalFileValues;
			}
		}
        

		public bool IgnoreCalFile
		{
			get
			{
				return m_bIgnoreCalFile;
			}
		    set
		    {
		        m_bIgnoreCalFile = value;
		    }
		}

		public bool CDMADiversityEnabled
		{
			get
			{
				return m_CDMADiversityEnabled;
			}
			set
			{
				// Diversity can only be toggled when a TCU is present and it is on the LTE
				// combined path. In any other state the call throws before anything changes.
				if (m_TCUMode == TCUModeEnum.TCU_ABSENT)
					throw new DLSException("TCU not present");
				if (!(m_TCUPath == TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE))
					throw new DLSException("not set to LTE_COMBINED_MODE path");
				// The TCU is written only when the value actually changes, but the trace is logged
				// on every set.
				if (m_CDMADiversityEnabled != value)
				{
					m_CDMADiversityEnabled = value;
					// m_TCUMode is checked rather than whether the TCU object exists, so this cast
					// assumes the SR8078 object is created whenever a TCU is present.
					C80x8TCU aTCU = (C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU];
					aTCU.CDMADiversityModeEnable = value;
				}
				DLSMain.InstrumentAPITrace("CDMA Diversity Mode set to:", m_CDMADiversityEnabled);
			}
		}
		/// <summary>
		/// This property is used to change the UE Insertion Loss. This can be a write only property.
		/// User need not set this property in Tx Main setup. For Receive setup, the changes 
		/// in the UE insertion loss will be affected in the DL power (main and diversity).
		/// </summary>
		public double UEInsertionLoss
		{
			get
			{
				return this.m_UEMainInsertionLoss;
			}
			set
			{
				// Main and diversity are both set to the same value. Path loss is recomputed when
				// either of them differs from it, and repeating the same value skips the
				// recompute.
				if (this.m_UEMainInsertionLoss != value || this.m_UEDiversityInsertionLoss != value)
				{
					this.m_UEMainInsertionLoss = this.m_UEDiversityInsertionLoss = value;
					UpdatePathLoss();
				}
				DLSMain.InstrumentAPITrace("UE Insertion Loss (Main & Diversity) set to ", value);
			}
		}

		/// <summary>
		/// This property is used to change the Main UE Insertion Loss. This can be a write only property.
		/// User need not set this property in Tx Main setup. For Receive setup, the changes 
		/// in the UE insertion loss will be affected in the DL power.
		/// </summary>
		public double UEMainInsertionLoss
		{
			get
			{
				return this.m_UEMainInsertionLoss;
			}
			set
			{
				// Unlike UEInsertionLoss, this recomputes path loss on every set, even if the
				// value is unchanged.
				this.m_UEMainInsertionLoss = value;
				DLSMain.InstrumentAPITrace("UE Main Insertion Loss set to ", value);
				UpdatePathLoss();
			}
		}

		/// <summary>
		/// This property is used to change the Diversity UE Insertion Loss. This can be a write only property.
		/// User need not set this property in Tx Main setup. For Receive setup, the changes 
		/// in the UE insertion loss will be affected in the DL power.
		/// </summary>
		public double UEDiversityInsertionLoss
		{
			get
			{
				return this.m_UEDiversityInsertionLoss;
			}
			set
			{
				this.m_UEDiversityInsertionLoss = value;
				DLSMain.InstrumentAPITrace("UE Diversity Insertion Loss set to ", value);
				UpdatePathLoss();
			}
		}
		/// <summary>
		/// This property is used to change the UL Insertion Loss. This can be a write only property.
		/// User need not set this property in Tx setups. For UL setup, in the Static power UL RMC, 
		/// the changes in the UE insertion loss will be affected in the Launched RS power.
		/// </summary>
		public double UEUplinkInsertionLoss
		{
			get
			{
				return this.m_UEUplinkInsertionLoss;
			}
			set
			{
				// Uplink loss is not applied here. It only raises the dirty flag, so the value is
				// picked up later by whatever consumes m_UEUplinkInsertionLossIsDirty.
				this.m_UEUplinkInsertionLoss = value;
				this.m_UEUplinkInsertionLossIsDirty = true;
				DLSMain.InstrumentAPITrace("UE Uplink Insertion Loss set to ", value);
			}
		}

		/// <summary>
		/// This property is used to select the Cell Index for Main UE Insertion Loss. 
		/// This can be a write only property.
		/// </summary>
		public CellIdxforPathLoss CellIndexforPathLoss
		{
			get
			{
				return m_CellIdxforPathLoss;
			}
			set
			{
				m_CellIdxforPathLoss = value;
				DLSMain.InstrumentAPITrace("Set Cell index for UE insertion loss", value);
			}
		}

		/// <summary>
		/// Property set for MIMO Main UE path loss per cell
		/// </summary>
		public PlatformUEInsertionLoss[] UEMainInsertionLossSet
		{
			get
			{
				return this.m_UEMainInsertionLossSet;
			}
			set
			{
				// Replacing the whole per-cell array recomputes path loss. Changing an element
				// inside the returned array does not trigger a recompute.
				this.m_UEMainInsertionLossSet = value;
				UpdatePathLoss();
			}
		}
		
		/// <summary>
		/// Property set for MIMO Diversity UE path loss per cell
		/// </summary>
		public PlatformUEInsertionLoss[] UEDiversityInsertionLossSet
		{
			get
			{
				return this.m_UEDiversityInsertionLossSet;
			}
			set
			{
				this.m_UEDiversityInsertionLossSet = value;
				UpdatePathLoss();
			}
		}
       
		public CeAirAccess.CDMADuplexOptionsEnum CDMADuplexMode
		{
			get
			{
				// This always uses the E2010 slot without checking IsInstrumentPresent, so it
				// depends on that instrument object existing.
				return ((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).CDMADuplexMode;
			}
			set
			{
				((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).CDMADuplexMode = value;
				DLSMain.InstrumentAPITrace("Setting CDMA Duplex Options to ", value);
			}
		}

		public CeAirAccess.LTEDuplexOptionsEnum LTEDuplexMode
		{
			get
			{
				// The E2010 is preferred over the protocol tester here. NetworkConfiguration uses
				// the opposite order. The two enums are cast to each other, so their values must
				// stay aligned.
				if (IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])
				{
					return ((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).LTEDuplexMode;
				}
				else if(IsInstrumentPresent[AvailableInstrumentEnum.Protocol_Tester])
				{
					return (CeAirAccess.LTEDuplexOptionsEnum)((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).LTEDuplexMode;
				}
				else
				{
					throw new DLSException("No instrument is initialized.");
				}
			}
			// If neither instrument is present, the setter does nothing, while the getter throws.
			set
			{
				DLSMain.InstrumentAPITrace("Setting LTE Duplex Options to ", value);
				if (IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])
				{
					((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).LTEDuplexMode = value;
				}
				else if(IsInstrumentPresent[AvailableInstrumentEnum.Protocol_Tester])
				{
					((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).LTEDuplexMode = (CProtocolTester.LTEDuplexOptionsEnum)value;
				}
			}
		}

		/// <summary>
		/// A string property object holding the local system path to the Route-Utran calibration
		/// files necessary to run this platform.  If this path is not supplied to the platform object
		/// then the calibration factors (platform specific) are loaded from the inbuilt values 
		/// of the platform object. User can change the calibration set file by explicitly mentioning
		/// a different path here. This change is picked up when the platform object is start 
		/// (invoking BPlatform.Start method).
		/// </summary>
		public string CalibrationFilePath
		{
			get
			{
				return m_CalibrationFilePath;
			}
			set
			{
				// The path is marked dirty on every set, even if it is the same path or null. Per
				// the summary above, it takes effect when the platform is started.
				m_CalibrationFilePath = value;
				m_CalibrationFilePath_IsDirty = true;
				DLSMain.InstrumentAPITrace("Setting Calibration File Path", value);
			}
		}

		/// <summary>
		/// This read/write property shall decides whether the E2010 (BTS) should be act as time sync master or not.
		/// </summary>
		public bool IsTimeSyncRuleAsMaster
		{
			get
			{
				if (IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])
				{
					return ((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).IsTimeSyncRuleAsMaster;
				}
				else
				{
					throw new DLSException("No instrument is initialized.");
				}
			}
			// The setter silently ignores the value when no E2010 is present, while the getter
			// throws in that case.
			set
			{
				DLSMain.InstrumentAPITrace("Setting Status of IsTimeSyncRuleAsMaster ", value);
				if (IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])
				{
					((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).IsTimeSyncRuleAsMaster = value;
				}
			}
		}

		/// <summary>
		/// Property to set the GPIBAddress of the Protocol Tester.
		/// </summary>
		public string GPIBAddress
		{
			get
			{
				return m_GPIBAddr;
			}
			set
			{
				m_GPIBAddr = value;
				DLSMain.InstrumentAPITrace("Setting GPIB Address ", value);
			}
		}

		/// <summary>
		/// This is a read write property.  The property when set configures the Route/Utran 
		/// 8100B platform and switches the I/O at the RF Interconnect panel and at the TCU to 
		/// establish the specifed LTE path.
		/// </summary>
		public TCUPathConfigEnum TCUPath
		{
			get
			{
				return m_TCUPath;
			}
			set
			{
				try
				{
					// The new path is stored before the case checks, so a throw below still leaves
					// m_TCUPath changed.
					m_TCUPath = value;
					string szStdFile = null;
					DLSMain.SupportedInstruments eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

					switch (m_TCUPath)
					{
						case TCUPathConfigEnum.STANDALONE_MODE:
							// STANDALONE_MODE loads no path file, so szStdFile stays null and the
							// TCU is not touched.
							if (m_TCUMode != TCUModeEnum.TCU_ABSENT) throw new Exception("TCU cannot be set to Standalone Mode if a TCU is present");
							DLSMain.InstrumentAPITrace("Switching to LTE STANDALONE_MODE (assumes no TCU is present");
							break;
						case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to LTE_DEDICATED_MODE (with 5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SISO_WITH_5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to LTE_DEDICATED_MODE");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SISO.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to LTE_COMBINED_MODE (with 5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_COMBINED_WITH_5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to LTE_COMBINED_MODE");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_COMBINED.xml";
							}

							// This check runs after the 5500 or non-5500 choice and overrides it.
							// The DBB file is used whenever all four instruments in
							// Is3420DBBPresent are present.
							if (Is3420DBBPresent)
							{
								DLSMain.InstrumentAPITrace("Switching to LTE_COMBINED_MODE (with 5500) DBB Mode");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_COMBINED_WITH_5500_DBB.xml";
							}
							break;
						case TCUPathConfigEnum.SR8068_B500C_LTE_WITHOUT_FILTER:
							DLSMain.InstrumentAPITrace("Switching to SR8068_B500C_LTE_WITHOUT_FILTER");
							eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU;
							szStdFile = @"B-Series Platform Files\SR8068_B500C_LTE_WithoutFilter.xml";
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_1 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config1_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_1");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config1.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_2 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config2_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_2");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config2.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_3:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_3 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config3_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_3");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config3.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_4 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config4_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_4");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config4.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_5 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config5_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_5");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config5.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_6 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config6_w5500.xml";
								// With the 5500, SVDO configurations 6 and 7 also force the CDMA
								// duplex option to NON_DUPLEX. That goes through the E2010 network
								// emulator object, which is needed even though the path itself is
								// a TCU setting.
								this.CDMADuplexMode = CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX;
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_6");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config6.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_7 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;

								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config7_w5500.xml";
								this.CDMADuplexMode = CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX;
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_7");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config7.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
							if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_8 (WITH_5500)");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config8_w5500.xml";
							}
							else
							{
								DLSMain.InstrumentAPITrace("Switching to SR8078_SVDO_CONFIGURATION_8");
								eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
								szStdFile = @"B-Series Platform Files\SR8078_B200_LTE_SVDO_config8.xml";
							}
							break;
						case TCUPathConfigEnum.SR8078_CA_DT_CONFIG:
							DLSMain.InstrumentAPITrace("Switching to SR8078_CA_DT_CONFIG");
							eTCUInstrId = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
							szStdFile = @"B-Series Platform Files\SR8078_CA_DT_config.xml";
							break;

						default:
							throw new DLSException("Invalid TCU Path enum ", m_TCUPath);
					}

					// Only cases that chose a file reach the TCU. The file name is resolved
					// relative to the DLS default data path.
					if (szStdFile != null)
					{
						C80x8TCU aTCU = (C80x8TCU)m_Instruments[eTCUInstrId];
						if (aTCU != null)
							aTCU.TCUPathConfigurationFile = DLSMain.GetDefaultDLSDataPath() + szStdFile;
						else
						{
							// Strips the 11-character "INSTRUMENT_" prefix and turns underscores
							// into spaces for the message, so INSTRUMENT_SR8068_TCU reads as
							// "SR8068 TCU". This depends on every SupportedInstruments name
							// keeping that prefix.
							string instName = eTCUInstrId.ToString().Substring(11).Replace('_', ' ');
							throw new Exception("TCU object not created yet (Is " + instName + " enabled as instrument?)");
						}
					}
				}
				catch (Exception excp)
				{
					// Every failure, including a DLSException thrown above, reaches the caller
					// wrapped in a new DLSException.
					throw new DLSException(excp);
				}
			}
		}

		/// <summary>
		/// Set IP Address of the 80x8 TCU
		/// </summary>
		public string TCUIPAddress
		{
			set
			{
				try
				{
					// A null address is ignored without error. The SR8078 TCU is preferred when
					// both TCU objects exist.
					if (value != null)
					{
						DLSMain.InstrumentAPITrace("Setting Platform 80x8 TCU IP Address to ", value);
						if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
						{
							((C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).IPAddress = value;
						}
						else if(m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU] != null)
						{
							((C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU]).IPAddress = value;
						}
						else
							throw new Exception("TCU object not created yet (Is TCU enabled as instrument?)");
					}
				}
				catch (Exception excp)
				{
					throw new DLSException(excp);
				}
			}
		}

		/// <summary>
		/// This is a read/write property.  The property when set configures the Route/Utran 
		/// platform. After the protocol driver is restarted, bearers are dynamically bound
		/// to handsets that attach.
		/// </summary>
		override public NetworkConfigurationEnum NetworkConfiguration
		{
			get
			{
				return m_NetworkConfig;
			}
			set
			{
				DLSMain.InstrumentAPITrace("Setting Network Configuration to ", value);

				// Check that instruments are available for the new network configuration.
				// Do this check unless the control mode is set to VALIDATION.
				if (m_DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE &&
					!m_AvailableInstrumentsPresent.ValidateInstruments(value))	
					throw new DLSException("Selected Network Configuration Mode not supported with available instruments. Please verify your selection.");

                // Re-selecting the current configuration switches no hardware. It only refreshes
                // m_TechnologyMode from the instrument, preferring the protocol tester over the
                // E2010. The instrument check above has still run at this point.
                if (m_NetworkConfig == value)
				{
					if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.Protocol_Tester])
						m_TechnologyMode = (int)((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).GetTechnologyModeMaskFromSelectedMode();
					else if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_NE])
						m_TechnologyMode = (int)((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).GetTechnologyModeMaskFromSelectedMode();
					DLSMain.InstrumentAPITrace("Warning: Network Configuration already set to ", value);
				}
                else
				{
					// The new value is stored before any instrument is configured, so an exception
					// in the switch below leaves m_NetworkConfig set to the new value.
					m_NetworkConfig = value;
					DLSMain.InstrumentAPITrace("Configuring Network Configuration to ", m_NetworkConfig);
		
					switch (m_NetworkConfig)
					{
						// The UTRAN-only configurations are sent to the SR3420 emulator, not to
						// the protocol tester or E2010. Their technology mode is fixed here rather
						// than read back from an instrument.
						case NetworkConfigurationEnum.NetworkConfig_1UTRAN :
						case NetworkConfigurationEnum.NetworkConfig_2UTRAN :
							ConfigureSR5500(m_NetworkConfig);
							((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
							m_TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
							break;

						// Unlike the other UTRAN cases, this configuration does not call
						// ConfigureSR5500.
						case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM :
							((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
							m_TechnologyMode = (int)(PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM);
							break;

						// The protocol tester wins over the E2010 when both objects exist. If
						// neither exists, m_TechnologyMode keeps its previous value while
						// m_NetworkConfig has already changed.
						default:
							ConfigureSR5500(m_NetworkConfig);

							ConfigureVR5(m_NetworkConfig);

							if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER] != null)
							{
								((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).SetNetworkConfiguration(m_NetworkConfig);
								m_TechnologyMode = (int)((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).GetTechnologyModeMaskFromSelectedMode();
							}
							else if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] != null)
							{
								((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
								m_TechnologyMode = (int)((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).GetTechnologyModeMaskFromSelectedMode();
							}
						
							break;
					}
				}
			}
		}

		/// <summary>
		/// This is a read/write property holding the GNSS mode type of the platform.
		/// </summary>
		public GNSSModeTypeEnum GNSSModeType
		{
			get
			{
				return m_GNSSModeType;
			}
			set
			{
				DLSMain.InstrumentAPITrace("Setting GNSS Mode to ", value);
				m_GNSSModeType = value;
			}
		}

		/// <summary>
		/// This is a read only property.  The property is an array of boolean enums  that captures 
		/// the list of instruments present on the current configuration of the Route-Utran 8100B 
		/// platform.
		/// </summary>
		override public CAvailableInstrumentsBase IsInstrumentPresent
		{
			get
			{
				return m_AvailableInstrumentsPresent;
			}
		}
        
		/// <summary>
		/// This is a read only property.  The property is an array of boolean enums  that captures 
		/// the list of instruments present on the current configuration of the Route-Utran 8100B 
		/// platform.
		/// </summary>
		public CAvailableInstruments IsInstrumentPresentEx
		{
			get
			{
				return m_AvailableInstrumentsPresent;
			}
		}

		/// <summary>
		/// This is a read/write property.  The getter returns the current platform technology mode. 
		/// Platform technoloty mode is a value enumerated with the flag pattern.  Setting this 
		/// property WILL NOT ENABLE the corresponaing technoloy.  It just updates the 
		/// TechnoloyMode variable and internal mode enum variable.  To select a technology,
		/// use NetworkConfiguration property.
		/// </summary>
		override public int TechnologyMode
		{
			get
			{
				return m_TechnologyMode;
			}
			set
			{
				DLSMain.InstrumentAPITrace("Warning: Obsolete API (Technology Mode), Consider moving to AvailableInstruments[] bool-array to declare instruments as present and use NetworkConfiguration Property to specify starting mode.", value);
				// This counts the enum's values rather than reading its largest value, so adding a
				// value that is not the next single bit changes the upper limit.
				int iBitCount = Enum.GetValues(typeof(PlatformTechnologyModeEnum)).Length;

				// The accepted range is 1 to 2^n - 1, where n is the number of values in
				// PlatformTechnologyModeEnum. With 3 values, any mask from 1 to 7 passes and 0 or
				// 8 throws. This range check assumes each enum value is one bit starting at bit 0.
				if ((value >= 1) && 
					(value < (1 << (iBitCount))))
				{
					m_TechnologyMode = value;

					if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER] != null)
					{
						((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).TechnologyMode = m_TechnologyMode;
						// NetworkConfiguration is read back from the instrument after the mode is
						// pushed, so the two stay consistent without going through the
						// NetworkConfiguration setter. No switching or validation is done on this
						// path.
						m_NetworkConfig = (NetworkConfigurationEnum)((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).m_NetworkConfigMode;
					}
					else if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] != null)
					{
						((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).TechnologyMode = (CeAirAccess.TechnologyModeEnum)m_TechnologyMode;
						m_NetworkConfig = (NetworkConfigurationEnum)((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_NetworkConfigMode;
					}
				}
				else
					throw new DLSException("Invalid Technology Mode");
			}
		}
        
        
		/// <summary>
		/// Returns a short description of the platform object made of the DLS instance name
		/// and the platform instance name.
		/// </summary>
		/// <returns>The description string.</returns>
		public override string ToString()
		{
			// The result uses both the DLS instance name and the platform's own name, so m_DLSRef
			// must be set.
			return "["+m_DLSRef.InstanceName + ", " + InstanceName+"]";
		}
	}

}
