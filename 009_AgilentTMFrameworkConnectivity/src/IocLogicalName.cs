/*
 * Connection-model element for a logical name that creates its own properties view and dialog.
 * Both are returned hidden; the dialog is first filled from the element through
 * UpdatePropertiesDialog, but the view is returned unfilled.
 */
namespace Agilent.TMFramework.Connectivity
{

    public class IocLogicalName : IocElement
    {
        public IocLogicalName()
        {
        }

        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            IocLogicalNamePropertiesView thePropValues = new IocLogicalNamePropertiesView(this, model, services);
            thePropValues.Hide();
            return thePropValues;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocLogicalNamePropertiesDialog dialog = new IocLogicalNamePropertiesDialog(this, model, services);
            dialog.Hide();
            dialog.UpdatePropertiesDialog();
            return dialog;
        }
    }
}
