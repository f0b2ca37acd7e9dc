/*
 * Shows the real-time network agent's sequence number, stock counts and log in a debug panel.
 * Static Toggle creates the panel from a Resources prefab or destroys it, and _obj tracks the open
 * instance. Update then refreshes the texts each frame while the panel is open and an agent
 * exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Wizard;

/// <summary>
/// 低レイヤの通信状況を表示するデバッグParts
/// 低レイヤの通信を行うクラスはNetworkAgentであり、このScriptはNetworkAgentを持つオブジェクトにAttachされていることを想定しています。
/// </summary>
public class NetworkLogViewer : MonoBehaviour
{
	public Text headerText; // 低レイヤの通信状況
	public Text logText; // 通信ログ表示テキスト
	public ScrollRect scrollRect; // scrollRect

	public Toggle autoScroll; // 自動スクロールするか
	public Button close;      // Close ボタン
	public Button copy;				// クリップボードコピーボタン

	private const string PREFAB_PATH = "_Debug/Network/Prefab/NetworkLogViewer";
	/// <summary>
	/// Static so the auto-scroll choice survives closing and reopening the panel.
	/// </summary>
	private static bool isAutoScroll = true;

    /// <summary>
    /// NetworkLogViewerが開いているか.
    /// </summary>
    private static bool IsOpen {
        get {
            return _obj != null;
        }
    }
    /// <summary>
    /// NetworkLogViewer のGameObject.
    /// </summary>
    private static GameObject _obj = null;

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake()
	{
		// Buttons and the toggle are wired in Awake, so these references must be assigned on the
		// prefab.
		autoScroll.onValueChanged.AddListener((bool flag) => {
			NetworkLogViewer.isAutoScroll = flag;
		});

		close.onClick.AddListener(Close);
		copy.onClick.AddListener(Copy);
	}

    /// <summary>
    /// ToggleButtonのイベントとして呼ぶ.
    /// NetworkLogViewerが開いている場合は閉じ、開いていない場合は開く.
    /// </summary>
    public static void Toggle()
    {
        if (IsOpen)
        {
            Close();
            return;
        }
        Create();
	}

    /// <summary>
    /// NetworkLogViewerのGameObjectを作成し static変数に格納する.
    /// </summary>
    private static void Create()
    {
        // The guard keeps a second panel from being created while one is open.
        if (_obj)
        {
            return;
        }

        _obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(PREFAB_PATH));
    }

    /// <summary>
    /// NetworkLogViewerのGameObjectを破棄し static変数に格納している値をnullにする.
    /// </summary>
    private static void Close()
    {
        // Clearing _obj after Destroy makes IsOpen false, so the next Toggle creates a new panel.
        GameObject.Destroy(_obj);
        _obj = null;
	}

	private static void Copy()
	{
		// Wraps the header and log in triple-backtick lines so they paste as a code block.
		GUIUtility.systemCopyBuffer = "```\n" + CreateHeaderText() + "\n" + CreateLogText() + "\n```";
	}

	/// <summary>
	/// 通信状況とログの表示を更新する.
	/// </summary>
	void Update()
	{
		// With no agent, both texts keep their last values.
		if (!IsOpen || ToolboxGame.RealTimeNetworkAgent == null)
		{
			return;
		}

		headerText.text = CreateHeaderText();
		logText.text = CreateLogText();

		if (NetworkLogViewer.isAutoScroll)
		{
			// A vertical position of 0 is the bottom of the ScrollRect, so the newest log lines
			// stay in view.
			scrollRect.verticalNormalizedPosition = 0;
		}
	}

	/// <summary>
	/// Header部分の情報をつくる.
	/// </summary>
	private static string CreateHeaderText() {
		int maxNumber = ToolboxGame.RealTimeNetworkAgent.MaxMessageSequenceNumber;
		int stockEmitCount = ToolboxGame.RealTimeNetworkAgent.StockEmitCount;
		int stockReceiveCount = ToolboxGame.RealTimeNetworkAgent.StockReceiveCount;

		return string.Format(HEADER_TEXT_FORMAT, maxNumber, stockEmitCount, stockReceiveCount);
	}

	/// <summary>
	/// ログ部分の情報をつくる.
	/// </summary>
	private static string CreateLogText() {
		INetworkLogger<NetworkLog> logs = ToolboxGame.RealTimeNetworkAgent.NetworkLogger;
		// Each log entry becomes one line, in the logger's enumeration order.
		return string.Join("\n", logs.Select(x => x.ToString())); // ログをStringリストにして\nで改行して繋げて返す
	}

	/// <summary>
	/// HeaderTextのフォーマット.
	/// </summary>
	private const string HEADER_TEXT_FORMAT = "シーケンス番号 {0}  Emitストック数 {1}  Receiveストック数 {2}";
}
