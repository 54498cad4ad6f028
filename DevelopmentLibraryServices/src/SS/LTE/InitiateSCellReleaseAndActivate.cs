/*
 * Two action steps that tell the network emulator's LTE interface to release or to activate
 * secondary cells. Each builds a fixed SCell count and index list in InitializeVars and exposes
 * both read-only. In Invoke, each fetches the emulator API object from the selected platform and
 * passes both values in one call. Any failure, including a missing or mistyped instrument entry,
 * is rethrown as a DLSException carrying the original exception text.
 */
using System;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
#pragma warning disable 0618     // Disable "CS0618 - obsolete API" warning
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
#pragma warning restore 0618     // Restore "CS0618 - obsolete API" warning
    public class InitiateSCellRelease : BaseActionStep
    {
        int m_SCellNum;
        /// <summary>
        /// Field initializers run before the constructor body, so InitializeVars already sees 1
        /// here and builds a one-element index array.
        /// </summary>
        protected int MAX_SUPPORTED_SCELL_NUMBER = 1;
        [NonSerialized]
        private LTE LTERef = null;
        int[] m_SCellIdx = null;

        public InitiateSCellRelease(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_SCellNum = 1;
            m_SCellIdx = new int[MAX_SUPPORTED_SCELL_NUMBER];
            for(int i=0; i<MAX_SUPPORTED_SCELL_NUMBER; i++)
            {
                // Indices start at 1, so with one supported SCell the array is {1}.
                m_SCellIdx[i] = i + 1;
            }
        }

        public int SCellNum
        {
            get    {    return m_SCellNum;    }
        }

        /// <summary>
        /// Returns the live array, so a caller that changes its elements changes the indices that
        /// Invoke sends.
        /// </summary>
        public int[] SCellIdx
        {
            get { return m_SCellIdx; }
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            try
            {
                // The cast expects the instrument under this key to be a CeAirAccess; if it is
                // not, the cast throws and the catch below wraps the exception.
                eAirAccess.API.eAirAccessAPI m_eAAObj = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;            // Platform specific 

                DLSLogging.Trace("Release SCell::SCellNum:" + SCellNum + "::SCellIdx:", SCellIdx);
                m_eAAObj.LTE.ReleaseSCell(m_SCellNum, m_SCellIdx);

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during InitiateSCellRelease: " + ex.ToString());
            }

            return retVal;
        }
    }

    [Serializable]
#pragma warning disable 0618     // Disable "CS0618 - obsolete API" warning
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
#pragma warning restore 0618     // Restore "CS0618 - obsolete API" warning
    public class InitiateSCellActivate : BaseActionStep
    {
        int m_SCellNum;
        protected int MAX_SUPPORTED_SCELL_NUMBER = 1;
        [NonSerialized]
        private LTE LTERef = null;
        int[] m_SCellIdx = null;

        public InitiateSCellActivate(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_SCellNum = 1;
            // As in the release step, this produces the single index 1.
            m_SCellIdx = new int[MAX_SUPPORTED_SCELL_NUMBER];
            for (int i = 0; i < MAX_SUPPORTED_SCELL_NUMBER; i++)
            {
                m_SCellIdx[i] = i + 1;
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

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI m_eAAObj = ((CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;            // Platform specific 

                DLSLogging.Trace("Activate SCell::SCellNum:" + SCellNum + "::SCellIdx:", SCellIdx);
                // Sends the same count and index array that the release step uses by default, so a
                // release followed by an activate targets the same SCell.
                m_eAAObj.LTE.ActivateSCell(m_SCellNum, m_SCellIdx);

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during InitiateSCellActivate: " + ex.ToString());
            }

            return retVal;
        }

    }

}
