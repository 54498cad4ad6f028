using System;
using System.Linq;
using DevelopmentLibraryServices.Instruments;
using Miroria.Drivers.GPSSimulator;


namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>   
    ///  This class gets the GNSS6700 simulator simulation status.    
    /// </summary>  

    /// <remarks> 
    ///   This instrument could be used only when it's selected from DLS.
    /// </remarks> 

    /// <example> 
    /// The DLS command to do:
    /// <para />
    /// DLSRef.SelectedPlaform.Location.GNSS.GetIsScenarioRunning <para />
    /// Example: 
    /// <para />
    /// DLSRef.SelectedPlaform.Location.GNSS.GetIsScenarioRunning.Query() <para />                     
    /// </example> 
    public class GetIsScenarioRunning : BaseQueryStep
    {
        #region Nonserialized Members
        [NonSerialized]
        internal DLSMain DLSRef;
        #endregion
        #region Private Members
        private bool m_result;
        #endregion
        #region Public Properties
        /// <summary>
        ///  If the GNSS6700 simulator is during the state of scenario is active.
        /// </summary>
        public bool Result
        {
            get { return m_result; }
        }

        /// <summary>
        /// Error is the opposite of Synced, which is set only after a query finishes, so Error stays
        /// true until one Query completes without throwing.
        /// </summary>
        public override bool Error
        {
            get
            {
                if (Synced == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Constructor for GetIsScenarioRunning.
        /// </summary>
        /// <remarks>
        /// To be instantiated only from DLS,This class gets the GNSS6700 simulator simulation status.
        /// </remarks> 
        public GetIsScenarioRunning(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_result = false;
            // Resetting Synced makes Error report true until the next completed query.
            Synced = false;
        }

        /// <summary>
        /// Query if the GNSS6700 simulator is during the state of scenario is active.
        /// </summary>
        /// <remarks>
        /// Query if the GNSS6700 simulator is during the state of scenario is active.
        /// </remarks>
        /// <returns> DLSResultEnum.DLS_SUCCESS or DLSResultEnum.DLS_ERROR </returns>
        /// <exception cref="DevelopmentLibraryServices.DLSException"> exception e </exception>
        public override DLSResultEnum Query()
        {
            GPSSimulator m_Instr = null;

            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // INIT is only the starting value before GetStatus fills it in by ref.
                SIMGENDRVLib.SimStatusType SimStatus = SIMGENDRVLib.SimStatusType.INIT;

                // Cast to GPSSimulator; a different handle type throws and ends up as
                // DLSException.
                m_Instr = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);

                m_Instr.GetStatus(ref SimStatus);

                // Only SCEN_START counts as running; every other status, INIT included, gives
                // false.
                if (SimStatus == SIMGENDRVLib.SimStatusType.SCEN_START)
                {
                    m_result = true;
                }
                else
                {
                    m_result = false;
                }

                DLSLogging.Trace("GNSS.GetIsScenarioRunning", m_result);

                // Set after the result and trace, so Error turns false only when the whole query
                // succeeded.
                Synced = true;
                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The message is joined straight onto the text with no separator, and the inner
                // exception is not kept.
                throw new DLSException("Error occurred during Location.GNSS.GetIsScenarioRunning Query" + e.Message);
            }
            return dlsResult;
        }

    }
}
