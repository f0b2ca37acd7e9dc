using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out child objects one after another, using the bounds of each child as its cell size.
/// </summary>
public class UIAutoGrid : UIWidgetContainer
{
    public float offsetX; //补偿值,修改uigrid自带的偏移值,通过自定义叠加(0,0)点的位置偏移 
    public float offsetY; //补偿值,修改uigrid自带的偏移值,通过自定义叠加(0,0)点的位置偏移
    public enum Arrangement
    {
        Horizontal, //横版,水平移动
        Vertical, //竖版,垂直
        CellSnap,
    }
    public Arrangement arrangement = Arrangement.Horizontal;

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }
    public Sorting sorting = Sorting.None;//对齐方式
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;//枢轴中心,默认左上对齐
    public int maxPerLine = 0; //UIGrid用UIPanel嵌套出来的时候，如果设置maxPerLine需要在UIPanel的外层停靠一个UIClipConstraint组件
    public bool animateSmoothly = false;//平滑动画效果,
    public bool hideInactive = false;
    public bool keepWithinPanel = false;

    public delegate void OnReposition();
    public OnReposition onReposition;
    public Comparison<Transform> onCustomSort;

    [HideInInspector][SerializeField]
    private bool sorted = false;    // Used by the editor

    /// <summary>
    /// Want to remagena grid order? Call his instead of changing 'sorted' to true.
    /// </summary>

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    protected bool mReposition = false; //记录发生改变的UGUI，
    protected UIPanel mPanel;
    protected bool mInitDone = false;

    /// <summary>
    /// Get the sorted list of children.
    /// </summary>
    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();

        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            // With hideInactive off, every child is listed and laid out, inactive ones included.
            if (!hideInactive || (t && NGUITools.GetActive(t.gameObject)))
                list.Add(t);
        }

        // CellSnap keeps the existing child positions, so sorting would have no effect there.
        if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
            else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
            else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
            else if (onCustomSort != null) list.Sort(onCustomSort);
            else Sort(list);
        }
        return list;
    }

    /// <summary>
    /// Get the specified child.
    /// </summary>
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        // Out-of-range indices above the count return null. A negative index still throws.
        return index < list.Count ? list[index] : null;
    }

    /// <summary>
    /// Get the index associated with the child object.
    /// </summary>
    public int GetIndex(Transform trans)
    {
        return GetChildList().IndexOf(trans);
    }

    /// <summary>
    /// Add a new child.
    /// </summary>
    public void AddChild(Transform trans)
    {
        AddChild(trans, true);
    }

    /// <summary>
    /// Add a new child.
    /// </summary>
    public void AddChild(Transform trans, bool sort)
    {
        if (trans != null)
        {
            // The sort argument is ignored. The new child is placed using the current sorting
            // settings.
            trans.parent = transform;
            ResetPosition(GetChildList());
        }
    }

    /// <summary>
    /// Remove a child.
    /// </summary>
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();

        // The removed child is left out of the layout but still has this transform as its parent.
        if (list.Remove(t))
        {
            ResetPosition(list);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recalculate the position of all elements within the grid, sorting them alphabetically if necessary.
    /// </summary>
    [ContextMenu("Execute")]
    public virtual void Reposition()
    {
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(gameObject))
            Init();

        // The editor's "sorted" flag is turned into Alphabetic sorting once, and then cleared.
        if (sorted)
        {
            sorted = false;
            if (sorting == Sorting.None) sorting = Sorting.Alphabetic;
            NGUITools.SetDirty(this);
        }

        // Get a sorted list of children
        List<Transform> ts = GetChildList();

        ResetPosition(ts);

        if (keepWithinPanel) ConstrainWithinPanel();

        if (onReposition != null)
            onReposition();
    }

    /// <summary>
    /// Constrain everything to be within the panel's bounds.
    /// </summary>

    public void ConstrainWithinPanel ()
    {
        if (mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(transform, true);

            UIScrollView sv = mPanel.GetComponent<UIScrollView>();
            if(sv != null)
                sv.UpdateScrollbars(true);
        }
    }

    /// <summary>
    /// Initialize the grid.
    /// </summary>
    protected virtual void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    /// <summary>
    /// Initialize and position the children.
    /// </summary>
    protected virtual void Start()
    {
        if (!mInitDone) Init();

		// We want to ignore the animation when the object is first enabled.
		// It's more intuitive if the objects end up positioned immediately.
		bool smooth = animateSmoothly;
		// The first layout is placed instantly, and the user's smooth setting is restored
		// afterwards.
		animateSmoothly = false;
		Reposition();
		animateSmoothly = smooth;
		enabled = false;
	}

    /// <summary>
    /// Update the positions of all child objects.
    /// </summary>
    protected virtual void Update()
    {
        Reposition();
        // The grid disables itself after each layout, so positions are recalculated only when
        // repositionNow turns it back on.
        enabled = false;
    }

    /// <summary>
    /// Reposition the contents when these values change.
    /// </summary>
    void OnValidate()
    {
        if (!Application.isPlaying && NGUITools.GetActive(this))
            Reposition();
    }

    /// <summary>
    /// Comparison function should return -1 if left is less than right, 1 if left is greater than right, and 0 if they match.
    /// </summary>
    static public int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name);
    }

    /// <summary>
    /// Sort by the object positions.
    /// </summary>
    static public int SortHorizontal(Transform a, Transform b)
    {
        return a.localPosition.x.CompareTo(b.localPosition.x);
    }

    /// <summary>
    /// Sort by the object positions.
    /// </summary>
    static public int SortVertical(Transform a, Transform b)
    {
        // The arguments are swapped so that higher y comes first, giving a top-to-bottom order.
        return b.localPosition.y.CompareTo(a.localPosition.y);
    }

    /// <summary>
    /// Custom sorting of the list of children, to be overridden.
    /// </summary>
    virtual protected void Sort(List<Transform> list)
    {
    }

    /// <summary>
    /// Position all child objects.
    /// </summary>
    protected virtual void ResetPosition(List<Transform> list)
    {
        // Calculate the number of columns and rows
        float width = 0;
        float height = 0;
        // Each child is placed right after the previous one, offset by the previous child's
        // bounds. The cell size comes from the item before, not the current one.
        mReposition = false;
        int rowsMaxCount = 0;
        int rowsMaxCountExt = 0;
        float offsetXValue = 0;
        float offsetYValue = 0;
        bool isNewRow = false;
        bool isNewCloum = false;
        int row = 0;
        int col = 0;

        //当所有子对象均停用时，cached变为false，故只能子对象先启用，再给定好位置信息
        var t = transform;
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            //起始点(0,0),可通过UIAutoGrid.offsetX等自动修正初始点
            Transform child = list[i];

            // Calculate the item's size
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 pos = child.localPosition;

            // 首个对象始终放到锚点位置
            if (i == 0)
            {
                isNewRow = true;
                isNewCloum = true;
            }

            // At the start of a new row, the x gap is undone so the item lines up with the
            // previous anchor, instead of moving right by the previous width.
            if (isNewRow) offsetXValue = -width;
            if (isNewCloum) offsetYValue = height;

            float z = pos.z;
            if (arrangement == Arrangement.CellSnap)
            {
                // Snap the position to georgraphical cell grid
                if (width > 0f) pos.x = Mathf.Round(pos.x / width) * width;
                if (height > 0) pos.y = Mathf.Round(pos.y / height) * height;
            }
            else
            {
                //按坐标位置计算偏移量
                pos = arrangement == Arrangement.Horizontal ? new Vector3(width + offsetXValue + offsetX, -height + offsetYValue - offsetY, z) : new Vector3(width + offsetXValue + offsetX, -height + offsetYValue - offsetY, z);
            }

            //保存当前位置,作为下一个对象的偏移
            offsetXValue = pos.x;
            offsetYValue = pos.y;

            width = bounds.size.x;
            height = bounds.size.y;

            //如果需要UI排列时补间平滑动画,就用SpringPosition移动到目标点
            if (animateSmoothly && Application.isPlaying && Vector3.SqrMagnitude(child.localPosition - pos) >= 0.0001f)
            {
                SpringPosition sp = SpringPosition.Begin(child.gameObject, pos, 15f);
                sp.updateScrollView = true;
                sp.ignoreTimeScale = true;
            }
            else
            {
                child.localPosition = pos;
            }

            // Next column
            rowsMaxCount = Mathf.Max(rowsMaxCount, row);
            rowsMaxCountExt = Mathf.Max(rowsMaxCountExt, col);
            // With maxPerLine at zero, the line never wraps.
            if ((row = row + 1) >= maxPerLine && maxPerLine > 0) { row=0; col += 1; } //到达每行上限时换到下一列
            isNewRow = false;
            isNewCloum = false;
            if (row == 0 && arrangement == Arrangement.Horizontal || col == 0 && arrangement == Arrangement.Vertical) isNewRow = true;
            if (row == 0 && arrangement == Arrangement.Vertical || col == 0 && arrangement == Arrangement.Horizontal) isNewCloum = true;
            else if (row != 0 && arrangement == Arrangement.Horizontal) offsetYValue += height + offsetY;

        }

        // Apply the origin offset
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            // The pivot shift is based only on the last item's position, not on the full bounds.
            // It is applied to every child, including any that the list skipped.
            Vector2 po = NGUIMath.GetPivotOffset(pivot);

            // Figure out the size of the grid
            float x, y;

            if (arrangement == Arrangement.Horizontal)
            {
                x = Mathf.Lerp(0f, offsetXValue, po.x);
                y = Mathf.Lerp(offsetYValue, 0f, po.y);
            }
            else
            {
                x = Mathf.Lerp(0f, offsetXValue, po.x);
                y = Mathf.Lerp(offsetYValue, 0f, po.y);
            }

            // Reset all the children's positions to the new origin
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                SpringPosition sp = child.GetComponent<SpringPosition>();

                // Children that are still animating have their spring target shifted, so they land
                // at the corrected position.
                if (sp != null)
                {
                    sp.target.x -= x;
                    sp.target.y -= y;
                }
                else
                {
                    Vector3 pos = child.localPosition;
                    pos.x -= x;
                    pos.y -= y;
                    child.localPosition = pos;
                }
            }
        }

    }
}
