// Stand-in for the game's prefab assets (not the real prefabs): the deck page's, with the deck
// detail dialog and the skin list it opens (with its skin's buy means dialog and its random skin
// choice), and the deck share's picture and friend choice.
using System.Linq;
using UnityEngine;
using Wizard;
using Zenvalor;

public static partial class GamePrefabs
{
    static void RegisterDeckPage()
    {
        Prefab<NtDeckPage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.NtDeckPage, page =>
        {
            var detail = new GameObject("NtDeckDetailDialog").AddComponent<NtDeckDetailDialog>();
            SetField(detail, "m_statisticsLabels", Enumerable.Range(0, 4).Select(i => Child<UILabel>(detail.gameObject, "Statistics" + i)).ToArray());
            var skinList = new GameObject("NtSkinSelectList").AddComponent<NtSkinSelectList>();
            skinList.gameObject.AddComponent<UIPanel>();
            Field<GameObject>(skinList, "_anchorObj").AddComponent<UIWidget>();
            skinList.BtnVedio.AddComponent<UIButton>();
            Object.DestroyImmediate(Field<GameObject>(skinList, "_PrefabDialogSelectBuyMeans"));
            SetField(skinList, "_PrefabDialogSelectBuyMeans", new GameObject("ClassSkinSelectBuyMeansDialog", typeof(ClassSkinSelectBuyMeansDialog)));
            SetField(detail, "_skinSelectOriginal", skinList);
            SetField(Field<DeckListUI>(page, "_deckListUI"), "_deckDetailDialogPrefab", detail);

            var row = Field<UIButton>(page, "_deckItemOriginal");
            Child<UILabel>(row.gameObject, "Label");
            row.gameObject.SetActive(false);
            ShareDeckUI(detail);
        });
        ChoiceBody(SelectRandomSkinDialog.PREFAB_PATH, "SkinNameLabel", "SelectedMark");
        // The friend choice the deck detail's share sends a deck with.
        Prefab<NtHandleFriendDialog>("UI/NtHandleFriendDialog");
    }

    // The deck detail's share picture (deck name, win rate, leader skin), drawn for a share channel.
    static void ShareDeckUI(NtDeckDetailDialog detail)
    {
        Object.DestroyImmediate(Field<NtShareDeckUI>(detail, "m_ShareDeckUIPrefab").gameObject);
        SetField(detail, "m_ShareDeckUIPrefab", new GameObject("NtShareDeckUI").AddComponent<NtShareDeckUI>());
    }
}
