using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The contest quiz vote items: the item vote's count picker and the vote it sends.</summary>
public class ActivitiesContestTests : ActivitiesWorld
{
    readonly ContestQuizzesItemInfo root;
    readonly ContestQuizzesPlayerInfo player;
    readonly ContestQuizzesVoteItem item;

    public ActivitiesContestTests()
    {
        server.Put("contest_quizzes/vote", Reply("{}"));
        var manager = ContestQuizzesManager.GetInstance();
        manager.currencyId = 900;
        player = new ContestQuizzesPlayerInfo { playerId = 7, playerName = "P", rate = 12.5f };
        root = new ContestQuizzesItemInfo { voteId = 3, voteType = ContestQuizzesItemInfo.VoteType.USE_ITEM, minVoteNum = 5, maxVoteNum = 105, endTime = System.DateTime.UtcNow.AddDays(1) };
        root.playerList.Add(player);
        item = new GameObject("ContestQuizzesVoteItem").AddComponent<ContestQuizzesVoteItem>();
        item.setInfo(root, player);
    }

    ContestQuizzesVoteByItem PressVote()
    {
        item.transform.Find("_btnVote").GetComponent<UIButton>().OnClick();
        return Object.FindObjectOfType<ContestQuizzesVoteByItem>();
    }

    [Fact]
    public void ItemVoteOfTheMostHeldSendsThatCountAndSpendsIt()
    {
        Data.Load.data._exchangeCurrency[900] = 30;
        var picker = PressVote();
        picker.transform.Find("_buttonMax").gameObject.SendMessage("OnClick");

        Object.FindObjectOfType<DialogBase>().OnClickButton(0);
        Engine.RunUntil(() => root.votePlayerId != 0, 60);

        Assert.Contains("\"vote_num\":30", server.Received.Last(r => r.Key == "contest_quizzes/vote").Value);
        Assert.Equal(7, root.votePlayerId);
        Assert.Equal(0, Data.Load.data._exchangeCurrency[900]);
    }

    [Fact]
    public void ItemVoteCannotBeSentWithFewerItemsThanTheMinimum()
    {
        Data.Load.data._exchangeCurrency[900] = 4;
        PressVote();

        Object.FindObjectOfType<DialogBase>().OnClickButton(0);
        Engine.RunFrames(10);

        Assert.DoesNotContain(server.Received, r => r.Key == "contest_quizzes/vote");
        Assert.Equal(0, root.votePlayerId);
    }

    [Fact]
    public void VoteSliderIsCappedAtTheItemsHeld()
    {
        Data.Load.data._exchangeCurrency[900] = 30;
        var picker = PressVote();

        picker.OnBtnSlider(0.5f);

        Assert.Equal("30", picker.transform.Find("_labelTradeNumTotalProgress").GetComponent<UILabel>().text);
    }
}
