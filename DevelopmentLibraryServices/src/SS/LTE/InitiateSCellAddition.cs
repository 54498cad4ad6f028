/*
 * Adds secondary cells on the network emulator through its LTE interface. The state is a cell
 * count and an array of cell indices. InitializeVars sets both, and they are exposed read-only.
 * Invoke traces them and passes them to AddSCell. With MAX_SUPPORTED_SCELL_NUMBER at 1, the
 * defaults are a count of 1 and an index array of {1}. Failures are wrapped in a DLSException that
 * carries the full exception text.
 */
namespace DevelopmentLibraryServices.SS.LTE
{
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.Platforms;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateSCellAddition : BaseActionStep
    {
        private int m_SCellNum;
        /// <summary>
        /// This value is not constant. InitializeVars reads it to size the index array, so it must
        /// hold the wanted size before InitializeVars runs.
        /// </summary>
        protected int MAX_SUPPORTED_SCELL_NUMBER = 1;
        [NonSerialized]
        private LTE LTERef = null;
        private int[] m_SCellIdx = null;

        public InitiateSCellAddition(LTE instance)
        {
            this.LTERef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            this.m_SCellNum = 1;
            // Indices start at 1, not 0. With a size of 3, the loop would give {1, 2, 3}.
            this.m_SCellIdx = new int[this.MAX_SUPPORTED_SCELL_NUMBER];
            for (int i = 0; i < this.MAX_SUPPORTED_SCELL_NUMBER; i++)
            {
                this.m_SCellIdx[i] = i + 1;
            }
        }

        public int SCellNum
        {
            get
            {
                return this.m_SCellNum;
            }
        }

        public int[] SCellIdx
        {
            get
            {
                // Returns the live array, so a caller that changes its elements changes what
                // Invoke sends.
                return this.m_SCellIdx;
            }
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess ceAirAccess = (CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI m_eAAObj = ceAirAccess.m_eAAObj;
                DLSLogging.Trace("Add SCell::SCellNum:" + this.SCellNum + "::SCellIdx:", this.SCellIdx);
                // The count and the array are passed as they stand, and the instrument receives
                // them separately.
                m_eAAObj.LTE.AddSCell(this.m_SCellNum, this.m_SCellIdx);
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                // ToString includes the inner exception's type and stack trace in the message.
                throw new DLSException("Error occurred during InitiateSCellAddition: " + exception.ToString());
            }
            return result;
        }
    }
}
