using System;
using System.Collections.Generic;
using Agilent.TMFramework.Connectivity.MdnsBrowser;
using System.Threading;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Used to call the implmentation class that runs in .NET. Attempts to call a method
	/// in the calls that do not exist will result in crashes beacuse this is the way the
	/// compiler works. Declaring it as a base class and overloading it mitigates this 
	/// problem
	/// </summary>
	public class mDNSMonitorImplementation
	{
		#region Private/Protected fields 

		/// <summary>Used to store the list of mDNS events</summary>
		private static Dictionary<string, LxiMdnsServiceChangedEventArgs> s_eventArgs
			= new Dictionary<string, LxiMdnsServiceChangedEventArgs>();

		/// <summary>Used to store the list of Ip address mDNS Event Arguments</summary>
		private static Dictionary<string, string> s_ipAddresses
			= new Dictionary<string, string>();

		/// <summary> Used to lock the event argument list</summary>
		private static object s_eventLockObject = new object();
		/// <summary> Used to lock the ip addres list</summary>
		private static object s_ipAddressLockObject = new object();

		/// <summary>  Indicates whether or not we are monitoring mDNS messages</summary>
		private static bool s_monitoring = false;

		/// <summary> Used to store the time when the mDNS monitoring began </summary>
		private static DateTime s_startMonitoringTime = DateTime.Now;

		/// <summary> Used as a reference counter in case different clients call Start/
		///  Stop Monitoring on different threads </summary>
		private static int s_referenceCount = 0;

		/// <summary> Used to do the DNS lookup asynchronously </summary>
		private delegate string DoIpAddressLookupDelegate(LxiMdnsServiceChangedEventArgs args);

		#endregion

		#region Protected methods

		/// <summary>
		/// Starts monitoring all LAN device through the LXI mDNS methods
		/// </summary>
		protected static void StartMonitoringImplementation()
		{
			// The event lock also guards the monitoring flag and reference count, so start, stop
			// and the event handler never interleave.
			lock (s_eventLockObject)
			{
				// Only the first caller subscribes; later callers just raise the reference count,
				// so the handler is attached once.
				if (!s_monitoring)
				{
					// Initialize the dictionaries just in case we don't have garbage cleanup
					s_eventArgs = new Dictionary<string, LxiMdnsServiceChangedEventArgs>();
					// Arguments here are opaque to this class; the flags choose which service
					// types raise change events.
					LxiMdnsBrowser.ConfigureServiceMonitoring(0, new byte[0], 
					    LxiMdnsServiceType.Lxi
						| LxiMdnsServiceType.Http | LxiMdnsServiceType.ScpiRaw
						| LxiMdnsServiceType.ScpiTelnet | LxiMdnsServiceType.Vxi11
						| LxiMdnsServiceType.ScpiRawControl);
					LxiMdnsBrowser.LxiMdnsServiceChanged += new EventHandler<LxiMdnsServiceChangedEventArgs>(LxiMdnsAdaptor_LxiMdnsServiceChanged);
					// Set inside the lock so a concurrent start cannot subscribe the handler a
					// second time.
					s_monitoring = true;
					// Used by GetmDNSArrayImplementation to wait until about five seconds of
					// announcements have arrived.
					s_startMonitoringTime = DateTime.Now;
					mDNSDiscoveryLog.Message("mDNS Monitoring has started. Registered for service change events.");
				}
				// Counted on every call, including when monitoring was already running.
				s_referenceCount++;
			}
		}

		/// <summary>
		/// Stops the monitoring of mDNS messages on the LAN
		/// </summary>
		protected static void StopMonitoringImplementation()
		{
			lock (s_eventLockObject)
			{
				// Only the last outstanding caller unsubscribes; earlier stops just lower the
				// count.
				if (s_monitoring && s_referenceCount == 1)
				{
					// A new delegate for the same static method still removes the existing
					// subscription, since delegates compare by target and method.
					LxiMdnsBrowser.LxiMdnsServiceChanged -= new EventHandler<LxiMdnsServiceChangedEventArgs>(LxiMdnsAdaptor_LxiMdnsServiceChanged);
					s_monitoring = false;
					mDNSDiscoveryLog.Message("mDNS Monitoring has stopped. Unregistered for service change events.");
				}
				s_referenceCount--;
				// Clamped so an unmatched stop cannot leave the count negative and make a later
				// start-stop pair never unsubscribe.
				if (s_referenceCount < 0)
				{
					s_referenceCount = 0;
				}
			}
		}

		/// <summary>
		/// Get an array of records mDNS event messages
		/// </summary>
		/// <returns></returns>
		protected static mDNSRecord[] GetmDNSArrayImplementation()
		{
			// This function is called in GUI programs in a thread that returns
			// inside a finally, so we will have no chance to clean up if 
			// exceptions happen. For example, if a 2nd thread in the 
			// calling process does a Monitor.Enter on s_eventLockObject
			// and gets aborted, the first thread can deadlock itself 
			// when trying to Monitor.Enter on s_eventLockObject

			// If we haven't started monitoring at the time of the call, don't 
			// expect to see any events, so start monitoring and wait
			// a few seconds to see events
			StartMonitoringImplementation();

			// Wait until five seconds have passed since monitoring began. For example, if
			// monitoring began two seconds ago, sleep three seconds; if it began ten seconds ago,
			// do not sleep.
			TimeSpan elapsedTime = DateTime.Now - s_startMonitoringTime;
			TimeSpan newTime = new TimeSpan(0, 0, 5);
			if (elapsedTime < newTime)
			{
				Thread.Sleep(newTime - elapsedTime);
			}

			Dictionary<string, mDNSRecord> mDNSAdaptors = new Dictionary<string, mDNSRecord>();
			// Snapshot taken before stopping, so the events this call waited for are still
			// present.
			LxiMdnsServiceChangedEventArgs[] eventArrayCopy = GetEventArray();

			// Balances the start call above; monitoring keeps running if another caller still
			// holds a reference.
			StopMonitoringImplementation();

			// Now loop through the arguments and build a list of mDNSAdaptor classes
			// The mDNSAdaptor class combines all the data for one host. We need
			// this since mDNS gives us info on one service per packet, not one host
			// per packet.
			foreach (LxiMdnsServiceChangedEventArgs eventArgs in eventArrayCopy)
			{
				#region Debug Code
				if (eventArgs.Service.TxtFields != null)
				{
					int txtCount = eventArgs.Service.TxtFields.Count;
				}
				#endregion

				// Get the device name and IP address
				string hostName = eventArgs.Service.ServiceName;

				mDNSRecord record = null;
				// Records are keyed by service name, so several service events for one name merge
				// into one record.
				if (!mDNSAdaptors.ContainsKey(hostName))
				{
					record = mDNSRecord.CreateInstance(hostName, 
						 eventArgs.Service.HostName);
					mDNSAdaptors.Add(hostName, record);
				}
				record = mDNSAdaptors[hostName];
				// A numeric host name is used directly; otherwise only an address already cached
				// by the background lookup is used, and it may be missing on the first call.
				if (IPAddressEX.IsLegalIPAddress(eventArgs.Service.HostName))
				{
					// If mDNS gave us the numeric IP Address, use it.
					record.IpAddress = eventArgs.Service.HostIpAddress;
				}
				else
				{
					// mDNS didn't give us the numeric IP Address, DNS sometimes will
					// give us the IP address for the HostName or ServiceName.
					// Check to see if we made a DNS lookup for the ServiceName
					lock (s_ipAddressLockObject)
					{
						if (s_ipAddresses.ContainsKey(record.HostName))
						{
							record.IpAddress = s_ipAddresses[record.HostName];
						}
					}
				}
				GetTextRecordInfo(eventArgs, record);

				// Update the mDNSWrapper and mDNSAdaptor classes
				switch (eventArgs.Service.ServiceType)
				{
					// Arp, HPArp and PortStatus events add only their text fields to the record.
					case LxiMdnsServiceType.Arp:
						// Ignore Arp records for now
						break;
					case LxiMdnsServiceType.HPArp:
						break;
					case LxiMdnsServiceType.Http:
						record.Http = true;
						record.PortHttp = eventArgs.Service.Port;
						break;
					case LxiMdnsServiceType.Lxi:
						record.Lxi = true;
						break;
					case LxiMdnsServiceType.PortStatus:
						break;
					case LxiMdnsServiceType.ScpiRaw:
						record.ScpiRaw = true;
						record.PortScpiRaw = eventArgs.Service.Port;
						break;
					case LxiMdnsServiceType.ScpiRawControl:
						record.ScpiRawControl = true;
						break;
					case LxiMdnsServiceType.ScpiTelnet:
						record.ScpiTelnet = true;
						break;
					case LxiMdnsServiceType.Vxi11:
						record.Vxi11 = true;
						break;
					default:
						break;
				}
			}
			// Convert the mDNSAdaptors into an array of mDNS records.
			Dictionary<string, mDNSRecord>.ValueCollection records = mDNSAdaptors.Values;
			{
				// Order follows dictionary enumeration, which is unspecified.
				mDNSRecord[] array = new mDNSRecord[records.Count];

				int i = 0;
				foreach (mDNSRecord adaptor in records)
				{
					array[i] = adaptor;
					i++;
				}

				return array;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Helper method to create an array from the mDNSAdpaptor
		/// </summary>
		/// <returns></returns>
		private static LxiMdnsServiceChangedEventArgs[] GetEventArray()
		{
			Dictionary<string, LxiMdnsServiceChangedEventArgs>.ValueCollection eventValues;
			LxiMdnsServiceChangedEventArgs[] eventArray;
			int i;
			// Copied under the lock because the event handler may change the dictionary on another
			// thread while enumerating.
			lock (s_eventLockObject)
			{
				eventValues = s_eventArgs.Values;
				eventArray = new LxiMdnsServiceChangedEventArgs[eventValues.Count];
				i = 0;
				foreach (LxiMdnsServiceChangedEventArgs eventArg in eventValues)
				{
					eventArray[i] = eventArg;
					i++;
				}
			}
			return eventArray;
		}

		/// <summary>
		/// Called when a LXI mDNS Service is added or removed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private static void LxiMdnsAdaptor_LxiMdnsServiceChanged(object sender, LxiMdnsServiceChangedEventArgs args)
		{
			// Key joins service type and name, so each service of a host is stored separately; a
			// repeat announcement replaces the earlier one.
			string key = string.Format("{0}:{1}", args.Service.ServiceType.ToString(),
                       args.Service.ServiceName);
			lock (s_eventLockObject)
			{
				if (true == args.Added)
				{
					s_eventArgs[key] = args;
					mDNSDiscoveryLog.Message(
						string.Format("mDNSServiceChange: Service added: {0}", key));
					// Called while holding the event lock; the lookup itself runs asynchronously,
					// so the lock is not held during DNS.
					LookupAndAddIpAddressToDictionary(args);
				}
				else
				{
					if (s_eventArgs.ContainsKey(key))
					{
						s_eventArgs.Remove(key);
					}
					mDNSDiscoveryLog.Message(
						string.Format("mDNSServiceChange: Service removed: {0}", key));

					// Only removal of the Lxi service drops the cached address, matching the fact
					// that lookups start only for Lxi services.
					if (LxiMdnsServiceType.Lxi == args.Service.ServiceType)
					{
						// Remove the record of a stale IP address
						lock (s_ipAddressLockObject)
						{
							if (s_ipAddresses.ContainsKey(args.Service.HostName))
							{
								s_ipAddresses.Remove(args.Service.HostName);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Helper method to lookup a name and add it to a look-up table
		/// </summary>
		/// <param name="args"></param>
		private static void LookupAndAddIpAddressToDictionary(LxiMdnsServiceChangedEventArgs args)
		{
			bool doLookup = false;
			if (LxiMdnsServiceType.Lxi == args.Service.ServiceType)
			{
				// we only do DNS lookups on the LXI service
				lock (s_ipAddressLockObject)
				{
					// Skips a lookup when the host already has a cached address; two quick
					// announcements can still both start one before either completes.
					if (!s_ipAddresses.ContainsKey(args.Service.HostName))
					{
						doLookup = true;
					}
				}
			}
			if (doLookup)
			{
				// Fire off a DNS lookup to speed up the response
				DoIpAddressLookupDelegate doIpAddressLookupDelegate =
					new DoIpAddressLookupDelegate(DoIpAddressLookup);
				// Runs on a thread-pool thread; the delegate is passed as state so the callback
				// can call EndInvoke.
				doIpAddressLookupDelegate.BeginInvoke(args,
					new AsyncCallback(FinishIpAddressCallback), doIpAddressLookupDelegate);
			}
		}

		/// <summary>
		/// Attempts to do a name lookup on the host name of the given event
		/// </summary>
		/// <param name="args"></param>
		private static string DoIpAddressLookup(LxiMdnsServiceChangedEventArgs args)
		{
			string ipAddress = string.Empty;
			try
			{
				DateTime timeStart = DateTime.Now;
				// Can block for a long time, which is why it runs asynchronously.
				System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(args.Service.HostName);

				DateTime timeEnd = DateTime.Now;

				TimeSpan timeElapsed = timeEnd - timeStart;

				for (int i = 0; i < hostEntry.AddressList.Length; i++ )
				{
					// Only IPv4 addresses are stored; the first one found wins.
					if (hostEntry.AddressList[i].AddressFamily == 
						System.Net.Sockets.AddressFamily.InterNetwork)
					{
						System.Net.IPAddress address = hostEntry.AddressList[i];
						lock (s_ipAddressLockObject)
						{
							// We want only one IP address (we're IPV4)
							s_ipAddresses[args.Service.HostName] =
								address.ToString();
						}
						ipAddress = address.ToString();
						break; // we only care about the first one
					}
				}
			}
			catch (Exception)
			{
				// Don't complain if we have trouble
			}
			// Returns empty when the lookup fails or finds no IPv4 address, and nothing is cached
			// then.
			return ipAddress;
		}

		/// <summary>
		/// Ease the way between their way of calling us (BeginInvoke) and the way we really call them,
		/// in the form of a DoIpAddressLookupDelegate
		/// </summary>
		/// <param name="ar"></param>
		private static void FinishIpAddressCallback(IAsyncResult ar)
		{
			// The AsyncState property actually is a DoIpAddressLookupDelegate
			DoIpAddressLookupDelegate d =
				((DoIpAddressLookupDelegate)(ar.AsyncState));
			// EndInvoke completes the asynchronous call; the returned address is already cached,
			// so it is ignored.
			d.EndInvoke(ar);
		}

		/// <summary>
		/// Builds up a mDNSRecord from the arguments passed. 
		/// Each event only contains one service info record. This method looks
		/// at the fields in each event and builds up a record describing the host.
		/// </summary>
		/// <param name="args"></param>
		/// <param name="record"></param>
		private static void GetTextRecordInfo(LxiMdnsServiceChangedEventArgs args, mDNSRecord record)
		{
			if (args.Service.TxtFields != null)
			{
				// The text fields may have more info, such as manufacturer, model, etc.
				foreach (LxiMdnsTxtField field in args.Service.TxtFields)
				{
					// Names are matched case-insensitively; a later field with the same name
					// overwrites an earlier value.
					switch (field.Name.ToLower())
					{
						case "manufacturer":
							record.Manufacturer = field.Value;
							break;
						case "model":
							record.Model = field.Value;
							break;
						case "serialnumber":
							record.SerialNumber = field.Value;
							break;
						case "firmwareversion":
							record.FirmwareVersion = field.Value;
							break;
						case "txtvers":
							record.Txtvers = field.Value;
							break;
						case "path":
							// Specifies the path to the LXI welcome page
							record.HttpPath = field.Value;
							break;
						default:
							break;
					}
				}

			}
		}
		#endregion

	}

	/// <summary>
	/// Used to expose the public static methods for mDNS monitoring
	/// </summary>
	public class mDNSMonitor : mDNSMonitorImplementation
	{
		#region Private fields

		/// <summary>
		/// Maintains access to the .NET implementation class
		/// </summary>
		private static bool _successfulAccess = true;

		#endregion

		#region Public methods
		/// <summary>
		/// Starts monitoring all LAN device through the LXI mDNS methods
		/// </summary>
		public static void StartMonitoring()
		{
			try
			{
				mDNSMonitorImplementation.StartMonitoringImplementation();
				// Any failure here makes GetmDNSArray return an empty array until a later start or
				// stop succeeds.
				_successfulAccess = true;
			}
			catch
			{
				_successfulAccess = false;
			}
		}

		/// <summary>
		/// Stops the monitoring of mDNS messages on the LAN
		/// </summary>
		public static void StopMonitoring()
		{
			try
			{
				mDNSMonitorImplementation.StopMonitoringImplementation();
				_successfulAccess = true;
			}
			catch
			{
				_successfulAccess = false;
			}
		}

		/// <summary>
		/// Get an array of records mDNS event messages
		/// </summary>
		/// <returns></returns>
		public static mDNSRecord[] GetmDNSArray()
		{
			mDNSRecord[] arrayToReturn = new mDNSRecord[0] ;
			// Skipped after a failed start or stop, to avoid the five-second wait of a call likely
			// to fail again.
			if (_successfulAccess)
			{
				try
				{
					arrayToReturn = mDNSMonitorImplementation.GetmDNSArrayImplementation();
				}
				catch
				{
					// mono lacks full support for mDNS, do nothing
				}
			}
			return arrayToReturn;
		}

		#endregion
	}
}
