/*
 * Utility supplies a Unix-epoch millisecond timestamp and a nested xorshift generator whose four
 * 32-bit state words shift down one slot per Next call, with only w freshly mixed.
 */
using System;

namespace Torsavel
{
	public class Utility
	{
		private static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		public static double GetCurrentTimestamp()
		{
			TimeSpan span = DateTime.UtcNow.ToUniversalTime() - UNIX_EPOCH;
			// Casting to long drops fractional milliseconds before the value widens back to
			// double.
			return (long) span.TotalMilliseconds;
		}

		// http://en.wikipedia.org/wiki/Xorshift
		public class XorShift128Random
		{
			private uint x;
			private uint y;
			private uint z;
			private uint w;

			public XorShift128Random(uint x, uint y = 362436069, uint z = 521288629, uint w = 88675123)
			{
				this.x = x;
				this.y = y;
				this.z = z;
				this.w = w;
			}

			public uint Next()
			{
				uint t = x ^ (x << 11);
				x = y;
				y = z;
				z = w;
				w = (w ^ (w >> 19)) ^ (t ^ (t >> 8));

				return w;
			}
		}
	}
}
