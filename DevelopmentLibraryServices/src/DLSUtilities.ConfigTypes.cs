/*
 * Holds configuration settings as nested classes of public fields, with field initializers that
 * supply default values, and a set of enums that name instruments, command kinds and API object
 * selectors. There are no methods here, so construction is the only behaviour: creating an outer
 * object runs its field initializers, and a field initialized with new brings along its nested
 * object and that object's own defaults. Fields with no initializer start as null and must be
 * assigned before use; these include every array of commands, PDNs and services and the CDMA
 * security objects. Enum members without explicit values are numbered from zero by position, so
 * inserting a member shifts every later number.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Text;
using NationalInstruments.TestStand.Interop.API;

using Miroria.TestManager;

namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : IInstrument
    {
		#region UEConfig

        public partial class UE_UECapabilities
        {
            public partial class LTE_Type
            {

                public partial class Security_Information_Type
                {
                    public partial class IMSSecurity_Type
                    {
                        /// <summary>
                        /// Numbered by position: Milenage is 0 and Test is 1, so Milenage is also
                        /// the default(T) value an uninitialized field of this type would hold.
                        /// </summary>
                        public enum LTEIMSAuthAlgorithmType
                        {

                            Milenage,

                            Test,
                        }

                        /// <summary>
                        /// Values run 0, 1, 2 by position. The names carry the bit count but the
                        /// numbers do not, so RES64Bits is 1, not 64, and code that needs the
                        /// length must map by name.
                        /// </summary>
                        public enum LTEIMSAuthResLengthType
                        {

                            RES32Bits,

                            RES64Bits,

                            RES128Bits,
                        }

                        /// <summary>
                        /// Stored as text with a 0x prefix rather than as a number, so a consumer
                        /// must strip the prefix and parse the hex digits itself.
                        /// </summary>
                        public string AMF = "0x8101";

                        public LTEIMSAuthAlgorithmType IMS_Authentication_Algorithm = LTEIMSAuthAlgorithmType.Milenage;

                        /// <summary>
                        /// Defaults to the shortest length, RES32Bits, whose value is 0.
                        /// </summary>
                        public LTEIMSAuthResLengthType IMS_AKA_RES_Length = LTEIMSAuthResLengthType.RES32Bits;

                        /// <summary>
                        /// A plain flag; nothing in this class links it to SQN, and each value is
                        /// kept on its own.
                        /// </summary>
                        public bool SQN_Auto_Configured = false;

                        /// <summary>
                        /// Twelve hex digits after the 0x prefix, i.e. six bytes held as text, in
                        /// the same prefixed format as AMF.
                        /// </summary>
                        public string SQN = "0x000000000020";
                    }
                }
            }
            public partial class CDMA_Type
            {
                /// <summary>
                /// No initializer, so eHRPD and HRPD are null on a new CDMA_Type; code that reads
                /// eHRPD.Security_Information must assign or null-check both levels first.
                /// </summary>
                public eHRPD_Type eHRPD;
                public HRPD_Type HRPD;

                public partial class eHRPD_Type
                {

                    /// <summary>
                    /// Also null until assigned, one level deeper than eHRPD itself.
                    /// </summary>
                    public Security_Information_Type Security_Information;
                    public partial class Security_Information_Type
                    {
                        /// <summary>
                        /// Both nested security objects start null, unlike the data-client classes
                        /// below, which create their children with new.
                        /// </summary>
                        public Network_Address_Identifier_Type Network_Address_Identifier;
                        public EAP_AKA_Parameters_Type EAP_AKA_Parameters;

                        public partial class Network_Address_Identifier_Type
                        {

                            /// <summary>
                            /// Kept as strings so leading zeros survive: "022" stored as an int
                            /// would become 22.
                            /// </summary>
                            public string MCC = "111";

                            public string MNC = "022";

                            /// <summary>
                            /// Nine digits held as text; no length check is applied here.
                            /// </summary>
                            public string MSIN = "333333333";
                        }

                        public partial class EAP_AKA_Parameters_Type
                        {
                            /// <summary>
                            /// Thirty-two characters with no 0x prefix, unlike AMF and SQN above,
                            /// so code that reads these settings cannot assume one hex format
                            /// across the tree.
                            /// </summary>
                            public string Shared_Secret = "11111111111111111111111111111111";

                            public string Operator_Variant = "22222222222222222222222222222222";

                            /// <summary>
                            /// Eleven digits held as text.
                            /// </summary>
                            public string Initial_Sequence_Number = "00000000001";

                            /// <summary>
                            /// A free string, while the IMS settings use the
                            /// LTEIMSAuthAlgorithmType enum; this text maps onto that enum only
                            /// when it spells a member name, as Test does.
                            /// </summary>
                            public string Authentication_Algorithm = "Test";
                        }
                    }
                }
                public partial class HRPD_Type
                {

                    /// <summary>
                    /// Null until assigned, like the eHRPD security block.
                    /// </summary>
                    public Security_Information_Type Security_Information;
                    public partial class Security_Information_Type
                    {
                        /// <summary>
                        /// All three authentication blocks start null on a new
                        /// Security_Information_Type.
                        /// </summary>
                        public UmPPPAuthentication Um_PPP_Authentication;
                        public MNAAAAuthentication MN_AAA_Authentication;
                        public MNHAAuthentication MN_HA_Authentication;

                        public partial class UmPPPAuthentication
                        {

                            /// <summary>
                            /// User_Name and Alt_User_Name are separate fields with the same
                            /// default; changing one leaves the other as it is.
                            /// </summary>
                            public string User_Name = "test";

                            public string Alt_User_Name = "test";

                            /// <summary>
                            /// The format tells a consumer how to read Um_PPP_Password, so the text
                            /// and the format must be changed together.
                            /// </summary>
                            public PasswordFormatEnum Um_PPP_Password_Format = PasswordFormatEnum.Ascii;

                            public string Um_PPP_Password = "test";
                        }

                        public partial class MNAAAAuthentication
                        {

                            /// <summary>
                            /// SPI values are integers; MN_AAA_SPI defaults to 4321 and MN_HA_SPI
                            /// to 1234, two distinct numbers.
                            /// </summary>
                            public int MN_AAA_SPI = 4321;

                            /// <summary>
                            /// Hex format pairs with the 0x-prefixed password text below; switching
                            /// this to Ascii without changing the text would make the prefix and
                            /// digits be read as literal characters.
                            /// </summary>
                            public PasswordFormatEnum MN_AAA_Password_Format = PasswordFormatEnum.Hex;

                            public string MN_AAA_Password = "0x8A10604654684DB3C8DBD213C56CE243";
                        }

                        public partial class MNHAAuthentication
                        {

                            public int MN_HA_SPI = 1234;

                            /// <summary>
                            /// Ascii here, so the password is taken as the literal characters
                            /// given.
                            /// </summary>
                            public PasswordFormatEnum MN_HA_Password_Format = PasswordFormatEnum.Ascii;

                            public string MN_HA_Password = "secret";
                        }

                        /// <summary>
                        /// Declared after the fields that use it, which C# allows within a type.
                        /// Hex is 0 and Ascii is 1 by position, so default(PasswordFormatEnum) is
                        /// Hex; the initializers above set each format explicitly.
                        /// </summary>
                        public enum PasswordFormatEnum
                        {

                            Hex,

                            Ascii,
                        }                        
                    }
                }
            }
            public partial class PacketData_Type
            {
                public partial class PDNs_Type
                {

                    /// <summary>
                    /// Each PDNs_Type wraps exactly one PDN_Type, created here so its defaults are
                    /// present; an APN is reached through PDNs[i].PDN.APN.
                    /// </summary>
                    public PDN_Type PDN = new PDN_Type();
                    public partial class PDN_Type
                    {

                        /// <summary>
                        /// Numbering starts at 1, so 0 names no member and
                        /// default(IPAddressFormat_Type) is an unnamed value; the field initializer
                        /// below avoids that. Numerically IPv4v6 (3) equals IPv4 | IPv6 (1 | 2),
                        /// though the type carries no [Flags] attribute.
                        /// </summary>
                        public enum IPAddressFormat_Type
                        {                            
                            IPv4 = 1,

                            IPv6 = 2,

                            IPv4v6 = 3,
                        }

                        public IPAddressFormat_Type IP_Address_Type = IPAddressFormat_Type.IPv4;

                        public string APN = "apn.example";

                        /// <summary>
                        /// Address defaults are text for both the IPv4 and the IPv6 forms; nothing
                        /// here parses or checks them.
                        /// </summary>
                        public string Primary_IPv4_DNS_Address = "0.0.0.0";

                        public string Secondary_IPv4_DNS_Address = "0.0.0.0";

                        public string Primary_IPv6_DNS_Address = "0::0";

                        public string Secondary_IPv6_DNS_Address = "0::0";
                    }
                }
                public partial class Services_Type
                {

                    /// <summary>
                    /// Same single-wrapper shape as PDNs_Type: Services[i].Service reaches the
                    /// ServiceType, and Services[i].Service.Service reaches the enum value, because
                    /// the inner field reuses the name Service.
                    /// </summary>
                    public ServiceType Service = new ServiceType();
                    public partial class ServiceType
                    {

                        /// <summary>
                        /// Explicit values 0 to 3; Internet (3) is the default below.
                        /// </summary>
                        public enum Service_Type
                        {
                            Administrative = 0,

                            Application = 1,

                            IMS = 2,

                            Internet = 3,
                        }
                        public Service_Type Service = Service_Type.Internet;

                        /// <summary>
                        /// A plain number. Nothing in these types ties it to a particular entry of
                        /// PDNs, so whoever fills both must keep them consistent.
                        /// </summary>
                        public int PDN = 1;
                    }
                }
                /// <summary>
                /// PDNs and Services have no initializer and are null on a new PacketData_Type,
                /// even though each element type creates its own child. An empty configuration
                /// therefore shows up as null, not as a zero-length array.
                /// </summary>
                public PDNs_Type[] PDNs;

                public Services_Type[] Services;

                /// <summary>
                /// Free text rather than an enum, so whatever reads it compares it as a string.
                /// </summary>
                public string PDSN_IP_Mode = "Simple IP Only";
            }
        }

		[SerializableAttribute()]
        public partial class UE_MiroriaDataClient
        {
            public partial class GeneralType
            {
                /// <summary>
                /// Ping is 0 and Delay is 1; choosing Delay pairs with
                /// Connection_Verification_Delay below.
                /// </summary>
                public enum ConnectionVerificationTypeType
                {                    
                    Ping = 0,

                    Delay = 1,
                }

                public string Connection_Mode = "Dial-up Networking";

                public ConnectionVerificationTypeType Connection_Verification_Type = ConnectionVerificationTypeType.Ping;

                /// <summary>
                /// An integer whose unit is not fixed by this code.
                /// </summary>
                public int Connection_Verification_Delay = 5000;
            }

            public partial class NetworkInterfaceCardType
            {

                public string Interface_Identification_Method = "Network Assigned IP Address";

                public string Device_Interface_Name = "Windows Mobile-based Internet Sharing Device";
            }

            public partial class InternetConnectionSharingType
            {

                public string Device_Interface_Name = "Windows Mobile-based Internet Sharing Device";
            }

            public partial class ShellCommandsType
            {
                public partial class PreRegistrationType
                {

                    /// <summary>
                    /// Empty string by default. The pre-registration, pre-call and post-call
                    /// objects have the same two fields with the same defaults, but each is a
                    /// separate type.
                    /// </summary>
                    public string Command_String = "";

                    /// <summary>
                    /// An integer here, while the script and ADB command timeouts further down
                    /// store "60" as a string.
                    /// </summary>
                    public int Timeout = 60;
                }

                public partial class PreCallType
                {

                    public string Command_String = "";

                    public int Timeout = 60;
                }

                public partial class PostCallType
                {

                    public string Command_String = "";

                    public int Timeout = 60;
                }

                /// <summary>
                /// All three phase objects are created with the parent, so
                /// Shell_Commands.Pre_Call.Command_String can be read on a new instance without a
                /// null check.
                /// </summary>
                public PreRegistrationType Pre_Registration = new PreRegistrationType();
                public PreCallType Pre_Call = new PreCallType();
                public PostCallType Post_Call = new PostCallType();
            }
            public partial class FTPOptionsType
            {

                /// <summary>
                /// Active is 0 and Passive is 1; Active is both the default below and
                /// default(FTPModeType).
                /// </summary>
                public enum FTPModeType
                {

                    Active,

                    Passive,
                }


                public FTPModeType FTP_Mode = FTPModeType.Active;
            }

            /// <summary>
            /// Every nested settings object is created here, so a freshly constructed instance has
            /// a complete tree of defaults. With [Serializable] binary-style deserialization,
            /// however, field initializers do not run and the values come from the stream.
            /// </summary>
            public GeneralType General = new GeneralType();
            public NetworkInterfaceCardType Network_Interface_Card = new NetworkInterfaceCardType();
            public InternetConnectionSharingType Internet_Connection_Sharing = new InternetConnectionSharingType();
            public ShellCommandsType Shell_Commands = new ShellCommandsType();
            public FTPOptionsType FTP_Options = new FTPOptionsType();
        }

		[SerializableAttribute()]
        public partial class Platform_MiroriaDataClient
        {
            public partial class MiroriaDataClientType
            {
                /// <summary>
                /// The connection name is kept as text, and the IP addresses below are plain
                /// strings, not parsed addresses.
                /// </summary>
                public string Dialup_Connection = "TestDrive Data Connection";

                /// <summary>
                /// Same default client address as the AT, script and ADB interface classes below;
                /// each is an independent field, so editing one does not update the others.
                /// </summary>
                public string Client_IP_Address = "192.168.0.61";

                public string Server_IP_Address = "192.168.0.70";
            }

            public MiroriaDataClientType Miroria_Data_Client = new MiroriaDataClientType();
        }

		[SerializableAttribute()]
        public partial class UE_UEATInterface
        {

            public partial class UEATInterfaceType
            {
                public partial class COMPortSettingsType
                {

                    /// <summary>
                    /// Port name held as text and kept exactly as given.
                    /// </summary>
                    public string Port = "COM1";

                    public int Bits_Per_Second = 19200;

                    public int Data_Bits = 8;

                    /// <summary>
                    /// Uses the System.IO.Ports.Parity enum directly, while Stop_Bits and
                    /// Flow_Control below are strings.
                    /// </summary>
                    public System.IO.Ports.Parity Parity = System.IO.Ports.Parity.None;

                    /// <summary>
                    /// Text, not System.IO.Ports.StopBits. If converted with Enum.Parse, "1" is
                    /// read as the number 1, which is StopBits.One, while a text such as "1.5"
                    /// would not parse.
                    /// </summary>
                    public string Stop_Bits = "1";

                    /// <summary>
                    /// Text, not System.IO.Ports.Handshake; the default "None" matches that enum's
                    /// member name.
                    /// </summary>
                    public string Flow_Control = "None";

                    public bool Enable_DTR = false;

                    public bool Enable_RTS = false;

                    /// <summary>
                    /// The C# literal "\\r\\n" holds four characters (backslash, r, backslash, n),
                    /// not a carriage return and line feed, so a consumer must turn the escapes
                    /// into control characters before sending.
                    /// </summary>
                    public string New_Line = "\\r\\n";
                }
                public partial class CommandsType
                {

                    /// <summary>
                    /// Free text naming the port a command is sent on.
                    /// </summary>
                    public string Port_Type = "Primary Port";

                    /// <summary>
                    /// The command kind; AT_String holds the text sent for it and defaults to "AT".
                    /// </summary>
                    public CommandNameType Name = CommandNameType.EnsureIdle;

                    public string AT_String = "AT";
                    /// <summary>
                    /// Every member has an explicit value, so reordering the lines does not change
                    /// the numbers. The same names carry different numbers in the script interface
                    /// enum further down: InitiateServiceRequest is 15 here but 14 there, and
                    /// RetrieveHandsetLocation is 18 here but 39 there. Converting between the two
                    /// enums must therefore go by name, not by integer.
                    /// </summary>
                    public enum CommandNameType
                    {
                        /// EnsureIdle = 0
                        /// ----------------------------------
                        /// OriginateVoiceCall = 1
                        /// ----------------------------------
                        /// AnswerVoiceCall = 2
                        /// ----------------------------------
                        /// EndVoiceCall = 3
                        /// ----------------------------------
                        /// Reset = 4
                        /// ----------------------------------
                        /// ClearMRUTable = 5
                        /// ----------------------------------
                        /// WriteMRUTable = 6
                        /// ----------------------------------
                        /// EnableIMSClient = 7
                        /// ----------------------------------
                        /// DisableIMSClient = 8
                        /// ----------------------------------
                        /// SendSMS = 9
                        /// ----------------------------------
                        /// AttachToInternetPDN = 10
                        /// ----------------------------------
                        /// DetachFromInternetPDN = 11
                        /// ----------------------------------
                        /// AttachToIMSPDN = 12
                        /// ----------------------------------
                        /// DetachFromIMSPDN = 13
                        /// ----------------------------------
                        /// InitiatePositionSession = 14
                        /// ----------------------------------
                        /// InitiateServiceRequest = 15
                        /// ----------------------------------
                        /// InitiatePacketSession = 16
                        /// ----------------------------------
                        /// InitiatePDPContext = 17
                        /// ----------------------------------
                        /// RetrieveHandsetLocation = 18
                        /// ----------------------------------
                        /// AbortPositionSession = 19
                        /// ----------------------------------
                        /// RejectVoiceCall = 20
                        /// ----------------------------------
                        /// SwapVoiceCalls = 21
                        /// ----------------------------------
                        /// ReleaseActiveVoiceCallResumeOther = 22
                        /// ----------------------------------
                        /// JoinVoiceCall = 23
                        /// ----------------------------------
                        /// OriginateVoiceCall2 = 24
                        /// ----------------------------------
                        /// HoldVoiceCall = 25
                        /// ----------------------------------
                        /// RetrieveSMS = 26
                        /// ----------------------------------
                        /// DropCaller1 = 27
                        /// ----------------------------------
                        /// DropCaller2 = 28
                        /// ----------------------------------
                        EnsureIdle = 0,

                        OriginateVoiceCall = 1,

                        AnswerVoiceCall = 2,

                        EndVoiceCall = 3,

                        Reset = 4,

                        ClearMRUTable = 5,

                        WriteMRUTable = 6,

                        EnableIMSClient = 7,

                        DisableIMSClient = 8,

                        SendSMS = 9,

                        AttachToInternetPDN = 10,

                        DetachFromInternetPDN = 11,

                        AttachToIMSPDN = 12,

                        DetachFromIMSPDN = 13,

                        InitiatePositionSession = 14,

                        InitiateServiceRequest = 15,

                        InitiatePacketSession = 16,

                        InitiatePDPContext = 17,

                        RetrieveHandsetLocation = 18,

                        AbortPositionSession = 19,

                        RejectVoiceCall = 20,

                        SwapVoiceCalls = 21,

                        ReleaseActiveVoiceCallResumeOther = 22,

                        JoinVoiceCall = 23,

                        OriginateVoiceCall2 = 24,

                        HoldVoiceCall = 25,

                        RetrieveSMS = 26,

                        DropCaller1 = 27,

                        DropCaller2 = 28,
                    }
                }

                /// <summary>
                /// No initializer, so Commands is null on a new UEATInterfaceType, and loops over
                /// it need a null check.
                /// </summary>
                public CommandsType[] Commands;

                public string Client_IP_Address = "192.168.0.61";

                /// <summary>
                /// Created with the parent, so the COM settings exist on any newly constructed
                /// instance.
                /// </summary>
                public COMPortSettingsType COM_Port_Settings = new COMPortSettingsType();
            }

            public UEATInterfaceType UE_AT_Interface = new UEATInterfaceType();
        }

		[SerializableAttribute()]
        public partial class UE_UEScriptInterface
        {

            public partial class UEScriptInterfaceType
            {

                public partial class CommandsType
                {

                    /// <summary>
                    /// Defaults to EnsureIdle, value 0.
                    /// </summary>
                    public CommandNameType Name = CommandNameType.EnsureIdle;

                    public string Script_String = "";

                    /// <summary>
                    /// Stored as the text "60", unlike the integer Timeout in the shell command
                    /// settings, so readers must parse it.
                    /// </summary>
                    public string Script_Timeout = "60";

                    /// <summary>
                    /// Numbered by position from EnsureIdle at 0: OriginateVideoCall is 27,
                    /// RetrieveHandsetLocation 39, and UserDefined_1 to UserDefined_20 are 99 to
                    /// 118. Inserting a member anywhere shifts every later value, so stored numbers
                    /// stay valid only if new members are appended at the end.
                    /// </summary>
                    public enum CommandNameType
                    {
                        EnsureIdle,
                        OriginateVoiceCall,
                        AnswerVoiceCall,
                        EndVoiceCall,
                        Reset,
                        ClearMRUTable,
                        WriteMRUTable,
                        EnableIMSClient,
                        DisableIMSClient,
                        SendSMS,
                        AttachToInternetPDN,
                        DetachFromInternetPDN,
                        AttachToIMSPDN,
                        DetachFromIMSPDN,
                        InitiateServiceRequest,
                        InitiatePacketSession,
                        OriginateSecondVoiceCall,
                        OriginateVoiceCall2,
                        EndVoiceCall2,
                        SendSMS2,
                        SendFile,
                        SendFile2,
                        SendLargeMessage,
                        AddContacts,
                        DeleteContacts,
                        StartLog,
                        StopLog,
                        OriginateVideoCall,
                        EndVideoCall,
                        OriginateVideoCall2,
                        EndVideoCall2,
                        OriginateOneWayVideoCall,
                        EndOneWayVideoCall,
                        UpgradeVoiceToVideoCall,
                        UpgradeOneWayVideoToVideoCall,
                        DowngradeVideoToVoiceCall,
                        DowngradeOneWayVideoToVoiceCall,
                        DowngradeVideoToOneWayVideo,
                        AnswerOneWayVideoCall,
                        RetrieveHandsetLocation,
                        AbortPositionSession,
                        RejectVoiceCall,
                        RejectVideoCall,
                        SwapVoiceCalls,
                        SwapVideoCalls,
                        SwapVoiceVideoCall,
                        /// <summary>
                        /// A case-sensitive name lookup needs this exact spelling, lower-case v
                        /// included, to tell it apart from SwapVoiceVideoCall above.
                        /// </summary>
                        SwapVideovoiceCall,
                        ReleaseActiveVoiceCallResumeOther,
                        ReleaseActiveVideoCallResumeOther,
                        JoinVoiceCall,
                        HoldVoiceCall,
                        RetrieveSMS,
                        DropCaller1,
                        DropCaller2,
                        StartRemoteScript,
                        StopRemoteScript,
                        EnableAirPlaneMode,
                        DisableAirPlaneMode,
                        AirplaneModeOn,
                        AirplaneModeOff,
                        EnableData,
                        DisableData,
                        EnableWiFi,
                        DisableWiFi,
                        StartDatum,
                        /// <summary>
                        /// ClearAndAddContacts (65) and ClearAndAddContact (97) further down are
                        /// separate members with separate values; only the trailing s tells them
                        /// apart.
                        /// </summary>
                        ClearAndAddContacts,
                        OriginateWPSCall,
                        EnableTether,
                        SetWifiRoamPreference,
                        SetCellularRoamPreference,
                        AnswerVideoCall,
                        OriginateVoiceCall3,
                        OriginateVoiceCall4,
                        OriginateVoiceCall5,
                        EnableVoLTE,
                        DisableVoLTE,
                        EnableVideo,
                        DisableVideo,
                        EnableVoWifi,
                        DisableVoWifi,
                        MergeCall,
                        EnableTTY,
                        DisableTTY,
                        EnableVideoShareFromUE,
                        TurnOffCameraOnUE,
                        TurnOnCameraOnUE,
                        TurnOffCapabilityDiscovery,
                        TurnOnCapabilityDiscovery,
                        TurnOnSpeaker,
                        MOVideoCallFromCallHistory,
                        TurnLVCSwitchOFF,
                        TurnLVCSwitchON,
                        ViewContactDetails,
                        ModifyContact1,
                        ModifyContact2,
                        ViewContact1,
                        ViewContact2,
                        /// <summary>
                        /// Distinct from ClearAndAddContacts and ClearAndAddContacts3 despite the
                        /// similar names.
                        /// </summary>
                        ClearAndAddContact,
                        ClearAndAddContacts3,
                        /// <summary>
                        /// The twenty UserDefined members take the values 99 through 118.
                        /// </summary>
                        UserDefined_1,
                        UserDefined_2,
                        UserDefined_3,
                        UserDefined_4,
                        UserDefined_5,
                        UserDefined_6,
                        UserDefined_7,
                        UserDefined_8,
                        UserDefined_9,
                        UserDefined_10,
                        UserDefined_11,
                        UserDefined_12,
                        UserDefined_13,
                        UserDefined_14,
                        UserDefined_15,
                        UserDefined_16,
                        UserDefined_17,
                        UserDefined_18,
                        UserDefined_19,
                        UserDefined_20,
                    }
                }

                /// <summary>
                /// Null until assigned, as in the AT interface.
                /// </summary>
                public CommandsType[] Commands;

                public string Client_IP_Address = "192.168.0.61";
            }                        

            public UEScriptInterfaceType UE_Script_Interface = new UEScriptInterfaceType();
        }

		[SerializableAttribute()]
        public partial class UE_UEADBInterface
        {

            public partial class UEADBInterfaceType
            {

                public partial class CommandsType
                {

                    public CommandNameType Name = CommandNameType.EnsureIdle;

                    /// <summary>
                    /// Default command text is "ADB"; ADB_Timeout is the text "60", which whoever
                    /// runs the command must parse.
                    /// </summary>
                    public string ADB_String = "ADB";

                    public string ADB_Timeout = "60";

                    /// <summary>
                    /// Numbered by position from 0: EndCall is 3, deleteall 14, add 15 and
                    /// OriginateVideoCall 16. EndCall has no same-named member in the AT or script
                    /// enums, which use EndVoiceCall, and OriginateVideoCall is 27 in the script
                    /// enum. Mapping between these command enums therefore cannot rely on names or
                    /// numbers alone.
                    /// </summary>
                    public enum CommandNameType
                    {
                        EnsureIdle,
                        OriginateVoiceCall,
                        AnswerVoiceCall,
                        EndCall,
                        Reset,
                        ClearMRUTable,
                        WriteMRUTable,
                        EnableIMSClient,
                        DisableIMSClient,
                        SendSMS,
                        AttachToInternetPDN,
                        DetachFromInternetPDN,
                        AttachToIMSPDN,
                        DetachFromIMSPDN,
                        deleteall,
                        add,
                        OriginateVideoCall,
                    }
                }

                /// <summary>
                /// Null on a new instance; unlike the other fields of this class, it gets no
                /// default.
                /// </summary>
                public CommandsType[] Commands;

                public string Client_IP_Address = "192.168.0.61";

                public string User_Name = "adbuser";

                public string Password = "<PASSWORD>";
            }                       

            /// <summary>
            /// Created with the parent, so UE_ADB_Interface is non-null on a new instance while its
            /// Commands array is still null.
            /// </summary>
            public UEADBInterfaceType UE_ADB_Interface = new UEADBInterfaceType();
        }

		#endregion	// UEConfig

        #region SUT Configuration
        /// <summary>
        /// Numbered by position from 0 to 14, with INSTRUMENT_ADB_INTERFACE last at 14; a member
        /// added anywhere but the end renumbers every member after it.
        /// </summary>
        public enum DLSSupportedInstruments
        {            
            INSTRUMENT_E2010_NETWORK_EMULATOR,
            INSTRUMENT_E2010_CHANNEL_EMULATOR,
            INSTRUMENT_SR3420_NETWORK_EMULATOR,
			INSTRUMENT_DATA_CLIENT,
			INSTRUMENT_AT_INTERFACE,
			INSTRUMENT_SR8078_TCU,
			INSTRUMENT_SR5500_CHANNEL_EMULATOR,
			INSTRUMENT_SR3452_NETWORK_EMULATOR, 
			INSTRUMENT_SR8068_TCU,
			INSTRUMENT_RF_Interconnect_Panel,
            INSTRUMENT_WiFi,
            INSTRUMENT_SimGen,
            INSTRUMENT_PosServer,
            INSTRUMENT_GSSRPS,
            INSTRUMENT_ADB_INTERFACE
        }

        /// <summary>
        /// Values 0 to 18. REGISTRATION is 3 and CLEAR_UE_REGISTRATION is 6 here, while
        /// CLEAR_UE_REGISTRATION is 0 in C2KAPIObjectEnum, so identical member names in different
        /// enums must be qualified by type and not compared as raw integers.
        /// </summary>
        public enum LTEAPIObjectEnum
        {
            ELEMENT,
            INITIATE_DETACH,
            PDP_CONTEXT_ESTABLISHED,
            REGISTRATION,
            RELEASE_UE_CONTEXT,
            SERVICE_REQUESTED,
            CLEAR_UE_REGISTRATION,
            AUTH_COMPLETED,
            SNR_POWER_RAMP,
            CFG_MEASUREMENT_CONTROL,
			LOG_STATISTICS,
			LOG_STAT_COUNTERS,
			GET_MEASUREMENT_DETAILS,
			CFG_COMBINED_ATTACH_PROC,
			CFG_CSFB_PROC,
			LOG_RRC_SIGNALING_QUEUE,
            GET_PDN_CONNECTIVITY_REQ_DETAILS,
            GET_RRC_MESG_DECODE_DETAILS,
            GET_PDN_CONNECTIVITY_REQ_DETAILS_WITH_APN
        }

        /// <summary>
        /// Numbered by position from 0 to 14, with MME_IDENTIFIERS last.
        /// </summary>
        public enum LTENASAPIObjectEnum
        {
            SECURITY,
            CONFIGURE_DETACH,
            CUSTOMIZE_ADDITIONAL_PDN_CONNECTIVITY,
            CUSTOMIZE_UE_ATTACH,
            CUSTOMIZE_UE_AUTHENTICATION,
            CUSTOMIZE_IPV6_ROUTER_SOLICITATION,
            CONFIGURE_ICMPV6_UNSOLICITED_ADVERTISEMENT,
            ENABLE_AUTHENTICATION,
            HSS_PARAMETERS,
			CUSTOMIZE_SERVICE_REQUEST,
			CUSTOMIZE_BEARER_RESOURCE_ALLOCATION_REQUEST,
			UE_SECURITY_CAPABILITY,
			CUSTOMIZE_AUTHENTICATION_REQUEST,
			CONFIGURE_PAGING,
			MME_IDENTIFIERS
        }

        /// <summary>
        /// A single member, value 0.
        /// </summary>
        public enum LTEeNODEBNASPIObjectEnum
        {
            MOBILITY_MGMT
        }

        /// <summary>
        /// TDDFDDMode is set to 0 explicitly and the rest follow on, ending with
        /// TotalNumOfSoftChannelBit at 7.
        /// </summary>
        public enum LTEeNODEBAPIObjectEnum
        {
            TDDFDDMode = 0,
            TDDFeedBackMode,
            L3LogCtrl,
            LogRLCMACStatistics,
            ConfigureCQILog,
            EnableL3SendRRCRecfg,
            EnabledWaitUlNasDuringHOReestablish,
            TotalNumOfSoftChannelBit
         }

        /// <summary>
        /// Starts at 1, so SR_CFG_IDX is 15 and 0 names no member, which leaves
        /// default(LTEeNODEBPHYAPIObjectEnum) as an unnamed value. POWER_LEVEL is 5 here but 0 in
        /// C2KBTSPHYAPIObjectEnum.
        /// </summary>
        public enum LTEeNODEBPHYAPIObjectEnum
        {
            PHY_CHAN_POWER = 1,
            CYC_PREFIX,
            DL_TX_MODE,
            BANDWIDTH,
            POWER_LEVEL,
            RF_CHANNEL,
            CELL_IDENTITY,
            UL_POWER_CONTROL,
            CELL_TIMING_DELAY,
            POS_REF_SIGNAL,
            CFG_CQI_REPORT,
            CFG_UE_SPEC_SEARCH,
            CFG_CFI,
            CFG_GET_FN,
            SR_CFG_IDX
        }

        /// <summary>
        /// Numbered by position from 0 to 5, with EXPLICIT_UL last.
        /// </summary>
        public enum LTEeNODEBMACAPIObjectEnum
        {
            STATIC_SCHEDULER,
            SCHEDULER_MODE,
            AUTO_SCHEDULER,
            DYNAMIC_SCHEDULER,
            EXPLICIT_DL,
            EXPLICIT_UL
        }

        /// <summary>
        /// A single member fixed at 0, as are the MAC, session and stream enums below.
        /// </summary>
        public enum C2KANAPPLICATIONAPIObjectEnum
        {
            EVDO_APP_PERSONALITY = 0
        }

        /// <summary>
        /// The first member is set to 0 explicitly, and the next two follow as 1 and 2.
        /// </summary>
        public enum C2KANLAYER3APIObjectEnum
        {
            CUSTOMIZE_CALL_PROCESSING = 0,
            DORMANCY_TIMER,
            EHRPD_EMULATION
        }

        public enum C2KANMACAPIObjectEnum
        {
            EVDO_MAC_PERSONALITY = 0
        }

        public enum C2KANSESSIONAPIObjectEnum
        {
            SESSION_MGMT = 0
        }

        public enum C2KANSTREAMAPIObjectEnum
        {
            EVDO_STREAM_PERSONALITY = 0
        }

        /// <summary>
        /// Numbered by position from 0 to 23, with CLOSE_CONNECTION last. REGISTRATION is 3, the
        /// same number as in LTEAPIObjectEnum, but only position makes them match; nothing ties the
        /// two enums together.
        /// </summary>
        public enum C2KAPIObjectEnum
        {
            CLEAR_UE_REGISTRATION = 0,
            CLOSE_SESSION,
            DO_SESSION_INITIATED,
            REGISTRATION,
            FORCE_REGISTRATION,
            INITIATE_CALL,
            END_CALL,
            CALL_SETUP_COMPLETED,
            CALL_SETUP_IN_PROGRESS,
            CALL_TERMINATED,
            MS_ORIGINATED_CALL,
            CONFIG_3GPP_PARAMS,
            CONFIG_HSGW_PARAMS,
            CONFIG_PDSN_PARAMS,
            HSGW_STATE,
            PDSN_STATE,
            VSNCP_DETAILS,
            UE_ATTACH_TO_PDN_DETAILS,
            CONFIG_AAA_MN_AAA_AUTH,
            CONFIG_AAA_MN_HA_AUTH,
            CONFIG_AAA_UM_PPP_AUTH,
            TERMINATE_PPP,
            ENABLE_RLP_LOGGING,
            CLOSE_CONNECTION
        }

        /// <summary>
        /// Values 0 to 2, with CONFIG_CALL_PROCESSING last.
        /// </summary>
        public enum C2KBSCLAYER3APIObjectEnum
        {
            QUERY_CALL_STATE = 0,
            CONFIG_SERVICE_NEGOTIATION,
            CONFIG_CALL_PROCESSING
        }

        /// <summary>
        /// Values 0 to 3, with ENABLE_TRANSMITTER_RECEIVER last.
        /// </summary>
        public enum C2KBSCPHYAPIObjectEnum
        {
            BASE_STATION_PARAMETERS = 0,
            REV_LINK_POWER_CONTROL,
            CONFIG_SCH,
            ENABLE_TRANSMITTER_RECEIVER
        }

        /// <summary>
        /// Values 0 to 3, with EXT_SYSTEM_PARAMS last.
        /// </summary>
        public enum C2KBTSLAYER3APIObjectEnum
        {
            ACCESS_PARAMS = 0,
            SYSTEM_PARAMS,
            IDENTITY,
            EXT_SYSTEM_PARAMS
        }

        /// <summary>
        /// Values 0 to 2; POWER_LEVEL is 0 here, unlike in the LTE PHY enum.
        /// </summary>
        public enum C2KBTSPHYAPIObjectEnum
        {
            POWER_LEVEL = 0,
            ENABLE_CELL,
            CHANNELS
        }

        /// <summary>
        /// Values 0 to 2, with OTHER_RAT_NEIGHBORLIST_MESSAGE last.
        /// </summary>
        public enum C2KSECTORLAYER3APIObjectEnum
        {
            SECTOR_PARAMETERS = 0,
            QUICK_CONFIG_MESSAGE,
            OTHER_RAT_NEIGHBORLIST_MESSAGE
        }

        /// <summary>
        /// Values 0 to 3, with CONFIGURE_POWERLEVEL last.
        /// </summary>
        public enum C2KSECTORPHYAPIObjectEnum
        {
            ENABLE_SECTOR = 0,
            RF_PARAMETERS,
            SECTOR_IDENTITY,
            CONFIGURE_POWERLEVEL
        }

        /// <summary>
        /// Values 0 to 5, with INITIATE_2GTO3G_INTERRAT_HANDOVER last.
        /// </summary>
        public enum GSMAPIObjectEnum
        {
            CALL_STATE = 0,
            ACTIVESET,
            INITIATE_2G_HARD_HANDOVER,
            GERAN_RR_QUEUE,
            RR_EVENT_QUEUE,
            INITIATE_2GTO3G_INTERRAT_HANDOVER
        }

        /// <summary>
        /// Cell1 is 0 and Cell2 is 1.
        /// </summary>
        public enum GSMCell
        {
            Cell1 = 0,
            Cell2
        }

		/// <summary>
		/// Every member has an explicit value from 0 to 3, so reordering the lines keeps each
		/// number.
		/// </summary>
		public enum ChannelIndexEnum
		{
			E2010S_NE_CELL_1_PRIMARY_RF_OUT = 0,
			E2010S_NE_CELL_1_SECONDARY_RF_OUT = 1,
			E2010S_CE_CELL1_PRIMARY_RF_OUT = 2,
			E2010S_CE_CELL1_SECONDARY_RF_OUT = 3
		}

		/// <summary>
		/// A single member, value 0.
		/// </summary>
		public enum ChannelEmulatorAPIObjectEnum
		{
			ENABLE_PLAY_STATE = 0
		}

		/// <summary>
		/// Values 0 to 3, with IS_ACTIVATED last.
		/// </summary>
		public enum DedicatedBearerAPIObjectEnum
		{
			CONFIGURE_DEDICATED_BEARER = 0,
			ACTIVATE,
			DEACTIVATE,
			IS_ACTIVATED
		}

		/// <summary>
		/// Values 0 to 16, with LOG_ETHERNET_PACKET last; the trailing comma after it is legal C#.
		/// </summary>
		public enum IMSAPIObjectEnum
		{
			CONFIGURE_CORENETWORK_FEATURE = 0,			
			CONFIGURE_IMS_MSG_FLOW_FILE,
			CONFIGURE_SIGNALING_COMPRESSION,
			GET_RTP_TRANSFER_INTERVAL,			
			GET_SIP_MESSAGE,
			GET_SIP_MESSAGE_COUNT,
			GET_SIP_MESSAGES,
			GET_SIP_MESSAGE_WITH_SDP,
			GET_VOICE_CODEC_INFO,
			GET_VOIP_TRAFFIC_EXISTENCE,
			INITIATE_FORWARD_TRAFFIC_START,
			INITIATE_FORWARD_TRAFFIC_STOP,
			INITIATE_LOOPBACK_TRAFFIC_START,
			INITIATE_LOOPBACK_TRAFFIC_STOP,
			INITIATE_MT_VOLTE_CALL,
			INITIATE_SEND_USER_EVENT_TO_NETWORK_HOST,
            LOG_ETHERNET_PACKET,
          }

		/// <summary>
		/// Values 0 to 7, with CFG_SENDUSEREVENT last.
		/// </summary>
		public enum CoreNetworkAPIObjectEnum
		{
			IMS_REGISTRATION = 0,
			IMS_SMS,
			IMS_MESSAGES,
			CFG_NETWORKFEATURES,
			CFG_DMFSCRIPT,
			CFG_FIXEDIP,
			CFG_SIGCOMP,
			CFG_SENDUSEREVENT
			
		}
    }
    #endregion
}
