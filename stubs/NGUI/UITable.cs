// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Lays out its active children in rows of "columns" cells.</summary>
public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    // Nothing is measured here, so every cell is this size.
    static readonly Vector2 cellSize = new Vector2(100f, 100f);

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int col = columns > 0 ? index % columns : index;
            int row = columns > 0 ? index / columns : 0;
            child.localPosition = new Vector3(col * (cellSize.x + padding.x * 2f), -row * (cellSize.y + padding.y * 2f), 0f);
            index++;
        }
    }
}
