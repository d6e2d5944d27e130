using System;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Provides information about the beta expiration date
	/// </summary>
	public sealed class  TimeBomb
	{
		/// <summary>
		/// While false, HasExpired and InWarningPeriod always return false.
		/// </summary>
		static bool s_timeBombEnabled = false;
		static string s_expirationDateString = "12/31/2050";
		static TimeSpan s_warningInterval = new TimeSpan(14,0,0,0);	//14 days
		/// <summary>
		/// Parsed with en-US so the month/day order ignores the machine culture; must stay below
		/// s_expirationDateString, since static initializers run in text order.
		/// </summary>
		static DateTime s_expirationDate = DateTime.Parse(s_expirationDateString, new CultureInfo("en-US"));

		static public bool TimeBombEnabled
		{
			get { return s_timeBombEnabled; }
		}
		/// <summary>
		/// Indicates whether the software itself has expired.  (Warning and HasExpired can both be true.  )
		/// </summary>
		static public bool HasExpired
		{
			get
			{
				bool hasExpired = false;

				if(TimeBombEnabled)
				{
					//if the expiration date is less than the current date, then the software has expired.
					hasExpired = ExpirationDate <= DateTime.Now;
				}

				return hasExpired;
			}
		}
		/// <summary>
		/// Indicates whether the software has entered the expiration warning period.  (Warning and HasExpired can both be true.)
		/// </summary>
		static public bool InWarningPeriod
		{
			get
			{
				bool warning = false;

				// Once expired, the warning is always false.
				if(TimeBombEnabled && HasExpired == false)
				{
					warning = TimeToExpiration < WarningInterval;
				}

				return warning;
			}
		}
		static public DateTime ExpirationDate
		{
            get { return s_expirationDate; }
		}
		static public TimeSpan WarningInterval
		{
			get { return s_warningInterval; }
		}

		static public TimeSpan TimeToExpiration
		{
			get
			{
				TimeSpan timeToExpiration = new TimeSpan(0);

				DateTime currentTime = DateTime.Now;

				if(currentTime < ExpirationDate)
				{
					timeToExpiration = ExpirationDate - currentTime;
				}

				return timeToExpiration;
			}
		}

		static public string SoftwareExpiresString
		{
			get
			{
		     	// Rounded to whole days: 0.4 days gives "tomorrow", 1.6 gives "in 2 days".
		     	string warningPeriodString = String.Format("{0:F0}", TimeToExpiration.TotalDays);
				if(warningPeriodString == "0")
					warningPeriodString = "tomorrow";
				else if (warningPeriodString == "1")
					warningPeriodString = "in " + warningPeriodString + " day";
				else
					warningPeriodString = "in " + warningPeriodString + " days";

				return warningPeriodString;
			}
		}

		private TimeBomb() { }
	}



}
