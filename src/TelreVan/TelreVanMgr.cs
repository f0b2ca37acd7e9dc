using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cute;
using TelreVan;
using UniSDK;
using System.IO;
using System;
using UniSDK.Dctool;
using Zenvalor;
using Wizard;
using Wizard.Battle.Recovery;
using Wizard.Title;

namespace TelreVan
{
    using static Cute.Toolbox;
    public class TelreVanMgr
    {
        private TelreVanMgr()
        {
        }

        private static TelreVanMgr m_inst;

        public static TelreVanMgr GetInstance()
        {
            if (m_inst == null)
            {
                m_inst = new TelreVanMgr();
            }

            return m_inst;
        }

        public DownloadConst.TelreVanStat mCurDownloadState = DownloadConst.TelreVanStat.None;

        public bool isCreateLoadingScene = false;

        private MonoBehaviour mCoroutineObj = null;
        private Action mSuccessCallback = null;

        private long mDownloadTotalSize = 0;

        int QuickRetryCount_Cache = 0;

        const int QuickRetyCountMax = 5;

        ResourceDownloader mResourceDownload = null;

        private Dictionary<string, AssetHandle> mAssetHandleDict;

        private bool isAllCleanPatch = false;

        const string ALL_CLEAN_STR = "ALL_CLEAN_STR_FLAG";
        public const string IS_LAST_JANPAN_DOWNLOAD = "IS_LAST_JANPAN_DOWNLOAD";

        private List<string> mCurHasBeenCleanedList = new List<string>();

        private DownloadParams mParams;
        private int mMaxCount;
        private int mCurDownloadIndex = 0;
        private List<AssetHandle> m_curDownloadHandlerList = new List<AssetHandle>();

        private bool isDownloadZipPatch = true;

        List<AssetHandle> m_needDecompressList = new List<AssetHandle>();

        private int mCurUnzipIndex = 0;

        private DialogBase mCurDialog = null;

        public void AddCleanManifestName(string manifest)
        {
            mCurHasBeenCleanedList.Add(manifest);
        }

        public void SetJanpanDownloadFlag(bool flag)
        {
            Cute.Toolbox.SavedataManager.SetInt(IS_LAST_JANPAN_DOWNLOAD, flag ? 1 : 0);
        }

        public bool IsLastJanpanDownload()
        {
            return Cute.Toolbox.SavedataManager.GetInt(IS_LAST_JANPAN_DOWNLOAD, 0) == 1;
        }

        public void SetAllCleanUp(bool flag)
        {
            Cute.Toolbox.SavedataManager.SetString(ALL_CLEAN_STR, flag ? "1" : "0");
        }

        public void StopDownload()
        {
            if (mCurDownloadState != DownloadConst.TelreVanStat.None && mCurDownloadState != DownloadConst.TelreVanStat.Finishing)
            {
                if (mCoroutineObj != null)
                {
                    mCoroutineObj.StopAllCoroutines();
                }

                Clear();

                UIManager.GetInstance().LoadingViewManager.CloseResourceDownload();

                mCurDownloadState = DownloadConst.TelreVanStat.None;
            }
        }

        public bool isInDownloadScene()
        {
            bool rtn = false;

            if (mCurDownloadState != DownloadConst.TelreVanStat.None && mCurDownloadState != DownloadConst.TelreVanStat.Finishing && mResourceDownload != null)
            {
                rtn = true;
            }

            return rtn;
        }

