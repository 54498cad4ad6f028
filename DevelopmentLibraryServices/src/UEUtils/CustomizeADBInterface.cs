/*
 * Stores connection settings for the ADB interface instrument and pushes them onto that instrument
 * when committed. The constructor looks up the instrument in DLSMain's instrument table. Commit
 * first calls UEUtilities to instantiate the instrument if needed, then re-reads the table and
 * copies the IP address, user name and password onto the handle. The three-argument Commit
 * overload stores new settings and then follows the same path.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using System.Net.Sockets;
using LoggingFactory;
using System.Runtime.InteropServices;
using GSSRPSDriver;
using Miroria.LTE.OTA;
using eAirAccessInterfaces;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    [System.Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeADBInterface : BaseConfigurationStep
    {
        /// <summary>
        /// Marked NonSerialized, so the DLSMain reference and the instrument handle are left out
        /// when this step is serialized.
        /// </summary>
        [System.NonSerialized]
        private DLSMain DLSRef = null;
        [System.NonSerialized]
        private CADBInterface ADBC = null;
        
        private string m_ClientIPAddress = "192.168.0.61";
        private string m_UserName = "labuser";
        private string m_Password = "<password>";
        private bool m_Enabled = false;
        private bool m_ManualOverride = false;
        private string m_log;

        internal bool ManualOverride { get { return m_ManualOverride;  } set { m_ManualOverride = value; } }
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public string ClientIPAddress { get { return m_ClientIPAddress; } set { m_ClientIPAddress = value; } }
        public string UserName { get { return m_UserName; } set { m_UserName = value; } }
        public string Password { get { return m_Password; } set { m_Password = value; } }



        public class CommandsType
        {
            public enum CommandNameType { EnsureIdle, OriginateVoiceCall, AnswerVoiceCall, EndCall, Reset, ClearMRUTable, WriteMRUTable, EnableIMSClient, DisableIMSClient, SendSMS, AttachToInternetPDN, DetachFromInternetPDN, AttachToIMSPDN, DetachFromIMSPDN,deleteall,add,
            OriginateVideoCall,}
            /// <summary>
            /// A new command defaults to EnsureIdle, an empty ADB string and a timeout of 60.
            /// </summary>
            public CommandNameType Name = CommandNameType.EnsureIdle;
            public string ADB_String = "";
            public int ADB_Timeout = 60;
        }

        public CommandsType[] Commands = null;


        public CustomizeADBInterface(DLSMain instance)
        {
            try
            {
                DLSRef = instance;
                // Any exception here, including a failed cast of the table entry, is rethrown
                // wrapped in a DLSException.
                ADBC = (CADBInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE];
                InitializeVars();
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }
        
        public override DLSResultEnum Commit()
        {
            // The DLS_ERROR start value is never returned, because every failure below ends in a
            // throw. Commit therefore either returns DLS_SUCCESS or throws.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                UEUtilities ueUtilities = new UEUtilities();
                // The instrument is instantiated before the lookup so the table can hold it by
                // now. ADBC is replaced only when the entry is non-null; otherwise the handle from
                // construction is kept.
                ueUtilities.InstantiateADBIfNeeded(DLSRef);
                if (DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE] != null)
                {
                    ADBC = (CADBInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE];
                    DLSLogging.Trace("CustomizeADBInterface   Commit: IPAddress= " + this.m_ClientIPAddress + "  UserName: " + this.m_UserName);
                }
                // If ADBC is still null, this assignment throws, and the catch rethrows it as a
                // DLSException.
                ADBC.IPAddress = this.m_ClientIPAddress;
                ADBC.UserName = this.m_UserName;
                ADBC.Password = this.m_Password;
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("Error occurred during SS.CustomizeADBInterface" + e.ToString());
            }
            return result;
        }
        /// <summary>
        /// The new values overwrite the stored fields, so later parameterless Commit calls reuse
        /// them.
        /// </summary>
        public DLSResultEnum Commit(string ClientIPAddress, string UserName, string Password)
        {
            this.m_ClientIPAddress = ClientIPAddress;
            this.m_UserName = UserName;
            this.m_Password = Password;
            return Commit();
        }
    }
}
