// Stand-in for the game's prefab assets (not the real prefabs): the deck screens' (deck select
// dialog, deck decision panel, deck creation page, deck editor, deck introduction) and the
// battle's card detail panel.
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;

public static partial class GamePrefabs
{
    static void RegisterDeck()
    {
        Resources.RegisterPrefab("UI/DeckList/DeckSelectUI/DeckSelectUI", () =>
        {
            var go = new GameObject("DeckSelectUI");
            go.AddComponent<UIPanel>();
            go.AddComponent<DeckSelectUI>();
            return go;
        });
        Prefab<DeckSelectUIDialogTitle>("UI/DeckList/DeckSelectUI/DeckSelectUIDialogTitle");
        Resources.RegisterPrefab("UI/DeckList/DeckDecision", () =>
        {
            var go = new GameObject("DeckDecision");
            go.AddComponent<UIWidget>();
            var ui = go.AddComponent<DeckDecisionUI>();
            // Its links to the card list and card detail prefabs.
            SetField(ui, "_uiCardListPrefab", new GameObject("UICardList", typeof(UICardList)));
            SetField(ui, "_cardDetailPrefab", new GameObject("CardDetail", typeof(CardDetailUI)));
            return go;
        });
        Prefab<NtDeckCreatePage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.NtDeckCreatePage, page =>
        {
            // The class button carries the class info parts too; the marks pulse.
            var button = new GameObject("ClassButton");
            button.AddComponent<ClassInfoParts>();
            SetField(page, "_classButtonParts", button.AddComponent<ClassSelectionButton>());
            foreach (string mark in new[] { "_selectMarkSprite", "_selectSubMarkSprite" })
            {
                page.GetComponentsInChildren<UISprite>(true).First(s => s.name == mark).gameObject.AddComponent<TweenAlpha>();
            }
        });
        Prefab<DeckCardEditUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.DeckCardEdit);
        Prefab<DeckIntroduction>("UI/layoutParts/MyPage/DeckIntroduction", intro =>
            SetField(intro, "_itemPrefab", new GameObject("Item").AddComponent<DeckIntroductionItem>()));
        Prefab<DetailPanelControl>(DetailPanelControl.PREFAB_PATH, DetailPanel);
    }

    // The battle's card detail panel: the children the panel looks up by name.
    static void DetailPanel(DetailPanelControl panel)
    {
        var root = panel.transform;
        new GameObject("AnchorL").AddComponent<UIAnchor>().transform.SetParent(root, false);
        foreach (var (parent, label) in new[] { ("EvolutionButton", "Label"), ("FusionButton", "Label"), ("NonFollowerFusionButton", "Label"), ("EvoTargetPanel", "Label"), ("_buffPanelSprite", "TitleLabel") })
        {
            new GameObject(label).AddComponent<UILabel>().transform.SetParent(root.Find(parent), false);
        }
        foreach (var parent in new[] { "FollowerPanel", "EvoPanel" })
        {
            new GameObject("LightFrame").transform.SetParent(root.Find(parent), false);
        }
    }
}
