// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public Color color = Color.white;
    public int height = 100;
    public int depth;
    public float alpha = 1f;

    /// <summary>The panel that draws the widget: the nearest above it, or one made on the root as NGUI does.</summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponentInParent<UIPanel>();
            return p != null ? p : NGUITools.AddMissingComponent<UIPanel>(transform.root.gameObject);
        }
    }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Anchors are not laid out here: the size stays as set.</summary>
    public void UpdateAnchors()
    {
    }

    /// <summary>Corners in local space around the centre: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            float x = width / 2f, y = height / 2f;
            return new[] { new Vector3(-x, -y, 0f), new Vector3(-x, y, 0f), new Vector3(x, y, 0f), new Vector3(x, -y, 0f) };
        }
    }
}
