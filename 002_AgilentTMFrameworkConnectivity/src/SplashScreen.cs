using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Splash screen showing start-up progress.
    /// </summary>
    public partial class SplashScreen : Form, IProgressDialog
    {
        /// <summary>
        /// Creates the splash screen
        /// </summary>
        public SplashScreen()
        {
            // Both the progress bar and its label start hidden. The bar appears only after the
            // first accepted progress value in ProgressUpdate. The label is made visible only by
            // ProgressTerminating, when it is given a message.
            InitializeComponent();
            m_progressLabel.Visible = false;
            m_progressLabel.Text = string.Empty;
            m_progressBar.Visible = false;
            m_progressBar.Minimum = 0;
            // The default range is 0..100. The first ProgressUpdate that carries a valid min/max
            // pair replaces it.
            m_progressBar.Maximum = 100;
            m_progressBar.Value = 0;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recieve Progress Event to update progress bar.  
        /// </summary>
        /// <param name="sender">Task provider.</param>
        /// <param name="e">Progress event/argument.</param>
        public void ReceiveProgressEvent(object sender, ProgressEventArgs e)
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so throw deligate on main thread for asynchronous execution.
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the form's thread and returns at once, so callers
                // never wait for the repaint. Calls posted from one thread run in the order they
                // were posted.
                DelegateForReceiveProgressEvent del = new DelegateForReceiveProgressEvent(ReceiveProgressEvent);
                BeginInvoke(del, new Object[] { sender, e });
                return;
            }
            // Not on a different thread, just process...
            switch (e.Type)
            {
                // Phase only changes the phase label; the progress bar is left as it is.
                case ProgressEventType.Phase:
                    PhaseDescription(e.Message);
                    break;
                case ProgressEventType.Progress:
                    ProgressUpdate(e.Message, e.Progress, e.Minimum, e.Maximum);
                    break;
                // Completed, Cancelled and Aborted close the form.
                case ProgressEventType.Completed:
                    ProgressTerminated(e.Message);
                    break;
                // Aborting and Cancelling keep the form open so the message stays visible, and they
                // disable the cancel button. Event types not listed here are ignored.
                case ProgressEventType.Aborting:
                    ProgressTerminating(e.Message);
                    break;
                case ProgressEventType.Cancelling:
                    ProgressTerminating(e.Message);
                    break;
                case ProgressEventType.Cancelled:
                    ProgressTerminated(e.Message);
                    break;
                case ProgressEventType.Aborted:
                    ProgressTerminated(e.Message);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fired to send progress events (such as a cancel request) to listeners.
        /// </summary>
        public event ProgressEventHandler SendProgressEvent;

        /// <summary>
        /// OnProgressEvent is called when a progress event occurs.
        /// </summary>
        /// <param name="e"></param>
        public void OnProgressEvent(ProgressEventArgs e)
        {
            // With no subscribers, nothing happens. Handlers run synchronously on the calling
            // thread, which is the UI thread for a button click.
            if (SendProgressEvent != null)
            {
                SendProgressEvent(this, e);
            }
        }

        /// <summary>
        /// Displays the progress bar 
        /// </summary>
        public void ShowProgress()
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so throw deligate on main thread for asynchronous execution.
            if (InvokeRequired)
            {
                // If the form's handle does not exist yet, InvokeRequired is false and this runs
                // on the caller's thread.
                DelegateForShowProgress del = new DelegateForShowProgress(ShowProgress);
                BeginInvoke(del, null);
                return;
            }
            // start position is center of screen
            StartPosition = FormStartPosition.CenterScreen;
            // show form
            this.Show();
        }

        /// <summary>
        /// Closes the current progress 
        /// </summary>
        public void CloseSplash()
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so throw deligate on main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForCloseSplash del = new DelegateForCloseSplash(CloseSplash);
                BeginInvoke(del, null);
                return;
            }
            Close();
        }

        /// <summary>
        /// Hides the progress bar 
        /// </summary>
        public void HideSplash()
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so throw deligate on main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForHideSplash del = new DelegateForHideSplash(HideSplash);
                BeginInvoke(del, null);
                return;
            }
            this.Hide();
        }

        /// <summary>
        /// Activates the current progress 
        /// </summary>
        public void ActivateSplash()
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so throw deligate on main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForActivateSplash del = new DelegateForActivateSplash(ActivateSplash);
                BeginInvoke(del, null);
                return;
            }
            Activate();
        }

        /// <summary>
        /// Phase Started progrss event. 
        /// </summary>
        /// <param name="description">Description of phase.</param>
        public void PhaseDescription(string description)
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so a delegate will be thrown on the main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForPhaseDescription del = new DelegateForPhaseDescription(PhaseDescription);
                BeginInvoke(del, new Object[] { description });
                return;
            }
            // A null or empty description keeps the previous phase text.
            if (description != null && description != string.Empty)
            {
                m_phaseLabel.Text = description;
            }
            // Refresh repaints at once instead of waiting for the message loop, so text appears
            // even while start-up work keeps the UI thread busy.
            this.Refresh();
        }

        /// <summary>
        /// Set the status (i.e. message) of the progress event.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="progress">Progress</param>
        /// <param name="min">Minimum value of progress event</param>
        /// <param name="max">Maximum value of progress event</param>
        public void ProgressUpdate(string message, int progress, int min, int max)
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so a delegate will be thrown on the main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForProgressUpdate del = new DelegateForProgressUpdate(ProgressUpdate);
                BeginInvoke(del, new Object[] { message, progress, min, max });
                return;
            }
            // While the refractory timer runs, all updates are dropped. This keeps a full bar on
            // screen for one 200 ms tick. Refresh still happens.
            if (m_progressRefactoryTimer.Enabled == false)
            {
                if (message != null && message != string.Empty)
                {
                    m_progressLabel.Text = message;
                }
                // Negative bounds or max <= min leave the current range and value untouched.
                if (min > -1 && max > -1 && max > min)
                {
                    // Range of the progress bar is seperate from the progress value.  The user can set the minimum and maximum range.
                    // The progress bar initial value is set to about 10% of the range above the minimum
                    m_progressBar.Minimum = min;
                    // Minimum is assigned before Maximum, and Value is assigned only after both.
                    m_progressBar.Maximum = max;
                    double range = m_progressBar.Maximum - m_progressBar.Minimum;
                    // Example: min 0, max 100 gives Value 11; min 10, max 15 gives 10 + 0 + 1 =
                    // 11. With max > min this never exceeds Maximum; range 1 gives exactly
                    // Maximum. A new range can move the bar backwards.
                    m_progressBar.Value = m_progressBar.Minimum + (int)(.10 * range) + 1;
                }
                // if the progress value in the range is valid then update progress
                if (m_progressBar.Minimum < progress && progress <= m_progressBar.Maximum)
                {
                    // show progress bar (if it is not already shown)
                    m_progressBar.Visible = true;
                    // Within one range the bar only moves forward; a lower progress value leaves
                    // it where it is.
                    if (m_progressBar.Value < progress)
                    {
                        // update the progress bar to reflect correct progress
                        m_progressBar.Value = progress;
                    }
                    // keep the progress bar at full range for a 200ms refactory period so progress appears complete
                    // start timer so it can be refactory to zero.
                    if (m_progressBar.Value == m_progressBar.Maximum)
                    {
                        // The timer's Tick disables it again, which ends the refractory period.
                        m_progressRefactoryTimer.Enabled = true;
                    }
                }
            }
            this.Refresh();
        }
        /// <summary>
        /// Terminates the status of the progress event.
        /// </summary>
        /// <param name="message">Message</param>
        public void ProgressTerminated(string message)
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so a delegate will be thrown on the main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForProgressTerminated del = new DelegateForProgressTerminated(ProgressTerminated);
                BeginInvoke(del, new Object[] { message });
                return;
            }
            // A null or empty message keeps the previous label text.
            if (message != null && message != string.Empty)
            {
                m_progressLabel.Text = message;
            }
            this.Refresh();
            // Close form
            Close();
        }
        /// <summary>
        /// Terminates the status of the progress event.
        /// </summary>
        /// <param name="message">Message</param>
        private void ProgressTerminating(string message)
        {
            // check to see if running on thread other than thread that the form currently lives on.
            // In this case, the handle was created using the main thread, so a delegate will be thrown on the main thread for asynchronous execution.
            if (InvokeRequired)
            {
                DelegateForProgressTerminating del = new DelegateForProgressTerminating(ProgressTerminating);
                BeginInvoke(del, new Object[] { message });
                return;
            }
            if (message != null && message != string.Empty)
            {
                m_progressLabel.Text = message;
                m_progressLabel.Update(); // use update method here to ensure error message is displayed, Refresh() will drop the message in order to update the progress bar
                m_progressLabel.Visible = true;
            }
            // Disabling cancel prevents a second CancelRequested after an error or cancel has
            // already been reported.
            m_cancelButton.Enabled = false;
            this.Refresh(); // use Refresh() so red color progress bar is updated
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // This only reports the request. The form stays open until a Cancelled or
            // Aborted event arrives or CloseSplash is called.
            OnProgressEvent(new ProgressEventArgs(ProgressEventType.CancelRequested, string.Empty, 0, 0, 0));
        }

        #region Support of Deligates

        /// <summary>
        /// Each delegate signature must match its method, because BeginInvoke passes the object
        /// array positionally.
        /// </summary>
        private delegate void DelegateForReceiveProgressEvent(object sender, ProgressEventArgs e);
        private delegate void DelegateForShowProgress();
        private delegate void DelegateForCloseSplash();
        private delegate void DelegateForHideSplash();
        private delegate void DelegateForActivateSplash();
        private delegate void DelegateForPhaseDescription(string description);
        private delegate void DelegateForProgressUpdate(string message, int progress, int min, int max);
        private delegate void DelegateForProgressTerminated(string message);
        private delegate void DelegateForProgressTerminating(string message);

        #endregion  //Support of threads
    }

}
