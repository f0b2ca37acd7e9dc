using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>A story chapter's battle, reached as the player reaches it (StoryWorld.PlayToTheBattle), played against the computer; a practice battle.</summary>
public class BattleFlowTests : StoryWorld
{
    private BattleControl _view;
    private BattleManagerBase _mgr;

    public BattleFlowTests()
    {
        LoadCardMaster();
        BattleLogManager.Reset();
    }

    /// <summary>The shipped story's first chapter, to its battle.</summary>
    private void StartStoryBattle()
    {
        _view = PlayToTheBattle(out _);
        _mgr = BattleManagerBase.GetIns();
    }

    [Fact]
    public void StoryBattlePlaysToItsEndAgainstTheComputer()
    {
        StartStoryBattle();
        Assert.Equal(40, _mgr.BattleEnemy.DeckCardList.Count + _mgr.BattleEnemy.HandCardList.Count);
        int enemyPlays = 0;
        _mgr.BattleEnemy.OnAddPlayCardAfterEvent += () => enemyPlays++;
        var knightBuffed = false;

        var aiTagged = false;
        Assert.True(PlayToTheEnd(_view, () =>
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
    }

    [Fact]
    public void RetryRunsTheBattleResultProcessingAndStartsTheBattleAgain()
    {
        StartStoryBattle();
        Assert.True(PlayToTheEnd(_view));

        _view.ResultDialog.OnClickButton(0);
        ChooseDeck();
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl again && again != _view, 300));

        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.True(_view.IsBattleEnded);
        Assert.Equal(2, Server.Received.Count(x => x.Key == "story/start"));
        Assert.NotSame(_mgr, BattleManagerBase.GetIns());
        Assert.Equal(1, Data.SelectedStoryInfo.ChapterCharaId);
    }

    [Fact]
    public void PracticeBattlePlaysTheChosenDeckAgainstTheClassAIAndGoesHome()
    {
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
        Assert.True(PlayToTheEnd(_view));
        _view.ResultDialog.OnClickButton(0);

        Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
    }
}
