using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using All = DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
                /// <summary>
                /// This holds one BTS's access-parameter overhead message. Values are cached
                /// locally and pushed to the emulator only on Commit.
                /// </summary>
                [global::System.Serializable]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
                [global::System.ComponentModel.Browsable(false)]
                public class AccessParameters : BaseConfigurationStep
                {
                    /// <summary>
                    /// A private instance of BTS class
                    /// </summary>
                    [global::System.NonSerialized]
                    private BTS BTSRef = null;
                    /// <summary>
                    /// Constructor that is used to create the instance
                    /// </summary>
                    /// <param name="instance">Instance of BTS</param>
                    public AccessParameters(BTS instance)
                    {
                        // Commit reaches the main interface through BTSRef.BSCRef.C2KRef.DLSRef. A
                        // null instance here fails only later, inside Commit.
                        BTSRef = instance;
                        InitializeVars();
                    }

                    private int m_INIT_PWR;
                    private int m_PWR_STEP;
                    private int m_NUM_STEP;
                    private int m_MAX_REQ_SEQ;
                    private bool m_AccessParameters_IsDirty;

                    /// <summary>
                    /// This is the Access_INIT_PWR property.<br />
                    /// <B>Level: </B>OTASP.<br />
                    /// <B>Range: </B>Any integer from -74 to 0 dB.<br />
                    /// <B>Default: </B>0<br />
                    /// </summary>
                    public int INIT_PWR
                    {
                        get { return m_INIT_PWR; }
                        // The setters do no range checks. Any int is stored and later passed to
                        // SetField unchanged.
                        set { m_INIT_PWR = value; m_AccessParameters_IsDirty = true; }
                    }

                    /// <summary>
                    /// This is the PWR_STEP property.<br />
                    /// <B>Level: </B>OTASP.<br />
                    /// <B>Range: </B>Any integer from 0 to 7 dB.<br />
                    /// <B>Default: </B>1<br />
                    /// </summary>
                    public int PWR_STEP
                    {
                        get { return m_PWR_STEP; }
                        set { m_PWR_STEP = value; m_AccessParameters_IsDirty = true; }
                    }

                    /// <summary>
                    /// This is the NUM_STEP property.<br />
                    /// <B>Level: </B>OTASP.<br />
                    /// <B>Range: </B>Any integer from 0 to 15.<br />
                    /// <B>Default: </B>4<br />
                    /// </summary>
                    public int NUM_STEP
                    {
                        get { return m_NUM_STEP; }
                        set { m_NUM_STEP = value; m_AccessParameters_IsDirty = true; }
                    }


                    /// <summary>
                    /// This is the MAX_REQ_SEQ property.<br />
                    /// <B>Level: </B>OTASP.<br />
                    /// <B>Range: </B>Any integer from 1 to 15.<br />
                    /// <B>Default: </B>3<br />
                    /// </summary>
                    public int MAX_REQ_SEQ
                    {
                        get { return m_MAX_REQ_SEQ; }
                        set { m_MAX_REQ_SEQ = value; m_AccessParameters_IsDirty = true; }
                    }

                    /// <summary>
                    /// Initializes the Access Parameters
                    /// </summary>
                    protected override void InitializeVars()
                    {
                        // These defaults are assigned directly, not through the setters, so the
                        // flag is set explicitly below.
                        m_INIT_PWR = 0;
                        m_PWR_STEP = 1;
                        m_NUM_STEP = 4;
                        m_MAX_REQ_SEQ = 3;
                        // The object starts dirty, so the first Commit always sends the defaults
                        // even if no property was changed.
                        m_AccessParameters_IsDirty = true;
                    }

                    /// <summary>
                    /// This lets the owning code force a resend (true) or suppress the next send
                    /// (false) without touching the values.
                    /// </summary>
                    internal void SetDirtyBits(bool DirtyBitState)
                    {
                        m_AccessParameters_IsDirty = DirtyBitState;
                    }

                    /// <summary>
                    /// <B>DLS Command Line Syntax:</B> DLS_BSC_BTS_AccessParameters;Commit;BSCIndex;BTSIndex;INIT_PWR;PWR_STEP;NUM_STEP; MAX_REQ_SEQ<br/>
                    /// <B>Description: </B>Set Overhead Messages for the BTS<br/>
                    /// <B>Argument Limit: </B> 
                    /// INIT_PWR: Any integer from -70 to 0 dB, 
                    /// PWR_STEP: Any integer from 0 to 7 dB, 
                    /// NUM_STEP: Any integer from 0 to 7, 
                    /// MAX_REQ_SEQ: Any integer from 0 to 15<br/>
                    /// </summary>
                    /// <returns></returns>
                    public override DLSResultEnum Commit()
                    {
                        DLSResultEnum myApiResult;
                        // This starting value is always replaced before the method returns,
                        // because any failure throws instead of returning.
                        myApiResult = DLSResultEnum.DLS_ERROR;
                        DLSMain m_Interface = BTSRef.BSCRef.C2KRef.DLSRef;
                        try
                        {
                            // This handle is fetched on both platforms but checked only off the
                            // 8100 path, which is the only path that uses it.
                            object myInstrument = m_Interface.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                            //If the instrument returns a null handle
                            if (myInstrument == null && m_Interface.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                                throw new Exception("Could not get valid Instrument Handle ");

                            // One flag covers all four fields, so changing any single property
                            // resends all four values to the emulator.
                            if (m_AccessParameters_IsDirty == true)       //Do not make any API calls if the value configured is not changed
                            {
                                // The flag is cleared only after all instrument calls succeed. If a
                                // call throws, the values are resent on the next Commit.
                                if (m_Interface.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)  //If ASE3k
                                { this.SetAccessParametersViaEairAccessWrapper(); }
                                else   //If ASE4K
                                {
                                    // BSCIndex and BTSIndex are zero-based here, but the
                                    // instrument's BSC and BTS collections start at 1. For
                                    // example, BSCIndex 0 and BTSIndex 2 address BSC[1].BTS[3].
                                    CDMAMessage eAAOLPC = ((AirAccessAPI)myInstrument).BSC[1 + BTSRef.BSCRef.BSCIndex].BTS[1 + BTSRef.BTSIndex].GetOverheadMessage(AAOverheadMsgEnum.ACCESS_PARAMETERS);

                                    //Set the properties to the selected values
                                    eAAOLPC.SetField((int)m_INIT_PWR, "INIT_PWR", 1, 1, 1, 1);
                                    eAAOLPC.SetField((int)m_PWR_STEP, "PWR_STEP", 1, 1, 1, 1);
                                    eAAOLPC.SetField((int)m_NUM_STEP, "NUM_STEP", 1, 1, 1, 1);
                                    eAAOLPC.SetField((int)m_MAX_REQ_SEQ, "MAX_REQ_SEQ", 1, 1, 1, 1);

                                    //Update the Overhead message list with the above changed property values for the system
                                    ((AirAccessAPI)myInstrument).BSC[1 + BTSRef.BSCRef.BSCIndex].BTS[1 + BTSRef.BTSIndex].SetOverheadMessage(AAOverheadMsgEnum.ACCESS_PARAMETERS, eAAOLPC);
                                }
                                m_AccessParameters_IsDirty = false;     //the value is no longer dirty
                            }
                            myApiResult = DLSResultEnum.DLS_SUCCESS;

                        }
                        catch (Exception ex)
                        {
                            // Every failure leaves by this throw, with the inner exception's text
                            // appended. Commit therefore only ever returns DLS_SUCCESS; DLS_ERROR
                            // is never returned.
                            throw new Exception("Exception while Configuring CDMA BTS LAYER3" + ex);
                        }
                        return myApiResult;
                    }

                    /// <summary>
                    /// This is the 8100 B-series path. It writes the same four fields in the same
                    /// order, but through the E2010 instrument object held by the selected
                    /// platform. It does not use the SR3452 handle.
                    /// </summary>
                    private void SetAccessParametersViaEairAccessWrapper()
                    {
                        // This cast throws if the E2010 entry is not a CeAirAccess. Commit catches
                        // that and wraps it.
                        eAirAccessAPI myInstrument = ((Instruments.CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        //Get the Overhead message from the EAA
                        Miroria.AirAccessLib30.CDMAMessage eAAOLPC = myInstrument.CDMA.BSC[1 + BTSRef.BSCRef.BSCIndex].BTS[1 + BTSRef.BTSIndex].GetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.ACCESS_PARAMETERS);

                        //Set the properties to the selected values
                        eAAOLPC.SetField((int)m_INIT_PWR, "INIT_PWR", 1, 1, 1, 1);
                        eAAOLPC.SetField((int)m_PWR_STEP, "PWR_STEP", 1, 1, 1, 1);
                        eAAOLPC.SetField((int)m_NUM_STEP, "NUM_STEP", 1, 1, 1, 1);
                        eAAOLPC.SetField((int)m_MAX_REQ_SEQ, "MAX_REQ_SEQ", 1, 1, 1, 1);

                        //Update the Overhead message list with the above changed property values for the system
                        myInstrument.CDMA.BSC[1 + BTSRef.BSCRef.BSCIndex].BTS[1 + BTSRef.BTSIndex].SetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.ACCESS_PARAMETERS, eAAOLPC);
                    }

                    /// <summary>
                    /// <B>DLS Command Line Syntax:</B> DLS_BSC_BTS_AccessParameters;Commit;BSCIndex;BTSIndex;INIT_PWR;PWR_STEP;NUM_STEP;MAX_REQ_SEQ <br/>
                    /// <B>Description: </B>Set Overhead Messages for the BTS<br/>
                    /// <B>Argument Limit: </B> 
                    /// INIT_PWR: Any integer from -70 to 0 dB, 
                    /// PWR_STEP: Any integer from 0 to 7 dB, 
                    /// NUM_STEP: Any integer from 0 to 7, 
                    /// MAX_REQ_SEQ: Any integer from 0 to 15<br/>
                    /// </summary>
                    /// <returns></returns>
                    public DLSResultEnum Commit(int INIT_PWR, int PWR_STEP, int NUM_STEP, int MAX_REQ_SEQ)
                    {
                        // Assigning through the properties marks the step dirty, so the Commit
                        // below always writes to the instrument.
                        this.INIT_PWR = INIT_PWR;
                        this.PWR_STEP = PWR_STEP;
                        this.NUM_STEP = NUM_STEP;
                        this.MAX_REQ_SEQ = MAX_REQ_SEQ;
                        return Commit();

                    }

                }

                /// <summary>
                /// <B>DLS Command Line Syntax:</B> DLS_BSC_BTS_AccessParameters;Commit;BSCIndex;BTSIndex;INIT_PWR;PWR_STEP;NUM_STEP;MAX_REQ_SEQ <br/>
                /// <B>Description: </B>Set Overhead Messages for the BTS<br/>
                /// <B>Argument Limit: </B> 
                /// INIT_PWR: Any integer from -70 to 0 dB, 
                /// PWR_STEP: Any integer from 0 to 7 dB, 
                /// NUM_STEP: Any integer from 0 to 7, 
                /// MAX_REQ_SEQ: Any integer from 0 to 15<br/>
                /// </summary>
                [global::System.Serializable]
                [global::System.ComponentModel.Browsable(true)]
                [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Always)]
                [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
                [global::System.Runtime.InteropServices.ComVisible(true)]

                public class ConfigureAccessParameters : AccessParameters
                {
                    /// <summary>
                    /// This is the COM-visible, browsable entry point. All behaviour comes from
                    /// AccessParameters.
                    /// </summary>
                    public ConfigureAccessParameters(BTS instance) : base(instance) { }
                }
}

