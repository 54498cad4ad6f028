namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// The MAC-ehs functions of the UMTS network emulator a step invokes through
    /// IInstrumentCollection.ExecuteMethod (SS.UMTS.DataLinkLayer).
    /// </summary>
    public enum MACehs_Configuration
    {
        CONFIGURE_MAC_EHS,
    }
}
