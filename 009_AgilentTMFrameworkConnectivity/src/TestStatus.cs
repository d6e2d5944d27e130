namespace Agilent.TMFramework.Connectivity
{
    //sometimes the array index is given numeric values, because they are stored 
    //  to file in the registry and their values are important
    public enum TestStatus
    {
        /// <summary>
        /// Only Present has an explicit value and the rest count up from it. Inserting a member
        /// therefore renumbers every later stored code and makes the trailing comments wrong.
        /// </summary>
        Present = 0,                        // 0
        ResourceNotFound,                   //1
        HostNotFound,                       //2
        RemoteNameNotFound,                 //3
        RemoteNameNotSupported,             //4
        ProtocolNotSupported,               //5
        CannotConnect,                      //6
        InvalidResourceName,                //7
        NotInterface,                       //8
        NotInstrument,                      //9
        PermissionDenied,                   //10
        InterfaceTypeMismatch,              //11
        Unknown                             //12
    }
}
