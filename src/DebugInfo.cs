/*
 * Holds inspector-set startup debug options for title flow, resources, tutorial and game speed.
 * Awake points static Info at the scene's component and then applies gameSpeedRatio.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour
{
	// Title_NextViewSceneのデフォルト値
	public const UIManager.ViewScene TITLE_NEXT_VIEWSCENE_DEFAULT = UIManager.ViewScene.MyPage;

	// 起動時にタイトルからMypageに自動でシーン遷移するフラグ
	public bool autoTitleStart = false;

	// タイトルの次に遷移するシーン
	public UIManager.ViewScene titleNextViewScene = UIManager.ViewScene.MyPage;

	// 強制的にresources download
	public bool forceTitleResourceDownload = false;

	// 強制的にチュートリアル終了
	public bool forceEndTutorial = false;

	// ゲーム進行速度
	public float gameSpeedRatio = 1.0f;

	public static DebugInfo Info = new DebugInfo();

	void Awake()
	{
		Info = this.gameObject.GetComponent<DebugInfo>();

		// Setting Time.timeScale changes the speed of all time-scaled updates; the default of 1.0
		// leaves speed unchanged.
		Time.timeScale = Info.gameSpeedRatio;
	}
}
