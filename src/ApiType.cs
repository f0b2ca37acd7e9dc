/*
 * Maps server endpoints to the relative request paths the client sends. The nested enum Type names
 * each endpoint, and the static dictionary ApiList turns a Type value into its path string, so a
 * lookup such as ApiList[Type.Load] yields "load/index". The enum carries no path of its own, so
 * the two halves are kept in step by hand: a new member is usable as a request only once ApiList
 * has a key for it. Paths have no leading slash and are grouped by server area, such as "deck/" or
 * "open_room/". A few paths embed a query string or {0}-style placeholders that must be filled
 * with string.Format before use, and several members share one path.
 */
using System.Collections.Generic;

//APIリストクラス
public class ApiType
{
	/// <summary>
	/// Members carry no explicit values, so the compiler numbers them from 0 in declaration order:
	/// SignUp is 0, Load is 1, GetCardMaster is 2, and so on. Inserting or removing a member in the
	/// middle renumbers every member after it, which changes any integer form of the value that is
	/// stored, sent or compared. Appending at the end keeps existing numbers. The order of entries
	/// in ApiList does not matter, because lookups go by key.
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// ApiList has no key for SignUp, so ApiList[Type.SignUp] throws KeyNotFoundException and
		/// TryGetValue returns false. As the first member its implicit value is 0, which also makes
		/// it default(Type): a Type field that is never assigned reads as SignUp.
		/// </summary>
		SignUp,                               // サインアップ
		/// <summary>
		/// Maps to "load/index". Like every path in ApiList it has no host and no leading slash, so
		/// whatever joins it to a base address has to supply the separating slash.
		/// </summary>
		Load,                                 // ロードAPI
		/// <summary>
		/// Maps to "immutable_data/card_master", the only path under that prefix; the path prefix
		/// follows the server area, not the enum name.
		/// </summary>
		GetCardMaster,                        // カードマスターの取得
		Mypage,                               // マイページAPI
		MypageFinishBattle,                   // 遊び方を戻るAPI
		/// <summary>
		/// Maps to "mypage/refresh" and shares the "mypage/" prefix with Mypage ("mypage/index")
		/// and MypageFinishBattle ("mypage/finish_battle").
		/// </summary>
		MypageRefresh,                        // マイページデータの再更新【NT用】
		/// <summary>
		/// Maps to "campaign/regist_serial_code", outside "mypage/" despite its name, so a path's
		/// prefix cannot be derived from the member name and must be read from ApiList.
		/// </summary>
		MyPageCodeInput,                      // マイページ：シリアルコード入力
		/// <summary>
		/// Maps to "mypage/get_special_crystal_info", which keeps this member under the "mypage/"
		/// prefix.
		/// </summary>
		SpecialCrystalInfo,                   // 限定クリスタル画面情報
		Profile,                              // プロフィール画面API
		TutorialUpdate,                       // チュートリアル更新API
		TutorialUpdateAction,                 // チュートリアル更新アクションAPI
		/// <summary>
		/// Maps to "download_time/start". Its partner DownloadFinish maps to "download_time/end",
		/// so the segment is "end", not "finish".
		/// </summary>
		DownloadStart,                        // ダウンロード開始
		DownloadFinish,                       // ダウンロード完了
		CardDestruct,                         // カード破棄API
		CardCreate,                           // カード製造API
		/// <summary>
		/// Maps to "card/create_foil_card", a separate endpoint from CardCreate's "card/create".
		/// </summary>
		PremiumCardConversion,                // カード変質製造
		CardProtect,                          // カード保護切り替え
		DeckInfo,                             // デッキ情報取得
		/// <summary>
		/// Maps to "open_room/deck_list", although it sits among the "deck/" members; it reads room
		/// decks from the open_room area.
		/// </summary>
		OpenRoomDeckInfo,                     // 合戦場で決められたデッキ情報取得
		DeckMyList,                           // マイデッキ一覧API
		DeckUpdate,                           // デッキ更新API
		DeckNameUpdate,                       // デッキ名更新API
		/// <summary>
		/// Maps to "deck/set_deck_redis". Its Japanese comment matches DeckUpdate's, but the two
		/// are distinct endpoints: DeckUpdate maps to "deck/update".
		/// </summary>
		DeckSet,                              // デッキ更新API
		EmptyDeckInfo,                        // 空きデッキ情報取得
		/// <summary>
		/// Maps to "deck/update_order". The convention counterpart ConventionDeckOrder maps to
		/// "offline_event/update_order".
		/// </summary>
		DeckOrder,                            // デッキ順更新API
		DeckUpdateSleeve,                     // スリーブ単体更新
		DeckLeaderSkinUpdate,                 // デッキ単位リーダースキン更新
		DeckRandomLeaderSkinUpdate,           // デッキ単位リーダースキンランダム使用フラグ更新
		/// <summary>
		/// Maps to "introduce_deck/info". IntroduceDeckSeries uses "introduce_deck/series_list",
		/// and the later NtDeckIntroduction uses "introduce_deck/basic" under the same prefix.
		/// </summary>
		DeckIntroduction,                     // デッキレシピ紹介ページ
		IntroduceDeckSeries,                  // デッキレシピ紹介リスト
		/// <summary>
		/// Maps to "deck/delete_deck_list". ConventionDeckDelete mirrors it as
		/// "offline_event/delete_deck_list".
		/// </summary>
		DeckDelete,                           // デッキリストから削除
		ConventionDeckDelete,                 // 合戦場の演習モードのデッキ削除
		/// <summary>
		/// Maps to "practice/deck_list", the same prefix as the PracticeInfo, PracticeStart and
		/// PracticeFinish group further down.
		/// </summary>
		PracticeDeckInfo,                     // 演習モードで作成したデッキリスト
		/// <summary>
		/// Maps to "auto_deck/create", the only path under "auto_deck/".
		/// </summary>
		DeckAutoCreate,                       // おまかせデッキ作成

		/// <summary>
		/// The Convention deck members mirror the "deck/" ones under the "offline_event/" prefix
		/// with slightly different segment names. For example, DeckUpdate is "deck/update" but this
		/// member is "offline_event/deck_update", while DeckNameUpdateConvention is
		/// "offline_event/update_deck_name".
		/// </summary>
		DeckUpdateConvention,                 // デッキ更新API
		DeckNameUpdateConvention,             // デッキ名更新API
		DeckUpdateSleeveConvention,           // スリーブ単体更新
		DeckLeaderSkinUpdateConvention,       // デッキ単位リーダースキン更新
		DeckRandomLeaderSkinUpdateConvention, // デッキ単位リーダースキンランダム使用フラグ更新
		ConventionDeckOrder,                  // デッキ順更新API
		/// <summary>
		/// Maps to "open_room_offline_event/do_watch". It and ConventionRoomGetHistory live under
		/// "open_room_offline_event/", not "offline_event/".
		/// </summary>
		ConventionDoWatch,                    // 合戦場イベントロビー更新
		ConventionInfo,                       // 合戦場情報
		/// <summary>
		/// Maps to "open_room_offline_event/get_score", parallel to OpenRoomMultiGetHistory's
		/// "open_room/get_score".
		/// </summary>
		ConventionRoomGetHistory,             // スコア取得Api

		/// <summary>
		/// Maps to "offline_event/deck_info", the convention counterpart of DeckInfo's "deck/info".
		/// </summary>
		DeckInfoConvention,                   // 合戦場の演習モードのデッキ情報取得

		/// <summary>
		/// The Story members map one-to-one onto "story/" plus a snake_case segment, e.g.
		/// StoryAllFinish is "story/all_finish". StoryStartLog is its own endpoint,
		/// "story/start_log", not a variant of StoryStart.
		/// </summary>
		StoryInfo,                            // ストーリーイベント情報
		StoryStart,                           // バトル開始シナリオ再生
		StoryAllFinish,                       // 全シナリオ再生し終わる
		StoryFinish,                          // バトル終了シナリオ再生
		StorySection,                         // シナリオ再生
		StoryStartLog,                        // バトル開始シナリオ再生時（ログ送信）
		StoryLeaderSelect,                    // 難易度ごとのリーダーを選択
		/// <summary>
		/// Maps to "story/get_deck_list"; the Quest and EventStory groups each have their own
		/// get_deck_list path.
		/// </summary>
		StoryGetDeckList,                     // 作成されたデッキリストのみ取得

		/// <summary>
		/// LimitedStory members use the "limited_story/" prefix with the same segments as the Story
		/// group, e.g. LimitedStorySection is "limited_story/section".
		/// </summary>
		LimitedStoryInfo,                     // 期間限定ストーリーイベント情報
		LimitedStoryStart,                    // バトル開始シナリオ再生
		LimitedStoryAllFinish,                // 全シナリオ再生し終わる
		LimitedStoryFinish,                   // バトル終了シナリオ再生
		LimitedStorySection,                  // シナリオ再生
		LimitedStoryLeaderSelect,             // 難易度ごとのリーダーを選択
		/// <summary>
		/// ApiList has no key for LimitedStoryGetDeckList, so its indexer throws
		/// KeyNotFoundException for this member and TryGetValue returns false.
		/// </summary>
		LimitedStoryGetDeckList,              // 作成されたデッキリストのみ取得

		/// <summary>
		/// EventStory members use "event_story/", and each of the seven has a key. They appear in
		/// ApiList in a different order than here, which is harmless because lookups go by key.
		/// </summary>
		EventStorySection,                    // イベント開催用のストーリー通番をリクエストする
		EventStoryLeaderSelect,               // クエストで使用するリーダーを選択する
		EventStoryInfo,                       // クエスト情報を取得する
		EventStoryGetDeckList,                // 作成されたデッキリストのみ取得
		EventStoryStart,                      // バトル開始シナリオ再生
		EventStoryFinish,                     // バトル終了シナリオ再生
		EventStoryAllFinish,                  // 全シナリオ再生し終わる

		/// <summary>
		/// Quest members use "quest/", e.g. QuestRewardReceiveAll is "quest/receive_reward_all".
		/// </summary>
		QuestInfo,                            // クエスト画面API
		QuestMission,                         // クエストのミッション設定API
		QuestPoint,                           // ポイント画面API
		QuestStart,                           // クエストバトル開始処理
		QuestFinish,                          // クエストの結果を送信API
		QuestRewardReceive,                   // クエストリワード処理
		QuestRewardReceiveAll,                // クエストリワード一括受取り処理
		QuestGetDeckList,                     // 作成されたデッキリストのみ取得
		/// <summary>
		/// Maps to "quest/puzzle_start". QuestPuzzleFinish is "quest/puzzle_finish", while the
		/// practice puzzles use a separate "basic_puzzle/" prefix.
		/// </summary>
		QuestPuzzleStart,                     // パズル開始処理
		QuestPuzzleFinish,                    // パズルの結果を送信API
		/// <summary>
		/// Maps to "quest/open_puzzle_dialog"; PracticePuzzleList reuses the same final segment
		/// under "basic_puzzle/".
		/// </summary>
		QuestOpenPuzzleDialog,                // パズルバトル一覧を開く(強制更新処理)

		/// <summary>
		/// Friend members use "friend/", with the verb first in the segment: FriendApplySend is
		/// "friend/send_apply" and FriendApplyApprove is "friend/approve_apply".
		/// </summary>
		FriendInfo,                           // フレンド画面API
		SendFriendApplyInfo,                  // 送ったフレンド申請リストAPI
		ReceiveFriendApplyInfo,               // 受け取ったフレンド申請リストAPI
		FriendApplySend,                      // フレンド申請送信API
		FriendApplyApprove,                   // フレンド申請の承認API
		FriendApplyCancel,                    // フレンド申請キャンセル
		FriendApplyCancelAll,                 // フレンド申請を全部キャンセル
		FriendApplyReject,                    // フレンド申請お断り
		FriendApplyRejectAll,                 // フレンド申請を全部お断り
		/// <summary>
		/// Maps to "friend/reject_friend", which removes an existing friend; FriendApplyReject is
		/// the separate "friend/reject_apply".
		/// </summary>
		FriendReject,                         // フレンド解除
		FriendUserSearch,                     // フレンド検索
		/// <summary>
		/// Maps to "friend/played_together_info", also under "friend/" though named without that
		/// prefix.
		/// </summary>
		PlayedTogetherInfo,                   // 対戦相手リストAPI

