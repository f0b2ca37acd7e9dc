// Stand-in for the game's prefab assets (not the real prefabs): the card pack shop's view, with its
// pack area, drum roll, result dialog (whose page prefab holds the page indicator in a row of its
// own), the reward panel of its reward dialogs, the rotation starter pack's class choice and the
// skin pack's card choice.
using UnityEngine;
using Wizard;

public static partial class GamePrefabs
{
    static void RegisterGacha()
    {
        Prefab<GachaUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Gacha, ui =>
        {
            Part<GachaPackPointLayout>(Field<GachaPackAreaLayout>(ui, "_packAreaLayout"), "_packPointLayout");
            Part<DrumrollScrollManager>(Field<ShopDrumrollScrollManager>(ui, "_drumrollManager"), "_drumrollScrollManagaer");
            Part<CardDetailUI>(ui, "_cardDetailPrefab");
            SetField(ui, "_prefabRewardDialog", RewardPanel());
            var page = new GameObject("GachaResultBuyCardPack", typeof(UIPanel)).AddComponent<GachaResultBuyCardPack>();
            var indicatorRow = new GameObject("Indicator", typeof(UIGrid));
            indicatorRow.transform.SetParent(page.transform, false);
            Field<UIToggle>(page, "m_IndicatorBase").transform.SetParent(indicatorRow.transform, false);
            var resultDialog = Field<GachaResultBuyCardPackDialog>(ui, "_gachaResultDialog");
            Object.DestroyImmediate(Field<GachaResultBuyCardPack>(resultDialog, "_prefabGachaResultBuyCardPack").gameObject);
            SetField(resultDialog, "_prefabGachaResultBuyCardPack", page);
            ui.StarterClassSelectDialog = StarterClassSelect();
            SkipToggleSprite(ui);
        });
        ChoiceBody(SelectSkinCardDialog.PREFAB_PATH, "NameLabel", "HasSkinMark", "SelectedMark");
    }

    // A part below the owner's blank one, of the type the prefab holds there.
    static void Part<T>(Component owner, string name) where T : Component
    {
        var part = new GameObject(name).AddComponent<T>();
        part.transform.SetParent(owner.transform, false);
        Object.DestroyImmediate(Field<Component>(owner, name).gameObject);
        SetField(owner, name, part);
    }

    // The rotation starter pack's class choice: its decide button, and the class button that is
    // copied into its grid once a class.
    static GameObject StarterClassSelect()
    {
        var choice = new GameObject("StarterClassSelectDialog").AddComponent<StarterClassSelectDialog>();
        Part<UIButton>(choice, "_decideButton");
        Part<UIGrid>(choice, "_classButtonGrid");
        Part<ClassSelectionButton>(choice, "_classButtonParts");
        return choice.gameObject;
    }

    // A choice dialog's body: its grid, and the item it copies into the grid once an entry, with
    // the entry's name label and marks.
    static void ChoiceBody(string path, string label, params string[] marks)
    {
        Resources.RegisterPrefab(path, () =>
        {
            var body = new GameObject(Name(path));
            Child<UIGrid>(body, "Grid");
            var item = Child<UIWidget>(body, "Item").gameObject;
            Child<UILabel>(item, label);
            foreach (string mark in marks)
            {
                Child<UISprite>(item, mark);
            }
            return body;
        });
    }

    // The skip toggle's check mark, which the tutorial mode fades.
    static void SkipToggleSprite(GachaUI ui)
    {
        var toggle = Field<UIToggle>(ui, "_skipToggleBtn");
        toggle.activeSprite = Child<UISprite>(toggle.gameObject, "Checkmark");
    }
}
