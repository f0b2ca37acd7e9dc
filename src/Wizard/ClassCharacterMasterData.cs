namespace Wizard
{
	/// <summary>A class character (a leader) from the master data.</summary>
	public class ClassCharacterMasterData
	{
		public int chara_id;
		public int class_id;
		public int skin_id;
		public string chara_name = "";
		public CardBasePrm.ClanType clan;
		/// <summary>True for a character shown without its class name.</summary>
		public bool hide_class_name;
	}
}
