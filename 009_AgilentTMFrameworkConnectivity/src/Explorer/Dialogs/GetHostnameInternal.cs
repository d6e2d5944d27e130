/*
 * Runs a hostname lookup on a worker and reports the result. HostnameRequestData bundles a row
 * index, an address and a completion delegate. The Object overload fits a thread or thread-pool
 * callback: it stores the request in Request and then calls the parameterless overload, which can
 * also be called directly once Request is set.
 */
using System;

using Agilent.TMFramework.Connectivity.Discovery;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    internal sealed class HostnameRequestData
    {
        public IPAddressEX Host;
        public GetHostnameCompleteDelegate Callback;
        public int Index = -1;

        internal HostnameRequestData(int index, IPAddressEX host, GetHostnameCompleteDelegate callback)
        {
            Index = index;
            Host = host;
            Callback = callback;
        }
    }

    /// <summary>
    /// Delegate to get hostname
    /// </summary>
    internal sealed class GetHostnameInternal
    {
        public HostnameRequestData Request;

        internal void GetHostname(Object request)
        {
            if (request == null)
            {
                return;
            }

            // A request of any other type leaves Request null, so the lookup below just returns.
            Request = request as HostnameRequestData;
            GetHostname();
        }

        internal void GetHostname()
        {
            if (Request == null)
            {
                return;
            }

            // The lookup must run before Hostname is read, and BeginInvoke hands the name to the
            // callback asynchronously, so this thread does not wait for the handler.
            Request.Host.LookupHostname();
            GetHostnameCompleteDelegate caller = Request.Callback;
            caller.BeginInvoke(Request.Index, Request.Host.Hostname, null, null);
        }

    }
}
