/*
 * Holds, for one owner card and a timing, three counters named for Earth Rite, Necromance and
 * Burial Rite, all set to zero by the constructor.
 */
using UnityEngine;

namespace Wizard
{
	public class AISinglePreprocessRecord
	{
		public AIVirtualCard Owner
		{
			get;
			private set;
		}

		public AIScriptTokenArgType Timing
		{
			get;
			private set;
		}

		public int EarthRiteCount = 0;

		public int NecromanceCount = 0;

		public int BurialRiteCount = 0;

		public AISinglePreprocessRecord(AIVirtualCard owner, AIScriptTokenArgType timing)
		{
			Owner = owner;
			Timing = timing;
			EarthRiteCount = 0;
			NecromanceCount = 0;
			BurialRiteCount = 0;
		}
	}
}
