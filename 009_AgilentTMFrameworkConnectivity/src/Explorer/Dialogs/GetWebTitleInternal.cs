/*
 * Fetches the title of a web page on a worker and passes it back with its row index. WebTitleData
 * carries the URL, timeout and completion delegate. GetWebTitle takes it as an Object, ignores
 * null or any other type, and sets the timeout on a new WebPageTitle before the fetch.
 */
using System;
using System.Threading;

using Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    internal sealed class WebTitleData
    {
        public GetWebTitleCompleteDelegate Callback;
        public int Index = -1;
        public string Url = string.Empty;
        public int Timeout = 2000;

        internal WebTitleData(int index, string url, int timeout, GetWebTitleCompleteDelegate callback)
        {
            Index = index;
            Url = url;
            Timeout = timeout;
            Callback = callback;
        }
    }

    /// <summary>
    /// Delegate class calls WebPageTitle to acquire title content from URL
    /// </summary>
    internal sealed class GetWebTitleInternal
    {
        internal void GetWebTitle(Object request)
        {
            if (request == null)
            {
                return;
            }
            WebTitleData request2 = request as WebTitleData;
            if (request2 == null)
            {
                return;
            }

            WebPageTitle webPageTitle = new WebPageTitle();
            webPageTitle.Timeout = request2.Timeout;
            string result = webPageTitle.GetTitle(request2.Url, true);
            GetWebTitleCompleteDelegate caller = request2.Callback;
            // The callback runs synchronously, so this worker stays busy until the handler
            // returns.
            caller(request2.Index, result);
        }
    }
}
