using System;
using System.Collections.Generic;
using System.Linq;
using DevelopmentLibraryServices.SS.C2K;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;


namespace DevelopmentLibraryServices.SS.C2K
{
    #region C2K APIs

    #region Call Process APIS

    /// <summary>
    /// C2K API exposes the status of DO Session Initiation from the CDMA Device Under Test.
    /// This API will require you to subscribe to the result from the Instrument connected.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
    System.ComponentModel.Browsable(false), System.Serializable]
    public class DOSessionInitiated : BaseQueryStep
    {
        [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// C2K API exposes the status if DO Session Initiated (ConnectionState indicates Connection State)
        /// </summary>
        /// <param name="instance">Instance of DLS main object.</param>
        public DOSessionInitiated(DLSMain instance)
        {
            // Kept as a non-serialized reference, so a deserialized query has no DLS main object
            // until one is assigned.
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // A new query reports Error as true until a query finds an open session.
            Synced = false;
            // A zero timeout is kept for the base query step; this query reads the session state
            // directly and does not wait.
            m_SyncTimeOut = 0;
        }

        /// <summary>
        /// Return true if failed, false if not failed.
        /// You will inquire this property to find out whether a query has completed
        /// or to know if it failed to complete
        /// </summary>
        public override bool Error
        {
            get
            {
                // Error is just the inverse of the last result, so a query that ran and found no
                // open session also reads as an error.
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Function to execute the query operation.
        /// </summary>
        /// <returns>True if DO Session is initialized, False if DO Session is not initialized</returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                // The trace always names the eAirAccess path, even when the other emulator branch
                // is taken.
                DLSMain.InstrumentAPITrace("Get::eAA.CDMA.eAN[1].SessionState");

                // The 8100 B series goes through the E2010 wrapper; every other platform type
                // falls through to the SR3452 handle.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    CeAirAccess m_CE = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAA = m_CE.m_eAAObj;
                    // Only access network 1 is checked; the API indexes access networks from 1.
                    Synced = (eAA.CDMA.eAN[1].SessionState == AAANSessionStateEnum.AAAN_SS_OPEN);
                }
                else
                {
                    AirAccessAPI eAA = (AirAccessAPI)this.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    Synced = (eAA.AN[1].SessionState == AAANSessionStateEnum.AAAN_SS_OPEN);
                }
                // DLS_ERROR is returned both for a closed session and for any state other than
                // open; only an open session gives success.
                if (Synced == true)
                {
                    rc = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch
            {
                // The original exception is dropped here, so only this fixed message reaches the
                // caller.
                throw new Exception("Error occurred during DoSessionInit query");
            }

            return rc;
        }
    }

    /// <summary>
    /// C2K API exposes the status of DO Session Initiation from the CDMA Device Under Test 
    /// if DO Session is initialized in the DUT.
    /// This API will require you to subscribe to the result from the Transceiver Platform path Services.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always),
    System.ComponentModel.Browsable(true), System.Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ComVisible(true)]
    public class IsDOSessionInitiated : DOSessionInitiated
    {
        public IsDOSessionInitiated(DLSMain instance)
            : base(instance)
        { }
    }

    /// <summary>
    /// C2K API exposes the status of MS Originated Call from the CDMA Device Under Test.
    /// This API will require you to subscribe to the result from the called instrument.
    /// Eg: Subscriber is 4000, call initiated from mobile phone to instrument.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
    System.ComponentModel.Browsable(false), System.Serializable]
    public class MSOriginatedCall : BaseQueryStep
    {
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// Filled through ref by GetResults; stays null until a result arrives.
        /// </summary>
        private string m_TimeStamp;
        private string m_Description;
        /// <summary>
        /// Name of the subscriber used when the shared LTE result queue is active.
        /// </summary>
        private string m_ResQSubscriber;

        [System.ComponentModel.Category("Options"),
        System.ComponentModel.Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            set { m_ResQSubscriber = value; }
            get { return m_ResQSubscriber; }
        }

        /// <summary>
        /// Return true if failed, false if not failed.
        /// You will inquire this property to find out whether a query has completed
        /// or to know if it failed to complete
        /// </summary>
        public override bool Error
        {
            get
            {
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// C2K API exposes the status if MS Originated Call (ConnectionState indicates Connection State) CLOSE_ORIGINATION AABillToResultEnum.AABILLTO_MSORIGINATOR
        /// </summary>
        /// <param name="instance">an instance of DLS main object.</param>
        public MSOriginatedCall(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_TimeStamp = null;
            m_Description = null;
            m_SyncTimeOut = 0;
            // The default subscriber is the LTE queue subscriber, because origination results come
            // from that shared queue when it is running.
            this.m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Textual description of the result message.
        /// </summary>
        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// Return the TimeStamp of the received result message as a System.DateTime object.
        /// This TimeStamp is not expressed in the local time zone, but in the Coordinated
        /// Universal Time (UTC).
        /// </summary>
        public override DateTime TimeStamp
        {
            get
            {
                // Throws if no result has been received yet, because the stored string is still
                // null.
                return DateTime.Parse(m_TimeStamp);
            }
        }

        /// <summary>
        /// Return the TimeStamp of the received result message as a string
        /// This TimeStamp is not expressed in the local time zone, but in the Coordinated
        /// Universal Time (UTC).
        /// </summary>
        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }
        }

        /// <summary>
        /// Function to execute the query operation.
        /// </summary>
        /// <returns>True if a call is initated from the UE, False if not.</returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                // Always uses the E2010 emulator, so this query works only on platforms that hold
                // that instrument.
                CeAirAccess m_CE = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAA = m_CE.m_eAAObj;
                // When the common LTE queue is running, results must be read from it instead of
                // directly from the instrument, so that both readers do not compete for the same
                // results.
                if (!(m_CE.IsLTECommonQueueStarted))
                {
                    m_CE.GetResults(eAAResultEnum.AAResult_Origination, m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Synced);
                }
                else
                {
                    CLTEEventResultQueue qResult = m_CE.LTEEventQueue;
                    // If the queue was not set up for origination results for this subscriber,
                    // waiting would never succeed, so the query fails at once.
                    if (!qResult.ResultTypeConfiged(m_ResQSubscriber,ResultEnum.Result_MSOrigination))
                    {
                        DLSLogging.Trace("Warning:Not configure Result_MSOrigination type in the queue");
                        rc = DLSResultEnum.DLS_ERROR;
                        return rc;
                    }
                    // Waits up to m_SyncTimeOut for an origination result and fills the time
                    // stamp, description and flag.
                    qResult.GetResults(m_ResQSubscriber, ResultEnum.Result_MSOrigination, m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Synced);
                }
                if (Synced == true)
                {
                    DLSMain.InstrumentAPITrace("MS Originated call occurred");
                    rc = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch
            {
                // Any failure, including a missing instrument or a failed cast, ends up as this
                // one message.
                throw new Exception("Error occurred during MSOriginatedCall query");
            }
            return rc;
        }
    }

    /// <summary>
    /// C2K API exposes the completion status of MS Originated Call from the CDMA Device Under Test. 
    /// When the call is completed - this API can be used for monitoring the completion of the call setup.
    /// This API will require you to subscribe to the result from the Transceiver Platform path
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always),
    System.ComponentModel.Browsable(true), System.Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ComVisible(true)]
    public class IsMSCallOriginationCompleted : MSOriginatedCall
    {
        public IsMSCallOriginationCompleted(DLSMain instance)
            : base(instance)
        { }
    }
    #endregion Call Processing APIs

    #endregion C2K APIs
}
