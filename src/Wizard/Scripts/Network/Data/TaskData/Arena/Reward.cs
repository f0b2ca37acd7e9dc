using Cute;
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>A reward from the server: reward_number of the goods reward_type/reward_detail_id.</summary>
	public class Reward
	{
		public int num;

		public UserGoods UserGoodsData;

		public Reward(JsonData data)
		{
			num = data["reward_number"].ToInt();
			UserGoodsData = new UserGoods((UserGoods.Type)data["reward_type"].ToInt(), data["reward_detail_id"].ToLong());
		}
	}
}
