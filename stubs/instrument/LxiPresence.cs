// Stand-in for what an LXI instrument does on the LAN besides its SCPI socket, so that the main program's Add LAN
// Instruments dialog finds and identifies it: it answers multicast DNS (DNS-SD) queries for its _lxi._tcp,
// _http._tcp and _scpi-raw._tcp services (TXT keys Manufacturer, Model, SerialNumber, FirmwareVersion; its host is
// its address), serves its identification XML at http://<address>/lxi/identification (port 80, as the program
// asks), and registers itself with the machine's port mapper as a VXI-11 core server (program 395183 version 1,
// TCP, at its SCPI port) while it runs, until it is stopped with SIGTERM or SIGINT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

internal static class LxiPresence
{
	private static readonly IPAddress s_mdnsGroup = IPAddress.Parse("224.0.0.251");
	private const uint Vxi11Core = 395183;

	internal static void Start(IPAddress address, int port, string[] idn)
	{
		string instance = string.Format("{0} {1} - {2}", idn[0], idn[1], idn[2]).Replace('.', '-');
		string[] txt = { "txtvers=1", "Manufacturer=" + idn[0], "Model=" + idn[1], "SerialNumber=" + idn[2], "FirmwareVersion=" + idn[3] };
		string xml = "<?xml version=\"1.0\"?>\n<LXIDevice xmlns=\"http://www.lxistandard.org/InstrumentIdentification/1.0\">" +
			Element("Manufacturer", idn[0]) + Element("Model", idn[1]) + Element("SerialNumber", idn[2]) + Element("FirmwareRevision", idn[3]) +
			"<Interface InterfaceType=\"LXI\" IPType=\"IPv4\">" + Element("IPAddress", address.ToString()) +
			Element("InstrumentAddressString", string.Format("TCPIP::{0}::{1}::SOCKET", Regex.Replace(idn[1] + "-" + idn[2], @"[^\w-]", "-"), port)) +
			"</Interface></LXIDevice>\n";
		try
		{
			TcpListener web = new TcpListener(address, 80);
			// The connections it closed wait out their time on port 80; an instrument started again binds it all the same.
			web.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			web.Start();
			new Thread(() => Serve(web, xml)) { IsBackground = true }.Start();
		}
		catch (Exception ex)
		{
			Console.Error.WriteLine("No identification web page on {0}:80: {1}", address, ex.Message);
		}
		UdpClient mdns = new UdpClient();
		mdns.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		mdns.Client.Bind(new IPEndPoint(IPAddress.Any, 5353));
		mdns.JoinMulticastGroup(s_mdnsGroup, address);
		new Thread(() => Answer(mdns, address, port, instance, txt)) { IsBackground = true }.Start();
		// Registered every two seconds unless a VXI-11 server is (so also once a port mapper starts later, or
		// after another instrument's registration went away); unregistered at the end if it is its own.
		UnixSignal[] stop = { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT) };
		do
		{
			if (PortMapper(3, 0) == 0)
				PortMapper(1, port);
		} while (UnixSignal.WaitAny(stop, 2000) >= stop.Length);
		if (PortMapper(3, 0) == port)
			PortMapper(2, 0);
		Environment.Exit(0);
	}

	private static string Element(string name, string value)
	{
		return string.Format("<{0}>{1}</{0}>", name, System.Security.SecurityElement.Escape(value));
	}

	// HTTP/1.0, one request a connection, whatever host name it was asked by.
	private static void Serve(TcpListener web, string xml)
	{
		while (true)
		{
			using (TcpClient client = web.AcceptTcpClient())
			{
				try
				{
					StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
					string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					bool found = request.Length > 1 && request[1].StartsWith("/lxi/identification", StringComparison.OrdinalIgnoreCase);
					byte[] body = Encoding.UTF8.GetBytes(found ? xml : "Not found\n");
					byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.0 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
						found ? "200 OK" : "404 Not Found", found ? "text/xml" : "text/plain", body.Length));
					client.GetStream().Write(head, 0, head.Length);
					client.GetStream().Write(body, 0, body.Length);
				}
				catch (IOException)
				{
					// the client went away
				}
			}
		}
	}

	// Answers each PTR (or ANY) question for one of its service types with that service's PTR, SRV, TXT and A
	// records, sent straight back to the asker (RFC 6762 6.7).
	private static void Answer(UdpClient mdns, IPAddress address, int port, string instance, string[] txt)
	{
		string[] types = { "_lxi._tcp.local", "_http._tcp.local", "_scpi-raw._tcp.local" };
		int[] ports = { 80, 80, port };
		string host = address.ToString();
		while (true)
		{
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			byte[] query = mdns.Receive(ref from);
			List<byte> answers = new List<byte>();
			int count = 0;
			try
			{
				if ((query[2] & 0x80) != 0)
					continue; // a response, not a query
				int offset = 12;
				for (int q = (query[4] << 8) | query[5]; q > 0; q--)
				{
					int i = Array.IndexOf(types, ReadName(query, ref offset).ToLowerInvariant());
					int type = (query[offset] << 8) | query[offset + 1];
					offset += 4;
					if (i < 0 || (type != 12 && type != 255))
						continue;
					string name = instance + "." + types[i];
					Record(answers, types[i], 12, Name(name));
					List<byte> srv = new List<byte> { 0, 0, 0, 0, (byte)(ports[i] >> 8), (byte)ports[i] };
					srv.AddRange(Name(host));
					Record(answers, name, 33, srv.ToArray());
					List<byte> text = new List<byte>();
					foreach (string field in txt)
					{
						byte[] bytes = Encoding.UTF8.GetBytes(field);
						text.Add((byte)bytes.Length);
						text.AddRange(bytes);
					}
					Record(answers, name, 16, text.ToArray());
					Record(answers, host, 1, address.GetAddressBytes());
					count += 4;
				}
			}
			catch (IndexOutOfRangeException)
			{
				continue; // a truncated query
			}
			if (count == 0)
				continue;
			List<byte> response = new List<byte> { query[0], query[1], 0x84, 0, 0, 0, (byte)(count >> 8), (byte)count, 0, 0, 0, 0 };
			response.AddRange(answers);
			mdns.Send(response.ToArray(), response.Count, from);
		}
	}

	private static void Record(List<byte> message, string owner, int type, byte[] data)
	{
		message.AddRange(Name(owner));
		message.AddRange(new byte[] { 0, (byte)type, 0, 1, 0, 0, 0x11, 0x94, (byte)(data.Length >> 8), (byte)data.Length }); // class IN, TTL 4500 s
		message.AddRange(data);
	}

	private static byte[] Name(string name)
	{
		List<byte> bytes = new List<byte>();
		foreach (string label in name.Split('.'))
		{
			byte[] text = Encoding.UTF8.GetBytes(label);
			bytes.Add((byte)text.Length);
			bytes.AddRange(text);
		}
		bytes.Add(0);
		return bytes.ToArray();
	}

	/// <summary>Reads a DNS name (following compression pointers) and moves offset past it.</summary>
	private static string ReadName(byte[] message, ref int offset)
	{
		StringBuilder name = new StringBuilder();
		int position = offset;
		bool jumped = false;
		for (int length = message[position]; length != 0; length = message[position])
		{
			if ((length & 0xC0) == 0xC0)
			{
				if (!jumped)
					offset = position + 2;
				jumped = true;
				position = ((length & 0x3F) << 8) | message[position + 1];
				continue;
			}
			name.Append(name.Length > 0 ? "." : "").Append(Encoding.UTF8.GetString(message, position + 1, length));
			position += length + 1;
		}
		if (!jumped)
			offset = position + 1;
		return name.ToString();
	}

	// PMAPPROC_SET (1), PMAPPROC_UNSET (2) or PMAPPROC_GETPORT (3) of program 395183 version 1 over TCP, called over
	// UDP on this machine's port mapper (RFC 1833); its answer (1 yes, 0 no, or the port), 0 when none came.
	private static int PortMapper(uint procedure, int port)
	{
		uint[] words = { (uint)Environment.TickCount, 0, 2, 100000, 2, procedure, 0, 0, 0, 0, Vxi11Core, 1, 6, (uint)port };
		byte[] request = new byte[words.Length * 4];
		for (int i = 0; i < words.Length; i++)
			BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)words[i])).CopyTo(request, i * 4);
		using (UdpClient client = new UdpClient())
		{
			client.Client.ReceiveTimeout = 1000;
			try
			{
				client.Send(request, request.Length, "127.0.0.1", 111);
				IPEndPoint from = null;
				byte[] reply = client.Receive(ref from);
				return reply.Length >= 28 ? IPAddress.NetworkToHostOrder(BitConverter.ToInt32(reply, 24)) : 0;
			}
			catch (SocketException)
			{
				return 0;
			}
		}
	}
}
