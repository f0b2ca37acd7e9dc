// Stand-in for the game's prefab assets (not the real prefabs): the home screen's.
using UnityEngine;
using Wizard;
using Wizard.UI.Profile;

public static partial class GamePrefabs
{
    static void RegisterMyPage()
    {
        Resources.RegisterPrefab(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.MyPage, MyPage);
    }

    // The menu with its item of two card panels, the rank panel and the banner parts.
    static GameObject MyPage()
    {
        var root = new GameObject("MyPage");
        var menu = root.AddComponent<MyPageMenu>();
        var item = new GameObject("Item").AddComponent<MyPageItem>();
        item.transform.SetParent(root.transform, false);
        var panels = new MyPageCardPanel[2];
        for (int i = 0; i < 2; i++)
        {
            var go = new GameObject("Panel" + i);
            go.transform.SetParent(item.transform, false);
            go.AddComponent<UIButton>();
            panels[i] = go.AddComponent<MyPageCardPanel>();
        }
        SetField(panels[1], "_maintenanceType", NetworkDefine.MAINTENANCE_TYPE.PRACTICE_PUZZLE);
        SetField(item, "_cardPanelList", panels);
        menu.MenuItems = new MyPageItem[] { item };

        var bannerImage = new GameObject("BannerImage");
        bannerImage.AddComponent<UITexture>();
        SetField(menu.SubBanner, "_bannerImagePrefab", bannerImage);

        var banners = menu.BannerListWrap.ntBannerList;
        foreach (string part in new[] { "_itemPrefab", "_grid", "_bar" })
        {
            var go = new GameObject(part);
            go.transform.SetParent(banners.transform, false);
            SetField(banners, part, go);
        }

        var detailObj = new GameObject("TopBarDetail");
        detailObj.SetActive(false);
        detailObj.transform.SetParent(root.transform, false);
        var detail = detailObj.AddComponent<TopBarDetail>();
        var winItem = new GameObject("WinNumItem");
        winItem.AddComponent<ClassWinNumItem>();
        detail.partsWinNumItem = winItem;
        detail.obj_parent.AddComponent<UISprite>();
        detailObj.SetActive(true);
        return root;
    }
}
