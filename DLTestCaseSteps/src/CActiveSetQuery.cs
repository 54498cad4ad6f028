/*
 * Checks that the UMTS WCDMA active set reported by the test platform matches an expected value.
 * Query polls the active set through GetActiveSetUMTS once per second until it is nonzero or the
 * attempts in m_TimeOut are used up, and keeps the result in currentActiveSet. Error then compares
 * that result with SetCurrentActiveSet. The polling routine also posts a pass or fail message,
 * adds a chart annotation and marks the step done.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using DLTestCase;
using DevelopmentLibraryServices.Instruments;
using System.Windows.Forms;

namespace DLTestCaseSteps
{
    [Serializable]
    public class CActiveSetQuery: CQuery
    {
        /// <summary>
        /// Also exposed as SyncTimeOut; with 600 the poll can take about ten minutes when the
        /// active set stays at zero.
        /// </summary>
        int m_TimeOut = 600;// number of one second query attempts
        int m_ActiveSet = 0;

        

        [DefaultValue(0)]
        [System.ComponentModel.Description("Set the value to the UMTS Active set to be expected.")]
        public int SetCurrentActiveSet
        {
            get 
            {
                return m_ActiveSet; 
            }
            set
            {
                m_ActiveSet = value;
            }
        }


        /// <summary>
        /// Not persisted with the step; it stays null until Query has run, and Error counts null as
        /// a mismatch.
        /// </summary>
        [NonSerialized()]
        int? currentActiveSet = null;

        protected CActiveSetQuery() { }

        public CActiveSetQuery(object parent) : base(parent) 
        {  }


        #region Abstract member variables not implemented
        public override DLSResultEnum Query()
        {
            base.Query();

            currentActiveSet = null;
            currentActiveSet = GetActiveSetUMTS(m_TimeOut);

            return DLSResultEnum.Dls_OK;
        }

        [Browsable(true)]
        public override bool Error
        {
            // False only when the polled value equals the expected one: expected 2 and polled 2
            // gives false, while expected 1 and polled 3 gives true.
            get { return (currentActiveSet != m_ActiveSet || currentActiveSet == null); }
        }

        [Browsable(true)]
        public override bool Done
        {
            get
            {
                return base.Done;
            }
            set
            {
                base.Done = value;
            }
        }
        #endregion Abstract member variables not implemented

        #region blockSync options
        [Browsable(true)]
        public override int SyncTimeOut
        {
            get { return m_TimeOut; }
            set { m_TimeOut = value; }
        }
       
        #endregion blockSync options

        //try to get ue camped on network, do it at best effort level for up to timeoutInSeconds
        internal int GetActiveSetUMTS(int timeoutInSeconds = 5)
        {
            int k = 0;
            DLSRef.SS.UMTS.WCDMA.ActiveSet.Query();
            int activeSet = DLSRef.SS.UMTS.WCDMA.ActiveSet.CurrentActiveSet;

            // One query runs before the loop, so there are up to timeoutInSeconds + 1 queries and
            // timeoutInSeconds one-second sleeps; with 5, a value that turns nonzero on the third
            // query costs two sleeps.
            for (; activeSet == 0 && k < timeoutInSeconds; k++)
            {
                BaseTestCase.CustomSleep(1.0d);
                DLSRef.SS.UMTS.WCDMA.ActiveSet.Query();
                activeSet = DLSRef.SS.UMTS.WCDMA.ActiveSet.CurrentActiveSet;
            }

            if (activeSet != 0)
            {
                if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UMTS Active Set Query: Pass (Active Set has at least one active cell.)");
                if (TCRef != null) TCRef.AddXAxisAnnotation("UE camped on UMTS", "enumLabelPosition_Middle",
                   "enumColor_Green", "Events");
            }
            else
            {
                if (TCRef != null) TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "UMTS Active Set Query: Fail (Active Set does not have any active cell.)");
                if (TCRef != null) TCRef.AddXAxisAnnotation("UE not camped on UMTS", "enumLabelPosition_Middle",
                   "enumColor_Red", "Events");
            }

            // Set on both outcomes, so the step completes even after a timeout.
            m_IsDone = true;

            return activeSet;
        }
    }
}
