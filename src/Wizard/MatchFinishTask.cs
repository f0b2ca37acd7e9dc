using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Reports the end of a free or rank match to the finish API of its battle type and format; a
	/// rank match's reply (the losing streak, the deck's win rate) goes to Data.RankMatchFinish.
	/// </summary>
	public class MatchFinishTask : BaseTask
	{
		private static readonly Dictionary<Format, ApiType.Type> RankFinishTypes = new Dictionary<Format, ApiType.Type> {
			{ Format.Rotation, ApiType.Type.RankMatchFinishRotation },
			{ Format.Unlimited, ApiType.Type.RankMatchFinishUnlimited },
			{ Format.Crossover, ApiType.Type.RankMatchFinishCrossover },
		};

		private static readonly Dictionary<Format, ApiType.Type> FreeFinishTypes = new Dictionary<Format, ApiType.Type> {
			{ Format.Rotation, ApiType.Type.FreeMatchFinishRotation },
			{ Format.Unlimited, ApiType.Type.FreeMatchFinishUnlimited },
			{ Format.PreRotation, ApiType.Type.FreeMatchFinishPreRotation },
			{ Format.Crossover, ApiType.Type.FreeMatchFinishCrossover },
		};

		private readonly bool _isRankMatch;

		public MatchFinishTask(DataMgr.BattleType battleType, Format format)
		{
			_isRankMatch = battleType == DataMgr.BattleType.RankBattle;
			type = _isRankMatch ? RankFinishTypes[format] : FreeFinishTypes[format];
		}

		public void SetParameter(bool isWin)
		{
			Params = new MatchFinishParam { is_win = isWin };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK && _isRankMatch) {
				Data.RankMatchFinish = JsonMapper.ToObject<RankMatchFinishResponse>(ResponseData.ToJson());
				PlayerStaticData.UserRankCardDeckWinRate = Data.RankMatchFinish.data.deck_win_rate;
			}
			return result;
		}

		public class MatchFinishParam : BaseParam
		{
			public bool is_win;
		}
	}
}
