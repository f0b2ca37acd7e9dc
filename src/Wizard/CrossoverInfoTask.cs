using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>The crossover event's periods: whether gatherings, free matches and rank matches are open now, read into Data.Crossover.</summary>
	public class CrossoverInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CrossoverInfo]; }
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			Data.Crossover.IsWithinGatheringPeriod = data["is_within_gathering_period"].ToBoolean();
			Data.Crossover.IsWithinFreeMatchPeriod = data["is_within_free_match_period"].ToBoolean();
			Data.Crossover.IsWithinRankMatchPeriod = data["is_within_rank_match_period"].ToBoolean();
			return result;
		}
	}
}
