namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the type of SUPL session
    /// </summary>
    public enum SessionTypesEnum
    {
        /// <summary>
        /// Codes are sparse (1, 7, 9), so values in between are not defined members.
        /// </summary>
        NI_LR = 1,
        NetworkInitImmLocReq = 7,
        EmergencyLocationSession = 9
    }
}
