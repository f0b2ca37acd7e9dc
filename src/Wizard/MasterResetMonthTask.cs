using System.Collections;
using Cute;

namespace Wizard
{
	/// <summary>Gets the newest month whose master points the server has computed.</summary>
	public class MasterResetMonthTask : NetworkTask
	{
		/// <summary>The month as the server last gave it.</summary>
		public static int LatestMonth { get; private set; }

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.MasterResetMonth]; }
		}

		/// <summary>Sends the task and ends when its answer is in.</summary>
		public static IEnumerator MasterReset()
		{
			yield return Toolbox.NetworkManager.Connect(new MasterResetMonthTask());
		}

		/// <summary>Reads data.month.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK && ResponseData["data"].ContainsKey("month")) {
				LatestMonth = ResponseData["data"]["month"].ToInt();
			}
			return result;
		}
	}
}
