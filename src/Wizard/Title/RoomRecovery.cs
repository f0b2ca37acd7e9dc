/*
 * Restores or abandons a room battle left unfinished, as a step of the title sequence, when the
 * saved load data marks one as recoverable. Start either finishes at once or shows a confirmation
 * dialog, and both dialog variants end by running the RecoveryRoom coroutine on UIManager.
 * RecoveryRoom resets the saved recovery status and sends a network task. For a return it builds a
 * RoomConnectController from the task result and connects to the node server; for an abort it
 * resets the software. The static RoomExitCoroutineNt, OnReceivedNt and FinishCancelRoomRecoveryNt
 * share _connectControllerNt: the first closes or leaves the room and subscribes OnReceivedNt,
 * which calls the matching server API, and that API's callback resets the software.
 */
using System;
using System.Collections;
using System.Linq;

using Cute;
using static Cute.NetworkTask;

using UnityEngine;

using Wizard;
using Wizard.RoomMatch;

namespace Wizard.Title
{
    using static Cute.Toolbox;

    /// <summary>
    /// ルーム戦の復帰画面を出す処理（CompetitionRecovery参照）
    /// タイトル画面に起動直後に飛ばされた時の処理
    /// </summary>
    public class RoomRecovery : ITitleProc
    {
        /// <summary>
        /// Set true on the two early exits of Start and at the end of a RecoveryRoom whose room
        /// connection succeeded; the error and abort paths call SoftwareReset.exec instead of
        /// setting it.
        /// </summary>
        public bool IsFinished { get; private set; }
        /// <summary>
        /// Set only when the confirmation dialog from RecoveryRoomStart is closed without pressing
        /// either button.
        /// </summary>
        public bool IsCanceled { get; private set; }

        /// <summary>
        /// ルーム戦の復帰は不要
        /// </summary>
        public const int STATUS_RECOVERY_NONE = 0;

        // ルーム戦の復帰は必要
        public const int STATUS_RECOVERY_ENABLE = 1;

        /// <summary>
        /// Static so the static NodeServer handlers can reach the controller. RoomExitCoroutineNt
        /// sets it and FinishCancelRoomRecoveryNt clears it, so a second exit started before the
        /// first finishes would overwrite it.
        /// </summary>
        private static RoomConnectController _connectControllerNt;

        /// <summary>
        /// The checks run in a fixed order: no recovery data, then a battle recovery in progress,
        /// then the competition return flow, then the plain room recovery. A RoomRecoveryStatus
        /// that is neither NONE nor ENABLE reaches the end with no dialog and IsFinished still
        /// false.
        /// </summary>
        public void Start ()
        {
            // データなしはスルー
            if (Data.Load.data.RoomRecoveryStatus == STATUS_RECOVERY_NONE)
            {
                this.IsFinished = true;
                return;
            }
            
            // バトルから飛んできたときはストーリーからの復帰処理を入れたいので、フラグを見てスルー
            if (UIManager.GetInstance().isBattleRecovery )
            {
                this.IsFinished = true;
                return;
            }

            // 新ルールのウデマエチャレンジからが移動か確認
            if (OCFastCompetitionManager.GetInstance().isNeedReturn())
            {
                // The Title_0020 button sets isOcFastNotBattleRecovery and starts
                // RecoveryRoom(true) only when the status is ENABLE. The Title_0021 button first
                // refuses the return through the competition manager and aborts room recovery only
                // after that call's callback runs.
                DialogBase Dlg = UIManager.GetInstance().CreateDialogClose(false);
                Dlg.SetText(Data.SystemText.Get("Nt_Offline_211"));
                Dlg.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
                Dlg.SetButtonText(Data.SystemText.Get("Title_0020"), Data.SystemText.Get("Title_0021"));
                Dlg.onPushButton1 = delegate {
                    UIManager.GetInstance().isOcFastNotBattleRecovery = true;
                    if (Data.Load.data.RoomRecoveryStatus == STATUS_RECOVERY_ENABLE)
                    {
                        UIManager.GetInstance().StartCoroutine(this.RecoveryRoom(true));
                    }
                };
                Dlg.onPushButton2 = delegate {
                    OCFastCompetitionManager.GetInstance().OCFastRefuseReturn(delegate ()
                    {
                        UIManager.GetInstance().isOcFastNotBattleRecovery = false;
                        UIManager.GetInstance().StartCoroutine(this.RecoveryRoom(false));
                    });
                };

                Dlg.SetFadeButtonEnabled(false);
                return;
            }

            // On the normal path the flag is set to false explicitly, so a true value left by the
            // competition branch does not remain.
            UIManager.GetInstance().isOcFastNotBattleRecovery = false;
            if (Data.Load.data.RoomRecoveryStatus == STATUS_RECOVERY_ENABLE)
            {
                // 復帰処理の確認ダイアログを出す
                this.RecoveryRoomStart();
            }
        }

