/*
 * Reads and writes VISA settings through static properties, using values under the VisaInfo subkey
 * opened through IoRegistry. Logging maps the stored strings OFF, SICL and ODS to LoggingValue
 * members and back, and DefaultLockWait stores a boolean as the integer 0 or 1. Every registry
 * access is wrapped so that exceptions are logged rather than thrown. On failure, getters return
 * their Off or false defaults and setters give up.
 */
using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Instances carry no state, since every setting is a static property.
    /// </summary>
    public class VisaOption
	{
        //-------------------------------------------------------------------------
        // constructor

        //-------------------------------------------------------------------------
		public VisaOption()
		{
		}

		//-------------------------------------------------------------------------
        // Public static properties

		//-------------------------------------------------------------------------
        public static LoggingValue Logging
		{
			get
			{
				// Off is returned whenever the read fails or the stored string is not recognised.
				LoggingValue value = LoggingValue.Off;
				try
				{
					using (IoRegistry rootKey = new IoRegistry())
					{
						using (IoRegistry visaInfoKey = rootKey.OpenSubkey("VisaInfo"))
						{
							string visaLoggingKeyValue = visaInfoKey.GetValue("Logging", string.Empty);
							// Upper-casing makes the match case-insensitive, so a stored "ods"
							// still yields DebugWindow.
							visaLoggingKeyValue = visaLoggingKeyValue.ToUpper();
							switch (visaLoggingKeyValue)
							{
								case "OFF":
                                    value = LoggingValue.Off;
									break;
								case "SICL":
                                    value = LoggingValue.EventViewer;
									break;
								case "ODS":
                                    value = LoggingValue.DebugWindow;
									break;
								default :
                                    value = LoggingValue.Off;
									break;
							}
						}
					}
				}
				catch (Exception ex)
				{
                    IoLog.Error(ex.ToString(), "VisaOption.VisaLogging");
				}
				return value;
			}
			set
			{
				// Any LoggingValue other than DebugWindow or EventViewer is written as OFF.
				string visaLoggingKeyValue = "OFF";
				switch(value)
				{
					case LoggingValue.DebugWindow:
						visaLoggingKeyValue = "ODS";
						break;
					case LoggingValue.EventViewer:
						visaLoggingKeyValue = "SICL";
						break;
					case LoggingValue.Off :
					default :
						visaLoggingKeyValue = "OFF";
						break;
				}

				try
				{
					using (IoRegistry rootKey = new IoRegistry())
					{
						using (IoRegistry visaInfoKey = rootKey.OpenSubkey("VisaInfo"))
						{
							// Writes the string form, so the getter reads back the same member,
							// with EventViewer stored as SICL.
							visaInfoKey.SetValue("Logging", visaLoggingKeyValue);
						}
					}
				}
				catch (Exception ex1)
				{
					IoLog.Error(ex1.ToString(), "VisaOption.VisaLogging");
				}
			}
		}

        //-------------------------------------------------------------------------
        public static bool DefaultLockWait
        {
            get
            {
                // Stays false when the key is missing or the read throws.
                bool value = false;
                try
                {
                    using (IoRegistry visaRootKey = new IoRegistry())
                    {
                        if (visaRootKey != null)
                        {
                            using (IoRegistry visaInfoKey = visaRootKey.OpenSubkey("VisaInfo"))
                            {
                                if (visaInfoKey != null)
                                {
                                    int defaultValue = 0;
                                    // A missing value reads as 0 and so as false, while any
                                    // non-zero integer counts as true: a stored 2 reads back as
                                    // true and the setter would rewrite it as 1.
                                    int regValue = visaInfoKey.GetValue("DefaultLockWait", defaultValue);
                                    switch(regValue)
                                    {
                                        case 0:
                                            value = false;
                                            break;
                                        default:
                                            value = true;
                                            break;
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    IoLog.Error(ex.ToString(), "VisaOption.DefaultLockWait");
                }
                return value;
            }
            set
            {
                // Only 0 and 1 are ever written, matching the getter's zero test.
                int regValue = value ? 1 : 0;
                try
                {
                    using (IoRegistry visaRootKey = new IoRegistry())
                    {
                        using (IoRegistry visaInfoKey = visaRootKey.OpenSubkey("VisaInfo"))
                        {
                            visaInfoKey.SetValue("DefaultLockWait", regValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    IoLog.Error(ex.ToString(), "VisaOption.DefaultLockWait");
                }
            }

        }
	}

}
