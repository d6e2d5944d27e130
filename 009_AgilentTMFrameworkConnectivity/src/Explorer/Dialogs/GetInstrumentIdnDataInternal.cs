/*
 * Asks an instrument at a VISA address for its identification string on a worker and reports it
 * back. InstrumentIdnData holds the row index, address, timeout and completion delegate.
 * GetIdnData takes it as an Object so it can run as a thread or thread-pool callback, ignores null
 * or any other type, and passes the index with the answer to the delegate.
 */
using System;
using System.Threading;

using Agilent.TMFramework.Connectivity.Discovery;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    internal sealed class InstrumentIdnData
    {
        public GetInstrumentIdnInfoCompleteDelegate Callback;
        public int Index = -1;
        public string VisaAddress = string.Empty;
        public int Timeout = 2000;

        internal InstrumentIdnData(int index, string visaAddress, int timeout, GetInstrumentIdnInfoCompleteDelegate callback)
        {
            Index = index;
            Timeout = timeout;
            VisaAddress = visaAddress;
            Callback = callback;
        }
    }

    /// <summary>
    /// Use TestDevice to requeset IDN string
    /// </summary>
    internal sealed class GetInstrumentIdnDataInternal
    {
        internal void GetIdnData(Object request)
        {
            if (request == null)
            {
                return;
            }
            InstrumentIdnData request2 = request as InstrumentIdnData;
            if (request2 == null)
            {
                return;
            }

            TestDevice testDevice = null;
            try
            {
                testDevice = TestDevice.CreateInstance();
                string result = string.Empty;
                result = testDevice.IdentifyInstrument(request2.VisaAddress, request2.Timeout);
                // A null answer is passed on as an empty string, so the callback does not get null
                // from here.
                if (result == null)
                {
                    result = string.Empty;
                }
                GetInstrumentIdnInfoCompleteDelegate caller = request2.Callback;
                // BeginInvoke runs the callback asynchronously, so the finally block closes the
                // device without waiting for the handler.
                caller.BeginInvoke(request2.Index, result, null, null);
            }
            finally
            {
                testDevice.Close();
            }
        }
    }
}
