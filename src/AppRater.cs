/*
 * Decides whether to show the iOS app-rating dialog and records when it may be shown again.
 * CallRater shows it only when CanCallRate allows: the app must run on iPhone, APP_COMMENT_FLAG
 * must be open, UserRankHighAllFormat() must be at least 5, the viewer ID must be positive, and
 * the saved expiry must not lie in the future. CallRaterPlugin then passes the app id, four system
 * texts and a receiver object and method name to NtCustomPlugin.OpenAppRate. OnRatePluginBtnClick
 * takes the pressed button index and writes a new expiry under key_rate_time_flag, which
 * CanCallRate reads on later calls.
 */
using static Cute.Toolbox;
using TimeUtil = Cute.TimeUtil;
using UnityEngine;

public class AppRater
{
    private const bool isDevelopment = false;

    /// <summary>
    /// 調査しますの言えた場合，30天后再次提示评价
    /// 调查一次
    /// </summary>
    private const int rate_ask_interval_time_yes = 1 * 30 * 24 * 60 * 60; //1个月

    /// <summary>
    /// 不调查的场合
    /// 1周请求一次
    /// </summary>
    private const int rate_ask_interval_time_no  = 1 * 7 * 24 * 60 * 60;  //1周

    /// <summary>
    /// AppId的获取
    /// Android:　the Google Play URL ( 从末尾开始到下一个部分获取",id=")
    /// iOS :  the itunes URL (从末尾开始获取数字)
    /// </summary>
    private string AppId
    {
        get
        {
            return Wizard.Data.SystemText.Get("Nt_System_001");
        }
    }

    /// <summary>
    /// 保存するキーの定義
    /// </summary>
    public static string key_rate_time_flag
    {
        get { return "key_rate_time_flag"; }
    }

    /// <summary>
    /// 判定是否可以调用评价
    /// 条件
    /// iOSの場合のみ
    /// NtAppRateが使用されている　打开开关了
    /// プレイヤーランク ＝　公認プレイヤー以上
    /// Viewerが加入済みのみ
    /// Rate済みの判定フラグがOFFの場合又はRateフラグの有効期限が切れた場合
    /// </summary>
    /// <returns></returns>
    bool CanCallRate()
    {
        if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
			//iOSのみ
            return false;  
        }
        
        if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.
			OpenFlagType.APP_COMMENT_FLAG) == false)
        {
            //打开开关没有
            return false;
        }
		
        if(Wizard.PlayerStaticData.UserRankHighAllFormat() < 5)
        {
            //プレイヤーランク ＝　公認プレイヤー以上　没有达到
            return false;
        }

        if(Wizard.PlayerStaticData.UserViewerID <= 0)
        {
            //uuidなし
            return false;
        }

        //Rate済みの判定フラグがOFFの場合又はRateフラグの有効期限が切れた場合
        string expireTimeStr = SavedataManager.GetString(key_rate_time_flag, "");

        // An absent or empty saved string counts as no expiry (0); long.Parse throws on any other
        // non-numeric text.
        long expireTime = string.IsNullOrEmpty(expireTimeStr) ? 0 : long.Parse(expireTimeStr);
        
        // The prompt is blocked only while a positive expiry is still ahead of GetTimeStamp(true);
        // a stored 0 lets it show again at once.
        if(expireTime > 0 && TimeUtil.GetTimeStamp(true) < expireTime)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 向外提供的评分方法
    /// </summary>
    public void CallRater()
    {
        if(CanCallRate())
        {
            CallRaterPlugin();
        }
    }

    /// <summary>
    /// 调用应用的评价
    /// </summary>
    private void CallRaterPlugin()
    {
        if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return ;  //iOS以外不调用
        }

        string title      = Wizard.Data.SystemText.Get("Nt_System_002");
        string message    = Wizard.Data.SystemText.Get("Nt_System_003");
        string cancelText = Wizard.Data.SystemText.Get("Nt_System_004");
        string okText     = Wizard.Data.SystemText.Get("Nt_System_005");
        string functionObjectName = "UIManager";            //接收返回方法的unity对象名
        string functionName       = "OnRatePluginBtnClick"; //接收返回方法(参数为string)

        NtCustomPlugin.OpenAppRate(AppId,title, message, cancelText, okText, functionObjectName, functionName);
    }

    /// <summary>
    /// 弹框点击回调
    /// </summary>
    /// <param name="index">按钮索引</param>
    public void OnRatePluginBtnClick(string index)
    {
        // Without a viewer ID CanCallRate never passes, so saving an expiry here would change
        // nothing.
        if(Wizard.PlayerStaticData.UserViewerID <= 0)
        {
            return; //uuidなし保存数据无意义
        }

        long expireTime = 0;

        // Index "0" pushes the next prompt out by rate_ask_interval_time_yes (30 days, 2,592,000
        // seconds) and index "1" by rate_ask_interval_time_no (7 days, 604,800 seconds). Any other
        // index leaves expireTime at 0, which re-enables the prompt.
        if(index == "0")
        {
            //対応する時間を返却
            expireTime =  TimeUtil.GetTimeStamp(true) + rate_ask_interval_time_yes;
        }
        else if (index == "1")
        {
            expireTime =  TimeUtil.GetTimeStamp(true) + rate_ask_interval_time_no;
        }
        SavedataManager.SetString(key_rate_time_flag, expireTime.ToString());
    }
}
