/*
 * Checks the card master and the class characters. The card master is fetched from the server
 * during boot and read from the device's copy after a restart while the version stays the same.
 * The class characters are read from shipped data by the story and by the data manager.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The masters the program loads itself: the card master from the server, the class characters from the shipped data.</summary>
public class MastersTests : TestWorld
{
    const int Goblin = 100011010;

    static int CardMasterRequests(GameServerStandIn server)
    {
        return server.Received.Count(r => r.Key == "immutable_data/card_master");
    }

    [Fact]
    public void TheTitleFillsTheCardMasterFromTheServerThenReadsTheDevicesCopyWhileTheVersionIsTheSame()
    {
        using (var server = new GameServerStandIn())
        {
            // The cards in memory are cleared first, so the Goblin entry can only come from the
            // boot's fill.
            CardMaster.GetInstance().GetCardParameters().Clear();
            TitleStepsTests.BootToTitle(server);
            Assert.True(Engine.RunUntil(AtHome, 3000));

            CardParameter goblin = CardMaster.GetInstance().GetCardParameterFromId(Goblin);
            Assert.Equal(("Goblin", 1, 1, 2, "a"), (goblin.CardName, goblin.Cost, goblin.Atk, goblin.Life, goblin.CardHashId));
            Assert.Equal(1, CardMasterRequests(server));
            Assert.Equal("1", CardMaster.Version);

            // A restart: the cards in memory are gone, the server's version is the device's.
            CardMaster.GetInstance().GetCardParameters().Clear();
            SoftwareReset.exec();
            Assert.True(Engine.RunUntil(() => !AtHome(), 600));
            Assert.True(Engine.RunUntil(AtHome, 3000));

            // After the restart the request count is still 1, yet Goblin is found again, so the
            // cards came from the device's copy.
            Assert.Equal(1, CardMasterRequests(server));
            Assert.Equal("Goblin", CardMaster.GetInstance().GetCardParameterFromId(Goblin).CardName);
        }
    }

    [Fact]
    public void TheStoryFindsTheTutorialLeaderAndEachClassItsLeaderInTheShippedClassCharacters()
    {
        BuildGameManagers();
        var storyInfo = new Wizard.Story.SelectedStoryInfo(Wizard.Story.StoryType.MainStory);

        // Section character 500008 resolves to Arisa in class 1. Classes 1 to 8 each give a leader
        // whose clan has the same number.
        storyInfo.SetSectionChara(500008);

        Assert.Equal(("Arisa", 1), (storyInfo.SectionCharaData.chara_name, storyInfo.SectionClassId.Value));
        Assert.All(Enumerable.Range(1, 8), classId => Assert.Equal((CardBasePrm.ClanType)classId, GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classId).clan));
    }
}
