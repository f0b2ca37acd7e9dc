/*
 * Runs the title-screen resource update. It checks the asset manifest, works out whether anything
 * must be fetched, and asks the player through dialogs. It then downloads zip patches through
 * TelreVanMgr before recomputing and downloading loose assets, and during the tutorial it can
 * continue in the background. Control passes through chains of callbacks rather than return
 * values: Start calls CheckManifest, then goes either to a font change and tutorial compare or to
 * a confirm dialog and ResourcesManager.DownloadAssetGroup. Instance fields and statics carry the
 * pending asset list, the zip patch list and byte totals, and each stage reads what an earlier
 * callback left there. The "NewBackground" copies from the latest compare win over the plain
 * totals whenever they are positive.
 */
using Cute;
using TelreVan;
using Zenvalor;
using NtOrigin;
using NtUniSdk.Unity3d;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Wizard.Battle.Recovery;
using CustomPreference = Cute.CustomPreference;
using EventName = Wizard.EventName;

namespace Wizard.Title {
    using static Cute.Toolbox;
    /// <summary>
    /// Keeps the update state in public flags that the title step can read; IsFinished turns true
    /// once whichever branch Start took has reached its end.
    /// </summary>
    public class ResourceDownloader : ITitleProc {
        /// <summary>
        /// Seconds of delay passed to PlayBGM for the title music when DownloadAsset begins.
        /// </summary>
        private const float TRANSITIONAL_BGM_DELAY_TIME = 0.5f;
        /// <summary>
        /// Seconds StartBackgroundDownload waits before it tries again after the DownloadStartTask
        /// request fails.
        /// </summary>
        private const float WAIT_BEFORE_RETRY_BACKGROUND_DOWNLOAD = 5.0f;
        /// <summary>
        /// Loose asset names for the current download. CheckManifest, a compare callback,
        /// CalculatePredownloadList or DownloadAsset fills it, and it is cleared and nulled once a
        /// foreground download completes, so later code may find it null.
        /// </summary>
        private List<string> m_assetList;
        private List<string> _normalResourceDownloadList;
        /// <summary>
        /// Second list returned by PreDownloadListCoroutine, stored by CalculatePredownloadList and
        /// handed back to its caller.
        /// </summary>
        private List<string> _smallResourceDownloadList;
        /// <summary>
        /// Behaviour that hosts the coroutines this class starts, except the ones run on the
        /// UIManager instance.
        /// </summary>
        private readonly MonoBehaviour m_coroutineObj;
        /// <summary>
        /// Set by the tutorial background dialog. When true, the zip patches and remaining assets
        /// keep downloading after the title flow finishes; BackToTitle resets it.
        /// </summary>
        public static bool IsBackgroundDownload = false;
        private static List<string> _bgDownloadList;
        /// <summary>
        /// Byte total from the latest compare. Whenever it is positive, getFileSize, DownloadAsset
        /// and DirectCompareAndDownLoadByChs copy it over mFileTotalSize. It goes back to 0 once
        /// the background asset download completes.
        /// </summary>
        public static long mFileTotalSizeNewBackground = 0;
        /// <summary>
        /// File list from the latest compare. When non-empty, the background path and
        /// CalculatePredownloadList use it in place of m_assetList.
        /// </summary>
        private static List<string> m_assetListNewBackground;
        /// <summary>
        /// This class only ever resets this flag to false, in BackToTitle and when DownloadAsset
        /// starts its download.
        /// </summary>
        public static bool needSkipTutorialZip = false;
        /// <summary>
        /// Bytes of the current download; it feeds the progress total and the megabyte figure in
        /// ShowAlertDialog.
        /// </summary>
        public static long mFileTotalSize = 0;
        /// <summary>
        /// Zip patch handles from the last compare. After a patch stage completes, benginDownload
        /// sets it to null, and DirectCompareAndDownLoadByChs relies on that: a non-empty list is
        /// resumed, while anything else triggers a fresh compare.
        /// </summary>
        public static List<AssetHandle> mZipPactchList;
        public bool IsFinished {
            get; private set;
        }
        /// <summary>
        /// True when the player closes or declines the update dialog; Start sets it back to false.
        /// </summary>
        public bool IsCanceled {
            get; set;
        }
        /// <summary>
        /// Once true, CheckManifest skips manifest initialization and only repeats the patch
        /// confirmation.
        /// </summary>
        public bool IsCheckedManifest {
            get; private set;
        }
        /// <summary>
        /// Whether loose assets remain to download; recomputed from m_assetList after each zip
        /// stage.
        /// </summary>
        public bool IsNeedDownload {
            get; private set;
        }
        public bool IsDownloaded {
            get; private set;
        }
        /// <summary>
        /// Turned on when a foreground download starts, because that start deletes the battle
        /// recovery file.
        /// </summary>
        public bool IsSkipBattleRecovery {
            get; private set;
        }
        /// <summary>
        /// Byte count last offered in the tutorial background dialog, stored as a float.
        /// </summary>
        public static float BgDownloadSize {
            get;
            private set;
        }

        /// <summary>
        /// Keeps the behaviour for coroutines and registers the server-list listener, whose handler
        /// does nothing.
        /// </summary>
        public ResourceDownloader(MonoBehaviour coroutineObj) {
            m_coroutineObj = coroutineObj;
            OnAddEvent();
        }

