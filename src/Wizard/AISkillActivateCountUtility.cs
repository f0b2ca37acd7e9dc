namespace Wizard
{
	/// <summary>
	/// AIにおいて発動回数制限付きスキルの発動回数、限界を管理するクラス
	/// 「連結」に対応する為に、データ保存は本クラスを通して行い、
	/// データ利用側で使われる二つの限界upperLimitは保存させない（保存する時点で非限界は無限大として保存）
	/// 実際に利用される方は本クラスの利用側で管理していくようにする
	/// </summary>
	public static class AISkillActivateCountUtility
	{
		/// <summary>
		/// 発動回数制限なし
		/// </summary>
		public const int NONE_LIMIT_ACTIVATE_COUNT = -1;
	}
}
