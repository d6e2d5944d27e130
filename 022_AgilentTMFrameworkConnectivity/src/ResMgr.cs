using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Agilent.TMFramework.Connectivity
{
    // internal class ResMgr
    // Description:
    //  This manages the resource manager for the package using it
    internal sealed class ResMgr
    {
        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string InstanceSelectionEntry   = "InstanceSelectionEntry";
        internal const string InstanceDescriptionText  = "InstanceDescriptionText";
        internal const string IntfSectionOpenFailed    = "IntfSectionOpenFailed";

        // Our resource manager instance
        private ResourceManager m_rm = null;
        // Our static instance of ourself
        static private ResMgr s_loader = null;

        // private constructor to supress creating this class
        private ResMgr()
        {
            // constructs a resource manager that returns
            // localized text given a resource name
            string ns = this.GetType().Namespace;
            Assembly assy = this.GetType().Module.Assembly;
            // The resource base name is this type's namespace plus ".Res", so moving the class to
            // another namespace breaks every lookup unless the embedded resource is renamed to
            // match.
            string generatedResFileName = ns + ".Res";
            this.m_rm = new ResourceManager(generatedResFileName, assy);
        }

        private static ResMgr GetLoader()
        {
            // Double-checked locking: the outer test skips the lock once the loader exists, and
            // the inner test stops two threads that both saw null from building two instances.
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


        public static string GetString(string name)
        {
            return GetString(null,name);
        }

        // for string's that are formattable
        public static string GetString(string name, params object[] args)
        {
            return GetString(null, name, args);
        }

        // gets the string using the passed CultureInfo
        public static string GetString(CultureInfo culture, string name)
        {
            ResMgr loader = ResMgr.GetLoader();
            if (loader == null)
            {
                return null;
            }
            // A null culture makes the ResourceManager use the current UI culture; a missing name
            // gives null, not an exception.
            return loader.m_rm.GetString(name, culture);
        }

        // for string's that are formattable (and CulureInfo)
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string s = GetString(culture, name);
            if (s == null)
            {
                return null;
            }
            // Formatting happens only when arguments are given, so a resource holding literal
            // braces can still be fetched without args and not throw.
            if (args != null && args.Length > 0)
            {
                s = String.Format(culture, s, args);
            }
            return s;
        }

        // get a non-string (like Icon) resource
        public static Object GetObject(string name)
        {
            return GetObject(null, name);
        }

        public static Object GetObject(CultureInfo culture, string name)
        {
            ResMgr loader = ResMgr.GetLoader();
            if (loader == null)
            {
                return null;
            }
            return loader.m_rm.GetObject(name, culture);
        }
    }
}
