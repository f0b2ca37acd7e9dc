namespace Wizard {

    /// <summary>
    /// ルームにお邪魔して未所持カードを手に入れる増加キャンペーン
    /// </summary>
    public class RoomNonPossessionCardCampaign {
        
        /// <summary>キャンペーン開始時刻[unix time] </summary>
        public double StartUnixTime { get; set; }

        /// <summary>キャンペーン終了時刻[unix time] </summary>
        public double EndUnixTime { get; set; }

    }
}
