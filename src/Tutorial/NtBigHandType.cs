/*
 * Where a guidance step's big hand sits, as NtTutorialMgr.CreateUI reads it.
 */
namespace Tutorial
{
    /// <summary>
    /// 大手类型 0：不显示；1：放右下角；3：放右上角；4放左上角
    /// </summary>
    public enum NtBigHandType
    {
        /// <summary>
        /// None makes CreateUI add no big hand.
        /// </summary>
        None = 0,
        RightBottom = 1,
        /// <summary>
        /// The member's name labels the hand object it creates, as in BigHand_RightTop.
        /// </summary>
        RightTop = 3,
        LeftTop = 4,
    }
}
