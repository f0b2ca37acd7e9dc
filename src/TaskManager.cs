/*
 * Starts the mail and arena network tasks on a shared NetworkManager and, when a task succeeds,
 * calls back to the requesting GameObject by message name. Each Start method stores the target
 * object and message in shared fields, builds and parameterizes its task, and runs Connect as a
 * coroutine with its own success callback and the shared BaseTask failure handlers. Because those
 * fields are shared, a second request started before the first completes overwrites them, and both
 * completions then reach the latest target with the latest message. Error codes are mapped to
 * system text keys, and a PlayerPrefs flag records whether the my-page screen was reached from the
 * title.
 */
using UnityEngine;
using Cute;
using Wizard;
using Wizard.Scripts.Network.Task.Arena;
using Wizard.Scripts.Network.Task.Arena.TwoPick;

public class TaskManager : MonoBehaviour {

    /// <summary>
    /// Filled lazily by getNetworkManager, so it is not read directly.
    /// </summary>
    private Cute.NetworkManager networkManager;

	/// <summary>
	/// Read by every success callback; the most recent Start call decides where replies go.
	/// </summary>
	private GameObject returnSendObj;
    private string returnMsg = "";
    /// <summary>
    /// Assigned in Awake, so GetInstance returns null until an instance has awoken, and a later
    /// instance replaces an earlier one.
    /// </summary>
    private static TaskManager main;
	private const string mypageSendTraceFlag_Key = "mypageSendTraceFlag";

    private void Awake()
    {
        main = this;
    }

    public static TaskManager GetInstance()
    {
        return main;
    }

    /// <summary>
    /// The first call copies Toolbox.NetworkManager and later calls reuse that reference.
    /// </summary>
    private NetworkManager getNetworkManager()
    {
        if (networkManager == null)
        {
            networkManager = Toolbox.NetworkManager;
        }
        return networkManager;
    }

