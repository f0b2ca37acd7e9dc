// Stand-in for the game's battle engine (not the real engine): the battle found saved at the title.
namespace Wizard.Battle.Recovery
{
	/// <summary>The saved single battle to recover, or null when there is none.</summary>
	public class BattleRecovery
	{
		/// <summary>Read from the battle's record (RecoveryRecordManagerBase) when asked, so a record deleted by an earlier step is not recovered.</summary>
		public Wizard.BattleMgr.RecoverySingleBattleMgrContentsCreator SingleBattleRecoveryContentsCreator
		{
			get { return RecoveryRecordManagerBase.ReadSingleBattle(); }
		}
	}
}
