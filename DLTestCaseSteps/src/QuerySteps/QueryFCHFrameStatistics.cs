/*
 * Query step that judges the expected call state from FCH frame statistics of the CeAirAccess
 * instrument. Query fetches that instrument from the selected platform, then polls its result
 * queue once a second for up to timeOut seconds. The first FCH frame statistics result triggers a
 * detail query whose RX counts are logged and tested against CallState, and that single test
 * decides Found or NotFound. Error records the outcome, and any assignment to Done drops the
 * cached instrument reference.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments; //This is required for Instruments objects
using DLTestCase;
using System.Threading;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using DevelopmentLibraryServices.SS.C2K;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryFCHFrameStatistics : CQuery
    {
        [Description("Specify the Expected Call State")]
        [Category("Expected Results")]
        public CallStateEnum CallState
        {
            get
            {
                return callState;
            }
            set
            {
                callState = value;
            }

        }

        [XmlIgnore]
        [Browsable(false)]
        private CeAirAccess eAirAccess
        {
            get
            {
                return eAA;
            }
            set
            {
                eAA = value;
            }
        }

        /// <summary>
        /// Clears the cached instrument; Query fetches it again on every run anyway.
        /// </summary>
        void OnTestCaseTerminating()
        {

            eAirAccess = null;
        }

        #region Query Step Base class members
        [Browsable(false)]
        [XmlIgnore]
        public override bool Error
        {
            get { return error; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public override bool Done
        {
            get
            {
                return done;
            }
            set
            {
                done = value;
                // Runs for any assigned value, true or false.
                OnTestCaseTerminating();

            }
        }
        #endregion

        /// <summary>
        /// Polling window in seconds; with the one-second sleep at the start of each pass, about
        /// six queue checks happen before giving up.
        /// </summary>
        int timeOut = 6;
        CallStateEnum callState = CallStateEnum.Active;
        CeAirAccess eAA = null;
        bool error = false;
        /// <summary>
        /// Starts true and changes only when a caller assigns through the Done setter.
        /// </summary>
        bool done = true;

        #region Query Execution Start From Here
        /// <summary>
        /// Query Execution Start From Here
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            if (TCRef.DLSRef == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "DLSMain Object is NULL");
                // A missing platform reference sets error and reports NotFound without polling.
                return DLSResultEnum.NotFound;
            }

            // Create DLS platform instances we are using
            eAirAccess = (CeAirAccess)TCRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.CeAirAccess];

            if (eAirAccess == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Getting eAirAccess Object Failed");
                return DLSResultEnum.NotFound;
            }

            DateTime startDateTime = DateTime.Now;
            // Each pass sleeps before checking, so even a result already queued is seen only after
            // one second.
            while ((DateTime.Now - startDateTime).TotalSeconds < timeOut)
            {
                Thread.Sleep(1000);
                // Only the first matching result is evaluated; the method returns from inside this
                // branch whether or not the state matches.
                if (eAirAccess.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_FCHFrameStatistics))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Result " + CeAirAccess.eAAResultEnum.eAAResult_FCHFrameStatistics + " Found");
                    TCRef.DLSRef.SS.C2K.GetFCHFrameStatisticsDetail.Query();
                    int[] rxCounts = TCRef.DLSRef.SS.C2K.GetFCHFrameStatisticsDetail.RXCounts;
                    int pos = 0;
                    bool pass = false;
                    foreach (int value in rxCounts)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RX Count[" + pos + "]:" + value);
                        pos++;
                    }

                    // Worked example: counts {5, 0, 0, 0} pass Inactive only, while {0, 3, 0, 0}
                    // pass Active only.
                    switch (CallState)
                    {
                        case CallStateEnum.Active:
                            // Only indexes 1 to 3 matter here; index 0 is ignored.
                            if (rxCounts[1] > 0 || rxCounts[2] > 0 || rxCounts[3] > 0)
                            {
                                pass = true;
                            }
                            break;
                        // Only indexes 0 and 1 are checked, so {0, 0, 4, 0} passes both
                        // Disconnected and Active; which one counts depends solely on CallState.
                        case CallStateEnum.Disconnected:
                            // Assume FER is 1.0 for Full and Half FCH
                            if (rxCounts[0] == 0 && rxCounts[1] == 0)
                            {
                                pass = true;
                            }
                            break;
                        // This case and Active can read up to index 3, so a shorter RXCounts array
                        // can throw IndexOutOfRangeException.
                        case CallStateEnum.Inactive:
                            // Assume FER is not 1.0 for Full FCH
                            if (rxCounts[0] > 0 && rxCounts[1] == 0 && rxCounts[2] == 0 && rxCounts[3] == 0)
                            {
                                pass = true;
                            }
                            break;
                    }

                    if (pass)
                    {
                        error = false;
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "1X CALL State is " + CallState.ToString());
                        return DLSResultEnum.Found;
                    }
                    else
                    {
                        error = true;
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "1X CALL State is not " + CallState.ToString());
                        return DLSResultEnum.NotFound;
                    }
                }
            }

            // Reached only when the window ends without any FCH frame statistics result.
            error = true;
            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Result eAAResult_FCHFrameStatistics is not Found, FCH Frame Statistics Query Failed");
            return DLSResultEnum.NotFound;
        }
        #endregion

        /// <summary>
        /// Any value outside these three matches no case, leaving pass false, so the query reports
        /// NotFound.
        /// </summary>
        public enum CallStateEnum { Disconnected, Active, Inactive }
    }
}