		/// <summary>
		/// Guild members use "guild/". The segment word order is irregular, e.g. GuildEmblemUpdate
		/// is "guild/update_emblem" and GuildSearch is "guild/search_guild", so paths must be read
		/// from ApiList, not generated from names.
		/// </summary>
		GuildInfo,                            // ギルド情報
		GuildCreate,                          // ギルド設立
		GuildUpdate,                          // ギルド更新
		GuildUpdateDescription,               // ギルド紹介文更新
		GuildEmblemList,                      // ギルド紋章情報
		GuildEmblemUpdate,                    // ギルド紋章更新
		GuildSearch,                          // ギルド検索
		GuildOthersInfo,                      // ギルド情報(ギルドに未加入ユーザ用)
		GuildJoin,                            // ギルド参加
		GuildJoinRequestCancel,               // ギルド参加申請キャンセル
		GuildJoinRequestList,                 // 参加申請リスト取得
		/// <summary>
		/// Maps to "guild/join_request_accept", while GuildJoinRequestReject is
		/// "guild/reject_join_request", with the verb at the other end.
		/// </summary>
		GuildJoinRequestAccept,               // 参加申請承認
		GuildJoinRequestReject,               // 参加申請拒否
		GuildInvite,                          // ギルド勧誘
		GuildCancelInvite,                    // ギルド勧誘キャンセル
		GuildInviteUserList,                  // 勧誘者リスト取得
		GuildFriendList,                      // ギルド勧誘フレンドリスト取得
		/// <summary>
		/// Maps to "guild/invited_guild_list".
		/// </summary>
		GuildInvitedList,                     // 招待リストから取得
		GuildRejectInvite,                    // ギルド勧誘拒否
		GuildChangeRole,                      // メンバーの役職変更
		GuildLeave,                           // ギルド除名(脱退)
		GuildBreakup,                         // ギルド解散
		GuildRemove,                          // ギルドメンバー除名

		/// <summary>
		/// GuildChat members use "guild_chat/", and the same seven actions reappear under
		/// "gathering_chat/" for the GatheringChat group.
		/// </summary>
		GuildChatPost,                        // 掲示板に投稿
		GuildChatAddDeck,                     // デッキを投稿
		GuildChatAddReplay,                   // リプレイを投稿
		GuildChatMessages,                    // 掲示板のメッセージを取得
		GuildChatDeckLog,                     // デッキ投稿履歴取得
		GuildChatDeleteDeck,                  // ギルドデッキ削除
		GuildChatReplayDetail,                // ギルドリプレイ詳細取得

		InformationTop,                       // お知らせ一覧取得
		/// <summary>
		/// Maps to "information/detail/1". The trailing segment is part of the fixed string, so
		/// nothing in this table fills it from a parameter.
		/// </summary>
		InformationDetail,                    // お知らせ詳細取得

		/// <summary>
		/// Maps to "gift/top", and MailRead maps to "gift/receive_gift". Both tutorial variants sit
		/// under "tutorial/" instead: "tutorial/gift_top" and "tutorial/gift_receive".
		/// </summary>
		MailTop,                              // メール一覧取得
		MailTopTutorial,                      // メール一覧取得
		MailRead,                             // メール読み取り
		MailReadTutorial,                     // メール読み取り

		/// <summary>
		/// The rank-match finish members put the format in the path prefix:
		/// "rotation_rank_battle/finish", "unlimited_rank_battle/finish" and
		/// "crossover_rank_battle/finish".
		/// </summary>
		RankMatchFinishRotation,              // ランクマッチ終わったの送信API
		RankMatchFinishUnlimited,             // ランクマッチ終わったの送信API
		RankMatchFinishCrossover,             // ランクマッチ終わったの送信API
		/// <summary>
		/// ApiList has no key for FreeMatchSetParam, so ApiList[Type.FreeMatchSetParam] throws
		/// KeyNotFoundException.
		/// </summary>
		FreeMatchSetParam,                    // フリーマッチ選んだデッキと開始
		/// <summary>
		/// Free-match finishes follow "&lt;format&gt;_free_battle/finish", with PreRotation as
		/// "pre_rotation_free_battle/finish".
		/// </summary>
		FreeMatchFinishRotation,              // フリーマッチ終わったの送信API
		FreeMatchFinishUnlimited,              // フリーマッチ終わったの送信API
		FreeMatchFinishPreRotation,           // フリーマッチ終わったの送信API
		FreeMatchFinishCrossover,              // フリーマッチ終わったの送信API
		/// <summary>
		/// Matching paths follow "&lt;format&gt;_rank_battle/do_matching". Only rotation and
		/// unlimited have a FinishLoad member ("rotation_rank_battle/finish_load",
		/// "unlimited_rank_battle/finish_load").
		/// </summary>
		RankBattleDoMatchingRotation,         // ランクマッチバトルのマッチングAPI
		RankBattleDoMatchingUnlimited,        // ランクマッチバトルのマッチングAPI
		RankBattleDoMatchingCrossover,        // ランクマッチバトルのマッチングAPI
		RankBattleFinishLoadRotation,         // ランクマッチバトルのロード終了API
		RankBattleFinishLoadUnlimited,        // ランクマッチバトルのロード終了API


		/// <summary>
		/// Maps to "rank_battle/force_finish", a single path shared by all rank formats rather than
		/// one per format.
		/// </summary>
		RankBattleForceFinish,                // ランクバトル強制終了
		/// <summary>
		/// Follows "&lt;format&gt;_free_battle/do_matching" for rotation, unlimited, pre_rotation
		/// and crossover.
		/// </summary>
		FreeBattleDoMatchingRotation,         // フリーマッチバトルのマッチングAPI
		FreeBattleDoMatchingUnlimited,        // フリーマッチバトルのマッチングAPI
		FreeBattleDoMatchingPreRotation,     // フリーマッチバトルのマッチングAPI
		FreeBattleDoMatchingCrossover,         // フリーマッチバトルのマッチングAPI
		FreeBattleFinishLoadRotation,         // フリーマッチバトルのロード終了API
		FreeBattleFinishLoadUnlimited,         // フリーマッチバトルのロード終了API

		/// <summary>
		/// Maps to "free_battle/force_finish", one path for every free-match format, mirroring
		/// RankBattleForceFinish.
		/// </summary>
		FreeBattleForceFinish,                // フリーバトル強制終了
		/// <summary>
		/// Maps to "open_room_battle/finish". Open-room battle flow (do_matching, finish_load,
		/// finish, force_finish, set_deck) lives under "open_room_battle/", while room management
		/// lives under "open_room/".
		/// </summary>
		OpenRoomMatchFinish,                  // 合戦場バトルが終了した時のAPI
		OpenRoomBattleBattleDoMatching,       // 合戦場バトルのマッチングAPI
		OpenRoomBattleFinishLoad,             // 合戦場バトルのロード終了API
		OpenRoomBattleForceFinish,            // 合戦場バトルが強制終了
		/// <summary>
		/// Maps to "open_room_two_pick_battle/finish", the same prefix as the OpenRoom2PickBattle
		/// draft members.
		/// </summary>
		OpenRoom2PickMatchFinish,             // ２PICKバトルが終了した時のAPI
		OpenRoomBattle2PickBattleDoMatching,  // ２PICKバトルのマッチングAPI
		/// <summary>
		/// Maps to "open_room_offline_event_battle/do_matching". EventRoomBattleFinishLoad and
		/// EventRoomMatchFinish share that prefix.
		/// </summary>
		EventRoomBattleBattleDoMatching,      // 合戦場イベント想定バトルのマッチングAPI
		EventRoomBattleFinishLoad,            // 合戦場イベント想定バトルのロード終了API
		/// <summary>
		/// Maps to "battle/get_recovery_params", and BattleAbortRecovery maps to
		/// "battle/abort_recovery". Room recovery uses separate "open_room/" paths.
		/// </summary>
		BattleRecovery,                       // 対人戦復帰API
		BattleAbortRecovery,                  // 対人戦復帰Q限定、フリーマッチ
		/// <summary>
		/// Maps to "npc_battle/abort_solo_play_recovery", under the same "npc_battle/" prefix as
		/// ClientCacheClear.
		/// </summary>
		AbortSoloPlayRecovery,                // 対人戦復帰Q限定、NPC戦
		EventRoomMatchFinish,                 // 合戦場イベントバトルが終了した時のAPI

		/// <summary>
		/// AI rank battles use "ai_&lt;format&gt;_rank_battle/" with start and finish, e.g.
		/// "ai_unlimited_rank_battle/start".
		/// </summary>
		AIRotationRankBattleStart,            // AIランクマッチバトルの開始API
		AIRotationRankBattleFinish,           // AIランクマッチバトルの終了API
		AIUnlimitedRankBattleStart,           // AIランクマッチバトルの開始API
		AIUnlimitedRankBattleFinish,          // AIランクマッチバトルの終了API

		/// <summary>
		/// Maps to "ai_rotation_free_battle/start". The Nt prefix in the member name does not
		/// appear in any of the four paths of this group.
		/// </summary>
		NtAIRotationFreeBattleStart,          // AIフリーマッチバトルの開始API
		NtAIRotationFreeBattleFinish,         // AIフリーマッチバトルの終了API
		NtAIUnlimitedFreeBattleStart,         // AIフリーマッチバトルの開始API
		NtAIUnlimitedFreeBattleFinish,        // AIフリーマッチバトルの終了API

		/// <summary>
		/// Maps to "open_room/create_room". Despite "Battle" in these names, room management paths
		/// use "open_room/"; only OpenRoomBattleSetDeck uses "open_room_battle/set_deck".
		/// </summary>
		OpenRoomBattleCreateRoom,             // ルーム作成API
		OpenRoomBattleCloseRoom,              // ルーム解散API
		OpenRoomBattleKickRoom,               // ルームからキック
		OpenRoomBattleForceKickRoom,          // ルームから強制キック
		OpenRoomBattleSetDeck,                // 対戦ルームにデッキを設定
		OpenRoomBattleEnterRoom,              // 合戦場に入る
		OpenRoomBattleLeaveRoom,              // 合戦場から出る
		/// <summary>
		/// Maps to "open_room/watch_room", a distinct endpoint from OpenRoomDoWatch's
		/// "open_room/do_watch".
		/// </summary>
		OpenRoomBattleWatch,                  // 合戦場で見る 
		OpenRoomInitializeRoomBattle,         // 合戦場バトルの初期化API
		/// <summary>
		/// Maps to "open_room/initialize_owner_room_relations".
		/// </summary>
		OpenRoomInitializeOwnerRoomRelations, // 古いルームのオーナーになるRelationのRoomを閉じる
		OpenRoomDoWatch,                      // 合戦場ロビー更新

		/// <summary>
		/// Maps to "open_room/force_release_room": the segment says release, not close.
		/// </summary>
		OpenRoomForceClose,                      // 合戦場ルーム強制終了


		/// <summary>
		/// Event room members use "open_room_offline_event/", except EventRoomBattleSetDeck, which
		/// is "open_room_offline_event_battle/set_deck", matching the open-room split between room
		/// and battle prefixes.
		/// </summary>
		EventRoomBattleCreateRoom,              // イベントルーム作成API
		EventRoomBattleEnterRoom,               // イベントルームに入る
		EventRoomBattleSetDeck,                 // イベント対戦ルームにデッキを設定
		EventRoomInitializeRoomBattle,          // イベント合戦場バトルの初期化API 
		EventRoomBattleLeaveRoom,               // イベントルームから出る API
		EventRoomBattleCloseRoom,               // イベントルーム解散　API
		EventRoomBattleKickRoom,                // ルームからキック
		EventRoomBattleForceKickRoom,           // ルームから強制キック

		/// <summary>
		/// Maps to "open_room_offline_event/force_release_room", the event counterpart of
		/// OpenRoomForceClose.
		/// </summary>
		EventRoomForceClose,					// 合戦場ルーム強制終了
		EventRoomBattleWatch,					// 合戦場イベントバトルを見る
		/// <summary>
		/// Maps to "open_room/get_recovery_params", the same path as
		/// OpenRoomBattleGetRecoveryParam, so both members send to one endpoint.
		/// </summary>
		OpenRoomGetRecoverParam,			// 合戦場バトル復帰情報取得API
		/// <summary>
		/// Maps to "open_room_hof_battle/do_matching", sharing its prefix with the Hof deck
		/// members.
		/// </summary>
		OpenRoomBattleBattleDoMatchingHOF,    // 合戦場バトルのマッチングAPI(歴代)
		/// <summary>
		/// Maps to "open_room/abort_recovery", the same path as OpenRoomBattleAbortRecovery.
		/// </summary>
		RoomAbortRecovery,                    // ルーム復帰API

		/// <summary>
		/// Maps to "open_room/get_hash_tags".
		/// </summary>
		RoomGetHashTag,                       // ルームのハッシュタグを取得

		/// <summary>
		/// The two-pick room draft members use "open_room_two_pick_battle/" with reset_deck,
		/// begin_create_deck and select_class.
		/// </summary>
		OpenRoom2PickBattleDeckReset,        // ３デッキリセット
		OpenRoom2PickBattleBeginCreateDeck, // カード選択開始
		OpenRoom2PickBattleSelectClass,      // 一歩クラス選択
		/// <summary>
		/// Maps to ".../select_card_set": the member says Card, but the path segment is
		/// select_card_set, as in every two-pick variant.
		/// </summary>
		OpenRoom2PickBattleSelectCard,       // 一人カードの選択

