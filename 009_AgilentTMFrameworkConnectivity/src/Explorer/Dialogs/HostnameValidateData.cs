/*
 * Groups a row index, an address and its ItemData row into one object so they can travel as one
 * argument.
 */
using System;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    internal sealed class HostnameValidateData
    {
        public IPAddressEX Host;
        public ItemData Row;
        public int Index = -1;

        internal HostnameValidateData(int index, IPAddressEX host, ItemData row)
        {
            Index = index;
            Host = host;
            Row = row;
        }
    }
}
