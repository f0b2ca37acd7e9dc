/*
 * Handles the player name during the title sequence. A player who already has a saved name sees
 * the SDK's initial agreement again; on first launch the name creation view opens and the chosen
 * name is sent to the server. Start first clears a shared download byte buffer and initializes the
 * SDK environment. The view's success callback runs UpdateName, which reads the name, reports
 * tutorial progress and sends a NameUpdateTask. That task's success handler stores the name and
 * finishes, while a failure or an error code sets IsCanceled. Each network outcome then sets the
 * grey mask from the current server info.
 */
using System;

using Cute;
using static Cute.NetworkTask;

using UnityEngine;

namespace Wizard.Title
{
    using static Cute.Toolbox;

    public class UserNameInput : ITitleProc
    {
        private DialogBase m_dialog;
        private MonoBehaviour m_coroutineBehaviour;
        private CreateNameDynamicView newCreateNameView;
        /// <summary>
        /// Starts as an empty string and keeps its last value if the view is gone when UpdateName
        /// runs.
        /// </summary>
        private string m_inputName = "";
        public UserNameInput(MonoBehaviour coroutineObj)
        {
            m_coroutineBehaviour = coroutineObj;
        }

        UserNameInput() { }

        public bool IsFinished { get; private set; }

        public bool IsCanceled { get; private set; }

        public void Start()
        {
            if (NtAssetBundleDownloadHandler.GlobleByteData != null)
            {
                Array.Clear(NtAssetBundleDownloadHandler.GlobleByteData, 0, NtAssetBundleDownloadHandler.GlobleByteData.Length);
                NtAssetBundleDownloadHandler.GlobleByteData = null;
            }

            EnvSDK.instance.Init(!SystemDefine.isOverSea());
            // The callback is cleared first, so a handler from an earlier run is not left in place
            // on the first-launch path.
            NtUniSdk.Unity3d.SdkU3dCallbackMessage.OnProtocolFinishCallback = null;

            // A non-empty saved name selects the agreement path, and an empty or null name selects
            // the name input path.
            bool backAppStartReflesh = !string.IsNullOrEmpty(PlayerStaticData.UserName) ? true : false;

            if (backAppStartReflesh == true)
            {
                // 認証リクエスト完了時に呼ばれる
                NtUniSdk.Unity3d.SdkU3dCallbackMessage.OnProtocolFinishCallback =
                    (str) =>
                    {
                        // Any result string other than "2" finishes the step; "2" leaves
                        // IsFinished false.
                        if (str != "2")
                        {
                            this.IsFinished = true;
                        }
                    };

                NtUniSdk.Unity3d.SdkU3d.ShowInitAgreement();
            }
            else // 初回起動の場合 復帰ではない
            {
                //名前入力ビュー（ダイアログみたいなもの）を追加することです
                newCreateNameView = UnityEngine.Object.Instantiate(ResourcesManager.LoadObject<GameObject>("UI/CreateNameView"))
                              .GetComponent<CreateNameDynamicView>(); //けっこうめんどくさいことしている（TitleシーンにもってくるためにResorcesから取り出したもの）
                // The view is registered with a callback that sets IsCanceled, then placed beside
                // the coroutine object with unit scale at the origin.
                newCreateNameView.Regist(m_coroutineBehaviour.gameObject, () => IsCanceled = true);
                newCreateNameView.transform.parent = m_coroutineBehaviour.transform.parent; //ここ見てセットしているかと思ったら名前入力ビューだった。
                newCreateNameView.transform.localScale = Vector3.one;
                newCreateNameView.transform.localPosition = Vector3.zero;

                newCreateNameView.OnCreateSuccessCallback = UpdateName;

                UIManager.GetInstance().closeInSceneLoading(true);
                UIManager.GetInstance().CreatFadeStop();

                // During input the mask is shown only when IsGrey equals 2, while the update
                // handlers show it for IsGrey of 1 or more. For example, IsGrey 1 hides the mask
                // here and shows it once the name request returns.
                if (ServerListManager != null && ServerListManager.CurServerInfo != null)
                {
                    UIManager.GetInstance().NtGreyMask.SetActive(ServerListManager.CurServerInfo.IsGrey == 2);
                }
                else
                {
                    UIManager.GetInstance().NtGreyMask.SetActive(false);
                }
            }
        }

        void UpdateName()
        {
            UIManager.GetInstance().createInSceneLoading(true, false);

            if (newCreateNameView != null)
            {
                // The name is read at the moment the view reports success, so what gets sent and
                // later stored is the text confirmed in the view.
                m_inputName = newCreateNameView.GetUserName();
            }

            var nameUpdateTask = new NameUpdateTask();
            nameUpdateTask.SetParameter(m_inputName);

            // チュートリアルは名前確定でクリアさせる
            Battle.Tutorial.TutorialBattleMgrBase.ReportSuccessfulActionToServer(0, 1);

            // The same m_inputName sent to the server is written to PlayerStaticData.UserName on
            // success, so the local name changes only after the server accepts it.
            m_coroutineBehaviour.StartCoroutine(NetworkManager.Connect(nameUpdateTask, OnNameUpdateFinished, OnNameUpdateFailed, OnNameUpdateErrorCode));
        }

        void OnNameUpdateFinished(ResultCode error)
        {
            UIManager.GetInstance().closeInSceneLoading(true);
            UIManager.GetInstance().WebViewHelper.DestroyWebView();
            newCreateNameView.CloseView();

            // The name is stored and the new account flag cleared only here; the failure handlers
            // leave both unchanged.
            PlayerStaticData.UserName = m_inputName;
            IsFinished = true;
            UnisdkMgr.GetInstance().IsCreateRole = true;

            //初回起動完了フラグをたてる
            CustomPreference.SetIsNewAccount(false);

            if (ServerListManager != null && ServerListManager.CurServerInfo != null)
            {
                UIManager.GetInstance().NtGreyMask.SetActive(ServerListManager.CurServerInfo.IsGrey >= 1);
            }
            else
            {
                UIManager.GetInstance().NtGreyMask.SetActive(false);
            }
        }

        /// <summary>
        /// A request failure and an error code are handled the same way: cancel, hide the loading
        /// indicator and refresh the mask.
        /// </summary>
        void OnNameUpdateFailed(ResultCode code)
        {
            IsCanceled = true;
            UIManager.GetInstance().closeInSceneLoading(true);

            if (ServerListManager != null && ServerListManager.CurServerInfo != null)
            {
                UIManager.GetInstance().NtGreyMask.SetActive(ServerListManager.CurServerInfo.IsGrey >= 1);
            }
            else
            {
                UIManager.GetInstance().NtGreyMask.SetActive(false);
            }
        }

        void OnNameUpdateErrorCode(int code)
        {
            IsCanceled = true;
            UIManager.GetInstance().closeInSceneLoading(true);

            if (ServerListManager != null && ServerListManager.CurServerInfo != null)
            {
                UIManager.GetInstance().NtGreyMask.SetActive(ServerListManager.CurServerInfo.IsGrey >= 1);
            }
            else
            {
                UIManager.GetInstance().NtGreyMask.SetActive(false);
            }
        }
    }
}
