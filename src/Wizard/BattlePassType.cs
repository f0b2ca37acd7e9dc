namespace Wizard
{
	/// <summary>
	/// バトルパスの種類
	/// </summary>
	public enum BattlePassType
	{
		/// <summary>
		/// Explicit values keep these stable against reordering and match Normal as the default 0.
		/// </summary>
		Normal  = 0,			// ノーマル
		Premium = 1,			// プレミアム
	}
}
