using System;
using Cute;

namespace Wizard
{
	/// <summary>Converts between the server's time (UTC) and the device's local time.</summary>
	public static class ConvertTime
	{
		/// <summary>How a time is written.</summary>
		public enum FORMAT
		{
			TIME_DATE_LONG,
		}

		/// <summary>The server's time as local time, written in format.</summary>
		public static string ToLocal(DateTime utc, FORMAT format)
		{
			return ToLocalByDateTime(utc).ToString("yyyy/MM/dd HH:mm");
		}

		public static DateTime ToLocalByDateTime(DateTime utc)
		{
			return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
		}

		/// <summary>The server time as the device's local time, written in the format.</summary>
		public static string ToLocalByNT(DateTime utc, FORMAT format)
		{
			return ToLocal(utc, format);
		}

		public static DateTime LocalToUtc(DateTime local)
		{
			return DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
		}

		/// <summary>The period from start to end (server times, China standard time) in local time, e.g. "2020/01/02 10:00 - 2020/01/09 10:00".</summary>
		public static string ToLocalByNT(string start, string end, FORMAT format)
		{
			const string pattern = "yyyy/MM/dd HH:mm";
			return TimeUtil.CstToUtc(start).ToLocalTime().ToString(pattern) + " - " + TimeUtil.CstToUtc(end).ToLocalTime().ToString(pattern);
		}
	}
}
