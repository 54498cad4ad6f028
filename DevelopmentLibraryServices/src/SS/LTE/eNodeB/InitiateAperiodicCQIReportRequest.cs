/*
 * Asks the selected eNodeB on the network emulator to send an aperiodic CQI request, passing the
 * value stored through SFN or sfn. Both accessors read and write one field, and Invoke passes it
 * to the instrument with no range check.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml; // for xml parsing
using NationalInstruments.TestStand.Interop.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Steps to Initiate eNodeB Aperiodic CQI Report Req on LTE
    /// </summary>
    
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateAperiodicCQIReportRequest : BaseActionStep
    {
        /// <summary>
        /// Shared backing field for SFN and sfn. Whichever setter ran last decides what Invoke
        /// sends.
        /// </summary>
        int m_nSFN;

        /// <summary>
        /// Not serialized. It provides both the DLS instance used to find the instrument and the
        /// eNodeBIndex that Invoke addresses.
        /// </summary>
        [NonSerialized]
        eNodeB eNodeBRef = null;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">dls instance</param>
        public InitiateAperiodicCQIReportRequest(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_nSFN = 0;
        }

        /// <summary>
        /// Hidden from the property browser and traced under its own label, but it reads and writes
        /// the same m_nSFN as sfn.
        /// </summary>
        [Description("Shadow accessor."), Browsable(false)]
        public int SFN
        {
            get
            {
                return m_nSFN;
            }
            set
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "InitiateAperiodicCQIReportRequest input SFN = " + value);
                m_nSFN = value;
            }
        }

        [Description("Get/Set the sfn. Valid Range: 0 - 9 and CS8 IT doesn't support value 0 and 5")]
        public int sfn
        {
            get
            {
                return m_nSFN;
            }
            set
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "InitiateAperiodicCQIReportRequest input sfn = " + value);
                m_nSFN = value;
            }
        }

        /// <summary>
        /// Invoke the step to send CQI Aperiodic Report request to SUT
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Invoke()
        {
            // Starts as success. Any failure throws a DLSException, so Invoke returns only
            // DLS_SUCCESS.
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC,"InitiateAperiodicCQIReportRequest Invoke()sfn=" + m_nSFN);

                // eNodeBIndex selects which emulated eNodeB sends the request.
                eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SendAperiodicCQIrequest(m_nSFN);
            }
            catch (Exception ex)
            {
                // ex.ToString carries the exception type and stack trace into the message, not
                // just ex.Message.
                throw new DLSException("Error occurred during InitiateAperiodicCQIReportRequest.Invoke: " + ex.ToString());
            }
            return result;
        }
    }
}
