namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Right-pane view of an IocSession: the base element view (title, description, status).
	/// </summary>
	public class IocSessionPropertiesView : IocElementPropertiesView
	{
		public IocSessionPropertiesView()
		{
			InitializeComponent();
		}

		public IocSessionPropertiesView(IocElement element, IocModel model, ApplicationServices services) :
			base(element, model, services)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "IocSessionPropertiesView";
			this.ViewDescriptionVisible = true;
			this.ViewStatusVisible = true;
			this.ViewTitle = "Session Properties";
			this.ResumeLayout(false);
		}
	}
}
