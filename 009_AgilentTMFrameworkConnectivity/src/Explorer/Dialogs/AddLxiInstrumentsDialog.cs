/*
 * Shows a tabbed dialog that gathers LAN instruments: found automatically through mDNS and VXI-11,
 * typed in by hostname or IP address, found by sweeping an IP range, or set up through another
 * instrument's properties dialog. Auto discovery runs on a BackgroundWorker. Follow-up lookups for
 * each device (hostname, LXI XML, web title, *IDN?) become WorkItems that a timer hands to the
 * thread pool, at most _maxServiceThreads at a time. Each completion callback writes source-tagged
 * keys into the row's DataDictionary, and RollupDataFromAllSources and FormConsensusIdnFromData
 * then derive its description and IDN. Callbacks find their row by the list index captured when
 * the work was queued, marshal UI changes through Invoke or BeginInvoke, and return early once
 * _formClosed is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.LxiInfo;
using Agilent.TMFramework.Connectivity.WebPageScraper;
using Agilent.TMFramework.Connectivity.WorkQueue;
using Agilent.TMFramework.Connectivity.Model.Controls;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// Dialog for adding LXI instruments.
	/// </summary>
	public class AddLxiInstrumentsDialog : IocElementPropertiesDialog
	{
        #region Substructures
		/*
		 * Instruments on the LAN are found in several ways, one per tab:
		 *
		 * Tab 1 - Auto Find
		 *		Multicast DNS advertisements and VXI-11 discovery are combined
		 *		into one list of found instruments. Further information is
		 *		gathered in parallel by a pool of worker requests (hostname,
		 *		LXI identification XML, web page title and, as a last resort,
		 *		an *IDN? query).
		 *
		 * Tab 2 - Add Address
		 *		An instrument is entered by hostname or IP address, optionally
		 *		as a socket connection, and can be tested and identified.
		 *
		 * Tab 3 - Search
		 *		A range of IP addresses is swept to locate devices.
		 *
		 * Tab 4 - Other
		 *		A LAN instrument is configured through its default properties dialog.
		 */

		private const int		RemoteInstrumentTimeout	  = 3;
		/// <summary>
		/// Indexes of the four tab pages, in the order InitializeComponent adds them to
		/// tabControl1. _initialTab holds one of these, and the Load handler uses it to select the
		/// page and pick its highlighted image.
		/// </summary>
		private const int		TabAutoFind				  = 0;
		private const int		TabManualFind			  = 1;
		private const int		TabSearch				  = 2;
		private const int		TabExampleView			  = 3;

		/// <summary>
		/// Ceiling on concurrent lookups. InitializeDialog applies it on machines whose processor
		/// count is neither 1 nor 2.
		/// </summary>
		private readonly int	MAX_QUEUE_SERVERS		  = 8;
        /// <summary>
        /// WorkItem type strings. QueueProcessorCallback compares item.Type against these to choose
        /// the worker for a payload, so a new kind of request needs both a string here and a branch
        /// there.
        /// </summary>
        private readonly string HostnameRequest			  = "HostnameRequest";
		private readonly string IdnRequest				  = "IdnQueryRequest";
		private readonly string InstrumentXmlInfoRequest  = "InstrumentXmlInfoRequest";
		private readonly string WebTitleRequest			  = "WebTitleRequest";
		private readonly string SearchHostnameValidateRequest = "SearchHostnameValidateRequest";
		/// <summary>
		/// Binding sources that sit between each result grid and its filtered
		/// ItemDataBindingListView. The reset methods reuse them and only replace their DataSource.
		/// </summary>
		private BindingSource _autoFindBindingSource      = new BindingSource();
		private BindingSource _searchBindingSource	      = new BindingSource();

		/// <summary>
		/// Lock object that serializes CancelSearch with the queuing of validation work in
		/// SearchItemCallback.
		/// </summary>
		private object _searchCallbackLock				  = new Object();
		/// <summary>
		/// Upper limit on thread-pool lookups running at once. InitializeDialog sets it from the
		/// processor count, and btnOtherLan_Click lowers it while the nested dialog is open. It is
		/// read and written under the lock on _queueRequests.
		/// </summary>
		private int _maxServiceThreads					  = 2;

        #endregion

        #region Fields
		/// <summary>
		/// Auto Find rows. The list receives items, some of them from worker threads, and the view
		/// applies ItemFilter plus the search text. Indexes into _autoFindItems are the handles
		/// that queued callbacks use to reach their row.
		/// </summary>
		private ItemDataBindingListView _autofindBindingListView;
		private ItemDataBindingList _autoFindItems;
    	/// <summary>
    	/// Search tab counterparts of the Auto Find list and view. ResetSearchData rebuilds them,
    	/// and ValidateHostForSearchInternal adds rows to them.
    	/// </summary>
    	private ItemDataBindingListView _searchBindingListView;
		private ItemDataBindingList _searchItems;
     
		/// <summary>
		/// Device described on the manual tab. SetupManualDevice rebuilds it on each Test, Identify
		/// or Web click, which discards the InstrData of any earlier identification.
		/// </summary>
		private ItemData _manualItem;

		/// <summary>
		/// State of the Other tab: the chosen address, a dictionary that flags the instrument as
		/// added through that tab, and the instrument configured in the nested properties dialog.
		/// </summary>
		private IPAddressEX _other;
		private Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary _otherData;
		private IocInstrument _otherInstrument;

		/// <summary>
		/// Pending lookups and the timer that drains them. The timer is created idle and runs only
		/// between StartQueueProcessor and StopQueueProcessor.
		/// </summary>
		private Agilent.TMFramework.Connectivity.WorkQueue.SimpleWorkFlow _queueRequests;
		private System.Threading.Timer _queueProcessorTimer;
		/// <summary>
		/// Number of dispatched lookups not yet finished. It goes up when a payload is handed to
		/// the thread pool, and down in each completion callback's finally block, or directly in
		/// ValidateHostForSearchInternal.
		/// </summary>
		private int _currentServiceThreads;

		/// <summary>
		/// Discovery helper built in the constructor from the TCPIP interface and disposed in
		/// FormClosed. It performs the inst0 reachability checks.
		/// </summary>
		private LanDiscovery _lanDiscovery;
		/// <summary>
		/// The element the dialog was opened for, cast to a TCPIP interface. It is null for any
		/// other kind of element, and then QueueIdnRequest queues nothing.
		/// </summary>
		private IocInterfaceTcpip _iociTcpip;

		/// <summary>
		/// Range and searcher of the Search tab. _searcher is null when no sweep has started or
		/// after CancelSearch.
		/// </summary>
		private IPAddressEX _searchStart;
		private IPAddressEX _searchEnd;
		private NonLocalServerSearch _searcher;
 		/// <summary>
 		/// Last state applied by ConfigureSearchUiState, so repeated Begin or Finished reports
 		/// don't rewrite the controls.
 		/// </summary>
 		private bool _searchUiRunningState;

		/// <summary>
		/// Set to true in FormClosing. Nearly every handler and callback checks it first, so
		/// results that arrive late stop touching the UI.
		/// </summary>
		private bool _formClosed;

        /// <summary>Application services.</summary>
        private ApplicationServices _services;

        /// <summary>The io model.</summary>
        private IocModel _model;

        /// <summary>
        /// Addresses and hostnames of TCPIP instruments already in the model, each mapped to its
        /// IPAddressEX. InitializeAceDevices fills it and IsAceConfigured reads it.
        /// </summary>
        private IpDictionary _AceConfiguredDevices;
		
		/// <summary>
		/// Whether a device with neither XML info nor a web title may be queried with *IDN?. The
		/// values are copied from the Auto Find and Search checkboxes.
		/// </summary>
		private bool _allowIdnAsLastResortAuto;
		private bool _allowIdnAsLastResortSearch;

		/// <summary>
		/// Last VISA address passed to ResetManualStatus. It is used to decide whether the status
		/// display still applies to what is entered.
		/// </summary>
		private string _previousManualVisaAddress = string.Empty;

		/// <summary>
		/// Set by SelectManualTab before the dialog loads. The Load handler reads these fields to
		/// pick the tab, prefill the manual fields and skip auto discovery.
		/// </summary>
		private int _initialTab = 0;
		private bool _showOnlyManualTab = false;

		private string _initialManualHostname = string.Empty;
		private string _initialManualIpAddress = string.Empty;
		private bool _initialManualUseHostname = true;
        #endregion

		//==========================================================================
        /// <summary>Constructor for the add LAN instruments dialog.</summary>
		[Obsolete("Only for VisualStudio Designer", true)]
		public AddLxiInstrumentsDialog()
			: base()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Creates the idle queue timer and sets the thread limit. Nothing in it needs an
			// element, a model or services.
			InitializeDialog();

		}   // end of AddLxiInstrumentsDialog() constructor

		//==========================================================================
        /// <summary>Constructor for the add LAN instruments dialog.</summary>
        public AddLxiInstrumentsDialog(IocElement element, 
			                           IocModel model,
			                           ApplicationServices services)
            : base(element, model, services)
        {
            _services = services;
            _model = model;
			// Any element that is not a TCPIP interface leaves _iociTcpip null. Then
			// QueueIdnRequest returns without queuing.
			_iociTcpip = element as IocInterfaceTcpip;
			_formClosed = false;
			// Required for Windows Form Designer support
            InitializeComponent();

			InitializeDialog();

            // Builds the lookup of devices already in the model, so found rows can be flagged
            // IsAceConfigured.
            InitializeAceDevices(model);
            
            // The discovery helper is needed by VerifyInst0Device and
            // ValidateHostForSearchInternal, and FormClosed disposes it.
            _lanDiscovery = LanDiscovery.CreateInstance(_iociTcpip, services);

		}   // end of AddLxiInstrumentsDialog() constructor

		//==========================================================================
        public FoundInstrumentData[] GetSelectedInstruments()
        {
            // Collects the chosen devices in order: the manual tab, then Search rows, then Auto
            // Find rows. Null, excluded and unchecked rows are skipped. Auto Find rows already
            // configured in the model are skipped as well, while Search rows are not tested for
            // that.
            List<FoundInstrumentData> foundInstruments = 
				new List<FoundInstrumentData>();

			// manual found instrument
			if(this.cbSelectManualDevice.Checked) 
			{
				// If the user ticked the box without pressing Test or Identify, the entered
				// address is parsed here.
				if (_manualItem == null)
					SetupManualDevice();

				if (_manualItem != null)
				{
					// Records which identification option the manual tab used. With the third
					// option neither flag is set.
					if (rbIdnManual1.Checked)
						_manualItem.InstrData["AltIdnRequested"] = Boolean.TrueString;
					else if (rbIdnManual2.Checked)
						_manualItem.InstrData["RealIdnRequested"] = Boolean.TrueString;

					if (cbSocketManual.Checked)
					{
						// GetSocketPort returns Int32.MinValue for empty, non-numeric or
						// out-of-range text. An invalid port therefore leaves the item as a
						// connection that is not a socket.
						int socket = GetSocketPort(this.mtbPortNumberManual.Text);
						if (socket >= 0)
						{
							_manualItem.InstrData["IsSocketConnection"] = Boolean.TrueString;
							_manualItem.InstrData["SocketPortNumber"] = socket.ToString();
                        }
					}
					foundInstruments.Add(new FoundInstrumentData(_manualItem));
				}		
			}

			// search found instruments
			if (_searchItems != null)
			{
				for (int i = 0; i < _searchItems.Count; i++)
				{
					if (_searchItems[i] != null &&
						!_searchItems[i].Excluded &&
						_searchItems[i].Selected)
						foundInstruments.Add(new FoundInstrumentData(_searchItems[i]));
				}
			}
			// auto found instruments
			if (_autoFindItems != null)
			{
				for (int i = 0; i < _autoFindItems.Count; i++)
				{
					ItemData autoFindItem = _autoFindItems[i];
					if (autoFindItem != null &&
						!autoFindItem.IsAceConfigured &&
						!autoFindItem.Excluded && 
						autoFindItem.Selected)
                    {
						// An Auto Find device that has already answered *IDN? is also marked
						// RealIdnRequested.
						if (autoFindItem.InstrData != null && (autoFindItem.InstrData.SafeGet("RealIdnDone") == Boolean.TrueString))
						{
							autoFindItem.InstrData["RealIdnRequested"] = Boolean.TrueString;
						}
						foundInstruments.Add(new FoundInstrumentData(autoFindItem));
					}
				}
			}
			// Copies the list into an array. An empty selection yields a zero-length array, not
			// null.
			FoundInstrumentData[] foundArray = new FoundInstrumentData[foundInstruments.Count];
			foundInstruments.CopyTo(foundArray);

			return foundArray;
        }

        //==========================================================================
		public IocInstrument GetOtherInstrument()
		{
			// Returns the Other-tab instrument only while its checkbox is ticked. Otherwise it
			// returns null, including when no instrument was ever configured.
			if(this.cbSelectOtherDevice.Checked) 
				return _otherInstrument;
			else
				return null;
		}

        //==========================================================================
		/// <summary>
		/// Opens the dialog on the manual tab only, prefilled with the given values.
		/// </summary>
		public void SelectManualTab(string hostname, string ipAddress, bool useHostname)
		{
			// Null arguments keep the current prefill. Call this before the dialog loads, because
			// the Load handler reads these fields. With _showOnlyManualTab set,
			// tabControl1_Selecting blocks every other tab and auto discovery never starts.
			if (hostname != null)
				_initialManualHostname = hostname;
			if (ipAddress != null)
				_initialManualIpAddress = ipAddress;
			_initialManualUseHostname = useHostname;
			_initialTab = TabManualFind;
			_showOnlyManualTab = true;
		}

        //==========================================================================
        /// <summary>Initializes the ace devices.</summary>
        /// <param name="model">The model.</param>
        private void InitializeAceDevices(IocModel model)
        {
            // A fresh dictionary is created even when the model is null, so IsAceConfigured can
            // always query it.
            _AceConfiguredDevices = new IpDictionary();

            if (model == null)
            {
                return;
            }

            foreach (IocElement element in model.GetDevices())
            {
                IocInstrumentTcpip ip = element as IocInstrumentTcpip;

                if (ip != null)
                {
                    // The IP string and the hostname both become keys for the same device, so a
                    // found row matches whether it is known by address or by name. Empty strings
                    // are not added.
                    if (ip.IpAddressString.Length > 0)
                    {
                        _AceConfiguredDevices[ip.IpAddressString] = ip.IpAddressEx;
                    }
                    if (ip.HostName.Length > 0)
                   {
                       _AceConfiguredDevices[ip.HostName] = ip.IpAddressEx;
                    }
                }
            }
        }

        //==========================================================================
        /// <summary>Determines whether [is ace configured] [the specified address].</summary>
        /// <param name="address">The address.</param>
        /// <returns>
        ///   <c>true</c> if [is ace configured] [the specified address]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsAceConfigured(IPAddressEX address)
        {
            // A null address never matches. Otherwise the IP string is tried first, then the
            // hostname.
            if (address == null)
            {
                return false;
            }
            if(_AceConfiguredDevices.ContainsKey(address.IpAddressString))
            {
                return true;
            }
            if(_AceConfiguredDevices.ContainsKey(address.Hostname))
            {
                return true;
            }
            return false;
        }

		//==========================================================================
		/// <summary>
		/// Call at start to initialize the UI
		/// </summary>
		private void InitializeDialog()
		{
			if (_formClosed)
				return;

			// Both due time and period are infinite, so the timer stays idle until
			// StartQueueProcessor gives it a schedule.
			_queueProcessorTimer = new System.Threading.Timer(QueueProcessorCallback, null, Timeout.Infinite, Timeout.Infinite);
			_queueRequests = new SimpleWorkFlow();

			HelpLinkName = "Auto Find LAN Instruments";

			// Thread limit by processor count: 1 CPU gives 2, 2 CPUs give 4, and any other count
			// gives MAX_QUEUE_SERVERS, which is 8.
			int numCpus = Environment.ProcessorCount;
			if (numCpus == 1)
				_maxServiceThreads = 2;
			else if (numCpus == 2)
				_maxServiceThreads = 4;
			else
				_maxServiceThreads = MAX_QUEUE_SERVERS;
		}

		//==========================================================================
		/// <summary>
		/// Calls the background thread to find instruments.
		/// </summary>
		private void BeginDiscoverInstruments()
		{
			// DoWork runs BeginDiscoverInstrumentsWorker on the worker's thread. RunWorkerAsync
			// throws InvalidOperationException if an earlier run is still busy, and btnFindAgain
			// stays disabled while the activity indicator is running.
			backgroundWorkerAutoFind.RunWorkerAsync();
		}

		//==========================================================================
		private void BeginDiscoverInstrumentsWorker()
		{
			// Runs on the BackgroundWorker thread. The steps are: a fresh request queue, the mDNS
			// browse and ping check, VXI-11 discovery and the inst0 check, then the empty-result
			// message. The closed flag is checked again between steps because each step can take
			// seconds. Items left in the earlier queue are no longer dispatched, since the timer
			// reads the _queueRequests field.
			if (_formClosed)
				return;

			// create new queue for requests of information about
			// clients on the LAN
			_queueRequests = new SimpleWorkFlow();

			if (_formClosed)
				return;

			// Keyed by IP string. VXI-11 results use it to recognize devices already added from
			// mDNS, so each address gets one row.
			IpDictionary masterServerRegistry = new IpDictionary();

			// increment activity, even though in thread it may not be
			IncrementAutoFindActivityCount();

			// mDNS runs first, so when an address also answers VXI-11, the row carrying mDNS data
			// is the one kept. Durations are rounded by adding 0.5 and truncating, so 1234.6 ms is
			// logged as 1235.
			DateTime mdnsDiscoveryStartTime = DateTime.Now;
			mDNSRecord[] bonjourMutlicastDnsAdvertisements = 
				DiscoverBonjour();
			TimeSpan mdnsDuration = DateTime.Now - mdnsDiscoveryStartTime;
			IoLog.Message(string.Format("{0} mDNS devices found in {1} mSec.", 
				bonjourMutlicastDnsAdvertisements.Length, (int)(mdnsDuration.TotalMilliseconds + .5)),
				"mDNS Discovery");

			if (_formClosed)
				return;

			// Trim off non-responsive (and non-instrument) entries here.
			DateTime deviceVerificationStartTime = DateTime.Now;
			// Adds LXI advertisements that answer a ping directly into _autoFindItems and
			// registers their addresses in the registry.
			VerifyAndRegisterBonjourInformation(masterServerRegistry, 
				bonjourMutlicastDnsAdvertisements, _autoFindItems);
			TimeSpan deviceVerificationDuration = DateTime.Now - deviceVerificationStartTime;
			IoLog.Message(string.Format("Device Verification took {0} mSec.", 
				(int)(deviceVerificationDuration.TotalMilliseconds + .5)),
				"mDNS Discovery");

			if (_formClosed)
				return;

			DateTime vxiServerDiscoveryStartTime = DateTime.Now;
			// LXIServers supplies the VXI-11 servers. The next step checks each one against the
			// registry and probes inst0.
			IPAddressEX[] vxi11Servers = DiscoverVxiServers();
			TimeSpan vxiDiscoveryDuration = DateTime.Now - vxiServerDiscoveryStartTime;
			IoLog.Message(string.Format("Device discovery took {0} mSec. ({1} device found.)", 
				vxiDiscoveryDuration.TotalMilliseconds, 
				vxi11Servers.Length),
				"VXI-11/SICL-LAN Discovery");

			if (_formClosed)
				return;

			DateTime validateStartTime = DateTime.Now;
			ValidateAndRegisterVxi11Information(masterServerRegistry, vxi11Servers);
			TimeSpan validateDuration = DateTime.Now - validateStartTime;
			IoLog.Message(string.Format("Device Verification took {0} mSec.", 
				validateDuration.TotalMilliseconds),
				"VXI-11/SICL-LAN Device Verification");

			if (_formClosed)
				return;

			// if tab that we found no devices, we MUST put some text there
			int numDevices = VisibleDevices(_autoFindItems);
			if (numDevices == 0)
			{
				// With no devices, the indicator is stopped outright and the count box gets the
				// no-devices text. Otherwise the increment made at the start is released, and the
				// indicator stops once every queued Auto Find lookup has finished.
				StopAutoFindActivityIndicator();
				string noInstrumentsString = 
					ResMgr.GetString("AddLxiInstrumentsDialog_NoDevicesFound_Auto");
				// Use the main GUI thread to update UI elements.
				lanDgvAutoFind.BeginInvoke(new noDevicesFoundTextDelegate(noDevicesFoundText),
					new object[]{this.autoFindCountTextBox});
			}
			else
				DecrementAutoFindActivityCount();
		}

		//==========================================================================
		/// <summary>
		/// Registers the servers found by VXI-11 discovery.
		/// </summary>
		private void ValidateAndRegisterVxi11Information(IpDictionary masterServerRegistry,
			IPAddressEX[] servers)
		{
			// For each VXI-11 server whose address mDNS already registered, only a hostname lookup
			// is queued for the existing row. A new server must answer an inst0 check within
			// RemoteInstrumentTimeout seconds before it is registered and added, and then it gets
			// hostname and XML info lookups.
			if (_formClosed)
				return;

			for (int i = 0; i < servers.Length; i++)
			{
				if (_formClosed)
					return;

				if (IsAlreadyPresent(masterServerRegistry, servers[i].IpAddressString))
				{
					// Bonjour already found this device. have worker threads find hostname.
					int index = FindExistingServer(servers[i], _autoFindItems);
					// index is -1 when the registry holds the address but the row list does not.
					// Then nothing is queued.
					if (index >= 0 && this.cbShowHostnames.Checked)
						QueueHostnameRequest(index, servers[i], GetAutoFindHostnameCompleteCallback);
				} 
				else
				{
					// A new server
					_allowIdnAsLastResortAuto = this.cbAllowIdnAuto.Checked;
					// The IDN fallback flag is refreshed from the checkbox for each new server. A
					// server that fails the inst0 check is marked Excluded by VerifyInst0Device
					// and is never added to the list.
					ItemData item = new ItemData(servers[i]);

					// is this instrument reachable?
					if (VerifyInst0Device(item))
					{
						// Registered only after the inst0 check passes, so an unreachable address
						// is probed again on the next find.
						masterServerRegistry.Add(servers[i].IpAddressString, servers[i]);
						if(IsAceConfigured(item.HostInfo))
						{
							item.IsAceConfigured = true;
						}
						// Later callbacks use the returned index to reach this row.
						int index = DataSourceAddItem(_autoFindItems, item);

						if (this.cbShowHostnames.Checked)
                        {
                            QueueHostnameRequest(index, servers[i], GetAutoFindHostnameCompleteCallback);
                        }

						// Starts the info chain of XML info, then web title, then optionally
						// *IDN?. Each link adds to and releases the activity counter.
						QueueWebInfoRequest(item, index);
					}
				}
			} // end of servers[] loop
		}

		//==========================================================================
		// Given a IPV4/IPV6 formatted VXI-11/SICL-LAN address identifying a server,
		// see if it is already in the provided list. If it is, return its index.
		// If it is not return -1.
		private int FindExistingServer(IPAddressEX server, ItemDataBindingList list)
		{
			// Linear scan comparing IP strings. The first match wins.
			int serverIndex = -1;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].HostInfo.IpAddressString == server.IpAddressString)
				{
					serverIndex = i;
					break;
				}
			}
			return serverIndex;
		}
		
		//==========================================================================
		private void ResetAutoFindData()
		{
			// Builds a new list and view for Auto Find and rebinds the grid. The old list's
			// ListChanged handler is detached first so it stops updating the count box. Callbacks
			// still running from an earlier find hold indexes into the old list, and they are
			// checked only against the new list's bounds.
			if (_formClosed)
				return;

			if (_autoFindItems != null)
				_autoFindItems.ListChanged -= _autoFindItems_ListChanged;

			this.autoFindCountTextBox.Text = string.Empty;
			_autoFindItems = new ItemDataBindingList();
			// register for list changes
			_autoFindItems.ListChanged += _autoFindItems_ListChanged;
			
			_autofindBindingListView = new ItemDataBindingListView(ItemFilter);
			_autofindBindingListView.DataSource = _autoFindItems;
			_autofindBindingListView.SynchronizingObject = this.lanDgvAutoFind;
			_autoFindBindingSource.DataSource = _autofindBindingListView;
			lanDgvAutoFind.DataSource = _autoFindBindingSource;
			// Reapplies the current search text, so a new find keeps the user's filter.
			_autofindBindingListView.Filter = this.tbSearch.Text;
		}
		private void _autoFindItems_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (_formClosed)
				return;

			// ListChanged can fire on worker threads. BeginInvoke queues the count update for the
			// UI thread without blocking the thread that added the row.
			this.autoFindCountTextBox.BeginInvoke(
				new updateFoundCountTextDelegate(updateFoundCountText),
				new object[]{this.autoFindCountTextBox, _autoFindItems.Count});
		}

		//==========================================================================
		private void StartAutoFindActivityIndicator()
		{
			if (_formClosed)
				return;

			// Invoke blocks the calling thread until the UI thread has run the delegate, so
			// indicator changes happen in the order they were requested.
			StartAutoFindActivityIndicatorInternalDelegate invoker =
				new StartAutoFindActivityIndicatorInternalDelegate(StartAutoFindActivityIndicatorInternal);
			lanDgvAutoFind.Invoke(invoker);
		}

		private void StartAutoFindActivityIndicatorInternal()
		{
			if (_formClosed)
				return;

			this.aiAutoFind.Visible = true;
			this.aiAutoFind.Start();
		}

		private void StopAutoFindActivityIndicator()
		{
			if (_formClosed)
				return;

			StopAutoFindActivityIndicatorInternalDelegate invoker =
				new StopAutoFindActivityIndicatorInternalDelegate(StopAutoFindActivityIndicatorInternal);
			lanDgvAutoFind.Invoke(invoker);
		}

		private void StopAutoFindActivityIndicatorInternal()
		{
			if (_formClosed)
				return;

			this.aiAutoFind.Stop();
			this.aiAutoFind.Visible = false;
		}

		private void DecrementAutoFindActivityCount()
		{
			if (_formClosed)
				return;

			DecrementAutoFindActivityCountInternalDelegate invoker =
				new DecrementAutoFindActivityCountInternalDelegate(DecrementAutoFindActivityCountInternal);

			lanDgvAutoFind.Invoke(invoker);
		}

		/// <summary>
		/// The counter tracks outstanding Auto Find work. When it reaches zero or below, the
		/// indicator stops, which raises ActivityComplete and re-enables Find Again.
		/// </summary>
		private void DecrementAutoFindActivityCountInternal()
		{
			if (_formClosed)
				return;

			this.aiAutoFind.DecrementCounter();
			if (this.aiAutoFind.Counter <= 0)
				StopAutoFindActivityIndicatorInternal();
		}

		private void IncrementAutoFindActivityCount()
		{
			if (_formClosed)
				return;

			IncrementAutoFindActivityCountInternalDelegate invoker =
				new IncrementAutoFindActivityCountInternalDelegate(IncrementAutoFindActivityCountInternal);

			lanDgvAutoFind.Invoke(invoker);
		}

		/// <summary>
		/// The indicator starts only when the count goes from 0 to 1. Further increments just raise
		/// the count.
		/// </summary>
		private void IncrementAutoFindActivityCountInternal() 
		{ 
			this.aiAutoFind.IncrementCounter();
			if (this.aiAutoFind.Counter == 1)
				StartAutoFindActivityIndicatorInternal();
		}

		/// <summary>
		/// Receives the *IDN? reply for an Auto Find row on a pool thread. An empty reply gives the
		/// 'no data' description. Otherwise the reply is stored, split into fields by
		/// HarvestIdnData, and the description rebuilt. The finally block releases the service slot
		/// on the early returns inside try as well.
		/// </summary>
		private void GetIdnAutoFindCallback(int index, string idn)
		{
			if (_formClosed)
				return;
			try
			{
				DecrementAutoFindActivityCount();

				if (index < 0 || index >= _autoFindItems.Count)
					return;

				ItemData item = _autoFindItems[index];
				if (idn == null || idn.Length == 0)
				{
					string description = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");
					item.Description = description;
				}
				else
				{
					Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = _autoFindItems[index].InstrData;
					if (data == null)
					{
						data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
						_autoFindItems[index].InstrData = data;
					}
					data["RealIdnDone"] = Boolean.TrueString;
					data["RealIdnString"] = idn;
					HarvestIdnData(data);
					ExtractInstrumentDescriptionFromAvailableData(_autoFindItems[index]);
				}
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		//==========================================================================
		private	void DecrementServerProcessCount()
		{
			// Locks the same object that QueueProcessorCallback locks, so the slot count stays
			// consistent between dispatch and completion.
			lock(_queueRequests)
			{
				_currentServiceThreads--;
			}
		}

        //==========================================================================
        /// <summary>
        /// Sets the maximum number of concurrent worker requests.
        /// </summary>
        /// <param name="serverCount">number of servers.</param>
        /// <returns>previous number of servers, or -1 if the count is out of range.</returns>
        private int SetMaxServerThreadCount(int serverCount)
		{
			// Accepts 0 to 40. Values out of range change nothing and return -1. The next timer
			// tick uses the new limit; lookups already running are not affected.
			if (serverCount < 0 || serverCount > 40)
				return -1;

			int oldVal = 0;
			lock (_queueRequests)
			{
				oldVal = _maxServiceThreads;
				_maxServiceThreads = serverCount;
			}
			return oldVal;
		}


        //==========================================================================
        /// <summary>Xmls the auto find information complete callback.</summary>
        /// <param name="index">The index.</param>
        /// <param name="info">The information.</param>
        private void XmlAutoFindInfoCompleteCallback(int index, 
			                                         LxiInfoXml info)
        {
			// First link of the Auto Find info chain. When XML is found it fills the row. When XML
			// is missing it queues a web title request and increments the activity counter first,
			// so the indicator keeps running until that request completes.
			if (_formClosed)
				return;
			try
			{
				try
				{
					DecrementAutoFindActivityCount();

					// check to see if index is inside of list bounds
					if (_formClosed)
						return;

					if (index < 0 || index >= _autoFindItems.Count)
						return;

					if (_autoFindItems[index] == null)
						return;

					// Did we not find XML information? in that case, queue web title request:
					if (info == null)
					{
						// This increment balances the decrement at the top of
						// WebTitleAutoFindCompleteCallback.
						IncrementAutoFindActivityCount();
						QueueWebTitleRequest(_autoFindItems[index].HostInfo,
							index,
							WebTitleAutoFindCompleteCallback);
					}
					else // info != null
					{
						Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = 
							_autoFindItems[index].InstrData;
						if (_autoFindItems[index].InstrData == null)
						{
							data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
							_autoFindItems[index].InstrData = data;
						}

						// AltIdnRequested is set before the description is rebuilt. It stays set
						// even if the XML held no usable identity fields.
						data["AltIdnRequested"] = Boolean.TrueString;

						ExtractInstrumentDescriptionFromXmlInfoData(data, info);

						ExtractInstrumentDescriptionFromAvailableData(_autoFindItems[index]);
					} // info != null

				}
				catch (System.Exception xcpt)
				{
					IoLog.Error(string.Format("AutoFind tab: XML info file read error:\n{0}", xcpt.Message), "AddLxiDialog");
				}
				
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// Search tab version of the XML callback. It does not touch the Auto Find activity
		/// counter.
		/// </summary>
		private void XmlSearchInfoCompleteCallback(int index, 
			                                       LxiInfoXml info)
		{
			if (_formClosed)
				return;
			try
			{
				try
				{
					// check to see if index is inside of list bounds
					if (_formClosed)
						return;

					if (index < 0 || index >= _searchItems.Count)
						return;

					// Did we not find XML information? in that case, queue web title request:
					if (info == null)
					{
						QueueWebTitleRequest(_searchItems[index].HostInfo,
							index,
							WebTitleSearchCompleteCallback);
					}
					else // info != null
					{
						if(_searchItems[index].InstrData == null)
						{
							_searchItems[index].InstrData = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
						}

						ExtractInstrumentDescriptionFromXmlInfoData(_searchItems[index].InstrData, info);

						ExtractInstrumentDescriptionFromAvailableData(_searchItems[index]);

						_searchItems[index].InstrData["AltIdnRequested"] = Boolean.TrueString;
					} // end if info == null; if info != null
				}
				catch (System.Exception xcpt)
				{
					IoLog.Error(string.Format("Search tab: XML info file read error:\n{0}", xcpt.Message), "AddLxiDialog");
				}
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// Completes the asynchronous Identify of the manual tab. It ignores index and works on
		/// _manualItem. Because it runs on a pool thread, the label and checkbox are updated
		/// through Invoke. Success records 'verified-XML'; missing XML hands over to the web-title
		/// step.
		/// </summary>
		private void XmlManualInfoRequestCallback(int index, 
			                                      LxiInfoXml info)
		{
			if (_formClosed)
				return;
			try
			{
				try
				{
					if (_formClosed)
						return;

					// Did we not find XML information? in that case, queue web title request:
					if (info == null)
					{
						QueueWebTitleRequest(_manualItem.HostInfo,
							index,
							WebTitleManualCompleteCallback);
					}
					else // info != null
					{
						// Derived values are built in a fixed order: source keys, then the rollup,
						// then the consensus IDN, then the description read from the derived keys.
						ExtractInstrumentDescriptionFromXmlInfoData(_manualItem.InstrData, info);
						RollupDataFromAllSources(_manualItem.InstrData);
						FormConsensusIdnFromData(_manualItem.InstrData);
						_manualItem.InstrData["ManualVerificationState"] = "verified-XML";
						string instrDescription = FormInstrumentDescription(_manualItem.InstrData);

						SetControlTextDelegate setText = new SetControlTextDelegate(SetControlText);
						lblIdentificationManual.Invoke(setText, new object[] {lblIdentificationManual, instrDescription});

						SetCheckboxValueDelegate setChecked = new SetCheckboxValueDelegate(SetCheckboxValue);
						cbSelectManualDevice.Invoke(setChecked, new object[] {cbSelectManualDevice, true});
					} // end if info == null; if info != null
				}
				catch (System.Exception xcpt)
				{
					IoLog.Error(string.Format("Manual tab: XML info file read error:\n{0}", xcpt.Message), "AddLxiDialog");
				}
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// A null title ends processing. An empty title falls back to *IDN? when that is allowed,
		/// and otherwise the row shows 'no data'. The try block holds every return, so the slot is
		/// released on each path.
		/// </summary>
		private void WebTitleAutoFindCompleteCallback(int index, string title)
		{
			try
			{
				DecrementAutoFindActivityCount();

                // check to see if we are out of bounds
				if (_formClosed)
					return;

                if (index < 0 || index >= _autoFindItems.Count)
					return;

				if (_autoFindItems[index] == null)
					return;

				if (title == null)
					return;

				Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = _autoFindItems[index].InstrData;
				if (data == null)
				{
					data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
					_autoFindItems[index].InstrData = data;
				}

				if (title != null && title.Length > 0)
				{
					data["TitleFromWeb"] = title;
					ExtractInstrumentDescriptionFromAvailableData(_autoFindItems[index]);
				    data["AltIdnRequested"] = Boolean.TrueString;

					if (_formClosed)
						return;

				}
				else
				{
			    	// This device has no web title: we can still try IDN query
				    if (_formClosed)
						return;

					// The increment matches the decrement at the top of GetIdnAutoFindCallback.
					if (_allowIdnAsLastResortAuto)
					{
						QueueIdnRequest(_autoFindItems[index].HostInfo, index, GetIdnAutoFindCallback);
						// there will be a call to DecActCount when callback called.
						IncrementAutoFindActivityCount();
					}
					else
					{
						string description = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");
						_autoFindItems[index].Description = description;
					}
				}
			}
			catch(System.Exception xcpt)
			{
				IoLog.Error(string.Format("AutoFind tab: Web title info read error:\n{0}", xcpt.Message), "AddLxiDialog");
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// Search tab version. The title is stored even when empty. An empty title leads to *IDN?
		/// only when the Search checkbox allows it at the time the callback runs.
		/// </summary>
		private void WebTitleSearchCompleteCallback(int index, string title)
		{
			if (_formClosed)
				return;

            if (index < 0 || index >= _searchItems.Count)
				return;

			if (_formClosed)
				return;

			try
			{
				Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = _searchItems[index].InstrData;
				if (data == null)
				{
					data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
					_searchItems[index].InstrData = data;
				}
				data["TitleFromWeb"] = title;

				if (title.Length > 0)
				{
					ExtractInstrumentDescriptionFromAvailableData(_searchItems[index]);
					data["AltIdnRequested"] = Boolean.TrueString;  
					if (_formClosed)
						return;
				}
				else
				{
					// This device has no web title, but possibly can be queried.
					if (_formClosed)
						return;

					if (_allowIdnAsLastResortSearch)
						QueueIdnRequest(_searchItems[index].HostInfo, index, GetIdnSearchCallback);
					else
					{
						string description = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");
						_searchItems[index].Description = description;
					}
				}

			}
			catch(System.Exception xcpt)
			{
				IoLog.Error(string.Format("Manual tab: Web title info read error:\n{0}", xcpt.Message), "AddLxiDialog");
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// An empty title marks manual verification as failed and shows the 'no data' text. A title
		/// rolls up the data and records 'verified-Web page title'. The select checkbox is ticked
		/// in both cases.
		/// </summary>
		private void WebTitleManualCompleteCallback(int index, string title)
		{
			if (_formClosed)
				return;
			try
			{
				Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = _manualItem.InstrData;
				if (data == null)
				{
					data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
					_manualItem.InstrData = data;
				}
				data["TitleFromWeb"] = title;
				string instrDescription = string.Empty;
				if (title.Length == 0)
				{
					instrDescription = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");
					data["ManualVerificationState"] = "failed";
					data["ManualVerificationFailureReason"] = instrDescription;
				}
				else
				{
					RollupDataFromAllSources(data);
					FormConsensusIdnFromData(data);
					data["ManualVerificationState"] = "verified-Web page title";
					instrDescription = FormInstrumentDescription(data);
				}
				SetControlTextDelegate setText = new SetControlTextDelegate(SetControlText);
				lblIdentificationManual.Invoke(setText, new object[] {lblIdentificationManual, instrDescription});

				SetCheckboxValueDelegate setChecked = new SetCheckboxValueDelegate(SetCheckboxValue);
				cbSelectManualDevice.Invoke(setChecked, new object[] {cbSelectManualDevice, true});
			}
			catch(System.Exception xcpt)
			{
				IoLog.Error(string.Format("Manual tab: Web title info read error:\n{0}", xcpt.Message), "AddLxiDialog");
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		//==========================================================================
		private void AddQueuedWorkItem(WorkItem item)
		{
			// Enqueues the item, then re-arms the timer. Re-arming on every add moves the next
			// tick to 1 ms from now, even if the timer was already running.
			_queueRequests.QueueWorkItem(item);
			StartQueueProcessor();
		}
		private void StartQueueProcessor()
		{
			if (_formClosed)
				return;

			if (_queueProcessorTimer == null)
				return;

			// First tick after 1 ms, then one every 100 ms. Each tick dispatches at most one item,
			// so a steady queue drains at about one item per tick, plus one soon after each add.
			_queueProcessorTimer.Change(1, 100);
		}

		private void StopQueueProcessor()
		{
			if (_formClosed && _queueProcessorTimer == null)
				return;

			// Infinite due time and period park the timer without disposing it, so
			// AddQueuedWorkItem can restart it.
			_queueProcessorTimer.Change(Timeout.Infinite, Timeout.Infinite);
		}

		/// <summary>
		/// Runs on a timer thread. Under the _queueRequests lock, if fewer than _maxServiceThreads
		/// lookups are active, it takes one item, picks the worker from item.Type and hands it to
		/// ThreadPool.QueueUserWorkItem. When the queue is empty, the timer is stopped.
		/// </summary>
		private void QueueProcessorCallback(object state)
		{
			// Each request for remote instrument data is started
			// with QueueUserWorkItem().
			if (_formClosed)
			{
				StopQueueProcessor();
				return;
			}

			bool endOfWork = false;
			lock(_queueRequests)
			{
				// if the queue is full, don't do any thing
				if (_currentServiceThreads < _maxServiceThreads)
				{
					try
					{
						if (_queueRequests.WorkAvailable)
						{
							WorkItem item = _queueRequests.GetNextWorkItem();
							object payload = null;
							WaitCallback waitCallback = null;
							// Each request gets a new helper instance whose method receives the
							// payload. The payload carries the row index and the completion
							// delegate that the helper calls.
							if (item.Type == HostnameRequest) 
							{
								payload = item.Payload as HostnameRequestData; 
								GetHostnameInternal getHostnameInternalClass = new GetHostnameInternal(); 
								waitCallback += getHostnameInternalClass.GetHostname;
							}
							else if (item.Type == InstrumentXmlInfoRequest)
							{
								payload = item.Payload as InstrumentXmlInfoData;
								GetInstrumentXmlInfoInternal getInstrumentXmlInfoInternalClass = new GetInstrumentXmlInfoInternal(); 
								waitCallback += getInstrumentXmlInfoInternalClass.GetXmlInfo;
							}
							else if (item.Type == IdnRequest) 
							{
								payload = item.Payload as InstrumentIdnData;
								GetInstrumentIdnDataInternal getInstrumentIdnDataInternalClass = new GetInstrumentIdnDataInternal(); 
								waitCallback += getInstrumentIdnDataInternalClass.GetIdnData;
							}
							else if (item.Type == WebTitleRequest) 
							{
								payload = item.Payload as WebTitleData; 
								GetWebTitleInternal getWebTitleInternalClass = new GetWebTitleInternal(); 
								waitCallback += getWebTitleInternalClass.GetWebTitle;
							}
							else if (item.Type == SearchHostnameValidateRequest)
							{
								payload = item.Payload as HostnameValidateData;
								// Search validation runs this dialog's own method rather than a
								// helper class, so the method releases its slot itself.
								waitCallback += ValidateHostForSearchInternal;
							}
							// A payload of the wrong type, or an unknown Type, leaves this null.
							// The item, already taken off the queue, is then dropped without using
							// a slot.
							if (payload != null && waitCallback != null)
							{
								ThreadPool.QueueUserWorkItem(waitCallback, payload);
								_currentServiceThreads++;
							}
						}
						else
							endOfWork = true;
					}
					catch (System.Exception xcpt)
					{
						IoLog.Error(string.Format("Error dispatching queue task:\n{0}", xcpt.Message), "QueueProcessorCallback");
					}
				}
			}
			// Stopped outside the lock. AddQueuedWorkItem restarts the timer when new work
			// arrives.
			if (endOfWork)
				StopQueueProcessor();
		}
		
		//==========================================================================
		private void GetAutoFindHostnameCompleteCallback(int index, string hostname)
		{
			// An empty hostname leaves the row unchanged. The assignment is made under the queue
			// lock after the bounds check.
			try
			{
				if (_formClosed)
					return;

				if (hostname.Length == 0)
					return;

				lock (_queueRequests)
				{
					// check to see if index is inside of list bounds 
					if (index < 0 || index >= _autoFindItems.Count)
						return;

					_autoFindItems[index].HostName = hostname;
				}
			}
			catch (System.Exception xcpt)
			{
				IoLog.Error(string.Format("Error completing hostname lookup:\n{0}", xcpt.Message), "GetAutoFindHostnameCompleteCallback");
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		//==========================================================================
		private string FormConsensusIdnFromData(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			// Takes each IDN field from the first source present, in the order *IDN?, XML, mDNS,
			// web, web description. Presence means the key exists, so an empty value still wins.
			// Example: ManufacturerFromMdns 'MakerA', ModelFromIdn 'M1', SerialNumberFromXml 'S9'
			// and no firmware keys give 'MakerA,M1,S9,'. Returns null for null or empty data, a
			// missing manufacturer or model, or any exception.
			string idn = string.Empty;
			try
			{
				if (data == null || data.Count == 0)
					return null;

				string manufacturer = string.Empty;
				string model = string.Empty;
				string serial  = string.Empty;
				string firmware = string.Empty;

				// first priority to any values retrieved from an *IDN? response
				if (data.ContainsKey("ManufacturerFromIdn"))
					manufacturer = data["ManufacturerFromIdn"];
				else if (data.ContainsKey("ManufacturerFromXml"))
					manufacturer = data["ManufacturerFromXml"];
				else if (data.ContainsKey("ManufacturerFromMdns"))
					manufacturer = data["ManufacturerFromMdns"];
				else if (data.ContainsKey("ManufacturerFromWeb"))
					manufacturer = data["ManufacturerFromWeb"];
				else if (data.ContainsKey("ManufacturerFromWebDescription"))
					manufacturer = data["ManufacturerFromWebDescription"];
				
				if (data.ContainsKey("ModelFromIdn"))
					model = data["ModelFromIdn"];
				else if (data.ContainsKey("ModelFromXml"))
					model = data["ModelFromXml"];
				else if (data.ContainsKey("ModelFromMdns"))
					model = data["ModelFromMdns"];
				else if (data.ContainsKey("ModelFromWeb"))
					model = data["ModelFromWeb"];
				else if (data.ContainsKey("ModelFromWebDescription"))
					model = data["ModelFromWebDescription"];

				if (data.ContainsKey("SerialNumberFromIdn"))
					serial = data["SerialNumberFromIdn"];
				else if (data.ContainsKey("SerialNumberFromXml"))
					serial = data["SerialNumberFromXml"];
				else if (data.ContainsKey("SerialNumberFromMdns"))
					serial = data["SerialNumberFromMdns"];
				else if (data.ContainsKey("SerialNumberFromWeb"))
					serial = data["SerialNumberFromWeb"];
				else if (data.ContainsKey("SerialNumberFromWebDescription"))
					serial = data["SerialNumberFromWebDescription"];

				// Keys are looked up exactly as written: 'FirwwareRev…' for most sources and
				// 'FirmwareRevFromMdns' for mDNS, matching the writers elsewhere in this class. A
				// new source has to use the same spelling.
				if (data.ContainsKey("FirwwareRevFromIdn"))
					firmware = data["FirwwareRevFromIdn"];
				else if (data.ContainsKey("FirwwareRevFromXml"))
					firmware = data["FirwwareRevFromXml"];
				else if (data.ContainsKey("FirmwareRevFromMdns"))
					firmware = data["FirmwareRevFromMdns"];
				else if (data.ContainsKey("FirwwareRevFromWeb"))
					firmware = data["FirwwareRevFromWeb"];
				else if (data.ContainsKey("FirwwareRevFromWebDescription"))
					firmware = data["FirwwareRevFromWebDescription"];

				// no fallbacks for Manufacturer / Model, we have to get them from somewhere to
				// make a meaningful IDN.
				if (manufacturer.Length > 0 && model.Length > 0)
				{
					// The chosen fields are also saved as '…Derived' keys, which
					// FormInstrumentDescription reads through IdnDerived.
					SaveDerivedIdn(data, manufacturer, model, serial, firmware);
					idn = FormatIdn(manufacturer, model, serial, firmware);
					return idn;
				}
			}
			catch(System.Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Tries the key as given, then its lower-case form. Returns an empty string when neither
		/// exists.
		/// </summary>
		private string FuzzyLookup(string key, Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			if (data.ContainsKey(key))
				return data[key];
			
			string downCaseKey = key.ToLowerInvariant();
			if (data.ContainsKey(downCaseKey))
				return data[downCaseKey];
			return string.Empty;
		}
		/// <summary>
		/// Joins four fields with commas. Empty fields leave adjacent commas, so
		/// ('MakerA','M1','','') gives 'MakerA,M1,,'. Returns empty when both manufacturer and
		/// model are empty, or on any exception.
		/// </summary>
		private string FormatIdn(string manufacturer, string model, 
			                     string serial, string firmware)
		{
			try
			{
				if (manufacturer.Length == 0 && model.Length == 0)
					return string.Empty;

				return string.Format("{0},{1},{2},{3}", manufacturer, model, serial, firmware);
			}
			catch(System.Exception)
			{
			}
			return string.Empty;
		}

		/// <summary>
		/// Overwrites the five '…Derived' keys each time it runs, so the latest consensus replaces
		/// the previous one.
		/// </summary>
		private void SaveDerivedIdn(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data, 
			                        string manufacturer,
									string model,
			                        string serial, 
			                        string firmware)
		{
			data["ManufacturerDerived"] = manufacturer;
			data["ModelDerived"] = model;
			data["SerialNumberDerived"] = serial;
			data["FirwwareRevDerived"] = firmware;
			data["IdnDerived"] = FormatIdn(manufacturer, model, serial, firmware);
		}

		/// <summary>
		/// Rebuilds one row's derived data and copies it onto the row's visible fields. MAC and LXI
		/// class are copied only while still empty; IsLxi and Description are always replaced. Any
		/// exception, such as one from missing InstrData, is swallowed, and later fields keep their
		/// old values.
		/// </summary>
		private void ExtractInstrumentDescriptionFromAvailableData(ItemData info)
		{
			try
			{
				// Use the data to create a consensus choice...
				if (info == null)
					return;
				Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = 
					info.InstrData;

				RollupDataFromAllSources(data);
				FormConsensusIdnFromData(data);
                string stringToSet = null;
				// The MAC is taken only if the row has none yet, so a value set earlier is kept.
				if (info.Mac.Length == 0)
				{
					stringToSet = data.SafeGet("MacAddressDerived");
					info.Mac = stringToSet;
				}

				if (info.LxiClass.Length == 0)
				{
					info.LxiClass = SafeGetDataElement("LxiClassDerived", data);
				}

				info.IsLxi = data.GetBoolean("IsLxiDerived");

                string description = FormInstrumentDescription(data);
                info.Description = description;

			}
			catch(System.Exception)
			{
			}
		}

		/// <summary>
		/// Falls back from DescriptionDerived to IdnDerived to the localized 'no data' text, so it
		/// never returns an empty string.
		/// </summary>
		private string FormInstrumentDescription(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			string desc = data.SafeGet("DescriptionDerived");
			if (desc.Length == 0)
				desc = data.SafeGet("IdnDerived");

			if (desc.Length == 0)
				desc = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");

			return desc;
		}

		/// <summary>
		/// Returns an empty string for a null key or a key that is absent.
		/// </summary>
		private string SafeGetDataElement(string key, Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			if (key == null)
				return string.Empty;
			if (data.ContainsKey(key))
				return data[key];

			return string.Empty;
		}

		/// <summary>
		/// Fills each '…Derived' key from the first source key present. XML comes before web for
		/// MAC, IsLxi, LXI class and LXI version. A derived key with no source is left as it was.
		/// Exceptions are swallowed.
		/// </summary>
		private void RollupDataFromAllSources(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			// Use the data to create a consensus choice...
			try{
				// Description: prefer the XML user description, then the XML
				// description, then mDNS, then the longer of the web values.
				if(data.ContainsKey("UserDescriptionFromXml"))
					data["DescriptionDerived"] = data["UserDescriptionFromXml"];
				else if(data.ContainsKey("DescriptionFromXml"))
					data["DescriptionDerived"] = data["DescriptionFromXml"];
				else if(data.ContainsKey("DescriptionFromMdns"))
					data["DescriptionDerived"] = data["DescriptionFromMdns"];
				else if(data.ContainsKey("DescriptionFromWeb") && data.ContainsKey("TitleFromWeb"))
				{
					// When both a web title and a web description exist, the longer wins and a tie
					// goes to the description. For example, title 'Scope' (5 characters) against
					// description 'Bench scope' (11) gives the description.
					if(data["TitleFromWeb"].Length > data["DescriptionFromWeb"].Length)
						data["DescriptionDerived"] = data["TitleFromWeb"];
					else
						data["DescriptionDerived"] = data["DescriptionFromWeb"];
				}
				else if(data.ContainsKey("DescriptionFromWeb"))
					data["DescriptionDerived"] = data["DescriptionFromWeb"];
				else if(data.ContainsKey("TitleFromWeb"))
					data["DescriptionDerived"] = data["TitleFromWeb"];

				// Mac Address
				if(data.ContainsKey("MacAddressFromXml"))
					data["MacAddressDerived"] = data["MacAddressFromXml"];
				else if(data.ContainsKey("MacAddressFromWeb"))
					data["MacAddressDerived"] = data["MacAddressFromWeb"];

				// Xml or LxiClass
				if(data.ContainsKey("IsLxiFromXml"))
					data["IsLxiDerived"] = data["IsLxiFromXml"];
				else if(data.ContainsKey("IsLxiFromWeb"))
					data["IsLxiDerived"] = data["IsLxiFromWeb"];

				// LXI class and version follow the same XML-before-web order as the MAC address.
				if(data.ContainsKey("LxiClassFromXml"))
					data["LxiClassDerived"] = data["LxiClassFromXml"];
				else if(data.ContainsKey("LxiClassFromWeb"))
					data["LxiClassDerived"] = data["LxiClassFromWeb"];

				// Lxi Version
				if(data.ContainsKey("LxiVersionFromXml"))
					data["LxiVersionDerived"] = data["LxiVersionFromXml"];
				else if(data.ContainsKey("LxiVersionFromWeb"))
					data["LxiVersionDerived"] = data["LxiVersionFromWeb"];
			}
			catch(System.Exception)
			{
			}
		}

		//==========================================================================
		private void HarvestIdnData(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data)
		{
			// Splits the stored *IDN? reply at commas into the four '…FromIdn' keys. A missing or
			// empty reply does nothing.
			string realIdnString = data.SafeGet("RealIdnString");
			if (realIdnString == null || realIdnString.Length == 0)
				return;

			// *IDN? response: Manufacturer,Model,Serial Num,Firmware Rev
			// parse into chunks at the commas
			string[] parts = realIdnString.Split(new char[]{','});
			// Only non-empty parts are stored. 'MakerA,M1,S9,1.0' sets all four keys, 'MakerA,M1'
			// sets two, and 'MakerA,,S9' skips the model. A fifth or later part is ignored.
			if (parts.Length >= 1 && parts[0].Length > 0)
				data["ManufacturerFromIdn"] = parts[0];
			if (parts.Length >= 2 && parts[1].Length > 0)
				data["ModelFromIdn"] = parts[1];
			if (parts.Length >= 3 && parts[2].Length > 0)
				data["SerialNumberFromIdn"] = parts[2];
			if (parts.Length >= 4 && parts[3].Length > 0)
				data["FirwwareRevFromIdn"] = parts[3];
		}

		/// <summary>
		/// Copies each non-empty LxiInfoXml field into its '…FromXml' key; a non-empty LXI class
		/// also sets IsLxiFromXml to "true". Null info or data does nothing.
		/// </summary>
		private void ExtractInstrumentDescriptionFromXmlInfoData(Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data,
			LxiInfoXml info)
		{
			if (info == null)
				return;
			if (data == null)
				return;

			if (info.LxiClass.Length > 0)
			{
				data["LxiClassFromXml"] = info.LxiClass;
				data["IsLxiFromXml"] = "true";
			}

			if (info.Description.Length > 0)
				data["DescriptionFromXml"] = info.Description;

			if (info.UserDescription.Length > 0)
				data["UserDescriptionFromXml"] = info.UserDescription;

			if (info.Model.Length > 0)
				data["ModelFromXml"] = info.Model;

			if (info.SerialNumber.Length > 0)
				data["SerialNumberFromXml"] = info.SerialNumber;

			if (info.Manufacturer.Length > 0)
				data["ManufacturerFromXml"] = info.Manufacturer;

			if (info.FirmwareRevision.Length > 0)
				data["FirwwareRevFromXml"] = info.FirmwareRevision;

			if (info.SpecificationVersion.Length > 0)
				data["LxiVersionFromXml"] = info.SpecificationVersion;

			if (info.MacAddress.Length > 0)
				data["MacAddressFromXml"] = info.MacAddress;

			if (info.DriverUrl.Length > 0)
				data["DriverUrlFromXml"] = info.DriverUrl;

			// A socket port is recorded only when none of the listed addresses ends in '::INSTR'.
			if (info.InstrumentAddressString.Length > 0 && !IsAnyInstr(info.InstrumentAddressString))
			{
				// Seek out a socket connection on the card...
				string socketPortNumber = GetFirstSocket(info.InstrumentAddressString);
				if (socketPortNumber.Length > 0)
				{
					data["IsSocketConnection"] = Boolean.TrueString;
					data["SocketPortNumber"] = socketPortNumber;
				}
			}
		}

		/// <summary>
		/// True when at least one address ends with '::INSTR'. The match is case-sensitive.
		/// </summary>
		private bool IsAnyInstr(string[] instrumentAddress)
		{
            bool anyInstr = false;
			string regExStr = @"::INSTR$";
			Regex re = new Regex(regExStr);
			foreach (string instr in instrumentAddress)
			{
				Match m = re.Match(instr);
				if (m.Success)
				{
					anyInstr = true;
					break;
				}
			}
			return anyInstr;
		}

		/// <summary>
		/// Port of the first address that parses as a socket address, as a string. Empty when there
		/// is none.
		/// </summary>
		private string GetFirstSocket(string[] instrumentAddress)
		{
            string socketNumber = string.Empty;
			foreach (string instr in instrumentAddress)
			{
				int port = GetSocket(instr);
				if (port >= 0)
				{
					socketNumber = port.ToString(); 
					break;
				}
			}

			return socketNumber;
		}

		/// <summary>
		/// The pattern is 'TCPIP', optional board digits, '::', a host of word characters and
		/// hyphens, '::', digits, '::SOCKET'. 'TCPIP0::host-1::5025::SOCKET' gives 5025. A host
		/// containing dots does not match, and a port above 65535 gives -1.
		/// </summary>
		private int GetSocket(string instrumentAddress)
		{
			string regExStr = @"^TCPIP[\d]*::[\w-]+::(\d+)::SOCKET$";
			int socketValue = -1;

			Regex re = new Regex(regExStr);
			Match m = re.Match(instrumentAddress);
			if (m.Success)
			{
				string socketStr = m.Groups[1].Value.ToString();
				if (int.TryParse(socketStr, out socketValue))
				{
					if (socketValue < 0 || socketValue > 0xffff)
						socketValue = -1;
				}
			}
			return socketValue;
		}

		/// <summary>
		/// Runs after the constructors and any SelectManualTab call. It applies the manual prefill,
		/// reads the default socket port from settings, selects the initial tab and its highlighted
		/// image, binds an empty Auto Find list and, unless only the manual tab is shown, starts
		/// discovery.
		/// </summary>
		private void AddLxiInstrumentsDialog_Load(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			// Required to set this here while opening...
			string actionText = ResMgr.GetString("AddLxiInstruments_ActionText");
			DialogAction = actionText;
			DialogActionVisible = true;

			this.ipAddressEditorControlManual.ShowIpAddressOnly = true;

			this.tbHostnameManual.Text = _initialManualHostname;
			// The prefilled IP is used only if it parses as a valid address.
			IPAddressEX ax = IPAddressEX.ParseIpAddress(_initialManualIpAddress);
			if (ax != null && ax.IsValidIpAddress)
				this.ipAddressEditorControlManual.IpAddress = ax.IpAddressString;

			this.cbUseHostname.Checked = _initialManualUseHostname;

			ChangeHostnameIpSelectionState(_initialManualUseHostname);

			this.mtbPortNumberManual.Text = _services.SettingsManager.ConfigSettings.GetValue("LanSocketInstrument.DefaultSocket");
			SocketEditorEnableState(this.cbSocketManual.Checked);
			
			tabControl1.SelectedIndex = _initialTab;
			// Images 0–3 are the normal tab icons and 4–7 the highlighted ones, per the
			// tabImageList keys. With four pages, selected tab n shows image n + 4.
			tabControl1.TabPages[_initialTab].ImageIndex = _initialTab + tabControl1.TabPages.Count;

			// engage search for found LAN devices...
			ResetAutoFindData();

			// ResetAutoFindData has just run in both modes, so _autoFindItems is never null after
			// loading.
			if (!_showOnlyManualTab)
				BeginDiscoverInstruments();

			this.autoFindCountTextBox.Text = string.Empty;
			this.searchCountTextBox.Text = string.Empty;
		}

		private void AddLxiInstrumentsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Raising the flag first makes the timer callback and worker callbacks bail out. The
			// timer is stopped after that.
			_formClosed = true;
			StopQueueProcessor();
		}

        private void AddLxiInstrumentsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
			// The discovery helper is disposed only once the form has closed, after FormClosing
			// has already stopped new queue dispatch.
			if (_lanDiscovery != null)
				_lanDiscovery.Dispose();
        }

		#region Tab backgrounds
		private void tabPage1_Paint(object sender, PaintEventArgs e)
		{
			PaintTabPageBackground(sender, e);
		}

		/// <summary>
		/// Fills the page with a vertical gradient. comp2 is the first color (the top), comp1 the
		/// second (the bottom).
		/// </summary>
		private void PaintTabPageBackground(object sender, PaintEventArgs e)
		{
			if (_formClosed)
				return;

			Color comp1 = Color.FromArgb(0xAB, 0xC6, 0xFB);
			Color comp2 = Color.FromArgb(0x5C, 0x83, 0xCE);
			Rectangle rect = (sender as TabPage).ClientRectangle;
			using (Brush linGradBrush = new LinearGradientBrush(rect, comp2, comp1, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(linGradBrush, rect);
			}
		}

		private void tabPage2_Paint(object sender, PaintEventArgs e)
		{
			PaintTabPageBackground(sender, e);
		}

		private void tabPage3_Paint(object sender, PaintEventArgs e)
		{
			PaintTabPageBackground(sender, e);
		}

		private void tabPage4_Paint(object sender, PaintEventArgs e)
		{
			PaintTabPageBackground(sender, e);
		}
		#endregion

		#region Tab1 Toolbox (delete search box contents...)
		private void pbDeleteSearchText_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			// Clearing the box raises TextChanged, which removes the grid filter.
			tbSearch.Text = string.Empty;
		}
		#endregion

		#region Tab3 Toolbox (delete search box contents...)
		private void pbTab3DeleteSearchText_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			tbTab3Search.Text = string.Empty;
		}
		#endregion

        private void btnFindAgain_Click(object sender, EventArgs e)
        {
			if (_formClosed)
				return;

			// Disabled here. aiAutoFind_ActivityComplete enables it again when the activity
			// counter drains.
			btnFindAgain.Enabled = false;
			ResetAutoFindData();
			BeginDiscoverInstruments();
        }

		private void tbSearch_TextChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;
			// Assigning Filter re-runs ItemFilter over the Auto Find rows.
			_autofindBindingListView.Filter = this.tbSearch.Text;
		}

		private void tbTab3Search_TextChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;
			_searchBindingListView.Filter = tbTab3Search.Text;
		}

		private void lanDgvAutoFind_InstrumentWebPageRequestEvent(int row)
		{
			if (_formClosed)
				return;
			ShowWebPage(row, _autofindBindingListView);
		}

		private void lanDgvSearch_InstrumentWebPageRequestEvent(int row)
		{
			if (_formClosed)
				return;
			ShowWebPage(row, _searchBindingListView);
		}
        
        /// <summary>
        /// row is a position in the filtered view, not in the underlying list, so the item is read
        /// through the view. Process.Start with an http address hands it to the shell's default
        /// handler, and any failure is ignored.
        /// </summary>
        private void ShowWebPage(int row, ItemDataBindingListView view)
        {
			if (row >= 0 && row < view.Count)
			{
				string address = CreateInstrumentWebAddress(view[row].HostInfo);
                if (address.Length == 0)
                    return;
                try
                {
                    Process.Start(address);
                }
                catch
                {
                    // no browser installed, safely handle a dud web click...
                }
            }
        }

		private void backgroundWorkerAutoFind_DoWork(object sender, DoWorkEventArgs e)
		{
			BeginDiscoverInstrumentsWorker();
		}

		private void backgroundWorkerAutoFind_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
        }

		#region  Tab1/Tab3 CheckBoxs
		private void cbAllowIdnAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			_allowIdnAsLastResortAuto = this.cbAllowIdnAuto.Checked;
		}

		private void cbAllowIdnSearch_CheckedChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;
			_allowIdnAsLastResortSearch = this.cbAllowIdnSearch.Checked;
		}
		#endregion


		#region TabControl callbacks - add the center glow definer
		private void tabControl1_Selected(object sender, TabControlEventArgs e)
		{
			// add the decorator to the current tab
			int selectedTabIndex = e.TabPageIndex;
			SetTabSelectedImage(selectedTabIndex);
		}

		private void tabControl1_Deselected(object sender, TabControlEventArgs e)
		{
			if (_formClosed)
				return;

			// When only the manual tab is allowed, a deselected tab gets its plain icon and the
			// manual tab keeps its highlight. SetTabUnselectedImage then applies the plain icon
			// index to whichever tab is selected.
			if (_showOnlyManualTab)
			{
				if (e.TabPageIndex != _initialTab)
					e.TabPage.ImageIndex = e.TabPageIndex;
				else
					SetTabSelectedImage(_initialTab);
			}
			
			SetTabUnselectedImage(e.TabPageIndex);
		}

		private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (_formClosed)
				return;

			// Cancelling Selecting keeps the user on the manual tab when only that tab is offered.
			if (_showOnlyManualTab && e.TabPageIndex != _initialTab)
				e.Cancel = true;
		}

		private void SetTabSelectedImage(int tabIndex)
		{
			if (_formClosed)
				return;

			if (tabIndex < 0 || tabIndex >= this.tabControl1.TabPages.Count)
				return;

			// The highlight image index is the tab index plus the page count, so with four pages,
			// tab 1 uses image 5.
			tabControl1.SelectedTab.ImageIndex = tabIndex + tabControl1.TabPages.Count;
		}

		private void SetTabUnselectedImage(int tabIndex)
		{
			if (_formClosed)
				return;

			if (tabIndex < 0 || tabIndex >= this.tabControl1.TabPages.Count)
				return;

			tabControl1.SelectedTab.ImageIndex = tabIndex;
		}
		#endregion

		private void aiAutoFind_ActivityComplete(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			btnFindAgain.Enabled = true;
		}

		private void aiAutoFind_ActivityBegin(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			btnFindAgain.Enabled = false;
		}

		/// <summary>
		/// Delegate types for calls marshaled onto the UI thread through Control.Invoke and
		/// BeginInvoke.
		/// </summary>
		private delegate void StartAutoFindActivityIndicatorInternalDelegate();

		private delegate void StopAutoFindActivityIndicatorInternalDelegate();

		private delegate void DecrementAutoFindActivityCountInternalDelegate();

		private delegate void IncrementAutoFindActivityCountInternalDelegate();

		private delegate void SetControlTextDelegate(Control textControl, string text);

		private delegate void SetCheckboxValueDelegate(CheckBox checkBox, bool value);

		private void SetControlText(Control textControl, string text)
		{
			if (_formClosed)
				return;

			textControl.Text = text;
		}

		private void SetCheckboxValue(CheckBox checkBox, bool value)
		{
			if (_formClosed)
				return;

			checkBox.Checked = value;
		}

		private delegate void updateFoundCountTextDelegate(TextBox tb, int count);
		
		/// <summary>
		/// Uses the singular resource for exactly one item and the plural resource otherwise,
		/// including zero. The resource text receives the count at {0}.
		/// </summary>
		private void updateFoundCountText(TextBox tb, int count)
		{
            if (_formClosed)
                return;
			string idResource = count == 1 ? "AddLxiInstrumentsDialog_FoundOneInstrumentDisplay" : "AddLxiInstrumentsDialog_FoundInstrumentsDisplay";
			string msg = ResMgr.GetString(idResource);
			string result = string.Format(msg, count.ToString());
				
			tb.Text = result;
		}

		private delegate void noDevicesFoundTextDelegate(TextBox tb);

		private void noDevicesFoundText(TextBox tb)
		{
            if (_formClosed)
                return;

            string result = ResMgr.GetString("AddLxiInstrumentsDialog_NoFoundInstrumentsDisplay");

			tb.Text = result;
		}

		#region ManualTab
		/// <summary>
		/// Builds the VISA address from the interface's VisaInterfaceId: 'id::host::port::SOCKET'
		/// when socket is ticked and the port is valid, else 'id::host::inst0::INSTR'. Returns null
		/// with no manual item, empty host text, or an element that is not a TCPIP interface. An
		/// invalid port gives an empty string instead.
		/// </summary>
		private string GetManualVisaAddress(string hostname)
		{
            string hostnameFormat = hostname;
            
			if (_manualItem == null)
				return null;

			if (hostname.Length == 0)
				return null;

			IocInterfaceTcpip iface = m_IocElement as IocInterfaceTcpip;
			if (iface == null)
				return null;

			// if we have an interface name at the front... take it off...
			int ndxColon = hostname.IndexOf(':');
			if (ndxColon >= 0)
				hostnameFormat = hostname.Substring(ndxColon);

			string visaIfaceId = iface.VisaInterfaceId;
			string visaAddress = string.Empty;

			if (this.cbSocketManual.Checked)
			{
                const int MAX_SOCKET_LISTENER = 65535;
				int socket = GetSocketPort(this.mtbPortNumberManual.Text);
				if (socket >= 0 && socket <= MAX_SOCKET_LISTENER)
				{
					visaAddress = string.Format("{0}::{1}::{2}::SOCKET", 
						visaIfaceId, 
						hostnameFormat, 
						socket.ToString());
				}
			}
			else
			{
				visaAddress = FormInstrVisaName(hostnameFormat, visaIfaceId);
			}

			return visaAddress;
		}

		private static string FormInstrVisaName(string hostname, string interfaceName)
		{
			string visaAddress = 
				string.Format("{0}::{1}::inst0::INSTR", 
					interfaceName,
					hostname);
			return visaAddress;
		}

        /// <summary>
        /// Returns a port from 0 to 65535 after trimming, or Int32.MinValue for null, empty,
        /// non-numeric or out-of-range text, so callers test for &gt;= 0. ' 5025 ' gives 5025,
        /// while '70000' gives Int32.MinValue.
        /// </summary>
        private int GetSocketPort(string portString)
		{
			int portNum = -1;
			if (portString == null || portString.Length == 0)
				return Int32.MinValue;

			bool success = Int32.TryParse(portString.Trim(), out portNum);
			if (!success)
				return Int32.MinValue;

            const int MAX_SOCKET_VALUE = 65535;
            if (portNum < 0 || portNum > MAX_SOCKET_VALUE)
				return Int32.MinValue;

			return portNum;
		}

		/// <summary>
		/// Returns the text that identifies the device, which is the trimmed hostname or the IP
		/// string. It replaces _manualItem with a new item and an empty dictionary. In IP mode, a
		/// null editor value gives an empty string and an item built from null.
		/// </summary>
		private string SetupManualDevice()
		{
			string identificationString = string.Empty;

			// Parse what was entered on the manual dialog... should be 
			// a hostname or a dotted IP address.
			IPAddressEX instr = null;
            if (this.cbUseHostname.Checked)
            {
				identificationString = tbHostnameManual.Text.Trim();
				instr = IPAddressEX.ParseHostname(identificationString);
            }
            else
            {
				instr = ipAddressEditorControlManual.IpAddressEx;
				if (instr != null)
					identificationString = instr.IpAddressString;
            }

			_manualItem = new ItemData(instr);

			_manualItem.InstrData = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();

			return identificationString;
		}

		/// <summary>
		/// Hides the status icon and labels when the address is empty or differs from the last one
		/// tested, so a result never stays beside an address it wasn't produced for.
		/// </summary>
		private void ResetManualStatus(string newVisaAdddress)
		{
			if (_formClosed)
				return;

			if (newVisaAdddress.Length == 0 || 
				newVisaAdddress != _previousManualVisaAddress)
			{
				this.pbStatusManual.Visible = false;
                this.lblConnectionStatusManual.Visible = false;
                this.lblIdentificationManual.Visible = false;
			}
			_previousManualVisaAddress = newVisaAdddress;
		}

        //==========================================================================
        /// <summary>
        /// Sets the manual search state messages in the GUI.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="message">The message.</param>
		private void SetManualStatusMessage(int index, string message)
		{
			// Image indexes follow the m_statusImageList keys: 0 check, 1 error, 2 warning, 3
			// unknown. An index out of range hides the icon, but the message is still shown.
			if (_formClosed)
				return;

			if (index >= 0 && index < this.m_statusImageList.Images.Count)
			{
				this.pbStatusManual.Image = this.m_statusImageList.Images[index];
				this.pbStatusManual.Visible = true;
			}
			else
				this.pbStatusManual.Visible = false;

			this.lblConnectionStatusManual.Text = message;
			this.lblConnectionStatusManual.Visible = true;
		}

		private void cbSocketManual_CheckedChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			SocketEditorEnableState(this.cbSocketManual.Checked);
		}

		private void SocketEditorEnableState(bool enabled)
		{
			if (_formClosed)
				return;

			this.mtbPortNumberManual.Enabled = enabled;
		}

		/// <summary>
		/// Runs a synchronous presence test on the UI thread, passing 2000 to IsInstrumentPresent.
		/// Only a Present result ticks the select checkbox; every other result, and any exception,
		/// clears it. The test device is closed in finally.
		/// </summary>
		private void btnTestConnectionManual_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			// Parse what was entered on the manual dialog... should be 
			// a hostname or a dotted IP address.
			string hostname = SetupManualDevice();
			string visaAddress = GetManualVisaAddress(hostname);

			string statusMessage;

			// No address could be built. The message is chosen from what was entered, and the
			// select box is cleared.
			if (visaAddress == null)
			{
				if (cbUseHostname.Checked && tbHostnameManual.Text.Trim().Length == 0)
				{
					statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_MissingHostname");
					SetManualStatusMessage(3, statusMessage);
				}
				else if (cbUseIpAddress.Checked && (ipAddressEditorControlManual.IpAddressEx == null ||
							!ipAddressEditorControlManual.IpAddressEx.IsValidIpAddress))
				{
					statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_BadAddress");
					SetManualStatusMessage(3, statusMessage);
				}
				else if (cbSocketManual.Checked)
				{
					statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_BadPortNumber");
					SetManualStatusMessage(1, statusMessage);
				}
				else
				{
					statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_BadAddress");
					SetManualStatusMessage(1, statusMessage); 
				}
				this.cbSelectManualDevice.Checked = false;
				return;
			}

			ResetManualStatus(visaAddress);

			TestDevice testDevice = TestDevice.CreateInstance();
			if (testDevice == null)
				return;

			TestStatus result = TestStatus.ResourceNotFound;
			try
			{
				result = testDevice.IsInstrumentPresent(visaAddress, 2000);
				// The checkbox is cleared before the switch, so only the Present case ends up
				// ticked.
				this.cbSelectManualDevice.Checked = false;

				switch (result)
				{
					case TestStatus.Present:
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_InstrumentPresent");
						SetManualStatusMessage(0, statusMessage);
						this.cbSelectManualDevice.Checked = true;
						break;
					case TestStatus.CannotConnect :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_CouldNotConnect");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
					case TestStatus.NotInstrument :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_CouldNotConnect");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
					case TestStatus.HostNotFound :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_HostnameNotFound");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
					case TestStatus.NotInterface :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_NoTcpipInterface");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
					case TestStatus.ResourceNotFound :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_ResourceNotFound");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
					default :
						statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_ErrorOpening");
						SetManualStatusMessage(1, statusMessage);
						this.cbSelectManualDevice.Checked = false;
						break;
				}
			}
			catch
			{
				statusMessage = ResMgr.GetString("AddLxiInstrumentsDialog_ErrorOpening");
				SetManualStatusMessage(1, statusMessage);
				this.cbSelectManualDevice.Checked = false;
			}
			finally
			{
				testDevice.Close();
			}
		}

		/// <summary>
		/// The first option queues an XML info fetch and returns at once, leaving
		/// XmlManualInfoRequestCallback to finish. The second sends *IDN? synchronously on the UI
		/// thread under a wait cursor. The third does nothing here. Exceptions are swallowed, and
		/// the cursor is restored and the device closed in finally.
		/// </summary>
		private void btnIdentifyManual_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			// Parse what was entered on the manual dialog... should be 
			// a hostname or a dotted IP address.
			string hostname = SetupManualDevice();
			string visaAddress = GetManualVisaAddress(hostname);
			if (visaAddress == null)
				return;

			ResetManualStatus(visaAddress);
			
            TestDevice testDevice = TestDevice.CreateInstance();
			if (testDevice == null)
				return;

			Cursor saveCursor = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.lblIdentificationManual.Text = string.Empty;
				_manualItem.InstrData["ManualVerificationState"] = "unknown";
				if (this.rbIdnManual1.Checked)
				{
					// show 'async start' indicator:
					string identificationString = ResMgr.GetString("AddLxiInstrumentsDialog_BeginAsyncInfoFetch");
					this.lblIdentificationManual.Text = identificationString;
					this.lblIdentificationManual.Visible = true;

					string infoFile = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.InfoFilePath");
					string url = LxiInfoXml.MakeInfoUrl(hostname, infoFile);
					string timeoutString = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.Timeout");
					InstrumentXmlInfoData data = new InstrumentXmlInfoData(0, 
						url,
				        XmlManualInfoRequestCallback,
						timeoutString);
									
					// Index 0 is passed because the manual callbacks ignore it and use
					// _manualItem.
					WorkItem item = new WorkItem(0, InstrumentXmlInfoRequest, data);
					AddQueuedWorkItem(item);
				}
				else if (this.rbIdnManual2.Checked)
				{
					// SetupManualDevice has just created this dictionary, so the key is not
					// present yet.
					_manualItem.InstrData.Add("RealIdnRequested", Boolean.TrueString);

					IocInterfaceTcpip ifaceModel = m_IocElement as IocInterfaceTcpip;
					if (ifaceModel == null)
						return;

					// Uses the interface's connect timeout rather than the fixed 2000 of the
					// connection test.
					string idnString = testDevice.IdentifyInstrument(visaAddress, ifaceModel.ConnectTimeoutMs);
					if (idnString == null || idnString.Length == 0)
					{
						string identificationString = ResMgr.GetString("AddLxiInstrumentsDialog_NoIdnResponse");
						this.lblIdentificationManual.Text = identificationString;
						this.lblIdentificationManual.Visible = true;
						_manualItem.InstrData["ManualVerificationState"] = "failed";
						_manualItem.InstrData["ManualVerificationFailureReason"] = "No *IDN? response";
					}
					else
					{
						this.lblIdentificationManual.Text = idnString;
						this.lblIdentificationManual.Visible = true;

						_manualItem.InstrData["RealIdnDone"] = Boolean.TrueString;
						_manualItem.InstrData["RealIdnString"] = idnString;
						_manualItem.InstrData["ManualVerificationState"] = "verified-IDN";
						HarvestIdnData(_manualItem.InstrData);
						FormConsensusIdnFromData(_manualItem.InstrData);
						this.cbSelectManualDevice.Checked = true;
					}
				}
			}
			catch (System.NullReferenceException)
			{ 
				//ignore exception from early instruments which don't support * / ? queries
			}
			catch
			{
				// ignore a failed (exceptional) test for identification
			}
			finally
			{
				this.Cursor = saveCursor;
				testDevice.Close();
			}

		}

		/// <summary>
		/// The text returned by SetupManualDevice is parsed as a hostname again, even in IP mode,
		/// where it holds the IP string.
		/// </summary>
		private void btnWebManual_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			IPAddressEX instr = null;
			// Parse what was entered on the manual dialog... should be 
			// a hostname or a dotted IP address.
			string hostname = SetupManualDevice();

			// An empty entry gives no address, and the click does nothing.
			if (hostname.Length > 0)
				instr = IPAddressEX.ParseHostname(hostname);
            if (instr == null)
                return;

			// Create new web item to go to
			string address = CreateInstrumentWebAddress(instr);
			if (address.Length == 0)
				return;

			try
			{
				Process.Start(address);
			}
			catch
			{
				// no browser installed, safely handle a dud web click...
			}
		}

		private void mtbPortNumberManual_TextChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			ValidateManualPort();
		}

		/// <summary>
		/// Runs on every change to the port box, so an empty or out-of-range port shows an error
		/// right away. A valid port clears the error and releases the control.
		/// </summary>
		private bool ValidateManualPort()
		{
			if (_formClosed)
				return false;

			int socket = GetSocketPort(this.mtbPortNumberManual.Text);
			if (socket < 0)
			{
				string errorMessage = ResMgr.GetString("AddLxiInstrumentDialog_SocketValueError");
				m_manualErrorProvider.SetError(this.mtbPortNumberManual, errorMessage);
				AddErrorControl(this.mtbPortNumberManual);
				return false;
			}
			else
			{
				m_manualErrorProvider.SetError(this.mtbPortNumberManual, string.Empty);
				RemoveErrorControl(this.mtbPortNumberManual);
				return true;
			}
		}

		private void cbUseHostname_CheckedChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			ChangeHostnameIpSelectionState(this.cbUseHostname.Checked);
		}

		private void cbUseIpAddress_CheckedChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			ChangeHostnameIpSelectionState(!this.cbUseIpAddress.Checked);
		}

		private void tbHostnameManual_TextChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;
			ResetManualStatus(string.Empty);
		}

		private void ipAddressEditorControlManual_IpAddressChanged(object sender, EventArgs e)
		{
			if (_formClosed)
				return;
			ResetManualStatus(string.Empty);
		}

		/// <summary>
		/// Keeps the two checkboxes mutually exclusive. Setting Checked raises their CheckedChanged
		/// handlers, which call back into this method. The recursion stops because a CheckBox
		/// raises the event only when its value actually changes.
		/// </summary>
		private void ChangeHostnameIpSelectionState(bool useHostname)
		{
			if (_formClosed)
				return;

			this.cbUseHostname.Checked = useHostname;
			this.tbHostnameManual.Enabled = useHostname;
			this.cbUseIpAddress.Checked = !useHostname;
			this.ipAddressEditorControlManual.ReadOnly = useHostname;

			if (useHostname) 
			{
				this.ipAddressEditorControlManual.EnableHostnameEdit();
			} 
			else 
			{
				this.ipAddressEditorControlManual.EnableIPEdit();
			}

			ResetManualStatus(string.Empty);
		}


		#endregion

		#region SearchTab
		/// <summary>
		/// The guess dialog supplies a range. Both ends must be non-null before either editor is
		/// updated.
		/// </summary>
		private void btnGuessAddresses_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			LANAddressGuessDialog dlg = 
				new LANAddressGuessDialog(_services);
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				IPAddressEX ipAddr1 = dlg.StartValue;
				IPAddressEX ipAddr2 = dlg.EndValue;
				if(ipAddr1 == null || ipAddr2 == null)
					return;
				this.ipAddressEditorControlStart.IpAddress = ipAddr1.IpAddressString;
				this.ipAddressEditorControlEnd.IpAddress = ipAddr2.IpAddressString;
			}
		}

		//==========================================================================
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Cancels any running sweep, then checks that start and end both exist and that start
			// is below end. It reads the ping delay and starts a new asynchronous sweep that
			// reports through SearchItemCallback.
			if (_formClosed)
				return;

			this.m_searchInfoProvider.SetError(this.ipAddressEditorControlEnd, string.Empty);

			// cancel first search:
			CancelSearch();

			_allowIdnAsLastResortSearch = this.cbAllowIdnSearch.Checked;

			_searchStart = this.ipAddressEditorControlStart.IpAddressEx;
			_searchEnd = this.ipAddressEditorControlEnd.IpAddressEx;

			if (_searchStart == null || _searchEnd == null)
			{
				this.m_searchInfoProvider.SetError(
					this.ipAddressEditorControlEnd, 
					ResMgr.GetString("AddLxiInstrumentsDialog_SearchRangeError"));
				return;
			}

			if (_searchStart.CompareTo(_searchEnd) >= 0)
			{
				this.m_searchInfoProvider.SetError(
					this.ipAddressEditorControlEnd, 
					ResMgr.GetString("AddLxiInstrumentsDialog_SearchRangeEmpty"));
				return;	
			}

			int pingDelay;
			// Falls back to 250 ms when the setting is missing or not numeric.
			if (!int.TryParse(_services.SettingsManager.ConfigSettings.GetValue("VisaDiscovery.TcpipInstrumentPingDelay"), out pingDelay))
			{
				pingDelay = 250;  // default to 250 mSec if we don't have a good value...
			}

			// Rows are reset before the sweep starts, so its first report lands in the new list.
			ResetSearchData();
			try
			{
				// The searcher's Cancel flag is cleared before the sweep begins.
				_searcher = NonLocalServerSearch.CreateInstance(SearchItemCallback);
				_searcher.Cancel = false;
				_searcher.PingTimeoutMilliseconds = pingDelay;
				_searcher.GetNonLocalServersOnePassBeginInvoke(_searchStart, _searchEnd);
			}
			catch (System.Exception)
			{
				// A failure to start reverts the controls to the idle state.
				ConfigureSearchUiState(false);
			}
		}

		/// <summary>
		/// Search version of ResetAutoFindData. It detaches the old list's handler, builds a new
		/// list and view, rebinds the grid and reapplies the filter text.
		/// </summary>
		private void ResetSearchData()
		{
			if (_formClosed)
				return;

			this.searchCountTextBox.Text = string.Empty;
			if (_searchItems != null)
				_searchItems.ListChanged -= _searchItems_ListChanged;

			_searchItems = new ItemDataBindingList();
			// register for list changes
			_searchItems.ListChanged += _searchItems_ListChanged;

			_searchBindingListView = new ItemDataBindingListView(ItemFilter);
			_searchBindingListView.DataSource = _searchItems;
			_searchBindingListView.SynchronizingObject = this.lanDgvSearch;
			_searchBindingSource.DataSource = _searchBindingListView;
			this.lanDgvSearch.DataSource = _searchBindingSource;
			_searchBindingListView.Filter = this.tbTab3Search.Text;
		}
		private void _searchItems_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (_formClosed)
				return;

			// BeginInvoke keeps the thread that added the row from waiting on the UI.
			this.searchCountTextBox.BeginInvoke(
				new updateFoundCountTextDelegate(updateFoundCountText),
				new object[]{this.searchCountTextBox, _searchItems.Count});
		}
		//==========================================================================
		private void btnStopSearch_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			CancelSearch();
		}

		/// <summary>
		/// Signals the running searcher to stop and forgets it. SearchItemCallback handles a
		/// Canceled report by restoring the idle controls.
		/// </summary>
		private void CancelSearch()
		{
			if (_formClosed)
				return;

			lock (_searchCallbackLock)
			{
				if (_searcher != null)
				{
					_searcher.Cancel = true;
					_searcher = null;
				}
			}
		}

		//==========================================================================
		private void ConfigureSearchUiState(bool searching)
		{
			// Skips the work when the requested state equals the last one applied.
			if (_searchUiRunningState == searching)
				return;

			ConfigureSearchControls(searching);
			_searchUiRunningState = searching;
		}

		/// <summary>
		/// Start and Stop enable opposite to each other, and progress widgets show only while
		/// searching. Leaving the running state clears the label and resets the bar to 0.
		/// </summary>
		private void ConfigureSearchControls(bool beginSearch)
		{
			this.m_searchInfoProvider.SetError(this.ipAddressEditorControlEnd, string.Empty);
			btnSearch.Enabled			= !beginSearch;
			btnStopSearch.Enabled		= beginSearch;
			this._searchProgressBar.Visible		= beginSearch;
			this._lblSearchItem.Visible			= beginSearch;
			if (!beginSearch)
			{
				this._lblSearchItem.Text = string.Empty;
				this._searchProgressBar.Value = 0;
			}
			btnGuessAddresses.Enabled	= !beginSearch;
		}

		//==========================================================================
		private void SearchItemCallback(NonLocalServerSearch server, 
			                            IPAddressEX foundItem, 
										int index, 
										int ipRange, 
										NonLocalServerSearch.Reason action)
		{
			// Called by the searcher from its own thread. Each UI change goes through
			// btnSearch.Invoke, which blocks the searcher until it is done. Canceled and Finished
			// restore the idle controls and Beginning shows the running ones. Progress reports
			// reassert the running state, which ConfigureSearchUiState makes cheap.
			if (_formClosed)
				return;

			if (action == NonLocalServerSearch.Reason.Canceled)
			{
				ConfigureSearchFinishedDelegate configSearch1 = new ConfigureSearchFinishedDelegate(ConfigureSearchFinished);
				this.btnSearch.Invoke(configSearch1);
				return;
			}

			if (action == NonLocalServerSearch.Reason.Beginning)
			{
				ConfigureSearchBeginDelegate configSearch2 = new ConfigureSearchBeginDelegate(ConfigureSearchBegin);
				this.btnSearch.Invoke(configSearch2);
				return;
			}

			if (action == NonLocalServerSearch.Reason.Finished)
			{
				ConfigureSearchFinishedDelegate configSearch3 = new ConfigureSearchFinishedDelegate(ConfigureSearchFinished);
				this.btnSearch.Invoke(configSearch3);
				return;
			}

			// Progress and Found reports need an address and a non-negative index; others are
			// dropped.
			if (foundItem == null)
				return;

			if (index < 0)  // out of bounds
				return;
			// Pinging and Checking or Skipping differ only in the label text they produce.
			if (action == NonLocalServerSearch.Reason.Pinging)
			{
				ConfigureSearchBeginDelegate searchStatusUpdatePing = new ConfigureSearchBeginDelegate(ConfigureSearchBegin);
				this.btnSearch.Invoke(searchStatusUpdatePing);
				ShowPingProgressDelegate showPing = new ShowPingProgressDelegate(ShowPingProgress);
				this.btnSearch.Invoke(showPing, new object[]{foundItem, index, ipRange});
				return;
			}
			if (action == NonLocalServerSearch.Reason.Checking || 
				action == NonLocalServerSearch.Reason.Skipping)
			{
				ConfigureSearchBeginDelegate searchStatusUpdateProbeSkip = new ConfigureSearchBeginDelegate(ConfigureSearchBegin);
				this.btnSearch.Invoke(searchStatusUpdateProbeSkip);
				ShowSearchProgressDelegate showProgress = new ShowSearchProgressDelegate(ShowSearchProgress);
				this.btnSearch.Invoke(showProgress, new object[]{foundItem, index, ipRange});
				return;
			}
			
			else if (action == NonLocalServerSearch.Reason.Found)
			{
				// A found address is not listed yet. A validation work item is queued, and only
				// ValidateHostForSearchInternal adds the row once inst0 answers.
				ConfigureSearchBeginDelegate searchStatusUpdateFound = new ConfigureSearchBeginDelegate(ConfigureSearchBegin);
				this.btnSearch.Invoke(searchStatusUpdateFound);
				int serverInfoRequestId = 0; 
				// validate that we can attach to this item, before activating it in the list 
				ItemData item = new ItemData(foundItem);
				// Holding the search lock while queuing orders this against CancelSearch.
				lock(_searchCallbackLock)
				{
					HostnameValidateData payload = new HostnameValidateData(serverInfoRequestId, foundItem, item);

					WorkItem wi = new WorkItem(serverInfoRequestId, SearchHostnameValidateRequest, payload);
					AddQueuedWorkItem(wi);
				}
			}
		}

		/// <summary>
		/// Runs on a pool thread as the worker for SearchHostnameValidateRequest, so it releases
		/// its own service slot at the start instead of in a callback. A host that answers inst0
		/// within RemoteInstrumentTimeout seconds becomes a row, then gets hostname and XML info
		/// lookups keyed by its new index.
		/// </summary>
		public void ValidateHostForSearchInternal(object request)
		{
			if (_formClosed)
				return;
			
			DecrementServerProcessCount();

			if (_formClosed)
				return;
			
			if (request == null)
				return;
			
			HostnameValidateData searchValidPayload = request as HostnameValidateData;

			if (searchValidPayload == null)
				return;

			if (_lanDiscovery == null)
				return;

			// Blocks this pool thread for up to RemoteInstrumentTimeout seconds. The validation
			// occupies a slot only until the decrement above, so it does not count against the
			// limit while waiting.
			if (_lanDiscovery.RemoteNameRespondsWithTimeout(searchValidPayload.Host, 
				"inst0", new TimeSpan(0, 0, RemoteInstrumentTimeout)))
			{
				ItemData item = new ItemData(searchValidPayload.Host);
				if(IsAceConfigured(item.HostInfo))
				{
					item.IsAceConfigured = true;
				}
				// The index returned here identifies the row in both the hostname callback and the
				// XML callback.
				int index = DataSourceAddItem(_searchItems, item);
				QueueHostnameRequest(index, 
					item.HostInfo, 
					GetSearchHostnameCompleteCallback);

				string xmlLastPath = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.InfoFilePath");
				string xmlLastTimeout = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.Timeout");
				string url = LxiInfoXml.MakeInfoUrl(searchValidPayload.Host.IpAddressString, xmlLastPath);
				InstrumentXmlInfoData data = 
					new InstrumentXmlInfoData(index, 
					url,
                    XmlSearchInfoCompleteCallback,
					xmlLastTimeout);

				WorkItem wi = 
					new WorkItem(index, InstrumentXmlInfoRequest, data);

				AddQueuedWorkItem(wi);
			}
		}

		/// <summary>
		/// Search version of the hostname callback. It writes under the queue lock after checking
		/// bounds, a null row and an empty name.
		/// </summary>
		private void GetSearchHostnameCompleteCallback(int index, string hostname)
		{
			try
			{
				if (_formClosed)
					return;

				lock (_queueRequests)
				{
					// check to see if index is inside of list bounds 
					if (index < 0 || index >= _searchItems.Count)
						return;

					if (_searchItems[index] == null)
						return;

					if (hostname == null || hostname.Length == 0)
						return;

					_searchItems[index].HostName = hostname;
				}
			}
			catch (System.Exception xcpt)
			{
				IoLog.Error(string.Format("Error completing hostname lookup:\n{0}", xcpt.Message), "GetSearchHostnameCompleteCallback");
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		/// <summary>
		/// Search version of the *IDN? callback. It also sets RealIdnRequested on the row and does
		/// not touch the Auto Find activity counter.
		/// </summary>
		private void GetIdnSearchCallback(int index, string idn)
		{
			try
			{
				if (_formClosed)
					return;
				if (index < 0 || index >= _searchItems.Count)
					return;

				if (idn == null || idn.Length == 0)
				{
					string description = ResMgr.GetString("AddLxiInstrumentsDialog_NoDataAvailable");
					_searchItems[index].Description = description;
				}
				else
				{
					Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = _searchItems[index].InstrData;
					if (data == null)
					{
						data = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
						_searchItems[index].InstrData = data;
					}
					// Marking the IDN as both requested and done lets GetSelectedInstruments pass
					// it through for this row.
					data["RealIdnRequested"] = Boolean.TrueString;
					data["RealIdnDone"] = Boolean.TrueString;
					data["RealIdnString"] = idn;
					HarvestIdnData(data);
					ExtractInstrumentDescriptionFromAvailableData(_searchItems[index]);
				}
			}
			finally
			{
				DecrementServerProcessCount();
			}
		}

		private delegate void ShowSearchProgressDelegate(IPAddressEX ipAddressEx, int index, int ipRange);
		/// <summary>
		/// Sets the bar to the range 0..ipRange with value index, so index 25 of 100 shows a
		/// quarter, and names the address being checked.
		/// </summary>
		private void ShowSearchProgress(IPAddressEX ipAddressEx, int index, int ipRange)
		{
			if (_formClosed)
				return;
			this._searchProgressBar.Minimum = 0;
			this._searchProgressBar.Maximum = ipRange;
			this._searchProgressBar.Value = index;
			string message = 
				ResMgr.GetString("AddLxiInstrumentsDialog_ManualSearchProgressMessage");
			this._lblSearchItem.Text = string.Format(message, ipAddressEx.IpAddressString);
			this._lblSearchItem.Visible = true;
		}

		private delegate void ShowPingProgressDelegate(IPAddressEX ipAddressEx, int index, int ipRange);
		/// <summary>
		/// Same as ShowSearchProgress, but the label text is a fixed 'Pinging:' format instead of a
		/// resource.
		/// </summary>
		private void ShowPingProgress(IPAddressEX ipAddressEx, int index, int ipRange)
		{
            if (_formClosed)
                return;
            this._searchProgressBar.Minimum = 0;
            this._searchProgressBar.Maximum = ipRange;
            this._searchProgressBar.Value = index;
            this._lblSearchItem.Text = string.Format("Pinging: {0}", ipAddressEx.IpAddressString);
            this._lblSearchItem.Visible = true;
        }
		
		/// <summary>
		/// Invoke targets for SearchItemCallback. Both go through ConfigureSearchUiState, which
		/// ignores repeats.
		/// </summary>
		private delegate void ConfigureSearchBeginDelegate();
		private void ConfigureSearchBegin()
		{
			ConfigureSearchUiState(true);
		}

		private delegate void ConfigureSearchFinishedDelegate();
		private void ConfigureSearchFinished()
		{
			ConfigureSearchUiState(false);
		}
		#endregion
		/// <summary>
		/// Creates a new instrument on the interface and shows its properties dialog. Meanwhile the
		/// queue is limited to one concurrent lookup, and the previous limit is restored in
		/// finally. OK keeps the new instrument and address and flags its data; Cancel restores the
		/// previous instrument, address and data.
		/// </summary>
		private void btnOtherLan_Click(object sender, EventArgs e)
		{
			if (_formClosed)
				return;

			IocInterfaceTcpip ifaceModel = m_IocElement as IocInterfaceTcpip;
			if (ifaceModel == null)
				return;

			IPAddressEX savedAddress = _other;
			Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary savedData = _otherData;
			IocInstrument savedOther = _otherInstrument;
			_otherInstrument = ifaceModel.NewInstrument();
			_otherInstrument.New = false;
            // Used only if SetMaxServerThreadCount throws before returning.
            const int DEFAULT_SERVER_THREAD_COUNT = 6;
			int saveThreadCount = DEFAULT_SERVER_THREAD_COUNT;
			try
			{
				// Returns the limit that was in effect, so the finally block can restore it.
				saveThreadCount = SetMaxServerThreadCount(1);
				IocElementPropertiesDialog dlg = _otherInstrument.CreateDefaultPropertiesDialog(
					m_IocModel, _services);
				dlg.StartPosition = FormStartPosition.CenterParent;

				DialogResult result = dlg.ShowDialog();
				if (result == DialogResult.OK)
				{
					string visaAddress = string.Empty;
					visaAddress = _otherInstrument.VisaAddress;
					lblOtherAddress.Text = visaAddress;
					
					// Show the "Other" UI elements if an address was entered
					if(visaAddress.Length > 0)
					{
						lblOtherAddress.Visible = true;
                        cbSelectOtherDevice.Checked = true;
						cbSelectOtherDevice.Visible = true;

						lblOtherLabel.Visible = true;
					}
					else
					{
						lblOtherAddress.Visible = false;
						cbSelectOtherDevice.Visible = false;

						lblOtherLabel.Visible = false;
					}

					// The cast throws InvalidCastException if the interface returned an instrument
					// that is not a TCPIP instrument.
					_other = ((IocInstrumentTcpip)_otherInstrument).IpAddressEx;
					_otherData = new Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary();
					_otherData["RealIdnRequested"] = Boolean.TrueString;
					_otherData["OtherInstrumentAdded"] = Boolean.TrueString;
				}
				else
				{
					// Cancel leaves the Other tab exactly as it was before the click.
					_other = savedAddress;
					_otherData = savedData;
					_otherInstrument = savedOther;
				}
			}
			finally
			{
				SetMaxServerThreadCount(saveThreadCount);
			}
		}

		private string CreateInstrumentWebAddress(IPAddressEX instr)
		{
			string hostOrAddress = string.Empty;

			if (instr == null)
				return hostOrAddress;

			if (instr.IsValidHostname)
				hostOrAddress = instr.Hostname;
			else if (instr.IsValidIpAddress)
				hostOrAddress = instr.IpAddressString;
			else
				hostOrAddress = string.Empty;

			if (hostOrAddress != string.Empty)
			{
				hostOrAddress = "http://" + hostOrAddress;
			}

			return hostOrAddress;
		}

		//==========================================================================
		private void VerifyAndRegisterBonjourInformation(IpDictionary masterServerRegistry,
			mDNSRecord[] bonjourAdvertisements, ItemDataBindingList list)
		{
			// Checks each mDNS record. LXI records whose IP string is not yet registered are
			// pinged, and those that answer get a row carrying mDNS data and AltIdnRequested. Rows
			// are added with list.Add, and no hostname or XML lookups are queued for them. Each
			// outcome is logged with the service name cut to 45 characters for its column.
			const int DefaultMinPingTimeoutMs = 250;
			int pingTimeout = 0;
			if (!int.TryParse(_services.SettingsManager.ConfigSettings.GetValue("VisaDiscovery.TcpipInstrumentPingDelay"), out pingTimeout))
			{
				pingTimeout = DefaultMinPingTimeoutMs;  // default to 250 mSec if we don't have a good value...
			}

			// Check all of the bonjour (mDNS) advertisements, but only add LXI instruments
			// that answer a ping and aren't already in masterServerRegistry.
			for (int i = 0; i < bonjourAdvertisements.Length; i++)
			{
				mDNSRecord bonjourAd = bonjourAdvertisements[i];
				DateTime startTime = DateTime.Now;
				// Records not flagged as LXI are only logged.
				if (!bonjourAd.Lxi)	
				{
                    string ipAddressString = bonjourAdvertisements[i].IpAddress;
					TimeSpan elapsed = DateTime.Now - startTime;
					IoLog.Message(string.Format("{0,-45} {1,-15} is not LXI.      ({2,4} mSec)", 
                        bonjourAd.ServiceName.Substring(0, Math.Min(45, bonjourAd.ServiceName.Length)),
                        ipAddressString,
						(int)(elapsed.TotalMilliseconds + 0.5)), "mDNS Device Verification");
				}
				else if (!IsAlreadyPresent(masterServerRegistry, bonjourAdvertisements[i].IpAddress))  
				{
					// is this instrument reachable?
					if (IsHostAlive(bonjourAd.HostIpAddressEx, pingTimeout))
					{
						// new mDNS server address, completely new, add it:
						ItemData item = new ItemData(bonjourAd.HostIpAddressEx);
                        // register new server
						masterServerRegistry.Add(bonjourAd.IpAddress, bonjourAd.HostIpAddressEx);
                        // mDNS values are stored as '…FromMdns' keys, which the consensus ranks
                        // after *IDN? and XML.
                        Agilent.TMFramework.Connectivity.WebPageScraper.DataDictionary data = item.InstrData;
                        data["DescriptionFromMdns"] = bonjourAd.ServiceName;
                        data["ModelFromMdns"] = bonjourAd.Model;
                        data["SerialNumberFromMdns"] = bonjourAd.SerialNumber;
                        data["ManufacturerFromMdns"] = bonjourAd.Manufacturer;
                        data["FirmwareRevFromMdns"] = bonjourAd.FirmwareVersion;
                        data["AltIdnRequested"] = Boolean.TrueString;
                        ExtractInstrumentDescriptionFromAvailableData(item);
						if(IsAceConfigured(item.HostInfo))
						{
							item.IsAceConfigured = true;
						}
                        // Added only after the ping succeeds and the address is registered, so a
                        // later VXI-11 report of the same address finds it.
                        list.Add(item);
						TimeSpan elapsed = DateTime.Now - startTime;
						IoLog.Message(string.Format("{0,-45} {1,-15} is alive.        ({2,4} mSec)", 
							bonjourAd.ServiceName.Substring(0, Math.Min(45, bonjourAd.ServiceName.Length)), 
							bonjourAd.HostIpAddressEx.IpAddressString,
							(int)(elapsed.TotalMilliseconds + 0.5)), "mDNS Device Verification");
					}
					else
					{
						TimeSpan elapsed = DateTime.Now - startTime;
						IoLog.Message(string.Format("{0,-45} {1,-15} is not alive.    ({2,4} mSec)", 
							bonjourAd.ServiceName.Substring(0, Math.Min(45, bonjourAd.ServiceName.Length)), 
							bonjourAd.HostIpAddressEx.IpAddressString,
							(int)(elapsed.TotalMilliseconds + 0.5)), "mDNS Device Verification");
					}
				}
				else
				{
					TimeSpan elapsed = DateTime.Now - startTime;
					IoLog.Message(string.Format("{0,-45} {1,-15} already present. ({2,4} mSec)", 
						bonjourAd.ServiceName.Substring(0, Math.Min(45, bonjourAd.ServiceName.Length)), 
						bonjourAd.HostIpAddressEx.IpAddressString,
						(int)(elapsed.TotalMilliseconds + 0.5)), "mDNS Device Verification");
				}
			}
		}

		/// <summary>
		/// Synchronous single ping. The pinger is disposed by the using block.
		/// </summary>
		private bool IsHostAlive(IPAddressEX host, int pingTimeoutMilliseconds)
		{
			bool isAlive = false;
			using (ICMP pinger = ICMP.CreateSendInstance())
			{
				isAlive = pinger.PingOneSynchronous(host, pingTimeoutMilliseconds);
			}
			return isAlive;
		}

		/// <summary>
		/// Lookup by the exact key string, which is the IP string for every caller here.
		/// </summary>
		private static bool IsAlreadyPresent(IpDictionary masterServerRegistry, string key)
		{
			return masterServerRegistry.ContainsKey(key);
		}

		/// <summary>
		/// Excluded rows are always hidden, and an empty filter shows the rest. Otherwise a row
		/// matches when its upper-cased address block or description contains the filter text as
		/// given.
		/// </summary>
		private bool ItemFilter(object testItem, string filter)
		{
			ItemData availableItem = testItem as ItemData;
			if (availableItem == null)
				return false;
			if (availableItem.Excluded)
				return false;
			if (filter.Length == 0)
				return true;

			if (availableItem.AddressBlock.ToUpper().Contains(filter))
				return true;
			if (availableItem.Description.ToUpper().Contains(filter))
				return true;

			return false;
		}

		/// <summary>
		/// Null gives 0. Otherwise it counts rows not marked Excluded, which is what decides the
		/// no-devices message.
		/// </summary>
		private int VisibleDevices(ItemDataBindingList records)
		{
			if (records == null)
				return 0;
			int deviceCount = 0;
			for (int i = 0; i < records.Count; i++)
			{
				if (!records[i].Excluded)
					deviceCount++;
			}
			return deviceCount;
		}

		/// <summary>
		/// Adds the item, sleeps 10 ms and returns Count - 1. No code in this class removes rows,
		/// so the index keeps naming this item for the callbacks that receive it.
		/// </summary>
		private int DataSourceAddItem(ItemDataBindingList list, ItemData item)
		{
			list.Add(item);
			Thread.Sleep(10);
			int index = list.Count - 1;
			return index;
		}

		/// <summary>
		/// Takes whatever mDNSMonitor has collected.
		/// </summary>
		private mDNSRecord[] DiscoverBonjour()
		{
			mDNSRecord[] results = new mDNSRecord[0];
			results = mDNSMonitor.GetmDNSArray();
			return results;
		}

		/// <summary>
		/// Returns the servers reported by LXIServers.LocalServers.
		/// </summary>
		private IPAddressEX[] DiscoverVxiServers()
		{
			LXIServers servers = LXIServers.CreateInstance();
			IPAddressEX[] results = servers.LocalServers;

			return results;
		}


		/// <summary>
		/// Returns false once closing has begun, without probing.
		/// </summary>
		private bool VerifyInst0Device(ItemData item)
		{
			if (_formClosed)
				return false;

			// A device that does not answer inst0 within RemoteInstrumentTimeout seconds is marked
			// Excluded, which also hides it from ItemFilter and VisibleDevices.
			if (!_lanDiscovery.RemoteNameRespondsWithTimeout(false, 
				item.HostInfo, "inst0", new TimeSpan(0, 0, RemoteInstrumentTimeout)))
			{
				item.Excluded = true;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Wraps the index, address and callback into a HostnameRequest work item.
		/// </summary>
		private void QueueHostnameRequest(int index, IPAddressEX server, GetHostnameCompleteDelegate callback)
		{
			if (_formClosed)
				return;
			HostnameRequestData payload = new HostnameRequestData(index, server, callback);
			WorkItem item = new WorkItem(index, HostnameRequest, payload);
			AddQueuedWorkItem(item);
		}

        /// <summary>
        /// Builds 'interface::host::inst0::INSTR' from the interface's VisaInterfaceId, preferring
        /// a valid hostname over the IP string. Nothing is queued when closing, when there is no
        /// TCPIP interface, or when neither form is valid. The connect timeout also comes from the
        /// interface.
        /// </summary>
        private void QueueIdnRequest(IPAddressEX server, int index, GetInstrumentIdnInfoCompleteDelegate callback)
		{
			if (_formClosed)
				return;

			if (_iociTcpip == null)
				return;

			string ifaceName = _iociTcpip.VisaInterfaceId;
			
			string hostOrAddress = string.Empty;
			// Hostname first, then IP, the same preference as CreateInstrumentWebAddress.
			if (server.IsValidHostname)
				hostOrAddress = server.Hostname;
			else if (server.IsValidIpAddress)
				hostOrAddress = server.IpAddressString;
			if (hostOrAddress.Length == 0)
				return;

			string visaAddress = FormInstrVisaName(hostOrAddress, ifaceName);
			int timeout = _iociTcpip.ConnectTimeoutMs;
			InstrumentIdnData payload = new InstrumentIdnData(index, visaAddress, timeout, callback);
			WorkItem item = new WorkItem(index, IdnRequest, payload);
			AddQueuedWorkItem(item);
		}

		/// <summary>
		/// A null server or a negative index queues nothing. A valid hostname replaces the IP
		/// string as the target.
		/// </summary>
		private void QueueWebTitleRequest(IPAddressEX server, 
										  int index, 
										  GetWebTitleCompleteDelegate callback)
		{
			if (_formClosed)
				return;
			if (server == null || index < 0)
				return;

			string hostOrIpAddress = server.IpAddressString;
			if (server.IsValidHostname)
				hostOrIpAddress = server.Hostname;

			string timeoutString = _services.SettingsManager.ConfigSettings.GetValue("WebTitleRequest.Timeout");
			int timeout = 0;
			// A missing or non-numeric timeout setting leaves 0 in the payload.
			int.TryParse(timeoutString, out timeout);
			WebTitleData payload = new WebTitleData(index, 
				                                    hostOrIpAddress, 
				                                    timeout,
			                                        callback);

			WorkItem item = new WorkItem(index, WebTitleRequest, payload);
			AddQueuedWorkItem(item);
		}

		/// <summary>
		/// Queues an XML info request for an Auto Find row and increments the activity counter that
		/// XmlAutoFindInfoCompleteCallback later releases. Excluded rows queue nothing.
		/// </summary>
		private void QueueWebInfoRequest(ItemData item, int index)
		{
			if (_formClosed)
				return;

			string xmlLastPath = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.InfoFilePath");
			string xmlLastTimeout = _services.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.Timeout");

			if (item.Excluded)
				return;

			// The URL always uses the IP string, even when a hostname is known.
			string url = LxiInfoXml.MakeInfoUrl(item.HostInfo.IpAddressString, xmlLastPath);
			InstrumentXmlInfoData payload = 
				new InstrumentXmlInfoData(index, 
				                          url, 
				                          XmlAutoFindInfoCompleteCallback,
				                          xmlLastTimeout);

			WorkItem wi = 
				new WorkItem(index, InstrumentXmlInfoRequest, payload);

			IncrementAutoFindActivityCount();
			AddQueuedWorkItem(wi);
		}

		#region Dispose and Component Initialization
		/// <summary>
		/// Disposes the designer's component container, which holds the image lists and error
		/// providers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddLxiInstrumentsDialog));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.autoFindCountTextBox = new System.Windows.Forms.TextBox();
			this.aiAutoFind = new ActivityIndicator();
			this.cbAllowIdnAuto = new System.Windows.Forms.CheckBox();
			this.pbDeleteSearchText = new System.Windows.Forms.PictureBox();
			this.lanDgvAutoFind = new LanInstrumentDataGridView();
			this.panelDescriptionTab1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.btnFindAgain = new System.Windows.Forms.Button();
			this.cbShowHostnames = new System.Windows.Forms.CheckBox();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pbTab1Swoosh = new System.Windows.Forms.PictureBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panelHRule1Tab2 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mtbPortNumberManual = new System.Windows.Forms.MaskedTextBox();
			this.cbSocketManual = new System.Windows.Forms.CheckBox();
			this.cbSelectManualDevice = new System.Windows.Forms.CheckBox();
			this.panelDescriptionTab2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.pbTab2Swoosh = new System.Windows.Forms.PictureBox();
			this.lblConnectionStatusManual = new System.Windows.Forms.Label();
			this.pbStatusManual = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbUseHostname = new System.Windows.Forms.CheckBox();
			this.cbUseIpAddress = new System.Windows.Forms.CheckBox();
			this.tbHostnameManual = new System.Windows.Forms.TextBox();
			this.ipAddressEditorControlManual = new HostnameIpAddressControl();
			this.label9 = new System.Windows.Forms.Label();
			this.groupIdentificationManualTab = new System.Windows.Forms.GroupBox();
			this.rbIdnManual3 = new System.Windows.Forms.RadioButton();
			this.rbIdnManual2 = new System.Windows.Forms.RadioButton();
			this.rbIdnManual1 = new System.Windows.Forms.RadioButton();
			this.lblIdentificationManual = new System.Windows.Forms.Label();
			this.btnIdentifyManual = new System.Windows.Forms.Button();
			this.btnWebManual = new System.Windows.Forms.Button();
			this.btnTestConnectionManual = new System.Windows.Forms.Button();
			this.pbTab2Background = new System.Windows.Forms.PictureBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.searchCountTextBox = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.ipAddressEditorControlStart = new HostnameIpAddressControl();
			this.ipAddressEditorControlEnd = new HostnameIpAddressControl();
			this.cbAllowIdnSearch = new System.Windows.Forms.CheckBox();
			this.pbTab3DeleteSearchText = new System.Windows.Forms.PictureBox();
			this.btnGuessAddresses = new System.Windows.Forms.Button();
			this.cbShowAllTMDevices = new System.Windows.Forms.CheckBox();
			this._lblSearchItem = new System.Windows.Forms.Label();
			this._searchProgressBar = new System.Windows.Forms.ProgressBar();
			this.btnStopSearch = new System.Windows.Forms.Button();
			this.tbTab3Search = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.panelDescriptionTab3 = new System.Windows.Forms.Panel();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.pbTab3Warning = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lanDgvSearch = new LanInstrumentDataGridView();
			this.pbTab3Swoosh = new System.Windows.Forms.PictureBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.lblOtherLabel = new System.Windows.Forms.Label();
			this.cbSelectOtherDevice = new System.Windows.Forms.CheckBox();
			this.lblOtherAddress = new System.Windows.Forms.Label();
			this.btnOtherLan = new System.Windows.Forms.Button();
			this.panelDescriptionTab4 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tabImageList = new System.Windows.Forms.ImageList(this.components);
			this.backgroundWorkerAutoFind = new System.ComponentModel.BackgroundWorker();
			this.m_statusImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_manualErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_searchInfoProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbDeleteSearchText)).BeginInit();
			this.panelDescriptionTab1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab1Swoosh)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panelDescriptionTab2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab2Swoosh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbStatusManual)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupIdentificationManualTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab2Background)).BeginInit();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3DeleteSearchText)).BeginInit();
			this.panelDescriptionTab3.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3Warning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3Swoosh)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.panelDescriptionTab4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_manualErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_searchInfoProvider)).BeginInit();
			this.SuspendLayout();
			//
			// OK button
			//
			resources.ApplyResources(this.buttonOK, "buttonOK");
			m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
			//
			// Cancel button
			//
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
			//
			// Help button
			//
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			m_toolTips.SetToolTip(m_helpButton, resources.GetString("m_helpButton.ToolTip"));
			//
			// tab control
			//
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.HotTrack = true;
			this.tabControl1.ImageList = this.tabImageList;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
			this.tabControl1.Selected +=new TabControlEventHandler(tabControl1_Selected);
			this.tabControl1.Deselected +=new TabControlEventHandler(tabControl1_Deselected);
			//
			// tabPage1
			//
			this.tabPage1.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			this.tabPage1.Controls.Add(this.autoFindCountTextBox);
			this.tabPage1.Controls.Add(this.aiAutoFind);
			this.tabPage1.Controls.Add(this.cbAllowIdnAuto);
			this.tabPage1.Controls.Add(this.pbDeleteSearchText);
			this.tabPage1.Controls.Add(this.lanDgvAutoFind);
			this.tabPage1.Controls.Add(this.panelDescriptionTab1);
			this.tabPage1.Controls.Add(this.btnFindAgain);
			this.tabPage1.Controls.Add(this.cbShowHostnames);
			this.tabPage1.Controls.Add(this.tbSearch);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.pbTab1Swoosh);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage1_Paint);
			//
			// autoFindCountTextBox
			//
			resources.ApplyResources(this.autoFindCountTextBox, "autoFindCountTextBox");
			/* 
			 * Set the color using absolutes
			 */
			this.autoFindCountTextBox.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			this.autoFindCountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.autoFindCountTextBox.Cursor = Cursors.Default;
			this.autoFindCountTextBox.Name = "autoFindCountTextBox";
			this.autoFindCountTextBox.ReadOnly = true;
			this.autoFindCountTextBox.TabStop = false;
			m_toolTips.SetToolTip(autoFindCountTextBox, resources.GetString("autoFindCountTextBox.ToolTip"));
			//
			// aiAutoFind
			//
			resources.ApplyResources(this.aiAutoFind, "aiAutoFind");
			this.aiAutoFind.BackColor = Color.Transparent;
			this.aiAutoFind.Counter = 0;
			this.aiAutoFind.Name = "aiAutoFind";
			this.aiAutoFind.TimeStep = 200;
			this.aiAutoFind.ActivityComplete += new System.EventHandler(this.aiAutoFind_ActivityComplete);
			this.aiAutoFind.ActivityBegin += new System.EventHandler(this.aiAutoFind_ActivityBegin);
			//
			// cbAllowIdnAuto
			// 
			resources.ApplyResources(this.cbAllowIdnAuto, "cbAllowIdnAuto");
			this.cbAllowIdnAuto.BackColor = Color.Transparent;
			this.cbAllowIdnAuto.Name = "cbAllowIdnAuto";
			m_toolTips.SetToolTip(cbAllowIdnAuto, resources.GetString("cbAllowIdnAuto.ToolTip"));
			this.cbAllowIdnAuto.UseVisualStyleBackColor = false;
			this.cbAllowIdnAuto.CheckedChanged += new System.EventHandler(this.cbAllowIdnAuto_CheckedChanged);
			//
			// pbDeleteSearchText
			// 
			resources.ApplyResources(this.pbDeleteSearchText, "pbDeleteSearchText");
			this.pbDeleteSearchText.BackColor = Color.Transparent;
			this.pbDeleteSearchText.Name = "pbDeleteSearchText";
			this.pbDeleteSearchText.TabStop = false;
			m_toolTips.SetToolTip(this.pbDeleteSearchText, resources.GetString("pbDeleteSearchText.ToolTip"));
			this.pbDeleteSearchText.Click += new System.EventHandler(this.pbDeleteSearchText_Click);
			//
			// lanDgvAutoFind
			//
			resources.ApplyResources(this.lanDgvAutoFind, "lanDgvAutoFind");
			this.lanDgvAutoFind.BackColor = Color.Transparent;
			this.lanDgvAutoFind.Name = "lanDgvAutoFind";
			this.lanDgvAutoFind.InstrumentWebPageRequestEvent += new LanInstrumentDataGridView.InstrumentWebPageRequestDelegate(this.lanDgvAutoFind_InstrumentWebPageRequestEvent);
			//
			// panelDescriptionTab1
			//
			resources.ApplyResources(this.panelDescriptionTab1, "panelDescriptionTab1");
			this.panelDescriptionTab1.BackColor = Color.Gainsboro;
			this.panelDescriptionTab1.BorderStyle = BorderStyle.FixedSingle;
			this.panelDescriptionTab1.Controls.Add(this.label1);
			this.panelDescriptionTab1.Name = "panelDescriptionTab1";
			//
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = Color.FromArgb(64, 64, 64);
			this.label1.Name = "label1";
			//
			// btnFindAgain
			// 
			resources.ApplyResources(this.btnFindAgain, "btnFindAgain");
			this.btnFindAgain.Name = "btnFindAgain";
			this.btnFindAgain.UseVisualStyleBackColor = true;
			this.btnFindAgain.Click += new System.EventHandler(this.btnFindAgain_Click);
			//
			// cbShowHostnames
			// 
			resources.ApplyResources(this.cbShowHostnames, "cbShowHostnames");
			this.cbShowHostnames.BackColor = System.Drawing.Color.Transparent;
			this.cbShowHostnames.Checked = true;
			this.cbShowHostnames.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowHostnames.Name = "cbShowHostnames";
			m_toolTips.SetToolTip(this.cbShowHostnames, resources.GetString("cbShowHostnames.ToolTip"));
			this.cbShowHostnames.UseVisualStyleBackColor = false;
			//
			// tbSearch
			//
			resources.ApplyResources(this.tbSearch, "tbSearch");
			this.tbSearch.Name = "tbSearch";
			m_toolTips.SetToolTip(tbSearch, resources.GetString("tbSearch.ToolTip"));
			this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
			//
			// label4
			//
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			//
			// pbTab1Swoosh
			//
			resources.ApplyResources(this.pbTab1Swoosh, "pbTab1Swoosh");
			this.pbTab1Swoosh.BackColor = System.Drawing.Color.Transparent;
			this.pbTab1Swoosh.Name = "pbTab1Swoosh";
			this.pbTab1Swoosh.TabStop = false;
			//
			// tabPage2
			//
			this.tabPage2.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			this.tabPage2.Controls.Add(this.panelHRule1Tab2);
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Controls.Add(this.cbSelectManualDevice);
			this.tabPage2.Controls.Add(this.panelDescriptionTab2);
			this.tabPage2.Controls.Add(this.pbTab2Swoosh);
			this.tabPage2.Controls.Add(this.lblConnectionStatusManual);
			this.tabPage2.Controls.Add(this.pbStatusManual);
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.Controls.Add(this.groupIdentificationManualTab);
			this.tabPage2.Controls.Add(this.btnWebManual);
			this.tabPage2.Controls.Add(this.btnTestConnectionManual);
			this.tabPage2.Controls.Add(this.pbTab2Background);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage2_Paint);
			//
			// panelHRule1Tab2
			//
			this.panelHRule1Tab2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.panelHRule1Tab2, "panelHRule1Tab2");
			this.panelHRule1Tab2.Name = "panelHRule1Tab2";
			//
			// groupBox2
			//
			resources.ApplyResources(this.groupBox2, "groupBox2");
			groupBox2.BackColor = Color.Transparent;
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.mtbPortNumberManual);
			this.groupBox2.Controls.Add(this.cbSocketManual);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// mtbPortNumberManual
			//
			resources.ApplyResources(this.mtbPortNumberManual, "mtbPortNumberManual");
			this.mtbPortNumberManual.Name = "mtbPortNumberManual";
			m_toolTips.SetToolTip(mtbPortNumberManual, resources.GetString("mtbPortNumberManual.ToolTip"));
			this.mtbPortNumberManual.ValidatingType = typeof(int);
			this.mtbPortNumberManual.TextChanged += new System.EventHandler(this.mtbPortNumberManual_TextChanged);
			//
			// cbSocketManual
			//
			resources.ApplyResources(this.cbSocketManual, "cbSocketManual");
			this.cbSocketManual.BackColor = System.Drawing.Color.Transparent;
			this.cbSocketManual.Name = "cbSocketManual";
			m_toolTips.SetToolTip(this.cbSocketManual, resources.GetString("cbSocketManual.ToolTip"));
			this.cbSocketManual.UseVisualStyleBackColor = false;
			this.cbSocketManual.CheckedChanged += new System.EventHandler(this.cbSocketManual_CheckedChanged);
			//
			// cbSelectManualDevice
			// 
			resources.ApplyResources(this.cbSelectManualDevice, "cbSelectManualDevice");
			this.cbSelectManualDevice.BackColor = System.Drawing.Color.Transparent;
			this.cbSelectManualDevice.Name = "cbSelectManualDevice";
			m_toolTips.SetToolTip(this.cbSelectManualDevice, resources.GetString("cbSelectManualDevice.ToolTip"));
			this.cbSelectManualDevice.UseVisualStyleBackColor = false;
			//
			// panelDescriptionTab2
			//
			resources.ApplyResources(this.panelDescriptionTab2, "panelDescriptionTab2");
			this.panelDescriptionTab2.BackColor = Color.Gainsboro;
			this.panelDescriptionTab2.BorderStyle = BorderStyle.FixedSingle;
			this.panelDescriptionTab2.Controls.Add(this.label6);
			this.panelDescriptionTab2.Name = "panelDescriptionTab2";
			//
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label6, "label6");
			this.label6.ForeColor = Color.FromArgb(64, 64, 64);
			this.label6.Name = "label6";
			//
			// pbTab2Swoosh
			//
			resources.ApplyResources(this.pbTab2Swoosh, "pbTab2Swoosh");
			this.pbTab2Swoosh.BackColor = System.Drawing.Color.Transparent;
			this.pbTab2Swoosh.Name = "pbTab2Swoosh";
			this.pbTab2Swoosh.TabStop = false;
			//
			// lblConnectionStatusManual
			// 
			this.lblConnectionStatusManual.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblConnectionStatusManual, "lblConnectionStatusManual");
			this.lblConnectionStatusManual.Name = "lblConnectionStatusManual";
			//
			// pbStatusManual
			//
			this.pbStatusManual.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pbStatusManual, "pbStatusManual");
			this.pbStatusManual.Name = "pbStatusManual";
			this.pbStatusManual.TabStop = false;
			//
			// groupBox1
			//
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.cbUseHostname);
			this.groupBox1.Controls.Add(this.cbUseIpAddress);
			this.groupBox1.Controls.Add(this.tbHostnameManual);
			this.groupBox1.Controls.Add(this.ipAddressEditorControlManual);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// cbUseHostname
			// 
			resources.ApplyResources(this.cbUseHostname, "cbUseHostname");
			this.cbUseHostname.Checked = true;
			this.cbUseHostname.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUseHostname.Name = "cbUseHostname";
			this.cbUseHostname.UseVisualStyleBackColor = true;
			this.cbUseHostname.CheckedChanged += new System.EventHandler(this.cbUseHostname_CheckedChanged);
			//
			// cbUseIpAddress
			//
			resources.ApplyResources(this.cbUseIpAddress, "cbUseIpAddress");
			this.cbUseIpAddress.Name = "cbUseIpAddress";
			this.cbUseIpAddress.UseVisualStyleBackColor = true;
			this.cbUseIpAddress.CheckedChanged += new System.EventHandler(this.cbUseIpAddress_CheckedChanged);
			//
			// tbHostnameManual
			//
			resources.ApplyResources(this.tbHostnameManual, "tbHostnameManual");
			this.tbHostnameManual.Name = "tbHostnameManual";
			m_toolTips.SetToolTip(this.tbHostnameManual, resources.GetString("tbHostnameManual.ToolTip"));
			this.tbHostnameManual.TextChanged += new System.EventHandler(this.tbHostnameManual_TextChanged);
			//
			// ipAddressEditorControlManual
			//
			resources.ApplyResources(this.ipAddressEditorControlManual, "ipAddressEditorControlManual");
			this.ipAddressEditorControlManual.BackColor = System.Drawing.Color.Transparent;
			this.ipAddressEditorControlManual.Name = "ipAddressEditorControlManual";
			this.ipAddressEditorControlManual.ReadOnly = false;
			this.ipAddressEditorControlManual.ShowIpAddressOnly = false;
			//
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			m_toolTips.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
			//
			// groupIdentificationManualTab
			//
			resources.ApplyResources(this.groupIdentificationManualTab, "groupIdentificationManualTab");
			this.groupIdentificationManualTab.BackColor = System.Drawing.Color.Transparent;
			this.groupIdentificationManualTab.Controls.Add(this.rbIdnManual3);
			this.groupIdentificationManualTab.Controls.Add(this.rbIdnManual2);
			this.groupIdentificationManualTab.Controls.Add(this.rbIdnManual1);
			this.groupIdentificationManualTab.Controls.Add(this.lblIdentificationManual);
			this.groupIdentificationManualTab.Controls.Add(this.btnIdentifyManual);
			this.groupIdentificationManualTab.Name = "groupIdentificationManualTab";
			this.groupIdentificationManualTab.TabStop = false;
			//
			// rbIdnManual3
			// 
			resources.ApplyResources(this.rbIdnManual3, "rbIdnManual3");
			this.rbIdnManual3.Name = "rbIdnManual3";
			m_toolTips.SetToolTip(this.rbIdnManual3, resources.GetString("rbIdnManual3.ToolTip"));
			this.rbIdnManual3.UseVisualStyleBackColor = true;
			//
			// rbIdnManual2
			//
			resources.ApplyResources(this.rbIdnManual2, "rbIdnManual2");
			this.rbIdnManual2.Name = "rbIdnManual2";
			m_toolTips.SetToolTip(this.rbIdnManual2, resources.GetString("rbIdnManual2.ToolTip"));
			this.rbIdnManual2.UseVisualStyleBackColor = true;
			//
			// rbIdnManual1
			// 
			resources.ApplyResources(this.rbIdnManual1, "rbIdnManual1");
			this.rbIdnManual1.Checked = true;
			this.rbIdnManual1.Name = "rbIdnManual1";
			this.rbIdnManual1.TabStop = true;
			m_toolTips.SetToolTip(this.rbIdnManual1, resources.GetString("rbIdnManual1.ToolTip"));
			this.rbIdnManual1.UseVisualStyleBackColor = true;
			//
			// lblIdentificationManual
			// 
			this.lblIdentificationManual.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblIdentificationManual, "lblIdentificationManual");
			this.lblIdentificationManual.Name = "lblIdentificationManual";
			//
			// btnIdentifyManual
			//
			resources.ApplyResources(this.btnIdentifyManual, "btnIdentifyManual");
			this.btnIdentifyManual.Name = "btnIdentifyManual";
			this.btnIdentifyManual.UseVisualStyleBackColor = true;
			this.btnIdentifyManual.Click += new System.EventHandler(this.btnIdentifyManual_Click);
			//
			// btnWebManual
			//
			resources.ApplyResources(this.btnWebManual, "btnWebManual");
			this.btnWebManual.Name = "btnWebManual";
			this.btnWebManual.UseVisualStyleBackColor = true;
			this.btnWebManual.Click += new System.EventHandler(this.btnWebManual_Click);
			//
			// btnTestConnectionManual
			//
			resources.ApplyResources(this.btnTestConnectionManual, "btnTestConnectionManual");
			this.btnTestConnectionManual.Name = "btnTestConnectionManual";
			this.btnTestConnectionManual.UseVisualStyleBackColor = true;
			this.btnTestConnectionManual.Click += new System.EventHandler(this.btnTestConnectionManual_Click);
			//
			// pbTab2Background
			//
			this.pbTab2Background.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pbTab2Background, "pbTab2Background");
			this.pbTab2Background.Name = "pbTab2Background";
			this.pbTab2Background.TabStop = false;
			//
			// tabPage3
			//
			this.tabPage3.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Controls.Add(this.searchCountTextBox);
			this.tabPage3.Controls.Add(this.label16);
			this.tabPage3.Controls.Add(this.label15);
			this.tabPage3.Controls.Add(this.label13);
			this.tabPage3.Controls.Add(this.ipAddressEditorControlStart);
			this.tabPage3.Controls.Add(this.ipAddressEditorControlEnd);
			this.tabPage3.Controls.Add(this.cbAllowIdnSearch);
			this.tabPage3.Controls.Add(this.pbTab3DeleteSearchText);
			this.tabPage3.Controls.Add(this.btnGuessAddresses);
			this.tabPage3.Controls.Add(this.cbShowAllTMDevices);
			this.tabPage3.Controls.Add(this._lblSearchItem);
			this.tabPage3.Controls.Add(this._searchProgressBar);
			this.tabPage3.Controls.Add(this.btnStopSearch);
			this.tabPage3.Controls.Add(this.tbTab3Search);
			this.tabPage3.Controls.Add(this.label11);
			this.tabPage3.Controls.Add(this.btnSearch);
			this.tabPage3.Controls.Add(this.panelDescriptionTab3);
			this.tabPage3.Controls.Add(this.lanDgvSearch);
			this.tabPage3.Controls.Add(this.pbTab3Swoosh);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			this.tabPage3.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage3_Paint);
			//
			// searchCountTextBox
			//
			resources.ApplyResources(this.searchCountTextBox, "searchCountTextBox");
			/* 
			 * Set the color using absolutes
			 */
			this.searchCountTextBox.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			this.searchCountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.searchCountTextBox.CausesValidation = false;
			this.searchCountTextBox.Cursor = Cursors.Default;
			this.searchCountTextBox.Name = "searchCountTextBox";
			this.searchCountTextBox.ReadOnly = true;
			this.searchCountTextBox.TabStop = false;
			m_toolTips.SetToolTip(searchCountTextBox, resources.GetString("searchCountTextBox.ToolTip"));
			//
			// label16
			//
			resources.ApplyResources(this.label16, "label16");
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Name = "label16";
			m_toolTips.SetToolTip(label16, resources.GetString("label16.ToolTip"));
			//
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Name = "label15";
			m_toolTips.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
			//
			// label13
			//
			resources.ApplyResources(this.label13, "label13");
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Name = "label13";
			//
			// ipAddressEditorControlStart
			//
			resources.ApplyResources(this.ipAddressEditorControlStart, "ipAddressEditorControlStart");
			this.ipAddressEditorControlStart.BackColor = System.Drawing.Color.Transparent;
			this.ipAddressEditorControlStart.Name = "ipAddressEditorControlStart";
			this.ipAddressEditorControlStart.ReadOnly = false;
			this.ipAddressEditorControlStart.ShowIpAddressOnly = true;
			m_toolTips.SetToolTip(this.ipAddressEditorControlStart, resources.GetString("ipAddressEditorControlStart.ToolTip"));
			//
			// ipAddressEditorControlEnd
			// 
			resources.ApplyResources(this.ipAddressEditorControlEnd, "ipAddressEditorControlEnd");
			this.ipAddressEditorControlEnd.BackColor = System.Drawing.Color.Transparent;
			this.ipAddressEditorControlEnd.Name = "ipAddressEditorControlEnd";
			this.ipAddressEditorControlEnd.ReadOnly = false;
			this.ipAddressEditorControlEnd.ShowIpAddressOnly = true;
			m_toolTips.SetToolTip(this.ipAddressEditorControlEnd, resources.GetString("ipAddressEditorControlEnd.ToolTip"));
			//
			// cbAllowIdnSearch
			// 
			resources.ApplyResources(this.cbAllowIdnSearch, "cbAllowIdnSearch");
			this.cbAllowIdnSearch.BackColor = Color.Transparent;
			this.cbAllowIdnSearch.Name = "cbAllowIdnSearch";
			m_toolTips.SetToolTip(cbAllowIdnSearch, resources.GetString("cbAllowIdnSearch.ToolTip"));
			this.cbAllowIdnSearch.UseVisualStyleBackColor = false;
			this.cbAllowIdnSearch.CheckedChanged += new System.EventHandler(this.cbAllowIdnSearch_CheckedChanged);
			//
			// pbTab3DeleteSearchText
			// 
			resources.ApplyResources(this.pbTab3DeleteSearchText, "pbTab3DeleteSearchText");
			this.pbTab3DeleteSearchText.BackColor = Color.Transparent;
			this.pbTab3DeleteSearchText.Name = "pbTab3DeleteSearchText";
			this.pbTab3DeleteSearchText.TabStop = false;
			m_toolTips.SetToolTip(this.pbTab3DeleteSearchText, resources.GetString("pbTab3DeleteSearchText.ToolTip"));
			this.pbTab3DeleteSearchText.Click += new System.EventHandler(this.pbTab3DeleteSearchText_Click);
			//
			// btnGuessAddresses
			// 
			resources.ApplyResources(this.btnGuessAddresses, "btnGuessAddresses");
			this.btnGuessAddresses.Name = "btnGuessAddresses";
			m_toolTips.SetToolTip(this.btnGuessAddresses, resources.GetString("btnGuessAddresses.ToolTip"));
			this.btnGuessAddresses.UseVisualStyleBackColor = true;
			this.btnGuessAddresses.Click += new System.EventHandler(this.btnGuessAddresses_Click);
			//
			// cbShowAllTMDevices
			// 
			resources.ApplyResources(this.cbShowAllTMDevices, "cbShowAllTMDevices");
			this.cbShowAllTMDevices.BackColor = Color.Transparent;
			this.cbShowAllTMDevices.Name = "cbShowAllTMDevices";
			this.cbShowAllTMDevices.UseVisualStyleBackColor = false;
			//
			// _lblSearchItem
			//
			resources.ApplyResources(this._lblSearchItem, "_lblSearchItem");
			this._lblSearchItem.BackColor = System.Drawing.Color.Transparent;
			this._lblSearchItem.Name = "_lblSearchItem";
			//
			// _searchProgressBar
			//
			resources.ApplyResources(this._searchProgressBar, "_searchProgressBar");
			this._searchProgressBar.Name = "_searchProgressBar";
			//
			// btnStopSearch
			//
			resources.ApplyResources(this.btnStopSearch, "btnStopSearch");
			this.btnStopSearch.Name = "btnStopSearch";
			this.btnStopSearch.UseVisualStyleBackColor = true;
			this.btnStopSearch.Click += new System.EventHandler(this.btnStopSearch_Click);
			//
			// tbTab3Search
			//
			resources.ApplyResources(this.tbTab3Search, "tbTab3Search");
			this.tbTab3Search.Name = "tbTab3Search";
			m_toolTips.SetToolTip(tbTab3Search, resources.GetString("tbTab3Search.ToolTip"));
			this.tbTab3Search.TextChanged += new System.EventHandler(this.tbTab3Search_TextChanged);
			//
			// label11
			//
			resources.ApplyResources(this.label11, "label11");
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Name = "label11";
			//
			// btnSearch
			//
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			m_toolTips.SetToolTip(btnSearch, resources.GetString("btnSearch.ToolTip"));
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			//
			// panelDescriptionTab3
			//
			resources.ApplyResources(this.panelDescriptionTab3, "panelDescriptionTab3");
			this.panelDescriptionTab3.BackColor = Color.Gainsboro;
			this.panelDescriptionTab3.BorderStyle = BorderStyle.FixedSingle;
			this.panelDescriptionTab3.Controls.Add(this.flowLayoutPanel2);
			this.panelDescriptionTab3.Name = "panelDescriptionTab3";
			//
			// flowLayoutPanel2
			//
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Controls.Add(this.label7);
			this.flowLayoutPanel2.Controls.Add(this.pbTab3Warning);
			this.flowLayoutPanel2.Controls.Add(this.label5);
			this.flowLayoutPanel2.Controls.Add(this.label8);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			//
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label7.ForeColor = Color.FromArgb(64, 64, 64);
			this.label7.Name = "label7";
			//
			// pbTab3Warning
			//
			this.pbTab3Warning.Image = Res.warning1;
			resources.ApplyResources(this.pbTab3Warning, "pbTab3Warning");
			this.pbTab3Warning.Name = "pbTab3Warning";
			this.pbTab3Warning.TabStop = false;
			//
			// label5
			//
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label5.ForeColor = Color.FromArgb(64, 64, 64);
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			//
			// label8
			//
			resources.ApplyResources(this.label8, "label8");
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label8.ForeColor = Color.FromArgb(64, 64, 64);
			this.label8.Name = "label8";
			//
			// lanDgvSearch
			//
			resources.ApplyResources(this.lanDgvSearch, "lanDgvSearch");
			this.lanDgvSearch.Name = "lanDgvSearch";
			this.lanDgvSearch.InstrumentWebPageRequestEvent += new LanInstrumentDataGridView.InstrumentWebPageRequestDelegate(this.lanDgvSearch_InstrumentWebPageRequestEvent);
			//
			// pbTab3Swoosh
			//
			resources.ApplyResources(this.pbTab3Swoosh, "pbTab3Swoosh");
			this.pbTab3Swoosh.BackColor = System.Drawing.Color.Transparent;
			this.pbTab3Swoosh.Name = "pbTab3Swoosh";
			this.pbTab3Swoosh.TabStop = false;
			//
			// tabPage4
			//
			this.tabPage4.BackColor = Color.FromArgb(0xAA, 0xC6, 0xFB);
			this.tabPage4.Controls.Add(this.flowLayoutPanel1);
			this.tabPage4.Controls.Add(this.lblOtherLabel);
			this.tabPage4.Controls.Add(this.cbSelectOtherDevice);
			this.tabPage4.Controls.Add(this.lblOtherAddress);
			this.tabPage4.Controls.Add(this.btnOtherLan);
			this.tabPage4.Controls.Add(this.panelDescriptionTab4);
			this.tabPage4.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.tabPage4, "tabPage4");
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.UseVisualStyleBackColor = true;
			this.tabPage4.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage4_Paint);
			//
			// flowLayoutPanel1
			//
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add(this.label3);
			this.flowLayoutPanel1.Controls.Add(this.label10);
			this.flowLayoutPanel1.Controls.Add(this.label14);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			//
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			//
			// label10
			//
			resources.ApplyResources(this.label10, "label10");
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Name = "label10";
			//
			// label14
			//
			resources.ApplyResources(this.label14, "label14");
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Name = "label14";
			//
			// lblOtherLabel
			//
			resources.ApplyResources(this.lblOtherLabel, "lblOtherLabel");
			this.lblOtherLabel.BackColor = System.Drawing.Color.Transparent;
			this.lblOtherLabel.Name = "lblOtherLabel";
			//
			// cbSelectOtherDevice
			//
			resources.ApplyResources(this.cbSelectOtherDevice, "cbSelectOtherDevice");
			this.cbSelectOtherDevice.BackColor = System.Drawing.Color.Transparent;
			this.cbSelectOtherDevice.Name = "cbSelectOtherDevice";
			m_toolTips.SetToolTip(this.cbSelectOtherDevice, resources.GetString("cbSelectOtherDevice.ToolTip"));
			this.cbSelectOtherDevice.UseVisualStyleBackColor = false;
			//
			// lblOtherAddress
			//
			this.lblOtherAddress.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblOtherAddress, "lblOtherAddress");
			this.lblOtherAddress.Name = "lblOtherAddress";
			//
			// btnOtherLan
			//
			resources.ApplyResources(this.btnOtherLan, "btnOtherLan");
			this.btnOtherLan.Name = "btnOtherLan";
			m_toolTips.SetToolTip(this.btnOtherLan, resources.GetString("btnOtherLan.ToolTip"));
			this.btnOtherLan.UseVisualStyleBackColor = true;
			this.btnOtherLan.Click += new System.EventHandler(this.btnOtherLan_Click);
			//
			// panelDescriptionTab4
			//
			resources.ApplyResources(this.panelDescriptionTab4, "panelDescriptionTab4");
			this.panelDescriptionTab4.BackColor = Color.Gainsboro;
			this.panelDescriptionTab4.BorderStyle = BorderStyle.FixedSingle;
			this.panelDescriptionTab4.Controls.Add(this.label12);
			this.panelDescriptionTab4.Name = "panelDescriptionTab4";
			//
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label12, "label12");
			this.label12.ForeColor = Color.FromArgb(64, 64, 64);
			this.label12.Name = "label12";
			//
			// pictureBox1
			//
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			//
			// tabImageList
			//
			this.tabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImageList.ImageStream")));
			this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.tabImageList.Images.SetKeyName(0, "ACE-15 LAN Dlg AutoFind tab.png");
			this.tabImageList.Images.SetKeyName(1, "ACE-15 LAN Dlg AddAddress tab.png");
			this.tabImageList.Images.SetKeyName(2, "ACE-15 LAN Dlg Search tab.png");
			this.tabImageList.Images.SetKeyName(3, "ACE-15 LAN Dlg Other tab.png");
			this.tabImageList.Images.SetKeyName(4, "ACE-15 LAN Dlg AutoFind tab highlight.png");
			this.tabImageList.Images.SetKeyName(5, "ACE-15 LAN Dlg AddAddress tab highlight.png");
			this.tabImageList.Images.SetKeyName(6, "ACE-15 LAN Dlg Search tab highlight.png");
			this.tabImageList.Images.SetKeyName(7, "ACE-15 LAN Dlg Other tab highlight.png");
			//
			// backgroundWorkerAutoFind
			// 
			this.backgroundWorkerAutoFind.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAutoFind_DoWork);
			this.backgroundWorkerAutoFind.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerAutoFind_RunWorkerCompleted);
			//
			// m_statusImageList
			//
			this.m_statusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusImageList.ImageStream")));
			this.m_statusImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_statusImageList.Images.SetKeyName(0, "check.png");
			this.m_statusImageList.Images.SetKeyName(1, "error.png");
			this.m_statusImageList.Images.SetKeyName(2, "warning.png");
			this.m_statusImageList.Images.SetKeyName(3, "unknown.png");
			//
			// m_manualErrorProvider
			//
			this.m_manualErrorProvider.ContainerControl = this;
			//
			// m_searchInfoProvider
			//
			this.m_searchInfoProvider.ContainerControl = this;
			resources.ApplyResources(this.m_searchInfoProvider, "m_searchInfoProvider");
			//
			// AddLxiInstrumentsDialog parent form
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(0xE0, 0xDF, 0xE3);
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tabControl1);
			this.DialogActionVisible = true;
			this.DialogTitle = "Add LAN Instruments";
			this.DoubleBuffered = true;
			this.Name = "AddLxiInstrumentsDialog";
			this.Load += new System.EventHandler(this.AddLxiInstrumentsDialog_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AddLxiInstrumentsDialog_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddLxiInstrumentsDialog_FormClosing);
			//
			// Arrange z-order...
			this.Controls.SetChildIndex(this.tabControl1,  0);
			this.Controls.SetChildIndex(this.buttonOK,  0);
			this.Controls.SetChildIndex(this.buttonCancel,  0);
			this.Controls.SetChildIndex(this.m_helpButton,  0);
			//
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbDeleteSearchText)).EndInit();
			this.panelDescriptionTab1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbTab1Swoosh)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.panelDescriptionTab2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbTab2Swoosh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbStatusManual)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupIdentificationManualTab.ResumeLayout(false);
			this.groupIdentificationManualTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab2Background)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3DeleteSearchText)).EndInit();
			this.panelDescriptionTab3.ResumeLayout(false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3Warning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTab3Swoosh)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.panelDescriptionTab4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_manualErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_searchInfoProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region AutoFind Tab
		private System.ComponentModel.IContainer components;
		private TabControl tabControl1;
		#endregion

		#region Tab 1 Controls
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		/// <summary>
		/// Eight images: indexes 0–3 are normal tab icons and 4–7 their highlighted forms, used by
		/// SetTabSelectedImage and SetTabUnselectedImage.
		/// </summary>
		private System.Windows.Forms.ImageList tabImageList;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.CheckBox cbShowHostnames;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnFindAgain;
		private LanInstrumentDataGridView lanDgvAutoFind;
		/// <summary>
		/// Runs BeginDiscoverInstrumentsWorker. Find Again is re-enabled by the activity indicator,
		/// not by RunWorkerCompleted.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorkerAutoFind;
		private System.Windows.Forms.Button btnTestConnectionManual;
		private System.Windows.Forms.Button btnWebManual;
		private System.Windows.Forms.Button btnIdentifyManual;
		private LanInstrumentDataGridView lanDgvSearch;
		private System.Windows.Forms.TextBox tbTab3Search;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Panel panelDescriptionTab3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panelDescriptionTab1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelDescriptionTab2;
		private System.Windows.Forms.Label label6;
		#endregion

		#region TAB2 CONTROLS
		// Tab 2 controls
		private System.Windows.Forms.GroupBox groupIdentificationManualTab;
		/// <summary>
		/// Identification options on the manual tab: 1 fetches LXI XML asynchronously, 2 sends
		/// *IDN? synchronously, and 3 sets no identification flag.
		/// </summary>
		private System.Windows.Forms.RadioButton rbIdnManual3;
		private System.Windows.Forms.RadioButton rbIdnManual2;
		private System.Windows.Forms.RadioButton rbIdnManual1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button btnGuessAddresses;
		private System.Windows.Forms.PictureBox pbTab3Warning;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbHostnameManual;

		#endregion

		#region TAB3 CONTROLS
		// tab 3 controls
		private System.Windows.Forms.Button btnStopSearch;

		private System.Windows.Forms.PictureBox pbStatusManual;
		/// <summary>
		/// Status icons in the order check, error, warning, unknown, matching the indexes passed to
		/// SetManualStatusMessage.
		/// </summary>
		private System.Windows.Forms.ImageList m_statusImageList;
		private System.Windows.Forms.Label lblIdentificationManual;
		private System.Windows.Forms.Label lblConnectionStatusManual;
		private System.Windows.Forms.Label _lblSearchItem;
		private System.Windows.Forms.ProgressBar _searchProgressBar;

		private System.Windows.Forms.CheckBox cbShowAllTMDevices;
		#endregion

		#region TAB4 CONTROLS
		private System.Windows.Forms.PictureBox pbTab1Swoosh;
		private System.Windows.Forms.PictureBox pbDeleteSearchText;
		private System.Windows.Forms.PictureBox pbTab3Swoosh;

		private System.Windows.Forms.PictureBox pbTab2Background;
		private System.Windows.Forms.PictureBox pbTab3DeleteSearchText;
		private System.Windows.Forms.PictureBox pbTab2Swoosh;
		/// <summary>
		/// Decides whether GetSelectedInstruments includes the manual device. The test, identify
		/// and XML or web callbacks set it.
		/// </summary>
		private System.Windows.Forms.CheckBox cbSelectManualDevice;
		private System.Windows.Forms.CheckBox cbUseIpAddress;
		private System.Windows.Forms.CheckBox cbUseHostname;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MaskedTextBox mtbPortNumberManual;
		private System.Windows.Forms.CheckBox cbSocketManual;
		private System.Windows.Forms.CheckBox cbAllowIdnAuto;
		private System.Windows.Forms.CheckBox cbAllowIdnSearch;
		#endregion
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panelDescriptionTab4;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button btnOtherLan;
		private System.Windows.Forms.CheckBox cbSelectOtherDevice;
		private System.Windows.Forms.Label lblOtherAddress;
		private System.Windows.Forms.Label lblOtherLabel;

		/// <summary>
		/// Error providers: one flags an invalid manual port, the other flags an invalid or empty
		/// search range on the end editor.
		/// </summary>
		private ErrorProvider m_manualErrorProvider;
		private ErrorProvider m_searchInfoProvider;
		/// <summary>
		/// Counts outstanding Auto Find work. It starts when the count reaches 1, stops at 0, and
		/// its begin and complete events toggle Find Again.
		/// </summary>
		private ActivityIndicator aiAutoFind;

        private System.Windows.Forms.Panel panelHRule1Tab2;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        
		/// <summary>
		/// Manual-tab address editor. ChangeHostnameIpSelectionState makes it read-only while the
		/// hostname box is in use.
		/// </summary>
		private HostnameIpAddressControl ipAddressEditorControlManual;
		private HostnameIpAddressControl ipAddressEditorControlStart;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
		private HostnameIpAddressControl ipAddressEditorControlEnd;
		/// <summary>
		/// Read-only boxes that show the found counts, updated from ListChanged through
		/// BeginInvoke.
		/// </summary>
		private System.Windows.Forms.TextBox autoFindCountTextBox;
		private System.Windows.Forms.TextBox searchCountTextBox;
	}
}
