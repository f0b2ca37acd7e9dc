// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in child order: in one column cellHeight apart, or, with
/// maxPerLine set, in rows of maxPerLine cellWidth apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    /// <summary>Set to lay the children out again.</summary>
    public bool repositionNow;

    void Update()
    {
        if (repositionNow) Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        int index = 0;
        foreach (Transform child in GetChildList())
        {
            if (!child.gameObject.activeSelf) continue;
            if (maxPerLine > 0)
            {
                child.localPosition = new Vector3(index % maxPerLine * cellWidth, -(index / maxPerLine) * cellHeight, 0f);
            }
            else
            {
                child.localPosition = new Vector3(0f, -index * cellHeight, 0f);
            }
            index++;
        }
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        return list;
    }

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }
}
