// Stand-in for the game's prefab assets (not the real prefabs): the card list, colosseum and
// matching screens that the home screen's items and dialogs open, and the competition page's
// convention list.
using UnityEngine;
using Wizard;

public static partial class GamePrefabs
{
    static void RegisterViews()
    {
        Prefab<CardAllListUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.CardAllList, list =>
        {
            SetField(list, "_filterDialogPrefab", new GameObject("CardDetailFilterDialog", typeof(CardDetailFilterDialog)));
            // A card detail, whose credits and art view are too deep for blanks.
            Part<CardDetailUI>(list, "_cardDetail");
        });
        Prefab<ColosseumUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Colosseum);
        Prefab<RankMatchUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.RankMatch);
        Prefab<ConventionListUI>("UI/layoutParts/MyPage/ConventionList", list =>
        {
            // Two conventions are laid out in the two halves.
            var halves = new[] { new GameObject("Layout2L"), new GameObject("Layout2R") };
            foreach (var half in halves) half.transform.SetParent(list.transform, false);
            SetField(list, "_layout2", halves);
        });
    }
}