		/// <summary>
		/// Multi variants use "open_room_two_pick_multiple_battle/" for draft, do_matching and
		/// finish.
		/// </summary>
		OpenRoom2PickMultiBattleDeckReset,          //  ３デッキリセット(2PICKマルチ)
		OpenRoom2PickMultiBattleBeginCreateDeck,    //  カード選択開始(2PICKマルチ)
		OpenRoom2PickMultiBattleSelectClass,        //  一歩クラス選択(2PICKマルチ)
		OpenRoom2PickMultiBattleSelectCard,         //  一人カードの選択(2PICKマルチ)
		OpenRoomBattle2PickMultiBattleDoMatching,   //  2PICKマルチバトルのマッチングAPI
		OpenRoom2PickMultiBattleMatchFinish,        //  2PICKマルチバトルが終了した時のAPI
		/// <summary>
		/// Maps to "open_room_two_pick_multiple_battle/battle_result_list", not a deck_list
		/// segment.
		/// </summary>
		OpenRoom2PickMultiBattleDeckList,           // 2PICKマルチで作成されたデッキリストのみ取得

		/// <summary>
		/// Draft variants use "open_room_two_pick_backdraft_battle/", including a finish_load path
		/// that the Cube and Chaos groups lack.
		/// </summary>
		OpenRoom2PickDraftBattleDeckReset,          // ３デッキリセット（獄炎の軍勢）
		OpenRoom2PickDraftBattleBeginCreateDeck,    // カード選択開始（獄炎の軍勢）
		OpenRoom2PickDraftBattleSelectClass,        // 一歩クラス選択（獄炎の軍勢）
		OpenRoom2PickDraftBattleSelectCard,         // １人カードの選択 (獄炎の軍勢）
		OpenRoomBattle2PickDraftBattleDoMatching,   // 獄炎の軍勢のバトルのマッチングAPI
		OpenRoom2PickDraftMatchFinish,              // 獄炎の軍勢のバトルが終了した時のAPI
		OpenRoomBattle2PickDraftFinishLoad,         // 獄炎の軍勢のバトルのロード終了API

		/// <summary>
		/// Cube members use "open_room_two_pick_cube_battle/". Here the reset member is named
		/// ResetDeck, not DeckReset, yet it still maps to ".../reset_deck".
		/// </summary>
		OpenRoom2PickCubeBattleDoMatching,          // 結晶の教徒バトルのマッチング API
		OpenRoom2PickCubeBattleFinish,              // 結晶の教徒バトルが終了した時の終了 API
		OpenRoom2PickCubeBattleResetDeck,           // ３デッキリセット（結晶の教徒）
		OpenRoom2PickCubeBattleBeginCreateDeck,     // カード選択開始（結晶の教徒）
		OpenRoom2PickCubeBattleSelectClass,         // 一歩クラス選択（結晶の教徒）
		OpenRoom2PickCubeBattleSelectCardSet,       // １組カードの選択（結晶の教徒）

		/// <summary>
		/// Chaos members use "open_room_two_pick_chaos_battle/" with the same six segments as Cube.
		/// </summary>
		OpenRoom2PickChaosBattleDoMatching,         // 混沌の影バトルのマッチング API
		OpenRoom2PickChaosBattleFinish,             // 混沌の影バトルが終了した時のAPI
		OpenRoom2PickChaosBattleResetDeck,          // ３デッキリセット（混沌の影）
		OpenRoom2PickChaosBattleBeginCreateDeck,    // カード選択開始（混沌の影）
		OpenRoom2PickChaosBattleSelectClass,        // 一歩クラス選択（混沌の影）
		OpenRoom2PickChaosBattleSelectCardSet,      // １組カードの選択（混沌の影）

		/// <summary>
		/// Maps to "deck/deck_entry", in the deck area rather than open_room; EventRoomMultiDeckSet
		/// is "offline_event/deck_entry".
		/// </summary>
		OpenRoomMultiDeckSet,                 // 合戦場マルチバトルデッキ設定
		/// <summary>
		/// Maps to "open_room/initialize_room_battle_history", and OpenRoomMultiGetHistory maps to
		/// "open_room/get_score".
		/// </summary>
		OpenRoomMultiResetHistory,            // プレイヤーバトルを初期化
		OpenRoomMultiGetHistory,              // 対戦成績を取得
		EventRoomMultiDeckSet,                // イベント合戦場マルチバトルデッキ設定
		EventRoomMultiResetHistory,           // イベントプレイヤーバトルを初期化
		/// <summary>
		/// ApiList has no key for EventRoomRetire, so its indexer throws KeyNotFoundException for
		/// this member.
		/// </summary>
		EventRoomRetire,                      // イベントルームリタイア
		/// <summary>
		/// Maps to "open_room/ban_deck".
		/// </summary>
		OpenRoomMultiDeckBanDecideBan,        // デッキBan

		/// <summary>
		/// Hof members use "open_room_hof_battle/": get_hof_deck_list, set_deck and finish.
		/// </summary>
		OpenRoomGetDeckHof,                   // 合戦場デッキ更新情報取得 
		OpenRoomSetDeckHof,                   // 合戦場デッキ設定
		OpenRoomMatchFinishHof,               // 合戦場バトル終了API

		/// <summary>
		/// Gathering room battle members use "gathering_room_battle/": set_deck, do_matching and
		/// finish.
		/// </summary>
		GatheringRoomBattleSetDeck,           // 行う予定のデッキを指定する
		GatheringRoomBattleDoMatching,        // 合戦場の見守りルームバトルの開始API
		GatheringRoomBattleFinish,            // 合戦場の見守りルームバトルの終了API

		/// <summary>
		/// Gathering room members use "gathering_room/". Each ForTournament variant has its own
		/// "_for_tournament" path, e.g. GatheringRoomLeaveRoomForTournament is
		/// "gathering_room/leave_room_for_tournament".
		/// </summary>
		GatheringRoomCreateRoom,              // ルーム作成
		GatheringRoomEnterRoom,               // 入室
		GatheringRoomLeaveRoom,               // 退室
		GatheringRoomLeaveRoomForTournament,  // 退室(トーナメント側から呼び出す)
		GatheringRoomCloseRoom,				  // 解散
		GatheringRoomEnterVacancyRoom,		  // 空きルームに入る
		GatheringRoomEnterRoomForTournament,  // 入室(トーナメント側から呼び出す)
		GatheringRoomInitializeRoomBattle,     // 初期化
		/// <summary>
		/// Maps to "gathering_room/initialize_room_battle_history", with no "_for_tournament"
		/// suffix, unlike the other tournament variants.
		/// </summary>
		GatheringRoomInitializeRoomBattleHistory,	// 初期化(トーナメント側から呼び出す)
		GatheringRoomKickRoom,                // キック
		GatheringRoomForceKickRoom,			// 強制キック（ソロバトル対象）
		GatheringRoomForceKickRoomForTournament, // 強制キック（トーナメント対象）
		/// <summary>
		/// Maps to "gathering_room/force_release_room", and GatheringRoomGetHistory maps to
		/// "gathering_room/get_score".
		/// </summary>
		GatheringRoomForceCloseRoom,          // 強制解散（トーナメント対象）
		GatheringRoomGetHistory,			// スコア取得
		GatheringRoomDoWatch,				  // 合戦場 見守りルーム更新 
		GatheringRoomWatchRoom,				// 合戦場見守りルームを見る

		/// <summary>
		/// Maps to "gathering_room/deck_entry".
		/// </summary>
		GatheringRoomDeckEntry,              // デッキ決定

		/// <summary>
		/// Two-pick arena setup uses "arena_two_pick/", and its battle steps (do_matching,
		/// finish_load, finish) use "arena_two_pick_battle/".
		/// </summary>
		ArenaTwoPickTop,                     // Top画面取得
		ArenaTwoPickEntry,                   // エントリー
		/// <summary>
		/// Maps to "arena_two_pick/class_choose"; the path names only the class.
		/// </summary>
		ArenaTwoPickClassCharaChoose,        // クラスと最初のキャラクターを選択する
		ArenaTwoPickCardChoose,              // 選択肢を選択する
		ArenaTwoPickFinish,                  // デッキ完成
		ArenaTwoPickRewardInfo,              // 終了画面表示API
		ArenaTwoPickRetire,                  // 2Pick リタイアAPI
		ArenaTwoPickDoMatching,              // マッチング
		ArenaTwoPickFinishLoad,              // ロード終了を伝える
		ArenaTwoPickFinishBattle,            // バトル終了を伝える

		/// <summary>
		/// Sealed arena setup uses "arena_sealed/", and its two battle members use
		/// "arena_sealed_battle/".
		/// </summary>
		ArenaSealedTop,                      // Topページ
		ArenaSealedEntry,                    // エントリーしたときに呼ぶ
		ArenaSealedSelectClass,              // クラス等を選択したときに呼ぶ
		/// <summary>
		/// Maps to "arena_sealed/pack_info"; ArenaSealedGetCardInfo is "arena_sealed/get_card_list"
		/// and ArenaSealedGetMaintCardList is "arena_sealed/get_card_maintenance_list".
		/// </summary>
		ArenaSealedGetCardPackInfo,          // 1~6パックのカードを開いたときに呼ぶ
		ArenaSealedGetCardInfo,              // Sealed21枚+追加カード9枚の情報取得
		ArenaSealedUpdateDeck,               // デッキ更新の情報を送る
		ArenaSealedGetMaintCardList,         // 報酬変化後の所持枚数の情報を取得
		ArenaSealedRetire,                   // リタイア
		ArenaSealedFinish,                   // 完走したときに呼ぶ
		ArenaSealedSelectPhantomCard,        // 怨霊カード選択
		ArenaSealedBattleDoMatching,         // チーム＋怨霊デッキ決定し、対戦相手のデッキリスト取得
		ArenaSealedBattleFinish,             // Sealed戦の後には終了させない

		/// <summary>
		/// Maps to "arena/get_challenge_info", and ChallangeRankingHistory maps to
		/// "arena/get_challenge_ranking_history".
		/// </summary>
		ChallangeHistory,                    // 挑戦履歴取得
		ChallangeRankingHistory,             // 激闘ランキング履歴取得

		/// <summary>
		/// Colosseum lobby, entry and drafting use "arena_colosseum/". Segment names differ from
		/// member names, e.g. ColosseumEntryInfo is "arena_colosseum/get_fee_info" and
		/// ColosseumDetail is "arena_colosseum/event_info".
		/// </summary>
		ColosseumTop,                        // 闘技場Top取得
		ColosseumEntry,                      // エントリー
		ColosseumEntryInfo,                  // 追加究極必殺技あり通常大会のエントリー情報
		ColosseumDeckEntry,                  // デッキ選択
		ColosseumDetail,                     // 通常大会詳細
		ColosseumRetireNormalRound,          // 2Pick以外のリタイアを報告
		ColosseumFinishAttachedReward,       // 決勝戦終了+報酬受取通信
		/// <summary>
		/// Maps to "arena_colosseum/get_candidate_classes", and ColosseumTwoPickCardGet maps to
		/// "arena_colosseum/get_candidate_cards".
		/// </summary>
		ColosseumTwoPickClassInit,           // 2PickスターターRequest
		ColosseumTwoPickClassSet,            // スターター決定
		ColosseumTwoPickCardGet,             // 2Pickカード情報の取得
		ColosseumTwoPickCardSet,             // カード確定
		ColosseumHOFDeckInfo,                // 歴代デッキ使用状況取得
		ColosseumHOFDeckEntry,               // 歴代デッキ登録
		ColosseumWindFallDeckInfo,           // 風雲デッキ使用状況取得
		ColosseumWindFallDeckEntry,          // 風雲デッキ登録
		/// <summary>
		/// Colosseum battles use "colosseum_battle/", and the RankMatch variants below use
		/// "colosseum_rank_battle/".
		/// </summary>
		ColosseumDoMatching,                 // マルチ決勝のマッチング処理
		ColosseumBattleFinishLoad,           // マルチ決勝のバトルのロード終了処理
		ColosseumBattleFinish,               // マルチ決勝の終了時

		ColosseumDoMatchingRankMatch,            // ランクマッチのマッチング処理
		ColosseumBattleFinishLoadRankMatch,     // ランクマッチのバトルのロード終了処理
		ColosseumBattleFinishRankMatch,         // ランクマッチバトルが終了した時のAPI