namespace DevelopmentLibraryServices.SS.C2K
{
        /// <summary>
        /// <B>DLS Command Line Syntax:</B> DLS_C2K_EndCall <br/>
        /// <B>Description: </B> Ends Call<br/>
        /// <B>Argument Limit: </B> Not Applicable</br>
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public class EndCall : BaseActionStep
        {
            /// <summary>
            /// A private instance of DLS Main class
            /// </summary>
            [global::System.NonSerialized]
            private DLSMain DLSRef;
            /// <summary>
            /// Constructor that is used to create the instance
            /// </summary>
            /// <param name="instance">Instance of DLS Main</param>
            public EndCall(DLSMain instance)
            {
                DLSRef = instance;
                InitializeVars();
            }

            /// <summary>
            /// EndCall has no settings to reset.
            /// </summary>
            protected override void InitializeVars()
            {
            }

            /// <summary>
            /// <B>DLS Command Line Syntax:</B> DLS_C2K_EndCall<br/>
            /// <B>Description: </B>End the ongoing Packet call<br/>
            /// <B>Argument Limit: </B> Not Applicable </br>
            /// </summary>
            /// <returns></returns>
            public override DLSResultEnum Invoke()
            {
                DLSResultEnum myApiResult;
                myApiResult = DLSResultEnum.DLS_ERROR;
                try

                {
                    // The trace is written before the platform check, so it is logged even when
                    // ending the call fails.
                    DLSMain.InstrumentAPITrace("eAA.CDMA.EndCall");

                    //If the platform selected is 8100
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        // The 8100 path needs the E2010 entry to be a CeAirAccess; any other type
                        // makes this cast throw.
                        Instruments.CeAirAccess instrumentAPI = (Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                        eAirAccess.API.eAirAccessAPI myInstrument = instrumentAPI.m_eAAObj;
                        myInstrument.CDMA.EndCall();    //user pointer of eAA for the EndCall
                    }
                    else
                    {
                        // If this handle is null, the cast yields null and EndCall throws a
                        // NullReferenceException. That exception is caught below and rethrown.
                        object myInstrument = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        ((Miroria.AirAccessLib30.AirAccessAPI)myInstrument).EndCall();  //Invoke the DLS command
                    }
                    myApiResult = DLSResultEnum.DLS_SUCCESS;

                }
                catch (Exception e)
                {
                    DLSMain.InstrumentAPITrace("Exception in CDMA.EndCall", e.Message);
                    // Only the message is carried into the new exception. Invoke therefore never
                    // returns DLS_ERROR.
                    throw new Exception("Exception :" + e.Message);
                }
                return myApiResult;

            }
        }

