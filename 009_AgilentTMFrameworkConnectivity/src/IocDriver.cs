/*
 * Builds the user interface for an IVI driver element: a properties view and a properties dialog.
 * Each is constructed around this element, model and services, then hidden before being returned,
 * so the caller decides when to show it.
 */
using System.Xml.XPath;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;



namespace Agilent.TMFramework.Connectivity 
{
	/// <summary>
	/// An element that represents an IVI driver.
	/// </summary>
	public class IocDriver : IocElement 
	{
		public IocDriver() 
		{
		}
		override public IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			IocDriverPropertiesView eView = new IocDriverPropertiesView(this, model, 
				services);
			eView.Hide();

			return(eView);
		}

		override public IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model,
		   ApplicationServices services)
		{
			IocDriverPropertiesDialog eDlog = new IocDriverPropertiesDialog(this,
				model, services);
			eDlog.Hide();
			// The dialog is filled from the element before it is returned, so callers get a dialog
			// whose contents are already current.
			eDlog.UpdatePropertiesDialog();
			return(eDlog);
		}
	}
}
