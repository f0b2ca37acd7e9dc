/*
 * Shows the Dragon-style panel: a counter toward a 7 PP threshold and a chain sprite, both visible
 * until the player's PpTotal reaches 7. LoadResources builds the base hand counter first and then
 * the ClassInfomation_4 panel, whose press toggles the alert. SetUpEvent adds a PP-change hook
 * that reruns UpdateAwakeCount. The constructor subscribes to the static novice-setting event,
 * which switches the counter between a current/7 form and a remaining-PP form; the handler
 * unsubscribes itself once the panel has been destroyed.
 */
using Cute;
using System.Collections.Generic;
using UnityEngine;
using static Cute.Toolbox;
using Wizard.Battle.View.Vfx;
using Wizard.Dialog.Setting;

namespace Wizard.Battle.UI
{
	public class DragonInfomationUI : ClassInfomationUIBase
	{   
        private UILabel _label1;
        private UILabel _label2;
        private GameObject _chainSprite;
        private UISprite _spritePP;
        /// <summary>
        /// Chooses the counter format in UpdateAwakeCount; it is read once at construction and then
        /// updated by OnNoviceChange.
        /// </summary>
        private bool isNovice;

        public DragonInfomationUI(BattlePlayerBase battlePlayerBase, IBattlePlayerView battlePlayerView, int orderCount, int totalInfoNum) : base(battlePlayerBase, battlePlayerView, orderCount, totalInfoNum)
		{
            // The event is static, so this subscription remains until OnNoviceChange finds the
            // panel destroyed and removes it.
            SettingBase.OnNoviceSettingChange += OnNoviceChange;

            isNovice = NtFreshManTutorial.GetInstance().IsFreshMan(NtFreshManTutorial.FreshManType.BATTLE_CLASS_TIP);
        }

        public override void ShowInfomation(bool playEffect = true)
        {
            base.ShowInfomation(true);
            UpdateAwakeCount();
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
        /// Ignored while the player view is not touchable. The alert's text key depends on whether
        /// PpTotal is still below 7, and tapping the popup opens the detail panel.
        /// </summary>
        protected override void ShowAlert()
        {
            if (!_selfBattlePlayerView.IsTouchable())
            {
                return;
            }

            AlertReset(_selfBattlePlayer.PpTotal < 7 ? "Nt_Battle_024" : "Nt_Battle_038");
            
            base.ShowAlert();
            _isShowAlert = true;
            if (_alertObject != null)
            {
                UIEventListener.Get(_alertObject).onClick = OnAlertObjectClick;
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
                GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/ClassInfomation_4");
                _infomationUI = NGUITools.AddChild(parent.gameObject, GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/ClassInfomation_4"));
                _infomationUI.transform.parent = parent;
                _infomationUI.transform.localPosition = GetClassInfomationPosition(isPlayer);

                WizardUIButton wizardUiButton = _infomationUI.GetComponent<WizardUIButton>();
                // Each press opens or closes the alert, depending on _isShowAlert.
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

                _label1 = _infomationUI.transform.Find("Label_1").gameObject.GetComponent<UILabel>();
                _label2 = _infomationUI.transform.Find("Label_2").gameObject.GetComponent<UILabel>();
                _label1.text = Data.SystemText.Get("Battle_0438");
                _label1.gameObject.SetActive(true);
                // Starts at 7, the remaining count at 0 PP, until UpdateAwakeCount writes the real
                // value.
                _label2.text = 7.ToString();
                _label2.gameObject.SetActive(true);
                _chainSprite = _infomationUI.transform.Find("ChainSprite").gameObject;
                _chainSprite.SetActive(true);
                _spritePP = _infomationUI.transform.Find("PPSprite").gameObject.GetComponent<UISprite>();
                _spritePP.transform.localPosition = Vector3.left * 28f;

                BoxCollider collider = _infomationUI.GetComponent<BoxCollider>();
                SetInformationColliderOffset(collider, isPlayer);

                List<GameObject> classInfomationUiList = new List<GameObject>();
                classInfomationUiList.Add(_infomationUI);
                UIManager.GetInstance().AttachAtlas(classInfomationUiList, true);

                // Shrinks the panel when its side has more than one widget.
                if (_totalInfoNum > 1)
                {
                    _infomationUI.transform.localScale = DOUBLE_INFO_SCALE;
                }

                // Kept hidden until ShowInfomation runs.
                _infomationUI.SetActive(false);
            }));
            return seqPlayer;
        }

        public override void SetUpEvent(BattlePlayerBase player)
        {
            base.SetUpEvent(player);
            player.OnChangePP += (_) => { UpdateAwakeCount(); };
        }

        public override void Recovery()
        {
            base.Recovery();
        }

        /// <summary>
        /// Below 7 PP it shows the dimmed caption, the counter and the chain. Example with PpTotal
        /// 4: novice mode shows 4/7 at font 28, shifted right, with the PP sprite; otherwise it
        /// shows 3 at font 36, centred, without the sprite. At 7 or more the caption goes to full
        /// alpha and the counter, the PP sprite and the chain are hidden.
        /// </summary>
        private void UpdateAwakeCount()
        {
            if (_infomationUI != null)
            {
                if (_selfBattlePlayer.PpTotal < 7)
                {
                    _label1.text = Data.SystemText.Get("Battle_0438");
                    _label1.alpha = 0.5f;
                    _label1.gameObject.SetActive(true);
                    if (isNovice)
                    {
                        _label2.text = $"{_selfBattlePlayer.PpTotal.ToString()}/{7.ToString()}";
                        _label2.transform.localPosition = Vector3.right * 32f;
                        _label2.fontSize = 28;
                    }
                    else
                    {
                        _label2.text = (7 - _selfBattlePlayer.PpTotal).ToString();
                        _label2.transform.localPosition = Vector3.zero;
                        _label2.fontSize = 36;
                    }
                    _label2.gameObject.SetActive(true);
                    if (isNovice)
                    {
                    MonoUtils.SetActive(_spritePP, true);
                    }
                    else
                    {
                        MonoUtils.SetActive(_spritePP, false);
                    }
                    _chainSprite.SetActive(true);
                }
                else
                {
                    _label1.alpha = 1;
                    _label2.gameObject.SetActive(false);
                MonoUtils.SetActive(_spritePP, false);
                    _chainSprite.SetActive(false);
                }
            }
        }

        private void OnAlertObjectClick(GameObject go)
        {
            List<string> classInformationList = new List<string>
            {
                Data.SystemText.Get("Nt_Battle_025"),
                Data.SystemText.Get("Nt_Battle_039")
            };
            ShowClassDetailInformation(classInformationList);
        }

        /// <summary>
        /// Unity's overloaded == reports a destroyed object as null while the reference itself is
        /// not null, so this branch detects a destroyed panel, unsubscribes and stops. A panel that
        /// was never built still reaches UpdateAwakeCount, which skips it.
        /// </summary>
        private void OnNoviceChange(bool novice)
        {
            if (!ReferenceEquals(_infomationUI, null) && _infomationUI == null)
            {
                OnDestroy();
                return;
            }
            isNovice = novice;
            UpdateAwakeCount();
        }

        /// <summary>
        /// Called only from OnNoviceChange; it removes the static subscription made in the
        /// constructor.
        /// </summary>
        private void OnDestroy()
        {
            SettingBase.OnNoviceSettingChange -= OnNoviceChange;
        }
    }
}
