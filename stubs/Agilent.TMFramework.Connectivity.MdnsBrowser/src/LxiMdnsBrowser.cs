// Stand-in for the LXI mDNS browser (LxiMdnsBrowser): browses DNS-SD services over multicast DNS.
// It sends PTR queries for the chosen service types to 224.0.0.251:5353 from an ordinary UDP port,
// so responders answer it directly (RFC 6762 6.7), repeats them every few seconds while monitoring,
// and raises LxiMdnsServiceChanged for each service instance once its PTR and SRV are known.
// Queries leave through the interface whose address the environment setting MDNS_INTERFACE_ADDRESS
// names; unset, that is loopback (127.0.0.1), so nothing is sent off this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Agilent.TMFramework.Connectivity.MdnsBrowser
{
	public static class LxiMdnsBrowser
	{
		private static readonly IPEndPoint s_mdnsEndPoint = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);
		private const int QueryIntervalMilliseconds = 5000;

		private static readonly string[] s_typeNames = { "_http._tcp.local", "_lxi._tcp.local", "_scpi-raw._tcp.local", "_scpi-telnet._tcp.local", "_vxi-11._tcp.local" };
		private static readonly LxiMdnsServiceType[] s_types = { LxiMdnsServiceType.Http, LxiMdnsServiceType.Lxi, LxiMdnsServiceType.ScpiRaw, LxiMdnsServiceType.ScpiTelnet, LxiMdnsServiceType.Vxi11 };

		private static readonly object s_lock = new object();
		private static LxiMdnsServiceType s_monitored = LxiMdnsServiceType.None;
		private static UdpClient s_client;
		private static Timer s_queryTimer;

		// What the answers said so far, by lower-case DNS name.
		private static readonly Dictionary<string, LxiMdnsServiceType> s_instanceType = new Dictionary<string, LxiMdnsServiceType>();
		private static readonly Dictionary<string, KeyValuePair<string, int>> s_srv = new Dictionary<string, KeyValuePair<string, int>>();
		private static readonly Dictionary<string, List<LxiMdnsTxtField>> s_txt = new Dictionary<string, List<LxiMdnsTxtField>>();
		private static readonly Dictionary<string, string> s_address = new Dictionary<string, string>();

		public static event EventHandler<LxiMdnsServiceChangedEventArgs> LxiMdnsServiceChanged;

		/// <summary>
		/// Chooses the service types to report and starts browsing. interfaceIndex/interfaceAddress
		/// (0, empty) mean all interfaces; the stand-in uses the interface MDNS_INTERFACE_ADDRESS names.
		/// </summary>
		public static void ConfigureServiceMonitoring(int interfaceIndex, byte[] interfaceAddress, LxiMdnsServiceType serviceTypes)
		{
			lock (s_lock)
			{
				s_monitored = serviceTypes;
				if (s_client == null)
				{
					s_client = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
					string address = Environment.GetEnvironmentVariable("MDNS_INTERFACE_ADDRESS");
					s_client.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface,
						BitConverter.ToInt32(IPAddress.Parse(string.IsNullOrEmpty(address) ? "127.0.0.1" : address).GetAddressBytes(), 0));
					s_client.BeginReceive(Received, s_client);
					s_queryTimer = new Timer(SendQueries, null, 0, QueryIntervalMilliseconds);
				}
			}
		}

		private static void SendQueries(object state)
		{
			List<string> names = new List<string>();
			lock (s_lock)
			{
				for (int i = 0; i < s_types.Length; i++)
				{
					if ((s_monitored & s_types[i]) != 0)
						names.Add(s_typeNames[i]);
				}
			}
			if (names.Count == 0)
				return;
			List<byte> query = new List<byte>(new byte[] { 0, 0, 0, 0, 0, (byte)names.Count, 0, 0, 0, 0, 0, 0 });
			foreach (string name in names)
			{
				foreach (string label in name.Split('.'))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(label);
					query.Add((byte)bytes.Length);
					query.AddRange(bytes);
				}
				query.AddRange(new byte[] { 0, 0, 12, 0, 1 }); // end of name, type PTR, class IN
			}
			try
			{
				s_client.Send(query.ToArray(), query.Count, s_mdnsEndPoint);
			}
			catch (SocketException)
			{
				// No multicast route: nothing is found.
			}
			catch (ObjectDisposedException)
			{
			}
		}

		// Answers arrive through the runtime's asynchronous receive, not a thread of its own blocked
		// in the socket: under Mono such a thread can keep the process from ending.
		private static void Received(IAsyncResult result)
		{
			UdpClient client = (UdpClient)result.AsyncState;
			try
			{
				try
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					HandleResponse(client.EndReceive(result, ref from));
				}
				catch (SocketException)
				{
				}
				catch (IndexOutOfRangeException)
				{
					// A truncated or malformed answer is dropped.
				}
				client.BeginReceive(Received, client);
			}
			catch (ObjectDisposedException)
			{
				// The browser was stopped.
			}
		}

		private static void HandleResponse(byte[] message)
		{
			if (message.Length < 12 || (message[2] & 0x80) == 0)
				return; // not a response
			int questions = (message[4] << 8) | message[5];
			int records = ((message[6] << 8) | message[7]) + ((message[8] << 8) | message[9]) + ((message[10] << 8) | message[11]);
			int offset = 12;
			for (int i = 0; i < questions; i++)
			{
				ReadName(message, ref offset);
				offset += 4;
			}
			Dictionary<string, bool> touched = new Dictionary<string, bool>();
			lock (s_lock)
			{
				for (int i = 0; i < records; i++)
				{
					string owner = ReadName(message, ref offset).ToLowerInvariant();
					int type = (message[offset] << 8) | message[offset + 1];
					uint ttl = (uint)((message[offset + 4] << 24) | (message[offset + 5] << 16) | (message[offset + 6] << 8) | message[offset + 7]);
					int length = (message[offset + 8] << 8) | message[offset + 9];
					offset += 10;
					int data = offset;
					offset += length;
					switch (type)
					{
						case 12: // PTR: service type -> instance
							int index = Array.IndexOf(s_typeNames, owner);
							if (index >= 0)
							{
								string instance = ReadName(message, ref data);
								string key = instance.ToLowerInvariant();
								s_instanceType[key] = s_types[index];
								touched[instance] = ttl != 0;
							}
							break;
						case 33: // SRV: instance -> host, port
							int port = (message[data + 4] << 8) | message[data + 5];
							data += 6;
							s_srv[owner] = new KeyValuePair<string, int>(ReadName(message, ref data), port);
							break;
						case 16: // TXT
							List<LxiMdnsTxtField> fields = new List<LxiMdnsTxtField>();
							while (data < offset)
							{
								int size = message[data++];
								string text = Encoding.UTF8.GetString(message, data, size);
								data += size;
								int equals = text.IndexOf('=');
								if (text.Length > 0)
									fields.Add(equals < 0 ? new LxiMdnsTxtField(text, string.Empty) : new LxiMdnsTxtField(text.Substring(0, equals), text.Substring(equals + 1)));
							}
							s_txt[owner] = fields;
							break;
						case 1: // A
							if (length == 4)
								s_address[owner] = string.Format("{0}.{1}.{2}.{3}", message[data], message[data + 1], message[data + 2], message[data + 3]);
							break;
					}
				}
			}
			foreach (KeyValuePair<string, bool> instance in touched)
			{
				RaiseChanged(instance.Key, instance.Value);
			}
		}

		private static void RaiseChanged(string instance, bool added)
		{
			LxiMdnsService service = new LxiMdnsService();
			string key = instance.ToLowerInvariant();
			lock (s_lock)
			{
				KeyValuePair<string, int> srv;
				if (!s_srv.TryGetValue(key, out srv) && added)
					return; // wait for the SRV record
				service.ServiceType = s_instanceType[key];
				service.ServiceName = instance.Split('.')[0];
				service.HostName = srv.Key == null ? string.Empty : srv.Key;
				service.Port = srv.Value;
				string address;
				service.HostIpAddress = s_address.TryGetValue(service.HostName.ToLowerInvariant(), out address) ? address : string.Empty;
				List<LxiMdnsTxtField> fields;
				service.TxtFields = s_txt.TryGetValue(key, out fields) ? fields : new List<LxiMdnsTxtField>();
				if ((s_monitored & service.ServiceType) == 0)
					return;
			}
			EventHandler<LxiMdnsServiceChangedEventArgs> handler = LxiMdnsServiceChanged;
			if (handler != null)
				handler(null, new LxiMdnsServiceChangedEventArgs(added, service));
		}

		/// <summary>Reads a DNS name (with compression pointers); the result has no trailing dot.</summary>
		private static string ReadName(byte[] message, ref int offset)
		{
			StringBuilder name = new StringBuilder();
			int position = offset;
			bool jumped = false;
			for (int hops = 0; hops < 64; hops++)
			{
				int length = message[position];
				if (length == 0)
				{
					position++;
					break;
				}
				if ((length & 0xC0) == 0xC0)
				{
					int target = ((length & 0x3F) << 8) | message[position + 1];
					if (!jumped)
						offset = position + 2;
					jumped = true;
					position = target;
					continue;
				}
				if (name.Length > 0)
					name.Append('.');
				name.Append(Encoding.UTF8.GetString(message, position + 1, length));
				position += length + 1;
			}
			if (!jumped)
				offset = position;
			return name.ToString();
		}
	}
}
