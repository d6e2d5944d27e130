namespace Agilent.TMFramework.Connectivity
{
using System.Resources;

	/// <summary>
	/// Resource Manager helper class: reads the string table and toolbar icons
	/// "<namespace>.Res" from this program's assembly.
	/// </summary>
	internal sealed class ResMgr
	{
		private static ResourceManager s_rm;

		private ResMgr()
		{
		}

		private static ResourceManager ResourceManager
		{
			get
			{
				if (s_rm == null)
				{
					System.Type t = typeof(ResMgr);
					s_rm = new ResourceManager(t.Namespace + ".Res", t.Module.Assembly);
				}
				return s_rm;
			}
		}

		internal static string GetString(string name)
		{
			return ResourceManager.GetString(name);
		}

		internal static object GetObject(string name)
		{
			return ResourceManager.GetObject(name);
		}
	}
}
