namespace Wizard
{
	/// <summary>The sleeves of the master data as Data.Master.SleeveMgr: the same sleeves SleeveMgr holds.</summary>
	public class SleeveMaster
	{
		public Sleeve Get(long id)
		{
			return SleeveMgr.Get(id);
		}
	}
}
