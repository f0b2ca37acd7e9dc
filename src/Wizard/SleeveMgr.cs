using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>The sleeves of the master data by id (Data.Master.SleeveMgr), from the sleeve master (Csv/sleeve).</summary>
	public class SleeveMgr
	{
		public Dictionary<long, Sleeve> SleeveDic = new Dictionary<long, Sleeve>();

		public SleeveMgr()
		{
			ZenvalorLoadCsvData.GetInst().StartToLoadDict<Sleeve>("Csv/sleeve", SleeveDic, "sleeve_id");
		}

		/// <summary>The sleeve of id; an unknown id gives a plain sleeve of that id.</summary>
		public Sleeve Get(long id)
		{
			Sleeve sleeve;
			if (!SleeveDic.TryGetValue(id, out sleeve)) {
				sleeve = new Sleeve { sleeve_id = id };
			}
			return sleeve;
		}

		/// <summary>The sleeves the player owns, in id order.</summary>
		public List<Sleeve> GetAcquiredList()
		{
			return SleeveDic.Values.Where(x => x.IsAcquired).OrderBy(x => x.sleeve_id).ToList();
		}
	}
}
