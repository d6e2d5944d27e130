using System.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// This class provides a user interface for showing the progress for
  /// long lasting tasks.  It provides the ability to cancel the task.
  /// </summary>                               
  public class ProgressDialog : Form, IProgressDialog
  {
    #region Private Data

    /// <summary>
    /// Nothing in this class ever changes the Cancel button's Enabled state except
    /// ProgressTerminating, so Cancel stays clickable until a Cancelling or Aborting event arrives.
    /// </summary>
    private Button m_cancelButton;
    private ProgressBar m_progressBar;
    private Label m_progressLabel;
    private Timer m_cancelTimer;
    private Label m_phaseLabel;
    private Timer m_displayTimer;
    private PictureBox pictureBox2;
    /// <summary>
    /// While this timer is enabled, ProgressUpdate only stores the latest values. The Tick handler
    /// applies them 200 ms later, as set in InitializeComponent.
    /// </summary>
    private Timer m_refractoryTimer;
    /// <summary>
    /// The default constructor keeps these values. The other constructor replaces them with its
    /// clamped arguments.
    /// </summary>
    private int m_cancelTimeoutInMs = 10000;
    private int m_minimumDisplayTimeInMs = 500;

    private IContainer components;
    /// <summary>
    /// ProgressTerminated closes the form only after Load has run. A termination that arrives
    /// earlier is left for the Load handler to act on.
    /// </summary>
    private bool m_formLoadOccurred;
    private bool m_progressTerminated;
    /// <summary>
    /// Set by Cancelling, Aborting and terminal events. Cleared again at the start of every new
    /// phase.
    /// </summary>
    private bool m_disableProgressUpdates;
    /// <summary>
    /// Only the most recent update survives a refractory window. Earlier buffered values are
    /// overwritten.
    /// </summary>
    private string m_newMessage;
    private int m_newProgress;
    private int m_newMin;
    private int m_newMax;

    #endregion
    #region Delegate Types and Variables

    /// <summary>
    /// These delegates re-post calls onto the UI thread with BeginInvoke. The posting thread does
    /// not wait for the call to run.
    /// </summary>
    private delegate void DelegateForPhaseDescription(string description);
    private delegate void DelegateForProgressTerminated(string message);
    private delegate void DelegateForProgressTerminating(string message);
    private delegate void DelegateForProgressUpdate(string message, int progress, int min, int max);
    private delegate void DelegateForReceiveProgressEvent(object sender, ProgressEventArgs e);

    #endregion

    #region Initialization and Shutdown

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ProgressDialog()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructor that takes an argument to define the dialog title.
    /// </summary>
    /// <param name="title">Title of the dialog</param>
    /// <param name="description">Description of the current task.</param>
    /// <param name="minimumDisplayTime">Minimum amount of time (in milliseconds) that the ProgroessDialog will remain visible after it is shown, despite any AbortProgressDialog messages.</param>
    /// <param name="cancelTimeout">Amount of time (in milliseconds) that the ProgressDialog will wait for the client to return from the CancelRequested event before CancelTimeOut occurs.</param>
    public ProgressDialog(string title, string description, int minimumDisplayTime, int cancelTimeout)
    {
      // Make sure all controls are initialized, that the progress bar
      // is setup as a continuous bar, and that the label
      // fields are empty.
      InitializeComponent();

      // The title may not be null.
      Text = ((title != null) ? title : String.Empty);

      // Setup the user interface fields so that we always start off
      // with empty fields.
      m_phaseLabel.Text = String.Empty;
      m_progressLabel.Text = String.Empty;
      m_progressBar.Minimum = 0;
      m_progressBar.Maximum = 100;
      m_progressBar.Value = 0;

      // Validate the timing parameters.
      if (minimumDisplayTime < 1)
      {
        // Times below one millisecond are clamped to one rather than rejected.
        minimumDisplayTime = 1;
      }

      if (cancelTimeout < 1)
      {
        cancelTimeout = 1;
      }

      // Save the adjusted timer values.
      m_minimumDisplayTimeInMs = minimumDisplayTime;
      m_cancelTimeoutInMs = cancelTimeout;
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

    #endregion

    #region Events

    /// <summary>
    /// Delegate for sending progress event messages.
    /// </summary>
    public event ProgressEventHandler SendProgressEvent;

    #endregion
    #region IProgressDialog Methods

    /// <summary>
    /// This method must be called by clients in order to post
    /// event messages to this ProgressDialog.  The arguments
    /// are the same as event handlers use.
    /// </summary>
    public void ReceiveProgressEvent(
      object sender,
      ProgressEventArgs e)
    {
      // Invoke this method with delegates if necessary to
      // ensure single-thread access to the UI controls.
      if (InvokeRequired)
      {
        DelegateForReceiveProgressEvent d = new DelegateForReceiveProgressEvent(
          ReceiveProgressEvent);
        // The event is queued for the UI thread and this call returns at once. Queued events run
        // in the order they were posted.
        this.BeginInvoke(d, new object[] { sender, e });
        return;
      }

      // CancelRequested and AbortRequested do not appear here. This dialog only sends them out
      // through SendProgressEvent.
      switch (e.Type)
      {
        case ProgressEventType.Phase:
          PhaseDescription(e.Message);
          break;

        case ProgressEventType.Progress:
          ProgressUpdate(
            e.Message,
            e.Progress,
            e.Minimum,
            e.Maximum);
          break;

        // These events freeze progress updates and disable Cancel, but leave the dialog open until
        // a terminal event arrives.
        case ProgressEventType.Cancelling:
        case ProgressEventType.Aborting:
          ProgressTerminating(e.Message);
          break;

        // Any of these terminal events closes the dialog, subject to the minimum display time.
        case ProgressEventType.Completed:
        case ProgressEventType.Cancelled:
        case ProgressEventType.Aborted:

          ProgressTerminated(e.Message);
          break;
      }
    }
    /// <summary>
    /// This method raises the SendProgressEvent event to notify
    /// the clients of this dialog.
    /// </summary>
    public void OnProgressEvent(ProgressEventArgs e)
    {
      if (SendProgressEvent != null)
      {
        // Raised on the UI thread from the Cancel click and the cancel timer. Handlers run
        // synchronously before the click or tick returns.
        SendProgressEvent(this, e);
      }
    }

    /// <summary>
    /// Use this procedure to show a progress dialog on the screen.
    /// </summary>
    public void ShowProgress()
    {
      // Set the dialog to start in the center of the parent.
      StartPosition = FormStartPosition.CenterParent;

      // Set the cursor so that it indicates that a task is in
      // progress.
      Cursor oldCursor = Cursor.Current;
      // ShowDialog below blocks until Close is called, so the old cursor is restored only after
      // the dialog is gone.
      Cursor = Cursors.WaitCursor;

      // Show the modal dialog.
      ShowDialog();

      // Restore the previous cursor.
      Cursor = oldCursor;
    }


    /// <summary>
    /// Clients use this method to update the description field
    /// that appears in the phase field.
    /// </summary>
    /// <param name="description">Description that appears in the phase field</param>
    private void PhaseDescription(string description)
    {
      if (InvokeRequired)
      {
        DelegateForPhaseDescription d = new DelegateForPhaseDescription(PhaseDescription);
        this.BeginInvoke(d, new object[] { description });
        return;
      }

      // If the client specifies a non-empty description, post
      // it in the progress dialog.
      if ((description != null) && (description != String.Empty))
      {
        // A null or empty description keeps the previous phase text.
        m_phaseLabel.Text = description;
      }

      // When a new phase begins, it is assumed that clients
      // will begin sending progress updates. Enable progress
      // updates by default in case a client had disabled them
      // if a prior phase.
      m_disableProgressUpdates = false;

      // Update the UI.
      if (this.Visible)
      {
        // Refresh repaints immediately instead of waiting for a queued paint message.
        Refresh();
      }
    }


    /// <summary>
    /// Clients use this method to update the progress status
    /// in the dialog.  This will update the label (if specified)
    /// and it will update the progress bar.
    /// </summary>
    /// <param name="message">The message that appears in the progress label.</param>
    /// <param name="progress">The amount of progress.</param>
    /// <param name="min">The range's minimum value.</param>
    /// <param name="max">The range's maximum value.</param>
    private void ProgressUpdate(string message, int progress, int min, int max)
    {
      if (InvokeRequired)
      {
        DelegateForProgressUpdate d = new DelegateForProgressUpdate(ProgressUpdate);
        this.BeginInvoke(d, new object[] { message, progress, min, max });
        return;
      }

      // Don't do much if we were told to disable updates.
      if (!m_disableProgressUpdates)
      {
        // Save the parameters.
        m_newMessage = message;
        // Values are saved even when applied now, so a later refractory tick re-applies the latest
        // ones.
        m_newProgress = progress;
        m_newMin = min;
        m_newMax = max;

        // If our timer has not expired, then we won't do
        // the progress update now.  If it has expired, then
        // we go ahead and do the progress update now.
        if (!m_refractoryTimer.Enabled)
        {
          // The refractory timer is only ever started in UpdateProgressNow, once the bar reaches
          // Maximum.
          UpdateProgressNow(
            message,
            progress,
            min,
            max);
        }
      }

      // Update the UI.
      if (this.Visible)
      {
        Refresh();
      }
    }


    /// <summary>
    /// Clients use this method to notify the ProgressDialog that the
    /// action is terminating.  This happens when a Cancel has been 
    /// initiated or when an Abort has been initiated.
    /// </summary>
    /// <param name="message">The message to appear.  If no specified, then any existing label is left untouched.</param>
    private void ProgressTerminating(string message)
    {
      if (InvokeRequired)
      {
        DelegateForProgressTerminating d = new DelegateForProgressTerminating(ProgressTerminating);
        this.BeginInvoke(d, new object[] { message });
        return;
      }

      // If a message was pass, replace the current message.
      if ((message != null) && (message != String.Empty))
      {
        // A null or empty message leaves the current label untouched.
        m_progressLabel.Text = message;
      }

      // If the dialog is termining, then the client doesn't need
      // to send any more progress updates.
      m_disableProgressUpdates = true;

      // Disallow additional cancel requests if the client is 
      // terminating the task.
      m_cancelButton.Enabled = false;
      m_cancelTimer.Enabled = false;

      // Update the UI.
      if (this.Visible)
      {
        Refresh();
      }
    }

    /// <summary>
    /// Clients use this method when an action has been terminated.
    /// </summary>
    /// <param name="message">The message to appear.  If not specified, then any existing label is left untouched.</param>
    private void ProgressTerminated(string message)
    {
      if (InvokeRequired)
      {
        DelegateForProgressTerminated d = new DelegateForProgressTerminated(ProgressTerminated);
        this.BeginInvoke(d, new object[] { message });
        return;
      }

      // If a message was pass, replace the current message.
      if ((message != null) && (message != String.Empty))
      {
        m_progressLabel.Text = message;
      }

      // Stop listening for additional progress messages
      // because we are already terminated.
      m_disableProgressUpdates = true;
      // This flag lets the Load handler or the display timer close the dialog later when it cannot
      // close here.
      m_progressTerminated = true;
      m_cancelTimer.Enabled = false;

      // Update the UI.
      if (this.Visible)
      {
        Refresh();
      }

      // If the dialog has already had a chance to show
      // itself to the user, then close it immediately
      // if the minimum display time has already elapsed.
      if (m_formLoadOccurred && !m_displayTimer.Enabled)
      {
        // If either condition fails, closing is left to the Load handler or the display timer
        // tick.
        Close();
      }
    }
    #endregion
    #region Private Methods


    /// <summary>
    /// This procedure is used to initialize all fields on the Progress
    /// Dialog and always be certain that all fields are correct.
    /// </summary>
    private void UpdateProgressNow(string message, int progress, int min, int max)
    {
      // If the client specifies a non-empty string, post
      // the message in the dialog.
      if ((message != null) && (message != String.Empty))
      {
        m_progressLabel.Text = message;
      }

      // If the minimum and the maximum values are passed
      // ok them.
      if ((min > -1) && (max > -1) && (max > min))
      {
        // A range is taken only when both ends are nonnegative and max > min. Otherwise the
        // previous range stays, e.g. -1 values from a default event.
        m_progressBar.Minimum = min;
        m_progressBar.Maximum = max;

        // To Enable continuous progress updates, the Value
        // property is used to 'tickle' the progress bar.

        double rangeSpan = m_progressBar.Maximum - m_progressBar.Minimum;
        // With Minimum 0 and Maximum 200, the span is 200 and the bar starts at 0.1 * 200 + 1 =
        // 21.
        m_progressBar.Value = m_progressBar.Minimum + ((int)(0.1 * rangeSpan)) + 1;
      }

      // After the range has been setup, the Value property
      // can be used to cause the range to update the progress
      // in the progress bar.  Don't bother updating it if the
      // value is outside of the range.
      if ((m_progressBar.Minimum < progress) && (progress <= m_progressBar.Maximum))
      {
        // Make the progress bar visible before updating the value
        // property.
        m_progressBar.Visible = true;

        // Update the value.
        if (m_progressBar.Value < progress)
        {
          m_progressBar.Value = progress;
        }

        // If the progress ever gets to the Maximum value, do
        // not act upon further updates.  This method call will
        // effectively disable updates in the context of refractory
        // timer being disabled.
        if (m_progressBar.Value == m_progressBar.Maximum)
        {
          // From here ProgressUpdate buffers. The refractory tick applies the last buffered values
          // after 200 ms.
          m_refractoryTimer.Enabled = true;
        }
      }
    }
    #endregion

    #region InitializeComponent

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new
      System.ComponentModel.ComponentResourceManager(typeof(ProgressDialog));
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_progressBar = new System.Windows.Forms.ProgressBar();
      this.m_progressLabel = new System.Windows.Forms.Label();
      this.m_phaseLabel = new System.Windows.Forms.Label();
      this.m_cancelTimer = new System.Windows.Forms.Timer(this.components);
      this.m_displayTimer = new System.Windows.Forms.Timer(this.components);
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.m_refractoryTimer = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      this.SuspendLayout();
      // 
      // m_cancelButton
      // 
      resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
      this.m_cancelButton.BackColor = System.Drawing.SystemColors.Control;
      this.m_cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.UseVisualStyleBackColor = false;
      this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
      // 
      // m_progressBar
      // 
      resources.ApplyResources(this.m_progressBar, "m_progressBar");
      this.m_progressBar.Name = "m_progressBar";
      // 
      // m_progressLabel
      // 
      resources.ApplyResources(this.m_progressLabel, "m_progressLabel");
      this.m_progressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_progressLabel.Name = "m_progressLabel";
      this.m_progressLabel.Click += new System.EventHandler(this.m_progressLabel_Click);
      // 
      // m_phaseLabel
      // 
      resources.ApplyResources(this.m_phaseLabel, "m_phaseLabel");
      this.m_phaseLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_phaseLabel.Name = "m_phaseLabel";
      // 
      // m_cancelTimer
      // 
      this.m_cancelTimer.Interval = 10000;
      this.m_cancelTimer.Tick += new System.EventHandler(this.m_cancelTimer_Tick);
      // 
      // m_displayTimer
      // 
      this.m_displayTimer.Tick += new System.EventHandler(this.m_displayTimer_Tick);
      // 
      // pictureBox2
      // 
      resources.ApplyResources(this.pictureBox2, "pictureBox2");
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.TabStop = false;
      // 
      // m_refractoryTimer
      // 
      this.m_refractoryTimer.Interval = 200;
      this.m_refractoryTimer.Tick += new System.EventHandler(this.m_refractoryTimer_Tick);
      // 
      // ProgressDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ControlBox = false;
      this.Controls.Add(this.pictureBox2);
      this.Controls.Add(this.m_phaseLabel);
      this.Controls.Add(this.m_progressLabel);
      this.Controls.Add(this.m_progressBar);
      this.Controls.Add(this.m_cancelButton);
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProgressDialog";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.ProgressDialog_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region UI Event Handlers

    private void ProgressDialog_Load(object sender, EventArgs e)
    {
      // If a release occurred, close this dlg.
      if (m_progressTerminated)
      {
        // Termination arrived before the form loaded, so the dialog closes as soon as it appears.
        Close();
      }

      // Enable a timer to guarantee a minimum amount of display
      // time for the progress dialog.
      m_displayTimer.Interval = m_minimumDisplayTimeInMs;
      // The minimum display time is measured from Load, not from construction.
      m_displayTimer.Enabled = true;

      // Indicate the Load event was processed.
      m_formLoadOccurred = true;
    }

    private void m_cancelButton_Click(object sender, EventArgs e)
    {
      // Notify the owner that we want to abort the currently
      // running procedure.
      OnProgressEvent(new ProgressEventArgs(ProgressEventType.CancelRequested, null, 0, 0, 0));

      // Start a timer to indicate that the owner is taking
      // too long to respond to the cancel request.
      m_cancelTimer.Interval = m_cancelTimeoutInMs;
      m_cancelTimer.Enabled = true;
    }

    private void m_cancelTimer_Tick(object sender, EventArgs e)
    {
      // One-shot: the timer is disabled before raising AbortRequested, so each expiry sends it
      // once.
      m_cancelTimer.Enabled = false;
      OnProgressEvent(new ProgressEventArgs(ProgressEventType.AbortRequested, null, 0, 0, 0));
    }

    private void m_displayTimer_Tick(object sender, EventArgs e)
    {
      // One-shot: after the minimum display time has passed, ProgressTerminated may close the
      // dialog directly.
      m_displayTimer.Enabled = false;

      // If a completion message was received while the timer
      // was running, close it now.
      if (m_progressTerminated)
      {
        Close();
      }
    }


    /// <summary>
    /// A refractory timer is used to support buffered updates of
    /// the ProgressDialog due to client program requests that come
    /// in at a rate that is too high.
    /// </summary>       
    private void m_refractoryTimer_Tick(object sender, System.EventArgs e)
    {
      // Disabled first, so this acts as a one-shot. UpdateProgressNow re-enables it if the
      // buffered value reaches Maximum again.
      m_refractoryTimer.Enabled = false;

      // Apply any buffered progress updates.
      UpdateProgressNow(
        m_newMessage,
        m_newProgress,
        m_newMin,
        m_newMax);
    }

    #endregion

    private void m_progressLabel_Click(object sender, EventArgs e)
    {

    }
  }
}
