using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System;
using UniSDK.Dctool;
using LitJson;
using System.IO;

namespace NtUniSdk.Unity3d
{
    public class SdkU3d : MonoBehaviour
    {
        public static bool isShowSdkLog = true;

        public static bool isImportDll = false;

        public static bool isLocalLog = false;
        public static string cacheLocalLog = "";

        public delegate void CSCallback([MarshalAs(UnmanagedType.LPWStr)]string msg);
        public delegate void SDKCallback(int code, string callbackType, string data);

#if  UNITY_STANDALONE_WIN
        [DllImport("windowsProject")]
        static extern bool ImportDll();
        [DllImport("windowsProject")]
        static extern void SetCallback(CSCallback callback);
        [DllImport("windowsProject")]
        static extern void SetUniSDKCallback(SDKCallback callback);
        [DllImport("windowsProject")]
        static extern void Init();
        [DllImport("windowsProject")]
        static extern void SetCmdLine([MarshalAs(UnmanagedType.LPStr)] string cmdLine);
        [DllImport("windowsProject")]
        static extern void RunLoop(float deltaTime);
        [DllImport("windowsProject")]
        static extern void Login();
        [DllImport("windowsProject")]
        static extern bool HasLogin();
        [DllImport("windowsProject")]
        static extern bool HasFeature([MarshalAs(UnmanagedType.LPStr)] string feature);
        [DllImport("windowsProject")]
        static extern void NtOpenManager();
        [DllImport("windowsProject")]
        static extern void Logout();
        [DllImport("windowsProject")]
        static extern System.IntPtr GetPropStr(string propStr, string defaultVal);
        [DllImport("windowsProject")]
        static extern void SetPropStr(string prop, string val);
        [DllImport("windowsProject")]
        static extern int GetPropInt(string prop, int defaultVal);
        [DllImport("windowsProject")]
        static extern void SetPropInt(string prop, int val);
        [DllImport("windowsProject")]
        static extern System.IntPtr GetAppChannel();
        [DllImport("windowsProject")]
        static extern System.IntPtr GetChannel();
        [DllImport("windowsProject")]
        static extern System.IntPtr GetUdid();
        [DllImport("windowsProject")]
        static extern System.IntPtr GetSDKVersion(string channel);
        [DllImport("windowsProject")]
        static extern System.IntPtr GetPayChannelByPid(string pid);
        [DllImport("windowsProject")]
        static extern System.IntPtr GetPlatform();
        [DllImport("windowsProject")]
        static extern void NtCheckOrder(string pid);
        [DllImport("windowsProject")]
        static extern int DRPFWin(string strJson);
        [DllImport("windowsProject")]
        static extern void NtGameLoginSuccess();
        [DllImport("windowsProject")]
        static extern void NtShowCompactView(bool isRead);
#endif

        static CSCallback callback;

        static SDKCallback sdkCallback;

        static SdkU3dCallbackMessage callbackModule;

        void Update()
        {
#if UNITY_STANDALONE_WIN
            if (isImportDll)
                RunLoop(Time.deltaTime);
#endif
        }

        static void SdkU3dCallbackMessage(int code, string callbackType, string data)
        {
            if (callbackModule == null)
                callbackModule = UnisdkMgr.GetInstance().GetComponent<SdkU3dCallbackMessage>();
            if (callbackModule != null)
            {
                callbackModule.MySdkMsgCallback(code, callbackType, data);
            }
        }

        public static void ntGetAnnouncementInfo()
        {
        }

        public static void setCallbackModule(string module)
        {
#if UNITY_STANDALONE_WIN
            callback = new CSCallback(log);
            SetCallback(callback);
            sdkCallback = new SDKCallback(SdkU3dCallbackMessage);
            SetUniSDKCallback(sdkCallback);
#endif
        }
        public static void init()
        {
#if UNITY_STANDALONE_WIN
            SetCmdLine(System.Environment.CommandLine);
            SdkU3d.ImportDll();
            Init();
#endif
            isImportDll = true;
        }
        public static string GetStringFromClipboard()
        {
            return NGUITools.clipboard;
        }
        public static bool isCommonPackage()
        {
            return false;
        }

        public static long getDownloadByte(string packageName)
        {
            return 0;
        }
        public static bool isDebugEnvironment()
        {
            return SdkU3d.isInstallPlugin();
        }
        public static bool isInstallPlugin()
        {
            Process[] pPluginProcess = Process.GetProcessesByName("ma68PluginPC");
            if (pPluginProcess.Length != 0)
            {
                return true;
            }
            return false;
        }
        public static string getDeviceInfo()
        {
            return "";
        }
        public static void ntLogin()
        {
#if UNITY_STANDALONE_WIN
            Login();
#endif
        }
        public static void ntCheckOrder(NtOrderInfo order)
        {
#if UNITY_STANDALONE_WIN
            NtCheckOrder(order.productId);
#endif
        }
        public static void ntLogout()
        {
#if UNITY_STANDALONE_WIN
            Logout();
#endif
        }
        public static void ntOpenManager()
        {
#if UNITY_STANDALONE_WIN
            NtOpenManager();
#endif
        }