        /// <summary>
        /// True when the last compare returned at least one zip patch. This makes CheckManifest
        /// show the confirm dialog again, and makes Start skip its own size dialog.
        /// </summary>
        public bool isNeedDownloadPatch = false;

        /// <summary>
        /// Set when a newer-first compare returns zero bytes and no files, meaning only the zip is
        /// pending. ShowTutorialBgDownloadDialog then skips its prompt.
        /// </summary>
        public static bool isNoAssetDownloadExceptTutorailAsset = false;
        /// <summary>
        /// Resets TelreVanMgr, then compares against AssetManager's handle dictionary and stores
        /// the outcome. With isDownNewerFirst false, the results replace both the foreground list
        /// and total and their background copies. With true, only the background copies change, so
        /// the tutorial list and size chosen by CheckManifest stay in place for the foreground
        /// download.
        /// </summary>
        public void ntZipTutorialDownload(Action start,bool isDownNewerFirst)
        {
            Debug.LogError("ntZipTutorialDownload  11 ");
            // For example, a compare that reports 3 files, 2 zip handles and 0 bytes in
            // newer-first mode: the background list gets the 3 files, the size check sees 0 bytes
            // but a non-empty list so the zip-only flag stays off, and isNeedDownloadPatch becomes
            // true.
            Action<List<string>, List<AssetHandle>, long> onFinishedAction = delegate (List<string> fileList, List<AssetHandle> zipPactchList, long totalFileSize) {
                if (!isDownNewerFirst)
                {
                    m_assetList = fileList;
                    mFileTotalSize = totalFileSize;
                    mFileTotalSizeNewBackground = totalFileSize;
                    m_assetListNewBackground = fileList;
                }
                else
                {
                    mFileTotalSizeNewBackground = totalFileSize;
                    m_assetListNewBackground = fileList;
                    if (m_assetListNewBackground != null)
                    {
                        Debug.LogError(  "先下载新手的isDownNewerFirst = "+ isDownNewerFirst + " ********* m_assetListNewBackground count= "+ m_assetListNewBackground.Count+ ";;mFileTotalSizeNewBackground = "+ mFileTotalSizeNewBackground);
                        if (m_assetListNewBackground.Count > 0)
                        {
                            Debug.LogError("先下载新手的 m_assetListNewBackground[0] = "+ m_assetListNewBackground[0]);
                        }
                    }
                    else
                    {
                        Debug.LogError("先下载新手的 m_assetListNewBackground = null");
                    }
                    if (mFileTotalSizeNewBackground <= 0)
                    {
                        if (m_assetListNewBackground == null || m_assetListNewBackground.Count <= 0)
                        {
                            isNoAssetDownloadExceptTutorailAsset = true;//说明只有zip，没有其他小资源,小资源即使0也不会进入该回调
                        }
                    }
                }
                // The zip list is replaced in both modes, so isNeedDownloadPatch and
                // IsCheckedManifest always reflect this compare before start runs.
                mZipPactchList = zipPactchList;
                isNeedDownloadPatch = mZipPactchList.Count > 0;
                IsCheckedManifest = true;
                Debug.LogError("isDownNewerFirst = " + isDownNewerFirst + " ********* ntZipTutorialDownload 2222 mZipPactchList = " + mZipPactchList.Count + ";m_assetList = " + m_assetList.Count + ";mFileTotalSize = " + mFileTotalSize);
                if (m_assetList != null)
                {
                    string temp= "";
                    for(int i = 0; i < m_assetList.Count; i++)
                    {
                        temp += m_assetList[i]+ ";";
                    }
                    Debug.LogError("isDownNewerFirst = " + isDownNewerFirst + " ********* ntZipTutorialDownload temppsss = " + temp);
                }
                // Callers that only want the comparison may pass null, in which case nothing
                // continues from here.
                if (start != null)
                {
                    start.Call();

                }

            };
            // The manager is cleared before every comparison, here and in
            // DirectCompareAndDownLoadByChs.
            TelreVanMgr.GetInstance().Clear();
            TelreVanMgr.GetInstance().StartToCompare(this, m_coroutineObj, AssetManager.GetAssetHandelDict(), onFinishedAction);
        }

