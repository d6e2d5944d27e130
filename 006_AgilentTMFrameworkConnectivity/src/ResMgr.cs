using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Resource Manager
	/// </summary>
    internal sealed class ResMgr 
    {
        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
        internal const string InstanceDescriptionText = "InstanceDescriptionText";
        internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
        internal const string ErrorInterfaceNotPresent = "ErrorInterfaceNotPresent";
        internal const string ErrorInterfaceUnspecifiedError = "ErrorInterfaceUnspecifiedError";

        private ResourceManager m_rm;

        private static ResMgr s_loader;

        /// <summary>
        /// The resources are looked up as "&lt;namespace of this class&gt;.Res" in this assembly.
        /// Moving the class to another namespace changes the name looked up.
        /// </summary>
        private ResMgr()
        {
            // t -- the type that is associated with this instance (i.e. this class!)
            Type t = this.GetType();

			// Fully qualified name of the input type (including namespace)
            String ns = t.Namespace;

            // Create the fully qualified resource file name
            string fullClassName = ns + ".Res";

			// Create the resource manager who know how to extract strings 
	        m_rm = new ResourceManager(fullClassName, t.Module.Assembly);
        }
    
		/// <summary>
		/// Monitor lock
		/// </summary>
		/// <returns></returns>
        private static ResMgr GetLoader()
        {
            // The first check avoids taking the lock once the instance exists. The second check,
            // inside the lock, stops two threads that both saw null from each creating an
            // instance.
            if (s_loader == null)
            {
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


		/// <summary>
		/// Return a string from the resource file based on the key "name"
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
        public static string GetString(string name)
        {
            return GetString(null, name);
        }

		/// <summary>
		/// Return a string from the resource file based on the key "name"
		/// The string can contain Columns
		/// The format is similar to printf.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
        public static string GetString(string name, params object[] args)
        {
            return GetString(null, name, args);
        }

		/// <summary>
		/// Return a string from the resource file for the given culture.
		/// </summary>
		/// <param name="culture"></param>
		/// <param name="name"></param>
		/// <returns></returns>
        public static string GetString(CultureInfo culture, string name)
        {
            ResMgr loader = GetLoader();
            if (loader == null)
            {
                // Lookups return null instead of throwing when no loader exists. Callers that
                // format the result must handle null.
                return null;
            }
            // A null culture makes ResourceManager use the current UI culture.
            return loader.m_rm.GetString(name, culture);
        }

		/// <summary>
		/// Return a formatted string from the resource file for the given culture.
		/// </summary>
		/// <param name="culture"></param>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
        public static string GetString(CultureInfo culture, string name, params object[] args)  
        {
            string res = ResMgr.GetString(culture, name);
            // A missing key gives null. The null is passed on without formatting.
            if (res == null)
            {
               return null; 
            }
            // The text is formatted only when there are arguments. Without arguments, braces in
            // the resource text are returned literally.
            if (args != null && args.Length > 0)
            {
                res = string.Format(culture, res, args);
            }
            return res;
        }

		/// <summary>
		/// Return an object from the resource file based on the key "name"
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
        public static object GetObject(string name)
        {
            return GetObject(null, name);
        }

		/// <summary>
		/// GetObject
		/// </summary>
		/// <param name="culture"></param>
		/// <param name="name"></param>
		/// <returns></returns>
        public static object GetObject(CultureInfo culture, string name)  
        {
            ResMgr loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            return loader.m_rm.GetObject(name, culture);
        }
    }
}
