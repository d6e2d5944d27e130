/*
 * Loads an instrument's LXI information from a URL on a worker and passes it back with its row
 * index. InstrumentXmlInfoData takes the timeout as text. GetXmlInfo accepts the request as an
 * Object and keeps it in Request, and the parameterless overload does the load, so that overload
 * can also run after Request is set directly.
 */
using System;

using Agilent.TMFramework.Connectivity.LxiInfo;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    internal sealed class InstrumentXmlInfoData
    {
        public GetInstrumentXmlInfoCompleteDelegate Callback;
        public int Index = -1;
        public string Url = string.Empty;
        public int Timeout = 4000;

        internal InstrumentXmlInfoData(int index, string url, GetInstrumentXmlInfoCompleteDelegate callback, string timeoutString)
        {
            Index = index;
            Url = url;
            Callback = callback;
            bool isNumber = false;
            int number = 0;
            // Text that is not an integer keeps the 4000 default: "1500" gives 1500, while "" or
            // "4s" gives 4000.
            isNumber = Int32.TryParse(timeoutString, out number);
            if (isNumber)
            {
                Timeout = number;
            }
        }
    }

    /// <summary>
    /// Delegate class that calls LxiInfoXml to acquire xml contents from IP address
    /// </summary>
    internal sealed class GetInstrumentXmlInfoInternal
    {
        public InstrumentXmlInfoData Request;

        internal void GetXmlInfo(Object request)
        {
            if (request == null)
            {
                return;
            }

            Request = request as InstrumentXmlInfoData;
            GetXmlInfo();
        }

        internal void GetXmlInfo()
        {
            if (Request == null)
            {
                return;
            }

            LxiInfoXml info = LxiInfoXml.LoadLxiInfo(Request.Url, Request.Timeout);
            GetInstrumentXmlInfoCompleteDelegate caller = Request.Callback;
            // Unlike the hostname and IDN workers, this calls the callback synchronously on the
            // current thread.
            caller(Request.Index, info);
        }

    }
}
