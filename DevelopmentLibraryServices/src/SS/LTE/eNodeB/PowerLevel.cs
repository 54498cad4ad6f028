using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.Instruments;
using System.Windows.Forms;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel;
using eAirAccess.API;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
/// <summary>
/// This category defines the power setting method used on E2010 to control power level on DL signal. 
/// </summary>
/// <remarks>
/// The power level on DL signal is changed by setting power of individual cells or setting RSTP (received signal transmitted power).
/// <para>
/// All cells have one physical controller, called eNodeB_Controller_I, where i is the number of the cell.
/// =>cell 1 is linked to eNodeB_Controller_1 etc... up to cell 4.
/// eNodeB_Controller_1 is itself attached to a sub-system called eNodeB_Controller_I_Power_Control responsible to handle cell power settings.
/// The Tx power level property (PowerLevel class) then handles all setting related to the eNodeB_Controller_I_Power_Control
/// physical controller connected to the eNodeB_Controller_I corresponding to the Id property.
/// </para>
/// <para>
/// Concerning the setting of the cell reference power, there are 2 methods currently implemented, we can distinguish :
///	- Power of individual cell controlled 
///		=> use of CellEleXX method, refer to LTE implementation
///	- RSTP defined at the eNodeB level (one for all cells)
///		=> use of RSTP parameters defined here 
/// Currently, no possibility to set individual RSTP for each cell. 
/// For information, RSTP is intended to be replaced by Total Power defined at a location that replace the antenna.
/// As RSTP is computed by the UE, if path loss are spread equally to the defined point and the Rx antenna port, no difference is expected.
/// </para>
/// </remarks>
[Serializable]
[EditorBrowsable(EditorBrowsableState.Never)]
[Browsable(false)]
public class PowerLevel : BaseConfigurationStep
{
    #region Private Members
    /// <summary>
    /// Converts Maximum RSTP on SR5500 where maximum RSTP depends on the bandwidth in use
    /// </summary>
    /// <remarks>
    /// in order of Index, Bandwidth settings:
    ///		Index - Bandwidth - MAX. RSTP during HO in dBm / 15 kHz
    ///		0		1.4MHz		-45
    ///		1		2.5/3.0MHz	-48
    ///		2		5.0MHz		-51
    ///		3		10.0MHz		-54
    ///		4		15.0MHz		-56
    ///		5		20.0MHz		-57
    /// </remarks>
    private readonly double[] RSTPTo5500MaxPowerLevels = new double[]{ -45,-48,-51,-54,-56,-57 };
    [NonSerialized()]
    internal PHY PHYRef = null;
    // Dirty Bits to determine if RSTP or the CellPowerEnables changed
    private bool m_RSTP_IsDirty = false;
    private bool m_RSTP_with_CE_SNRParameters_IsDirty = false;
    private bool m_FrameParameters_IsDirty = false;
    // Delay in milliseconds between power setting attempts
    private int m_iPowerSetRetryDelay = 100;
    // Number of power setting attempts
    private int m_iPowerSetRetryAttempts = 3;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor for the PowerLevel category. 
    /// </summary>
    public PowerLevel(PHY instance)
    {
        PHYRef = instance;
        InitializeVars();
    }

    #endregion

    #region DLS Core functions
    /// <summary>
    /// This method Initializes all application variables on this class. Should always only called from Constructor (New() function) 
    /// </summary>
    protected override void InitializeVars()
    {
        // init power level
        m_RSTP = -85;
        m_SubFrameNumber = 0;
        m_SystemFrameNumber = 0;
        // Only the RSTP flag follows the argument. The CE/SNR and frame flags are always reset to
        // false.
        SetDirtyBits(true);
    }

    /// <summary>
    /// This method sets all the dirty bits to true. Should always only called from InitializeVars() function
    /// </summary>
    /// <param name="DirtyBitState"></param>
    internal void SetDirtyBits(bool DirtyBitState)
    {        
        // Dirty indicator to verify if RSTP parameter need an update
        m_RSTP_IsDirty = DirtyBitState;
        // Dirty indicator to verify if Channel Emulating parameter of an update
        m_RSTP_with_CE_SNRParameters_IsDirty = false;
        // Dirty indicator to verify if Frame parameter of an update
        m_FrameParameters_IsDirty = false;
    }
    #endregion

