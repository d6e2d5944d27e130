/*
 * Loads localized strings and objects from the assembly's Res resources through one shared, lazily
 * created ResourceManager. Failed string lookups return fallback marker strings, and optional
 * arguments are applied with String.Format.
 */
namespace Agilent.Cdf
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Globalization;

    internal sealed class ResMgr
    {
        // NOTE: THE VALUES OF THE SYMBOLS ARE MEANT TO MATCH UP TO
        // THE MNEMONICS LISTED IN 'Res.resx'.

        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string AddNewInterfaceDescriptionText = "AddNewInterfaceDescriptionText";
        internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
        internal const string InstanceDescriptionText = "InstanceDescriptionText";
        internal const string ViewTitle = "ViewTitle";
        internal const string DialogSynopsis = "DialogSynopsis";
        internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
        internal const string YesLabel = "YesLabel";
        internal const string NoLabel = "NoLabel";
        internal const string Dot2FriendlyNameDefault = "Dot2FriendlyNameDefault";
        internal const string Dot3FriendlyNameDefault = "Dot3FriendlyNameDefault";
        internal const string AutoDiscoverTooltip = "AutoDiscover.Tooltip";
        internal const string HelpFileName = "HelpFileName";

        private ResourceManager m_rm;
        static private ResMgr s_loader;

        private ResMgr()
        {
            Type type = this.GetType();
            string nameSpace = type.Namespace;
            // The resource base name is this type's namespace plus ".Res", so it becomes
            // "Agilent.Cdf.Res" and is read from the same assembly.
            string name = nameSpace + ".Res";
            m_rm = new ResourceManager(name, type.Module.Assembly);
        }

        /// <summary>
        /// Double-checked locking: the null test outside the lock skips locking once the loader
        /// exists, and the test inside keeps two threads from both creating it.
        /// </summary>
        private static ResMgr GetLoader()
        {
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

        static public string GetString(string name)
        {
            // The null binds to the culture overload, since an identity conversion from string
            // beats the params object[] form.
            return GetString(null, name);
        }

        static public string GetString(string name, params object[] args)
        {
            return GetString((System.Globalization.CultureInfo)null, name, args);
        }

        /// <summary>
        /// A null culture makes ResourceManager use the current UI culture.
        /// </summary>
        static public string GetString(System.Globalization.CultureInfo culture, string name)
        {
            // Returns "???" if no loader exists and "??????" when the key is not found, so callers
            // never receive null.
            string s = "???";
            ResMgr loader = GetLoader();
            if (loader != null)
            {
                s = loader.m_rm.GetString(name, culture);
                if (s == null)
                {
                    s = "??????";
                }
            }
            return s;
        }

        static public string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
        {
            string s = GetString(culture, name);
            if (s == null)
            {
                return null;
            }

            // Formatting runs only when arguments are given, so a string with literal braces
            // passes through unchanged when called without them.
            if (args != null && args.Length > 0)
            {
                s = String.Format(culture, s, args);
            }
            return s;
        }

        static public object GetObject(string name)
        {
            return GetObject(null, name);
        }

        static public object GetObject(System.Globalization.CultureInfo culture, string name)
        {
            ResMgr loader = GetLoader();
            if (loader == null)
            {
                return null;
            }

            // Unlike GetString, a missing object key gives null rather than a marker.
            return loader.m_rm.GetObject(name, culture);
        }
    }
}
