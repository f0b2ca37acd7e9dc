/*
 * Holds the settings of a gathering: member limit, battle parameters, watch setting, gathering and
 * tournament type, reset flag, deck-only entry, battle hours and start time. An instance starts
 * from the property defaults and is then filled in one of two ways: the two-argument constructor
 * reads a server response, and LoadFromPlayerPrefs restores what SaveToPlayerPrefs wrote. Save and
 * load use the same set of preference keys, so a setting added to one needs adding to the other,
 * and the start time is in neither. SaveToPlayerPrefs reads BattleParameterInstance, which only
 * the response constructor or LoadFromPlayerPrefs sets, so one of them must run first. The display
 * strings are worked out from the current Type, TournamentType and IsReset.
 */
using System;
using LitJson;

namespace Wizard
{
    /// <summary>
    /// 集会ルール
    /// </summary>
    public class GatheringRule
    {
        /// <summary>規定値:デッキエントリー経過時間</summary>
        public const int DEFAULT_DECK_ENTRY_MINUTE = 5;

        /// <summary>メンバーID桁数</summary>
        public const int ID_NUMBER_OF_DIGIT = 6;

        /// <summary>規定値:集会参加者上限</summary>
        public const int DEFAULT_MAX_MEMBER = 2;

        /// <summary>規定値:対戦時間</summary>
        public const int DEFAULT_BATTLE_HOUR = 1;

        /// <summary>規定値:観戦設定</summary>
        public const eWatchSetting DEFAULT_WATCH_SETTING = eWatchSetting.OWNER_ONLY;

        /// <summary>規定値</summary>
        public GatheringRule()
        {
        }

        /// <summary>レスポンス用</summary>
        public GatheringRule(JsonData data, JsonData config)
        {
            // Battle parameters, member limit, owner entry, watch setting and type come from data,
            // and their keys are read with no presence check. Deck-only entry, tournament format
            // and the reset flag come from config, where each key is checked first.
            BattleParameterInstance = BattleParameter.JsonToBattleParameter(data);
            MaxMember = data["join_member_limit"].ToInt();
            // The server sends these flags as integers, and only exactly 1 counts as true, so 0, 2
            // or any other value gives false.
            IsOwnerEntryBattle = data["is_master_joined"].ToInt() == 1;
            WatchSetting = (eWatchSetting)data["watch_type"].ToInt();
            Type = (eType)data["gathering_type"].ToInt();

            // デッキのみエントリー
            if (Type == eType.TOURNAMENT)
            {
                // トーナメントはtrue
                IsEntryDeckOnly = true;
            }
            else if (config.Keys.Contains("is_deck_entry"))
            {
                // Outside tournaments, deck-only entry is set only when config carries
                // is_deck_entry; otherwise the property keeps its default of false.
                IsEntryDeckOnly = config["is_deck_entry"].ToInt() == 1;
            }

            // フォーマットが存在（差分更新対応）
            JsonData tournamentTypeJson;
            // format and is_reset are optional in config, so a response without them leaves
            // TournamentType at NONE (its zero value) and IsReset at false.
            if (config.TryGetValue("format", out tournamentTypeJson))
            {
                TournamentType = (eTournamentType)tournamentTypeJson.ToInt();
            }

            // トーナメント専用のCONFIGをパース
            JsonData isResetJson;
            if (config.TryGetValue("is_reset", out isResetJson))
            {
                IsReset = isResetJson.ToInt() == 1;
            }
        }

        /// <summary>集会タイプ</summary>
        public eType Type { get; set; } = eType.FREE_BATTLE;

        /// <summary>トーナメントタイプ設定</summary>
        public eTournamentType TournamentType { get; set; }

        /// <summary>集会種別表示用文字列取得</summary>
        public string GetGatheringTypeString()
        {
            // GatheringUtility picks the label from three fields: Type, TournamentType and
            // IsReset. The IsTournament shortcut is not used here.
            return GatheringUtility.GetGatheringTypeString(Type, TournamentType, IsReset);
        }

        /// <summary>仮リセット表示用文字列取得</summary>
        public string GetGatheringResetString()
        {
            // Only IsReset decides this label, whatever Type or TournamentType hold.
            if (!IsReset)
            {
                return "仮リセットなし";
            }
            return "仮リセットあり";
        }

        /// <summary>対戦</summary>
        public BattleParameter BattleParameterInstance { get; private set; }

        /// <summary>集会参加者上限</summary>
        public int MaxMember { get; set; } = DEFAULT_MAX_MEMBER;

        /// <summary>自分は対戦と観戦ができるか</summary>
        public bool IsOwnerEntryBattle { get; set; } = true;

        /// <summary>観戦設定</summary>
        public eWatchSetting WatchSetting { get; set; } = DEFAULT_WATCH_SETTING;

        /// <summary>開始日時</summary>
        public DateTime BattleStartLocalTime
        {
            get
            {
                // Only the UTC value is stored, and the local time is worked out again through
                // ConvertTime on every read. Setting a local time and reading it back therefore
                // passes through two conversions.
                return ConvertTime.ToLocalByDateTime(BattleStartUtcTime);
            }
            set
            {
                BattleStartUtcTime = ConvertTime.LocalToUtc(value);
            }
        }

        /// <summary>開始日時(サーバー時刻)</summary>
        public DateTime BattleStartUtcTime { get; private set; }

