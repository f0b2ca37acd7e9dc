// Stand-in for the game's prefab assets (not the real prefabs): the battle scene's (Battle and
// PracticePuzzle), its UI parts, its number effects and the class characters' figures.
using System;
using System.Linq;
using UnityEngine;
using Wizard.Battle.UI;

public static partial class GamePrefabs
{
    static void RegisterBattle()
    {
        foreach (var scene in new[] { UIManager.ViewScene.Battle, UIManager.ViewScene.PracticePuzzle })
        {
            Prefab<BattleControl>(UIManager.VIEW_SCENE_PATH + scene);
        }
        Parts("UI/Battle/HandCount", ("Label", new[] { typeof(UILabel) }), ("Icon", new[] { typeof(UISprite) }), ("TextureActivity", new[] { typeof(UITexture) }));
        // The class info widgets: ClassInfomation_N for class N, with the labels each class's UI writes.
        foreach (var (classId, labels) in new[] { (1, new[] { "Label" }), (4, new[] { "Label_1", "Label_2" }) })
        {
            Parts("UI/Battle/ClassInfomation_" + classId, new[] { ("", new[] { typeof(WizardUIButton), typeof(BoxCollider) }), ("ChainSprite", new Type[0]), ("PPSprite", new[] { typeof(UISprite) }) }
                .Concat(labels.Select(l => (l, new[] { typeof(UILabel) }))).ToArray());
        }
        Parts("UI/Battle/ChantCountLabel", ("Label", new[] { typeof(UILabel) }));
        var digit = new[] { typeof(ParticleSystem), typeof(ParticleSystemRenderer) };
        foreach (var effect in new[] { "cmn_battle_damage_1", "cmn_battle_heal_1" })
        {
            Parts("Effect/2D/" + effect, ("d0", digit), ("d1", digit), ("d2", digit), ("d3", digit));
        }
        // The figures of the leader skins the game ships (Resources/Csv/skin.csv), of the shipped story's enemy leader and of the tutorial's leader.
        foreach (var skin in new[] { "100", "101", "102", "1", "111" })
        {
            Resources.RegisterPrefab("ClassChara/Spine/" + skin, () => ClassCharaSpine(skin));
        }
    }

    /// <summary>A prefab whose children are named, each with the components given ("" is the root).</summary>
    static void Parts(string path, params (string name, Type[] components)[] children)
    {
        Resources.RegisterPrefab(path, () =>
        {
            var root = new GameObject(Name(path));
            foreach (var (name, components) in children)
            {
                var child = name == "" ? root : new GameObject(name);
                if (child != root) child.transform.SetParent(root.transform, false);
                foreach (var c in components) child.AddComponent(c);
            }
            return root;
        });
    }

    // A class character's Spine figure with its faces as skins.
    static GameObject ClassCharaSpine(string skin)
    {
        var root = new GameObject("class_" + skin);
        new GameObject("AnimationTransform").transform.SetParent(root.transform, false);
        var figure = new GameObject("Figure");
        figure.transform.SetParent(root.transform, false);
        figure.AddComponent<MeshRenderer>();
        figure.AddComponent<Animator>();
        var skeleton = figure.AddComponent<Spine.Unity.SkeletonMecanim>().skeleton;
        skeleton.Data.Skins.Add(new Spine.Skin("skin_01"));
        skeleton.Data.Skins.Add(new Spine.Skin("skin_02"));
        return root;
    }
}
