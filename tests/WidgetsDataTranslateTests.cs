using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Xunit;

public class WidgetsDataTranslateTests : TestWorld
{
    static NtDataTranslateInfo Info()
    {
        return new NtDataTranslateInfo {
            isOpen = true, buttonTitle = "Transfer", rebindText = "Bound to {0}", ERROR_TITLE = "Error",
            emailAddressTip1 = "Addresses differ", emailAddressTip2 = "Not an address",
        };
    }

    static NtDataTranslateInput MakeInput()
    {
        NtDataTranslateManager.GetInstance().TranslateInfo = Info();
        BuildGameManagers();
        var input = new GameObject("Input").AddComponent<NtDataTranslateInput>();
        Engine.Frame();
        return input;
    }

    [Fact]
    public void AddressCheckShowsItsTip()
    {
        var input = MakeInput();
        input.InputEmail1.value = "player@example";
        Assert.Equal("Not an address", input.TxtEmailTip.text);
        input.InputEmail1.value = "player@example.com";
        Assert.Equal("", input.TxtEmailTip.text);
        input.InputEmail2.value = "other@example.com";
        Assert.Equal("Addresses differ", input.TxtEmailTip.text);
    }

    [Fact]
    public void OnlyAValidAddressIsUploaded()
    {
        var input = MakeInput();
        int sent = 0;
        input.InputEmail1.value = "player@example.com";
        input.UpLoadEmail(() => sent++);
        Assert.Equal(0, sent);
        Assert.Equal("Addresses differ", UIManager.GetInstance().GetComponentInChildren<DialogBase>().Text);

        input.InputEmail2.value = "player@example.com";
        input.UpLoadEmail(() => sent++);
        Assert.Equal(1, sent);
        Assert.Equal("player@example.com", input.EmailAddress);
    }

    [Fact]
    public void ClickBeforeDataIsReadyIsReplayed()
    {
        using var server = new GameServerStandIn();
        CustomPreference.SetApplicationServerURL(server.Url);
        server.Put("sdk/sign_up", "{\"data_headers\":{\"result_code\":1},\"data\":{\"viewer_id\":1,\"short_udid\":2,\"session_id\":\"s\"}}");
        server.Put("data_translate/info", "{\"data_headers\":{\"result_code\":1},\"data\":{\"email_address\":\"me@example.com\"}}");
        NtDataTranslateManager.GetInstance().TranslateInfo = Info();
        BuildBootScene();
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance() != null && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage, 600));
        var translate = new GameObject("Translate").AddComponent<NtDataTranslate>();
        Engine.Frame();

        translate.BtnTranslate.SendMessage("OnClick");
        DialogBase Bound() => UIManager.GetInstance().GetComponentsInChildren<DialogBase>().FirstOrDefault(d => d.Text == "Bound to me@example.com");
        Assert.Null(Bound());
        Assert.True(Engine.RunUntil(() => Bound() != null, 600));
        Assert.Equal("Transfer", translate.TxtTranslate.text);
        Assert.Equal(2, server.Received.Count(r => r.Key.Contains("data_translate/info")));
    }
}
