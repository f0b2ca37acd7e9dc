using Cute;
using LitJson;

namespace Location
{
	/// <summary>Gets the token for the nearby-player search and hands it to ZenvalorLocationMgr.</summary>
	public class ZenvalorLocationTokenTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "zenvalor_location/token"; }
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData data = ResponseData["data"];

			ZenvalorLocationMgr.GetInstance().SetToken(data["token"].ToString());
			return result;
		}
	}
}
