/*
 * Runs a background thread that watches a configuration event queue, logs each message, and sends
 * each burst of messages to SendApplicationEvent subscribers as one ConfigurationEvent holding all
 * the message strings. Start clears both flags and launches a new thread. Stop sets the stop flag
 * and waits until that thread has exited.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity {

	internal class ConfigurationWatcher {
		private const int waitSignaled = 1;private const int waitTimedOut = 0;private const int waitFailed = -1;private const int waitIntervalInMs = 250;
		private object m_lock = new object();
		private bool m_stop = false;
		private bool m_fail = false;
		private Thread m_thread = null;

		public ConfigurationWatcher() {}

		//*******************************************************************************
		// Start
		//*******************************************************************************
		public void Start() {
			m_stop = false;
			m_fail = false;
			m_thread = new Thread(ThreadProc);
			m_thread.Start();
		}

		//*******************************************************************************
		// Stop
		//*******************************************************************************
		public void Stop() {
			if ((m_thread != null) && (m_thread.IsAlive)) {
				m_stop = true;
				// Spins with no sleep until ThreadProc sees m_stop, which takes up to one 250 ms
				// read, or longer while a burst is still arriving.
				do {} while (m_thread.IsAlive);
			}
		}

		//*******************************************************************************
		// ThreadProc
		//*******************************************************************************
		private void ThreadProc() {
			lock(m_lock) {
				string msg;
				// The queue is flushed before the loop starts, so only messages read after this
				// point are batched and reported.
				IocUtility.ConfigEventQueue_Flush();
				// Each pass waits up to waitIntervalInMs for a message, so the stop flag is
				// checked about every 250 ms while the queue is idle.
				while ((!m_stop) && (!m_fail)) {
					// See if there's a configuration event
					bool status = IocUtility.ConfigEventQueue_ReadMessageBlock(out msg, waitIntervalInMs);
					if (status) {
						// Retrieve one or more events (the time out is the gap between messages - we don't care about it)
						List<string> msgList = new List<string>();
						// The loop keeps reading until a 250 ms wait returns nothing. For example,
						// three messages 100 ms apart become one three-string event.
						do {
							msgList.Add(msg);
							IoLog.Message(String.Format("{0}", msg), "Configuration Event");
							status = IocUtility.ConfigEventQueue_ReadMessageBlock(out msg, waitIntervalInMs);
						} while (status);
						// Convert all events to a string array and send via event
						string[] events = msgList.ToArray();
						// Handlers run on the watcher thread while m_lock is held.
						OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ConfigurationEvent, events));
					}
				}
			}
		}

		//*******************************************************************************
		// SendApplicationEvent event
		//*******************************************************************************
		public event ApplicationEventHandler SendApplicationEvent;

		//*******************************************************************************
		// OnApplicationEvent
		//*******************************************************************************
		private void OnApplicationEvent(ApplicationEventArgs e) {
			// With no subscribers, the batch is dropped after it has been logged.
			if (SendApplicationEvent != null) {
				SendApplicationEvent(this, e);
			}
		}
	}
}
