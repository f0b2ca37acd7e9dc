using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>The sleeves of the master data as Data.Master.SleeveMgr: the same sleeves SleeveMgr holds.</summary>
	public class SleeveMaster
	{
		public Sleeve Get(long id)
		{
			return SleeveMgr.Get(id);
		}

		/// <summary>The sleeves the player owns, in id order.</summary>
		public List<Sleeve> GetAcquiredList()
		{
			return SleeveMgr.SleeveDic.Values.Where(x => x.IsAcquired).OrderBy(x => x.sleeve_id).ToList();
		}
	}
}
