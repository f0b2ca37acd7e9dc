using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The screens the home screen's items and dialogs open: the card list, the colosseum and the matching screen.</summary>
public class ViewsTests : TestWorld
{
    static T Get<T>(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new System.MissingFieldException(field);
    }

    [Fact]
    public void CardListButtonListsTheCardMasterAndATappedCardOpensItsDetail()
    {
        using (var server = new GameServerStandIn())
        {
            Data.Crossover.IsWithinFreeMatchPeriod = false;
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
            var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.NtCard);
            LoadCardMaster();

            EventDelegate.Execute(Get<UIButton>(menu.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_cardListButton").onClick);
            Assert.Equal(UIManager.ViewScene.CardAllList, UIManager.GetInstance().GetCurrentScene());
            var list = (CardAllListUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Assert.True(UIManager.GetInstance().IsReadyViewScene);
            var cards = Get<UIGrid>(list, "_grid").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
            var ids = CardMaster.GetInstance().GetAllCardIds().OrderBy(id => id).ToList();
            Assert.Equal(ids.Select(id => "Card_" + id), cards.Select(c => c.name));

            var detail = Get<CardDetailUI>(list, "_cardDetail");
            Assert.False(detail.GetIsDetailOn());
            cards[1].SendMessage("OnClick");
            Assert.True(detail.GetIsDetailOn());
            Assert.Same(cards[1], detail.CardBaseGameObject);
        }
    }
}
