// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Bounds of the widgets under t (t's own included), in t's space: each widget is width by height around its position, placed by its pivot.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
        foreach (UIWidget w in widgets)
        {
            Vector3 p = w.transform.position - t.position;
            Vector2 po = GetPivotOffset(w.pivot);
            float left = p.x - po.x * w.width;
            float bottom = p.y - po.y * w.height;
            min = new Vector3(Mathf.Min(min.x, left), Mathf.Min(min.y, bottom), 0f);
            max = new Vector3(Mathf.Max(max.x, left + w.width), Mathf.Max(max.y, bottom + w.height), 0f);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Where the pivot sits in a widget, from (0,0) bottom left to (1,1) top right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }
}
