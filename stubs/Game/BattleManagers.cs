// Stand-in for the game's battle engine (not the real engine): the battle managers that GameMgr
// picks for each kind of match. Each one is the battle stand-in as built (the contents creator kept).
using UnityEngine;
using Wizard.Battle.Recovery;

public abstract partial class BattleManagerBase
{
    private static BattleManagerBase _ins;

    /// <summary>The contents creator this manager was built with; null for the puzzle manager.</summary>
    public Wizard.BattleMgr.BattleMgrContentsCreatorBase ContentsCreator { get; private set; }

    public BattleEnemy BattleEnemy { get; set; }

    public GameObject BtlUIContainer { get; set; }

    protected BattleManagerBase(Wizard.BattleMgr.BattleMgrContentsCreatorBase contentsCreator)
    {
        ContentsCreator = contentsCreator;
        _ins = this;
    }

    /// <summary>The manager built last.</summary>
    /// <summary>True once the battle's setting info was cleared for the next battle.</summary>
    public bool IsBattleSettingInfoCleared { get; private set; }

    public void OnBattleSettingInfoClearIsNullClear()
    {
        IsBattleSettingInfoCleared = true;
    }

    public static BattleManagerBase GetIns()
    {
        return _ins;
    }
}

public partial class BattlePlayerBase
{
    public MonoBehaviour StatusPanelControl { get; set; }
}

public class EnemyStatusPanelControl : MonoBehaviour
{
    public float AnchorRatio { get; private set; }

    public void SetAnchorParamByRatio(float ratio)
    {
        AnchorRatio = ratio;
    }
}

public class SingleBattleMgr : BattleManagerBase
{
    public SingleBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { }
}

public class PuzzleBattleManager : BattleManagerBase
{
    public PuzzleBattleManager() : base(null) { }
}

public class NetworkStandardBattleMgr : NetworkBattleManagerBase
{
    public NetworkStandardBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { }
}

public class AINetworkBattleManager : NetworkStandardBattleMgr
{
    public AINetworkBattleManager(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { }
}

public class NetworkReplayBattleMgr : BattleManagerBase
{
    public NetworkReplayBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { }
}

public partial class NetworkWatchBattleMgr : BattleManagerBase
{
    public NetworkWatchBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { }
}

namespace Wizard.Battle.Tutorial
{
    public class Tutorial1BattleMgr : SingleBattleMgr { public Tutorial1BattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class Tutorial2BattleMgr : SingleBattleMgr { public Tutorial2BattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class Tutorial3BattleMgr : SingleBattleMgr { public Tutorial3BattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialElfBattleMgr : SingleBattleMgr { public StoryTutorialElfBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialRoyalBattleMgr : SingleBattleMgr { public StoryTutorialRoyalBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialWitchBattleMgr : SingleBattleMgr { public StoryTutorialWitchBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialDragonBattleMgr : SingleBattleMgr { public StoryTutorialDragonBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialNecromancerBattleMgr : SingleBattleMgr { public StoryTutorialNecromancerBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialVampireBattleMgr : SingleBattleMgr { public StoryTutorialVampireBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialBishopBattleMgr : SingleBattleMgr { public StoryTutorialBishopBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
    public class StoryTutorialNemesisBattleMgr : SingleBattleMgr { public StoryTutorialNemesisBattleMgr(Wizard.BattleMgr.BattleMgrContentsCreatorBase c) : base(c) { } }
}

namespace Wizard.BattleMgr
{
    /// <summary>Builds a battle's contents; holds the recovery record manager it was given.</summary>
    public abstract class BattleMgrContentsCreatorBase
    {
        public IRecoveryRecordManager RecoveryRecordManager { get; private set; }

        protected BattleMgrContentsCreatorBase(IRecoveryRecordManager recoveryRecordManager)
        {
            RecoveryRecordManager = recoveryRecordManager;
        }
    }

    public class StandardBattleMgrContentsCreator : BattleMgrContentsCreatorBase { public StandardBattleMgrContentsCreator(IRecoveryRecordManager r) : base(r) { } }
    public class NetworkBattleMgrContentsCreator : BattleMgrContentsCreatorBase { public NetworkBattleMgrContentsCreator(IRecoveryRecordManager r) : base(r) { } }
    public class StandardTutorialBattleMgrContentsCreator : BattleMgrContentsCreatorBase { public StandardTutorialBattleMgrContentsCreator(IRecoveryRecordManager r) : base(r) { } }
    public class MidBattleTutorialBattleMgrContentsCreator : BattleMgrContentsCreatorBase { public MidBattleTutorialBattleMgrContentsCreator(IRecoveryRecordManager r) : base(r) { } }
    public class WithMulliganTutorialBattleMgrContentsCreator : BattleMgrContentsCreatorBase { public WithMulliganTutorialBattleMgrContentsCreator(IRecoveryRecordManager r) : base(r) { } }
}

namespace Wizard.Battle.Recovery
{
    /// <summary>Keeps the records a battle can be recovered from.</summary>
    public interface IRecoveryRecordManager
    {
    }

    public class NullRecoveryRecordManager : IRecoveryRecordManager { }
    public class SingleBattleRecoveryRecordManager : RecoveryRecordManagerBase { }
    public class NetworkBattleRecoveryRecordManager : RecoveryRecordManagerBase { }
    public class AINetworkBattleRecoveryRecordManager : RecoveryRecordManagerBase { }
}