        /// <summary>
        /// Resets the per-run flags, then lets CheckManifest decide the path. A pending battle
        /// recovery ends the run at once. With nothing to download, the fonts are changed and
        /// tutorial players go on to a compare and the background dialog. Otherwise the player
        /// confirms (or the step runs directly) and the foreground asset download starts.
        /// </summary>
        public void Start() {
            UnisdkMgr.GetInstance().Log("[ResourceDownloader] StartResourceDownload:" + SdkU3d.isCommonPackage() + " Time:" + Time.realtimeSinceStartup);
            IsCanceled = false;
            IsDownloaded = false;
            BgDownloadSize = 0;
            IsSkipBattleRecovery = false;
            CheckManifest(m_coroutineObj, delegate {
                // With battle recovery pending, no download or dialog is started; the run is
                // simply marked finished.
                if (UIManager.GetInstance().isBattleRecovery) {
                    IsFinished = true;
                    return;
                }
                Debug.LogError("CheckManifest onfinish IsNeedDownload  = "+ IsNeedDownload);
                // Nothing to fetch in the foreground, although tutorial players may still have zip
                // patches and assets for the background.
                if (!IsNeedDownload) {
                    m_coroutineObj.StartCoroutine(FontChanger.FontChange(delegate {
                        if (IsTutorial) {
                            // Runs after the zip stage: drops the patch list, recomputes
                            // IsNeedDownload from m_assetList, and starts the loose asset download
                            // in the background.
                            Action benginDownload = () => {
                                //zip优先更新压缩包，散资源还得重算
                                if (mZipPactchList != null)
                                {
                                    mZipPactchList.Clear();
                                }
                                mZipPactchList = null;
                                Debug.LogError("**这里是 已经下完新手资源了后的流程 StarDownLoadZipPatchList finish  m_assetList.Count = "+ m_assetList.Count);
                                IsNeedDownload = m_assetList != null && m_assetList.Count > 0;
                                IsCheckedManifest = true;
                                telreVanAssetGroupAfterZip();
                            };
                            // Passing false makes the compare results overwrite m_assetList and
                            // mFileTotalSize, which the background stage then uses.
                            ntZipTutorialDownload(delegate
                            {
                                ShowDialogAndStartDownload(delegate {
                                    // IsFinished is set as soon as the dialog flow ends, so the
                                    // title can move on while patches continue behind it.
                                    IsFinished = true;
                                    Debug.LogError("**ShowDialogAndStartDownload finish  mZipPactchList.Count = " + mZipPactchList.Count);
                                    if (IsBackgroundDownload)
                                    {
                                        // With patches pending, they download first and
                                        // benginDownload runs on completion; without patches, the
                                        // background asset download starts directly.
                                        if (mZipPactchList.Count > 0)
                                        {
                                            TelreVanMgr.GetInstance().StarDownLoadZipPatchList(this, UIManager.GetInstance(), mZipPactchList, mFileTotalSize, benginDownload, IsBackgroundDownload, true);
                                        }
                                        else
                                        {
                                            Debug.LogError("初始补丁不用下的情况 2");
                                            benginDownload.Invoke();
                                        }
                                    }
                                });
                            },false);
                        }
                        else {
                            IsFinished = true;
                        }
                    }));
                    // Closes the download view that the TelreVan loading scene opened, since no
                    // foreground download will use it.
                    if (TelreVanMgr.GetInstance().isCreateLoadingScene)
                    {
                        UIManager.GetInstance().LoadingViewManager.CloseResourceDownload();
                    }
                    return;
                }
                CustomPreference.SetShowAnnWhenStartGame(true);
                // Runs when the foreground DownloadAssetGroup completes: marks the zip state
                // finishing, plays the start sound, fades out the download view and, inside the
                // fade, resets the list and starts any background stage.
                Action downFinishCallback= delegate {
                    Debug.LogError("***************** downFinishCallback ");
                    TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Finishing);
                    // The first-loading flag is written only when load data exists and the
                    // tutorial step differs from 100.
                    if (Data.Load != null && Data.Load.data != null && Data.Load.data._userTutorial.tutorial_step != 100) {
                        Cute.Toolbox.SavedataManager.SetString("FIRST_LOADING_FLAG", "1");
                    }
                    Action ap = () =>
                    {
                        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TITLE_START);
                        IsDownloaded = true;
                        // 资源更新
                        UIManager.GetInstance().LoadingViewManager.FadeOutResourceDownload();
                        UIManager.GetInstance().CreatFadeClose(() => {
                            UIManager.GetInstance().createInSceneLoading(false);
                            UIManager.GetInstance().LoadingViewManager.CloseResourceDownload();
                            // The foreground list is emptied before IsNeedDownload is cleared; the
                            // background stage below may refill m_assetList from the background
                            // copy.
                            m_assetList.Clear();
                            m_assetList = null;
                            // 最重要时间点：下载列表置空
                            Debug.LogError("set m_assetList null 1");
                            IsNeedDownload = false;
                            // IsFinished is set only after the font change has run and the system
                            // text has been re-initialized.
                            m_coroutineObj.StartCoroutine(FontChanger.FontChange(delegate {
                                NtLogManager.GetInstance().onResFinishUpdate(true);
                                Data.SystemText.Initialize();
                                IsFinished = true;
                            }));
                            Debug.LogError("----IsBackgroundDownload = " + IsBackgroundDownload);
                            // Progress counters restart here so the background stage measures only
                            // its own bytes.
                            NtCaculateDownloadRate.ResetDownloadInfo();
                            if (IsBackgroundDownload)
                            {
                                // Background completion of the patch stage: the compare's list is
                                // preferred over m_assetList when non-empty, then
                                // telreVanAssetGroupAfterZip fetches whatever remains.
                                Action benginDownload = () => {
                                    //zip优先更新压缩包，散资源还得重算
                                    if (mZipPactchList!=null)
                                    {
                                        mZipPactchList.Clear();
                                    }
                                    mZipPactchList = null;
                                    if (m_assetListNewBackground != null && m_assetListNewBackground.Count > 0)
                                    {
                                        m_assetList = m_assetListNewBackground;
                                    }
                                    if (m_assetList != null)
                                    {
                                        Debug.LogError("benginDownload  mZipPactchList 0000 clear  m_assetList.Count = " + m_assetList.Count);
                                        IsNeedDownload = m_assetList.Count > 0;
                                        if (IsNeedDownload)
                                        {
                                            Debug.LogError("benginDownload  mZipPactchList 0000 clear  m_assetList[0] = " + m_assetList[0]);
                                        }
                                        
                                    }
                                    IsCheckedManifest = true;
                                    telreVanAssetGroupAfterZip();
                                };
                                // When patches are pending, the total switches to the compare's
                                // byte size before the patch download starts.
                                if (mZipPactchList != null && mZipPactchList.Count > 0)
                                {
                                    mFileTotalSize = mFileTotalSizeNewBackground;
                                    TelreVanMgr.GetInstance().StarDownLoadZipPatchList(this, UIManager.GetInstance(), mZipPactchList, mFileTotalSize, benginDownload, IsBackgroundDownload,true);
                                }
                                else
                                {
                                    Debug.LogError("初始补丁不用下的情况 1");
                                    NtCaculateDownloadRate.UpdateCurTime();
                                    NtCaculateDownloadRate.SetDirtyFlag(true);
                                    // getFileSize also copies a positive background total into
                                    // mFileTotalSize, so later stages see the same figure.
                                    NtCaculateDownloadRate.SetTotalBytes(getFileSize(true));
                                    benginDownload.Invoke();
                                }
                                // The load count is cleared, then the coroutine polls each second
                                // until ResourcesManager allows the background download.
                                ResourcesManager.ClearLoadCount();
                                UIManager.GetInstance().StartCoroutine(StartBackgroundDownloadWhenReady());
                            }
                        });
                    };
                    ap.Invoke();
                };
                // Starts the foreground download: keeps the screen awake, deletes the recovery
                // file, opens the download view unless the loading scene already exists, resets
                // progress to mFileTotalSize, and hands m_assetList to DownloadAssetGroup.
                Action start = delegate {
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    IsSkipBattleRecovery = true;
                    RecoveryRecordManagerBase.DeleteRecoveryFile();
                    NtLogManager.GetInstance().onResStartUpdate();
                    if (!TelreVanMgr.GetInstance().isCreateLoadingScene)
                    {
                        UIManager.GetInstance().LoadingViewManager.CreateResourceDownload();
                    }
                    NtCaculateDownloadRate.UpdateCurTime();
                    NtCaculateDownloadRate.SetDirtyFlag(true);
                    NtCaculateDownloadRate.SetUpdateFileProgressFlag(true);
                    NtCaculateDownloadRate.SetTotalBytes(mFileTotalSize);
                    TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Downloading);
                    m_coroutineObj.StartCoroutine(ResourcesManager.DownloadAssetGroup(m_assetList, downFinishCallback, xIfIsDownLoadManifest: true));
                };
                // Tutorial players first compare in newer-first mode, so only the background
                // copies change and the tutorial list chosen by CheckManifest is kept; the
                // background dialog then runs before start.
                Action c = delegate {
                        if (IsTutorial) {
                        Debug.LogError("**** IsTutorial true 下载完600新手资源 ");
                        ntZipTutorialDownload(delegate {
                            ShowDialogAndStartDownload(delegate {
                                start.Invoke();
                            });
                        },true);
                    }
                    else {
                        Debug.LogError("**** 非新手 ");
                        start.Invoke(); //非批量下载
                    }
                };

