using System;

namespace Wizard
{
	/// <summary>Converts between the server's time (UTC) and the device's local time.</summary>
	public static class ConvertTime
	{
		public static DateTime ToLocalByDateTime(DateTime utc)
		{
			return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
		}

		public static DateTime LocalToUtc(DateTime local)
		{
			return DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
		}
	}
}
