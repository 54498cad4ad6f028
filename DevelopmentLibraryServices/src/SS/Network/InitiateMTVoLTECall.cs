using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// To send user events to the network host once a mobile terminated VoLTE call is detected.
    /// </summary>
    [Browsable(true)]
    [Serializable()]
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsableAttribute(EditorBrowsableState.Always)]
    public class InitiateMTVoLTECall : BaseActionStep
    {
        #region Private Variables Area...
        [NonSerialized]
        internal Network NetworkRef;

        /// <summary>
        /// Result type used to wait for the DMF wait event.
        /// </summary>
        private const eAirAccessInterfaces.eAAResultEnum DmfWaitEventResult = (eAirAccessInterfaces.eAAResultEnum)42;

        /// <summary>
        /// Parallel arrays built by Convert: IDX holds the slot number of each non-empty paste
        /// buffer, HEX its text at the same position.
        /// </summary>
        private int[] m_PasteBuf_IDX;
        private string[] m_PasteBuf_HEX;
        private string[] m_PasteBuffers;
        private string Nullvalue;
        /// <summary>
        /// Wait time passed to GetResults; defaults to 20 in InitializeVars.
        /// </summary>
        private int m_timeOut;
        private bool m_timeOut_IsDirty;
        /// <summary>
        /// Starts at 1 and is overwritten by GetDMFWaitEventDetails when an event arrives, so a
        /// later Invoke starts from the last value received.
        /// </summary>
        private int m_ServerNum;
        #endregion

        #region Public Properties Area..
        /// <summary>
        /// Paste buffer parameters to be sent with the user event.
        /// </summary>
        public string[] Parameters
        {
            get { return m_PasteBuffers; }
            set
            {
                this.m_PasteBuffers = value;
                // Rebuilds the index and text arrays at once; a null array fails here in Convert.
                this.Convert();
            }
        }
        /// <summary>
        /// Time to wait for the call event.
        /// </summary>
        public int TimeOut
        {
            get { return m_timeOut; }
            set
            {
                this.m_timeOut = value;
                this.m_timeOut_IsDirty = true;
            }
        }
        #endregion

        #region Constructors Area...
        /// <summary>
        /// This function will initialize Default value to the Parameters.
        /// </summary>
        protected override void InitializeVars()
        {
            // Ten slots, all null, so Convert yields empty arrays until some are filled.
            this.m_PasteBuffers = new string[10];
            this.m_timeOut = 20;
            this.Nullvalue = "";
            this.m_ServerNum = 1;
        }
        /// <summary>
        /// Initializes a new instance of InitiateMTVoLTECall class with parameters.
        /// </summary>
        /// <param name="instance">Sets the Network Emulator instance for this call.</param>
        public InitiateMTVoLTECall(Network instance)
        {
            this.NetworkRef = instance;
            InitializeVars();
        }
        #endregion

        #region Public Methods Area..
        /// <summary>
        /// Waits for the call event and sends the user event to the network host.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            string result = "";
            string resultDetails = "";
            bool eventReceived = false;
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess instance = (CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = instance.m_eAAObj;
                // Starting values passed by ref; GetDMFWaitEventDetails replaces them when an
                // event is received.
                int commandGen = 2;
                int eventIndex = 1;
                int currentCommandIndex = 1;

                // Rebuilt again before sending, so changes made to elements of the Parameters
                // array after assignment are picked up.
                this.Convert();
                instance.GetResults(DmfWaitEventResult, this.m_timeOut, ref result, ref resultDetails, ref eventReceived);
                // With no event before the timeout nothing is sent and the result stays DLS_ERROR.
                if (eventReceived)
                {
                    instance.GetDMFWaitEventDetails(ref eventIndex, ref commandGen, ref currentCommandIndex, ref this.m_ServerNum);
                    DLSMain.InstrumentAPITrace("eAA.Network.IMSServer[0].SendUserEventToNetworkHost, eventIndex, commandGen, currentCommandIndex", eventIndex, commandGen, currentCommandIndex, this.m_ServerNum);
                    // commandGen comes before eventIndex here, the reverse of the order in the
                    // trace line above.
                    eAA.Network.IMSService[0].SendUserEventToNetworkHost(commandGen, eventIndex, this.m_PasteBuf_IDX, this.m_PasteBuf_HEX, this.m_ServerNum);
                    dlsResult = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            { throw new DLSException(e); }

            return dlsResult;
        }
        #endregion Public Methods Area

        #region Private Methods Area..
        /// <summary>
        /// Compacts the ten-slot buffer array, skipping null and empty entries while keeping each
        /// entry's slot number. Example: slots 0 "A1" and 3 "FF" give IDX {0, 3} and HEX {"A1",
        /// "FF"}.
        /// </summary>
        private void Convert()
        {
            int count = 0;
            foreach (string buffer in this.m_PasteBuffers)
            {
                if (buffer != this.Nullvalue && buffer != null)
                {
                    count++;
                }
            }

            // The first pass counts entries so both arrays are sized exactly; the second pass
            // fills them in slot order.
            this.m_PasteBuf_HEX = new string[count];
            this.m_PasteBuf_IDX = new int[count];
            count = 0;
            for (int index = 0; index < this.m_PasteBuffers.Length; index++)
            {
                if (this.m_PasteBuffers[index] != this.Nullvalue && this.m_PasteBuf_IDX.Length >= count && this.m_PasteBuffers[index] != null)
                {
                    this.m_PasteBuf_IDX[count] = index;
                    this.m_PasteBuf_HEX[count] = this.m_PasteBuffers[index];
                    count++;
                }
            }
        }
        #endregion
    }
}
