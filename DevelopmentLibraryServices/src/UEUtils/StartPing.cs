/*
 * Runs a ping through the platform's data-client instrument, either as one ping whose round-trip
 * time is kept on the step or as continuous pinging at a set frequency. Invoke makes sure the data
 * client exists and re-reads its handle before use. SinglePingWithDirection instead uses the
 * handle already held, so it relies on the constructor or an earlier Invoke having found one. A
 * false result from the client becomes DLS_ERROR, while any exception is replaced by a plain
 * Exception with a fixed message.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{  
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class StartPing : BaseActionStep
    {

        /// <summary>
        /// Values are cast through int to CDataClient.eTransferDirection, so their numeric order
        /// must match that enum.
        /// </summary>
        public enum eTransferDirection
        {
            DOWNLOAD    = 0,
            UPLOAD,
            BIDIRECTIONAL
        }
        public enum PingRunningMode
        {
            SINGLE_PING=0,
            CONTINUE_PING
        }

        [NonSerialized]
        private DLSMain DLSRef = null;
        [NonSerialized]
        private CDataClient DC = null;


        // Parameters for Configure Methods

        private PingRunningMode m_PingType = PingRunningMode.SINGLE_PING;

        private int m_ContinuousPingFreq = 1;
        private int m_SinglePingDelay = 5;
        private int m_SinglePingDataLen = 300;
        /// <summary>
        /// Filled by SinglePing through ref during Invoke and read back via SinglePingRRT.
        /// </summary>
        private int m_SinglePingRTT = 0;

        private DateTime m_TimeStamp;


        public PingRunningMode PingType
        {
            get { return m_PingType; }
            set { m_PingType = value; }
        }
        public int ContinuousPingFreq
        {
            get { return m_ContinuousPingFreq; }
            set { m_ContinuousPingFreq = value; }
        }
        public int SinglePingDelay
        {
            get { return m_SinglePingDelay; }
            set { m_SinglePingDelay = value; }
        }
        public int SinglePingDataLen
        {
            get { return m_SinglePingDataLen; }
            set { m_SinglePingDataLen = value; }
        }
        public int SinglePingRRT
        {
            get { return m_SinglePingRTT; }
            set { m_SinglePingRTT = value; }
        }

        public StartPing(DLSMain instance)
        {
            DLSRef = instance;
            // Invoke fetches this handle again after InstantiateDCIfNeeded, so the value taken
            // here matters only for SinglePingWithDirection before the first Invoke.
            DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            InitializeVars();           
        }

        protected override void InitializeVars()
        {
            m_PingType = PingRunningMode.SINGLE_PING;
            m_ContinuousPingFreq = 1;
            m_SinglePingDelay = 5;
            m_SinglePingDataLen = 300;
            m_SinglePingRTT = 0;

            m_TimeStamp = DateTime.Parse("01/01/1970 00:00:00");
        }

        public override DLSResultEnum Invoke()
        {
            
            DLSResultEnum dlsReturn = DLSResultEnum.DLS_SUCCESS;
            
            try
            {
                UEUtilities mUEUtils = new UEUtilities();
                mUEUtils.InstantiateDCIfNeeded(DLSRef);
                DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

                DLSLogging.Trace(new object[] { "DevelopmentLibraryServices.UEUtils.StartPing.Invoke()" });

                if (m_PingType == PingRunningMode.SINGLE_PING)
                {
                    DLSLogging.Trace(new object[] { "DevelopmentLibraryServices.UEUtils.StartPing.Invoke() Running Single Ping" });
                    // Delay and data length go to the client, and the RTT is written straight into
                    // m_SinglePingRTT; a false return only changes the result to DLS_ERROR.
                    if (DC.SinglePing(m_SinglePingDelay, m_SinglePingDataLen, ref m_SinglePingRTT) != true)
                    {
                        dlsReturn = DLSResultEnum.DLS_ERROR;
                    }
                }
                else
                {
                    DLSLogging.Trace(new object[] { "DevelopmentLibraryServices.UEUtils.StartPing.Invoke() Running Continual Ping" });
                    // Continuous pinging resets the transfer direction to 0 and returns success
                    // without checking whether pinging started.
                    DC.TransferDirection = 0;
                    DC.BeginContinuousPinging(m_ContinuousPingFreq); //Ping Freq
                }
                return dlsReturn;
            }
            catch
            {
                // The original exception is dropped, and only this message reaches the caller.
                throw new Exception("Error occurred during StartPing Invoke");
            }
        }


        public DLSResultEnum SinglePingWithDirection(eTransferDirection eDirection, int iDelay, int iDataLen, ref int iRTT)
        {
            DLSResultEnum dlsReturn = DLSResultEnum.DLS_SUCCESS;

            try
            {
                DLSLogging.Trace(new object[] { "DevelopmentLibraryServices.UEUtils.SinglePingWithDirection" });

                // The direction is converted by numeric value, and iRTT receives the round-trip
                // time from the client.
                if (DC.SinglePingThreadSafe((CDataClient.eTransferDirection)(int)eDirection, iDelay, iDataLen, ref iRTT) != true)
                {
                    dlsReturn = DLSResultEnum.DLS_ERROR;
                }
                
                return dlsReturn;
            }
            catch
            {
                throw new Exception("Error occurred during SinglePingWithDirection Invoke");
            }
        }
    }
}
