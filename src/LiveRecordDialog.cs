/*
 * Drives a panel of live-stream buttons: Awake wires each button's click, and Start shows only the
 * buttons whose open flag is enabled and lays the grid out again. The CC button toggles the SDK's
 * CC service through CcRecordMgr, and the other buttons open a web view at a URL read from system
 * text. A host dialog passed to SetBaseDialog is closed before the CC and m_btnDouyu actions run.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenvalor;

public class LiveRecordDialog : MonoBehaviour
{

    [SerializeField]
    UIButton m_btnCC;
    [SerializeField]
    UIButton m_btnDouyu;
    [SerializeField]
    UIButton m_btnXionMao;
    [SerializeField]
    UIButton m_btnHuya;
    [SerializeField]
    UIGrid m_grid;

    [SerializeField]
    GameObject m_BottomObj;

    DialogBase m_curDialog;

    void Awake()
    {
        AddEvent();
    }

    void AddEvent()
    {
        EventDelegate.Set(m_btnCC.onClick, () => { OnOpenCC(); });
        EventDelegate.Set(m_btnDouyu.onClick, () => { OnOpenDouyu(); });
        EventDelegate.Set(m_btnXionMao.onClick, () => { OnOpenPanda(); });
        EventDelegate.Set(m_btnHuya.onClick, () => { OnOpenHuya(); });
        // These two start hidden, and Start then sets every button's visibility from its flag.
        m_btnXionMao.gameObject.SetActive(false);
        m_btnHuya.gameObject.SetActive(false);
    }

    void Start()
    {
        // 控制按钮开关
        m_btnCC.gameObject.SetActive(OpenFlagMgr.IsEnabled(OpenFlagType.LIVE_CC_FLAG));
        m_btnDouyu.gameObject.SetActive(OpenFlagMgr.IsEnabled(OpenFlagType.LIVE_DOUYU_FLAG));
        m_btnHuya.gameObject.SetActive(OpenFlagMgr.IsEnabled(OpenFlagType.LIVE_HUYA_FLAG));
        m_btnXionMao.gameObject.SetActive(OpenFlagMgr.IsEnabled(OpenFlagType.LIVE_PANDA_FLAG));

        // Runs after the visibility changes so the grid lays out only the buttons left active.
        m_grid.Reposition();

        // 是否显示底部直播信息，如果有按钮打开 就显示
        var showBottom = m_btnDouyu.gameObject.activeSelf || m_btnHuya.gameObject.activeSelf || m_btnXionMao.gameObject.activeSelf;
        m_BottomObj.SetActive(showBottom);
    }

    void OnOpenPanda()
    {
        string url = Wizard.Data.SystemText.Get("Nt_Url_018"); 
        UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(url, "");
    }

    void OnOpenHuya()
    {
        string url = Wizard.Data.SystemText.Get("Nt_Url_019"); 
        UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(url, "");
    }


    void OnOpenCC()
    {
        OnClose();
        CcRecordMgr.getInstance().ToggleCCService();
    }

    void OnOpenDouyu()
    {
        OnClose();

        string url = Wizard.Data.SystemText.Get("Nt_Url_014");
        UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(url, "");
    }

    public void SetDepth(int depth)
    {
        var panel = transform.GetComponent<UIPanel>();
        if(panel != null)
        {
            // One above the given depth so this panel draws over it: 10 gives 11. Without a
            // UIPanel nothing changes.
            panel.depth = depth + 1;
        }
    }

    public void SetBaseDialog(DialogBase db)
    {
        m_curDialog = db;
    }

    private void OnClose()
    {
        if (m_curDialog != null)
        {
            m_curDialog.Close();
        }
    }
}
