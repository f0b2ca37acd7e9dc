using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// The load API: the player's data at the start (Data.Load.data, the player's name and counts)
	/// and the state of an account deletion the player reserved.
	/// </summary>
	public class LoadTask : NetworkTask
	{
		public enum AccountDeleteStatus
		{
			NONE,
			CAN_RESET_RESERVE,
			CAN_NOT_RESET_RESERVE,
		}

		public AccountDeleteStatus DeleteStatus { get; private set; }

		/// <summary>Until when a reserved deletion can still be called off, as the server wrote it.</summary>
		public string DeleteLimitDate { get; private set; } = "";

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.Load]; }
		}

		public void SetParameter()
		{
			Params = new LoadParam { viewer_id = Certification.ViewerId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			LoadDetail detail = Data.Load.data;
			detail._userTutorial.tutorial_step = data["user_tutorial"]["tutorial_step"].ToInt();
			// Only a player past the tutorial's end needs every resource up front.
			detail._userTutorial.NeedAllResource = detail._userTutorial.tutorial_step == 100;
			detail.RoomRecoveryStatus = data.Keys.Contains("room_recovery_status") ? data["room_recovery_status"].ToInt() : 0;
			detail.login_bonus = data.Keys.Contains("login_bonus") ? data["login_bonus"] : null;
			detail.CardMasterUpdateInfo = data.Keys.Contains("card_master_update_info") ? data["card_master_update_info"].ToString() : "";
			PlayerStaticData.UserName = data["user_info"]["name"].ToString();
			// The player's crystals, rupies and colosseum tickets, when the reply carries them.
			if (data.Keys.Contains("user_crystal_count")) {
				detail._userCrystalCount.SetUserCrystalCount(data["user_crystal_count"]);
			}
			if (data.Keys.Contains("user_rupy_count")) {
				PlayerStaticData.UserRupyCount = data["user_rupy_count"].ToInt();
			}
			if (data.Keys.Contains("user_colosseum_ticket_num")) {
				PlayerStaticData.UserColosseumTicketNum = data["user_colosseum_ticket_num"].ToInt();
			}
			DeleteStatus = data.Keys.Contains("account_delete_status") ? (AccountDeleteStatus)data["account_delete_status"].ToInt() : AccountDeleteStatus.NONE;
			DeleteLimitDate = data.Keys.Contains("delete_limit_date") ? data["delete_limit_date"].ToString() : "";
			return result;
		}

		public class LoadParam : BaseParam
		{
			public int viewer_id;
		}
	}
}
