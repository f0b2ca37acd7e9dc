// Stand-in for the game's prefab assets (not the real prefabs): the deck screens' (deck select
// dialog, deck decision panels and their card list, deck creation page, deck editor, deck
// introduction) and the battle's card detail panel with its buff detail text.
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Wizard.Dialog.Setting;

public static partial class GamePrefabs
{
    static void RegisterDeck()
    {
        Prefab<DeckSelectUI>("UI/DeckList/DeckSelectUI/DeckSelectUI", ui =>
        {
            ui.gameObject.AddComponent<UIPanel>();
            DeckTile(Field<DeckUI>(ui, "_deckFrameOriginal"));
        });
        Prefab<DeckSelectUIDialogTitle>("UI/DeckList/DeckSelectUI/DeckSelectUIDialogTitle");
        Prefab<DeckDecisionUI>("UI/DeckList/DeckDecision", ui =>
        {
            ui.gameObject.AddComponent<UIWidget>();
            // Its links to the card list and card detail prefabs.
            SetField(ui, "_uiCardListPrefab", CardList("UICardList"));
            SetField(ui, "_cardDetailPrefab", new GameObject("CardDetail", typeof(CardDetailUI)));
            SettingToggle(Field<ItemToggle>(ui, "m_simpleStageToggle"));
        });
        // The decision panels of the colosseum's final stage and of the tournament, with their publish toggle.
        Prefab<DeckDecisionColosseum>("UI/DeckList/DeckDecisionColosseumFinal", panel => SettingToggle(Field<ItemToggle>(panel, "_toggle")));
        Prefab<DeckDecisionCompetition>("UI/DeckList/DeckDecisionCompetition", panel => SettingToggle(Field<ItemToggle>(panel, "_toggle")));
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
        Prefab<DeckCardEditUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.DeckCardEdit, DeckCardEditor);
        Prefab<DeckIntroduction>("UI/layoutParts/MyPage/DeckIntroduction", intro =>
            SetField(intro, "_itemPrefab", new GameObject("Item").AddComponent<DeckIntroductionItem>()));
        Prefab<DetailPanelControl>(DetailPanelControl.PREFAB_PATH, DetailPanel);
        // The detail panel's buff detail text block.
        Prefab<BuffDetailInfoUI>("Prefab/UI/Log/SkillDetailLabel");
        RegisterDeckChoice();
    }

    // The card list of the deck decisions and the tournament lobby: its close button closes it; its blue
    // button, hidden until the list enables it, presses the list's blue button and holds its label; its
    // grid of cards, copies of a hidden card with its name label; the QR code's texture.
    static GameObject CardList(string name)
    {
        var list = new GameObject(name).AddComponent<UICardList>();
        Child<UIButton>(list.gameObject, "CloseButton").onClick.Add(new EventDelegate(list, "OnClickClose"));
        var blue = Field<UIButton>(list, "_blueButton");
        blue.onClick.Add(new EventDelegate(list, "OnClickBlueButton"));
        Field<UILabel>(list, "_blueButtonLabel").transform.SetParent(blue.transform, false);
        blue.gameObject.SetActive(false);
        var card = Field<CardListTemplate>(list, "_cardOriginal");
        Child<UILabel>(card.gameObject, "NameLabel");
        card.gameObject.SetActive(false);
        return list.gameObject;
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
        // The buff list scrolls in its contents panel.
        Field<UIPanel>(panel, "_buffContentsPanel").gameObject.AddComponent<UIScrollView>();
    }

    // The deck editor: its name and count labels, the two grids of card rows, the hidden row (a button
    // with its name and count labels) and the save and back buttons.
    static void DeckCardEditor(DeckCardEditUI ui)
    {
        var row = Field<UIButton>(ui, "_cardRowOriginal");
        Child<UILabel>(row.gameObject, "NameLabel");
        Child<UILabel>(row.gameObject, "CountLabel");
        row.gameObject.SetActive(false);
        Field<UIButton>(ui, "_saveButton").onClick.Add(new EventDelegate(ui, "OnClickSave"));
        Field<UIButton>(ui, "_backButton").onClick.Add(new EventDelegate(ui, "OnClickBack"));
    }

    // The deck choice parts: the format buttons over a deck list and the difficulty drum roll.
    static void RegisterDeckChoice()
    {
        // The Rotation and Unlimited buttons press theirs; the third presses the last category the list gives it.
        Prefab<FormatChangeUI>("UI/DeckList/FormatChangeUI", ui =>
        {
            foreach (var (name, category) in new[] { ("RotationButton", FormatChangeUI.FormatCategory.Rotation), ("UnlimitedButton", FormatChangeUI.FormatCategory.Unlimited) })
            {
                var press = new EventDelegate(ui, "OnClickButton");
                press.parameters[0].value = category;
                Child<UIButton>(ui.gameObject, name).onClick.Add(press);
            }
            var last = Field<UIButton>(ui, "_lastCategoryButton");
            last.transform.SetAsLastSibling();
            last.onClick.Add(new EventDelegate(ui, "OnClickLastCategoryButton"));
        });
        // The picked text's label and the buttons that turn the roll.
        Prefab<UIDrumroll>("UI/Dialog/Drumroll", roll =>
        {
            Child<UIButton>(roll.gameObject, "NextButton").onClick.Add(new EventDelegate(roll, "OnClickNext"));
            Child<UIButton>(roll.gameObject, "PrevButton").onClick.Add(new EventDelegate(roll, "OnClickPrev"));
        });
    }

    // A deck tile: its name, centre and left labels; the marks of a "create new" tile, an empty slot,
    // an unusable deck and an unselectable tile, hidden until the tile shows them.
    static void DeckTile(DeckUI tile)
    {
        foreach (var mark in new[] { "_createNewObj", "_emptyObj", "_unusableObj", "_unselectableCover" })
        {
            Field<GameObject>(tile, mark).SetActive(false);
        }
    }

    // A setting row: its title label, its toggle (a click flips it and tells the row) and its separator
    // line, hidden until the row shows it.
    static void SettingToggle(ItemToggle item)
    {
        Field<UIToggle>(item, "_toggle").onChange.Add(new EventDelegate(item, "OnChangeToggle"));
        Field<GameObject>(item, "_separatorLine").SetActive(false);
    }
}
