namespace Agilent.TMFramework.Connectivity
{
using System.Resources;

	/// <summary>
	/// Resource Manager helper class: reads "<namespace>.Res" from this part's assembly.
	/// </summary>
	internal sealed class ResMgr
	{
		private static ResourceManager s_rm;

		private ResMgr()
		{
		}

		internal static string GetString(string name)
		{
			if (s_rm == null)
			{
				System.Type t = typeof(ResMgr);
				s_rm = new ResourceManager(t.Namespace + ".Res", t.Module.Assembly);
			}
			return s_rm.GetString(name);
		}
	}
}