                // The size dialog appears only when no patch is pending and bytes remain. When a
                // patch was pending, CheckManifest has already asked through the same dialog.
                if (!isNeedDownloadPatch && mFileTotalSize > 0)//非第一次更新才弹询问
                {
                    Debug.LogError("*** 新手下载资源 或者散资源下载 1");
                    ShowAlertDialog(c);
                }
                else
                {
                    Debug.LogError("*** 新手下载资源 或者散资源下载 2");
                    c.Call();
                }
            });
        }

        /// <summary>
        /// Asks the player to confirm the update. The first button runs a network check and then
        /// onConfirmCallBack. Closing or the second button only sets IsCanceled; nothing in this
        /// class resumes the flow after that.
        /// </summary>
        private void ShowAlertDialog(Action onConfirmCallBack = null) {
            UIManager.GetInstance().closeInSceneLoading(true);
            // File progress updates stay off while the dialog is up; start and the background
            // stage turn them back on.
            NtCaculateDownloadRate.SetUpdateFileProgressFlag(false);
            var systemText = Data.SystemText;
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetTitleLabel(systemText.Get("TelreVan_001"));
            string textContent = systemText.Get("TelreVan_002");
            if (mFileTotalSize > 0)
            {
                // Bytes are shown as whole megabytes rounded up: 5,300,000 bytes is about 5.05
                // MiB, which is shown as 6.
                float temp = (float)Math.Ceiling((double)((float)mFileTotalSize / (1024f * 1024f)));
                textContent = string.Format(systemText.Get("TelreVan_006"), temp.ToString());
            }
            string text = textContent;
            dialog.SetText(text);
            dialog.AddButton(DialogBase.ButtonType.Blue, true, systemText.Get("TelreVan_003"));
            dialog.AddButton(DialogBase.ButtonType.Blue, true, systemText.Get("TelreVan_004"));
            dialog.SetPanelDepth(2000);
            dialog.onCloseWithoutSelect = () => {
                IsCanceled = true;
            };
            dialog.onPushButton1 = () => {
                var checkNetworkTask = new NtGetLoadTextTask();
                // Confirmation goes ahead only when the NtGetLoadTextTask connection succeeds;
                // failures go to the BaseTask handlers.
                UIManager.GetInstance().StartCoroutine(NetworkManager.Connect(checkNetworkTask, delegate {
                    onConfirmCallBack.Invoke();
                }, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode, true, false));
            };
            dialog.onPushButton2 = () => {
                IsCanceled = true;
            };
            dialog.SetTextAlignment(NGUIText.Alignment.Center);
            dialog.OnClose = () => {
                UIManager.GetInstance().CreatFadeOpen();
            };
        }
        /// <summary>
        /// On the first call, initializes the manifest, picks the tutorial list or the full
        /// predownload list, sets IsNeedDownload and then calls onFinished. Once checked, it only
        /// asks again about pending patches, or calls onFinished at once.
        /// </summary>
        private void CheckManifest(MonoBehaviour coroutineObj, Action onFinished) {
            // Discards the finished patch list and derives IsNeedDownload from the loose list
            // before handing control back.
            Action benginDownload = () => {
                //zip优先更新压缩包，散资源还得重算
                if (mZipPactchList!=null)
                {
                    mZipPactchList.Clear();
                }
                mZipPactchList = null;
                IsNeedDownload = m_assetList.Count > 0;
                IsCheckedManifest = true;
                onFinished.Call();
            };
            // Downloads pending patches before the loose-list step; with none, it goes straight to
            // benginDownload.
            Action OnConfirm = () => {
                if (mZipPactchList.Count > 0) {
                    TelreVanMgr.GetInstance().StarDownLoadZipPatchList(this, m_coroutineObj, mZipPactchList, mFileTotalSize, benginDownload, IsBackgroundDownload, true);
                }
                else {
                    benginDownload.Invoke();
                }
            };
            if (IsCheckedManifest) {
                if (isNeedDownloadPatch) {
                    ShowAlertDialog(OnConfirm);
                }
                else {
                    onFinished.Call();
                }
            }
            else {
                coroutineObj.StartCoroutine(AssetManager.InitializeManifest(delegate {
                    // Progress and load counts reset before the new lists are computed.
                    NtCaculateDownloadRate.ResetDownloadInfo();
                    ResourcesManager.ClearLoadCount();
                    Debug.LogError("CheckManifest --- 2 Data.Load.data._userTutorial.NeedAllResource " + Data.Load.data._userTutorial.NeedAllResource);
                    // Tutorial players get only the tutorial list; others get the full predownload
                    // list. Both calls overwrite mFileTotalSize through out.
                    if (!Data.Load.data._userTutorial.NeedAllResource)
                    {
                        m_assetList = AssetManager.GetTutorialDownloadList(true, out mFileTotalSize);
                    }
                    else
                    {
                        m_assetList = AssetManager.GetPreDownloadList(out mFileTotalSize, false);
                    }
                    // When anything must be fetched, the TelreVan loading view is closed and its
                    // flag cleared, so start later creates the normal download view.
                    if (m_assetList.Count > 0) {
                        Debug.LogError("m_assetList.Count = "+ m_assetList.Count+ ";m_assetList[0] = "+ m_assetList[0]);
                        UIManager.GetInstance().LoadingViewManager.CloseResourceDownload();
                        TelreVanMgr.GetInstance().isCreateLoadingScene=false;
                    }
                    benginDownload.Invoke();
                }, Data.Load.data._userTutorial.tutorial_step != 100));
            }
        }

        /// <summary>
        /// Resumes pending zip patches with their size adjusted for bytes already fetched. With no
        /// patches pending, it compares afresh and downloads any patches found, or calls
        /// successCallBack at once.
        /// </summary>
        public void DirectCompareAndDownLoadByChs(Action successCallBack = null) {
            Debug.LogError("***************** DirectCompareAndDownLoadByChs *****************");
            //zip优先更新压缩包，散资源还得重算,重算的时候会将mZipPactchList置null
            if (mZipPactchList != null && mZipPactchList.Count > 0)
            {
                if (m_assetList != null)
                {
                    Debug.LogError("***************** DirectCompareAndDownLoadByChs *****************  m_assetList count = "+ m_assetList.Count);
                }
                // For example, a background total of 800 MB with 300 MB already fetched becomes
                // 500 MB and the counters reset. If the fetched bytes reach the total, the total
                // is kept unchanged.
                if (mFileTotalSizeNewBackground > 0)
                {
                    if (mFileTotalSizeNewBackground > NtCaculateDownloadRate.hasDownloadedBytes)
                    {
                        mFileTotalSizeNewBackground -= NtCaculateDownloadRate.hasDownloadedBytes;
                        NtCaculateDownloadRate.ResetDownloadInfo();
                        Debug.LogError("***************** DirectCompareAndDownLoadByChs ***************** 尝试reset下载大小 mFileTotalSizeNewBackground = "+ mFileTotalSizeNewBackground);
                    }
                    mFileTotalSize = mFileTotalSizeNewBackground;
                }


                IsCheckedManifest = true;
                //收到文件夹更新后，检查后，开始文件并调用ResourcesManager.DownloadAssetGroup下载文件
                TelreVanMgr.GetInstance().StarDownLoadZipPatchList(this, m_coroutineObj, mZipPactchList, mFileTotalSize, successCallBack, false, false);
                return;
            }
            // A fresh compare replaces the list, patches and total, and recomputes
            // isNeedDownloadPatch from them.
            Action<List<string>, List<AssetHandle>, long> onFinishedAction = delegate (List<string> fileList, List<AssetHandle> zipPactchList, long totalFileSize) {
                m_assetList = fileList;
                mZipPactchList = zipPactchList;
                mFileTotalSize = totalFileSize;
                isNeedDownloadPatch = mZipPactchList.Count > 0;
                IsCheckedManifest = true;
                if (isNeedDownloadPatch)
                {
                    //收到文件夹更新后，检查后，开始文件并调用ResourcesManager.DownloadAssetGroup下载文件
                    TelreVanMgr.GetInstance().StarDownLoadZipPatchList(this, m_coroutineObj, mZipPactchList, mFileTotalSize, successCallBack, false, true);
                }
                else
                {
                    if (successCallBack != null)
                    {
                        successCallBack();
                    }
                }
            };
            TelreVanMgr.GetInstance().Clear();
            TelreVanMgr.GetInstance().StartToCompare(this, m_coroutineObj, AssetManager.GetAssetHandelDict(), onFinishedAction);
        }
        /// <summary>
        /// Shows the download size for the chosen resource type. Confirming passes a network check
        /// and then calls DownloadAsset; closing or cancelling goes back to the title through a
        /// software reset.
        /// </summary>
        public void DownloadAssetList(UIManager.ViewScene nextScene, UIManager.ChangeViewSceneParam param = null) {
            var systemText = Data.SystemText;
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetTitleLabel(systemText.Get("Title_0010"));
            float sizeInByte = Cute.Toolbox.AssetManager.GetDownloadSize(CustomPreference.IsNormalResource);
            dialog.SetText(systemText.Get("Title_0011",Cute.AssetManager.GetSuffixByDigit(sizeInByte)));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.SetButtonText(systemText.Get("Title_0032"));
            dialog.SetPanelDepth(2000);
            dialog.onCloseWithoutSelect = () => {
                BackToTitle();
            };
            dialog.onPushButton1 = () => {
                var checkNetworkTask = new NtGetLoadTextTask();
                UIManager.GetInstance().StartCoroutine(NetworkManager.Connect(checkNetworkTask, delegate {
                    DownloadAsset(nextScene, param);
                }, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode, true, false));
            };
            dialog.onPushButton2 = () => {
                BackToTitle();
            };
        }

        /// <summary>
        /// Picks the list in priority order: with the JP_DOWNLOAD flag on, the coroutine's list;
        /// else a non-empty background list with a positive size; else a non-empty coroutine list.
        /// If none applies, m_assetList is left as it was.
        /// </summary>
        public void CalculatePredownloadList(Action<List<string>, List<string>> onFinish) {
            m_coroutineObj.StartCoroutine(AssetManager.PreDownloadListCoroutine(delegate (List<string> downloadList, List<string> jpnSmallList) {
                if (OpenFlagMgr.IsEnabled(OpenFlagType.JP_DOWNLOAD))
                {
                    m_assetList = downloadList;
                    NtCaculateDownloadRate.ResetDownloadInfo();
                }
                else if (m_assetListNewBackground != null && m_assetListNewBackground.Count > 0 && mFileTotalSizeNewBackground > 0)
                {
                    Debug.LogError("CalculatePredownloadList m_assetListNewBackground != null");
                    m_assetList = m_assetListNewBackground;
                }
                else if (downloadList != null && downloadList.Count > 0)
                {
                    Debug.LogError("CalculatePredownloadList m_assetListNewBackground == null");
                    m_assetList = downloadList;
                    NtCaculateDownloadRate.ResetDownloadInfo();
                }
                _smallResourceDownloadList = jpnSmallList;
                onFinish.Call(m_assetList, _smallResourceDownloadList);
            }));
        }

        private static void CalculatePredownloadListNoTutorial(Action<List<string>,List<string>,float,float> onFinish) {
            AssetManager.PreDownloadListCoroutine(delegate (List<string> normalResourceDownloadList,List<string> smallResourceDownloadList, float size,float smallResourceSize) {
                onFinish.Call(normalResourceDownloadList,smallResourceDownloadList, size,smallResourceSize);
            },false);
        }

     

        /// <summary>
        /// Clears the static download flags, which belong to no instance, before the reset.
        /// </summary>
        private void BackToTitle() {
            IsBackgroundDownload = false;
            needSkipTutorialZip = false;
            SoftwareResetBase.SoftwareReset();
        }

        /// <summary>
        /// Tells the server the download started, opens the download view and plays title music,
        /// then recomputes the full predownload list and downloads it. On completion it reports the
        /// finish, fades out, empties the list and changes to nextScene.
        /// </summary>
        private void DownloadAsset(UIManager.ViewScene nextScene, UIManager.ChangeViewSceneParam param) {
            DownloadStartTask downloadStartTask = new DownloadStartTask();
            UIManager.GetInstance().StartCoroutine(NetworkManager.Connect(downloadStartTask));
            UIManager uiManager = UIManager.GetInstance();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            GameMgr.GetIns().GetSoundMgr().PlayBGM(Bgm.BGM_TYPE.TITLE, TRANSITIONAL_BGM_DELAY_TIME);
            uiManager.CreatFadeOpen();
            uiManager.LoadingViewManager.CreateResourceDownload();
            Action callback = () => {
                DownloadFinishTask downloadFinishTask = new DownloadFinishTask();
                UIManager.GetInstance().StartCoroutine(NetworkManager.Connect(downloadFinishTask));
                TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Finishing);
                uiManager.LoadingViewManager.FadeOutResourceDownload();
                uiManager.CreatFadeClose(() => {
                    uiManager.createInSceneLoading(false);
                    uiManager.LoadingViewManager.CloseResourceDownload();
                    
                    if (m_assetList != null)
                    {
                        m_assetList.Clear();
                        m_assetList = null;
                        Debug.LogError("set m_assetList null 2");
                    }
                    uiManager.ChangeViewScene(nextScene, param);
                });
            };

            ResourcesManager.ClearLoadCount();
            // A positive background total different from mFileTotalSize replaces it. For example,
            // a 400 MB predownload list with a 350 MB background total sets the progress total to
            // 350 MB.
            Action benginDownload = () => {
                //zip优先更新压缩包，散资源还得重算
                if (mZipPactchList!=null)
                {
                    mZipPactchList.Clear();
                }
                mZipPactchList = null;
                needSkipTutorialZip = false;
                Debug.LogError("mZipPactchList 0000 clear mFileTotalSizeNewBackground = " + mFileTotalSizeNewBackground);
                if (m_assetList != null)
                {
                    // On a big client, the progress counters also restart before the download.
                    if (SystemDefine.IsBigClient)
                    {
                        NtCaculateDownloadRate.ResetDownloadInfo();
                    }
                    Debug.LogError("benginDownload ----- m_assetList = "+ m_assetList.Count);
                }
                else if (m_assetListNewBackground != null)
                {
                    Debug.LogError("benginDownload ----- m_assetList = null 但是 m_assetListNewBackground不是null = "+ m_assetListNewBackground.Count);
                }
                if (mFileTotalSizeNewBackground > 0 && mFileTotalSizeNewBackground!= mFileTotalSize)
                {
                    mFileTotalSize = mFileTotalSizeNewBackground;
                }
                NtCaculateDownloadRate.UpdateCurTime();
                NtCaculateDownloadRate.SetDirtyFlag(true);
                NtCaculateDownloadRate.SetUpdateFileProgressFlag(true);
                NtCaculateDownloadRate.SetTotalBytes(mFileTotalSize);
                
                TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Downloading);
                
                uiManager.StartCoroutine(ResourcesManager.DownloadAssetGroup(m_assetList, callback, xIfIsDownLoadManifest: true));
            };
            // The predownload list and its size are recomputed right before the download,
            // overwriting any earlier values.
            m_assetList = AssetManager.GetPreDownloadList(out mFileTotalSize, false);
            benginDownload.Invoke();
        }

        /// <summary>
        /// Only tutorial players download in the background; everyone else gets the None state. On
        /// success, the info view is shown and AssetManager is told to download as background. On
        /// failure, the request is repeated after a delay, with no limit on attempts.
        /// </summary>
        private static void StartBackgroundDownload() {
            if (!IsTutorial) {
                ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.None;
                return;
            }

            ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.Init;
            UIManager uiManager = UIManager.GetInstance();
            DownloadStartTask downloadStartTask = new DownloadStartTask();
            uiManager.StartCoroutine(NetworkManager.Connect(downloadStartTask, delegate (NetworkTask.ResultCode resultCode) {
                uiManager.LoadingViewManager.CreateBackgroundDownloadInfo();
                AssetManager.SetDownloadAsBg(xIsBGDownload: true);
            }, delegate (NetworkTask.ResultCode e) {
                uiManager.StartCoroutine(WaitAndRetryBackgroundDownload());
            }, null, xIsAutoRetryByNetworkUnreachable: true, xIfResendUnconfirmed: false, xIsAutoRetryByServerError: false, xIfShowGlobalError: false)
            );
        }

        /// <summary>
        /// Waits WAIT_BEFORE_RETRY_BACKGROUND_DOWNLOAD seconds, then requests the background
        /// download again.
        /// </summary>
        private static IEnumerator WaitAndRetryBackgroundDownload() {
            yield return new WaitForSeconds(WAIT_BEFORE_RETRY_BACKGROUND_DOWNLOAD);
            StartBackgroundDownload();
            yield break;
        }

        /// <summary>
        /// Polls once per second until ResourcesManager reports that the background download can
        /// start.
        /// </summary>
        private static IEnumerator StartBackgroundDownloadWhenReady() {
            while (!ResourcesManager.CanStartBgDownload()) {
                yield return new WaitForSeconds(1.0f);
            }
            StartBackgroundDownload();
            yield break;
        }

        /// <summary>
        /// Appear dialog to confirm enable background download when download tutorial asset
        /// </summary>
        private static void ShowTutorialBgDownloadDialog(Action start) {
            // Chooses the size to offer. For example, with patches pending and a background total
            // of 120 MB, 120 MB is shown. With neither patches nor a background list,
            // mFileTotalSize is shown instead.
            Debug.LogError("小包-----ShowTutorialBgDownloadDialog 1");
            long fileSize = 0;
            if (mZipPactchList != null && mZipPactchList.Count > 0 && mFileTotalSizeNewBackground > 0)
            {
                fileSize = mFileTotalSizeNewBackground;
            }
            else if (m_assetListNewBackground != null && m_assetListNewBackground.Count > 0 && mFileTotalSizeNewBackground > 0)
            {
                fileSize = mFileTotalSizeNewBackground;
            }
            else
            {
                fileSize = mFileTotalSize;
            }
            BgDownloadSize = fileSize;
            // With zero bytes, or only the zip pending, start runs at once and
            // IsBackgroundDownload keeps its earlier value.
            if (fileSize > 0 && !isNoAssetDownloadExceptTutorailAsset)
            {
                var systemText = Data.SystemText;
                var dialog = UIManager.GetInstance().CreateDialogClose();
                dialog.SetTitleLabel(systemText.Get("Title_0010"));
                dialog.SetText(systemText.Get("Title_0037", NtCaculateDownloadRate.GetFromatBytesStr(fileSize)));
                dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
                dialog.SetButtonText(systemText.Get("Title_0038"), systemText.Get("Title_0039"));
                dialog.SetPanelDepth(2000);
                dialog.onCloseWithoutSelect = () => {
                    IsBackgroundDownload = false;
                };
                dialog.onPushButton2 = () => {
                    IsBackgroundDownload = false;
                };
                dialog.onPushButton1 = () => {
                    IsBackgroundDownload = true;
                };
                // start is attached to the close event; the button handlers only record the
                // choice.
                dialog.OnClose = start;
            }
            else
            {
                start.Invoke();
            }
        }

        /// <summary>
        /// Runs start after the background dialog and, if the player opted in, clears the load
        /// count and waits to start the background download.
        /// </summary>
        private static void ShowDialogAndStartDownload(Action start) {
            ShowTutorialBgDownloadDialog(delegate {
                start.Invoke();
                if (IsBackgroundDownload) {
                    ResourcesManager.ClearLoadCount();
                    UIManager.GetInstance().StartCoroutine(StartBackgroundDownloadWhenReady());
                }
            });
        }

        /// <summary>
        /// A player counts as in the tutorial when the load data says all resources are not yet
        /// needed.
        /// </summary>
        private static bool IsTutorial => !Data.Load.data._userTutorial.NeedAllResource;

        private void OnServerListUpdate() {}

        /// <summary>
        /// Removes the handler before adding it.
        /// </summary>
        void OnAddEvent() {
            OnRemoveEvent();//每次添加前先清理一下，防止重复添加
            EventDispatcher.AddListener(EventName.ServerListUpdate, OnServerListUpdate);
        }

        void OnRemoveEvent() {
            EventDispatcher.RemoveListener(EventName.ServerListUpdate, OnServerListUpdate);
        }

        /// <summary>
        /// Besides returning the total, it copies a positive background total into mFileTotalSize.
        /// </summary>
        public static long getFileSize(bool isCheckFirst) {
            if (mFileTotalSizeNewBackground > 0)
            {
                mFileTotalSize = mFileTotalSizeNewBackground;
            }
            return mFileTotalSize;
        }

        /// <summary>
        /// Downloads remaining loose assets in the background after the zip stage. On completion,
        /// or at once when nothing remains, it clears the background total and list, so later size
        /// checks fall back to mFileTotalSize.
        /// </summary>
        private void telreVanAssetGroupAfterZip()
        {
            Action downFinishCallbackBackground = () => {
                Debug.LogError("-- downFinishCallbackBackground clear mFileTotalSizeNewBackground m_assetListNewBackground");
                TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Finishing);
                mFileTotalSizeNewBackground = 0;
                if (m_assetListNewBackground != null)
                {
                    m_assetListNewBackground.Clear();
                }
                m_assetListNewBackground = null;
            };
            if (IsNeedDownload)
            {
                Debug.LogError("IsNeedDownload  start download 散资源");
                // The background state becomes Download and progress restarts at mFileTotalSize
                // before the asset group download begins.
                ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.Download;
                NtLogManager.GetInstance().onResStartUpdate();
                NtCaculateDownloadRate.UpdateCurTime();
                NtCaculateDownloadRate.SetDirtyFlag(true);
                NtCaculateDownloadRate.SetUpdateFileProgressFlag(true);
                NtCaculateDownloadRate.SetTotalBytes(mFileTotalSize);
                TelreVanMgr.GetInstance().UpdateZipState(DownloadConst.TelreVanStat.Downloading);
                UIManager.GetInstance().StartCoroutine(ResourcesManager.DownloadAssetGroup(m_assetList, downFinishCallbackBackground, xIfIsDownLoadManifest: true));
            }
            else
            {
                downFinishCallbackBackground.Invoke();
            }
        }
    }
}