    public void StartMailTop(GameObject sendObj, string msg, bool isTutorial)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        var task = new MailTopTask();
        task.SetParameter(isTutorial);
        // Connect's enumerator runs as a coroutine on this component, so the request stops if this
        // object is deactivated or destroyed.
        StartCoroutine(
                    getNetworkManager().Connect(task,
                    new System.Action<NetworkTask.ResultCode>(mailtop),
					new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
					new System.Action<int>(BaseTask.OnFailedErrorCode)));
    }


    void mailtop(NetworkTask.ResultCode error)
    {

		// The result code is ignored; SendMessage calls the method named by returnMsg on every
		// script attached to the target object.
		returnSendObj.SendMessage(returnMsg);
    }

    void ReadMail(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    void UserData(NetworkTask.ResultCode error)
    {
		returnSendObj.SendMessage(returnMsg);
    }


    /**
	* 闘技場のトップ画面を開いたときに最初に実行されるタスク.
	* 通信クラス ArenaTopTaskBaseを継承したクラスを使用する
     *
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param mode 闘技場のモード mode = ArenaTopTaskBase.MODE_RANK or ArenaTopTaskBase.MODE_RECURRENCE or ArenaTopTaskBase.MODE_TWOPICK
     */
    public void StartArenaTopTaskData(GameObject sendObj, string msg, int mode)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        // The concrete task class is chosen from mode by the factory, so one path serves every
        // arena mode it supports.
        var task = ArenaTopTaskBase.GetTaskInstance (mode);
        task.SetParameter ();

        StartCoroutine(
            getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaTopTaskData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaTopTaskData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    /**
	* 準備完了が押された時のタスク.
	* 通信クラス ArenaEntryTaskBaseを継承したクラスを使用する
     *
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param mode 闘技場のモード mode = ArenaTopTaskBase.MODE_RANK or ArenaTopTaskBase.MODE_RECURRENCE or ArenaTopTaskBase.MODE_TWOPICK
     */
    public void StartArenaPrepareData(GameObject sendObj, string msg, int mode, int payType)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        var task = ArenaEntryTaskBase.GetTaskInstance (mode);
        // payType is the only value forwarded to the entry task.
        task.SetParameter (payType);

        StartCoroutine(
            getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaPrepareData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaPrepareData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    /**
	 * 二刀流でクラスを選択したときのタスク.
     *
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param classId 選択したクラスのid
     */
    public void StartArenaClassCharaChooseData(GameObject sendObj, string msg, int classId)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        // This task is built directly rather than through a mode factory.
        var task = new ClassCharaChooseTask();
        task.SetParameter(classId);

        StartCoroutine(
                getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaClassCharaChooseData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaClassCharaChooseData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    /**
	 * 二刀流でキャラを選択したときのタスク.
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param mode 闘技場のモード mode = ArenaTopTaskBase.MODE_TWOPICK
     * @param selectedId 選択したキャラid
     */
    public void StartArenaCardChooseTaskData(GameObject sendObj, string msg, int mode, int selectedId)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        var task = new CardChooseTask() ;
        // Only selectedId goes to the task.
        task.SetParameter(selectedId);

        StartCoroutine(
            getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaCardChooseTaskData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaCardChooseTaskData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    /**
	* 辞退ボタンが押された時のタスク.
	* 通信クラス ArenaRetireTaskBaseを継承したクラスを使用する
     *
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param mode 闘技場のモード mode = ArenaTopTaskBase.MODE_TWOPICK
     */
    public void StartArenaRetireTaskData(GameObject sendObj, string msg, int mode)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        // As with the top task, mode selects the concrete retire task.
        var task = ArenaRetireTaskBase.GetTaskInstance (mode);
        task.SetParameter ();

        StartCoroutine(
            getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaRetireTaskData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaRetireTaskData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    /**
	* 二刀流のカード選択が最後まで終わったときのタスク.
     *
     * @param sendObj メッセージ送信を行う対象のオブジェクト
     * @param msg 返却するメッセージ
     * @param mode 闘技場のモード mode = ArenaTopTaskBase.MODE_TWOPICK
     */
    public void StartArenaFinishTaskData(GameObject sendObj, string msg, int mode)
    {
        returnMsg = msg;
        returnSendObj = sendObj;

        // The finish task is built directly and takes no arguments.
        var task = new FinishTask();
        task.SetParameter();

        StartCoroutine(
            getNetworkManager().Connect(task,
                new System.Action<NetworkTask.ResultCode>(ArenaFinishTaskData),
                new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed),
                new System.Action<int>(BaseTask.OnFailedErrorCode))
            );
    }

    void ArenaFinishTaskData(NetworkTask.ResultCode error)
    {
        returnSendObj.SendMessage(returnMsg);
    }

    // エラーコードとエラーのテキストのマッピングを行う関数
    public static void GetErrorMsgFromCode(int code, out string msg, out string title)
    {
        // The code is zero-padded to four digits, so code 12 gives the keys Error_0012 and
        // ErrorHeader_0012, and code 1234 gives Error_1234.
        string error_id = "Error_" + code.ToString("0000");
        string error_header_id = "ErrorHeader_" + code.ToString("0000");
        msg = Data.SystemText.Get(error_id);
        title = Data.SystemText.Get(error_header_id);
    }

    // 保管しているアカウント管理IDを消す
    public void ClearLastLogKey()
    {
		// Clearing the stored key also resets the my-page flag to 0.
		LocalLog.ClearLastLogKey();
		NotMyPageSend();
    }

	// TitleControllerからのマイページへ遷移したか記録用
	public void MyPageSend()
	{
		PlayerPrefs.SetInt(mypageSendTraceFlag_Key, 1);
	}
	public void NotMyPageSend()
	{
		PlayerPrefs.SetInt(mypageSendTraceFlag_Key, 0);
	}
	public bool IsMyPageSend()
	{
		// GetInt returns 0 for a key that was never set, so before any call to MyPageSend the flag
		// reads false, as does any stored value other than 1.
		if (PlayerPrefs.GetInt(mypageSendTraceFlag_Key) != 1)
		{
			return false;
		}
		return true;
	}

    private void BackToHome()
    {
        // This assumes GameMgr has a battle controller; the battle ends by moving to the MyPage
        // view with null for the other arguments.
        BattleController bc = GameMgr.GetIns().GetBattleCtrl();
        bc.BattleEnd(UIManager.ViewScene.MyPage, null, null, null);
    }

}
