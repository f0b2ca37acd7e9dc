// Stand-in for the game's prefab assets (not the real prefabs): the crystal shop's dialogs.
using UnityEngine;
using Wizard;
using Zenvalor;

public static partial class GamePrefabs
{
    static void RegisterShop()
    {
        // The rows' parts: the web view button's collider, the claim button and its label.
        Prefab<NtShopCrystalBuy>(NtShopCrystalBuy.PREFAB_PATH, shop =>
        {
            shop.itemOriginal.btnGoWebView.AddComponent<BoxCollider>();
            shop.rewardItemOriginal.BtnGet.AddComponent<UIButton>();
            Child<UILabel>(shop.rewardItemOriginal.BtnGet, "Label");
            // No purchase dialog is open in the prefab.
            Object.DestroyImmediate(shop.nsDialog.gameObject);
            shop.nsDialog = null;
        });
        Prefab<NtShopMonthCard>("UI/layoutParts/Dialog/NtShopMonthCard", card => card.btnGetMonthCard.AddComponent<UIButton>());
        Prefab<NTPurchaseRewardDialog>("UI/layoutParts/Dialog/NTPurchaseRewardDialog10", dialog =>
        {
            SetField(dialog, "_useLabel", new GameObject("UseLabel", typeof(UILabel)));
            var itemOriginal = new GameObject("PurchaseRewardItem");
            itemOriginal.AddComponent<PurchaseRewardItem>();
            SetField(dialog, "_purchaseRewardItemOriginal", itemOriginal);
            SetField(dialog, "_rewardNumParPage", 5);
        });
    }
}
