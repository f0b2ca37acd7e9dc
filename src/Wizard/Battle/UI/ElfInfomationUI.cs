/*
 * Shows the Elf-style panel: a label counting cards played this turn. LoadResources builds the
 * base hand counter first, then the ClassInfomation_1 panel, whose press toggles an alert; tapping
 * the alert opens a two-line detail panel. SetUpEvent adds hooks so that card plays and spells
 * refresh the count from GetCurrentTurnPlayCount, and turn end resets it to 0.
 */
using Cute;
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;
using CodeStage.AntiCheat.ObscuredTypes;
using static Cute.Toolbox;

namespace Wizard.Battle.UI
{
	public class ElfInfomationUI : ClassInfomationUIBase
	{   
        private ObscuredInt _lastPlayCount = 0;

        private UILabel _playCountLabel;

        public ElfInfomationUI(BattlePlayerBase battlePlayerBase, IBattlePlayerView battlePlayerView, int orderCount, int totalInfoNum) : base(battlePlayerBase, battlePlayerView, orderCount, totalInfoNum)
		{
        }

        public override void ShowInfomation(bool playEffect = true)
        {
            base.ShowInfomation();
            UpdatePlayCount(_selfBattlePlayer);
        }

        /// <summary>
        /// Assumes LoadResources has already built _infomationUI.
        /// </summary>
        public override void HideInfomation()
        {
            base.HideInfomation();
            _infomationUI.SetActive(false);
        }

        /// <summary>
        /// Does nothing while the player view is not touchable. Otherwise it starts the base close
        /// delay, builds or reuses the popup with the Nt_Battle_018 text, and hooks the popup's
        /// click to the detail panel.
        /// </summary>
        protected override void ShowAlert()
        {
            if (_selfBattlePlayerView.IsTouchable())
            {
                base.ShowAlert();
                AlertReset("Nt_Battle_018");
                _isShowAlert = true;
                if (_alertObject != null)
                {
                    UIEventListener.Get(_alertObject).onClick = OnAlertObjectClick;
                }
            }
        }

        protected override void HideAlert()
        {
            if (_alertObject != null)
            {
                _alertObject.SetActive(false);
                _isShowAlert = false;
            }
        }

        public override VfxBase LoadResources(Transform parent, bool isPlayer)
        {
            var seqPlayer = SequentialVfxPlayer.Create();
            seqPlayer.Register(base.LoadResources(parent, isPlayer));
            seqPlayer.Register(InstantVfx.Create(() =>
            {
                GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/ClassInfomation_1");

                _infomationUI = NGUITools.AddChild(parent.gameObject, GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/ClassInfomation_1"));
                _infomationUI.transform.parent = parent;
                _infomationUI.transform.localPosition = GetClassInfomationPosition(isPlayer);

                WizardUIButton wizardUiButton = _infomationUI.GetComponent<WizardUIButton>();
                wizardUiButton.onPress.Add(new EventDelegate(delegate()
                {
                    if (_isShowAlert)
                    {
                        HideAlert();
                    }
                    else
                    {
                        ShowAlert();
                    }
                }));

                // Shows 0 until a play event updates it.
                _playCountLabel = _infomationUI.transform.Find("Label").gameObject.GetComponent<UILabel>();

                _playCountLabel.text = "0";

                BoxCollider collider = _infomationUI.GetComponent<BoxCollider>();
                SetInformationColliderOffset(collider, isPlayer);

                List<GameObject> classInfomationUiList = new List<GameObject>();
                classInfomationUiList.Add(_infomationUI);
                UIManager.GetInstance().AttachAtlas(classInfomationUiList, true);

                if (_totalInfoNum > 1)
                {
                    _infomationUI.transform.localScale = DOUBLE_INFO_SCALE;
                }

                _infomationUI.SetActive(false);
            }));
            return seqPlayer;
        }

        public override void SetUpEvent(BattlePlayerBase player)
        {
            base.SetUpEvent(player);
            player.OnAddPlayCardAfterEvent += () => { UpdatePlayCount(player); };
            player.OnSpellPlayEvent += (_) => { UpdatePlayCount(player); };
            // At turn end the label is forced to 0 without querying the player, and the handler
            // returns the NullVfx this event expects.
            player.OnTurnEndFinish += () => { return UpdatePlayCount(player, true); };
        }
        
        public override void Recovery()
        {
            base.Recovery();
        }

        /// <summary>
        /// Does nothing to the label while the panel is not built, and always returns NullVfx so it
        /// fits events that expect a Vfx. Example: if GetCurrentTurnPlayCount returns 2, the label
        /// reads 2 until turn end sets it to 0.
        /// </summary>
        private VfxBase UpdatePlayCount(BattlePlayerBase battlePlayer, bool isTurnEnd = false)
        {
            if (_infomationUI != null)
            {
                _playCountLabel.text = isTurnEnd ? "0" : battlePlayer.GetCurrentTurnPlayCount().ToString();
            }
         
            return NullVfx.GetInstance();
        }

        /// <summary>
        /// Opens the detail panel with two SystemText lines.
        /// </summary>
        void OnAlertObjectClick(GameObject go)
        {
            List<string> classInformationList = new List<string>()
                {
                    Data.SystemText.Get("Nt_Battle_019"),
                    Data.SystemText.Get("Nt_Battle_036")
                };

            ShowClassDetailInformation(classInformationList);
        }
    }
}
