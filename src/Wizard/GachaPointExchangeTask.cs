using Cute;

namespace Wizard
{
	/// <summary>Exchanges a pack's gacha points once they reach the exchangeable count.</summary>
	public class GachaPointExchangeTask : BaseTask
	{
		public GachaPointExchangeTask()
		{
			type = ApiType.Type.GachaPointExchange;
		}

		public void SetParameter(int packId)
		{
			Params = new GachaPointExchangeParam { pack_id = packId };
		}

		public class GachaPointExchangeParam : BaseParam
		{
			public int pack_id;
		}
	}
}
