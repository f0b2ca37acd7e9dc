/*
 * Downloads per-card comment counts and builds links to each card's discussion page.
 * sendGetCardCommentNumCoroutine fills webUrl and bbsUrl from system texts when they are empty. It
 * fetches bbsUrl with WWW and hands the body to parseJson, which rebuilds cardCommentDict from the
 * "extra" list and then fires parseJsonSuccessCallback. The lookup methods turn a full card id
 * into a short id through getShortId before reading the dictionary, so the JSON cardid values must
 * be short ids. GetInstance returns one lazily created instance.
 */
using Cute;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class CardCommentNtManager
{
    private static CardCommentNtManager instance;
    public Dictionary<int, CardComment> cardCommentDict = new Dictionary<int, CardComment>();
    public bool isJsonCorrect;
    public bool isGetingData;
    public string webUrl = "";
    public string bbsUrl = "";
    public System.Action parseJsonSuccessCallback;
    WWW loadWWW;

    public static CardCommentNtManager GetInstance()
    {
        if(instance == null)
        {
            instance = new CardCommentNtManager();
        }

        return instance;
    }

    /// <summary>
    /// 获取cardcomment的数量
    /// </summary>
    public IEnumerator sendGetCardCommentNumCoroutine()
    {
        SystemText systemText = Wizard.Data.SystemText;
        if (string.IsNullOrEmpty(webUrl))
        {
            webUrl = systemText.Get("Nt_CardComment_001"); //记录卡详情用 需要替换的url
        }
        if (string.IsNullOrEmpty(bbsUrl))
        {
            bbsUrl = systemText.Get("Nt_CardComment_002"); //所有卡片的数据url
        }

        // isGetingData is true only while the request is pending and is reset whether or not it
        // failed; on an error nothing is parsed and the previous cardCommentDict stays.
        isGetingData = true;
        string jsonStr = null;
        loadWWW = null;
        
        loadWWW = new WWW(bbsUrl);
        yield return loadWWW;
        isGetingData = false;
        if(string.IsNullOrEmpty(loadWWW.error))
        {
            if(string.IsNullOrEmpty(loadWWW.error))
            {
                jsonStr = loadWWW.text;
            }

            parseJson(jsonStr);
        }

        loadWWW = null;
    }

    public bool parseJson(string jsonstr)
    {
        if(string.IsNullOrEmpty(jsonstr))
        {
            return false;
        }
        IDictionary baseDict = (IDictionary)MiniJSON.Json.Deserialize(jsonstr);
        if(baseDict == null)
        {
            return false;
        }
        // Any code other than 200 returns false before the dictionary is cleared, so the earlier
        // entries survive.
        if(Convert.ToInt32(baseDict["code"]) != 200)
        {
            return false;
        }

        cardCommentDict.Clear();
        IList extraList = (IList)baseDict["extra"];
        for(int i = 0;i < extraList.Count;i++)
        {
            IDictionary dict = (IDictionary)extraList[i];
            CardComment comment = new CardComment();
            //API BUG
            if (dict.Contains("cardid") && int.TryParse((string)dict["cardid"], out comment.cardid))
            {
                comment.cardid = Convert.ToInt32(dict["cardid"]);
            }
            else
            {
                // A missing or non-numeric cardid falls back to 0, so all such entries share key 0
                // and the last one wins, just as a repeated cardid overwrites its earlier entry.
                comment.cardid = 0;
            }
            
            comment.replies = Convert.ToInt32(dict["replies"]);
            comment.thumbs = Convert.ToInt32(dict["thumbs"]);
            cardCommentDict[comment.cardid] = comment;
        }

        // isJsonCorrect is set only after a full parse and is never set back to false in this
        // class.
        isJsonCorrect = true;

        if(parseJsonSuccessCallback != null)
        {
            parseJsonSuccessCallback();
        }
        return true;
    }

    /// <summary>
    /// 判断有没有此卡片cardid的评论
    /// </summary>
    /// <param name="cardid"></param>
    /// <returns></returns>
    public bool isHasCardCommnet(int cardid)
    {
        int shortId = getShortId(cardid);
        return cardCommentDict.ContainsKey(shortId);
    }

    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        // Drops the request reference and the busy flag but keeps cardCommentDict and both URLs.
        loadWWW = null;
        isGetingData = false;
    }

    /// <summary>
    /// 获取某张卡片的点赞数
    /// </summary>
    public int getThumbNum(int cardid)
    {
        int shortId = getShortId(cardid);
        int thumbs = 0;
        if(cardCommentDict.ContainsKey(shortId))
        {
            thumbs = cardCommentDict[shortId].thumbs;
        }
        return thumbs;
    }

    /// <summary>
    /// 获取某张卡片的回复数
    /// </summary>
    public int getRepliesNum(int cardid)
    {
        int shortId = getShortId(cardid);
        int replies = 0;
        if(cardCommentDict.ContainsKey(shortId))
        {
            replies = cardCommentDict[shortId].replies;
        }
        return replies;
    }

    /// <summary>
    /// 获取由cardid对应的webpages帖子的URL
    /// </summary>
    /// <param name="cardid"></param>
    /// <returns></returns>
    public string getCommentUrl(int cardid)
    {
        int shortId = getShortId(cardid);
        string url = webUrl;
        string userName = PlayerStaticData.UserName;
        userName = Uri.EscapeUriString(userName);
        // After EscapeUriString, the characters +, space, /, #, & and = are percent-encoded by
        // hand so they stay inside one query value; for example "a&b" becomes "a%26b".
        userName = userName.Replace("+", "%2B").Replace(" ", "%20").Replace("/", "%2F").
            Replace("#", "%23").Replace("&", "%26").Replace("=", "%3D");
        // webUrl acts as a format string: {0} is the short id, {1} the escaped user name and {2}
        // the viewer id.
        return string.Format(url, shortId, userName, Certification.ViewerId);
    }

    /// <summary>
    /// 根据cardid得到shortId
    /// </summary>
    /// <param name="card_id"></param>
    /// <returns></returns>
    public int getShortId(int card_id)
    {
        int shortId = 0;
        // Returns 0 when the short-id table is missing or lacks the card, so unknown cards all
        // look up key 0.
        if(Data.Master.CardShortIdDic != null)
        {
            Data.Master.CardShortIdDic.TryGetValue(card_id, out shortId);
        }
        return shortId;
    }
}

public class CardComment
{
    public int cardid;
    public int replies;
    public int thumbs;
}
