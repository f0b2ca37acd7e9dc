using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;

/// <summary>The game scene's managers, a server stand-in and a story section, for the story tests.</summary>
public abstract class StoryWorld : TestWorld
{
    protected readonly GameServerStandIn Server = new GameServerStandIn();
    readonly string _root = Path.Combine(Path.GetTempPath(), "story-tests-" + Guid.NewGuid().ToString("N"));
    readonly string _savedRoot = Resources.RootPath;

    protected StoryWorld()
    {
        // The shipped data, with what a test writes over it.
        foreach (var file in Directory.GetFiles(_savedRoot, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(_root, Path.GetRelativePath(_savedRoot, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Resources.RootPath = _root;
        CustomPreference.SetApplicationServerURL(Server.Url);
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        // The shipped leaders, with the section characters the tests' own chapters name.
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { chara_id = 11, class_id = 1, skin_id = 11, chara_name = "Arisa" });
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { chara_id = 12, class_id = 1, skin_id = 12, chara_name = "Luna" });
        Data.StorySection.DataList.Clear();
        Data.StoryInfo.ChapterDataList.Clear();
        WriteResource("Story/Text/scenario_text_summary_7.csv", "class,chapter,sub,title,past,before,after\n0,1,,1st Dawn,past 1,,\n0,2,,2nd Road,past 2,,\n0,3,,3rd Gate,past 3,,\n0,2,1,Side A,past 2a,,\n");
    }

    public override void Dispose()
    {
        Server.Dispose();
        Resources.RootPath = _savedRoot;
        if (Directory.Exists(_root)) Directory.Delete(_root, true);
        base.Dispose();
    }

    protected void WriteResource(string path, string text)
    {
        string file = Path.Combine(_root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    /// <summary>Section 7 chosen from the story page, shown by the given chapter selection scene.</summary>
    protected static SelectedStoryInfo SelectSection(UIManager.ViewScene view)
    {
        var section = new StorySectionData(7, "Section 7", false, view);
        Data.StorySection.DataList.Add(section);
        Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.MainStory);
        Data.SelectedStoryInfo.SetSection(7);
        return Data.SelectedStoryInfo;
    }

    /// <summary>A chapter as the story info API sends it; fields are JSON members to add.</summary>
    protected static string Chapter(int id, int clearStatus, string fields = "")
    {
        return "{\"chapter_id\":" + id + ",\"story_id\":" + (id * 100) + ",\"next_chapter_id\":" + (id + 1) + ",\"clear_status\":" + clearStatus + fields + "}";
    }

    protected const string Battle = ",\"exists_battle\":true,\"enemy_ai_id\":5,\"battle_settings\":[{\"deck_class_id\":1,\"deck_skin_id\":11,\"player_chara_id\":11,\"enemy_chara_id\":20,\"enemy_class_id\":2,\"enemy_ai_id\":5}]";

    protected void PutStoryInfo(params string[] chapters)
    {
        Server.Put("story/info", "{\"data_headers\":{\"result_code\":1},\"data\":{\"chapter_list\":[" + string.Join(",", chapters) + "]}}");
    }

    /// <summary>Opens the view scene from its prefab.</summary>
    protected static T Open<T>(UIManager.ViewScene scene) where T : UIBase
    {
        UIManager.GetInstance().ChangeViewScene(scene);
        return (T)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    protected static List<DialogBase> Dialogs()
    {
        return UnityEngine.Object.FindObjectsOfType<DialogBase>().ToList();
    }

    protected static string MessageText(ScenarioUI view)
    {
        var window = typeof(ScenarioUI).GetField("_messageWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        return ((UILabel)typeof(ScenarioMessageWindow).GetField("_messageLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).text;
    }

    /// <summary>Taps the scenario's background until it leaves its view scene; the lines shown on the way (once typed to their end).</summary>
    internal static List<string> TapThrough(ScenarioUI view)
    {
        var lines = new List<string>();
        var scene = UIManager.GetInstance().GetCurrentScene();
        Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300);
        Engine.RunUntil(() =>
        {
            if ((MessageText(view) == "" || !view.GetComponentInChildren<TypewriterEffect>(true).isActive) && !lines.Contains(MessageText(view))) lines.Add(MessageText(view));
            view.Background.GetColliderEventListener().onClick(null);
            Engine.RunFrames(30);
            return UIManager.GetInstance().GetCurrentScene() != scene || GameObject.Find("BattleResult") != null;
        }, 100);
        return lines;
    }

    /// <summary>
    /// The player's way from the story page to the first chapter's battle, on the shipped replies and
    /// scenario files: the section, the chapter, its summary, a deck and its confirmation, then the
    /// chapter's first half played in StoryBattle, whose end opens the battle.
    /// </summary>
    protected BattleControl PlayToTheBattle(out List<string> firstHalf)
    {
        Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.MainStory);
        Open<StorySelectPage>(UIManager.ViewScene.StorySelectPage);
        return PlayFromTheStoryPage(out firstHalf);
    }

    /// <summary>The program started from its boot (what the world built before is gone), to the home screen; false when it does not get there.</summary>
    protected bool BootToHome()
    {
        Engine.Reset();
        GameScenes.Register();
        return BootToHome(Server);
    }

    /// <summary>The home screen's item of the footer's button tapped.</summary>
    protected static MyPageItem TapFooter(MyPageMenu.MenuIndex index)
    {
        UIManager.GetInstance()._Footer._underButtons[(int)index].gameObject.SendMessage("OnClick");
        Engine.RunFrames(60);
        return MyPageMenu.Instance.MenuItems[(int)index];
    }

    /// <summary>PlayToTheBattle's way from the story page open.</summary>
    protected static BattleControl PlayFromTheStoryPage(out List<string> firstHalf)
    {
        var page = UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300);
        EventDelegate.Execute(page.GetComponentsInChildren<UIButton>().First(x => x.name.StartsWith("section_")).onClick);
        var view = (ChapterSelectionView)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 300);
        Engine.RunFrames(300);
        view.GetComponentsInChildren<ChapterObject>().Where(x => x.ChapterData != null).Select(x => x.GetComponentInChildren<FocusedChapterObjectParts>())
            .Single(x => x != null).GetComponentsInChildren<UIEventListener>().Single().SendMessage("OnClick");
        Dialogs().Single().ClickButton(0);
        ChooseDeck();
        Engine.RunUntil(() => UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.StoryBattle, 120);
        firstHalf = TapThrough((ScenarioUI)UIManager.GetInstance().GetUiBaseOfCurrentScene());
        return UIManager.GetInstance().GetUiBaseOfCurrentScene() as BattleControl;
    }

