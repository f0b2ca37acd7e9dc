using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.UI;
using Xunit;

/// <summary>Jobs 2 to 4: class info UIs, battle log, Spine figure, watch mode and the defeat hint.</summary>
public class BattleUiTests : BattleWorld
{
    private GameObject LoadClassInfo(ClassInfomationUIBase ui, string prefab, params string[] labels)
    {
        Prefab("UI/Battle/HandCount", ("Label", With(typeof(UILabel))), ("Icon", With(typeof(UISprite))), ("TextureActivity", With(typeof(UITexture))));
        Prefab(prefab, new[] { ("", With(typeof(WizardUIButton), typeof(BoxCollider))), ("ChainSprite", With()), ("PPSprite", With(typeof(UISprite))) }
            .Concat(labels.Select(l => (l, With(typeof(UILabel))))).ToArray());
        var parent = new GameObject("Status");
        ui.LoadResources(parent.transform, true).Play();
        ui.SetUpEvent(Me);
        ui.ShowInfomation();
        return ui.GetInfomationUI();
    }

    [Fact]
    public void DragonInfoCountsDownToAwakening()
    {
        var info = LoadClassInfo(new DragonInfomationUI(Me, Me.BattleView, 1, 1), "UI/Battle/ClassInfomation_4", "Label_1", "Label_2");
        var count = info.transform.Find("Label_2").GetComponent<UILabel>();
        Assert.Equal("7", count.text);

        Me.AddPpTotal(4);
        Assert.Equal("3", count.text);
        Me.AddPpTotal(3);
        Assert.False(count.gameObject.activeSelf);
    }

    [Fact]
    public void ElfInfoCountsThisTurnsPlaysAndTheHand()
    {
        var info = LoadClassInfo(new ElfInfomationUI(Me, Me.BattleView, 1, 1), "UI/Battle/ClassInfomation_1", "Label");
        var count = info.transform.Find("Label").GetComponent<UILabel>();
        var card = Card(Me, null);
        Me.AddHandCard(card);
        Me.PlayCard(card);
        Assert.Equal("1", count.text);
        Me.TurnEnd();
        Assert.Equal("0", count.text);
    }

    [Fact]
    public void HandCountTurnsYellowFromSevenAndRedAtNine()
    {
        Assert.Equal(Color.white, ClassInfomationUIBase.GetHandCardCountColor(6));
        Assert.NotEqual(Color.white, ClassInfomationUIBase.GetHandCardCountColor(7));
        Assert.NotEqual(ClassInfomationUIBase.GetHandCardCountColor(7), ClassInfomationUIBase.GetHandCardCountColor(9));
        Assert.Equal(Color.white, ClassInfomationUIBase.GetHandCardCountColor(10));
    }

    [Fact]
    public void LogButtonCancelsTheSelectionAndListsTheLog()
    {
        Mgr.TouchControl = new TouchControl(Mgr);
        Me.PlayerBattleView.IsSelecting = true;
        BattleLogManager.GetInstance().Entries.Add("played");
        var button = new GameObject("BattleLogButton").AddComponent<BattleLogButton>();
        Engine.Frame();
        button.GetComponentsInChildren<UIButton>(true).First().gameObject.SendMessage("OnClick");

        Assert.Equal(1, Mgr.TouchControl.SelectCancelCount);
        var items = BattleLogManager.GetInstance().ShownItems;
        Assert.Equal("played", items.Single().GetComponentsInChildren<UILabel>(true).First().text);
    }

    [Fact]
    public void SpineFigureWearsTheClassCharactersFaces()
    {
        Resources.RegisterPrefab("ClassChara/Spine/100", () =>
        {
            var root = new GameObject("class_100");
            new GameObject("AnimationTransform").transform.SetParent(root.transform, false);
            var figure = new GameObject("Figure");
            figure.transform.SetParent(root.transform, false);
            figure.AddComponent<MeshRenderer>();
            figure.AddComponent<Animator>();
            var skeleton = figure.AddComponent<Spine.Unity.SkeletonMecanim>().skeleton;
            skeleton.Data.Skins.Add(new Spine.Skin("skin_01"));
            skeleton.Data.Skins.Add(new Spine.Skin("skin_02"));
            return root;
        });
        var character = new ClassCharacterBase(true);
        character.Load("100", new GameObject("Wrap").transform);

        character.ChangeFace(ClassCharaPrm.FaceType.skin_02);
        Assert.Equal("skin_02", character.Spine._skeletonMecanim.skeleton.Skin.Name);
        character.ChangeFace(ClassCharaPrm.FaceType.skin_04);
        Assert.Equal("skin_02", character.Spine._skeletonMecanim.skeleton.Skin.Name);
    }

    [Fact]
    public void WatcherSeesTheDetailOfAnOpponentsChoiceCardButCannotAct()
    {
        GameMgr.GetIns().IsWatchBattle = true;
        var touch = new WatchTouchControl(Mgr, new BattleCamera(), new BackGroundBase());
        var choice = Card(Foe, Foe.PlayerBattleView.SelectCardList);
        var collider = new GameObject("Collider").AddComponent<BoxCollider>();
        collider.transform.SetParent(choice.BattleCardView.Transform, false);

        touch.Touch(new RaycastHit { collider = collider });

        Assert.Same(choice, touch.DetailCard);
        Assert.Same(choice, touch.CurrentProcessor.Card);
        Assert.False(touch.CanAttack);
        touch.notAttackFlag = false;
        Assert.True(touch.CanAttack);
    }

    [Fact]
    public void WatchTurnTimerNeverRunsOut()
    {
        var button = new NullTurnEndButtonUi();
        var timer = new WatchTurnEndTimeController(Mgr, Me, button);
        timer.Update(TurnEndTimeController.TURN_TIME + 1f);

        Assert.Equal(TurnEndTimeController.TURN_TIME, timer.RemainTime);
        Assert.False(timer.IsTurnEndedByTime);
        button._isButtonForcedOff = true;
        Assert.False(button._isButtonForcedOff);
        Assert.Null(button.GetTurnEndButton());
        Assert.Equal(Vector3.zero, button.GetBtnPosition());
    }

    [Fact]
    public void DefeatHintIsTheFirstWhoseConditionsAllHold()
    {
        PlayerStaticData.UserRankHigh = 6;
        PlayerStaticData.UserRankCardDeckWinRate = 0.456f;
        Assert.Equal(3, BattleFailedNtManager.GetInstance().getBattleFailContent().id);

        PlayerStaticData.UserRankCardDeckWinRate = 0.4f;
        var hint = BattleFailedNtManager.GetInstance().getBattleFailContent();
        Assert.Equal(new[] { 101, 102 }, hint.contentIds);
        Assert.Equal("Battle_Fail_Rank", BattleFailedNtManager.GetInstance().getBattleJumpItem(102).text_id);
    }
}
