using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Asks for the player's sleeves whose art is in the asset bundles, before the sleeve picker
	/// opens, and marks them acquired in the sleeve master.
	/// </summary>
	public class NtGlowSleeveListTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GlowSleeveList]; }
		}

		/// <summary>Reads data.sleeve_ids.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData ids = ResponseData["data"]["sleeve_ids"];
			for (int i = 0; i < ids.Count; i++) {
				Data.Master.SleeveMgr.Get(ids[i].ToLong()).IsAcquired = true;
			}
			return result;
		}
	}
}
