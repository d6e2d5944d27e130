using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AgilentLxiTcpEventServer")]

namespace Agilent.TMFramework.Lxi.Event
{
    /// <summary>
    /// One receiver of LXI events: a device reached over TCP, or a multicast group reached over UDP.
    /// </summary>
    [Serializable()]
    public class Destination
    {
        private string m_address;
        private int m_port;

        public Destination(string address, int port)
        {
            m_address = address;
            m_port = port;
        }

        public string Address
        {
            get { return m_address; }
        }

        public int Port
        {
            get { return m_port; }
        }

        /// <summary>
        /// True for a multicast group address (224.0.0.0 - 239.255.255.255), which is sent to over UDP.
        /// </summary>
        public bool IsMulticast
        {
            get
            {
                IPAddress ip;
                return IPAddress.TryParse(m_address, out ip) && (ip.GetAddressBytes()[0] & 0xF0) == 0xE0;
            }
        }

        public override string ToString()
        {
            return m_address + ":" + m_port;
        }
    }

    /// <summary>
    /// The destinations one LXI event is sent to.
    /// </summary>
    [Serializable()]
    public class DestinationPath
    {
        /// <summary>
        /// The LXI event port (TCP and UDP).
        /// </summary>
        public const int LxiPort = 5044;

        /// <summary>
        /// The LXI event multicast group.
        /// </summary>
        public const string LxiUdpAddress = "224.0.23.159";

        private List<Destination> m_destinations;

        public DestinationPath(params Destination[] destinations)
        {
            m_destinations = new List<Destination>(destinations);
        }

        /// <summary>
        /// The LXI multicast group on the LXI port.
        /// </summary>
        public static DestinationPath DefaultDestinationPath
        {
            get { return new DestinationPath(new Destination(LxiUdpAddress, LxiPort)); }
        }

        public IList<Destination> Destinations
        {
            get { return m_destinations; }
        }

        public override string ToString()
        {
            return string.Join(",", m_destinations.ConvertAll(d => d.ToString()).ToArray());
        }
    }

    /// <summary>
    /// The open sockets of one destination path: a TCP connection to each device and one UDP
    /// socket for the multicast groups, on the given adapter.
    /// </summary>
    internal class DestinationConnection
    {
        private DestinationPath m_path;
        private string m_adapterAddress;
        private List<TcpClient> m_tcpClients = new List<TcpClient>();
        private LxiUdpClient m_udpClient;
        private bool m_isOpen;
        private Dictionary<int, int> m_sequenceIds = new Dictionary<int, int>();

        public DestinationConnection(DestinationPath path, string adapterAddress)
        {
            m_path = path;
            m_adapterAddress = adapterAddress;
        }

        public bool IsOpen
        {
            get { return m_isOpen; }
        }

        /// <summary>
        /// Changing the path of an open connection reopens it on the new path.
        /// </summary>
        public DestinationPath DestinationPath
        {
            get { return m_path; }
            set
            {
                bool wasOpen = m_isOpen;
                CloseSendConnection();
                m_path = value;
                if (wasOpen)
                {
                    OpenSendConnection();
                }
            }
        }

        public void OpenSendConnection()
        {
            bool anyAdapter = string.IsNullOrEmpty(m_adapterAddress);
            foreach (Destination destination in m_path.Destinations)
            {
                if (destination.IsMulticast)
                {
                    if (m_udpClient == null)
                    {
                        m_udpClient = new LxiUdpClient(0, AddressFamily.InterNetwork, m_adapterAddress);
                    }
                }
                else
                {
                    TcpClient client = anyAdapter ? new TcpClient() : new TcpClient(new IPEndPoint(IPAddress.Parse(m_adapterAddress), 0));
                    client.Connect(destination.Address, destination.Port);
                    m_tcpClients.Add(client);
                }
            }
            m_isOpen = true;
        }

        public void CloseSendConnection()
        {
            foreach (TcpClient client in m_tcpClients)
            {
                client.Close();
            }
            m_tcpClients.Clear();
            if (m_udpClient != null)
            {
                m_udpClient.Close();
                m_udpClient = null;
            }
            m_isOpen = false;
        }

        /// <summary>
        /// Sends the event, stamped now, with the default sequence ID (0).
        /// </summary>
        public void SendEvent(string eventID, int domain)
        {
            LxiEventMessage message = new LxiEventMessage();
            message.EventID = eventID;
            message.Domain = domain;
            message.Time = LxiEventTime.Now;
            SendEvent(message);
        }

        public void SendEvent(LxiEventMessage message)
        {
            byte[] packet = message.GetPacketBytes();
            foreach (TcpClient client in m_tcpClients)
            {
                client.GetStream().Write(packet, 0, packet.Length);
            }
            foreach (Destination destination in m_path.Destinations)
            {
                if (destination.IsMulticast)
                {
                    m_udpClient.Send(packet, packet.Length, new IPEndPoint(IPAddress.Parse(destination.Address), destination.Port));
                }
            }
        }

        /// <summary>
        /// Sequence IDs count up from 1 in each domain.
        /// </summary>
        public int GetNextLxiSequenceId(int domain)
        {
            int sequence;
            m_sequenceIds.TryGetValue(domain, out sequence);
            m_sequenceIds[domain] = ++sequence;
            return sequence;
        }
    }
}
