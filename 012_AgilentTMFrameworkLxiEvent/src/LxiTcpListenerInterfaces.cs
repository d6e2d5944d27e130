/*
 * Defines the remoting contract: the server calls the client back with each arrived message, and
 * exposes port setup, per-client start, suspend or stop, remote timeout and its lease.
 */
using System;
using System.Runtime.Remoting.Lifetime;

namespace Agilent.TMFramework.Lxi.Event
{
    internal interface ILxiTcpListenerClient
    {
        /// <summary>
        /// The server invokes this asynchronously, one call per client at a time, queuing later
        /// messages until the call ends.
        /// </summary>
        object LxiMessageArrived(object sender, LxiMessageArrivedEventArgs args);
    }

    internal interface ILxiTcpListenerServer
    {
        void SetRemoteTimeout(TimeSpan timeout);
        void Setup(int port);
        void StartListening(ILxiTcpListenerClient client);
        void SuspendListening(ILxiTcpListenerClient client);
        void StopListening(ILxiTcpListenerClient client);
        /// <summary>
        /// Clients call this to test the connection and to register as lease sponsor.
        /// </summary>
        ILease GetLifetimeLease();
    }

    /// <summary>
    /// Represents the method that handles the arrival of an LXI message.
    /// </summary>
    public delegate void LxiMessageArrivedEventHandler(object sender, LxiMessageArrivedEventArgs args);
}
