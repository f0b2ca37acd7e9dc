// Stand-in for the game's prefab assets (not the real prefabs): the story's view scenes (section
// list, chapter flow chart, area map, prologue, scenario player; the scenario player is also the
// view of StoryBattle and ClassTutorialBattle, where a chapter's first half plays before its battle;
// the deck confirmation of a chapter's battle).
using System.Reflection;
using UnityEngine;
using Wizard;
using Wizard.Story;
using Wizard.Story.ChapterSelection.FlowChart;

public static partial class GamePrefabs
{
    static void RegisterStory()
    {
        Prefab<StorySelectPage>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.StorySelectPage, page =>
            new GameObject("Label").AddComponent<UILabel>().transform.SetParent(Field<UIButton>(page, "_sectionButton").transform, false));
        Prefab<ChapterSelectionView>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.StoryChapterSelection, view => Parts(view, 3));
        Prefab<AreaSelectUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.AreaSelect, view => Parts(view, 3));
        foreach (var scene in new[] { UIManager.ViewScene.Scenario, UIManager.ViewScene.StoryBattle, UIManager.ViewScene.ClassTutorialBattle })
        {
            Prefab<ScenarioUI>(UIManager.VIEW_SCENE_PATH + scene, view =>
            {
                Parts(view, 3);
                TypewriterOnLabel(Field<ScenarioMessageWindow>(view, "_messageWindow"), "_typewriterEffect", "_messageLabel");
            });
        }
        Prefab<DeckDecisionUI>(ResourcesLoadPathDefine.DECK_SELECTIION_CONFIRM_DIALOG, ui =>
        {
            ui.gameObject.AddComponent<UIWidget>();
            // Its links to the card list and card detail prefabs.
            SetField(ui, "_uiCardListPrefab", CardList("UICardList"));
            SetField(ui, "_cardDetailPrefab", new GameObject("CardDetail", typeof(CardDetailUI)));
        });
        Prefab<Prologue>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Prologue, view =>
        {
            Field<ParticleSystem>(view, "BgEffect").gameObject.AddComponent<EffectSetUp>();
            TypewriterOnLabel(view, "m_PrologueTypeWriter", "m_PrologueLabel");
        });
    }

    /// <summary>The typewriter sits on the label it types.</summary>
    static void TypewriterOnLabel(Component owner, string typewriter, string label)
    {
        Object.DestroyImmediate(Field<TypewriterEffect>(owner, typewriter).gameObject);
        SetField(owner, typewriter, Field<UILabel>(owner, label).gameObject.AddComponent<TypewriterEffect>());
    }

    /// <summary>
    /// The game's parts of a view (its serialized fields of the game's own components) with parts of
    /// their own, depth levels down, as the view's prefab nests them (the engine fills two levels).
    /// </summary>
    const BindingFlags PartFields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static void Parts(Component component, int depth)
    {
        for (var type = component.GetType(); depth > 0 && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (var field in type.GetFields(PartFields))
            {
                if (!field.IsDefined(typeof(SerializeField), true) || !typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) || field.FieldType.GetFields(PartFields).Length == 0) continue;
                var blank = field.GetValue(component) as Component;
                if (blank != null)
                {
                    blank.transform.SetParent(null);
                    Object.Destroy(blank.gameObject);
                }
                var part = new GameObject(field.Name).AddComponent(field.FieldType);
                part.transform.SetParent(component.transform, false);
                field.SetValue(component, part);
                Parts(part, depth - 1);
            }
        }
    }
}