        /// <summary>
        /// <B>DLS Command Line Syntax:</B> DLS_C2K_EndCall <br/>
        /// <B>Description: </B> Ends Call<br/>
        /// <B>Argument Limit: </B> Not Applicable</br>
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Always)]
        [global::System.Runtime.InteropServices.ComVisible(true)]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]

        public class InitiateEndCall : EndCall
        {
            /// <summary>
            /// This is the COM-visible entry point; behaviour is inherited from EndCall.
            /// </summary>
            public InitiateEndCall(DLSMain instance) : base(instance) { }
        }
}

namespace DevelopmentLibraryServices.SS.C2K
{
        /// <summary>
        /// This configures how the emulated home agent authenticates mobile IP clients, on either
        /// platform generation.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
        public class ConfigureAAA_MN_HA_Authentication : BaseConfigurationStep
        {
            [global::System.NonSerialized]
            internal C2K C2KRef = null;
            public enum MoIPAuthAlgorithmEnum
            {
                MoIPAuthAlgorithm_MD5SuffixPrefix = 0,
                MoIPAuthAlgorithm_MD5HMAC = 1,
                MoIPAuthAlgorithm_MD5CHAP = 2,
            }
            public enum MoIPAuthCalcModeEnum
            {
                /// <summary>
                /// The values start at 1, not 0, and are passed through as numbers. A
                /// default-initialised field of this type would hold 0, which is not a named value.
                /// </summary>
                MoIPAuthCalcMode_RFC2002 = 1,
                MoIPAuthCalcMode_RFC2002bis = 2,
            }

