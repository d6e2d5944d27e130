/*
 * Handler signature for element events that carry an IocElementEventArgs.
 */
namespace Agilent.TMFramework.Connectivity
{
	public delegate void IocElementEventHandler(object sender, IocElementEventArgs e);
}
