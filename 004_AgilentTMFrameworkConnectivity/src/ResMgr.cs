/*
 * Gives lazy, shared access to one ResourceManager for the resources named after this namespace
 * plus ".Res" in this assembly. Every accessor creates the manager on first use and then forwards
 * the lookup to it, so callers need no setup call.
 */
namespace Agilent.TMFramework.Connectivity
{
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

	/// <summary>
	/// Resource Manager helper class.
	/// </summary>
	internal sealed class ResMgr
	{
		#region Data members
		/// <summary>
		/// Null until the first accessor runs; after that it is never replaced.
		/// </summary>
		private static System.Resources.ResourceManager s_rm;
		#endregion 

		#region Constructors

		// ResMgr contains only static methods: no public constructor needed
		private ResMgr()
		{
		}

		#endregion 

		#region Static Methods 
		
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (s_rm == null)
				{
					InitResourceManager();
				}
				return s_rm;
			}
		}

		private static ResourceManager InitResourceManager()
		{
			if (s_rm == null)
			{
				System.Type t = typeof(ResMgr);
				// The second null test inside the lock keeps two threads that both saw null from
				// each building a manager.
				lock (t)
				{
					if (s_rm == null)
					{
						// With namespace Agilent.TMFramework.Connectivity, for example, the base
						// name becomes Agilent.TMFramework.Connectivity.Res.
						string rName = t.Namespace + ".Res";
						s_rm = new System.Resources.ResourceManager(rName, t.Module.Assembly);
					}
				}
			}
			return s_rm;
		}

		internal static string GetString(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name);
		}

		internal static string GetString(string name, System.Globalization.CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name, culture);
		}

		internal static object GetObject(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name);
		}

		internal static object GetObject(string name, System.Globalization.CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name, culture);
		}

		#endregion 
	}
}
