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
}
