using System.Reflection;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Xunit;

/// <summary>The opening story view: taps walk it from the typed text to the next scene.</summary>
public class StoryPrologueTests : StoryWorld
{
    static T Field<T>(Prologue prologue, string name)
    {
        return (T)typeof(Prologue).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prologue);
    }

    [Fact]
    public void TapsFinishTheTextStartTheSequenceAndGoToTheScenario()
    {
        Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.MainStory);
        Data.SelectedStoryInfo.SetSectionChara(11);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Prologue);
        var view = (Prologue)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        var tapIcon = Field<UISprite>(view, "TapIcon");
        var typeWriter = Field<TypewriterEffect>(view, "m_PrologueTypeWriter");

        Assert.True(Engine.RunUntil(() => typeWriter.gameObject.activeSelf, 300));
        Assert.Equal("Arisa", Field<ClassInfoParts>(view, "_classInfo").GetComponentInChildren<UILabel>(true).text);
        var bgArea = Field<UIButton>(view, "BgArea");
        EventDelegate.Execute(bgArea.onClick);
        Assert.True(tapIcon.gameObject.activeSelf);
        EventDelegate.Execute(bgArea.onClick);
        Assert.False(tapIcon.gameObject.activeSelf);
        Engine.RunFrames(2);
        EventDelegate.Execute(bgArea.onClick);

        Assert.Equal(UIManager.ViewScene.Scenario, UIManager.GetInstance().GetCurrentScene());
    }
}
