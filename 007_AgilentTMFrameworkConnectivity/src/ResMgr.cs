/*
 * Loads localized strings and objects from the "Res" resource set in this class's namespace and
 * assembly. A single ResourceManager is built on first use and shared through static methods. A
 * null culture is passed to ResourceManager, which then uses the current UI culture. The constants
 * are resource key names.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Agilent.TMFramework.Connectivity
{
    internal sealed class ResMgr 
    {
        // Resource Manager instance
        private ResourceManager m_rm;
        private static ResMgr s_loader;

        // IocAgent resource save/restore information
        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
        internal const string InstanceDescriptionText = "InstanceDescriptionText";

        // Dialog/View resources
        internal const string ViewTitle = "ViewTitle";
        internal const string DialogSynopsis = "DialogSynopsis";

        // GPIB Agent resource strings
        internal const string TcpipInterfaceMustBeSet = "TcpipInterfaceMustBeSet";
        internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
        internal const string FriendlyNameDefault = "FriendlyNameDefault";
        internal const string InterfaceGpib_BoardNumberConflictMessage_Use3rdParty = "InterfaceGpib_BoardNumberConflictMessage_Use3rdParty";
        internal const string InterfaceGpib_BoardNumberConflictMessage_UseAgilent = "InterfaceGpib_BoardNumberConflictMessage_UseAgilent";

        private ResMgr() {
            Type t = this.GetType();
            // Gives "Agilent.TMFramework.Connectivity.Res" for this namespace.
            string baseName = t.Namespace + ".Res";
            m_rm = new ResourceManager(baseName, t.Module.Assembly);
        }

        private static ResMgr GetLoader() {
            if (s_loader == null)
            {
                // The second check inside the lock means that threads racing on the first call
                // build only one instance.
                lock (typeof(ResMgr))
                {
                    if (s_loader == null)
                        s_loader = new ResMgr();
                }
            }

            return s_loader;
        }

        public static string GetString(string name)
        {
            return ResMgr.GetString((CultureInfo)null, name);
        }

        public static string GetString(string name, params object[] args)
        {
            return ResMgr.GetString((CultureInfo)null, name, args);
        }

        public static string GetString(CultureInfo culture, string name)
        {
            ResMgr rm = ResMgr.GetLoader();
            if (rm == null)
                return null;

            return rm.m_rm.GetString(name, culture);
        }

        /// <summary>
        /// Returns null when the key is missing. Formatting runs only when arguments are given.
        /// Example: "{0} failed" with "GPIB0" gives "GPIB0 failed", while with no arguments the
        /// text comes back unformatted, braces included.
        /// </summary>
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string res = ResMgr.GetString(culture, name);

            if (res == null)
                return null;

            if (args != null && args.Length > 0)
                res = string.Format(culture, res, args);

            return res;
        }

        public static object GetObject(string name)
        {
            return ResMgr.GetObject((CultureInfo)null, name);
        }

        public static object GetObject(CultureInfo culture, string name)
        {
            ResMgr rm = ResMgr.GetLoader();
            if (rm == null)
                return null;

            return rm.m_rm.GetObject(name, culture);
        }
    }
}
