/*
 * Fetches the returning player activity and, on an OK result, replaces the shared static
 * ActivityInfo with the object parsed from the response's data.
 */
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Reads the returning player activity into ActivityInfo.</summary>
	public class BackFlowActivityTask : BaseTask
	{
		public static BackFlowActivityInfo ActivityInfo { get; private set; } = new BackFlowActivityInfo();

		public BackFlowActivityTask()
		{
			type = ApiType.Type.BackFlowActivity;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			// A failed result leaves the previous ActivityInfo in place.
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			ActivityInfo = JsonMapper.ToObject<BackFlowActivityInfo>(ResponseData["data"].ToJson());
			return result;
		}
	}
}
