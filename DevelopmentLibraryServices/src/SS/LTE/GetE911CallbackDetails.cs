/*
 * Queries the network emulator for the latest CDMA DAN SMS details and reports success only when
 * the text holds an emergency call start or stop notification. When the instrument's shared LTE
 * event queue has not been started, Query reads straight from the eAirAccess results queue.
 * Otherwise it reads from the shared LTE event queue under the ResQSubscriber name. Query sets
 * gValid, which Error reads afterwards, so Error describes only the most recent Query. Exceptions
 * are traced and rethrown wrapped in DLSException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Queries for the E911 CDMA DAN SMS Information
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetE911CallbackDetails : BaseQueryStep
    {
        /// <summary>
        /// Outcome of the last Query: true only when a notification was matched, and false before
        /// any Query.
        /// </summary>
        private bool gValid;
        #region Instance Variables
        [NonSerialized]
        internal LTE LTERef;
        /// <summary>
        /// Subscriber name used to read from the shared LTE event queue; InitializeVars resets it
        /// to LTEDefinition.ResQSubscriber.
        /// </summary>
        private string m_ResQSubscriber;
        #endregion

        /// <summary>
        /// Error indicator of last query step
        /// </summary>
        /// <returns>true if error.</returns>
        [Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Error is the inverse of gValid, so it is true before the first Query and after
                // any Query that found no notification.
                if (gValid == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Get/set the subsciber of LTE DLS Result Queue
        /// </summary>
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get
            {
                return m_ResQSubscriber;
            }
            set
            {
                m_ResQSubscriber = value;
            }
        }

        public GetE911CallbackDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            gValid = false;
            // Restores the default subscriber, so a value set earlier through ResQSubscriber is
            // lost if the step is reinitialized.
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        public override DLSResultEnum Query()
        {
            string tDetailInfo = "";
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                                   (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                // Cleared before any instrument access, so a thrown exception or a failed match
                // leaves Error true even when the previous Query succeeded.
                gValid = false;

                // The queue flag picks the source. If the queue is stopped, the results queue is
                // read directly; if it is running, the read goes through the subscriber queue.
                if (!AAInstr.IsLTECommonQueueStarted)
                {
                    eAAObj.ResultsQ.GetCDMADANSMSDetails(ref tDetailInfo);

                    // Plain substring match that includes the trailing space. Any other text
                    // leaves lResult at DLS_ERROR, so Query returns an error value instead of
                    // throwing.
                    if (tDetailInfo.Contains("Emergency Call Starts Notification ") || tDetailInfo.Contains("Emergency Call Stops Notification "))
                    {
                        gValid = true;
                        lResult = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {
                    DevelopmentLibraryServices.Instruments.CLTEEventResultQueue tLTEEventQueue = AAInstr.LTEEventQueue;
                    DLSLogging.Trace("GetE911CallbackDetails: GetResults, m_ResQSubscriber=", m_ResQSubscriber);

                    string tOptypeInfo = "";
                    string tTimeInfo = "";
                    string tTechnologyInfo = "";
                    string tStateInfo = "";
                    string tTimeStampInfo = "";

                    // Of the five out values, only tTimeStampInfo is inspected. A false return
                    // skips the match and falls through to the failure trace.
                    bool tResultQSuccess = tLTEEventQueue.GetCDMADANSMSDetailsFromQ(m_ResQSubscriber, out tOptypeInfo, out tTimeInfo, out tTechnologyInfo, out tStateInfo, out tTimeStampInfo);
                    if (tResultQSuccess)
                    {
                        DLSLogging.Trace("GetE911CallbackDetails: tDetailInfo", tTimeStampInfo);

                        if (tTimeStampInfo.Contains("Emergency Call Starts Notification ") || tTimeStampInfo.Contains("Emergency Call Stops Notification "))
                        {
                            DLSLogging.Trace("GetE911CallbackDetails: find success");
                            gValid = true;
                            // This path returns success directly; the direct path returns it
                            // through lResult.
                            return DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                    // Reached when the queue read fails or the text does not match; the method
                    // then returns DLS_ERROR through lResult.
                    DLSLogging.Trace("GetE911CallbackDetails, Get detail of DAN SMS fail.");
                }
            }
            catch (Exception e)
            {
                DLSLogging.Trace("GetE911CallbackDetails Exception :" + e.ToString());
                throw new DLSException(e);
            }

            return lResult;
        }
    }
}
