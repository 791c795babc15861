/*
 * Converts between two DateTimes and whole-unit spans, and converts Unix epoch seconds to a
 * DateTime. The int casts truncate toward zero.
 */
using System;

namespace WelraVia.JB {
	public static class TimeUtil {
		/// <summary>
		/// A value of 1 makes GetHealQuantum equal SecDifference; 45 elapsed seconds give 45.
		/// </summary>
		public static int HealFrequency_Sec {
			get {
				return 1;
			}
		}
		
		public static int GetHealQuantum(DateTime lastActivity, DateTime currentTime) {
			return SecDifference (lastActivity, currentTime) / HealFrequency_Sec;
		}

		
		/// <summary>
		/// These return the whole span in the unit, rounded down: 90 seconds gives Minutes 1 and
		/// Seconds 90.
		/// </summary>
		public static int MinDifference(DateTime lastActivity, DateTime currentTime) {
			return (int)(currentTime - lastActivity).TotalMinutes;
		}
		
		public static int HourDifference(DateTime lastActivity, DateTime currentTime) {
			return (int)(currentTime - lastActivity).TotalHours;
		}
		
		/// <summary>
		/// Days counts only whole days, so 47 hours give 1.
		/// </summary>
		public static int DayDifference(DateTime lastActivity, DateTime currentTime) {
			return (currentTime - lastActivity).Days;
		}

		public static int SecDifference(DateTime lastActivity, DateTime currentTime) {
			return (int)(currentTime - lastActivity).TotalSeconds;
		}

		/// <summary>
		/// Adds the epoch seconds to the epoch start with DateTimeKind Unspecified; a stamp of 60
		/// gives one minute past the epoch.
		/// </summary>
		public static DateTime EpochToDateTime(long epochStamp){
			System.DateTime dtDateTime = new DateTime(1970,1,1,0,0,0);
			dtDateTime = dtDateTime.AddSeconds( Convert.ToDouble(epochStamp));
			return dtDateTime;
		}
	}
}
