using Cute;
using System.Collections.Generic;
using LitJson;

namespace Wizard {
    /// <summary>
    /// パックを購入情報のクラス
    /// </summary>
    public class PackInfo : HeaderData {
        /// <summary>
        /// 購入情報のリスト
        /// </summary>
        public List<PackConfig> dataList { get { return this.m_dataList; } }

        /// <summary>
        /// dataList has no setter: it always returns the one list created at construction, so
        /// entries are changed in place.
        /// </summary>
        public int fake_limit { get; set; }

        /// <summary>
        /// 購入情報のリスト
        /// </summary>
		private List<PackConfig> m_dataList = new List<PackConfig>();
    }

    /// <summary>
    /// パックを購入情報のバナー情報クラス
    /// </summary>
    public class PackBannerData {
        /// <summary>
        /// バナー画像ファイル名
        /// </summary>
        public string BannerFileName { get; set; }

        /// <summary>
        /// バナータイトル
        /// </summary>
        public string BannerTitle { get; set; }
    }
}
