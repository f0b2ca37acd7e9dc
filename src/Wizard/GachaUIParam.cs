namespace Wizard
{
	/// <summary>What the Gacha view scene opens on: a pack of another screen's choosing, if any.</summary>
	public class GachaUIParam
	{
		public bool EnableOverRideDefaultPackId;
		public int OverrideDefaultPackId;
	}
}
