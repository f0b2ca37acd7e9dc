/*
 * Root screen for a room. Awake chooses one room prefab from the battle type, the rule and the
 * connection flags, adds it as a child, and hands itself to the child's RoomBase through
 * InitializeRoot. Later lifecycle calls go to that child: onFirstStart initializes it, onClose
 * closes it, and scene-change dialogs are delegated to it. With no connection controller, Awake
 * shows an error dialog instead and leaves _childRoom null. The null checks in onFirstStart and
 * onClose allow for that case.
 */
using UnityEngine;
using Cute;

using Wizard.RoomMatch;

namespace Wizard
{
	/// <summary>
	/// ルーム
	/// </summary>
	public class RoomRoot : UIBase
	{
		[SerializeField] GameObject _roomSingleDeckPrefab;
		[SerializeField] GameObject _roomBo1DeckOpenPrefab;
		[SerializeField] GameObject _roomTwoPickPrefab;
		[SerializeField] GameObject _roomTwoPickDraftPrefab;
		[SerializeField] GameObject _roomTwoPickMultiDeckPrefab;
		[SerializeField] GameObject _roomMultiDeckPrefab;
		[SerializeField] GameObject _roomMutliDeckBanPrefab;
		[SerializeField] GameObject _roomTournamentPrefab;
		[SerializeField] GameObject _guildInvitePrefab;
		[SerializeField] GameObject _guildAndFriendInvitePrefab;
		
		/// <summary>
		/// Set only by Awake. It stays null when the connection controller was missing.
		/// </summary>
		RoomBase _childRoom;
		
		public GameObject GuildInvitePrefab { get { return _guildInvitePrefab; } }
		public GameObject GuildAndFriendInvitePrefab { get { return _guildAndFriendInvitePrefab; } }

		void Awake()
		{
			//RoomConnectControllerが無い場合はエラー文字とともにメイン画面へ移動する
			if ( RoomBase.ConnectController == null ) {
				// RoomConnect 接続がきれました。メインに戻ります
				var dialog = Wizard.ErrorDialog.Dialog.Create ("1764");
				dialog.SetButtonText (Data.SystemText.Get("System_0010"), null, null, null);
				// The dialog's only button returns the player to MyPage.
				dialog.onPushButton1 = () => UIManager.GetInstance ().ChangeViewScene (UIManager.ViewScene.MyPage, null, null);
				// Returning here skips the prefab choice, so no child room is created.
				return;
			}

			GameObject childRoomObj = null;
			var rule = RoomBase.ConnectController.BattleParameterInstance.Rule;
				
			// Two-pick is tested before the rule, so it takes priority. A two-pick Bo3 or Bo5 gets
			// the two-pick multi-deck prefab, never the general multi-deck one.
			if (RoomBase.ConnectController.BattleParameterInstance.BattleType == NetworkDefine.ServerBattleType.RoomTwoPick)
			{
				if( rule == RoomConnectController.BattleRule.Bo3 || rule == RoomConnectController.BattleRule.Bo5 ) {
					childRoomObj = NGUITools.AddChild(this.gameObject, _roomTwoPickMultiDeckPrefab);
				}
				else {
					// A single-match two-pick uses the draft prefab only for the Backdraft format.
					childRoomObj = (RoomBase.ConnectController.BattleParameterInstance.TwoPickFormat == TwoPickFormat.Backdraft) ? 
						NGUITools.AddChild(this.gameObject, _roomTwoPickDraftPrefab) : NGUITools.AddChild(this.gameObject, _roomTwoPickPrefab);
				}
			}
			else if (rule == RoomConnectController.BattleRule.Bo3 || rule == RoomConnectController.BattleRule.Bo5)
			{
				// Bo3 and Bo5 rooms that belong to a convention or a gathering use the tournament
				// prefab. Other Bo3 and Bo5 rooms use the multi-deck prefab.
				if (RoomBase.ConnectController.IsConvention || RoomBase.ConnectController.IsGathering) {
					childRoomObj = NGUITools.AddChild (this.gameObject, _roomTournamentPrefab);
				} else {
					childRoomObj = NGUITools.AddChild(this.gameObject, _roomMultiDeckPrefab);
				}
			}
			else if(rule == RoomConnectController.BattleRule.Bo3Ban || rule == RoomConnectController.BattleRule.Bo5Ban)
			{
				childRoomObj = NGUITools.AddChild(this.gameObject, _roomMutliDeckBanPrefab);
			}
			else
			{
				//バトルパラメーターのデッキオープンとプレファブのデッキオープンは別
				if(RoomBase.ConnectController.BattleParameterInstance.IsOpenDeckRoom)
				{
					// Every rule not handled above ends up here. The battle parameter's open-deck
					// flag chooses between the two single-deck prefabs.
					childRoomObj = NGUITools.AddChild(this.gameObject, _roomBo1DeckOpenPrefab);
				}
				else
				{
					childRoomObj = NGUITools.AddChild(this.gameObject, _roomSingleDeckPrefab);
				}
			}

			
			// Every prefab above is expected to carry a RoomBase component on its root.
			_childRoom = childRoomObj.GetComponent<RoomBase>();
			_childRoom.InitializeRoot(this);
		}

		public override void onFirstStart()
		{
			//初回時に1回だけ動く

			//対戦監視の場合はフッターメニュー消さなきゃいけない
			//そのボタンとドロドロ背景部分は別のようですが
			if (OCFastCompetitionManager.GetInstance ().IsWatchBattle) {
				// When watching a battle, the footer menu is hidden and the MyPage UI camera is
				// switched on.
				IsShowFooterMenu = false;
				UIManager.GetInstance ().MyPageUICameraObj.SetActive (true);
			} else {
				IsShowFooterMenu = true;
			}

			base.onFirstStart();

			if (_childRoom != null) {
				// The child is initialized only after the base first-start work has run.
				_childRoom.Initialize();
			}
		}
		
		protected override void onOpen()
		{
			base.onOpen();
		}
		protected override void onClose()
		{
			base.onClose();
			
			if (_childRoom != null) {
				_childRoom.onClose();
				// Destroy here removes only the RoomBase component. The child GameObject itself is
				// left in place.
				Destroy(_childRoom);
			}
		}

		/// <summary>
		/// Rooms to changed scene dialog.
		/// </summary>
		/// <param name="nextScene">Next scene.</param>
		/// <param name="param">Parameter.</param>
		/// <param name="moveCallBack">Move call back.</param>
		public void CreateChangeSceneDialog(UIManager.ViewScene nextScene, UIManager.ChangeViewSceneParam param = null, System.Action moveCallBack = null)
		{
			// Delegates to the child room, which builds the dialog for its own room type.
			_childRoom.CreateChangeSceneDialog(nextScene, param, moveCallBack);
		}
	}
}