        public static string getPropStr(string prop, string defaultVal = "")
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetPropStr(prop, defaultVal));
#else
            return "";
#endif
        }
        public static void setPropStr(string prop, string val)
        {
#if UNITY_STANDALONE_WIN
            SetPropStr(prop, val);
#endif
        }

        public static int getPropInt(string prop, int defaultVal)
        {
#if UNITY_STANDALONE_WIN
            return GetPropInt(prop, defaultVal);
#else
            return 0;
#endif
        }
        public static void setPropInt(string prop, int val)
        {
#if UNITY_STANDALONE_WIN
            SetPropInt(prop, val);
#endif
        }

        public static bool hasFeature(string feature)
        {
#if UNITY_STANDALONE_WIN
            return HasFeature(feature);
#else
            return false;
#endif
        }
        public static bool hasLogin()
        {
#if UNITY_STANDALONE_WIN
            return HasLogin();
#else
            return false;
#endif
        }
        public static string getChannel()
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetChannel());
#else
            return "";
#endif
        }
        public static string getPlatform()
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetPlatform());
#else
            return "";
#endif
        }
        public static string getAppChannel()
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetAppChannel());
#else
            return "";
#endif
        }
        public static string getUdid()
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetUdid());
#else
            return "";
#endif
        }
        public static string getSDKVersion(string channel)
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetSDKVersion(channel));
#else
            return "";
#endif
        }
        public static void exit()
        {
        }
        public static void ntUpLoadUserInfo()
        {

        }
        public static void setUserInfo(string prop, string val)
        {

        }

        public static void ntGameLoginSuccess()
        {
#if UNITY_STANDALONE_WIN
            NtGameLoginSuccess();
#endif
        }

        public static string getPayChannelByPid(string pid)
        {
#if UNITY_STANDALONE_WIN
            return Marshal.PtrToStringAnsi(GetPayChannelByPid(pid));
#else
            return "";

#endif
        }

        public static void ntIsDarenUpdated()
        {

        }

        public static int getAuthType()
        {
            return 1;
        }

        static void log(string msg)
        {
            byte[] getByte = Encoding.Unicode.GetBytes(msg);
            string rs = Encoding.ASCII.GetString(getByte);
        }

        public static void LocalLog(string logMessage)
        {
            if (isLocalLog)
                return;
            isLocalLog = true;
            string fName = "D://影之诗//ma68_log.txt";
            FileStream fs;
            if (!File.Exists(fName))
            {
                fs = new FileStream(fName, FileMode.Create, FileAccess.Write);
            }
            else
                fs = new FileStream(fName, FileMode.Append, FileAccess.Write);

            StreamWriter m_streamWriter = new StreamWriter(fs);
            long filelen = fs.Length;
            fs.Seek(filelen, SeekOrigin.Begin);
            m_streamWriter.WriteLine(System.DateTime.Now.ToString() + "_s________ " + logMessage + " _________End.\n");
            m_streamWriter.Close();
            fs.Close();
            isLocalLog = false;
        }

        #region 此方法废弃
        public static void GetSkuDetails(string str) { }

        #endregion
        public static void ShowAgreementConfirm()
        {
#if  !UNITY_EDITOR && UNITY_STANDALONE_WIN
            NtShowCompactView(true);
#endif
        }
        #region 大神
        public static bool ntCCisSupportRecord()
        {
            int wq = callSdkApiReturnInt("getCCPerformance");
            if (wq == ConstProp.CC_PERFORMANCE_GOOD || wq == ConstProp.CC_PERFORMANCE_SOSO)
            {
                return true;
            }
            return false;
        }
        public static int getCCWindowState()
        {
            return callSdkApiReturnInt("getCCWindowState");
        }
        public static void ntInitCC()
        {
        }

        public static void ntCCStartService(string path = null)
        {
            callSdkApi("ntCCStartService");
        }

        public static void ntCCStopService()
        {
            callSdkApi("ntCCStopService");
        }

        public static int callSdkApiReturnInt(string func)
        {
            return 0;
        }


        public static void callSdkApi(string name)
        {
#if UNITY_STANDALONE_WIN
            SdkApi.Call(name);
#endif
        }
        #endregion

        #region ntScannerQRCode interface
        public static void ntScannerQRCode(string imagePath = "")
        {
            log("ntScannerQRCode");

            if (!string.IsNullOrEmpty(imagePath))
            {
                log("ntScannerQRCode ImagePath:" + imagePath);
            }
            else
                log(" ImagePath is null");
            callSdkApi("ntScannerQRCode");
        }
        #endregion


        #region 多Sdk配置
        public static void ShowInitAgreement()
        {
            setPropStr("NT_UDID", getPropStr("UIN"));
#if  !UNITY_EDITOR && UNITY_STANDALONE_WIN
            NtShowCompactView(false);
#endif
        }
        #endregion

        #region 风控DRPF
        public static int DRPF(string jsonstring)
        {
#if  !UNITY_EDITOR && UNITY_STANDALONE_WIN
            return DRPFWin(jsonstring);
#else
            return 0;
#endif
        }
        #endregion
    }
}
