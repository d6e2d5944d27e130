/*
 * Tree view node that carries an IocElement alongside the standard TreeNode data.
 */
using System.Windows.Forms;
namespace Agilent.TMFramework.Connectivity
{
    public class IxTreeNode : TreeNode
    {
        public IocElement IocElement;

        public IxTreeNode()
            : base()
        {
        }
    }
}
