/*
 * Handler signature for properties view events that carry an IocElementPropertiesViewEventArgs.
 */
namespace Agilent.TMFramework.Connectivity 
{
	public delegate void IocElementPropertiesViewEventHandler(object sender, IocElementPropertiesViewEventArgs e);
}
