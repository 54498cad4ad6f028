/*
 * Reads the current RRC state of one eNodeB from the network emulator. Query clears gValid, casts
 * eNodeB[eNodeBIndex].RRCState to RRCStateUpdated.RRCStateEnum and stores it, then sets gValid.
 * RRCState and Error both report the last Query. Before any Query, RRCState is Idle and Error is
 * true.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.Remoting.Messaging;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Gets the Current RRC State
    /// </summary>

    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class GetRRCState : BaseQueryStep
    {
        private bool gValid;
        /// <summary>
        /// Defaults to RRCState_Idle, and that value is returned until a Query succeeds.
        /// </summary>
        internal RRCStateUpdated.RRCStateEnum m_RRCState;

        /// <summary>
        /// Returns the current RRC State upon executing the Query
        /// </summary>
        [Description("Returns the current RRC State upon executing the Query")]
        public RRCStateUpdated.RRCStateEnum RRCState
        {
            get
            {
                return m_RRCState;
            }
        }

        /// <summary>
        /// Returns false if Query returned successfully
        /// </summary>
        [Description("Returns false if Query returned successfully")]
        public override bool Error
        {
            get
            {
                return !gValid;
            }
        }

        /// <summary>
        /// Reference to the instance of eNodeB class
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        public GetRRCState(eNodeB instance)
        {
            this.eNodeBRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_RRCState = RRCStateUpdated.RRCStateEnum.RRCState_Idle;
        }

        /// <summary>
        /// Get the current State of RRC
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            // Reset first so that a throwing Query leaves Error true.
            gValid = false;
            try
            {
                CeAirAccess AAInstr = (CeAirAccess)(eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;           
                DLSLogging.Trace("Get::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].RRCState");
                // The index comes from the owning eNodeB, so each instance reads only its own
                // cell.
                m_RRCState = (RRCStateUpdated.RRCStateEnum)eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].RRCState;
                DLSLogging.Trace("RRC State  =  " , m_RRCState);
                gValid = true;
                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Only the message text is kept; the original exception is not passed on as an
                // inner exception.
                throw new DLSException("Exception during GetRRCState query" + e.Message);
            }
            return lResult;
        }//Query
    }//GetRRCStateCommand
}
