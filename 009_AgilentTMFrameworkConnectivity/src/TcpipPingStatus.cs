namespace Agilent.TMFramework.Connectivity
{
    //sometimes the array index is given numeric values, because they are stored 
    //  to file in the registry and their values are important
    public enum TcpipPingStatus
    {
        /// <summary>
        /// Success is 0; the stored values follow declaration order.
        /// </summary>
        Success,
        PingTimeout,
        CouldNotResolveHostname,
        BadIpAddress
    }
}
