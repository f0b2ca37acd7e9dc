/*
 * Shows the prompt that the player may now enter the server, with a ten-second countdown that
 * enters automatically. Start clears all queue callbacks so no further queue event reaches this
 * dialog, then starts BtnCountDown. Each button handler stops that coroutine before it closes,
 * enters or cancels.
 */
using UnityEngine;
using System.Collections;
using Wizard;

public class NtLoginQueueEnterUI : MonoBehaviour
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
	private UIButton m_BtnEnter;

    Coroutine m_co = null;

    void Start()
	{
		m_LabelTip.text = Data.SystemText.Get("Nt_Queue_007");
		m_LabelLeftBtn.text = Data.SystemText.Get("Nt_Queue_008");

		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveWait = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveEnter = null; 
		GameMgr.GetIns().GetLoginQueueMgrIns().OnReceiveError = null; 
		
		m_BtnQuit.onClick.Add( new EventDelegate( OnClickedQuitBtn ) );	
		m_BtnEnter.onClick.Add( new EventDelegate( OnClickedEnterBtn ) );

        m_co = StartCoroutine(BtnCountDown());
    }

    /// <summary>
    /// The label shows 10 down to 1, changing once a second. After it reads 1 and one more second
    /// passes, the loop ends and the enter action runs, about ten seconds after Start.
    /// </summary>
    IEnumerator BtnCountDown()
    {
        int count = 10;
        while (count > 0)
        {
            string time = count.ToString() + Data.SystemText.Get("System_0007");
            m_LabelRightBtn.text = Data.SystemText.Get("Nt_Queue_009", time);
            count--;
            yield return new WaitForSeconds(1);
        }

        OnClickedEnterBtn();
    }

	public void OnClickedEnterBtn()
	{
        StopCoroutine(m_co);
        CloseDialog();
		GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
		GameMgr.GetIns().GetLoginQueueMgrIns().EnterServer();
	}

	public void OnClickedQuitBtn()
	{
        StopCoroutine(m_co);
        CloseDialog();
		GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_CANCEL );
		GameMgr.GetIns().GetLoginQueueMgrIns().CancelQueue();
	}

	/// <summary>
	/// Stops the countdown and cancels the queue without closing the dialog or playing a sound.
	/// </summary>
	public void OnClickedCloseBtn()
	{
        StopCoroutine(m_co);
        GameMgr.GetIns().GetLoginQueueMgrIns().CancelQueue();
	}

	public void CloseDialog()
	{
		transform.parent.GetComponent<DialogBase>().Close();
	}

}
