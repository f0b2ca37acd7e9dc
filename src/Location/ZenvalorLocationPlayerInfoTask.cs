using Cute;
using LitJson;

namespace Location
{
	/// <summary>
	/// Gets the players behind the nearby role ids and hands the list (viewer_id, name) to
	/// ZenvalorLocationMgr.UpdatePlayerInfoList.
	/// </summary>
	public class ZenvalorLocationPlayerInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "zenvalor_location/player_info"; }
		}

		public void SetParameter(string[] roleIds)
		{
			Params = new PlayerInfoParam { role_id_list = roleIds };
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			ZenvalorLocationMgr.GetInstance().UpdatePlayerInfoList(data["player_info_list"]);
			return result;
		}

		public class PlayerInfoParam : BaseParam
		{
			public string[] role_id_list;
		}
	}
}
