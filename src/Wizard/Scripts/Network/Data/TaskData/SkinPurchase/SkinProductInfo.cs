namespace Wizard.Scripts.Network.Data.TaskData.SkinPurchase
{
	/// <summary>A leader skin on sale: the skin it sells.</summary>
	public class SkinProductInfo
	{
		public int leader_skin_id;
	}
}
