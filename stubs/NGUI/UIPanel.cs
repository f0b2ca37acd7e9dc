// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIPanel : UIRect
{
    public float alpha = 1f;

    /// <summary>Nothing is drawn here, so there is nothing to rebuild.</summary>
    public void Refresh()
    {
    }
    public int depth;

    /// <summary>Clip size of the panel, centred on its position.</summary>
    public Vector2 size = new Vector2(1280f, 720f);

    /// <summary>World corners of the panel: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 c = transform.position;
            float hx = size.x * 0.5f;
            float hy = size.y * 0.5f;
            return new Vector3[]
            {
                new Vector3(c.x - hx, c.y - hy, c.z),
                new Vector3(c.x - hx, c.y + hy, c.z),
                new Vector3(c.x + hx, c.y + hy, c.z),
                new Vector3(c.x + hx, c.y - hy, c.z),
            };
        }
    }

    /// <summary>Keeps target inside the panel; nothing is clipped here, so it stays where it is.</summary>
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        return false;
    }

    public int sortingOrder;

    public Vector2 clipSoftness = Vector2.zero;

    /// <summary>Nothing is clipped here: a widget is visible while it is active in the hierarchy.</summary>
    public bool IsVisible(UIWidget w)
    {
        return w != null && w.gameObject.activeInHierarchy;
    }

    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; }
}