		/// <summary>
		/// Maps to "pack/info". The tutorial variants move to "tutorial/pack_info" and
		/// "tutorial/pack_open".
		/// </summary>
		PackInfo,                            // パック情報更新
		PackInfoTutorial,                    // パック情報更新【チュートリアル用】
		PackOpen,                            // パックガチャ
		PackOpenTutorial,                    // パックガチャ【チュートリアル用】
		/// <summary>
		/// Maps to "pack/get_leader_skin_owned_status", and GachaPointInfo maps to
		/// "pack/get_gacha_point_rewards".
		/// </summary>
		GetSelectSkinOwnedStatus,            // リーダースキン結果
		PackSetRotationStarterClass,         // ローテ導入時の配布スターター設定
		GachaPointInfo,                      // ガチャポイント情報取得
		GachaPointExchange,                  // ガチャポイント交換

		BuildDeckInfo,                       // 構築済デッキ情報取得
		BuildDeckBuy,                        // 構築済デッキ購入
		BuildDeckGetPurchaseCount,           // 構築済デッキ購入回数取得

		/// <summary>
		/// Maps to "leader_skin/products". SkinBuyMultiReward maps to "leader_skin/buy_set_item",
		/// and LeaderSkinInfo/LeaderSkinUpdate share this prefix as "leader_skin/ids" and
		/// "leader_skin/set".
		/// </summary>
		SkinInfo,                            // スキン情報取得
		SkinBuySingle,                       // リーダースキン単品購入
		SkinBuyMulti,                        // リーダースキンセット購入
		SkinBuyMultiReward,                  // リーダースキンセット報酬受け取り

		SleeveInfo,                          // スリーブ情報取得
		SleeveBuy,                           // スリーブ購入
		SleeveList,                          // 一括で取得

		ItemPurchaseInfo,                // 価格×獲得予定枚数
		/// <summary>
		/// Maps to "item_purchase/purchase".
		/// </summary>
		ItemPurchaseBuy,                 // レアカード購入

		/// <summary>
		/// Maps to "spot_card_exchange/top", and SpotCardExchange maps to
		/// "spot_card_exchange/exchange".
		/// </summary>
		SpotCardInfo,                        // スポットカード情報取得
		SpotCardExchange,                    // スポットカード交換

		/// <summary>
		/// Mission members use "mission/"; BeginnerMission members use a separate
		/// "beginner_mission/" prefix.
		/// </summary>
		MissionInfo,                         // 挑戦情報取得
		MissionReceiveReward,                // 報酬を受け取る
		MissionRetire,                       // 挑戦をあきらめる
		MissionBuyAdditionalRight,           // 挑戦権を購入
		MissionChangeReceiveSetting,         // 挑戦を受領状態を変更

		BeginnerMissionInfo,                 // 新人出陣記念の挑戦情報取得
		BeginnerMissionSendApply,            // 参加申請を送る

		AchievementReceiveReward,            // メモリアル報酬を受け取る

		/// <summary>
		/// Maps to "account/update_name". OfficialMarkDisplay maps to
		/// "profile/update_official_mark_display", so the settings members do not share a single
		/// prefix.
		/// </summary>
		NameUpdate,							// ユーザ名変更API
		RegionCodeUpdate,					// 各国名変更API
		OfficialMarkDisplay,                 // プロフィールに公式マークを表示するの変更
		/// <summary>
		/// Maps to "config/update", a different endpoint from InviteConfigUpdate's
		/// "config/update_config".
		/// </summary>
		ConfigUpdate,						// 各種なんかの設定
		ArenaConfigUpdate,					// 各種アリーナの設定
		ConfigUpdateFoilPreferred,          // setting of preferred foil conversion
		ConfigUpdatePrizePreferred,         // setting of preferred prize

		/// <summary>
		/// Maps to "debug/memcache_flush". Most debug members sit under "debug/", but
		/// DebugAddBattlePoint maps to "rank_match/add_battle_point" and DebugTutorialUpdate to
		/// "tutorial/debug_update".
		/// </summary>
		DebugCacheClear,                     // デバッグAPI
		DebugPlusRupy,                       // デバッグAPI
		DebugPlusFrupy,                      // デバッグAPI
		DebugResetRupy,                      // デバッグAPI
		DebugResetFrupy,                     // デバッグAPI
		DebugUpdateCard,                     // デバッグAPI	カード所持数を99枚に変更
		DebugUpdateCard1,                    // デバッグAPI	カード所持数を1枚に変更
		DebugUpdateCard2,                    // デバッグAPI	カード所持数を2枚に変更
		DebugResetCard,                      // デバッグAPI	カード所持数を99枚に変更
		DebugResetSleeve,                    // デバッグAPI	スリーブ所持フラグをなるべく削除する
		DebugReleaseClassChara,              // デバッグAPI	クラスとキャラクターを解放する
		DebugAddBattlePoint,                 // バトルポイント加算　
		DebugTutorialUpdate,                 // デバッグ用チュートリアル更新

		/// <summary>
		/// ApiList has no key for PaymentItemList, PaymentStart, PaymentCancel or PaymentFinish, so
		/// their indexer lookups throw KeyNotFoundException; PaymentDummy is the only payment
		/// member with a path.
		/// </summary>
		PaymentItemList,                     // 商品一覧
		PaymentStart,                        // 決済開始
		PaymentCancel,                       // 決済キャンセル
		PaymentFinish,                       // 決済完了

		/// <summary>
		/// ApiList has no key for BirthUpdate, so its indexer lookup throws KeyNotFoundException.
		/// </summary>
		BirthUpdate,                         // 生年月日更新

		/// <summary>
		/// Maps to "emblem/emblem_list". DegreeInfo follows the same pattern as
		/// "degree/degree_list".
		/// </summary>
		EmblemInfo,                          // エンブレム情報を更新
		EmblemUpdate,                        // エンブレム情報の更新
		DegreeInfo,                          // 称号情報を更新
		DegreeUpdate,                        // 称号情報の更新
		LeaderSkinInfo,                      // リーダースキン情報を更新
		LeaderSkinUpdate,                    // リーダースキン情報の更新

		/// <summary>
		/// Ranking members use "ranking/". The format sits inside the segment, e.g.
		/// RankingMasterInfoCrossover is "ranking/master_point_crossover_info".
		/// </summary>
		RankingPeriodList,                           // ランキング参照可能な開催日一覧情報取得

		RankingRankMatchClassInfoRotation,                    // ランクマッチクラス別勝利数ランキングTOP10
		RankingRankMatchClassInfoUnlimited,                   // ランクマッチクラス別勝利数ランキングTOP10
		RankingRankMatchClassInfoCrossover,                   // ランクマッチクラス別勝利数ランキングTOP10
		RankingMasterInfoRotation,                           // マスター階級別レーティングTOP10（ローテーション）
		RankingMasterInfoUnlimited,                          // マスター階級別レーティングTOP10（アンリミテッド）
		RankingMasterInfoCrossover,                          // マスター階級別レーティングTOP10（クロスオーバー）
		RankingTwoPickInfo,                          // 李四Cupランキング
		RankingSealedInfo,                           // 封印の是一戦ランキング
		/// <summary>
		/// Maps to "ranking/my_master_point_histories"; the crossover counterpart uses
		/// "crossover/my_master_point_histories".
		/// </summary>
		RankingMasterMyHistories,                    // マスターランキング推移データ

		ItemAcquireHistoryInfo,              // アイテム取得情報取得

		/// <summary>
		/// Practice battles use "practice/", while the PracticePuzzle members use "basic_puzzle/",
		/// e.g. PracticePuzzleBattleStart is "basic_puzzle/start".
		/// </summary>
		PracticeInfo,                        // 演習モード情報取得
		PracticeStart,                       // バトル開始
		PracticeFinish,                      // バトル終了
		PracticePuzzleList,                  // パズルバトルの一覧を取得
		PracticePuzzleInfo,                  // 各パズル情報を取得
		PracticePuzzleBattleStart,           // バトル開始情報を送信
		PracticePuzzleBattleFinish,          // バトル終了情報を送信
		PracticePuzzleMissionList,           // ミッションを取得

		/// <summary>
		/// Maps to "config/update_country_code".
		/// </summary>
		CountryCodeSet,                      // 告知情報を更新

		/// <summary>
		/// The three trace log members use "rank_battle/": add_all_client_log, add_client_log and
		/// add_last_turn_log.
		/// </summary>
		SendAllTraceLog,                     // ターンログ送信
		SendTraceLog,                        // ターンログ送信
		SendLastTraceLog,                    // ラストログ送信

		/// <summary>
		/// Maps to "deck_code?format=msgpack". The query string is part of the stored path, so any
		/// further parameter must be appended with "&amp;", not "?".
		/// </summary>
		GenerateDeckCode,                    // デッキ情報からデッキコードを取得
		/// <summary>
		/// Maps to "deck?format=msgpack", also with a built-in query string.
		/// </summary>
		GetDeckInfoFromDeckCode,             // デッキコードからデッキ情報取得
		/// <summary>
		/// Maps to "deck_image?lang={0}&amp;format=msgpack", which holds one placeholder:
		/// string.Format(path, "en") gives "deck_image?lang=en&amp;format=msgpack". Sending it
		/// unformatted would send the literal "{0}".
		/// </summary>
		GenerateDeckImage,                   // デッキ情報から画像用浸透倉を取得
		/// <summary>
		/// Maps to "deck/image", with no query string or placeholder, unlike GenerateDeckImage.
		/// </summary>
		GenerateDeckImageMaintenance,        // デッキ情報から画像用浸透倉を取得(メンテ明け後用)

		/// <summary>
		/// Invite members use "friend_battle/", except InviteConfigUpdate, which maps to
		/// "config/update_config".
		/// </summary>
		InviteGetFriendList,                 // フレンド検索(招待用)
		InviteFriend,                        // 招待
		InviteGetList,                       // 招待者リスト取得
		InviteCancel,                        // 招待キャンセル
		InviteAccept,                        // 招待を受ける
		InviteConfigUpdate,                  // 招待バトルの設定更新

		/// <summary>
		/// Maps to "replay/info"; ReplayShare and ReplayGetShare share the "replay/" prefix.
		/// </summary>
		ReplayInfo,                          // リプレイ情報取得
		ReplayDetail,                        // リプレイ詳細取得

		/// <summary>
		/// Maps to "profile/get_grand_master_data", and MasterResetMonth maps to
		/// "rank_battle/get_latest_master_point".
		/// </summary>
		GrandMaster,                         // 最強統一戦ランキング情報取得
		MasterResetMonth,                    // マスター獲得ポイントが計算された一番新しい月取得

		BattleReport,                        // 通報

		/// <summary>
		/// Maps to "vote/execute", and VoteData maps to "vote/info".
		/// </summary>
		Vote,                                // カード投票
		VoteData,                            // カード投票情報

		/// <summary>
		/// Maps to "check/accept_agreement". CheckSpecialTitle ("check/special_title") and
		/// ChannelFunction ("check/click_game") share the "check/" prefix.
		/// </summary>
		AcceptAgreement,                     // 利用規約取得
		CheckSpecialTitle,                   // 特別人物名チェック

		ClientCacheClear,                    // NPCバトル中のプレイヤーデータ更新クライアントからのみキャッシュクリア

		/// <summary>
		/// Maps to "account/delete_user_data"; the reservation members use a separate
		/// "account_delete_reservation/" prefix.
		/// </summary>
		DeleteUserData,                      // アカウントデータ削除

		LotteryInfo,                         // 福引き情報を取得
		LotteryReceive,                      // 福引き抽選を行う
		LotteryReceiveDoubleChance,          // 福引きW福チャンスを要求
		LotteryReceiveBigChance,             // 福引き大福チャンスを要求
		/// <summary>
		/// Maps to "lottery/receive_tweet_reward".
		/// </summary>
		LotteryReceiveTweetData,             // 福引きツイートした情報を取得

		/// <summary>
		/// Gathering members use "gathering/", but several segments differ from their names:
		/// GatheringGetInfo is "gathering/search", GatheringSelfInfo is "gathering/info",
		/// GatheringEntry is "gathering/join" and GatheringInfoDependJoin is "gathering/refresh".
		/// </summary>
		GatheringCreate,                    // 見守る会作成
		GatheringGetInfo,                    // 見守る会情報を取得
		GatheringSelfInfo,				// 自分の持ってる見守る会情報取得
		GatheringEntry,                      // 見守る会に参加
		GatheringLeave,                      // 見守る会から出る
		GatheringInvite,                    // 見守る会に勧誘
		GatheringInviteCancel,                   // 見守る会に勧誘キャンセル
		GatheringInviteReject,               // 見守る会に勧誘された会を拒否する
		GatheringFriendList,                // フレンドリスト取得
		/// <summary>
		/// Maps to "gathering/send_invite_list", while GatheringGetReceiveInvite maps to
		/// "gathering/receive_invite_list".
		/// </summary>
		GatheringInviteUserList,             // 招待者リスト取得
		GatheringConfirmDeckList,           // 指定デッキを取得する(挑戦デッキ決定時用)
		GatheringDeckList,                  // マイデッキ情報を取得する
		GatheringUpdateDeckName,            // デッキ名更新
		GatheringUpdateDeckSleeve,          // デッキスリーブ更新
		GatheringUpdateDeckLeaderSkin,      // リーダースキン設定更新
		GatheringUpdateDeckRandomLeaderSkin,// リーダースキンランダム設定更新
		GatheringInterrupt,					// バトルから見る
		GatheringGetReceiveInvite,          // 見守る会招待リストを取得する

