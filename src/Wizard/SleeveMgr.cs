using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The sleeves of the master data by id.</summary>
	public class SleeveMgr
	{
		public static Dictionary<long, Sleeve> SleeveDic = new Dictionary<long, Sleeve>();

		/// <summary>The sleeve of id; an unknown id gives a plain sleeve of that id.</summary>
		public static Sleeve Get(long id)
		{
			Sleeve sleeve;
			if (!SleeveDic.TryGetValue(id, out sleeve)) {
				sleeve = new Sleeve { sleeve_id = id };
			}
			return sleeve;
		}
	}
}
