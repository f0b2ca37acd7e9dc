/*
 * Drives the game's side of a mobile SDK: start-up, login, sign-up with the game server, logout
 * handling, in-app purchase and reporting role data. A single instance is created on demand by
 * GetInstance, which also attaches the SDK callback components, and the SDK then calls
 * OnFinishInit, OnLoginDone, OnLogoutDone, OnIsDarenUpdated and OnSkuDetailCallback back on it.
 * Login runs Login, then OnLoginDone, checkLoginValidate and LoginSuccess, and the caller's
 * LoginDoneCallback usually continues with SignUpLogin. Purchases run QueryProduct, Pay,
 * CheckOrderStatus and then OrderCheckedSuccessed or OrderCheckedFailed. The gameStatus field and
 * the order-check counters are shared state that ties these steps together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using UniSDK;
using NtUniSdk;
using NtUniSdk.Unity3d;
using Cute;
using Wizard;
using Zenvalor;
using TelreVan;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UniSDK.Dctool;
using Wizard.Scripts.Network.Data.TaskData.Arena;

public class UnisdkMgr : MonoBehaviour 
{
	/// <summary>
	/// Declaration order matters: InitPayment compares the numeric values, so every member from
	/// BEFORE_PAY onward counts as a pay-related state.
	/// </summary>
	public enum GameStatus : int
	{
		NOT_INIT,
		INIT,
		LOGIN,
		LEVELUP,
		BEFORE_PAY,
		AFTER_PAY,
		EXIT,
		BACK_,
	}

	/// <summary>
	/// Login sets this back to false on every real attempt, so only a change made after Login
	/// returns can route checkLoginValidate into cuteCertification.
	/// </summary>
	public bool isOldLoginType = false;
	public Action LoginDoneCallback = null;
	public Action DarenUpdateCallback = null;
    /// <summary>
    /// Time of the last accepted Login call, in the units TimeUtil.GetTimeStamp returns. Zero means
    /// no login is pending. OnLoginDone, OnLogoutDone and loadingTimeOut clear it.
    /// </summary>
    private long LoginTime = 0;
	public static bool isLogin = false;
	public bool isScan = false;
    private static UnisdkMgr instance;
	public GameStatus gameStatus = GameStatus.NOT_INIT;
	public bool IsProtocolAgreeFinish = false;
	public JsonData ProductData;

	/// <summary>
	/// Role and account values are read fresh from the player's static data on each access, so
	/// OnEnterServer, OnCreateRole, OnLevelUp and OnQuit always upload current figures.
	/// </summary>
	public string RoleId 
	{
		get
		{
			return Wizard.PlayerStaticData.UserViewerID.ToString();
		}
	}
	
	/// <summary>
	/// This and the other fixed "1" properties fill USERINFO fields that the SDK upload carries but
	/// the game does not track.
	/// </summary>
	public string RoleTypeId 
	{
		get
		{
			return "1";
		}
	}
	
	public string RoleTypeName 
	{
		get
		{
			return "1";
		}
	}
	
	public string RoleName 
	{
		get
		{
			return Wizard.PlayerStaticData.UserName;
		}
	}
	
	public string RoleLevel 
	{
		get
		{
			return Wizard.PlayerStaticData.UserRankHighAllFormat().ToString();
		}
	}
	
	/// <summary>
	/// Returns an empty string until the server list manager exists and a current server is chosen,
	/// so uploads made before server selection send a blank host name.
	/// </summary>
	public string ServerName 
	{
		get
		{
			if(Cute.Toolbox.ServerListManager != null && Cute.Toolbox.ServerListManager.CurServerInfo != null)
			{
				return  Cute.Toolbox.ServerListManager.CurServerInfo.ServerName;
			}
			else
			{
				return "";
			}
		}
	}
	
	public string Vip 
	{
		get
		{
			return "1";
		}
	}
	
	public string PartyName 
	{
		get
		{
			return "1";
		}
	}
	
	public string Balance 
	{
		get
		{
			return Wizard.PlayerStaticData.UserCrystalCount.ToString();
		}
	}

	public string UserCreateTime
	{
		get
		{
			return Wizard.PlayerStaticData.UserCreateTime.ToString();
		}
	}
	
	public string JobID 
	{
		get
		{
			return "1";
		}
	}
	
	public string JobName 
	{
		get
		{
			return "1";
		}
	}
	
	public string Power 
	{
		get
		{
			return Wizard.PlayerStaticData.UserBattlePointHighFormat().ToString();
		}
	}
	
	/// <summary>
	/// Both region properties return ServerId, so the region fields sent to the SDK always match
	/// the host id.
	/// </summary>
	public string ServerAreaID 
	{
		get
		{
			return ServerId;
		}
	}
	
	public string ServerAreaName 
	{
		get
		{
			return ServerId;
		}
	}
	
	/// <summary>
	/// UID holds the SDK account id of the current login. checkLoginValidate compares it with the
	/// id the SDK reports to detect an account switch, and logout paths clear it.
	/// </summary>
	public string ServerId = "";
	public string UID = "";
	public string Session = "";
	public string SauthJson = "";	
	private string loginChannel = "";
	private string appChannel = "";
	private string platform = "";
	
	public string Login_channel 
	{
		set
		{
			loginChannel = value;
		}
		// Reads the channel from the SDK on every access, so each check in this class uses the
		// SDK's current answer.
		get
		{
			return SdkU3d.getChannel();
		}
	}
	
	public string App_channel 
	{
		set
		{
			appChannel = value;
		}
		// Every per-channel branch in this class tests this value with Contains, so any channel
		// string that includes a listed fragment takes that branch.
		get
		{
			return SdkU3d.getAppChannel();
		}
	}
	
	public string Platform 
	{
		set
		{
			platform = value;
		}
		
		get
		{
			return SdkU3d.getPlatform();
		}
	}
	
	/// <summary>
	/// These are filled from the SDK's sauth JSON in checkLoginValidate and sent in positional
	/// order by SignUpLogin. Optional keys that are missing keep their previous values.
	/// </summary>
	public string Udid = "";
	public string Sdk_version = "";
	public string Deviceid = "";
	public string Sessionid = "";
	public string Aid = "";
	public string Username = "";
	public string Old_Username = "";
	public string Timestamp = "";
	public string ExtraData = "";
	public string Redirect_Uri = "";
	public string Userid = "";
	public string Yh_Sdk_Channel = "";
	public string Yh_Sdk_Uid = "";
	public string viewer_id = "";
	public string passwd = "";
	public string Cpid = "";
	public string RealName = "";

	/// <summary>
	/// Feedback lists for a purchase. InitPayment clears both, so screens must register their
	/// handlers after Init.
	/// </summary>
	public bool IsRealPay = true;

	public List<EventDelegate> paySuccessListener = new List<EventDelegate>();
	public List<EventDelegate> payFailListener = new List<EventDelegate>();
	/// <summary>
	/// When false outside overseas builds, CreateRealNameDiaLog blocks purchases behind the
	/// real-name dialog.
	/// </summary>
	public bool IsRealNameRegist = true;

	/**
	 * 开始登陆；
	 * 包括登陆验证；
	 */
	public void Login()
    {
        // Rate limit: a second call within 5 time units of the last accepted one does not reach
        // the SDK. It only shows the loading indicator and lets loadingTimeOut hide it again.
        // Example: accepted at 100 and called again at 103 gives 3 < 5, so the call is swallowed.
        if ((Cute.TimeUtil.GetTimeStamp(true) - LoginTime) < 5)
        {
            Cute.Toolbox.NetworkManager.NetworkUI.StartLoading();
            StartCoroutine(loadingTimeOut());
            return;
        }
        // Recording the time before any early return means the common-package and
        // already-logged-in shortcuts also start the 5-unit window.
        LoginTime = Cute.TimeUtil.GetTimeStamp(true);
        isOldLoginType = false;
        // Clears the cached certification and makes a new UDID so the game-server session starts
        // fresh. Marking the start check done lets cuteCertification's wait loop finish at once.
        if (!isOldLoginType)
        {
            Certification.ViewerId = 0;
            Certification.ShortUdid = 0;
            Certification.SessionId = "";
            Cute.Toolbox.NetworkManager._certification.GenerateUdid();
            Cute.Toolbox.BootNetwork.IsDoneGameStartCheck = true;
        }

        // Packages for which isCommonPackage is true skip the SDK entirely and log in through
        // DebugAccountInput in SignUpLogin.
        if (SdkU3d.isCommonPackage())
        {
            LoginSuccess();
            return;
        }
        // On these channels the SDK may still hold a session, so an existing login is accepted
        // instead of opening the SDK login again.
        if (App_channel.Contains("yykj") || App_channel.Contains("kaopu"))
        {
            if(SdkU3d.hasLogin()){
                Log("yykj  SdkU3d.hasLogin true ");
                LoginSuccess();
                return;
            }
        }
        if (App_channel.Contains("ylwl"))
        {
            if(SdkU3d.hasLogin()){
                Log("ylwl  SdkU3d.hasLogin true ");
                LoginSuccess();
                return;
            }
        }
        // Hands over to the SDK. The result comes back asynchronously, and OnLoginDone clears
        // LoginTime and the loading indicator.
        SdkU3d.ntLogin();
    }

    /// <summary>
    /// Hides the loading indicator shown by a swallowed Login call after 5 seconds, unless
    /// OnLoginDone or OnLogoutDone has already reset LoginTime to 0.
    /// </summary>
    private IEnumerator loadingTimeOut()
    {
        yield return new WaitForSeconds(5);
        if (LoginTime != 0)
        {
            LoginTime = 0;
            Cute.Toolbox.NetworkManager.NetworkUI.StopLoading();
        }
    }

    /// <summary>
    /// Runs the game's own certification login, then polls once per frame until the boot network's
    /// start check reports done, and only then invokes the callback.
    /// </summary>
    private IEnumerator cuteCertification(System.Action callback)
    {
        yield return StartCoroutine(Cute.Toolbox.NetworkManager._certification.Login());
        while (!Cute.Toolbox.BootNetwork.IsDoneGameStartCheck)
        {
            yield return 0;
        }
        callback.Call();
    }

	/// <summary>
	/// Marks EXIT before calling the SDK exit and quitting, so status checks in any callback that
	/// runs meanwhile see the game as leaving.
	/// </summary>
	public void Exit()
    {
		gameStatus = GameStatus.EXIT;
        SdkU3d.exit();
        Application.Quit();
    }

    /// <summary>
    /// Last step of every successful login path. It moves gameStatus to LOGIN and runs
    /// LoginDoneCallback, which checkLoginValidate may have replaced with a reset action.
    /// </summary>
    public void LoginSuccess()
    {
        Log("LoginSuccess");
        gameStatus = GameStatus.LOGIN;
        LoginDoneCallback.Call();
    }

	/// <summary>
	/// Registers the logged-in SDK account with the game server through SDKSignUpTask. The three
	/// callbacks cover success, a network failure and a server result code.
	/// </summary>
	public void SignUpLogin(Action signUpDoneCallback, Action signUpFailCallback = null, Action<int> signUpResultCodeErrorCallback = null) {
		int debugflag = 0;
		// Debug login for common packages: code 1 means log in by viewer id, and any other code
		// means log in by UDID. Invalid input returns without sending anything or calling any
		// callback.
		if (SdkU3d.isCommonPackage()) 
        {
			debugflag = DebugAccountInput.GetInstance().GetCode();
			if(debugflag == 1){
				int viewerid = DebugAccountInput.GetInstance().GetViewerID();
				// GetViewerID returning 0 is treated as invalid input.
				if (viewerid == 0) {
					Log("输入的viewer_id不合法，请输入9位数字的viewer_id");
					return;
				}
				else {
					Certification.ViewerId = viewerid;
				}
			}else{
				string udid = DebugAccountInput.GetInstance().GetUDID();
				if (string.IsNullOrEmpty(udid)) {
					Log("输入的udid不合法，请输入36位数字的udid");
					return;
				}
				else {
					Certification.Udid = udid;
				}
			}
		}
        // The parameter list carries no names, only positions, so the order of these Add calls has
        // to match what SDKSignUpTask expects. Insert new values only where the task reads them.
        DeviceManager deviceManager = Cute.Toolbox.DeviceManager;
        List<string> parameter = new List<string>();
        
        Log("login_channel" + Login_channel);
        parameter.Add(Login_channel);
        Log("app_channel" + App_channel);
        parameter.Add(App_channel);
        Log("platform" + Platform);
        parameter.Add(Platform);
        Log("uid" + UID);
        parameter.Add(UID);
        Log("udid" + Udid);
        parameter.Add(Udid);
        Log("sdk_version" + Sdk_version);
        parameter.Add(Sdk_version);
        Log("deviceid" + Deviceid);
        parameter.Add(Deviceid);
        Log("sessionid" + Sessionid);
        parameter.Add(Sessionid);
        Log("os_name" + NtCustomPlugin.GetOSName());
        parameter.Add(NtCustomPlugin.GetOSName());
        Log("isp" + deviceManager.GetIsp());
        parameter.Add(deviceManager.GetIsp());
        Log("network" + deviceManager.GetNetworkState());
        parameter.Add(deviceManager.GetNetworkState());
        Log("mac_addr" + deviceManager.GetDeviceUniqueIdentifier());
        parameter.Add(deviceManager.GetDeviceUniqueIdentifier());
        Log("device_height" + Screen.height.ToString());
        parameter.Add(Screen.height.ToString());
        Log("device_width" + Screen.width.ToString());
        parameter.Add(Screen.width.ToString());
        Log("device_model" + deviceManager.GetDeviceName());
        parameter.Add(deviceManager.GetDeviceName());
        Log("root" + deviceManager.GetRootMsg());
        parameter.Add(deviceManager.GetRootMsg());
        Log("app_ver" + deviceManager.GetAppVersionName());
        parameter.Add(deviceManager.GetAppVersionName());
        Log("os_ver" + NtCustomPlugin.GetOSVersion());
        parameter.Add(NtCustomPlugin.GetOSVersion());
        // debugflag stays 0 outside common packages and otherwise carries the code read from
        // DebugAccountInput.
        Log("debug_flag" + debugflag.ToString());
        parameter.Add(debugflag.ToString());
        Log("timestamp" + Timestamp);
        parameter.Add(Timestamp);
        Log("extra_data" + ExtraData);
        parameter.Add(ExtraData);
        parameter.Add(Redirect_Uri);
        Log("Userid" + Userid);
        parameter.Add(Userid);
        parameter.Add(viewer_id);
        parameter.Add(passwd);
        parameter.Add(RealName);
        parameter.Add(SauthJson);
        // Trailing entries depend on the app channel, so the list length varies. Two extra values
        // are added for one channel, and one each for two others.
        if(App_channel.Contains("yykj")){
            parameter.Add(Yh_Sdk_Channel);
            parameter.Add(Yh_Sdk_Uid);
        }
        if (App_channel.Contains("toutiao_sdk"))
        {
            parameter.Add(Cpid);
        }
        if (App_channel.Contains("bilibili_sdk"))
        {
            // The id comes from an SDK property rather than the sauth JSON, and it is appended
            // only when non-empty.
            string gameid  = SdkU3d.getPropStr("CPID", "");
            if (!string.IsNullOrEmpty(gameid))
            {
                Log("CPID" + gameid);
                parameter.Add(gameid);
            }
        }

		SDKSignUpTask task = new SDKSignUpTask();
		task.SetParameter(parameter);
        // Start time used to report how long the server took to answer in the failure and
        // error-code callbacks.
        float startTime = Time.time;
		StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task
		,(NetworkTask.ResultCode resultCode) => { 
			signUpDoneCallback.Call();
            DCToolManager.GetInstance().ntGameLoginSuccess();
        },(NetworkTask.ResultCode resultCode) => { 
            float reachDurationTime = Time.time - startTime;
            DCToolManager.GetInstance().ntGameConnectToServer("连接超时：" + resultCode.ToString() , reachDurationTime, true, false);
            signUpFailCallback.Call(); 
        },(int resultCode) => {
			// One specific server result code also shows a confirmation dialog. Every code is
			// still logged with its elapsed time and passed on to the error callback.
			if(resultCode == 98205){
				UIManager.GetInstance().CreateConfirmationDialog(Data.SystemText.Get("Nt_Title_006"), 
                                                                 Data.SystemText.Get("Nt_Title_007"), 
                                                                 null,"");
			}
            float reachDurationTime = Time.time - startTime;
            DCToolManager.GetInstance().ntGameConnectToServer(resultCode.ToString() , reachDurationTime, true, false);
			signUpResultCodeErrorCallback.Call(resultCode);
		}));
	}

    /// <summary>
    /// Runs after a successful SDK login has been accepted by ChannelFunctionTask. It decides
    /// whether the game must be reset for the new account, then copies the SDK's login data into
    /// this object and finishes the login.
    /// </summary>
    private void checkLoginValidate() {
        string uid = SdkU3d.getPropStr("UID", "");
        Session  = SdkU3d.getPropStr("SESSION", "");
        string sauthJson = SdkU3d.getPropStr("SAUTH_JSON", "");
        Log("sauthJson::" + sauthJson);
        Log("checkLoginValidate::" + uid);
        Log("Session::" + Session);

        // On one channel under a particular bundle identifier, a login that arrives outside the
        // Title scene is turned into a deferred reset. The replaced LoginDoneCallback restarts the
        // software when LoginSuccess runs at the end and clears itself.
        if (UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.Title
            && App_channel.Contains("yykj") && Application.identifier.Contains("tencent"))
        {//短暂离开游戏回来，需要销毁界面重新登陆
            Log("CallbackMessage - OnLoginDone: yykj delay reset start.");
            LoginDoneCallback = () => {
                SoftwareReset.exec(null, false);
                LoginDoneCallback = null;
            };
        }
        else if (!string.IsNullOrEmpty(UID) && !UID.Equals(uid))
        { // 禁止账户切换【重要】
            Log("checkLoginValidate different UID");
            TelreVanMgr.GetInstance().StopDownload();
            SoftwareReset.exec(null, false);
        }
        else if (!string.IsNullOrEmpty(UID) && App_channel.Contains("kaopu") 
                 && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Title 
                 && TelreVanMgr.GetInstance() != null && TelreVanMgr.GetInstance().isInDownloadScene())
        {   //切换帐户界面在下载界面
            Log("kaopu SoftwareReset.exec");
            TelreVanMgr.GetInstance().StopDownload();
            SoftwareReset.exec(null, false);
        }
        else if (Cute.Toolbox.TitleUI != null && Cute.Toolbox.TitleUI.m_gameSetup.IsRunning
            || UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.Title && gameStatus != GameStatus.INIT)
        { // 需要销毁当前界面强制登陆 
            UID = string.Empty;
            gameStatus = GameStatus.INIT;
            TelreVanMgr.GetInstance().StopDownload();
            SoftwareReset.exec(null, false);
        }
        // Runs after whichever reset branch was taken, so the new UID and sauth data are always
        // stored and the login goes on.
        UID = uid;
        SauthJson = sauthJson;

        SdkU3d.getAuthType();
        Log("sauthJson:" + sauthJson);
        // The first six keys are read without a presence check, so the sauth JSON is expected to
        // contain them. The keys after them are optional and keep earlier values when absent.
        JsonData json = JsonMapper.ToObject(sauthJson);

        Login_channel = (string)json["login_channel"];
        App_channel = (string)json["app_channel"];
        Platform = (string)json["platform"];
        Udid = (string)json["udid"];
        Sdk_version = (string)json["sdk_version"];
        Sessionid = (string)json["sessionid"];
        if (json.IsObject && json.Keys.Contains("deviceid"))
        {
            Deviceid = (string)json["deviceid"];
        }
        if (json.IsObject && json.Keys.Contains("timestamp"))
        {
            Timestamp = (string)json["timestamp"];
        }
        if (json.IsObject && json.Keys.Contains("extra_data"))
        {
            ExtraData = (string)json["extra_data"];
        }
        if (json.IsObject && json.Keys.Contains("redirect_uri"))
        {
            Redirect_Uri = (string)json["redirect_uri"];
        }
        if (json.IsObject && json.Keys.Contains("userid"))
        {
            Userid = (string)json["userid"];
        }
        if (json.IsObject && json.Keys.Contains("yh_sdk_channel"))
        {
            Yh_Sdk_Channel = (string)json["yh_sdk_channel"];
        }
        if (json.IsObject && json.Keys.Contains("yh_sdk_uid"))
        {
            Yh_Sdk_Uid = (string)json["yh_sdk_uid"];
        }
        if(json.IsObject && json.Keys.Contains("cpid"))
        {
            Cpid = (string)json["cpid"];
        }
        if (json.IsObject && json.Keys.Contains("realname")) 
        {
            RealName = (string)json["realname"];
        }

        // Old login type first runs the game's own certification and calls LoginSuccess
        // afterwards. Otherwise login completes at once.
        if (isOldLoginType) {
            StartCoroutine(cuteCertification(LoginSuccess));
        } else {
            Log("checkLoginValidate::LoginSuccess");
            LoginSuccess();
        }
    }

    /// <summary>
    /// SDK init callback. It moves to INIT, starts crash reporting, analytics and DRPF, then logs
    /// out any session the SDK kept, so the next Login begins without an existing SDK session.
    /// </summary>
    public void OnFinishInit(int code, string msg)
	{
		Log(String.Format("CallbackMessage - OnFinishInit: code={0}, msg={1}", new object[] { code, msg }));
        gameStatus = GameStatus.INIT;
        SdkU3d.ntIsDarenUpdated();
        CrashHunterManager.GetInstance().Init();
        DCToolManager.GetInstance().ntSDKConnectSuccess();
        DCToolManager.GetInstance().ntUnisdkInit(true);
        NtDRPF.Init();
        NtDRPF.Activation();
        SdkU3d.hasFeature("FEATURE_NEED_UNITED_LOGIN");
        if (SdkU3d.hasLogin())
        {
            SdkU3d.ntLogout();
        }
	}
	
	/// <summary>
	/// SDK login callback. Code 0 means success and is first confirmed through ChannelFunctionTask.
	/// Every other code is recorded as a failed sign-in, and some of them reset the game on certain
	/// channels.
	/// </summary>
	public void OnLoginDone(int code, string msg)
    {
        Log(String.Format("CallbackMessage - OnLoginDone: code={0}, msg={1}", new object[] { code, msg }));
        // Clearing LoginTime ends the Login rate-limit window and stops loadingTimeOut from
        // acting.
        LoginTime = 0;
        if (Cute.Toolbox.NetworkManager != null && Cute.Toolbox.NetworkManager.NetworkUI != null)
        {
            Cute.Toolbox.NetworkManager.NetworkUI.StopLoading();
        }
        SdkU3d.ntIsDarenUpdated();
		switch (code)
        {
		case 0:
		{
			// Sends the SDK's channel, app channel and platform to the game server. Its success
			// callback decides whether login may continue at all.
			ChannelFunctionTask task = new ChannelFunctionTask();
			task.SetParameter(Login_channel, App_channel, Platform);
			StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task
			,(NetworkTask.ResultCode resultCode) => { 
                // When the PC-platform login flag is off, a notice dialog is shown and the login
                // stops here without calling checkLoginValidate.
                if (!OpenFlagMgr.IsEnabled(OpenFlagType.PC_PLATFORM_LOGIN_FLAG))
                {
                    var dialog = UIManager.GetInstance().CreateDialogClose(false);
                    dialog.SetTitleLabel(Data.SystemText.Get("Nt_Shop_058"));
                    dialog.SetText(Data.SystemText.Get("Nt_Title_005"), false);
                    dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                    dialog.SetPanelDepth(4000);
                    return;
                }
                DCToolManager.GetInstance().ntUnisdkSignIn(true);
                this.checkLoginValidate();
			},null, null));
			// The return means the trailing deferred-reset check below only runs for failure
			// codes.
			return;
		}
		default:
		{
            DCToolManager.GetInstance().ntUnisdkSignIn(false);
        	switch (code)
            {
            	// Code 12 asks for a new login. Two channels answer it with a full reset, and all
            	// others only log it.
            	case 12:
                	Log("NEED_RELOGIN");
					if (App_channel.Contains("baidu")) 
                    {
						SoftwareReset.exec(null, false);
						return;
					}
					else if(App_channel.Contains("gionee")) 
                    {
						SoftwareReset.exec(null, false);
						return;
					}
                   	break;
                    
				case 1:
					Log("CANCEL");
					break;

				case 2:
					Log("WRONG_PASSWD");
					break;

				case 3:
					Log("NET_UNAVAILABLE");
					break;

				case 4:
					Log("SDK_SERV_ERR");
					break;
                    
				case 5:
					Log("NET_TIME_OUT");
					break;
                    
				case 6:
					Log("SDK_NOT_INIT");
					break;

				default:
					break;
			}
			break;
		}
		}
        // Same bundle and channel condition as in checkLoginValidate: a failed login outside the
        // Title scene resets the game at once.
        if (UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.Title
            && App_channel.Contains("yykj") && Application.identifier.Contains("tencent"))
        {//短暂离开游戏回来，需要销毁界面重新登陆
            Log("CallbackMessage - OnLoginDone: yykj delay reset start.");
            SoftwareReset.exec(null, false);
        }

    }

    /// <summary>
    /// SDK logout callback. It always clears the login wait state and the server list. What follows
    /// depends on the channel, the result code, the current scene and whether a download is
    /// running.
    /// </summary>
    public void OnLogoutDone(int code, string msg)
	{
        Log(string.Format("CallbackMessage - OnLogoutDone: code={0}, msg={1}", new object[] { code, msg }));
        Log("SdkU3d.hasLogin() = " + SdkU3d.hasLogin());
        LoginTime = 0;
        Cute.Toolbox.NetworkManager.NetworkUI.StopLoading();
		Cute.Toolbox.ServerListManager.ClearServerList();
		bool isInDownLoading = false;
        isLogin = false;
		// For three channels a logout during a Title-scene download is treated like a logout in
		// game, so it reaches the reset branch below.
		if(App_channel.Contains("muzhiwan") 
		   || App_channel.Contains("52tt") 
		   || App_channel.Contains("dangle")) 
        {
            if (UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Title 
				&& TelreVanMgr.GetInstance() != null
				&& TelreVanMgr.GetInstance().mCurDownloadState != DownloadConst.TelreVanStat.None) 
            {
              	isInDownLoading = true;
            }
        }

        // On two channels, codes 0 and 3 reset right away and skip every other rule in this
        // method.
        if (code == 3 || code == 0)
        {
            if (App_channel.Contains("yykj") || App_channel.Contains("4399"))
            {
                SoftwareReset.exec(null, false);
                return;
            }
        }

        if (UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.Title 
			|| isInDownLoading) 
        {
		
			// For this channel, a non-zero logout outside the title leaves everything as it is.
			if (App_channel.Contains("yykj") && code != 0) 
            {
				//切换账号需要销毁界面重新登陆
				return;
			}
			// Deferred case: UID and status are cleared without resetting here. The later login
			// then fails the scene test in checkLoginValidate or OnLoginDone and performs the
			// reset there.
			if (UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.Title
				&& App_channel.Contains("yykj") && Application.identifier.Contains("tencent"))
			{//短暂离开游戏回来，需要销毁界面重新登陆
				Log("CallbackMessage - OnLogoutDone: yykj delay reset wait.");
				UID = string.Empty;
				gameStatus = GameStatus.INIT;
				return;
			}
			Log("CallbackMessage - OnLogoutDone: Wizard.SoftwareReset.exec ");
            UID = string.Empty;
            gameStatus = GameStatus.INIT;
            TelreVanMgr.GetInstance().StopDownload();
            SoftwareReset.exec(null, false);
        } 
        else 
        {
			// On the Title scene only some channels react, and only while game setup is running,
			// because resetting is how a running setup is abandoned.
			if (App_channel.Contains("360_assistant") 
				|| App_channel.Contains("kaopu") || App_channel.Contains("dangle")) 
            {
                if (Cute.Toolbox.TitleUI != null && Cute.Toolbox.TitleUI.m_gameSetup.IsRunning)
                {
                    UID = string.Empty;
                    gameStatus = GameStatus.INIT;
                    TelreVanMgr.GetInstance().StopDownload();
                    SoftwareReset.exec(null, false);
                }
            }//登出重登
            else if (App_channel.Contains("52tt")
				|| App_channel.Contains("muzhiwan")
                || App_channel.Contains("ylwl")
                )
            {
                if (UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Title)
                {
                    TitleUI mTitle = UIManager.GetInstance().GetUiBaseOfCurrentScene() as TitleUI;
                    // Read before any change: if setup is not running, a player who had been
                    // logged in is moved back to INIT so the next login is treated as fresh.
                    bool oldStatus_isLogin = (gameStatus == GameStatus.LOGIN);
                    if (mTitle.m_gameSetup.IsRunning)
                    {
                        UID = string.Empty;
                        gameStatus = GameStatus.INIT;
                        TelreVanMgr.GetInstance().StopDownload();
                        SoftwareReset.exec(null, false);
                    }
                    else if (oldStatus_isLogin)
                    {
                        gameStatus = GameStatus.INIT;
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Runs DarenUpdateCallback only when the SDK reports true. The code is logged but does not
	/// affect the decision.
	/// </summary>
	public void OnIsDarenUpdated(int code, bool result)
    {
		Log(string.Format("CallbackMessage - OnIsDarenUpdated: code={0}, msg={1}", new object[] { code, result }));
        if (result) {
			DarenUpdateCallback.Call();
		}
	}
	
	public string GetUserName()
    {
		return UID + "@" + Platform + "." + App_channel + ".win.example";
	}

    /// <summary>
    /// Lazy singleton: it reuses a UnisdkMgr already in the scene or makes a new GameObject for
    /// one. It makes sure both SDK callback components sit on the same object and keeps that object
    /// across scene loads.
    /// </summary>
    public static UnisdkMgr GetInstance()
    {
		if (instance == null) 
        {
            instance = FindObjectOfType(typeof(UnisdkMgr)) as UnisdkMgr;
            GameObject obj;
            if (instance == null) 
            {
                obj = new GameObject();
                instance = obj.AddComponent<UnisdkMgr>();
            }
            else
            {
                obj = instance.gameObject;
            }
            // The object is given the same name that is passed to setCallbackModule below, so
            // change both together.
            obj.name = "UnisdkMgr";
            if (obj.GetComponent<SdkU3dCallbackMessage>() == null) 
            {
                obj.AddComponent<SdkU3dCallbackMessage>();
            }
            if (obj.GetComponent<SdkU3d>() == null) 
            {
                obj.AddComponent<SdkU3d>();
            }
            SdkU3d.setCallbackModule("UnisdkMgr");
            DontDestroyOnLoad(obj);
        }
        return instance;
    }

    /// <summary>
    /// InitPayment runs before SdkU3d.init, so billing properties are already set when the SDK
    /// starts.
    /// </summary>
    public void Init()
    {
        InitPayment();
		
        SdkU3d.init();
        SdkU3d.setPropInt("ENABLE_UNISDK_PERMISSION_TIPS", 1);
        // A stored value of -1 for the PC protocol key shows the init agreement and records that
        // the permission check was offered.
        if (PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.NT_IS_PC_PROTOCOL) == -1) {
            SdkU3d.ShowInitAgreement();
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.NT_IS_CHECK_PERMISSION, 1);
        }

        if(SystemDefine.isOverSea()){
            IsRealNameRegist = true;
        }

        NtWebViewManager.GetInstance();
        
    }

    /// <summary>
    /// Starts the speed-hack detector. A detection logs and, if a UIManager exists, shows a dialog
    /// whose only way out is the back-to-title button. The detector instance is kept across scene
    /// loads.
    /// </summary>
    private void initCheatingDetect() {
        SpeedHackDetector.StartDetection(() => {
          Log("检测到加速作弊");
          if(UIManager.GetInstance() != null) {
             DialogBase dia = UIManager.GetInstance().CreateDialogClose(false);
             dia.SetButtonLayout(DialogBase.ButtonLayout.BackToTitleBtn);
             dia.SetText("检测到加速作弊", false);
          }
        }, 1f,5,30);
        DontDestroyOnLoad(SpeedHackDetector.Instance);
    }
    
    public void Log(string msg)
    {
    }
    
    /// <summary>
    /// Sets the billing properties and resets all purchase state: status, order-check counters and
    /// pay listeners. Anything registered before this call is discarded.
    /// </summary>
    public void InitPayment()
    {
        SdkU3d.setPropStr("JF_GAMEID", "YOUR_JF_GAME_ID");
        SdkU3d.setPropStr("JF_OPEN_LOG_URL", "https://applog.example/client/sdk/open_log");
        SdkU3d.setPropStr("JF_PAY_LOG_URL", "https://applog.example/client/sdk/ff_log");
        SdkU3d.setPropStr("JF_LOG_KEY", "YOUR_JF_LOG_KEY");
        SdkU3d.setPropInt("UNISDK_JF_GAS3", 1);
        SdkU3d.setPropStr("ENABLE_UNISDK_CREATEORDER_UI", "1");
        // The stored value is written back under the same key only when it is non-empty.
        string curUsedGAS3Url = Cute.Toolbox.SavedataManager.GetString("UNISDK_JF_GAS3_URL", "");
        if (!String.IsNullOrEmpty(curUsedGAS3Url)) {
            Cute.Toolbox.SavedataManager.SetString("UNISDK_JF_GAS3_URL", curUsedGAS3Url);
        }

        if(UIManager.GetInstance() != null){
            UIManager.GetInstance().closeInSceneCenterLoading(true);
        }

        // Uses the enum order: BEFORE_PAY, AFTER_PAY, EXIT and BACK_ all drop to LOGIN. Example:
        // AFTER_PAY (5) is at least BEFORE_PAY (4), so it becomes LOGIN, while LEVELUP (3) is left
        // alone.
        if ((int)this.gameStatus >= (int)GameStatus.BEFORE_PAY) {
            this.gameStatus = GameStatus.LOGIN;
        }
        orderCheckNum = 0;
        orderCheckTime = 0;
        
        paySuccessListener.Clear(); 
        payFailListener.Clear();
        
        // The real-name form prefab is loaded from Resources once and reused by
        // CreateRealNameDiaLog.
        if (realNamePrefab == null)
        {
            realNamePrefab = Resources.Load<GameObject>("UI/layoutParts/NtRealNameRegister").GetComponent<NtRealNameRegister>();
        }
    }
    
    public void InitGAS3()
    {
        SdkU3d.setPropStr("UNISDK_CREATEORDER_URL", ConstProp.UNISDK_CREATEORDER_URL_DATA);
        SdkU3d.setPropStr("UNISDK_QUERYORDER_URL", ConstProp.UNISDK_QUERYORDER_URL_DATA);
    }
    
	private long prodectGetTime;
	private long orderCheckTime;
	private int orderCheckNum;
	/// <summary>
	/// The order-check timing works together: after the first check, each retry waits
	/// orderCheckInterval seconds, checkedTimeOut gives up after orderWaitTime seconds, and
	/// OrderCheckedFailed stops after orderWaitNum failures.
	/// </summary>
	private const int orderCheckInterval = 10;
    private const int orderWaitTime = 60;
	private const int orderWaitNum = 5;
	private const int payWaitTime = int.MaxValue;

	/// <summary>
	/// The cached catalog counts as valid for 300 time units after the last request, and only if it
	/// holds at least one product. Example: fetched at 1000, checked at 1200, difference 200, valid
	/// if non-empty; checked at 1400, difference 400, stale.
	/// </summary>
	public bool IsProductAvailable()
    {
        if (TimeUtil.GetTimeStamp(true) - prodectGetTime > 300) 
        {
            return false;
        } 
        else 
        {
            if (NtOrderInfo.GetAllProduct().Count > 0) 
            {
                return true;
            } 
            else 
            {
                return false;
            }
        }
    }
    
    public void QueryProduct(System.Action successCallback = null, System.Action<string> errorCallback = null)
    {
        if (!IsProductAvailable()) 
        {
            // The timestamp is taken when the request is sent, so a failed request still marks the
            // catalog as fresh, but IsProductAvailable also needs a non-empty product list.
            prodectGetTime = TimeUtil.GetTimeStamp(true);
			StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new SDKPaymentTask()
			, (NetworkTask.ResultCode resultCode) => { 
				Log("成功获取商品列表");
				StartCoroutine(GetSkuDetails(successCallback)); 
			}
			, (NetworkTask.ResultCode resultCode) => { 
				Log("获取商品列表失败");
				errorCallback.Call(resultCode.ToString()); 
			}));
        } 
        else 
        {
            successCallback.Call();
        }
    }

    /// <summary>
    /// Answer to one batch sent by GetSkuDetails. Known products get their display price from
    /// micros, for example 6990000 becomes 6.99. When the last pending batch has answered, the
    /// stored success callback runs.
    /// </summary>
    public void OnSkuDetailCallback(string msg)
    {
        if (!String.IsNullOrEmpty(msg))
        {
            JsonData obj = JsonMapper.ToObject(msg);
            for (int i = 0; i < obj.Count; i++)
            {
                JsonData productInfo = obj[i];
                string productID = productInfo["productId"].ToString();
                NtProduct product  = NtOrderInfo.getProduct(productID);
                if (product != null)
                {
                    Log("productIDadd  " + productID);
                    product.displayPrice = (float.Parse(productInfo["priceAmountMicros"].ToString()) / 1000000f);
                    NtOrderInfo.AddProductToList(product);
                }
            }

        }
        // Decremented even for an empty message, so an empty answer still counts toward finishing.
        getSdkuTimes--;
        if (getSdkuTimes <= 0) {
            getSkuCallback.Call();
        }
    }

    System.Action getSkuCallback;
    int getSdkuTimes = 0;
    public NtRealNameRegister realNamePrefab;
    public bool IsCreateRole;

    /// <summary>
    /// Overseas builds with products fetch store details in batches of at most 20 ids taken from
    /// the end of the list, one batch per frame. Example: 45 products give batches of 20, 20 and 5,
    /// so three answers are awaited. Other builds succeed at once.
    /// </summary>
    public IEnumerator GetSkuDetails(System.Action successCallback)
    {
        yield return null;
        List<NtProduct> allProductList = NtOrderInfo.GetAllProduct();
        int counter = 0;
        if (SystemDefine.isOverSea() && allProductList.Count > 0){
            getSkuCallback = successCallback;
            Log("开始查询海外商品列表" + allProductList.Count);
            while(allProductList.Count > 0){
                string productIDs = "";
                for(int i = allProductList.Count -1; i >= 0; i--){
                    productIDs += allProductList[i].id.ToString();
                    if(i-1 >= 0){
                        productIDs += ",";
                    }
                    counter ++;
                    allProductList.RemoveAt(i);
                    if(counter >= 20){
                        counter = 0;
                        break;
                    }
                }
                getSdkuTimes ++;
                Log("开始查询海外商品列表" + productIDs);
                SdkU3d.GetSkuDetails(productIDs);
                yield return null;
            }
            // On this login channel success is reported straight away rather than only when the
            // batch answers come back.
            if (loginChannel.Equals("zenvalor")) {//防止下方没有触发回调导致游戏异常
                successCallback.Call();
            }
            Log("查询海外商品列表OK" + allProductList.Count);
        }else{
            successCallback.Call();
        }
    }
    
    /// <summary>
    /// Registers a product only when both the SDK platform and the JSON entry say "ad", or both say
    /// "ios". Entries for any other pairing are ignored.
    /// </summary>
    public void RegisterPaymentInfo(JsonData json)
    {
        string platform = (string)json["platform"];
        if ((Platform.Equals("ad") && platform.Equals("ad")) || 
            (Platform.Equals("ios") && platform.Equals("ios"))) 
        {
            string productId = (string)json["goodsid"];
            string name = (string)json["goodsinfo"];
            float price = float.Parse(json["price"].ToString());
            int num = int.Parse(json["gold"].ToString());
            NtOrderInfo.regProduct(productId, name, price, num);
        }
    }
    
    /// <summary>
    /// Outside overseas builds, a player without real-name registration must go through a dialog
    /// before the callback runs. Otherwise the callback runs at once.
    /// </summary>
    public void CreateRealNameDiaLog(Action callback)
    {
        if(!GetInstance().IsRealNameRegist && !SystemDefine.isOverSea()){
            SystemText text = Data.SystemText;
            DialogBase dia = UIManager.GetInstance().CreateDialogClose(false);
            dia.SetSize(DialogBase.Size.S);
            dia.SetTitleLabel(text.Get("Nt_RealName_003"));
            dia.SetText(text.Get("Nt_RealName_001"), false);
            dia.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
            dia.SetButtonText(text.Get("Nt_RealName_002"));
            dia.isNotCloseWindowButton1 = true;
            dia.SetPanelDepth(4000);
            // The dialog button opens a second, deeper dialog holding the registration form. A
            // successful submit closes both dialogs, which fires the first dialog's OnClose.
            dia.SetButtonDelegate(() => {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
                NtRealNameRegister realNameObj = GameObject.Instantiate<NtRealNameRegister>(realNamePrefab);
                DialogBase dia1 = UIManager.GetInstance().CreateDialogClose(false);
                dia1.SetSize(DialogBase.Size.M);
                dia1.SetTitleLabel(text.Get("Nt_RealName_003"));
                dia1.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
                dia1.SetButtonText(text.Get("Nt_RealName_010"));
                dia1.SetObj(realNameObj.gameObject);
                dia1.isNotCloseWindowButton1 = true;
                dia1.SetPanelDepth(4100);
                dia1.SetButtonDelegate(() => {
                    realNameObj.SubmitRegist(() => {
                        dia1.Close();
                        dia.Close();
                    });
                });
            });
            // When closing is not allowed, closing re-enters this method, which checks
            // IsRealNameRegist again: the dialog reappears until registration succeeds, and then
            // the callback runs. With the flag on, closing simply continues.
            if (!OpenFlagMgr.IsEnabled(OpenFlagType.REALNAME_BUTTON_CAN_CLOSE))
            {
                dia.OnClose = () => {
                    CreateRealNameDiaLog(callback);
                };
            }
            else
            {
                dia.OnClose = () => {
                    callback.Call();
                };
            }
        }else{
            callback.Call();
        }
    }
    
    /// <summary>
    /// Starts a purchase of product pid: it checks the charge flag, goes through the real-name
    /// gate, then opens the SDK checkout and moves to BEFORE_PAY.
    /// </summary>
    public void Pay(string pid)
    {
        if (!OpenFlagMgr.IsEnabled(OpenFlagType.PC_PLATFORM_CHARGE_FLAG))
        {
            var dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetTitleLabel(Data.SystemText.Get("Nt_Shop_058"));
            dialog.SetText(Data.SystemText.Get("Nt_Shop_059"), false);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetPanelDepth(4000);
            return;
        }
        // Worked out once when Pay is called. It is true only for an unregistered player outside
        // overseas builds, and in that case doPay restarts the game instead of opening checkout.
        var canPay = !GetInstance().IsRealNameRegist && !SystemDefine.isOverSea();
        
        System.Action doPay = () => {
            if (canPay){
                SoftwareReset.exec(null, false);
                return;
            }
            Log("发起真实支付...");
            NtProduct product = NtOrderInfo.getProduct(pid);
            if (product != null)
            {
                Log("获取商品...");
                UnisdkExtension.BeforeCheckOrderEx(this);
                if(GetInstance().App_channel.Contains("bilibili_sdk"))
                {
                    Log("购买的水晶数量 pid = " + pid + "np.id = " + product.id + "... = " + PurchaseRewardTask.DetailData.goodsInfoDic[product.id].crystal_num);
                    // For one channel the crystal amount comes from the purchase-reward data for
                    // this product, so that data must already contain product.id.
                    SdkU3d.setPropInt("GAME_MONEY", PurchaseRewardTask.DetailData.goodsInfoDic[product.id].crystal_num);
                    SdkU3d.setPropStr("USERINFO_NAME", GetInstance().RoleName);
                }
                Log("设置商品信息...");
                this.gameStatus = GameStatus.BEFORE_PAY;
                // Setting this to 0 makes the next CheckOrderStatus call behave as the first check
                // of a new order.
                orderCheckTime = 0;
                NtOrderInfo nop = new NtOrderInfo();
                nop.productId = pid;
                nop.productCount = 1;
                nop.orderDesc = product.name;
                // The server id is read back from the USERINFO_HOSTID property that OnEnterServer
                // sets, with 1 as the default.
                nop.serverID = ""+SdkU3d.getPropInt("USERINFO_HOSTID", 1);
                nop.aID = Aid;
                Log("开始Loading...");
                StartCoroutine(beforPayCheckedTimeOut());
                UIManager.GetInstance().createInSceneCenterLoading(false);
                Log("打开支付界面...");
                SdkU3d.ntCheckOrder(nop);
            }else{
                Log("支付失败，计费中没配置该商品");
            }
        };
        
        CreateRealNameDiaLog(doPay);
    }

    /// <summary>
    /// If the SDK never moves the order past BEFORE_PAY within payWaitTime seconds, loading is
    /// closed and the failure listeners run.
    /// </summary>
    IEnumerator beforPayCheckedTimeOut()
    {//发起支付界面超时自动close 
        yield return new WaitForSeconds(payWaitTime);
        if (gameStatus == GameStatus.BEFORE_PAY) {
            UIManager.GetInstance().closeInSceneCenterLoading();
            if (payFailListener != null) {
                EventDelegate.Execute(payFailListener);
            }
            Log("发起订单超时...");
        }
    }
    
    NtOrderInfo curOrderInfo;

    /// <summary>
    /// Confirms a paid order with the game server. The first call records the start, shows loading,
    /// keeps the order for later retries and starts the overall timeout. Each later call waits
    /// orderCheckInterval seconds before asking again.
    /// </summary>
    public IEnumerator CheckOrderStatus(NtOrderInfo orderInfo)
    {
        gameStatus = GameStatus.AFTER_PAY;
        if (orderCheckTime == 0) {
            orderCheckTime = TimeUtil.GetTimeStamp(true);
            UIManager.GetInstance().createInSceneCenterLoading(false);
            curOrderInfo = orderInfo;
            StartCoroutine(checkedTimeOut());
            Log("sdk返回购买成功，正在查询发货...");
            yield return null;
        } else {
            yield return new WaitForSeconds(orderCheckInterval);
        }

        SDKConfirmReceiptTask task = new SDKConfirmReceiptTask();
        Log("orderInfo：" + orderInfo.ToJsonData().ToJson());
        task.SetParameter(Aid, orderInfo.productId, orderInfo.sdkOrderId, SdkU3d.getPayChannelByPid(orderInfo.productId), orderInfo.orderId);
        // The success handler here is empty. The error handler only runs the failure listeners and
        // does not touch the retry counters.
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task
                                     , (NetworkTask.ResultCode resultCode) => { }
                                     , (NetworkTask.ResultCode resultCode) => {
            Log("SDKConfirmReceiptTask返回错误" + resultCode.ToString());
            if (payFailListener != null) {
                EventDelegate.Execute(payFailListener);
            }
        }));
    }
    
    /// <summary>
    /// Overall limit: orderWaitTime seconds after the first check, an order still in AFTER_PAY is
    /// abandoned, its state is reset and the failure listeners run.
    /// </summary>
    IEnumerator checkedTimeOut()
    {
        yield return new WaitForSeconds(orderWaitTime);
        if (gameStatus == GameStatus.AFTER_PAY) {
            gameStatus = GameStatus.LOGIN;
            UIManager.GetInstance().closeInSceneCenterLoading();
            orderCheckNum = 0;
            orderCheckTime = 0;
            if (payFailListener != null) {
                EventDelegate.Execute(payFailListener);
            }
            Log("购买超时...");
        }
    }
    
    /// <summary>
    /// Counts one failed confirmation and either retries through CheckOrderStatus or gives up. It
    /// gives up after more than orderWaitTime since the first check, after orderWaitNum failures,
    /// or once status has left AFTER_PAY. Example: failures 1 to 4 each retry 10 seconds apart, and
    /// the fifth shows the dialog.
    /// </summary>
    public void OrderCheckedFailed()
    {
        orderCheckNum ++;
		if (TimeUtil.GetTimeStamp(true) - orderCheckTime > orderWaitTime
            || orderCheckNum >= orderWaitNum
            || gameStatus != GameStatus.AFTER_PAY) {
            // Skipped when orderCheckTime is already 0, for example after checkedTimeOut or a
            // success has reset the order, so the dialog is not shown twice.
            if (orderCheckTime != 0) {
                gameStatus = GameStatus.LOGIN;
                UIManager.GetInstance().closeInSceneCenterLoading();
                orderCheckNum = 0;
                orderCheckTime = 0;
                DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
                dialog.SetText(Data.SystemText.Get("Nt_Shop_057"), false);
                dialog.AddButton(DialogBase.ButtonType.Blue, true, Data.SystemText.Get("Nt_Shop_058"));
                dialog.AddButton(DialogBase.ButtonType.Blue, true, Data.SystemText.Get("Common_0003"));
                dialog.SetPanelDepth(4000);
                // The first button opens a help page and runs the failure listeners when it
                // closes. The second runs them directly.
                dialog.SetButtonDelegate(()=>{
                    string url = Data.SystemText.Get("Nt_Url_021");
                    UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(url,"",null, ()=>{
                        EventDelegate.Execute(payFailListener);
                    });
                    Log("购买成功，尚未发货，请稍候查看结果Nt_Url_021");
                },()=>{
                    EventDelegate.Execute(payFailListener);
                });
            }
        } else {
            Log("第" + orderCheckNum + "次复查");
            StartCoroutine(CheckOrderStatus(curOrderInfo));
        }
    }
    
    /// <summary>
    /// Finishes a confirmed order. The special product gets its own flow only while its
    /// current_times is 0, and the count is raised afterwards. Example: at 0 the special flow runs
    /// and the count becomes 1, so the next purchase of it takes the normal dialog.
    /// </summary>
    public void OrderCheckedSuccessed()
    {
        string productId = curOrderInfo.productId;
    	if(productId != PurchaseRewardTask.DetailData.SpecialProductId 
            || PurchaseRewardTask.DetailData.goodsInfoDic[productId].current_times > 0) {
    		OnNormalOrderSuccessed();
    	} else {
            OnSpecialOrderSuccessed();
    	}
        if(productId == PurchaseRewardTask.DetailData.SpecialProductId ){
            PurchaseRewardTask.DetailData.goodsInfoDic[productId].current_times ++;
        }
        // Resets the purchase state before the success listeners run, so they see LOGIN and a
        // cleared order check.
        gameStatus = GameStatus.LOGIN;
        orderCheckNum = 0;
        orderCheckTime = 0;
        Log("购买成功，已发货");
        if (paySuccessListener != null) {
            EventDelegate.Execute(paySuccessListener);
        }
        UIManager.GetInstance().closeInSceneCenterLoading();
        MyPageMenu.Instance.RefreshMyPageInfo();        
    }

    /// <summary>
    /// Builds the result text step by step: first-purchase gifts, the purchase line, then either a
    /// month-card line or a repeat bonus, then a list of limited extra rewards. An is_ns product
    /// replaces all of that text.
    /// </summary>
    private void OnNormalOrderSuccessed() 
    {
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetTitleLabel(Data.SystemText.Get("Dia_BuyCrystal_004_Button"));
        NtProduct product = NtOrderInfo.getProduct(curOrderInfo.productId);
        string text = "";
        if (PurchaseRewardTask.DetailData.is_first_purchase)
        {//判断是否首次购买 
            List<Reward> rewards = PurchaseRewardTask.DetailData.firstRewardGiftList;
            // The first-purchase text uses the first two gift rewards. A third reward, if present,
            // is looked up as a skin to add its name.
            Reward reward1 = rewards[0];
            Reward reward2 = rewards[1];
            string skinName = "";
            if (rewards.Count > 2)
            {
                Reward reward3 = rewards[2];
                ClassCharacterMasterData sk = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId((int)reward3.UserGoodsData.Id);
                if (sk != null)
                {
                    skinName = sk.chara_name + " - " + Data.SystemText.Get("Nt_Shop_047");
                }
            }
            text = Data.SystemText.Get("Nt_Shop_042", 
                   new string[] { reward1.num.ToString(), reward1.UserGoodsData.Name, 
                                   reward2.num.ToString(), reward2.UserGoodsData.Name, skinName});
        }
        text += Data.SystemText.Get("Nt_Shop_043", new string[] { product.name, product.name });
        if (MonthCardInfoTask.monthCardInfo.goods_id == product.id)
        {
            text = text + "\n" + Data.SystemText.Get("Nt_Shop_044") + MonthCardInfoTask.monthCardInfo.gift_crystal.ToString() + Data.SystemText.Get("Common_0201")
                   + "，" + MonthCardInfoTask.monthCardInfo.gift_ether.ToString() + Data.SystemText.Get("Common_0205");
        }
        else if (PurchaseRewardTask.DetailData.goodsInfoDic[product.id].purchase_reward > 0
                 && PurchaseRewardTask.DetailData.goodsInfoDic[product.id].purchase_reward_repeat != 0)
        {
            text += "\n";
            text = text + Data.SystemText.Get("Nt_Shop_046") + PurchaseRewardTask.DetailData.goodsInfoDic[product.id].purchase_reward.ToString() + Data.SystemText.Get("Common_0201");
        }
		if (PurchaseRewardTask.DetailData != null && PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey(product.id)) {
			var goodsInfo = PurchaseRewardTask.DetailData.goodsInfoDic[product.id];
			var list = goodsInfo.reward;
			// Remaining uses are times_limit minus current_times, and a negative limit means no
			// limit. Example: limit 3 with 1 used leaves 2, so the list is shown, while limit 3
			// with 3 used hides it.
			int times = goodsInfo.times_limit - goodsInfo.current_times;
			if (list.Count > 0 && (times > 0 || goodsInfo.times_limit < 0)) {
				text += "\n";
				Reward reward = list[0];
				// Gives entries like "A×10,B×1": the first reward starts the string and each
				// further reward is appended after a comma.
				string logStr = string.Format("{0}×{1}", reward.UserGoodsData.Name, reward.num);
				for (int i=1; i<list.Count; i++) {
					reward = list[i];
					logStr = string.Format("{0},{1}×{2}", logStr, reward.UserGoodsData.Name, reward.num);
				}
				text += Data.SystemText.Get("Nt_Shop_065", new string[]{logStr});
			}
		}
		if(PurchaseRewardTask.DetailData.goodsInfoDic.ContainsKey(product.id)
            && PurchaseRewardTask.DetailData.goodsInfoDic[product.id].is_ns){
			// The threshold comes from system text and is parsed as an int. Amounts at or below it
			// get one message, and larger amounts get another.
			if(PurchaseRewardTask.DetailData.goodsInfoDic[product.id].crystal_num <= 
                int.Parse(Data.SystemText.Get("Nt_Shop_107"))){
				text = Data.SystemText.Get("Nt_Shop_102");
			}else{
				text = Data.SystemText.Get("Nt_Shop_105");
			}
			dialog.SetTitleLabel(Data.SystemText.Get("Nt_Shop_096"));
		}
		dialog.SetText(text, false);
        dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
        dialog.SetPanelDepth(4000);
        // On close, a pending crystal-shop dialog is dismissed, colosseum entry info is refreshed
        // when MyPage footer tab 3 is open during a colosseum period, and the app rater is called.
        dialog.OnClose = () => {
			if (NtShopCrystalBuy.GetInstance() != null 
                && NtShopCrystalBuy.GetInstance().nsDialog != null) {
				NtShopCrystalBuy.GetInstance().nsDialog.Close();
				NtShopCrystalBuy.GetInstance().nsDialog = null;
			}
            if(UIManager.GetInstance() != null 
               && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage
               && UIManager.GetInstance()._Footer != null
               && UIManager.GetInstance()._Footer.CurrentIndex == 3
               && Data.ArenaData != null 
               && Data.ArenaData.ColosseumData != null 
               && Data.ArenaData.ColosseumData.IsColosseumPeriod) {
                ColosseumEntryInfoTask nt = new ColosseumEntryInfoTask();
                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(nt));
            }
			GameMgr.GetIns().GetAppRater().CallRater();
        };
    }

    /// <summary>
    /// Same colosseum refresh and app rater call as the normal dialog's close, followed by the
    /// special purchase success hook, with no result dialog shown here.
    /// </summary>
    private void OnSpecialOrderSuccessed() 
    {
        if(UIManager.GetInstance() != null 
           && UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage
           && UIManager.GetInstance()._Footer != null
           && UIManager.GetInstance()._Footer.CurrentIndex == 3
           && Data.ArenaData != null 
           && Data.ArenaData.ColosseumData != null 
           && Data.ArenaData.ColosseumData.IsColosseumPeriod) {
            ColosseumEntryInfoTask nt = new ColosseumEntryInfoTask();
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(nt));
        }
        GameMgr.GetIns().GetAppRater().CallRater();
        SpecialCrystalDialog.OnCunsumePurchageSuccess();
    }

    /// <summary>
    /// Sets the full USERINFO property set and marks the enter-game stage before uploading.
    /// OnEnterServerEx runs after the standard fields, so it can add or change properties before
    /// the upload.
    /// </summary>
    public void OnEnterServer()
    {
        SdkU3d.setPropStr("USERINFO_UID", RoleId);
        SdkU3d.setPropStr("USERINFO_NAME", RoleName);
        SdkU3d.setPropStr("USERINFO_GRADE", RoleLevel);
        SdkU3d.setPropStr("USERINFO_HOSTID", ServerId);
        SdkU3d.setPropStr("USERINFO_HOSTNAME", ServerName);
        SdkU3d.setPropStr("USERINFO_ROLE_TYPE_ID", RoleTypeId);
        SdkU3d.setPropStr("USERINFO_ROLE_TYPE_NAME", RoleTypeName);
        SdkU3d.setPropStr("USERINFO_MENPAI_ID", JobID);
        SdkU3d.setPropStr("USERINFO_MENPAI_NAME", JobName);
        SdkU3d.setPropStr("USERINFO_CAPABILITY", Power);
        SdkU3d.setPropStr("USERINFO_VIP", Vip);
        SdkU3d.setPropStr("USERINFO_ORG", PartyName);
        SdkU3d.setPropStr("USERINFO_REGION_ID", ServerAreaID);
        SdkU3d.setPropStr("USERINFO_REGION_NAME", ServerAreaName);
        SdkU3d.setPropStr("USERINFO_BALANCE", Balance);
        SdkU3d.setPropStr("ROLE_LEVEL", RoleLevel);
        SdkU3d.setPropStr("SERVER_ID", ServerId);
        // The role creation time is sent on enter only for two channels, while OnCreateRole and
        // OnLevelUp always send it.
        if (GetInstance().App_channel.Contains("yykj") || GetInstance().App_channel.Contains("uc_platform")) {
            SdkU3d.setPropStr("USERINFO_ROLE_CTIME", UserCreateTime);
        }
        SdkU3d.setPropInt("USERINFO_DATATYPE", (int)UserGameDataType.ENTERGAME);
        SdkU3d.setPropStr("USERINFO_STAGE", "USERINFO_STAGE_ENTER_SERVER");
        UnisdkExtension.OnEnterServerEx(this);
		GetInstance().Log("--OnEnterServer-- start ntUpLoadUserInfo");
        SdkU3d.ntUpLoadUserInfo();
		GetInstance().Log("--OnEnterServer-- start ntUpLoadUserInfo 2");
    }

    /// <summary>
    /// Uploads role data at role creation. It sets a smaller field set than OnEnterServer and
    /// includes the creation time.
    /// </summary>
    public void OnCreateRole()
    {
        SdkU3d.setPropStr("USERINFO_HOSTID", ServerId);
        SdkU3d.setPropStr("USERINFO_HOSTNAME", ServerName);
        SdkU3d.setPropStr("USERINFO_UID", RoleId);
        SdkU3d.setPropStr("USERINFO_NAME", RoleName);
        SdkU3d.setPropStr("USERINFO_GRADE", RoleLevel);
        SdkU3d.setPropStr("USERINFO_BALANCE", Balance);
        SdkU3d.setPropStr("USERINFO_VIP", Vip);
        SdkU3d.setPropStr("USERINFO_ORG", PartyName);
        SdkU3d.setPropStr("USERINFO_ROLE_CTIME", UserCreateTime);
        SdkU3d.setPropInt("USERINFO_DATATYPE", (int)UserGameDataType.CREATEROLE);
        SdkU3d.setPropStr("USERINFO_STAGE", "USERINFO_STAGE_CREATE_ROLE");
        SdkU3d.ntUpLoadUserInfo();
    }

    /// <summary>
    /// Level-up upload. It is the same as the create-role field set plus the time of the level
    /// change taken from TimeUtil.
    /// </summary>
    public void OnLevelUp()
    {
        SdkU3d.setPropStr("USERINFO_HOSTID", ServerId);
        SdkU3d.setPropStr("USERINFO_HOSTNAME", ServerName);
        SdkU3d.setPropStr("USERINFO_UID", RoleId);
        SdkU3d.setPropStr("USERINFO_NAME", RoleName);
        SdkU3d.setPropStr("USERINFO_GRADE", RoleLevel);
        SdkU3d.setPropStr("USERINFO_BALANCE", Balance);
        SdkU3d.setPropStr("USERINFO_VIP", Vip);
        SdkU3d.setPropStr("USERINFO_ORG", PartyName);
        SdkU3d.setPropStr("USERINFO_ROLE_CTIME", UserCreateTime);
        SdkU3d.setPropStr("USERINFO_ROLE_LEVELMTIME", TimeUtil.GetTimeStamp(true).ToString());
        SdkU3d.setPropInt("USERINFO_DATATYPE", (int)UserGameDataType.LEVELUP);
        SdkU3d.setPropStr("USERINFO_STAGE", "USERINFO_STAGE_LEVEL_UP");
        SdkU3d.ntUpLoadUserInfo();
    }

    /// <summary>
    /// Uploads only the stage and data type. The role fields are whatever earlier calls left in the
    /// SDK properties.
    /// </summary>
    public void OnOrderCheck()
    {
        SdkU3d.setPropStr("USERINFO_STAGE", "USERINFO_STAGE_PAY_SUCESS");
        SdkU3d.setPropInt("USERINFO_DATATYPE", (int)UserGameDataType.LEVELUP);
        SdkU3d.ntUpLoadUserInfo();
    }

    /// <summary>
    /// Uploads role data on quit, except on one channel where this returns before setting anything.
    /// </summary>
    public void OnQuit()
    {
        if (GetInstance().App_channel.Contains("uc_platform")) {
            return;
        }
        SdkU3d.setPropStr("USERINFO_UID", RoleId);
        SdkU3d.setPropStr("USERINFO_NAME", RoleName);
        SdkU3d.setPropStr("USERINFO_GRADE", RoleLevel);
        SdkU3d.setPropStr("USERINFO_HOSTID", ServerId);
        SdkU3d.setPropStr("USERINFO_HOSTNAME", ServerName);
        SdkU3d.setPropStr("USERINFO_ROLE_TYPE_ID", RoleTypeId);
        SdkU3d.setPropStr("USERINFO_ROLE_TYPE_NAME", RoleTypeName);
        SdkU3d.setPropStr("USERINFO_MENPAI_ID", JobID);
        SdkU3d.setPropStr("USERINFO_MENPAI_NAME", JobName);
        SdkU3d.setPropStr("USERINFO_VIP", Vip);
        SdkU3d.setPropStr("USERINFO_ORG", PartyName);
        SdkU3d.setPropStr("USERINFO_REGION_ID", ServerAreaID);
        SdkU3d.setPropStr("USERINFO_REGION_NAME", ServerAreaName);
        SdkU3d.setPropStr("USERINFO_BALANCE", Balance);
        SdkU3d.setPropStr("USERINFO_ROLE_CTIME", UserCreateTime);
        UnisdkExtension.OnQuitEx(this);
        SdkU3d.ntUpLoadUserInfo();
    }
}
