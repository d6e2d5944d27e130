using System;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class handles the resources for this DLL, embedded in the assembly.
    /// </summary>
    /// <remarks>All of the DLL's user level resources are stored in embedded .resx files, including strings, images and such.</remarks>
    internal sealed class ResMgr
    {
        // Add the names of the resources defined in the .resx files, below.

        // Certain of these resources need to be there (enough of them) for the UI portion of IO Libraries to function
        // They are sometimes the same as provisioned for the built-in drivers, but typed slightly differently here.

        internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
        internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
        internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
        internal const string InstanceDescriptionText = "InstanceDescriptionText";

        internal const string ViewTitle = "ViewTitle";
        internal const string DialogSynopsis = "DialogSynopsis";

        internal const string TcpipInterfaceMustBeSet = "TcpipInterfaceMustBeSet";
        internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
        internal const string AutoDiscoverTooltip = "AutoDiscover.Tooltip";
        internal const string FriendlyNameDefault = "FriendlyNameDefault";

        private ResourceManager m_rm;

        private static ResMgr s_loader;

        private ResMgr()
        {
            Type thisType = GetType();
            string baseName = thisType.Namespace + ".Res";
            m_rm = new ResourceManager(baseName, thisType.Module.Assembly);
        }

        private static ResMgr GetLoader()
        {
            if (s_loader == null)
            {
                lock (typeof(ResMgr))
                {
                    if (s_loader == null)
                        s_loader = new ResMgr();
                }
            }

            return s_loader;
        }

        #region GetString methods

        public static string GetString(string name)
        {
            return GetString((CultureInfo)null, name);
        }

        public static string GetString(string name, params object[] args)
        {
            return GetString((CultureInfo)null, name, args);
        }

        public static string GetString(CultureInfo culture, string name)
        {
            ResMgr loader = GetLoader();
            if (loader == null)
                return null;

            return loader.m_rm.GetString(name, culture);
        }

        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string message = GetString(culture, name);
            if (message == null)
                return null;

            if (args != null && args.Length > 0)
                message = string.Format(culture, message, args);

            return message;
        }

        #endregion

        // Note that non-string-literal localized resources returned here should be cached/garbage collected as appropriate
        public static object GetObject(string name)
        {
            return GetObject((CultureInfo)null, name);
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
