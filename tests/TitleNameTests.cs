using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Title;
using Xunit;

public class TitleNameTests : TestWorld
{
    static UserNameInput StartNameStep(GameServerStandIn server, string reply)
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        Engine.RunFrames(1);
        CustomPreference.SetApplicationServerURL(server.Url);
        server.Put("account/update_name", reply);
        PlayerStaticData.UserName = "";
        var step = new UserNameInput(new GameObject("Title").AddComponent<TitleUI>());
        step.Start();
        var view = Object.FindObjectOfType<CreateNameDynamicView>();
        view.nameInput.value = "Alice";
        view.OnClickCreate();
        Engine.RunUntil(() => step.IsFinished || step.IsCanceled, 60);
        return step;
    }

    [Fact]
    public void FirstStartTakesTheTypedNameAndSendsIt()
    {
        using (var server = new GameServerStandIn())
        {
            var step = StartNameStep(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
            Engine.RunFrames(1);

            Assert.True(step.IsFinished);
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
            var step = StartNameStep(server, "{\"data_headers\":{\"result_code\":12},\"data\":{}}");

            Assert.True(step.IsCanceled);
            Assert.Equal("", PlayerStaticData.UserName);
            Assert.NotNull(Object.FindObjectOfType<CreateNameDynamicView>());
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
                var step = StartNameStep(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}");

                Assert.False(step.IsFinished || step.IsCanceled);
                Assert.DoesNotContain(server.Received, r => r.Key == "account/update_name");
                Assert.Equal("", Object.FindObjectOfType<CreateNameDynamicView>().nameInput.value);
                Assert.Equal("Nt_ChangeName_002", Object.FindObjectOfType<DialogBase>().Text);
            }
            finally
            {
                EnvSDKHelper.Reset();
            }
        }
    }
}