		GatheringRanking,                   // 見守る会ランキング情報取得	

		/// <summary>
		/// Maps to "gathering/kick_member".
		/// </summary>
		GatheringKick,                      // 見守る会からのキック
		GatheringUpdateDescription,         // 見守る会の詳細情報更新
		GatheringInfoDependJoin,			// リーダー自身が会に仮参加した状態で、情報取得する

		GatheringTournamentInfo,			// トーナメント情報取得

		// 掲示板系
		GatheringChatPost,                  // 掲示板に投稿
		/// <summary>
		/// Maps to "gathering_chat/messages", one of seven chat paths mirroring the "guild_chat/"
		/// set.
		/// </summary>
		GatheringChatMessages,              // 掲示板のメッセージを取得
		GatheringChatAddDeck,               // デッキを投稿
		GatheringChatAddReplay,             // リプレイを投稿
		GatheringChatReplayDetail,          // リプレイ詳細取得
		GatheringChatDeckLog,               // デッキ投稿履歴取得
		GatheringChatDeleteDeck,            // 見守る会デッキ削除


		/// <summary>
		/// Battle pass members use "battle_pass/": info, item_list and buy.
		/// </summary>
		BattlePassInfo,                         // バトルパス情報取得
		BattlePassItemList,                     // バトルパス受取り済みアイテム情報取得
		BattlePassBuy,                          // バトルパス購入

		/// <summary>
		/// Maps to "adjust/update_adjust_config".
		/// </summary>
		AdjustSettingUpdate,					// adjust設定を更新

		/// <summary>
		/// Windfall room members use "open_room_windfall_battle/", e.g.
		/// "open_room_windfall_battle/get_windfall_deck_list".
		/// </summary>
		OpenRoomGetDeckWindFall,                // 合戦場デッキ更新情報取得 
		OpenRoomSetDeckWindFall,               // 合戦場デッキ設定
		OpenRoomMatchFinishWindFall,               // 合戦場バトル終了API
		OpenRoomBattleBattleDoMatchingWindFall,    // 合戦場バトルのマッチングAPI(風雲)

		/// <summary>
		/// Competition lobby and entry use "arena_competition/", and battles use
		/// "competition_battle/" or "competition_rank_battle/".
		/// </summary>
		CompetitionLobbyInfo,				// 布教杯ロビー情報
		CompetitionRetire,					// 布教杯リタイア
		CompetitionFinish,					// 布教杯終了
		CompetitionBattleDoMatching,		// 布教杯のマッチング処理
		CompetitionBattleDoMatchingRankMatch,	// 布教杯のマッチング処理
		CompetitionBattleFinish,			// 布教杯終了報告
		CompetitionBattleFinishRankMatch,	// 布教杯終了報告
		CompetitionEntry,					// 布教杯エントリー 
		CompetitionRegisterDeck,			// 布教杯デッキ選択
		/// <summary>
		/// Maps to "arena_competition/check_schedule".
		/// </summary>
		CompetitionCheckPeriod,				// 布教杯終了時間
		CompetitionJoin,					// 布教杯参加処理
		CompetitionPermanentEntry,			// 布教杯参加管理（参加不参加）
		// ビンゴ系
		BingoInfo,                           // ビンゴ情報取得
		/// <summary>
		/// Maps to "bingo/draw".
		/// </summary>
		BingoDraw,                           // ビンゴカードを引く


		/// <summary>
		/// Crossover members use "crossover/", e.g. CrossoverGrandMaster is
		/// "crossover/get_grand_master_data".
		/// </summary>
		CrossoverInfo,						// クロスオーバーイベント情報
		CrossoverReceiveRankReward,			// クロスオーバーイベント BV報酬をレアリティを指定して受け取る
		CrossoverReceiveAllRankRewards,		// クロスオーバーイベント BV報酬を全て受け取る
		CrossoverRankingMasterMyHistories,  // クロスオーバーランキング推移データ
		CrossoverGrandMaster,               // クロスオーバーランキング情報取得


		/// <summary>
		/// Maps to "card_vote/info"; the leader skin vote uses "leader_skin_vote/".
		/// </summary>
		NeutralPopularityVoteInfo,            // 中立属性人気投票情報取得
		NeutralPopularityVoteExecute,         // 中立属性人気投票実行

		LeaderPopularityVoteInfo,            // リーダースキン人気投票情報取得
		LeaderPopularityVoteExecute,         // リーダースキン人気投票実行

		/// <summary>
		/// Maps to "account_delete_reservation/reserve", and AccountDeleteCancel maps to
		/// ".../cancel".
		/// </summary>
		AccountDeleteReserve,                // アカウント削除予約
		AccountDeleteCancel,                 // アカウント削除予約キャンセル

		/// <summary>
		/// Maps to "pack/exchange", under the pack prefix.
		/// </summary>
		GachaCrystalBuy,                     // 限定ガチャ用のクリスタル購入
		/// <summary>
		/// Maps to "payment/dummy".
		/// </summary>
		PaymentDummy,                        // ダミー決済
		ChannelFunction,                     // 公式ストリーム配信用紐付け検証

		ReplayShare,                         // リプレイ共有情報取得
		ReplayGetShare,                      // リプレイ共有情報取得

		/// <summary>
		/// Maps to "queue", a single segment with no slash.
		/// </summary>
		LoginQueueStart,                     // ログインキュー入力
		/// <summary>
		/// Maps to "queue?token={0}&amp;seg_id={1}", which needs two format arguments:
		/// string.Format(path, "abc", 3) gives "queue?token=abc&amp;seg_id=3". string.Format does
		/// not escape the values it inserts.
		/// </summary>
		LoginQueueWaiting,                   // ログインキュー待機

		ContestQuizzesInfo,                  // 人気クロスオーバー投票情報取得
		ContestQuizzesVote,                  // 人気投票実行

		/// <summary>
		/// Maps to "offline_signup/signup". OfflineSignupInfo shares the prefix as
		/// "offline_signup/info".
		/// </summary>
		OfflineSignup, // 来場者登録

		/// <summary>
		/// Glow members use "append_glow/": emblem_list, sleeve_list, exchange_emblem and
		/// exchange_sleeve.
		/// </summary>
		GlowEmblemList,						// グローエンブレム(トロフィー)の一覧を取得
		GlowSleeveList,						// グローエンブレム(スリーブ)の一覧を取得
		GlowExchangeEmblem,					// 所持グローエンブレム(トロフィー)と交換可能レアカードの情報を取得
		GlowExchangeSleeve,					// 所持グローエンブレム(スリーブ)と交換可能レアカードの情報を取得

		ExchangeCardSetInfo,				// 不足セットカード交換一覧を取得。
		/// <summary>
		/// Maps to "exchange/card_change", under the same "exchange/" prefix as ExchangeInfo and
		/// ExchangeBuy.
		/// </summary>
		ExchangeCardExchange,				// 不足セットカード交換

		/// <summary>
		/// Maps to "honour/update_honour".
		/// </summary>
		NtHonourUpdate,			            // 嗜虐度の更新
		/// <summary>
		/// Maps to "customize_main/info", and CustomizeMainUpdate maps to "customize_main/update".
		/// </summary>
		CustomizeMainInfo,					// プレイヤーのカスタマイズボード情報を取得。
		CustomizeMainUpdate,				// プレイヤーのカスタマイズボード情報を更新。
		/// <summary>
		/// The NtLog members map under "zenvalor_log/".
		/// </summary>
		NtLogActivation,					// ログ源
		/// <summary>
		/// NtLogUpdate and NtLogUpdatRes both map to "zenvalor_log/update", so both send to the
		/// same path.
		/// </summary>
		NtLogUpdate,						// ログ(更新)
		/// <summary>
		/// Maps to "zenvalor_log/loginUI", the only path in the table with an upper-case,
		/// camel-case segment.
		/// </summary>
		NtLogLoginUI,						// ログ(UI)
		NtLogUpdatRes,						// ログ(素材)
		/// <summary>
		/// The path is "zenvalor_log/load".
		/// </summary>
		NtLogEnterMainScene,				// ログ(メインシーン)
		/// <summary>
		/// Share event members use "share/": info and receive_reward.
		/// </summary>
		NtShareEventInfo,						// シェアイベント情報の取得 
		NtShareEventReceiveReward,				// シェアイベントプレゼントの受け取り

		/// <summary>
		/// Maps to "open_room/watch_room_offline", under "open_room/" rather than the competition
		/// prefixes.
		/// </summary>
		OCFastCompetitionWatchRoom,				// 布教杯見守りルームを立てる

		/// <summary>
		/// Maps to "tool/loadtext".
		/// </summary>
		NtGetLoadText,							// 利用規約

		NtDeckIntroduction, // デッキレシピ紹介ページ

