namespace DevelopmentLibraryServices.SS.Location
{
    /// <summary>
    /// DLS Command Types to control the SLP
    /// </summary>
    public enum DLSCommandEnum
    {
        /// <summary>
        /// ScenarioInfoIndication 
        /// </summary>
        SCENARIO_INFO_INDICATION = 1,
        /// <summary>
        /// StartScenario 
        /// </summary>
        START_SCENARIO,
        /// <summary>
        /// StopScenario 
        /// </summary>
        STOP_SCENARIO,
        /// <summary>
        /// NetworkInfoIndication 
        /// </summary>
        NETWORK_INFO_INDICATION,
        /// <summary>
        /// ClosePort 
        /// </summary>
        CLOSE_PORT
    }
}
