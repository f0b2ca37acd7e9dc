// Stand-in for the game's prefab assets (not the real prefabs): the tournament lobby's, the
// offline event's comment overlay, the offline competition's watch screen, the room screen and the
// reward panel of the reward dialogs (a row a reward).
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;

public static partial class GamePrefabs
{
    static void RegisterCompetition()
    {
        Prefab<CompetitionLobby>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.CompetitionLobby, lobby =>
        {
            var orb = new GameObject("Orb");
            orb.AddComponent<CompetitionOrb>();
            var entry = new GameObject("EntryDialog");
            SetField(entry.AddComponent<CompetitionEntryDialog>(), "_prefabRewardDialog", RewardPanel());
            // The card details, whose credits and art view are too deep for blanks.
            Part<CardDetailUI>(entry.GetComponent<CompetitionEntryDialog>(), "_cardDetailDialog");
            Part<CardDetailUI>(lobby, "_cardDetailDialog");
            var detail = new GameObject("CardDetail");
            detail.AddComponent<CardDetailUI>();
            var deckView = CardList("DeckView");
            var competitionDetail = new GameObject("CompetitionDetail");
            SetField(competitionDetail.AddComponent<CompetitionDetail>(), "_prefabRewardDialog", RewardPanel());
            Part<CardDetailUI>(competitionDetail.GetComponent<CompetitionDetail>(), "_cardDetailDialog");
            SetField(lobby, "_orbPrefab", orb);
            SetField(lobby, "_competitionEntryDialog", entry);
            SetField(lobby, "_cardDetailPrefab", detail);
            SetField(lobby, "_deckViewPrefab", deckView);
            SetField(lobby, "_competitionDetailPrefab", competitionDetail);
            SetField(lobby, "_freeBattleDialog", new GameObject("FreeBattleDialog", typeof(CompetitionFreeBattleDialog)));
            Field<UIButton>(lobby, "_battleButton").gameObject.AddComponent<UISprite>();
        });

        Prefab<OCFastCompetitionDanmakuUI>(OCFastCompetitionDanmakuUI.UIPath, ui =>
        {
            // The comment label template carries the staff mark as its first child.
            new GameObject("GMMark").transform.SetParent(ui.DanmakuPanel.TxtItem.transform);
            ui.ObjInputArea.AddComponent<UIAnchor>();
            ui.DanmakuPanel.ObjRect.width = 600;
            ui.DanmakuPanel.ObjRect.height = 660;
        });

        Prefab<OCFastCompetitionWatch>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.OCFastCompetitionWatch);

        // Each layout the root picks by the room's rule is a room screen.
        Prefab<RoomRoot>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Room, root =>
        {
            foreach (string layout in new[] { "_roomSingleDeckPrefab", "_roomBo1DeckOpenPrefab", "_roomTwoPickPrefab", "_roomTwoPickDraftPrefab",
                "_roomTwoPickMultiDeckPrefab", "_roomMultiDeckPrefab", "_roomMutliDeckBanPrefab", "_roomTournamentPrefab" })
            {
                Field<GameObject>(root, layout).AddComponent<RoomBase>();
            }
        });
        RegisterRewardPanel();
    }

    static GameObject RewardPanel()
    {
        var reward = new GameObject("Reward");
        var rewardBase = reward.AddComponent<RewardBase>();
        reward.AddComponent<UIPanel>();
        // A reward's row, cloned under the grid: the goods' name and count.
        var item = Field<GameObject>(rewardBase, "_rewardItem");
        Child<UILabel>(item, "Name");
        Child<UILabel>(item, "Num");
        item.SetActive(false);
        return reward;
    }

    // The reward panel that UIManager hands out (the tournament lobby's entry and finish rewards).
    static void RegisterRewardPanel()
    {
        Resources.RegisterPrefab(UIManager.REWARD_DIALOG_PATH, RewardPanel);
    }
}
