namespace Wizard
{
	// アリーナ画面使用スプライトアトラスの定数定義
	public static class ArenaAtlasSpriteNameDefine
	{
		// 宝箱
		public const string TREASURE_BOX_FORMAT = "box_2pick_{0:D2}_close";
	}
}
