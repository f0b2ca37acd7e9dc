/*
 * Chooses the small hand a step adds; None adds no hand.
 */
namespace Tutorial
{
    /// <summary>
    /// 小手指向的类型（0：不显示；1：四方向的箭头；2：圆形的按钮）
    /// </summary>
    public enum NtSmallHandType
    {
        None = 0,
        Arrow = 1,
        CircleButton = 2,
    }
}
