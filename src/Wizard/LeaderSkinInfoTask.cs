using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Gets the ids of the leader skins the player owns and marks them acquired in the master data.</summary>
	public class LeaderSkinInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.LeaderSkinInfo]; }
		}

		public void SetParameter()
		{
		}

		/// <summary>No time-out popup is shown for this request.</summary>
		public void SkipCuteTimeOutPopup()
		{
		}

		/// <summary>No HTTP status popup is shown for this request.</summary>
		public void SkipCuteHttpStatusErrorPopup()
		{
		}

		/// <summary>Reads data.leader_skin_ids.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData ids = ResponseData["data"]["leader_skin_ids"];
			for (int i = 0; i < ids.Count; i++) {
				ClassCharacterMasterData chara = Data.Master.ClassCharacterList.Find(x => x.skin_id == ids[i].ToInt());
				if (chara != null) {
					chara.IsAcquired = true;
				}
			}
			return result;
		}
	}
}
