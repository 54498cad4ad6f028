/*
 * Action step that runs one shell command through the data client on the server, the client or the
 * controller, with an optional captured response. Invoke makes sure the data client instrument
 * exists, fetches it again, and returns success right away in non-tethered mode. Otherwise it
 * picks one of six data-client calls by ExecutionTarget and IsResponseNeeded, passing m_TimeOut.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ExecuteShellCommand : BaseActionStep
    {
        [NonSerialized]
        DLSMain DLSRef = null;
        [NonSerialized]
        CDataClient DC = null;

        public enum ExecutionTargetType
        {
            Server,
            Client,
            Controller
        }

        /// <summary>
        /// Stays null until a run with IsResponseNeeded set fills it through the ref argument.
        /// </summary>
        private string[] m_Response;

        public string ShellCommand
        {
            get { return m_ShellCommand; }
            set { m_ShellCommand = value; }
        }

        private string m_ShellCommand = "";

        [Category("Response")]
        public Boolean IsResponseNeeded 
        {
            get { return m_IsResponseNeeded; }
            set { m_IsResponseNeeded = value; }
        }
        private Boolean m_IsResponseNeeded = false;
       
        [Category("Response")]
        public string[] Response
        {
            get { return m_Response; }
        }

        /// <summary>
        /// Gets/Sets the time to wait before
        /// timing out waiting for a response.
        /// </summary>
        [Browsable(true)]
        public override int SyncTimeOut
        {
            get { return m_TimeOut; }
            set { m_TimeOut = value; }
        }
        private int m_TimeOut = 0;

        public ExecutionTargetType ExecutionTarget
        {
            get { return m_ExecutionTarget; }
            set { m_ExecutionTarget = value; }
        }
        /// <summary>
        /// The field starts at Server, but the constructor calls InitializeVars, which changes it
        /// to Client.
        /// </summary>
        private ExecutionTargetType m_ExecutionTarget = ExecutionTargetType.Server;


        public ExecuteShellCommand(DLSMain instance)
        {
            this.DLSRef = instance;
            DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            this.m_ExecutionTarget = ExecutionTargetType.Client;
            // The default for m_TimeOut, which is the timeout passed on every data-client call.
            this.m_TimeOut = 60;
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                UEUtilities utils = new UEUtilities();
                utils.InstantiateDCIfNeeded(DLSRef);
                // Fetched again after InstantiateDCIfNeeded, because the constructor's copy may
                // predate the instrument's creation.
                DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

                // In non-tethered mode nothing is executed and success is still returned.
                if (DLSRef.UEUtils.CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered");
                    return (DLSResultEnum.DLS_SUCCESS);
                }

                // Traces the base class SyncTimeOut value, while the calls below use m_TimeOut.
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnClient base.SyncTimeOut ", base.SyncTimeOut);
                if(!m_IsResponseNeeded)
                switch(m_ExecutionTarget)
                {
                    case ExecutionTargetType.Server:
                        DC.ExecuteShellCommandOnServer(m_ShellCommand,m_TimeOut);            
                        break;
                    case ExecutionTargetType.Client:
                        DC.ExecuteShellCommandOnClient(m_ShellCommand, m_TimeOut);
                        break;
                    case ExecutionTargetType.Controller:
                        DC.ExecuteShellCommandOnController(m_ShellCommand, m_TimeOut);
                        break;
                }
                else
                {
                    // The ref overloads write the captured output into m_Response, which the
                    // Response property returns.
                    switch( m_ExecutionTarget)
                    {
                        case ExecutionTargetType.Server:
                            DC.ExecuteShellCommandOnServer(m_ShellCommand, m_TimeOut, ref this.m_Response);            
                            break;
                        case ExecutionTargetType.Client:
                            DC.ExecuteShellCommandOnClient(m_ShellCommand, m_TimeOut, ref this.m_Response);
                            break;
                        case ExecutionTargetType.Controller:
                            DC.ExecuteShellCommandOnController(m_ShellCommand, m_TimeOut, ref this.m_Response);
                            break;
                    }
                }

                
                return (DLSResultEnum.DLS_SUCCESS);
            }
            catch  {
                // Any failure becomes a plain Exception with this fixed text, and the original
                // exception is not attached.
                throw new Exception("Error occurred during ExecuteShellCommand Invoke");
            }
        }

    }
}
