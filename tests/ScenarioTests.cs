/*
 * Tests scenario pieces one at a time: a summary CSV, the temporary voice list and download, the
 * item window's fade and effects, message window data and two debug id dialogs. Each test instance
 * points Resources.RootPath at its own temporary folder and installs fresh resource and asset
 * managers. Dispose restores the root, clears the resource server variable and deletes the folder.
 * Run drives an engine coroutine to its end by hosting it on a Runner and waiting for a wrapper to
 * flag completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Cute;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Wizard;
using Wizard.ScenarioItemWindow;
using Xunit;

public class ScenarioTests : TestWorld
{
    /// <summary>
    /// An empty MonoBehaviour used only to start coroutines.
    /// </summary>
    public class Runner : MonoBehaviour
    {
    }

    /// <summary>
    /// A new Guid per test instance, in N format without hyphens, gives each test its own folder.
    /// </summary>
    readonly string _root = Path.Combine(Path.GetTempPath(), "scenario-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the root in use before the
    /// constructor replaces it.
    /// </summary>
    readonly string _savedRoot = Resources.RootPath;

    public ScenarioTests()
    {
        Resources.RootPath = _root;
        Toolbox.ResourcesManager = new Cute.ResourcesManager();
        Toolbox.AssetManager = new AssetManager();
    }

    public override void Dispose()
    {
        Resources.RootPath = _savedRoot;
        // The voice test sets this variable; clearing it keeps it out of later tests.
        Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", null);
        if (Directory.Exists(_root)) Directory.Delete(_root, true);
        base.Dispose();
    }

    void WriteResource(string path, string text)
    {
        string file = Path.Combine(_root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    static void Run(IEnumerator coroutine)
    {
        // Wrap yields the coroutine, which Unity runs as a nested coroutine to its end, and only
        // then sets done; Run fails if that takes past 600.
        bool done = false;
        var runner = new GameObject("runner").AddComponent<Runner>();
        runner.StartCoroutine(Wrap(coroutine, () => done = true));
        Assert.True(Engine.RunUntil(() => done, 600));
    }

    static IEnumerator Wrap(IEnumerator coroutine, Action finish)
    {
        yield return coroutine;
        finish();
    }

    [Fact]
    public void SummaryKeepsTheRowsOfItsClassByChapterAndSubChapter()
    {
        WriteResource("Story/Text/scenario_text_summary_5.csv",
            "class,chapter,sub,title,past,before,after\n" +
            "0,1,,Chapter 1,past 1,before 1,after 1\n" +
            "0,1,2,Chapter 1-2,past 12,before 12,after 12\n" +
            "3,4,,Class 3,past,before,after\n");

        var summary = new ScenarioSummary(5, null);

        Assert.True(summary.IsValid);
        Assert.Equal("Chapter 1", summary.GetData(1).Title);
        Assert.Equal("after 1", summary.GetData(1, StoryChapterData.SUB_CHAPTER_ALL).AfterSummary);
        Assert.Equal("before 12", summary.GetData(1, 2).BeforeSummary);
        Assert.Null(summary.GetData(4).Title);
    }

    [Fact]
    public void TemporaryVoicesOfBothHalvesAreListedOnceAndDownloaded()
    {
        BuildGameManagers();
        // The diff list names a diff file for the second half only.
        WriteResource("Story/ParamDiff/scenario_param_diff_list.csv", "name\nscenario_param_diff_1_0_2_2.csv\n");
        // The first half lists t01 and n01 on a command 3 row and t09 on a command 15 row; the
        // diff adds t01 again and t03.
        WriteResource("Story/Param/scenario_param_1_0_2_1.csv", "command,count,names\n3,2,t01,n01\n15,1,t09\n");
        WriteResource("Story/ParamDiff/scenario_param_diff_1_0_2_2.csv", "command,count,names\n3,2,t01,t03\n");
        var handles = Toolbox.AssetManager.GetAssetHandelDict();
        // The fourth argument carries the size, as TotalSize 100 matching t01 shows; n01 gets no
        // handle.
        handles["v/t/t01.acb"] = new AssetHandle("v/t/t01.acb", "", "", "100", "", "0");
        handles["v/t/t03.acb"] = new AssetHandle("v/t/t03.acb", "", "", "50", "", "0");
        handles["v/t/t09.acb"] = new AssetHandle("v/t/t09.acb", "", "", "70", "", "0");
        Directory.CreateDirectory(AssetManager.AssetFileDirectory + "/v/t");
        // t03 is already on disk.
        File.WriteAllText(AssetManager.AssetFileDirectory + "/v/t/t03.acb", "already here");

        ScenarioTemporaryVoice.DownloadInfo info = null;
        var scenario = new ScenarioTemporaryVoice.ScenarioInfo(1, null, 2, null, true);
        Run(ScenarioTemporaryVoice.GetDownloadInfoCoroutine(scenario, result => info = result));

        // Only t01 remains: listed once across both halves, with t03 on disk, t09 only on a
        // command 15 row and n01 not listed; the total is t01's 100.
        Assert.Equal(new List<string> { "v/t/t01.acb" }, info.AssetNames);
        Assert.Equal(100f, info.TotalSize);
        Assert.False(UIManager.GetInstance().IsInSceneCenterLoading);

        using (var server = new GameServerStandIn())
        {
            // Served under the a/ path of the resource server the download finds through
            // RESOURCE_SERVER_URL; the saved file must hold the served text.
            server.Put("a/v/t/t01.acb", "voice");
            Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", server.Url);
            bool finished = false;
            Run(ScenarioTemporaryVoice.DownloadCoroutine(info, () => finished = true));

            Assert.True(finished);
            Assert.Equal("voice", File.ReadAllText(AssetManager.AssetFileDirectory + "/v/t/t01.acb"));
        }
    }

    [Fact]
    public void ItemWindowFadesInItsImageAndShowsItsEffects()
    {
        var window = new GameObject("ItemWindow").AddComponent<ItemWindow>();
        var canvas = window.GetComponentInChildren<CanvasGroup>();
        var effect = new GameObject("sparkle");

        window.Init();
        window.EffectManager.RegisterEffects(new List<string> { "sparkle" }, new List<GameObject> { effect });
        window.SetItemImage("key");
        window.Show(true);
        // After two frames the image is set and the canvas is mid fade, with effects still off
        // until the fade ends.
        Engine.RunFrames(2);

        Assert.Equal("key", window.GetComponentInChildren<Image>().sprite.name);
        Assert.False(window.EffectManager.gameObject.activeSelf);
        Assert.True(canvas.alpha > 0f && canvas.alpha < 1f);

        // This wait is not asserted; the full alpha below confirms the fade ended.
        Engine.RunUntil(() => window.EffectManager.gameObject.activeSelf, 120);
        // Showing a registered effect activates it and parents it under the effect manager's first
        // child.
        window.EffectManager.Show("sparkle");
        Assert.Equal(1f, canvas.alpha);
        Assert.True(effect.activeSelf);
        Assert.Same(window.EffectManager.transform.GetChild(0), effect.transform.parent);

        // Hiding without a fade drops alpha to 0 at once and turns effects off.
        window.Hide(false);
        Assert.Equal(0f, canvas.alpha);
        Assert.False(window.EffectManager.gameObject.activeSelf);
    }

    [Fact]
    public void ItemWindowHiddenDuringAFadeInKeepsItsEffectsOff()
    {
        var window = new GameObject("ItemWindow").AddComponent<ItemWindow>();
        window.Init();

        window.Show(true);
        Engine.RunFrames(2);
        // A hide during the fade-in keeps effects off even 60 frames later.
        window.Hide(false);
        Engine.RunFrames(60);

        Assert.False(window.EffectManager.gameObject.activeSelf);
        Assert.Equal(0f, window.GetComponentInChildren<CanvasGroup>().alpha);
    }

    [Fact]
    public void MessageWindowDataKeepsMessageAndNarrationApart()
    {
        var data = new ScenarioMessageWindowData();
        data.SetName("Arisa");
        data.SetMessage("Hello", 3);
        // The narration set last decides the type, NarrationNoVoice for false, and the speed 5,
        // while Message and Name keep the earlier values.
        data.SetNarration("The wind blows.", 5, false);

        Assert.Equal(ScenarioMessageWindowData.WindowType.NarrationNoVoice, data.Type);
        Assert.Equal("Hello", data.Message);
        Assert.Equal("Arisa", data.Name);
        Assert.Equal(5, data.TypewriterEffectSpeed);
    }

    [Fact]
    public void DebugInputDialogsHandTheTypedIdsOnCutToTheirLimit()
    {
        var idDialog = new GameObject("IdDialog").AddComponent<DebugScenarioIdInputDialog>();
        var textDialog = new GameObject("TextIdDialog").AddComponent<DebugScenarioTextIdInputDialog>();
        // One frame passes before the inputs are looked up.
        Engine.Frame();
        var idInput = idDialog.GetComponentInChildren<UIInputWizard>();
        var textInput = textDialog.GetComponentInChildren<UIInputWizard>();
        idInput.characterLimit = 6;
        string scenarioId = null, textId = null;
        idDialog.SetScenarioIdChangeCallback(id => scenarioId = id);
        textDialog.SetTextIdChangeCallback(id => textId = id);

        idInput.value = "1_0_2_1x";
        // Submit cuts the value to the 6-character limit, 1_0_2_, and hands that to the callback;
        // the text id input has no limit set and hands its value on assignment, without Submit.
        idInput.Submit();
        textInput.value = "Text_0003";

        Assert.Equal("1_0_2_", scenarioId);
        Assert.Equal("1_0_2_", idInput.value);
        Assert.Equal("Text_0003", textId);
    }
}
