using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The title's data transfer button: its settings and binding from the server, the address dialog, data_translate/set.</summary>
public class WidgetsDataTranslateTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    /// <summary>A first start held at the title's name step, where the transfer button is tapped; its address dialog opens.</summary>
    NtDataTranslateInput OpenAddressDialog()
    {
        NtDataTranslateManager.GetInstance().TranslateInfo = null;
        server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},\"user_info\":{\"name\":\"\"}}}");
        TitleStepsTests.BootToTitle(server);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Wizard.CreateNameDynamicView>() != null, 600));

        Toolbox.TitleUI.GetComponentInChildren<NtDataTranslate>().BtnTranslate.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>() != null, 600));
        Engine.Frame();
        return UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>();
    }

    static DialogBase DialogOf(NtDataTranslateInput input)
    {
        return input.GetComponentInParent<DialogBase>();
    }

    [Fact]
    public void TitleButtonSendsTheTypedAddress()
    {
        var input = OpenAddressDialog();
        Assert.Equal("Data transfer", Toolbox.TitleUI.GetComponentInChildren<NtDataTranslate>().TxtTranslate.text);
        // The tap came before the settings and binding were there: it was replayed once they came.
        Assert.Equal(2, server.Received.Count(r => r.Key == "data_translate/info"));

        input.InputEmail1.value = "player@example.com";
        input.InputEmail2.value = "player@example.com";
        DialogOf(input).ClickButton(0);

        Assert.True(Engine.RunUntil(() => NtDataTranslateManager.GetInstance().isTranslate, 300));
        Assert.Contains("player@example.com", server.Received.Single(r => r.Key == "data_translate/set").Value);
        Assert.Equal("player@example.com", NtDataTranslateManager.GetInstance().curBindEmail);
    }

    /// <summary>From the boot, a returning player taps the button while the title signs in; the title stays with the address dialog open.</summary>
    NtDataTranslateInput TapTheButtonWhileTheTitleSignsIn()
    {
        NtDataTranslateManager.GetInstance().TranslateInfo = null;
        CustomPreference.SetApplicationServerURL(server.Url);
        BuildBootScene();
        Assert.True(Engine.RunUntil(() => Toolbox.TitleUI != null, 3000));
        Engine.Frame();
        Assert.False(Toolbox.TitleUI.m_gameSetup.IsRunning);
        Toolbox.TitleUI.GetComponentInChildren<NtDataTranslate>().BtnTranslate.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>() != null, 600));
        Engine.RunFrames(300);

        Assert.True(Toolbox.TitleUI.m_gameSetup.IsFinished);
        Assert.Equal(UIManager.ViewScene.Title, UIManager.GetInstance().GetCurrentScene());
        return UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>();
    }

    // The title goes on to the home screen once the address is sent.
    [Fact]
    public void TitleStaysWhileTheAddressDialogIsOpenThenGoesHome()
    {
        var input = TapTheButtonWhileTheTitleSignsIn();
        input.InputEmail1.value = "player@example.com";
        input.InputEmail2.value = "player@example.com";
        DialogOf(input).button1.gameObject.SendMessage("OnClick");

        Assert.True(Engine.RunUntil(AtHome, 600));
        Assert.Equal("Player", Wizard.PlayerStaticData.UserName);
        Assert.Contains("player@example.com", server.Received.Single(r => r.Key == "data_translate/set").Value);
    }

    // The address dialog closed by its close button sends nothing, and the title goes on to the home screen.
    [Fact]
    public void AddressDialogClosedSendsNothingAndTheTitleGoesHome()
    {
        DialogOf(TapTheButtonWhileTheTitleSignsIn()).closeButton.gameObject.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(AtHome, 600));
        Assert.DoesNotContain(server.Received, r => r.Key == "data_translate/set");
    }

    [Fact]
    public void AddressCheckShowsItsTipAndTheDialogStaysOpenUntilAValidAddressIsSent()
    {
        var input = OpenAddressDialog();
        input.InputEmail1.value = "player@example";
        Assert.Equal("This is not a mail address.", input.TxtEmailTip.text);
        input.InputEmail1.value = "player@example.com";
        Assert.Equal("", input.TxtEmailTip.text);
        input.InputEmail2.value = "other@example.com";
        Assert.Equal("The two addresses differ.", input.TxtEmailTip.text);

        var dialog = DialogOf(input);
        dialog.ClickButton(0);
        Engine.RunFrames(20);

        // The error shows in front of the address dialog, which stays open with what was typed.
        var error = UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single(d => d.Text == "The two addresses differ.");
        Assert.Same(input, UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>());
        Assert.Equal("other@example.com", input.InputEmail2.value);
        Assert.DoesNotContain(server.Received, r => r.Key == "data_translate/set");

        error.ClickButton(0);
        input.InputEmail2.value = "player@example.com";
        dialog.ClickButton(0);
        Engine.RunFrames(2);
        Assert.Null(UIManager.GetInstance().GetComponentInChildren<NtDataTranslateInput>());
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "data_translate/set"), 300));
    }
}
