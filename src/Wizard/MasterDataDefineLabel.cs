namespace Wizard
{
	/// <summary>Labels the master data uses for its kinds.</summary>
	public static class MasterDataDefineLabel
	{
		/// <summary>What a pack is sold as.</summary>
		public enum PackCategory
		{
			None,
			Gasha,
		}
	}
}
