namespace Wizard
{
	/// <summary>The time left until an end time, from the server's present time, and its text.</summary>
	public class RemainTime
	{
		private const int MINUTE = 60;
		private const int HOUR = 60 * MINUTE;
		private const int DAY = 24 * HOUR;

		/// <summary>Seconds left; 0 or less once ended.</summary>
		public long Second { get; private set; }

		public RemainTime(double endUnixTime, double nowUnixTime)
		{
			Second = (long)(endUnixTime - nowUnixTime);
		}

		/// <summary>The largest whole unit left: days, hours, or minutes (at least 1).</summary>
		public string GetShowText()
		{
			if (Second >= DAY) {
				return Data.SystemText.Get("Common_RemainDay", Second / DAY);
			}
			if (Second >= HOUR) {
				return Data.SystemText.Get("Common_RemainHour", Second / HOUR);
			}
			return Data.SystemText.Get("Common_RemainMinute", System.Math.Max(1, Second / MINUTE));
		}
	}
}
