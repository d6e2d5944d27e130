using System;
using System.Resources;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// A class to make working with resources easier.  It's a wrapper around
	/// the ResourceManager class that caches the names of the string and assembly
	/// resources defined in the specified resource file.  It also provides
	/// methods to get and format strings associated with resource names.
	/// This class requires that the name of the resource file is Res
	/// and that the file is part of the active project.
	/// </summary>
	internal sealed class ResMgr
	{
		/// <summary>
		/// Indicates a failure to open the registry interface section.
		/// </summary>
		internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
		/// <summary>
		/// Text for IntfSecObj selection box (top level).
		/// </summary>
		internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
		/// <summary>
		/// Text for IntfSecObj help (top level).
		/// </summary>
		internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
		/// <summary>
		/// Text for IntfSecObj selection box (second level).
		/// </summary>
		internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
		/// <summary>
		/// Text for IntfSecObj help (second level).
		/// </summary>
		internal const string InstanceDescriptionText = "InstanceDescriptionText";
		/// <summary>
		/// Text for IntfSecObj props (title).
		/// </summary>
		internal const string ViewTitle = "ViewTitle";
		/// <summary>
		/// Display Dialog synopsis.
		/// </summary>
		internal const string DialogSynopsis = "DialogSynopsis";

        internal const string TcpipInterfaceMustBeSet = "TcpipInterfaceMustBeSet";
		/// <summary>
		/// Default value for property FriendlyName
		/// </summary>
		internal const string FriendlyNameDefault = "FriendlyNameDefault";
		/// <summary>
		/// Automatic Instrument Discovery click text.
		/// </summary>
		internal const string AutoDiscoveryTooltip = "AutoDiscover.Tooltip";

		private ResourceManager m_rm;
		/// <summary>
		/// Created lazily on first use and shared by every caller.
		/// </summary>
		private static ResMgr s_loader;

		private ResMgr()
		{
			Type type = GetType();
			// The resources must be embedded as "<namespace>.Res". Otherwise ResourceManager
			// throws MissingManifestResourceException on the first lookup.
			string baseName = type.Namespace + ".Res";
			m_rm = new ResourceManager(baseName, type.Module.Assembly);
		}

		/// <summary>
		/// Double-checked locking builds only one ResourceManager; once it exists, the outer check
		/// skips the lock.
		/// </summary>
		private static ResMgr GetLoader()
		{
			if (s_loader == null)
			{
				lock(typeof(ResMgr))
				{
					if (s_loader == null)
					{
						s_loader = new ResMgr();
					}
				}
			}
			return s_loader;
		}

		public static string GetString(string name)
		{
			return GetString(null, name);
		}

		public static string GetString(string name, params object[] args)
		{
			return GetString(null, name, args);
		}

		public static string GetString(CultureInfo culture, string name)
		{
			ResMgr loader = GetLoader();
			if (loader == null)
				return null;
			// A null culture means the current UI culture. A name missing from the resources
			// returns null.
			return loader.m_rm.GetString(name, culture);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			string format = GetString(culture, name);
			if (format == null)
				return null;
			// Formatting happens only when args are given; otherwise braces such as "{0}" are
			// returned literally.
			if (args != null && args.Length > 0)
				format = string.Format(culture, format, args);
			return format;
		}

		public static object GetObject(string name)
		{
			return GetObject(null, name);
		}

		public static object GetObject(CultureInfo culture, string name)
		{
			ResMgr loader = GetLoader();
			if (loader == null)
				return null;
			return loader.m_rm.GetObject(name, culture);
		}
	}
}