    /// <summary>The player taps the first deck the deck choice shows, then the confirmation's next button.</summary>
    protected static void ChooseDeck()
    {
        Engine.RunUntil(() => Dialogs().Any(d => d.Title == "Story_0018"), 120);
        // The deck table in view stands at the origin.
        var tile = Dialogs().Single(d => d.Title == "Story_0018").GetComponentsInChildren<UIGrid>().Single(g => g.transform.localPosition == Vector3.zero)
            .GetComponentInChildren<DeckUI>().gameObject;
        UIEventListener.Get(tile).onClick(tile);
        Engine.RunFrames(5);
        Dialogs().Single(d => d.Title == "Dia_DeckSelect_001_Title").ClickButton(0);
    }

    static void Tap(BattleManagerBase mgr, GameObject root)
    {
        mgr.TouchControl.Touch(new RaycastHit { collider = root.transform.Find(root.name == "Field" ? "FieldCollider" : "Collider").GetComponent<BoxCollider>() });
    }

    /// <summary>The player plays what it can (a tap on the card, then on its field) and attacks the leader with every follower, then ends the turn.</summary>
    static void PlayTurn(BattleControl view, BattleManagerBase mgr)
    {
        var me = mgr.BattlePlayer;
        foreach (var card in me.HandCardList.ToList().Where(c => mgr.CanPlay(c)))
        {
            Tap(mgr, card.BattleCardView.GameObject);
            Tap(mgr, me.Field);
        }
        foreach (var card in me.InPlayCards.ToList().Where(c => c.IsUnit && c.AttackableCount > 0))
        {
            Tap(mgr, card.BattleCardView.GameObject);
            Tap(mgr, mgr.BattleEnemy.Class.BattleCardView.GameObject);
        }
        view.TurnEndButton.SendMessage("OnClick");
    }

    /// <summary>Plays the battle of the view to its result dialog.</summary>
    internal static bool PlayToTheEnd(BattleControl view, System.Action eachFrame = null)
    {
        var mgr = BattleManagerBase.GetIns();
        return Engine.RunUntil(() =>
        {
            if (mgr.TurnPlayer == mgr.BattlePlayer && !mgr.IsBattleEnd) PlayTurn(view, mgr);
            eachFrame?.Invoke();
            return view.ResultDialog != null;
        }, 20000);
    }
}
