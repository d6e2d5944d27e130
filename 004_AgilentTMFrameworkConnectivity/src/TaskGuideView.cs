/*
 * Hosts the task guide control in a view, wires its link, close and page-load events, and relays
 * them outward. Link clicks first fire the view's public events, then are wrapped in
 * TaskGuideViewEventArgs and passed to OnViewEvent for the controller; the close button fires
 * TGViewCloseEvent. The services constructors build a controller and a model, while the
 * parameterless one builds neither, so ViewController and Model then return null. Guide pages come
 * from an embedded definition resource in AddPages, or from an element's data stream when a page
 * loads.
 */
namespace Agilent.TMFramework.Connectivity
{
using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.IoConfiguration;
using Agilent.TMFramework.InternalUtils.WinForms;

	/// <summary>
	/// Summary description for TaskGuideView.
	/// </summary>
	public class TaskGuideView : BaseView
	{
		#region TaskGuide View Constants

		private const string SchemaFileName     = "GuideDefinition.xsd";
		/// <summary>
		/// Combined with a module's namespace to name the embedded resource that AddPages reads.
		/// </summary>
		private const string DefinitionFileName = "GuideDefinition.xml";

		#endregion 

		#region Control Members

        private Agilent.TMFramework.InternalUtils.WinForms.TaskGuideControl m_taskGuideControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList m_taskGuideImageList;

		#endregion 

		#region Private Data Members

		/// <summary>
		/// Null when the parameterless constructor is used.
		/// </summary>
		private TaskGuideController     m_Controller       = null;
		/// <summary>
		/// Assigned after the controller is built; the controller's constructor does not read the
		/// model, only the view's control.
		/// </summary>
		private TaskGuideModel          m_model            = null;

		#endregion 

		#region Public Event Handling
		#region Delegates

		public delegate void TGLink_Click(object sender, TaskGuideLocalLinkClickEventArgs eventArg);
	    public delegate void TGUrlLink_Click(object sender, TaskGuideUrlLinkClickEventArgs eventArg);

		#endregion 

		#region Events

		public event TGLink_Click TaskGuideLocalLinkClickEvent;
	    public event TGUrlLink_Click TaskGuideUrlLinkClickEvent;
        public event EventHandler TGViewCloseEvent;

