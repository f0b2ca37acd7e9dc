#pragma warning disable 0618
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Cute;

namespace Wizard {
	/// <summary>
	/// マイページ詳細情報クラス
	/// </summary>
	public class MyPageDetail
    {
        /// <summary>
        /// マイページ用ダイアログデータ
        /// </summary>
        public MyPageHomeDialogData MyPageHomeDialogData { get; set; } = new MyPageHomeDialogData();

        /// <summary>未終了の対戦が存在するかどうか</summary>
        public bool IsExistUnfinishedBattle
        {
            get; set;
        }

        /// <summary>未終了のルームが存在するかどうか</summary>
        public bool IsExistUnfinishedRoom
        {
            get; set;
        }

        /// <summary>自動降参アニメを出すまでの待ち時間</summary>
        public int BattleFinishWaitTime
        {
            get; set;
        }

        /// <summary>カスタムメインUIを表示するかどうか</summary>
        public bool IsExistCustomMain
        {
            get; set;
        }

        /// <summary>未所持カードキャンペーン情報</summary>
        public RoomNonPossessionCardCampaign RoomNonPossessionCardCampaign
        {
            get ;set;
        }

        /// <summary>
        /// GetNowUnixTime subtracts SinceTime from Time.realtimeSinceStartup. SinceTime must
        /// therefore be on that clock and taken when ServerUnixTime was recorded, or the campaign
        /// checks drift.
        /// </summary>
        public float SinceTime { get; set; }
        public double ServerUnixTime { get; set; }


        public int unread_mail_count;
        public int last_announce_id;
        public DateTime last_announce_time;					// お知らせ情報
        public int unreceived_mission_reward_count;

        /// <summary>
        /// カスタムメインUIの背景ID
        /// </summary>
        public int customMainBgId {
            get;
            set;
        }

        /// <summary>
        /// カスタムメインUIのBGM ID
        /// </summary>
        public int customMainBgmId {
            get;
            set;
        }

        /// <summary>
        /// ルーム内から贈ったフレンドメールの受取数の合計
        /// </summary>
        public int ReceiveFriendMailCount;

        /// <summary>
        /// ホーム画面に表示するバナー情報
        /// </summary>
		public List<MyPageBannerBase.BannerInfo> _bannerList;

        /// <summary>
        /// ホーム画面に表示するサブバナー情報
        /// </summary>
		public List<MyPageBannerBase.BannerInfo> _subBannerInfoList;

        /// <summary>
        /// チャレンジミッションが有効かどうか
        /// </summary>
        public bool IsChallangeMissionEnable { get; set; }

        /// <summary>
        /// 初心者ガイド情報
        /// </summary>
		public List<NtNewerGuideInfo> newerGuideInfos { get; set; }
        
        //---------------------------------------------
        // このサーバーに接続してサーバーから受け取った情報
        public bool _isJoinConvention; 					// 会場参加済みかどうか
        public string _conventionBattleStartTime;
        public bool _isAdminWatcher;
        public string NtActivityEndTime;
        public int NtActivityMaxNum;
        public int NtUserGotNum;
        public bool IsOfflineFlag = false;
        public bool ExistNtActivity = false;
        public bool IsBackFlowPlayer = true;
        
        // 現在のガチャ情報を格納したクラス
		public Wizard.Lottery.LotteryLoadTaskData _lotteryData = new Wizard.Lottery.LotteryLoadTaskData();

        /// <summary>初心者チュートリアル対象かどうか</summary>
        public bool isNewerTutorial { get; set; }

        /// <summary>
        /// エンブレム券かがやくフェス情報
        /// </summary>
        public List<NtGlowEmblemInfo> glowEmblemInfos { get; set; }

        /// <summary>
        /// スリーブ券かがやくフェス情報
        /// </summary>
        public List<NtGlowSleeveInfo> glowSleeveInfos { get; set; }

        /// <summary>
        /// 現在のかがやき番号
        /// </summary>
        public int userGlowNumber { get; set; }

        /// <summary>
        /// 現在のかがやきチップの枚数
        /// </summary>
        public int userGlowChipNum { get; set; }

        /// <summary>
        /// かがやきガチャチップ当選枚数
        /// </summary>
        public int gachaGlowChipNum { get; set; }

        /// <summary>
        /// 練習問題にバッジを表示するならtrue
        /// </summary>
        public bool IsPracticePuzzleBadgeEnable { get; set; }

        /// <summary>未所持カード解放ミッションキャンペーンが現在開催中かどうか</summary>
        public bool IsRoomNonPossessionCardCampaign() {
            // With no campaign object there is no campaign, so the result stays false until one is
            // assigned.
            if (this.RoomNonPossessionCardCampaign == null) {
                return false;
            }

            var nowUnixTime = this.GetNowUnixTime();
            // The window is half-open: with a start of 1000 and an end of 2000, 1000 counts as
            // running and 2000 as finished.
            if ( nowUnixTime < this.RoomNonPossessionCardCampaign.StartUnixTime ||
                 nowUnixTime >= this.RoomNonPossessionCardCampaign.EndUnixTime) {
                return false;
            }

            return true;
        }

        /// <summary>未所持カード解放ミッションキャンペーン終了までの残り時間（秒）</summary>
        public int GetRoomNonPossessionCardCampaignRemainTimeSec() {
            // Both values are cut to int before subtracting, so fractions are dropped: an end of
            // 2000 and a now of 1500.7 give 500. The result turns negative after the end. A
            // campaign must be assigned first, because the null check in
            // IsRoomNonPossessionCardCampaign is not repeated here.
            return (int)this.RoomNonPossessionCardCampaign.EndUnixTime - (int)this.GetNowUnixTime();
        }

        /// <summary>実時間に補正をかけた現在時刻を計算する</summary>
        private double GetNowUnixTime() {
            // Adds the seconds passed since SinceTime was recorded to the server time. For
            // example, a server time of 1000 taken at 20.0 seconds after startup and read at 25.5
            // seconds gives 1005.5.
            return this.ServerUnixTime + Time.realtimeSinceStartup - this.SinceTime;
        }
    }
}
#pragma warning restore 0618
