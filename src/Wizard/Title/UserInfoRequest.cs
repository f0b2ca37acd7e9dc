/*
 * Loads the user's data from the server during the title sequence and handles the account deletion
 * states before continuing. Start sends a LoadTask, registers code 5607 through
 * AddSkipCuteCheckResultCode and routes error codes to OnReceiveErrorCode. The removed-account
 * dialog wipes local data and resets when it closes. On success the delete status decides the
 * path: NONE initializes the card master and finishes. CAN_RESET_RESERVE offers to cancel the
 * deletion, sending AccountDeleteCancelTask and then repeating the load. CAN_NOT_RESET_RESERVE
 * offers only the data wipe.
 */
using Cute;

using UnityEngine;

namespace Wizard.Title
{
    using static Cute.Toolbox;
    public class UserInfoRequest : ITitleProc
    {
        /// <summary>
        /// This code is registered only on the first load; the reload after a delete cancel sends
        /// every error code to the shared handler.
        /// </summary>
        const int ERROR_CODE_ACCOUNT_REMOVED = 5607;
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get; private set; }
        readonly MonoBehaviour m_coroutineObj;

        public UserInfoRequest(MonoBehaviour coroutineObj) { m_coroutineObj = coroutineObj; }

        public void Start()
        {
            // Both flags are reset so that running Start again begins from an unfinished,
            // uncanceled state.
            IsFinished = IsCanceled = false;

            var loadTask = new LoadTask();
            loadTask.SetParameter();
            loadTask.AddSkipCuteCheckResultCode(ERROR_CODE_ACCOUNT_REMOVED);
            m_coroutineObj.StartCoroutine(NetworkManager.Connect(loadTask, result => OnLoadTaskSuccess(loadTask),
                                                                 BaseTask.OnRequestFailed,
                                                                 OnReceiveErrorCode));
        }

        void OnReceiveErrorCode(int errorCode)
        {
            if (errorCode == ERROR_CODE_ACCOUNT_REMOVED)
            {
                OnRemoveAccount();
            }
            else
            {
                BaseTask.OnFailedErrorCode(errorCode);
            }
        }

        void OnRemoveAccount()
        {
            DialogBase dialog = UIManager.GetInstance().CreateConfirmationDialog(Data.SystemText.Get("MyPage_0097"), string.Empty);
            dialog.SetTitleLabel(Data.SystemText.Get("ErrorHeader_0001"));
            dialog.SetSize(DialogBase.Size.M);
            dialog.OnClose = () => DeleteUserData();
        }

        /// <summary>
        /// A delete status outside the three cases leaves both IsFinished and IsCanceled false.
        /// </summary>
        void OnLoadTaskSuccess(LoadTask loadTask)
        {
            switch (loadTask.DeleteStatus)
            {
                case LoadTask.AccountDeleteStatus.NONE:
                    // IsFinished is set only when the card master initialization callback runs,
                    // not when the load itself returns.
                    CardMaster.InitializeCardMaster(Data.Load.data.CardMasterUpdateInfo, () => IsFinished = true);
                    break;

                case LoadTask.AccountDeleteStatus.CAN_RESET_RESERVE:
                    OnReceiveDeleteRegisterInfo(loadTask);
                    break;

                case LoadTask.AccountDeleteStatus.CAN_NOT_RESET_RESERVE:
                    OnReceiveDeleteAccountCanNotReset();
                    break;
            }
        }

        void OnReceiveDeleteAccountCanNotReset()
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetSize(DialogBase.Size.M);

            dialog.SetTitleLabel(Data.SystemText.Get("MyPage_0092"));
            dialog.SetText(Data.SystemText.Get("MyPage_0096"));

            // OK wipes the data and resets. Closing without a choice only sets IsCanceled and
            // leaves local data untouched.
            dialog.onPushButton1          = () => DeleteUserData();
            dialog.onCloseWithoutSelect   = () => IsCanceled = true;
        }

        /// <summary>
        /// The certification, save data, local logs and the recovery file are all removed before
        /// SoftwareReset.exec, so the restarted app begins with no local account.
        /// </summary>
        private void DeleteUserData()
        {
            Certification.InitializeFileds();
            SavedataManager.DeleteAll();
            LocalLog.ClearAllLog();

            Battle.Recovery.RecoveryRecordManagerBase.DeleteRecoveryFile();

            SoftwareReset.exec();
        }

        void OnReceiveDeleteRegisterInfo(LoadTask task)
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.SetSize(DialogBase.Size.M);
   
            dialog.SetTitleLabel(Data.SystemText.Get("MyPage_0092"));
            // The message is formatted with the server's DeleteLimitDate.
            dialog.SetText(Data.SystemText.Get("MyPage_0095", task.DeleteLimitDate));
   
            dialog.SetButtonText(Data.SystemText.Get("MyPage_0100"));
   
            dialog.onPushButton1        = StartAccountDeleteCancel;
            // Declining and closing both set IsCanceled and send no request, so the reserved
            // deletion stays in place.
            dialog.onPushButton2        = () => IsCanceled = true;
            dialog.onCloseWithoutSelect = () => IsCanceled = true;
        }

        void StartAccountDeleteCancel()
        {
            var accountTask = new AccountDeleteCancelTask();

            // A failure or error code here goes through the shared handlers.
            m_coroutineObj.StartCoroutine(NetworkManager.Connect(accountTask,
                                                         result => OnSuccessAccountDeleteCancel(),
                                                         BaseTask.OnRequestFailed,
                                                         BaseTask.OnFailedErrorCode));
        }

        void OnSuccessAccountDeleteCancel()
        {
            // The reload goes back through OnLoadTaskSuccess; a NONE status now leads to the card
            // master initialization and to IsFinished.
            var loadTask = new LoadTask();
            loadTask.SetParameter();
            m_coroutineObj.StartCoroutine(NetworkManager.Connect(loadTask, result => OnLoadTaskSuccess(loadTask),
                                                                 BaseTask.OnRequestFailed,
                                                                 BaseTask.OnFailedErrorCode));            
        }
    }
}
