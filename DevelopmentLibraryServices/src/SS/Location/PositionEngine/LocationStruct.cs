namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Structure specifying the location information for the preset GPS scenarios 
    /// </summary>
    public struct LocationStruct
    {
        /// <summary>
        /// The latitude of the scenario
        /// </summary>
        public double latitude;
        /// <summary>
        /// The longitude of the scenario
        /// </summary>
        public double longitude;
        /// <summary>
        /// The altitude of the scenario
        /// </summary>
        public double altitude;
    }
}
