using System.Collections.Generic;
using Cute;
using UnityEngine;

namespace Wizard
{
	/// <summary>The player's rank in each format, as the server last sent it, and its icon.</summary>
	public static partial class PlayerStaticData
	{
		/// <summary>Sizes a rank icon is drawn in.</summary>
		public enum RankTexSize { S, M, L }

		/// <summary>One format's rank: points in all, points within the rank, points to the next rank.</summary>
		public class UserRankData
		{
			public int Rank;
			public int BattlePoint;
			public int BattlePointEachRank;
			public int NextRankExp;
			public int MasterPoint;
			public bool IsMasterRank;
			public bool IsMaxRank;
		}

		public static readonly Dictionary<Format, UserRankData> UserRankList = new Dictionary<Format, UserRankData>();

		private static Format s_RankTextureFormat = Format.Rotation;

		private static UserRankData RankData(Format format)
		{
			UserRankData data;
			return UserRankList.TryGetValue(format, out data) ? data : new UserRankData();
		}

		public static int UserRank(Format format) { return RankData(format).Rank; }
		public static int UserBattlePoint(Format format) { return RankData(format).BattlePoint; }
		public static int UserBattlePointEachRank(Format format) { return RankData(format).BattlePointEachRank; }
		public static int UserNextRankExp(Format format) { return RankData(format).NextRankExp; }
		public static int UserMasterPoint(Format format) { return RankData(format).MasterPoint; }
		public static bool IsMasterRank(Format format) { return RankData(format).IsMasterRank; }
		public static bool IsMaxRank(Format format) { return RankData(format).IsMaxRank; }

		/// <summary>The format the player ranks higher in, Rotation or Unlimited; Unlimited on a tie.</summary>
		public static Format HighRankFormat()
		{
			return UserRank(Format.Rotation) <= UserRank(Format.Unlimited) ? Format.Unlimited : Format.Rotation;
		}

		/// <summary>Chooses the format whose rank icon AttachUserRankTexture shows.</summary>
		public static void LoadUserRankTexture(Format format)
		{
			s_RankTextureFormat = format;
		}

		public static void AttachUserRankTexture(UITexture texture, RankTexSize size)
		{
			ResourcesManager.AssetLoadPathType type = size == RankTexSize.S ? ResourcesManager.AssetLoadPathType.RankIcon_S
				: size == RankTexSize.M ? ResourcesManager.AssetLoadPathType.RankIcon_M : ResourcesManager.AssetLoadPathType.RankIcon_L;
			string path = Toolbox.ResourcesManager.GetAssetTypePath(UserRank(s_RankTextureFormat).ToString("00"), type);
			texture.mainTexture = Toolbox.ResourcesManager.LoadObject(path) as Texture;
		}
	}
}