        /// <summary>
        /// 確認メッセージ
        /// </summary>
        private void RecoveryRoomStart()
        {
            // Both buttons go through RecoveryRoom, so the saved recovery status is reset
            // whichever one the player picks.
            Action AgreeButton = delegate
            {
                //復帰データがなくなるので 復帰用ログを送る
                LocalLog.SendLastTraceLog();
                UIManager.GetInstance().StartCoroutine(this.RecoveryRoom(true));
            };

            Action CancelButton = delegate
            {
                UIManager.GetInstance().StartCoroutine(this.RecoveryRoom(false));
            };

            SystemText Sys = Data.SystemText;
            DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);

            //復帰する復帰しないを選択できるため　かならずボタンをセットするように変更
            dlg.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);

            dlg.SetText(Sys.Get("RoomBattle_0115"));
            dlg.SetButtonText(Sys.Get("RoomBattle_0116"), Sys.Get("RoomBattle_0117"));

            // The Title_0035 sub text is attached as an extra object under the main dialog text.
            GameObject subTextObj = UnityEngine.Object.Instantiate(Resources.Load("UI/layoutParts/Dialog/DialogSubText")) as GameObject;
            dlg.SetObj(subTextObj);
            subTextObj.GetComponent<DialogSubText>().SetSubText(Sys.Get("Title_0035"));

