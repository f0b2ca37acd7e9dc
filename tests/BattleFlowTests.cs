using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;
using static CompetitionTests;

/// <summary>A story chapter's battle, reached as the player reaches it (StoryWorld.PlayToTheBattle), played against the computer; a practice battle and a rank or free match from the home screen.</summary>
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
            // The Goblin's play bonus is its AI deck's own tag (Csv/ai/deck_1), not a basic one.
            aiTagged |= _mgr.EnemyAI.CurrentVirtualField?.AllyHandCards.Any(c => c.BaseId == 100011010 && c.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus) != null) == true;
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

        _view.ResultDialog.ClickButton(0);
        ChooseDeck();
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl again && again != _view, 300));

        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.True(_view.IsBattleEnded);
        Assert.Equal(2, Server.Received.Count(x => x.Key == "story/start"));
        Assert.NotSame(_mgr, BattleManagerBase.GetIns());
        Assert.Equal(1, Data.SelectedStoryInfo.ChapterCharaId);
    }

    /// <summary>The home screen, on the item of the footer's button tapped.</summary>
    private static MyPageMenu OpenHomeItem(MyPageMenu.MenuIndex index)
    {
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = 0 });
        var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Assert.True(Engine.RunUntil(() => menu.IsSetupComplete, 300));
        UIManager.GetInstance()._Footer._underButtons[(int)index].gameObject.SendMessage("OnClick");
        Engine.RunFrames(60);
        return menu;
    }

    /// <summary>The battle the program opened; its opponent of class 2 plays a shipped AI deck, told by its count of one card.</summary>
    private void AssertTheBattleIsAgainstClass2(int cardId, int count)
    {
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl view && view != _view, 300));
        _view = (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        _mgr = BattleManagerBase.GetIns();
        var enemyCards = _mgr.BattleEnemy.DeckCardList.Concat(_mgr.BattleEnemy.HandCardList).ToList();
        Assert.Equal((2, 40, count), (_mgr.BattleEnemy.Class.CharaId, enemyCards.Count, enemyCards.Count(c => c.CardId == cardId)));
        Assert.Equal(2, GameMgr.GetIns().GetDataMgr().GetEnemyClassId());
    }

    [Fact]
    public void PracticeBattleIsFoughtAgainstTheAISettingOfTheClassAndDifficultyChosenAfterTheDeck()
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        Assert.True(BootToHome());
        var item = (MyPageItemSoroPlay)TapFooter(MyPageMenu.MenuIndex.SoloPlay);
        item.CardPanelList[1].GetComponent<UIButton>().OnClick();
        EventDelegate.Execute(Get<UIButton>(item, "_practiceBattleButton").onClick);
        ViewsTests.ChooseTheDeck();

        // The class selection, for the opponent's class; then its difficulties from practice/info.
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is NtDeckCreatePage && UIManager.GetInstance().IsReadyViewScene, 300));
        var page = UIManager.GetInstance().GetUiBaseOfCurrentScene();
        page.GetComponentsInChildren<UIGrid>(true).First(g => g.name == "_classButtonGrid").GetComponentsInChildren<ClassSelectionButton>()
            .Single(b => b.ClassCharacterMasterData.class_id == 2).gameObject.SendMessage("OnClick");
        page.GetComponentsInChildren<UIButton>(true).Single(b => b.name == "_decideButton").gameObject.SendMessage("OnClick");
        var drumroll = Object.FindObjectOfType<UIDrumroll>();
        Assert.Equal("Beginner", Get<UILabel>(drumroll, "_label").text);
        drumroll.GetComponentInParent<DialogBase>().ClickButton(0);

        // "Beginner": the practice AI setting's row for class 2 and difficulty 1 names ai/deck_3, in place of the class's ai/deck_2.
        AssertTheBattleIsAgainstClass2(100011050, 20);
        var start = LitJson.JsonMapper.ToObject(Server.Received.Single(r => r.Key == "practice/start").Value);
        Assert.Equal((1, 2, 1), ((int)start["deck_no"], (int)start["cpu_enemy_class_id"], (int)start["cpu_difficulty"]));
        Assert.All(_mgr.BattlePlayer.HandCardList, c => Assert.InRange(c.CardId, 100011020, 100011030));
        Assert.True(PlayToTheEnd(_view));
        _view.ResultDialog.ClickButton(0);
        Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
        // The footer the class selection hid is back on the home screen.
        Assert.True(UIManager.GetInstance()._Footer.gameObject.activeSelf);
    }

    [Fact]
    public void RankMatchIsAgainstTheMatchedClassAndItsResultLeadsToTheNextMatch()
    {
        Server.Put("deck/info", ViewsTests.DeckInfo(Format.Rotation));
        var item = OpenHomeItem(MyPageMenu.MenuIndex.Battle).MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        EventDelegate.Execute(Get<UIButton>(item, "_rankMatchButton").onClick);
        EventDelegate.Execute(Get<UIButton>(Get<object>(item, "_rankMatchLayouts"), "RotationButton").onClick);
        ViewsTests.ChooseTheDeck();
        AssertTheBattleIsAgainstClass2(100011040, 10);
        var first = _view;
        Assert.True(PlayToTheEnd(_view));

        _view.ResultDialog.ClickButton(0);
        ViewsTests.ChooseTheDeck();

        AssertTheBattleIsAgainstClass2(100011040, 10);
        Assert.True(first.IsBattleEnded);
        Assert.Equal(2, Server.Received.Count(r => r.Key == "rotation_rank_battle/do_matching"));
    }

    /// <summary>The player only ends its turns, until the opponent's followers defeat it; the result dialog.</summary>
    private DialogBase LoseTheBattle()
    {
        Assert.True(Engine.RunUntil(() =>
        {
            if (_mgr.TurnPlayer == _mgr.BattlePlayer && !_mgr.IsBattleEnd) _view.TurnEndButton.SendMessage("OnClick");
            return _view.ResultDialog != null;
        }, 20000));
        return _view.ResultDialog;
    }

    [Fact]
    public void AMatchsEndIsReportedToItsFormatsFinishWhoseRankReplyPicksTheDefeatHint()
    {
        // The shipped decks, with cards: a deck without any is not offered for a match.
        Server.Put("deck/info", ShippedReply("deck/info").Replace("\"card_id_array\":[]", "\"card_id_array\":[" + string.Join(",", Enumerable.Repeat("100011010,100011020,100011030,100011040", 10)) + "]"));
        // A losing streak of three; the deck's win rate fails the first hint's other condition.
        Server.Put("rotation_rank_battle/finish", ShippedReply("rotation_rank_battle/finish").Replace("\"continue_lose\":0", "\"continue_lose\":3"));
        // A rank of 6 in the home reply: the first hint's rank condition holds.
        Server.Put("mypage/index", ShippedReply("mypage/index").Replace("\"data\":{", "\"data\":{\"user_rank_list\":[{\"format\":2,\"rank\":6,\"battle_point\":0,"
            + "\"battle_point_each_rank\":0,\"next_rank_exp\":0,\"master_point\":0,\"is_master_rank\":0,\"is_max_rank\":0}],"));
        Assert.True(BootToHome());
        var item = TapFooter(MyPageMenu.MenuIndex.Battle);
        EventDelegate.Execute(Get<UIButton>(item, "_rankMatchButton").onClick);
        EventDelegate.Execute(Get<UIButton>(Get<object>(item, "_rankMatchLayouts"), "RotationButton").onClick);
        ViewsTests.ChooseTheDeck();
        AssertTheBattleIsAgainstClass2(100011040, 10);

        var result = LoseTheBattle();
        Assert.False((bool)LitJson.JsonMapper.ToObject(Server.Received.Single(r => r.Key == "rotation_rank_battle/finish").Value)["is_win"]);
        Assert.Equal("Battle_Fail_Streak", result.Text);

        // The next match's reply: the deck won 40%, so all the first hint's conditions hold.
        Server.Put("rotation_rank_battle/finish", ShippedReply("rotation_rank_battle/finish").Replace("0.5", "0.4"));
        result.ClickButton(0);
        ViewsTests.ChooseTheDeck();
        AssertTheBattleIsAgainstClass2(100011040, 10);
        Assert.Equal("Battle_Fail_Deck\nBattle_Fail_Rank", LoseTheBattle().Text);
        Assert.Equal(0.4f, PlayerStaticData.UserRankCardDeckWinRate);

        // Home, then a free match of the unlimited format: its own finish, whose reply leaves the rank match's.
        var rankFinish = Data.RankMatchFinish;
        _view.ResultDialog.ClickButton(1);
        Assert.True(Engine.RunUntil(AtHome, 300));
        item = TapFooter(MyPageMenu.MenuIndex.Battle);
        EventDelegate.Execute(Get<UIButton>(item, "_freeMatchButton").onClick);
        EventDelegate.Execute(Get<UIButton>(item, "_unlimitedButtonFreeMatch").onClick);
        ViewsTests.ChooseTheDeck();
        AssertTheBattleIsAgainstClass2(100011040, 10);
        LoseTheBattle();
        Assert.False((bool)LitJson.JsonMapper.ToObject(Server.Received.Single(r => r.Key == "unlimited_free_battle/finish").Value)["is_win"]);
        Assert.Same(rankFinish, Data.RankMatchFinish);
    }
}
