namespace Agilent.TMFramework.Connectivity
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Properties view for a driver element.
	/// </summary>
	public class IocDriverPropertiesView : IocElementPropertiesView
	{

		#region Windows Form Designer generated code

		private ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocDriverPropertiesView));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // IocDriverPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IocDriverPropertiesView";
            this.ViewDescriptionVisible = true;
            this.ViewStatusVisible = true;
            this.ViewTitle = "Driver Properties View";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion
		
		// =====================
		// Constructors
		// =====================

		/// <summary>
		/// Class Constructors
		/// </summary>
		public IocDriverPropertiesView() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// The base constructor stores element, model and services before InitializeComponent
		/// applies the designer layout.
		/// </summary>
		public IocDriverPropertiesView(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose. On the finalizer path
			// only the base runs.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		// =====================
		// Public Member Functions
		// =====================
		/// <summary>
		/// Update the Properties View:  Called whenever the IOC Element
		/// is changed
		/// </summary>
		public override void UpdatePropertiesView()
		{
			// Only the base refresh runs, so no driver-specific fields are shown.
			base.UpdatePropertiesView();
		}

		/// <summary>
		/// Update the Detailed View: Called whenever the IOC Element
		/// is changed
		/// </summary>
		public override void UpdateDetailedView()
		{
			// Only the base refresh runs, so no driver-specific fields are shown.
			base.UpdateDetailedView();
		}
	}
}
