using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Title;
using Xunit;

public class TitleNameTests : TestWorld
{
    /// <summary>A first start (no name yet) at the title's name step; the name is typed into the view's input.</summary>
    static CreateNameDynamicView OpenNameView(GameServerStandIn server, string reply, string name = "Alice")
    {
        server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},\"user_info\":{\"name\":\"\"}}}");
        server.Put("account/update_name", reply);
        TitleStepsTests.BootToTitle(server);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CreateNameDynamicView>() != null, 600));
        var view = Object.FindObjectOfType<CreateNameDynamicView>();
        view.nameInput.value = name;
        return view;
    }

    static void Click(CreateNameDynamicView view, string button)
    {
        view.transform.Find(button).SendMessage("OnClick");
        Engine.RunFrames(20);
    }

    static ITitleProc Step()
    {
        return Toolbox.TitleUI.m_gameSetup.CurrentProc;
    }

    [Fact]
    public void FirstStartTakesTheTypedNameAndSendsIt()
    {
        using (var server = new GameServerStandIn())
        {
            Click(OpenNameView(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}"), "CreateButton");

            Assert.True(Engine.RunUntil(AtHome, 600));
            Assert.Equal("Alice", PlayerStaticData.UserName);
            Assert.Contains("Alice", server.Received.Single(r => r.Key == "account/update_name").Value);
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
        }
    }

    [Fact]
    public void RefusedNameCancelsTheStepAndKeepsTheView()
    {
        using (var server = new GameServerStandIn())
        {
            Click(OpenNameView(server, "{\"data_headers\":{\"result_code\":12},\"data\":{}}"), "CreateButton");

            Assert.IsType<UserNameInput>(Step());
            Assert.True(Step().IsCanceled);
            Assert.Equal("", PlayerStaticData.UserName);
            Assert.NotNull(Object.FindObjectOfType<CreateNameDynamicView>());
        }
    }

    [Fact]
    public void ClosingTheViewCancelsTheStep()
    {
        using (var server = new GameServerStandIn())
        {
            Click(OpenNameView(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}"), "CloseButton");

            Assert.True(Step().IsCanceled);
            Assert.False(Toolbox.TitleUI.m_gameSetup.IsRunning);
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
            Assert.DoesNotContain(server.Received, r => r.Key == "account/update_name");
        }
    }

    [Fact]
    public void NameTheReviewBansIsWipedAndNotSent()
    {
        using (var server = new GameServerStandIn())
        {
            EnvSDKHelper.SetWordCode("Ali", 201);
            try
            {
                var view = OpenNameView(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
                Click(view, "CreateButton");

                Assert.False(Step().IsFinished || Step().IsCanceled);
                Assert.DoesNotContain(server.Received, r => r.Key == "account/update_name");
                Assert.Equal("", view.nameInput.value);
                Assert.Equal("Nt_ChangeName_002", Object.FindObjectOfType<DialogBase>().Text);
            }
            finally
            {
                EnvSDKHelper.Reset();
            }
        }
    }
}
