/*
 * Routes SDK callbacks by their type string. SdkU3d finds this component on the UnisdkMgr object
 * and calls MySdkMsgCallback directly, while OnSdkMsgCallback first unpacks a JSON envelope of
 * callbackType, code and data. The switch forwards each case to UnisdkMgr, the location manager,
 * the share manager, QR code handling or local handlers, and some types are accepted without any
 * action. OnOrderCheck handles payment results: statuses in the checking or OK group are reported
 * and verified through a coroutine, and the others are reported as failures and show a dialog.
 * Both outcomes go further only while UnisdkMgr.gameStatus is BEFORE_PAY.
 */
using UnityEngine;
using UniSDK.Dctool;
using System;
using Wizard;
using static Cute.Toolbox;
using LitJson;

namespace NtUniSdk.Unity3d
{
    public class SdkU3dCallbackMessage : MonoBehaviour
    {
        //创角协议回调
        public static System.Action<string> OnProtocolFinishCallback;
        // Use this for initialization
        void Start()
        {

        }

        //设置m1unisdk回调
        public void MySdkMsgCallback(int code, string callbackType, string jsonData = "")
        {
            // The payload arrives as a string; only OnOrderCheck, OnIsDarenUpdated and the QR
            // scanner parse it further.
            string msg = jsonData;
            switch (callbackType)
            {
                case "OnFinishInit":
                    UnisdkMgr.GetInstance().OnFinishInit(code, msg);
                    break;
                case "OnLoginDone":
                    UnisdkMgr.GetInstance().OnLoginDone(code, msg);
                    break;
                // Labels are compared exactly and case-sensitively; this one starts with a
                // lowercase "on".
                case "onLogoutDone":
                    UnisdkMgr.GetInstance().OnLogoutDone(code, msg);
                    break;
                case "OnLeaveSdk":
                    OnLeaveSdk(code, msg);
                    break;
                case "OnOrderCheck":
                    // The payload is parsed as JSON here, so non-JSON text throws before
                    // OnOrderCheck runs.
                    OnOrderCheck(code, JsonMapper.ToObject(msg));
                    break;
                case "OnContinue":
                    OnContinue(code, msg);
                    break;
                // Both exit-view outcomes share one handler, which quits and exits.
                case "OnExitView":
                    //fallthru
                case "OnExitViewFailed":
                    OnExitView(code, msg);
                    break;
                // These types, and any type with no label at all, are consumed with no action.
                case "OnQueryFriendList":
                    break;
                case "OnQueryAvailablesInvitees":
                    break;
                case "OnQueryMyAccount":
                    break;
                case "OnApplyFriend":
                    break;
                case "OnIsDarenUpdated":
                    // bool.Parse accepts only "true" or "false" in any letter case and throws on
                    // other text.
                    OnIsDarenUpdated(code, bool.Parse(msg));
         
                    break;
                case "OnQueryRank":
                    break;

                case "OnShare":
                    NgShareMgr.getInstance().OnShareCallBack(code, msg.ToString());
                    break;
                case "OnExtendFuncCall":
                    OnExtendFuncCall(code, msg);
                    // The local handler only logs; the location manager then does the actual
                    // parsing.
                    Location.ZenvalorLocationMgr.GetInstance().OnExtendFuncCall(code, msg);
                    break;
                case "OnReceivedNotification":
                    break;
                case "OnProtocolFinish":
                    if (OnProtocolFinishCallback != null)
                    {
                        // The integer code is passed as a string, and nothing happens when no
                        // callback is subscribed.
                        OnProtocolFinishCallback(code.ToString());
                    }
                    break;
                case "OnCodeScannerFinish":
                    OnCodeScannerFinish(code, msg);
                    break;
                case "OnCreateQRCodeDone":
                    OnCreateQRCodeDone(code, msg);
                    break;
                case "onRealNameVerifyCallback":
                    onRealNameVerifyCallback(msg);
                    break;

                case "IOSGetLocation":
                    //iOS地理位置返回
                    Location.ZenvalorLocationMgr.GetInstance().OnIOSGetLocation( code,  msg);
                    break;

                case "IOSGetNearyBy":
                    //iOS获取附近的人
                    Location.ZenvalorLocationMgr.GetInstance().OnIOSGetNearby( code,  msg);
                    break;

                case "OnQuerySkuDetails":
                    onOrderDetailCallback (msg);
                    break;
            }
        }

