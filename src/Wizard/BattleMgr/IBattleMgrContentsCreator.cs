/*
 * Supplies what a battle manager needs during setup: a random seed, recovery and recovery-record
 * managers, and factories for the resource manager, effect manager and phase creator.
 */
using Wizard.Battle.Recovery;
using Wizard.Battle.Resource;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.Phase;

namespace Wizard.BattleMgr
{
    public interface IBattleMgrContentsCreator
    {
        int RandomSeed { get; }
        IRecoveryManager RecoveryManager { get; }
        IRecoveryRecordManager RecoveryRecordManager { get; }
        IBattleResourceMgr CreateResourceMgr();
        VfxMgr CreateVfxMgr();
        /// <summary>
        /// Receives the battle manager itself, so the phase creator is built from an existing
        /// manager.
        /// </summary>
        IPhaseCreator CreatePhaseCreator(BattleManagerBase battleMgr);
    }
}
