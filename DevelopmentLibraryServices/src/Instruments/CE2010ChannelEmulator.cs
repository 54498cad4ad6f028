/*
 * Drives up to two E2010 channel emulator units through the AT4wireless E2010 driver, choosing a
 * unit per call by UnitNo: 0 selects the primary SU manager address and any other value selects
 * the secondary. Each internal accessor traces its arguments and passes an anonymous delegate to
 * one of six Invoke helpers. The helper builds a fresh ChannelEmu, RF or AWGN driver object for
 * that address, runs the delegate, disposes the object and returns the delegate's object result;
 * all but the primary AWGN helper wait one second before disposing. Getters unbox that result into
 * their out parameter. No connection is kept between calls, and helper failures surface as
 * DLSException.
 */
using System;
using System.Threading;

using AT4wireless.E2010Driver;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Both driver handles and DLSRef are NonSerialized, so a serialized copy carries no live
    /// driver object or DLSMain reference. After deserialization, or when the parameterless
    /// constructor is used, DLSRef is null, and EnableAWGN with Enable true reads the downlink
    /// frequency through it.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class CE2010ChannelEmulator : BaseInstrument
    {
        /// <summary>
        /// The parameterless constructor sets Enabled to true but leaves DLSRef null. The DLSMain
        /// overload stores DLSRef and does not touch Enabled.
        /// </summary>
        public CE2010ChannelEmulator() { Enabled = true; }
        public CE2010ChannelEmulator(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
        }

        /// <summary>
        /// Connect and Disconnect do nothing because every accessor opens and disposes its own
        /// driver object inside an Invoke helper.
        /// </summary>
        public override void Connect()
        {
            return;
        }
        public override void Disconnect()
        {
            return;
        }

        /// <summary>
        /// Holds the primary ChannelEmu only while InvokeE2010ChannelEmulator is running; it is set
        /// back to null only on the path where the action and Dispose both succeed.
        /// </summary>
        [NonSerialized()]
        private IChannelEmu m_ChannelEmulator = null; //for inner function access, not accessible outside the obj
        /// <summary>
        /// Secondary counterpart of m_ChannelEmulator, filled only inside
        /// InvokeE2010ChannelEmulator2 and not exposed through InstrumentInstance.
        /// </summary>
        [NonSerialized()]
        private IChannelEmu m_ChannelEmulator2 = null; //for inner function access, not accessible outside the obj

        [NonSerialized()]
        DLSMain DLSRef;

        /// <summary>
        /// Primary unit address, used when UnitNo is 0; SUManagerIPAddress2 serves every other
        /// UnitNo.
        /// </summary>
        private const string SUManagerIPAddress = "192.168.0.180";
        private const string SUManagerIPAddress2 = "192.168.0.190";

        /// <summary>
        /// Returns the primary channel emulator field, which is null except while a primary
        /// channel-emulator action is in progress, so callers outside that window get null.
        /// </summary>
        public override object InstrumentInstance
        {
            get { return m_ChannelEmulator; } //readonly, no set
        }

        /// <summary>
        /// Values are converted to and from the driver's AWGNBandwidth by underlying integer in
        /// SetAWGNBandwidth and GetAWGNBandwidth, so the member order here must line up with the
        /// driver's enum: AWGN1_08 is 0 and awgn_RESERVED is 10.
        /// </summary>
        public enum AWGNBandwidthEnum
        {
            AWGN1_08,
            AWGN1_8,
            AWGN2_7,
            AWGN4_5,
            AWGN5_76,
            AWGN9,
            AWGN11_52,
            AWGN13_5,
            AWGN18,
            AWGN_NOFILT,
            awgn_RESERVED
        }

        #region Channel Emulator

        /// <summary>
        /// Returning Object lets one helper serve setters, whose delegates return null, and
        /// getters, whose delegates return a boxed enum, Boolean or Double that the caller casts
        /// back.
        /// </summary>
        private delegate Object DoCEAction(IChannelEmu ChannelEmulator);

        /// <summary>
        /// Creates a new ChannelEmu for the primary address, keeps it in m_ChannelEmulator, runs
        /// the action, waits, disposes it and clears the field. An exception from the constructor,
        /// the action or Dispose is rethrown as DLSException with the original as inner exception,
        /// so callers never see raw driver exceptions.
        /// </summary>
        private Object InvokeE2010ChannelEmulator(DoCEAction PerformAction)
        {
            try
            {
                m_ChannelEmulator = new ChannelEmu(SUManagerIPAddress);
                Object returnObj = PerformAction((IChannelEmu)m_ChannelEmulator);
                // Because of this wait, each primary channel-emulator call takes at least one
                // second, and the driver object is disposed only after it.
                Thread.Sleep(1000);
                ((IChannelEmu)m_ChannelEmulator).Dispose();
                m_ChannelEmulator = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting primary E2010 Channel Emulator instance failed", e);
            }
        }

        /// <summary>
        /// Same sequence as InvokeE2010ChannelEmulator, but against the secondary address and the
        /// m_ChannelEmulator2 field, with its own DLSException message.
        /// </summary>
        private Object InvokeE2010ChannelEmulator2(DoCEAction PerformAction)
        {
            try
            {
                m_ChannelEmulator2 = new ChannelEmu(SUManagerIPAddress2);
                Object returnObj = PerformAction((IChannelEmu)m_ChannelEmulator2);
                Thread.Sleep(1000);
                ((IChannelEmu)m_ChannelEmulator2).Dispose();
                m_ChannelEmulator2 = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting secondary E2010 Channel Emulator instance failed", e);
            }
        }

        #endregion

        #region RF Interface
        
        /// <summary>
        /// Delegate shape for RF interface actions, used by SetAttenuation and GetAttenuation.
        /// </summary>
        private delegate Object DoRFAction(IRF RFInterface);

        /// <summary>
        /// Like the channel-emulator helper, but the RF object lives only in a local, so no field
        /// ever exposes it. It waits one second and disposes after the action.
        /// </summary>
        private Object InvokeE2010RFInterface(DoRFAction PerformAction)
        {
            try
            {
                Object returnObj;
                IRF _RF = new RF(SUManagerIPAddress);
                returnObj = PerformAction(_RF);
                Thread.Sleep(1000);
                ((IRF)(_RF)).Dispose();
                _RF = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting primary E2010 RF Interface instance failed", e);
            }
        }

        /// <summary>
        /// Secondary-unit version of InvokeE2010RFInterface, using SUManagerIPAddress2.
        /// </summary>
        private Object InvokeE2010RFInterface2(DoRFAction PerformAction)
        {
            try
            {
                Object returnObj;
                IRF _RF = new RF(SUManagerIPAddress2);
                returnObj = PerformAction(_RF);
                Thread.Sleep(1000);
                ((IRF)(_RF)).Dispose();
                _RF = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting secondary E2010 RF Interface instance failed", e);
            }
        }

        #endregion

        #region AWGN

        /// <summary>
        /// Delegate shape for AWGN actions; the same delegate value can be passed to either AWGN
        /// helper, as SetAWGNBandwidth does.
        /// </summary>
        private delegate Object DoAWGNAction(IAWGN awgn);

        /// <summary>
        /// Primary AWGN helper: creates an AWGN object, runs the action and disposes it straight
        /// away, with no one-second wait, unlike the secondary AWGN helper.
        /// </summary>
        private Object InvokeE2010AWGN(DoAWGNAction PerformAction)
        {
            try
            {
                Object returnObj;
                IAWGN _Awgn = new AWGN(SUManagerIPAddress);
                returnObj = PerformAction(_Awgn);
                ((IAWGN)(_Awgn)).Dispose();
                _Awgn = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting primary E2010 AWGN instance failed", e);
            }
        }

        /// <summary>
        /// Secondary AWGN helper; it waits one second between the action and Dispose.
        /// </summary>
        private Object InvokeE2010AWGN2(DoAWGNAction PerformAction)
        {
            try
            {
                Object returnObj;
                IAWGN _Awgn = new AWGN(SUManagerIPAddress2);
                returnObj = PerformAction(_Awgn);
                Thread.Sleep(1000);
                ((IAWGN)(_Awgn)).Dispose();
                _Awgn = null;

                return returnObj;
            }
            catch (Exception e)
            {
                throw new DLSException("Getting secondary E2010 AWGN instance failed", e);
            }
        }
        #endregion

        #region Channel Emulators Interface Method Accessors
        /// <summary>
        /// Sets the connection scenario for a HWSet on the chosen unit; the delegate returns null,
        /// and that result is discarded.
        /// </summary>
        internal void SetConnectionScenario(HWSet HwSet, ConnectionScenario connectionScenario, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetConnectionScenario", new object[] { HwSet, connectionScenario, UnitNo });

            // Only 0 selects the primary unit; 1, 2 or a negative value all go to the secondary
            // unit. The same rule applies in every accessor below.
            if (0 == UnitNo)
            {
                InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setConnectionScenario", new object[] { HwSet, connectionScenario });
                    CE.SetConnectionScenario(HwSet, connectionScenario);

                    return null;
                });
            }

            else
            {
                InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setConnectionScenario", new object[] { HwSet, connectionScenario });
                    CE.SetConnectionScenario(HwSet, connectionScenario);

                    return null;
                });
            }
        }

        /// <summary>
        /// Sends the correlation mode to the chosen unit unless it is CM_CUSTOM.
        /// </summary>
        internal void SetCorrelationMode(HWSet HwSet, CorrelationMode correlationMode, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetCorrelationMode", new object[] { HwSet, correlationMode, UnitNo });

            if (0 == UnitNo)
            {
                InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setCorrelationMode", new object[] { HwSet, correlationMode });
                    // CM_CUSTOM is skipped without error, yet the driver object is still created,
                    // traced against and disposed. A custom request therefore leaves the unit's
                    // current mode unchanged.
                    if (!(correlationMode == CorrelationMode.CM_CUSTOM))
                    {
                        CE.SetCorrelationMode(HwSet, correlationMode);
                    }

                    return null;
                });
            }

            else
            {
                InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setCorrelationMode", new object[] { HwSet, correlationMode });
                    if (!(correlationMode == CorrelationMode.CM_CUSTOM))
                    {
                        CE.SetCorrelationMode(HwSet, correlationMode);
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Reads the connection scenario back from the chosen unit. The delegate boxes the driver's
        /// ConnectionScenario and the cast unboxes it. If the driver throws, the DLSException
        /// propagates and the out parameter is never seen by the caller.
        /// </summary>
        internal void GetConnectionState(HWSet HwSet, out ConnectionScenario ConnScenario, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetConnectionState", new object[] { HwSet, UnitNo });

            if (0 == UnitNo)
            {
                ConnScenario = (ConnectionScenario)InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getConnectionState", new object[] { HwSet });
                    ConnectionScenario Connscenario = CE.GetConnectionScenario(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getConnectionState returned " + Connscenario.ToString());
                    return Connscenario;
                });
            }

            else
            {
                ConnScenario = (ConnectionScenario)InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getConnectionState", new object[] { HwSet });
                    ConnectionScenario Connscenario = CE.GetConnectionScenario(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getConnectionState returned " + Connscenario.ToString());
                    return Connscenario;
                });
            }
        }

        /// <summary>
        /// Reads the correlation mode from the chosen unit; the boxed CorrelationMode from the
        /// delegate is unboxed into CorrMode.
        /// </summary>
        internal void GetCorrelationMode(HWSet HwSet, out CorrelationMode CorrMode, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetCorrelationMode", new object[] { HwSet, UnitNo });

            if (0 == UnitNo)
            {
                CorrMode = (CorrelationMode)InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getCorrelationMode", new object[] { HwSet });
                    CorrelationMode cMode = CE.GetCorrelationMode(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getCorrelationMode returned " + cMode.ToString());
                    return cMode;
                });
            }

            else
            {
                CorrMode = (CorrelationMode)InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getCorrelationMode", new object[] { HwSet });
                    CorrelationMode cMode = CE.GetCorrelationMode(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getCorrelationMode returned " + cMode.ToString());
                    return cMode;
                });
            }
        }

        /// <summary>
        /// Applies a predefined StandardFadingProfile to the HWSet on the chosen unit; nothing is
        /// returned.
        /// </summary>
        internal void SetStandardFadeModel(HWSet HwSet, StandardFadingProfile standardFadingProfile, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetStandardFadeModel", new object[] { HwSet, standardFadingProfile, UnitNo });

            if (0 == UnitNo)
            {
                InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setStandardFadingProfile", new object[] { HwSet, standardFadingProfile });
                    CE.SetStandardFadingProfile(HwSet, standardFadingProfile);

                    return null;
                });
            }

            else
            {
                InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setStandardFadingProfile", new object[] { HwSet, standardFadingProfile });
                    CE.SetStandardFadingProfile(HwSet, standardFadingProfile);

                    return null;
                });
            }
        }

        /// <summary>
        /// Reads the active standard fading profile from the chosen unit and unboxes it into the
        /// out parameter.
        /// </summary>
        internal void GetStandardFadeModel(HWSet HwSet, out StandardFadingProfile standardFadingProfile, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetStandardFadeModel", new object[] { HwSet, UnitNo });

            if (0 == UnitNo)
            {
                standardFadingProfile = (StandardFadingProfile)InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getStandardFadingProfile", new object[] { HwSet });
                    StandardFadingProfile SFadeProfile = CE.GetStandardFadingProfile(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getStandardFadingProfile returned " + SFadeProfile.ToString());
                    return SFadeProfile;
                });
            }

            else
            {
                standardFadingProfile = (StandardFadingProfile)InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getStandardFadingProfile", new object[] { HwSet });
                    StandardFadingProfile SFadeProfile = CE.GetStandardFadingProfile(HwSet);
                    DLSMain.InstrumentAPITrace("CE.getStandardFadingProfile returned " + SFadeProfile.ToString());
                    return SFadeProfile;
                });
            }
        }

        /// <summary>
        /// Turns AWGN on or off for one connector. Enabling first tunes the AWGN to an eNodeB
        /// downlink frequency taken from DLSRef, then switches it on. Disabling only switches it
        /// off and leaves the frequency as it was.
        /// </summary>
        internal void EnableAWGN(Connector connector, Boolean Enable, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::EnableAWGN", new object[] { connector, Enable, UnitNo });

            if (0 == UnitNo)
            {
                InvokeE2010AWGN(delegate(IAWGN CE)
                {
                    if (Enable)
                    {
                        Double Frequency = 0;

                        // CON_1, CON_2 and CON_3 follow eNodeB[0]; every other connector follows
                        // eNodeB[1]. For example, CON_2 gets eNodeB[0]'s DLFrequency.
                        if (connector == Connector.CON_1 || connector == Connector.CON_2 || connector == Connector.CON_3)
                        {
                            Frequency = DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureRFChannel.DLFrequency;
                        }

                        else
                        {
                            Frequency = DLSRef.SS.LTE.eNodeB[1].PHY.ConfigureRFChannel.DLFrequency;
                        }

                        DLSMain.InstrumentAPITrace("CE.setAWGNFrequency", new object[] { connector, Frequency});
                        CE.SetFrequency(connector, Frequency);

                        DLSMain.InstrumentAPITrace("CE.setAWGNState AWGN_ENABLED:", new object[] { connector });

                        // On the primary unit, any exception from SwitchOn is traced and
                        // swallowed, so enabling an already-enabled connector does not fail the
                        // call. The frequency set just above still takes effect.
                        try
                        {
                            CE.SwitchOn(connector);
                        }
                        catch(Exception ex)
                        {
                            DLSMain.InstrumentAPITrace("AWGN could not be turned on twice, Exception : ", new object[] { ex.Message });
                        }
                    }

                    else
                    {
                        DLSMain.InstrumentAPITrace("CE.setAWGNState AWGN_DISABLED:", new object[] { connector });
                        CE.SwitchOff(connector);
                    }

                    return null;
                });
            }

            else
            {
                InvokeE2010AWGN2(delegate(IAWGN CE)
                {
                    if (Enable)
                    {
                        Double Frequency = 0;

                        if (connector == Connector.CON_1 || connector == Connector.CON_2 || connector == Connector.CON_3)
                        {
                            Frequency = DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureRFChannel.DLFrequency;
                        }

                        else
                        {
                            Frequency = DLSRef.SS.LTE.eNodeB[1].PHY.ConfigureRFChannel.DLFrequency;
                        }

                        DLSMain.InstrumentAPITrace("CE.setAWGNFrequency", new object[] { connector, Frequency });
                        CE.SetFrequency(connector, Frequency);

                        DLSMain.InstrumentAPITrace("CE.setAWGNState AWGN_ENABLED:", new object[] { connector });
                        // Unlike the primary branch, a SwitchOn failure here is not caught and
                        // reaches the caller as DLSException.
                        CE.SwitchOn(connector);
                    }

                    else
                    {
                        DLSMain.InstrumentAPITrace("CE.setAWGNState AWGN_DISABLED:", new object[] { connector });
                        CE.SwitchOff(connector);
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Reports AWGN as enabled for any driver State other than OFF, so every non-OFF state
        /// counts as on.
        /// </summary>
        internal void GetAWGNEnabled(Connector connector, out Boolean Enabled, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetAWGNEnabled", new object[] { connector, UnitNo });

            if (0 == UnitNo)
            {
                Enabled = (Boolean)InvokeE2010AWGN(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNState", new object[] { connector });
                    State state = CE.GetInstrumentationState(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNState returned " + state.ToString());
                    // The comparison is boxed as Object to fit DoAWGNAction and unboxed to Boolean
                    // by the caller.
                    return (Object)(state != State.OFF);
                });
            }

            else
            {
                Enabled = (Boolean)InvokeE2010AWGN2(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNState", new object[] { connector });
                    State state = CE.GetInstrumentationState(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNState returned " + state.ToString());
                    return (Object)(state != State.OFF);
                });
            }
        }

        /// <summary>
        /// Passes psd to the driver unchanged; this code applies no range check or unit conversion.
        /// The trace before and after shows whether SetPSD returned.
        /// </summary>
        internal void SetAWGNPSD(Connector connector, Double psd, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetAWGNPSD", new object[] { connector, psd, UnitNo });

            if (0 == UnitNo)
            {
                InvokeE2010AWGN(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setAWGNPSD", new object[] { connector, psd });
                    CE.SetPSD(connector, psd);
                    DLSMain.InstrumentAPITrace("CE.setAWGNPSD Complete", new object[] { connector, psd });
                    return null;
                });
            }

            else
            {
                InvokeE2010AWGN2(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setAWGNPSD", new object[] { connector, psd });
                    CE.SetPSD(connector, psd);
                    DLSMain.InstrumentAPITrace("CE.setAWGNPSD Complete", new object[] { connector, psd });
                    return null;
                });
            }
        }

        /// <summary>
        /// Reads the noise power spectral density for the connector; the boxed Double from the
        /// delegate is unboxed into psd.
        /// </summary>
        internal void GetAWGNPSD(Connector connector, out Double psd, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetAWGNPSD", new object[] { connector, UnitNo });

            if (0 == UnitNo)
            {
                psd = (Double)InvokeE2010AWGN(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNPSD", new object[] { connector });
                    Double Psd = CE.GetPSD(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNPSD returned " + Psd.ToString());
                    return Psd;
                });
            }

            else
            {
                psd = (Double)InvokeE2010AWGN2(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNPSD", new object[] { connector });
                    Double Psd = CE.GetPSD(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNPSD returned " + Psd.ToString());
                    return Psd;
                });
            }
        }

        /// <summary>
        /// Sets the noise bandwidth on the connector; AWGNBandwidthEnum maps to the driver's
        /// AWGNBandwidth by value, as in GetAWGNBandwidth.
        /// </summary>
        internal void SetAWGNBandwidth(Connector connector, AWGNBandwidthEnum BW, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetAWGNBandwidth", new object[] { connector, BW, UnitNo });

            // One delegate serves both units; only the helper chosen by UnitNo differs.
            DoAWGNAction action = delegate(IAWGN CE)
            {
                DLSMain.InstrumentAPITrace("CE.setAWGNBandwidth", new object[] { connector, BW });
                // An integer cast between the two enums, so AWGN9, at position 5, is sent as the
                // driver value 5.
                CE.SetBandwidth(connector, (AWGNBandwidth)BW);
                return null;
            };
            if (0 == UnitNo)
                InvokeE2010AWGN(action);
            else
                InvokeE2010AWGN2(action);
        }

        /// <summary>
        /// The driver's AWGNBandwidth is unboxed and cast back by value. C# enum casts do not
        /// validate, so a driver value beyond 10 gives an unnamed AWGNBandwidthEnum value instead
        /// of an error.
        /// </summary>
        internal void GetAWGNBandwidth(Connector connector, out AWGNBandwidthEnum BW, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetAWGNBandwidth", new object[] { connector, UnitNo });

            if (0 == UnitNo)
            {
                BW = (AWGNBandwidthEnum)InvokeE2010AWGN(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNBandwidth", new object[] { connector });
                    AWGNBandwidth bandwidth = CE.GetBandwidth(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNBandwidth returned " + bandwidth.ToString());
                    return bandwidth;
                });
            }

            else
            {
                BW = (AWGNBandwidthEnum)InvokeE2010AWGN2(delegate(IAWGN CE)
                {
                    DLSMain.InstrumentAPITrace("CE.getAWGNBandwidth", new object[] { connector });
                    AWGNBandwidth bandwidth = CE.GetBandwidth(connector);
                    DLSMain.InstrumentAPITrace("CE.getAWGNBandwidth returned " + bandwidth.ToString());
                    return bandwidth;
                });
            }
        }

        /// <summary>
        /// Sets transmit attenuation on a connector through the RF interface, not the channel
        /// emulator. The null result in returnObj is never used.
        /// </summary>
        internal void SetAttenuation(Connector connector, Double attenuation, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetAttenuation", new object[] { connector, attenuation, UnitNo });

            if (0 == UnitNo)
            {
                Object returnObj = InvokeE2010RFInterface(delegate(IRF RF)
                {
                    DLSMain.InstrumentAPITrace("CE.setAttenuation", new object[] { connector, attenuation });
                    RF.SetTxAttenuation(connector, attenuation);
                    return null;
                });
            }

            else
            {
                Object returnObj = InvokeE2010RFInterface2(delegate(IRF RF)
                {
                    DLSMain.InstrumentAPITrace("CE.setAttenuation", new object[] { connector, attenuation });
                    RF.SetTxAttenuation(connector, attenuation);
                    return null;
                });
            }
        }

        /// <summary>
        /// Reads the connector's transmit attenuation through the RF interface and unboxes the
        /// Double into the out parameter.
        /// </summary>
        internal void GetAttenuation(Connector connector, out Double attenuation, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::GetAttenuation", new object[] { connector, UnitNo });

            if (0 == UnitNo)
            {
                attenuation = (Double)InvokeE2010RFInterface(delegate(IRF RF)
                {
                    DLSMain.InstrumentAPITrace("CE.getAttenuation", new object[] { connector });
                    Double Attenuation = RF.GetTxAttenuation(connector);
                    // Here the returned value is traced as a string inside the argument array, not
                    // appended to the message as the other getters do.
                    DLSMain.InstrumentAPITrace("CE.getAttenuation returned ", new object[] { Attenuation.ToString() });
                    return Attenuation;
                });
            }

            else
            {
                attenuation = (Double)InvokeE2010RFInterface2(delegate(IRF RF)
                {
                    DLSMain.InstrumentAPITrace("CE.getAttenuation", new object[] { connector });
                    Double Attenuation = RF.GetTxAttenuation(connector);
                    DLSMain.InstrumentAPITrace("CE.getAttenuation returned ", new object[] { Attenuation.ToString() });
                    return Attenuation;
                });
            }
        }

        /// <summary>
        /// Sends Alpha and Beta unchanged to the channel emulator for the HWSet; this code does no
        /// range checking, so the driver decides which values it accepts.
        /// </summary>
        internal void SetCorrelationMatrixParameters(HWSet HwSet, Double Alpha, Double Beta, int UnitNo = 0)
        {
            DLSMain.InstrumentAPITrace("CE2010ChannelEmulator::SetCorrelationMatrixParameters", new object[] { HwSet, Alpha, Beta, UnitNo });

            if (0 == UnitNo)
            {
                object returnObj = InvokeE2010ChannelEmulator(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setCorrelationMatrixParameters", new object[] { HwSet, Alpha, Beta });
                    CE.SetCorrelationMatrixParameters(HwSet, Alpha, Beta);
                    return null;
                });
            }

            else
            {
                Object returnObj = InvokeE2010ChannelEmulator2(delegate(IChannelEmu CE)
                {
                    DLSMain.InstrumentAPITrace("CE.setCorrelationMatrixParameters", new object[] { HwSet, Alpha, Beta });
                    CE.SetCorrelationMatrixParameters(HwSet, Alpha, Beta);
                    return null;
                });
            }
        }

        #endregion
    }
}
