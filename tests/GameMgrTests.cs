/*
 * Checks what GameMgr builds and feeds: the battle and recovery managers its match flags pick,
 * that a made battle manager is kept, the class tutorial manager, its object manager's UI
 * container, a mail request through TaskManager, and the focus and flick state driven by engine
 * messages and frames. The flags are set after CreateIns and before CreateBattleMgr, which is
 * where the manager is chosen.
 */
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard.Battle.Recovery;
using Wizard.Battle.Tutorial;
using Xunit;

public class GameMgrTests : TestWorld
{
    /// <summary>
    /// Counts the replies it gets. StartMailTop is handed this object and the name OnMailTop, so
    /// the method is reached by message and not called directly.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public int Replies;
        void OnMailTop() { Replies++; }
    }

    /// <summary>
    /// With the network flag on, AI is checked before replay and replay before watch. The second
    /// row sets both replay and watch and still gets the replay manager. IsAdmin is set before the
    /// call and must afterwards equal watch &amp;&amp; !replay, so only the third row keeps it.
    /// </summary>
    [Theory]
    [InlineData(true, true, false, false, typeof(AINetworkBattleManager), typeof(AINetworkBattleRecoveryRecordManager))]
    [InlineData(true, false, true, true, typeof(NetworkReplayBattleMgr), typeof(NullRecoveryRecordManager))]
    [InlineData(true, false, false, true, typeof(NetworkWatchBattleMgr), typeof(NullRecoveryRecordManager))]
    [InlineData(true, false, false, false, typeof(NetworkStandardBattleMgr), typeof(NetworkBattleRecoveryRecordManager))]
    [InlineData(false, false, false, false, typeof(SingleBattleMgr), typeof(SingleBattleRecoveryRecordManager))]
    public void BattleManagerFollowsTheKindOfMatch(bool network, bool ai, bool replay, bool watch, System.Type manager, System.Type recovery)
    {
        GameMgr.CreateIns();
        var game = GameMgr.GetIns();
        game.IsNetworkBattle = network;
        game.IsAINetwork = ai;
        game.IsReplayBattle = replay;
        game.IsWatchBattle = watch;
        game.IsAdmin = true;

        game.CreateBattleMgr();

        Assert.IsType(manager, BattleManagerBase.GetIns());
        Assert.IsType(recovery, BattleManagerBase.GetIns().ContentsCreator.RecoveryRecordManager);
        Assert.Equal(watch && !replay, game.IsAdmin);
    }

    [Fact]
    public void ExistingManagerIsKeptUntilDestroyed()
    {
        GameMgr.CreateIns();
        var game = GameMgr.GetIns();
        game.CreateBattleMgr();
        var first = BattleManagerBase.GetIns();
        // The network flag would pick another manager, so getting the same instance shows the
        // second call does not replace the first.
        game.IsNetworkBattle = true;
        game.CreateBattleMgr();
        Assert.Same(first, BattleManagerBase.GetIns());
    }

    [Fact]
    public void ClassTutorialManagerFollowsTheClass()
    {
        GameMgr.CreateIns();
        // MIN gives the elf story tutorial manager. NONE has no manager, and the call throws
        // NotImplementedException.
        GameMgr.GetIns().SetClassTutorialBattleManager(CardBasePrm.ClanType.MIN);
        Assert.IsType<StoryTutorialElfBattleMgr>(BattleManagerBase.GetIns());
        Assert.Throws<System.NotImplementedException>(() => GameMgr.GetIns().SetClassTutorialBattleManager(CardBasePrm.ClanType.NONE));
    }

    [Fact]
    public void UiContainersAreMadeOnceAndDisposeCleansTrackedChildren()
    {
        BuildGameManagers();
        var root = GameMgr.GetIns().m_GameManagerObj;
        var objMgr = GameMgr.GetIns().GetGameObjMgr();
        var container = objMgr.GetUIContainer();

        objMgr.CreateUIContainer();
        Assert.Same(container, objMgr.GetUIContainer());
        Assert.NotNull(objMgr.GetSubUICamera());
        Assert.Same(root.transform, container.transform.parent);

        // DisposeUIGameObj destroys only the children added through AddUIContainerChildPrefab. The
        // frame is run because Unity destroys objects at the end of a frame, and Unity's
        // overloaded equality reports a destroyed object as null.
        var tracked = objMgr.AddUIContainerChildPrefab(new GameObject("Panel"));
        var untracked = objMgr.AddUIContainerChild(new GameObject("Other"));
        objMgr.DisposeUIGameObj();
        Engine.RunFrames(1);

        Assert.True(tracked == null);
        Assert.False(untracked == null);
    }

    [Fact]
    public void TaskManagerSendsMailTopAndRepliesToSender()
    {
        using (var server = new GameServerStandIn())
        {
            // One reply reaches the receiver, and exactly one request is recorded, on gift/top.
            server.Put("gift/top", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
            CustomPreference.SetApplicationServerURL(server.Url);
            new GameObject("NetworkManager").AddComponent<NetworkManager>();
            var taskManager = new GameObject("TaskManager").AddComponent<TaskManager>();
            var receiver = new GameObject("Receiver").AddComponent<Receiver>();

            TaskManager.GetInstance().StartMailTop(receiver.gameObject, "OnMailTop", false);
            Engine.RunUntil(() => receiver.Replies > 0, 60);

            Assert.Equal(1, receiver.Replies);
            Assert.Equal("gift/top", server.Received.Single().Key);
        }
    }

    [Fact]
    public void FocusFollowsFocusAndPauseMessages()
    {
        BuildGameManagers();
        Engine.SendApplicationMessage("OnApplicationFocus", false);
        Assert.False(FocusMgr.HasFocus);
        // A pause message with false acts as a resume and gives focus back after it was lost. A
        // pause message with true takes focus away again.
        Engine.SendApplicationMessage("OnApplicationPause", false);
        Assert.True(FocusMgr.HasFocus);
        Engine.SendApplicationMessage("OnApplicationPause", true);
        Assert.False(FocusMgr.HasFocus);
        Engine.SendApplicationMessage("OnApplicationFocus", true);
    }

    [Fact]
    public void ReleaseFarFromThePressIsAFlickAndANearOneIsNot()
    {
        BuildGameManagers();
        var input = GameMgr.GetIns().GetInputMgr();

        // Presses at the origin on one Update and releases at the given x on the next, then reads
        // IsFlick after the release. 120 counts as a flick with vector (120, 0), and 10 does not.
        bool Swipe(float distance)
        {
            Input.mousePosition = Vector3.zero;
            Input.MouseButtonsHeld[0] = true;
            GameMgr.GetIns().Update();
            Input.mousePosition = new Vector3(distance, 0f, 0f);
            Input.MouseButtonsHeld[0] = false;
            GameMgr.GetIns().Update();
            return input.IsFlick();
        }

        Assert.True(Swipe(120f));
        Assert.Equal(new Vector2(120f, 0f), input.GetFlickVec());
        Assert.False(Swipe(10f));
    }
}
