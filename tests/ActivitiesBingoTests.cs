using System.Linq;
using UnityEngine;
using Wizard.Bingo;
using Xunit;

/// <summary>The bingo page, opened as the Bingo view scene, and a draw played out on it.</summary>
public class ActivitiesBingoTests : ActivitiesWorld
{
    static string Info(int tickets, string squares)
    {
        return "{\"StartTime\":\"2020-01-01 10:00:00\",\"EndTime\":\"2020-01-08 10:00:00\",\"NotificationId\":\"\",\"SheetNum\":1,\"MaxSheetNum\":2,\"MaxSquareNum\":9," +
            "\"BingoTicketNum\":" + tickets + ",\"BingoDrawCost\":1,\"SquareDataList\":[" + squares + "],\"CurrentLineRewardList\":[{\"LineNum\":1,\"Reward\":{\"RewardType\":1,\"RewardNum\":2},\"IsCleared\":false}]}";
    }

    static string Squares(params int[] open)
    {
        return string.Join(",", Enumerable.Range(1, 9).Select(i => "{\"SquareId\":" + i + ",\"DisplayId\":" + (i * 3) + ",\"IsOpen\":" + (open.Contains(i) ? "true" : "false") + "}"));
    }

    public ActivitiesBingoTests()
    {
        ui.UIRootSystem = new GameObject("UIRootSystem");
    }

    [Fact]
    public void BingoPageOpensWithTheSheetFromTheServer()
    {
        server.Put("bingo/info", Reply(Info(3, Squares(1, 5))));

        ui.ChangeViewScene(UIManager.ViewScene.Bingo);
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);

        var page = ui.GetUiBaseOfCurrentScene();
        var blocks = page.GetComponentsInChildren<BingoSheetBlock>().Where(b => b.gameObject.activeSelf).ToList();
        Assert.Equal(9, blocks.Count);
        Assert.Equal("Bingo_0002", page.transform.Find("_labelSheetNum").GetComponent<UILabel>().text);
        Assert.True(page.transform.Find("_bingoTicketButtonEffect").gameObject.activeSelf);
    }

    [Fact]
    public void BingoDrawStampsTheHitSquaresAndReloadsTheSheet()
    {
        server.Put("bingo/info", Reply(Info(3, Squares())));
        server.Put("bingo/draw", Reply("{\"HitSquareIdList\":[2,4],\"CompletedLineConditionList\":[],\"LineRewardData\":[],\"TreasureBoxReawrdList\":[]}"));
        ui.ChangeViewScene(UIManager.ViewScene.Bingo);
        Engine.RunUntil(() => ui.IsReadyViewScene, 60);
        server.Put("bingo/info", Reply(Info(1, Squares(2, 4))));

        var page = ui.GetUiBaseOfCurrentScene();
        page.transform.Find("_bingoTicketAreaLayout/_purchaseButton").GetComponent<UIButton>().OnClick();
        var popup = Object.FindObjectsOfType<DialogBase>().Where(d => d.ContentObj != null).Select(d => d.ContentObj.GetComponent<BingoSelectBuyNumPopup>()).Single();
        popup.transform.Find("_plusButton").GetComponent<UIButton>().OnClick();
        popup.transform.Find("_drawButton").GetComponent<UIButton>().OnClick();
        var ticketLabel = page.transform.Find("_bingoTicketAreaLayout/_haveItemLabel").GetComponent<UILabel>();
        Engine.RunUntil(() => server.Received.Count(r => r.Key == "bingo/info") == 2 && !ui.IsNotTouch, 2000);

        Assert.Contains("\"draw_num\":2", server.Received.Last(r => r.Key == "bingo/draw").Value);
        Assert.False(ui.IsNotTouch);
        Assert.Equal("1", ticketLabel.text);
        Assert.Equal(2, page.GetComponentsInChildren<BingoSheetBlock>().Count(b => b.transform.Find("_stamp").gameObject.activeSelf));
    }
}
