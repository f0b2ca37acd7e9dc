using System.Linq;
using Shop;
using UnityEngine;
using Wizard;
using Xunit;

public class GachaTests : TestWorld
{
    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void PackPointLayoutShowsPointsAndExchanges()
    {
        var layout = new GameObject("GachaPackPointLayout").AddComponent<GachaPackPointLayout>();
        var pack = new PackConfig { Category = MasterDataDefineLabel.PackCategory.Gasha, GachaPointData = new GachaPointData { GachaPoint = 30, ExchangeableGachaPoint = 100 } };
        int exchanges = 0;

        layout.SetPackPointLayout(pack, () => exchanges++);
        layout.SetPackPointLayout(pack, () => exchanges++);

        Assert.Equal(0.3f, Field<UIGauge>(layout, "_packPointGauge").Value, 3);
        Assert.Equal("30/100", Field<UILabel>(layout, "_packPointGaugePointLabel").text);
        var button = Field<UIButton>(layout, "_packPointExchangeButton");
        Assert.Equal("btn_common_02_s_off", button.normalSprite);
        button.OnClick();
        Assert.Equal(1, exchanges);
    }

    [Fact]
    public void PackPointLayoutHidesForPacksWithoutPoints()
    {
        var layout = new GameObject("GachaPackPointLayout").AddComponent<GachaPackPointLayout>();
        layout.SetPackPointLayout(new PackConfig { Category = MasterDataDefineLabel.PackCategory.Gasha }, null);
        Assert.False(Field<GameObject>(layout, "_packPointGaugeRoot").activeSelf);
    }

    [Fact]
    public void PackInfoKeepsItsOneListOfPacks()
    {
        var info = new PackInfo();
        info.dataList.Add(new PackConfig());
        Assert.Same(info.dataList, info.dataList);
        Assert.Single(info.dataList);
    }

    [Fact]
    public void ResultDialogShowsTheDrawnCardsByRarityWithTheirCounts()
    {
        BuildGameManagers();
        var master = CardMaster.GetInstance(CardMaster.CardMasterId.Default);
        master.AddCardParameter(new CardParameter { CardId = 100, Rarity = 4 });
        master.AddCardParameter(new CardParameter { CardId = 200, Rarity = 1 });
        var detail = new PackOpenDetail();
        detail.pack_list.Add(new CardPack { card_id = 100, rarity = 4 });
        detail.pack_list.Add(new CardPack { card_id = 200, rarity = 1 });
        detail.pack_list.Add(new CardPack { card_id = 100, rarity = 4 });
        Resources.RegisterPrefab("GachaResultBuyCardPack", () =>
        {
            // The page indicator toggle sits in its own row of the prefab.
            var page = new GameObject("GachaResultBuyCardPack", typeof(UIPanel)).AddComponent<GachaResultBuyCardPack>();
            var indicatorRow = new GameObject("Indicator", typeof(UIGrid));
            indicatorRow.transform.SetParent(page.transform, false);
            Field<UIToggle>(page, "m_IndicatorBase").transform.SetParent(indicatorRow.transform, false);
            return page.gameObject;
        });
        Resources.RegisterPrefab("GachaResultBuyCardPackDialog", () =>
        {
            // The dialog refers to the page prefab, not to a page of its own.
            var dialog = new GameObject("GachaResultBuyCardPackDialog").AddComponent<GachaResultBuyCardPackDialog>();
            var prefabField = typeof(GachaResultBuyCardPackDialog).GetField("_prefabGachaResultBuyCardPack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Object.DestroyImmediate(((Component)prefabField.GetValue(dialog)).gameObject);
            prefabField.SetValue(dialog, Resources.Load<GameObject>("GachaResultBuyCardPack").GetComponent<GachaResultBuyCardPack>());
            return dialog.gameObject;
        });
        var resultDialog = Object.Instantiate(Resources.Load<GameObject>("GachaResultBuyCardPackDialog")).GetComponent<GachaResultBuyCardPackDialog>();

        resultDialog.Create(detail, new GameObject("CardDetailUI").AddComponent<CardDetailUI>(), 1);
        Engine.RunUntil(() => !resultDialog.IsLoading && resultDialog.Dialog.ContentObj.GetComponentsInChildren<CardListTemplate>().Length == 2, 60);

        var page = resultDialog.Dialog.ContentObj.GetComponent<GachaResultBuyCardPack>();
        var legendary = Field<UIGrid>(page, "gridLegendary").GetChildList().Single().GetComponent<CardListTemplate>();
        Assert.Equal("2", legendary._numLabel.text);
        Assert.Equal("1", Field<UIGrid>(page, "gridBronze").GetChildList().Single().GetComponent<CardListTemplate>()._numLabel.text);
        Assert.Equal("Card_Rarity_0004", Field<UILabel>(page, "labelLegendary").text);
        Assert.False(Field<UILabel>(page, "labelGold").gameObject.activeSelf);
        Assert.Equal("1", Field<UILabel>(page, "m_labelPackNum").text);
    }
}
