/*
 * Configures a GPIB-VXI interface. ResMgr loads localized strings on first use from the assembly's
 * Res resources. IocAgentVxiGpib uses those strings for selection text and error messages while it
 * reads, validates, writes and deletes interface sections through IoRegistry. A new interface
 * starts in GetUnconfiguredInterface, which picks the first free GPIB-VXIn VISA name and fills in
 * the command-module defaults. AddInterfaceEntry then claims a free section, and
 * UpdateInterfaceEntry writes the values and assigns the VISA name, which DeleteInterfaceEntry
 * later releases. InitializeDll registers alias names that point at the driver name.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Process-wide wrapper around one ResourceManager, reached only through static getters, which
	/// create the single instance on first use.
	/// </summary>
	internal sealed class ResMgr 
    {	
		/// <summary>
		/// These constants are resource keys looked up in the Res resources, not display text.
		/// </summary>
		internal const string InterfaceSelectionEntry = "InterfaceSelectionEntry";
		internal const string InterfaceDescriptionText = "InterfaceDescriptionText";
		internal const string InstanceSelectionEntry = "InstanceSelectionEntry";
		internal const string InstanceDescriptionText = "InstanceDescriptionText";
		internal const string ViewTitle = "ViewTitle";
		internal const string DialogSynopsis = "DialogSynopsis";

		internal const string IntfSectionOpenFailed = "IntfSectionOpenFailed";
		internal const string AutoDiscoverTooltip = "AutoDiscover.Tooltip";

		/// <summary>
		/// Owned by the single instance and set once in the constructor.
		/// </summary>
		private System.Resources.ResourceManager m_rm = null;
		
		private static ResMgr s_loader = null;
		
		/// <summary>
		/// The base name comes from this type's namespace plus ".Res", so the resources must be
		/// embedded under that name in this assembly.
		/// </summary>
		private ResMgr()
		{
			Type t = GetType();
			string ns = t.Namespace + ".Res";
			m_rm = new System.Resources.ResourceManager(ns, t.Module.Assembly);
		}
		
		/// <summary>
		/// Uses double-checked locking, so at most one ResMgr is built even when several threads
		/// call a getter at once.
		/// </summary>
		private static ResMgr GetLoader()
		{
			if (s_loader == null)
			{
				lock(typeof(ResMgr))
				{
					// This second check is needed because another thread may have created the
					// instance while this one waited for the lock.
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
			return ResMgr.GetString(null, name);
		}

		public static string GetString(string name, params object[] args)
		{
			return ResMgr.GetString(null, name, args);
		}

		/// <summary>
		/// A null culture makes ResourceManager use the current UI culture; a missing key gives
		/// null.
		/// </summary>
		public static string GetString(System.Globalization.CultureInfo culture, string name)
		{
			ResMgr loader = ResMgr.GetLoader();
			if (loader == null)
			{
				return null;
			}

			return loader.m_rm.GetString(name, culture);
		}

		/// <summary>
		/// Looks up the raw string first and formats it only when arguments are present, so a
		/// string with literal braces and no arguments is returned unchanged.
		/// </summary>
		public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
		{
			string rs = ResMgr.GetString(culture, name);
			// A missing resource returns null rather than being passed to String.Format, which
			// would throw.
			if (rs == null)
			{
				return null;
			}

			if (args != null && args.Length > 0)
			{
				rs = String.Format(culture, rs, args);
			}
			return rs;
		}

		public static object GetObject(string name)
		{
			return ResMgr.GetObject(null, name);
		}

		/// <summary>
		/// Works like the string overload but returns non-string resources such as images.
		/// </summary>
		public static object GetObject(System.Globalization.CultureInfo culture, string name)
		{
			ResMgr loader = ResMgr.GetLoader();
			if (loader == null)
			{
				return null;
			}

			return loader.m_rm.GetObject(name, culture);
		}
	}

    /// <summary>
    /// All members that do work are static; instances carry no state of their own.
    /// </summary>
    public class IocAgentVxiGpib
	{
		private const string s_driverName = "tallalorGpibVxi";
		private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.GPIBVXI;
		private const bool s_enableExportDefault = false;
		private const int s_autoConfigPriority = -400;
        /// <summary>
        /// This alias is written both as the section's Interface value and as an alias that maps to
        /// s_driverName.
        /// </summary>
        private const string s_aliasDriverName = "AgilentGpibVxi";
        /// <summary>
        /// s_cmdModIntfNameDefault and s_cmdModPrimAddrDefault are the defaults given to every new
        /// unconfigured interface.
        /// </summary>
        private const string s_cmdModIntfNameDefault = "GPIB0";
        private const string s_cmdModPrimAddrDefault = "9";

        private const int s_agentVersion = 9;

		
		public IocAgentVxiGpib() 
		{
		}
		#region DontDoc
		public static string DriverName { get { return s_driverName; } }
		public static VisaInterfaceType VisaIntfType { get { return s_visaIntfType; } }
		public static string VisaIntfTypeString
			{ get { return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType); } }
		public static bool EnableExportDefault { get { return s_enableExportDefault; } }
		public static int GetAutoConfigPriority() {return s_autoConfigPriority; }
		
		#endregion DontDoc

		public static string GetSelectionEntry()
		{
			string selEntry = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
			return selEntry;
		}


		public static string GetDescriptionText()
		{
			string desText = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
			return desText;
		}

		
		/// <summary>
		/// Returns null for an index outside 0 to GetUnconfiguredInterfaceCount() - 1; with a count
		/// of 1, only index 0 yields an interface.
		/// </summary>
		public static IocInterfaceVxiGpib GetUnconfiguredInterface(int intfIndex)
		{
			IocInterfaceVxiGpib ioIntf = null;

			int n = GetUnconfiguredInterfaceCount();
			if ((intfIndex >= 0 && intfIndex < n)
				)
			{
				// Each call builds a new object and probes VISA names again, so two calls may
				// return different names if one is taken in between.
				GetUnconfiguredInterface(out ioIntf);
			}
			
			return ioIntf;
		}

		
		/// <summary>
		/// The returned object is not backed by any registry section; it only has DebugElement set.
		/// </summary>
		public static IocInterface GetNewInterfaceForDebug()
		{
			IocInterface ioIntf = new IocInterfaceVxiGpib();
			ioIntf.DebugElement = true;
			return ioIntf;
		}

		/// <summary>
		/// Returns null when the index has no unconfigured interface; otherwise it fills the
		/// selection and description text from the instance resource strings.
		/// </summary>
		public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
		{
			IocInterfaceInstanceSelection info = null;
			IocInterfaceVxiGpib intf = GetUnconfiguredInterface(intfIndex);
			if (intf != null)
			{
				info = new IocInterfaceInstanceSelection();
				info.InterfaceIndex = intfIndex;

				string uniqueId = "";

				info.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
				info.DescriptionText = GetInstanceDescriptionText(uniqueId);
			}
			return info;
		}


		public static string GetFriendlyNameDefault(IocInterface ioci)
		{
			return "";
		}

		/// <summary>
		/// The resource string is used as a format pattern, with uniqueId filling placeholder {0}.
		/// </summary>
		private static string GetInstanceSelectionEntry(string uniqueId)
		{
			string instSelEntry = String.Format(ResMgr.GetString(ResMgr.InstanceSelectionEntry), uniqueId);
			return instSelEntry;
		}

		private static string GetInstanceDescriptionText(string uniqueId)
		{
			string desText = String.Format(ResMgr.GetString(ResMgr.InstanceDescriptionText), uniqueId);
			return desText;
		}
		#region DontDoc

		public static string GetInterfaceDescription()
		{
			string str = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
			return str;
		}

		
		public static string GetDriverName()
		{
			return s_driverName;
		}

		
		/// <summary>
		/// The section must be read before the generic delete removes it, or its VISA name could
		/// not be released.
		/// </summary>
		public static int DeleteInterfaceEntry(string intfSectionName)
		{
            using (IoRegistry rootKey = new IoRegistry())
            {
                using (IoRegistry intfSection = rootKey.OpenSubkey(intfSectionName))
                {
                    if (intfSection != null)
                    {
                        string visaName = intfSection.GetValue("VISAName", String.Empty);

                        if (!String.IsNullOrEmpty(visaName))
                        {
                            IocUtility.UnassignVisaInterfaceName(visaName);
                        }
                    }
                }
            }

            // Runs even when the section could not be opened.
            IocUtility.GenericDeleteInterfaceEntry(intfSectionName);
			return IocConstants.TRUE;
		}


        /// <summary>
        /// Returns true only when no error message was collected; the out array always holds every
        /// message found, and it is empty on success.
        /// </summary>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
		{
			bool valid = true;
			ArrayList errors = new ArrayList();
			errorMessageArray = new string[0];

            using (IoRegistry rootKey = new IoRegistry())
            {
                using (IoRegistry intfSection = rootKey.OpenSubkey(intfSectionName))
                {
                    // A missing section stops validation at once with that one message, because
                    // the value checks below need an open key.
                    if (intfSection == null)
                    {
                        errors.Add(String.Format(ResMgr.GetString(ResMgr.IntfSectionOpenFailed), intfSectionName));

                        errorMessageArray = (string[])errors.ToArray(typeof(string));
                        return false;
                    }
                    // Each validator appends its messages to errors instead of stopping, so one
                    // call can report several problems.
                    IocUtility.ValidateVisaInfo(intfSection, VisaIntfType, true, errors);
                    IocUtility.ValidateEnableExport(intfSection, EnableExportDefault, errors);
                    IocUtility.KeyValueExists(intfSection, "CmdModIntf", "", errors);
                    IocUtility.KeyValueExists(intfSection, "CmdModPrimAddr", "", errors);
                }
            }

			errorMessageArray = (string[])errors.ToArray(typeof(string));
			valid = (errorMessageArray.Length == 0);
			return valid;
		}


		/// <summary>
		/// No automatic detection is done; it always reports FALSE (nothing found).
		/// </summary>
		public static int AutoConfig()
		{
			int Found = IocConstants.FALSE;

			return Found;
		}

		
		public static int GetVersion()
		{
			return s_agentVersion;
		}


        /// <summary>
        /// Always returns an object through info, even when the section is missing. Status is TRUE
        /// only if the section opened, VISAName, CmdModIntf and CmdModPrimAddr are all non-empty,
        /// and VISAIntfType maps to the GPIB-VXI type.
        /// </summary>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
		{
			int Status = IocConstants.FALSE;
			IocInterfaceVxiGpib ioIntfInfo = new IocInterfaceVxiGpib();
            using (IoRegistry rootKey = new IoRegistry())
            {
                using (IoRegistry intfSection = rootKey.OpenSubkey(intfSectionName))
                {
                    if (intfSection != null)
                    {
                        string value = String.Empty;
                        // Status starts as TRUE and each failed check sets it back to FALSE, so
                        // every value is still read and copied into the object.
                        Status = IocConstants.TRUE;

                        ioIntfInfo.VisaInterfaceId = intfSection.GetValue("VISAName", String.Empty);
                        if (ioIntfInfo.VisaInterfaceId == String.Empty)
                        {
                            Status = IocConstants.FALSE;
                        }

                        value = intfSection.GetValue("VISAIntfType", String.Empty);
                        ioIntfInfo.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(value);
                        if (ioIntfInfo.VisaInterfaceType != VisaIntfType)
                        {
                            Status = IocConstants.FALSE;
                        }

                        ioIntfInfo.CmdModInterface = intfSection.GetValue("CmdModIntf", String.Empty);
                        if (ioIntfInfo.CmdModInterface == String.Empty)
                        {
                            Status = IocConstants.FALSE;
                        }

                        ioIntfInfo.CmdModPrimaryAddress = intfSection.GetValue("CmdModPrimAddr", String.Empty);
                        if (ioIntfInfo.CmdModPrimaryAddress == String.Empty)
                        {
                            Status = IocConstants.FALSE;
                        }
                    }
                }
            }

			// These fields are set whether or not the section was found, so callers must check
			// Valid.
			ioIntfInfo.DriverName = IocAgentVxiGpib.GetDriverName();
			ioIntfInfo.AgentFound = true;
			ioIntfInfo.ReadValuesFromRegistry();
			ioIntfInfo.Valid = (Status > 0 ? true : false);

            info = ioIntfInfo;
            return Status;
		}

        
        /// <summary>
        /// Only an object whose runtime type is exactly IocInterfaceVxiGpib is written, not a
        /// subclass; any other type returns 0 and leaves the registry untouched.
        /// </summary>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
		{
			int Status = 0;

			if (info.GetType() == typeof(IocInterfaceVxiGpib))
			{
                IocInterfaceVxiGpib ioIntfInfo = (IocInterfaceVxiGpib)info;

                Status = IocConstants.TRUE;
                using (IoRegistry rootKey = new IoRegistry())
                {
                    // CreateSubKey is used instead of OpenSubkey, so this both creates new
                    // sections and updates existing ones.
                    using (IoRegistry intfSection = rootKey.CreateSubKey(intfSectionName))
                    {
                        if (intfSection != null)
                        {
                            intfSection.SetValue("VISAName", ioIntfInfo.VisaInterfaceId);
                            intfSection.SetValue("VISAIntfType", VisaInfo.GetVisaInterfaceTypeString(ioIntfInfo.VisaInterfaceType));
                            intfSection.SetValue("CmdModIntf", ioIntfInfo.CmdModInterface);
                            intfSection.SetValue("CmdModPrimAddr", ioIntfInfo.CmdModPrimaryAddress);
                            intfSection.SetValue("Interface", s_aliasDriverName);

                            int enableExportValue = 0;
                            // The existing EnableExport value is kept but rewritten as a byte. For
                            // example, a stored int of 1 is rewritten as byte 1, and a missing
                            // value becomes 0.
                            int enableExport = intfSection.GetValue("EnableExport", enableExportValue);
                            Byte enableExportByte = (Byte)enableExport;
                            intfSection.SetValue("EnableExport", enableExportByte);

                            // -1 is the default used to detect whether EnablePassportMapping is
                            // present; it is deleted only when it exists.
                            int enablePassportMapping = intfSection.GetValue("EnablePassportMapping", -1);
                            if (enablePassportMapping != -1)
                            {
                                intfSection.DeleteValue("EnablePassportMapping");
                            }

                            // Assigning the VISA name here pairs with UnassignVisaInterfaceName in
                            // DeleteInterfaceEntry.
                            if (!String.IsNullOrEmpty(ioIntfInfo.VisaInterfaceId))
                            {
                                IocUtility.AssignVisaInterfaceName(ioIntfInfo.VisaInterfaceId);
                            }

                            ioIntfInfo.WriteValuesToRegistry();
                        }
                    }
                }
			}
			return Status;
		}

		/// <summary>
		/// Claims a free section name and delegates to UpdateInterfaceEntry; it returns 0 when the
		/// type does not match or no free section is available.
		/// </summary>
		public static int AddInterfaceEntry(IocInterface info)
		{
			int Status = 0;
			string avIntfSecName;

			if (info.GetType() == typeof(IocInterfaceVxiGpib))
			{
                if (IocUtility.GetAvailableIntfSection(out avIntfSecName))
                {
                    Status = IocAgentVxiGpib.UpdateInterfaceEntry(avIntfSecName, ref info);
                }
			}
			return Status;
		}

		public static int GetInterfaceCount()
		{
			return 1000;
		}

		public static int GetUnconfiguredInterfaceCount()
		{
			return 1;
		}

		/// <summary>
		/// An empty array is returned when the count is zero; otherwise each slot gets its own
		/// newly built interface.
		/// </summary>
		public static void GetUnconfiguredInterfaces(out IocInterface[] info)
		{
			info = new IocInterfaceVxiGpib[0];

			int n = GetUnconfiguredInterfaceCount();
			if ((n > 0)
				)
			{
				info = new IocInterfaceVxiGpib[n];
				for (int i = 0; i < n; i++) 
				{
					IocInterfaceVxiGpib ioIntf;
					GetUnconfiguredInterface(out ioIntf);
					info[i] = ioIntf;
				}
			}
		}

		/// <summary>
		/// Probes GPIB-VXI0, GPIB-VXI1 and so on until a free name is found. For example, if
		/// GPIB-VXI0 and GPIB-VXI1 are in use, n ends at 2 and the name is GPIB-VXI2.
		/// </summary>
		private static void GetUnconfiguredInterface(out IocInterfaceVxiGpib info)
		{
			info = new IocInterfaceVxiGpib();
			
			int n = -1;
			string name;
			do
			{
				// n starts at -1 so that the first name tried is GPIB-VXI0.
				n++;
				name = String.Format("GPIB-VXI{0}", n);
			}
			while (!IocUtility.VisaInterfaceNameAvailable(name));

			info.VisaInterfaceId = name;
            info.CmdModInterface = s_cmdModIntfNameDefault;
            info.CmdModPrimaryAddress = s_cmdModPrimAddrDefault;
            info.VisaInterfaceType = s_visaIntfType;
		}
		#endregion DontDoc

		#region InitalizeMethods
		
		/// <summary>
		/// Writes the alias entries each time it runs; since SetValue overwrites, repeated calls
		/// leave the same entries.
		/// </summary>
		public static int InitializeDll()
		{
			AddAliasEntries();
			return IocConstants.TRUE;
		}

		
		public static void UninitializeDll()
		{
		}

		/// <summary>
		/// Both alias names map to s_driverName under the Aliases subkey of the IoRegistry root.
		/// </summary>
		private static void AddAliasEntries()
		{
            using (IoRegistry rootKey = new IoRegistry())
            {
                using (IoRegistry aliases = rootKey.CreateSubKey("Aliases"))
                {
                    if (aliases != null)
                    {
                        aliases.SetValue(s_aliasDriverName, s_driverName);
                        aliases.SetValue("cfggpv", s_driverName);
                    }
                }
            }
		}
		#endregion InitalizeMethods		
	}
}
