/*
 * Manages the lifetime of the instruments on this platform. The constructor loads the calibration
 * tables and sets default TCU, network and loss settings. Connect starts a service on the
 * hypervisor over SSH, closes leftover applications and connects each registered instrument;
 * Disconnect takes them down and clears shared state. StartTransmission and StopTransmission
 * bracket call processing on enabled instruments, and StartTransmission re-sends cell, eNodeB and
 * sector settings chosen by the channel emulator RF mappings. All instruments live in
 * m_Instruments, and the LTE event result queue is started and stopped under
 * DLSMain.EventResultQ_Lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.NetworkInformation;
using Instruments = DevelopmentLibraryServices.Instruments;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.Platforms
{
	/// <summary>
	/// This file instantiates the object for 8000B-Series ChassisLevel platform
	/// </summary>
	/// 
	public partial class C8100_BSeries : BasePlatform
	{
		CellIdxforPathLoss		m_CellIdxforPathLoss = null;

		PlatformUEInsertionLoss[]	m_UEMainInsertionLossSet = null;
		PlatformUEInsertionLoss[]	m_UEDiversityInsertionLossSet = null;
		/// <summary>
		/// Holds the calibration and nominal tables. The constructor fills it, Connect reloads it
		/// when the path is dirty, and GetLossFromTable reads from it.
		/// </summary>
		CCalibration				m_CalStore = null;

		internal bool m_UEUplinkInsertionLossIsDirty = false;

		/// <summary>
		/// Processes to kill at connect time
		/// </summary>
		/// 
		private String[] m_strOldProcesses = {"eAirAccess","AirAccess", "AirAccessHS", "LogViewer"};
		/// <summary>
		/// Matched as a substring of the host executable's full path in KillAll, together with
		/// m_strHostProcessTestManager. Leftover applications are closed only when one of the two
		/// matches.
		/// </summary>
		private String m_strHostProcessEngineWrapper = "TestStandEngineWrapper.exe";
		private String m_strHostProcessTestManager = "Test Manager.exe";


		private Hashtable m_htIgnoreCalFileValues = new Hashtable();

		ProtocolTesterDuplexSchemeEnum m_eProtocolTesterDuplexScheme = ProtocolTesterDuplexSchemeEnum.FDD;
		CarrierAggregationModeEnum m_CAMode = CarrierAggregationModeEnum.NoCarrierAggregationMode;
		Instruments.CProtocolTester m_PTRef = null;

		//GPIB Option changes
		string m_GPIBAddr = string.Empty;

		//DLS Config changes
		PlatformConfigurationTypeEnum m_PlatformConfiguration = PlatformConfigurationTypeEnum.NULL;

		/// <summary>
		///  Advanced Change!!!! Ignores Calibration Values for the current session
		/// </summary>
		///

		bool m_bIgnoreCalFile = false;

		Instruments.GNSSInstrument GNSS = null;

		/// <summary>
		/// Platform Constructor
		/// </summary>
		public C8100_BSeries(DLSMain DLSRef)
			{
			// The DLSRef parameter is used directly up to the point where it is stored in m_DLSRef
			// near the end of the constructor.
			DLSLogging.FunctionTrace(DLSRef, DLSLogging.EOP, InstanceName);
			DLSMain.InstrumentAPITrace("UMTS_ONLY: Skip Instruments.CeAirAccess CAA instance definition");
            Instruments.CE2010ChannelEmulator CE2010 = new Instruments.CE2010ChannelEmulator(DLSRef);

				// STANDALONE_MODE = default.. not used (Override In DLS Config)
			DLSMain.InstrumentAPITrace("TCU Mode set to TCU_ABSENT, TCU Path set to STANDALONE_MODE");
			m_CalStore = new CCalibration();
			m_TCUMode = TCUModeEnum.TCU_ABSENT;
			m_TCUPath = TCUPathConfigEnum.STANDALONE_MODE;
			DLSMain.InstrumentAPITrace("8078 TCU CDMA Diversity Mode set to default : " , m_CDMADiversityEnabled);
			m_CDMADiversityEnabled = false;
			DLSMain.InstrumentAPITrace("Default UE Insertion Loss set to 0.0");
			this.UEInsertionLoss = 0.0;
			m_UEUplinkInsertionLoss = 0;
			m_CalibrationFilePath = 
				DLSMain.GetDefaultDLSDataPath() + @"B-Series Platform Files\8100-BSeries-Calibration.xml";				// Calibration File
			DLSMain.InstrumentAPITrace("Default Calibration Path set to " , m_CalibrationFilePath);
			string sCalibrationFileNominalPath = 
				DLSMain.GetDefaultDLSDataPath() + @"B-Series Platform Files\8100-BSeries-Calibration-Nominal.xml";				// Calibration Nominal File
			DLSMain.InstrumentAPITrace("Nominal Calibration Path set to ", sCalibrationFileNominalPath);
			// Both tables are loaded here, so GetLossFromTable works before any Connect. Clearing
			// the dirty flag afterwards stops the first Connect from loading the same file again.
			m_CalStore.LoadCalibrationFile(m_CalibrationFilePath);
			m_CalStore.LoadCalibrationNominalFile(sCalibrationFileNominalPath);
			m_CalibrationFilePath_IsDirty = false;
			m_NetworkConfig = NetworkConfigurationEnum.NetworkConfig_1eNB;
			DLSMain.InstrumentAPITrace("Default Network Configuration set to ", NetworkConfigurationEnum.NetworkConfig_1eNB);
			// The instrument table starts empty. Connect, Disconnect and the transmission methods
			// act only on instruments added to it after construction.
			m_Instruments = new Hashtable();
			DLSMain.InstrumentAPITrace("UMTS_ONLY: Not adding INSTRUMENT_E2010_NETWORK_EMULATOR by default");

			// Sized from the enum's value count, so every AvailableInstrumentEnum member has a
			// slot that IsInstrumentPresent can index.
			int nInstruments = Enum.GetValues(typeof(BasePlatform.AvailableInstrumentEnum)).Length;
			m_AvailableInstrumentsPresent = new CAvailableInstruments(nInstruments, this);
			DLSMain.InstrumentAPITrace("UMTS_ONLY: Not setting m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_NE] = true by default");
			m_DLSRef = DLSRef;
			m_TransmissionActive = false;

			m_IsProtocolTesterAvailable = false;   //default value
			}  //EOF Platform Constructor

		/// <summary>
		/// Platform Destructor
		/// </summary>
		~C8100_BSeries()
			{
			// Drops the references to the calibration store and the instrument table. Nothing is
			// disconnected here.
			m_CalStore = null;
			m_Instruments = null;
			}  //EOF Platform Destructor

		/// <summary>
		/// [Optional] Connect 80x8 TCU Instrument ONLY, other instruments, quit
		/// </summary>
		public void ConnectToTCU()
			{
			Instruments.IInstrument inst = null;
			// One time start up for TCU Only connect
			SendSshToHypervisor(HypervisorIPAddress,"root","<hypervisor-password>","/etc/init.d/dnsmasq start");
			// Starts the hypervisor service first, then connects the TCU only if it is registered.
			// With no TCU entry, only the SSH command runs.
			if(m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU))
				{
				inst = (Instruments.IInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU];
				inst.Connect();
				}
			}  //EOF ConnectToTCU
		/// <summary>
		/// [Optional] Disconnect 80x8 TCU Instrument ONLY, other instruments, quit
		/// </summary>
		public void DisconnectToTCU()
			{
			Instruments.IInstrument inst = null;
			// Unlike ConnectToTCU, this sends no SSH command. It does nothing when no TCU is
			// registered.
			if(m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU))
				{
				inst = (Instruments.IInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU];
				inst.Disconnect();
				}
			}  //EOF DisconnectToTCU

		/// <summary>
		/// Get Loss From CAL File
		/// </summary>
		public double GetLossFromTable(int CalStepID, int Frequency)
			{
			// Returns whatever table m_CalStore last loaded: the constructor's file, or the file
			// reloaded by Connect(string) after a path change.
			double powerLoss = m_CalStore.GetLossFromTable(CalStepID, Frequency);
			return powerLoss;
			}

		/// <summary>
		/// This Function kills all old application open in the PC
		/// </summary>
		private void KillAll(String[] sa)
			{

			String HostProcess;

			try
				{
				// Reading MainModule can throw. The outer catch then logs the error and kills
				// nothing, so a failure here never stops Connect.
				HostProcess = Process.GetCurrentProcess().MainModule.FileName;
				DLSLogging.Trace("KillAll HostProcess:" + HostProcess);

				//Check if Running under eGate (TestStandEngineWrapper) or TestManager (Test Manager.exe)
				if (HostProcess.Contains(this.m_strHostProcessEngineWrapper) || HostProcess.Contains(this.m_strHostProcessTestManager))
					{
					//Run under eGate or TestManager, kill the old processes in PC
					DLSLogging.Trace("KillAll: Running under TestManager");	
					// Each name is looked up separately, and a name can match several running
					// processes; every match is killed.
					foreach(String p in sa)
						{
						Process[] OldProcesses = Process.GetProcessesByName(p);

						foreach (Process old in OldProcesses)
							{
							try
								{
								DLSLogging.Trace("Killing Process:" + p);
								// A failed kill is logged and the loop moves on, so one process
								// that can't be ended does not leave the rest running.
								old.Kill();
								}
							catch (Exception)
								{
								DLSLogging.Trace("Error Kill Process List:" + p);
								}
							}
						}
					//Sleep for 2 seconds for all process to close
					System.Threading.Thread.Sleep(2000);
					}
				else
					{
					DLSLogging.Trace("KillAll: Not running under TestManager");	
					}
				}
			catch (Exception)
				{
				// Any failure to enumerate processes is swallowed, and Connect continues without
				// closing the old applications.
				DLSLogging.Trace("Error Getting Process List");
				}
			}



		/// <summary>
		/// Public parameterless entry point. It runs the same SSH start-up as ConnectToTCU, then
		/// the full connect with no TCF path, then the optional data client and script interface.
		/// </summary>
		public override void Connect()
			{
			// One time start up for TCU Only connect
			SendSshToHypervisor(HypervisorIPAddress,"root","<hypervisor-password>","/etc/init.d/dnsmasq start");

			System.Diagnostics.Trace.WriteLine(" Connecting to instrument");
			// With a null TCFPath, CeAirAccess instances take the plain Connect() branch in the
			// loop below.
			this.Connect(null);

			// The data client and the script interface are connected only when their customize
			// options are on and a handle exists. Disconnect checks only for the handle.
			if (m_DLSRef.UEUtils.CustomizeDataClient.Enabled)
			{
				if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)
					((Instruments.CDataClient)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).Connect();
			}
			if (m_DLSRef.UEUtils.CustomizeScriptInterface.ScriptOverride)
				{
				if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE] != null)
					{
					((Instruments.CUEScriptInterface)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE]).Connect();
					}
				}
			}

		/// <summary>
		/// Connect Instruments
		/// </summary>
		public void Connect(string TCFPath)
			{
			// Checked before anything else, so an unsupported instrument combination throws before
			// the calibration reload, the process kill or any instrument connection.
			if (!m_AvailableInstrumentsPresent.ValidateInstruments())			// Initial Fail-Fast
				throw new DLSException("Selected instrument configuration is not supported. Please verify your selection");

			Instruments.IInstrument inst = null;
			try
				{
				// A path set after construction takes effect here. The flag is cleared only after
				// a successful load, so a failed load is tried again on the next Connect.
				if (m_CalibrationFilePath_IsDirty)					// Reload Calibration Table
					{
					m_CalStore.LoadCalibrationFile(m_CalibrationFilePath);
					m_CalibrationFilePath_IsDirty = false;
					}

				// With NetworkConfig_None, no leftover applications are closed.
				if (this.NetworkConfiguration != NetworkConfigurationEnum.NetworkConfig_None)
					{
					System.Diagnostics.Trace.WriteLine("Killing old applications");
					KillAll(m_strOldProcesses);
					}
				
				// The VR5 channel emulator is connected ahead of every other instrument, and the
				// loop skips it. Hashtable order is not defined, so no other instrument gets a
				// fixed position in the sequence.
				if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR))
					{
					inst = (Instruments.IInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
					inst.Connect();
					}

				foreach (Object currentInstrument in m_Instruments.Values)
					{
					inst = (Instruments.IInstrument)currentInstrument;
					DLSMain.InstrumentAPITrace("B-Series platform Connecting to Instrument " + inst.ToString());
					System.Diagnostics.Trace.WriteLine("B-Series platform Connecting to Instrument " + inst.ToString());
					// A CeAirAccess instrument gets the TCF path only when one was given;
					// otherwise it falls through to the generic branches and its plain Connect().
					if (inst is Instruments.CeAirAccess && !string.IsNullOrEmpty(TCFPath))
						{
						System.Diagnostics.Trace.WriteLine("TCU Path" + TCFPath);
						((Instruments.CeAirAccess)inst).Connect(TCFPath);
						}
					else if (inst is Instruments.VR5ChannelEmulator)				// VR5 is connected before the loop
						continue;
					else if ((inst is Instruments.C80x8TCU) 
								&& 
							 (m_DLSRef.m_InitialPlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED)
							)
						{
						System.Diagnostics.Trace.WriteLine("####B-Series : TCU not connected");				// Skip TCU Connection
						}
					else
						inst.Connect();

					}
				// Reset so that a later exception is not linked to the last instrument connected.
				inst = null;

				// When the TCU is present and any of channels 2 to 5 is mapped to SR3452 unit 2
				// RF1, EVDO-with-fader mode is toggled on the TCU. This runs only after every
				// instrument is connected.
				if (IsInstrumentPresent[AvailableInstrumentEnum.SR8078] == true)
					{
					if (m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1 ||
						m_DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1 ||
						m_DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1 ||
						m_DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
						((Instruments.C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).ToggleEVDOWithFaderMode(); 
					}

				}
			catch(Exception ex)
				{
				// The checklist is written to the instrument log before the original exception is
				// wrapped and thrown again. A connect error therefore always reaches the caller as
				// a DLSException.
				DLSLogging.InstrumentTrace("There was an error connecting to the platform. Please check the following:");
				DLSLogging.InstrumentTrace("1. Your platform file matches the instruments you have ready to use.");
				DLSLogging.InstrumentTrace("2. Your platform file contains a valid Network Configuration Topology");
				DLSLogging.InstrumentTrace("3. All of the selected instruments are powered on and ping-able from this Controller PC");
				DLSLogging.InstrumentTrace("4. When all of hte selected Instruments are brought up + connected to (manually) through their UI, they come up okay.");
				DLSLogging.InstrumentTrace("5. Firmware + Software has been upgraded consistently for all instruments from a staged area / DVD.");
				throw new DLSException("8100-B Series Platform Connect Error: " + ex.Message, ex);
				}
			}


		/// <summary>
		/// Disconnect Instruments
		/// </summary>
		public override void Disconnect()
			{
			Instruments.IInstrument inst = null;
			try
				{
				// Assembly versions are written to the log before any instrument is disconnected.
				DLSLogging.OutputAssemblyVersions();
				foreach (Object currentInstrument in m_Instruments.Values)
					{
					inst = (Instruments.IInstrument)currentInstrument;
					// Disabled instruments are skipped here, matching how the transmission methods
					// only act on enabled ones.
					if(inst.Enabled)
						{
						inst.Disconnect();
						}
					}
				// Cleared so the DLSException below carries an instrument only when the failure
				// happened inside the loop.
				inst = null;
				m_TransmissionActive = false;
				

				// Disconnected whenever a handle exists, whether or not the customize options that
				// gate them in Connect are set.
				if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)
					((Instruments.CDataClient)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).Disconnect();
				if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE] != null)
					{
					((Instruments.CUEScriptInterface)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE]).Disconnect();
					}

				// Stops event logging only if StartTransmission started it. The flag is cleared
				// under the same lock that StartTransmission and StopTransmission use.
				if (m_DLSRef.IsEventResultQStart)
					{
					lock (DLSMain.EventResultQ_Lock)
						{
						m_DLSRef.LTEEventResultQueue.StopLogging();
						m_DLSRef.IsEventResultQStart = false;
						}
					}
				// Runs last, after every instrument and logging shutdown has been attempted.
				m_DLSRef.ClearAssemblyResolveHandlers();
				}
			catch(Exception ex)
				{
				throw new DLSException("8100-B Series Platform Disconnect Error: " + ex.Message, ex, inst);
				}
			}

		/// <summary>
		/// If an LTE eNodeB exists, and we want to disable NAS parsing for increased stability
		/// </summary>
		///
		public override void ParseLTEOTANASMessages()
			{
			// Acts only when an E2010 network emulator is registered. It then sets NasEnable to
			// false on that instrument's LTE message utilities.
			if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR))
				{
				DLSMain.InstrumentAPITrace("NAS Parsing disabled");
			((Instruments.CeAirAccess)m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_LTEOTAUtilities.LTEMessages.NasEnable = false;			
			}
			}
		
		/// <summary>
		/// Start Transmission
		/// </summary>
		public override void StartTransmission()
			{
			// The flag is reset and event logging is started under the shared lock before any
			// instrument is touched. This happens even when validation mode later returns early.
			m_DLSRef.IsEventResultQueueUsed = false;
			lock (DLSMain.EventResultQ_Lock)
				{
				m_DLSRef.LTEEventResultQueue.StartLogging();
				m_DLSRef.IsEventResultQStart = true;
				}
			// The combined setup needs all four instruments and at least one WCDMA cell. When it
			// holds, the network emulator switches to 3420 DBB mode and cells 0 and 2 get fixed RF
			// channels; in the lines below, inputs 0 and 1 of the 5500 are set to -10.
			if(this.IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE] && this.IsInstrumentPresent[AvailableInstrumentEnum.SR8078] &&
				this.IsInstrumentPresent[AvailableInstrumentEnum.SR3420] && this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] &&
				this.GetConfiguredWcdmaCellCount() > 0)			// Only 80x8 + 5500 + 3420 of combined platform
				{
				((Instruments.CeAirAccess)this.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).Enable3420DBBMode();
				// Each channel number is committed right after it is set, so the values logged
				// just below are the ones already applied.
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.RFChannelNumber = SS.UMTS.WCDMA.Cell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_3;
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.Commit();
				m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.RFChannel.RFChannelNumber = SS.UMTS.WCDMA.Cell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_4;
				m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.RFChannel.Commit();

				DLSLogging.Trace("m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.RFChannelNumber:" + m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.RFChannelNumber.ToString());
				DLSLogging.Trace("m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.RFChannel.RFChannelNumber:" + m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.RFChannel.RFChannelNumber.ToString());

				((Instruments.SR5500ChannelEmulator)this.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).SetChannelInputLevel(0, -10);
				((Instruments.SR5500ChannelEmulator)this.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).SetChannelInputLevel(1, -10);
				}
			else if(this.IsInstrumentPresent[AvailableInstrumentEnum.SR3420] && this.GetConfiguredWcdmaCellCount() > 0)
				{
				// The self-assignment passes the current DLUARFCN through the property setter
				// again, and Commit follows, without changing the value.
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.DLUARFCN = m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.DLUARFCN;
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.Commit();
				}
	
			// The PDNs are brought up here only when no LTE protocol tester is registered and at
			// least one eNodeB is configured.
			if (m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER] == null)
				{
				if (this.GetConfiguredENodeBCount() >= 1)      //Bug46076 - [8100B] LTE-RECFG-EIT_DW.TST fails due to data call through PDN not brought up
					{
					//Bring up the PDN   //Bug45285
					for (int pdnIndex = 0; pdnIndex < m_DLSRef.SS.CoreNetwork.PDNCount; pdnIndex++)
						{
						// Assigning each PDN back into its own slot and committing re-applies it
						// unchanged. The loop covers indices 0 to PDNCount-1, so a count of 0
						// commits nothing.
						m_DLSRef.SS.CoreNetwork.PDN[pdnIndex] = m_DLSRef.SS.CoreNetwork.PDN[pdnIndex];
						m_DLSRef.SS.CoreNetwork.PDN[pdnIndex].Commit();
						}
					}
				}



			// Bug #8752 - Set RRH custom power levels after PHY preamble is up, centralize
			// Note that this is ONLY valid for RRC_IDLE, since LTE does not specify dynamic power control in L2 messaging for RRC_CONNECTED_STATE (TS 36.213/331)
			if	(m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
				m_DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1
				)
				{
				// For eNodeB 0, the bandwidth is committed first, then the DL EARFCN, then the
				// RSTP power, then the bandwidth a second time. Each value is re-sent as it
				// already stands.
				DLSLogging.Trace("Applying default levels for 5500 #1 coupled with E2010 Cell #1 ( Note that LTE Power levels are for RRC_IDLE w/no data)");
				m_DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.Commit();
				m_DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.DLeARFCN = m_DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.DLeARFCN;
				m_DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.Commit();
				m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP = m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP;
				m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.Commit();
				m_DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth = m_DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth;
				m_DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.Commit();
				}
			if	(m_DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
				{
				DLSLogging.Trace("Applying default levels for 5500 #2 coupled with E2010 Cell #2 ( Note that LTE Power levels are for RRC_IDLE w/no data)");
				// Same re-send sequence as for eNodeB 0, applied to eNodeB 1 when channel 4 is
				// mapped to E2010 unit 1 cell 2.
				m_DLSRef.SS.LTE.eNodeB[1].PHY.Bandwidth.Commit();
				m_DLSRef.SS.LTE.eNodeB[1].PHY.RFChannel.DLeARFCN = m_DLSRef.SS.LTE.eNodeB[1].PHY.RFChannel.DLeARFCN;
				m_DLSRef.SS.LTE.eNodeB[1].PHY.RFChannel.Commit();
				m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.RSTP = m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.RSTP;
				m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.Commit();
				m_DLSRef.SS.LTE.eNodeB[1].PHY.Bandwidth.DownlinkBandWidth = m_DLSRef.SS.LTE.eNodeB[1].PHY.Bandwidth.DownlinkBandWidth;
				m_DLSRef.SS.LTE.eNodeB[1].PHY.Bandwidth.Commit();
				}

			// Call processing starts on each enabled instrument, with a one-second pause after
			// each one; three enabled instruments take about three seconds. In validation mode the
			// method returns at the first enabled instrument, before any call processing starts.
			foreach (Object currentInstrument in m_Instruments.Values)
				{
				DLSLogging.Trace("Start Transmission");
				if (((Instruments.IInstrument)currentInstrument).Enabled)
					{
					//IF Validation Mode Enabled, Skip Start Call Processing (Note that it is different than SS Validation)
					if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
						return;

					((Instruments.IInstrument)currentInstrument).StartCallProcessing();
					//This sleep is added to allow all status events to be queue at once.
					Thread.Sleep(1000);
					}
				}  //EOF foreach (Object currentInstrument in m_Instruments.Values)

				// Set only when the loop completes. A validation-mode return leaves it false and
				// skips every re-send below.
				m_TransmissionActive = true;


			// These RSTP values are re-committed after call processing has started, based on
			// channel mappings 8 and 10. The earlier re-sends used channels 2 and 4.
			if(m_DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
				{
				m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP = m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP;
				m_DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.Commit();
				}

			if(m_DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
				{
				m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.RSTP = m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.RSTP;
				m_DLSRef.SS.LTE.eNodeB[1].PHY.PowerLevel.Commit();
				}



			// WCDMA cell 0's power level is re-sent when a WCDMA cell is configured and channel 2,
			// 4 or 12 is mapped to SR3420 unit 1 RF1.
			if (this.GetConfiguredWcdmaCellCount() > 0 &&
				(m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1 ||
				m_DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1 ||
				m_DLSRef.SS.ChannelEmulator.Channel[12].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
				)
				{
				DLSLogging.Trace("Applying default levels (RF, Power Level) for 5500 #1 coupled with SR3420");
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.ConfigurePowerLevel.PowerLevel = m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.ConfigurePowerLevel.PowerLevel;
				m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.ConfigurePowerLevel.Commit();
				}


			if (this.GetConfiguredWcdmaCellCount() > 0 &&
				this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN ||
				this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
				{
				// Any one of channels 5, 3 or 14 mapped to SR3420 unit 1 RF2 causes WCDMA cell 2's
				// power level to be re-sent.
				if (m_DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2 || m_DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2 || m_DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2)
					{
					DLSLogging.Trace("Applying default levels (RF, Power Level) for 5500 #1 coupled with SR3420");
					m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.ConfigurePowerLevel.PowerLevel = m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.ConfigurePowerLevel.PowerLevel;
					m_DLSRef.SS.UMTS.WCDMA.Cell[2].PHY.ConfigurePowerLevel.Commit();
					}
				}
			// GSM cell 0's RF channel and then its power level are re-sent. This needs channel 3
			// or 14 on SR3420 unit 1 RF2 and a network configuration that includes a GERAN cell.
			if ((m_DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2 || m_DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2)&& 
			          ( this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN ||
                        this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN||
                        this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN))
                     {
					 DLSLogging.Trace("GSM Applying default levels (RF, Power Level) for 5500 #1 Channel 2 coupled with SR3420");
					 m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigureRFChannel.RFChannelNumber = m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigureRFChannel.RFChannelNumber;
					 m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigureRFChannel.Commit();
					 m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigurePowerLevel.PowerLevel = m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigurePowerLevel.PowerLevel;
					 m_DLSRef.SS.UMTS.GSM.Cell[0].PHY.ConfigurePowerLevel.Commit();
			         }

			// For the eHRPD configuration with channel 2 on SR3452 unit 2 RF1, DO sector 0's RF
			// parameters are always committed.
			if (m_NetworkConfig == NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN)
				{
				if (m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
					{
					DLSLogging.Trace("Applying default levels for 5500 coupled with SR3452/62 (eHRPD)");
					m_DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigureRFParameters.Commit();

					// The power level is re-sent only when the sector's RF is enabled; otherwise
					// the skip is logged and nothing more is sent.
					if (m_DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigureEnableSector.EnableRF)
					{
						m_DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.PowerLevel = m_DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.PowerLevel;
						m_DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.Commit();
					}
					else
					{
						DLSLogging.Trace("Skipping Autoset on call Processing as the DO Sector is not yet enabled");
					}

					}
				}

			}  //EOF StartTranasmission

		/// <summary>
		/// Stop Transmission
		/// </summary>
		public override void StopTransmission()
			{
			// Cleared before any instrument is stopped, so the platform reads as inactive even if
			// a StopCallProcessing call throws.
			DLSLogging.Trace("Stop Transmission");
			m_TransmissionActive = false;

			// In validation mode the first pass returns before any instrument is stopped, and
			// event logging is left running. With no instruments registered, the loop is skipped
			// and logging is still stopped.
			foreach (Object currentInstrument in m_Instruments.Values)
				{
				//IF Validation Mode Enabled, Skip Stop Call Processing (Note that it is different than SS Validation)
				if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return;

				if (((Instruments.IInstrument)currentInstrument).Enabled)
					{
					((Instruments.IInstrument)currentInstrument).StopCallProcessing();
					}
				}  //EOF foreach (Object currentInstrument in m_Instruments.Values)


			// The flag is read outside the lock, and then logging is stopped and the flag cleared
			// inside it, as in Disconnect.
			if (m_DLSRef.IsEventResultQStart)
				{
				lock (DLSMain.EventResultQ_Lock)
					{
					m_DLSRef.LTEEventResultQueue.StopLogging();
					m_DLSRef.IsEventResultQStart = false;
					}
				}
			}  //EOF StopTransmission
	}  //EOF 8100-B Series Platform Class
}  //EOF namespace DevelopmentLibraryServices.Platforms
