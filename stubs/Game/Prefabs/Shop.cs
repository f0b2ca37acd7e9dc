// Stand-in for the game's prefab assets (not the real prefabs): the crystal shop's dialogs.
using UnityEngine;
using Wizard;
using Zenvalor;

public static partial class GamePrefabs
{
    static void RegisterShop()
    {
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
