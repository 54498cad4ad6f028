using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// The UE script interface settings: whether the UE is driven by script, the client address
    /// and the named script commands. Commit sends the address to the script interface.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeScriptInterface : BaseConfigurationStep
    {
        [NonSerialized]
        private DLSMain DLSRef;

        private string m_ClientIPAddress = "192.168.0.61";
        private bool m_ScriptOverride = false;

        public bool ScriptOverride { get { return m_ScriptOverride; } set { m_ScriptOverride = value; } }
        public string ClientIPAddress { get { return m_ClientIPAddress; } set { m_ClientIPAddress = value; } }

        public class CommandsType
        {
            /// <summary>
            /// The command's name; names, not numbers, match the UE parameter file's lists.
            /// </summary>
            public Enum Name = null;
            public string Script_String = "";
            public int Script_Timeout = 60;
        }

        public CommandsType[] Commands = null;

        public CustomizeScriptInterface(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Commit()
        {
            try
            {
                CUEScriptInterface script = (CUEScriptInterface)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE];
                if (script != null)
                    script.IPAddress = m_ClientIPAddress;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during SS.UEUtils.CustomizeScriptInterface", ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
