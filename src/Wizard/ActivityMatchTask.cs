using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Reads the banners of the event match screen into ActivityInfo.</summary>
	public class ActivityMatchTask : BaseTask
	{
		/// <summary>The event match data; _bannerList stays null until a response has been read.</summary>
		public class ActivityMatchInfo
		{
			public List<NtActivityMatchBannerListWrap.BannerInfo> _bannerList;
		}

		public static ActivityMatchInfo ActivityInfo { get; } = new ActivityMatchInfo();

		public ActivityMatchTask()
		{
			type = ApiType.Type.ActivityMatch;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			var list = JsonMapper.ToObject<List<NtActivityMatchBannerListWrap.BannerInfo>>(ResponseData["data"]["banner_list"].ToJson());
			// The countdown of each banner runs from the moment the data arrived.
			foreach (var banner in list) {
				banner.RemainTime = UnityEngine.Time.realtimeSinceStartup;
			}
			ActivityInfo._bannerList = list;
			return result;
		}
	}
}
