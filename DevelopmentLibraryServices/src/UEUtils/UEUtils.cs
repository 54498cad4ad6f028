using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// The UE utilities node (DLSMain.UEUtils): the data client, AT, ADB and script interface
    /// settings and the steps that run on the UE through them, all sharing the same DLSMain
    /// reference. Commit pushes the interface settings.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class UEUtils : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized. Every child step gets this same DLSMain when it is built.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        private CustomizeDataClient m_CustomizeDataClient;
        private CustomizeATInterface m_CustomizeATInterface;
        private CustomizeADBInterface m_CustomizeADBInterface;
        private CustomizeScriptInterface m_CustomizeScriptInterface;
        private EndDataCall m_EndDataCall;
        private DeleteRoutingForDataCall m_DeleteRoutingForDataCall;
        private ExecuteADBCommand m_ExecuteADBCommand;
        private ExecuteATCommand m_ExecuteATCommand;
        private ExecuteShellCommand m_ExecuteShellCommand;
        private LogSDCDataThroughput m_LogSDCDataThroughput;
        private StartFTPTransfer m_StartFTPTransfer;
        private StartPing m_StartPing;
        private StartUDPTransfer m_StartUDPTransfer;
        private StopPing m_StopPing;
        private ValidateTransfer m_ValidateTransfer;

        /// <summary>
        /// Only the four interface settings carry an Element number; the steps below carry none.
        /// </summary>
        [Element(1)]
        public CustomizeDataClient CustomizeDataClient { get { return m_CustomizeDataClient; } }
        [Element(2)]
        public CustomizeATInterface CustomizeATInterface { get { return m_CustomizeATInterface; } }
        [Element(3)]
        public CustomizeADBInterface CustomizeADBInterface { get { return m_CustomizeADBInterface; } }
        [Element(4)]
        public CustomizeScriptInterface CustomizeScriptInterface { get { return m_CustomizeScriptInterface; } }
        public EndDataCall EndDataCall { get { return m_EndDataCall; } }
        public DeleteRoutingForDataCall DeleteRoutingForDataCall { get { return m_DeleteRoutingForDataCall; } }
        public ExecuteADBCommand ExecuteADBCommand { get { return m_ExecuteADBCommand; } }
        public ExecuteATCommand ExecuteATCommand { get { return m_ExecuteATCommand; } }
        public ExecuteShellCommand ExecuteShellCommand { get { return m_ExecuteShellCommand; } }
        public LogSDCDataThroughput LogSDCDataThroughput { get { return m_LogSDCDataThroughput; } }
        public StartFTPTransfer StartFTPTransfer { get { return m_StartFTPTransfer; } }
        public StartPing StartPing { get { return m_StartPing; } }
        public StartUDPTransfer StartUDPTransfer { get { return m_StartUDPTransfer; } }
        public StopPing StopPing { get { return m_StopPing; } }
        public ValidateTransfer ValidateTransfer { get { return m_ValidateTransfer; } }

        public UEUtils(DLSMain instance)
        {
            DLSRef = instance;
            // Must come after DLSRef is set, because every child is built with DLSRef. Called the
            // other way round, each child would hold null.
            InitializeVars();
        }

        /// <summary>
        /// Builds a new instance of every child. Calling it again drops all earlier settings, and
        /// any reference taken from the getters before then points at the discarded objects.
        /// </summary>
        protected override void InitializeVars()
        {
            m_CustomizeDataClient = new CustomizeDataClient(DLSRef);
            m_CustomizeATInterface = new CustomizeATInterface(DLSRef);
            m_CustomizeADBInterface = new CustomizeADBInterface(DLSRef);
            m_CustomizeScriptInterface = new CustomizeScriptInterface(DLSRef);
            m_EndDataCall = new EndDataCall(DLSRef);
            m_DeleteRoutingForDataCall = new DeleteRoutingForDataCall(DLSRef);
            m_ExecuteADBCommand = new ExecuteADBCommand(DLSRef);
            m_ExecuteATCommand = new ExecuteATCommand(DLSRef);
            m_ExecuteShellCommand = new ExecuteShellCommand(DLSRef);
            m_LogSDCDataThroughput = new LogSDCDataThroughput(DLSRef);
            m_StartFTPTransfer = new StartFTPTransfer(DLSRef);
            m_StartPing = new StartPing(DLSRef);
            m_StartUDPTransfer = new StartUDPTransfer(DLSRef);
            m_StopPing = new StopPing(DLSRef);
            m_ValidateTransfer = new ValidateTransfer(DLSRef);
        }
    }
}
