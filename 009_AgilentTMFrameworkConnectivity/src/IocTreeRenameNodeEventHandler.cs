/*
 * Handler signature for tree node rename events that carry an IocTreeRenameNodeEventArgs.
 */
namespace Agilent.TMFramework.Connectivity 
{
	public delegate void IocTreeRenameNodeEventHandler(object sender, IocTreeRenameNodeEventArgs e);
}
