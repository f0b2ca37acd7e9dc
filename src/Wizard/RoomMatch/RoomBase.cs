using UnityEngine;

namespace Wizard.RoomMatch
{
	/// <summary>A room screen's layout, shown under RoomRoot; the room's connection is shared by all.</summary>
	public class RoomBase : MonoBehaviour
	{
		private static RoomBase s_Instance;

		/// <summary>The room's connection; null once it is lost.</summary>
		public static RoomConnectController ConnectController { get; set; }

		/// <summary>The player's sleeve for two pick decks.</summary>
		public long SelfSleeveIdForTwoPick { get; set; }

		public RoomRoot Root { get; private set; }

		public bool IsInitialized { get; private set; }

		/// <summary>True while a dialog of the room is loading.</summary>
		public static bool IsDialogLoading { get; private set; }

		public static void StartDialogLoading()
		{
			IsDialogLoading = true;
		}

		public static void FinishDiloagLoading()
		{
			IsDialogLoading = false;
		}

		/// <summary>Forgets the room the player was in.</summary>
		public static void DestroyMyRoomInfo()
		{
			ConnectController = null;
		}

		/// <summary>Tells the player that leaving the room failed; the game goes back to the title.</summary>
		public static void ExitFailuredErrorDialog()
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(true);
			dialog.SetTitleLabel(Data.SystemText.Get("System_0003"));
			dialog.SetText(Data.SystemText.Get("Battle_0300"), false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BackToTitleBtn);
			dialog.SetButtonDelegate(SoftwareResetBase.SoftwareReset);
		}

		public static RoomBase GetInstance()
		{
			return s_Instance;
		}

		public void InitializeRoot(RoomRoot root)
		{
			s_Instance = this;
			Root = root;
		}

		/// <summary>The room's top bar: its back button asks before the room is left for the home screen.</summary>
		public virtual void Initialize()
		{
			IsInitialized = true;
			TopBar topBar = UIManager.GetInstance().CreateTopBar(gameObject, Data.SystemText.Get("RoomBattle_0001"), UIManager.ViewScene.MyPage);
			UIEventListener.Get(topBar.BackButton.gameObject).onClick = _ => Root.CreateChangeSceneDialog(UIManager.ViewScene.MyPage);
		}

		public virtual void onClose()
		{
			if (s_Instance == this) {
				s_Instance = null;
			}
		}

		/// <summary>Asks whether to leave the room, then leaves it and moves to nextScene.</summary>
		public void CreateChangeSceneDialog(UIManager.ViewScene nextScene, UIManager.ChangeViewSceneParam param, System.Action moveCallBack)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn_CancelBtn);
			dialog.onPushButton1 = () => {
				moveCallBack.Call();
				LeaveRoom();
				UIManager.GetInstance().ChangeViewScene(nextScene, param);
			};
		}

		/// <summary>Tells the room server that the player leaves (the owner releases the room), and forgets the room.</summary>
		private static void LeaveRoom()
		{
			if (ConnectController.IsOwner) {
				ConnectController.OwnCtrl.CloseRoom();
			}
			else {
				ConnectController.OwnCtrl.ExitRoom(ConnectController.RoomID);
			}
			DestroyMyRoomInfo();
		}
	}
}
