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

    // The menu with its items by MyPageMenu.MenuIndex, the rank panel and the banner parts.
    static GameObject MyPage()
    {
        var root = new GameObject("MyPage");
        var menu = root.AddComponent<MyPageMenu>();
        menu.MenuItems = new MyPageItem[]
        {
            BattleItem(root), SoloPlayItem(root), ArenaItem(root),
            Child<MyPageItem>(root, "Shop"), CardItem(root), NtCardItem(root),
        };

        var bannerImage = new GameObject("BannerImage");
        bannerImage.AddComponent<UITexture>();
        SetField(menu.SubBanner, "_bannerImagePrefab", bannerImage);

        var banners = menu.BannerListWrap.ntBannerList;
        var bannerItem = new GameObject("_itemPrefab");
        bannerItem.AddComponent<NtMyPageBannerItem>();
        bannerItem.transform.SetParent(banners.transform, false);
        SetField(banners, "_itemPrefab", bannerItem);
        foreach (string part in new[] { "_grid", "_bar" })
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

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    static T[] CardPanels<T>(MyPageItem item, int count) where T : MyPageCardPanel
    {
        var panels = new T[count];
        for (int i = 0; i < count; i++)
        {
            panels[i] = Child<T>(item.gameObject, "Panel" + i);
            panels[i].gameObject.AddComponent<UIButton>();
        }
        return panels;
    }

    // Free, rank and room match cards, the rank match buttons with their rank icons and the room buttons.
    static MyPageItem BattleItem(GameObject root)
    {
        var item = Child<MyPageItemBattle>(root, "Battle");
        var panels = CardPanels<MyPageCardPanel>(item, 3);
        SetField(item, "_cardPanelList", panels);
        SetField(item, "_freeMatchCardPanel", panels[0]);
        SetField(item, "_rankMatchCardPanel", panels[1]);
        SetField(item, "_roomMatchCardPanel", panels[2]);
        SetField(item, "_freeMatchButton", panels[0].GetComponent<UIButton>());
        SetField(item, "_rankMatchButton", panels[1].GetComponent<UIButton>());
        SetField(item, "_roomMatchButton", panels[2].GetComponent<UIButton>());
        var layouts = Field<object>(item, "_rankMatchLayouts");
        foreach (var name in new[] { "Rotation", "Unlimited", "Crossover" })
        {
            var button = new GameObject(name).AddComponent<UIButton>();
            button.transform.SetParent(item.transform, false);
            SetField(layouts, name + "Button", button);
            SetField(layouts, name + "Label", button.gameObject.AddComponent<UILabel>());
            SetField(layouts, name + "RankTexture", Child<UITexture>(item.gameObject, name + "Rank"));
        }
        SetField(layouts, "WinRewardButton", Child<UIButton>(item.gameObject, "WinReward"));
        foreach (var name in new[] { "_offlineCreateButton", "_offlineJoinButton", "_offlineWatchButton" })
        {
            var go = Field<GameObject>(item, name);
            go.AddComponent<UIButton>();
            Child<UILabel>(go, "Label");
        }
        // A card detail, whose credits and art view are too deep for blanks.
        Part<CardDetailUI>(item, "_cardDetailPrefab");
        // The room invite list dialog, a prefab of its own.
        Object.DestroyImmediate(Field<GameObject>(item, "_inviteReceveDialog"));
        SetField(item, "_inviteReceveDialog", new GameObject("RoomInviteReceiveDialog", typeof(RoomInviteReceiveDialog)));
        return item;
    }

    // Story, practice and quest cards.
    static MyPageItem SoloPlayItem(GameObject root)
    {
        var item = Child<MyPageItemSoroPlay>(root, "SoroPlay");
        var panels = new MyPageCardPanel[]
        {
            Child<StoryCardPanel>(item.gameObject, "Panel0"), Child<MyPageCardPanel>(item.gameObject, "Panel1"), Child<MyPageCardPanel>(item.gameObject, "Panel2"),
        };
        foreach (var panel in panels)
        {
            panel.gameObject.AddComponent<UIButton>();
        }
        SetField(item, "_cardPanelList", panels);
        SetField(item, "_storyCardPanel", panels[0]);
        SetField(item, "_practiceCardPanel", panels[1]);
        SetField(item, "_practiceButton", panels[1].GetComponent<UIButton>());
        // The practice card shows the practice puzzles' maintenance.
        SetField(panels[1], "_maintenanceType", NetworkDefine.MAINTENANCE_TYPE.PRACTICE_PUZZLE);
        SetField(item, "_questCardPanel", panels[2]);
        return item;
    }

    // The colosseum's card panel and entry card, the tournament's card with its entry menu (the
    // competition page) and the offline race's card; the cards wait hidden for the arena's data.
    static MyPageItem ArenaItem(GameObject root)
    {
        var item = Child<MyPageItemArena>(root, "Arena");
        var colosseum = Child<ColosseumCardPanel>(item.gameObject, "ColosseumCardPanel");
        colosseum.gameObject.AddComponent<UIButton>();
        colosseum.gameObject.SetActive(false);
        item._colosseumCardPanel = colosseum;

        var colosseumEntry = Field<ColosseumEntry>(item, "_colosseumEntry");
        colosseumEntry.gameObject.SetActive(false);
        SetField(colosseumEntry, "_myPageItemArena", item);
        Field<GameObject>(colosseumEntry, "_costRoot").AddComponent<ColosseumHeadLine>();
        // The card's one entry button is the entry base's.
        Object.DestroyImmediate(Field<UIButton>(colosseumEntry, "_entryButton").gameObject);
        SetField(colosseumEntry, "_entryButton", colosseumEntry.ButtonEntry);
        foreach (var button in new[] { colosseumEntry.ButtonEntry, colosseumEntry.ButtonResume })
        {
            Child<UILabel>(button.gameObject, "Label");
        }
        SetField(colosseumEntry, "_entryDialogPrefab", new GameObject("ColosseumEntryDialog"));

        var competition = Field<CompetitionCardPanel>(item, "_competitionCardPanel");
        competition.gameObject.SetActive(false);
        competition.gameObject.AddComponent<UIButton>();
        var competitionPanel = competition.gameObject.AddComponent<MyPageCardPanel>();
        var race = Field<OfflineRaceCardPanel>(item, "_offlineRaceCardPanel");
        race.gameObject.SetActive(false);
        SetField(item, "_cardPanelList", new MyPageCardPanel[] { colosseum, competitionPanel, race });

        // The entry menu is active in the prefab, so its entry card wakes with the screen.
        var entryRoot = Field<GameObject>(competition, "_competitionEntryRoot");
        entryRoot.transform.SetParent(item.transform, false);
        SetField(item, "_competitionEntryRoot", entryRoot);
        // The blank entry card is too deep to have its parts: the entry card is made here.
        Object.DestroyImmediate(Field<CompetitionEntry>(competition, "_competitionEntry").gameObject);
        var competitionEntry = Child<CompetitionEntry>(entryRoot, "CompetitionEntry");
        SetField(competition, "_competitionEntry", competitionEntry);
        Field<GameObject>(competitionEntry, "_costRoot").AddComponent<CompetitionHeadLine>();
        // Text buttons: the entry card sets their labels also while they are hidden.
        foreach (var button in new[] { Field<UIButton>(competitionEntry, "_buttonFreeBattle"), competitionEntry.ButtonEntry, competitionEntry.ButtonResume })
        {
            button.gameObject.AddComponent<UILabel>();
        }
        var entryDialog = new GameObject("CompetitionEntryDialog");
        SetField(entryDialog.AddComponent<CompetitionEntryDialog>(), "_prefabRewardDialog", RewardPanel());
        Part<CardDetailUI>(entryDialog.GetComponent<CompetitionEntryDialog>(), "_cardDetailDialog");
        SetField(competitionEntry, "_entryDialogPrefab", entryDialog);
        var detail = new GameObject("CompetitionDetail");
        SetField(detail.AddComponent<CompetitionDetail>(), "_prefabRewardDialog", RewardPanel());
        Part<CardDetailUI>(detail.GetComponent<CompetitionDetail>(), "_cardDetailDialog");
        SetField(competitionEntry, "_detailPrefab", detail);
        return item;
    }

    // The deck menu with its three layouts.
    static MyPageItem CardItem(GameObject root)
    {
        var item = Child<MyPageItemCard>(root, "Card");
        var typeRoots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            typeRoots[i] = new GameObject("DeckMenuType" + i);
            typeRoots[i].transform.SetParent(item.transform, false);
        }
        SetField(item, "_deckEditMenuTypeRoots", typeRoots);
        return item;
    }

    // The card list, deck and unlimited deck cards; its Awake picks the panels when first shown.
    static MyPageItem NtCardItem(GameObject root)
    {
        var go = new GameObject("NtCard");
        go.SetActive(false);
        go.transform.SetParent(root.transform, false);
        var item = go.AddComponent<NtMyPageItemCard>();
        Field<MyPageCardPanel>(item, "_deckCardPanel").gameObject.AddComponent<UIButton>();
        Field<MyPageCardPanel>(item, "_deckUnlimitedCardPanel").gameObject.AddComponent<UIButton>();
        return item;
    }
}
