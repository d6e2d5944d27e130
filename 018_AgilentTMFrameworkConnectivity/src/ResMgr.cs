/*
 * Loads localized strings and objects from the assembly's resource set named after this namespace
 * plus ".Res", through one lazily created instance. Every GetString and GetObject overload passes
 * through to the culture-taking form. A null culture makes ResourceManager use the current UI
 * culture. The constants are the resource keys the callers pass in.
 */
namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Globalization;
    using System.Resources;

    internal sealed class ResMgr
    {
        /// <summary>
        /// Shared single instance; created on first use by GetLoader.
        /// </summary>
        static ResMgr s_loader;
        ResourceManager m_rm;
        internal const string InstanceDescriptionText = "InstanceDescriptionText";
        internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
        internal const string DialogSynopsis = "DialogSynopsis";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
        internal const string Timeout_Error_Negative = "Timeout_Error_Negative";
        internal const string Timeout_Error_Overflow = "Timeout_Error_Overflow";
        internal const string ViewTitle = "ViewTitle";
        internal const string ViewDescription = "ViewDescription";
        
        ResMgr()
        {
            Type statixType = GetType();
            // For this namespace the base name is "Agilent.TMFramework.Connectivity.Res".
            string baseName = statixType.Namespace + ".Res";
            m_rm = new ResourceManager(baseName, statixType.Module.Assembly);
        }
        
        static ResMgr GetLoader()
        {
            if (s_loader == null)
            {
                // Double-checked lock: the second null test stops two threads that both passed the
                // first test from each creating a loader.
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
            {
                return null;
            }
            // ResourceManager returns null for a missing key, and that null is passed back to the
            // caller.
            return loader.m_rm.GetString(name, culture);
        }

        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string str = GetString(culture, name);
            if (str == null)
            {
                // A missing resource stays null rather than being formatted.
                return null;
            }
            // Formatting runs only when arguments are given, so a string with literal braces and
            // no arguments is returned unchanged instead of throwing FormatException.
            if ((args != null) && (args.Length > 0))
            {
                // A null culture here makes string.Format use the current culture.
                str = string.Format(culture, str, args);
            }
            return str;
        }

        public static object GetObject(string name)
        {
            return GetObject(null, name);
        }

        public static object GetObject(CultureInfo culture, string name)
        {
            ResMgr loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            // Returns null when the key is not found.
            return loader.m_rm.GetObject(name, culture);
        }
    }
}
