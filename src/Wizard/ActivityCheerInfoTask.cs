/*
 * Fetches the cheer event and maps the response's data object into the static ActivityInfo.
 */
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Reads the cheer event into ActivityInfo.</summary>
	public class ActivityCheerInfoTask : BaseTask
	{
		public static ActivityCheerInfo ActivityInfo { get; private set; }

		public ActivityCheerInfoTask()
		{
			type = ApiType.Type.ActivityCheerInfo;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			// On failure ActivityInfo keeps its previous value, which is null before any success.
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			ActivityInfo = JsonMapper.ToObject<ActivityCheerInfo>(ResponseData["data"].ToJson());
			return result;
		}
	}
}