		#endregion 
		#endregion 

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskGuideView));
            this.m_taskGuideControl = new Agilent.TMFramework.InternalUtils.WinForms.TaskGuideControl();
            this.m_taskGuideImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_taskGuideControl
            // 
            this.m_taskGuideControl.BackButtonToolTipText = "";
            this.m_taskGuideControl.BackColor = System.Drawing.Color.GhostWhite;
            this.m_taskGuideControl.CaptionBackColor = System.Drawing.Color.CornflowerBlue;
            this.m_taskGuideControl.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_taskGuideControl.CaptionForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_taskGuideControl.CurrentPage = "";
            this.m_taskGuideControl.DecorateCaption = false;
            resources.ApplyResources(this.m_taskGuideControl, "m_taskGuideControl");
            this.m_taskGuideControl.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_taskGuideControl.ForwardButtonToolTipText = "";
            this.m_taskGuideControl.ImageNames = new string[] {
        "NoIcon",
        "HelpIcon",
        "RefreshIcon",
        "EditIcon",
        "SearchIcon",
        "HomeIcon",
        "DownloadIcon",
        "NextStepIcon",
        "OffsiteLinkIcon",
        "AboutIcon",
        "InformationIcon",
        "DisableIcon",
        "SaveConfigIcon",
        "AddAliasIcon",
        "DeleteIcon",
        "StopIgnoringIcon",
        "AddInterfaceIcon",
        "InteractiveIOIcon",
        "VisaAliasIcon",
        "AddInstrumentIcon"};
            this.m_taskGuideControl.Name = "m_taskGuideControl";
            this.m_taskGuideControl.NavigatorVisible = false;
            this.m_taskGuideControl.UrlLinkClicked += new Agilent.TMFramework.InternalUtils.WinForms.TaskGuideUrlLinkClickedEventHandler(this.m_taskGuideControl_UrlLinkClicked);
            this.m_taskGuideControl.LocalLinkClicked += new Agilent.TMFramework.InternalUtils.WinForms.TaskGuideLocalLinkClickedEventHandler(this.m_taskGuideControl_LocalLinkClicked);
            this.m_taskGuideControl.CloseButtonClicked += new System.EventHandler(this.m_taskGuideControl_CloseButtonClicked);
            this.m_taskGuideControl.LoadPage += new System.EventHandler(this.m_taskGuideControl_LoadPage);
            // 
            // m_taskGuideImageList
            // 
            this.m_taskGuideImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_taskGuideImageList.ImageStream")));
            this.m_taskGuideImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(0)), ((System.Byte)(254)));
            this.m_taskGuideImageList.Images.SetKeyName(0, "");
            this.m_taskGuideImageList.Images.SetKeyName(1, "");
            this.m_taskGuideImageList.Images.SetKeyName(2, "");
            this.m_taskGuideImageList.Images.SetKeyName(3, "");
            this.m_taskGuideImageList.Images.SetKeyName(4, "");
            this.m_taskGuideImageList.Images.SetKeyName(5, "");
            this.m_taskGuideImageList.Images.SetKeyName(6, "");
            this.m_taskGuideImageList.Images.SetKeyName(7, "");
            this.m_taskGuideImageList.Images.SetKeyName(8, "");
            this.m_taskGuideImageList.Images.SetKeyName(9, "");
            this.m_taskGuideImageList.Images.SetKeyName(10, "");
            this.m_taskGuideImageList.Images.SetKeyName(11, "");
            this.m_taskGuideImageList.Images.SetKeyName(12, "");
            this.m_taskGuideImageList.Images.SetKeyName(13, "");
            this.m_taskGuideImageList.Images.SetKeyName(14, "");
            this.m_taskGuideImageList.Images.SetKeyName(15, "");
            this.m_taskGuideImageList.Images.SetKeyName(16, "");
            this.m_taskGuideImageList.Images.SetKeyName(17, "IIO-15.ico");
            this.m_taskGuideImageList.Images.SetKeyName(18, "");
            this.m_taskGuideImageList.Images.SetKeyName(19, "");
            this.m_taskGuideImageList.Images.SetKeyName(20, "");
            // 
            // TaskGuideView
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.Controls.Add(this.m_taskGuideControl);
            this.Name = "TaskGuideView";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TaskGuideView_HelpRequested);
            this.ResumeLayout(false);

        }
		#endregion 

		#region Component Constructors 

		public TaskGuideView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Only the control is set up here, with no controller and no model, so Model stays
			// null and LoadPage adds no pages.
			InitializeView();
		}

		/// <summary>
		/// Any constructor has to pass in a global services object
		/// </summary>
		/// <param name="services"></param>
		public TaskGuideView(ApplicationServices services)
			: base(services)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // InitializeComponent must run first because the controller's constructor registers a
            // state item on the task guide control.
            m_Controller = new TaskGuideController(this, services);
			m_model      = new TaskGuideModel();
			InitializeView();

		}

		public TaskGuideView(ApplicationServices services, Stream schema, Stream data)
			: base(services)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_Controller = new TaskGuideController(this, services);
			m_model      = new TaskGuideModel(schema, data);
			InitializeView();
		}

		#endregion 

		#region Component Destructors 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing) 
			{
				if (components != null) 
				{
					// The container holds the image list, which InitializeComponent created with
					// it, so the list is disposed here.
					components.Dispose();
				}
                
			}
			base.Dispose(disposing); 
		}

		#endregion 

		#region Initialization

		private void InitializeView()
		{
			// Runs after InitializeComponent in every constructor, attaching the designer's image
			// list to the control.
			this.m_taskGuideControl.ImageList  = m_taskGuideImageList;
            this.m_taskGuideControl.RenderMode = TaskGuideRenderMode.Office;
			return; 
		}

		private void TaskGuideView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
            // Uses the fixed keyword from HelpConstants; setting Handled stops the help request
            // from passing on to parent controls.
            m_help.ShowHelp(this, HelpNavigator.KeywordIndex, HelpConstants.TaskGuideViewHelpLink );
			hlpevent.Handled = true;
		}

		#endregion 

		#region IView Interface Implementation

		public override ViewController ViewController
        {
            get
            {
                return m_Controller;
            }
        }
        #region TaskGuideView
		public override string ViewTitle
		{
			get
			{
				// The title and its visibility are stored on the control's caption, not on the
				// view.
				return m_taskGuideControl.CaptionText;
			}
			set
			{
				m_taskGuideControl.CaptionText = value;
			}
		}

		
		public override bool ViewTitleVisible
		{
			get
			{
				return m_taskGuideControl.CaptionVisible;
			}
			set
			{
				m_taskGuideControl.CaptionVisible = value;
			}
		}


		#endregion 

        #endregion  


		#region Model Management

        public TaskGuideModel Model
        {
            get
            {
                return m_model;
            }
        }

		#endregion 

		#region TaskGuideView View Event Handling

		private void OnLocalLinkClick(object sender, TaskGuideLocalLinkClickEventArgs eventArg)
		{
			// Public subscribers are notified before the click is passed to OnViewEvent.
			if(this.TaskGuideLocalLinkClickEvent != null)
			{
				this.TaskGuideLocalLinkClickEvent(sender, eventArg);
			}
			
			// Wraps the click in the args type that TaskGuideController.ReceiveViewEvent checks
			// for; local link args keep IsLocalLink true.
			TaskGuideViewEventArgs newEventArg = new TaskGuideViewEventArgs(eventArg);
			this.OnViewEvent(newEventArg);
		}

        private void OnUrlLinkClick(object sender, TaskGuideUrlLinkClickEventArgs eventArg)
        {
            if (this.TaskGuideUrlLinkClickEvent != null)
            {
                this.TaskGuideUrlLinkClickEvent(sender, eventArg);
            }

            // This wrapper sets IsLocalLink false, which sends the controller down the branch that
            // opens the Url.
            TaskGuideViewEventArgs newEventArg = new TaskGuideViewEventArgs(eventArg);
            this.OnViewEvent(newEventArg);
        }

		#endregion 

        #region TaskGuideView Public Members

        public System.Windows.Forms.ImageList ImageList
        {
            get { return m_taskGuideControl.ImageList; }
            set { m_taskGuideControl.ImageList = value; }
        }

		public void ResetView()
		{
			// reset page
			m_taskGuideControl.CurrentPage = String.Empty;
		}

        public void AddPages(object module)
        {
            Stream dataStream = null;
            try
            {
                // For a module whose type is in namespace A.B, the resource name is
                // A.B.GuideDefinition.xml, looked up in that type's assembly.
                string ns = module.GetType().Namespace;
                string streamName = String.Format("{0}.{1}", ns, DefinitionFileName);
                // GetManifestResourceStream returns null when no resource has that name.
                dataStream = module.GetType().Assembly.GetManifestResourceStream(streamName);

                m_taskGuideControl.AddPages(dataStream);
            }
            catch (Exception ex)
            {
                string errMsg = String.Format("TGReaderUtility.GetSchemaStream.Error1", module.GetType().Name);
                // Any failure is rethrown as ApplicationException with the original as its inner
                // exception, unlike AddElementPages, which logs and continues.
                throw new ApplicationException(errMsg, ex);
            }
        }

        public void AddElementPages(IocElement element)
        {
            Stream dataStream = null;
            try
            {
                // get embedded task guide data for this element
                dataStream = element.TaskGuideDataStream;
                // An element with no embedded guide data adds no pages.
                if (dataStream != null)
                {
                    // add pages and context to task guide model
                    m_taskGuideControl.AddPages(dataStream);
                }
            }
            catch
            {
                // Errors are logged and swallowed, so a bad element definition does not stop the
                // page load.
                IoLog.Error(String.Format("Task Guide definitions could not be loaded for module {0}", element.GetType().Name),
                    "TaskGuideView.AddElementPages");
            }
        }

		public void SelectPage(string contextName)
		{
			// The context name is used directly as the control's page name; ResetView sets it to
			// empty.
			m_taskGuideControl.CurrentPage = contextName;
		}

        /// <summary>
        /// Add a state item to the task guide.
        /// </summary>
        /// <param name="stateItem">state item to be added</param>
        public void AddStateItem(TaskGuideStateItem stateItem)
        {
            // Null items are ignored.
            if (stateItem == null)
            {
                return;
            }

            m_taskGuideControl.AddStateItem(stateItem);
       }

        /// <summary>
        /// Clear all state items of the task guide.
        /// </summary>
        public void ClearStateItems()
        {
            m_taskGuideControl.ClearStateItems();
        }


		#endregion 
		
		#region TaskGuideView Event Handling

		private void m_taskGuideControl_LocalLinkClicked(object sender, TaskGuideLocalLinkClickEventArgs eventArg)
		{
			this.OnLocalLinkClick(sender, eventArg);
		}

		private void m_taskGuideControl_UrlLinkClicked(object sender, TaskGuideUrlLinkClickEventArgs eventArg)
		{
			this.OnUrlLinkClick(sender, eventArg);
		}

		private void m_taskGuideControl_CloseButtonClicked(object sender, System.EventArgs e)
		{
	        // Raised with the control as sender; TaskGuideController handles it as
	        // RegisterTaskGuide.
	        if(this.TGViewCloseEvent != null)
	        {
		        this.TGViewCloseEvent(sender, e);
	        }
        }

		#endregion 
		#region Data Property Page Event Handling

        private void m_taskGuideControl_LoadPage(object sender, System.EventArgs e)
        {
            // Model is null when the parameterless constructor was used, and Element is null after
            // a context is set by name; in both cases nothing is added.
            IocElement element = (this.Model != null) ? this.Model.Element : null;
            if (element == null)
            {
                return;
            }

            // Each page load asks the control to add pages from the element's data stream again.
            this.AddElementPages(element);
        }
        
        #endregion 
    }
}
