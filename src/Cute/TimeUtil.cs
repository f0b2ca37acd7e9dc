using System;

namespace Cute
{
	public static class TimeUtil
	{
		/// <summary>Seconds since 1970-01-01 UTC; in milliseconds when isSecond is false.</summary>
		public static long GetTimeStamp(bool isSecond)
		{
			long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return isSecond ? ms / 1000 : ms;
		}
	}
}
