/*
 * Shows the confirmation dialog for leaving the login queue and routes queue events while it is
 * open. Start fills the labels and takes over the queue manager's enter and error callbacks, but
 * leaves the wait callback empty so position updates are ignored. Each exit path clears all three
 * callbacks before acting, then cancels the queue, reopens the waiting popup or opens the enter
 * popup.
 */
using UnityEngine;
using Wizard;

public class NtLoginQueueCancelUI : MonoBehaviour
{
	[SerializeField]
	private UILabel	m_LabelTip;
	[SerializeField]
	private UILabel m_LabelLeftBtn;
	[SerializeField]
	private UILabel m_LabelRightBtn;

	[SerializeField]
	private UIButton m_BtnQuit;
    [SerializeField]
    private UIButton m_BtnBack;

    /// <summary>
    /// The shared queue manager holds one handler per event, so assigning here replaces whatever
    /// the previous popup registered.
    /// </summary>
    void Start()
	{
		m_LabelTip.text = Data.SystemText.Get("Nt_Queue_011");
		m_LabelLeftBtn.text = Data.SystemText.Get("Nt_Queue_012");
		m_LabelRightBtn.text = Data.SystemText.Get("Nt_Queue_013");

		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = OnReceiveEnter; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = OnReceiveError; 
		
		m_BtnQuit.onClick.Add( new EventDelegate( OnClickedQuitBtn ) );	
		m_BtnBack.onClick.Add( new EventDelegate( OnClickedBackBtn ) );
    }

	public void OnClickedQuitBtn()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 

		CloseDialog();
		GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_CANCEL );
		GameMgr.GetIns().GetLoginQueueMgrIns().CancelQueue();
	}

    /// <summary>
    /// Returns to the queue without cancelling it, reopening the waiting popup in place of this
    /// one.
    /// </summary>
    public void OnClickedBackBtn()
    {
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null;
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null;
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null;

        CloseDialog();
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        GameMgr.GetIns().GetLoginQueueMgrIns().OpenWaitingPopup();
    }

    /// <summary>
    /// Unlike the quit button, this neither closes the dialog nor plays a sound; it only detaches
    /// the callbacks and cancels the queue.
    /// </summary>
    public void OnClickedCloseBtn()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().CancelQueue();
	}

	public void OnReceiveEnter()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 

		CloseDialog();
		GameMgr.GetIns().GetLoginQueueMgrIns().OpenEnterPopup();
	}

	/// <summary>
	/// The dialog closes, but the callbacks are pointed at the manager's own popup openers, so a
	/// later wait or enter event still brings up the matching popup.
	/// </summary>
	public void OnReceiveError()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = GameMgr.GetIns().GetLoginQueueMgrIns().OpenWaitingPopup; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = GameMgr.GetIns().GetLoginQueueMgrIns().OpenEnterPopup; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 

		CloseDialog();
    }

	public void CloseDialog()
	{
		transform.parent.GetComponent<DialogBase>().Close();
	}

}
