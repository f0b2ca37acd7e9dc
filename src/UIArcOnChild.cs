/*
 * Bends this object's active children onto a circular arc inside the parent scroll view's panel on
 * every frame. Each child keeps its y position, and its world x is replaced by a point on a circle
 * of the given Radius centred on the panel's centre plus EdgeOffset. Start disables the component
 * when no UIScrollView is found among its parents.
 */
using UnityEngine;

/// <summary>
/// 子节点沿弧形排列的UI脚本.挂UIScrollView用.
/// 参考UICenterOnChild写法
/// </summary>
[ExecuteInEditMode]
public class UIArcOnChild : MonoBehaviour
{
    public float Radius;//圆弧半径
    public Vector3 EdgeOffset;//圆弧的中心坐标偏移量,默认UIPanel的横向中心坐标
    private UIScrollView mScrollView;

    void Start()
    {
        if (null == mScrollView)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (null == mScrollView)
            {
                enabled = false;
                return;
            }
        }
    }

    void Update()
    {
        Transform trans = transform;
        if (trans.childCount == 0)
            return;
        // A Radius that is zero, negative or nearly zero leaves the children unchanged.
        if (Radius <= 0.00001)
            return;
        if (null != mScrollView)
        {
            //获得Panel的世界坐标范围
            var corners = mScrollView.panel.worldCorners;
            //获得圆弧的中心坐标
            var centerPiont = (corners[2] + corners[0]) * 0.5f + EdgeOffset;
            for (int i = 0, length = trans.childCount; i < length; ++i)
            {
                Transform t = trans.GetChild(i);
                if (!t.gameObject.activeInHierarchy)
                    continue;
                var pos = t.position - centerPiont;
                // Children farther from the centre vertically than Radius keep their x position.
                if (Radius > Mathf.Abs(pos.y))
                {
                    // x = sqrt(R² − dy²) − R is 0 at the centre and grows more negative as |dy|
                    // rises; with R=100 and dy=60 it is 80−100 = −20.
                    float x = Mathf.Sqrt(Radius * Radius - pos.y * pos.y) - Radius;//根据坐标差计算半径椭圆曲线上的当前坐标
                    t.position = new Vector3(x + centerPiont.x, t.position.y, t.position.z);
                }
            }
        }
    }
}
