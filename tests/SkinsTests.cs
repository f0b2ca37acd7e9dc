using System.Collections;
using Cute;
using Wizard;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;
using Xunit;

public class SkinsTests
{
    static string[] Row(string csv)
    {
        var rows = Utility.ConvertCSV(csv, true);
        return (string[])((ArrayList)rows[0]).ToArray(typeof(string));
    }

    [Fact]
    public void SkinTablesReadTheirColumnsInOrder()
    {
        var skin = new ZenvalorSkinData(Row("id,cv,motion,line\n3001,Voice,idle,Hello\n"));
        Assert.Equal(3001, skin.skin_id);
        Assert.Equal("Voice", skin.cv_name);
        Assert.Equal("idle", skin.motion_type);
        Assert.Equal("Hello", skin.line_text);

        var replace = new ZenvalorSkinReplaceBanshu(Row("before,after\nOld name,New name\n"));
        Assert.Equal("Old name", replace.before_replace);
        Assert.Equal("New name", replace.afer_replace);
    }

    [Fact]
    public void SkinItemHoldsItsSkinAndProduct()
    {
        var product = new SkinProductInfo { leader_skin_id = 3001 };
        var item = new NtSkinItem("3001", "load/3001", "fetch/3001", new ClassCharacterMasterData(), product);
        Assert.Equal("3001", item.SkinID);
        Assert.Same(product, item.productInfo);
        Assert.Null(new NtSkinItem("0", "l", "f", null).productInfo);
    }
}