            /// <summary>
            /// Each setting has its own dirty flag, so Commit sends only the settings changed since
            /// the last Commit.
            /// </summary>
            private MoIPAuthAlgorithmEnum m_MoIPAuthAlgorithm;
            private bool m_MoIPAuthAlgorithm_IsDirty;
            private MoIPAuthCalcModeEnum m_MoIPCalcMode;
            private bool m_MoIPCalcMode_IsDirty;
            private int m_SPI;
            private bool m_SPI_IsDirty;
            private string m_PasswordAscii;
            private string m_PasswordHex;
            private bool m_Password_IsDirty;

            public MoIPAuthAlgorithmEnum AuthAlgorithm
            {
                get { return m_MoIPAuthAlgorithm; }
                set { m_MoIPAuthAlgorithm = value; m_MoIPAuthAlgorithm_IsDirty = true; }
            }
            public MoIPAuthCalcModeEnum CalculationMode
            {
                get { return m_MoIPCalcMode; }
                set { m_MoIPCalcMode = value; m_MoIPCalcMode_IsDirty = true; }
            }
            public int SPI
            {
                get { return m_SPI; }
                set { m_SPI = value; m_SPI_IsDirty = true; }
            }
            public string Password_ASCII
            {
                get { return m_PasswordAscii; }
                // Setting the ASCII form also recomputes the hex form. Only the hex form is ever
                // sent to the instrument.
                set { m_PasswordAscii = value; m_PasswordHex = C2K.Data_Asc_Hex(m_PasswordAscii); m_Password_IsDirty = true; }
            }
            public string Password_HEX
            {
                get { return m_PasswordHex; }
                // Setting the hex form leaves Password_ASCII unchanged, so the two can then
                // disagree. Commit uses only m_PasswordHex.
                set { m_PasswordHex = value; m_Password_IsDirty = true; }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="instance">C2K class instance for intialization</param>
            public ConfigureAAA_MN_HA_Authentication(C2K instance)
            {
                C2KRef = instance;
                InitializeVars();
            }

            /// <summary>
            /// Initialize variables with the default values. 
            /// </summary>
            protected override void InitializeVars()
            {
                m_SPI = 1234;
                m_MoIPAuthAlgorithm = MoIPAuthAlgorithmEnum.MoIPAuthAlgorithm_MD5SuffixPrefix;
                m_MoIPCalcMode = MoIPAuthCalcModeEnum.MoIPAuthCalcMode_RFC2002bis;
                m_PasswordAscii = "secret";
                // The ASCII and hex defaults are assigned directly and bypass the conversion in
                // the Password_ASCII setter. If one default changes, the other must be changed to
                // match.
                m_PasswordHex = "0x736563726574";
                // Everything starts dirty, so the first Commit sends all four settings.
                SetDirtyBits(true);
            }

            /// <summary>
            /// All four flags are set together; there is no per-field control from outside.
            /// </summary>
            internal void SetDirtyBits(bool DirtyBitState)
            {
                m_MoIPAuthAlgorithm_IsDirty = DirtyBitState;
                m_MoIPCalcMode_IsDirty = DirtyBitState;
                m_SPI_IsDirty = DirtyBitState;
                m_Password_IsDirty = DirtyBitState;
            }

            /// <summary>
            /// <B>DLS Command Line Syntax:</B> DLS_C2K_CoreNetwork_AAA/MN HA Authentication;Commit;SPI;AuthenticationAlgorithm;CalculationMode;IsPasswordASCII;Password</br>
            /// <B>Description: </B> Configure AAA/MN HA Authentication related settings</br>
            /// <B>Argument Limit: </B> </br>
            /// SPI - Decimal or with 0x hexadecimal (32 bit, non zero) </br>
            /// AuthenticationAlgorithm - MoIPAuthAlgorithm_MD5SuffixPrefix|MoIPAuthAlgorithm_MD5HMAC|MoIPAuthAlgorithm_MD5CHAP </br>
            /// CalculationMode - MoIPAuthCalcMode_RFC2002|MoIPAuthCalcMode_RFC2002bis </br>
            /// Password - Variable length hexadecimal, with 0x syntax</br>
            /// IsPasswordASCII - true|false</br>
            /// </summary>
            /// <returns>DLSResultEnum type value with the result of the API call - DLS_SUCCESS/DLS_ERROR</returns>
            public override DLSResultEnum Commit()
            {
                DLSResultEnum myApiResult;
                myApiResult = DLSResultEnum.DLS_ERROR;
                try
                {
                    //If the platform type is ase3k
                    if (C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        Instruments.CeAirAccess instrumentAPI = (Instruments.CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                        eAirAccessAPI myInstrument = instrumentAPI.m_eAAObj;

                        //set the HA SPI
                        if (m_SPI_IsDirty)
                        {
                            // The flag is cleared before the set. If the set throws, this field is
                            // treated as sent, while the fields after it keep their flags.
                            m_SPI_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.HA.SPI ", m_SPI);
                            myInstrument.CoreNetwork.HA.SPI = m_SPI;
                        }

                        //Set the HA's Authentication Algorithm
                        if (m_MoIPAuthAlgorithm_IsDirty)
                        {
                            m_MoIPAuthAlgorithm_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.HA.AuthenticationAlgorithm ", m_MoIPAuthAlgorithm);
                            // This cast relies on the enum's numeric values matching the library's
                            // enum. For example, MD5HMAC is 1 here, and 1 is what the library
                            // receives.
                            myInstrument.CoreNetwork.HA.AuthenticationAlgorithm = (eAirAccess.MoIPAuthAlgorithmEnum)m_MoIPAuthAlgorithm;
                        }

                        //Set its CalculationMode
                        if (m_MoIPCalcMode_IsDirty)
                        {
                            m_MoIPCalcMode_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.HA.AuthenticationCalculationMode ", m_MoIPCalcMode);
                            myInstrument.CoreNetwork.HA.AuthenticationCalculationMode = (eAirAccess.MoIPAuthCalcModeEnum)m_MoIPCalcMode;
                        }

                        //Set is Shared Secret
                        if (m_Password_IsDirty)
                        {
                            m_Password_IsDirty = false;
                            // The shared secret is masked in the trace, so its value never reaches
                            // the log.
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.HA.SharedSecret ", "****");
                            myInstrument.CoreNetwork.HA.SharedSecret = m_PasswordHex;
                        }
                    }
                    else//If the platform is A4K
                    {
                        // A null handle passes this cast and then throws when HA is accessed. That
                        // exception is caught and rethrown below.
                        AirAccessAPI Instrument = (AirAccessAPI)C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                        //Set the HA SPI
                        if (m_SPI_IsDirty)
                        {
                            m_SPI_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::AAC2k.HA.SPI ", m_SPI);
                            // m_SPI is an int and is cast to uint unchecked. A negative value
                            // wraps, for example -1 becomes 4294967295.
                            Instrument.HA.SPI = (uint)m_SPI;
                        }

                        //Set the HA's Authentication Algorithm
                        if (m_MoIPAuthAlgorithm_IsDirty)
                        {
                            m_MoIPAuthAlgorithm_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::AAC2k.HA.AuthenticationAlgorithm ", m_MoIPAuthAlgorithm);
                            // This uses the same numeric mapping as the 8100 path, now into the
                            // AirAccessLib30 enum.
                            Instrument.HA.AuthenticationAlgorithm = (Miroria.AirAccessLib30.MoIPAuthAlgorithmEnum)m_MoIPAuthAlgorithm;
                        }

                        //Set its CalculationMode
                        if (m_MoIPCalcMode_IsDirty)
                        {
                            m_MoIPCalcMode_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::AAC2k.HA.AuthenticationCalculationMode ", m_MoIPCalcMode);
                            Instrument.HA.AuthenticationCalculationMode = (Miroria.AirAccessLib30.MoIPAuthCalcModeEnum)m_MoIPCalcMode;
                        }

                        //Set is Shared Secret
                        if (m_Password_IsDirty)
                        {
                            m_Password_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::AAC2k.HA.SharedSecret ", "****");
                            Instrument.HA.SharedSecret = m_PasswordHex;
                        }
                    }
                    myApiResult = DLSResultEnum.DLS_SUCCESS;
                }
                catch (Exception e)
                {
                    // Only the message is kept. Because failures throw, Commit returns only
                    // DLS_SUCCESS.
                    throw new Exception(e.Message);
                }
                return myApiResult;
            }

            /// <summary>
            /// <B>DLS Command Line Syntax:</B> DLS_C2K_CoreNetwork_AAA/MN HA Authentication;Commit;SPI;AuthenticationAlgorithm;CalculationMode;IsPasswordASCII;Password</br>
            /// <B>Description: </B> Configure AAA/MN HA Authentication related settings</br>
            /// <B>Argument Limit: </B> </br>
            /// SPI - Decimal or with 0x hexadecimal (32 bit, non zero) </br>
            /// AuthenticationAlgorithm - MoIPAuthAlgorithm_MD5SuffixPrefix|MoIPAuthAlgorithm_MD5HMAC|MoIPAuthAlgorithm_MD5CHAP </br>
            /// CalculationMode - MoIPAuthCalcMode_RFC2002|MoIPAuthCalcMode_RFC2002bis </br>
            /// Password - Variable length hexadecimal, with 0x syntax</br>
            /// IsPasswordASCII - true|false</br>
            /// </summary>
            /// <returns>DLSResultEnum type value with the result of the API call - DLS_SUCCESS/DLS_ERROR</returns>
            public DLSResultEnum Commit(int SPI, MoIPAuthAlgorithmEnum AuthAlgorithm, MoIPAuthCalcModeEnum CalculationMode, Boolean IsPasswordASCII, string Password)
            {
                // These go through the setters, so every field, including the password, is marked
                // dirty and sent.
                this.SPI = SPI;
                this.AuthAlgorithm = AuthAlgorithm;
                this.CalculationMode = CalculationMode;

                // IsPasswordASCII picks which setter runs. The hex path stores Password as given,
                // with no conversion or check.
                if (IsPasswordASCII)
                    Password_ASCII = Password;
                else
                    Password_HEX = Password;

                return Commit();
            }
        }
}