        public void Clear()
        {
            HttpDownload.Instance.Clear();
            NtUnzip.Instance.Clear();
#if UNITY_ANDROID && !UNITY_EDITOR
            if (m_curDownloadHandlerList != null && m_curDownloadHandlerList.Count > 0 && mCurDownloadIndex < m_curDownloadHandlerList.Count)
            {
                AssetHandle assetInfo = m_curDownloadHandlerList[mCurDownloadIndex];

                var curDownloadSavePath = TelreVanMgr.GetInstance().BuildZipLocalPath(assetInfo.BuildZipLocalPath(), assetInfo.curManifestDataHash);

                if (File.Exists(curDownloadSavePath))
                {
                    try
                    {
                        File.Delete(curDownloadSavePath);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("=== e = " + e.Message);
                    }

                }
            }
#endif

            mResourceDownload = null;

            m_needDecompressList.Clear();

            m_curDownloadHandlerList.Clear();

            mCoroutineObj = null;

            mSuccessCallback = null;

            isDownloadZipPatch = false;

            mDownloadTotalSize = 0;
        }

        private bool IsNeedAllClean()
        {
            return Cute.Toolbox.SavedataManager.GetString(ALL_CLEAN_STR, ("0")).Equals("1");
        }

        public void CleanManifestFlagList()
        {
            mCurHasBeenCleanedList.Clear();
        }

        public bool isHasBeenCleaned(string patchZipName)
        {
            bool isClean = false;

            for (int i = 0; i < mCurHasBeenCleanedList.Count; i++)
            {
                if (patchZipName.Contains(mCurHasBeenCleanedList[i]))
                {
                    isClean = true;
                }
            }

            return isClean;
        }

        public void StarDownLoadZipPatchList(ResourceDownloader ResourceDownload, MonoBehaviour coroutineObj, List<AssetHandle> downloadZipPatchList, long totalSize, Action successCallBack = null, bool isBackground = false, bool isRestDownIndex = true)
        {
            Debug.LogError("****** StarDownLoadZipPatchList isBackground = " + isBackground);

            Clear();

            mResourceDownload = ResourceDownload;

            m_needDecompressList.Clear();

            m_curDownloadHandlerList.Clear();

            mCoroutineObj = coroutineObj;

            mSuccessCallback = successCallBack;

            isDownloadZipPatch = true;

            mDownloadTotalSize = totalSize;

            UpdateZipState(DownloadConst.TelreVanStat.CheckingUpdate);

            NtCaculateDownloadRate.UpdateCurTime();

            NtCaculateDownloadRate.SetDirtyFlag(true);

            NtCaculateDownloadRate.SetTotalBytes(mDownloadTotalSize);

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            if (Data.Load != null && Data.Load.data != null)
            {
                Data.Load.data.BattleRecoveryStatus = 0;
            }

            RecoveryRecordManagerBase.DeleteRecoveryFile();

            NtLogManager.GetInstance().onResStartUpdate();

            if (!isBackground)
            {
                UIManager.GetInstance().LoadingViewManager.CreateResourceDownload();

                isCreateLoadingScene = true;
            }

            StartDownloadZipList(downloadZipPatchList, isRestDownIndex);
        }

        public void UpdateZipState(DownloadConst.TelreVanStat state)
        {
            Debug.LogError("UpdateZipState state = " + state);
            if (state != mCurDownloadState)
            {
                NtCaculateDownloadRate.ResetSigleProgressBar();
            }

            mCurDownloadState = state;
        }

        public void StartToCompare(ResourceDownloader ResourceDownload, MonoBehaviour coroutineObj, Dictionary<string, AssetHandle> assetsHandleDict, Action<List<string>, List<AssetHandle>, long> CompareCallBack = null)
        {
            mResourceDownload = ResourceDownload;

            mCoroutineObj = coroutineObj;

            mAssetHandleDict = assetsHandleDict;

            var curNeedDownloadList = new List<AssetHandle>();

            Action RetryCallBack = () => {
                StartToCompare(mResourceDownload, coroutineObj, assetsHandleDict, CompareCallBack);
            };

            if (!AssetManager.CreateLocalFileCacheDirectories())
            {
                ProcessDownLoadError(Code.CreateFolderError, "", "Create Folder Failed!", ("0"), RetryCallBack);
                return;
            }


            Action<List<AssetHandle>> downloadSoundsManifestSucesscallBck = (list) =>
            {
                curNeedDownloadList.AddRange(list);

                OnSuccessDownloadManifest(curNeedDownloadList, CompareCallBack);
            };






            Action<List<AssetHandle>> callback = (list) => 
            {
                var manifestlistPath = CustomPreference.GetZipManifestUrlPath();
                DCToolManager.GetInstance().ntGamePathListSuccess(manifestlistPath, "", "", ("200"), "");


                curNeedDownloadList.AddRange(list);
                coroutineObj.StartCoroutine(DownlaodManifest(CustomPreference.GetZipSoundsManifestUrlPath(), downloadSoundsManifestSucesscallBck));
            };

            coroutineObj.StopCoroutine("DownlaodManifest");
            coroutineObj.StartCoroutine(DownlaodManifest(CustomPreference.GetZipManifestUrlPath(), callback));
        }


