// Stand-in for the game's battle engine (not the real engine): the parts of a single battle rebuilt from its records;
// the recovered battle keeps its record again.
using Wizard.Battle.Recovery;

namespace Wizard.BattleMgr
{
	public class RecoverySingleBattleMgrContentsCreator : BattleMgrContentsCreatorBase
	{
		/// <summary>The recovered battle's kind.</summary>
		public class Recovery
		{
			public DataMgr.BattleType BattleType;
		}

		public Recovery RecoveryManager { get; }
		private readonly SetupConditionInfo _setupConditionInfo;

		public RecoverySingleBattleMgrContentsCreator(DataMgr.BattleType battleType, SetupConditionInfo setupConditionInfo)
			: base(new SingleBattleRecoveryRecordManager())
		{
			RecoveryManager = new Recovery { BattleType = battleType };
			_setupConditionInfo = setupConditionInfo;
		}

		public SetupConditionInfo GetSetupConditionInfo()
		{
			return _setupConditionInfo;
		}
	}
}
