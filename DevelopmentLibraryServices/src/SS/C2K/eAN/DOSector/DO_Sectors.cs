/*
 * Configures DO sectors on the CDMA network emulator through the DOSector back-reference chain
 * (DOSector to eAN to C2K to DLS main), which supplies the platform type, the instrument handles
 * and the zero-based eAN and sector indices. SectorParameters keeps a subnet mask with a dirty
 * flag, and Commit writes it into the sector's overhead message on either the SR3452 API or the
 * E2010 eAirAccess wrapper, depending on the platform. ConfigurePowerLevel keeps a requested
 * sector power. Its SetCEBoundPower drives the sector at the platform's maximum level and moves
 * the requested level onto the SR5500 channel emulator output, adjusted by the downlink path loss.
 */
using System;
using System.Linq;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
    #region SectorParameters
    /// <summary>
    /// The class object for Sector Parameters for all DO Sector configurations.
    /// To be 3GPP2 Compliant, SectorParameters must be configured before DO Sector is
    /// placed in online.
    /// 
    /// This class has been designed as a base class, ConfigureSectorParameters extends from this base class.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
    System.ComponentModel.Browsable(false), System.Serializable]
    public class SectorParameters : BaseConfigurationStep
    {
        /// <summary>
        /// Back-reference to the owning sector; every instrument lookup and index in Commit goes
        /// through it, so it must be set before Commit runs.
        /// </summary>
        [NonSerialized]
        private DOSector DOSectorRef;
        /// <summary>
        /// Subnet mask value written into the overhead message field named "SubnetMask".
        /// </summary>
        private int m_SubnetMask;
        /// <summary>
        /// Set by the SubnetMask setter and by InitializeVars, and cleared by Commit; Commit
        /// touches the instrument only while it is true.
        /// </summary>
        private bool m_SectorParams_IsDirty;

        /// <value>Returns the SubnetMask property.</value>
        public int SubnetMask { get { return m_SubnetMask; } set { m_SubnetMask = value; m_SectorParams_IsDirty = true;} }     

        /// <summary>Class constructor for DO Sector Parameters.</summary>
        public SectorParameters(DOSector instance)
        {
            DOSectorRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Default mask used until a caller sets SubnetMask.
            m_SubnetMask = 104;
            // Starting dirty makes the first Commit write the default mask even if no property was
            // set.
            m_SectorParams_IsDirty = true;
        }

        /// <summary> Function to execute configuration of variables which are dirty. 
        /// </summary> 
        /// <returns>Success indicator.</returns>
        /// 
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR only if an exception escapes, and the catch below rethrows in that
            // case, so a normal return is always DLS_SUCCESS.
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            try
            {
                // A clean object skips all instrument access but still returns success.
                if (m_SectorParams_IsDirty)
                {
                    // The flag is cleared before the instrument write, so calling Commit again
                    // without setting a new value sends nothing.
                    m_SectorParams_IsDirty = false;

                    //Get the subnet mask
                    string LocalTraceEntry = "Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1).ToString() + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1).ToString() + "].SetOverheadMessage";
                    // The trace shows the instrument path with one-based indices, matching the +1
                    // offsets used in the calls below.
                    DLSMain.InstrumentAPITrace(LocalTraceEntry, m_SubnetMask);

                    CDMAMessage myMessage;

                    // Q-series platforms go through the SR3452 AirAccess API; every other platform
                    // type falls to the E2010 eAirAccess branch.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DOSectorRef.eANRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        AirAccessAPI eAA = (AirAccessAPI)this.DOSectorRef.eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                        // Read-modify-write: the current overhead message is fetched so only the
                        // SubnetMask field changes and the other fields keep their values.
                        myMessage = eAA.AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.AADOOM_OVHD_LPSCPM);
                        // Only the local copy changes here; the instrument is not updated until
                        // SetOverheadMessage below.
                        myMessage.SetField(m_SubnetMask, "SubnetMask");

                        // Writes the modified message back to the same eAN and sector. The DLS
                        // indices are zero-based and are offset by one for the instrument
                        // collection.
                        eAA.AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.AADOOM_OVHD_LPSCPM, myMessage);
                    }
                    else
                    {
                        // The E2010 path reaches the same overhead message through the CDMA branch
                        // of the eAirAccess object held by the CeAirAccess instrument wrapper.
                        eAirAccessAPI eAA = ((CeAirAccess)DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                        myMessage = eAA.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].GetOverheadMessage(AADOOverheadMsgEnum.AADOOM_OVHD_LPSCPM);
                        myMessage.SetField(m_SubnetMask, "SubnetMask");

                        eAA.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SetOverheadMessage(AADOOverheadMsgEnum.AADOOM_OVHD_LPSCPM, myMessage);
                    } 
                }

                // Reached both after a write and when nothing was dirty.
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Any instrument failure is rethrown as a new Exception whose message includes the
                // original exception text.
                throw new Exception("Exception while Configuring CDMA SectorParameters Message" + e);
            }

            return rc;
        }

        /// <summary>
        /// Function to set the subnet mask and commit Sector Parameters.
        /// </summary>
        /// <param name="SubnetMask">SubnetMask Mask.</param>
        /// <returns>Success indicator.</returns>
        public DLSResultEnum Commit(int SubnetMask)
        {
            // Going through the property setter marks the object dirty, so the following Commit
            // always writes, even when the mask is unchanged.
            this.SubnetMask = SubnetMask;
            return this.Commit();
        }
    }
    

    /// <summary>
    /// The class object for Sector Parameters for DO Sector configuration.
    /// To be 3GPP2 Compliant, SectorParameters must be configured before DO Sector is
    /// placed in online.
    /// 
    /// This class has been designed as a derived class, and extends from the base class <see cref="SectorParameters">
    /// SectorParameters</see>.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always),
    System.ComponentModel.Browsable(true), System.Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ComVisible(true)]
    public class ConfigureSectorParameters : SectorParameters
    {
        public ConfigureSectorParameters(DOSector instance)
            : base(instance)
        { }
    }
    #endregion SectorParameters

    #region C2K API-ConfigurePowerLevel
    /// <summary>
    /// The class object for setting Sector Power of DO Sector.
    /// The valid values for power level settings range from -110 to -20 dBm (0.01uW to 10000.0 uW).
    /// To be 3GPP2 Compliant, SectorParameters must be configured before DO Sector is
    /// placed in online.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigurePowerLevel : BaseConfigurationStep
    {
        /// <summary>
        /// Owning sector; gives access to the platform, the instruments and this sector's RF
        /// parameters (band class and channel).
        /// </summary>
        private DOSector DOSectorRef;

        private double m_PowerLevel;
        private bool m_Power_IsDirty;

        /// <summary>
        /// Sector power ceilings in dBm that MaxCDMAPower chooses from: -35 when the B-series
        /// platform runs CDMA duplex, otherwise -20.
        /// </summary>
        public const int MAX_CDMA_POWER_LEVEL_DUPLEX = -35;
        public const int MAX_CDMA_POWER_LEVEL_NONDUPLEX = -20;
        
        /// <summary>
        /// Class object for configuring Sector Power of DO Sector.
        /// The valid values for power level settings range from -110 to -20 dBm (0.01uW to 10000.0 uW).
        /// To be 3GPP2 Compliant, SectorParameters must be configured before DO Sector is
        /// placed in online.
        /// </summary>
        public ConfigurePowerLevel(DOSector instance)
        {
            DOSectorRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Becomes true once the SR5500 has been put into triggered measurement; while true,
        /// SetCEBoundPower skips reading the measured input levels.
        /// </summary>
        bool m_bTriggeredMode = false;
        /// <summary>
        /// Timeout passed to the SR5500 autoset wait.
        /// </summary>
        int m_iDoWaitForAutoSetCompleteTimeOut = 60;

        /// <value>Returns the PowerLevel property.</value>
        public double PowerLevel { get { return m_PowerLevel; } set { m_PowerLevel = value; m_Power_IsDirty = true; } } 

        /// <value>Returns the maximum CDMA power level for the platform's duplex mode.</value>
        internal double MaxCDMAPower
        {
            get 
            {
                // Only B-series platforms look at the duplex setting. Example: B-series with CDMA
                // duplex gives -35; B-series non-duplex or any other platform gives -20.
                if (DOSectorRef.eANRef.C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    if (((C8100_BSeries)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlatform)).CDMADuplexMode == CeAirAccess.CDMADuplexOptionsEnum.DUPLEX)
                        return MAX_CDMA_POWER_LEVEL_DUPLEX;
                    else
                        return MAX_CDMA_POWER_LEVEL_NONDUPLEX;
                }
                else
                    return MAX_CDMA_POWER_LEVEL_NONDUPLEX;
            }
        }

        /// <summary>
        /// Sends band class, channel and power together through ConfigureRF on the E2010 eAirAccess
        /// object for this sector.
        /// </summary>
        private void SetPowerLevelViaEairAccessWrapper(double actualPower)
        {
            CeAirAccess m_CE = (CeAirAccess)DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccessAPI eAA = m_CE.m_eAAObj;
            eAA.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].ConfigureRF(DOSectorRef.PHY.RFParameters.BandClass, DOSectorRef.PHY.RFParameters.CDMAChannel, actualPower);
        }

        private double GetPathLossFromPlatform(DLSMain dlsRef)
        {
            // Non-B-series platforms report zero path loss.
            if (dlsRef.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) return (0.0);

            // Path loss is looked up at the downlink frequency derived from the sector's band
            // class and channel, taking the platform's diversity setting into account.
            double dLLFreq = C2K.CalculateDLFrequencyFromCDMAChannel(DOSectorRef.PHY.RFParameters.BandClass,DOSectorRef.PHY.RFParameters.CDMAChannel);
            bool bDiversityMode = ((C8100_BSeries)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform)).CDMADiversityEnabled;

            double dPathLoss = ((C8100_BSeries)(dlsRef.SelectedPlaform)).GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, dLLFreq, bDiversityMode, false);
            return dPathLoss;
        }
        
        /// <summary>
        /// Function to initialize variables.
        /// </summary>
        protected override void InitializeVars()
        {
            // Default requested sector power of -55 dBm; the dirty flag starts true as in
            // SectorParameters.
            m_PowerLevel = -55;
            m_Power_IsDirty = true;
            m_bTriggeredMode = false;
        }

        /// <summary>
        /// Splits the sector power between the emulator and the SR5500. The sector is set to
        /// MaxCDMAPower, and the channel emulator output is set to the wanted level plus the
        /// downlink loss. PreRegistration uses a fixed -60 dBm as the wanted level instead of
        /// PowerLevel. The method casts the platform to C8100_BSeries, so it is meant for B-series
        /// platforms.
        /// </summary>
        internal void SetCEBoundPower(bool PreRegistration)
        {
            try
            {
                C8100_BSeries cd = (C8100_BSeries)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform);
                eAirAccessAPI eAA = ((CeAirAccess)DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                SR5500ChannelEmulator sr5500 = (SR5500ChannelEmulator)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);

                C2K.CDMABandClassEnum bandclass = DOSectorRef.PHY.RFParameters.BandClass;
                int chan = DOSectorRef.PHY.RFParameters.CDMAChannel;
                double dDLfreq = C2K.CalculateDLFrequencyFromCDMAChannel(bandclass, chan);
                bool bDiversityMode = ((C8100_BSeries)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform)).CDMADiversityEnabled;
                double dDLLoss = 0;
                dDLLoss = cd.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, dDLfreq, bDiversityMode, false);
                DLSLogging.Trace(new object[]{"-------------------------------------------------------------------------------"});
                DLSLogging.Trace(new object[]{"-------------------------------------------------------------------------------"});
                DLSLogging.Trace(new object[] { "------------CE-bound Power Level Adjustments ----------------------------------" });
                DLSLogging.Trace(new object[]{"-------------------------------------------------------------------------------"});
                DLSLogging.Trace(new object[]{"-------------------------------------------------------------------------------"});

                double measPower1 = 0.0;
                double measPower2 = 0.0;
                double calcChanOut = 0.0;
                double ch1Out = 0.0;
                double ch2Out = 0.0;
                // The sector transmits at the platform ceiling; the power the device actually sees
                // is then set by the SR5500 output.
                double BoundPowerLevel = MaxCDMAPower;

                DLSLogging.Trace(new object[]{"C2K MaxBoundPowerLevel ", MaxCDMAPower});
                DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1).ToString() + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1).ToString() + "].SectorPower", BoundPowerLevel);
                eAA.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].SectorPower = BoundPowerLevel;

                // Snapshot of the platform's call-processing state, taken once and used to decide
                // whether autoset can run.
                bool TransmissionActive = cd.m_TransmissionActive;

                if (PreRegistration)
                {
                    // Example: a DL loss of 20 gives -60 + 20 = -40, which is allowed; a loss of
                    // 35 gives -25, which exceeds the -30 limit and throws.
                    calcChanOut = -60.0 + dDLLoss;

                    if (calcChanOut > -30)
                        throw new DLSException("Cell Power too high for this configuration (max 5500 Output = -30 : Cell Power, DL Loss", -60.0, dDLLoss);

                    ch1Out = calcChanOut;
                    ch2Out = calcChanOut;

                    DLSLogging.Trace(new object[]{"Pre-Registration 5500 Channel Output calculated as = ", calcChanOut});

                    // One-second pauses separate the SR5500 steps throughout this method.
                    System.Threading.Thread.Sleep(1000);

                    sr5500.SetChannelOutputLevel(0, ch1Out);

                    // Triggered measurement with a -30 threshold is set only for non-duplex CDMA
                    // combined with duplex LTE.
                    if (cd.CDMADuplexMode == CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX && cd.LTEDuplexMode == CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)// non-duplex C2K , duplex LTE 
                    {
                        SetMeasurementModeTriggerLevel(0, SR5500ChannelEmulator.MeasurementModeType.Triggered, -30);                            
                    }
                    System.Threading.Thread.Sleep(1*1000);

                    // Autoset waits on the SR5500 only while transmission is active; otherwise the
                    // step is just logged.
                    if (TransmissionActive)
                    {
                        sr5500.DoWaitForBeginAutoSetComplete(0, 0, m_iDoWaitForAutoSetCompleteTimeOut);
                    }      
                    else
                    {
                        DLSLogging.Trace(new object[] { "Call Processing inactive, cannot perform Autoset" });
                    }
                    System.Threading.Thread.Sleep(1 * 1000);
                }
                else
                {
                    // Example: the default PowerLevel of -55 with a loss of 20 gives -35, which is
                    // allowed; a loss of 30 gives -25 and throws.
                    calcChanOut = this.PowerLevel + dDLLoss;

                    if (calcChanOut > -30)
                        throw new DLSException("Cell Power too high for this configuration (max 5500 Output = -30 : Cell Power, DL Loss", this.PowerLevel, dDLLoss);

                    ch1Out = calcChanOut;
                    ch2Out = calcChanOut;

                    DLSLogging.Trace(new object[]{"Post-Registration 5500 Channel Output calculated as = ", calcChanOut});

                    if (cd.CDMADuplexMode == CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX && cd.LTEDuplexMode == CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)// non-duplex C2K
                    {
                        SetMeasurementModeTriggerLevel(0, SR5500ChannelEmulator.MeasurementModeType.Triggered, -30);
                    }
                    System.Threading.Thread.Sleep(1 * 1000);

                    sr5500.SetChannelOutputLevel(0, ch1Out);
                    System.Threading.Thread.Sleep(1 * 1000);

                    // After registration, autoset also requires the sector's RF to be enabled, and
                    // it waits three more seconds before starting.
                    if ((DOSectorRef.PHY.EnableSector.EnableRF == true) && TransmissionActive)
                    {
                        System.Threading.Thread.Sleep(3000);
                        sr5500.DoWaitForBeginAutoSetComplete(0, 0, m_iDoWaitForAutoSetCompleteTimeOut);
                    }
                    else
                    {
                        DLSLogging.Trace(new object[] { "Call Processing inactive, cannot perform Autoset" });
                    }
                    System.Threading.Thread.Sleep(1 * 1000);

                    // Both channel input levels are read only when triggered mode was never set.
                    // In the shown code only InitializeVars clears the flag, so once triggered
                    // mode is set, later calls skip these reads.
                    if (!m_bTriggeredMode)
                    {
                        measPower1 = sr5500.GetMeasChannelInputLevel(0);
                        measPower2 = sr5500.GetMeasChannelInputLevel(1);
                        System.Threading.Thread.Sleep(1 * 1000);
                        DLSLogging.Trace(new object[] { "measured input powers for chan1, chan2 : ", measPower1, measPower2 });
                    }
                    System.Threading.Thread.Sleep(1*1000);
                }
            }
            catch (Exception ee)
            {
                // Every failure, including the power-limit DLSException, is logged and rewrapped
                // in a new DLSException.
                DLSLogging.Trace(new object[]{"SetCEBoundPower : " + ee.ToString()});
                throw (new DLSException(ee));
            }
        }

        /// <summary>
        /// Sets triggered measurement and the threshold on the given SR5500 unit; when the
        /// instrument lookup returns null, nothing changes.
        /// </summary>
        private void SetMeasurementModeTriggerLevel(int iUnit,SR5500ChannelEmulator.MeasurementModeType _ModeType,double dLevel)
        {
            SR5500ChannelEmulator sr5500 = (SR5500ChannelEmulator)(DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
            
            if (sr5500 != null)
            {
                sr5500.SetMeasurementType(iUnit, SR5500ChannelEmulator.MeasurementModeType.Triggered);
                sr5500.SetTriggerThreshold(iUnit,dLevel);
                // Marks triggered mode so that later post-registration calls skip the input-level
                // measurement.
                m_bTriggeredMode = true;
            }
        }
    }
    #endregion
}
