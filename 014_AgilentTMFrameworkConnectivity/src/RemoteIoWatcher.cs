/*
 * Runs a background thread that reports the Remote I/O LAN server's state to SendApplicationEvent
 * subscribers as RemoteIoState events, with true for started and false for stopped. Start clears
 * both flags and launches a new thread. Stop sets the stop flag and waits until that thread ends.
 * The thread first reports true if the server is already running, then waits in 250 ms slices for
 * a startup or shutdown signal.
 */
using System.Threading;

namespace Agilent.TMFramework.Connectivity {
	internal class RemoteIoWatcher {
		private const int waitServerStarted = 1;private const int waitServerStopped = 2;private const int waitTimedOut = 0;private const int waitFailed =-1;private const int waitIntervalInMs = 250;
		private bool m_stop = false;
		private bool m_fail = false;
		private Thread m_thread = null;

		public RemoteIoWatcher() {}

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
				// Spins with no sleep until ThreadProc finishes its current wait of up to 250 ms
				// and sees m_stop.
				do {} while (m_thread.IsAlive);
			}
		}

		//*******************************************************************************
		// ThreadProc
		//*******************************************************************************
		private void ThreadProc() {
			// The lock is taken on the watcher instance itself, and event handlers run on this
			// thread while it is held.
			lock(this) {
				int status;
				if (IocUtility.LanServerRunning()) {
					// Notify apps that our server is up
					OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RemoteIoState, true));
				}
				while ((!m_stop) && (!m_fail)) {
					// Check for Remote I/O server start up or shut down
					status = IocUtility.LanServerStartupShutdownWait(waitIntervalInMs);
					// The startup signal is reset before subscribers are notified, so the next
					// wait does not report the same startup again.
					if (status == waitServerStarted) {
						IocUtility.ResetLanServerStartupEvent();
						OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RemoteIoState, true));
					}
					else if (status == waitServerStopped) {
						IocUtility.ResetLanServerShutdownEvent();
						OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RemoteIoState, false));
					}
					else if (status != waitTimedOut) {
						m_fail = true;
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
			if (SendApplicationEvent != null) {
				SendApplicationEvent(this, e);
			}
		}
	}
}