        IEnumerator CorutineDownloadList(List<string> downloadUrlList, Action<List<AssetHandle>> successCallBack = null)
        {

            var curDownLoadList = downloadUrlList;
            var curAssetList = new List<AssetHandle>();

            if (curDownLoadList.Count == 0)
            {
                successCallBack.Call(curAssetList);
                yield break;
            }

            var needDownloadList = new List<AssetHandle>();
            int doneCount = 0;

            Action<string> downloadSuccessCallBack = (text) => 
            {
                ArrayList itemList = null;

                itemList = Cute.Utility.ConvertCSV(text, false);
                for (int i = 0; i < itemList.Count; i++)
                {
                    var items = (string[])((ArrayList)itemList[i]).ToArray(typeof(string));

                    var curAssetHanlder = new AssetHandle(items[0], items[1], "", items[4], "", ("0"));

                    if (items.Length >= 5 && !String.IsNullOrEmpty(items[4]))
                    {
                        curAssetHanlder.fileSize = long.Parse(items[4]);
                    }

                    if (items.Length >= 6 && !String.IsNullOrEmpty(items[5]))
                    {
                        curAssetHanlder.curPatchManifestName = items[5];
                    }

                    needDownloadList.Add(curAssetHanlder);
                }

                doneCount++;
            };


            for (int i = 0; i < curDownLoadList.Count; i++)
            {
                var downLoadUrl = curDownLoadList[i];

                yield return _Download(downLoadUrl, downloadSuccessCallBack);

                while (doneCount <= i)
                {
                    yield return null;
                }
            }


            successCallBack?.Invoke(needDownloadList);
        }


        IEnumerator DownlaodManifest(string downloadUrl, Action<List<AssetHandle>> successCallBack = null)
        {
            Action<string> callback = (string text) =>
            {
                var curAssetList = new List<AssetHandle>();

                ArrayList itemList = null;

                itemList = Cute.Utility.ConvertCSV(text, false);
                for (int i = 0; i < itemList.Count; i++)
                {
                    var items = (string[])((ArrayList)itemList[i]).ToArray(typeof(string));

                    var curAssetHanlder = new AssetHandle(items[0], items[1], "", null, "", ("0"));

                    if (items.Length >= 3 && !String.IsNullOrEmpty(items[2]))
                    {
                        curAssetHanlder.fileSize = long.Parse(items[2]);
                    }

                    curAssetList.Add(curAssetHanlder);
                }

                successCallBack?.Invoke(curAssetList);
            };

            yield return _Download(downloadUrl, callback);
        }

