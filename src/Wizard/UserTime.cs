/*
 * Gives the current time as the device's local clock reads it.
 */
using System;

namespace Wizard
{
	/// <summary>The player's clock.</summary>
	public class UserTime
	{
		public DateTime GetNowTime()
		{
			return DateTime.Now;
		}
	}
}
