/*
 * Sends a request to the network emulator's LTE interface to deactivate secondary cells. The
 * constructor keeps the LTE instance and fills the defaults: a count of 1 and an index array of
 * {1}. Invoke finds the emulator through that instance's selected platform, traces the values and
 * passes both to DeactivateSCell.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Deactives the SCell values to be deactivated.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateSCellDeactivate : BaseActionStep
    {
        private int m_SCellNum;
        protected int MAX_SUPPORTED_SCELL_NUMBER = 1;

        [NonSerialized()]
        private LTE LTERef = null;
        private int[] m_SCellIdx = null;

        /// <summary>
        /// Initializer
        /// </summary>
        public InitiateSCellDeactivate(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes variables and default values.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SCellNum = 1;
            // The array has one slot per supported secondary cell and holds one-based indices:
            // with MAX_SUPPORTED_SCELL_NUMBER = 1 it becomes {1}.
            m_SCellIdx = new int[MAX_SUPPORTED_SCELL_NUMBER];
            for (int count = 0; count < MAX_SUPPORTED_SCELL_NUMBER; count++)
            {
                m_SCellIdx[count] = count + 1;
            }
        }

        public int SCellNum
        {
            get { return m_SCellNum; }
        }

        public int[] SCellIdx
        {
            get { return m_SCellIdx; }
        }

        /// <summary>
        /// Invokes the step.
        /// </summary>
        /// <returns>Success or failure</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                // The cast throws if the instrument entry is another type; the catch below turns
                // that into a DLSException.
                eAirAccess.API.eAirAccessAPI EAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)
                    LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                DLSLogging.Trace("Activate SCell::SCellNum:" + this.SCellNum + "::SCellIdx:", SCellIdx);
                EAA.LTE.DeactivateSCell(m_SCellNum, m_SCellIdx);
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure comes back as a DLSException with the original exception's text, not
                // as a DLS_ERROR result.
                throw new DLSException("Error occurred during InitiateSCellDeactivate: " + e.ToString());
            }
            // Only reached after DeactivateSCell returns, so the value here is DLS_SUCCESS.
            return DLSResult;
        }
    }
}
