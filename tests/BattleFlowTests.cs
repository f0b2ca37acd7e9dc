using System.Linq;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection;
using Xunit;

/// <summary>A story battle opened by the view scene the starters change to, played to its end against the computer, and its result.</summary>
public class BattleFlowTests : TestWorld
{
    private readonly GameServerStandIn _server = new GameServerStandIn();
    private BattleControl _view;
    private BattleManagerBase _mgr;

    public BattleFlowTests()
    {
        Cute.CustomPreference.SetApplicationServerURL(_server.Url);
        new GameObject("NetworkManager").AddComponent<Cute.NetworkManager>();
        BuildGameManagers();
        LoadCardMaster();
        BattleLogManager.Reset();
        Data.Master.ClassCharacterList.Clear();
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { chara_id = 11, class_id = 1, skin_id = 100, chara_name = "Arisa" });
    }

    public override void Dispose()
    {
        _server.Dispose();
        base.Dispose();
    }

    /// <summary>Chapter 3 of section 7, with a fixed deck and a battle against AI 1, chosen and registered as StoryStarter does, then its battle scene.</summary>
    private void StartStoryBattle()
    {
        Data.StorySection.DataList.Clear();
        Data.StorySection.DataList.Add(new StorySectionData(7, "Section 7", false, UIManager.ViewScene.StoryChapterSelection));
        Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.MainStory);
        Data.SelectedStoryInfo.SetSection(7);
        Data.SelectedStoryInfo.SetSectionChara(11);
        var chapter = new StoryChapterData(JsonMapper.ToObject("{\"chapter_id\":3,\"story_id\":300,\"exists_battle\":true,\"is_fixed_deck\":true,\"enemy_ai_id\":1,\"battle_settings\":["
            + "{\"deck_class_id\":1,\"deck_skin_id\":11,\"player_chara_id\":11,\"enemy_chara_id\":20,\"enemy_class_id\":2,\"enemy_ai_id\":1}]}"));
        Data.SelectedStoryInfo.SetChapter(chapter, null);
        StoryChapterSelectionUtility.RegisterStoryBattleData(chapter.FindBattleSettingDataByPlayerCharaId(11));
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.StoryBattle);
        _view = (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        _mgr = BattleManagerBase.GetIns();
    }

    private void Tap(GameObject root)
    {
        _mgr.TouchControl.Touch(new RaycastHit { collider = root.transform.Find(root.name == "Field" ? "FieldCollider" : "Collider").GetComponent<BoxCollider>() });
    }

    /// <summary>The player plays what it can (a tap on the card, then on its field) and attacks the leader with every follower, then ends the turn.</summary>
    private void PlayTurn()
    {
        var me = _mgr.BattlePlayer;
        foreach (var card in me.HandCardList.ToList().Where(c => _mgr.CanPlay(c)))
        {
            Tap(card.BattleCardView.GameObject);
            Tap(me.Field);
        }
        foreach (var card in me.InPlayCards.ToList().Where(c => c.IsUnit && c.AttackableCount > 0))
        {
            Tap(card.BattleCardView.GameObject);
            Tap(_mgr.BattleEnemy.Class.BattleCardView.GameObject);
        }
        _view.TurnEndButton.SendMessage("OnClick");
    }

    private bool PlayToTheEnd(System.Action eachFrame = null)
    {
        return Engine.RunUntil(() =>
        {
            if (_mgr.TurnPlayer == _mgr.BattlePlayer && !_mgr.IsBattleEnd) PlayTurn();
            eachFrame?.Invoke();
            return _view.ResultDialog != null;
        }, 20000);
    }

    [Fact]
    public void StoryBattlePlaysToItsEndAgainstTheComputerAndReturnsToTheChapterSelection()
    {
        StartStoryBattle();
        Assert.Equal(40, _mgr.BattleEnemy.DeckCardList.Count + _mgr.BattleEnemy.HandCardList.Count);
        int enemyPlays = 0;
        _mgr.BattleEnemy.OnAddPlayCardAfterEvent += () => enemyPlays++;
        var knightBuffed = false;

        var aiTagged = false;
        Assert.True(PlayToTheEnd(() =>
        {
            knightBuffed |= _mgr.BattlePlayer.InPlayCards.Any(c => c.CardId == 100011030 && c.Atk == 3);
            aiTagged |= _mgr.EnemyAI.CurrentVirtualField?.AllyHandCards.Any(c => c.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus) != null) == true;
        }));

        Assert.True(_mgr.BattlePlayer.Class.Life <= 0 || _mgr.BattleEnemy.Class.Life <= 0);
        Assert.True(enemyPlays > 0);
        Assert.True(_mgr.EnemyAI.TurnCount > 1);
        Assert.Same(_mgr.BattlePlayer, _mgr.EnemyAI.OPPONENT);
        Assert.Same(_mgr.BattleEnemy, _mgr.EnemyAI.CurrentVirtualField.AllyBattlePlayer);
        Assert.True(knightBuffed);
        Assert.True(aiTagged);
        Assert.Contains(GameMgr.GetIns().GetEffectMgr().StartedEffects, e => e.ToString().StartsWith("CMN_CARD_DAMAGE"));
        _view.ResultDialog.OnClickButton(1);
        Assert.Equal(_mgr.IsPlayerWin == true ? UIManager.ViewScene.Scenario : UIManager.ViewScene.StoryChapterSelection, UIManager.GetInstance().GetCurrentScene());
    }

    [Fact]
    public void RetryRunsTheBattleResultProcessingAndStartsTheBattleAgain()
    {
        StartStoryBattle();
        Assert.True(PlayToTheEnd());

        _view.ResultDialog.OnClickButton(0);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl again && again != _view, 300));

        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.True(_view.IsBattleEnded);
        Assert.Contains("\"story_id\":300", _server.Received.Single(x => x.Key == "story/start").Value);
        Assert.NotSame(_mgr, BattleManagerBase.GetIns());
        Assert.Equal(11, Data.SelectedStoryInfo.ChapterCharaId);
    }

    [Fact]
    public void PracticeBattlePlaysTheChosenDeckAgainstTheClassAIAndGoesHome()
    {
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { chara_id = 1, class_id = 1, skin_id = 101, chara_name = "Elf" });
        var dataMgr = GameMgr.GetIns().GetDataMgr();
        dataMgr.m_BattleType = DataMgr.BattleType.Practice;
        var deck = new DeckData(Format.Rotation, DeckAttributeType.CustomDeck);
        deck.SetDeckID(4);
        deck.SetCardIdList(Enumerable.Repeat(100011020, 40).ToList(), false);
        DeckListUtility.DataMgrSaveLastSelectDeckData(deck);
        dataMgr.Load();
        dataMgr.SetEnemyCharaId(1);
        dataMgr.LoadEnemyClassData();
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle);
        _view = (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        _mgr = BattleManagerBase.GetIns();

        Assert.All(_mgr.BattlePlayer.HandCardList, c => Assert.Equal(100011020, c.CardId));
        Assert.True(PlayToTheEnd());
        _view.ResultDialog.OnClickButton(0);

        Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
    }
}
