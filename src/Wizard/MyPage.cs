using Cute;

namespace Wizard
{
    /// <summary>
    /// マイページの画面表示情報のクラス
    /// </summary>
    public class MyPage : HeaderData
    {
        /// <summary>
        /// マイページ詳細情報
        /// </summary>
        public MyPageDetail data;

        /// <summary>
        /// カード更新フラグ
        /// </summary>
        public bool CardUpdateFlag { get; set; }

        /// <summary>
        /// メンテナンス時間
        /// </summary>
        public long MaintenanceTime { get; set; }

        /// <summary>
        /// メンテナンス告知データを表示するかどうか
        /// </summary>
        public bool DisplayMaintenanceNotice;
    }
}
