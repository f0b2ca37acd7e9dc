// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The text the game put on the clipboard last.</summary>
    public static string clipboard { get; set; }

    /// <summary>Instantiates prefab under parent, keeping the prefab's local transform and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>The object's path from its root, e.g. "UI Root/Panel/Label".</summary>
    public static string GetHierarchy(GameObject obj)
    {
        if (obj == null) return "";
        string path = obj.name;
        for (Transform t = obj.transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>Detaches every child of t at once and destroys it.</summary>
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}
