using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Serves the named pipe that the tracing libraries send their events on, one XML event a
    /// line (UTF-8), and queues each event for IOM_EventProcessor. Every traced program connects
    /// on its own; each connection is read on its own thread. Events that arrive while not
    /// listening are dropped. Under Mono on Linux the pipe is a Unix domain socket, which a
    /// NamedPipeClientStream of the same name reaches.
    /// </summary>
    public static class NamedPipeListener
    {
        /// <summary>Name of the pipe the tracers connect to.</summary>
        public const string PipeName = "IOMonitorTrace";

        /// <summary>The listener waits for room when this many events are queued.</summary>
        private const int MaxQueuedEvents = 10000;

        public static readonly Queue SynchronizedMessageQueue = Queue.Synchronized(new Queue());
        /// <summary>Set while the queue holds events.</summary>
        public static readonly ManualResetEvent QueueNotEmpty = new ManualResetEvent(false);
        /// <summary>Set by the processor after a dequeue: the queue has room again.</summary>
        public static readonly ManualResetEvent QueueReady = new ManualResetEvent(true);

        private static Thread s_serverThread;
        private static volatile bool s_listening;

        /// <summary>Whether arriving events are queued (monitoring) or dropped.</summary>
        public static bool Listening
        {
            get { return s_listening; }
            set
            {
                s_listening = value;
                if (!value)
                {
                    SynchronizedMessageQueue.Clear();
                }
            }
        }

        /// <summary>
        /// Starts serving the pipe, once a process; later calls do nothing.
        /// </summary>
        public static void Start()
        {
            lock (SynchronizedMessageQueue.SyncRoot)
            {
                if (s_serverThread == null)
                {
                    s_serverThread = new Thread(Serve);
                    s_serverThread.Name = "NamedPipeListener";
                    s_serverThread.IsBackground = true;
                    s_serverThread.Start();
                }
            }
        }

        private static void Serve()
        {
            while (true)
            {
                try
                {
                    NamedPipeServerStream pipe = new NamedPipeServerStream(PipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
                    pipe.WaitForConnection();
                    Thread reader = new Thread(ReadEvents);
                    reader.IsBackground = true;
                    reader.Start(pipe);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    Thread.Sleep(1000);
                }
            }
        }

        private static void ReadEvents(object pipe)
        {
            using (StreamReader reader = new StreamReader((Stream)pipe, Encoding.UTF8))
            {
                string esEvent;
                while ((esEvent = reader.ReadLine()) != null)
                {
                    if (!s_listening || esEvent.Length == 0)
                    {
                        continue;
                    }
                    if (SynchronizedMessageQueue.Count >= MaxQueuedEvents)
                    {
                        QueueReady.Reset();
                        QueueReady.WaitOne();
                    }
                    SynchronizedMessageQueue.Enqueue(esEvent);
                    QueueNotEmpty.Set();
                }
            }
        }
    }
}
