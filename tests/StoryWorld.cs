using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Story;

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
        Data.Master.ClassCharacterList.Clear();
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
}
