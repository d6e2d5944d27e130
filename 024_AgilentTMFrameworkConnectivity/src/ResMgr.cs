using System;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class stores the key for each resource managed by this resource class
	/// </summary>
	internal sealed class ResMgr
	{
		//
		// identifier string constants
		//
		internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
		internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
		internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
		internal const string InstanceDescriptionText = "InstanceDescriptionText";
		internal const string LogErrorsTrue = "LogErrors.True";
		internal const string LogErrorsFalse = "LogErrors.False";
		internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
		internal const string FriendlyNameDefault = "FriendlyNameDefault";


		// ResourceManager instance for handling resource operations.
	    private ResourceManager m_rm;

		// ResourceManager singleton-instance (lazy-initialized, thread-safe).
        private static ResMgr s_loader;

        #region Private

        // Forbid creation.
        private ResMgr()
        {
            Type type = GetType();
            // The resources must be embedded under "<namespace>.Res" in this assembly, or every
            // lookup returns null.
            string name = type.Namespace + ".Res";
            m_rm = new ResourceManager(name, type.Module.Assembly);
		}

        // Get/create singleton instance.
        private static ResMgr GetLoader()
        {
            // Double-checked locking: the second test inside the lock stops two threads that both
            // saw null from creating two loaders.
            if (s_loader == null)
            {
                // Locking on the type object is visible to any code that can reach the type, so
                // other code could also take this lock.
                lock (typeof(ResMgr))
                {
                    if (s_loader == null)
                    {
                        s_loader = new ResMgr();
                    }
                }
            }
            return s_loader;
		}

        #endregion

        #region Public


		//
        // Methods that just call the resource manager - with/without culture parameter
        // handling.  Requires non-static members to implement separately in subclass
        // if desired.
        //

		/// <summary>
		/// Gets a string value from the resource manager.
		/// </summary>
		/// <param name="name">Name of the key to retrieve</param>
		/// <returns>The string associated with the key or <see langword="null" />.</returns>
        public static string GetString(string name)
        {
            // A null culture makes ResourceManager use the current UI culture.
            return GetString(null, name);
		}


		/// <summary>
		/// Gets a string value from the resource manager and formats it with the arguments.
		/// </summary>
		/// <param name="name">Name of the key to retrieve</param>
		/// <param name="args">Arguments to be used when formating the string</param>
		/// <returns>Formated string or <see langword="null" />.</returns>
        public static string GetString(string name, params object[] args)
        {
            return GetString(null, name, args);
		}


		/// <summary>
		/// Gets a string value from the resource manager for the specified culture.
		/// </summary>
		/// <param name="culture">Culture associated with the string</param>
		/// <param name="name">Name of the key to retrieve</param>
		/// <returns>The string associated with the key or <see langword="null" />.</returns>
        public static string GetString(CultureInfo culture, string name)
        {
            ResMgr rm = GetLoader();
            if (rm == null)
			{
                return null;
			}

            // Returns null for a missing key, and the String.Format callers in the agent then
            // throw.
            return rm.m_rm.GetString(name, culture);
		}


		/// <summary>
		/// Gets a string value from the resource manager and formats it with the arguments for the specified culture.
		/// </summary>
		/// <param name="culture">Culture associated with the string</param>
		/// <param name="name">Name of the key to retrieve</param>
		/// <param name="args">Arguments to be used when formating the string</param>
		/// <returns>Formated string or <see langword="null" />.</returns>
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string str = GetString(culture, name);
            if (str == null)
			{
                return null;
			}

            // The string is formatted only when arguments are given, so a resource holding literal
            // braces is safe to fetch without arguments.
            if (args != null && args.Length > 0)
			{
                str = string.Format(culture, str, args);
			}

            return str;
		}


		/// <summary>
		/// Gets an object value from the resource manager.
		/// </summary>
		/// <param name="name">Name of the key to retrieve</param>
		/// <returns>The object associated with the key or <see langword="null" />.</returns>
        public static object GetObject(string name)
        {
            return GetObject(null, name);
		}


		/// <summary>
		/// Gets a object value from the resource manager for the specified culture.
		/// </summary>
		/// <param name="culture">Culture associated with the string</param>
		/// <param name="name">Name of the key to retrieve</param>
		/// <returns>The object associated with the key or <see langword="null" />.</returns>
        public static object GetObject(CultureInfo culture, string name)
        {
            ResMgr rm = GetLoader();
            if (rm == null)
			{
                return null;
			}

            return rm.m_rm.GetObject(name, culture);
		}

		#endregion
	}
}