    /// <summary>
    /// This method commits the parameters needed to set the RSTP or setting Cell Power Enable.  
    /// </summary>
    public override DLSResultEnum Commit()
    {
        DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
        eAirAccess.API.eAirAccessAPI eAAObj = null;

        // On the Q-series platform the dirty flags are ignored. Nothing is sent and DLS_ERROR is
        // returned unless the TCU instrument is present.
        if (PHYRef.eNodeBRef.LTERef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES )
        {
            double Value = m_RSTP;
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
            {
                DevelopmentLibraryServices.Platforms.C8100_QSeries tester = (DevelopmentLibraryServices.Platforms.C8100_QSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                // The looked-up loss is subtracted from the target, so the instrument is asked for
                // the power before the loss. The cell number is eNodeBIndex + 1.
                Value = m_RSTP - tester.LookupLTELoss(PHYRef.eNodeBRef.eNodeBIndex + 1, 751, false, Bandwidth.BandwidthEnum.Bandwidth_10_MHZ);

                string CommandStr = "Lte:cell" + (PHYRef.eNodeBRef.eNodeBIndex + 1).ToString() + ":SetRSTP:RSTP "+ Value;
                DLSMain.InstrumentAPITrace("PowerLevel - ActualPower:" + m_RSTP + " Power WithPathLoss:" + Value + " Command: "+CommandStr);
                DLSResult = ConvertToWTS(CommandStr);
            }
        
            return DLSResult;
        }
        else
        {
            DevelopmentLibraryServices.Platforms.C8100_BSeries tester = (DevelopmentLibraryServices.Platforms.C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;
            try {
                // A non-NULL platform configuration replaces the whole dirty-flag flow below.
                if (tester.PlatformConfiguration != DevelopmentLibraryServices.Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.NULL)
                {
                    CommitByConnectionMode();
                }
                else
                {
                    // Callback Load
                    if (!tester.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                        eAAObj = ((Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    // Send only if the dirty-bit is set/changed
                    if (m_RSTP_IsDirty)
                    {

                        /***** Setting Power levels ********/

                        // Checking if Channel Emulator is a part of the connectivity for SS to apply "Setting CE-Bound RSTP"
                        if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                        {
                            // setting CE-bound RSTP for Cell 1
                            int UnitNo;
                            // In a two-eNodeB network each eNodeB uses its own emulator unit.
                            // Otherwise the unit follows whether channel 2 or 3 is mapped to an
                            // E2010 RF1 port.
                            if (((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlatform)).NetworkConfiguration == DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB)
                            {
                                if (PHYRef.eNodeBRef.eNodeBIndex == 0) UnitNo = 0;
                                else UnitNo = 1;
                            }
                            else
                            {
                                if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                           PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                                    UnitNo = 0;
                                else
                                    UnitNo = 1;
                            }

                            // The CE/SNR flag is cleared only after an autoset run. It stays set
                            // while a protocol tester is present or in validation mode, so the
                            // autoset is attempted again on a later commit.
                            if (m_RSTP_with_CE_SNRParameters_IsDirty)
                            {
                                //Somewhere the Database is not get initialized, after the Recall from the database, this dirty bit state is reset which is needed to update the setup even if has no changes in the CNRatio and AWGN condition
                                //This is for the DT test case

                                if (!tester.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                                {
                                    if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                                    {
                                        SetCEBoundRSTP(UnitNo, true);
                                        m_RSTP_with_CE_SNRParameters_IsDirty = false;
                                    }
                                }
                            }
                            else
                            {
                                // Without pending SNR changes, the channel levels are computed by
                                // hand rather than by autoset.
                                SetCEBoundRSTP(UnitNo, false);
                            }

                        }
                        else
                        {
                            // Also set the power on the SFN and the Subframe number
                            if (m_FrameParameters_IsDirty)
                            {
                                // eAAObj is only assigned when no protocol tester is present, so
                                // this check keeps it from being dereferenced while null.
                                if (!tester.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                                {
                                    eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].ConfigureCellPowerOnSFN(m_RSTP, m_SystemFrameNumber, m_SubFrameNumber);
                                    string CLICmdString = "eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].ConfigureCellPowerOnSFN";
                                    DevelopmentLibraryServices.DLSLogging.InstrumentTrace(CLICmdString, m_RSTP, m_SystemFrameNumber, m_SubFrameNumber);
                                    m_FrameParameters_IsDirty = false;
                                }
                            }
                            else
                            {
                                RetryPowerSettings(PHYRef.eNodeBRef.eNodeBIndex, m_RSTP);
                            }
                        }
                        // The RSTP flag is cleared even when an inner branch sent nothing, for
                        // example when the frame flag is set and a protocol tester is present.
                        m_RSTP_IsDirty = false;
                    }
                }
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception x)
            {
                DLSMain.InstrumentAPITrace("Exception in eNodeB PowerLevel", x.Message);
                // Callers receive a plain Exception carrying only the message of the original.
                throw new Exception(x.Message);
            }
            return DLSResult;
        }
    }

    /// <summary>
    /// Commits only the RSTP property.  
    /// </summary>
    /// <param name="RSTP">Received Signal Transmitted Level</param>
    /// <remarks></remarks>
    public DLSResultEnum Commit(double RSTP)
    {
        // The property setter marks RSTP dirty, so the following Commit sends it even if the value
        // is unchanged.
        this.RSTP = RSTP;
        return Commit();
    }

    /// <summary>
    /// Command to Commit and apply configuration of the RSTP, Channel Noise configuration for the SNR test case and the AWGN setting.
    /// </summary>
    /// <param name="RSTP">RSTP value in dbm</param>
    /// <param name="CNRatio">Ratio of the transmitted power to the noise at the input of the eNB receiver </param>
    /// <param name="AWGNEnable">True - AWGN, False - Flat Fading</param>
    /// <returns>returns the result of the property as in WTS format (el400, el200 etc)</returns>
    /// <remarks></remarks>
    public DLSResultEnum Commit(double RSTP, double CNRatio, bool AWGNEnable)
    {
        // Setting CNRatio or AWGNEnable throws unless channel 2 maps to cell 1 RF1.
        this.RSTP = RSTP;
        this.CNRatio = CNRatio;
        this.AWGNEnable = AWGNEnable;

        return Commit();
    }


    /// <summary>
    /// Command to Commit and apply configuration of the RSTP, Channel Noise configuration for the SNR test case and the AWGN setting.
    /// </summary>
    /// <param name="RSTP">RSTP value in dbm</param>
    /// <param name="CNRatio">Ratio of the transmitted power to the noise at the input of the eNB receiver </param>
    /// <param name="AWGNEnable">True - AWGN, False - Flat Fading</param>
    /// <param name="SystemFrameNumber"> Frame to set desired RSTP </param>
    /// <param name="SubFrameNumber"> For TDD only, subframe to set desired power</param>
    /// <returns>returns the result of the property as in WTS format (el400, el200 etc)</returns>
    /// <remarks>This needs to be implemented into the expect scripts for TE1.0 and this overload should be called from there</remarks>
    public DLSResultEnum Commit(double RSTP, double CNRatio, bool AWGNEnable, short SystemFrameNumber, short SubFrameNumber)
    {
        this.RSTP = RSTP;
        this.CNRatio = CNRatio;
        this.AWGNEnable = AWGNEnable;
        // Setting either frame number sets the frame flag, so Commit schedules the power on that
        // frame instead of applying it at once.
        this.SystemFrameNumber = SystemFrameNumber;
        this.SubFrameNumber = SubFrameNumber;

        return Commit();
    }
    #region Private Functions
    /// <summary>
    /// This function calculates the DL bandwidth index to determine Max RSTP power level for the said DL power
    /// </summary>
    /// <returns></returns>    
    private int GetDLBandwidthIndex()
    {
        Bandwidth.BandwidthEnum carrierBW = PHYRef.Bandwidth.DownlinkBandWidth;
        int dlBWIndex = 0;

        // The index is the row of RSTPTo5500MaxPowerLevels. The 3 MHz setting shares row 1 with
        // the 2.5/3.0 MHz entry.
        switch (carrierBW)
        {

            case Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                dlBWIndex = 0;
                break;
            case Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                dlBWIndex = 1;
                break;
            case Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                dlBWIndex = 2;
                break;
            case Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                dlBWIndex = 3;
                break;
            case Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                dlBWIndex = 4;
                break;
            case Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                dlBWIndex = 5;
                break;
            default:
                throw new Exception("Could not retrieve Valid DL Bandwidth");
        }
        return dlBWIndex;
    }
    #endregion
    #region internal methods

    /// <summary>
    /// Function is called by the new property EnableMIMO which is a part of the SNR test case. 
    /// Description: Function sets the CE-bound RSTP SR5500 setting to transpond the power setting using SR5500.
    /// </summary>
    /// <param name="UnitNo"> A value to indicate which sub-SS instance (SR5500) will be used for Tx. 
    /// Note: Capable of handling based on the network configuration where this signal will be transmitted either on eNb0 or eNb1 for 
    /// DL transmission from BS to MS.</param>
    /// <param name="WithAutoset"> This command can be either done with autoset (no prior chanel noise configured) or without it (prior to this, 
    /// SR5500 cannot handle RSTP to AWGN signal power adjusment and for this reason the desired power channel output is calculated and the input level is set manually)
    /// <remarks> Indantfy code V24::1 </remarks>
    /// </param>
    internal void SetCEBoundRSTP(int UnitNo, bool WithAutoset)
    {

        DLSLogging.Trace("------------------------------------------------------------------------------------------");
        DLSLogging.Trace("------------------------------------------------------------------------------------------");
        DLSLogging.Trace("------------------------CE-bound Power Level Adjustments ----------------------------------");
        DLSLogging.Trace("------------------------------------------------------------------------------------------");
        DLSLogging.Trace("------------------------------------------------------------------------------------------");

        eAirAccess.API.eAirAccessAPI eAAObj = null;
        DevelopmentLibraryServices.Instruments.CeAirAccess eAA = null;
        // SS sub-SS (SR5500) Handle for the eAirAccess COM object
        DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator SR5500Obj = null;
        int cellIndex = 0;
        bool adjustForCell2 = false;

        bool blnRFInterconnectPresent = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel];

        // Any transmission mode other than SISO also drives the second channel.
        if (PHYRef.DownLinkTransmissionMode.DLTransmissionMode != DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_SISO)
        {
            adjustForCell2 = true;
        }

        if (PHYRef.eNodeBRef.eNodeBIndex == 0)
        {
            cellIndex = 0;
        }
        else
        {
            // If both mapping checks match, the second one wins and cellIndex stays 0.
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
            {
                cellIndex = 1;
            }
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
            {
                cellIndex = 0;
            }
        }

        // assign eAirAccessAPI
        if (!((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
        {
            eAAObj = ((Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            eAA = (Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
        }

        SR5500Obj = (Instruments.SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

        //Local Variables initialization
        double Chan1_InpPower = 0, Chan2_InpPower = 0, ChannelOutput1 = 0, ChannelOutput2 = 0;
        double TheoInpPower1 = 0, TheoInpPower2 = 0;

        try
        {

            Bandwidth.BandwidthEnum carrierBW = PHYRef.Bandwidth.DownlinkBandWidth;
            int dlBWIndex = GetDLBandwidthIndex();
            // Lookup according to the bandwidth and determined array index to get SR5500maxPowerLevel  
            double SR5500maxPowerLevel = RSTPTo5500MaxPowerLevels[dlBWIndex];

            DevelopmentLibraryServices.DLSLogging.Trace("LTE NE Source RSTP = ", SR5500maxPowerLevel, "Bandwidth = ",carrierBW);

            // The source RSTP for the current bandwidth is set on the LTE NE
            RetryPowerSettings(PHYRef.eNodeBRef.eNodeBIndex, SR5500maxPowerLevel);

            // Get the frequency of the Rf channel used. This will be used to calculate loss and tester input pathloss. // only one frequency for two cell
            double arfcn = PHYRef.RFChannel.DLFrequency;

            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)
            {
                double MaxVal = this.MaxRSTP;
                // A target above the computed limit is rejected before any VR5 port is changed.
                if (m_RSTP > MaxVal)
                    throw new DLSException("RSTP is over the maximum value.", m_RSTP, MaxVal);

                bool autoset = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).m_TransmissionActive;
                double Chan1_adjPower = 0, Chan2_adjPower = 0;
                VR5ChannelEmulator VR5Obj = (VR5ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                Double[] DLCableLoss = VR5Obj.DLCableLoss;
                // Get HW Unit number from SW Unit No.
                int HwUnitNo = 0;
                VR5ChannelEmulator.VR5ConnectionSetupEnum connectionSetup = VR5Obj.ConnectionSetup;
                bool AutoSettings = VR5Obj.AutoSet;

                if (PHYRef.eNodeBRef.eNodeBIndex == 0)
                {
                    //TC1
                    if (blnRFInterconnectPresent)
                        TheoInpPower1 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, true,true);
                    else
                        TheoInpPower1 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, true);
                    DLSLogging.Trace("VR5 InputPathLoss1 =  ", TheoInpPower1);

                    // Input ports are set manually unless both VR5 autoset and active transmission
                    // are true.
                    if (AutoSettings == false | autoset == false)
                    {
                        //139532: Changed the condition to AutoSet input of VR5
                        //SR5500+VR5 reference here is 40
                        //SR5070 + SR5500 reference here is 50
                        double CalcInpPower1 = SR5500SetInputPower(TheoInpPower1);
                        DLSLogging.Trace("VR5 CalcInpPower1 =", CalcInpPower1);
                        VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA1, CalcInpPower1, false, true);
                        //139533: Changed the C1
                        Chan1_adjPower = CalcInpPower1 + m_RSTP - SR5500maxPowerLevel;
                        DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan1_InpPower - (SourceRSTP - TargetRSTP) ", Chan1_adjPower, CalcInpPower1, m_RSTP, SR5500maxPowerLevel);
                    }
                    else
                    {
                        //This loop will take effect if VR5 is AutoEnabled
                        double MeasInputPower1 = 0;
                        VR5Obj.AutoSetVR5InputPort(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA1, ref MeasInputPower1, false, true);

                        Chan1_adjPower = MeasInputPower1 + m_RSTP - SR5500maxPowerLevel;

                        DLSLogging.Trace("Using Formula => Chan1_OutPower = MeasInputPower - (SourceRSTP - TargetRSTP) ", Chan1_adjPower, MeasInputPower1, m_RSTP, SR5500maxPowerLevel);
                    }

                    // DLCableLoss indexes 8 to 11 belong to ports B1 to B4 respectively.
                    double TheoVR5PortB1Pwr = Chan1_adjPower + DLCableLoss[8];
                    DLSLogging.Trace("Theoretical " + "VR5 Unit# " + HwUnitNo.ToString() + "PortB1_OutPower calculated as = ", TheoVR5PortB1Pwr,Chan1_adjPower,DLCableLoss[8]);

                    if (adjustForCell2)
                    {
                        //139532: Changed the condition to AutoSet input of VR5
                        if (blnRFInterconnectPresent)
                            TheoInpPower2 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, true,true);
                        else
                            TheoInpPower2 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, true);
                        DLSLogging.Trace("VR5 InputPathLoss2 =  ", TheoInpPower2);

                        if (AutoSettings == false | autoset == false)
                        {
                            double CalcInpPower2 = SR5500SetInputPower(TheoInpPower2);
                            DLSLogging.Trace("VR5 CalcInpPower2 =", CalcInpPower2);
                            VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA2, CalcInpPower2, false, false);
                            Chan2_adjPower = CalcInpPower2 + m_RSTP - SR5500maxPowerLevel;
                            DLSLogging.Trace("Using Formula => Chan2_OutPower = Chan2_InpPower - (SourceRSTP - TargetRSTP) ", Chan2_adjPower, CalcInpPower2, m_RSTP, SR5500maxPowerLevel);
                        }
                        else
                        {
                            //This loop will take effect if VR5 is AutoEnabled
                            double MeasInputPower2 = 0;
                            VR5Obj.AutoSetVR5InputPort(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA2, ref MeasInputPower2, false, false);

                            Chan2_adjPower = MeasInputPower2 + m_RSTP - SR5500maxPowerLevel;

                            DLSLogging.Trace("Using Formula => Chan2_OutPower = MeasInputPower - (SourceRSTP - TargetRSTP) ", Chan2_adjPower, MeasInputPower2, m_RSTP, SR5500maxPowerLevel);
                        }

                        double TheoVR5PortB2Pwr = Chan2_adjPower + DLCableLoss[9];
                        DLSLogging.Trace("Theoretical " + "VR5 Unit# " + HwUnitNo.ToString() + "PortB2_OutPower calculated as = ", TheoVR5PortB2Pwr, Chan2_adjPower,DLCableLoss[9]);
                        //MIMO adjustments for VR5
                        {
                            // There is a one-second pause before the MIMO boost and before the
                            // output ports are set.
                            System.Threading.Thread.Sleep(1000);

                            /**** Purpose: Apply MIMO Adjustments if there is a 2x2 MIMO is used *********/
                            if (HwUnitNo == 0 && connectionSetup.ToString().Contains("2X2"))
                            {
                                DoVR5MIMOOutputPowerAdjustment(8, ref TheoVR5PortB1Pwr, ref TheoVR5PortB2Pwr);
                            }
                        }
                        VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortB2, TheoVR5PortB2Pwr, false, false);
                    }
                    // Port B1 is set last and is the only call here that passes true as the fourth
                    // argument.
                    VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortB1, TheoVR5PortB1Pwr, true, false);

                }

                else if (PHYRef.eNodeBRef.eNodeBIndex == 1)
                {
                    //TC1
                    if (blnRFInterconnectPresent)
                        TheoInpPower1 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, false,true);
                    else
                        TheoInpPower1 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, false);
                    DLSLogging.Trace("VR5 InputPathLoss3 =  ", TheoInpPower1);

                    //139532: Changed the condition to AutoSet input of VR5
                    if (AutoSettings == false | autoset == false)
                    {
                        double CalcInpPower3 = SR5500SetInputPower(TheoInpPower1);
                        DLSLogging.Trace("VR5 CalcInpPower3 =", CalcInpPower3);
                        VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA3, CalcInpPower3, false, true);
                        //139533: Changed C1
                        Chan1_adjPower = CalcInpPower3 + m_RSTP - SR5500maxPowerLevel;
                        DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan3_InpPower - (SourceRSTP - TargetRSTP) ", Chan1_adjPower, CalcInpPower3, m_RSTP, SR5500maxPowerLevel);
                    }
                    else
                    {
                        //This loop will take effect if VR5 is AutoEnabled
                        double MeasInputPower3 = 0;
                        VR5Obj.AutoSetVR5InputPort(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA3, ref MeasInputPower3, false, true);                        

                        Chan1_adjPower = MeasInputPower3 + m_RSTP - SR5500maxPowerLevel;

                        DLSLogging.Trace("Using Formula => Chan3_OutPower = MeasInputPower - (SourceRSTP - TargetRSTP) ", Chan1_adjPower, MeasInputPower3, m_RSTP, SR5500maxPowerLevel);
                    }
                    // The second eNodeB uses ports A3/B3 and A4/B4, with cable loss indexes 10 and
                    // 11.
                    double TheoVR5PortB3Pwr = Chan1_adjPower + DLCableLoss[10];
                    DLSLogging.Trace("Theoretical " + "VR5 Unit# " + HwUnitNo.ToString() + "PortB3_OutPower calculated as = ", TheoVR5PortB3Pwr, Chan1_adjPower,DLCableLoss[10]);

                    if (adjustForCell2)
                    {
                        //139532: Changed the condition to AutoSet input of VR5
                        if (blnRFInterconnectPresent)
                            TheoInpPower2 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, false,true);
                        else
                            TheoInpPower2 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, false);
                        DLSLogging.Trace("VR5 InputPathLoss4 =  ", TheoInpPower2);

                        if (AutoSettings == false | autoset == false)
                        {
                            double CalcInpPower4 = SR5500SetInputPower(TheoInpPower2);
                            DLSLogging.Trace("VR5 CalcInpPower4 =", CalcInpPower4);
                            VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA4, CalcInpPower4, false, false);
                            Chan2_adjPower = CalcInpPower4 + m_RSTP - SR5500maxPowerLevel;
                            DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan4_InpPower - (SourceRSTP - TargetRSTP) ", Chan2_adjPower, CalcInpPower4, m_RSTP, SR5500maxPowerLevel);
                        }
                        else
                        {
                            //This loop will take effect if VR5 is AutoEnabled
                            double MeasInputPower4 = 0;
                            VR5Obj.AutoSetVR5InputPort(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortA4, ref MeasInputPower4, false, false);

                            Chan2_adjPower = MeasInputPower4 + m_RSTP - SR5500maxPowerLevel;

                            DLSLogging.Trace("Using Formula => Chan4_OutPower = MeasInputPower - (SourceRSTP - TargetRSTP) ", Chan2_adjPower, MeasInputPower4, m_RSTP, SR5500maxPowerLevel);
                        }

                        double TheoVR5PortB4Pwr = Chan2_adjPower + DLCableLoss[11];
                        DLSLogging.Trace("Theoretical " + "VR5 Unit# " + HwUnitNo.ToString() + "PortB4_OutPower calculated as = ", TheoVR5PortB4Pwr, Chan2_adjPower,DLCableLoss[11]);
                        {
                            System.Threading.Thread.Sleep(1000);
                            /****** Apply MIMO Adjustments ********/
                            if (HwUnitNo == 0 && connectionSetup.ToString().Contains("2X2"))
                            {
                                DoVR5MIMOOutputPowerAdjustment(10, ref TheoVR5PortB3Pwr, ref TheoVR5PortB4Pwr);
                            }
                        }
                        VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortB4, TheoVR5PortB4Pwr, false, false);
                    }
                    VR5Obj.SetVR5DLChannelPower(HwUnitNo, VR5ChannelEmulator.VR5PortEnum.PortB3, TheoVR5PortB3Pwr, true, false);
                }
            }
            else
            {
                if (!WithAutoset)
                {
                    if (cellIndex == 0)
                    {
                        TheoInpPower1 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, true);
                        DLSLogging.Trace("InputPathLoss1 = ", TheoInpPower1);

                        Chan1_InpPower = SR5500SetInputPower(TheoInpPower1);
                        DLSLogging.Trace("CalcInpPower1 =", Chan1_InpPower);
                        SR5500Obj.SetChannelInputLevel(UnitNo, 0, Chan1_InpPower);

                        //Code section to adjust Channel output power to the desired value
                        ChannelOutput1 = Chan1_InpPower + m_RSTP - SR5500maxPowerLevel;
                        DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan1_InpPower - (SourceRSTP - TargetRSTP) ", ChannelOutput1, Chan1_InpPower, m_RSTP, SR5500maxPowerLevel);
                        DLSLogging.Trace("Theoretical 5500 Unit# " + UnitNo.ToString() + " Channel Output (Channel 1) calculated as = ", ChannelOutput1);

                    }
                    // Channel 2 is set for cell index 1, or for cell 1 in any mode other than
                    // SISO.
                    if (cellIndex == 1 | adjustForCell2)
                    {
                        ChannelOutput2 = 0;
                        ChannelOutput2 = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, true);

                        DLSLogging.Trace("InputPathLoss2 = ", ChannelOutput2);

                        Chan2_InpPower = SR5500SetInputPower(ChannelOutput2);


                        DLSLogging.Trace("CalcInpPower2 =", Chan2_InpPower);
                        SR5500Obj.SetChannelInputLevel(UnitNo, 1, Chan2_InpPower);

                        //Code section to adjust Channel output power to the desired value
                        ChannelOutput2 = Chan2_InpPower + m_RSTP - SR5500maxPowerLevel;
                        DLSLogging.Trace("Using Formula => Chan2_OutPower = Chan2_InpPower - (SourceRSTP - TargetRSTP) ", ChannelOutput2, Chan2_InpPower, m_RSTP, SR5500maxPowerLevel);
                        DLSLogging.Trace("Theoretical 5500 Unit# " + UnitNo.ToString() + " Channel Output (Channel 2) calculated as = ", ChannelOutput2);

                    }
                    {
                        System.Threading.Thread.Sleep(1000);
                        /**** MIMO Adjustments *******/
                        if (UnitNo == 0 && PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration==DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                        {

                            // After the MIMO boost, each output is clamped to the channel power
                            // equivalent of MaxRSTP.
                            DoMIMOChannelPowerAdjustment(ref ChannelOutput1, ref ChannelOutput2);
                            DLSLogging.Trace("Max.0 RSTP ", MaxRSTP);
                            double MaxChanPower = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.EnablePlayState.ConvertRSTPtoChannelPower(MaxRSTP);
                            DLSLogging.Trace("Max. Channel power (converted from Max. RSTP) = ", MaxChanPower);
                            /****** Coerce the power to maximum possible value *****/
                            if (ChannelOutput1 > MaxChanPower)
                            {
                                DLSLogging.Trace("Coercing MIMO adj. Chan1_OutPower to max Channel Power as it exceeds it");
                                ChannelOutput1 = MaxChanPower;
                            }
                            if (ChannelOutput2 > MaxChanPower)
                            {
                                DLSLogging.Trace("Coercing MIMO adj. Chan2_OutPower to max Channel Power as it exceeds it");
                                ChannelOutput2 = MaxChanPower;
                            }
                            /****** End of Coerce Code ****/
                        }

                        if (UnitNo == 1 && PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].MIMOConfiguration==DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                        {

                            DoMIMOChannelPowerAdjustment(ref ChannelOutput1, ref ChannelOutput2);
                            DLSLogging.Trace("Max.1 RSTP ", MaxRSTP);
                            double MaxChanPower = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.EnablePlayState.ConvertRSTPtoChannelPower(MaxRSTP);
                            DLSLogging.Trace("Max. Channel power (converted from Max. RSTP) = ", MaxChanPower);
                            /******* Coerce the power values to maximum possible value **************/
                            if (ChannelOutput1 > MaxChanPower)
                            {
                                DLSLogging.Trace("Coercing MIMO adj. Chan1_OutPower to max Channel Power as it exceeds it");
                                ChannelOutput1 = MaxChanPower;
                            }
                            if (ChannelOutput2 > MaxChanPower)
                            {
                                DLSLogging.Trace("Coercing MIMO adj. Chan2_OutPower to max Channel Power as it exceeds it");
                                ChannelOutput2 = MaxChanPower;
                            }
                            /****** End of Coerce ***/
                        }

                        // Setting individual power levels on Channels with the respective calculated ouput of SR5500
                        if (cellIndex == 0)
                        {
                            // Only the channels that were computed above are written. An unwritten
                            // channel keeps its previous level.
                            SR5500Obj.SetChannelOutputLevel(UnitNo, 0, ChannelOutput1);
                        }
                        if (cellIndex == 1 | adjustForCell2)
                        {
                            SR5500Obj.SetChannelOutputLevel(UnitNo, 1, ChannelOutput2);
                        }
                    }
                }
                else
                {
                    // Interferers are committed before autoset so that the measured input includes
                    // the noise.
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.Commit();
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].Interferer.Commit();

                    System.Threading.Thread.Sleep(1000);

                    //Disable MIMO Crossovers for SR5500 Auto Setting
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                    {
                        // Crossovers are off during autoset and measurement, and turned back on
                        // before the MIMO boost.
                        SR5500Obj.EnableMIMOCrossovers(UnitNo, 0, false);
                        SR5500Obj.EnableMIMOCrossovers(UnitNo, 1, false);
                    }


                    SR5500Obj.AutoSetLevel(UnitNo, 0);
                    SR5500Obj.AutoSetLevel(UnitNo, 1);

                    System.Threading.Thread.Sleep(1000);

                    Chan1_InpPower = SR5500Obj.GetMeasChannelInputLevel(0);
                    Chan2_InpPower = SR5500Obj.GetMeasChannelInputLevel(1);
                    System.Threading.Thread.Sleep(1000);

                    DLSLogging.Trace("measured input powers for chan1, chan2 : ", Chan1_InpPower, Chan2_InpPower);
                    System.Threading.Thread.Sleep(1000);

                    //Part 2 Fixed calculation of output powers for cell 1 & 2
                    DLSLogging.Trace("Channel 1 O/P power calculation params (Chan1_Inp, eAASourceRSTP, TargetRSTP) ", Chan1_InpPower, SR5500maxPowerLevel, m_RSTP);
                    DLSLogging.Trace("Channel 2 O/P power calculation params (Chan2_Inp, eAASourceRSTP, TargetRSTP) ", Chan2_InpPower, SR5500maxPowerLevel, m_RSTP);

                    // Output = measured input - (source - target). Example: -12 - (-54 - (-80)) =
                    // -38.
                    ChannelOutput1 = Chan1_InpPower - (SR5500maxPowerLevel - m_RSTP);
                    ChannelOutput2 = Chan2_InpPower - (SR5500maxPowerLevel - m_RSTP);

                    DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan1_InpPower - (SourceRSTP - TargetRSTP) ");
                    DLSLogging.Trace("Theoretical Channel Output calculated as = ", ChannelOutput1);
                    DLSLogging.Trace("Theoretical Channel Output calculated as = ", ChannelOutput2);
                    //If auto set is selected , pathloss is calculated based on measured pathloss
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                    {
                        SR5500Obj.EnableMIMOCrossovers(0, true);
                        SR5500Obj.EnableMIMOCrossovers(1, true);
                        DoMIMOChannelPowerAdjustment(ref ChannelOutput1, ref ChannelOutput2);

                        // Max Value adjusted to capture channel power level
                        double MaxChanPower = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.EnablePlayState.ConvertRSTPtoChannelPower(MaxRSTP);
                        DLSLogging.Trace("Max. Channel power (converted from Max. RSTP) = ", MaxChanPower);
                        if (ChannelOutput1 > MaxChanPower)
                        {
                            DLSLogging.Trace("Coercing MIMO adj. Chan1_OutPower to max Channel Power as it exceeds it");
                            ChannelOutput1 = MaxChanPower;
                        }
                        if (ChannelOutput2 > MaxChanPower)
                        {
                            DLSLogging.Trace("Coercing MIMO adj. Chan2_OutPower to max Channel Power as it exceeds it");
                            ChannelOutput2 = MaxChanPower;
                        }
                    }

                    // Setting individual power levels on Channels with the respective calculated ouput of SR5500
                    SR5500Obj.SetChannelOutputLevel(0, ChannelOutput1);
                    SR5500Obj.SetChannelOutputLevel(1, ChannelOutput2);
                }
            }
        }
        catch (Exception x)
        {
            throw new DLSException(x);
        }            
    }


    /// <summary>
    /// This function performs MIMO power adjustment , each channel may have different ratio and adds to the output power accordingly.
    /// </summary>
    /// <param name="Chan1_OutPower"></param>
    /// <param name="Chan2_OutPower"></param>
    /// <remarks></remarks>
    private void DoMIMOChannelPowerAdjustment(ref double Chan1_OutPower, ref double Chan2_OutPower)
    {
        // Ratios come from channels 2 and 3 for every unit, including when this is called for unit
        // 1.
        double ch1_power_ratio = Math.Pow(10, PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOChannelPowerRatio / 10);
        double ch2_power_ratio = Math.Pow(10, PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].MIMOChannelPowerRatio / 10);

        DLSLogging.Trace("Actual Channel Power Ratio for Channel 1 = ", ch1_power_ratio);
        DLSLogging.Trace("Actual Channel Power Ratio for Channel 2 = ", ch2_power_ratio);

        double outputAdjust1 = 0;
        double outputAdjust2 = 0;
        if (ch1_power_ratio >= 1 && ch2_power_ratio >= 1)
        {
            // When both ratios are at least 1 (0 dB or more), each channel gains 10·log10(1 +
            // 1/other ratio). Example: both at 0 dB give ratio 1 and add 10·log10(2) = 3.01 dB to
            // each output.
            outputAdjust1 = 10 * Math.Log10(1 + 1 / ch2_power_ratio);
            Chan1_OutPower = Chan1_OutPower + outputAdjust1;
            outputAdjust2 = 10 * Math.Log10(1 + 1 / ch1_power_ratio);
            Chan2_OutPower = Chan2_OutPower + outputAdjust2;
        }
        else
        {
            // Otherwise each channel gains 10·log10(1 + its own ratio). Example: -3 dB gives ratio
            // 0.5 and adds 10·log10(1.5) = 1.76 dB.
            outputAdjust1 = 10 * Math.Log10((1 + ch1_power_ratio));
            Chan1_OutPower = Chan1_OutPower + outputAdjust1;
            outputAdjust2 = 10 * Math.Log10((1 + ch2_power_ratio));
            Chan2_OutPower = Chan2_OutPower + outputAdjust2;
        }


        DLSLogging.Trace("Due to MIMO, Channel 1 Output power adjusted by " + outputAdjust1 + " to ", Chan1_OutPower);
        DLSLogging.Trace("Due to MIMO, Channel 2 Output power adjusted by " + outputAdjust2 + " to ", Chan2_OutPower);
    }
    /// <summary>
    /// This function applies MIMO power level adjustment for the VR5 ouput ports
    /// </summary>
    /// <param name="ChanIndex">Ths channel index helps to get the channel Power ratio to perform the adjustments on the ouput ports</param>
    /// <param name="Chan1_OutPower">Input is passed by reference which is then returned adjusted for the power ratio</param>
    /// <param name="Chan2_OutPower">Input is passed by reference which is then returned adjusted for the power ratio</param>
    /// <remarks></remarks>
    private void DoVR5MIMOOutputPowerAdjustment(int ChanIndex, ref double Chan1_OutPower, ref double Chan2_OutPower)
    {
        // Channel ChanIndex and ChanIndex + 1 supply the pair. Callers pass 8 (ports B1/B2) or 10
        // (ports B3/B4).
        double ch1_power_ratio = Math.Pow(10, PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[ChanIndex].MIMOChannelPowerRatio / 10);
        double ch2_power_ratio = Math.Pow(10, PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[ChanIndex + 1].MIMOChannelPowerRatio / 10);

        DLSLogging.Trace("VR5 Actual Channel Power Ratio for Channel 1 = ", ch1_power_ratio);
        DLSLogging.Trace("VR5 Actual Channel Power Ratio for Channel 2 = ", ch2_power_ratio);

        double outputAdjust1 = 0;
        double outputAdjust2 = 0;
        if (ch1_power_ratio >= 1 && ch2_power_ratio >= 1)
        {
            // This uses the same rule as DoMIMOChannelPowerAdjustment. Example: two 0 dB ratios
            // add 3.01 dB to both ports.
            outputAdjust1 = 10 * Math.Log10(1 + 1 / ch2_power_ratio);
            Chan1_OutPower = Chan1_OutPower + outputAdjust1;
            outputAdjust2 = 10 * Math.Log10(1 + 1 / ch1_power_ratio);
            Chan2_OutPower = Chan2_OutPower + outputAdjust2;
        }
        else
        {
            outputAdjust1 = 10 * Math.Log10((1 + ch1_power_ratio));
            Chan1_OutPower = Chan1_OutPower + outputAdjust1;
            outputAdjust2 = 10 * Math.Log10((1 + ch2_power_ratio));
            Chan2_OutPower = Chan2_OutPower + outputAdjust2;
        }
        DLSLogging.Trace("Due to MIMO, VR5 Channel 1 Output power adjusted by " + outputAdjust1 + " to ", Chan1_OutPower);
        DLSLogging.Trace("Due to MIMO, VR5 Channel 2 Output power adjusted by " + outputAdjust2 + " to ", Chan2_OutPower);
    }

    #region Connection Mode
    internal void CommitByConnectionMode()
    {
        DLSMain.InstrumentAPITrace("[CommitByConnectionMode] IN");

        DevelopmentLibraryServices.Platforms.C8100_BSeries tester = (DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform);
        DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel chanObj = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[PHYRef.eNodeBRef.eNodeBIndex];
        DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator SR5500Obj = (Instruments.SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

        bool autoset = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).m_TransmissionActive;

        //Local Variables initialization
        double Chan1_InpPower = 0, Chan2_InpPower = 0, ChannelOutput1 = 0, ChannelOutput2 = 0;

        try
        {
            switch (tester.PlatformConfiguration)
            {
                case DevelopmentLibraryServices.Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:
                    if (PHYRef.eNodeBRef.eNodeBIndex == 0)
                    {
                        Bandwidth.BandwidthEnum carrierBW = PHYRef.Bandwidth.DownlinkBandWidth;
                        int dlBWIndex = GetDLBandwidthIndex();
                        // Lookup according to the bandwidth and determined array index to get SR5500maxPowerLevel  
                        double SR5500maxPowerLevel = RSTPTo5500MaxPowerLevels[dlBWIndex];

                        DLSLogging.Trace("[CommitByConnectionMode] LTE NE Source RSTP = ", SR5500maxPowerLevel, "Bandwidth = ", carrierBW);

                        // The source RSTP for the current bandwidth is set on the LTE NE
                        RetryPowerSettings(PHYRef.eNodeBRef.eNodeBIndex, SR5500maxPowerLevel);

                        // If transmission is not active, the channel levels are left alone. The
                        // trace below then logs zero outputs.
                        if (autoset == true)
                        {
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.Commit();
                            PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].Interferer.Commit();

                            System.Threading.Thread.Sleep(1000);
                            //Disable MIMO Crossovers for SR5500 Auto Setting
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                            {
                                // Crossovers are turned off before the input measurement and back
                                // on before the MIMO boost is added.
                                SR5500Obj.EnableMIMOCrossovers(0, 0, false);
                                SR5500Obj.EnableMIMOCrossovers(0, 1, false);
                            }

                            Chan1_InpPower = SR5500Obj.GetMeasChannelInputLevel(0);
                            Chan2_InpPower = SR5500Obj.GetMeasChannelInputLevel(1);

                            // A measured input below -30 dBm is replaced by the level computed for
                            // a 1 dB input path loss before the outputs are derived.
                            if (Chan1_InpPower < -30)
                            {
                                Chan1_InpPower = SR5500SetInputPower(1);
                            }
                            if (Chan2_InpPower < -30)
                            {
                                Chan2_InpPower = SR5500SetInputPower(1);
                            }

                            System.Threading.Thread.Sleep(1000);
                            SR5500Obj.SetChannelInputLevel(0, Chan1_InpPower);
                            SR5500Obj.SetChannelInputLevel(1, Chan2_InpPower);

                            DLSLogging.Trace("measured input powers for chan1, chan2 : ", Chan1_InpPower, Chan2_InpPower);
                            System.Threading.Thread.Sleep(1000);

                            //Part 2 Fixed calculation of output powers for cell 1 & 2
                            DLSLogging.Trace("Channel 1 O/P power calculation params (Chan1_Inp, eAASourceRSTP, TargetRSTP) ", Chan1_InpPower, SR5500maxPowerLevel, m_RSTP);
                            DLSLogging.Trace("Channel 2 O/P power calculation params (Chan2_Inp, eAASourceRSTP, TargetRSTP) ", Chan2_InpPower, SR5500maxPowerLevel, m_RSTP);

                            // Output = input - (source RSTP - target RSTP). Example: input -10,
                            // source -54, target -80 gives -36.
                            ChannelOutput1 = Chan1_InpPower - (SR5500maxPowerLevel - m_RSTP);
                            ChannelOutput2 = Chan2_InpPower - (SR5500maxPowerLevel - m_RSTP);

                            DLSLogging.Trace("Using Formula => Chan1_OutPower = Chan1_InpPower - (SourceRSTP - TargetRSTP) ");
                            DLSLogging.Trace("Theoretical Chan1_OutPower = ", ChannelOutput1.ToString() + ", Chan2_OutPower =" + ChannelOutput2.ToString());

                            //If auto set is selected , pathloss is calculated based on measured pathloss
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2)
                            {
                                SR5500Obj.EnableMIMOCrossovers(0, true);
                                SR5500Obj.EnableMIMOCrossovers(1, true);
                                DoMIMOChannelPowerAdjustment(ref ChannelOutput1, ref ChannelOutput2);

                                // Max Value adjusted to capture channel power level
                                double MaxChanPower = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.EnablePlayState.ConvertRSTPtoChannelPower(MaxRSTP);
                                DLSLogging.Trace("Max. Channel power (converted from Max. RSTP) = ", MaxChanPower);
                                if (ChannelOutput1 > MaxChanPower)
                                {
                                    DLSLogging.Trace("Coercing MIMO adj. Chan1_OutPower to max Channel Power as it exceeds it");
                                    ChannelOutput1 = MaxChanPower;
                                }
                                if (ChannelOutput2 > MaxChanPower)
                                {
                                    DLSLogging.Trace("Coercing MIMO adj. Chan2_OutPower to max Channel Power as it exceeds it");
                                    ChannelOutput2 = MaxChanPower;
                                }
                            }

                            // Setting individual power levels on Channels with the respective calculated ouput of SR5500
                            SR5500Obj.SetChannelOutputLevel(0, ChannelOutput1);
                            SR5500Obj.SetChannelOutputLevel(1, ChannelOutput2);
                        }

                        DLSLogging.Trace("Cell1 with SR5500 setting, Chan1_OutPower = ", ChannelOutput1.ToString() + ", Chan2_OutPower =" + ChannelOutput2.ToString());
                    }
                    else if (PHYRef.eNodeBRef.eNodeBIndex == 1)
                    {
                        // For the second eNodeB in this setup, the target RSTP goes straight to
                        // the network emulator with no fader correction.
                        RetryPowerSettings(PHYRef.eNodeBRef.eNodeBIndex, m_RSTP);
                    }
                    else
                    {
                        // Indexes above 1 only log an error and change nothing.
                        DLSMain.InstrumentAPITrace("error, GartaTra_CA_DT_External_Internal_Setup don't support the eNodeBIndex =" + PHYRef.eNodeBRef.eNodeBIndex.ToString());
                    }

                    break;

                default:
                    // Unsupported configurations only log; Commit still reports success.
                    DLSMain.InstrumentAPITrace("error, Don't support the SetupConnectionMode = " + tester.PlatformConfiguration.ToString());
                    break;

            }

        }
        catch (Exception x)
        {
            throw new DLSException(x);
        }

    }

    internal double MaxRSTPByConnectionMode()
    {
        double MaxVal = 0;
        // Get the selected bandwidth index
        int dlBWIndex = GetDLBandwidthIndex();
        // Lookup according to the bandwidth and determined array index to get SR5500maxPowerLevel  
        double SR5500maxPowerLevel = RSTPTo5500MaxPowerLevels[dlBWIndex];

        DevelopmentLibraryServices.Platforms.C8100_BSeries tester = (DevelopmentLibraryServices.Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform);
        DLSMain.InstrumentAPITrace("PlatformConfiguration=" + tester.PlatformConfiguration.ToString());

        switch (tester.PlatformConfiguration)
        {
            case DevelopmentLibraryServices.Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:
                // Convert.ToInt32 rounds the frequency to the nearest integer, with halves rounded
                // to even.
                int arfcn = System.Convert.ToInt32(PHYRef.ConfigureRFChannel.DLFrequency);
                DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator SR5500Obj = (Instruments.SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

                double Tx1Pathloss = -tester.GetLossFromTable(27, arfcn);
                double Tx2Pathloss = -tester.GetLossFromTable(29, arfcn);

                DLSMain.InstrumentAPITrace("Tx1Pathloss=" + Tx1Pathloss.ToString() + ", Tx2Pathloss" + Tx2Pathloss.ToString());
                double Chan1_InpPower = SR5500Obj.GetMeasChannelInputLevel(0);
                double Chan2_InpPower = SR5500Obj.GetMeasChannelInputLevel(1);
                
                
                // A measured input below -30 dBm is replaced by the level computed for a 1 dB
                // input path loss. The input level is then written back to the emulator.
                if (Chan1_InpPower  < -30)
                {
                    Chan1_InpPower = SR5500SetInputPower(1);
                }
                if (Chan2_InpPower  < -30)
                {
                    Chan2_InpPower = SR5500SetInputPower(1);
                }

                System.Threading.Thread.Sleep(1000);
                SR5500Obj.SetChannelInputLevel(0, Chan1_InpPower);
                SR5500Obj.SetChannelInputLevel(1, Chan2_InpPower);

                DLSMain.InstrumentAPITrace("Chan1_InpPower=" + Chan1_InpPower.ToString() + ", Chan2_InpPower" + Chan2_InpPower.ToString());
                // Tx1Pathloss is the negated table loss, so it raises the limit. Example at 10 MHz
                // (-54) with a table loss of 6 and an input of -10: -54 + 6 + 10 - 30 = -68.
                double MaxVal1 = SR5500maxPowerLevel - Tx1Pathloss - Chan1_InpPower- 30;//eNodeb para initial = 30dbm
                double MaxVal2 = SR5500maxPowerLevel - Tx2Pathloss - Chan2_InpPower- 30;

                DLSMain.InstrumentAPITrace("MaxVal1=" + MaxVal1.ToString() + ", MaxVal2" + MaxVal2.ToString());

                // The smaller of the two channel limits is used, floored. Example: -67.4 becomes
                // -68.
                MaxVal = Math.Min(MaxVal1, MaxVal2);
                MaxVal = Math.Floor(MaxVal);
                break;
            default:
                DLSMain.InstrumentAPITrace("error, Don't support the SetupConnectionMode = " + tester.PlatformConfiguration.ToString());
                break;

        }

        // For an unsupported configuration, 0 is returned after the error trace.
        DLSMain.InstrumentAPITrace("Max value = ",MaxVal);
        return MaxVal;
    }
    #endregion
    #endregion

    #region Public Members
    #region Property
    /// <summary>
    /// The constant to verify that the value is less than -40 dBm
    /// </summary>
    public const int MAX_LTE_POWER_LEVEL = -40;
    /// <summary>
    /// Initial RSTP power level in dBm
    /// </summary>
    private const int INIT_LTE_POWER_LEVEL = -85;
    /// <summary>
    /// Description of RSTP as member
    /// </summary>
    private double m_RSTP;

    /// <summary>
    /// Setting RSTP to a value to the known member m_RSTP. Also setting the dirty bit to true to verify that the RSTP value needs to be updated 
    /// </summary>
    /// <returns>A value in double that represents the RSTP power </returns>    
    /// <remarks>This value tells the network emulator to inject DL power at specified level to the attached UE.
    /// value is in increments of 0.1dB from -130 to -40. 
    /// RSTP is read only on SR5500 when connecting LTE network emulator to an external channel emulator that supports 
    /// power mapping. The SR5500 is such an external channel emulators. </remarks>
    /// <label>-85</label>
    [Description("Set/get Target RSTP of reaching UE both with and without external fader, such as SR5500/VR5")]
    public double RSTP
    {
        get { return m_RSTP; }
        set
        {
            m_RSTP = value;
            // The trace shows the eNodeB number as one-based.
            DevelopmentLibraryServices.DLSLogging.Trace("RSTP, eNodeB Index", value, PHYRef.eNodeBRef.eNodeBIndex + 1);
            m_RSTP_IsDirty = true;
        }
    }

    /// <summary>
    /// This property sets the ratio of the transmitted power to the noise at the input of the eNB receiver 
    /// </summary>
    /// <returns>A double value representing the CNRatio</returns>
    /// <remarks>Will be used by the SNR calculation of the test case</remarks>
    /// <doc_revision date ="20070317">
    /// Condition Added for SR8D setup flow
    /// </doc_revision>
    [Browsable(false)]
    public double CNRatio
    {
        get
        {
            // In validation mode, 0 is returned without touching the channel emulator.
            if(PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode==DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return 0;
                
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
            {
                return PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.CNRatio;
            }
            else
            {
                throw new DLSException("Property not valid when 5500 not present and coupled with E2010");
            }
        }
        set
        {
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
            {
                // Channels 2 and 3 always share one C/N ratio. Both flags are set so that the next
                // Commit runs the CE-bound autoset path.
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.CNRatio = value;
                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].Interferer.CNRatio = value;
                m_RSTP_IsDirty = true;
                m_RSTP_with_CE_SNRParameters_IsDirty = true;
            }
            else
            {
                throw new DLSException("Property not valid when 5500 not present and coupled with E2010");
            }
        }
    }

    /// <summary>
    /// Sets the interferer AWGN enable
    /// </summary>
    /// <returns>A bool value representing the Interferer AWGN state - True or False</returns>
    /// <remarks>Will be used by the Noise Parameters accompanied by the test case</remarks>
    /// <doc_revision date ="20070317">
    /// Condition Added for SR8D setup flow
    /// </doc_revision>
    [Browsable(false)]
    public bool AWGNEnable
    {
        get
        {
            if(PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode==DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return false ;
                
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
            {
                return PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.AWGNEnable;
            }
            else
            {
                throw new DLSException("Property not valid when 5500 not present and coupled with E2010");
            }
        }
        set
        {            
            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
            {
                 // Both interferers are kept in the same AWGN state, and both flags are raised as
                 // for CNRatio.
                 PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].Interferer.AWGNEnable = value;
                 PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].Interferer.AWGNEnable = value;
                m_RSTP_IsDirty = true;
                m_RSTP_with_CE_SNRParameters_IsDirty = true;
            }
            else
            {
                throw new DLSException("Property not valid when 5500 not present and coupled with E2010");
            }
        }
    }
    /// <summary>
    /// This function calculates the set input level to sr5500 SS instesment based on the Input pathloss, LTE NE Source RSTP and the corresponding input level LTE PSD power and Bandwidth
    /// </summary>
    /// <param name="InputPathloss">Input path loss of the fader</param>
    /// <returns>Set Input level value based on the orginal equation: math.log10((((t1 + t2) ^ 10 / 10))</returns>
    /// <remarks>Based on the code of the NI script files V.24</remarks>
    internal double SR5500SetInputPower(double InputPathloss)
    {
        double SetInputLevel = 0;
        //Selecting the right bandwidth index from the enum type maintained by LTE
        int dlBWIndex = GetDLBandwidthIndex();
        // GetDLBandwidthIndex throws for any bandwidth outside 1.4 to 20 MHz, so no table lookup
        // goes out of range.
        DevelopmentLibraryServices.DLSLogging.Trace("DLBWIndex = ", dlBWIndex);
        // Lookup according to the bandwidth and determined array index to get SR5500maxPowerLevel  
        double e2010_RSTP = RSTPTo5500MaxPowerLevels[dlBWIndex];
        DevelopmentLibraryServices.DLSLogging.Trace("e2010_RSTP = ", e2010_RSTP);

        try
        {
            // Signal bandwidth in kHz
            double BWSig = 0;
            double AWGNSet = 0;
            double AWGNBW = 0;

            switch (PHYRef.Bandwidth.DownlinkBandWidth)
            {
                case Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                    BWSig = 1400;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                    BWSig = 3000;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                    BWSig = 5000;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                    BWSig = 10000;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                    BWSig = 15000;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                    BWSig = 20000;
                    break;
                default:
                    throw new Exception ("Could not retrieve Valid DL Bandwidth");
            }
            DevelopmentLibraryServices.DLSLogging.Trace("BWSig = ", BWSig);

            AWGNSet = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[0].Interferer.LTEPSD; // In dBm
            DevelopmentLibraryServices.DLSLogging.Trace("AWGNSet = ", AWGNSet);
            AWGNBW = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[0].Interferer.AWGNBandwidth;
            DevelopmentLibraryServices.DLSLogging.Trace("AWGNBW = ", AWGNBW);

            //Division by 15 is there to get the per 15KHz conversion needed
            double t1 = System.Math.Pow(10, (e2010_RSTP - InputPathloss + 10 * System.Math.Log10(BWSig / 15)) / 10);
            // The noise term is built the same way from the interferer PSD and the AWGN bandwidth.
            // If AWGNBandwidth is 0, Log10 returns negative infinity and Pow returns 0, so t2 adds
            // nothing and the result is the signal power alone.
            double t2 = System.Math.Pow(10, (AWGNSet - InputPathloss + 10 * System.Math.Log10(AWGNBW / 15)) / 10);
            DevelopmentLibraryServices.DLSLogging.Trace("t1 = ", t1);
            DevelopmentLibraryServices.DLSLogging.Trace("t2 = ", t2);
            // The two powers are summed in linear units and converted back to dBm. With t1 = t2
            // the result is 3.01 dB above either term alone.
            SetInputLevel = 10 * System.Math.Log10(t1 + t2);
            DevelopmentLibraryServices.DLSLogging.Trace("SetInputLevel = ", SetInputLevel);
        }
        catch (Exception x)
        {
            throw new DLSException(x);
        }
        return SetInputLevel;
    }
    /// <summary>
    /// Gets the "Maximum LTE NE RSTP value" where the value is preferrably entered as -40, but the value returned here would be only five values less than that but not exceeding a finite value on either SR5500 or VR5 output ports. Example
    /// </summary>
    /// <returns>The value set depends on output port capabilities of the 5500. Example: Maximum RSTP on SR5500 based on the value set by DL_CELL_POWER (30) + 5500 Output capability: 10 (15)-> -40 + 10 = -30 or -40 + 15 = -25. </returns>
    /// <remarks>Based on the bandwidth, the SS_MAX_RSTP_POWER (V24 Global variable) is set to either 722300000 or or 722000000 (signifying a factor difference of 300000 or 300) - -30dBm or -25 dBm)</remarks>
    [Description("Get the Maximum RSTP value for ")]
    public double MaxRSTP
    {
        get
        {
            double MaxVal = 0;

            Platforms.C8100_BSeries tester = (C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;

            // Any platform configuration other than NULL uses the connection-mode calculation, and
            // all the logic below is skipped.
            if (tester.PlatformConfiguration != C8100_BSeries.PlatformConfigurationTypeEnum.NULL)
            {
                MaxVal = MaxRSTPByConnectionMode();
                DLSLogging.Trace("Floored (to lowest int) Max value = ", MaxVal);
                return MaxVal;
            }

            bool singleTransMode = false;
            // Get the selected bandwidth index
            int dlBWIndex = GetDLBandwidthIndex();
            // Lookup according to the bandwidth and determined array index to get SR5500maxPowerLevel  
            double e2010_RSTP = RSTPTo5500MaxPowerLevels[dlBWIndex];

            try
            {

                bool blnRFInterconnectPresent = true;
                if (!((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel])
                    blnRFInterconnectPresent = false;

                double arfcn = PHYRef.RFChannel.DLFrequency;
                DLSLogging.Trace("DLFreq = ", arfcn);

                double TCUOutPathLoss1 = ((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetPathLoss(Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, true);
                DLSLogging.Trace("TCUPathLoss1 = ", TCUOutPathLoss1);
                double TCUOutPathLoss2 = 0;

                // In spite of its name, singleTransMode is true for every mode except SISO. In
                // that case the second TX path loss and limit are also computed.
                if (PHYRef.DownLinkTransmissionMode.DLTransmissionMode != DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_SISO)
                {
                    singleTransMode = true;
                }

                if (singleTransMode)
                {
                    TCUOutPathLoss2 = ((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetPathLoss(Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, true);
                    DLSLogging.Trace("TCUPathLoss2 = ", TCUOutPathLoss2);
                }
                // This branch is taken only when none of the listed channels maps to an E2010 RF
                // port. Any mapping leads to the fader-based limit below.
                if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                    PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping != DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                {
                    // Without a channel emulator in the path, the limit is -40 dBm less the larger
                    // TCU output loss. Example: losses of 3 and 5 give -45, and -47 at 20 MHz
                    // because of the extra 2 dB.
                    MaxVal = -40 - System.Math.Max(TCUOutPathLoss1, TCUOutPathLoss2);
                    if (PHYRef.Bandwidth.DownlinkBandWidth == Bandwidth.BandwidthEnum.Bandwidth_20_MHZ)
                    {
                        MaxVal -= 2;
                    }

                    DLSLogging.Trace("MaxVal = ", MaxVal);
                }
                else
                {
                    // This comprises of Via SR5500 + VR5, SR5500 + SR5070
                    double InputPathLoss1 = 0, InputPathLoss2 = 0;
                    // The -69 starting values are always replaced by 0x989680 before use. The
                    // second limit stays at that large value in SISO, so Min picks the first.
                    double MaxVal1 = -69, MaxVal2 = -69;

                    InputPathLoss1 = ((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, false, true, blnRFInterconnectPresent);
                    DLSLogging.Trace("InputPathLoss1 = ", InputPathLoss1);

                    InputPathLoss2 = 0;
                    if (singleTransMode)
                    {
                        InputPathLoss2 = ((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).GetFaderInputPathLoss(Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, arfcn, true, true, blnRFInterconnectPresent);
                        DLSLogging.Trace("InputPathLoss2 = ", InputPathLoss2);

                    }

                    MaxVal1 = 0x989680; //'10000000 - Some Large array in case error calculations might set negative values
                    //139533: Changed the value so as to not to be affected by SR5500 Max output
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                    {
                        // Fader input level and path losses are removed from the bandwidth's
                        // source RSTP. The VR5 path deducts 20 and the SR5500 path deducts 30.
                        DLSLogging.Trace("Coupled with VR5, " + "MaxVal1 = e2010_RSTP - InputPathLoss1 - SR5500SetInputPower(InputPathLoss1) - 20 - TCUPathLoss1 ", e2010_RSTP, InputPathLoss1, SR5500SetInputPower(InputPathLoss1), 20, TCUOutPathLoss1);
                        MaxVal1 = e2010_RSTP - InputPathLoss1 - SR5500SetInputPower(InputPathLoss1) - 20 - TCUOutPathLoss1;
                    }
                    else
                    {
                        DLSLogging.Trace("Coupled with SR5500, " + "MaxVal1 = e2010_RSTP - InputPathLoss1 - SR5500SetInputPower(InputPathLoss1) - 30 - TCUPathLoss1 ", e2010_RSTP, InputPathLoss1, SR5500SetInputPower(InputPathLoss1), 30, TCUOutPathLoss1);
                        MaxVal1 = e2010_RSTP - InputPathLoss1 - SR5500SetInputPower(InputPathLoss1) - 30 - TCUOutPathLoss1;
                    }
                    DLSLogging.Trace("MaxVal1 = ", MaxVal1);

                    MaxVal2 = 0x989680; //'10000000
                    //139533: Changed the value so as to not to be affected by SR5500 Max output
                    if (singleTransMode)
                    {
                        if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 || PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                        {
                            DLSLogging.Trace("Coupled with VR5, " + "MaxVal2 = e2010_RSTP - InputPathLoss2 - SR5500SetInputPower(InputPathLoss2) - 20 - TCUPathLoss2 ", e2010_RSTP, InputPathLoss2, SR5500SetInputPower(InputPathLoss2), 20, TCUOutPathLoss2);
                            MaxVal2 = e2010_RSTP - InputPathLoss2 - SR5500SetInputPower(InputPathLoss2) - 20 - TCUOutPathLoss2;
                            VR5ChannelEmulator.VR5ConnectionSetupEnum connectionSetup = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.VR5ConnectionSetup;



                            if (connectionSetup == VR5ChannelEmulator.VR5ConnectionSetupEnum.DUAL_2X2_UNI)
                            {
                                double Chan1_Ratio = 1;
                                double Chan2_Ratio = 1;
                                // The ratios are fixed at 1, so both limits drop by 10·log10(2) =
                                // 3.01 dB. This reserves room for the MIMO boost that is added
                                // when the ports are set.
                                double Chan1_adjPower = 10 * Math.Log10(1 + 1 / Chan2_Ratio);
                                double Chan2_adjPower = 10 * Math.Log10(1 + 1 / Chan1_Ratio);
                                MaxVal1 -= Chan1_adjPower;
                                MaxVal2 -= Chan2_adjPower;
                                DLSLogging.Trace("MIMO adjustment for VR5 output is done, Chan1_adjPower=, Chan2_adjPower=,adjusted MaxVal1=, adjusted MaxVal2=,",
                                           Chan1_adjPower, Chan2_adjPower, MaxVal1, MaxVal2);
                            }
                        }
                        else
                        {
                            DLSLogging.Trace("Coupled with SR5500, " + "MaxVal2 = e2010_RSTP - InputPathLoss2 - SR5500SetInputPower(InputPathLoss2) - 30 - TCUPathLoss2 ", e2010_RSTP, InputPathLoss2, SR5500SetInputPower(InputPathLoss2), 30, TCUOutPathLoss2);
                            MaxVal2 = e2010_RSTP - InputPathLoss2 - SR5500SetInputPower(InputPathLoss2) - 30 - TCUOutPathLoss2;

                            // The MIMO reduction applies only to a 2x2 channel mapped to cell 1
                            // RF1: channel 2 for eNodeB 0, or channel 4 for eNodeB 1 or when
                            // channel 2 is not mapped.
                            if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2 &&
                                 PHYRef.eNodeBRef.eNodeBIndex == 0) ||
                                 (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 &&
                                 PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].MIMOConfiguration == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2 &&
                                 (PHYRef.eNodeBRef.eNodeBIndex == 1 || PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping!= DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)))
                            {
                                double Chan1_Ratio = 1;
                                double Chan2_Ratio = 1;
                                // This is the same fixed 3.01 dB reduction, applied to SR5500
                                // outputs in a 2x2 setup for the matching eNodeB.
                                double Chan1_adjPower = 10 * Math.Log10(1 + 1 / Chan2_Ratio);
                                double Chan2_adjPower = 10 * Math.Log10(1 + 1 / Chan1_Ratio);
                                MaxVal1 -= Chan1_adjPower;
                                MaxVal2 -= Chan2_adjPower;
                                DLSLogging.Trace("MIMO adjustment for SR5500 output is done, Chan1_adjPower=, Chan2_adjPower=,adjusted MaxVal1=, adjusted MaxVal2=,",
                                           Chan1_adjPower, Chan2_adjPower, MaxVal1, MaxVal2);
                            }
                        }
                        DLSLogging.Trace("MaxVal2 = ", MaxVal2);
                    }

                    // The lower of the two paths limits the cell.
                    MaxVal = System.Math.Min(MaxVal1, MaxVal2);
                }

            }
            catch (Exception x)
            {
                throw new DLSException(x);
            }
            // The limit is rounded down to a whole dB. Example: -47.6 becomes -48.
            MaxVal = System.Math.Floor(MaxVal);
            DLSLogging.Trace("Floored (to lowest int) Max value = ", MaxVal);
            return MaxVal;

        }
    }

    #region Frame parameter (SFN Support)
    private short m_SystemFrameNumber;
    /// <summary>
    /// This property sets the system frame number of the radio frame to transmit.
    /// </summary>
    public short SystemFrameNumber
    {
        get { return m_SystemFrameNumber; }
        set {
            m_SystemFrameNumber = value;
            // Dirty indicator to verify if Frame parameter of an update
            m_FrameParameters_IsDirty = true;
        }
    }
    private short m_SubFrameNumber;

    /// <summary>
    /// For TDD Only, this property sets the subframe number of the radio frame to transmit. Ignored for FDD, as which has no effect.
    /// </summary>
    public short SubFrameNumber
    {
        get { return m_SubFrameNumber; }
        set {
            m_SubFrameNumber = value;
            // Dirty indicator to verify if Frame parameter of an update
            m_FrameParameters_IsDirty = true;
        }
    }
    #endregion

    #region Power Setting Delay and Attempts
    /// <summary>
    /// This property gets and sets the delay in milliseconds waited before retrying
    /// the power level setting when the instrument is busy
    /// </summary>
    public int PowerSetRetryDelay
    {
        get { return m_iPowerSetRetryDelay; }
        set { m_iPowerSetRetryDelay = value; }
    }

    /// <summary>
    /// This property gets and sets the number of attempts made to set the power level
    /// </summary>
    public int PowerSetRetryAttempts
    {
        get { return m_iPowerSetRetryAttempts; }
        set { m_iPowerSetRetryAttempts = value; }
    }
    #endregion
    #endregion
    #endregion
    #region Private Methods
    /// <summary>
    /// This function performs the following
    /// 1. Issues the set power level command on the eAirAccess library on LTE, or on the protocol tester when it is used as LTE NE
    /// 2. Retries after a delay when the instrument reports busy
    /// 3. Returns whether the power level was set
    /// </summary>    
    private bool RetryPowerSettings(int ieNodeB, double dNewPowerLevel)
    {
        eAirAccess.API.eAirAccessAPI eAAObj = null;

        // eAAObj is left null when a protocol tester is present. The loop only uses it on the
        // branch that repeats this check.
        if (!((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
            eAAObj = ((Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

        bool foundPower = false;

        // The first success returns true. E_BUSY sleeps PowerSetRetryDelay ms and tries again.
        // E_INVALIDARG and E_FAIL are rethrown, and any other exception returns false at once. If every attempt is busy, false is returned. With
        // zero attempts nothing is sent and false is returned.
        for (int i = 0; i < m_iPowerSetRetryAttempts; i++)
        {

            Instruments.CProtocolTester protocolTesterObj;
            string[] pParams;

            try
            {
                /*
                 * If E2010 is not present as an instrument, then system is configured to use PT as the LTE NE
                 */
                if (!((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                {
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Attempt:" + i.ToString() + "Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].RSTP", dNewPowerLevel);
                    // Success on either path ends the loop without waiting.
                    eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].RSTP = dNewPowerLevel;
                    foundPower = true;
                }
                else
                {
                    /******** In Test Tools 9.7 *************************/
                    // XML String: <Command><InvokeMethod><Name>SetRSTP</Name><Param Name="CellId">1</Param><Param Name="RSTP">-23</Param></InvokeMethod></Command>              
                    
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Sets eNodeB[1] RSTP via Protocol Tester ", dNewPowerLevel);
                    
                    protocolTesterObj = (DevelopmentLibraryServices.Instruments.CProtocolTester)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                    int ieNodeBIndex = PHYRef.eNodeBRef.eNodeBIndex + 1;
                    // The protocol tester receives ten times the dBm value. Example: -85 dBm is
                    // sent as -850.
                    dNewPowerLevel *= 10;
                    pParams = new string[] { "<Command><InvokeMethod><Name>SetRSTP</Name><Param Name=\"CellId\">" + ieNodeBIndex + "</Param><Param Name=\"RSTP\">" + dNewPowerLevel + "</Param></InvokeMethod></Command>" };
                   
                    
                    protocolTesterObj.SendXMLCommandToPT(pParams);
                    foundPower = true;
                }
            }
            catch (Exception x)
            {
                DLSLogging.Trace("Exception of type : ", x.ToString());

                // E_BUSY is the only exception that leads to another attempt.
                if (x is eAirAccess.API.E_BUSY_Exception)
                {
                    DLSLogging.Trace("Delaying for E_BUSY : ", m_iPowerSetRetryDelay);                    
                    System.Threading.Thread.Sleep(m_iPowerSetRetryDelay);
                }
                else if (x is eAirAccess.API.E_INVALIDARG_Exception)
                {
                    throw;
                }
                else if (x is eAirAccess.API.E_FAIL_Exception)
                {
                    throw;
                }
                else
                {
                    return false;
                }

            }

            if (foundPower)
            {
                return foundPower;
            }
        }
        return foundPower;
    }
    #endregion
}
}
