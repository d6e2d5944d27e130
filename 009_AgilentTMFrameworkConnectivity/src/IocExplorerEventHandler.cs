/*
 * Handler signature for explorer events that carry an IocExplorerEventArgs.
 */
namespace Agilent.TMFramework.Connectivity
{
	public delegate void IocExplorerEventHandler(object sender, IocExplorerEventArgs e);
}
