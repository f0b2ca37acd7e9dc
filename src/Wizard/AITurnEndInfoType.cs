namespace Wizard
{
	/// <summary>
	/// ターン開始時に保存しておくターン終了情報の種類
	/// "ターン開始終了"としていますが、
	/// ターン開始前の状態のキャラクターの情報を調べる事による、誤計算を防ぐ為の物です
	/// </summary>
	public enum AITurnEndInfoType
	{
		/// <summary>
		/// Only status changes are recorded; NONE means no turn-end info was saved.
		/// </summary>
		NONE,
		STATUS_CHANGE,
	}
}
