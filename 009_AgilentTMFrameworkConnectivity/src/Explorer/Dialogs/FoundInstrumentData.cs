using Agilent.TMFramework.Connectivity.WebPageScraper;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    /// <summary>
    /// Found instrument containing IPAddressEX and its SystemData
    /// </summary>
    public sealed class FoundInstrumentData
    {
        /// <summary>
        /// _data is never null; both constructors substitute an empty DataDictionary.
        /// </summary>
        private IPAddressEX _ip;
        private Connectivity.WebPageScraper.DataDictionary _data;

        //
        // Summary:
        //     Create new found instrument data from IPAddressEX and DataDictionary
        //
        // Parameters:
        //   ip:
        //     the IP address of the instrument
        //
        //   data:
        //     SystemDataDictionary of the found instrument
        public FoundInstrumentData(IPAddressEX ip, Connectivity.WebPageScraper.DataDictionary data)
        {
            // ip is stored as given, null included.
            _ip = ip;
            if (data == null)
            {
                _data = new Connectivity.WebPageScraper.DataDictionary();
            }
            else
            {
                _data = data;
            }
        }

        /// <summary>
        /// Create new FoundInstrumentData from ItemData (UI data structure facilitating data binding)
        /// </summary>
        /// <param name="row">the ItemData object containing the correct IP address and the found intrument SystemDataDictionary</param>
        public FoundInstrumentData(ItemData row)
        {
            // row must not be null; its InstrData may be, and then an empty dictionary is used.
            _ip = row.HostInfo;
            _data = row.InstrData;
            if (_data == null)
            {
                _data = new Connectivity.WebPageScraper.DataDictionary();
            }
        }

        /// <summary>
        /// the IP address of this found instrument
        /// </summary>
        public IPAddressEX Ip
        {
            get { return _ip; }
        }

        /// <summary>
        /// SystemDataDictionary of the found instrument
        /// </summary>
        public Connectivity.WebPageScraper.DataDictionary Data
        {
            get { return _data; }
        }
    }
}