		ExchangeInfo,							// 交換所情報取得
		ExchangeBuy,							// 交換所購入
		/// <summary>
		/// Maps to "friend/chat_skin"; one path serves both reading and updating.
		/// </summary>
		FriendChatSkin,							// チャットスキン取得・更新
		ActivityMatch,							// 大会活動のバナー
		/// <summary>
		/// Maps to "back_flow/info". ActivityMatch maps to "activity_match/info", and the cheer
		/// members use "activity_cheer/".
		/// </summary>
		BackFlowActivity,						// 回帰活動
		ActivityCheerInfo,						// 応援活動情報
		ActivityCheerSelectCamp,				// 応援活動の陣営選択
		OfflineSignupInfo,						// 来場者登録情報
		/// <summary>
		/// Maps to "open_room/get_recovery_params", the same path as OpenRoomGetRecoverParam.
		/// </summary>
		OpenRoomBattleGetRecoveryParam,			// ルーム戦復帰パラメータ取得
		/// <summary>
		/// Maps to "open_room/abort_recovery", the same path as RoomAbortRecovery. As the last
		/// member it has no trailing comma, so a member appended after it needs one added here.
		/// </summary>
		OpenRoomBattleAbortRecovery,			// ルーム戦復帰しない
	}
	// ApiList : 各FormにAPIのURLを追加する場合はこちらに。
	public static Dictionary<Type, string> ApiList = new Dictionary<Type, string>
	{
		{Type.Load,                   "load/index"},
		{Type.GetCardMaster,          "immutable_data/card_master"},
		{Type.Mypage,                 "mypage/index"},
		{Type.MypageFinishBattle,     "mypage/finish_battle"},
		{Type.MypageRefresh,          "mypage/refresh"},
		{Type.MyPageCodeInput,        "campaign/regist_serial_code"},
		{Type.SpecialCrystalInfo,     "mypage/get_special_crystal_info"},
		{Type.Profile,                "profile/index"},
		{Type.TutorialUpdate,         "tutorial/update"},
		{Type.TutorialUpdateAction,   "tutorial/update_action"},
		{Type.DownloadStart,          "download_time/start"},
		{Type.DownloadFinish,         "download_time/end"},
		{Type.CardDestruct,           "card/destruct"},
		{Type.CardCreate,             "card/create"},
		{Type.PremiumCardConversion,  "card/create_foil_card"},
		{Type.CardProtect,            "card/protect"},
		{Type.DeckInfo,               "deck/info"},
		{Type.OpenRoomDeckInfo,       "open_room/deck_list"},
		{Type.DeckMyList,             "deck/my_list"},
		{Type.DeckUpdate,             "deck/update"},
		{Type.DeckNameUpdate,         "deck/update_name"},
		{Type.DeckSet,                "deck/set_deck_redis"},
		{Type.EmptyDeckInfo,          "deck/get_empty_deck_number"},
		{Type.DeckOrder,              "deck/update_order"},
		{Type.DeckUpdateSleeve,       "deck/update_sleeve"},
		{Type.DeckLeaderSkinUpdate,   "deck/update_leader_skin"},
		{Type.DeckRandomLeaderSkinUpdate, "deck/update_random_leader_skin"},
		{Type.DeckIntroduction,       "introduce_deck/info"},
		{Type.IntroduceDeckSeries,    "introduce_deck/series_list"},
		{Type.DeckDelete,             "deck/delete_deck_list"},
		{Type.StoryGetDeckList,       "story/get_deck_list"},
		{Type.PracticeDeckInfo,       "practice/deck_list"},
		{Type.DeckAutoCreate,         "auto_deck/create"},

		{Type.DeckInfoConvention,		    "offline_event/deck_info"},
		{Type.DeckUpdateConvention,             "offline_event/deck_update"},
		{Type.DeckNameUpdateConvention,         "offline_event/update_deck_name"},
		{Type.DeckUpdateSleeveConvention,       "offline_event/update_sleeve"},
		{Type.DeckLeaderSkinUpdateConvention,   "offline_event/update_leader_skin"},
		{Type.DeckRandomLeaderSkinUpdateConvention, "offline_event/update_random_leader_skin"},
		{Type.ConventionInfo,                   "offline_event/info"},
		{Type.ConventionRoomGetHistory,         "open_room_offline_event/get_score"},
		{Type.ConventionDeckOrder,              "offline_event/update_order"},
		{Type.ConventionDeckDelete,             "offline_event/delete_deck_list"},

		{Type.ConventionDoWatch,                "open_room_offline_event/do_watch"},

		{Type.StoryInfo,              "story/info"},
		{Type.StoryStart,             "story/start"},
		{Type.StoryAllFinish,         "story/all_finish"},
		{Type.StoryFinish,            "story/finish"},
		{Type.StorySection,           "story/section"},
		{Type.StoryLeaderSelect,      "story/leader_select"},
		{Type.StoryStartLog,          "story/start_log"},
		
		{Type.LimitedStoryInfo,				"limited_story/info"},
		{Type.LimitedStoryStart,			"limited_story/start"},
		{Type.LimitedStoryAllFinish,		"limited_story/all_finish"},
		{Type.LimitedStoryFinish,			"limited_story/finish"},
		{Type.LimitedStorySection,			"limited_story/section"},
		{Type.LimitedStoryLeaderSelect,		"limited_story/leader_select"},
		{Type.EventStorySection,			"event_story/section"},
		{Type.EventStoryLeaderSelect,		"event_story/leader_select"},
		{Type.EventStoryInfo,				"event_story/info"},
		{Type.EventStoryGetDeckList,		"event_story/get_deck_list"},
		{Type.EventStoryStart,              "event_story/start"}, 
		{Type.EventStoryFinish,             "event_story/finish"},
		{Type.EventStoryAllFinish,          "event_story/all_finish"},
		{Type.QuestInfo,              "quest/info"},
		{Type.QuestMission,           "quest/mission"},
		{Type.QuestPoint,             "quest/point"},
		{Type.QuestStart,             "quest/start"},
		{Type.QuestFinish,            "quest/finish"},
		{Type.QuestRewardReceive,     "quest/receive_reward"},
		{Type.QuestRewardReceiveAll,  "quest/receive_reward_all"},
		{Type.QuestGetDeckList,       "quest/get_deck_list"},
		{Type.QuestPuzzleStart,       "quest/puzzle_start"},
		{Type.QuestPuzzleFinish,      "quest/puzzle_finish"},
		{Type.QuestOpenPuzzleDialog,  "quest/open_puzzle_dialog"},

		{Type.FriendInfo,             "friend/info"},
		{Type.SendFriendApplyInfo,    "friend/send_apply_info"},
		{Type.ReceiveFriendApplyInfo, "friend/receive_apply_info"},
		{Type.FriendApplySend,        "friend/send_apply"},
		{Type.FriendApplyApprove,     "friend/approve_apply"},
		{Type.FriendApplyCancel,      "friend/cancel_apply"},
		{Type.FriendApplyCancelAll,   "friend/cancel_apply_all"},
		{Type.FriendApplyReject,      "friend/reject_apply"},
		{Type.FriendApplyRejectAll,   "friend/reject_apply_all"},
		{Type.FriendReject,           "friend/reject_friend"},
		{Type.FriendUserSearch,       "friend/search_user"},
		{Type.PlayedTogetherInfo,     "friend/played_together_info"},

		// ギルド
		{Type.GuildInfo,                  "guild/info"},
		{Type.GuildCreate,                "guild/create"},
		{Type.GuildUpdate,                "guild/update"},
		{Type.GuildUpdateDescription,     "guild/update_description"},
		{Type.GuildEmblemList,            "guild/emblem_list"},
		{Type.GuildEmblemUpdate,          "guild/update_emblem"},
		{Type.GuildSearch,                "guild/search_guild"},
		{Type.GuildOthersInfo,            "guild/others_info"},
		{Type.GuildJoin,                  "guild/join"},
		{Type.GuildJoinRequestCancel,     "guild/cancel_join_request"},
		{Type.GuildJoinRequestList,       "guild/join_request_list"},
		{Type.GuildJoinRequestAccept,     "guild/join_request_accept"},
		{Type.GuildJoinRequestReject,     "guild/reject_join_request"},
		{Type.GuildInvite,                "guild/invite"},
		{Type.GuildCancelInvite,          "guild/cancel_invite"},
		{Type.GuildInviteUserList,        "guild/invite_user_list"},
		{Type.GuildFriendList,            "guild/friend_list"},
		{Type.GuildInvitedList,           "guild/invited_guild_list"},
		{Type.GuildRejectInvite,          "guild/reject_invite"},
		{Type.GuildChangeRole,            "guild/change_role"},
		{Type.GuildLeave,                 "guild/leave"},
		{Type.GuildBreakup,               "guild/breakup"},
		{Type.GuildRemove,                "guild/remove"},

		// ギルド掲示板
		{Type.GuildChatPost,              "guild_chat/post"},
		{Type.GuildChatAddDeck,           "guild_chat/add_deck"},
		{Type.GuildChatAddReplay,         "guild_chat/add_replay"},
		{Type.GuildChatMessages,          "guild_chat/messages"},
		{Type.GuildChatDeckLog,           "guild_chat/deck_log"},
		{Type.GuildChatDeleteDeck,        "guild_chat/delete_deck"},
		{Type.GuildChatReplayDetail,      "guild_chat/replay_detail"},

		{Type.InformationTop,         "information/top"},
		{Type.InformationDetail,      "information/detail/1"},

		{Type.MailTop,                "gift/top"},
		{Type.MailTopTutorial,        "tutorial/gift_top"},
		{Type.MailRead,               "gift/receive_gift"},
		{Type.MailReadTutorial,       "tutorial/gift_receive"},

		{Type.BattleRecovery,            "battle/get_recovery_params"},
		{Type.BattleAbortRecovery,       "battle/abort_recovery"},
		{Type.AbortSoloPlayRecovery,     "npc_battle/abort_solo_play_recovery"},
		{Type.RankMatchFinishRotation,	 "rotation_rank_battle/finish"},
		{Type.RankMatchFinishUnlimited,  "unlimited_rank_battle/finish"},
		{Type.RankMatchFinishCrossover,  "crossover_rank_battle/finish"},
		{Type.RankBattleDoMatchingRotation,       "rotation_rank_battle/do_matching"},
		{Type.RankBattleDoMatchingUnlimited,      "unlimited_rank_battle/do_matching"},
		{Type.RankBattleDoMatchingCrossover,      "crossover_rank_battle/do_matching"},
		{Type.RankBattleFinishLoadRotation,       "rotation_rank_battle/finish_load"},
		{Type.RankBattleFinishLoadUnlimited,      "unlimited_rank_battle/finish_load"},
		{Type.RankBattleForceFinish,      "rank_battle/force_finish"},
		
		{Type.FreeBattleDoMatchingRotation,      "rotation_free_battle/do_matching"},
		{Type.FreeBattleDoMatchingUnlimited,      "unlimited_free_battle/do_matching"},
		{Type.FreeBattleDoMatchingPreRotation,    "pre_rotation_free_battle/do_matching"},
		{Type.FreeBattleDoMatchingCrossover,      "crossover_free_battle/do_matching"},
		{Type.FreeBattleFinishLoadRotation,       "rotation_free_battle/finish_load"},
		{Type.FreeBattleFinishLoadUnlimited,      "unlimited_free_battle/finish_load"},
		{Type.FreeMatchFinishRotation,	 "rotation_free_battle/finish"},
		{Type.FreeMatchFinishCrossover,	 "crossover_free_battle/finish"},
		{Type.FreeMatchFinishUnlimited,	 "unlimited_free_battle/finish"},
		{Type.FreeMatchFinishPreRotation,     "pre_rotation_free_battle/finish"},
		{Type.FreeBattleForceFinish,      "free_battle/force_finish"},

		{Type.OpenRoomBattleBattleDoMatching, "open_room_battle/do_matching"},
		{Type.OpenRoomBattleBattleDoMatchingHOF, "open_room_hof_battle/do_matching"},
		{Type.OpenRoomBattleFinishLoad,     "open_room_battle/finish_load"},
		{Type.OpenRoomMatchFinish,         "open_room_battle/finish"},
		{Type.OpenRoomBattleForceFinish,    "open_room_battle/force_finish"},
		{Type.EventRoomMatchFinish,         "open_room_offline_event_battle/finish"},
		
		{Type.OpenRoomBattle2PickBattleDoMatching, "open_room_two_pick_battle/do_matching"},
		{Type.OpenRoom2PickMatchFinish,            "open_room_two_pick_battle/finish"},

		{Type.EventRoomBattleBattleDoMatching,    "open_room_offline_event_battle/do_matching"},
		{Type.EventRoomBattleFinishLoad,          "open_room_offline_event_battle/finish_load"},
		
		{Type.AIRotationRankBattleStart,  "ai_rotation_rank_battle/start"},
		{Type.AIRotationRankBattleFinish, "ai_rotation_rank_battle/finish"},
		{Type.AIUnlimitedRankBattleStart,  "ai_unlimited_rank_battle/start"},
		{Type.AIUnlimitedRankBattleFinish, "ai_unlimited_rank_battle/finish"},

		{Type.NtAIRotationFreeBattleStart, "ai_rotation_free_battle/start"},
		{Type.NtAIRotationFreeBattleFinish,"ai_rotation_free_battle/finish"},
		{Type.NtAIUnlimitedFreeBattleStart, "ai_unlimited_free_battle/start"},
		{Type.NtAIUnlimitedFreeBattleFinish,"ai_unlimited_free_battle/finish"},

		{Type.OpenRoomBattleCreateRoom,      "open_room/create_room"},
		{Type.OpenRoomBattleCloseRoom,       "open_room/close_room"},

		{Type.OpenRoomBattleKickRoom,        "open_room/kick_room"},
		{Type.OpenRoomBattleForceKickRoom,   "open_room/force_kick_room"},

		{Type.OpenRoomBattleSetDeck,         "open_room_battle/set_deck"},
		{Type.OpenRoomBattleEnterRoom,       "open_room/enter_room"},
		{Type.OpenRoomBattleLeaveRoom,       "open_room/leave_room"},
		{Type.OpenRoomBattleWatch,			 "open_room/watch_room"},
		
		{Type.OpenRoomInitializeRoomBattle,					"open_room/initialize_room_battle"},
		
		{Type.OpenRoomDoWatch,               "open_room/do_watch"},
		

		{Type.OpenRoomForceClose,			"open_room/force_release_room"},

		{Type.EventRoomBattleCreateRoom,     "open_room_offline_event/create_room"},
		{Type.EventRoomBattleEnterRoom,      "open_room_offline_event/enter_room"},
		{Type.EventRoomBattleSetDeck,        "open_room_offline_event_battle/set_deck"},
		{Type.EventRoomInitializeRoomBattle,	"open_room_offline_event/initialize_room_battle"},
		{Type.EventRoomBattleLeaveRoom,      "open_room_offline_event/leave_room"},
		{Type.EventRoomBattleCloseRoom,      "open_room_offline_event/close_room"},

		{Type.EventRoomBattleKickRoom,       "open_room_offline_event/kick_room"},
		{Type.EventRoomBattleForceKickRoom,  "open_room_offline_event/force_kick_room"},

		{Type.EventRoomForceClose,			"open_room_offline_event/force_release_room"},
		{Type.EventRoomBattleWatch,			"open_room_offline_event/watch_room"},

		{Type.OpenRoomGetRecoverParam,		"open_room/get_recovery_params"},
		
		{Type.RoomAbortRecovery,			"open_room/abort_recovery"},

		{Type.RoomGetHashTag,				"open_room/get_hash_tags"},

		{Type.OpenRoom2PickBattleDeckReset,	"open_room_two_pick_battle/reset_deck"},
		{Type.OpenRoom2PickBattleBeginCreateDeck,	"open_room_two_pick_battle/begin_create_deck"},
		{Type.OpenRoom2PickBattleSelectClass,	"open_room_two_pick_battle/select_class"},
		{Type.OpenRoom2PickBattleSelectCard,	"open_room_two_pick_battle/select_card_set"},

		{Type.OpenRoom2PickMultiBattleDeckReset,       "open_room_two_pick_multiple_battle/reset_deck"},
		{Type.OpenRoom2PickMultiBattleBeginCreateDeck, "open_room_two_pick_multiple_battle/begin_create_deck"},
		{Type.OpenRoom2PickMultiBattleSelectClass,     "open_room_two_pick_multiple_battle/select_class"},
		{Type.OpenRoom2PickMultiBattleSelectCard,      "open_room_two_pick_multiple_battle/select_card_set"},

		{Type.OpenRoomBattle2PickMultiBattleDoMatching, "open_room_two_pick_multiple_battle/do_matching"},
		{Type.OpenRoom2PickMultiBattleMatchFinish,      "open_room_two_pick_multiple_battle/finish"},
		{Type.OpenRoom2PickMultiBattleDeckList,         "open_room_two_pick_multiple_battle/battle_result_list"},

		{Type.OpenRoomInitializeOwnerRoomRelations,					"open_room/initialize_owner_room_relations"},

		{Type.OpenRoom2PickDraftBattleDeckReset, "open_room_two_pick_backdraft_battle/reset_deck"},
		{Type.OpenRoom2PickDraftBattleBeginCreateDeck,	"open_room_two_pick_backdraft_battle/begin_create_deck"},
		{Type.OpenRoom2PickDraftBattleSelectClass,	"open_room_two_pick_backdraft_battle/select_class"},
		{Type.OpenRoom2PickDraftBattleSelectCard,	"open_room_two_pick_backdraft_battle/select_card_set"},
		{Type.OpenRoomBattle2PickDraftBattleDoMatching, "open_room_two_pick_backdraft_battle/do_matching" },
		{Type.OpenRoom2PickDraftMatchFinish,      "open_room_two_pick_backdraft_battle/finish"},
		{Type.OpenRoomBattle2PickDraftFinishLoad,      "open_room_two_pick_backdraft_battle/finish_load"},

		{Type.OpenRoom2PickCubeBattleDoMatching,      "open_room_two_pick_cube_battle/do_matching"},
		{Type.OpenRoom2PickCubeBattleFinish,          "open_room_two_pick_cube_battle/finish"},
		{Type.OpenRoom2PickCubeBattleResetDeck, "open_room_two_pick_cube_battle/reset_deck"},
		{Type.OpenRoom2PickCubeBattleBeginCreateDeck,	"open_room_two_pick_cube_battle/begin_create_deck"},
		{Type.OpenRoom2PickCubeBattleSelectClass,	"open_room_two_pick_cube_battle/select_class"},
		{Type.OpenRoom2PickCubeBattleSelectCardSet,	"open_room_two_pick_cube_battle/select_card_set"},

		{Type.OpenRoom2PickChaosBattleDoMatching, "open_room_two_pick_chaos_battle/do_matching"},
		{Type.OpenRoom2PickChaosBattleFinish,     "open_room_two_pick_chaos_battle/finish"},
		{Type.OpenRoom2PickChaosBattleResetDeck, "open_room_two_pick_chaos_battle/reset_deck"},
		{Type.OpenRoom2PickChaosBattleBeginCreateDeck,	"open_room_two_pick_chaos_battle/begin_create_deck"},
		{Type.OpenRoom2PickChaosBattleSelectClass,	"open_room_two_pick_chaos_battle/select_class"},
		{Type.OpenRoom2PickChaosBattleSelectCardSet,	"open_room_two_pick_chaos_battle/select_card_set"},

		{Type.OpenRoomMultiDeckSet,           "deck/deck_entry"},
		{Type.OpenRoomMultiResetHistory,      "open_room/initialize_room_battle_history"},
		{Type.OpenRoomMultiGetHistory,        "open_room/get_score"},
		{Type.EventRoomMultiDeckSet,          "offline_event/deck_entry"},
		{Type.EventRoomMultiResetHistory,     "open_room_offline_event/initialize_room_battle_history"},

		{Type.OpenRoomMultiDeckBanDecideBan,	       "open_room/ban_deck"},

		{Type.OpenRoomGetDeckHof,			  "open_room_hof_battle/get_hof_deck_list"},
		{Type.OpenRoomSetDeckHof,			  "open_room_hof_battle/set_deck"},
		{Type.OpenRoomMatchFinishHof,		  "open_room_hof_battle/finish"},

		{Type.OpenRoomGetDeckWindFall,        "open_room_windfall_battle/get_windfall_deck_list"},
		{Type.OpenRoomSetDeckWindFall,        "open_room_windfall_battle/set_deck"},
		{Type.OpenRoomMatchFinishWindFall,    "open_room_windfall_battle/finish"},
		{Type.OpenRoomBattleBattleDoMatchingWindFall, "open_room_windfall_battle/do_matching"},

		{Type.GatheringRoomBattleSetDeck,	"gathering_room_battle/set_deck"},
		{Type.GatheringRoomBattleDoMatching,	"gathering_room_battle/do_matching"},
		{Type.GatheringRoomBattleFinish,		"gathering_room_battle/finish"},

		{Type.GatheringRoomCreateRoom,		"gathering_room/create_room"},
		{Type.GatheringRoomEnterRoom,			"gathering_room/enter_room"},
		{Type.GatheringRoomLeaveRoom,			"gathering_room/leave_room"},
		{Type.GatheringRoomLeaveRoomForTournament,	"gathering_room/leave_room_for_tournament"},
		{Type.GatheringRoomCloseRoom,			"gathering_room/close_room"},
		{Type.GatheringRoomEnterVacancyRoom,			"gathering_room/enter_vacancy_room"},
		{Type.GatheringRoomEnterRoomForTournament	,	"gathering_room/enter_room_for_tournament"},
		{Type.GatheringRoomInitializeRoomBattle,    "gathering_room/initialize_room_battle"},
		{Type.GatheringRoomInitializeRoomBattleHistory, "gathering_room/initialize_room_battle_history"},
		{Type.GatheringRoomKickRoom,			"gathering_room/kick_room"},
		{Type.GatheringRoomForceKickRoom,		"gathering_room/force_kick_room"},
		{Type.GatheringRoomForceKickRoomForTournament,"gathering_room/force_kick_room_for_tournament"},
		{Type.GatheringRoomForceCloseRoom,			"gathering_room/force_release_room"},
		{Type.GatheringRoomGetHistory,		"gathering_room/get_score"},
		{Type.GatheringRoomDoWatch,			"gathering_room/do_watch"},

		{Type.GatheringRoomWatchRoom,		"gathering_room/watch_room"},

		{Type.GatheringRoomDeckEntry,		"gathering_room/deck_entry"},


		{Type.ArenaTwoPickTop,				"arena_two_pick/top"},
		{Type.ArenaTwoPickEntry,			"arena_two_pick/entry"},
		{Type.ArenaTwoPickClassCharaChoose,	"arena_two_pick/class_choose"},
		{Type.ArenaTwoPickCardChoose,		"arena_two_pick/card_choose"},
		{Type.ArenaTwoPickFinish,			"arena_two_pick/finish"},
		{Type.ArenaTwoPickRewardInfo,		"arena_two_pick/reward_info"},
		{Type.ArenaTwoPickRetire,			"arena_two_pick/retire"},
		{Type.ArenaTwoPickDoMatching,	    "arena_two_pick_battle/do_matching"},
		{Type.ArenaTwoPickFinishLoad,		"arena_two_pick_battle/finish_load"},
		{Type.ArenaTwoPickFinishBattle,		"arena_two_pick_battle/finish"},

		{Type.ArenaSealedTop,				"arena_sealed/top"},
		{Type.ArenaSealedEntry,				"arena_sealed/entry"},
		{Type.ArenaSealedSelectClass,		"arena_sealed/select_class"},
		{Type.ArenaSealedGetCardPackInfo,	"arena_sealed/pack_info"},
		{Type.ArenaSealedGetCardInfo,		"arena_sealed/get_card_list"},
		{Type.ArenaSealedUpdateDeck,		"arena_sealed/update_deck"},
		{Type.ArenaSealedGetMaintCardList, 	"arena_sealed/get_card_maintenance_list"},
		{Type.ArenaSealedRetire,			"arena_sealed/retire"},
		{Type.ArenaSealedFinish,			"arena_sealed/finish"},
		{Type.ArenaSealedSelectPhantomCard,	"arena_sealed/select_phantom_card"},
		{Type.ArenaSealedBattleDoMatching,  "arena_sealed_battle/do_matching"},
		{Type.ArenaSealedBattleFinish,		"arena_sealed_battle/finish"},

		{Type.ChallangeHistory,              "arena/get_challenge_info"},
		{Type.ChallangeRankingHistory,       "arena/get_challenge_ranking_history"},

		{Type.ColosseumTop,						"arena_colosseum/top"},
		{Type.ColosseumEntry,					"arena_colosseum/entry"},
		{Type.ColosseumEntryInfo,				"arena_colosseum/get_fee_info"},
		{Type.ColosseumDeckEntry,				"arena_colosseum/register_deck"},
		{Type.ColosseumDetail,					"arena_colosseum/event_info"},
		{Type.ColosseumRetireNormalRound,		"arena_colosseum/retire"},
		{Type.ColosseumFinishAttachedReward,	"arena_colosseum/finish"},
		{Type.ColosseumTwoPickClassInit,		"arena_colosseum/get_candidate_classes"},
		{Type.ColosseumTwoPickClassSet,			"arena_colosseum/class_choose"},
		{Type.ColosseumTwoPickCardGet,			"arena_colosseum/get_candidate_cards"},
		{Type.ColosseumTwoPickCardSet,			"arena_colosseum/card_choose"},
		{Type.ColosseumHOFDeckInfo,				"arena_colosseum/get_hof_deck_list"},
		{Type.ColosseumHOFDeckEntry,			"arena_colosseum/register_hof_deck"},
		{Type.ColosseumWindFallDeckInfo,		"arena_colosseum/get_windfall_deck_list"},
		{Type.ColosseumWindFallDeckEntry,		"arena_colosseum/register_windfall_deck"},		
		{Type.ColosseumDoMatching,				"colosseum_battle/do_matching"},
		{Type.ColosseumBattleFinishLoad,		"colosseum_battle/finish_load"},
		{Type.ColosseumBattleFinish,			"colosseum_battle/finish"},

		{Type.ColosseumDoMatchingRankMatch,				"colosseum_rank_battle/do_matching"},
		{Type.ColosseumBattleFinishLoadRankMatch,		"colosseum_rank_battle/finish_load"},
		{Type.ColosseumBattleFinishRankMatch,			"colosseum_rank_battle/finish"},

		{Type.PackInfo,                       "pack/info"},
		{Type.PackInfoTutorial,               "tutorial/pack_info"},
		{Type.PackOpen,                       "pack/open"},
		{Type.PackOpenTutorial,               "tutorial/pack_open"},
		{Type.GetSelectSkinOwnedStatus,       "pack/get_leader_skin_owned_status"},
		{Type.PackSetRotationStarterClass,    "pack/set_rotation_starter_class"},
		{Type.GachaPointInfo,                 "pack/get_gacha_point_rewards"},
		{Type.GachaPointExchange,             "pack/exchange_gacha_point"},

		{Type.BuildDeckInfo,                  "build_deck/info"},
		{Type.BuildDeckBuy,                   "build_deck/buy"},
		{Type.BuildDeckGetPurchaseCount,      "build_deck/get_purchase_count"},

		{Type.SkinInfo,                       "leader_skin/products"},
		{Type.SkinBuySingle,                  "leader_skin/buy"},
		{Type.SkinBuyMulti,                   "leader_skin/buy_set"},
		{Type.SkinBuyMultiReward,             "leader_skin/buy_set_item"},

		{Type.SleeveInfo,                     "sleeve/info"},
		{Type.SleeveBuy,                      "sleeve/buy"},
		{Type.SleeveList,                     "sleeve/sleeve_list"},

		{Type.ItemPurchaseInfo,               "item_purchase/info"},
		{Type.ItemPurchaseBuy,                "item_purchase/purchase"},

		{Type.SpotCardInfo,                   "spot_card_exchange/top"},
		{Type.SpotCardExchange,               "spot_card_exchange/exchange"},

		{Type.MissionInfo,                    "mission/info"},
		{Type.MissionReceiveReward,           "mission/receive_reward"},
		{Type.MissionRetire,                  "mission/retire"},
		{Type.MissionBuyAdditionalRight,      "mission/buy_additional_right"},
		{Type.MissionChangeReceiveSetting,    "mission/change_receive_setting"},

		{Type.BeginnerMissionInfo,            "beginner_mission/info"},
		{Type.BeginnerMissionSendApply,       "beginner_mission/send_apply"},

		{Type.AchievementReceiveReward,       "achievement/receive_reward"},

		{Type.NameUpdate,					  "account/update_name"},
		{Type.RegionCodeUpdate,				  "account/update_region_code"},
		{Type.OfficialMarkDisplay,            "profile/update_official_mark_display"},
		{Type.ConfigUpdate,                   "config/update"},
		{Type.ArenaConfigUpdate,              "config/update_challenge_config"},
		{Type.ConfigUpdateFoilPreferred,      "config/update_foil_preferred"},
		{Type.ConfigUpdatePrizePreferred,     "config/update_prize_preferred"},

		{Type.DebugCacheClear,                "debug/memcache_flush"},
		{Type.DebugPlusRupy,                  "debug/plus_rupy"},
		{Type.DebugPlusFrupy,                 "debug/plus_frupy"},
		{Type.DebugResetRupy,                 "debug/reset_rupy"},
		{Type.DebugResetFrupy,                "debug/reset_frupy"},
		{Type.DebugUpdateCard,                "debug/update_card"},
		{Type.DebugUpdateCard1,               "debug/update_card_1"},
		{Type.DebugUpdateCard2,               "debug/update_card_2"},
		{Type.DebugResetCard,                 "debug/reset_card"},
		{Type.DebugResetSleeve,               "debug/reset_sleeve"},
		{Type.DebugReleaseClassChara,         "debug/release_class_chara"},
		{Type.DebugAddBattlePoint,            "rank_match/add_battle_point"},
		{Type.DebugTutorialUpdate,            "tutorial/debug_update"},

		{Type.EmblemInfo,                     "emblem/emblem_list"},
		{Type.EmblemUpdate,                   "emblem/update_emblem"},
		{Type.DegreeInfo,                     "degree/degree_list"},
		{Type.DegreeUpdate,                   "degree/update_degree"},
		{Type.LeaderSkinInfo,                 "leader_skin/ids"},
		{Type.LeaderSkinUpdate,               "leader_skin/set"},
		
		{Type.RankingPeriodList,                                 "ranking/get_viewable_ranking_period_list"},
		{Type.RankingRankMatchClassInfoRotation,                 "ranking/rank_match_class_win_rotation_info"},
		{Type.RankingRankMatchClassInfoUnlimited,                "ranking/rank_match_class_win_unlimited_info"},
		{Type.RankingRankMatchClassInfoCrossover,                "ranking/rank_match_class_win_crossover_info"},
		{Type.RankingMasterInfoRotation,                        "ranking/master_point_rotation_info"},
		{Type.RankingMasterInfoUnlimited,                        "ranking/master_point_unlimited_info"},
		{Type.RankingMasterInfoCrossover,                        "ranking/master_point_crossover_info"},
		{Type.RankingTwoPickInfo,                                "ranking/two_pick_win_info"},
		{Type.RankingSealedInfo,                                 "ranking/sealed_all_win_info"},
		{Type.RankingMasterMyHistories,                          "ranking/my_master_point_histories"},

		{Type.ItemAcquireHistoryInfo,         "item_acquire_history/info"},

		{Type.PracticeInfo,                   "practice/info"},
		{Type.PracticeStart,                  "practice/start"},
		{Type.PracticeFinish,                 "practice/finish"},
		{Type.PracticePuzzleList,             "basic_puzzle/open_puzzle_dialog"},
		{Type.PracticePuzzleInfo,             "basic_puzzle/info"},
		{Type.PracticePuzzleBattleStart,      "basic_puzzle/start"},
		{Type.PracticePuzzleBattleFinish,     "basic_puzzle/finish"},
		{Type.PracticePuzzleMissionList,      "basic_puzzle/mission"},
		
		{Type.CountryCodeSet,             "config/update_country_code"},
		{Type.SendAllTraceLog,             "rank_battle/add_all_client_log"},
		{Type.SendTraceLog,             "rank_battle/add_client_log"},
		{Type.SendLastTraceLog,             "rank_battle/add_last_turn_log"},

		{Type.GetDeckInfoFromDeckCode,             "deck?format=msgpack"},
		{Type.GenerateDeckCode,             "deck_code?format=msgpack"},
		{Type.GenerateDeckImage,             "deck_image?lang={0}&format=msgpack"},
		{Type.GenerateDeckImageMaintenance,             "deck/image"},

		{Type.InviteGetFriendList,            "friend_battle/friend_list"},
		{Type.InviteFriend,            "friend_battle/invite"},
		{Type.InviteGetList,      "friend_battle/invitation_list"},
		{Type.InviteCancel,      "friend_battle/cancel"},
		{Type.InviteAccept,      "friend_battle/accept"},
		{Type.InviteConfigUpdate, "config/update_config"},

		{Type.ReplayInfo,      "replay/info"},
		{Type.ReplayDetail,      "replay/detail"},
		
		{Type.GrandMaster,      "profile/get_grand_master_data"},
		{Type.MasterResetMonth, "rank_battle/get_latest_master_point"},

		{Type.BattleReport,				 "report/battle_report"},

		{Type.Vote,						 "vote/execute"},
		{Type.VoteData,						 "vote/info"},

		{Type.AcceptAgreement,				 "check/accept_agreement"},
		{Type.CheckSpecialTitle,                                 "check/special_title"},
		{Type.ClientCacheClear,				"npc_battle/client_cache_clear"},

		{Type.DeleteUserData,            "account/delete_user_data"},

		{Type.LotteryInfo,                   "lottery/info"},
		{Type.LotteryReceive,                "lottery/Receive"},
		{Type.LotteryReceiveDoubleChance,    "lottery/receive_double_chance"},
		{Type.LotteryReceiveBigChance,       "lottery/receive_big_chance"},
		{Type.LotteryReceiveTweetData,       "lottery/receive_tweet_reward"},

		{Type.GatheringCreate,                "gathering/create"},
		{Type.GatheringGetInfo,              "gathering/search"},
		{Type.GatheringEntry,                    "gathering/join"},
		{Type.GatheringLeave,                    "gathering/leave"},
		{Type.GatheringSelfInfo,         "gathering/info"},
		{Type.GatheringInvite,               "gathering/send_invite"},
		{Type.GatheringInviteCancel,             "gathering/cancel_invite"},
		{Type.GatheringInviteReject,         "gathering/reject_invite"},
		{Type.GatheringFriendList,            "gathering/friend_list"},
		{Type.GatheringInviteUserList,            "gathering/send_invite_list"},
		{Type.GatheringConfirmDeckList,         "gathering/confirm_deck_list"},
		{Type.GatheringDeckList,              "gathering/deck_list"},
		{Type.GatheringUpdateDeckName,          "gathering/update_deck_name"},
		{Type.GatheringUpdateDeckSleeve,        "gathering/update_deck_sleeve"},
		{Type.GatheringUpdateDeckLeaderSkin,    "gathering/update_deck_leader_skin"},
		{Type.GatheringUpdateDeckRandomLeaderSkin,  "gathering/update_deck_random_leader_skin"},
		{Type.GatheringInterrupt,   			"gathering/interrupt"},
		{Type.GatheringGetReceiveInvite,        "gathering/receive_invite_list"},
		{Type.GatheringRanking,              "gathering/ranking"},
		{Type.GatheringKick,                    "gathering/kick_member"},
		{Type.GatheringUpdateDescription,       "gathering/update_description"},
		{Type.GatheringInfoDependJoin,      "gathering/refresh"},
		{Type.GatheringTournamentInfo,		"gathering/tournament_info"},

		{Type.GatheringChatPost,              "gathering_chat/post"},
		{Type.GatheringChatMessages,          "gathering_chat/messages"},
		{Type.GatheringChatAddDeck,           "gathering_chat/add_deck"},
		{Type.GatheringChatAddReplay,         "gathering_chat/add_replay"},
		{Type.GatheringChatReplayDetail,      "gathering_chat/replay_detail"},
		{Type.GatheringChatDeckLog,           "gathering_chat/deck_log"},
		{Type.GatheringChatDeleteDeck,        "gathering_chat/delete_deck"},

		{Type.BattlePassInfo,                    "battle_pass/info"},
		{Type.BattlePassItemList,                "battle_pass/item_list"},
		{Type.BattlePassBuy,                     "battle_pass/buy"},

		{Type.AdjustSettingUpdate,          	"adjust/update_adjust_config"},


		{Type.CompetitionLobbyInfo,				"arena_competition/top"},
		{Type.CompetitionRetire,				"arena_competition/retire"},
		{Type.CompetitionFinish,				"arena_competition/finish"},
		{Type.CompetitionBattleDoMatching,		"competition_battle/do_matching"},
		{Type.CompetitionBattleDoMatchingRankMatch,		"competition_rank_battle/do_matching"},
		{Type.CompetitionBattleFinish,			"competition_battle/finish"},
		{Type.CompetitionBattleFinishRankMatch,	"competition_rank_battle/finish"},
		{Type.CompetitionEntry,					"arena_competition/entry"},
		{Type.CompetitionRegisterDeck,          "arena_competition/register_deck"},
		{Type.CompetitionCheckPeriod,			"arena_competition/check_schedule"},
		{Type.CompetitionJoin,					"arena_competition/join"},
		{Type.CompetitionPermanentEntry,		"arena_competition/permanent_entry"},

		{Type.BingoInfo,                         "bingo/info"},
		{Type.BingoDraw,                         "bingo/draw"},

		{Type.CrossoverInfo,							"crossover/info"},
		{Type.CrossoverReceiveRankReward,				"crossover/receive_rank_reward"},
		{Type.CrossoverReceiveAllRankRewards,			"crossover/receive_all_rank_rewards"},
		{Type.CrossoverRankingMasterMyHistories,        "crossover/my_master_point_histories"},
		{Type.CrossoverGrandMaster,                     "crossover/get_grand_master_data"},
		
		{Type.NeutralPopularityVoteInfo,                 "card_vote/info"},
		{Type.NeutralPopularityVoteExecute,              "card_vote/vote"},

		{Type.LeaderPopularityVoteInfo,                 "leader_skin_vote/info"},
		{Type.LeaderPopularityVoteExecute,              "leader_skin_vote/vote"},

		{Type.AccountDeleteReserve,                      "account_delete_reservation/reserve"},
		{Type.AccountDeleteCancel,                       "account_delete_reservation/cancel"},
		{Type.GachaCrystalBuy,                           "pack/exchange"},
		{Type.PaymentDummy,                              "payment/dummy"},
		{Type.ChannelFunction,                           "check/click_game"},
		{Type.ReplayShare,                               "replay/share"},
		{Type.ReplayGetShare,                            "replay/get_share"},

		{Type.LoginQueueStart,                           "queue"},
		{Type.LoginQueueWaiting,                         "queue?token={0}&seg_id={1}"},

		{Type.ContestQuizzesInfo,						"contest_quizzes/info"},
		{Type.ContestQuizzesVote,						"contest_quizzes/vote"},

		{Type.OfflineSignup,							"offline_signup/signup"},

		{Type.GlowEmblemList,                           "append_glow/emblem_list"},
		{Type.GlowSleeveList,							"append_glow/sleeve_list"},
		{Type.GlowExchangeEmblem,						"append_glow/exchange_emblem"},
		{Type.GlowExchangeSleeve,						"append_glow/exchange_sleeve"},
		{Type.ExchangeCardSetInfo,                      "exchange/card_set_info"},
		{Type.ExchangeCardExchange,						"exchange/card_change"},
		{Type.NtHonourUpdate,                           "honour/update_honour" },
		{Type.CustomizeMainInfo,                        "customize_main/info"},
		{Type.CustomizeMainUpdate,                      "customize_main/update"},

		{Type.NtLogActivation,							"zenvalor_log/activation"},
		{Type.NtLogUpdate,								"zenvalor_log/update"},
		{Type.NtLogLoginUI,								"zenvalor_log/loginUI"},
		{Type.NtLogUpdatRes,							"zenvalor_log/update"},
		{Type.NtLogEnterMainScene,						"zenvalor_log/load"},
		{Type.NtShareEventInfo,							"share/info"},
		{Type.NtShareEventReceiveReward,				"share/receive_reward" },
		{Type.OCFastCompetitionWatchRoom,		"open_room/watch_room_offline"},

		{Type.NtGetLoadText,										"tool/loadtext"},
		{Type.NtDeckIntroduction,       "introduce_deck/basic"},

		{Type.ExchangeInfo,                             "exchange/info"},
		{Type.ExchangeBuy,                              "exchange/buy"},
		{Type.FriendChatSkin,                           "friend/chat_skin"},
		{Type.ActivityMatch,                            "activity_match/info"},
		{Type.BackFlowActivity,                         "back_flow/info"},
		{Type.ActivityCheerInfo,                        "activity_cheer/info"},
		{Type.ActivityCheerSelectCamp,                  "activity_cheer/select_camp"},
		{Type.OfflineSignupInfo,                        "offline_signup/info"},
		{Type.OpenRoomBattleGetRecoveryParam,           "open_room/get_recovery_params"},
		{Type.OpenRoomBattleAbortRecovery,              "open_room/abort_recovery"}
	};
}
