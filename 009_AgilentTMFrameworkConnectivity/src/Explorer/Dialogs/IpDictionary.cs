using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    //
    // Summary:
    //     Represent a collection of IPAddressEX objects that can be accessed by a key
    public sealed class IpDictionary : Dictionary<string, IPAddressEX>
    {
        //
        // Summary:
        //     Initializes a new instance of the Agilent.TMFramework.Connectivity.Explorer.Dialogs.IpDictionary
        //     class.
        public IpDictionary() 
        {
        }
    }
}
