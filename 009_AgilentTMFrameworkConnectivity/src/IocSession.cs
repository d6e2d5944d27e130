using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	///  Element that the controller uses to identify the session to another system.
	/// </summary>
	public class IocSession : IocElement
	{
		// Constructor
		public IocSession() : base()
		{
		}

		/// <summary>
		/// Returns new property view tied to this element.
		/// </summary>
		/// <param name="model">IOC model that the view is part of.</param>
		/// <param name="services">Host services.</param>
		/// <returns></returns>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{	
			// The view comes back hidden and not yet filled from the element. The caller must
			// update and show it.
			IocSessionPropertiesView NewView = new IocSessionPropertiesView(this, model, services);
			NewView.Hide();

			return NewView;
		}

		/// <summary>
		/// Returns new properties dialog tied to this element.
		/// </summary>
		/// <param name="model">IOC model that the view is part of.</param>
		/// <param name="services">Host services.</param>
		/// <returns></returns>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			IocSessionPropertiesDialog NewDialog = new IocSessionPropertiesDialog(this, model, services);
			NewDialog.Hide();
			// Unlike the view, the dialog is filled from the element before it is returned, so the
			// caller only has to show it.
			NewDialog.UpdatePropertiesDialog();

			return NewDialog;
		}
	} // IocSession
}
