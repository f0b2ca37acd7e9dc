/*
 * Plays a scenario written into resource CSVs under the id ScenarioId computes for the selected
 * chapter and part. It then drives the Scenario view by tapping its background, clicking choice
 * labels, and pressing its hide and setting buttons. The view's non-public fields are read through
 * Field. StartScenario runs first in each test but the last, and returns once the first line has
 * finished typing. The shared Script branches on its choice, so the choice made decides which
 * text, fade and result the tests see.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The scenario view plays a scenario the test writes, in the loader's CSV format.</summary>
public class ScenarioPlayerTests : StoryWorld
{
    // Rows: command id, count, values by slot; an empty row ends a step. 36 narration, 15 message,
    // 35 choice (text, tag, result), 33 tag, 34 jump, 18 fade out black (seconds).
    const string Script = "command,count,values\n" +
        "36,1,n1\n\n" +
        "15,2,m1,t1\n\n" +
        "35,2,c1,yes\n35,3,c2,no,2\n\n" +
        "33,1,no\n15,2,m1,t_no\n34,1,end\n" +
        "33,1,yes\n15,2,m1,t_yes\n\n" +
        "18,1,0.5\n33,1,end\n\n";

    /// <summary>
    /// GetField with NonPublic finds fields declared on the object's runtime type, not private ones
    /// of its base classes; an unknown name leaves GetField null and GetValue throws.
    /// </summary>
    static T Field<T>(object obj, string name)
    {
        return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
    }

    ScenarioUI StartScenario()
    {
        // The chapter and the first half are set before the id is computed from info.Part, so the
        // resources are written under the id the view then plays.
        var info = SelectSection(UIManager.ViewScene.StoryChapterSelection);
        info.SetChapter(new StoryChapterData(LitJson.JsonMapper.ToObject(Chapter(1, 0))), null);
        info.SetPart(ScenarioPart.FirstHalf);
        var id = ScenarioId.GetScenarioId(7, null, 1, null, info.Part);
        WriteResource("Story/Param/scenario_param_" + id + ".csv", Script);
        // Text ids resolve to lines; message row m1 takes its speaker from name1, so t1 is shown
        // under Guard.
        WriteResource("Story/Text/scenario_text_" + id + ".csv", "id,text\nn1,Night falls.\nt1,Who goes there?\nc1,A friend\nc2,A foe\nt_yes,Welcome.\nt_no,Begone!\n");
        WriteResource("Story/Text/scenario_text_name.csv", "id,name\nname1,Guard\n");
        WriteResource("Story/Param/scenario_message.csv", "id,chara,name\nm1,-,name1\n");
        var view = Open<ScenarioUI>(UIManager.ViewScene.Scenario);
        // Typing is over once the TypewriterEffect, found even while inactive, is no longer
        // active; the first line is then shown in full.
        Assert.True(Engine.RunUntil(() => Field<Scenario>(view, "m_scenario") != null && MessageText(view) != "" && !view.GetComponentInChildren<TypewriterEffect>(true).isActive, 300));
        return view;
    }

    static string MessageText(ScenarioUI view)
    {
        return Field<UILabel>(Field<ScenarioMessageWindow>(view, "_messageWindow"), "_messageLabel").text;
    }

    /// <summary>
    /// Each tap calls the background's click handler directly with null and lets 2 frames pass; the
    /// tests count two taps for each step of the script.
    /// </summary>
    static void Tap(ScenarioUI view, int times = 2)
    {
        for (int i = 0; i < times; i++)
        {
            view.Background.GetColliderEventListener().onClick(null);
            Engine.RunFrames(2);
        }
    }

    static void Choose(ScenarioUI view, string textId)
    {
        // Single throws unless exactly one choice label is named after the text id.
        var button = view.ChoicesManager.GetComponentsInChildren<UILabel>().Single(x => x.name == textId).gameObject;
        UIEventListener.Get(button).onClick(button);
        Engine.RunFrames(2);
        // This wait is not asserted; a line still typing fails the caller's text check instead.
        Engine.RunUntil(() => !view.GetComponentInChildren<TypewriterEffect>(true).isActive, 300);
    }

    [Fact]
    public void PlaysNarrationMessageAndTheChosenBranchThenFades()
    {
        var view = StartScenario();
        Assert.Equal("Night falls.", MessageText(view));

        // Two taps end the narration step and bring up message t1 with its speaker.
        Tap(view);
        Assert.Equal("Who goes there?", MessageText(view));
        Assert.Equal("Guard", Field<UILabel>(Field<ScenarioMessageWindow>(view, "_messageWindow"), "_nameLabel").text);

        Tap(view);
        // The third step shows both choices; c1 carries tag yes, so the choice jumps to the yes
        // branch and the choices are cleared.
        Assert.Equal(new[] { "A friend", "A foe" }, view.ChoicesManager.GetComponentsInChildren<UILabel>().Select(x => x.text));
        Choose(view, "c1");
        Assert.Equal("Welcome.", MessageText(view));
        Assert.Empty(view.ChoicesManager.GetComponentsInChildren<UILabel>());

        // The yes branch runs into the fade out, so the black cover tweens to alpha 1; the log
        // keeps the three lines and no choice, and c1, having no result value, leaves
        // AplitalkScene01.
        Tap(view);
        Assert.Equal(1f, Field<GameObject>(view, "m_objFadeBlack").GetComponent<TweenAlpha>().to);
        Assert.Equal(new[] { "Night falls.", "Who goes there?", "Welcome." }, view.LogsManager.LogDatas.Select(x => x.Message));
        Assert.Equal(ScenarioResultType.AplitalkScene01, Field<Scenario>(view, "m_scenario").Result);
    }

    // The hide button hides the UI and pauses; a tap brings the UI back, and only the next taps go on.
    [Fact]
    public void UiHiddenByItsButtonComesBackAtATapBeforeTheLinesGoOn()
    {
        var view = StartScenario();
        var window = Field<ScenarioMessageWindow>(view, "_messageWindow").gameObject;
        // SendMessage calls the hide button's OnClick method.
        Field<GameObject>(view, "m_objHideUiBtn").SendMessage("OnClick");
        Assert.False(window.activeSelf);

        // One tap only brings the window back; the line is awaited again before the next two taps
        // reach the message.
        Tap(view, 1);
        Assert.True(window.activeSelf);
        Assert.True(Engine.RunUntil(() => MessageText(view) == "Night falls." && !view.GetComponentInChildren<TypewriterEffect>(true).isActive, 300));
        Tap(view);
        Assert.Equal("Who goes there?", MessageText(view));
    }

    // A line is typed over frames and waits for a tap once typed; the setting dialog's auto switch
    // turns the auto mode on, and the lines go on by themselves up to the choice.
    [Fact]
    public void SettingDialogsAutoSwitchLetsTheTypedLinesGoOnByThemselves()
    {
        var view = StartScenario();
        // 90 frames without a tap leave the first line on screen.
        Engine.RunFrames(90);
        Assert.Equal("Night falls.", MessageText(view));

        Field<GameObject>(view, "m_objSettingBtn").SendMessage("OnClick");
        var dialog = Dialogs().Single();
        var toggle = dialog.GetComponentsInChildren<UIToggle>().Single(x => x.name == "AUTO_MESSAGE");
        Assert.False(toggle.value);
        toggle.SendMessage("OnClick");
        // The switch writes its state to PlayerPrefsWrapper and shows the auto label before the
        // dialog is closed with its first button.
        Assert.True(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.AUTO_MESSAGE));
        Assert.True(Field<GameObject>(Field<ScenarioMessageWindow>(view, "_messageWindow"), "_autoPlayingLabel").activeSelf);
        dialog.ClickButton(0);

        // Seeing only "Who" shows the message is typed over frames and reached without taps; auto
        // mode then stops at the two choices with the line fully typed.
        Assert.True(Engine.RunUntil(() => MessageText(view) == "Who", 300));
        Assert.True(Engine.RunUntil(() => view.ChoicesManager.GetComponentsInChildren<UILabel>().Length == 2, 300));
        Assert.Equal("Who goes there?", MessageText(view));
    }

    [Fact]
    public void TheOtherChoiceJumpsPastTheFirstBranchAndTheFadeAndSetsItsResult()
    {
        var view = StartScenario();
        // Four taps cover two steps and bring up the choices.
        Tap(view, 4);
        Choose(view, "c2");

        // Tag no leads to its own message, then the jump to end passes over the yes branch and the
        // fade, so the tween target stays 0 and c2's result value gives Lose.
        Assert.Equal("Begone!", MessageText(view));
        Tap(view);
        Assert.Equal(0f, Field<GameObject>(view, "m_objFadeBlack").GetComponent<TweenAlpha>().to);
        Assert.Equal(ScenarioResultType.Lose, Field<Scenario>(view, "m_scenario").Result);
        Assert.Equal(new[] { "Night falls.", "Who goes there?", "Begone!" }, view.LogsManager.LogDatas.Select(x => x.Message));
    }

    [Fact]
    public void BackgroundItemEffectAndMovieCommandsUseTheAssetsTheScenarioLoaded()
    {
        var info = SelectSection(UIManager.ViewScene.StoryChapterSelection);
        info.SetChapter(new StoryChapterData(LitJson.JsonMapper.ToObject(Chapter(1, 0))), null);
        info.SetPart(ScenarioPart.FirstHalf);
        var id = ScenarioId.GetScenarioId(7, null, 1, null, info.Part);
        // 10 background, 39 item effect (name, shown), 25 movie.
        WriteResource("Story/Param/scenario_param_" + id + ".csv", "command,count,values\n10,1,forest\n39,2,spark,1\n25,1,opening\n36,1,n1\n\n");
        WriteResource("Story/Text/scenario_text_" + id + ".csv", "id,text\nn1,Night falls.\n");
        var view = Open<ScenarioUI>(UIManager.ViewScene.Scenario);
        // The assets are checked only once the narration after the three commands is shown.
        Assert.True(Engine.RunUntil(() => MessageText(view) == "Night falls.", 300));

        // The background sprite takes the command's value as its name, the effect is searched
        // among inactive transforms but must be active, and the movie name gets the Movie/ prefix.
        Assert.Equal("forest", Field<UnityEngine.UI.Image>(view.Background, "_backSprite").sprite.name);
        Assert.True(view.ItemWindow.EffectManager.GetComponentsInChildren<Transform>(true).Single(x => x.name.StartsWith("spark")).gameObject.activeSelf);
        Assert.Equal("Movie/opening", MovieManager.PlayingMovie);
    }
}
