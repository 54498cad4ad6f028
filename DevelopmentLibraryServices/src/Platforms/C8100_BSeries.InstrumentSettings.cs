/*
 * Routes per-instrument connection settings from an AvailableInstrumentEnum value to the matching
 * driver object held in m_Instruments. It also switches E2010 channel-emulator and second
 * network-emulator support on and off, and chooses the RF sources behind the SR5500 channels. Each
 * setter reads one fixed key, casts the stored object to its concrete driver type and assigns one
 * property, throwing when the entry is null or the enum value has no case. The Enable and Disable
 * methods write the shared instrument table and the logical channel table
 * DLS.SS.ChannelEmulator.Channel: channels 0–1 and 6–7 are written by the E2010 methods and
 * channels 2–5 by ConfigureSR5500. ConfigureSR5500 combines m_AvailableInstrumentsPresent with a
 * network configuration to pick each source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.Platforms
{
    public partial class C8100_BSeries : BasePlatform
    {
        #region AvailableInstrument API

        /// <summary>
        /// Set the IP Address of the instrument
        /// </summary>
        /// <param name="Instrument"></param>
        /// <param name="IPAddress"></param>

        public void SetIPAddress(AvailableInstrumentEnum Instrument, string IPAddress)
        {
            // Traces the call with both arguments before any lookup.
            DLSLogging.FunctionTrace(Instrument, IPAddress);
            try
            {
                // Each case reads one fixed key from m_Instruments and treats a null entry as not
                // created. Otherwise it casts to the driver type for that key. A stored object of
                // another type raises InvalidCastException, which the catch below also wraps.
                switch (Instrument)
                {
                    case AvailableInstrumentEnum.SR8078:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                            ((DevelopmentLibraryServices.Instruments.C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR8078 not created yet");
                        break;

                    case AvailableInstrumentEnum.SR8068:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU] != null)
                            ((DevelopmentLibraryServices.Instruments.C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR8068 not created yet");
                        break;

                    // SR3452_1 and SR3452_2 share the single SR3452 network-emulator entry. The
                    // first sets IPAddress and the second sets IPAddress2 on the same object, so
                    // setting one does not change the other.
                    case AvailableInstrumentEnum.SR3452_1:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.CAirAccessC2K)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR3452 #1 not created yet");
                        break;

                    case AvailableInstrumentEnum.SR3452_2:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.CAirAccessC2K)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR]).IPAddress2 = IPAddress;
                        else
                            throw new Exception("SR3452 #2 not created yet");
                        break;

                    case AvailableInstrumentEnum.SR3420:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR3420 not created yet");
                        break;

                    // Same pairing as SR3452: SR5500_1 writes IPAddress and SR5500_2, further
                    // down, writes IPAddress2 on the one channel-emulator object.
                    case AvailableInstrumentEnum.SR5500_1:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR5500 not created yet");
                        break;

                    case AvailableInstrumentEnum.VR5_1:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR]).IPAddress = IPAddress;
                        else
                            throw new Exception("VR5 not created yet");
                        break;

                    // Only the second E2010 network emulator has a case. It writes IPAddress2 of
                    // the E2010 network-emulator object, while E2010S_NE itself falls to the
                    // default case and throws.
                    case AvailableInstrumentEnum.E2010S_NE_2:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).IPAddress2 = IPAddress;
                        else
                            throw new Exception("Secondary E2010 not created yet");
                        break;

                    case AvailableInstrumentEnum.SR5500_2:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).IPAddress2 = IPAddress;
                        else
                            throw new Exception("SR5500 not created yet");
                        break;

                    // The WiFi and GSSRPS branches throw DLSException rather than Exception, but
                    // the catch below wraps both kinds the same way.
                    case AvailableInstrumentEnum.WiFi:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.WiFiInstument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR]).IPAddress = IPAddress;
                        else
                            throw new DLSException("GSS5700 not created yet");
                        break;

                    case AvailableInstrumentEnum.GSSRPS:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS] != null)
                            ((DevelopmentLibraryServices.Instruments.GSSRPSInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS]).IPAddress = IPAddress;
                        else
                            throw new DLSException("GSSRPS not created yet");
                        break;


                    // Any enum value without a case ends here, including None. For example SR3462
                    // produces "Cannot set the IP Address of SR3462", wrapped in DLSError.
                    default:
                        throw new Exception("Cannot set the IP Address of " + Instrument);
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try reaches the caller as a DLSError built from the
                // original exception, including the not-created and unsupported cases thrown
                // above.
                throw new DLSError(ex);
            }
        }
        /// <summary>
        /// Sets the model number, which only the WiFi simulator accepts. There is no trace call and
        /// no try/catch here. The Exception thrown for a null entry or any other instrument
        /// therefore reaches the caller as thrown, not wrapped in DLSError.
        /// </summary>
        public void SetModelNumber(AvailableInstrumentEnum Instrument, string model_no)
        {

            switch (Instrument)
            {
                case AvailableInstrumentEnum.WiFi:
                    if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR] != null)
                    {
                        ((DevelopmentLibraryServices.Instruments.WiFiInstument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR]).ModelNumber = model_no;
                    }
                    else
                    {
                        throw new Exception("WiFiSimulator not created yet");
                    }

                    break;

                // The listed values add no behaviour: they fall through to default together with
                // any unlisted value. Every non-WiFi instrument throws "Cannot set the Model
                // Number of" followed by the enum name.
                case AvailableInstrumentEnum.VR5_1:
                case AvailableInstrumentEnum.SR5500_1:
                case AvailableInstrumentEnum.SR5500_2:
                case AvailableInstrumentEnum.SR3420:
                case AvailableInstrumentEnum.SR3452_1:
                case AvailableInstrumentEnum.SR3452_2:
                case AvailableInstrumentEnum.SR3462:
                case AvailableInstrumentEnum.SR8068:
                case AvailableInstrumentEnum.E2010S_NE:
                case AvailableInstrumentEnum.E2010S_NE_2:
                case AvailableInstrumentEnum.E2010S_CE:
                case AvailableInstrumentEnum.E2010S_CE_2:
                case AvailableInstrumentEnum.RF_Interconnect_Panel:
                case AvailableInstrumentEnum.RF_Interconnect_Panel_2:
                case AvailableInstrumentEnum.SimGen:
                case AvailableInstrumentEnum.PosServer:
                case AvailableInstrumentEnum.None:
                default:
                    throw new Exception("Cannot set the Model Number of " + Instrument);
            }

        }


        /// <summary>
        /// Sets the port string of the GSSRPS instrument, stored as given with no parsing or range
        /// check. As in SetIPAddress, every failure is wrapped in DLSError, but no trace call is
        /// made.
        /// </summary>
        public void SetPort(AvailableInstrumentEnum Instrument, string port)
        {
            try
            {

                switch (Instrument)
                {
                    case AvailableInstrumentEnum.GSSRPS:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS] != null)
                            ((DevelopmentLibraryServices.Instruments.GSSRPSInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS]).Port = port;
                        else
                            throw new Exception("GSSRPS not created yet");
                        break;


                    // Every instrument other than GSSRPS throws here, and the message names the
                    // enum value.
                    default:
                        throw new Exception("Cannot set the Port of " + Instrument);
                }
            }
            catch (Exception ex)
            {
                throw new DLSError(ex);
            }
        }
        /// <summary>
        /// Sets the VR5 channel emulator's communication port, which the driver holds as an
        /// integer, so the string is parsed before assignment.
        /// </summary>
        public void SetCommunicationPort(AvailableInstrumentEnum Instrument, string CommPort)
        {
            DLSLogging.FunctionTrace(Instrument, CommPort);
            try
            {
                switch (Instrument)
                {
                    case AvailableInstrumentEnum.VR5_1:
                        // int.Parse turns "3" into 3. Null gives ArgumentNullException, "COM3"
                        // gives FormatException and a value beyond Int32 range gives
                        // OverflowException, each wrapped in DLSError below. The parse runs before
                        // the assignment, so a bad string leaves the previous port in place.
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR] != null)
                            ((DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR]).CommPort = int.Parse(CommPort);
                        else
                            throw new Exception("VR5 not created yet");
                        break;

                    default:
                        throw new Exception("Cannot set the Communication Port of " + Instrument);
                }
            }
            catch (Exception ex)
            {
                throw new DLSError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Adds the E2010 channel emulator and binds logical channels 0 and 1 to its two instrument
        /// channels on unit index 0. The result is true whenever the method returns, because every
        /// failure is rethrown as DLSException instead of returning false.
        /// </summary>
        internal bool EnableE2010CE()
        {
            bool bResult = false;
            try
            {
                // The Contains check below stops a repeated call from adding the same key twice.
                // An existing driver object is reused, while the channel mapping is rewritten on
                // every call.
                DLSMain.InstrumentAPITrace("Adding E2010 CE to the B-Series instrument configuration");
                //Add the instrument
                if (!(m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR)))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR, new DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator(m_DLSRef));

                //Map it to the channel set
                DLS.SS.ChannelEmulator.Channel[0].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                // Logical channel 0 uses instrument channel 0 and logical channel 1 uses
                // instrument channel 1, both typed as the E2010 channel emulator.
                DLS.SS.ChannelEmulator.Channel[0].SetInstrumentChannelIndex = 0;
                DLS.SS.ChannelEmulator.Channel[1].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[1].SetInstrumentChannelIndex = 1;
                // Channel 0 is paired with cell 1 and channel 1 with cell 2 of E2010 unit 1. This
                // matches the unit index 0 set below; EnableE2010CE2 uses unit 2 with unit index
                // 1.
                DLS.SS.ChannelEmulator.Channel[0].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                DLS.SS.ChannelEmulator.Channel[1].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;

                DLS.SS.ChannelEmulator.Channel[0].SetUnitIndex = 0;
                DLS.SS.ChannelEmulator.Channel[1].SetUnitIndex = 0;

                bResult = true;
            }
            catch (Exception excp)
            {
                throw new DLSException(excp);
            }
            return (bResult);
        }
        /// <summary>
        /// Undoes EnableE2010CE: removes the E2010 channel-emulator entry and returns channels 0
        /// and 1 to NONE, with -1 for every index.
        /// </summary>
        internal void DisableE2010CE()
        {
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR);

            // -1 is the unassigned value for both the instrument channel index and the unit index,
            // the counterpart of the 0 and 1 written when enabling.
            DLS.SS.ChannelEmulator.Channel[0].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[0].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[1].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[1].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[0].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[1].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;

            DLS.SS.ChannelEmulator.Channel[0].SetUnitIndex = -1;
            DLS.SS.ChannelEmulator.Channel[1].SetUnitIndex = -1;
        }

        /// <summary>
        /// Binds logical channels 6 and 7 to the second E2010 unit. It uses the same
        /// INSTRUMENT_E2010_CHANNEL_EMULATOR entry as EnableE2010CE rather than a second driver
        /// object.
        /// </summary>
        internal bool EnableE2010CE2()
        {
            bool bResult = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding E2010 CE 2 to the B-Series instrument configuration");

                // Casting a null entry gives null without error, so the test below decides whether
                // to add the driver. An entry of another type throws InvalidCastException,
                // rethrown as DLSException.
                DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator obji2 = (DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR];
                if (obji2 == null)
                {
                    //Add the instrument
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR, new DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator(m_DLSRef));
                }

                //Map it to the channel set
                DLS.SS.ChannelEmulator.Channel[6].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                // Instrument channel indexes 0 and 1 repeat those of EnableE2010CE; the unit index
                // 1 set below is what separates channels 6 and 7 from channels 0 and 1.
                DLS.SS.ChannelEmulator.Channel[6].SetInstrumentChannelIndex = 0;
                DLS.SS.ChannelEmulator.Channel[7].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[7].SetInstrumentChannelIndex = 1;
                // The unit-2 RF outputs pair with unit index 1, one below the unit number in the
                // enum name. This is the same offset as unit 1 with index 0 in EnableE2010CE.
                DLS.SS.ChannelEmulator.Channel[6].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1;
                DLS.SS.ChannelEmulator.Channel[7].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT2_CELL2_RF1;

                DLS.SS.ChannelEmulator.Channel[6].SetUnitIndex = 1;
                DLS.SS.ChannelEmulator.Channel[7].SetUnitIndex = 1;
                bResult = true;
            }
            catch (Exception excp)
            {
                throw new DLSException(excp);
            }
            return (bResult);
        }
        /// <summary>
        /// Removes the E2010 channel-emulator entry only when it is not null. Channels 6 and 7 are
        /// cleared to NONE and -1 whether or not the entry existed.
        /// </summary>
        internal void DisableE2010CE2()
        {
            DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator obji2 = (DevelopmentLibraryServices.Instruments.CE2010ChannelEmulator)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR];
            if (obji2 != null)
            {
                m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR);
            }

            DLS.SS.ChannelEmulator.Channel[6].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[6].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[7].SetInstrumentType = SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[7].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[6].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[7].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;

            DLS.SS.ChannelEmulator.Channel[6].SetUnitIndex = -1;
            DLS.SS.ChannelEmulator.Channel[7].SetUnitIndex = -1;
        }

        /// <summary>
        /// Enables the second E2010 network emulator by raising the LTE eNodeB count to 4 and
        /// setting DLS.m_bAddeNodeBPending; no instrument object is created here. The result is
        /// true whenever the method returns, since any exception from these assignments is rethrown
        /// as DLSException.
        /// </summary>
        internal bool EnableE2010_NE_2()
        {
            bool bResult = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding Second E2010 NE to the B-Series instrument configuration");
                DLS.SS.LTE.eNodeBCount = 4;
                DLS.m_bAddeNodeBPending = true; bResult = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return (bResult);
        }
        /// <summary>
        /// Reverses EnableE2010_NE_2 by setting the eNodeB count back to 1. The pending flag is
        /// also set to true here, so disabling is flagged the same way as enabling.
        /// </summary>
        internal void DisableE2010_NE_2()
        {
            DLS.SS.LTE.eNodeBCount = 1;
            DLS.m_bAddeNodeBPending = true;
        }

        #region Configure SR5500
        /// <summary>
        /// Rebuilds the RF source of channels 2–5 from the instruments marked present in
        /// m_AvailableInstrumentsPresent and the network configuration. Channels 2–3 go with
        /// SR5500_1 and 4–5 with SR5500_2, as the trace text below labels them.
        /// </summary>
        internal void ConfigureSR5500(NetworkConfigurationEnum _NetworkConfig)
        {
            // All four mappings are cleared first, so a mapping left by an earlier call never
            // survives. With neither SR5500 present the method returns with all four at NONE, and
            // any channel no branch below writes stays NONE.
            m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[5].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;

            if ((m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_1] == false) && (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_2] == false))
                return;

            DLSLogging.Trace("ConfigureSR5500:" + _NetworkConfig.ToString());

            // The first SR5500 gets a default source by priority. If SR3420 is present, only
            // channel 2 is mapped, to SR3420 RF1, and channel 3 stays NONE. Otherwise, if SR3462
            // is present, channels 2 and 3 take SR3452 unit 2 and unit 1. Otherwise both take cell
            // 1 RF1 and RF2 of E2010 unit 1.
            if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_1])
            {
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR3420])
                {
                    m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                }
                else if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR3462])
                {
                    m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1;
                    m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT1_RF1;
                }
                else
                {
                    m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                    m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                }
                DLSLogging.Trace("ConfigureSR5500:First 5500 Enabled");
                // The network configuration can then override the default. Example: with SR3462
                // present, SR3420 absent and NetworkConfig_2eNB, channels 2 and 3 first get the
                // SR3452 pair. They are then replaced by E2010 cell 1 RF1 and RF2.
                switch (_NetworkConfig)
                {
                    case NetworkConfigurationEnum.NetworkConfig_1eNB:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB:
                    case NetworkConfigurationEnum.NetworkConfig_3eNB:
                    case NetworkConfigurationEnum.NetworkConfig_4eNB:
                        // In the LTE-only configurations the SR3420 default is kept when SR3420 is
                        // present. Otherwise the E2010 pair is written, which only changes the
                        // result when SR3462 supplied the default.
                        if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR3420] == false)
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                        }
                        break;
                    // Only channel 2 changes here; channel 3 keeps the default written above. For
                    // example it stays NONE with SR3420 present, or E2010 cell 1 RF2 with neither
                    // SR3420 nor SR3462.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1;
                        break;
                    // With one UTRAN cell both channels take the same SR3420 RF1 output, whether
                    // or not SR3420 is marked present.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                        m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                        break;
                    // With two UTRAN cells, or UTRAN together with GERAN, the two channels are
                    // split across SR3420 RF1 and RF2.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                        m_DLSRef.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2;
                        break;
                    // These configurations, and any value not listed, leave the default chosen
                    // above unchanged.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                    default:
                        break;
                }
            }
            // These traces run whenever either SR5500 is present, so with only SR5500_2 present
            // they log the NONE values from the initial clear.
            DLSLogging.Trace("ConfigureSR5500:SR5500 1 Channel A Config:" + m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping.ToString());
            DLSLogging.Trace("ConfigureSR5500:SR5500 1 Channel B Config:" + m_DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping.ToString());

            // The second SR5500 has no instrument-based default: channels 4 and 5 are set only by
            // the network configuration. Every value without a case leaves both at NONE.
            if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_2])
            {
                DLSLogging.Trace("ConfigureSR5500:Second 5500 Enabled");
                switch (_NetworkConfig)
                {
                    // For two eNodeBs the second SR5500 carries cell 2, RF1 and RF2. The first
                    // SR5500, when present and SR3420 is absent, carries cell 1 through the
                    // LTE-only branch above.
                    case NetworkConfigurationEnum.NetworkConfig_2eNB:
                        m_DLSRef.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                        m_DLSRef.SS.ChannelEmulator.Channel[5].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2;
                        break;
                    // The second SR5500 takes E2010 cell 1, RF1 and RF2, while the first, when
                    // present, gets SR3420 RF1 on both channels.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                        m_DLSRef.SS.ChannelEmulator.Channel[5].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                        break;
                    // Two eNodeBs with UTRAN split the second SR5500 across the RF1 outputs of
                    // E2010 cells 1 and 2.
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                        m_DLSRef.SS.ChannelEmulator.Channel[5].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                        break;
                    // Only channel 4 is mapped, to cell 1 RF1; channel 5 stays NONE from the
                    // initial clear.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                        m_DLSRef.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                        break;
                }
            }
            // Logs the final channel 4 and 5 mappings, including NONE when the second SR5500 is
            // absent or no case matched.
            DLSLogging.Trace("ConfigureSR5500:SR5500 2 Channel A Config:" + m_DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping.ToString());
            DLSLogging.Trace("ConfigureSR5500:SR5500 2 Channel B Config:" + m_DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping.ToString());
        }
        #endregion
    }
}
