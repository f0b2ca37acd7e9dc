namespace Wizard
{
	/// <summary>A card of a skin pack and whether the player owns its skin.</summary>
	public class SelectSkinCardInfo
	{
		public int CardId;
		public bool HasSkin;
	}
}
