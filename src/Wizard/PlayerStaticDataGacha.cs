namespace Wizard
{
	public static partial class PlayerStaticData
	{
		/// <summary>Kinds of paid random draws a region may regulate.</summary>
		public enum LootBoxType
		{
			GACHA,
		}

		/// <summary>Crystals that only buy packs; they are spent before the ordinary ones.</summary>
		public static int UserGachaCrystalCount;

		/// <summary>The draw kinds regulated where the player lives, as the server sent them.</summary>
		public static System.Collections.Generic.List<LootBoxType> LootBoxRegulationList = new System.Collections.Generic.List<LootBoxType>();

		public static bool IsLootBoxRegulation(LootBoxType type)
		{
			return LootBoxRegulationList.Contains(type);
		}
	}
}
