// Stand-in for ThreadWorker of the maker's internal Windows Forms utility library
// (Agilent.TMFramework.InternalUtils.WinForms), written from its callers in part 025
// (InteractiveIO's WriteThreadWorker and ReadThreadWorker).
using System;
using System.Threading;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    /// <summary>
    /// Runs PerformWork on a thread that the caller starts with ThreadProc as its entry point, and
    /// records how the work ended: completed, failed with an exception, or cancelled.
    /// </summary>
    public abstract class ThreadWorker
    {
        /// <summary>
        /// Set by Cancel. Derived classes set it themselves when they override Cancel.
        /// </summary>
        protected volatile bool m_cancelled;

        private Thread m_workerThread;
        private volatile bool m_isComplete;
        private Exception m_exception;

        /// <summary>
        /// The thread running PerformWork, or null while idle (before ThreadProc starts and after
        /// it ends). It is set and cleared under lock(this), so a caller that holds the lock can
        /// test it and Abort it safely.
        /// </summary>
        public Thread WorkerThread
        {
            get { return m_workerThread; }
        }

        /// <summary>
        /// True once PerformWork has run to its end, whether it returned or threw.
        /// </summary>
        public bool IsComplete
        {
            get { return m_isComplete; }
        }

        public bool Cancelled
        {
            get { return m_cancelled; }
        }

        /// <summary>
        /// The exception PerformWork threw, or null.
        /// </summary>
        public Exception Exception
        {
            get { return m_exception; }
        }

        /// <summary>
        /// Marks the work cancelled; an idle worker is left as it is.
        /// </summary>
        public virtual void Cancel()
        {
            if (m_cancelled || WorkerThread == null)
                return;
            m_cancelled = true;
        }

        public abstract void PerformWork();

        /// <summary>
        /// The thread entry point.
        /// </summary>
        public void ThreadProc()
        {
            lock (this)
            {
                m_workerThread = Thread.CurrentThread;
            }
            try
            {
                PerformWork();
                m_isComplete = true;
            }
            catch (ThreadAbortException)
            {
                // Cancel aborted the work: it is neither complete nor failed.
            }
            catch (Exception e)
            {
                m_exception = e;
                m_isComplete = true;
            }
            finally
            {
                lock (this)
                {
                    m_workerThread = null;
                }
            }
        }
    }
}