            dlg.onPushButton1 = AgreeButton;
            dlg.onPushButton2 = CancelButton;
            // Closing without a choice starts no network task, so the saved recovery status is not
            // reset on this path.
            dlg.onCloseWithoutSelect = delegate
            {
                this.IsCanceled = true;
            };
        }

        /// <summary>
        /// Every failure in RecoveryRoom ends here in a software reset rather than in setting
        /// IsFinished.
        /// </summary>
        private void ErrorFinish()
        {
            SoftwareReset.exec();
            return;
        }

        /// <summary>
        /// ルーム戦の復帰処理
        /// </summary>
        private IEnumerator RecoveryRoom(bool isReturnRoom)
        {
            // This runs before the request, so the saved recovery status is reset even if the
            // request then fails.
            Data.Load.data.InitRecoveryStatus();

            // The status values are 0 while pending, 1 after onSuccess and 2 after onError.
            // onFailure leaves it unchanged, so the wait below ends only through onSuccess or
            // onError.
            int status = 0;
            Action<ResultCode> onSuccess = (result) =>
            {
                status = 1;
            };

            Action<ResultCode> onFailure = (result) =>
            {
            };

            Action<int> onError = (errorCode) =>
            {
                status = 2;
            };

            BaseTask task = null;
            {
                // A true argument fetches the parameters needed to rejoin the room, and a false
                // argument asks the server to abort the recovery.
                if (isReturnRoom)
                {
                    task = new OpenRoomBattleGetRecoveryParamTask();
                }
                else
                {
                    task = new RoomAbortRecoveryTask();
                }
            }

            // Awaiting Connect alone is not relied on; the callbacks set status, and the loop
            // below waits for them.
            yield return UIManager.GetInstance().StartCoroutine(NetworkManager.Connect(task, onSuccess, onFailure,
                                                                              onError, true, false, true, true));

            // 通信待ち
            while (status == 0)
            {
                yield return null;
            }

            //ダイアログ表示が終わってから処理をすすめる
            while (UIManager.GetInstance().NowOpenDialog != null)
            {
                yield return null;
            }

            if (status == 2)
            {
                this.ErrorFinish();
                yield break;
            }
            
            // On the abort path the convention offline mode is switched off before the reset, and
            // IsFinished is never set.
            if(!isReturnRoom)
            {
                Convention.Offline.IsConventionMode = false;
                SoftwareReset.exec();
                yield break;
            }

            // The cast cannot yield null here because isReturnRoom being true means the task was
            // created as OpenRoomBattleGetRecoveryParamTask.
            OpenRoomBattleGetRecoveryParamTask recoveryTask = task as OpenRoomBattleGetRecoveryParamTask;
            //ルームIDが取れないのはだめ とりあえずやめておく
            if (recoveryTask.ResultReason != OpenRoomBattleGetRecoveryParamTask.REASON_ENUM.NONE)
            {
                this.ErrorFinish();
                yield break;
            }

            // RecoverJpRoomId gets the numeric room ID only in the competition return flow and is
            // 0 otherwise; int.Parse throws if RoomID is not a number.
            if(OCFastCompetitionManager.GetInstance().isNeedReturn())
            {
                OCFastCompetitionManager.GetInstance().RecoverJpRoomId = int.Parse(recoveryTask.RoomID);
            }
            else
            {
                OCFastCompetitionManager.GetInstance().RecoverJpRoomId = 0;
            }

            // The position mode comes from IsOwner: the owner reconnects as OWNER and everyone
            // else as GUEST.
            RoomConnectController.InitializeParameter param = new RoomConnectController.InitializeParameter(
                recoveryTask.IsOwner ? RoomConnectController.PositionMode.OWNER : RoomConnectController.PositionMode.GUEST,
                recoveryTask.BattleParameterInstance,
                recoveryTask.RoomID
            );

            if ( recoveryTask.ConventionInfo != null )
            {
                param.IsEnableTurnSelect = recoveryTask.ConventionInfo.IsSelectableTurn;
                param.ConventionInfo = recoveryTask.ConventionInfo;
            }

            // Gathering info is applied after convention info, so when both are present
            // IsEnableTurnSelect ends up true even if the convention's IsSelectableTurn was false.
            if(recoveryTask.GatheringInfo != null)
            {
                param.IsEnableTurnSelect = true;
                param.IsGathering = true;
            }

            // The display ID, first turn type and card option are assigned before
            // InitPlayerController is called.
            var room = new RoomConnectController(param);
            room.DisplayRoomID = recoveryTask.DisplayRoomID;
            room.FirstTurnType = recoveryTask.FirstTurnType;
            room.CanUseNonPossessionCard = recoveryTask.CanUseNonPossessionCard;
            room.InitPlayerController();

            // NodeServerのURLを、CustomPreferenceに登録する。
            CustomPreference.SetNodeServerURL(recoveryTask.NodeURL);

            // NodeServerへ接続する
            yield return UIManager.GetInstance().StartCoroutine(room.ConnectRecoveryRoom(recoveryTask));
            // When the connection result is not OK the coroutine ends with no reset and with
            // IsFinished still false.
            if (room.ConnectRoomResultType != RoomConnectController.ResultType.OK)
            {
                yield break;
            }

            // バトル情報復帰
            var ownPlayerCtrl = room.OwnCtrl as PlayerControllerForOwn;
            // The saved battle data is applied only when the own controller is a
            // PlayerControllerForOwn.
            if (ownPlayerCtrl != null)
            {
                ownPlayerCtrl.RecoverRoomSuccess(recoveryTask);
            }
            
            UIManager.GetInstance().IsRoomRecovery = true;

            this.IsFinished = true;
        }

        /// <summary>
        /// ルーム戦終了時のNodeServer対応
        /// </summary>
        public static IEnumerator RoomExitCoroutineNt(bool isOwner, RoomConnectController connectController, OpenRoomBattleGetRecoveryParamTask task)
        {
            // The controller is kept in the static field so that OnReceivedNt, which is invoked as
            // an event handler, can use it.
            _connectControllerNt = connectController;

            var ownPlayerCtrl = connectController.OwnCtrl as PlayerControllerForOwn;
            // The coroutine waits until the own controller stops emitting before subscribing and
            // sending the close or exit request.
            while (ownPlayerCtrl.IsEmitting)
            {
                yield return null;
            }

            var agent = connectController.NetworkAgent;
            // The subscription happens before CloseRoom or ExitRoom, so the server's reply event
            // is not missed.
            agent.OnReceivedEvent += OnReceivedNt;

            if (isOwner)
            {
                connectController.OwnCtrl.CloseRoom();
            }
            else
            {
                connectController.OwnCtrl.ExitRoom(task.RoomID);
            }
        }

        /// <summary>
        /// uri is parsed with Enum.Parse before the resultCode check, so every received event must
        /// carry a valid ROOM_URI name or this throws. Events without resultCode return early and
        /// leave the handler subscribed. Only Release for an owner or Leave for a guest is acted
        /// on; every other event is ignored.
        /// </summary>
        private static void OnReceivedNt(System.Collections.Generic.Dictionary<string, object> received)
        {
            string uri = received["uri"].ToString();
            PlayerController.ROOM_URI roomUri = (PlayerController.ROOM_URI)Enum.Parse(typeof(PlayerController.ROOM_URI), uri);
            PlayerControllerForOwn ownPlayerCtrl = _connectControllerNt.OwnCtrl as PlayerControllerForOwn;
            if (!received.Keys.Contains(NetworkBattleDefine.NetworkParameter.resultCode.ToString()))
            {
                return;
            }

            var resultCode = (NetworkBattleDefine.ReceiveNodeResultCode)Enum.Parse(typeof(NetworkBattleDefine.ReceiveNodeResultCode), received[NetworkBattleDefine.NetworkParameter.resultCode.ToString()].ToString());

            // ルーム削除時のイベントが来た場合はオーナー側で復帰データ削除
            if (roomUri == PlayerController.ROOM_URI.Release && ownPlayerCtrl.Target.IsOwner)
            {
                // On success the server deletes the recovery data through
                // OpenRoomBattleCloseRoomTask, and FinishCancelRoomRecoveryNt runs when that call
                // completes. Any other result code shows the exit failure dialog instead.
                if (resultCode == NetworkBattleDefine.ReceiveNodeResultCode.Success)
                {
                    OpenRoomBattleCloseRoomTask task = new OpenRoomBattleCloseRoomTask(_connectControllerNt);
                    ownPlayerCtrl.ConnectAPI(task, FinishCancelRoomRecoveryNt);
                }
                else
                {
                    RoomBase.ExitFailuredErrorDialog();
                }

                // The handler unsubscribes after either outcome, so a later Release event is not
                // handled twice.
                var agent = _connectControllerNt.NetworkAgent;
                agent.OnReceivedEvent -= OnReceivedNt;
            }
            // ルーム退室時のイベントが来た場合はGuestで復帰データ削除
            else if (roomUri == PlayerController.ROOM_URI.Leave && !ownPlayerCtrl.Target.IsOwner)
            {
                if (resultCode == NetworkBattleDefine.ReceiveNodeResultCode.Success)
                {
                    // The guest path sends the leave request with the controller's RoomID.
                    OpenRoomBattleLeaveRoomTask task = new OpenRoomBattleLeaveRoomTask(_connectControllerNt);
                    task.SetParameter(_connectControllerNt.RoomID);
                    ownPlayerCtrl.ConnectAPI(task, FinishCancelRoomRecoveryNt);
                }
                else
                {
                    RoomBase.ExitFailuredErrorDialog();
                }

                var agent = _connectControllerNt.NetworkAgent;
                agent.OnReceivedEvent -= OnReceivedNt;
            }
        }

        //ルーム復帰をキャンセルしてトップ画面へのコールバック
        private static void FinishCancelRoomRecoveryNt()
        {
            // The room info and the offline mode are cleared before the reset. The static
            // controller is set to null last.
            RoomBase.DestroyMyRoomInfo();
            //オフラインも拡張したので　復帰を拒否したら　オフラインを解除して
            Convention.Offline.IsConventionMode = false;
            SoftwareReset.exec();
            _connectControllerNt = null;
        }
    }
}
