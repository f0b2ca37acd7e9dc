/*
 * Reports client network and quality events to DCToolSdkU3d. Each public nt* method first calls
 * setConfig, which starts with ntResetDocument and then sets the shared product, group, channel,
 * user, server and URL fields. The method then adds its own props, a start type and a
 * DCToolConstant scene ID, and ends with ntStart; per-event URLs are set after setConfig so they
 * replace its defaults. Update keeps a 120-frame FPS average and calls ntGameQuality when that
 * average is at or below 20 in a UI scene not yet reported, and also every 300 seconds.
 * GetInstance finds or creates a single DCToolManager GameObject that persists across scene loads.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System;
using UniSDK.Dctool;
using Cute;

namespace UniSDK.Dctool
{
    /// <summary>
    /// Scene IDs for ntSetScene. Each success code is its failure code plus 30 (2→32, 3→33, 4→34,
    /// 6→36, 7→37, 8→38, 9→39). Start types are strings passed to ntSetStartType.
    /// </summary>
    public class DCToolConstant
    {
        public const int SceneType_NtSceneNone = 0; //card_start预留场景
        public const int SceneType_NtSceneDelay = 1; //networkdelay 网络延时场景(用户主动退出游戏除外)
        public const int SceneType_NtSceneDownloadPatchListFailed = 2; //downloadpatchlist_error 下载补丁列表失败场景
        public const int SceneType_NtSceneDownloadServerListFailed = 3; //downloadsvrlist_error 下载服务器列表场景
        public const int SceneType_NtSceneConnectToServerFailed = 4; //connecttoserver_error 连接服务器失败场景
        public const int SceneType_NtSceneUnexpextOffline = 5; //offline 非法断线
        public const int SceneType_NtSceneDownloadPatchFailed = 6; //downloadpatch_error 下载补丁失败场景
        public const int SceneType_NtSceneInitial = 7; //init_error sdk初始化失败场景
        public const int SceneType_NtSceneSigin = 8; //signin_error 登录失败场景
        public const int SceneType_NtScenePayment = 9; //payment_error 支付失败场景
        public const int SceneType_NtSceneLostPackets = 10; //lostpackets 丢包
        public const int SceneType_NtSceneCollectionNormal = 11; //quality_collection_abnormal 质量数据上报>20%既定阀值场景
        public const int SceneType_NtSceneClientQuality = 15; //clientQuality 客户端质量信息
        public const int SceneType_NtSceneDownloadPatchListSuccess = 32; //downloadpatchlist_success 下载补丁列表成功场景
        public const int SceneType_NtSceneDownloadServerListSuccess = 33; //downloadsvrlist_success 下载服务器列表成功场景
        public const int SceneType_NtSceneConnectToServerSuccess = 34; //connecttoserver_success 连接服务器成功场景
        public const int SceneType_NtSceneDownloadPatchSuccess = 36; //downloadpatch_success 下载补丁成功场景
        public const int SceneType_NtSceneInitial_Success = 37; //init_success sdk初始化成功场景
        public const int SceneType_NtSceneSigin_Success = 38; //signin_success 登录成功场景
        public const int SceneType_NtScenePayment_Success = 39; //payment_success 支付成功场景
        public const int SceneType_NtSceneDownloadPatchStart = 46; //downloadpatch_start 开始下载补丁

        public const string StartType_DownLoading_Patch = "2";
        public const string StartType_Connecting_Server = "3";
        public const string StartType_DisConnected = "4";
        public const string StartType_DownLoading_PatchList = "9";
        public const string StartType_DownLoading_ServerList = "10";
        public const string StartType_Playing = "11";
        public const string StartType_Network_Init = "12";
        public const string StartType_Login = "13";
        public const string StartType_Pay = "14";
    }

    public class DCToolManager : MonoBehaviour
    {
        /// <summary>
        /// Cached by GetInstance and kept across scene loads, because its GameObject is marked
        /// DontDestroyOnLoad.
        /// </summary>
        private static DCToolManager instance = null;
        public string ProdectName = "ma68";
        public string GroupId = "1";

        //帧率检测
        private int ave = 120;
        /// <summary>
        /// Index of the next slot in f_, ranging 0..ave. ave must not exceed f_'s length of 120, or
        /// the write in Update goes out of range.
        /// </summary>
        private int fps_count;
        private float[] f_ = new float[120];
        private float fps;
        /// <summary>
        /// Low-FPS trigger: an average at or below 20 counts as lag.
        /// </summary>
        private float minFps = 20f;
        //检测时间
        private float curTime;
        /// <summary>
        /// Seconds between periodic quality reports. curTime counts up to this and is reset by
        /// either report path in Update.
        /// </summary>
        private float totalTime = 300f;
        /// <summary>
        /// Last scene reported for low FPS. It starts empty, so the first low average in any scene
        /// triggers a report.
        /// </summary>
        private string uploadScene = "";

        public string Channel
        {
            get { return UnisdkMgr.GetInstance().App_channel; }
        }

        public string UserName
        {
            get { return UnisdkMgr.GetInstance().Username; }
        }

        public string ServerName
        {
            get
            {
                // Returns an empty string while ServerListManager or its CurServerInfo is null.
                // ServerUrl and PatchUrl use the same fallback.
                if (Cute.Toolbox.ServerListManager != null && Cute.Toolbox.ServerListManager.CurServerInfo != null)
                {
                    return Cute.Toolbox.ServerListManager.CurServerInfo.ServerName;
                }
                return string.Empty;
            }
        }

        public string ServerUrl
        {
            get
            {
                if (Cute.Toolbox.ServerListManager != null && Cute.Toolbox.ServerListManager.CurServerInfo != null)
                {
                    return Cute.Toolbox.ServerListManager.CurServerInfo.URLAddress;
                }
                return string.Empty;
            }
        }

        public string ServerListUrl
        {
            get { return "https://ma68.update.example/serverlist_pc"; }
        }

        public string PatchUrl
        {
            get
            {
                if (Cute.Toolbox.ServerListManager != null && Cute.Toolbox.ServerListManager.CurServerInfo != null)
                {
                    return Cute.Toolbox.ServerListManager.CurServerInfo.ResourceURL;
                }
                return string.Empty;
            }
        }

        public static DCToolManager GetInstance()
        {
            // Looks for an existing DCToolManager before creating one, and renames its GameObject.
            // It makes sure a DCToolCallbackMessage sits on that object, registers the callback
            // module under the same name as the GameObject, and marks it DontDestroyOnLoad. Later
            // calls return the cached instance.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(DCToolManager)) as DCToolManager;
                GameObject gobj;
                if (instance == null)
                {
                    gobj = new GameObject();
                    instance = gobj.AddComponent<DCToolManager>();
                }
                else
                {
                    gobj = instance.gameObject;
                }
                gobj.name = "DCToolManager";

                if (gobj.GetComponent<DCToolCallbackMessage>() == null)
                {
                    gobj.AddComponent<DCToolCallbackMessage>();
                }
                DCToolSdkU3d.setCallbackModule("DCToolManager");
                DontDestroyOnLoad(gobj);
            }
            return instance;
        }

        /// <summary>
        /// The body is empty, so every Log call in this class builds its string and discards it.
        /// </summary>
        public void Log(string msg)
        {
        }

        public void Update()
        {
            // Runs once f_ holds 120 samples and averages the per-frame 1/deltaTime values. For
            // example, 120 frames of 0.05 s each average 20 FPS, which meets minFps.
            if (fps_count == ave)
            {
                fps = 0;
                for (int i = 0; i < ave; i++)
                {
                    fps += f_[i];
                }
                fps /= ave;
                fps_count = 0;

                if (UIManager.GetInstance() != null)
                {
                    var scene = UIManager.GetInstance().GetCurrentScene().ToString();
                    // A low average is reported only when the scene differs from the last one
                    // reported, so staying in one slow scene reports once. Resetting curTime also
                    // delays the next periodic report.
                    if (fps <= minFps && !uploadScene.Equals(scene))
                    {
                        uploadScene = scene;
                        ntGameQuality();
                        curTime = 0;
                    }
                }
            }

            var deltaTime = Time.deltaTime;
            // Written after the averaging check, so fps_count reaches 120 here and the next frame
            // averages before it overwrites slot 0.
            f_[fps_count] = 1 / deltaTime;
            fps_count++;

            curTime += deltaTime;
            // Reports every 300 seconds regardless of FPS. It sends whatever fps holds, which is 0
            // until the first 120-frame window completes.
            if (curTime >= totalTime)
            {
                ntGameQuality();
                curTime = 0;
            }
        }

        public void ntUnisdkInit(bool isSuccess)
        {
            // Passes the flag to ntSetChannelSDKInitial and picks scene 37 on success or 7 on
            // failure. No start type is set on this path.
            setConfig();
            DCToolSdkU3d.ntSetChannelSDKInitial(isSuccess);

            int type = 0;
            if (isSuccess)
            {
                type = DCToolConstant.SceneType_NtSceneInitial_Success;
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneInitial_Success);
            }
            else
            {
                type = DCToolConstant.SceneType_NtSceneInitial;
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneInitial);
            }

            Log("SceneType:" + type);
            DCToolSdkU3d.ntStart();
        }

        public void ntUnisdkSignIn(bool isSuccess)
        {
            // Same shape as ntUnisdkInit, using ntSetChannelSDKSignIn and scenes 38 or 8.
            setConfig();
            DCToolSdkU3d.ntSetChannelSDKSignIn(isSuccess);

            int type = 0;
            if (isSuccess)
            {
                type = DCToolConstant.SceneType_NtSceneSigin_Success;
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneSigin_Success);
            }
            else
            {
                type = DCToolConstant.SceneType_NtSceneSigin;
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneSigin);
            }

            Log("SceneType:" + type);
            DCToolSdkU3d.ntStart();
        }

        public void ntUnisdkPay(bool isSuccess, string error_log)
        {
            setConfig();
            int type = 0;
            if (!isSuccess)
            {
                type = DCToolConstant.SceneType_NtScenePayment;
                DCToolSdkU3d.ntSetChannelSDKPayment(false);
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtScenePayment);
            }
            else
            {
                type = DCToolConstant.SceneType_NtScenePayment_Success;
                DCToolSdkU3d.ntSetChannelSDKPayment(true);
                DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtScenePayment_Success);
            }
            // error_log is sent on success and on failure alike.
            DCToolSdkU3d.ntSetProp("error_log", error_log);

            Log("SceneType:" + type + " error_log:" + error_log);
            DCToolSdkU3d.ntStart();
        }

        public void ntGameDownServerList(string http_code = "-1", string error_log = "")
        {
            setConfig();
            // Always reports failure scene 3. http_code defaults to "-1".
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("error_log", error_log);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_ServerList);

            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadServerListFailed);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadServerListFailed + " http_code:" + http_code + " error_log:" + error_log);
            DCToolSdkU3d.ntStart();
        }

        public void ntGameDownPatchList(string url = "", string http_code = "-1", string error_log = "")
        {

            setConfig();
            // Set after setConfig, so the given url replaces the PatchUrl written there; the
            // default "" replaces it too.
            DCToolSdkU3d.ntSetPatchListURL(url);
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("error_log", error_log);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_PatchList);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadPatchListFailed);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadPatchListFailed + " url:" + url + " http_code:" + http_code + " error_log:" + error_log);
            DCToolSdkU3d.ntStart();
        }

        public void ntGameDownPatch(string url = "", string http_code = "-1", string error_log = "", string file_num = "",
             string patch_version = "", bool isUnzipCause = false)
        {
            setConfig();
            DCToolSdkU3d.ntSetPatchURL(url);
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("error_log", error_log);
            DCToolSdkU3d.ntSetProp("file_num", file_num);
            DCToolSdkU3d.ntSetProp("patch_version", patch_version);
            // bool.ToString gives "True" or "False", and ToLower turns this into "true" or
            // "false". The bools in ntGameConnectToServer are sent without lowering.
            DCToolSdkU3d.ntSetProp("unzip", isUnzipCause.ToString().ToLower());

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_Patch);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadPatchFailed);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadPatchFailed + " url:" + url + " http_code:" + http_code + " error_log:" + error_log + " file_num:" + file_num + " patch_version:" + patch_version + " unzip:" + isUnzipCause.ToString().ToLower());
            DCToolSdkU3d.ntStart();
        }

        public void ntGameConnectToServer(string errorLog, float timeCost, bool gasResult = true, bool loginServer = true, bool gameServerResult = true)
        {
            setConfig();
            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_Connecting_Server);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneConnectToServerFailed);

            DCToolSdkU3d.ntSetProp("error_log", errorLog);
            DCToolSdkU3d.ntSetProp("loginserver_result", loginServer.ToString());
            DCToolSdkU3d.ntSetProp("gameserver_result", gameServerResult.ToString());
            DCToolSdkU3d.ntSetProp("gas_result", gasResult.ToString());
            // float.ToString uses the current culture, so 1.5 may be sent as "1,5" on some
            // systems.
            DCToolSdkU3d.ntSetProp("time_cost", timeCost.ToString());
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneConnectToServerFailed + "error_log:" + errorLog +
                " loginserver_result:" + loginServer.ToString() + " gameserver_result:" + gameServerResult.ToString() + " gas_result:" + gasResult.ToString() +
                " time_cost:" + timeCost.ToString());

            DCToolSdkU3d.ntStart();
        }

        public void ntGameOffline(string errorLog)
        {
            setConfig();
            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DisConnected);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneUnexpextOffline);
            DCToolSdkU3d.ntSetProp("error_log", errorLog);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneUnexpextOffline + "error_log:" + errorLog);
            DCToolSdkU3d.ntStart();
        }

        //networkdelay网络延时场景
        public void ntGameDelay(string gameStatus)
        {
            setConfig();

            // A null or empty status falls back to "3", the connecting-server start type.
            if (string.IsNullOrEmpty(gameStatus))
            {
                gameStatus = DCToolConstant.StartType_Connecting_Server;
            }
            DCToolSdkU3d.ntSetStartType(gameStatus);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDelay);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDelay);
            DCToolSdkU3d.ntStart();
        }

        //lostpackets丢包场景
        public void ntGameLostPackets(string gameStatus)
        {
            setConfig();

            // Same fallback as ntGameDelay.
            if (string.IsNullOrEmpty(gameStatus))
            {
                gameStatus = DCToolConstant.StartType_Connecting_Server;
            }
            DCToolSdkU3d.ntSetStartType(gameStatus);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneLostPackets);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneLostPackets);
            DCToolSdkU3d.ntStart();
        }

        //质量数据上报场景
        public void ntGameNormal(string errorCode)
        {
            setConfig();

            // errorCode is used directly as the start type, with no check against DCToolConstant.
            DCToolSdkU3d.ntSetStartType(errorCode);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneCollectionNormal);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneCollectionNormal);
            DCToolSdkU3d.ntStart();
        }

        //质量上报
        public void ntGameQuality()
        {
            setConfig();
            // The scene enum value times 1000; a value of 3 is sent as "3000". scene_location is
            // fixed at "0,0".
            int scene_id = (int)UIManager.GetInstance().GetCurrentScene() * 1000;
            DCToolSdkU3d.ntSetProp("scene_id", scene_id.ToString());
            DCToolSdkU3d.ntSetProp("scene_location", "0,0");
            // lagframerate sends the threshold (20), not a measured rate. framerateavg truncates,
            // so 19.8 is sent as 19.
            int low = (int)minFps;
            DCToolSdkU3d.ntSetProp("lagframerate", low.ToString());
            int avg = (int)fps;
            DCToolSdkU3d.ntSetProp("framerateavg", avg.ToString());
            // The text reads: current scene, current game time (Time.time, seconds since start),
            // frame rate.
            var playStage = string.Format("当前场景:{0}，当前游戏时间:{1}，帧率{2}", UIManager.GetInstance().GetCurrentScene().ToString(), Time.time.ToString(), avg.ToString());
            DCToolSdkU3d.ntSetProp("play_stage", playStage);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_Playing);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneClientQuality);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneClientQuality + playStage + "fps:" + avg.ToString());
            DCToolSdkU3d.ntStart();
        }

        public void ntGamePathListSuccess(string url = "", string dl_speed = "", string time_cost = "", string http_code = "200", string file_size = "")
        {
            setConfig();
            DCToolSdkU3d.ntSetPatchListURL(url);
            DCToolSdkU3d.ntSetProp("dl_speed", dl_speed);
            DCToolSdkU3d.ntSetProp("time_cost", time_cost);
            // http_code defaults to "200" in the success reports.
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("file_size", file_size);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_PatchList);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadPatchListSuccess);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadPatchListSuccess + " dl_speed:" + dl_speed + " time_cost:" + time_cost + " http_code:" + http_code + " file_size:" + file_size);
            DCToolSdkU3d.ntStart();
        }

        public void ntGameServerListSuccess(string dl_speed = "", string time_cost = "", string http_code = "200", string file_size = "")
        {
            setConfig();
            DCToolSdkU3d.ntSetProp("dl_speed", dl_speed);
            DCToolSdkU3d.ntSetProp("time_cost", time_cost);
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("file_size", file_size);
            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_PatchList);

            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadServerListSuccess);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadServerListSuccess + " dl_speed:" + dl_speed + " time_cost:" + time_cost + " http_code:" + http_code + " file_size:" + file_size);
            DCToolSdkU3d.ntStart();
        }

        public void ntGameLoginSuccess()
        {
            setConfig();
            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_Connecting_Server);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneConnectToServerSuccess);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneConnectToServerSuccess);
            DCToolSdkU3d.ntStart();
        }

        public void ntGamePatchSuccess(string url = "", string dl_speed = "", string time_cost = "", string http_code = "200", string file_num = "",
                                        string patch_version = "", string file_size = "")
        {
            setConfig();
            DCToolSdkU3d.ntSetPatchURL(url);
            DCToolSdkU3d.ntSetProp("dl_speed", dl_speed);
            DCToolSdkU3d.ntSetProp("time_cost", time_cost);
            DCToolSdkU3d.ntSetProp("http_code", http_code);
            DCToolSdkU3d.ntSetProp("file_num", file_num);
            DCToolSdkU3d.ntSetProp("patch_version", patch_version);
            DCToolSdkU3d.ntSetProp("file_size", file_size);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_Patch);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadPatchSuccess);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadPatchSuccess + " dl_speed:" + dl_speed + " time_cost:" + time_cost + " http_code:" + http_code + " file_size:" + file_size + " file_num:" + file_num + " patch_version:" + patch_version);
            DCToolSdkU3d.ntStart();
        }

        public void ntSDKConnectSuccess()
        {
            setConfig();
            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_Network_Init);
            // Shares scene 37 with ntUnisdkInit's success branch; the only difference is start
            // type "12".
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneInitial_Success);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneInitial_Success);
            DCToolSdkU3d.ntStart();
        }

        //开始下载补丁
        public void ntGamePatchStart(string url = "", string patch_ver = "", string file_size = "")
        {
            setConfig();
            DCToolSdkU3d.ntSetPatchURL(url);
            DCToolSdkU3d.ntSetProp("patch_version", patch_ver);
            DCToolSdkU3d.ntSetProp("file_size", file_size);

            DCToolSdkU3d.ntSetStartType(DCToolConstant.StartType_DownLoading_Patch);
            DCToolSdkU3d.ntSetScene(DCToolConstant.SceneType_NtSceneDownloadPatchStart);
            Log("SceneType:" + DCToolConstant.SceneType_NtSceneDownloadPatchStart + " patch_version:" + patch_ver + " file_size:" + file_size);
            DCToolSdkU3d.ntStart();
        }

        private void setConfig()
        {
            // Called first by every report, so ntResetDocument precedes the shared fields. Both
            // patch list and patch URLs get PatchUrl here, and callers can replace them
            // afterwards.
            DCToolSdkU3d.ntResetDocument();
            DCToolSdkU3d.ntSetLogOpen(false);
            DCToolSdkU3d.ntSetProduct(ProdectName);
            DCToolSdkU3d.ntSetGroupId(GroupId);
            // Channel and UserName are read through UnisdkMgr.GetInstance() on each call.
            DCToolSdkU3d.ntSetChannelName(Channel);
            DCToolSdkU3d.ntSetUserName(UserName);
            DCToolSdkU3d.ntSetServerName(ServerName);
            DCToolSdkU3d.ntSetServerIP(ServerUrl);
            // The server port is fixed at 80 whatever ServerUrl holds.
            DCToolSdkU3d.ntSetServerPort(80);
            DCToolSdkU3d.ntSetServerListURL(ServerListUrl);
            DCToolSdkU3d.ntSetPatchListURL(PatchUrl);
            DCToolSdkU3d.ntSetPatchURL(PatchUrl);

            Log("setConfig: ProdectName" + ProdectName + " GroupId:" + GroupId + " Channel:" + Channel + " UserName:" + UserName + " ServerName:" + ServerName + " ServerUrl:" + ServerUrl + " ServerListUrl:" + ServerListUrl + " PatchUrl:" + PatchUrl);
        }
    }
}