        IEnumerator _Download(string downloadUrl, Action<string> successCallBack = null)
        {
            var curDownLoadUrl = downloadUrl;

            Action RetryCallBack = () => {
                if (mCoroutineObj != null)
                {
                    mCoroutineObj.StartCoroutine(_Download(downloadUrl, successCallBack));
                }
            };

            QuickRetryCount_Cache = 0;

            WWW www = null;
            bool isTimeOut = false;
            string http_status = "";

            while (true)
            {
                www = new WWW(curDownLoadUrl);

                if (null != www)
                {
                    // isTimeOut for 3 case:
                    // 1) www.isDone but www.error is NOT empty(string.isNullOrEmpty is false) which means WWW Error page or Netwrok problem which may cause TimeOut physically.
                    // 2) no progress for over 30 seconds which also cause TimeOut physically
                    // 3) 301, 302 redirect that cannot be followed which cause TimeOut physically
                    isTimeOut = false;

                    // 30s time out
                    float noProgressTime = Time.realtimeSinceStartup;
                    float oldProgress = 0.0f;
                    float timeOut = 30.0f;

                    float progress = 0.0f;

                    while (!www.isDone)
                    {
                        progress = www.progress;

                        if (progress > oldProgress)
                        {
                            oldProgress = progress;
                            noProgressTime = Time.realtimeSinceStartup;
                        }
                        else if (Time.realtimeSinceStartup - noProgressTime > timeOut)
                        {
                            isTimeOut = true;
                            break;
                        }

                        yield return null;
                    }

                    if (www.responseHeaders == null || !www.responseHeaders.TryGetValue("STATUS", out http_status))
                    {
                        http_status = "";
                    }

                    // cache redirect cause timeout
                    if (http_status.Contains($"{((int)HTTPStatusCode._301_Moved_Permanently).ToString()}") || http_status.Contains($"{((int)HTTPStatusCode._302_Temporary_Redirect).ToString()}"))
                    {
                        // http status log
                        Debug.LogError(String.Format("301,302 Error Code: {0} ", http_status));

                        var newUrl = "";
                        www.responseHeaders.TryGetValue("LOCATION", out newUrl);

                        if (!String.IsNullOrEmpty(newUrl) && QuickRetryCount_Cache < QuickRetyCountMax)
                        {
                            curDownLoadUrl = newUrl;
                            QuickRetryCount_Cache += 1;
                        }
                        else
                        {
                            //time out check 3)
                            isTimeOut = true;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    Debug.LogError(String.Format("download error URL: {0} ", downloadUrl));
                    ProcessDownLoadError(Code.DownloadZipManifsetError, downloadUrl, "www create failed", ("0"), RetryCallBack);
                    yield return 0;

                    yield break;
                }
            }



            if (isTimeOut || !string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(string.Format("download timeOut error URL:{0} ", downloadUrl));
                Debug.LogError(string.Format("ERROR INFO:{0} ", www.error));
                ProcessDownLoadError(Code.TimeOut, downloadUrl, www.error, http_status, RetryCallBack);
                yield return 0;
                yield break;
            }


            var text = www.text;
            successCallBack?.Invoke(text);
        }

        private void OnSuccessDownloadManifest(List<AssetHandle> DownloadList, Action<List<string>, List<AssetHandle>, long> CompareCallBack = null)
        {

            var url = CustomPreference.GetZipSoundsManifestUrlPath();
            DCToolManager.GetInstance().ntGamePathListSuccess(url, "", "", ("200"), "");
            List<AssetHandle> needDownloadZipPatchList = new List<AssetHandle>();
            List<string> needDownloadFileList = new List<string>();
            long DownloadTotalSize = 0;

            var hasCleanPatchMap = new Dictionary<string, bool>();

            FileStream fileStream = null;


            SetAllCleanUp(false);

            // The manifest's archives the device does not hold at the listed version (their local file keeps the hash in its name).
            needDownloadZipPatchList.AddRange(DownloadList.FindAll(patch => !File.Exists(BuildZipLocalPath(patch.BuildZipLocalPath(), patch.curManifestDataHash))));
            needDownloadZipPatchList.ForEach(patch => DownloadTotalSize += patch.fileSize);

            if (needDownloadZipPatchList.Count > 0)
            {
                var tmpPatchDict = new Dictionary<string, AssetHandle>();

                for (int i = 0; i < needDownloadZipPatchList.Count; i++)
                {
                    int firstDotIndex = needDownloadZipPatchList[i].filename.IndexOf(".");

                    string name = needDownloadZipPatchList[i].filename.Substring(0, firstDotIndex);

                    tmpPatchDict[name] = needDownloadZipPatchList[i];
                }

                Action<List<AssetHandle>> downloadAllPatchSuccess = null;
                downloadAllPatchSuccess = (list) =>
                {

                    DCToolManager.GetInstance().ntGamePathListSuccess("", "", "", ("200"), "");

                    var matchedDict = new Dictionary<string, AssetHandle>();
                    var mismatchedDictKey_AssetName = new Dictionary<string, AssetHandle>();
                    for (int i = 0; i < list.Count; i++)
                    {

                        if (tmpPatchDict.ContainsKey(list[i].curPatchManifestName))
                        {
                            matchedDict[list[i].filename] = list[i];

                            if (list[i].filename != null && list[i].filename.Contains("card_foiltextures"))
                            {
                                Debug.LogError("**********00000.1 OnSuccessDownloadManifest = " + list[i].filename + ";list[i].curManifestDataHash = " + list[i].curManifestDataHash);
                            }
                        }
                        else
                        {
                            mismatchedDictKey_AssetName[list[i].filename] = list[i];
                            if (list[i].filename != null && list[i].filename.Contains("card_foiltextures"))
                            {
                                Debug.LogError("********** 000000.2 OnSuccessDownloadManifest = " + list[i].filename + ";list[i].curManifestDataHash = " + list[i].curManifestDataHash);
                            }
                        }
                    }

                    long extreFileSize = 0;
                    foreach (var info in mAssetHandleDict)
                    {
                        var infoKeyFileName = info.Value.filename;

                        AssetHandle curInfo = info.Value;
                        if (!curInfo.IsManifests())
                        {
                            if (infoKeyFileName != null && infoKeyFileName.Contains("card_foiltextures"))
                            {
                                Debug.LogError("********** 111111111 OnSuccessDownloadManifest = " + infoKeyFileName + ";info.Value.curManifestDataHash = " + info.Value.curManifestDataHash);
                            }

                            if (matchedDict.ContainsKey(infoKeyFileName))
                            {
                                if (!matchedDict[infoKeyFileName].curManifestDataHash.Equals(info.Value.curManifestDataHash) && (Data.Load.data._userTutorial.NeedAllResource || curInfo == null || !curInfo.isTutorialDownload))
                                {
                                    var renameKey = downloadFileNameRename(infoKeyFileName);

                                    curInfo.ResetCheckAssetHanldeFlag();
                                    curInfo.ResetDataHash();
                                    needDownloadFileList.Add(renameKey);
                                    extreFileSize += info.Value.fileSize;
                                }
                            }
                            else if (mismatchedDictKey_AssetName.ContainsKey(infoKeyFileName))
                            {
                                if (!curInfo.dataHash.Equals(info.Value.curManifestDataHash) && curInfo.assetType != AssetHandle.AssetType.TemporarySound && (Data.Load.data._userTutorial.NeedAllResource || curInfo == null || !curInfo.isTutorialDownload))
                                {
                                    var renameKey = downloadFileNameRename(infoKeyFileName);

                                    curInfo.ResetCheckAssetHanldeFlag();

                                    curInfo.ResetDataHash();

                                    needDownloadFileList.Add(renameKey);

                                    extreFileSize += info.Value.fileSize;
                                }
                            }
                            else
                            {
                                curInfo.ResetCheckAssetHanldeFlag();

                                if (curInfo.isPreDownload && curInfo.isReDownloadAsset(CustomPreference.IsNormalResource) && curInfo.assetType != AssetHandle.AssetType.TemporarySound)
                                {
                                    if (Data.Load.data._userTutorial.NeedAllResource || curInfo == null || !curInfo.isTutorialDownload)
                                    {
                                        curInfo.ResetDataHash();
                                        needDownloadFileList.Add(downloadFileNameRename(infoKeyFileName));

                                        extreFileSize += info.Value.fileSize;
                                    }

                                }
                            }
                        }
                    }


                    Debug.LogError("+++++++++++++++   extreFileSize = " + extreFileSize + "_____DownloadTotalSize = " + DownloadTotalSize);

                    DownloadTotalSize = extreFileSize + DownloadTotalSize;

                    CompareCallBack.Call(needDownloadFileList, needDownloadZipPatchList, DownloadTotalSize);
                };


                var downloadUrl = new List<string>();
                downloadUrl.Add(CustomPreference.GetZipAllPatchManifestUrlPath());
                downloadUrl.Add(CustomPreference.GetZipAllSoundsPatchManifestUrlPath());


                mCoroutineObj.StopCoroutine("CorutineDownloadList");
                mCoroutineObj.StartCoroutine(CorutineDownloadList(downloadUrl, downloadAllPatchSuccess));
            }
            else
            {
                isCreateLoadingScene = false;
                needDownloadFileList = AssetManager.GetPreDownloadList(out DownloadTotalSize, !(Data.Load.data._userTutorial.NeedAllResource));
                CompareCallBack.Call(needDownloadFileList, needDownloadZipPatchList, DownloadTotalSize);
            }
        }

        private string downloadFileNameRename(string oriFileName)
        {

            if (oriFileName != null && oriFileName.Contains("card_foiltextures"))
            {
                Debug.LogError("********** downloadFileNameRename = " + oriFileName);
            }
            
            var rename = oriFileName;
            if (oriFileName.Contains(".usm") && !oriFileName.Contains("m/"))
            {
                rename = "m/" + rename;
            }

            return rename;
        }


        public void StartDownloadZipList(List<AssetHandle> assetList, bool isRestDownIndex = true)
        {
            Debug.LogError("********** StartDownloadZipList  mCurDownloadIndex = " + mCurDownloadIndex + "__ isRestDownIndex = " + isRestDownIndex);

            mMaxCount = assetList.Count;
            if (isRestDownIndex)
            {
                mCurDownloadIndex = 0;
                mCurUnzipIndex = 0;
            }


            m_curDownloadHandlerList.Clear();

            m_curDownloadHandlerList.AddRange(assetList);

            isDownloadZipPatch = true;
            if (m_curDownloadHandlerList.Count > 0)
            {
                NtCaculateDownloadRate.SetUpdateFileProgressFlag(true);

                StartDownload(m_curDownloadHandlerList[mCurDownloadIndex]);
            }
        }

        public void StartDownload(AssetHandle assetsHandler)
        {
            NtCaculateDownloadRate.SetUpdateFileProgressFlag(true);

            var url = assetsHandler.BuildZipURL();
            var path = assetsHandler.BuildZipLocalPath();
            var fileSize = assetsHandler.fileSize;
            var params_ = new DownloadParams(url, path, fileSize, assetsHandler.curManifestDataHash,
                  new Action<long>(onDownloadStart),
                  new Action<long>(OnDownloadProgress),
                  new Action<Code, long, String, int>(OnDownloadFinish));

            params_.mAssetsHanlder = assetsHandler;
            mParams = params_;

            UpdateZipState(DownloadConst.TelreVanStat.DownloadingZip);

            DCToolManager.GetInstance().ntGamePatchStart(url, ("10000200"), ("" + fileSize));

            HttpDownload.Instance.DownloadStart(params_, mCoroutineObj);
        }

        public void onDownloadStart(long totalBytes)
        {
            NtCaculateDownloadRate.mTotalSingleProgressCount = totalBytes;
            NtCaculateDownloadRate.mCurSingleProgressIndex = 0;
        }

        public void OnDownloadProgress(long downloadedBytes)
        {
            NtCaculateDownloadRate.mCurSingleProgressIndex = downloadedBytes;

            NtCaculateDownloadRate.UpdateCurrrenFileHasDownload(downloadedBytes);
        }

        public void DownloadNextPatch()
        {
            mCurDownloadIndex++;

            if (mCurDownloadIndex < m_curDownloadHandlerList.Count)
            {
                StartDownload(m_curDownloadHandlerList[mCurDownloadIndex]);
            }
        }

        public void OnDownloadFinish(Code code, long downloadedBytes, String errrMsg, int httpCode)
        {
            if (code == Code.UnZipSucess && mCurDownloadIndex < m_curDownloadHandlerList.Count)
            {
                AssetHandle curAssetHanlder = m_curDownloadHandlerList[mCurDownloadIndex];

                NtCaculateDownloadRate.AddDonwloadBytes(downloadedBytes);
                Debug.LogError("OnDownloadFinish zip AddDonwloadBytes downloadedBytes = " + downloadedBytes);

                NtUnzipProcessCenter.GetInstance().OnUnzipSuccess(curAssetHanlder);

                DCToolManager.GetInstance().ntGamePatchSuccess(curAssetHanlder.BuildZipURL(), "", "", (httpCode + ""), "", ("10000200"), ((downloadedBytes / 1024) + ""));

                if (mCurDownloadIndex >= (m_curDownloadHandlerList.Count - 1))
                {
                    UpdateZipState(DownloadConst.TelreVanStat.Finishing);

                    NtCaculateDownloadRate.SetUpdateFileProgressFlag(false);

                    CleanManifestFlagList();

                    mSuccessCallback?.Invoke();
                }
                else
                {
                    DownloadNextPatch();
                }
            }
            else
            {
                NtCaculateDownloadRate.SetUpdateFileProgressFlag(false);
                Debug.LogError("download error:" + (int)code);
                if (m_curDownloadHandlerList != null && mCurDownloadIndex < m_curDownloadHandlerList.Count)
                {
                    var curRetryList = m_curDownloadHandlerList;
                    var curRetryIndex = mCurDownloadIndex;
                    var handler = curRetryList[curRetryIndex];

                    Action retryCall = () => { StartDownload(handler); };

                    var url = isDownloadZipPatch ? handler.BuildZipURL() : handler.BuildURL();
                    var localPath = BuildZipLocalPath(handler.BuildZipLocalPath(), handler.curManifestDataHash);

                    DeleteFile(localPath);

                    NtCaculateDownloadRate.AddDonwloadBytes(0);

                    ProcessDownLoadError(code, url, errrMsg, "" + httpCode, retryCall);
                }
            }

        }

        public void ProcessDownLoadError(Code code, string url, string errorMessage, string httpCode, Action retryCall = null, Action cancelCallBack = null)
        {
            var title = Data.SystemText.Get(("System_0003"));

            String systemDescription = GetDownloadErrorMsg(code) + "ErrorCode:" + (int)code;

            if (mCurDialog != null)
            {
                mCurDialog.Close();
                mCurDialog = null;
            }

            var UIDialog = UIManager.GetInstance().CreateDialogClose(true);
            if (UIDialog != null)
            {
                UIDialog.SetFadeButtonEnabled(false);
                UIDialog.SetSize(DialogBase.Size.M);
                UIDialog.SetTitleLabel(title);
                UIDialog.SetText(systemDescription == ("") ? Wizard.Data.SystemText.Get(("Battle_0300")) : systemDescription + System.Environment.NewLine + Wizard.Data.SystemText.Get(("Battle_0300")), false);
                UIDialog.SetReturnMsg(UIManager.GetInstance().gameObject, "CommonRetry", "CommonResetGame", "", "", "");
                UIDialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
                UIDialog.SetButtonText(Wizard.Data.SystemText.Get("Battle_0301"),
                    Wizard.Data.SystemText.Get("System_0006"));
                UIDialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_CANCEL_TRANS;
                UIDialog.SetPanelDepth(6000, false);
                UIDialog.onPushButton1 = retryCall;
                UIDialog.onPushButton2 = () => { 

                    mResourceDownload.IsCanceled = true;
                };
            }

            mCurDialog = UIDialog;

            if (code == Code.DownloadZipManifsetError)
            {
                DCToolManager.GetInstance().ntGameDownPatchList(url, code.ToString(), errorMessage);
            }
            else if ((int)code > 100 && (int)code <= 107)
            {
                DCToolManager.GetInstance().ntGameDownPatch(url, "" + httpCode, errorMessage, "", "10000200", true);
            }
            else
            {
                DCToolManager.GetInstance().ntGameDownPatch(url, "" + httpCode, errorMessage, "", "10000200", false);
            }

            DCToolManager.GetInstance().ntGameNormal(code + errorMessage);
        }

        public string GetDownloadString(Code code)
        {
            string downLoadStatus = "Error Code:(" + (int)code + ")";

            switch (code)
            {
                case Code.TimeOut:
                    return Wizard.Data.SystemText.Get("TelreVan_103") + downLoadStatus;
                case Code.CreateFolderError:
                    return Wizard.Data.SystemText.Get("TelreVan_106") + downLoadStatus;
                case Code.UnZipFail:
                    return Wizard.Data.SystemText.Get("TelreVan_105") + downLoadStatus;
                case Code.UnknownError:
                    return Wizard.Data.SystemText.Get("TelreVan_107") + downLoadStatus;
                case Code.SpaceNotEnough:
                    return Wizard.Data.SystemText.Get("TelreVan_108") + downLoadStatus;
                default:
                    return Wizard.Data.SystemText.Get("TelreVan_104") + downLoadStatus;
            }
        }

        public void DeleteFile(String path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        public string GetDownloadErrorMsg(Code code)
        {
            var text = "";

            var SystemText = Data.SystemText;

            switch (code)
            {
                case Code.LinkError:
                case Code.SizeError:
                case Code.MD5Error:
                case Code.RedirectError:
                case Code.DownloadZipManifsetError:
                    text = SystemText.Get("Nt_Errorcode_001");
                    break;
                case Code.ReadContentTimeout:
                    text = SystemText.Get("Nt_Errorcode_002");
                    break;
                case Code.UnZipFail:
                    text = SystemText.Get("Nt_Errorcode_003");
                    break;
                case Code.CreateFolderError:
                case Code.UnZipHanlderError:
                    text = SystemText.Get("Nt_Errorcode_004");
                    break;
                case Code.UnZipFileNameError:
                case Code.UnZipOpenFileError:
                case Code.UnZipFileDataError:
                    text = SystemText.Get("Nt_Errorcode_005");
                    break;
                case Code.UnZipFileStreamError:
                    text = SystemText.Get("Nt_Errorcode_006");
                    break;
                case Code.WriteFileError:
                    text = SystemText.Get("Nt_Errorcode_007");
                    break;
                case Code.SpaceNotEnough:
                    text = SystemText.Get("Nt_Errorcode_008");
                    break;
                case Code.Cancel:
                    text = SystemText.Get("Nt_Errorcode_009");
                    break;


                case Code.UnknownError:
                case Code.InvalidParams:
                case Code.TimeOut:
                    break;
            }

            return text;
        }


        public string BuildZipLocalPath(string path, string md5)
        {

            return path + ".v" + md5 + ".zip";
        }

        public string BuilMyOwnMd5Prefix(string md5)
        {
            return "";
        }

        public string BuildMyOwnUrlPrefix(string md5)
        {
            if (!string.IsNullOrEmpty(md5))
            {
                return (".v") + md5;
            }

            return "";
        }

    }

    public class UnzipCallback
    {
        public System.Action<ICSharpCode.SharpZipLib.Zip.ZipEntry> OnPostUnzip;
        public System.Action<Code, string> OnFinished;

        public bool OnPreUnzip(ICSharpCode.SharpZipLib.Zip.ZipEntry _entry)
        {
            // can't stop.
            return true;
        }
    }
}
