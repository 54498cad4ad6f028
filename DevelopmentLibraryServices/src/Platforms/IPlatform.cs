using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// Interface definition for the Platform
    /// </summary>
    public interface IPlatform
    {
        /// <summary>
        /// Connect all instruments
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnect all instruments
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Method to ensure an idle state for all instruments
        /// </summary>
        void EnsureIdle();

        /// <summary>
        /// Resets all instruments.  Restarting instruments is required when the instrument's state
        /// goes into Error or when it disconnects.  Reset may not be supported by all instruments.
        /// </summary>
        void Reset();

        /// <summary>
        /// For methods requiring transmit all instruments - Initiates the transmissions of instruments. 
        /// </summary>
        void StartTransmission();

        /// <summary>
        /// For methods requiring transmit all instruments - Stops the transmissions of instruments.
        /// </summary>
        void StopTransmission();

        /// <summary>
        /// Saves the logs of all existing instruments to the specified directory/folder.
        /// </summary>
        /// <param name="ResultPath">The directory or folder where the logs will be saved.</param>
        void SaveInstrumentLogs(string ResultPath);

        /// <summary>
        /// Clears the logs of all instruments
        /// </summary>
        void ClearInstrumentLogs();

        /// <summary>
        /// Referenced to the Instrument Collection object for the Platform.
        /// See InstrumentCollection for method definitions available.
        /// </summary>
        IInstrumentCollection Instruments { get; }
     
        /// <summary>
        /// Reference to the NetworkConfigurationEnum for the Platform.  
        /// </summary>
        BasePlatform.NetworkConfigurationEnum NetworkConfiguration { get; set; }
     
        /// <summary>
        /// Command to set/get the technology mode of the platform.  (See PlatformTechnologyModeEnum form more information)
        /// </summary>
        int TechnologyMode { get ;set;}
     
        /// <summary>
        /// Command to set/get the transmission state of platform.
        /// </summary>
        bool IsTransmissionActive { get ;set;}
      
        /// <summary>
        /// Reference to the methods listed in the PlatformInstrumentsEnabled object.
        /// </summary>
        BasePlatform.CAvailableInstrumentsBase IsInstrumentPresent { get; }
      
        /// <summary>
        ///  Method to get path lost information based on frequency and time 
        /// </summary>
        /// <param name="Technology">A variable containing the current Technology mode the fading can be set to.</param>
        /// <param name="dFrequency">The frequency at which the equivalent pathloss is to be computed.</param> 
        /// <param name="IsDiversity">State of Diversity</param> 
        /// <param name="IsPrimaryCell">State of CellType</param> 
        /// <param name="IsDownlink">State of LinkType</param> 
        /// <returns>The Equivalent Pathlosss for all enabled  instruments</returns>
       double GetPathLoss(BasePlatform.PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell, bool IsDownlink); 

       /// <summary>
       /// Contains the instance name that is used to uniquely identify the Platform
       /// </summary>
       string InstanceName { get; }

     }

}
