/*
 * Clears logged results, logged messages, or both on the network emulator instrument, as chosen by
 * Options. The constructor sets Options to ALL, and Invoke acts at once rather than tracking
 * changes for a later commit.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateClearSSInformation : BaseActionStep
    {
        /// <summary>
        /// Excluded from serialization; Invoke reads the instrument only through this reference.
        /// </summary>
        [NonSerialized]
        private LTE LTERef;

        #region Public API properties
        private ClearOptionsEnum m_Options;
        public ClearOptionsEnum Options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }
        #endregion

        #region Override for BaseActionStep
        protected override void InitializeVars()
        {
            m_Options = ClearOptionsEnum.ALL;
        }

        #endregion

        #region Constructor

        public InitiateClearSSInformation(LTE instance)
        {
            this.LTERef = instance;
            InitializeVars();
        }
        #endregion

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum functionReturnStatus = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess instrument = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // An Options value outside the three named members matches no case, clears nothing
                // and still returns DLS_SUCCESS.
                switch (m_Options)
                {
                    case ClearOptionsEnum.SS_RESULT_LOGS:
                        {
                            instrument.ClearResultsQ();
                            break;
                        }
                    case ClearOptionsEnum.SS_MESSAGE_LOGS:
                        {
                            instrument.ClearMessageQ();
                            break;
                        }
                    // Results are cleared before messages; if the first call throws, the message
                    // queue is left as it was.
                    case ClearOptionsEnum.ALL:
                        {
                            instrument.ClearResultsQ();
                            instrument.ClearMessageQ();
                            break;
                        }
                }
                functionReturnStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is kept; its type and stack trace
                // are not attached to the new Exception.
                throw new Exception("Error occurred during InitiateClearSSInformation.Invoke : " + ex.Message);
            }
            return functionReturnStatus;
        }

        public enum ClearOptionsEnum
        {
            ALL = 0,
            SS_RESULT_LOGS,
            SS_MESSAGE_LOGS
        }
    }
}
