using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>The signed-in player's figures as the server last sent them.</summary>
	public static partial class PlayerStaticData
	{
		/// <summary>Sizes an emblem or a degree picture is drawn in.</summary>
		public enum EmblemTexSize { S, M, L }
		public enum DegreeTexSize { S, M, L }

		public static int UserViewerID;
		public static string UserName = "";
		public static int UserCrystalCount;
		public static int UserRupyCount;
		public static int UserColosseumTicketNum;
		public static long UserCreateTime;
		/// <summary>Win rate of the ranked deck, 0 to 1.</summary>
		public static float UserRankCardDeckWinRate;
		public static UserTime UserTime = new UserTime();

		/// <summary>The highest rank of all formats in the ranks the server last sent (0 before any).</summary>
		public static int UserRankHighAllFormat()
		{
			return UserRankList.Count == 0 ? 0 : System.Linq.Enumerable.Max(UserRankList.Values, r => r.Rank);
		}

		/// <summary>The highest battle points of all formats, as UserRankHighAllFormat.</summary>
		public static int UserBattlePointHighFormat()
		{
			return UserRankList.Count == 0 ? 0 : System.Linq.Enumerable.Max(UserRankList.Values, r => r.BattlePoint);
		}

		private static readonly Dictionary<UserGoods.Type, Dictionary<long, int>> s_haveUserGoods = new Dictionary<UserGoods.Type, Dictionary<long, int>>();

		/// <summary>How many of the goods the player owns; 0 when the server never sent it.</summary>
		public static int GetHaveUserGoods(UserGoods.Type type, long id)
		{
			Dictionary<long, int> have;
			int num;
			return s_haveUserGoods.TryGetValue(type, out have) && have.TryGetValue(id, out num) ? num : 0;
		}

		/// <summary>Sets the owned count of the goods to num, the count after the server's change.</summary>
		public static void UpdateHaveUserGoodsNum(UserGoods.Type type, long id, int num)
		{
			if (!s_haveUserGoods.ContainsKey(type)) {
				s_haveUserGoods[type] = new Dictionary<long, int>();
			}
			s_haveUserGoods[type][id] = num;
		}

		/// <summary>Applies a reward_list of the server: reward_type, reward_id and reward_num each.</summary>
		public static void UpdateHaveUserGoodsNumByJsonData(JsonData rewardList)
		{
			for (int i = 0; i < rewardList.Count; i++) {
				JsonData reward = rewardList[i];
				UpdateHaveUserGoodsNum((UserGoods.Type)reward["reward_type"].ToInt(), reward["reward_id"].ToLong(), reward["reward_num"].ToInt());
			}
		}
	}
}
