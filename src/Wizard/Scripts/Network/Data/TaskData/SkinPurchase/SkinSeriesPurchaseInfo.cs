using System.Collections.Generic;

namespace Wizard.Scripts.Network.Data.TaskData.SkinPurchase
{
	/// <summary>A series of leader skins on sale.</summary>
	public class SkinSeriesPurchaseInfo
	{
		public List<SkinProductInfo> productList = new List<SkinProductInfo>();
	}
}
