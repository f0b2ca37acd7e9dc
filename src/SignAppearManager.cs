/*
 * Loads timed badge entries from a CSV master asset and decides which of them to show at a given
 * view. SignAppearManager is a lazily created singleton that loads every row once. It filters the
 * rows by view, time window, player rank and a saved timestamp that RemoveSign writes when a badge
 * is dismissed. RemoveSign also passes a badge's GameObject on to the next eligible badge for that
 * view, or hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Collections;
using Cute;
using static Cute.Toolbox;
using Wizard;
using Object = UnityEngine.Object;

public class SignAppearInfo
{
    public const string SIGN_SHOP = "10002_Shop";
    public const string SIGN_SHOP_AVATAR = "10002_Avatar";
    public const string SIGN_SHOP_CARD = "10002_Card";
    public const string SIGN_SHOP_CRYSTAL = "10002_Crystal";

    public const string SIGN_SHOP_AVATAR_CARDSET = "1000201_CardSet";
    public const string SIGN_SHOP_AVATAR_SKIN = "1000201_Skin";
    public const string SIGN_SHOP_CARD_CARDPACKAGE = "1000202_CardPackage";
    public const string SIGN_SHOP_CARD_PRECARDSET = "1000202_PreCardSet";
    public const string SIGN_SHOP_CRYSTAL_CRYSTAL = "1000203_Crystal";
    public const string SIGN_SHOP_CRYSTAL_MONTHCARD = "1000203_Month";

    public const string SIGN_MONTHCARD = "100020302_Get";

    public const string SIGN_DISSAPPEAR_SLEEVEPURCHASE = "100020101";
    public const string SIGN_DISSAPPEAR_SKINPURCHASE = "100020102";
    public const string SIGN_DISSAPPEAR_CARDPURCHASE = "100020201";
    public const string SIGN_DISSAPPEAR_CARDPREPURCHASE = "100020202";
    public const string SIGN_DISSAPPEAR_SHOP = "100020301";

    public int SignID;
    public long StartTime;
    public long EndTime;
    public bool NeedDisappear;
    public string AppearView;
    public string DisAppearView;
    public string SignName;
    public bool NeedAppearEveryDay;
    public int Priority;
    public GameObject SignObj = null;

    public static string configName = "nt_sign_appear";
    private static string fileName = Cute.Toolbox.ResourcesManager.GetAssetTypePath("zenvalor/" + configName, Cute.ResourcesManager.AssetLoadPathType.Master);

    public static List<SignAppearInfo> StartLoadSignAppear()
    {
        TextAsset data =
        (
            Cute.Toolbox.ResourcesManager.LoadObject(fileName) as TextAsset
        );
        List<SignAppearInfo> tempList = new List<SignAppearInfo>();
        if (data == null)
        {
            return tempList;
        }
        // Each parsed row arrives as an ArrayList and is turned into a string array. A missing
        // asset gives an empty list rather than null.
        var temp = Utility.ConvertCSV(data.ToString());
        foreach (ArrayList cols in temp)
        {
            var columns = (string[])cols.ToArray(typeof(string));
            tempList.Add(new SignAppearInfo(columns));
        }
        return tempList;
    }

    /// <summary>
    /// Columns are read strictly in this order: ID, start, end, disappear flag, appear view,
    /// disappear view, sign name, daily flag, priority. A flag is true only for the exact text 1,
    /// and a non-numeric ID or priority makes int.Parse throw.
    /// </summary>
    public SignAppearInfo(string[] columns)
    {
        var i = 0;
        SignID = int.Parse(columns[i++]);
        StartTime = TimeUtil.ToUnixTime(columns[i++]);
        EndTime = TimeUtil.ToUnixTime(columns[i++]);
        NeedDisappear = columns[i++].Equals("1");
        AppearView = columns[i++];
        DisAppearView = columns[i++];
        SignName = columns[i++];
        NeedAppearEveryDay = columns[i++].Equals("1");
        Priority = int.Parse(columns[i++]);
    }
}

public class SignAppearManager
{
    public List<SignAppearInfo> SignAppearInfoList = new List<SignAppearInfo>();
    public Dictionary<int, SignAppearInfo> SignAppearShowingDic = new Dictionary<int, SignAppearInfo>();

    private static SignAppearManager instance;
    public static SignAppearManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SignAppearManager();
        }
        return instance;
    }
    private bool isLoaded;

    private SignAppearManager()
    {
        SignAppearInfoList = SignAppearInfo.StartLoadSignAppear();
        isLoaded = true;
    }

    public SignAppearInfo GetShowSign(string signPosition)
    {
        return GetPriorityShowSign(GetShowSignList(signPosition));
    }

    /// <summary>
    /// Keeps the entry with the strictly highest Priority, so on a tie the earlier entry wins, and
    /// an empty list returns null. For priorities 3, 7, 7 the first 7 is returned.
    /// </summary>
    public SignAppearInfo GetPriorityShowSign(List<SignAppearInfo> signInfoList)
    {
        SignAppearInfo showSign = null;
        for (int count = 0; count < signInfoList.Count; count++)
        {
            if (showSign == null)
            {
                showSign = signInfoList[count];
            }
            else if (showSign.Priority < signInfoList[count].Priority)
            {
                showSign = signInfoList[count];
            }
        }
        return showSign;
    }

    // SignPosition改成 ViewID + _ + 地点appearView
    public List<SignAppearInfo> GetShowSignList(string signPosition)
    {
        long nowStamp = Cute.TimeUtil.GetTimeStamp();
        List<SignAppearInfo> _SignAppearInfoList = new List<SignAppearInfo>();
        // Players below rank 5 in both Rotation and Unlimited see no badges at all; reaching 5 in
        // either format is enough.
        if (PlayerStaticData.UserRank(Format.Rotation) < 5 && PlayerStaticData.UserRank(Format.Unlimited) < 5)
        {
            return _SignAppearInfoList;
        }
        for (int count = 0; count < SignAppearInfoList.Count; count++)
        {
            SignAppearInfo info = SignAppearInfoList[count];
            if (info.AppearView.Equals(signPosition) &&
                nowStamp >= info.StartTime && nowStamp <= info.EndTime)
            {
                // 该标签第一次出现
                string appearTimeStr = Toolbox.SavedataManager.GetString("SignAppear_" + info.AppearView + info.DisAppearView, string.Empty);
                if (string.IsNullOrEmpty(appearTimeStr))
                {
                    _SignAppearInfoList.Add(info);
                }
                else
                {
                    // 判断是否是下一期（appearTimeStr不在startTime和endTime之内）
                    if (long.Parse(appearTimeStr) < info.StartTime || long.Parse(appearTimeStr) > info.EndTime)
                    {
                        _SignAppearInfoList.Add(info);
                    }
                    else
                    {
                        if (info.NeedAppearEveryDay)
                        {
                            // 判断是否要每天都显示，如果每天都显示，那么取出上次显示的时间和这次时间判断是否在同一天即可
                            DateTime appearTime = TimeUtil.FromUnixTime(long.Parse(appearTimeStr));
                            DateTime nowTime = PlayerStaticData.UserTime.GetNowTime();
                            // Compares year, then month, then calendar day, so the badge returns
                            // once the date has changed since it was dismissed, even if fewer than
                            // 24 hours have passed.
                            if (nowTime.Year > appearTime.Year || (nowTime.Year == appearTime.Year && nowTime.Month > appearTime.Month) ||
                                (nowTime.Year == appearTime.Year && nowTime.Month == appearTime.Month &&
                                 nowTime.Date > appearTime.Date))
                            {
                                _SignAppearInfoList.Add(info);
                            }
                        }
                    }
                }
            }
        }
        return _SignAppearInfoList;
    }

    /// <summary>
    /// Registers every currently eligible badge for the same appear view, not only the one passed
    /// in. An ID already present is overwritten, never added twice.
    /// </summary>
    public void RegisterSign(SignAppearInfo signInfo)
    {
        List<SignAppearInfo> showSignList = GetShowSignList(signInfo.AppearView);
        for (int count = 0; count < showSignList.Count; count++)
        {
            int id = showSignList[count].SignID;
            if (SignAppearShowingDic.ContainsKey(id))
            {
                SignAppearShowingDic[id] = showSignList[count];
            }
            else
            {
                SignAppearShowingDic.Add(id, showSignList[count]);
            }
        }
    }

    public void RemoveSign(string disappearView)
    {
        List<SignAppearInfo> removeSignList = new List<SignAppearInfo>();
        // Matches are gathered first because the dictionary cannot be changed while it is being
        // enumerated.
        foreach (var pair in SignAppearShowingDic)
        {
            if (pair.Value.DisAppearView.Equals(disappearView))
            {
                removeSignList.Add(pair.Value);
            }
        }

        for (int count = 0; count < removeSignList.Count; count++)
        {
            int removeID = removeSignList[count].SignID;
            if (SignAppearShowingDic.ContainsKey(removeID))
            {
                SignAppearInfo removeInfo = SignAppearShowingDic[removeID];
                // This saved stamp keeps the badge out of later GetShowSignList results for the
                // rest of its window, unless it is a daily badge and the day changes.
                Toolbox.SavedataManager.SetString("SignAppear_" + removeInfo.AppearView + removeInfo.DisAppearView, TimeUtil.GetTimeStamp().ToString());
                SignAppearShowingDic.Remove(removeID);

                if (removeInfo.SignObj != null)
                {
                    // The stamp is already saved, so this picks another badge for the same view.
                    // If one is found, it inherits the GameObject and the sprite is switched to
                    // its sign name; otherwise the object is hidden.
                    SignAppearInfo nextSign = GetShowSign(removeInfo.AppearView);
                    if (nextSign != null)
                    {
                        nextSign.SignObj = removeInfo.SignObj;
                        RegisterSign(nextSign);
                        UISprite sprit = removeInfo.SignObj.GetComponent<UISprite>();
                        sprit.spriteName = nextSign.SignName;
                        sprit.MakePixelPerfect();
                    }
                    else
                    {
                        removeInfo.SignObj.SetActive(false);
                    }
                }
            }
        }
    }

}
