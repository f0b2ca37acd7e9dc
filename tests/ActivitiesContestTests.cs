/*
 * Opens the contest votes from the home banner and works the item-vote picker. OpenVotes must run
 * first, since it fills the two fields that every test reads. The vote button or the player's
 * detail popup opens the picker, and the first button of the picker's dialog sends
 * contest_quizzes/vote. The sent body, the chosen player and the currency left are then checked.
 */
using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The contest votes, opened from the home screen's banner: the item vote's count picker and the vote it sends.</summary>
public class ActivitiesContestTests : ActivitiesWorld
{
    ContestQuizzesItemInfo root;
    ContestQuizzesVoteItem item;

    // The vote list from the banner, with the vote items held from the exchange's currencies.
    void OpenVotes()
    {
        TapHomeBanner("contest_quizzes");
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<ContestQuizzesVoteItem>() != null, 60));
        item = Object.FindObjectOfType<ContestQuizzesVoteItem>();
        root = ContestQuizzesManager.GetInstance().contestQuizzesCurrentItemList.Single();
    }

    ContestQuizzesVoteByItem PressVote()
    {
        item.transform.Find("_btnVote").GetComponent<UIButton>().OnClick();
        return Object.FindObjectOfType<ContestQuizzesVoteByItem>();
    }

    [Fact]
    public void ItemVoteFromThePlayersDetailSendsTheMostHeldAndSpendsIt()
    {
        OpenVotes();
        item.transform.Find("_iconTexture").gameObject.SendMessage("OnClick");
        var detail = DialogOf<ContestQuizzesVoteDetailPopup>();
        Assert.Equal("P", detail.ContentObj.GetComponent<ContestQuizzesVoteDetailPopup>().playerNameLabel.text);
        detail.ClickButton(0);
        var picker = Object.FindObjectOfType<ContestQuizzesVoteByItem>();
        picker.transform.Find("_buttonMax").gameObject.SendMessage("OnClick");

        DialogOf<ContestQuizzesVoteByItem>().ClickButton(0);
        Engine.RunUntil(() => root.votePlayerId != 0, 60);

        // The max button picks 30, all that is held, so the sent count is 30 and the currency left
        // afterwards is 0.
        Assert.Contains("\"vote_num\":30", server.Received.Last(r => r.Key == "contest_quizzes/vote").Value);
        Assert.Equal(7, root.votePlayerId);
        Assert.Equal(0, Data.Load.data._exchangeCurrency[900]);
    }

    [Fact]
    public void ItemVoteCannotBeSentWithFewerItemsThanTheMinimum()
    {
        // Holdings are cut to 4 before the list opens. Confirming must then send no vote and leave
        // the chosen player unset.
        server.Put("exchange/info", Reply("{\"exchange_list\":{},\"exchange_product_list\":{},\"user_product_count\":{},\"user_currency_count\":{\"900\":4}}"));
        OpenVotes();
        PressVote();

        DialogOf<ContestQuizzesVoteByItem>().ClickButton(0);
        Engine.RunFrames(10);

        Assert.DoesNotContain(server.Received, r => r.Key == "contest_quizzes/vote");
        Assert.Equal(0, root.votePlayerId);
    }

    [Fact]
    public void VoteSliderIsCappedAtTheItemsHeld()
    {
        OpenVotes();
        var picker = PressVote();

        // Half of the slider's range still shows 30 in the total label.
        picker.OnBtnSlider(0.5f);

        Assert.Equal("30", picker.transform.Find("_labelTradeNumTotalProgress").GetComponent<UILabel>().text);
    }
}
