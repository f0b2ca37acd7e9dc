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

    [Fact]
    public void ADeckChosenForARankMatchIsMatchedWithAndTheBattleOpens()
    {
        using (var server = new GameServerStandIn())
        {
            // A complete deck of the rotation format.
            server.Put("deck/info", "{\"data_headers\":{\"result_code\":1},\"data\":{\"deck_groups\":[{\"deck_format\":2,\"attribute_type\":1,\"decks\":[" +
                "{\"deck_no\":7,\"class_id\":1,\"leader_skin_id\":100,\"deck_name\":\"Rotation deck\",\"is_complete_deck\":1,\"card_id_array\":[" +
                string.Join(",", Enumerable.Repeat("100011010,100011020,100011030,100011040", 10)) + "]}]}]}}");
            var menu = MyPageTests.OpenMyPage(server);
            LoadCardMaster();
            var item = menu.MenuItems[(int)MyPageMenu.MenuIndex.Battle];

            EventDelegate.Execute(Get<UIButton>(item, "_rankMatchButton").onClick);
            EventDelegate.Execute(Get<UIButton>(Get<object>(item, "_rankMatchLayouts"), "RotationButton").onClick);
            DeckUI tile = null;
            Assert.True(Engine.RunUntil(() => (tile = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.name.EndsWith("(Clone)"))) != null, 120));
            tile.gameObject.SendMessage("OnClick");
            Engine.RunFrames(2);
            Object.FindObjectOfType<DeckDecisionUI>().GetComponentInParent<DialogBase>().OnClickButton(0);

            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
            Assert.Equal(DataMgr.BattleType.RankBattle, GameMgr.GetIns().GetDataMgr().m_BattleType);
            Assert.Equal(7, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "rotation_rank_battle/do_matching").Value)["deck_no"]);
            // The battle is played with the deck chosen.
            var player = BattleManagerBase.GetIns().BattlePlayer;
            Assert.Equal(40, player.DeckCardList.Count + player.HandCardList.Count);
            Assert.All(player.DeckCardList, c => Assert.InRange(c.CardId, 100011010, 100011040));
        }
    }
}
