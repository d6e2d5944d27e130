using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Agilent.TMFramework.Lxi.Event
{
    /// <summary>
    /// Receives LXI event packets sent to a multicast group and port, on a background thread,
    /// and raises MessageArrived for each message in the thread that started listening.
    /// </summary>
    internal class LxiUdpMulticastListener
    {
        private string m_multicastAddress;
        private int m_port;
        private string m_adapterAddress;
        private LxiUdpClient m_udpClient;
        private AsyncOperation m_asyncOp;
        private bool m_suspended;

        public event LxiMessageArrivedEventHandler MessageArrived;

        public void Setup(string multicastAddress, int port, string adapterAddress)
        {
            StopListening();
            m_multicastAddress = multicastAddress;
            m_port = port;
            m_adapterAddress = adapterAddress;
        }

        public void StartListening()
        {
            m_suspended = false;
            if (m_udpClient != null)
            {
                return;
            }

            // Bound to any address and joined on the adapter: a socket bound to the adapter's own
            // address does not receive multicast on every system.
            m_udpClient = new LxiUdpClient(m_port, AddressFamily.InterNetwork, null);
            IPAddress adapter = string.IsNullOrEmpty(m_adapterAddress) ? IPAddress.Any : IPAddress.Parse(m_adapterAddress);
            m_udpClient.JoinMulticastGroup(IPAddress.Parse(m_multicastAddress), adapter);
            m_asyncOp = AsyncOperationManager.CreateOperation(null);
            Thread receiveThread = new Thread(ReceiveWorker);
            receiveThread.IsBackground = true;
            receiveThread.Start(m_udpClient);
        }

        /// <summary>
        /// Messages that arrive while suspended are dropped.
        /// </summary>
        public void SuspendListening()
        {
            m_suspended = true;
        }

        public void StopListening()
        {
            if (m_udpClient != null)
            {
                m_udpClient.Close();
                m_udpClient = null;
            }
        }

        private void ReceiveWorker(object state)
        {
            LxiUdpClient client = (LxiUdpClient)state;
            AsyncOperation asyncOp = m_asyncOp;
            try
            {
                while (true)
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] packet = client.Receive(ref remote);
                    LxiEventTime time = LxiEventTime.Now;
                    int offset = 0;
                    int length = packet.Length;
                    do
                    {
                        LxiEventMessage message;
                        try
                        {
                            message = LxiEventMessage.ParsePacketBytes(packet, ref offset, ref length);
                        }
                        catch (Exception exp)
                        {
                            message = new LxiEventMessage();
                            message.EventID = LxiEventId.LXIERROR;
                            message.Flags = LxiEventFlags.Error;
                            length = 0;
                            message.AddNote("Error parsing LXI Event packet: " + exp.Message + "\r\n");
                        }
                        message.AddNote("UDP Source: " + remote + "\r\n");
                        if (!m_suspended)
                        {
                            asyncOp.Post(RaiseMessageArrived, new LxiMessageArrivedEventArgs(message, time, remote, true));
                        }
                    } while (length > 0);
                }
            }
            catch (SocketException)
            {
                // StopListening closed the socket.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void RaiseMessageArrived(object args)
        {
            if (MessageArrived != null)
            {
                MessageArrived(this, (LxiMessageArrivedEventArgs)args);
            }
        }
    }
}
