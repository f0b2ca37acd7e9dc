// Stand-in for the game's prefab assets (not the real prefabs): the event screens' (bingo, contest votes,
// activity match, event panel, returning player, global server activity).
using UnityEngine;
using Wizard;
using Wizard.Bingo;

public static partial class GamePrefabs
{
    static void RegisterActivities()
    {
        Prefab<BingoPage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Bingo, page =>
        {
            page.gameObject.AddComponent<UIPanel>();
            page.transform.Find("_originBingoSheetBlock").gameObject.AddComponent<BingoSheetBlock>();
            page.transform.Find("_bingoMissionItemPrefab").gameObject.AddComponent<AchievementWindowBase>();
            page.transform.Find("_skipButton").gameObject.AddComponent<UIAnchor>();
            BingoDialogs(page);
        });
        Prefab<ContestQuizzesVoteByItem>("UI/ContestQuizzes/ContestQuizzesVoteByItem");
        Prefab<ContestQuizzesVoteItem>("UI/ContestQuizzes/ContestQuizzesVoteItem");
        Prefab<ContestQuizzesVoteDetailPopup>("UI/ContestQuizzes/ContestQuizzesVoteDetailPopup");
        Prefab<ContestQuizzesVoteDetailPopup>("UI/ContestQuizzes/ContestQuizzesAfterVotePopup");
        Prefab<NtGlobalServerActivityDialog>("UI/layoutParts/Dialog/NtGlobalServerActivityDialog");
        // The activity match: its banner bar and the offline race's sign-up form, hidden until a sign-up.
        Prefab<NtActivityMatch>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.NtActivityMatch, screen =>
        {
            var banners = screen.NtActivityMatchBannerList.ntBannerList;
            foreach (string part in new[] { "_itemPrefab", "_grid", "_bar" })
            {
                var go = new GameObject(part);
                go.transform.SetParent(banners.transform, false);
                SetField(banners, part, go);
            }
            Field<GameObject>(banners, "_itemPrefab").AddComponent<NtActivityMatchData>();
            var entry = Field<GameObject>(screen.NtActivityMatchBannerList, "_offlineRaceEntryRoot");
            entry.AddComponent<OfflineSignUpForm>();
            entry.SetActive(false);
        });
        // The event panel: the two camps' anchors either side of the confirm button, reward cells of a texture.
        Prefab<NtActivityPanel>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.NtActivityPanel, panel =>
        {
            panel.BtnChooseLeft.transform.localPosition = new Vector3(-1f, 0f, 0f);
            panel.BtnChooseRight.transform.localPosition = new Vector3(1f, 0f, 0f);
            panel.ItemLeft.AddComponent<UITexture>();
            panel.ItemRight.AddComponent<UITexture>();
            ExchangeDialog(panel);
        });
        // The returning player screen: its close button, the day strip (a tapped day is centred), the mission and
        // reward lists and their cells.
        Prefab<NtBackFlowActivity>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.NtBackFlowActivity, screen =>
        {
            Child<UIButton>(screen.gameObject, "CloseBtn").onClick.Add(new EventDelegate(screen, "OnCloseBtnClick"));
            screen.DayScrollView.AddComponent<UIScrollView>();
            screen.DayBtnContent.AddComponent<UIWrapContent>();
            screen.DayBtnContent.AddComponent<UICenterOnChild>();
            screen.DayPrefab.AddComponent<NtBackFlowDayItem>();
            screen.DayPrefab.AddComponent<UICenterOnClick>();
            screen.MissionContent.AddComponent<UIAutoGrid>().arrangement = UIAutoGrid.Arrangement.Vertical;
            screen.MissionPrefab.AddComponent<NtBackFlowMissionItem>();
            screen.RewardContent.AddComponent<UIGrid>();
            screen.RewardPrefab.AddComponent<NtBackFlowRewardItem>();
            screen.RewardType2Item.AddComponent<NtBackFlowRewardItem>();
        });
    }

    // The bingo page's reward panel, and its mission and all-rewards dialogs (a line reward's row as the side bar's).
    static void BingoDialogs(BingoPage page)
    {
        Object.DestroyImmediate(Field<RewardBase>(page, "_rewardBase").gameObject);
        SetField(page, "_rewardBase", RewardPanel().GetComponent<RewardBase>());
        Object.DestroyImmediate(Field<GameObject>(page, "_missionDialogPrefab"));
        SetField(page, "_missionDialogPrefab", new GameObject("BingoMissionDialog", typeof(BingoMissionDialog)));
        Object.DestroyImmediate(Field<GameObject>(page, "_allRewardsDialogPrefab"));
        var rewards = new GameObject("BingoRewardsDialog").AddComponent<BingoRewardsDialog>();
        Field<AchievementWindowBase>(rewards, "_itemPrefab").gameObject.SetActive(false);
        SetField(page, "_allRewardsDialogPrefab", rewards.gameObject);
    }

    // The event panel's exchange dialog: a row a product (its buy button a sprite), under its grid; the exchange
    // buttons on the exchange panel, shown once a camp is chosen.
    static void ExchangeDialog(NtActivityPanel panel)
    {
        Object.DestroyImmediate(panel.ObjExchangeDialog.gameObject);
        panel.ObjExchangeDialog = new GameObject("NtActivityExchange").AddComponent<NtActivityExchange>();
        var row = Field<TradeScrollItem>(panel.ObjExchangeDialog, "_itemPrefab");
        Field<UIButton>(row, "m_BtnBuy").gameObject.AddComponent<UISprite>();
        row.gameObject.SetActive(false);
        panel.BtnExchangeLeft.transform.SetParent(panel.ObjExchangePanel.transform, false);
        panel.BtnExchangeRight.transform.SetParent(panel.ObjExchangePanel.transform, false);
    }
}
