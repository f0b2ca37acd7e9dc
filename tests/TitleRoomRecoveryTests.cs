/*
 * Boots to the title with a load reply whose room_recovery_status is 1. The player agrees in the
 * RoomRecovery step's dialog, and the test checks that the room is rebuilt from the
 * get_recovery_params reply and connected.
 */
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;
using Wizard.Title;
using Xunit;

/// <summary>The title's room recovery step: the player agrees and the room battle is reconnected.</summary>
public class TitleRoomRecoveryTests : TestWorld
{
    [Fact]
    public void AgreedRoomRecoveryReconnectsToTheRoomServer()
    {
        using (var server = new GameServerStandIn())
        {
            // The static controller and the joined flag are cleared so that the room read
            // afterwards can only be the one this run builds.
            RoomBase.ConnectController = null;
            OCFastCompetitionManager.GetInstance().IsJoined = false;
            server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":100},"
                + "\"user_info\":{\"name\":\"P\"},\"account_delete_status\":0,\"room_recovery_status\":1}}");
            // The params give room "4321", is_owner 0, a node URL and a gathering_info object.
            server.Put("open_room/get_recovery_params", "{\"data_headers\":{\"result_code\":1},\"data\":{\"room_id\":\"4321\",\"is_owner\":0,"
                + "\"node_url\":\"ws://localhost/node\",\"battle_type\":1,\"deck_format\":1,\"battle_rule\":1,\"gathering_info\":{\"id\":7}}}");
            TitleStepsTests.BootToTitle(server);

            // The test waits until the current proc is RoomRecovery and its dialog is shown.
            Assert.True(Engine.RunUntil(() => Toolbox.TitleUI != null && Toolbox.TitleUI.m_gameSetup.CurrentProc is RoomRecovery && Object.FindObjectOfType<DialogBase>() != null, 600));
            var setup = Toolbox.TitleUI.m_gameSetup;
            // The first button is the player's agreement.
            Object.FindObjectOfType<DialogBase>().ClickButton(0);
            Assert.True(Engine.RunUntil(() => setup.IsFinished, 600));

            var room = RoomBase.ConnectController;
            // Room id, owner flag and gathering all follow the params: is_owner 0 gives IsOwner
            // false.
            Assert.Equal("4321", room.RoomID);
            Assert.False(room.IsOwner);
            Assert.True(room.Parameter.IsEnableTurnSelect && room.IsGathering);
            Assert.True(room.NetworkAgent.IsConnected);
            Assert.True(UIManager.GetInstance().IsRoomRecovery);
            // After recovery the loaded status is back to 0.
            Assert.Equal(0, Data.Load.data.RoomRecoveryStatus);
            Assert.Contains("open_room/get_recovery_params", server.Received.Select(r => r.Key));
        }
    }
}
