/*
 * Shows one activity banner's message and, once per second, replaces its :time: token with a
 * countdown.
 */
using UnityEngine;
using Cute;
using Wizard;


public class NtActivityMatchData : MonoBehaviour
{
    public UILabel titleText;
    public UILabel desText;
    NtActivityMatchBannerListWrap.BannerInfo itemData;

    private void OnEnable()
    {
        // Runs for as long as the component is enabled; until SetData, each call returns early.
        InvokeRepeating("Refresh", 0, 1);
    }

    //每1秒刷新一次倒计时
    private void Refresh()
    {
        if (itemData == null)
            return;

        if (itemData.Message.IndexOf(":time:") >= 0)
        {
            // Example: a reference time of 100, a MessageStatus of 3600 and a current time of 160
            // leave 3540 seconds. Once the result is negative, the label is hidden.
            float pastTime = Time.realtimeSinceStartup - itemData.RemainTime;
            float remainTime = int.Parse(itemData.MessageStatus) - pastTime;
            if (remainTime >= 0)
            {
                MonoUtils.SetActive(desText, true);
                desText.text = itemData.Message.Replace(":time:", Cute.TimeUtil.GetTimeSpanFormBySeconds((int)remainTime));
            }
            else
            {
                MonoUtils.SetActive(desText, false);
            }
        }
    }
    public void SetData(NtActivityMatchBannerListWrap.BannerInfo data)
    {
        itemData = data;
        titleText.text = "";
        MonoUtils.SetActive(desText, true);
        desText.text = data.Message;
        Refresh();
    }
}
