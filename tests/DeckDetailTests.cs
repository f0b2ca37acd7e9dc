using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using NtUniSdk.Unity3d;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Xunit;

/// <summary>The deck detail dialog, opened from the deck list, and the skin list it opens.</summary>
public class DeckDetailTests : TestWorld
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":";

    protected readonly DeckListUI DeckList;

    public DeckDetailTests()
    {
        BuildGameManagers();
        Cute.Toolbox.QualityManager = new Cute.QualityManager();
        Cute.Toolbox.AssetManager = new Cute.AssetManager();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        Data.CurrentFormat = Format.Rotation;
        CardMaster.GetInstance().AddCardParameter(new CardParameter { CardId = 100, ResourceCardId = 100, NormalCardId = 100, CardHashId = "h100", Cost = 2 });
        CardMaster.GetInstance().AddCardParameter(new CardParameter { CardId = 101, ResourceCardId = 101, NormalCardId = 101, CardHashId = "h101", Cost = 3 });
        Data.Master.ClassCharacterList.Clear();
        Data.SkinPurchaseInfo.seriesList.Clear();
        // Class 2's own leader (skin 200, owned), another owned skin, one on sale, and a skin of class 3.
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { class_id = 2, skin_id = 200, chara_name = "Leader", IsAcquired = true });
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { class_id = 2, skin_id = 201, chara_name = "Owned", IsAcquired = true });
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { class_id = 2, skin_id = 202, chara_name = "On sale" });
        Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { class_id = 3, skin_id = 300, chara_name = "Other class", IsAcquired = true });

        // The prefabs' shape: the detail dialog's four statistics labels, and the skin list under a panel.
        var skinList = new GameObject("NtSkinSelectList").AddComponent<NtSkinSelectList>();
        skinList.gameObject.AddComponent<UIPanel>();
        Get<GameObject>(skinList, "_anchorObj").AddComponent<UIWidget>();
        var detail = new GameObject("NtDeckDetailDialog").AddComponent<NtDeckDetailDialog>();
        Set(detail, "m_statisticsLabels", Enumerable.Range(0, 4).Select(i => new GameObject("stat" + i).AddComponent<UILabel>()).ToArray());
        Set(detail, "_skinSelectOriginal", skinList);
        DeckList = new GameObject("DeckListUI").AddComponent<DeckListUI>();
        Set(DeckList, "_deckDetailDialogPrefab", detail);
    }

    public override void Dispose()
    {
        Zenvalor.OpenFlagMgr.Set(Zenvalor.OpenFlagType.QRCODE_SCAN_FLAG, false);
        base.Dispose();
    }

    protected static void Set(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
    protected static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

    protected static DeckData Deck(int skinId, string cards = "100,101")
    {
        var json = LitJson.JsonMapper.ToObject("{\"deck_no\":5,\"class_id\":2,\"leader_skin_id\":" + skinId + ",\"deck_name\":\"Blue\",\"is_complete_deck\":1,\"total_match_count\":4,\"total_win\":3,\"rank_match_count\":0,\"rank_win\":0,\"card_id_array\":[" + cards + "]}");
        return new DeckData(json, Format.Rotation, DeckAttributeType.CustomDeck);
    }

    [Fact]
    public void DeckDetailShowsTheDecksNameSkinAndWinRate()
    {
        var detail = DeckList.OpenDeckDetailDialog(Deck(201), null, null, null);
        Engine.RunFrames(2);

        Assert.Equal("Blue", Get<UILabel>(detail, "_deckNameLabel").text);
        var stats = Get<UILabel[]>(detail, "m_statisticsLabels");
        Assert.Equal("3/4", stats[0].text);
        Assert.Equal("75%", stats[1].text);
        Assert.Equal("75%", Get<UILabel>(detail, "m_winRateLabel").text);
        Assert.Equal(201, Get<int>(detail, "_currentSkinId"));
        Assert.IsType<DialogBase>(detail.transform.parent.GetComponent<DialogBase>());
    }

    [Fact]
    public void SkinListShowsTheClassSkinsWithTheSelectionAndChangesTheDeckSkin()
    {
        using (var server = new GameServerStandIn())
        {
            CustomPreference.SetApplicationServerURL(server.Url);
            server.Put("leader_skin/products", Ok + "{\"series_list\":[{\"product_list\":[{\"product_id\":9,\"leader_skin_id\":202,\"cost_crystal\":300}]}]}}");
            server.Put("deck/update_leader_skin", Ok + "{}}");
            server.Put("deck/info", Ok + "{\"deck_groups\":[{\"deck_format\":2,\"attribute_type\":1,\"decks\":[{\"deck_no\":5,\"class_id\":2,\"leader_skin_id\":201}]}]}}");
            var deck = Deck(200);
            var detail = DeckList.OpenDeckDetailDialog(deck, null, null, null);
            Get<UIButton>(detail, "_skinChangeButton").GetComponent<UIEventListener>().OnClick();
            var list = Get<NtSkinSelectList>(detail, "SkinSelectList");
            Engine.RunUntil(() => list.gridPage2.transform.childCount > 0, 120);

            // The owned tab: "no change" (the class's leader), the deck's skin, then the owned skins of class 2.
            var items = list.gridPage2.GetComponentsInChildren<NtSkinSelectListItem>().Where(x => x.gameObject.activeSelf).ToList();
            Assert.Equal(new[] { "Leader", "Leader", "Leader", "Owned" }, items.Select(x => x.TxtSkinName.text));
            Assert.Equal(new[] { false, false, true, false }, items.Select(x => x.SelectedMark.activeSelf));

            items[3].GetComponent<UIEventListener>().OnClick();
            Assert.Equal(201, list.CurSkinID);
            list.BtnSwitch.GetComponent<UIEventListener>().OnClick();
            // The deck list is reloaded and the dialog shows the server's copy of the deck.
            Engine.RunUntil(() => Get<int>(detail, "_currentSkinId") == 201, 300);

            var sent = server.Received.Single(r => r.Key == "deck/update_leader_skin").Value;
            Assert.Contains("\"leader_skin_id\":201", sent);
            Assert.Contains("\"deck_no\":5", sent);
            Assert.Equal(201, list.CurUseSkinID);
            Assert.Equal(201, Get<int>(detail, "_currentSkinId"));
            Assert.True(list.gridPage2.GetComponentsInChildren<NtSkinSelectListItem>().Single(x => x.TxtSkinName.text == "Owned").UsingMark.activeSelf);
        }
    }

    [Fact]
    public void SwitchingToTheSkinTheDeckAlreadyUsesSendsNothing()
    {
        using (var server = new GameServerStandIn())
        {
            CustomPreference.SetApplicationServerURL(server.Url);
            server.Put("leader_skin/products", Ok + "{\"series_list\":[]}}");
            var detail = DeckList.OpenDeckDetailDialog(Deck(201), null, null, null);
            Get<UIButton>(detail, "_skinChangeButton").GetComponent<UIEventListener>().OnClick();
            var list = Get<NtSkinSelectList>(detail, "SkinSelectList");
            Engine.RunUntil(() => list.gridPage2.transform.childCount > 0, 120);

            list.BtnSwitch.GetComponent<UIEventListener>().OnClick();
            Engine.RunFrames(10);

            Assert.Equal(201, list.CurSkinID);
            Assert.DoesNotContain(server.Received, r => r.Key == "deck/update_leader_skin");
        }
    }

    // The pixels of a PNG as the stand-in engine writes it (8-bit RGBA, no row filters), bottom row first as in a texture.
    static NtDeckCreatePage OpenCreatePage()
    {
        foreach (int classId in new[] { 1, 4, 5, 6, 7, 8 })
            Data.Master.ClassCharacterList.Add(new ClassCharacterMasterData { class_id = classId, skin_id = 100 + classId, clan = (CardBasePrm.ClanType)classId });
        DeckCardEditUI.CurrentDeckId = 5;
        GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData = new DeckGroupListData(new List<DeckGroup> { new DeckGroup(Format.Rotation, DeckAttributeType.CustomDeck, new List<DeckData> { Deck(200) }) });
        return DeckCreateTests.OpenCreatePage();
    }

    const string SharedCards = "100,100,100,101,101,101";

    // The deck read from a code opens in the editor once the success dialog is closed.
    static void AssertReadIntoTheEditor()
    {
        DialogBase success = null;
        Assert.True(Engine.RunUntil(() => (success = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0142")) != null, 60));
        success.OnClickButton(0);
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        Assert.Equal(SharedCards, string.Join(",", DeckCardEditUI.CopySrcDeckData.GetCardIdList()));
        Assert.Equal(CardBasePrm.ClanType.ROYAL, DeckCardEditUI.ClassSet.MainClass);
    }

    /// <summary>The deck code button: the server's code with the QR picture of the deck's share link, and the long code kept to copy.</summary>
    string MakeDeckCode(GameServerStandIn server)
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        server.Put("deck_code", Ok + "{\"deck_code\":\"x1y2\"}}");
        new GameObject("BootSystem").AddComponent<BootSystem>();
        UnisdkMgr.GetInstance().Init();
        var detail = DeckList.OpenDeckDetailDialog(Deck(201, SharedCards), null, null, null);
        Engine.RunFrames(2);
        Get<UIButton>(detail, "_deckCodeCreateButton").GetComponent<UIEventListener>().OnClick();
        DialogBase shown = null;
        Assert.True(Engine.RunUntil(() => (shown = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0120")) != null, 120));
        Assert.Equal("x1y2", shown.Text);
        var picture = (Texture2D)shown.GetComponentInChildren<UITexture>().mainTexture;
        Assert.Equal(400, picture.width);
        return QRCodeUtility.DecodeContentText(picture.GetPixels32(), picture.width, picture.height);
    }

    [Fact]
    public void DeckSharedAsALongCodeIsReadBackIntoTheEditor()
    {
        using (var server = new GameServerStandIn())
        {
            var page = OpenCreatePage();
            MakeDeckCode(server);
            string longCode = UIManager.GetInstance().ntCopyQRCode;

            var before = Object.FindObjectsOfType<DialogBase>();
            page.GetComponentsInChildren<UIButton>(true).Single(b => b.name == "_deckCodeButton").SendMessage("OnClick");
            var codeDialog = Object.FindObjectsOfType<DialogBase>().Except(before).Single(d => d.InputAreaObjs != null);
            codeDialog.GetComponentInChildren<UIInput>().value = longCode;
            codeDialog.OnClickButton(0);

            AssertReadIntoTheEditor();
        }
    }
}
