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

		/// <summary>A skin any class may wear (shown with the neutral colour).</summary>
		public bool all;

		/// <summary>False for skins that may not be chosen as a leader.</summary>
		public bool is_usable = true;

		/// <summary>True once the player owns the skin.</summary>
		public bool IsAcquired { get; set; }

		/// <summary>True for skins drawn as a 3D model rather than a Spine skeleton.</summary>
		public bool Is3d { get; set; }

		/// <summary>True until the player has looked at the newly got skin.</summary>
		public bool IsNew { get; set; }

		/// <summary>The class whose colour the skin's name is shown in.</summary>
		public CardBasePrm.ClanType ClassColorId { get { return (CardBasePrm.ClanType)class_id; } }

		public ClassCharacterMasterData()
		{
		}

		/// <summary>A master row: chara id, class id, skin id, name, clan, hide class name, all, usable (1 or 0).</summary>
		public ClassCharacterMasterData(string[] columns)
		{
			chara_id = int.Parse(columns[0]);
			class_id = int.Parse(columns[1]);
			skin_id = int.Parse(columns[2]);
			chara_name = columns[3];
			clan = (CardBasePrm.ClanType)int.Parse(columns[4]);
			hide_class_name = columns[5] == "1";
			all = columns[6] == "1";
			is_usable = columns[7] == "1";
		}

		public void UnsetNew()
		{
			IsNew = false;
		}
	}
}
