using System.Collections.Generic;

namespace Wizard.Scripts.Network.Data.TaskData.SkinPurchase
{
	/// <summary>The leader skin shop as the skin info API last gave it (Data.SkinPurchaseInfo).</summary>
	public class SkinPurchaseInfoData
	{
		public List<SkinSeriesPurchaseInfo> seriesList = new List<SkinSeriesPurchaseInfo>();
	}
}
