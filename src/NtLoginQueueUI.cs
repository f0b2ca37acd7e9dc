/*
 * Shows the player's queue position and estimated wait while waiting to log in. Start registers
 * UpdateUI, OnReceiveEnter and OnReceiveError on the shared queue manager, so each wait event
 * redraws from the manager's m_Pos and m_WaitTime. Every handler that leaves this view first
 * clears or replaces those callbacks. The close button hands over to the cancel popup, and the two
 * link buttons open a web view from a stored URL or a fallback text entry.
 */
using UnityEngine;
using Wizard;

public class NtLoginQueueUI : MonoBehaviour
{
	[SerializeField]
	private UILabel	m_QueueTip1;
	[SerializeField]
	private UILabel m_QueueTip2;
    [SerializeField]
    private UILabel m_QueueTip3;
    [SerializeField]
    private UILabel m_LabelBaike;
    [SerializeField]
    private UILabel m_LabelNotice;

    [SerializeField]
    private UIButton m_BtnBaike;
    [SerializeField]
    private UIButton m_BtnNotice;

    [SerializeField]
    private UILabel m_QueuePos;
	[SerializeField]
	private UILabel m_QueueWaitTime;

    void Start()
	{
		m_QueueTip1.text = Data.SystemText.Get("Nt_Queue_001");
		m_QueueTip2.text = Data.SystemText.Get("Nt_Queue_002");
        m_QueueTip3.text = Data.SystemText.Get("Nt_Queue_003");

        m_LabelBaike.text = Data.SystemText.Get("Nt_Common_007");
        m_LabelNotice.text = Data.SystemText.Get("Nt_Common_008");

        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = UpdateUI; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = OnReceiveEnter; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = OnReceiveError; 
		
		m_BtnBaike.onClick.Add( new EventDelegate( OnClickedBaikeBtn ) );
        m_BtnNotice.onClick.Add(new EventDelegate(OnClickedNoticeBtn));

        // Draws the values the manager already holds instead of waiting for the next wait event.
        UpdateUI();
    }

	public void UpdateUI()
	{
		UpdateData(GameMgr.GetIns().GetLoginQueueMgrIns().m_Pos, GameMgr.GetIns().GetLoginQueueMgrIns().m_WaitTime);
	}

	/// <summary>
	/// A position of zero or less shows the default text. A wait under 60 is shown in seconds, and
	/// under 3600 in whole minutes by integer division, so 150 gives 2. Negative values and an hour
	/// or more fall to a separate text, not the default one.
	/// </summary>
	public void UpdateData( int pos, int time )
	{
		string defaultText = Data.SystemText.Get("Nt_Queue_015");
		
		// update pos
		string queuePos = pos > 0 ? pos.ToString() : defaultText;
		
		// update wait time
		string queueWaitTime = defaultText;
		if( time >= 0 && time < 60 )
		{
			queueWaitTime = time.ToString() + Data.SystemText.Get("System_0007");
		}
		else if(time >= 60 && time < 3600 )
		{
			queueWaitTime = (time/60).ToString() + Data.SystemText.Get("System_0008");
		}
		else
		{
			queueWaitTime = Data.SystemText.Get("Nt_Queue_016");
		}
		
		m_QueuePos.text = Data.SystemText.Get("Nt_Queue_004", queuePos);	
		m_QueueWaitTime.text = Data.SystemText.Get("Nt_Queue_005", queueWaitTime);
	}

	public void OnClickedBaikeBtn()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 
		
		CloseDialog();
		GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
        var text = Data.SystemText.Get("Nt_Common_007");
		// A missing or empty preference falls back to a URL kept in the system text table.
		var url  = Cute.CustomPreference.GetDaBaiKeUrl();
		if (string.IsNullOrEmpty(url))
		{
			url = Data.SystemText.Get("Nt_Url_023");
		}
		GameMgr.GetIns().GetLoginQueueMgrIns().OpenWebviewPopup(url, text);
    }

    public void OnClickedNoticeBtn()
    {
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null;
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null;
        GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null;
        
        CloseDialog();
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        var text = Data.SystemText.Get("Nt_Common_008");
		var url  = Cute.CustomPreference.GetAnnouncementUrl();
		if (string.IsNullOrEmpty(url))
		{
			url = Data.SystemText.Get("Nt_Url_024");
		}
		GameMgr.GetIns().GetLoginQueueMgrIns().OpenWebviewPopup(url, text);
	}

	/// <summary>
	/// Does not close this dialog itself; it detaches the callbacks and opens the cancel popup,
	/// whose Start takes over the enter and error callbacks.
	/// </summary>
	public void OnClickedCloseBtn()
	{
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OpenCancelPopup();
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
	/// Closes the dialog but leaves wait and enter events pointed at the manager's popup openers,
	/// so a later event reopens the matching popup.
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
