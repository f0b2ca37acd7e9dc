/*
 * Extends the shared user info for gathering screens by loading each profile icon in its small
 * asset type: emblem, rank, degree and country flag. Each texture getter turns one ID into an
 * asset path with GetAssetTypePath and loads a Texture from that path. GetUserAssetPathList builds
 * the same kinds of path with an extra false argument, for use in mapping. Every constructor only
 * forwards to the base class, and IsOwner is the only state added here.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Wizard.RoomMatch;
using static Cute.Toolbox;
using AssetLoadPathType = Cute.ResourcesManager.AssetLoadPathType;

namespace Wizard
{
    /// <summary>
    /// 集会プレイヤー情報クラス
    /// </summary>
    public class GatheringUserInfo : UserInfoBase
    {
        /// <summary>
        /// 集会主催者かどうか
        /// </summary>
        public bool IsOwner { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GatheringUserInfo(int viewerId, string name, long emblemId, string country, int rank, int degreeId, bool isFriend, int ntHonourId)
            : base(viewerId, name, emblemId, country, rank, degreeId, isFriend, ntHonourId)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GatheringUserInfo(Player player)
            : base(player)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GatheringUserInfo(JsonData json)
            : base(json)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GatheringUserInfo(UserFriend friend)
            : base(friend)
        {
        }

        /// <summary>
        /// プレイヤー情報のエンブレム画像取得
        /// </summary>
        public override Texture GetUserEmblemTexture()
        {
            string lPath = ResourcesManager.GetAssetTypePath(EmblemId.ToString(), AssetLoadPathType.Emblem_S);
            return ResourcesManager.LoadObject<Texture>(lPath);
        }

        /// <summary>
        /// プレイヤー情報のランク取得
        /// </summary>
        public override Texture GetUserRankTexture()
        {
            // Rank is zero-padded to two digits, so rank 5 looks up the asset named 05 and rank 12
            // stays 12. Emblem and degree IDs are used without padding.
            string lPath = ResourcesManager.GetAssetTypePath(Rank.ToString("00"), 
                AssetLoadPathType.RankIcon_S);
            return ResourcesManager.LoadObject<Texture>(lPath);
        }

        /// <summary>
        /// プレイヤー情報の段位アイコン取得
        /// </summary>
        /// <returns></returns>
        public override Texture GetUserDegreeTexture()
        {
            string lPath = ResourcesManager.GetAssetTypePath(DegreeId.ToString(), AssetLoadPathType.Degree_S);
            return ResourcesManager.LoadObject<Texture>(lPath);
        }

        /// <summary>
        /// プレイヤー情報の国旗画像取得
        /// </summary>
        public override Texture GetUserCountryTexture()
        {
            // 未所持は、国旗なし
            if (string.IsNullOrEmpty(CountryCode))
                return null;

            // This line is reached only with a non-empty country code. A player without one gets
            // null instead of a texture, and callers must handle that.
            string lPath = ResourcesManager.GetAssetTypePath(CountryCode, AssetLoadPathType.Country_S);
            return ResourcesManager.LoadObject<Texture>(lPath);
        }

        /// <summary>
        /// マッピングで使用するプレイヤー情報のアセットパス一覧を返します
        /// </summary>
        public override List<string> GetUserAssetPathList()
        {
            // The list ends up with three paths, or four when a country code is set, in the order
            // emblem, rank, degree, then flag.
            List<string> lList = new List<string>();

            // エンブレムのアセットパス
            string lPath = ResourcesManager.GetAssetTypePath(EmblemId.ToString(), AssetLoadPathType.Emblem_S, false);
            lList.Add(lPath);

            // ランクのアセットパス
            lPath = ResourcesManager.GetAssetTypePath(Rank.ToString("00"),
                AssetLoadPathType.RankIcon_S, false);
            lList.Add(lPath);

            // 段位アセットパス
            lPath = ResourcesManager.GetAssetTypePath(DegreeId.ToString(), AssetLoadPathType.Degree_S, false);
            lList.Add(lPath);

            // 国旗アセットパス
            if (!string.IsNullOrEmpty(CountryCode))
            {
                // The flag path is skipped under the same empty-code rule as
                // GetUserCountryTexture, so the list matches the textures the getters can load.
                lPath = ResourcesManager.GetAssetTypePath(CountryCode, AssetLoadPathType.Country_S, false);
                lList.Add(lPath);
            }
            return lList;
        }
    }
}
