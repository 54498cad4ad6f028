/*
 * Manages which optional instruments this platform registers (UE script interface, first and
 * second RF interconnect panels, and 8078 or 8068 TCU) and computes calibrated RF path losses from
 * per-technology lookup tables. Each Enable method records a mode field and, when the mode is
 * present, adds an instrument object to m_Instruments unless that key already yields a non-null
 * entry; each Disable method first calls its Enable method with the absent mode and then removes
 * the key. The five-argument GetPathLoss is the override entry point: it applies optional fixed
 * overrides, then sends downlink requests to the four-argument overload, which adds UE insertion
 * loss, and handles uplink itself without it. UpdatePathLoss pushes the current losses to the LTE
 * eNodeBs and the WCDMA cell through SetPathLossAttenuation. Failures inside these methods are
 * rethrown wrapped in a new DLSException.
 */
namespace DevelopmentLibraryServices.Platforms
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;

    public partial class C8100_BSeries : BasePlatform
    {
        /// <summary>
        /// Removes the UE script interface entry from the platform's instrument collection; any
        /// failure from the removal comes back wrapped in a DLSException.
        /// </summary>
        internal void DisableUEScriptInterface()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting US Script Interface from B-Series Platform instrument configuration");
                m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Returns true only for PRESENT; ABSENT only records the mode and returns false.
        /// </summary>
        internal bool Enable_RF_Interconnect_Panel(RF_Interconnect_Panel_ModeEnum Mode)
        {
            bool retValue = false;
            try
            {
                switch (Mode)
                {
                    case RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT:

                        DLSMain.InstrumentAPITrace("DLS:Setting Interconnect Path to ABSENT_MODE");
                        m_RF_Interconnect_Panel_Path_1st = RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT;
                        break;
                    case RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT:

                        DLSMain.InstrumentAPITrace("Adding RF Interconnect Panel to the B-Series instrument configuration");
                        DLSMain.InstrumentAPITrace("Setting RF Interconnect Panel to PRESENT_MODE");
                        m_RF_Interconnect_Panel_Path_1st = RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT;
                        // A new panel object is created on every PRESENT call, but it is stored
                        // only if the collection has no panel entry yet.
                        DevelopmentLibraryServices.Instruments.RFInterconnectPanel RFIP = new Instruments.RFInterconnectPanel(m_DLSRef);
                        RFIP.RF_Interconnect_Panel = DevelopmentLibraryServices.Instruments.RFInterconnectPanel.RF_Interconnect_Panel_Enum.FirstRFIP;
                        // The first and second panels share the INSTRUMENT_RF_Interconnect_Panel
                        // key, so if either panel is already registered, that object is kept with
                        // its FirstRFIP or SecondRFIP setting and this one is discarded.
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel] == null)
                            m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel, RFIP);
                        retValue = true;
                        break;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return retValue;
        }
        /// <summary>
        /// Order matters: the mode field is set to ABSENT before the shared panel key is removed,
        /// so the second panel's entry is removed as well if it holds that key.
        /// </summary>
        internal void DisableRF_Interconnect_Panel()
        {
            Enable_RF_Interconnect_Panel(RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT);
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel);
        }

        /// <summary>
        /// Mirrors Enable_RF_Interconnect_Panel but tracks the second path in
        /// m_RF_Interconnect_Panel_Path_2nd and tags the new panel SecondRFIP.
        /// </summary>
        internal bool Enable_RF_Interconnect_Panel_2(RF_Interconnect_Panel_ModeEnum Mode)
        {
            bool retValue = false;
            try
            {
                switch (Mode)
                {
                    case RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT:

                        DLSMain.InstrumentAPITrace("DLS:Setting Interconnect Path to ABSENT_MODE");
                        m_RF_Interconnect_Panel_Path_2nd = RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT;
                        break;
                    case RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT:

                        DLSMain.InstrumentAPITrace("Adding RF Interconnect Panel to the B-Series instrument configuration");
                        DLSMain.InstrumentAPITrace("Setting RF Interconnect Panel to PRESENT_MODE");
                        m_RF_Interconnect_Panel_Path_2nd = RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT;
                        DevelopmentLibraryServices.Instruments.RFInterconnectPanel RFIP = new Instruments.RFInterconnectPanel(m_DLSRef);
                        RFIP.RF_Interconnect_Panel = DevelopmentLibraryServices.Instruments.RFInterconnectPanel.RF_Interconnect_Panel_Enum.SecondRFIP;
                        // Same shared key as the first panel: if the first panel is already
                        // registered, the path field becomes PRESENT but the stored object stays
                        // tagged FirstRFIP.
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel] == null)
                            m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel, RFIP);
                        retValue = true;
                        break;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return retValue;
        }
        /// <summary>
        /// Removes the same shared panel key as DisableRF_Interconnect_Panel, so disabling either
        /// path drops whichever panel object is registered.
        /// </summary>
        internal void DisableRF_Interconnect_Panel_2()
        {
            Enable_RF_Interconnect_Panel_2(RF_Interconnect_Panel_ModeEnum.InterConnect_ABSENT);
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_RF_Interconnect_Panel);
        }

        /// <summary>
        /// Returns true only when an 8078 or an 8068 TCU is added or already present; TCU_ABSENT
        /// returns false, and an unlisted mode leaves m_TCUPath unchanged and returns false.
        /// </summary>
        internal bool EnableTCU(TCUModeEnum Mode)
        {
            bool retValue = false;
            try
            {
                // The mode is stored before validation, so it keeps the requested value even when
                // a conflict check below throws.
                m_TCUMode = Mode;
                switch (Mode)
                {
                    case TCUModeEnum.TCU_ABSENT:
                        {
                            DLSMain.InstrumentAPITrace("DLS:Setting TCU Path to STANDALONE_MODE");
                            m_TCUPath = TCUPathConfigEnum.STANDALONE_MODE;
                            break;
                        }
                    case TCUModeEnum.TCU_8078_PRESENT:
                        {

                            DLSMain.InstrumentAPITrace("Adding 8078 TCU to the B-Series instrument configuration");
                            DLSMain.InstrumentAPITrace("Setting TCU Path to SR8078_LTE_COMBINED_MODE");
                            m_TCUPath = TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE;
                            // The two TCU types are mutually exclusive: enabling the 8078 while an
                            // 8068 entry exists throws, and the catch below wraps that exception
                            // in a second DLSException.
                            if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU] != null)
                                throw (new DLSException("Both 8078 and 8068 TCUs present together not supported in this release"));
                            if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] == null)
                                m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU, new DevelopmentLibraryServices.Instruments.C80x8TCU(m_DLSRef));
                            retValue = true;
                            break;
                        }
                    case TCUModeEnum.TCU_8068_PRESENT:
                        {
                            DLSMain.InstrumentAPITrace("Adding 8068 TCU to the B-Series instrument configuration");
                            DLSMain.InstrumentAPITrace("Setting TCU Path to SR8068_B500C_LTE_WITHOUT_FILTER");
                            m_TCUPath = TCUPathConfigEnum.SR8068_B500C_LTE_WITHOUT_FILTER;
                            if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                                throw (new DLSException("Both 8078 and 8068 TCUs present together not supported in this release"));
                            if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU] == null)
                                m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU, new DevelopmentLibraryServices.Instruments.C80x8TCU(m_DLSRef));
                            //Setting default Calibration File for 8068
                            m_CalibrationFilePath = DLSMain.GetDefaultDLSDataPath() + "Cross Platform TCU Calibration Files\\DefaultCalibration_8068.xml";
                            // Only the 8068 branch resets the calibration file path, to a fixed
                            // file under the default DLS data path.
                            DLSMain.InstrumentAPITrace("Setting Default Calibration file path to ", m_CalibrationFilePath);
                            // The dirty flag records that the path changed; enabling the 8078 or
                            // disabling the TCU does not restore an earlier path.
                            m_CalibrationFilePath_IsDirty = true;
                            retValue = true;
                            break;
                        }
                    // The combined mode is always rejected, after m_TCUMode has already been set.
                    case TCUModeEnum.TCU_8078_AND_8068_PRESENT:
                        throw (new DLSException("Both 8078 and 8068 TCUs present together not supported in this release"));
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return retValue;
        }

        /// <summary>
        /// EnableTCU(TCU_ABSENT) switches the path to STANDALONE_MODE, and then only the key passed
        /// by the caller is removed, so the caller must pass the key of the TCU that is actually
        /// registered.
        /// </summary>
        internal void DisableTCU(DLSMain.SupportedInstruments TCU)
        {
            EnableTCU(TCUModeEnum.TCU_ABSENT);
            m_Instruments.Remove(TCU);
        }


        /// <summary>
        /// Looks for a per-cell insertion loss in the main or diversity set; on success it
        /// overwrites InsertionLoss and returns DLS_SUCCESS, otherwise it leaves InsertionLoss
        /// unchanged and returns DLS_ERROR.
        /// </summary>
        private DLSResultEnum GetInsertionLossFromSet(PlatformTechnologyModeEnum Technology,
                                                      double dFrequency, bool IsDiversity,
                                                      ref double InsertionLoss)
        {
            PlatformUEInsertionLoss[] InsertionLosss= null;
            try
            {
                if (IsDiversity == false)
                {
                    InsertionLosss = m_UEMainInsertionLossSet;
                }
                else
                 {
                    InsertionLosss = m_UEDiversityInsertionLossSet;
                 }

                // A lookup is done only when the set exists, CellIndexforPathLoss is set to the
                // same technology, and its CellIndex is not -1; in every other case the caller's
                // default insertion loss stands.
                if (InsertionLosss != null && CellIndexforPathLoss!=null && CellIndexforPathLoss.TechnologyMode == Technology
                    && CellIndexforPathLoss.CellIndex!=-1 )
                {
                    for (int i = 0; i < InsertionLosss.Length; i++)
                    {
                        // The first entry with matching technology and cell index wins; later
                        // duplicates are never read.
                        if (Technology==InsertionLosss[i].TechnologyMode  && CellIndexforPathLoss.CellIndex == InsertionLosss[i].CellIndex)
                        {
                            InsertionLoss = InsertionLosss[i].UEInsertionLoss;
                            DLSMain.InstrumentAPITrace("Got Insertion Loss for different technology and different cells," +
                                "Insertion Loss:{1},Cell Index:{2},Technology{3}", InsertionLoss, CellIndexforPathLoss.CellIndex, Technology);
                            return DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return DLSResultEnum.DLS_ERROR;
        }

        /// <summary>
        /// Downlink path loss: the table loss for the technology plus a UE insertion loss, for
        /// example an LTE table value of 30.2 plus an insertion loss of 1.5 gives 31.7.
        /// </summary>
        public double GetPathLoss(PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double PathLoss = 0;
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 1950.5 becomes
            // 1950 and 1951.5 becomes 1952 before the table lookups.
            int Frequency = Convert.ToInt32(dFrequency);
            // Technologies other than LTE keep this main-path insertion loss even when IsDiversity
            // is true.
            double InsertionLoss = m_UEMainInsertionLoss;

            DLSMain.InstrumentAPITrace("GetPathLoss = Technology, dFrequency , IsDiversity, IsPrimaryCell", Technology
                , dFrequency, IsDiversity, IsPrimaryCell);
            try
            {
                switch (Technology)
                {
                    case PlatformTechnologyModeEnum.TECHNOLOGY_LTE:

                        // The first argument selects the carrier: 0 for the primary cell, 1 for
                        // any other cell.
                        if(IsPrimaryCell)
                            PathLoss = LookupLTELoss(0, Frequency, IsDiversity);
                        else
                            PathLoss = LookupLTELoss(1, Frequency, IsDiversity);

                        // The diversity or main default is chosen first, so that if the per-cell
                        // set has no match, this default is still added.
                        InsertionLoss = (IsDiversity ? m_UEDiversityInsertionLoss : m_UEMainInsertionLoss);
                        // The result code is ignored on purpose: on DLS_ERROR, InsertionLoss keeps
                        // the default chosen above.
                        GetInsertionLossFromSet(Technology, dFrequency, IsDiversity, ref InsertionLoss);
                        break;
                    case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X:
                    case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO:
                        PathLoss = LookupCDMALoss(Technology, Frequency, IsDiversity, IsPrimaryCell);
                        break;
                    case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                    case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                        PathLoss = LookupUMTSDownlinkLoss(Frequency, IsDiversity, IsPrimaryCell);
                        break;
                    case PlatformTechnologyModeEnum.TECHNOLOGY_GPS:
                        PathLoss = LookupGPSLoss(Frequency);
                        break;
                    default:
                        throw new DLSException("Technology not supported:", Technology);
                }
                // Insertion loss is added for every supported technology, including GPS.
                PathLoss = PathLoss + InsertionLoss;
                DLSMain.InstrumentAPITrace("GetPathLoss =" + PathLoss + "InsertionLoss=" + InsertionLoss );
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            DLSMain.InstrumentAPITrace("UE Insertion Loss value = ", InsertionLoss);

            DLSMain.InstrumentAPITrace("Total Path Loss from Calibration, value = ", PathLoss);
            return PathLoss;
        }

        /// <param name="IsDownlink">If True, then Downlink Pathloss is returned, else Uplink Pathloss is returned</param>
        public override double GetPathLoss(PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell, bool IsDownlink)
        {
            double PathLoss = 0;
            // When the calibration file is ignored, fixed values stored under the keys shown here
            // replace any lookup, for both downlink and uplink and with no insertion loss; if the
            // key for a case is absent, normal calculation continues.
            if (m_bIgnoreCalFile)
            {
                if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_LTE && IsPrimaryCell == true && m_htIgnoreCalFileValues.ContainsKey(0))
                    return (double)m_htIgnoreCalFileValues[0];
                if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_LTE && IsPrimaryCell == false && m_htIgnoreCalFileValues.ContainsKey(3))
                    return (double)m_htIgnoreCalFileValues[3];
                if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA && IsPrimaryCell == true && m_htIgnoreCalFileValues.ContainsKey(7))
                    return (double)m_htIgnoreCalFileValues[7];
                if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA && IsPrimaryCell == false && m_htIgnoreCalFileValues.ContainsKey(12))
                    return (double)m_htIgnoreCalFileValues[12];
                // The GSM override applies to primary and secondary cells alike.
                if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM && m_htIgnoreCalFileValues.ContainsKey(14))
                    return (double)m_htIgnoreCalFileValues[14];
            }

            // Downlink goes through the four-argument overload, which adds insertion loss; the
            // uplink branch below returns the raw table loss.
            if (IsDownlink)
            {
                return GetPathLoss(Technology, dFrequency, IsDiversity, IsPrimaryCell);
            }
            else
            {
                int Frequency;
                try
                {
                    Frequency = Convert.ToInt32(dFrequency);
                    switch (Technology)
                    {
                        // LTE uplink loss depends only on the primary/secondary choice and the
                        // frequency, not on IsDiversity.
                        case PlatformTechnologyModeEnum.TECHNOLOGY_LTE:
                            PathLoss = LookupLTEUplinkLoss(IsPrimaryCell, Frequency);
                            break;
                        case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X:
                        case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO:
                            PathLoss = LookupCDMAUplinkLoss(Technology, Frequency, IsDiversity, IsPrimaryCell);
                            break;
                        // GPS has no uplink, so it is rejected like any unlisted technology.
                        case PlatformTechnologyModeEnum.TECHNOLOGY_GPS:
                            throw new DLSException("Technology not supported:", Technology);
                        case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                        case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                            PathLoss = LookupUMTSUplinkLoss(Frequency);
                            break;
                        default:
                            throw new DLSException("Technology not supported:", Technology);
                    }
                }
                catch (Exception e)
                {
                    throw new DLSException(e);
                }
                DLSMain.InstrumentAPITrace("Total Uplink Path Loss from Calibration, value = ", PathLoss);
                return PathLoss;
            }
        }


 
        /// <summary>
        /// Loss at the fader input for the non-RFIP setup; UMTS does no lookup and returns a fixed
        /// value of 1.
        /// </summary>
        public double GetFaderInputPathLoss(PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double PathLoss = 0;
            int Frequency = Convert.ToInt32(dFrequency);

            try
            {
                switch (Technology)
                {
                    case PlatformTechnologyModeEnum.TECHNOLOGY_LTE:
                        PathLoss = LookupLTEFaderInputLoss(Frequency, IsDiversity, IsPrimaryCell);
                        break;

                    case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                    case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                        // The fixed value is returned along with a trace note about the overloaded
                        // API.
                        PathLoss = 1;
                        DLSLogging.Trace("Remove References to api it has been overloaded.");
                        break;
                    case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X:
                    case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO:
                        PathLoss = LookupCDMAFaderLoss(Technology, Frequency, IsDiversity, IsPrimaryCell);
                        break;
                    case PlatformTechnologyModeEnum.TECHNOLOGY_GPS:
                        throw new DLSException("Technology not supported:", Technology);
                    default:
                        throw new DLSException("Technology not supported:", Technology);
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            DLSMain.InstrumentAPITrace("Fader Input Path Loss from Calibration, value = ", PathLoss);
            return PathLoss;
        }


        /// <summary>
        /// With isRFIP false this returns the four-argument result; with isRFIP true, LTE returns
        /// 0, UMTS uses the RFIP-specific WCDMA table, and CDMA uses the same table as the non-RFIP
        /// case.
        /// </summary>
        public double GetFaderInputPathLoss(PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell, bool isRFIP)
        {
            double PathLoss = 0;
            int Frequency = Convert.ToInt32(dFrequency);

            try
            {
                 if(!isRFIP)
                {
                    PathLoss = GetFaderInputPathLoss(Technology, dFrequency, IsDiversity, IsPrimaryCell);
                }
                else
                {
                    switch (Technology)
                    {   
                        case PlatformTechnologyModeEnum.TECHNOLOGY_LTE:
                            PathLoss = 0;
                            break;
                        case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                        case PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                            PathLoss = LookupWCDMAFaderInputLossRFIP(Frequency,IsDiversity, IsPrimaryCell);
                            break;
                        case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X:
                        case PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO:
                            PathLoss = LookupCDMAFaderLoss(Technology, Frequency, IsDiversity, IsPrimaryCell);
                            break;
                        case PlatformTechnologyModeEnum.TECHNOLOGY_GPS:
                            throw new DLSException("Technology not supported:", Technology);
                        default:
                            throw new DLSException("Technology not supported:", Technology);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            DLSMain.InstrumentAPITrace("Fader Input Path Loss from Calibration, value = ", PathLoss);
            return PathLoss;
        }
    
        /// <summary>
        /// Does nothing in validation mode or when the network emulator is missing or not
        /// initialized, so calling it early is harmless.
        /// </summary>
        private void UpdatePathLoss()
        {
            if (m_DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // The direct cast throws if the registered object is not a CeAirAccess, and this
                // method has no catch to wrap that exception.
                Instruments.CeAirAccess airAccess = (Instruments.CeAirAccess)m_DLSRef.SelectedPlaform.Instruments
                                        [DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                if (airAccess!=null && airAccess.InstrumentInitialized)
                {
                    // Each eNodeB gets its own index, so the attenuation for each cell follows its
                    // position in the eNodeB array.
                    for (int i = 0; i < m_DLSRef.SS.LTE.eNodeBCount; i++)
                    {
                        m_DLSRef.SS.LTE.eNodeB[i].PHY.RFChannel.SetPathLossAttenuation(i);
                    }

                    // Only the first WCDMA cell is updated, and only when the SR3420 is flagged as
                    // available.
                    if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR3420])
                    {
                        m_DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.RFChannel.SetPathLossAttenuation();
                    }
                }
                else
                {
                    DLSLogging.Trace("Path loss not set in Validation mode");
                }
            }
       }
       /// <summary>
       /// Shortcut for the primary-cell LTE table, cell index 0, matching the IsPrimaryCell branch
       /// of GetPathLoss.
       /// </summary>
       private double LookupLTELoss(int Frequency, bool IsDiversity)
        {
            return LookupLTELoss(0, Frequency, IsDiversity);
        } 
    }
}
