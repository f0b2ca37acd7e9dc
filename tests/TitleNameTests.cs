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
        // The load reply has an empty user name, and the tests then expect the title to open the
        // name view before it goes on.
        server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},\"user_info\":{\"name\":\"\"}}}");
        // The update_name reply comes from the caller, so each test chooses whether the name is
        // accepted or refused.
        server.Put("account/update_name", reply);
        // Both replies are put before the boot, so they are already there when the boot's requests
        // reach the server.
        TitleStepsTests.BootToTitle(server);
        // Assert.True fails the test if the view has not appeared within the limit of 600.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CreateNameDynamicView>() != null, 600));
        var view = Object.FindObjectOfType<CreateNameDynamicView>();
        // The name is written straight into the input's value; no keys are typed.
        view.nameInput.value = name;
        return view;
    }

    static void Click(CreateNameDynamicView view, string button)
    {
        // Find looks up the named child under the view, and OnClick is sent to it as a real tap
        // would be. The 20 frames that follow give the request and its reply time to finish before
        // the caller asserts.
        view.transform.Find(button).SendMessage("OnClick");
        Engine.RunFrames(20);
    }

    /// <summary>A tap on the title (its full-screen tap area).</summary>
    static void TapTitle()
    {
        // Sends one tap and runs only 5 frames, so callers that wait for a result still have to
        // run until it appears.
        Toolbox.TitleUI.transform.Find("TapArea").SendMessage("OnClick");
        Engine.RunFrames(5);
    }

    static ITitleProc Step()
    {
        // Tests read the setup's current proc to learn which step is active and whether it was
        // canceled or finished.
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
            // Single needs exactly one update_name request, and its body must contain the typed
            // name.
            Assert.Contains("Alice", server.Received.Single(r => r.Key == "account/update_name").Value);
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
        }
    }

    // From the boot: the refused name's view stays open over the title (a tap starts no second
    // one); the name it then takes is stored and the steps go on from it to the home screen.
    [Fact]
    public void RefusedNameKeepsTheViewAndTheNextNameGoesOnToTheHomeScreen()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},\"user_info\":{\"name\":\"\"}}}");
            // Code 12 is the refusal; the view is expected to stay open after it.
            server.Put("account/update_name", "{\"data_headers\":{\"result_code\":12},\"data\":{}}");
            // This test skips BootToTitle: only the server URL is set before the boot scene is
            // built, and it waits with the longer limit of 3000.
            CustomPreference.SetApplicationServerURL(server.Url);
            BuildBootScene();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CreateNameDynamicView>() != null, 3000));
            var view = Object.FindObjectOfType<CreateNameDynamicView>();
            view.nameInput.value = "Alice";
            Click(view, "CreateButton");

            // After the refusal the current proc is still UserNameInput, now canceled, and the
            // name is left empty.
            Assert.IsType<UserNameInput>(Step());
            Assert.True(Step().IsCanceled);
            Assert.Equal("", PlayerStaticData.UserName);
            TapTitle();
            // Same plus Single proves the tap built no second view and left the first one in
            // place.
            Assert.Same(view, Object.FindObjectsOfType<CreateNameDynamicView>().Single());
            Assert.False(Toolbox.TitleUI.m_gameSetup.IsRunning);

            // The refusal's dialog is closed with its first button before the retry.
            Object.FindObjectOfType<DialogBase>().ClickButton(0);
            // The reply is switched to acceptance, and the same view instance sends the second
            // try.
            server.Put("account/update_name", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
            Click(view, "CreateButton");

            Assert.True(Engine.RunUntil(AtHome, 600));
            Assert.Equal("Alice", PlayerStaticData.UserName);
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
            // The two update_name requests alongside a single load/index show that the retry did
            // not load again.
            Assert.Equal(2, server.Received.Count(r => r.Key == "account/update_name"));
            Assert.Single(server.Received, r => r.Key == "load/index");
        }
    }

    [Fact]
    public void ClosingTheViewCancelsTheStepAndATapOnTheTitleAsksAgain()
    {
        using (var server = new GameServerStandIn())
        {
            // This reply would accept the name, but the view is closed, so nothing is sent.
            Click(OpenNameView(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}"), "CloseButton");

            Assert.True(Step().IsCanceled);
            Assert.False(Toolbox.TitleUI.m_gameSetup.IsRunning);
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
            Assert.DoesNotContain(server.Received, r => r.Key == "account/update_name");

            // Two taps in one frame: one sign-up and one run.
            Toolbox.TitleUI.transform.Find("TapArea").SendMessage("OnClick");
            // The tap above runs no frames, so it falls in the same frame as this one.
            TapTitle();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CreateNameDynamicView>() != null, 600));
            // Single fails if the two taps opened two views.
            var view = Object.FindObjectsOfType<CreateNameDynamicView>().Single();
            view.nameInput.value = "Alice";
            Click(view, "CreateButton");

            Assert.True(Engine.RunUntil(AtHome, 600));
            Assert.Equal("Alice", PlayerStaticData.UserName);
            // Two sign-ups: one from the boot and one from the taps together.
            Assert.Equal(2, server.Received.Count(r => r.Key == "sdk/sign_up"));
        }
    }

    // Taps on the title all through the first sign-in start no second sign-in, run or name view.
    [Fact]
    public void TapsDuringTheSignInStartNothingMore()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},\"user_info\":{\"name\":\"\"}}}");
            server.Put("account/update_name", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
            TitleStepsTests.BootToTitle(server);
            // The test waits for TitleUI first, because Find on a null TitleUI would throw.
            Assert.True(Engine.RunUntil(() => Toolbox.TitleUI != null, 600));
            // The loop taps once per frame until the view exists, at most 600 times.
            for (int i = 0; i < 600 && Object.FindObjectOfType<CreateNameDynamicView>() == null; i++) {
                Toolbox.TitleUI.transform.Find("TapArea").SendMessage("OnClick");
                Engine.RunFrames(1);
            }
            // The extra frames give a second view time to appear before Single checks that there
            // is only one.
            Engine.RunFrames(20);
            var view = Object.FindObjectsOfType<CreateNameDynamicView>().Single();
            view.nameInput.value = "Alice";
            Click(view, "CreateButton");

            Assert.True(Engine.RunUntil(AtHome, 600));
            Assert.Null(Object.FindObjectOfType<CreateNameDynamicView>());
            foreach (var path in new[] { "check/click_game", "sdk/sign_up", "load/index" }) {
                Assert.Single(server.Received, r => r.Key == path);
            }
        }
    }

    [Fact]
    public void NameTheReviewBansIsWipedAndNotSent()
    {
        using (var server = new GameServerStandIn())
        {
            // Registers code 201 for "Ali" with the helper; the default name "Alice" contains it.
            EnvSDKHelper.SetWordCode("Ali", 201);
            try
            {
                var view = OpenNameView(server, "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
                Click(view, "CreateButton");

                // Neither finished nor canceled means the step is still waiting for a name.
                Assert.False(Step().IsFinished || Step().IsCanceled);
                Assert.DoesNotContain(server.Received, r => r.Key == "account/update_name");
                // The input is emptied, and the dialog's text equals the key Nt_ChangeName_002.
                Assert.Equal("", view.nameInput.value);
                Assert.Equal("Nt_ChangeName_002", Object.FindObjectOfType<DialogBase>().Text);
            }
            finally
            {
                // Reset runs in finally so the word code does not carry over into later tests,
                // even when an assert fails.
                EnvSDKHelper.Reset();
            }
        }
    }
}
