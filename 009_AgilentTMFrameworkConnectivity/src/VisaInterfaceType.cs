namespace Agilent.TMFramework.Connectivity
{
    //sometimes the array index is given numeric values, because they are stored 
    //  to file in the registry and their values are important
    public enum VisaInterfaceType
    {
        /// <summary>
        /// unknown is 0, so an unassigned field reads as unknown.
        /// </summary>
        unknown,
        GPIB,
        USB,
        TCPIP,
        ASRL,
        VXI,
        GPIBVXI,
        RSIB
    }
}
