namespace Wizard
{
	/// <summary>One emotion of a leader skin: the animator trigger of its motion.</summary>
	public class SkinEmotionData
	{
		public int motion_id;
	}
}
