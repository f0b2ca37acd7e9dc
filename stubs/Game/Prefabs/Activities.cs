// Stand-in for the game's prefab assets (not the real prefabs): the event screens' (bingo, contest votes).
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
        });
        Prefab<ContestQuizzesVoteByItem>("UI/ContestQuizzes/ContestQuizzesVoteByItem");
    }
}
