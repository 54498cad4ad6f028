/*
 * Polls an LTE air-access instrument's result queue for one result type and turns the outcome into
 * a pass or error for a test step. Query fetches the instrument from the test case's selected
 * platform. It then calls the find method chosen by QueryType once a second until that method
 * reports a match or TimeOut seconds have passed. The matching position is kept in queryPosition,
 * so later relative searches continue from it. On a match the timestamp, description and pass flag
 * are read from the queue at that position, and QueryExistsType decides whether finding or missing
 * the result counts as success.
 */
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DLTestCase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryLTEResultQueue : CQuery
    {
        CeAirAccess.eAAResultEnum resultType;
        QueryTypeEnum queryType;
        /// <summary>
        /// Written by every find call, as an out argument for first and last and a ref argument for
        /// next and previous, and read by GetTestResultFromQ; it survives between Query calls, so
        /// the next relative search steps from the last match.
        /// </summary>
        uint queryPosition;
        /// <summary>
        /// Seconds, checked against the time elapsed since Query began after each one-second
        /// attempt; with 3, the find is tried at about 1, 2 and 3 seconds before giving up.
        /// </summary>
        int timeOut;
        /// <summary>
        /// Backing field of eAirAccess; the next and previous cases read ResultQCleared through it,
        /// and it holds the same object Query has just fetched.
        /// </summary>
        CeAirAccess eAA;
        QueryExistsTypeEnum queryExistsType;
        /// <summary>
        /// True only from a QueryExistsType assignment until the end of the next Query.
        /// </summary>
        Boolean queryExistsTypeDirtyBit;
        [Description("Get the Description of the message")]
        [Category("Misc")]
        string resultdescription;
        bool error;
        /// <summary>
        /// Query assigns this field directly, so ending a query does not run the Done setter.
        /// </summary>
        bool done;
        /// <summary>
        /// Last non-empty timestamp text from the instrument; TimeStampAsString returns it and
        /// TimeStamp parses it.
        /// </summary>
        string timeStampString;

        /// <summary>
        /// Exists makes a found result pass and a missing one fail; NotExists reverses both.
        /// </summary>
        public enum QueryExistsTypeEnum
        {
            Exists,
            NotExists,
        }

        //Define the test value type
        public enum QueryTypeEnum
        {
            /// <summary>
            /// First and last overwrite queryPosition with a fresh match; next and previous search
            /// from the position already held.
            /// </summary>
            FindFirstResult,
            FindLastResult,
            FindNextResult,
            FindPreviousResult
        }

        [Category("Options")]
        public CeAirAccess.eAAResultEnum ResultType
        {
            get { return resultType; }
            set { resultType = value; }
        }

        [Category("Options")]
        public QueryTypeEnum QueryType
        {
            get { return queryType; }
            set { queryType = value; }
        }

        [Category("Options")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            // After a successful Query this is the matched index; setting it chooses where the
            // next FindNextResult or FindPreviousResult search starts.
            get { return queryPosition; }
            set { queryPosition = value; }
        }

        [Description("Specify the TimeOut for Querying Result Queue\r\nUnit: Second")]
        [Category("Options")]
        public int TimeOut
        {
            get { return timeOut; }
            set { timeOut = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        CeAirAccess eAirAccess
        {
            get { return eAA; }
            set { eAA = value; }
        }

        [Category("Options")]
        public QueryExistsTypeEnum QueryExistsType
        {
            // Setting the value marks it so Query resets it to Exists after one run; a NotExists
            // choice applies to one query only.
            get { return queryExistsType; }
            set
            {
                queryExistsType = value;
                queryExistsTypeDirtyBit = true;
            }
        }

        [XmlIgnore]
        public string ResultDescription
        {
            // Empty until a found result carries a non-empty description, and emptied again when a
            // NotExists query finds its result.
            get { return resultdescription; }
        }

        [Category("Misc")]
        [Description("Get the pass/fail status of the message")]
        public bool Passed
        {
            // Updated only when Query finds a result, so after a timeout it still holds the
            // earlier value.
            get { return m_Passed; }
        }

        private void OnTestCaseTerminating()
        {
            // Drops the instrument reference; Query looks it up again on every run.
            eAirAccess = null;
        }

        #region Abstract member variables not implemented
        public override bool Error
        {
            // Set by Query: true after a missing platform, a missing instrument or an outcome that
            // QueryExistsType counts as failure.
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
                // Any write to Done, including Query's own path through the field, is not this;
                // the setter drops the instrument reference.
                OnTestCaseTerminating();
            }
        }

        public override DLSResultEnum Query()
        {
            // Without the platform object there is nothing to poll, so the step ends at once as
            // done with an error.
            if (TCRef.DLSRef == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "DLSMain Object is NULL");
                done = true;
                return DLSResultEnum.Dls_Error;

            }

            // The instrument is fetched again on every query because Done clears it.
            eAirAccess = ((CeAirAccess)TCRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.CEAIRACCESS]);

            if (eAirAccess == null)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Getting eAirAccess Object Failed");
                done = true;
                return DLSResultEnum.Dls_Error;
            }

            // Taken once before the loop, so TimeOut bounds all attempts together, not each
            // attempt.
            DateTime refTime;
            DLSResultEnum result = DLSResultEnum.Dls_OK;
            bool resultExists = false;

            refTime = System.DateTime.Now;

            switch (QueryType)
            {
                case QueryTypeEnum.FindFirstResult:
                    // Polls once a second until a match or TimeOut seconds pass; the first check
                    // comes after a one-second sleep, so TimeOut 0 still makes one attempt.
                    while (true)
                    {
                        // Pumps the Windows Forms message queue so the UI stays responsive while
                        // this loop blocks its thread.
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        // On success queryPosition holds the index of the first queued result of
                        // ResultType.
                        if (eAirAccess.FindFirstResultFromQ(ResultType, out queryPosition) == true)
                        {
                            resultExists = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "LTE Result " + ResultType.ToString() + " Found");
                            break;
                        }
                        if ((System.DateTime.Now - refTime).TotalSeconds >= TimeOut)
                        {
                            break;
                        }
                    }
                    break;
                case QueryTypeEnum.FindLastResult:
                    while (true)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        // On success queryPosition holds the index of the last queued result of
                        // ResultType.
                        if (eAirAccess.FindLastResultFromQ(ResultType, out queryPosition) == true)
                        {
                            resultExists = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "LTE Result " + ResultType.ToString() + " Found");
                            break;
                        }
                        if ((System.DateTime.Now - refTime).TotalSeconds >= TimeOut)
                        {
                            break;
                        }
                    }
                    break;
                case QueryTypeEnum.FindNextResult:
                    // A cleared result queue restarts relative searches from position 0; the flag
                    // is reset so this happens once per clear.
                    if (eAA.ResultQCleared)
                    {
                        queryPosition = 0;
                        eAA.ResultQCleared = false;
                    }
                    while (true)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        // Searches forward from the current queryPosition and, on success, moves
                        // it to the match.
                        if (eAirAccess.FindNextResultFromQ(ResultType, ref queryPosition) == true)
                        {
                            resultExists = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "LTE Result " + ResultType.ToString() + " Found");
                            break;
                        }
                        if ((System.DateTime.Now - refTime).TotalSeconds >= TimeOut)
                        {
                            break;
                        }
                    }
                    break;
                case QueryTypeEnum.FindPreviousResult:
                    if (eAA.ResultQCleared)
                    {
                        queryPosition = 0;
                        eAA.ResultQCleared = false;
                    }
                    while (true)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        // Searches backward from the current queryPosition and, on success, moves
                        // it to the match.
                        if (eAirAccess.FindPreviousResultFromQ(ResultType, ref queryPosition) == true)
                        {
                            resultExists = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "LTE Result " + ResultType.ToString() + " Found");
                            break;
                        }
                        if ((System.DateTime.Now - refTime).TotalSeconds >= TimeOut)
                        {
                            break;
                        }
                    }
                    break;
                // Any other value behaves as FindNextResult but skips the cleared-queue reset.
                default:
                    while (true)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        if (eAirAccess.FindNextResultFromQ(ResultType, ref queryPosition) == true)
                        {
                            resultExists = true;
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "LTE Result " + ResultType.ToString() + " Found");
                            break;
                        }
                        if ((System.DateTime.Now - refTime).TotalSeconds >= TimeOut)
                        {
                            break;
                        }
                    }
                    break;
            }

            // False here means the time ran out with no match.
            if (resultExists)
            {
                String timeStamp = null;
                String desc = null;
                Boolean pass = false;
                // m_Passed is filled by the instrument; timestamp and description keep their
                // previous values when it returns them empty.
                eAirAccess.GetTestResultFromQ(ResultType, queryPosition, out timeStamp, out desc, out m_Passed);
                if (!String.IsNullOrEmpty(timeStamp))
                {
                    timeStampString = timeStamp;
                }
                if (!String.IsNullOrEmpty(desc))
                {
                    resultdescription = desc;
                }

                // The step is marked done whichever way QueryExistsType judges the found result.
                done = true;
                // With NotExists the outcome inverts: a found result is an error and a missing one
                // passes.
                if (QueryExistsType == QueryExistsTypeEnum.Exists)
                {
                    error = false;
                    result = DLSResultEnum.Dls_OK;
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "LTE Result " + ResultType.ToString() + " is Found");
                    error = true;
                    resultdescription = "";
                    result = DLSResultEnum.Dls_Error;
                }
            }
            else
            {
                // Timed out: with Exists this fails the step, and with NotExists the absence is
                // the expected outcome.
                done = true;
                if (QueryExistsType == QueryExistsTypeEnum.Exists)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "LTE Result " + ResultType.ToString() + " is not Found");
                    error = true;
                    result = DLSResultEnum.Dls_Error;
                }
                else
                {
                    error = false;
                    result = DLSResultEnum.Dls_OK;
                }
            }

            // Restores the Exists default after a query run that followed a setter call.
            if (queryExistsTypeDirtyBit)
            {
                queryExistsTypeDirtyBit = false;
                queryExistsType = QueryExistsTypeEnum.Exists;
            }
            // Dls_OK and Dls_Error match error being false and true on every path past the null
            // checks.
            return result;
        }

        [XmlIgnore]
        public override DateTime TimeStamp
        {
            get
            {
                // Parses the stored string, so it throws if the instrument returned a timestamp
                // DateTime cannot parse.
                return DateTime.Parse(TimeStampAsString);
            }
        }

        public override string TimeStampAsString
        {
            get
            {
                return timeStampString;
            }
        }
        #endregion Abstract member variables not implemented

        /// <summary>
        /// Defaults to a forward search for Shh2 from position 0, expecting the result to exist,
        /// with one attempt because TimeOut is 0.
        /// </summary>
        public QueryLTEResultQueue()
        {
            //Initial the Private member variables
            resultType = CeAirAccess.eAAResultEnum.Shh2;
            queryType = QueryTypeEnum.FindNextResult;
            queryPosition = 0;
            timeOut = 0;
            eAA = null;
            queryExistsType = QueryExistsTypeEnum.Exists;
            queryExistsTypeDirtyBit = false;
            resultdescription = "";

            error = false;
            done = false;
            // Until a result is found the timestamp is DateTime.MinValue in this format.
            timeStampString = DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss.ffff");

        }
    }
}
