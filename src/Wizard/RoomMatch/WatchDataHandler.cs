/*
 * Receives spectator battle messages, stocks each playlist entry by sequence number, and replays
 * them strictly in sequence order from a coroutine that Setup starts on the room's network agent.
 * OnBattleReceived resets the disconnect check for every message, then ParseBattleWatchData stores
 * entries, fixes the replay start once from the BattleStart entry, extracts opening hands from a
 * Deal entry, and on the first playlist decides whether to enter catch-up recovery.
 * StockDataPlayer fetches the entry after SequenceAlreadyNumber, routes battle entries to the
 * battle receiver and advances; during recovery it reports progress and ends recovery when caught
 * up or at a finishing URI. Stop ends the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.RoomMatch
{
    public class WatchDataHandler
    {
        /// <summary>
        /// Highest seq seen across all playlists; it only grows.
        /// </summary>
        public int receivedMaxSequenceNum { get; protected set; }

        /// <summary>
        /// Stock of pending entries, keyed on each entry's "seq" field.
        /// </summary>
        public StockReceiveMgr stockReceiveMessageMgr = new StockReceiveMgr("seq");
        /// <summary>
        /// Cleared after the first parse with a non-null playlist; StockDataPlayer skips recovery
        /// bookkeeping until then.
        /// </summary>
        public bool isFirstParse = true;
        protected bool isEmitEnterRoom = false;
        protected NetworkWatchBattleMgr _networkBattleMgr;
        protected RoomConnectController _room;
        private PlayerControllerForWatching _controllerForWatching;
        protected Coroutine _coroutineInBattle;

        protected const string DATA_PARAM_VID = "vid";
        protected const string DATA_PARAM_URI = "uri";
        protected const string DATA_PARAM_TIME = "time";
        protected const string DATA_PARAM_VALUE = "value";

        protected float ConstWaitTime;

        /// <summary>
        /// Set once a Deal entry's cards are applied; after that no entry is scanned for opening
        /// hands.
        /// </summary>
        public bool IsSetFirstCards { get; private set; }
        /// <summary>
        /// Makes the start sequence be set only on the first parse that finds a playlist key.
        /// </summary>
        private bool isFirstSeqSetting = false;
        /// <summary>
        /// True while an OfflineWatchRecoveryEnd callback is pending; replay pauses until the
        /// callback clears it.
        /// </summary>
        public bool isWaitReset = false;
        /// <summary>
        /// Snapshot of the stock's highest sequence at the first parse; recovery targets this
        /// value, not later arrivals.
        /// </summary>
        private int maxSeq;
        /// <summary>
        /// Setup is virtual and called from here, so a derived override runs before the derived
        /// constructor body.
        /// </summary>
        public WatchDataHandler(NetworkWatchBattleMgr nBattleMgr, RoomConnectController room, float waitTime)
        {
            Setup(nBattleMgr, room, waitTime);
        }

        protected virtual void Setup(NetworkWatchBattleMgr nBattleMgr, RoomConnectController room, float waitTime)
        {
            IsSetFirstCards = false;
            _networkBattleMgr = nBattleMgr;
            _room = room;
            _controllerForWatching = _room.OwnCtrl as PlayerControllerForWatching;
            ConstWaitTime = waitTime;

            // The coroutine lives on the room's NetworkAgent, which is where Stop stops it when
            // the room is set.
            _coroutineInBattle = _room.NetworkAgent.StartCoroutine(StockDataPlayer());
        }

        public virtual void Stop()
        {
            if (_room != null)
            {
                _room.NetworkAgent.StopCoroutine(_coroutineInBattle);
            }
            else
            {
                UIManager.GetInstance().StopCoroutine(_coroutineInBattle);
            }
        }

        /// <summary>
        /// Runs for every received message, Watch or not: any displayed disconnect notice is erased
        /// and the checker started again.
        /// </summary>
        protected virtual void CheckConnection()
        {
            if(_networkBattleMgr.watcherDisconnectChecker.isDisp)
            { _networkBattleMgr.watcherDisconnectChecker.EraseDisp(); }
            _networkBattleMgr.watcherDisconnectChecker.StartChecker("");
        }

        public void OnBattleReceived(Dictionary<string, object> received)
        {
            CheckConnection();

            // Every message must carry "uri"; anything other than "Watch" is dropped after the
            // connection reset.
            string uri = received[DATA_PARAM_URI].ToString();

            if (uri == "Watch")
            {
                ParseBattleWatchData(received);
            }
        }

        protected virtual void ParseBattleWatchData(Dictionary<string, object> received)
        {
            object objPlayList;
            if (received.TryGetValue("playlist", out objPlayList))
            {
                List<object> playList = objPlayList as List<object>;
                // Stays 1 when the playlist holds no BattleStart entry. The first parse then
                // starts replay at sequence 1.
                int firstBattleStartCommandSeq = 1;
                // A playlist of another type casts to null and adds nothing, though the start
                // sequence below is still set.
                if (playList != null)
                {
                    for (int j = 0; j < playList.Count; j++)
                    {
                        var playData = playList[j] as Dictionary<string, object>;

                        int seq = Convert.ToInt32(playData["seq"]);

                        // If several BattleStart entries arrive, the last one in the list wins.
                        if (playData[DATA_PARAM_URI].ToString() == NetworkBattleDefine.NetworkURINames[NetworkBattleDefine.NetworkBattleURI.BattleStart])
                        {
                            firstBattleStartCommandSeq = seq;
                        }

                        if (receivedMaxSequenceNum < seq)
                        {
                            receivedMaxSequenceNum = seq;
                        }

                        if (stockReceiveMessageMgr.CheckStockData(playData))
                        {
                            //更新分ならストック
                            stockReceiveMessageMgr.StockData(playData);
                        }
                        // Every entry is offered to the Deal check until one sets the opening
                        // hands.
                        if (!IsSetFirstCards)
                        {
                            SetFirstCardsFromDeal(playData);
                        }
                    }
                }
                if(!isFirstSeqSetting)
                {
                    // Setting the already-played number to BattleStart minus one makes the
                    // player's first fetch the BattleStart entry. Example: BattleStart at seq 5
                    // sets 4, so replay begins at 5 and seqs 1 to 4 are never fetched.
                    stockReceiveMessageMgr.SetSequenceNumber(firstBattleStartCommandSeq - 1);
                    isFirstSeqSetting = true;
                }

                // Only the first playlist decides recovery and UI loading.
                if (playList != null && isFirstParse)
                {
                    isFirstParse = false;
                    if (OCFastCompetitionManager.GetInstance().IsChooseToWatchRecovery)
                    {
                        if (OCBattleDanmakuSocketManager.GetInstance().IsInOCDanmakuSocket())
                        {
                            OCBattleDanmakuSocketManager.GetInstance().OnBattleLoadReady();
                        }

                        // maxSeq is taken after this playlist was stocked.
                        maxSeq = GetWatchSequenceNum();
                        // Within 10 of the latest counts as caught up. Example: already 4, maxSeq
                        // 14 gives 14 >= 14, no recovery; maxSeq 15 enters recovery.
                        if (stockReceiveMessageMgr.SequenceAlreadyNumber + 10
                            >= maxSeq)
                        {
                            OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 1f;
                            OCFastCompetitionManager.GetInstance().IsWatchRecovery = false;
                            ToolboxGame.UIManager.CloseOCLoadingBattle();

                            if (OCFastCompetitionManager.GetInstance().CanTalkOnScreen && OCFastCompetitionManager.GetInstance().IsWatchBattle)
                            {
                                OCFastCompetitionDanmakuUI.LoadUI();
                            }
                        }
                        else
                        {
                            // Recovery shows the loading screen and mutes all sound;
                            // StockDataPlayer later restores mute from the saved preference.
                            OCFastCompetitionManager.GetInstance().IsWatchRecovery = true;
                            ToolboxGame.UIManager.ShowOCLoadingBack();
                            GameMgr.GetIns().GetSoundMgr().AllMute(true);
                        }
                    }
                    else
                    {
                        // Outside recovery the progress value is reset to 0.
                        OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 0f;
                        if (OCFastCompetitionManager.GetInstance().CanTalkOnScreen && OCFastCompetitionManager.GetInstance().IsWatchBattle)
                        {
                            OCFastCompetitionDanmakuUI.LoadUI();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds both players' opening hands from the first Deal battle entry that carries a
        /// "cards" list.
        /// </summary>
        private void SetFirstCardsFromDeal(Dictionary<string, object> received)
        {
            if (IsBattleData(received))
            {
                string uri = received[DATA_PARAM_URI].ToString();
                if ((NetworkBattleDefine.NetworkBattleURI)Enum.Parse(typeof(NetworkBattleDefine.NetworkBattleURI), uri) == NetworkBattleDefine.NetworkBattleURI.Deal)
                {
                    // For a normal watch by a non-admin in a watch battle nothing is applied, so
                    // IsSetFirstCards stays false and later Deal entries are checked again.
                    if (OCFastCompetitionManager.GetInstance().IsWatchBattle && OCFastCompetitionManager.GetInstance().OCFastWatchType == OCFastWatchType.NORMAL && !GameMgr.GetIns().IsAdmin)
                    {
                    }
                    else
                    {
                        object objCards;
                        if (received.TryGetValue("cards", out objCards))
                        {
                            List<object> cards = objCards as List<object>;

                            if (cards != null)
                            {
                                // Capacity 6 is only an initial size; more cards are still added.
                                var selfFirstCards = new List<CardDataModel>(6);
                                var oppoFirstCards = new List<CardDataModel>(6);
                                for (int i = 0; i < cards.Count; i++)
                                {
                                    CardDataModel cardData = new CardDataModel();
                                    var cardInfo = cards[i] as Dictionary<string, object>;
                                    // Cards whose vid matches the local viewer go to the self
                                    // hand, all others to the opponent hand.
                                    bool isPlayer = isOwner(cardInfo[DATA_PARAM_VID].ToString());

                                    int index = Convert.ToInt32(cardInfo["idx"]);
                                    int cardId = Convert.ToInt32(cardInfo["cardId"]);

                                    cardData.Index = index;
                                    cardData.CardId = cardId;

                                    if (isPlayer)
                                    {
                                        selfFirstCards.Add(cardData);
                                    }
                                    else
                                    {
                                        oppoFirstCards.Add(cardData);
                                    }
                                }

                                // Both hands are replaced even when one list is empty.
                                GameMgr.GetIns().GetNetworkUserInfoData()._selfFirstCards = selfFirstCards;
                                GameMgr.GetIns().GetNetworkUserInfoData()._oppoFirstCards = oppoFirstCards;
                                GameMgr.GetIns().GetNetworkUserInfoData().ReplaceFirstCardData();

                                IsSetFirstCards = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An entry is replayable battle data only with a numeric "cat" that is not EventWait and a
        /// "uri" defined in NetworkBattleURI.
        /// </summary>
        protected bool IsBattleData(Dictionary<string, object> data)
        {
            object objEventType;
            if (!data.TryGetValue("cat", out objEventType))
            {
                return false;
            }

            // Int32.Parse requires "cat" to be numeric text.
            int eventType = Int32.Parse(objEventType.ToString());

            if (eventType == (int)NetworkBattleDefine.WatchEventType.EventWait)
            {
                return false;
            }

            object objUri;
            if (!data.TryGetValue(DATA_PARAM_URI, out objUri))
            {
                return false;
            }

            // For a string uri, IsDefined demands an exact, case-sensitive member name.
            if (!Enum.IsDefined(typeof(NetworkBattleDefine.NetworkBattleURI), objUri))
            {
                return false;
            }

            return true;
        }

        public int GetWatchSequenceNum()
        {
            return stockReceiveMessageMgr.GetMaxSequenceNumber();
        }

        public int GetCurrentSequenceNumber()
        {
            return stockReceiveMessageMgr.SequenceAlreadyNumber;
        }

        public bool IsIncludedUri(string uri)
        {
            return stockReceiveMessageMgr.IsIncludedUri(uri);
        }

        /// <summary>
        /// Runs for the whole session, handling at most one battle entry per frame; non-battle
        /// entries are consumed without yielding.
        /// </summary>
        protected virtual IEnumerator StockDataPlayer()
        {
            while (true)
            {
                // Without a real-time agent both receive-readiness checks are skipped.
                if (ToolboxGame.RealTimeNetworkAgent)
                {
                    // A not-ready result for the true flag restarts the disconnect checker.
                    if (!ToolboxGame.RealTimeNetworkAgent.IsPlayReceiveDataOk(null, true))
                    {
                        _networkBattleMgr.watcherDisconnectChecker.StartChecker("");
                    }

                    // A not-ready result for the false flag holds replay for a frame without
                    // consuming anything.
                    if (!ToolboxGame.RealTimeNetworkAgent.IsPlayReceiveDataOk(null, false))
                    {
                        yield return null;
                        continue;
                    }
                }

                // Recovery bookkeeping waits for the first parse, which also sets maxSeq.
                if (!this.isFirstParse)
                {
                    if (OCFastCompetitionManager.GetInstance().IsWatchRecovery)
                    {
                        // Caught up with the snapshot: recovery ends and replay pauses until the
                        // recovery-end callback runs.
                        if (stockReceiveMessageMgr.SequenceAlreadyNumber >= maxSeq)
                        {
                            OCFastCompetitionManager.GetInstance().IsWatchRecovery = false;
                            OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 1;

                            this.isWaitReset = true;
                            _networkBattleMgr.OfflineWatchRecoveryEnd(() =>
                            {
                                this.isWaitReset = false;
                                // Restores sound from the saved mute preference, undoing the
                                // blanket mute set when recovery started.
                                GameMgr.GetIns().GetSoundMgr().AllMute(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SOUND_MUTE));
                                ToolboxGame.UIManager.CloseOCLoadingBattle();
                                OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 0;

                                if (OCFastCompetitionManager.GetInstance().CanTalkOnScreen && OCFastCompetitionManager.GetInstance().IsWatchBattle)
                                {
                                    OCFastCompetitionDanmakuUI.LoadUI();
                                }
                            });
                        }
                        else if (OCFastCompetitionManager.GetInstance().IsWatchRecovery)
                        {
                            // Progress is the played fraction of the snapshot. Example: 30 of 120
                            // gives 0.25.
                            OCFastCompetitionManager.GetInstance().watchRecoveryProgress = (float)stockReceiveMessageMgr.SequenceAlreadyNumber / (float)maxSeq;
                            ToolboxGame.UIManager.SetLoadingTip(stockReceiveMessageMgr.SequenceAlreadyNumber, maxSeq);
                        }
                    }
                }

                // No entry is fetched while a recovery-end callback is pending.
                if (this.isWaitReset)
                {
                    yield return null;
                    continue;
                }

                // Only the exact next sequence is fetched, so a gap stalls replay until that entry
                // arrives.
                Dictionary<string, object> frontData = stockReceiveMessageMgr.FindData(stockReceiveMessageMgr.SequenceAlreadyNumber + 1);

                if (frontData != null)
                {
                    // Wait events, unknown URIs and entries without "cat" just advance the
                    // sequence and the loop continues in the same frame.
                    if (!IsBattleData(frontData))
                    {
                        NextStockReceive(frontData);
                        continue;
                    }

                    // Each replayed battle entry restarts the disconnect checker.
                    _networkBattleMgr.watcherDisconnectChecker.StartChecker("");

                    // Battle entries must carry a numeric "vid".
                    bool isPlayer = isOwner(frontData[DATA_PARAM_VID].ToString());
                    string uriString = frontData[DATA_PARAM_URI].ToString();
                    var uri = (NetworkBattleDefine.NetworkBattleURI)Enum.Parse(typeof(NetworkBattleDefine.NetworkBattleURI), uriString);
                    if (OCFastCompetitionManager.GetInstance().IsWatchRecovery)
                    {
                        // Reaching a final turn end, battle finish or retire during recovery ends
                        // it early; unlike the caught-up path, this callback does not load the
                        // danmaku UI.
                        if (uri == NetworkBattleDefine.NetworkBattleURI.TurnEndFinal || uri == NetworkBattleDefine.NetworkBattleURI.BattleFinish || uri == NetworkBattleDefine.NetworkBattleURI.Retire)
                        {
                            OCFastCompetitionManager.GetInstance().IsWatchRecovery = false;
                            OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 1;

                            this.isWaitReset = true;
                            _networkBattleMgr.OfflineWatchRecoveryEnd(() =>
                            {
                                this.isWaitReset = false;
                                GameMgr.GetIns().GetSoundMgr().AllMute(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SOUND_MUTE));
                                ToolboxGame.UIManager.CloseOCLoadingBattle();
                                OCFastCompetitionManager.GetInstance().watchRecoveryProgress = 0;
                            });

                            // The coroutine blocks here until the callback runs, then goes on to
                            // replay this same entry.
                            while (this.isWaitReset)
                            {
                                yield return null;
                            }
                        }
                    }

                    // OppoDisconnect starts the leave checker once; any other battle entry
                    // finishes it.
                    if (uri == NetworkBattleDefine.NetworkBattleURI.OppoDisconnect)
                    {
                        if (!_networkBattleMgr.watcherLeaveChecker.IsStarted())
                        {
                            _networkBattleMgr.watcherLeaveChecker.StartChecker("");
                        }
                    }
                    else
                    {
                        _networkBattleMgr.watcherLeaveChecker.FinishChecker();
                    }

                    // Finishing URIs stop the interval checker before the entry is dispatched.
                    if (uri == NetworkBattleDefine.NetworkBattleURI.BattleFinish
                        || uri == NetworkBattleDefine.NetworkBattleURI.JudgeResult
                        || uri == NetworkBattleDefine.NetworkBattleURI.Retire)
                    {
                        _networkBattleMgr.BattleFinishToStopIntervalChecker();
                    }

                    // Touch entries go to their own receiver method; all others to
                    // ReceivedMessage.
                    if (uri == NetworkBattleDefine.NetworkBattleURI.Touch)
                    {
                        _networkBattleMgr.GetNetworkBattleReceiver().ReceivedTouchData(uri, true, frontData, isPlayer, this);
                    }
                    else
                    {
                        _networkBattleMgr.GetNetworkBattleReceiver().ReceivedMessage(uri, true, frontData, isPlayer, this);
                    }

                    // The sequence advances only after dispatch, so the receiver sees the entry
                    // before it leaves the stock.
                    NextStockReceive(frontData);
                }
                yield return null;
            }
        }

        /// <summary>
        /// Advances the already-played number from this entry, then removes the entry from the
        /// stock.
        /// </summary>
        protected void NextStockReceive(Dictionary<string, object> frontData)
        {
            stockReceiveMessageMgr.UpdateSequenceAlreadyNumber(frontData);
            stockReceiveMessageMgr.RemoveSelectData(frontData);
        }

        /// <summary>
        /// Convert.ToInt32 requires numeric text; true only when it equals the local viewer ID.
        /// </summary>
        public bool isOwner(string idStr)
        {
            if (Convert.ToInt32(idStr) == GameMgr.GetIns().GetNetworkUserInfoData().GetSelfViewerId())
            {
                return true;
            }
            return false;
        }
    }
}
