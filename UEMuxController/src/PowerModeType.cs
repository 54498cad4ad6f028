namespace UEMuxController
{
    /// <summary>
    /// Explicit numbers keep each power mode's value fixed if members are reordered.
    /// </summary>
    public enum PowerModeType
    {
        All = 0, // Connect all power rails.
        Active = 1, // Connect only "active" power rails
        None = 2, // Disconnect all power rails
    }
}
