// Stand-in for the game's prefab assets (not the real prefabs): the solo play's further view scenes
// (quest selection, class selection, login bonus, pre-built deck shop page).
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.UI.LoginBonus;

public static partial class GamePrefabs
{
    static void RegisterStoryPages()
    {
        Prefab<QuestSelectionPage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.QuestSelectionPage, page =>
            new GameObject("Label").AddComponent<UILabel>().transform.SetParent(Field<UIButton>(page, "_sectionButton").transform, false));
        Prefab<ClassSelectionPage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.ClassSelectionPage);
        Prefab<LoginBonusUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.LoginBonus);
        Prefab<BuildDeckPurchasePage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.BuildDeckPurchasePage);
    }
}
