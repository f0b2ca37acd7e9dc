// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A list that reuses its children as cells, itemSize apart, and reports each cell to fill.</summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    /// <summary>Lays the children out in order and fills each: wrapIndex is its place, realIndex its data index.</summary>
    public void SortBasedOnScrollMovement()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            t.localPosition = new Vector3(i * itemSize, 0f, 0f);
            if (onInitializeItem != null) onInitializeItem(t.gameObject, i, i);
        }
    }
}
