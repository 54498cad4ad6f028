/*
 * Manages the additive white Gaussian noise (AWGN) of one channel-emulator channel, on either an
 * E2010 or an SR5500 instrument. Property setters store a value and mark it dirty. Commit then
 * sends the dirty values in a fixed order: PSD, then the enable state, then the CN ratio. Query
 * reads values back into the same fields and sets the pass flag that Error reports. E2010 writes
 * go to a pair of connectors chosen from the channel's RF mapping (A or B side) and the platform's
 * LTE duplex mode, while SR5500 calls are addressed by unit and instrument channel index. The
 * class also reads and drives shared state outside itself: the owning Channel, the selected
 * platform, and the bandwidth, transmission mode and power level of eNodeB[0].
 */
using System;
using DevelopmentLibraryServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.ChannelEmulator.Channel
{
    /// <summary>
    /// Holds the noise settings of one channel between property assignment and Commit. It is marked
    /// serializable, but DLSRef is excluded from serialization.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Interferer : BaseConfigurationStep, IQueryStep
    {
        #region Enumerations

        public enum ConnectorEnum: int
        {
            TX1 = 0,
            TX2,
            TX_RX
        }
        #endregion

        #region Public Properties (Backing Variables)
        /// <summary>
        /// The channel's position as given by the owner. It is compared against 7 for the VR5 guard
        /// and against 1 in the connection-mode setters; calls to the instruments use
        /// ChannelRef.InstrumentChannelIndex instead.
        /// </summary>
        private Int32 m_ChannelIndex;

        private ConnectorEnum m_Connector;
        private Double m_PSD;
        private Boolean m_PSD_IsDirty;  // indicates value change by caller
        private Boolean m_AWGNEnable;
        private Boolean m_AWGNEnable_IsDirty;  // indicates value change by caller
        private Double m_CNRatio;
        private Boolean m_CNRatio_IsDirty;  // indicates value change by caller
        /// <summary>
        /// Outcome of the last query. It is false after InitializeVars, at the start of every Query
        /// call and after a failed read, and true only after a successful read; Error returns its
        /// inverse.
        /// </summary>
        private Boolean m_Passed;

        /// <summary>
        /// Selects which single value Query(IntefererPropertyEnum) reads from the E2010.
        /// </summary>
        public enum IntefererPropertyEnum
        {
            PROP_AWGN_ENABLED = 0,
            PROP_AWGN_PSD
        }
        #endregion
        #region Public Properties (Object)
        [Browsable(false)]
        public ConnectorEnum Connector
        {
            set
            {
                m_Connector = value;
            }
            get
            {
                return m_Connector;
            }
        }

        /// <summary>
        /// The setter marks the value dirty even when it is unchanged, so the next Commit sends it
        /// again, but only if AWGNEnable is true at that moment. SetPSD can overwrite the stored
        /// value with an adjusted one, so reading this back may not return what was assigned.
        /// </summary>
        [CategoryAttribute("E2010 Only")]
        public Double LTEPSD
        {
            set
            {
                m_PSD = value;
                m_PSD_IsDirty = true;
            }
            get
            {
                return m_PSD;
            }
        }
        /// <summary>
        /// The setter marks the value dirty, so Commit switches noise on or off. On the E2010 path,
        /// enabling also sets the bandwidth first.
        /// </summary>
        [CategoryAttribute("Common")]
        public Boolean AWGNEnable
        {
            set
            {
                m_AWGNEnable = value;
                m_AWGNEnable_IsDirty = true;
            }
            get
            {
                return m_AWGNEnable;
            }
        }
        
        /// <summary>
        /// Has no setter and is filled only as a side effect. The E2010 bandwidth tables store kHz
        /// (10 MHz gives 9000), the SR3452_UNIT2_RF1 mapping forces 3.25, and an SR5500 query
        /// stores the read-back value; before any of these it holds 0.0.
        /// </summary>
        private Double m_AWGNBandwidth;
        [Browsable(false)]
        [CategoryAttribute("Common")]
        public Double AWGNBandwidth
        {
            get
            {
                return m_AWGNBandwidth;
            }
        }

        /// <summary>
        /// The setter marks the value dirty. Commit sends it only to an SR5500 channel; on an E2010
        /// channel the send throws.
        /// </summary>
        [CategoryAttribute("SR5500 Only")]
        public Double CNRatio
        {
            set
            {
                m_CNRatio = value;
                m_CNRatio_IsDirty = true;
            }
            get
            {
                return m_CNRatio;
            }
        }
        #endregion

        #region Public Properties (Query)
        /// <summary>
        /// True until a Query succeeds, and true again after any Query that fails. A freshly built
        /// interferer reports an error before its first query.
        /// </summary>
        [Browsable(false)]
        public Boolean Error
        {
            get
            {
                if (m_Passed == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Required by IQueryStep, but this query records no time, so every read throws.
        /// </summary>
        [Browsable(false)]
        public DateTime TimeStamp
        {
            get
            {
                // Thrown as a plain Exception, not a DLSException.
                throw (new Exception("Timestamp not supported in this Query"));
            }
        }
        #endregion

        [Browsable(false)]
        public String TimeStampAsString
        {
            get
            {
                throw (new Exception("Timestamp not supported in this Query"));
            }
        }

        #region Internal Components
        /// <summary>
        /// Root library object, taken from the owning channel. Every instrument lookup, the
        /// platform type and the eNodeB[0] settings are reached through it.
        /// </summary>
        [NonSerialized]
        DLSMain DLSRef = null;

        /// <summary>
        /// The owning channel. It supplies the instrument type, RF mapping, unit index, instrument
        /// channel index and MIMO configuration used by every instrument call here.
        /// </summary>
        Channel ChannelRef = null;
        #endregion


        #region Factory and Init

        /// <summary>
        /// Resolves the E2010 connector used for read-back only. Index 0 gives TX2 for duplex and
        /// TX1 otherwise; index 1 always gives TX_RX; any other index keeps the TX2_A default.
        /// Non-B-Series platforms throw. The A or B side follows the channel's RF mapping, as in
        /// SetPSD.
        /// </summary>
        private AT4wireless.E2010Driver.Connector E2010Connector
        {
            get
            {
                AT4wireless.E2010Driver.Connector CEConnector = AT4wireless.E2010Driver.Connector.TX2_A;
                // The platform check runs before any channel field is read, so on other platforms
                // the getter throws without touching an instrument.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    Instruments.CeAirAccess.LTEDuplexOptionsEnum DuplexOption = ((Platforms.C8100_BSeries)DLSRef.SelectedPlaform).LTEDuplexMode;
                    Boolean SideA = (ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                     ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                                     ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1 ||
                                     ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF2);

                    // Switches on the channel's instrument-side index, not on m_ChannelIndex.
                    // Query() reads this property twice, once for each value it reads back.
                    switch (ChannelRef.InstrumentChannelIndex)
                    {
                        case 0:
                            if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                CEConnector = SideA ? AT4wireless.E2010Driver.Connector.TX2_A : AT4wireless.E2010Driver.Connector.TX2_B;
                            else
                                CEConnector = SideA ? AT4wireless.E2010Driver.Connector.TX1_A : AT4wireless.E2010Driver.Connector.TX1_B;
                            break;
                        case 1:
                            if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                CEConnector = SideA ? AT4wireless.E2010Driver.Connector.TX_RX_A : AT4wireless.E2010Driver.Connector.TX_RX_B;
                            else
                                CEConnector = SideA ? AT4wireless.E2010Driver.Connector.TX_RX_A : AT4wireless.E2010Driver.Connector.TX_RX_B;
                            break;
                    }
                }
                else
                {
                    throw (new Exception("E2010 connector not valid for non-BSeries platforms"));
                }

                return CEConnector;
            }
        }

        /// <summary>
        /// The owner passes itself and this channel's position. Fields start from InitializeVars,
        /// so nothing is dirty and Commit sends nothing until a property is assigned.
        /// </summary>
        public Interferer(Channel instance, Int32 ChannelNdx)
        {
            ChannelRef = instance;
            // The library reference is copied from the channel, so the channel must already hold
            // it when the interferer is built.
            DLSRef = ChannelRef.DLSRef;

            m_ChannelIndex = ChannelNdx;
            InitializeVars();
        }

        /// <summary>
        /// Resets all class level fields to default values
        /// </summary>
        protected override void InitializeVars()
        {
            // All dirty flags are cleared and numeric values start at 0.0, so a new or reset
            // object has nothing pending; m_Passed false makes Error true.
            m_Connector = ConnectorEnum.TX_RX;
            m_PSD = 0.0;
            m_PSD_IsDirty = false;
            m_AWGNEnable = false;
            m_AWGNEnable_IsDirty = false;
            m_CNRatio = 0.0;
            m_CNRatio_IsDirty = false;
            m_Passed = false;
            m_AWGNBandwidth = 0.0;
        }
        #endregion

        #region Public Methods (Configuration)
        /// <summary>
        /// Used internally by the DLS Stats Collection object
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Starts as an error and becomes success only at the end of the try block. Any failure
            // inside the block leaves as a DLSException, so callers see either success or an
            // exception.
            DLSResultEnum rv = DLSResultEnum.DLS_ERROR;

            // Ignore channels above 7 if VR5 is the instrument
            Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
            // The VR5 guard throws only when something is dirty; a Commit with nothing pending on
            // such a channel still returns success. The throw sits outside the try, so it is not
            // wrapped, and the selected platform is cast to C8100_BSeries here for every channel.
            if (m_ChannelIndex > 7 && c8100.IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1] == true)
            {
                if (m_PSD_IsDirty == true || m_AWGNEnable_IsDirty == true || m_CNRatio_IsDirty == true)
                {
                    throw (new Exception("Not supported for VR5 Instrument"));
                }
            }
            try
            {
                // With AWGN off, the PSD stays dirty and is sent by a later Commit that finds
                // AWGNEnable true. Example: setting LTEPSD to -85 while AWGNEnable is false sends
                // nothing; setting AWGNEnable to true and committing later sends -85 first and
                // then enables the noise.
                if (m_PSD_IsDirty == true && m_AWGNEnable == true)
                {
                    // this can only be set when AWGN noise is enabled
                    m_PSD_IsDirty = false;
                    SetPSD();
                }

                // The PSD step comes before this one, so the instrument already holds the new
                // density when the noise is switched on in the same Commit.
                if (m_AWGNEnable_IsDirty == true)
                {
                    m_AWGNEnable_IsDirty = false;
                    SetAWGNMode();
                }

                // Sent whether or not AWGN is enabled; only SR5500 channels accept it.
                if (m_CNRatio_IsDirty == true)
                {
                    m_CNRatio_IsDirty = false;
                    SetCNRatio();
                }

                // Reached even when a PSD was held back because AWGN is off.
                rv = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The setters already throw DLSException, so their failures arrive nested one
                // level deeper.
                throw (new DLSException(e));
            }

            return rv;
        }

        /// <summary>
        /// DEPRECATED: Low-level instrument function.  This function will be removed in the
        /// next release of DLS.  Use Commit() only, and set the interferer property before hand.
        /// Example:
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.AWGNEnable = true;
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.LTEPSD = -85.0;
        /// ret = DLSObject.SS.ChannelEmulator.Channel[0].Interferer.Commit();
        /// </summary>
        public DLSResultEnum Commit(ConnectorEnum Connector, Boolean AWGNEnable, Double LTEPSD)
        {
            // To Be Removed in next release

            this.Connector = Connector;
            // Assigning through the properties marks each value dirty. Commit then sends the
            // enable state and, if AWGNEnable is true, the PSD; if AWGNEnable is false, the PSD
            // stays pending.
            this.AWGNEnable = AWGNEnable;
            this.LTEPSD = LTEPSD;
            return Commit();
        }

        /// <summary>
        /// DEPRECATED: Low-level instrument function.  This function will be removed in the
        /// next release of DLS.  Use Commit() only, and set the interferer property before hand.
        /// Example:
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.AWGNEnable = true;
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.LTEPSD = -85.0;
        /// ret = DLSObject.SS.ChannelEmulator.Channel[0].Interferer.Commit();
        /// </summary>
        public DLSResultEnum Commit(Boolean AWGNEnable, double LTEPSD)
        {
            // To Be Removed in next release
            this.AWGNEnable = AWGNEnable;
            // Works like the overload above, without the connector assignment.
            this.LTEPSD = LTEPSD;
            return Commit();
        }
        
        /// <summary>
        /// DEPRECATED: Low-level instrument function.  This function will be removed in the
        /// next release of DLS.  Use Commit() only, and set the interferer property before hand.
        /// Example:
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.CNRatio = 80.0;
        /// ret = DLSObject.SS.ChannelEmulator.Channel[0].Interferer.Commit();
        /// </summary>
        public DLSResultEnum Commit(double CNRatio)
        {
            // To Be Removed in next release
            this.CNRatio = CNRatio;
            // Only the CN ratio is marked dirty, so on an E2010 channel this Commit throws from
            // SetCNRatio.
            return Commit();
        }

        /// <summary>
        /// DEPRECATED: Low-level instrument function.  This function will be removed in the
        /// next release of DLS.  Use Commit() only, and set the interferer property before hand.
        /// Example:
        /// DLSObject.SS.ChannelEmulator.Channel[0].Interferer.AWGNEnable = true;
        /// ret = DLSObject.SS.ChannelEmulator.Channel[0].Interferer.Commit();
        /// </summary>
        public DLSResultEnum Commit(Boolean AWGNEnable)
        {
            // To Be Removed in next release
            this.AWGNEnable = AWGNEnable;
            // Anything dirty from earlier assignments is committed too. A PSD left pending while
            // disabling stays pending.
            return Commit();
        }

        #endregion

        #region Public Methods (Query)
        /// <summary>
        /// Used internally by the DLS Stats Collection object
        /// </summary>
        public DLSResultEnum Query()
        {
            // The pass flag is reset first, so any exception below leaves Error true.
            DLSResultEnum rv = DLSResultEnum.DLS_ERROR;
            m_Passed = false;

            // Ignore channels above 7 if VR5 is the instrument
            Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
            // Unlike Commit, this guard throws whether or not anything is pending. It is outside
            // the try, so the exception is not wrapped in DLSException.
            if (m_ChannelIndex > 7 && c8100.IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1] == true)
            {
                throw (new Exception("Not supported for VR5 Instrument"));
            }

            try
            {
                // An instrument type that matches no case returns DLS_ERROR with m_Passed false
                // and throws nothing.
                switch (ChannelRef.InstrumentType)
                {
                    case Channel.CEInstrumentType.NONE:
                        // Thrown inside the try, so it reaches the caller as a DLSException.
                        throw new System.Exception("Instrument type not set for this channel");

                    case Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        
                        // The E2010 instrument is fetched from the selected platform's instrument
                        // table by its key.
                        Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);

                        try
                        {
                            DLSMain.InstrumentAPITrace("Performing Query on DLS.SS.Channel.Inteferer Object");
                            
                            // The read-back replaces the stored PSD and clears its dirty flag, so
                            // a PSD assigned but not yet committed is discarded. The single
                            // connector comes from E2010Connector, which throws on platforms other
                            // than B-Series.
                            ce2010.GetAWGNPSD(E2010Connector, out m_PSD, ChannelRef.UnitIndex);
                            m_PSD_IsDirty = false;

                            ce2010.GetAWGNEnabled(E2010Connector, out m_AWGNEnable, ChannelRef.UnitIndex);
                            m_AWGNEnable_IsDirty = false;

                            rv = DLSResultEnum.DLS_SUCCESS;
                            m_Passed = true;
                        }
                        catch (Exception ex)
                        {
                            m_Passed = false;
                            DLSMain.InstrumentAPITrace("Exception in Query : " + ex.Message);
                            // Only the message is carried into the new exception; the outer catch
                            // then wraps it in a DLSException.
                            throw (new Exception(ex.Message));
                        }
                        break;

                    case Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        // The SR5500 read-back sets m_Passed and this branch then reports success;
                        // it does not clear the dirty flags of the values it overwrites.
                        ConfigureAWGN();
                        // Reports success once ConfigureAWGN returns; if its read throws, the
                        // outer catch wraps the exception and m_Passed stays false.
                        rv = DLSResultEnum.DLS_SUCCESS;
                        break;
                }
            }
            catch (Exception e)
            {
                throw (new DLSException(e));
            }

            return rv;
        }

        /// <summary>
        /// Reads rather than writes. A single SR5500 call, addressed by instrument channel index
        /// without a unit index, fills the enable state, bandwidth and CN ratio fields, then marks
        /// the query passed.
        /// </summary>
        private void ConfigureAWGN()
        {
            Instruments.SR5500ChannelEmulator sr5500 = (Instruments.SR5500ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
            sr5500.GetChannelProperties(ChannelRef.InstrumentChannelIndex, out m_AWGNEnable, out m_AWGNBandwidth, out m_CNRatio);
            m_Passed = true;
        }

        /// <summary>
        /// For internal use only!  Will be removed in next release.  Only E2010 supported.
        /// </summary>
        public DLSResultEnum Query(IntefererPropertyEnum PropertyToQuery)
        {
            // Only the B-Series branch can succeed. A-Series throws, and any other platform type
            // returns DLS_ERROR with m_Passed false. Exceptions here are not wrapped in
            // DLSException, unlike in Query().
            DLSResultEnum rv = DLSResultEnum.DLS_ERROR;
            m_Passed = false;

            switch (DLSRef.m_PlatformType)
            {
                case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
                    Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);

                    try
                    {
                        DLSMain.InstrumentAPITrace("Performing Query on DLS.SS.Channel.Inteferer Object");
                        switch (PropertyToQuery)
                        {
                            case IntefererPropertyEnum.PROP_AWGN_ENABLED:
                                // Like Query(), this replaces the stored value and clears its
                                // dirty flag, but it touches only the chosen property.
                                ce2010.GetAWGNEnabled(E2010Connector, out m_AWGNEnable, ChannelRef.UnitIndex);
                                m_AWGNEnable_IsDirty = false;
                                break;

                            case IntefererPropertyEnum.PROP_AWGN_PSD:
                                ce2010.GetAWGNPSD(E2010Connector, out m_PSD, ChannelRef.UnitIndex);
                                m_PSD_IsDirty = false;
                                break;

                            // Reached only for a value outside the two enum members, such as an
                            // integer cast to the enum.
                            default:
                                throw new Exception("Invalid Query Property");
                        }

                        rv = DLSResultEnum.DLS_SUCCESS;
                        m_Passed = true;
                    }
                    catch (Exception ex)
                    {
                        m_Passed = false;
                        DLSMain.InstrumentAPITrace("Exception in Query : " + ex.Message);
                        throw (new Exception(ex.Message));
                    }
                    break;

                case DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES:
                    // Throws outside any try, so this is a plain Exception.
                    m_Passed = false;
                    DLSMain.InstrumentAPITrace("Property-based Query not supported for A-Series platforms in this release");
                    throw (new Exception("Query not supported for A-Series platform"));
            }

            return rv;
        }
        #endregion

        #region Private Methods (Setters)
        /// <summary>
        /// Writes m_PSD to the E2010 only; SR5500 and NONE throw, and every failure comes back as
        /// DLSException "Error in SetPSD". Commit calls it only while AWGN is enabled, while
        /// SetPSD(Double) calls it whatever the enable state is.
        /// </summary>
        private DLSResultEnum SetPSD()
        {
            DLSResultEnum rv = DLSResultEnum.DLS_ERROR;

			try
			{
                switch (ChannelRef.InstrumentType)
                {
                    case Channel.CEInstrumentType.NONE:
                        throw (new System.Exception("No Channel Emulation Instrument assigned to this channel"));
                    case Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:

                        Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
                        // Any non-NULL platform configuration hands the whole write to
                        // SetPSDByConnectionMode and skips both the SR5500 adjustment and the
                        // power re-assert below.
                        if (c8100.PlatformConfiguration != Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.NULL)
                        {
                            SetPSDByConnectionMode();
                        }
                        else
                        {
                            Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);
                            // Copies the value the caller asked for; it changes only when the
                            // channel 2 and 3 mapping test below holds.
                            double targetPSD_at_SR5500_input = m_PSD;

                            DLSLogging.Trace("Target PSD asked for at UE:", m_PSD);
                            //Adjust for 5500 channel emu. if all required (internal) Ch.s are enabled i.e. channel configuration is fewer than 5 > 0-FDD 1 Ch. or 1-TDD 2 ch.
                            if (ChannelRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 && //these two channels will be made available only if LTE is in use
                                ChannelRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                            {
                                // Worked example: with an SR5500 last input level of -10 and
                                // output level of -20, the offset is 1 + (-10) - (-20) = 11, so a
                                // requested -85 becomes -74. Because m_PSD is overwritten, LTEPSD
                                // then reads -74.
                                targetPSD_at_SR5500_input = targetPSD_at_SR5500_input + PSDAdjustmentForSR5500(); // adjust target PSD at the input of 5500 to account loss/additional power in the 5500 cannel path
                                m_PSD = targetPSD_at_SR5500_input;
                            }

                            Instruments.CeAirAccess.LTEDuplexOptionsEnum DuplexOption;
                            DuplexOption = ((Platforms.C8100_BSeries)DLSRef.SelectedPlaform).LTEDuplexMode;
                            DLSLogging.Trace("ChannelRef.InstrumentRFMapping = ", ChannelRef.InstrumentRFMapping);
                            // The four CELL1 mappings select the A side and every other mapping
                            // selects the B side. Duplex uses TX2 and other modes use TX1, each
                            // paired with TX_RX, so two connectors receive the same PSD.
                            if (ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF2)
                            {
                                if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                {
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX2_A, m_PSD, ChannelRef.UnitIndex);
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX_RX_A, m_PSD, ChannelRef.UnitIndex);
                                }
                                else
                                {
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX1_A, m_PSD, ChannelRef.UnitIndex);
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX_RX_A, m_PSD, ChannelRef.UnitIndex);
                                }
                            }
                            else
                            {
                                if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                {
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX2_B, m_PSD, ChannelRef.UnitIndex);
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX_RX_B, m_PSD, ChannelRef.UnitIndex);
                                }
                                else
                                {
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX1_B, m_PSD, ChannelRef.UnitIndex);
                                    ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX_RX_B, m_PSD, ChannelRef.UnitIndex);
                                }
                            }

                            // adjustment to incoming power to 5500 will change/affect what the CHannel Power (in the 5500) was set
                            if (ChannelRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 && //these two channels will be made available only if LTE is in use
                                ChannelRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                            {
                                DLSLogging.Trace("Re-asserting Power Level to force correct 5500 I/P Power set");
                                // Commits eNodeB[0]'s current RSTP value again so its power
                                // setting is re-applied after the SR5500 input changed. It runs
                                // under the same channel 2 and 3 mapping test as the adjustment.
                                ChannelRef.DLSRef.SS.LTE.eNodeB[0].PHY.ConfigurePowerLevel.Commit(ChannelRef.DLSRef.SS.LTE.eNodeB[0].PHY.ConfigurePowerLevel.RSTP);
                            }
                        }
                        // Set after either E2010 route, including a connection-mode route that
                        // only logged and wrote nothing.
                        rv = DLSResultEnum.DLS_SUCCESS;
                        break;
                    case Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        throw (new System.Exception("Not supported for 5500 Channel Emulator in DLS"));
                }
            }
            catch (Exception e)
            {
                throw (new DLSException("Error in SetPSD", e));
            }

            return rv;
        }

        /// <summary>
        /// DEPRECATED.  Use instrument properties.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DLSResultEnum SetPSD(Double PSD)
        {
            DLSResultEnum rv = DLSResultEnum.DLS_ERROR;
            // Stores the value without marking it dirty and sends it at once, whatever AWGNEnable
            // holds, so this call by itself does not make a later Commit resend it.
            m_PSD = PSD;

            DLSLogging.Trace("Interface::SetPSD(" + m_PSD + ")");

			try
			{
				rv = SetPSD();
			}
			catch (Exception e)
			{
				// SetPSD() already throws DLSException, so a failure arrives wrapped twice under
				// the same message.
				throw (new DLSException("Error in SetPSD",e));
			}
            DLSLogging.Trace("Interface::SetPSD(" + m_PSD + ") complete");
            return rv;
        }


        /// <summary>
        /// Switches noise on or off for the channel's instrument; every failure comes back as
        /// DLSException "Error in SetAWGN".
        /// </summary>
        private void SetAWGNMode()
        {
            try
            {
                switch (ChannelRef.InstrumentType)
                {
                    case Channel.CEInstrumentType.NONE:
                        throw (new System.Exception("No Channel Emulation Instrument assigned to this channel"));
                    case Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
                        // A non-NULL platform configuration routes to SetAWGNModeByConnectionMode,
                        // which picks its own bandwidth and connectors.
                        if (c8100.PlatformConfiguration != Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.NULL)
                        {
                            SetAWGNModeByConnectionMode();
                        }
                        else
                        {
                            Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);

                            // Bandwidth follows the LTE downlink bandwidth and is sent only when
                            // enabling; disabling leaves it as it was.
                            if (m_AWGNEnable == true)
                            {
                                SetAWGNBandwidth();
                            }

                            Instruments.CeAirAccess.LTEDuplexOptionsEnum DuplexOption;
                            DuplexOption = ((Platforms.C8100_BSeries)DLSRef.SelectedPlaform).LTEDuplexMode;
                            if (ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1 ||
                                ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF2)
                            {
                                if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                {
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX2_A, m_AWGNEnable, ChannelRef.UnitIndex);
                                    // TX_RX_A is skipped only when all three conditions hold: the
                                    // mapping is UNIT1_CELL1_RF1, the eNodeB[0] downlink mode is
                                    // TxDiversity, and MIMO is DISABLED. Example: UNIT1_CELL1_RF2
                                    // in TxDiversity still switches both connectors.
                                    if ((ChannelRef.InstrumentRFMapping != Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) ||
                                        (DLSRef.SS.LTE.eNodeB[0].PHY.DownLinkTransmissionMode.DLTransmissionMode != global::DevelopmentLibraryServices.SS.LTE.eNodeB.DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_TxDiversity) ||
                                        (ChannelRef.MIMOConfiguration != Channel.MIMOConfigurationEnum.DISABLED))
                                    {
                                        ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX_RX_A, m_AWGNEnable, ChannelRef.UnitIndex);
                                    }
                                }
                                else
                                {
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX1_A, m_AWGNEnable, ChannelRef.UnitIndex);
                                    // Same three-part test as the duplex branch, applied after
                                    // TX1_A instead of TX2_A.
                                    if ((ChannelRef.InstrumentRFMapping != Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) ||
                                        (DLSRef.SS.LTE.eNodeB[0].PHY.DownLinkTransmissionMode.DLTransmissionMode != global::DevelopmentLibraryServices.SS.LTE.eNodeB.DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_TxDiversity) ||
                                        (ChannelRef.MIMOConfiguration != Channel.MIMOConfigurationEnum.DISABLED))
                                    {
                                        ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX_RX_A, m_AWGNEnable, ChannelRef.UnitIndex);
                                    }
                                }
                            }
                            else
                            {
                                // B-side mappings always switch both connectors, with no
                                // transmission-mode check.
                                if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                                {
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX2_B, m_AWGNEnable, ChannelRef.UnitIndex);
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX_RX_B, m_AWGNEnable, ChannelRef.UnitIndex);
                                }
                                else
                                {
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX1_B, m_AWGNEnable, ChannelRef.UnitIndex);
                                    ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX_RX_B, m_AWGNEnable, ChannelRef.UnitIndex);
                                }
                            }
                        }
                        break;
                    case Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        Instruments.SR5500ChannelEmulator sr5500 = (Instruments.SR5500ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
                        int unitIndex = 0;
                        DLSLogging.Trace("SetAWGNMode:Num5500Units:UnitIndex", sr5500.NumberOfUnits, ChannelRef.UnitIndex);
                        unitIndex = ChannelRef.UnitIndex; // discovered that instrument unit index starts counting at the first non-E2010 MIMO appliance.
                        // On the SR5500, noise is only toggled per unit and instrument channel; no
                        // bandwidth or level is sent on this path.
                        if (m_AWGNEnable == true)
                            sr5500.EnableNoise(unitIndex, ChannelRef.InstrumentChannelIndex);
                        else
                            sr5500.DisableNoise(unitIndex, ChannelRef.InstrumentChannelIndex);
                        break;
                }
            }
            catch (Exception e)
            {
                throw (new DLSException("Error in SetAWGN", e));
            }
        }

        /// <summary>
        /// Writes only for GartaTra_CA_DT_External_Internal_Setup with m_ChannelIndex 1, sending
        /// the unadjusted PSD to TX2_B and TX_RX_B. Other channels and configurations only log, so
        /// SetPSD and Commit still report success.
        /// </summary>
        private void SetPSDByConnectionMode()
        {
            DLSMain.InstrumentAPITrace("[SetPSDByConnectionMode] IN");
            Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;

            try
            {
                switch (c8100.PlatformConfiguration)
                {
                    case Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:
                        if (m_ChannelIndex == 1)
                        {
                            Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);
                            DLSLogging.Trace("Target PSD asked for at UE:", m_PSD);
                            // No SR5500 offset and no power re-assert are applied on this route.
                            ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX2_B, m_PSD, ChannelRef.UnitIndex);
                            ce2010.SetAWGNPSD(AT4wireless.E2010Driver.Connector.TX_RX_B, m_PSD, ChannelRef.UnitIndex);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("just support SetPSD by channel 1 in GartaTra_CA_DT_External_Internal_Setup mode");
                        }
                        break;
                    default:
                        DLSMain.InstrumentAPITrace("error, Don't support the SetupConnectionMode = " + c8100.PlatformConfiguration.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Handles the same configuration and channel as SetPSDByConnectionMode and always uses the
        /// B side: it sets the bandwidth from the LTE downlink, then the enable state. Unsupported
        /// cases only log.
        /// </summary>
        private void SetAWGNModeByConnectionMode()
        {
            DLSMain.InstrumentAPITrace("[SetAWGNModeByConnectionMode] IN");
            Platforms.C8100_BSeries c8100 = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;

            try
            {
                switch (c8100.PlatformConfiguration)
                {
                    case Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:
                        if (m_ChannelIndex == 1)
                        {
                            Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);

                            // Set AWGN BW by LTE BW setting automatically
                            Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN18;
                            // A downlink bandwidth that is not listed keeps AWGN18 and leaves
                            // m_AWGNBandwidth unchanged. Example: 10 MHz gives AWGN9 and 9000 kHz.
                            // The stored value is updated even when disabling.
                            switch (DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth)
                            {
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN1_08;
                                    m_AWGNBandwidth = 1080; // kHz
                                    break;
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN2_7;
                                    m_AWGNBandwidth = 2700; // kHz
                                    break;
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN4_5;
                                    m_AWGNBandwidth = 4500; // kHz
                                    break;
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN9;
                                    m_AWGNBandwidth = 9000; // kHz
                                    break;
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN13_5;
                                    m_AWGNBandwidth = 13500; // kHz
                                    break;
                                case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                                    eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN18;
                                    m_AWGNBandwidth = 18000; // kHz
                                    break;
                            }

                            DLSMain.InstrumentAPITrace("AWGN BW automatically set to " + eAWGNBandwidth + " based on LTE DL BW of " +
                                    DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth.ToString());

                            // The bandwidth reaches the instrument only when enabling.
                            if (m_AWGNEnable == true)
                            {                                
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX2_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX_RX_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                                DLSMain.InstrumentAPITrace("SetAWGNBandwidth: Connector=TX_RX_B and TX2_B, UnitIndex= " + ChannelRef.UnitIndex);
                            }

                            // TX2_B is switched on every call through this branch.
                            ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX2_B, m_AWGNEnable, ChannelRef.UnitIndex);
                            // TX_RX_B is skipped only when the downlink mode is TxDiversity and
                            // MIMO is DISABLED.
                            if ((DLSRef.SS.LTE.eNodeB[0].PHY.DownLinkTransmissionMode.DLTransmissionMode != global::DevelopmentLibraryServices.SS.LTE.eNodeB.DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_TxDiversity) ||
                                ChannelRef.MIMOConfiguration != Channel.MIMOConfigurationEnum.DISABLED)
                            {
                                ce2010.EnableAWGN(AT4wireless.E2010Driver.Connector.TX_RX_B, m_AWGNEnable, ChannelRef.UnitIndex);
                                DLSMain.InstrumentAPITrace("EnableAWGN: Connector=TX_RX_B and TX2_B, UnitIndex= " + ChannelRef.UnitIndex + ", m_AWGNEnable=" + m_AWGNEnable.ToString());
                            }
                            else
                                DLSMain.InstrumentAPITrace("EnableAWGN: Connector=TX_RX_B, UnitIndex= " + ChannelRef.UnitIndex + ", m_AWGNEnable=" + m_AWGNEnable.ToString());
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("just support SetAWGNMode by channel 1 in GartaTra_CA_DT_External_Internal_Setup mode");
                        }
                        break;
                    default:
                        DLSMain.InstrumentAPITrace("error, Don't support the SetupConnectionMode = " + c8100.PlatformConfiguration.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Only SR5500 channels accept a CN ratio, sent under the channel's UnitIndex with no
        /// unit-count check. E2010 and NONE throw, and every failure comes back wrapped as a
        /// DLSException.
        /// </summary>
        private void SetCNRatio()
        {
            try
            {
                switch (ChannelRef.InstrumentType)
                {
                    case Channel.CEInstrumentType.NONE:
                        throw (new System.Exception("No Channel Emulation Instrument assigned to this channel"));
                    case Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw (new System.Exception("Feature not supported for this Instrument Type (E2010)"));
                    case Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        Instruments.SR5500ChannelEmulator sr5500 = (Instruments.SR5500ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
                        int unitIndex = ChannelRef.UnitIndex;
                        sr5500.SetCNRatio(unitIndex, ChannelRef.InstrumentChannelIndex, m_CNRatio);
                        break;
                }
            }
            catch (Exception e)
            {
                throw (new DLSException("Error in SetAWGNMode", e));
            }
        }

        /// <summary>
        /// Called by SetAWGNMode before enabling noise; internal access lets other classes in the
        /// assembly call it too.
        /// </summary>
        internal void SetAWGNBandwidth()
        {
            try
            {
                switch (ChannelRef.InstrumentType)
                {
                    case Channel.CEInstrumentType.NONE:
                        throw (new System.Exception("No Channel Emulation Instrument assigned to this channel"));
                    //internal CE module for E2010
                    case Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        Instruments.CE2010ChannelEmulator ce2010 = (Instruments.CE2010ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR]);
                        Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN18;
                        // Same table as SetAWGNModeByConnectionMode: 1.4, 3, 5, 10, 15 and 20 MHz
                        // map to 1080 through 18000 kHz, and an unlisted value keeps AWGN18 and
                        // the previous stored bandwidth.
                        switch (DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth)
                        {
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN1_08;
                                m_AWGNBandwidth = 1080; // kHz
                                break;
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN2_7;
                                m_AWGNBandwidth = 2700; // kHz
                                break;
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN4_5;
                                m_AWGNBandwidth = 4500; // kHz
                                break;
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN9;
                                m_AWGNBandwidth = 9000; // kHz
                                break;
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN13_5;
                                m_AWGNBandwidth = 13500; // kHz
                                break;
                            case LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                                eAWGNBandwidth = Instruments.CE2010ChannelEmulator.AWGNBandwidthEnum.AWGN18;
                                m_AWGNBandwidth = 18000; // kHz
                                break;
                        }
                        DLSLogging.Trace("AWGN BW automatically set to " + eAWGNBandwidth + " based on LTE DL BW of " +
                                    DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth.ToString());
                        Instruments.CeAirAccess.LTEDuplexOptionsEnum DuplexOption;
                        DuplexOption = ((Platforms.C8100_BSeries)DLSRef.SelectedPlaform).LTEDuplexMode;
                        // As in SetPSD and SetAWGNMode, the four cell 1 mappings use the A side.
                        if (ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                            ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                            ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1 ||
                            ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF2)
                        {
                            if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                            {
                                // Unlike SetAWGNMode, both connectors always get the bandwidth,
                                // with no transmission-mode check.
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX2_A, eAWGNBandwidth, ChannelRef.UnitIndex);
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX_RX_A, eAWGNBandwidth, ChannelRef.UnitIndex);
                            }
                            else
                            {
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX1_A, eAWGNBandwidth, ChannelRef.UnitIndex);
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX_RX_A, eAWGNBandwidth, ChannelRef.UnitIndex);
                            }
                        }
                        else
                        {
                            if (DuplexOption == Instruments.CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                            {
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX2_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX_RX_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                            }
                            else
                            {
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX1_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                                ce2010.SetAWGNBandwidth(AT4wireless.E2010Driver.Connector.TX_RX_B, eAWGNBandwidth, ChannelRef.UnitIndex);
                            }
                        }
                        break;
                    case Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        Instruments.SR5500ChannelEmulator sr5500 = (Instruments.SR5500ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);
                        // Unit 0 is used unless the SR5500 reports exactly two units, in which
                        // case the channel's UnitIndex is used. Example: NumberOfUnits of 1 or 3
                        // both give 0.
                        int unitIndex = 0;
                        if (sr5500.NumberOfUnits == 2)
                        {
                            unitIndex = ChannelRef.UnitIndex;
                        }
                        // For SR3452_UNIT2_RF1 the value is forced to 3.25. Otherwise whatever
                        // m_AWGNBandwidth last held is sent, which is 0.0 if nothing has filled it
                        // yet.
                        if (ChannelRef.InstrumentRFMapping == Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
                        {
                            m_AWGNBandwidth = 3.25;
                        }
                        sr5500.SetAWGNBandwidth(unitIndex, ChannelRef.InstrumentChannelIndex, m_AWGNBandwidth);
                        break;
                }
            }
            catch (Exception e)
            {
                throw (new DLSException("Error in SetAWGNBandwidth", e));
            }
        }

        /// <summary>
        /// Returns the dB offset that SetPSD adds to the requested PSD: 1 plus the SR5500's last
        /// set input level minus its last set output level for this instrument channel. Example:
        /// input -10 and output -20 give 11.
        /// </summary>
        private double PSDAdjustmentForSR5500()
        {
            double rv = 0.0;
            Instruments.SR5500ChannelEmulator sr5500 = (Instruments.SR5500ChannelEmulator)(DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]);

            double channelInputPower = 0.0;
            int unitIndex = 0;
            if (sr5500.NumberOfUnits == 2)
            {
                unitIndex = ChannelRef.UnitIndex;
            }
            // Both levels are looked up by instrument channel index only.
            channelInputPower = sr5500.GetLastSetChannelInputLevel(ChannelRef.InstrumentChannelIndex);
            double channelOutputPower = sr5500.GetLastSetChannelOutputLevel(ChannelRef.InstrumentChannelIndex);

            //adjust for losses in 5500 - actually value of 3dB is accounted for that is 1dB concrete loss + 2dB added in case of Attenuator Swap and Diplexing and filters, and increase power by input level * 1 dB for scaling exp. deviation factors/errors
            // 1dB is the CONSTANT added
            rv = 1 + channelInputPower - channelOutputPower;
            DLSLogging.Trace("For Calculating adjustment to PSD =  -  ( 1 dB + Input - output )");
            DLSLogging.Trace("Channel I/P power = " + channelInputPower.ToString() + ", Last Set O/P power = " + channelOutputPower.ToString());
            DLSLogging.Trace("Target AWGN PSD will be adjusted by ", rv);
            return rv;
        }
        #endregion


    }
}
