using System.Collections.Generic;
using Cute;

namespace Wizard
{
	/// <summary>
	/// The matching screen (ViewScene.RankMatch), opened once a deck is chosen for a free or rank
	/// match or the tournament lobby's or colosseum's battle starts: it reads the battle type, the format and the
	/// deck saved as last chosen, asks the server's matching API of that battle for an opponent (its
	/// leader, and so its class) and then opens the network battle.
	/// </summary>
	public class RankMatchUI : UIBase
	{
		private static readonly Dictionary<Format, ApiType.Type> RankMatchingTypes = new Dictionary<Format, ApiType.Type> {
			{ Format.Rotation, ApiType.Type.RankBattleDoMatchingRotation },
			{ Format.Unlimited, ApiType.Type.RankBattleDoMatchingUnlimited },
			{ Format.Crossover, ApiType.Type.RankBattleDoMatchingCrossover },
		};

		private static readonly Dictionary<Format, ApiType.Type> FreeMatchingTypes = new Dictionary<Format, ApiType.Type> {
			{ Format.Rotation, ApiType.Type.FreeBattleDoMatchingRotation },
			{ Format.Unlimited, ApiType.Type.FreeBattleDoMatchingUnlimited },
			{ Format.PreRotation, ApiType.Type.FreeBattleDoMatchingPreRotation },
			{ Format.Crossover, ApiType.Type.FreeBattleDoMatchingCrossover },
		};

		public override void onFirstStart()
		{
			DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
			DoMatchingTask task = new DoMatchingTask(GetMatchingType(dataMgr.m_BattleType, Data.CurrentFormat));
			task.SetParameter(dataMgr.SelectDeckData);
			UIManager.GetInstance().OnReadyViewScene();
			UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result => {
				// The opponent's leader, and its class, whose AI deck the battle plays.
				dataMgr.SetEnemyCharaId(task.EnemyCharaId);
				dataMgr.LoadEnemyClassData();
				// CreateBattleMgr reads the network flag when the battle scene opens.
				GameMgr.GetIns().IsNetworkBattle = true;
				UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle);
			}));
		}

		/// <summary>
		/// The tournament matches as a rank match while IsRankMatching is set, else in its own
		/// battle; the colosseum's final stage has its own matching, its other rounds match as a
		/// rank match.
		/// </summary>
		private static ApiType.Type GetMatchingType(DataMgr.BattleType battleType, Format format)
		{
			switch (battleType) {
			case DataMgr.BattleType.Competition:
				return Data.ArenaData.CompetitionData.IsRankMatching ? ApiType.Type.CompetitionBattleDoMatchingRankMatch : ApiType.Type.CompetitionBattleDoMatching;
			case DataMgr.BattleType.ColosseumNormal:
			case DataMgr.BattleType.ColosseumHof:
			case DataMgr.BattleType.ColosseumWindFall:
				return Data.ArenaData.ColosseumData.IsFinalRound() ? ApiType.Type.ColosseumDoMatching : ApiType.Type.ColosseumDoMatchingRankMatch;
			case DataMgr.BattleType.FreeBattle:
				return FreeMatchingTypes[format];
			default:
				return RankMatchingTypes[format];
			}
		}
	}
}
