using System;

namespace Cute
{
	public static class TimeUtil
	{
		/// <summary>Seconds since 1970-01-01 UTC; in milliseconds when isSecond is false.</summary>
		/// <summary>Seconds as h:mm:ss (negative counts as 0), e.g. 585 gives "0:09:45".</summary>
		public static string GetTimeSpanFormBySeconds(int seconds)
		{
			TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, seconds));
			return string.Format("{0}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
		}

		public static long GetTimeStamp(bool isSecond = true)
		{
			long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return isSecond ? ms / 1000 : ms;
		}

		/// <summary>Seconds since 1970-01-01 UTC.</summary>
		public static long GetTimeStamp()
		{
			return GetTimeStamp(true);
		}

		/// <summary>A local time "yyyy-MM-dd HH:mm:ss" as seconds since 1970-01-01 UTC.</summary>
		public static long ToUnixTime(string localTime)
		{
			DateTime local = DateTime.Parse(localTime, System.Globalization.CultureInfo.InvariantCulture);
			return new DateTimeOffset(DateTime.SpecifyKind(local, DateTimeKind.Local)).ToUnixTimeSeconds();
		}

		/// <summary>Seconds since 1970-01-01 UTC as local time.</summary>
		public static DateTime FromUnixTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
		}

		/// <summary>A server time "yyyy-MM-dd HH:mm:ss" in China Standard Time (UTC+8), as UTC.</summary>
		public static DateTime CstToUtc(string cstTime)
		{
			DateTime cst = DateTime.Parse(cstTime, System.Globalization.CultureInfo.InvariantCulture);
			return DateTime.SpecifyKind(cst.AddHours(-8), DateTimeKind.Utc);
		}
	}
}
