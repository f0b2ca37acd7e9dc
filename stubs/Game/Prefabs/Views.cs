// Stand-in for the game's prefab assets (not the real prefabs): the card list, colosseum and
// matching screens that the home screen's items and dialogs open.
using UnityEngine;
using Wizard;

public static partial class GamePrefabs
{
    static void RegisterViews()
    {
        Prefab<CardAllListUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.CardAllList);
        Prefab<ColosseumUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Colosseum);
        Prefab<RankMatchUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.RankMatch);
    }
}
