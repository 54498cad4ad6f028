namespace UEMuxController
{
    /// <summary>
    /// Explicit numbers keep each mode's value fixed if members are reordered.
    /// </summary>
    public enum IPModeType
    {
        Static = 0, //Use a static IP address, subnet mask and gateway adress programmed into the UE FLEX Mux Controller.
        Client = 1,	//Use DHCP to get IP address, subnet mask and gateway adress.
        Server = 2,	//Use a preset IP address and NMask to allow connection to a computer.
    }
}
