using System;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// A simple strongly-typed resource lookup class
	/// </summary>
	internal sealed class SR
	{
		// If strings are added or removed, be sure to update this file accordingly!

		// ControlName
		internal const string ControlName = "ControlName";

		// NotConnected
		internal const string NotConnected = "NotConnected";

		// DeviceClear
		internal const string DeviceClear = "DeviceClear";

		// ReadStatusByte
		internal const string ReadStatusByte = "ReadStatusByte";

		// InteractiveIoException_MessageFormat
		internal const string InteractiveIoException_MessageFormat = "InteractiveIoException_MessageFormat";

		// The resource manager
		private ResourceManager m_rm;

		// The private constructor creates the resource manager
		private SR() 
		{
			// Create the resource manager
			Type t = GetType();
			// The resources are looked up as "<namespace>.Res" in this class's own assembly.
			String resFileName = t.Namespace + ".Res";
			m_rm = new ResourceManager(resFileName, t.Module.Assembly);
		}

		// The singleton SR class that contains the resource manager
		private static SR s_loader = null;

		// Provide thread-safe access to the singleton SR instance
		private static SR GetLoader() 
		{
			// Double-checked locking: the outer test skips the lock once the instance exists, and
			// the inner test stops two threads that were waiting on the lock from both creating
			// one.
			if (s_loader == null) 
			{
				Monitor.Enter(typeof(SR));
				try
				{
					if (s_loader == null)
						s_loader = new SR();
				}
				finally
				{
					Monitor.Exit(typeof(SR));
				}
			}

			return s_loader;
		}

		// Return a string from the resource manager
		internal static String GetString(String name) 
		{
			// A null culture makes ResourceManager use the current UI culture.
			return GetString(null, name);
		}

		// Return a formatted string from the resource manager
		internal static String GetString(String name, params Object[] args) 
		{
			return GetString(null, name, args);
		}

		// Return a string from the resource manager using the specified culture
		internal static String GetString(CultureInfo culture, String name) 
		{
			SR sr = GetLoader();
			if (sr == null) return null;
			return sr.m_rm.GetString(name, culture);
		}

		// Return a formatted string from the resource manager using a specified culture
		internal static String GetString(CultureInfo culture, String name, params Object[] args) 
		{
			String resourceText = GetString(culture, name);

			// Formatting happens only when arguments are given, so braces in text without
			// arguments are left as they are. A missing resource gives null instead of a
			// formatting error.
			if (resourceText != null && args != null && args.Length > 0) 
			{
				resourceText = String.Format(culture, resourceText, args);
			}
			return resourceText;
		}

		// Return an object from the resource manager
		internal static Object GetObject(String name) 
		{
			return GetObject(null, name);
		}

		// Return an object from the resource manager using the specified culture
		internal static Object GetObject(CultureInfo culture, String name) 
		{
			SR sr = GetLoader();
			if (sr == null) return null;
			return sr.m_rm.GetObject(name, culture);
		}
	}
}
