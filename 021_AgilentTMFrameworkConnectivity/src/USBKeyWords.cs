namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// The USB find commands that the client sends in the first byte of USBFindDevice's data
    /// (LanDiscovery: IOC_USB_FIND_FIRST_CNN, IOC_USB_FIND_NEXT_CNN, IOC_USB_FIND_CLOSE).
    /// </summary>
    public enum USBKeyWords : byte
    {
        Extended = 31,
        Serial = 32,
        Resource = 33,
    }
}