        /// <summary>対戦時間</summary>
        public int BattleTimeHour { get; set; } = DEFAULT_BATTLE_HOUR;

        /// <summary>リセットあり</summary>
        public bool IsReset;

        /// <summary>トーナメント判定</summary>
        public bool IsTournament => TournamentType == eTournamentType.SINGLE_ELIMINATION || TournamentType == eTournamentType.DOUBLE_ELIMINATION;

        /// <summary>デッキのみエントリー</summary>
        public bool IsEntryDeckOnly { get; set; }

        /// <summary>集会種類</summary>
        public enum eType
        {
            /// <summary>会員同士の自由対戦モード</summary>
            FREE_BATTLE = 1,

            /// <summary>トーナメント戦</summary>
            TOURNAMENT = 2,
        }

        /// <summary>トーナメントタイプ</summary>
        public enum eTournamentType
        {
            /// <summary>未設定(対戦集会)</summary>
            NONE,

            /// <summary>シングルエリミネーション</summary>
            SINGLE_ELIMINATION,

            /// <summary>ダブルエリミネーション</summary>
            DOUBLE_ELIMINATION,
        }

        /// <summary>観戦設定</summary>
        public enum eWatchSetting
        {
            /// <summary>集会主催者のみ観戦可能</summary>
            OWNER_ONLY = 1,

            /// <summary>集会のメンバー</summary>
            ALL_MEMBER = 2,

            /// <summary>観戦禁止</summary>
            NONE = 3,
        }

        /// <summary>参加者の権限</summary>
        public enum eRole
        {
            /// <summary>
            /// NONE is the enum's zero, so it is the value an eRole field holds before any role is
            /// assigned.
            /// </summary>
            NONE = 0,

            OWNER = 1,

            GUEST = 2,
        }

        /// <summary>
        /// 集会情報を1回保存
        /// </summary>
        public void SaveToPlayerPrefs()
        {
            // 集会参加者上限
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_MAX_MEMBER, MaxMember);
            // フォーマット
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_FORMAT, (int)BattleParameterInstance.DeckFormat);
            // 対戦ルール
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_BATTLE_STYLE, (int)BattleParameterInstance.Rule);
            // 集会タイプ(自由対戦 or トーナメント戦)
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_BATTLE_TYPE, (int)Type);
            // トーナメントタイプ(単体or多重)
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_BATTLE_TORNAMENT_TYPE, (int)TournamentType);
            // 仮リセットなし/ありフラグ
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.GATHERING_IS_RESET, IsReset);
            // 自分が対戦&観戦可能か
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.GATHERING_OWNER_ENTRY_BATTLE, IsOwnerEntryBattle);
            // 観戦設定
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_WATCH_SETTING, (int)WatchSetting);
            // 対戦時間
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.GATHERING_BATTLE_HOUR, BattleTimeHour);
            // デッキのみエントリー
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.GATHERING_IS_ENTRY_DECK_ONLY, IsEntryDeckOnly);
        }

        /// <summary>
        /// プレイヤーファイルから集会情報を読込み
        /// </summary>
        public void LoadFromPlayerPrefs()
        {
            // 集会参加者上限
            MaxMember = PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_MAX_MEMBER);

            // フォーマット
            //  プレローテ期間が終了かつ、プレローテでないならローテ環境
            Format lFormat = (Format)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_FORMAT);
            // A saved PreRotation format is restored only while the prerelease status is still
            // PRE_ROTATION. For example, a value saved during that period and loaded after it
            // becomes Rotation.
            if ((lFormat == Format.PreRotation) && (Prerelease.Status != Prerelease.eStatus.PRE_ROTATION))
            {
                lFormat = Format.Rotation;
            }
            // クロスオーバーが使用できないなら他の環境へ(クロスオーバー制限がかかる・期間外になる可能性があるため)
            if (lFormat == Format.Crossover)
            {
                // Crossover is kept only if the gathering period is open and no
                // ROOM_FORMAT_CROSSOVER maintenance code is listed; either condition alone sends
                // it to Rotation. These checks run before the new BattleParameter is built, so it
                // receives the corrected format.
                if (!Data.Crossover.IsWithinGatheringPeriod ||
                    (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_FORMAT_CROSSOVER)))
                {
                    // ローテ環境へ
                    lFormat = Format.Rotation;
                }
            }

            // 対戦
            BattleParameterInstance = new BattleParameter(NetworkDefine.ServerBattleType.Gathering,
                                                        lFormat,
                                                        TwoPickFormat.None,
                                                        (Wizard.RoomMatch.RoomConnectController.BattleRule)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_BATTLE_STYLE));

            // 自分が対戦&観戦可能か
            IsOwnerEntryBattle = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.GATHERING_OWNER_ENTRY_BATTLE);
            // 観戦設定
            WatchSetting = (eWatchSetting)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_WATCH_SETTING);
            // 対戦時間
            BattleTimeHour = PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_BATTLE_HOUR);
            // デッキのみエントリー
            IsEntryDeckOnly = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.GATHERING_IS_ENTRY_DECK_ONLY);
            // 集会タイプ(自由対戦 or トーナメント戦)
            Type = (eType)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_BATTLE_TYPE);
            // トーナメントタイプ(単体or多重)
            TournamentType = (eTournamentType)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.GATHERING_BATTLE_TORNAMENT_TYPE);
            // 仮リセットフラグ
            IsReset = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.GATHERING_IS_RESET);
        }
    }
}
