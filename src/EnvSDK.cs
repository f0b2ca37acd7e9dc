/*
 * Wraps the EnvSDKHelper text-review calls and reports rejected content to
 * NtDRPF.SendShieldContent. Init chooses between two hosts and starts the helper with a game id
 * and ConstProp.EnvSecretKey, with an empty completion callback. ReviewNickname and ReviewWords
 * each run a review and return false when the content is rejected, reporting it first, and return
 * true otherwise. Code 202 rejects in both. Code 201 rejects a nickname, but rejects words only
 * when isIgnore201 is false, and its default there is true.
 */
using LitJson;
using Cute;
using System;
using UnityEngine;
using NtUniSdk;
using NtUniSdk.Unity3d;

public class EnvSDK
{
    private static string EnvGameID = "YOUR_ENV_GAME_ID";
    private static string EnvSecretKey = "";
    private const string CodeBan = "201";
    private const string CodeFilter = "202";
    private static string InternalHost = "review-internal.example";
    private static string ExternalHost = "review-external.example";
    private const string EnvGameIDKey = "EnvGameID";

    public EnvSDK()
    {
    }

    private static EnvSDK mInstance;

    public static EnvSDK instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EnvSDK();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// 判断返回结果是否为屏蔽词，并上报屏蔽内容
    /// </summary>
    /// <param name="jsonData"></param>
    /// <param name="content_type"></param>
    /// <param name="content"></param>
    /// <param name="isIgnore201"></param>
    /// <returns></returns>
    private bool IsBanWord(string jsonData, int content_type, string content, bool isIgnore201 = false)
    {
        // Null or empty result text counts as not banned and reports nothing.
        if(string.IsNullOrEmpty(jsonData))
        {
            return false;
        }

        JsonData d = JsonMapper.ToObject(jsonData);
        string code = d["code"].ToString();
        if(code == CodeBan || code == CodeFilter)
        {
            NtDRPF.SendShieldContent(content_type, d["code"].ToInt(), content);
        }

        // With isIgnore201 false, either CodeBan or CodeFilter returns true; with it true only
        // CodeFilter does, though both codes were already reported above.
        if((!isIgnore201 && code == CodeBan) || code == CodeFilter)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取信息字段
    /// </summary>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    private string GetMessage(string jsonData)
    {
        if(jsonData == null)
        {
            return string.Empty;
        }

        JsonData d = JsonMapper.ToObject(jsonData);
        return d["message"].ToString();
    }

    /// <summary>
    /// 初始化envSDK
    /// </summary>
    /// <param name="isInternal"></param>
    public void Init(bool isInternal)
    {
        string host = isInternal ? InternalHost : ExternalHost;
        EnvSDKHelper.InitSDKAsync(EnvGameID, ConstProp.EnvSecretKey, host, (code, result) =>
        {
        });
    }

    /// <summary>
    /// 检测昵称
    /// </summary>
    /// <param name="nickName"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public bool ReviewNickname(string nickName, Action<string> callback, int content_type)
    {
        string message = string.Empty;
        string nicknameReturn;
        int code = EnvSDKHelper.ReviewNickname(nickName, out nicknameReturn);
        
        // Nicknames have no ignore switch, so both 201 and 202 are reported and rejected.
        if(code == 201 || code == 202)
        {
            NtDRPF.SendShieldContent(content_type, code, nickName);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 审核词汇/语句
    /// </summary>
    /// <param name="content"></param>
    /// <param name="level"></param>
    /// <param name="channel"></param>
    /// <returns></returns>
    public bool ReviewWords(string level, string channel, int content_type, string content, Action<string> callback, bool isIgnore201 = true)
    {
        string message = string.Empty;
        string actual_json_str;
        int reviewCode = EnvSDKHelper.ReviewWords(content, level, channel, out actual_json_str);
        // The callback gets the raw result JSON before the verdict, whatever the code.
        if(callback != null)
        {
            callback(actual_json_str);
        }

        // Example: a reviewCode of 201 with the default isIgnore201 true returns true and reports
        // nothing, while the same code with isIgnore201 false is reported and returns false.
        if(reviewCode == 202 || (reviewCode == 201 && !isIgnore201))
        {
            NtDRPF.SendShieldContent(content_type, reviewCode, content);
            return false;
        }

        return true;
    }

    public void SetEnableLog(bool enableLog)
    {
    }

    /// <summary>
    /// 解析校验返回的json
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JsonData GetReturnVal(string json)
    {
        // Null or empty input gives null instead of a parsed object.
        if(string.IsNullOrEmpty(json))
        {
            return null;
        }

        return JsonMapper.ToObject(json);
    }
}
