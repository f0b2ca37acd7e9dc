using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Raid
{
	/// <summary>A reward handed out: reward_number of the goods reward_type/reward_detail_id.</summary>
	public class ReceivedReward
	{
		public int num;

		public UserGoods UserGoodsData;

		public ReceivedReward(JsonData data)
		{
			num = data["reward_number"].ToInt();
			UserGoodsData = new UserGoods((UserGoods.Type)data["reward_type"].ToInt(), data["reward_detail_id"].ToLong());
		}
	}
}
