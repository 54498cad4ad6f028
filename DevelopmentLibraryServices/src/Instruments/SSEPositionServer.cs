/*
 * Adapts the position-server instrument interface to an external SMLC emulator client: most
 * operations write a trace through DLSMain.InstrumentAPITrace, then forward to the SMLCMgrClient
 * held in m_MiroriaSMLCEmulator and wrap any failure in a DLSException that names the operation.
 * That client reference is the shared state: Connect creates it and Disconnect or a failed Connect
 * sets it back to null. Connect retries once on the first attempt, steered by m_b1stSSEConnect.
 * InitializeMembers seeds the base-class fields that the parameterless setters later push to the
 * emulator. SetMethodType sends the method type, then the configuration file, then SetSMLCMode,
 * which picks the GPS data acquire mode from m_GPSScenarioType.
 */
using System;
using System.Runtime.InteropServices;
using Miroria.Drivers.SMLCMgrClient;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// AutoDual exposes this class's members to COM clients as well as to .NET callers. Every
    /// operation except Connect, Disconnect and the no-op overrides casts m_MiroriaSMLCEmulator to
    /// SMLCMgrClient, so Connect must succeed before any of them is called.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class SSEPositionServer : PositionServerInstrument
    {
       /// <summary>
       /// Left out of serialization, so a deserialized instance holds null here. SetSMLCMode reads
       /// it to look up the GPS simulator handle.
       /// </summary>
       [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// True until a Connect gets past its first attempt. While true, Connect passes true to the
        /// client and allows one retry; once false, it passes false and a failure is thrown with no
        /// retry.
        /// </summary>
        private bool m_b1stSSEConnect;
        /// <summary>
        /// Filled by Connect from GetSMLCVersion as part of the connection check.
        /// </summary>
        private string m_SmlcVersion;
        /// <summary>
        /// Hint text that Connect appends to the message of any connection or version-read failure.
        /// </summary>
        private string m_UserSupportErr;

        /// <summary>
        /// Stores the platform reference first, then resets all instrument state through
        /// InitializeMembers.
        /// </summary>
        public SSEPositionServer(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;

            InitializeMembers();
        }
        /// <summary>
        /// Public, so it can be called again later. On a connected instance it drops the client
        /// reference without calling Disconnect, and it sets m_b1stSSEConnect back to true, so the
        /// next Connect takes the first-connect path with its retry.
        /// </summary>
        public void InitializeMembers()
        {
            m_MiroriaSMLCEmulator = null;            
            m_b1stSSEConnect = true;

            m_ConnectionState = ConnectionStatesEnum.Disconnected;
            // Default reference antenna position in degrees. SetRefReceiverAntennaPosition
            // converts latitude and longitude to radians before sending them, while AddBSAlmanac
            // sends the degree values unchanged.
            m_BTSLatitude = 33.7500052833;                 
            m_BTSLongitude = -84.3835166667;
            m_BTSAltitude = (double)300;   
 
            // Default accuracy and latency values that SetAccuracy, SetVerAccuracy and
            // SetNetworkLatency send when the caller has not changed the matching properties.
            m_PSHorAccuracy = 19;
            m_PSVerAccuracy = 48;
            m_PSNetworkLatency = 4;

            // Default that SetMethodType reads through PositionEngineMethod, so an unchanged
            // instance sends MS_Assisted.
            m_PositionEngineMethod = MethodTypesEnum.MS_Assisted;
            
            // Null until a caller sets SMLCConfigurationFile. SetMethodType and LoadSSEConfigFile
            // pass it to the client as it stands, with no check.
            m_SMLCConfigurationFile = null;

            // With Custom as the default, SetSMLCMode selects dynamic GPS data acquisition and
            // does not name a data file.
            m_GPSScenarioType = GPSScenarioTypes.Custom;           

        }

        /// <summary>
        /// Always returns null and ignores writes. The live client is held in m_MiroriaSMLCEmulator
        /// instead.
        /// </summary>
        public override object InstrumentInstance
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Represents the position server connection state
        /// </summary>
        public override ConnectionStatesEnum ConnectionState
        {

            get
            {
                // Throws before Connect rather than returning the Disconnected value that
                // InitializeMembers cached.
                if (null == m_MiroriaSMLCEmulator)
                {
                    throw new DLSException("SMLC is not connected yet. Connect to SMLC first");
                }

                
                // Converts the client's state to ConnectionStatesEnum by numeric value and
                // refreshes the cached field on each read.
                m_ConnectionState = (ConnectionStatesEnum)((SMLCMgrClient)m_MiroriaSMLCEmulator).ConnectionState;
                return m_ConnectionState;
            }
        }

        public override string SMLCIPAddress
        {
            get
            {
                if (null == m_MiroriaSMLCEmulator)
                {
                    throw new DLSException("SMLC is not connected yet. Connect to SMLC first");
                }

                // Asks the client on every read and caches the result. Like ConnectionState, it
                // throws when no client exists.
                m_SMLCIPAddress = ((SMLCMgrClient)m_MiroriaSMLCEmulator).SMLCIPAddress;
                return m_SMLCIPAddress;
            }

        }
        /// <summary>
        /// Connects SMLC instrument
        /// </summary>
        /// <seealso cref="Disconnect()" />
        public override void Connect()
        {
            // The inner try turns connection and version-read failures into a DLSException
            // carrying the support hint. The outer try then wraps that exception again, so the
            // final message reads "SSEPositionServer Connect Error:", a line break, the client's
            // message, and the hint.
            try
            {
               // A client left over from an earlier call is reused; a new one is made only after
               // Disconnect or a failed Connect has cleared the reference.
               if (null == m_MiroriaSMLCEmulator)
                    m_MiroriaSMLCEmulator = new SMLCMgrClient(SMLCMgrClient.SMLCTypes.External);

                try
                {
                    try
                    {
                        // Only the first connection attempt of this instance passes true; after
                        // that the client is called with false.
                        if (m_b1stSSEConnect)
                            ((SMLCMgrClient)m_MiroriaSMLCEmulator).Connect(true);
                        else
                            ((SMLCMgrClient)m_MiroriaSMLCEmulator).Connect(false);
                    }
                    catch (Exception ex)
                    {
                        // On a first-attempt failure, the flag is cleared before the single retry,
                        // which again passes true. A failing retry is thrown without another try,
                        // and later failures reach the else branch.
                        if (m_b1stSSEConnect)
                        {
                            try
                            {
                                m_b1stSSEConnect = false;
                                ((SMLCMgrClient)m_MiroriaSMLCEmulator).Connect(true);
                            }
                            catch (Exception ex2)
                            {
                                throw ex2;
                            }

                        }
                        else
                            throw ex;
                    }

                    // The version read also checks the connection. If it fails while the flag is
                    // still true, the client is connected again with true and the version is read
                    // once more.
                    try
                    {
                        m_SmlcVersion = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetSMLCVersion();
                    }
                    catch (Exception ex)
                    {
                        // This branch runs only when the connect call above succeeded on its first
                        // try. Example: Connect(true) fails, the retry succeeds and clears the
                        // flag, then GetSMLCVersion fails; the flag is false here, so the error is
                        // rethrown with no second reconnect.
                        if (m_b1stSSEConnect)
                        {
                            try
                            {
                                m_b1stSSEConnect = false;
                                ((SMLCMgrClient)m_MiroriaSMLCEmulator).Connect(true);
                                m_SmlcVersion = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetSMLCVersion();
                            }
                            catch (Exception ex2)
                            {
                                throw ex2;
                            }

                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Builds the hint text that is appended to every connection failure message.
                    m_UserSupportErr = "\nDebug Info #1: Is the Miroria SMLC Emulator installed on this computer? " +
                        "\nDebug Info #2: Try restarting TestDrive LTS before retrying to connect.";
                    throw new DLSException(ex.Message + "\n" + m_UserSupportErr);
                }

                // Reached only after both the connect call and the version read succeed. From here
                // on, later Connect calls use the false argument with no retry.
                m_b1stSSEConnect = false;

            }
            catch (Exception ex)
            {
                // Any failure drops the client, so the next Connect builds a new one.
                // m_b1stSSEConnect is not set back, so after a failure that reached the retry, the
                // next call uses Connect(false).
                if (m_MiroriaSMLCEmulator != null)
                {
                    m_MiroriaSMLCEmulator = null;
                }

                DLSMain.InstrumentAPITrace("SSEPositionServer Connect : Error While Connecting ... ");
                throw new DLSException("SSEPositionServer Connect Error: \r\n" + ex.Message, ex);
            }

        }

        /// <summary>
        /// Disconnects SMLC instrument
        /// </summary>
        /// <seealso cref="Connect()" />    
        public override void Disconnect()
        {
            try
            {
                // When no client exists, nothing is sent and no error is raised.
                if (m_MiroriaSMLCEmulator != null)
                {
                    DLSMain.InstrumentAPITrace("Disconnecting SSEPositionServer ");
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).Disconnect();
                    // Cleared only after the client's Disconnect returns. If that call throws, the
                    // reference stays and Disconnect can be called again. m_b1stSSEConnect is
                    // unchanged, so a reconnect takes the no-retry path.
                    m_MiroriaSMLCEmulator = null;
                }

            }
            catch (Exception ex)
            {
                throw new DLSException("SSE Position Server Disconnect Error: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Like Reset, StartCallProcessing and StopCallProcessing below, this does nothing for this
        /// instrument and needs no connection.
        /// </summary>
        public override void EnsureIdle()
        {
        }

        public override void Reset()
        {
        }

        public override void StartCallProcessing()
        {
        }

        public override void StopCallProcessing()
        {
        }

        /// <summary>
        /// Sets SMLC Position server protocol
        /// </summary>
        public override void SetSMLCProtocol(AirInterfaceEnum airinterface)
        {
            // Before Connect, casting the null reference succeeds, but the member call throws a
            // NullReferenceException, which surfaces here wrapped in DLSException. The other
            // forwarding methods behave the same way.
            try
            {
                    // SMLCLTE maps to the EUTRAN protocol. Any other interface value, including
                    // ones not listed, falls back to WCDMA.
                    if (airinterface == AirInterfaceEnum.SMLCWCDMA)
                    {
                        DLSMain.InstrumentAPITrace("SMLC.SetSMLCProtocol", SMLCMgrClient.SMLCProtocols.SMLC_ProtocolWCDMA);
                        ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSMLCProtocol(SMLCMgrClient.SMLCProtocols.SMLC_ProtocolWCDMA);
                    }
                    else if (airinterface == AirInterfaceEnum.SMLCGSM)
                    {
                        DLSMain.InstrumentAPITrace("SMLC.SetSMLCProtocol", SMLCMgrClient.SMLCProtocols.SMLC_ProtocolGSM);
                        ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSMLCProtocol(SMLCMgrClient.SMLCProtocols.SMLC_ProtocolGSM);
                    }
                    else if (airinterface == AirInterfaceEnum.SMLCLTE)                    
                    {
                        DLSMain.InstrumentAPITrace("SMLC.SetSMLCProtocol", SMLCMgrClient.SMLCProtocols.SMLC_ProtocolEUTRAN);
                        ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSMLCProtocol(SMLCMgrClient.SMLCProtocols.SMLC_ProtocolEUTRAN);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("SMLC.SetSMLCProtocol", SMLCMgrClient.SMLCProtocols.SMLC_ProtocolWCDMA);
                        ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSMLCProtocol(SMLCMgrClient.SMLCProtocols.SMLC_ProtocolWCDMA);
                    }
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetSMLCProtocol Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Init State machine 
        /// </summary>
        public override void InitializeStateMachine()
        {

            // The trace is written before the call, so it appears in the log even when the call
            // then fails.
            try
            {
                DLSMain.InstrumentAPITrace("SMLC.InitializeStateMachine()");
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).InitializeStateMachine();
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer InitializeStateMachine Error: " + ex.Message, ex);
            }  
        }

        /// <summary>
        /// Sets RRC response time (Also, you can set responsetime in SMLC GUI) 
        /// Valid Values:0 - 99
        /// </summary>
        public override void SetResponseTime(int responsetime)
        {
            try
            {
                // The 0 to 99 range in the summary is not checked here; the value reaches the
                // client unchanged.
                DLSMain.InstrumentAPITrace("SMLC.SetResponseTime()", responsetime);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetResponseTime(responsetime);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetResponseTime Error: " + ex.Message, ex);
            }          
        }

        /// <summary>
        /// Sets methodtype for SMLC 
        /// Valid Values:0(MS-Assited), 1(MS-Based), 2 (MS-Assited Preferred), 3(MS-Based Preferred)
        /// </summary>        
        public override void SetMethodType()
        {
            try
            {
                // Any PositionEngineMethod value outside these four sends no method type, but the
                // configuration file load and SetSMLCMode below still run.
                if (PositionEngineMethod == MethodTypesEnum.MS_Assisted)
                {
                    DLSMain.InstrumentAPITrace("SMLC.SetMethodType()", SMLCMgrClient.MethodTypes.MS_Assisted);
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetMethodType(SMLCMgrClient.MethodTypes.MS_Assisted);
                }
                else if (PositionEngineMethod == MethodTypesEnum.MS_Based)
                {
                    DLSMain.InstrumentAPITrace("SMLC.SetMethodType()", SMLCMgrClient.MethodTypes.MS_Based);
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetMethodType(SMLCMgrClient.MethodTypes.MS_Based);
                }
                else if (PositionEngineMethod == MethodTypesEnum.MS_AssistedPref)
                {
                    DLSMain.InstrumentAPITrace("SMLC.SetMethodType()", SMLCMgrClient.MethodTypes.MS_AssistedPref);
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetMethodType(SMLCMgrClient.MethodTypes.MS_AssistedPref);
                }
                else if (PositionEngineMethod == MethodTypesEnum.MS_BasedPref)
                {
                    DLSMain.InstrumentAPITrace("SMLC.SetMethodType()", SMLCMgrClient.MethodTypes.MS_BasedPref);
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetMethodType(SMLCMgrClient.MethodTypes.MS_BasedPref);
                }

                // Must Load the SSE configuration if setting positioning type
                DLSMain.InstrumentAPITrace("SMLC.LoadSSEConfigFile()", SMLCConfigurationFile);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).LoadSSEConfigFile(SMLCConfigurationFile);
                
                // Runs after the configuration file load, so the GPS acquire mode is set last. If
                // any earlier step throws, the mode is not set.
                SetSMLCMode(); // Used due to a workaround bug  
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetMethodType Error: " + ex.Message, ex);
            }
        }  

        public override int GetShapeType()
        {
            int shapetype = 0;
            try
            {
                // The client getter is called twice, once for the trace and once for the result,
                // so the logged value and the returned value come from separate calls.
                DLSMain.InstrumentAPITrace("Get: SMLC.GetShapeType()", ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetShapeType());
                shapetype = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetShapeType();
                return shapetype;
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer GetShapeType Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the simulated network latency for the SMLC 
        /// Valid Values: Double (Time in seconds)
        /// </summary>
        public override void SetNetworkLatency()
        {
            try
            {
                // Takes no argument; it sends the current PSNetworkLatency property, so set that
                // property before calling.
                DLSMain.InstrumentAPITrace("SMLC.SetNetworkLatency()", PSNetworkLatency);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetNetworkLatency(PSNetworkLatency);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetNetworkLatency Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the simulated software latency for the SMLC 
        /// Valid Values: Double (Time in seconds)
        /// </summary>
        public override void SetSoftwareLatency(double softlatency)
        {
            try
            {
                // The argument goes straight to the client with no range or unit check.
                DLSMain.InstrumentAPITrace("SMLC.SetSoftwareLatency()", softlatency);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSoftwareLatency(softlatency);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetSoftwareLatency Error: " + ex.Message, ex);
            }
        }



        /// <summary>
        /// Starts any applicable simulated instruments.
        /// </summary>        
        public override void StartSMLC()
        {
            try
            {
                // Separate from Connect; the client must already be connected for this call to
                // reach the emulator.
                DLSMain.InstrumentAPITrace("SMLC.StartSMLC()");
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).StartSMLC();
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer StartSMLC Error: " + ex.Message, ex);
            }
        }

        /// <summary>
		/// Stops any applicable simulated instruments
		/// </summary>
        public override void StopSMLC()
        {
            try
            {
                // Paired with StartSMLC; it does not disconnect or clear the client reference.
                DLSMain.InstrumentAPITrace("SMLC.StopSMLC()");
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).StopSMLC();
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer StopSMLC Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Loads a SSE configuration file.
        /// </summary>
        public override void LoadSSEConfigFile()
        {
            try
            {
                // Sends the same SMLCConfigurationFile that SetMethodType loads, so calling both
                // loads the file twice.
                DLSMain.InstrumentAPITrace("SMLC.LoadSSEConfigFile()", SMLCConfigurationFile);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).LoadSSEConfigFile(SMLCConfigurationFile);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer LoadSSEConfigFile Error: " + ex.Message, ex);
            }
        }


        public override void SetRefReceiverAntennaPosition()
        {   
            try
            {
                // The trace logs degrees, but the client receives radians for latitude and
                // longitude and the altitude unchanged. Example with the defaults: 33.7500052833
                // degrees becomes about 0.58905 rad, and -84.3835166667 becomes about -1.47277
                // rad.
                DLSMain.InstrumentAPITrace("SMLC.SetRefReceiverAntennaPosition()", BTSLatitude, BTSLongitude, BTSAltitude);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetRefReceiverAntennaPosition(
                    (double)ConvertDegreesToRadians(BTSLatitude), (double)ConvertDegreesToRadians(BTSLongitude), (double)BTSAltitude);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetRefReceiverAntennaPosition Error: " + ex.Message, ex);
            }

        }
        /// <summary>
        /// Sets the horizontal accuracy for the position
        /// </summary>
        public override void SetAccuracy()
        {
            try
            {
                // Sends the PSHorAccuracy property, which defaults to 19, rather than an argument.
                DLSMain.InstrumentAPITrace("SMLC.SetAccuracy()", PSHorAccuracy);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetAccuracy(PSHorAccuracy);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetAccuracy Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the vertical accuracy for the position
        /// </summary>
        public override void SetVerAccuracy()
        {
            try
            {
                // Sends the PSVerAccuracy property, which defaults to 48.
                DLSMain.InstrumentAPITrace("SMLC.SetVerAccuracy()", PSVerAccuracy);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetVerAccuracy(PSVerAccuracy);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetVerAccuracy Error: " + ex.Message, ex);
            }
        }



        /// <summary>
        /// Sets the additional info bits value        
        /// </summary>
        public override void SetAdditionalInfoBit(int additionalbit)
        {
            try
            {
                // The value is passed through unchanged. Any bit meaning or range is left to the
                // client.
                DLSMain.InstrumentAPITrace("SMLC.SetAdditionalInfoBit()", additionalbit);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetAdditionalInfoBit(additionalbit);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetAdditionalInfoBit Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the amount of reporting value for RRC
        /// </summary>
        public override void SetAmountOfPeriodicReportingRRC(AmountOfReportingRRCEnum amtofrrc)
        {
            try
            {
                // Unlike the protocol and method type, this enum is handed to the client without
                // mapping to a client-side enum.
                DLSMain.InstrumentAPITrace("SMLC.SetAmountOfPeriodicReportingRRC()", amtofrrc);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetAmountOfPeriodicReportingRRC(amtofrrc);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetAmountOfPeriodicReportingRRC Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the additional response time for the SMLC
        /// </summary>
        public override void SetAdditionalResponseTime(double additionaltime)
        {
            try
            {
                DLSMain.InstrumentAPITrace("SMLC.SetAdditionalResponseTime()", additionaltime);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetAdditionalResponseTime(additionaltime);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetAdditionalResponseTime Error: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Sets the positioning method for the SMLC
        /// </summary>
        public override void SetPositioningMethod(PositioningMethodEnum method)
        {
            try
            {
                // The caller's enum value is passed directly, with no mapping step like the one in
                // SetMethodType.
                DLSMain.InstrumentAPITrace("SMLC.SetPositioningMethod()", method);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetPositioningMethod(method);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetPositioningMethod Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the Data Transmission Rate
        /// </summary>
        public override void SetDataTransRate(long srbrate)
        {
            try
            {
                // The long rate goes to the client unchanged.
                DLSMain.InstrumentAPITrace("SMLC.SetDataTransRate()", srbrate);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetDataTransRate(srbrate);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetDataTransRate Error: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Sets the Pseudorange Random Seed value
        /// </summary>
        public override void SetPseudoRandomSeedValue(double seedvalue)
        {
            try
            {
                // Seed values are forwarded as doubles with no validation.
                DLSMain.InstrumentAPITrace("SMLC.SetPseudoRandomSeedValue()", seedvalue);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetPseudoRandomSeedValue(seedvalue);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetPseudoRandomSeedValue Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the Fine Time Random Seed value
        /// </summary>
        public override void SetFineTimePseudoRandomSeedValue(double seedvalue)
        {
            try
            {
                // Same pass-through as SetPseudoRandomSeedValue, but it targets the fine-time
                // seed.
                DLSMain.InstrumentAPITrace("SMLC.SetFineTimePseudoRandomSeedValue()", seedvalue);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetFineTimePseudoRandomSeedValue(seedvalue);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetFineTimePseudoRandomSeedValue Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the serving node B internal coarse time offset, expressed as the latest difference between GPS time and serving cell node B time.
        /// </summary>
        public override int GetCoarseTimeOffsetInMs()
        {
            int coarsetimeoffset = 0;
            try
            {
                // As in GetShapeType, the getter runs once for the trace and again for the
                // returned value.
                DLSMain.InstrumentAPITrace("Get: SMLC.GetCoarseTimeOffsetInMs()", ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetCoarseTimeOffsetInMs());
                coarsetimeoffset = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetCoarseTimeOffsetInMs();
                return coarsetimeoffset;
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer GetCoarseTimeOffsetInMs Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the targetted serving cell instance service provider his property
        /// </summary>
        public override void SetPrimaryScramblingCode(int value)
        {
            try
            {
                // The code value is forwarded unchecked.
                DLSMain.InstrumentAPITrace("SMLC.SetPrimaryScramblingCode()", value);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetPrimaryScramblingCode(value);
                
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetPrimaryScramblingCode Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds a base station to the almanac
        /// </summary>
        public override void AddBSAlmanac(SensorProtocolsEnum protocol, string MCC, string MNC, int LAC, int CI, int antHEPE, int maxAntRange, byte MARRefPwrLevel)
        {
            try
            {
                // The position comes from the BTS properties, not from arguments, and latitude and
                // longitude stay in degrees here. The protocol is narrowed to byte and the
                // altitude truncated to int, so 300.9 would be sent as 300.
                DLSMain.InstrumentAPITrace("SMLC.AddBSAlmanac()", protocol, MCC, MNC, LAC, CI,
                     BTSLatitude, BTSLongitude, (int)BTSAltitude, antHEPE, maxAntRange, MARRefPwrLevel);

                ((SMLCMgrClient)m_MiroriaSMLCEmulator).AddBSAlmanac((byte)protocol, MCC, MNC, LAC, CI,
                     BTSLatitude, BTSLongitude, (int)BTSAltitude, antHEPE, maxAntRange, MARRefPwrLevel);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer AddBSAlmanac Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the current release version of RRLP that the SMLC is using in the emulation. 
        /// </summary>
        public override int GetRRLPReleaseVersion()
        {            
            try
            {
                // The client is queried twice, once for the trace and once for the returned
                // version.
                DLSMain.InstrumentAPITrace("Get: SMLC.GetRRLPReleaseVersion()", ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetRRLPReleaseVersion());
                int rrlpVersion = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetRRLPReleaseVersion();
                return rrlpVersion;
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer GetRRLPReleaseVersion Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the current release version of RRC that the SMLC is using in the emulation. 
        /// </summary>
        public override int GetRRCReleaseVersion()
        {           
            try
            {
                // Same double query as the RRLP getter.
                DLSMain.InstrumentAPITrace("Get: SMLC.GetRRCReleaseVersion()", ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetRRCReleaseVersion());
                int rrcVersion = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetRRCReleaseVersion();                
                return rrcVersion;
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer GetRRCReleaseVersion Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the current release version of Lpp that the SMLC is using in the emulation. 
        /// </summary>
        public override int GetLPPReleaseVersion()
        {
            try
            {
                // Same double query as the RRLP getter.
                DLSMain.InstrumentAPITrace("Get: SMLC.GetLPPReleaseVersion()", ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetLPPReleaseVersion());
                int lppVersion = ((SMLCMgrClient)m_MiroriaSMLCEmulator).GetLPPReleaseVersion();        
                return lppVersion;
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer GetLPPReleaseVersion Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the BCCH carrier number of the serving cell
        /// </summary>
        public override void SetBCCHCarrier(int carrier)
        {            
            try
            {
                // The carrier number is forwarded unchanged.
                DLSMain.InstrumentAPITrace("SMLC.SetBCCHCarrier()", carrier);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetBCCHCarrier(carrier);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetBCCHCarrier Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        ///  Sets the BSIC code of the serving cell
        /// </summary>
        public override void SetBSIC(int bsic)
        {            
            try
            {
                // The BSIC value is forwarded unchanged.
                DLSMain.InstrumentAPITrace("SMLC.SetBSIC()", bsic);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetBSIC(bsic);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetBSIC Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Provide the SMLC with the GPS time in seconds, resulting in the  SMLC building a GPS Assistance beginning at the next start of the next GPS epoch.
        /// </summary>
        public override void SyncSMLC(int GPSTow)
        {
            try
            {
                // The whole-second GPS time is forwarded as given.
                DLSMain.InstrumentAPITrace("SMLC.SyncSMLC()", GPSTow);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SyncSMLC(GPSTow);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SyncSMLC Error: " + ex.Message, ex);
            }
        }

        ///<summary>
        ///Sets the reference GPS reference time in GPS chips
        ///</summary>
        public override void SetGPSReferenceTimeInChips(long GPSTiming)
        {
            try
            {
                // The value is passed through as a long in chips.
                DLSMain.InstrumentAPITrace("SMLC.SetGPSReferenceTimeInChips()", GPSTiming);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetGPSReferenceTimeInChips(GPSTiming);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetGPSReferenceTimeInChips Error: " + ex.Message, ex);
            }
        }

        ///<summary>
        ///Sets the SFN reference frame
        ///</summary>
        public override void SetSFNReferenceFrame(int StartFramenumber)
        {
            try
            {
                // The start frame number is passed through unchanged.
                DLSMain.InstrumentAPITrace("SMLC.SetSFNReferenceFrame()", StartFramenumber);
                ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetSFNReferenceFrame(StartFramenumber);
            }
            catch (Exception ex)
            {
                throw new DLSException("SSEPositionServer SetSFNReferenceFrame Error: " + ex.Message, ex);
            }
        }

        public override void SetImprovedRefTimeAccuracy(bool isImprovedRefTime)
        {
            // Has no try/catch, so failures, including the NullReferenceException before Connect,
            // reach the caller unwrapped rather than as DLSException.
            DLSMain.InstrumentAPITrace("SMLC.SetImprovedRefTimeAccuracy()", isImprovedRefTime);
            ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetImprovedRefTimeAccuracy(isImprovedRefTime);
        }

        public override void SetIsHLTSClient(bool isHLTSClient)
        {
            // Also has no try/catch; errors propagate as thrown by the client.
            DLSMain.InstrumentAPITrace("SMLC.SetIsHLTSClient()", isHLTSClient);
            ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetIsHLTSClient(isHLTSClient);
        }        

        /// <summary>
        /// Called at the end of SetMethodType. The simulator handle lookup and cast run before the
        /// switch, so if either throws, no acquire mode is sent.
        /// </summary>
        internal void SetSMLCMode()
        {
            // Default used for any scenario value without a case below. Such a value falls through
            // to binary-file mode with GPS1.mdb.
            string gpsDataFile = "GPS1.mdb";
            GPSSimulator GSSimRef = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
            switch (m_GPSScenarioType)
            {
                case GPSScenarioTypes.TS_3GPP_Scenario1:
                    gpsDataFile = "GPS1.mdb";
                    break;
                case GPSScenarioTypes.TS_3GPP_Scenario2:   
                    gpsDataFile = "GPS2.mdb";
                    break;
                case GPSScenarioTypes.TS_3GPP_Scenario3:  
                    gpsDataFile = "GPS3.mdb";
                    break;
                case GPSScenarioTypes.Tokyo_Scenario:
                    gpsDataFile = "TokyoAssistanceData.mdb";
                    break;              
                // Custom is the only case that returns early. It selects dynamic acquisition with
                // a null file name, so the file-mode call below is skipped.
                case GPSScenarioTypes.Custom:
                    DLSMain.InstrumentAPITrace("SMLC.SetGPSDataAcquireMode()", SMLCMgrClient.GPSDataAcquireMode.GPS_AcquireState_Dynamic);
                    ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetGPSDataAcquireMode(SMLCMgrClient.GPSDataAcquireMode.GPS_AcquireState_Dynamic, null);
                    return;
           }

            // Reached for the three 3GPP scenarios, the Tokyo scenario and any unlisted value,
            // each sending the chosen .mdb file name.
            DLSMain.InstrumentAPITrace("SMLC.SetGPSDataAcquireMode()", SMLCMgrClient.GPSDataAcquireMode.GPS_SimGenBinaryFile, gpsDataFile);
            ((SMLCMgrClient)m_MiroriaSMLCEmulator).SetGPSDataAcquireMode(SMLCMgrClient.GPSDataAcquireMode.GPS_SimGenBinaryFile, gpsDataFile);
        }

        #region Helper Functions
        /// <summary>
        /// Converts degrees to radians
        /// </summary>
        internal double ConvertDegreesToRadians(double degrees)
        {
            // Divides before multiplying and keeps the sign. Example: 90 gives π/2, about 1.5708,
            // and -84.3835166667 gives about -1.47277.
            return degrees / 180 * Math.PI; 

        }
        #endregion               
    }
}
