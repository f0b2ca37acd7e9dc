/*
 * Builds one reward entry for a campaign from a JSON object. The constructor reads the reward
 * type, goods ID, count and received flag once. Their setters are private, so the entry cannot
 * change after that.
 */
using LitJson;

namespace Wizard
{
    /// <summary>
    /// キャンペーン増加報酬情報クラス
    /// </summary>
    public class CampaignRewardInfo
    {
        /// <summary>報酬のタイプ</summary>
        public UserGoods.Type Type { get; private set; }

        /// <summary>報酬のID</summary>
        public long GoodsId { get; private set; }

        /// <summary>報酬の個数</summary>
        public int GoodsCount { get; private set; }

        /// <summary>既に報酬を獲得しているかどうか</summary>
        public bool IsReceived { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CampaignRewardInfo( JsonData json )
        {
            // The integer is cast straight to the enum, so a number with no matching member is
            // kept as an unnamed enum value rather than rejected.
            Type = (UserGoods.Type)json["reward_type"].ToInt();
            GoodsId = json["reward_detail_id"].ToLong();
            GoodsCount = json["reward_num"].ToInt();
            IsReceived = json["is_received"].ToBoolean();
        }
    }
}
