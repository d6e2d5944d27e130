/*
 * Holds the data of one pending or finished read on one accepted TCP client: the buffer, byte
 * count, arrival time, remote end point and its AsyncOperation. LxiTcpListener makes a new
 * instance per read, so each queued state keeps its own bytes until ReceiveCompleted parses them.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;

namespace Agilent.TMFramework.Lxi.Event
{
    class LxiTcpReceiveState
    {
        TcpClient m_tcpClient;
        /// <summary>
        /// The buffer is preallocated at the listener's read size; ReceiveEventWorker replaces it
        /// only when it is null or shorter.
        /// </summary>
        byte[] m_buffer = new byte[LxiTcpListener.DefaultMaxLxiPacketSize];
        int m_bytesRead;
        LxiEventTime m_timestamp;
        EndPoint m_endpoint;
        bool m_readPending;
        AsyncOperation m_asynchOp;

        public LxiTcpReceiveState(TcpClient client)
        { m_tcpClient = client; }

        public TcpClient TcpClient
        { get { return m_tcpClient; } }

        public byte[] Buffer
        { 
            get { return m_buffer; } 
            set { m_buffer = value; } 
        }


        public int BytesRead
        {
            get { return m_bytesRead; }
            set { m_bytesRead = value; }
        }

        public LxiEventTime Timestamp
        {
            get { return m_timestamp; }
            set { m_timestamp = value; }
        }

        public EndPoint Endpoint
        {
            get { return m_endpoint; }
            set { m_endpoint = value; }
        }

        public bool ReadPending
        {
            get { return m_readPending; }
            set { m_readPending = value; }
        }

        public AsyncOperation AsyncOp
        {
            get { return m_asynchOp; }
            set { m_asynchOp = value; }
        }
    }
}
