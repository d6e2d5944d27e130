using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Joins the trace pipe to IO Monitor's window: the NamedPipeListener queues the events,
    /// an IOM_EventProcessor on its own thread takes them off the queue and filters them, and the
    /// unpacker of each event's layer turns it into a message, which MessageReceived hands on
    /// (on the processor's thread). Events of sources that the settings don't monitor are
    /// dropped.
    /// </summary>
    public class ESMonitoringCoordinator
    {
        public event MessageReceivedEventHandler MessageReceived;

        private IOMonitorSettings m_settings;
        private UnpackerCollection m_unpackers = new UnpackerCollection();
        private IOM_EventProcessor m_processor = new IOM_EventProcessor();
        private ManualResetEvent m_appCloseReady = new ManualResetEvent(false);

        public ESMonitoringCoordinator(IOMonitorSettings settings)
        {
            m_settings = settings;
            m_unpackers.Add(new VisaSiclUnpacker());
            m_processor.MessageArrived += new MessageArrivedEventHandler(ProcessorMessageArrived);
        }

        /// <summary>Set once the processor thread has ended after AppExiting.</summary>
        public WaitHandle AppCloseReady
        {
            get { return m_appCloseReady; }
        }

        /// <summary>
        /// Adds a settings row (monitored and displayed) for each layer the unpackers know and
        /// the settings lack.
        /// </summary>
        public void AddMessageSourcesToSettings()
        {
            foreach (KeyValuePair<string, SupportedLayer> layer in m_unpackers.SupportedLayers)
            {
                if (m_settings.Sources.Sources.FindBySource(layer.Value.Name) == null)
                {
                    m_settings.Sources.Sources.AddSourcesRow(layer.Value.Name, layer.Value.DisplayName, true, true, true, true, false);
                }
            }
        }

        public void StartESMonitoringCoordinatorThread()
        {
            NamedPipeListener.Start();
            Thread thread = new Thread(ProcessEvents);
            thread.Name = "ESMonitoringCoordinator";
            thread.IsBackground = true;
            thread.Start();
        }

        private void ProcessEvents()
        {
            m_processor.EventProcessing();
            m_appCloseReady.Set();
        }

        public void StartMonitoring()
        {
            m_processor.StopTracing = false;
            NamedPipeListener.Listening = true;
            m_processor.StartTracing();
        }

        public void StopMonitoring()
        {
            NamedPipeListener.Listening = false;
            m_processor.StopTracing = true;
        }

        /// <summary>
        /// Ends monitoring and the processor thread; AppCloseReady tells when it has ended.
        /// </summary>
        public void AppExiting()
        {
            StopMonitoring();
            m_processor.ThreadExit = true;
            // Wakes the processor from its wait on the queue, so that it sees the exit at once.
            NamedPipeListener.QueueNotEmpty.Set();
            if (m_appCloseReady.WaitOne(1000, false) && NamedPipeListener.SynchronizedMessageQueue.Count == 0)
            {
                NamedPipeListener.QueueNotEmpty.Reset();
            }
        }

        private void ProcessorMessageArrived(object source, string esEvent)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(esEvent);
            string layer = VisaSiclMessage.GetLayer(doc);
            OptionSources.SourcesRow row = m_settings.Sources.Sources.FindBySource(layer);
            IUnpacker unpacker = m_unpackers.GetUnpackerFor(layer);
            if (row == null || !row.Monitor || unpacker == null || MessageReceived == null)
            {
                return;
            }
            MessageReceived(this, new MessageReceivedEventArgs(unpacker.UnpackEventData(esEvent)));
        }
    }
}
