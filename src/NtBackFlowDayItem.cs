/*
 * Holds one day button in the day strip: SetData stores the day and shows either its label or a
 * finished mark, and SetSelect swaps the highlight and icon sprite.
 */
using UnityEngine;
using Wizard;


public class NtBackFlowDayItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Num;
    public GameObject FinishFlag;
    public GameObject SelectFlag;
    /// <summary>
    /// NtBackFlowActivity reads this to turn a centred button into currentDay.
    /// </summary>
    public BackFlowActivityInfo.BFDayInfo DayData;

    private void Start()
    {
        UIManager.GetInstance().AttachAtlas(gameObject);
    }

    public void SetSelect(bool bSelect)
    {
        if (bSelect)
        {
            SelectFlag.SetActive(true);
            Icon.spriteName = "nt_event_reflux_btn_on_1";
        }
        else
        {
            SelectFlag.SetActive(false);
            Icon.spriteName = "nt_event_reflux_btn_off";
        }
    }

    public void SetData(BackFlowActivityInfo.BFDayInfo info)
    {
        DayData = info;
        Num.text = Wizard.Data.SystemText.Get("Nt_BackFlow_001", new string[] { info.id.ToString()});
        // A finished day hides the number and shows the finish flag instead.
        MonoUtils.SetActive(Num, !info.isFinish);
        FinishFlag.SetActive(info.isFinish);
    }
}
