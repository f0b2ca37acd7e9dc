// Stand-in for the game's prefab assets (not the real prefabs): each prefab that the code loads
// through Resources, with its root component and just the named children, components and field
// settings that its scripts look up or bind; nothing is drawn. One file an area.
using System;
using System.Reflection;
using UnityEngine;

public static partial class GamePrefabs
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>Registers every area's prefabs with Resources.</summary>
    public static void Register()
    {
        RegisterTitle();
        RegisterMyPage();
        RegisterUtils();
        RegisterDialog();
        RegisterStory();
        RegisterDeck();
        RegisterGacha();
        RegisterBattle();
        RegisterCompetition();
        RegisterActivities();
        RegisterShop();
        RegisterDeckPage();
        RegisterViews();
        RegisterStoryPages();
    }

    /// <summary>A prefab whose root holds the component T.</summary>
    static void Prefab<T>(string path, Action<T> wire = null) where T : Component
    {
        Resources.RegisterPrefab(path, () =>
        {
            var component = new GameObject(Name(path)).AddComponent<T>();
            wire?.Invoke(component);
            return component.gameObject;
        });
    }

    static string Name(string path)
    {
        return path.Substring(path.LastIndexOf('/') + 1);
    }

    /// <summary>The value of a serialized field, as the prefab's inspector holds it.</summary>
    static T Field<T>(object owner, string name)
    {
        return (T)FieldInfo(owner, name).GetValue(owner);
    }

    static void SetField(object owner, string name, object value)
    {
        FieldInfo(owner, name).SetValue(owner, value);
    }

    static FieldInfo FieldInfo(object owner, string name)
    {
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }
}
