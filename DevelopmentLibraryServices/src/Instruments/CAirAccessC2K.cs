/*
 * Wraps one AirAccessAPI object behind the BaseInstrument contract and a set of index-driven
 * setters that parse a string, range-check it and write it to BSC[1], a BSC[1] BTS entry,
 * AN[1].DOSector[1] or PDSN[1]. Connect and EnsureIdle both go through CDMATechnologySwitch, which
 * closes the instrument, pauses and re-initializes it for m_TechnologyMode with m_CDMAIOConfig.
 * Whether anything is actually closed depends on DLSRef.m_PlatformConnectedFlag, which Connect
 * sets and Disconnect clears. Call-processing failures set DLSRef.m_bReset3452, so the next
 * EnsureIdle performs that recovery. Most public methods throw DLSException while m_AAObj is null,
 * which is the state after CloseAA or on a deserialized copy whose InstrumentInstance has not been
 * set. An even-second callback is relayed to subscribers under a lock it shares with the
 * EvenSecondEventEnabled property.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Miroria.AirAccessLib30;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// The Serializable attribute lets instances be serialized as a whole, but m_AAObj and DLSRef
    /// are marked NonSerialized and are left out. A copy made that way keeps the technology mode,
    /// network mode, IO config and IPAddress2 values. It has no instrument until InstrumentInstance
    /// is assigned, and DLSRef stays null because it is assigned only in the constructor.
    /// </summary>
    [Serializable] // required for cloning
    public class CAirAccessC2K : BaseInstrument
    {
        #region Methods ##################################################

        #region Public Methods ###########################################

        /// <summary>
        /// The AirAccessAPI object is created here, so the null checks in the wrapper methods pass
        /// from construction until CloseAA drops it. Initialization is left to Connect, which
        /// reaches CDMAConnect through CDMATechnologySwitch, or to LoadTestConfigurationFile, which
        /// initializes from a setup file.
        /// </summary>
        public CAirAccessC2K(DLSMain DLSRef)
        {
            // DLSRef supplies the control mode and platform type, and it holds the shared flags
            // m_PlatformConnectedFlag and m_bReset3452 that this class reads and writes to
            // coordinate connect, disconnect and recovery.
            this.DLSRef = DLSRef;
            m_AAObj = new Miroria.AirAccessLib30.AirAccessAPI();
        }

        //- COMMON -----------------------

        public override void Connect()
        {
            // Every failure inside this block is rewrapped into a DLSException whose message is
            // prefixed with "C2K AA Connect Error: " and carries the original text. That includes
            // the not-initialized case thrown below and any DLSException already raised by the
            // switch, and the caught exception is passed along as the second argument.
            try
            {
                // This must run before m_PlatformConnectedFlag is set. While the flag is false the
                // disconnect inside the switch is skipped, so the first connect never closes
                // anything.
                CDMATechnologySwitch();

                // In validation mode no hardware is touched, so initialization is not checked, but
                // the connected flag is still set.
                if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    // Initialized is read right after CDMAConnect has already called
                    // WaitUntilInitializationDone(90). If it is still false here, Connect throws
                    // before the connected flag is set, so a later Disconnect will not call Close
                    // on an instrument that never came up.
                    if (m_AAObj.Initialized)
                        DLSMain.InstrumentAPITrace("C2K AA is initialized successfully!");
                    else
                        throw new Exception("C2K AA is NOT initialized");
                }
               

                // Setting the flag last means a throw anywhere above leaves its previous value
                // unchanged. On a first Connect it therefore stays false, and neither Disconnect
                // nor a later technology switch will try to close the instrument.
                DLSRef.m_PlatformConnectedFlag = true;
            }
            catch (Exception ex)
            {
                throw new DLSException("C2K AA Connect Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Disconnect closes the instrument but keeps m_AAObj, so a later Connect can initialize
        /// the same object again. CloseAA is the method that drops the object.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                // The trace is written before any check, so it appears in the log even when no
                // Close is issued.
                DLSMain.InstrumentAPITrace("AAC2K disconnect started");
                // CDMADisconnect also requires m_PlatformConnectedFlag, so after a failed Connect
                // this does not close the instrument.
                if (m_AAObj != null)
                    CDMADisconnect();

                // The flag is cleared even when CDMADisconnect skipped Close. A second Disconnect
                // in a row therefore finds the flag false and does not call Close again.
                DLSRef.m_PlatformConnectedFlag = false;
            }
            catch (Exception ex)
            {
                throw new DLSException("C2K AA Disconnect Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Call processing needs an object that Connect or LoadTestConfigurationFile has left
        /// initialized. Validation mode is rejected inside the try, so that case is also caught,
        /// sets m_bReset3452 and is rewrapped. StopCallProcessing, by contrast, rejects validation
        /// mode before its try.
        /// </summary>
        public override void StartCallProcessing()
        {
            try
            {
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
                }

                // Initialized is a bool appended to the string, so this trace ends in True or
                // False with no space before it.
                DLSMain.InstrumentAPITrace("C2K AA StartCallProcessing... - State" + m_AAObj.Initialized);
                if (m_AAObj.Initialized)
                {
                    DLSMain.InstrumentAPITrace("C2K AA StartCallProcessing...");
                    m_AAObj.StartCallProcessing();
                }
                else
                    throw new DLSException("C2K AA is NOT initialized and cannot StartCallProcessing!");
            }
            catch (Exception ex)
            {
                // Any failure, including a missing initialization, sets the reset flag, so the
                // next EnsureIdle reruns the full technology switch.
                DLSRef.m_bReset3452 = true;
                DLSLogging.Trace("Critical CDMA Exception, The SR3452 will be reset prior to the next test case");
                throw new DLSException(ex);
            }
        }

        public override void StopCallProcessing()
        {
            // Because this check sits outside the try, the validation-mode exception goes straight
            // to the caller and does not set m_bReset3452, unlike the same check in
            // StartCallProcessing.
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
            }

            // m_TechnologyMode is 0 until something assigns TechnologyMode. For example, 1x gives
            // 0x01 & 0x03 = 0x01, which is greater than 0 and stops call processing, while an
            // unassigned mode gives 0 & 0x03 = 0 and reaches the else branch.
            try
            {
                // When the object is not initialized, nothing is stopped and no error is raised.
                if (m_AAObj.Initialized)
                {
                    // The stop is issued when either CDMA technology (1x or EV-DO) is in use. With
                    // neither set, this throws and flags a reset.
                    if ((m_TechnologyMode & (TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO)) > 0)
                    {
                        DLSMain.InstrumentAPITrace("C2K AA StopCallProcessing...");
                        m_AAObj.StopCallProcessing();
                    }
                    else
                        throw new DLSException("C2K AA is NOT initialized and cannot StopCallProcessing!");
                }
            }
            catch (Exception ex)
            {
                // This gives the same recovery contract as StartCallProcessing, but it rethrows
                // with the message only, so the original stack is not carried along as an inner
                // exception.
                DLSRef.m_bReset3452 = true;
                DLSLogging.Trace("Critical CDMA Exception, The SR3452 will be reset prior to the next test case");
                throw new DLSException(ex.Message);
            }
        }

        /// <summary>
        /// When no reset is pending, the method returns at once without touching the instrument.
        /// Only StartCallProcessing and StopCallProcessing set the flag in this class, so
        /// EnsureIdle recovers exactly after a call-processing failure.
        /// </summary>
        public override void EnsureIdle()
        {
            // The flag is cleared only after recovery. If CDMATechnologySwitch throws, the next
            // EnsureIdle retries the recovery.
            if (DLSRef.m_bReset3452 == true)
            {
                // Unlike Connect, this path neither checks Initialized afterwards nor catches. An
                // exception from the switch reaches the caller as it is, with m_bReset3452 still
                // true.
                DLSMain.InstrumentAPITrace("Ensure Idle : Attempting to recover the 3452 ... ");
                // Recovery closes and re-initializes the emulator with the current technology mode
                // and IO config.
                CDMATechnologySwitch();
                DLSRef.m_bReset3452 = false;
            }
        }

        /// <summary>
        /// A setup file is loaded here, and the method then polls Initialized itself instead of
        /// calling WaitUntilInitializationDone. Every failure path throws, including a null m_AAObj
        /// and a timed-out initialization, so a returned value is always DLS_SUCCESS.
        /// </summary>
        public DLSResultEnum LoadTestConfigurationFile(string TestConfigurationFile)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("C2K AA InitializeWithTestConfigurationFile:" + TestConfigurationFile);
                // The path is passed to the instrument unchanged. Nothing here checks that the
                // file exists, so a bad path shows up as an exception from the library or as the
                // initialization timeout below.
                m_AAObj.InitializeWithTestConfigurationFile(TestConfigurationFile); // Load TC call box setup file

                // This polls up to 1200 times at 250 ms each, about 300 seconds in total. DoEvents
                // keeps the Windows Forms message loop running, so COM callbacks and the UI are
                // not blocked while waiting.
                for (int i=0; i<1200; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                    // The loop stops at the first true reading. A load that completes at once
                    // still costs one DoEvents call and one 250 ms sleep before the check.
                    if (m_AAObj.Initialized == true)
                        break;
                }

                // Initialized is read once more after the loop, so a value that turns true during
                // the last sleep still counts. On a timeout the method throws before
                // RFIOConfiguration is changed.
                if (m_AAObj.Initialized == false)
                    throw new DLSException("C2K AirAccess initialization was unsuccessful.");

                // When loading a TER the mode is changed from duplex to non duplex, even though the setup file is configured for duplex.
                // To work around this we force the I/O to be duplex mode after we load the TER/ST file.
                DLSMain.InstrumentAPITrace("C2K AA Set RFIO Configuration as AAIOConfigEnum.AAIOConfig_RFDuplex.");
                // The assignment has to come after initialization completes. Setting it before the
                // load would be overridden by the file load, as the note above describes.
                RFIOConfiguration = AAIOConfigEnum.AAIOConfig_RFDuplex;
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else                
                throw new DLSException("C2K AirAccess LoadTestConfigurationFile failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// This wrapper and the similar ones below return DLS_SUCCESS when the library call does
        /// not throw, and they throw DLSException when m_AAObj is null. The DLS_ERROR initial value
        /// is therefore never returned, and exceptions from the library propagate unwrapped.
        /// </summary>
        public DLSResultEnum ClearMessageQ()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.Messages.Clear");
                
                m_AAObj.Messages.Clear();                
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else                
                throw new DLSException("C2K AirAccess ClearMessageQ failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// No try block is used, so an exception from ClearTestDatabase reaches the caller
        /// unwrapped. Connect and Disconnect, by contrast, wrap errors in DLSException.
        /// </summary>
        public DLSResultEnum ClearTestDatabase()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.ClearTestDatabase");
                
                m_AAObj.ClearTestDatabase();
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else                
                throw new DLSException("C2K AirAccess ClearTestDatabase failed. C2K AirAccess Object not Created.");
            return rc;
        }



        /// <summary>
        /// Each value selects one case in SetBSCParameter. Only BAND_CLASS_1XRTT and
        /// CHANNEL_NUMBER_1XRTT are handled by GetBSCParameter, and any other index returns its
        /// error text.
        /// </summary>
        public enum BSCParameterIndexEnum
        {
            SELECT_PROTOCOL = 0,
            BAND_CLASS_1XRTT = 1,
            CHANNEL_NUMBER_1XRTT = 2,
            SERVICE_OPTION = 3,
            MAX_RF_POWER = 4,
            PAGING_CHANNEL_RETRY = 5,
            TRAFFIC_CHANNEL_RETRY = 6,
            POWER_CONTROL_MODE = 7,
            RF_TRANSMISSION_ENABLED = 8,
        }

        /// <summary>
        /// Every case writes to BSC[1] only. Parse failures throw FormatException or
        /// OverflowException to the caller. Out-of-range values leave the instrument unchanged and
        /// return DLS_ERROR.
        /// </summary>
        public DLSResultEnum SetBSCParameter(BSCParameterIndexEnum parameterIndex, string parameterValue)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                // These working variables are shared by all cases, and each case assigns the ones
                // it uses before reading them.
                int intValue = 0;
                double doubleValue = 0.0;
                double minValue = 0.0;
                double maxValue = 0.0;
                string boolString = "";

                // rc is switched to DLS_SUCCESS before the switch, so each case only has to set it
                // back to DLS_ERROR on a validation failure, and a case that writes successfully
                // leaves it alone.
                rc = DLSResultEnum.DLS_SUCCESS;
                switch (parameterIndex)
                {
                    case (BSCParameterIndexEnum.SELECT_PROTOCOL):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].SelectProtocol = " + parameterValue);
                        // int.Parse with default settings accepts a leading sign and surrounding
                        // white space, so " 3 " selects protocol 3. "3.0" throws FormatException
                        // and "99999999999" throws OverflowException.
                        intValue = int.Parse(parameterValue);
                        // The accepted range, 0 to 8, matches the nine members of the local
                        // ProtocolEnum. The parsed integer is cast directly to the library's
                        // AAProtocolEnum.
                        if (intValue >= 0 && intValue <= 8)
                        {
                            m_AAObj.BSC[1].SelectProtocol((AAProtocolEnum)intValue);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC SelectProtocol is out of valid protocol range of 0 to 8.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.BAND_CLASS_1XRTT):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureRF(bandClass) " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // 17 is the highest accepted band class. "18" logs a validation error and
                        // leaves band, channel and power untouched.
                        if (intValue >= 0 && intValue <= 17)
                        {
                            // ConfigureRF sets band, channel and power together, so the current
                            // channel and max power are read back to keep them. Max power is
                            // truncated to int, so -25.6 dBm is passed as -25.
                            m_AAObj.BSC[1].ConfigureRF((AABandClassEnum)intValue, 
                                                        m_AAObj.BSC[1].CDMAChannel, 
                                                        (int)m_AAObj.BSC[1].MaxRFPower);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC Band Class is out of valid range of 0 to 17.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.CHANNEL_NUMBER_1XRTT):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureRF(channelNumber) =" + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // Channel 2016 is accepted and 2017 is rejected. The check is purely
                        // numeric and does not consider which channels belong to the current band
                        // class.
                        if (intValue >= 0 && intValue <= 2016)
                        {
                            // The current band and max power are kept here, and the power is
                            // truncated to int as in the band case.
                            m_AAObj.BSC[1].ConfigureRF(m_AAObj.BSC[1].BandClass,
                                                        intValue,
                                                        (int)m_AAObj.BSC[1].MaxRFPower);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC Channel Number is out of valid range of 0 to 2016.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.SERVICE_OPTION):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureServiceConfiguration(serviceOption) =" + parameterValue);
                        // Parsing happens before GetServiceConfiguration, so a non-numeric value
                        // throws without querying the instrument.
                        intValue = int.Parse(parameterValue);

                        // C# requires a ref argument to be definitely assigned before the call, so
                        // each of these locals gets a starting value before
                        // GetServiceConfiguration is called.
                        bool bFwdConfigFromEvaluationFile = true;                  // If true, Forward Configuration is obtained from the test equipment's evaluation file.
                        AAServiceOptionEnum fwdServiceOption = AAServiceOptionEnum.AAServiceOption_Any;
                        int txNominalRate = 0;
                        int txSym = 0;
                        int rxSym = 0;

                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].GetServiceConfiguration()");
                        // The current traffic configuration is read first, so the forward-config
                        // flag and the nominal rate are kept. Only the service option and symbol
                        // values are replaced.
                        m_AAObj.BSC[1].GetServiceConfiguration(AAServiceConfigEnum.AAServiceConfig_Traffic, ref bFwdConfigFromEvaluationFile,
                                                                    ref fwdServiceOption, ref txNominalRate, ref txSym, ref rxSym);

                        // Service option 33 sends 3 for both symbol values, and option 3 sends 1
                        // for both. Any other number, for example 55, has its configuration read
                        // but nothing written, and returns DLS_ERROR.
                        if (intValue == (int)AAServiceOptionEnum.AAServiceOption_33)
                        {
                            txSym = 3;
                            rxSym = 3;

                            DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureServiceConfiguration()");
                            m_AAObj.BSC[1].ConfigureServiceConfiguration(AAServiceConfigEnum.AAServiceConfig_Traffic, bFwdConfigFromEvaluationFile,
                                                                        (AAServiceOptionEnum)intValue, txNominalRate, txSym, rxSym);
                            rc = DLSResultEnum.DLS_SUCCESS;
                        }
                        else if (intValue == (int)AAServiceOptionEnum.AAServiceOption_3)
                        {
                            txSym = 1;
                            rxSym = 1;

                            DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureServiceConfiguration()");
                            m_AAObj.BSC[1].ConfigureServiceConfiguration(AAServiceConfigEnum.AAServiceConfig_Traffic, bFwdConfigFromEvaluationFile,
                                                                        AAServiceOptionEnum.AAServiceOption_3, txNominalRate, txSym, rxSym);
                            rc = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: Now we only support AAServiceOptionEnum.AAServiceOption_33.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.MAX_RF_POWER):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].MAX_RF_POWER = " + parameterValue);
                        // double.Parse uses the current culture's number format, so the decimal
                        // separator it expects follows the machine's regional settings.
                        doubleValue = double.Parse(parameterValue);

                        // The limits are inclusive. -18 and -80 are accepted, while -17.9 and
                        // -80.1 are rejected.
                        minValue = -80.0;
                        maxValue = -18.0;
                        if (doubleValue >= minValue && doubleValue <= maxValue)
                        {
                            // Unlike the band and channel cases, which pass the power through
                            // ConfigureRF as an int, this writes the full double through the
                            // property, so -25.6 stays -25.6.
                            m_AAObj.BSC[1].MaxRFPower = doubleValue;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC BTS MAX_RF_POWER is out of valid range of -80 dBm to -18 dBm ");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.PAGING_CHANNEL_RETRY):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].PagingChannelRetries =" + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // Only 0 and 1 are accepted as paging channel retry counts, so "2" returns
                        // DLS_ERROR without a write.
                        if (intValue >= 0 && intValue <= 1)
                        {
                            m_AAObj.BSC[1].PagingChannelRetries = intValue;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC PagingChannelRetries is out of valid range of 0 to 1.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.TRAFFIC_CHANNEL_RETRY):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].TrafficChannelRetries =" + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // Traffic channel retries allow 0 to 4 inclusive, a wider range than the
                        // paging retries above.
                        if (intValue >= 0 && intValue <= 4)
                        {
                            m_AAObj.BSC[1].TrafficChannelRetries = intValue;                            
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC TrafficChannelRetries is out of valid range of 0 to 4.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.POWER_CONTROL_MODE):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].ConfigureReverseLinkPowerControlTest " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // Mode 0 maps to the RRI bit pattern with the test enabled. Every other
                        // value is rejected without touching the instrument.
                        if (intValue == 0)
                        {
                            m_AAObj.BSC[1].ConfigureReverseLinkPowerControlTest(true, AAReversePC_BitPatternEnum.AAReversePCBitPattern_RRI); // Only Max Transmit Power is currently supported, so hard code mode here
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC ConfigureReverseLinkPowerControlTest only support mode 0(Max Transmit Power)");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BSCParameterIndexEnum.RF_TRANSMISSION_ENABLED):
                        DLSMain.InstrumentAPITrace("SetBSCParameter: AAC2K.BSC[1].RFTransmissionEnabled = " + parameterValue);
                        // ToLower uses the current culture, and only the four listed words are
                        // accepted. An empty string is rejected with DLS_ERROR.
                        boolString = parameterValue.ToLower();
                        if (boolString.Equals("true") || boolString.Equals("yes"))
                            m_AAObj.BSC[1].RFTransmissionEnabled = true;
                        else if (boolString.Equals("false") || boolString.Equals("no"))
                            m_AAObj.BSC[1].RFTransmissionEnabled = false;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BSC RFTransmissionEnabled - valid values are: true, false, yes, no.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    // Every named member has its own case, so this is reached only when an integer
                    // outside the enum is cast to it, for example (BSCParameterIndexEnum)9.
                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Invalid BSC Parameter Index.");
                        rc = DLSResultEnum.DLS_ERROR;
                        break;
                }
            }
            else
                throw new DLSException("C2K AirAccess SetBSCParameter failed. C2K AirAccess Object not Created.");
            // Exceptions from the instrument calls are not caught here. A caller sees a returned
            // DLS_ERROR for validation failures and an exception for anything the library rejects.
            return rc;
        }

        /// <summary>
        /// Read by CDMAConnect at each initialization. It is written by SetIOConfig, and by
        /// CDMAConnect itself when EVDO is chosen.
        /// </summary>
        internal IOConfigEnum m_CDMAIOConfig; // Should be a series of flags, to account for dual io enabled modes

        /// <summary>
        /// The values start at 1, so an m_CDMAIOConfig that no code has assigned holds 0, which
        /// matches no named member. That 0 is what a 1x CDMAConnect passes to Initialize in that
        /// case.
        /// </summary>
        public enum IOConfigEnum
        {
            AnalogBaseband = 1,
            RFDuplex = 2,
            RFNonDuplex = 3,
            RFInternal = 4
        }

        /// <summary>
        /// This only stores the choice. It has no effect until the next CDMAConnect, which passes
        /// m_CDMAIOConfig to Initialize. An EVDO connect still forces RFNonDuplex.
        /// </summary>
        public void SetIOConfig(IOConfigEnum parameterIOConfig)
        {
            // Each named member is stored unchanged. Only an out-of-enum cast such as
            // (IOConfigEnum)7 reaches the default branch.
            switch (parameterIOConfig)
            {
                case (IOConfigEnum.AnalogBaseband):
                    m_CDMAIOConfig = IOConfigEnum.AnalogBaseband;
                    break;
                case (IOConfigEnum.RFDuplex):
                    m_CDMAIOConfig = IOConfigEnum.RFDuplex;
                    break;
                case (IOConfigEnum.RFInternal):
                    m_CDMAIOConfig = IOConfigEnum.RFInternal;
                    break;
                case (IOConfigEnum.RFNonDuplex):
                    m_CDMAIOConfig = IOConfigEnum.RFNonDuplex;
                    break;
                default:
                    DLSMain.InstrumentAPITrace("C2K AirAccess SetIOConfig: Invalid IO Config param specified (" + parameterIOConfig.ToString() + ").");
                    // Values outside the enum fall back to RFDuplex instead of keeping the
                    // previous setting.
                    m_CDMAIOConfig = IOConfigEnum.RFDuplex;
                    break;
            }
        }


        /// <summary>
        /// Only band class and channel are supported. Other indexes return the error text as the
        /// value instead of throwing, so callers must compare the string.
        /// </summary>
        public string GetBSCParameter(BSCParameterIndexEnum parameterIndex)
        {
            // Every branch below assigns returnValue, so the empty starting value is never
            // returned.
            string returnValue = "";

            if (m_AAObj != null)
            {
                int intValue = 0;

                switch (parameterIndex)
                {
                    case (BSCParameterIndexEnum.BAND_CLASS_1XRTT):
                        DLSMain.InstrumentAPITrace("GetBSCParameter: AAC2K.BSC[1].BandClass ");
                        // The enum is cast to int, so the string holds the numeric band class,
                        // such as "1", rather than a member name.
                        intValue = (int)m_AAObj.BSC[1].BandClass;
                        returnValue = intValue.ToString();
                        break;

                    case (BSCParameterIndexEnum.CHANNEL_NUMBER_1XRTT):
                        DLSMain.InstrumentAPITrace("GetBSCParameter: AAC2K.BSC[1].CDMAChannel ");
                        // The channel is returned as its decimal number string. Paired with
                        // SetBSCParameter, it lets a caller read the channel, change it and
                        // compare.
                        intValue = (int)m_AAObj.BSC[1].CDMAChannel;
                        returnValue = intValue.ToString();
                        break;

                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Invalid BSC Parameter Index.");
                        returnValue = "Validation Error: Invalid BSC Parameter Index.";
                        break;
                }
            }
            else
                throw new DLSException("C2K AirAccess SetBSCParameter failed. C2K AirAccess Object not Created.");
            return returnValue;
        }

        /// <summary>
        /// Values 8 to 15 are the eight channel gains that SetBTSParameter hands to
        /// SetBTSChannelGain. POWER_LEVEL and PROPAGATION_DELAY follow them, and each writes its
        /// own BTS property.
        /// </summary>
        public enum BTSParameterIndexEnum
        {
            PN_OFFSET = 0,
            ENABLED = 1,
            IOR = 2,
            IOR_OVER_IOC = 3,
            LATITUDE = 4,
            LONGITUDE = 5,
            SID_1XRTT = 6,
            NID_1XRTT = 7,
            PILOT_CHANNEL_GAIN = 8,
            SYNC_CHANNEL_GAIN = 9,
            PAGING_CHANNEL_GAIN = 10,
            QUICK_PAGING_CHANNEL_GAIN = 11,
            MIN_FCH_CHANNEL_GAIN = 12,
            MAX_FCH_CHANNEL_GAIN = 13,
            INITIAL_FCH_CHANNEL_GAIN = 14,
            SCH_CHANNEL_GAIN = 15,
            POWER_LEVEL = 16,
            PROPAGATION_DELAY = 17,
        }

        /// <summary>
        /// The non-gain cases each write a single property of BSC[1].BTS[BTS_ID]. The gain cases go
        /// through SetBTSChannelGain, which rewrites all eight gains in one call. Parse failures
        /// and library exceptions propagate, and validation failures return DLS_ERROR.
        /// </summary>
        public DLSResultEnum SetBTSParameter(BTSParameterIndexEnum parameterIndex, int BTS_ID, string parameterValue)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                // BTS indexes are 1-based. BTS_ID must be between 1 and the BTS count, so 0 is
                // rejected.
                if (BTS_ID < 1 || BTS_ID > m_AAObj.BSC[1].BTS.Count)
                {
                    DLSMain.InstrumentAPITrace("Validation Error: BTS_ID out of valid range.");
                    return DLSResultEnum.DLS_ERROR;
                }
                int intValue = 0;
                double doubleValue = 0.0;
                double minValue = 0.0;
                double maxValue = 0.0;
                string boolString = "";
                    
                rc = DLSResultEnum.DLS_SUCCESS;
                switch (parameterIndex)
                {
                    case (BTSParameterIndexEnum.PN_OFFSET):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].PNOffset = " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // PN offsets 0 to 511 are accepted, and 512 returns DLS_ERROR without a
                        // write.
                        if (intValue >= 0 && intValue <= 511)
                            m_AAObj.BSC[1].BTS[BTS_ID].PNOffset = intValue;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS PNOffset is out of valid range of 0 to 511.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BTSParameterIndexEnum.ENABLED):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].Enabled = " + parameterValue);
                        // Because of ToLower, "TRUE", "Yes" and "no" all match, while "1", "on"
                        // and "" are rejected. A null parameterValue throws NullReferenceException
                        // at ToLower.
                        boolString = parameterValue.ToLower();
                        if (boolString.Equals("true") || boolString.Equals("yes"))
                            m_AAObj.BSC[1].BTS[BTS_ID].Enabled = true;
                        else if (boolString.Equals("false") || boolString.Equals("no"))
                            m_AAObj.BSC[1].BTS[BTS_ID].Enabled = false;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS Enabled - valid values are: true, false, yes, no.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    // IOR, IOR_OVER_IOC, LATITUDE and LONGITUDE return DLS_SUCCESS without
                    // changing the instrument.
                    case (BTSParameterIndexEnum.IOR):
                        break;

                    case (BTSParameterIndexEnum.IOR_OVER_IOC):
                        break;

                    case (BTSParameterIndexEnum.LATITUDE):
                        break;

                    case (BTSParameterIndexEnum.LONGITUDE):
                        break;

                    case (BTSParameterIndexEnum.SID_1XRTT):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].SID = " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        // SID is limited to 0 to 32767, while NID below allows the full 0 to
                        // 65535, so "40000" is rejected as a SID but accepted as a NID.
                        if (intValue >= 0 && intValue <= 32767)
                            m_AAObj.BSC[1].BTS[BTS_ID].SID = intValue;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS SID is out of valid range of 0 to 32767.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BTSParameterIndexEnum.NID_1XRTT):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].NID = " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        if (intValue >= 0 && intValue <= 65535)
                            m_AAObj.BSC[1].BTS[BTS_ID].NID = intValue;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS NID is out of valid range of 0 to 65535.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BTSParameterIndexEnum.PILOT_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.SYNC_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.PAGING_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.QUICK_PAGING_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.MIN_FCH_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.MAX_FCH_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.INITIAL_FCH_CHANNEL_GAIN):
                    case (BTSParameterIndexEnum.SCH_CHANNEL_GAIN):

                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].XXXChannelGain = " + parameterValue);
                        // One parse and one range check serve all eight gain channels, and only
                        // quick paging uses different limits. For example, -0.05 is rejected as a
                        // pilot gain because the upper bound is -0.1, while 10 is accepted as a
                        // quick paging gain.
                        doubleValue = double.Parse(parameterValue);
                        // Quick paging gain takes -5 to 22 and is later sent as an int. The other
                        // channel gains take -63 to -0.1.
                        if (parameterIndex == BTSParameterIndexEnum.QUICK_PAGING_CHANNEL_GAIN)
                        {
                            minValue = -5.0;
                            maxValue = 22.0;
                        }
                        else
                        {
                            minValue = -63.0;
                            maxValue = -0.1;
                        }
                        if (doubleValue >= minValue && doubleValue <= maxValue)
                        {
                            // The result of the gain write replaces rc, so a failure inside
                            // SetBTSChannelGain is what gets returned.
                            rc = SetBTSChannelGain(parameterIndex, BTS_ID, doubleValue); 
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS Channle Gain is out of valid range for channel " + parameterIndex);
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BTSParameterIndexEnum.POWER_LEVEL):
                        // POWER_LEVEL is not used on CDMA; it is used instead of IOR.
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].Level = " + parameterValue);
                        // The level range is -103 to -18 inclusive, with a lower bound below the
                        // -80 used for the BSC MAX_RF_POWER setting.
                        doubleValue = double.Parse(parameterValue);
                        minValue = -103.0;
                        maxValue = -18.0;
                        if (doubleValue >= minValue && doubleValue <= maxValue)                            
                            m_AAObj.BSC[1].BTS[BTS_ID].Level = doubleValue;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS Channle Gain is out of valid range for channel " + parameterIndex);
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (BTSParameterIndexEnum.PROPAGATION_DELAY):
                        DLSMain.InstrumentAPITrace("SetBTSParameter: AAC2K.BSC[1].BTS[BTS_ID].TransmitAdvanceTime = " + parameterValue);
                        // For example, -320 and 16 are accepted, while -321 and 17 return
                        // DLS_ERROR.
                        intValue = int.Parse(parameterValue);
                        // The range runs from -320 to 16 and is asymmetric, so negative values are
                        // allowed.
                        if (intValue >= -320 && intValue <= 16)
                            m_AAObj.BSC[1].BTS[BTS_ID].TransmitAdvanceTime = intValue;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: BTS TransmitAdvanceTime is out of valid range of -320 to 16.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    // Every named member has a case, so only an out-of-enum cast such as
                    // (BTSParameterIndexEnum)18 lands here.
                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Invalid BTS Parameter Index.");
                        rc = DLSResultEnum.DLS_ERROR;
                        break;
                }
            }
            else
                throw new DLSException("C2K AirAccess SetBTSParameter failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// Numbering starts at 1, so (EVDOParameterIndexEnum)0 falls through to the default case of
        /// SetEVDOParameter.
        /// </summary>
        public enum EVDOParameterIndexEnum
        {
            BAND_CLASS_EVDO = 1,
            CHANNEL_NUMBER_EVDO = 2,
            EVDO_SECTOR_ID = 3,
            SECTOR_POWER = 4,
            RF_TRANSMISSION_ENABLED = 5
        }

        /// <summary>
        /// All EVDO settings apply to AN[1].DOSector[1] only.
        /// </summary>
        public DLSResultEnum SetEVDOParameter(EVDOParameterIndexEnum parameterIndex, string parameterValue)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                int intValue = 0;
                double doubleValue = 0.0;
                string boolString = "";

                rc = DLSResultEnum.DLS_SUCCESS;
                switch (parameterIndex)
                {
                    case (EVDOParameterIndexEnum.BAND_CLASS_EVDO):
                        DLSMain.InstrumentAPITrace("SetEVDOParameter: AAC2K.AN[1].DOSector[1].ConfigureRF(bandClass) " + parameterValue);
                        // For example, "5" selects band class 5 while keeping the channel
                        // currently on the sector. A number outside 0 to 17 leaves the sector
                        // unchanged.
                        intValue = int.Parse(parameterValue);
                        if (intValue >= 0 && intValue <= 17)
                        {
                            // Changing the band or the channel also resets the sector RF power to
                            // a fixed -60.0, because ConfigureRF takes all three values.
                            m_AAObj.AN[1].DOSector[1].ConfigureRF((AABandClassEnum)intValue, m_AAObj.AN[1].DOSector[1].CDMAChannel, -60.0);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: EVDO Band Class is out of valid range of 0 to 17.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }

                        break;

                    case (EVDOParameterIndexEnum.CHANNEL_NUMBER_EVDO):
                        DLSMain.InstrumentAPITrace("SetEVDOParameter: AAC2K.AN[1].DOSector[1].ConfigureRF(channelNumber) " + parameterValue);
                        intValue = int.Parse(parameterValue);
                        if (intValue >= 0 && intValue <= 2016)
                        {                                                
                            // The current band class is read back, so only the channel and the
                            // fixed power change.
                            m_AAObj.AN[1].DOSector[1].ConfigureRF(m_AAObj.AN[1].DOSector[1].BandClass, intValue, -60.0);                            
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: EVDO Channel Number is out of valid range of 0 to 2016.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }

                        break;

                    case (EVDOParameterIndexEnum.EVDO_SECTOR_ID):
                        DLSMain.InstrumentAPITrace("SetEVDOParameter: AAC2K.AN[1].DOSector[1].SectorID = " + parameterValue);
                        // SectorID is passed through without any validation.
                        m_AAObj.AN[1].DOSector[1].SectorID = parameterValue;
                        
                        break;

                    case (EVDOParameterIndexEnum.SECTOR_POWER):
                        DLSMain.InstrumentAPITrace("SetEVDOParameter: AAC2K.AN[1].DOSector[1].SectorPower = " + parameterValue);
                        // The SectorPower range, -103 to -17 inclusive, ends one unit higher than
                        // the -18 upper bound used for the BSC MAX_RF_POWER setting.
                        doubleValue = double.Parse(parameterValue);
                        if (doubleValue >= -103.0 && doubleValue <= -17.0)
                        {                            
                            m_AAObj.AN[1].DOSector[1].SectorPower = doubleValue;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: EVDO SectorPower is out of valid range of -103 to -17dBm.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;
                    case (EVDOParameterIndexEnum.RF_TRANSMISSION_ENABLED):
                        DLSMain.InstrumentAPITrace("SetEVDOParameter: AAC2K.AN[1].DOSector[1].RFTransmissionEnabled = " + parameterValue);
                        // The same four-word rule as the BSC and BTS flags applies here, and a
                        // null parameterValue throws NullReferenceException at ToLower.
                        boolString = parameterValue.ToLower();
                        if (boolString.Equals("true") || boolString.Equals("yes"))
                            m_AAObj.AN[1].DOSector[1].RFTransmissionEnabled = true;
                        else if (boolString.Equals("false") || boolString.Equals("no"))
                            m_AAObj.AN[1].DOSector[1].RFTransmissionEnabled = false;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: EVDO DOSector RFTransmissionEnabled - valid values are: true, false, yes, no.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Invalid EVDO Parameter Index.");
                        rc = DLSResultEnum.DLS_ERROR;
                        break;
                }
            }
            else
                throw new DLSException("C2K AirAccess SetEVDOParameter failed. C2K AirAccess Object not Created.");

            return rc;
        }

        /// <summary>
        /// enableDormancyTimer is passed unchanged to every call, and the range check applies to
        /// dormancyTimerValue even when the timer is being disabled. So disabling with a value of 0
        /// reaches the instrument but still returns DLS_ERROR.
        /// </summary>
        public DLSResultEnum ConfigureEVDODormancyTimer(bool enableDormancyTimer, int dormancyTimerValue)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                // The timer is applied twice before the range check, so out-of-range values still
                // reach the instrument even though DLS_ERROR is returned. Valid values are applied
                // three times.
                m_AAObj.AN[1].ConfigureDormancyTimer(enableDormancyTimer, dormancyTimerValue);
                rc = DLSResultEnum.DLS_SUCCESS;
                m_AAObj.AN[1].ConfigureDormancyTimer(enableDormancyTimer, dormancyTimerValue);
                rc = DLSResultEnum.DLS_SUCCESS;
                // The flag and the value are concatenated with no separator, so true and 5000
                // trace as "True5000".
                DLSMain.InstrumentAPITrace("ConfigureEVDODormancyTimer: AAC2K.AN[1].ConfigureDormancyTimer(): enableDormancyTimer,  dormancyTimerValue =" 
                                            + enableDormancyTimer 
                                            + dormancyTimerValue);

                // The valid range is 1000 to 100000 inclusive.
                if (dormancyTimerValue >= 1000 && dormancyTimerValue <= 100000)
                {                    
                    m_AAObj.AN[1].ConfigureDormancyTimer(enableDormancyTimer, dormancyTimerValue);
                    rc = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Validation Error: EVDO Dormancy Timer Value is out of valid range of 1000 to 100000.");
                    rc = DLSResultEnum.DLS_ERROR;
                }

            }
            else
                throw new DLSException("C2K AirAccess ConfigureEVDODormancyTimer failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// Only a success result is produced here. The ior value is logged and not applied.
        /// </summary>
        public DLSResultEnum SetEVDOBTSIor(double ior)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.BSC[1].BTS[BTS_ID].PNOffset = " + ior);
                
                rc = DLSResultEnum.DLS_SUCCESS;

            }
            else
                throw new DLSException("C2K AirAccess SetPNOffSet failed. C2K AirAccess Object not Created.");

            return rc;
        }

        /// <summary>
        /// The values start at 1, and each maps to one case in SetPDSNParameter. Any other integer
        /// cast to this type returns DLS_ERROR.
        /// </summary>
        public enum PDSNParameterIndexEnum
        {
            CONFIGURE_PACKET_CALL = 1,
            VJ_COMPRESSION_ENABLED = 2,
        }

        public DLSResultEnum SetPDSNParameter(PDSNParameterIndexEnum parameterIndex, string parameterValue)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj!=null)
            {
                int intValue = 0;
                string boolString = "";                

                rc = DLSResultEnum.DLS_SUCCESS;
                switch (parameterIndex)
                {
                    case (PDSNParameterIndexEnum.CONFIGURE_PACKET_CALL):
                        DLSMain.InstrumentAPITrace("SetPDSNParameter: AAC2K.PDSN[1].ConfigurePacketCall() ");
                        intValue = int.Parse(parameterValue);
                        if (intValue == 0)
                        {
                            // Empty auth protocol arrays are passed by ref, as the API signature
                            // requires. Only a value of 0 (SimpleIPOnly) is accepted.
                            AAPPPAuthProtocolEnum[] pppAuthProtocolsDevice1 = new AAPPPAuthProtocolEnum[0];
                            AAPPPAuthProtocolEnum[] pppAuthProtocolsDevice2 = new AAPPPAuthProtocolEnum[0];
                            m_AAObj.PDSN[1].ConfigurePacketCall(AAIPServiceTypeEnum.AAIPServiceType_SimpleIPOnly, 
                                                                AAUmPPPAuthModeEnum.AAUmPPPAuthMode_Default,
                                                                ref pppAuthProtocolsDevice1, 
                                                                ref pppAuthProtocolsDevice2,
                                                                0);                            
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error:  We only support parameterValue = 0(AAIPServiceTypeEnum.AAIPServiceType_SimpleIPOnly).");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    case (PDSNParameterIndexEnum.VJ_COMPRESSION_ENABLED):
                        DLSMain.InstrumentAPITrace("SetPDSNParameter: AAC2K.AN[1].PDSN[1].VJCompressionEnabled = ) " + parameterValue);
                        boolString = parameterValue.ToLower();
                        if (boolString.Equals("true") || boolString.Equals("yes"))
                            m_AAObj.PDSN[1].VJCompressionEnabled = true;
                        else if (boolString.Equals("false") || boolString.Equals("no"))
                            m_AAObj.PDSN[1].VJCompressionEnabled = false;
                        else
                        {
                            DLSMain.InstrumentAPITrace("Validation Error: PDSN VJCompressionEnabled - valid values are: true, false, yes, no.");
                            rc = DLSResultEnum.DLS_ERROR;
                        }
                        break;

                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Invalid PDSN Parameter Index.");
                        rc = DLSResultEnum.DLS_ERROR;
                        break;
                }
            }
            else
                throw new DLSException("C2K AirAccess SetPDSNParameter failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// Both addresses are passed as strings with no parsing or checking here. Any rejection
        /// comes from the library as an exception, because DLS_ERROR is never returned.
        /// </summary>
        public DLSResultEnum ConfigureIPAddressForMobile(string fromIPAddress, string toIPAddress)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("ConfigureIPAddressForMobile: AAC2K.PDSN[1].ConfigureIPAddressForMobile from:" + fromIPAddress + "to:" + toIPAddress);
                m_AAObj.PDSN[1].ConfigureIPAddressForMobile(fromIPAddress, toIPAddress);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess ConfigureIPAddressForMobile failed. C2K AirAccess Object not Created.");
            return rc;
        }



        /// <summary>
        /// The same mode settings are applied to every personality in the collection. rc reflects
        /// the last personality processed. If the collection is empty, DLS_ERROR is returned.
        /// </summary>
        public DLSResultEnum ConfigureEVDOPersonality(int CDMANetworkMode)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality for CDMA Network Mode:" + CDMANetworkMode);
                // The network mode is tested inside the loop. An unsupported mode therefore logs
                // one validation error per personality rather than one per call, and a mode that
                // succeeds configures every personality in turn.
                foreach (AAPersonality personality in m_AAObj.Personality)
                {
                    switch (CDMANetworkMode)
                    {
                        // The case labels cast the enum values to int because CDMANetworkMode
                        // arrives as an int. CDMA_NETWORK_1XRTT (0) has no case and falls to the
                        // default branch.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_0:
                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            // Rev 0 uses the RevA subtypes for all four MACs, with the Rev 0
                            // attribute sets that follow.
                            personality.ConfigureMACLayerProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_CCMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_ACMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_FTCMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_RTCMAC_RevA);                           


                            // The names and values are paired by index, so the two arrays must
                            // stay the same length and order. Here there are 4 names and 4 values.
                            AA_FTCMACAttributeEnum[] ftcMacAttribNames = new AA_FTCMACAttributeEnum[] { AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_multiSlotPacketSize,
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID,
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValues = new string[] { "16", "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNames, ref ftcMacAttribValues);


                            AA_RTCMACAttributeEnum[] rtcMacAttribNames = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_maxPayloadSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_initialT2PInflow,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_maximumT2POutflow,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_receivedQueueSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_t2pTransition,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_tsStepDown,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_transmitQueueSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_activeChannelMACID};

                            // There are 8 names and 8 hex-string values, again paired by index.
                            string[] rtcMacAttribValues = new string[] { "0x80", "0x40", "0x20", "0x08", "0x08", "0x10", "0x20", "0xFF" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNames, ref rtcMacAttribValues);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        // Rev A changes the forward and reverse traffic MAC subtypes to MFPA and
                        // drops multiSlotPacketSize from the forward attributes. It also replaces
                        // the eight reverse attributes with the two MACID flags.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_A:
                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            personality.ConfigureMACLayerProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_CCMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_ACMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_FTCMAC_MFPA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_RTCMAC_MFPA);

                            AA_FTCMACAttributeEnum[] ftcMacAttribNamesRevA = new AA_FTCMACAttributeEnum[] {AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                               AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID, 
                                                                                                               AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValuesRevA = new string[] { "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNamesRevA, ref ftcMacAttribValuesRevA);

                            AA_RTCMACAttributeEnum[] rtcMacAttribNamesRevA = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_QPSKPocketsOnly_MACID,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_UseRPCFields_MACID};

                            string[] rtcMacAttribValuesRevA = new string[] { "1", "0" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNamesRevA, ref rtcMacAttribValuesRevA);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EHRPD:
                            // This sets eHRPD capability on the access network once for each
                            // personality, not once per call.
                            m_AAObj.AN[1].eHRPDCapable = true;

                            AA_StreamAttributeEnum[] streamAttribNames = new AA_StreamAttributeEnum[] { AA_StreamAttributeEnum.AAAttribute_Stream_0_Application,
                                                                                                            AA_StreamAttributeEnum.AAAttribute_Stream_2_Application,
                                                                                                            AA_StreamAttributeEnum.AAAttribute_Stream_3_Application};

                            string[] streamAttribValues = new string[] { "Not Selected", "Enhanced MultiFlow Packet Application (SN)", "Not Selected" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureStreamProtocol()");
                            // The stream protocol is configured before the MAC layer, with stream
                            // 2 carrying the EMPA application and streams 0 and 3 unselected.
                            personality.ConfigureStreamProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_Stream_EMPAStream, ref streamAttribNames, ref streamAttribValues);
                            
                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            // After the stream setup, eHRPD applies the same MAC subtypes and the
                            // same forward and reverse attribute sets as Rev A.
                            personality.ConfigureMACLayerProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_CCMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_ACMAC_RevA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_FTCMAC_MFPA,
                                                                    AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_RTCMAC_MFPA);

                            AA_FTCMACAttributeEnum[] ftcMacAttribNamesEhrpd = new AA_FTCMACAttributeEnum[] {AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                                AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID, 
                                                                                                                AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValuesEhrpd = new string[] { "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNamesEhrpd, ref ftcMacAttribValuesEhrpd);


                            AA_RTCMACAttributeEnum[] rtcMacAttribNamesEhrpd = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_QPSKPocketsOnly_MACID,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_UseRPCFields_MACID};

                            string[] rtcMacAttribValuesEhrpd = new string[] { "1", "0" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNamesEhrpd, ref rtcMacAttribValuesEhrpd);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        // Rev B is rejected for every personality, and no instrument call is made
                        // for it.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_B:
                            DLSMain.InstrumentAPITrace("Validation Error: CDMA Network Mode - EVDO RevB is not supported yet.");
                            rc = DLSResultEnum.DLS_ERROR;
                            break;

                        default:
                            DLSMain.InstrumentAPITrace("Validation Error: Invalid CDMA Network Mode for EVDO Personality.");
                            rc = DLSResultEnum.DLS_ERROR;
                            break;
                    }
                }
            }            
            else
            {
                throw new DLSException("C2K AirAccess ConfigureEVDOPersonality failed. C2K AirAccess Object not Created.");
            }

            // The mode does not change inside the loop, so each iteration reaches the same result
            // unless a library call throws. The last-personality rule only makes a difference for
            // an empty collection, which returns the initial DLS_ERROR.
            return rc;
        }

        /// <summary>
        /// This overload takes its MAC subtypes from the caller and, for eHRPD, the stream 2
        /// application. The attribute sets are the same fixed ones as the overload above.
        /// </summary>
        public DLSResultEnum ConfigureEVDOPersonality(int CDMANetworkMode, AAProtocolSubtypeEnum CCMAC, AAProtocolSubtypeEnum ACMAC,
                                                        AAProtocolSubtypeEnum FTCMAC, AAProtocolSubtypeEnum RTCMAC, string strStream2App)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality for CDMA Network Mode:" + CDMANetworkMode);
                foreach (AAPersonality personality in m_AAObj.Personality)
                {
                    switch (CDMANetworkMode)
                    {
                        // The case labels match the first overload, so Rev B and unknown modes are
                        // rejected in the same way and 1XRTT again has no case.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_0:
                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            // The caller's subtypes are applied as given, and nothing here checks
                            // that they suit the chosen mode. Any rejection comes from the library
                            // as an exception.
                            personality.ConfigureMACLayerProtocol(CCMAC, ACMAC, FTCMAC, RTCMAC);


                            AA_FTCMACAttributeEnum[] ftcMacAttribNames = new AA_FTCMACAttributeEnum[] { AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_multiSlotPacketSize,
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID,
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValues = new string[] { "16", "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNames, ref ftcMacAttribValues);


                            AA_RTCMACAttributeEnum[] rtcMacAttribNames = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_maxPayloadSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_initialT2PInflow,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_maximumT2POutflow,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_receivedQueueSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_t2pTransition,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_tsStepDown,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_transmitQueueSize,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_activeChannelMACID};

                            string[] rtcMacAttribValues = new string[] { "0x80", "0x40", "0x20", "0x08", "0x08", "0x10", "0x20", "0xFF" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNames, ref rtcMacAttribValues);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        // Rev A differs from Rev 0 here only in the attribute sets, because the
                        // MAC subtypes now come from the arguments.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_A:
                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            personality.ConfigureMACLayerProtocol(CCMAC, ACMAC, FTCMAC, RTCMAC);

                            AA_FTCMACAttributeEnum[] ftcMacAttribNamesRevA = new AA_FTCMACAttributeEnum[] {AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID, 
                                                                                                            AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValuesRevA = new string[] { "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNamesRevA, ref ftcMacAttribValuesRevA);

                            AA_RTCMACAttributeEnum[] rtcMacAttribNamesRevA = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_QPSKPocketsOnly_MACID,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_UseRPCFields_MACID};

                            string[] rtcMacAttribValuesRevA = new string[] { "1", "0" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNamesRevA, ref rtcMacAttribValuesRevA);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        // As in the other overload, eHRPDCapable on AN[1] is set again for each
                        // personality before its stream protocol is configured.
                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EHRPD:
                            m_AAObj.AN[1].eHRPDCapable = true;

                            AA_StreamAttributeEnum[] streamAttribNames = new AA_StreamAttributeEnum[] { AA_StreamAttributeEnum.AAAttribute_Stream_0_Application,
                                                                                                            AA_StreamAttributeEnum.AAAttribute_Stream_2_Application,
                                                                                                            AA_StreamAttributeEnum.AAAttribute_Stream_3_Application};

                            // strStream2App is passed through as given. The value must be one the
                            // API accepts.
                            string[] streamAttribValues = new string[] { "Not Selected", strStream2App, "Not Selected" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureStreamProtocol()");
                            personality.ConfigureStreamProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_Stream_EMPAStream, ref streamAttribNames, ref streamAttribValues);

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureMACLayerProtocol()");
                            personality.ConfigureMACLayerProtocol(CCMAC, ACMAC, FTCMAC, RTCMAC);

                            AA_FTCMACAttributeEnum[] ftcMacAttribNamesEhrpd = new AA_FTCMACAttributeEnum[] {AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_queueSize, 
                                                                                                                AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_activeChannelMACID, 
                                                                                                                AA_FTCMACAttributeEnum.AAAttribute_FTCMAC_numSoftHandoff0_MACID};

                            string[] ftcMacAttribValuesEhrpd = new string[] { "8", "8", "16" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureForwardTrafficChannelMACProtocol()");
                            personality.ConfigureForwardTrafficChannelMACProtocol(ref ftcMacAttribNamesEhrpd, ref ftcMacAttribValuesEhrpd);


                            AA_RTCMACAttributeEnum[] rtcMacAttribNamesEhrpd = new AA_RTCMACAttributeEnum[] { AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_QPSKPocketsOnly_MACID,
                                                                                                            AA_RTCMACAttributeEnum.AAAttribute_RTCMAC_UseRPCFields_MACID};

                            string[] rtcMacAttribValuesEhrpd = new string[] { "1", "0" };

                            DLSMain.InstrumentAPITrace("ConfigureEVDOPersonality - ConfigureReverseTrafficChannelMACProtocol()");
                            personality.ConfigureReverseTrafficChannelMACProtocol(ref rtcMacAttribNamesEhrpd, ref rtcMacAttribValuesEhrpd);
                            rc = DLSResultEnum.DLS_SUCCESS;
                            break;

                        case (int)CDMANetworkModeEnum.CDMA_NETWORK_EVDO_REV_B:
                            DLSMain.InstrumentAPITrace("Validation Error: CDMA Network Mode - EVDO RevB is not supported yet.");
                            rc = DLSResultEnum.DLS_ERROR;
                            break;

                        default:
                            DLSMain.InstrumentAPITrace("Validation Error: Invalid CDMA Network Mode for EVDO Personality.");
                            rc = DLSResultEnum.DLS_ERROR;
                            break;
                    }
                }
            }
            else
            {
                throw new DLSException("C2K AirAccess ConfigureEVDOPersonality failed. C2K AirAccess Object not Created.");
            }

            return rc;
        }



        /// <summary>
        /// The values are flags, so combinations are possible, but CDMAConnect only handles a
        /// single flag at a time.
        /// </summary>
        [Flags]
        public enum TechnologyModeEnum
        {
            /// <summary>
            /// The two bits let StopCallProcessing mask with 1X | EVDO, which is 0x03. A value of 0
            /// has no name and stands for a mode that has not been set, which CDMAConnect traces as
            /// wrong and does not initialize.
            /// </summary>
            TECHNOLOGY_CDMA_1X = 0x01,
            TECHNOLOGY_CDMA_EVDO = 0x02,
        }

        /// <summary>
        /// ConfigureEVDOPersonality compares its int argument against these values, so the
        /// numbering must stay stable.
        /// </summary>
        public enum CDMANetworkModeEnum
        {
            /// <summary>
            /// CDMA_NETWORK_1XRTT has no case in either ConfigureEVDOPersonality overload, so
            /// passing 0 there returns DLS_ERROR.
            /// </summary>
            CDMA_NETWORK_1XRTT = 0,
            CDMA_NETWORK_EVDO_REV_0 = 1,
            CDMA_NETWORK_EVDO_REV_A = 2,
            CDMA_NETWORK_EVDO_REV_B = 3,
            CDMA_NETWORK_EHRPD = 4
        }

        // PacketCallStatusType - Used as an internal enum that is related to the packet data call state
        // of the call box.
        public enum PacketCallStatusType
        {
            /// <summary>
            /// GetPacketCallState returns NULL (3) both for an idle PDSN and for any state it does
            /// not list. The values start at 1, so 0 never comes back from that method.
            /// </summary>
            PACKET_CALL_STATUS_ACTIVE = 1,
            PACKET_CALL_STATUS_DORMANT = 2,
            PACKET_CALL_STATUS_NULL = 3,
            PACKET_CALL_STATUS_TERMINATING_PPP = 4,
            PACKET_CALL_STATUS_SETTING_UP_PPP = 5
        }

        /// <summary>
        /// The nine members, 0 to 8, span the same range that SetBSCParameter accepts for
        /// SELECT_PROTOCOL. CreateCDMAMessage passes a member of this enum to the library.
        /// </summary>
        public enum ProtocolEnum
        {
            AAProtocol_IS_2000_Rev0 = 0,
            AAProtocol_IS_95B = 1,
            AAProtocol_TSB_74 = 2,
            AAProtocol_J_STD_008 = 3,
            AAProtocol_IS_683A = 4,
            AAProtocol_IS_637A = 5,
            AAProtocol_IS_801 = 6,
            AAProtocol_MobileIP = 7,
            AAProtocol_IS_856 = 8,                        // HDR-SDO    
        }

        /// <summary>
        /// Only the first member has an explicit value, so the others take 1, 2 and 3 in order.
        /// </summary>
        public enum LogicalChannelEnum
        {
		    AALogicalChannel_f_csch = 0,
		    AALogicalChannel_f_dsch,
		    AALogicalChannel_r_csch,
		    AALogicalChannel_r_dsch,
        }

        /// <summary>
        /// Only the first member has an explicit value, and the rest follow consecutively under the
        /// enum rules. Inserting or reordering a member therefore shifts the number of every member
        /// after it, and with it the value CreateCDMAMessage passes on.
        /// </summary>
        public enum CDMAMessageEnum
        {
            CDMAMessage_Registration = 0,
		    CDMAMessage_Order,
		    CDMAMessage_DataBurst,
		    CDMAMessage_Origination,
		    CDMAMessage_PageResponse,
		    CDMAMessage_AuthenticationChallengeResponse,
		    CDMAMessage_StatusResponse,
		    CDMAMessage_TMSIAssignmentCompletion,
		    CDMAMessage_PACACancel,
		    CDMAMessage_ExtStatusResponse,
		    CDMAMessage_SyncChannel,
		    CDMAMessage_SystemParameters,
		    CDMAMessage_AccessParameters,
		    CDMAMessage_CDMAChannelList,
		    CDMAMessage_NeighborList,
		    CDMAMessage_ChannelAssignment,
		    CDMAMessage_AuthenticationChallenge,
		    CDMAMessage_SSDUpdate,
		    CDMAMessage_FeatureNotification,
		    CDMAMessage_ExtSystemParameters,
		    CDMAMessage_ExtNeighborList,
		    CDMAMessage_StatusRequest,
		    CDMAMessage_ServiceRedirection,
		    CDMAMessage_GeneralPage,
		    CDMAMessage_GlobalServiceRedirection,
		    CDMAMessage_TMSIAssignment,
		    CDMAMessage_PACA,
		    CDMAMessage_ExtChannelAssignment,
		    CDMAMessage_GenNeighborList,
		    CDMAMessage_UserZoneID,
		    CDMAMessage_PrivateNeighborList,
		    CDMAMessage_ServiceRelease,
		    CDMAMessage_ExtGlobalServiceRedirection,
		    CDMAMessage_ExtCDMAChannelList,
		    CDMAMessage_UserZoneReject,
		    CDMAMessage_AlertWithInformation,
		    CDMAMessage_InTrafficSystemParameters,
		    CDMAMessage_NeighborListUpdate,
		    CDMAMessage_SendBurstDTMF,
		    CDMAMessage_PowerControlParameters,
		    CDMAMessage_RetrieveParameters,
		    CDMAMessage_SetParameters,
		    CDMAMessage_FlashWithInformation,
		    CDMAMessage_MobileStationRegistered,
		    CDMAMessage_ExtHandoffDirection,
		    CDMAMessage_ServiceRequest,
		    CDMAMessage_ServiceResponse,
		    CDMAMessage_ServiceConnect,
		    CDMAMessage_SupplementalChannelAssignment,
		    CDMAMessage_PowerControl,
		    CDMAMessage_ExtNeighborListUpdate,
		    CDMAMessage_CandidateFrequencySearchRequest,
		    CDMAMessage_CandidateFrequencySearchControl,
		    CDMAMessage_PowerUpFunction,
		    CDMAMessage_PowerUpFunctionCompletion,
		    CDMAMessage_GenHandoffDirection,
		    CDMAMessage_ResourceAllocation,
		    CDMAMessage_ExtRelease,
		    CDMAMessage_UnivHandoffDirection,
		    CDMAMessage_ExtSupplementalChannelAssignment,
		    CDMAMessage_MobileAssistedBurstOperationParameters,
		    CDMAMessage_UserZoneUpdate,
		    CDMAMessage_PilotStrengthMeasurement,
		    CDMAMessage_PowerMeasurementReport,
		    CDMAMessage_Status,
		    CDMAMessage_OriginationContinuation,
		    CDMAMessage_HandoffCompletion,
		    CDMAMessage_ParametersResponse,
		    CDMAMessage_ServiceConnectCompletion,
		    CDMAMessage_ServiceOptionControl,
		    CDMAMessage_SupplementalChannelRequest,
		    CDMAMessage_CandidateFrequencySearchResponse,
		    CDMAMessage_CandidateFrequencySearchReport,
		    CDMAMessage_PeriodicPilotStrengthMeasurement,
		    CDMAMessage_OuterLoopReport,
		    CDMAMessage_ResourceRequest,
		    CDMAMessage_ExtReleaseResponse,
		    CDMAMessage_ResourceReleaseRequest,
		    CDMAMessage_UserZoneUpdateRequest,
		    CDMAMessage_ConfigurationRequest,
		    CDMAMessage_DownloadRequest,
		    CDMAMessage_MSKeyRequest,
		    CDMAMessage_KeyGenerationRequest,
		    CDMAMessage_ReAuthenticateRequest,
		    CDMAMessage_CommitRequest,
		    CDMAMessage_ProtocolCapabilityRequest,
		    CDMAMessage_SSPRConfigurationRequest,
		    CDMAMessage_SSPRDownloadRequest,
		    CDMAMessage_ValidationRequest,
		    CDMAMessage_OTAPARequest,
		    CDMAMessage_ConfigurationResponse,
		    CDMAMessage_DownloadResponse,
		    CDMAMessage_MSKeyResponse,
		    CDMAMessage_KeyGenerationResponse,
		    CDMAMessage_ReAuthenticateResponse,
		    CDMAMessage_CommitResponse,
		    CDMAMessage_ProtocolCapabilityResponse,
		    CDMAMessage_SSPRConfigurationResponse,
		    CDMAMessage_SSPRDownloadResponse,
		    CDMAMessage_ValidationResponse,
		    CDMAMessage_OTAPAResponse,
		    CDMAMessage_SMSPointToPoint,
		    CDMAMessage_SMSAcknowledgement,
		    CDMAMessage_SMSBroadcast,
		    CDMAMessage_AgentSolicitation,
		    CDMAMessage_AgentAdvertisement,
		    CDMAMessage_RegistrationRequest,
		    CDMAMessage_RegistrationResponse,
		    CDMAMessage_PositionDeterminationData,
		    CDMAMessage_ConnectionDeny,
		    CDMAMessage_MEIDUnivHandoffDirection,
		    CDMAMessage_MEIDExtChannelAssignment,
		    CDMAMessage_ExtProtocolCapabilityResponse,
		    CDMAMessage_ACAck,
		    CDMAMessage_ANKeyComplete,
		    CDMAMessage_ApplicationData,
		    CDMAMessage_ATKeyComplete,
		    CDMAMessage_AttributeOverride,
		    CDMAMessage_AttributeOverrideResponse,
		    CDMAMessage_AttributeUpdateAccept,
		    CDMAMessage_AttributeUpdateReject,
		    CDMAMessage_AttributeUpdateRequest,
		    CDMAMessage_BroadcastReverseRateLimit,
		    CDMAMessage_ConfigurationComplete,
		    CDMAMessage_ConfigurationStart,
		    CDMAMessage_ConnectionClose,
		    CDMAMessage_ConnectionFailureReport,
		    CDMAMessage_ConnectionFailureReportAck,
		    CDMAMessage_ConnectionRequest,
		    CDMAMessage_DataOverSignaling,
		    CDMAMessage_DataOverSignalingAck,
		    CDMAMessage_DataReady,
		    CDMAMessage_DataReadyAck,
		    CDMAMessage_DeletePersonality,
		    CDMAMessage_DeletePersonalityAck,
		    CDMAMessage_FixedModeEnable,
		    CDMAMessage_FixedModeXoff,
		    CDMAMessage_FwdReservationAck,
		    CDMAMessage_FwdReservationOff,
		    CDMAMessage_FwdReservationOn,
		    CDMAMessage_Grant,
		    CDMAMessage_HardwareIDRequest,
		    CDMAMessage_HardwareIDResponse,
		    CDMAMessage_KeepAliveRequest,
		    CDMAMessage_KeepAliveResponse,
		    CDMAMessage_KeyRequest,
		    CDMAMessage_KeyResponse,
		    CDMAMessage_LocationAssignment,
		    CDMAMessage_LocationComplete,
		    CDMAMessage_LocationNotification,
		    CDMAMessage_LocationRequest,
		    CDMAMessage_LockConfiguration,
		    CDMAMessage_LockConfigurationAck,
		    CDMAMessage_Nak,
		    CDMAMessage_Page,
		    CDMAMessage_QuickConfig,
		    CDMAMessage_Redirect,
		    CDMAMessage_Request,
		    CDMAMessage_Reset,
		    CDMAMessage_ResetAck,
		    CDMAMessage_ResetReport,
		    CDMAMessage_ResetRxComplete,
		    CDMAMessage_ResetRxIndication,
		    CDMAMessage_ResetTxComplete,
		    CDMAMessage_ResetTxIndication,
		    CDMAMessage_ResetTxIndicationAck,
		    CDMAMessage_ReservationAccept,
		    CDMAMessage_ReservationOffRequest,
		    CDMAMessage_ReservationOnRequest,
		    CDMAMessage_ReservationReject,
		    CDMAMessage_RevReservationOff,
		    CDMAMessage_RevReservationOn,
		    CDMAMessage_RouteUpdate,
		    CDMAMessage_RouteUpdateRequest,
		    CDMAMessage_RTCAck,
		    CDMAMessage_SectorParameters,
		    CDMAMessage_SessionClose,
		    CDMAMessage_SoftConfigurationComplete,
		    CDMAMessage_StorageBLOBAssignment,
		    CDMAMessage_StorageBLOBComplete,
		    CDMAMessage_StorageBLOBNotification,
		    CDMAMessage_StorageBLOBRequest,
		    CDMAMessage_Sync,
		    CDMAMessage_TrafficChannelAssignment,
		    CDMAMessage_TrafficChannelComplete,
		    CDMAMessage_UATIAssignment,
		    CDMAMessage_UATIComplete,
		    CDMAMessage_UATIRequest,
		    CDMAMessage_UnicastReverseRateLimit,
		    CDMAMessage_UnLockConfiguration,
		    CDMAMessage_UnLockConfigurationAck,
		    CDMAMessage_XoffRequest,
		    CDMAMessage_XoffResponse,
		    CDMAMessage_XonRequest,
		    CDMAMessage_XonResponse,
		    CDMAMessage_FETAPParameterAssignment,
		    CDMAMessage_FETAPStatsClearRequest,
		    CDMAMessage_FETAPStatsGetRequest,
		    CDMAMessage_FETAPParameterComplete,
		    CDMAMessage_FETAPStatsClearResponse,
		    CDMAMessage_FETAPStatsGetResponse,
		    CDMAMessage_FTAPParameterAssignment,
		    CDMAMessage_FTAPStatsClearRequest,
		    CDMAMessage_FTAPStatsGetRequest,
		    CDMAMessage_FTAPParameterComplete,
		    CDMAMessage_FTAPStatsClearResponse,
		    CDMAMessage_FTAPStatsGetResponse,
		    CDMAMessage_RETAPParameterAssignment,
		    CDMAMessage_RETAPStatsClearRequest,
		    CDMAMessage_RETAPStatsGetRequest,
		    CDMAMessage_RETAPParameterComplete,
		    CDMAMessage_RETAPStatsClearResponse,
		    CDMAMessage_RETAPStatsGetResponse,
		    CDMAMessage_RTAPParameterAssignment,
		    CDMAMessage_RTAPParameterComplete,
		    CDMAMessage_RLPPacket,
		    CDMAMessage_Flush,
		    CDMAMessage_CarrierRequest,
		    CDMAMessage_ReverseCDMAChannelDropped,
		    CDMAMessage_ReverseCDMAChannelDroppedAck,
		    CDMAMessage_MultiLinkNak,
		    CDMAMessage_OtherRATNeighborList,
        }

        

        /// <summary>
        /// Returns the library's CDMAMessage object, which SendMessage accepts back as an object.
        /// On a null m_AAObj the method throws rather than returning null.
        /// </summary>
        public CDMAMessage CreateCDMAMessage(CDMAMessageEnum CDMAMessageType, ProtocolEnum AAProtocolType, LogicalChannelEnum AALogicChaType)
        {
            CDMAMessage msg = null;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.CreateCDMAMessage()");

                // Passing the local enums relies on their numeric values matching the library
                // types they are converted to.
                msg = m_AAObj.CreateCDMAMessage(CDMAMessageType, AAProtocolType, AALogicChaType);                
            }
            else
                throw new DLSException("C2K AirAccess SendMessage failed. C2K AirAccess Object not Created.");

            return msg;
        }

        /// <summary>
        /// SMSMessage is typed object, so its type is checked only by the cast at run time.
        /// </summary>
        public DLSResultEnum SendMessage(bool AckReqEnabled, object SMSMessage)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            // The cast runs before the null check, so a non-CDMAMessage argument throws
            // InvalidCastException even when no AA object exists.
            CDMAMessage newMessage = (CDMAMessage)SMSMessage;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.MSC.SMS.SendMessage()");

                m_AAObj.MSC.SMS.SendMessage(AckReqEnabled, newMessage);
            }
            else
                throw new DLSException("C2K AirAccess SendMessage failed. C2K AirAccess Object not Created.");
            // This assignment runs only when the else branch did not throw, so it is reached only
            // after SendMessage returned without an exception.
            rc = DLSResultEnum.DLS_SUCCESS;

            return rc;
        }

        /// <summary>
        /// The six parts are passed through without range checks, so for example a month of 13 goes
        /// to the library as it is.
        /// </summary>
        public DLSResultEnum SetCDMASystemTime(int Year, int Month, int Date, int Hour, int Minute, int Second)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                // The parts are concatenated with no separators, so in the trace a month of 1
                // followed by day 12 looks the same as month 11 followed by day 2.
                DLSMain.InstrumentAPITrace("AAC2K.SetCDMASystemTime() =" + Year + Month + Date + Hour + Minute + Second);
                m_AAObj.SetCDMASystemTime(Year, Month, Date, Hour, Minute, Second);

                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess SetCDMASystemTime failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// MS_Registered is read once without waiting. ForceRegistration is the method in this
        /// class that waits for a registration to finish.
        /// </summary>
        public bool IsMSRegistered()
        {
            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.IsMSRegistered() ");
                return m_AAObj.MSC.MS_Registered;
            }
            else
                throw new DLSException("C2K AirAccess IsMSRegistered failed. C2K AirAccess Object not Created.");
        }

        /// <summary>
        /// The address is returned exactly as PDSN[1] reports it. Nothing here checks that a PPP
        /// session is up first.
        /// </summary>
        public string GetPPPSessionMSIPAddress()
        {
            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("Get AAC2K.PDSN[1].MS_IPAddress() ");
                return m_AAObj.PDSN[1].MS_IPAddress;
            }
            else
                throw new DLSException("C2K AirAccess GetPPPSessionMSIPAddress failed. C2K AirAccess Object not Created.");
        }

        // Code to Manage the AA Even Second Event ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        internal string m_EvenSecondEventSyncLockString = "unique id for this class";

        /// <summary>
        /// The event is raised from m_AAObj_OnEvenSecondEvent while the lock on
        /// m_EvenSecondEventSyncLockString is held, and the timestamp string is forwarded as
        /// received.
        /// </summary>
        public event C2KAAEvenSecondEventHandler C2KAAEvenSecondEvent;

        //Note: Some instruments as an option allow disabling/enabling AA Event depending upon the Application requirement.
        public bool EvenSecondEventEnabled
        {
            get
            {
                // The lock is taken on a string field, and string literals are interned. Any other
                // code that locks on the same literal shares this lock.
                lock (m_EvenSecondEventSyncLockString)     // lock the event for reading/write from this object
                {
                    // m_AAObj is used without a null check, so after CloseAA this getter and the
                    // setter throw NullReferenceException rather than DLSException.
                    return m_AAObj.EvenSecondEventEnabled;
                }
            }
            set
            {
                lock (m_EvenSecondEventSyncLockString)     // lock the event for reading/write from this object
                {
                    DLSMain.InstrumentAPITrace("C2K AA set EvenSecondEventEnabled = " + value);
                    m_AAObj.EvenSecondEventEnabled = value;
                }
            }
        }

        // Called fromthe Call Back handler
        public void m_AAObj_OnEvenSecondEvent(string timeStamp)
        {
            // Note: As multiple thread can use the same instance of this class thereby same AA Event, it is
            // recommended to sync EVEN SECOND EVENT and unsubscribing this event from the client process.
            // AA Even Second Callback event and subscirbing/unsubsribing must be syncronized using lock scope
            // So in all the score dealing with the Event should use lock stagement with same syncronuization
            // object(m_EvenSecondEventSyncLockString) 
            lock (m_EvenSecondEventSyncLockString)
            {
                // Raising the event under the lock serializes it with EvenSecondEventEnabled
                // changes. A handler that blocks will stall other threads trying to toggle the
                // event.
                if (C2KAAEvenSecondEvent != null)
                    C2KAAEvenSecondEvent(timeStamp);
            }
        }



        /// <summary>
        /// The three arrays are passed by ref straight through to PGW.ConfigureAPNList, so the
        /// caller's variables receive any array the library assigns back.
        /// </summary>
        public DLSResultEnum eHRPDPGWConfigureAPNList(string DefaultAPN, ref string[] PGW1APNList, ref string[] PGW2APNList, ref string[] PGW3APNList)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                // The arrays concatenate as type names, not contents, so this trace shows only
                // DefaultAPN in a useful form.
                DLSMain.InstrumentAPITrace("AAC2K.eHRPDPGWConfigureAPNList()" + DefaultAPN + PGW1APNList + PGW2APNList + PGW3APNList);
                m_AAObj.PGW.ConfigureAPNList(DefaultAPN, ref PGW1APNList, ref PGW2APNList, ref PGW3APNList);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess eHRPDPGWConfigureAPNList() failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// FilePath is passed to the library unchanged and is appended to the trace with no
        /// separator.
        /// </summary>
        public DLSResultEnum SaveTestDatabase(string FilePath)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.SaveTestDatabase()" + FilePath);
                m_AAObj.SaveTestDatabase(FilePath);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess SaveTestDatabase() failed. C2K AirAccess Object not Created.");
            return rc;
        }

        public DLSResultEnum eHRPDPGWConfigureUEIPAddress(int PGW1IPAddressType, string PGW1FromIPAddress, string PGW1ToIPAddress,
           int PGW2IPAddressType, string PGW2FromIPAddress, string PGW2ToIPAddress,
           int PGW3IPAddressType, string PGW3FromIPAddress, string PGW3ToIPAddress)
        {
            // This starts as success. Each PGW is handled independently, so an invalid type on one
            // PGW does not stop the others from being configured, and DLS_ERROR is still returned.
            DLSResultEnum rc = DLSResultEnum.DLS_SUCCESS;

            if (m_AAObj == null)
            {
                throw new DLSException("C2K AirAccess eHRPDPGWConfigureUEIPAddress() failed. C2K AirAccess Object not Created.");
            }
            DLSMain.InstrumentAPITrace("AAC2K.eHRPDPGWConfigureUEIPAddress()" + PGW1IPAddressType + PGW1FromIPAddress + PGW1ToIPAddress
                + PGW2IPAddressType + PGW2FromIPAddress + PGW2ToIPAddress
                + PGW3IPAddressType + PGW3FromIPAddress + PGW3ToIPAddress);
            if (PGW1IPAddressType == 0)
            {
                // IPv4 ranges go in the first pair of address arguments and IPv6 ranges in the
                // second pair, with the unused pair left empty.
                m_AAObj.PGW[1].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW1IPAddressType, PGW1FromIPAddress, PGW1ToIPAddress, "", "");
            }
            else if (PGW1IPAddressType == 1)
            {
                // The integer type is cast to the library's AAIPAddressTypeEnum, so 0 and 1 are
                // taken to be its IPv4 and IPv6 members, as the error text below names them.
                m_AAObj.PGW[1].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW1IPAddressType, "", "", PGW1FromIPAddress, PGW1ToIPAddress);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Validation Error: Invalide AA IP Address Type for PGW 1. Valid values are AAIPAddress_IPv4(0) and AAIPAddress_IPv6(1).");
                rc = DLSResultEnum.DLS_ERROR;
            }

            if (PGW2IPAddressType == 0)
            {
                m_AAObj.PGW[2].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW2IPAddressType, PGW2FromIPAddress, PGW2ToIPAddress, "", "");
            }
            else if (PGW2IPAddressType == 1)
            {
                m_AAObj.PGW[2].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW2IPAddressType, "", "", PGW2FromIPAddress, PGW2ToIPAddress);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Validation Error: Invalide AA IP Address Type for PGW 2. Valid values are AAIPAddress_IPv4(0) and AAIPAddress_IPv6(1).");
                rc = DLSResultEnum.DLS_ERROR;
            }

            if (PGW3IPAddressType == 0)
            {
                m_AAObj.PGW[3].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW3IPAddressType, PGW3FromIPAddress, PGW3ToIPAddress, "", "");
            }
            else if (PGW3IPAddressType == 1)
            {
                m_AAObj.PGW[3].ConfigureUEIPAddress((AAIPAddressTypeEnum)PGW3IPAddressType, "", "", PGW3FromIPAddress, PGW3ToIPAddress);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Validation Error: Invalide AA IP Address Type for PGW 3. Valid values are AAIPAddress_IPv4(0) and AAIPAddress_IPv6(1).");
                rc = DLSResultEnum.DLS_ERROR;
            }

            return rc;
        }

        // Close AA
        public DLSResultEnum CloseAA()
        {
            // CloseAA does not clear DLSRef.m_PlatformConnectedFlag, unlike Disconnect, so the
            // flag keeps whatever value it had before this call.
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.CloseAA()");
                // CDMADisconnect calls Close only while m_PlatformConnectedFlag is true. A CloseAA
                // after Disconnect therefore drops the object without a second Close.
                CDMADisconnect();
                // The object is released before collection is forced, so the wrapped instance can
                // be collected. Later calls that check for null will throw a DLSException.
                m_AAObj = null;
                System.GC.Collect();
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess CloseAA() failed. C2K AirAccess Object not Created.");
            return rc;
        }

        // -- AirAccess Methods -------
        private AAIOConfigEnum RFIOConfiguration
        {
            // Within this class only the setter is used, by LoadTestConfigurationFile to force
            // duplex I/O after a file load.
            get { return m_AAObj.RFIOConfiguration; }

            set
            {
                DLSMain.InstrumentAPITrace("AAC2K.RFIOConfiguration = " + value);
                m_AAObj.RFIOConfiguration = value;
            }
        }
        
        /// <summary>
        /// In validation mode only the 2-second pause runs, and the instrument is neither closed
        /// nor initialized. Connect, EnsureIdle and any other entry point share this same close,
        /// pause and re-initialize sequence.
        /// </summary>
        private void CDMATechnologySwitch()
        {
            // The order is disconnect, then pause, then reconnect. Reversing the pause and the
            // reconnect would re-initialize while the instrument may still be closing.
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                CDMADisconnect();

            SetCDMATechnologyMode();

            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                CDMAConnect();
        }

        private void CDMAConnect()
        {
            if (m_AAObj != null)
            {
                // The platform type decides SR3620.ControlMode before Initialize: 1 on
                // PLATFORM_8100_QSERIES and 0 on every other platform.
                if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DLSRef.m_PlatformType)
                {
                    DLSMain.InstrumentAPITrace("AAC2K.Initialize() - Setting to Slave mode. Technology Mode:" + m_TechnologyMode.ToString());
                    m_AAObj.SR3620.ControlMode = 1;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("AAC2K.Initialize() - Setting to non-Slave mode. Technology Mode:" + m_TechnologyMode.ToString());
                    m_AAObj.SR3620.ControlMode = 0;
                }

                

                // These are equality tests, so a mode with both flags set (1x | EVDO) matches
                // neither branch and initializes nothing.
                if (m_TechnologyMode == TechnologyModeEnum.TECHNOLOGY_CDMA_1X)
                {
                    DLSMain.InstrumentAPITrace("AAC2K.Initialize() -1x");
                    // If neither SetIOConfig nor an earlier EVDO connect has assigned
                    // m_CDMAIOConfig, the 0 default is what reaches Initialize here.
                    m_AAObj.Initialize(AANetworkConfigEnum.AANetworkConfig_1xRTT, m_CDMAIOConfig);
                }
                else if (m_TechnologyMode == TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO)
                {   
                    DLSMain.InstrumentAPITrace("AAC2K.Initialize()-EVDO");
                    // Choosing EVDO overwrites any IO config set through SetIOConfig with
                    // RFNonDuplex. A later 1x connect then keeps RFNonDuplex unless SetIOConfig is
                    // called again.
                    m_CDMAIOConfig = IOConfigEnum.RFNonDuplex;
                    m_AAObj.Initialize(AANetworkConfigEnum.AANetworkConfig_1xEVDO, m_CDMAIOConfig);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Wrong CDMA 2000 Technology Mode. Cannot connect to C2K instruments..." + m_TechnologyMode.ToString());
                }
            }

            // WaitUntilInitializationDone runs even when m_AAObj is null, because it sits outside
            // the null check. Callers therefore need a live m_AAObj before reaching this point. A
            // technology mode that matches neither branch is only traced and never initialized,
            // yet the wait still runs.
            m_AAObj.WaitUntilInitializationDone(90);
        }

        private void CDMADisconnect()
        {
            DLSMain.InstrumentAPITrace("Disconnecting AAC2K instrument");
            // Close only runs while m_PlatformConnectedFlag is true. On the first Connect the flag
            // is still false, so the disconnect half of the technology switch does nothing.
            if (m_AAObj != null && DLSRef.m_PlatformConnectedFlag)
            {
				DLSMain.InstrumentAPITrace("AAC2K.Close() - Setting to non-Slave mode. Technology Mode:" + m_TechnologyMode.ToString());
                // ControlMode goes back to 0 before Close on every platform, which undoes the 1
                // that CDMAConnect sets on PLATFORM_8100_QSERIES.
                m_AAObj.SR3620.ControlMode = 0;
                DLSMain.InstrumentAPITrace("AAC2K.Close()");
                m_AAObj.Close();
            }
        }

        private void SetCDMATechnologyMode()
        {
            // This only pauses for 2 seconds. The technology mode itself comes from
            // m_TechnologyMode, which CDMAConnect reads.
            System.Threading.Thread.Sleep(2000);
        }
           
        /// <summary>
        /// The helper is called from SetBTSParameter's gain cases after their range check. It
        /// repeats the BTS_ID bounds check before reading any gain, and it throws DLSException when
        /// m_AAObj is null.
        /// </summary>
        private DLSResultEnum SetBTSChannelGain(BTSParameterIndexEnum channelParameterIndex, int BTS_ID, double gain)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                if (BTS_ID < 1 || BTS_ID > m_AAObj.BSC[1].BTS.Count)
                {
                    DLSMain.InstrumentAPITrace("Validation Error: BTS_ID out of valid range.");
                    return DLSResultEnum.DLS_ERROR;
                }

                // Worked example: setting SYNC_CHANNEL_GAIN to -16 on BTS 2 reads all eight gains
                // from BTS 2 and replaces syncChannelGain with -16. It then writes the other seven
                // back with the values just read.
                double pilotChanGain;
                double syncChannelGain;
                double pagingChannelGain;
                double quickPagingChannelGain;
                double minFCHGain;
                double maxFCHGain;
                double initialFCHGain;
                double SCH0Gain;

                // Reading every current gain before the switch keeps the seven channels not being
                // set at their present values.
                pilotChanGain = m_AAObj.BSC[1].BTS[BTS_ID].PilotChannelGain;
                syncChannelGain = m_AAObj.BSC[1].BTS[BTS_ID].SyncChannelGain;
                pagingChannelGain = m_AAObj.BSC[1].BTS[BTS_ID].PagingChannelGain;
                quickPagingChannelGain = m_AAObj.BSC[1].BTS[BTS_ID].QuickPagingChannelGain;
                minFCHGain = m_AAObj.BSC[1].BTS[BTS_ID].MinFCHGain;
                maxFCHGain = m_AAObj.BSC[1].BTS[BTS_ID].MaxFCHGain;
                initialFCHGain = m_AAObj.BSC[1].BTS[BTS_ID].InitialFCHGain;
                SCH0Gain = m_AAObj.BSC[1].BTS[BTS_ID].SCH0Gain;

                rc = DLSResultEnum.DLS_SUCCESS;

                switch (channelParameterIndex)
                {
                    case (BTSParameterIndexEnum.PILOT_CHANNEL_GAIN):
                        pilotChanGain = gain;
                        break;
                    case (BTSParameterIndexEnum.SYNC_CHANNEL_GAIN):
                        syncChannelGain = gain;
                        break;
                    case (BTSParameterIndexEnum.PAGING_CHANNEL_GAIN):
                        pagingChannelGain = gain;
                        break;
                    case (BTSParameterIndexEnum.QUICK_PAGING_CHANNEL_GAIN):
                        quickPagingChannelGain = gain;
                        break;
                    case (BTSParameterIndexEnum.MIN_FCH_CHANNEL_GAIN):
                        minFCHGain = gain;
                        break;
                    case (BTSParameterIndexEnum.MAX_FCH_CHANNEL_GAIN):
                        maxFCHGain = gain;
                        break;
                    case (BTSParameterIndexEnum.INITIAL_FCH_CHANNEL_GAIN):
                        initialFCHGain = gain;
                        break;
                    case (BTSParameterIndexEnum.SCH_CHANNEL_GAIN):
                        SCH0Gain = gain;
                        break;
                    default:
                        DLSMain.InstrumentAPITrace("Validation Error: Channel name is Invalid.");
                        // An unknown channel still reaches SetChannelGains with the unchanged
                        // values, so the call rewrites the current gains and returns DLS_ERROR.
                        rc = DLSResultEnum.DLS_ERROR;
                        break;
                }
                // Only the pilot gain appears in this trace, whichever channel was changed.
                DLSMain.InstrumentAPITrace("AAC2K.BSC[1].BTS[BTS_ID].SetChannelGain = " + pilotChanGain);
                // All eight gains are written in one call. That is why the current values are read
                // first, so that only the selected channel changes. The quick paging gain is
                // truncated to int here, so 3.7 is sent as 3 and -2.5 as -2.
                m_AAObj.BSC[1].BTS[BTS_ID].SetChannelGains(pilotChanGain, syncChannelGain, pagingChannelGain, (int)quickPagingChannelGain, minFCHGain, maxFCHGain, initialFCHGain, SCH0Gain);
            }
            else
                throw new DLSException("C2K AirAccess SetChannelGainPilot failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// Instrument state is mapped to the local PacketCallStatusType. EndPPPSession calls this
        /// method up to three times to decide whether to wait for setup and whether to request
        /// termination.
        /// </summary>
        public CAirAccessC2K.PacketCallStatusType GetPacketCallState()
        {
            // NULL is only the starting value, and every branch below reassigns it before the
            // return.
            CAirAccessC2K.PacketCallStatusType retPacketCallStateType = CAirAccessC2K.PacketCallStatusType.PACKET_CALL_STATUS_NULL;
            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("C2K AA GetPacketCallState()");

                // The checks run in priority order. Setup in progress wins over PPP termination,
                // which wins over the plain PDSN state.
                if (m_AAObj.IsDataCallSetupInProgress())
                {
                    retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_SETTING_UP_PPP;
                }
                else if (m_AAObj.PDSN[1].IsPPPTerminationInProgress())
                {
                    // During termination the PDSN may still report Active or Dormant, and that
                    // state takes precedence. TERMINATING_PPP is returned only for any other
                    // state.
                    switch (m_AAObj.PDSN[1].State)
                    {
                        case (AAPDSNStateEnum.AAPDSNState_Active):
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_ACTIVE;
                            break;
                        case (AAPDSNStateEnum.AAPDSNState_Dormant):
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_DORMANT;
                            break;
                        default:
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_TERMINATING_PPP;
                            break;
                    }
                }
                else
                {
                    switch (m_AAObj.PDSN[1].State)
                    {
                        case (AAPDSNStateEnum.AAPDSNState_Active):
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_ACTIVE;
                            break;
                        case (AAPDSNStateEnum.AAPDSNState_Dormant):
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_DORMANT;
                            break;
                        case (AAPDSNStateEnum.AAPDSNState_Idle):
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_NULL;
                            break;
                        default:
                            // Any PDSN state not listed here maps to NULL, the same as Idle.
                            retPacketCallStateType = PacketCallStatusType.PACKET_CALL_STATUS_NULL;
                            break;
                    }
                }
            }
            else
                throw new DLSException("C2K AirAccess GetPacketCallState failed. C2K AirAccess Object not Created.");

            return retPacketCallStateType;
        }

        /// <summary>
        /// The call is ended through m_AAObj.EndCall without waiting for the result. EndPPPSession
        /// is the method that waits for PPP termination.
        /// </summary>
        public DLSResultEnum EndCall()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("C2K AA EndCall()");
                m_AAObj.EndCall();
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess EndCall failed. C2K AirAccess Object not Created.");
            return rc;
        }
        /// <summary>
        /// The sequence is to wait for any PPP setup, request termination unless one is already
        /// under way, and then wait for termination. The waits pass 60 to
        /// WaitUntilDataCallSetupDone and 35 to WaitUntilPPPTerminationDone. Neither wait's outcome
        /// is examined, so DLS_SUCCESS is returned whenever no exception is thrown.
        /// </summary>
        public DLSResultEnum EndPPPSession()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("C2K AA EndPPPSession()");
                // Termination is not requested while setup is in progress. The code first waits up
                // to 60 seconds for setup to finish.
                if(GetPacketCallState()==PacketCallStatusType.PACKET_CALL_STATUS_SETTING_UP_PPP)
                {                    
                    DLSMain.InstrumentAPITrace("AAC2K.WaitUntilDataCallSetupDone()");
                    m_AAObj.WaitUntilDataCallSetupDone(60);
                }

                // First kill any outstanding 
                if (GetPacketCallState() != PacketCallStatusType.PACKET_CALL_STATUS_TERMINATING_PPP)
                {
                    // The state is read again just before TerminatePPPSession, so termination is
                    // requested only if both readings show that no termination is in progress.
                    if (GetPacketCallState() != PacketCallStatusType.PACKET_CALL_STATUS_TERMINATING_PPP)
                    {
                        
                        DLSMain.InstrumentAPITrace("AAC2K.TerminatePPPSession()");                        
                        m_AAObj.PDSN[1].TerminatePPPSession();
                    }
                }

                
                DLSMain.InstrumentAPITrace("AAC2K.WaitUntilPPPTerminationDone()");                
                // The wait runs even when termination was already in progress before this call, or
                // when there was no session to end.
                m_AAObj.PDSN[1].WaitUntilPPPTerminationDone(35);                
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess EndPPPSession failed. C2K AirAccess Object not Created.");
            return rc;
        }

        public DLSResultEnum ForceRegistration(int registrationRetryMax, int registrationRetryDelay)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.ForceRegistration()");
                // Registration is requested first and the wait follows. The returned value does
                // not tell whether registration happened, so IsMSRegistered can be read afterwards
                // to confirm it.
                m_AAObj.ForceRegistration();
                DLSMain.InstrumentAPITrace("AAC2K.WaitUntilRegistrationDone() with timeout = " + 32 + " seconds.");
                // This waits a fixed 32 seconds. registrationRetryMax and registrationRetryDelay
                // are not used.
                m_AAObj.WaitUntilRegistrationDone(32);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess ForceRegistration failed. C2K AirAccess Object not Created.");
            return rc;
        }

        /// <summary>
        /// Both strings are passed unchanged to m_AAObj.Results.InsertComment. The return follows
        /// the same pattern as the other wrappers, DLS_SUCCESS or an exception.
        /// </summary>
        public DLSResultEnum AAResultInsertComment(String comment, String details)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            if (m_AAObj != null)
            {
                DLSMain.InstrumentAPITrace("AAC2K.Results.InsertComment()");
                m_AAObj.Results.InsertComment(comment, details);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            else
                throw new DLSException("C2K AirAccess AAResultInsertComment failed. C2K AirAccess Object not Created.");
            return rc;
        }

        #endregion Public Methods ########################################

        #region Internal Methods #########################################

        /// <summary>
        /// This field is set through TechnologyMode. CDMAConnect reads it to choose the network
        /// config, and StopCallProcessing reads it for its mask test. A new value reaches the
        /// instrument only at the next CDMATechnologySwitch.
        /// </summary>
        internal CAirAccessC2K.TechnologyModeEnum m_TechnologyMode;
        /// <summary>
        /// This field is stored and returned through CDMANetworkMode but read nowhere else in this
        /// class. ConfigureEVDOPersonality takes its mode as an int argument instead.
        /// </summary>
        internal CAirAccessC2K.CDMANetworkModeEnum m_CDMANetworkMode;
        /// <summary>
        /// This value is stored and returned through IPAddress2, and no method in this class reads
        /// it.
        /// </summary>
        protected string m_IPAddress2;

        #endregion Internal Methods ######################################

        #endregion Methods ###############################################

        #region Properties ###################################################
        /// <summary>
        /// The setter only stores the value. Applying a new mode takes a Connect, or a pending
        /// DLSRef.m_bReset3452 followed by EnsureIdle, since both rerun the technology switch.
        /// </summary>
        public CAirAccessC2K.TechnologyModeEnum TechnologyMode
        {
            get
            {
                return m_TechnologyMode;
            }
            set
            {
                m_TechnologyMode = value;
            }
        }

        public CAirAccessC2K.CDMANetworkModeEnum CDMANetworkMode
        {
            get
            {
                return m_CDMANetworkMode;
            }
            set
            {
                m_CDMANetworkMode = value;
            }
        }

        public virtual string IPAddress2
        {
            get
            {
                return m_IPAddress2;
            }
            set
            {
                m_IPAddress2 = value;
            }
        }

        #endregion Properties ################################################

        #region Attributes ###################################################

        /// <summary>
        /// The wrapped API object is not serialized, so a clone has no instrument until
        /// InstrumentInstance is set.
        /// </summary>
        [NonSerialized] // required for cloning
        internal Miroria.AirAccessLib30.AirAccessAPI m_AAObj;
        
        #endregion Attributes ################################################

        /// <summary>
        /// Like m_AAObj, this field is excluded from serialization, and it is assigned only in the
        /// constructor. A deserialized copy therefore has a null DLSRef.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;

        #region CallBackRoutine
        /// <summary>
        /// Property to get an object instance that is being wrapped by this class
        /// </summary>
        public override object InstrumentInstance
        {
            // This returns the wrapped object, which is null after CloseAA.
            get
            {
                return m_AAObj;
            }
            set
            {
                // A wrong type throws InvalidCastException. Passing null clears the instrument.
                m_AAObj = (Miroria.AirAccessLib30.AirAccessAPI)value;
            }
        }
        #endregion CallBackRoutine
    }
}
