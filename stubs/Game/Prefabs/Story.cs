// Stand-in for the game's prefab assets (not the real prefabs): the story's view scenes (section
// list, chapter flow chart, area map, prologue, scenario player).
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
        Prefab<ScenarioUI>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Scenario, view => Parts(view, 3));
        Prefab<Prologue>(UIManager.VIEW_SCENE_PATH + UIManager.ViewScene.Prologue, view =>
            Field<ParticleSystem>(view, "BgEffect").gameObject.AddComponent<EffectSetUp>());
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
                if (!typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) || field.FieldType.GetFields(PartFields).Length == 0) continue;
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
