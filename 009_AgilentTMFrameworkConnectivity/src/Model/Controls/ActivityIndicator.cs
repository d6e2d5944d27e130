using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.TMFramework.Connectivity.Model.Controls
{
    /// <summary>
    /// A user control which displays an animated indicator.
    /// </summary>
    public class ActivityIndicator : System.Windows.Forms.UserControl
    {
        #region Events
        /// <summary>
        /// Fired when the activity is complete.
        /// </summary>
        public event EventHandler ActivityComplete;

        /// <summary>
        /// Fired when the activitity begins.
        /// </summary>
        public event EventHandler ActivityBegin;
        #endregion // General Events

        #region Private Fields
        private IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ImageList _activityImages;
        private System.Windows.Forms.Timer _stepTimer;
        private int _timeStep = 200;
        private int _counter = 0;
        private int _currentImage = 0;
        private Object _counterLock = new System.Object();
        #endregion // Private Fields

        #region Constructor
        /// <summary>
        /// Create a new instance of the ActivityIndicator class.
        /// </summary>
        public ActivityIndicator()
        {
            InitializeComponent();
        }
        #endregion // Constructor

        #region Public Methods
        /// <summary>
        /// Begins the animation of the ActivityIndicator.
        /// If the end aniamtion is called (while the start animation is in progress)
        /// the indicator will stop animating when the next image is 
        /// reached in the animation, not immediately.
        /// </summary>
        public void Start()
        { 
            // Only a stopped timer is started, so calling Start while already animating neither
            // rewinds the frames nor raises ActivityBegin a second time.
            if(_stepTimer.Enabled == false)
            {
                _currentImage = 0;

                // A zero TimeStep is replaced with the 200 ms default before it reaches the timer,
                // and the replacement is kept for later starts.
                if(TimeStep == 0)
                {
                    TimeStep = 200;
                }

                // The interval is read only here, so a TimeStep change made while animating takes
                // effect after the next Stop and Start.
                _stepTimer.Interval = TimeStep;
                _stepTimer.Enabled = true;
                OnActivityBegin();
            }
        }

        /// <summary>
        /// Stops the animation of the activity indicator.
        /// If the end aniamtion is called (while the start animation is in progress)
        /// the indicator will stop animating when the next image is 
        /// reached in the animation, not immediately.
        /// </summary>
        public void Stop()
        {
            // ActivityComplete is raised here whatever Counter holds, and DecrementCounter can
            // raise it again when the count reaches zero.
            _stepTimer.Enabled = false;
            OnActivityComplete();
        }

        /// <summary>
        /// Increments the counter associated with the count associated 
        /// with the control.
        /// </summary>
        public void IncrementCounter()
        {
            lock (_counterLock)
            {
                _counter++;
            }
        }

        /// <summary>
        /// Decrements the ocunter associated with the count associated 
        /// with the control. Invokes animation completption when count
        /// returns to zero.
        /// </summary>
        public void DecrementCounter()
        {
            lock (_counterLock)
            {
                // The count never goes below zero through this method, so an unmatched decrement
                // leaves it at 0; the Counter setter can still store any value.
                _counter--;

                if (_counter < 0)
                    _counter = 0;
            }

            // Raised on every decrement that leaves the count at zero, including one on an
            // already-zero count; it raises the event only and does not stop the timer.
            if (_counter == 0)
                OnActivityComplete();
        }
        #endregion // Public Methods

        #region Public Properties
        /// <summary>
        /// Gets/Sets the time step (in  milliseconds) between animation of each image.
        /// </summary>
        public int TimeStep
        {
            get
            {
                return _timeStep;
            }
            set
            {
                _timeStep = value;
            }
        }

        /// <summary>
        /// Gets/Sets the current counter value. Used in conjuction with the
        /// IncrementCounter and DecrementCounter members.
        /// </summary>
        public int Counter
        {
            get
            {
                return _counter;
            }
            set
            {
                _counter = value;
            }
        }
        #endregion // Public Properties

        #region User Interface Events
        private void _stepTimer_Tick(object sender, System.EventArgs e)
        {
            // Wraps back to the first frame after the last one; with the eight designer images at
            // 200 ms a full cycle takes 1.6 s.
            if (_currentImage >= _activityImages.Images.Count)
            {
                _currentImage = 0;
            }

            // Post-increment shows the current frame and then advances, so the first tick after
            // Start shows frame 0.
            this.pictureBox1.Image = _activityImages.Images[_currentImage++];
        }
        #endregion // User Interface Events

        #region Private Methods

        private void OnActivityComplete()
        {
            if (ActivityComplete != null)
            {
                // The sender is this control and the event args are null, so handlers must not
                // read e.
                ActivityComplete(this, null);
            }
        }

        private void OnActivityBegin()
        {
            if (ActivityBegin != null)
            {
                ActivityBegin(this, null);
            }
        }
        #endregion // Private Methods

        #region Designer Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityIndicator));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._activityImages = new System.Windows.Forms.ImageList(this.components);
            this._stepTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _activityImages
            // 
            this._activityImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_activityImages.ImageStream")));
            this._activityImages.TransparentColor = System.Drawing.Color.Transparent;
            this._activityImages.Images.SetKeyName(0, "AutoFindWaitIndicator-1.png");
            this._activityImages.Images.SetKeyName(1, "AutoFindWaitIndicator-2.png");
            this._activityImages.Images.SetKeyName(2, "AutoFindWaitIndicator-3.png");
            this._activityImages.Images.SetKeyName(3, "AutoFindWaitIndicator-4.png");
            this._activityImages.Images.SetKeyName(4, "AutoFindWaitIndicator-5.png");
            this._activityImages.Images.SetKeyName(5, "AutoFindWaitIndicator-6.png");
            this._activityImages.Images.SetKeyName(6, "AutoFindWaitIndicator-7.png");
            this._activityImages.Images.SetKeyName(7, "AutoFindWaitIndicator-8.png");
            // 
            // _stepTimer
            // 
            this._stepTimer.Interval = 200;
            this._stepTimer.Tick += new System.EventHandler(this._stepTimer_Tick);
            // 
            // ActivityIndicator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureBox1);
            this.Name = "ActivityIndicator";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion // Designer generating code
        #endregion // Designer Code
    } // Class ActivityIndicator
} // namespace