        public void OnSdkMsgCallback(string jsonstr)
        {
            log("CallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);

            JsonData jsondata = JsonMapper.ToObject(jsonstr);
            // "code" must be a JSON integer for the cast to succeed. If "data" is a string it is
            // passed as is; otherwise it is serialized again, so data {"a":1} arrives as the text
            // {"a":1}.
            string callbackType = (string)jsondata["callbackType"];
            int code = (int)jsondata["code"];
            JsonData data = jsondata["data"];

            string msg = "";
            if (data.IsString)
            {
                msg = data.ToString();
            }
            else
            {
                msg = data.ToJson();
            }

            MySdkMsgCallback(code, callbackType, msg);
        }

        public void NtWebviewCallBack(string jsonstr)
        {
            log("NtWebviewCallBack----" + jsonstr);
            //关闭大版本更新webview
            GameMgr.GetIns( ).GetSoundMgr( ).Stop_Play_BGM(Bgm.BGM_TYPE.HOME, null, 0.5f);
        }

        public void onOrderDetailCallback(string msg){
            log ("onOrderDetailCallback----" + msg);
            UnisdkMgr.GetInstance().OnSkuDetailCallback(msg);
        }

        void onRealNameVerifyCallback(string msg)
        {
            log(string.Format("CallbackMessage - onRealNameVerifyCallback: msg={0}", msg));

            // No success or failure callbacks are given, so the verification result is not handled
            // here.
            StartCoroutine( NetworkManager.Connect( new Wizard.RealNameVerifyTask( ), null, null, null, true, false, true, true ) );
        }

        void OnLeaveSdk(int code, string msg)
        {
            log(string.Format("CallbackMessage - OnLeaveSdk: code={0}, msg={1}", code, msg));
        }

        void OnOrderCheck(int code, JsonData jsonOrder)
        {
            NtOrderInfo order = NtOrderInfo.FromJsonData(jsonOrder);

            string logOrder = string.Format("CallbackMessage - OnOrderCheck: code={0} order={1} status={2}v", code, order.orderId, order.orderStatus);
            log(logOrder);

            // These four statuses go down the check path, and every other status is treated as a
            // payment failure.
            if (order.orderStatus == OrderStatus.OS_SDK_CHECK_OK
                || order.orderStatus == OrderStatus.OS_SDK_CHECKING
                || order.orderStatus == OrderStatus.OS_GS_CHECKING
                || order.orderStatus == OrderStatus.OS_GS_CHECK_OK
            )
            {
                //获取一次游戏端的登录状态，如果未开始登录，就回到登录页面重新登录
                if (UnisdkMgr.GetInstance().gameStatus != UnisdkMgr.GameStatus.BEFORE_PAY)
                {
                    DCToolManager.GetInstance().ntUnisdkPay(true, logOrder + "  gameStatus != UnisdkMgr.GameStatus.BEFORE_PAY::" + jsonOrder.ToJson());
                    return;
                }
                // The order is report, then tell UnisdkMgr, then start CheckOrderStatus as a
                // coroutine on this component.
                DCToolManager.GetInstance().ntUnisdkPay(true, logOrder + "  OnOrderCheck::" + jsonOrder.ToJson());
                UnisdkMgr.GetInstance().OnOrderCheck();
                //部分Sdk，服务器已经生成凭证，需要上传后返回check客户端凭证
                StartCoroutine(UnisdkMgr.GetInstance().CheckOrderStatus(order));
            }
            else
            {
                //获取一次游戏端的登录状态，如果未开始登录，就回到登录页面重新登录
                if (UnisdkMgr.GetInstance().gameStatus != UnisdkMgr.GameStatus.BEFORE_PAY)
                {
                    DCToolManager.GetInstance().ntUnisdkPay(false, logOrder + "  gameStatus != UnisdkMgr.GameStatus.BEFORE_PAY::" + jsonOrder.ToJson());
                    return;
                }
                DCToolManager.GetInstance().ntUnisdkPay(false, logOrder + "  payFail::" + jsonOrder.ToJson());

                // The return above guarantees BEFORE_PAY here, so the status always switches to
                // LOGIN before payFailListener runs.
                if (UnisdkMgr.GetInstance().gameStatus == UnisdkMgr.GameStatus.BEFORE_PAY)
                {
                    UnisdkMgr.GetInstance().gameStatus = UnisdkMgr.GameStatus.LOGIN;
                    //重新显示登录界面
                    EventDelegate.Execute(UnisdkMgr.GetInstance().payFailListener);
                }
                // Closes the loading overlay, then shows a dialog at depth 4000 with two blue
                // buttons. The first delegate opens the web view with the "Nt_Url_021" text; the
                // second does nothing.
                UIManager.GetInstance().closeInSceneCenterLoading(true, false);
                DialogBase dialog_base = UIManager.GetInstance().CreateDialogClose( false );
			    dialog_base.SetText(Wizard.Data.SystemText.Get("Nt_Shop_057"), false);
				dialog_base.AddButton(DialogBase.ButtonType.Blue, true, Wizard.Data.SystemText.Get( "Nt_Shop_058" ));
				dialog_base.AddButton( DialogBase.ButtonType.Blue , true, Wizard.Data.SystemText.Get( "Common_0003" ) );
				dialog_base.SetPanelDepth( 4000, false );
				dialog_base.SetButtonDelegate(
					delegate() {
						string url = Wizard.Data.SystemText.Get( "Nt_Url_021" );
						UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor( url, string.Empty, null, null, 0, null);
					},
					delegate() {
               
                    },
					null,
					null,
                    null
					);

                log("支付失败");
            }

        }

        void OnContinue(int code, string msg)
        {
            log(string.Format("CallbackMessage - OnContinue: code={0}, msg={1}", code, msg));
        }

        void OnExitView(int code, string msg)
        {
            log(string.Format("CallbackMessage - OnExitView: code={0}, msg={1}", code, msg));

            // OnQuit runs before Exit.
            UnisdkMgr.GetInstance().OnQuit();
            UnisdkMgr.GetInstance().Exit();
        }
        //不用
        void OnQueryFriendList(int code, JsonData data)
        {
        }

        void OnQueryAvailablesInvitees(int code, JsonData data)
        {
        }
        void OnQueryMyAccount(int code, JsonData data)
        {
        }


        void OnApplyFriend(int code, bool result)
        {
            log(string.Format("CallbackMessage - OnApplyFriend: code={0}, msg={1}", code, result));
        }

        void OnIsDarenUpdated(int code, bool result)
        {
            log(string.Format("CallbackMessage - OnIsDarenUpdated: code={0}, msg={1}", code, result));
            UnisdkMgr.GetInstance().OnIsDarenUpdated(code, result);
        }

        void OnReceivedNotification(int code, bool result)
        {
            log(string.Format("CallbackMessage - OnReceivedNotification: code={0}, msg={1}", code, result));
        }

        void OnShare(int code, bool result)
        {
            log(string.Format("CallbackMessage - OnShare: code={0}, msg={1}", code, result));
        }

        void OnExtendFuncCall(int code, string jsonStr)
        {
            log(string.Format("CallbackMessage - OnExtendFuncCall: code={0}, msg={1}", code, jsonStr));
        }
        void OnQueryRank(int code, JsonData data)
        {
        }

        void OnCodeScannerFinish(int code, string data)
        {
            JsonData jsondata = JsonMapper.ToObject(data);
            // The inner "code" and "extra" fields of the payload are used, not the outer callback
            // code.
            Zenvalor.QRCodeMgr.OnCodeScannerFinish((int)jsondata["code"], (string)jsondata["extra"]);
        }

        void OnCreateQRCodeDone(int code, string data)
        {
            Zenvalor.QRCodeMgr.OnCreateQRCodeDone(code, data);
        }


        void log(string msg)
        {
        }


    }
}
