/*
 * Ends an LTE PS data call through the Data Client instrument, then optionally runs a configured
 * shell command on the client. Invoke makes sure the Data Client exists, re-reads its handle, ends
 * the call and, if configured, runs the post-call command. DeleteRoutingForDataCall is a
 * COM-visible, browsable subclass with the same behaviour.
 */
using System;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Creates a DLS Step EndDataCall that ends an LTE PS data call that was
    /// previously started through signaling with the UEs.
    /// Step has a dependency on the Data Client instrument.
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class EndDataCall : BaseActionStep
    {
        /// <summary>
        /// Internal so the subclass constructor can assign it.
        /// </summary>
        [NonSerialized]
        internal DevelopmentLibraryServices.DLSMain DLSRef = null;
        [NonSerialized]
        private DevelopmentLibraryServices.Instruments.CDataClient DC = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public EndDataCall(DevelopmentLibraryServices.DLSMain instance)
        {
            DLSRef = instance;
            // This handle can be stale or null at construction time, so Invoke fetches it again
            // before using it.
            DC = (DevelopmentLibraryServices.Instruments.CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            InitializeVars();
        }

        protected override void InitializeVars()
        {
 	        //empty implementation
        }

        public override DevelopmentLibraryServices.DLSResultEnum Invoke()
        {
            try
            {
                UEUtilities util = new UEUtilities();
                // The handle is re-read after InstantiateDCIfNeeded, so DC refers to whatever Data
                // Client is registered at that point.
                util.InstantiateDCIfNeeded(DLSRef);
                DC = (DevelopmentLibraryServices.Instruments.CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

                DC.EndDataCall();
                
                // End Perform DataCall shell command at the end of a PS call
                string strCmd = DLSRef.UEUtils.CustomizeDataClient.PostCallShellCommandString;
                int timeout = DLSRef.UEUtils.CustomizeDataClient.PostCallShellCommandTimeout;
                // The post-call command runs only when its string is non-empty and its timeout is
                // zero or more. An empty string or a negative timeout skips it.
                if (strCmd != "" && timeout >= 0)
                    DC.ExecuteShellCommandOnClient(strCmd, timeout);

                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying the inner message and
                // stack trace, so callers never see DLS_ERROR from this method.
                throw new Exception("Error occurred during EndDataCall Invoke " +
                    "(Message: " + ex.Message + ", StackTrace: " + ex.StackTrace + ")");
            }
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class DeleteRoutingForDataCall : EndDataCall
    {
        public DeleteRoutingForDataCall(DLSMain instance)
            :base(instance)
        {
            // The base constructor has already stored the instance, so this assignment has no
            // further effect.
            DLSRef = instance;
        }
    }
}
