/*
 * Tests for the battle item's room invites, which come from friend_battle/invitation_list and are
 * served by a GameServerStandIn. OpenInviteList boots to home and opens the room match card's
 * invite list dialog. The theory edits the shipped invite list and makes open_room/enter_room
 * fail, then checks whether the badge, menu root and MyPageMenu flag are cleared.
 */
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The room invites of friend_battle/invitation_list: marked on the home screen's battle item, listed and joined.</summary>
public class MyPageInviteTests : TestWorld
{
    static T Get<T>(object target, string field)
    {
        // Unlike the other Get helpers, this one looks only at non-public fields declared on
        // MyPageItemBattle itself. A name it cannot find makes GetField return null, and calling
        // GetValue on that throws.
        return (T)typeof(MyPageItemBattle).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    // From the home screen: the room match card, its join button, the invite list button, a row.
    static MyPageItemBattle OpenInviteList(GameServerStandIn server)
    {
        Assert.True(BootToHome(server));
        var item = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        // Card panel 2 is the room match card. Clicking it and then the join button shows the
        // invite menu only when invites exist, which the next assertion checks.
        item.CardPanelList[2].GetComponent<UIButton>().OnClick();
        Get<UIButton>(item, "_roomJoinButton").OnClick();
        Assert.True(Get<GameObject>(item, "_roomInviteMenuRoot").activeSelf);
        Get<UIButton>(item, "_roomInviteReceiveButton").OnClick();
        // The list dialog is created asynchronously, so the test waits up to 60 frames for it.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<RoomInviteReceiveDialog>() != null, 60));
        return item;
    }

    [Fact]
    public void TheShippedInvitesAreMarkedListedAndARoomIsJoinedFromTheList()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenInviteList(server);
            Assert.True(Get<GameObject>(item, "_inviteIconCardPanel").activeSelf);
            var rows = Object.FindObjectOfType<RoomInviteReceiveDialog>().GetComponentsInChildren<UIButton>();
            // Each row's label shows the invite's room id, in the order of the reply.
            Assert.Equal(new[] { "23456", "34567" }, rows.Select(r => r.GetComponent<UILabel>().text));

            rows[1].OnClick();
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 60));
            // Single also proves the join was sent only once.
            Assert.Contains("\"room_id\":\"34567\"", server.Received.Single(r => r.Key == "open_room/enter_room").Value);
            Assert.Null(Object.FindObjectOfType<RoomInviteReceiveDialog>());
        }
    }

    // A failed join from the only invite clears the marks and the list; with another invite left they stay.
    [Theory]
    [InlineData("{\"room_id\":\"23456\"}", true)]
    [InlineData("{\"room_id\":\"23456\"},{\"room_id\":\"34567\"}", false)]
    public void AFailedJoinClearsTheInvitesOnlyWhenItWasTheLastOne(string rooms, bool cleared)
    {
        using (var server = new GameServerStandIn())
        {
            // The shipped pair of invites is replaced by the InlineData rooms, either one invite
            // or the same two.
            server.Put("friend_battle/invitation_list", ShippedReply("friend_battle/invitation_list").Replace("{\"room_id\":\"23456\"},{\"room_id\":\"34567\"}", rooms));
            // result_code 201 makes every join fail.
            server.Put("open_room/enter_room", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");
            var item = OpenInviteList(server);
            Object.FindObjectOfType<RoomInviteReceiveDialog>().GetComponentInChildren<UIButton>().OnClick();
            Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "open_room/enter_room"), 60));
            // Ten frames give the failure handling time to finish before the flags are read.
            Engine.RunFrames(10);

            Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
            // When cleared is true the flag and both roots must all be off; when it is false they
            // all stay on.
            Assert.Equal(cleared, !MyPageMenu.Instance.IsEnableRoomInvite);
            Assert.Equal(cleared, !Get<GameObject>(item, "_inviteIconCardPanel").activeSelf);
            Assert.Equal(cleared, !Get<GameObject>(item, "_roomInviteMenuRoot").activeSelf);
        }
    }
}
