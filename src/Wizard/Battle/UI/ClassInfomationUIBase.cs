/*
 * Drives the per-class status widget shown beside a battle player: a hand-card counter, a
 * class-specific information panel and a tappable alert popup. Construction only stores the
 * player, its view and this widget's slot (_orderNum of _totalInfoNum). LoadResources must run
 * next to instantiate the prefabs, and SetUpEvent then wires player events so the counter
 * refreshes as cards move. Subclasses build _infomationUI and decide when ShowAlert and HideAlert
 * fire. The base class positions the panel by side, widget count and the static
 * AlwaysShowStatusPanel flag, and builds the alert popup lazily through AlertReset.
 */
using Cute;
using System.Collections.Generic;
using UnityEngine;
using static Cute.Toolbox;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;
using Wizard.Dialog.Info;
using CodeStage.AntiCheat.ObscuredTypes;
using BT;

namespace Wizard.Battle.UI
{
    public class ClassInfomationUIBase :IClassInfomationUI
	{
        private const int HAND_CARD_WARNING_COLOR_BORDER = 7;

        /// <summary>
        /// Hand-count tint for ordinary counts; GetHandCardCountColor returns it below 7 and above
        /// 9.
        /// </summary>
        protected static readonly Color HAND_COUNT_S = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// Tint for 7 or 8 cards in hand.
        /// </summary>
        protected static readonly Color HAND_COUNT_M = new Color(0.99609375f, 0.80078125f, 0.26953125f, 1f);

        /// <summary>
        /// Tint for exactly 9 cards in hand.
        /// </summary>
        protected static readonly Color HAND_COUNT_L = new Color(0.83203125f, 0.078125f, 0.078125f, 1f);

        /// <summary>
        /// Scale that subclasses apply to the panel when two widgets share one side (_totalInfoNum
        /// &gt; 1).
        /// </summary>
        protected static readonly Vector3 DOUBLE_INFO_SCALE = new Vector3(0.8f, 0.8f, 0.8f);

        /// <summary>
        /// Local position of the activity texture on the local player's widget; TEX_ACTIVITY_TOP is
        /// used on the opponent's widget.
        /// </summary>
        protected static readonly Vector3 TEX_ACTIVITY_BOTTOM = new Vector3(0f, 140f, 0f);

        protected static readonly Vector3 TEX_ACTIVITY_TOP = new Vector3(150f, 0f, 0f);

        /// <summary>
        /// Hand counter position for the local player; ENEMY_HANDCOUNT_POSITION is the opponent's
        /// counterpart.
        /// </summary>
        protected readonly Vector3 PLAYER_HANDCOUNT_POSITION = new Vector3(100f, 40f, 0f);

        /// <summary>
        /// Panel positions used when AlwaysShowStatusPanel is off and the side has one widget: _1
        /// for order 1, _2 for any other order.
        /// </summary>
        protected readonly Vector3 PLAYER_CLASS_INFOMATION_POSITION_1 = new Vector3(100f, 100f, 0f);

        protected readonly Vector3 PLAYER_CLASS_INFOMATION_POSITION_2 = new Vector3(100f, 170f, 0f);

        /// <summary>
        /// Positions for the two slots when a side shows more than one panel.
        /// </summary>
        protected readonly Vector3 PLAYER_CROSS_CLASS_INFORMATION_POSITION_1 = new Vector3(100, 90f, 0f);

        protected readonly Vector3 PLAYER_CROSS_CLASS_INFORMATION_POSITION_2 = new Vector3(100, 150f, 0f);

        /// <summary>
        /// The EVENT_ positions replace the normal ones whenever
        /// BattlePlayerViewBase.AlwaysShowStatusPanel is set; see GetClassInfomationPosition.
        /// </summary>
        private readonly Vector3 EVENT_PLAYER_CLASS_INFORMATION_POSITION_1 = new Vector3(100f, 160f, 0f);

        private readonly Vector3 EVENT_PLAYER_CLASS_INFORMATION_POSITION_2 = new Vector3(100f, 230f, 0f);

        private readonly Vector3 EVENT_PLAYER_CROSS_CLASS_INFORMATION_POSITION_1 = new Vector3(90f, 150f, 0f);

        private readonly Vector3 EVENT_PLAYER_CROSS_CLASS_INFORMATION_POSITION_2 = new Vector3(90, 210f, 0f);

        private readonly Vector3 EVENT_ENEMY_CLASS_INFORMATION_POSITION = new Vector3(-125, -120f, 0f);

        private readonly Vector3 EVENT_ENEMY_CROSS_CLASS_INFORMATION_POSITION_1 = new Vector3(-125, -180f, 0f);

        private readonly Vector3 EVENT_ENEMY_CROSS_CLASS_INFORMATION_POSITION_2 = new Vector3(-125, -126f, 0f);

        /// <summary>
        /// Vertical offsets for the panel collider's centre: the enemy panel's centre moves 10 up
        /// and the player panel's centre moves 10 down.
        /// </summary>
        private readonly float ENEMY_COLLIDER_OFFSET = 10;

        private readonly float PLAYER_COLLIDER_OFFSET = -10;

        protected readonly Vector3 ENEMY_HANDCOUNT_POSITION = new Vector3(-125f, -40f, 0f);

        protected readonly Vector3 ENEMY_CLASS_INFORMATION_POSITION = new Vector3(-125f, -106f, 0f);

        protected readonly Vector3 ENEMY_CROSS_CLASS_INFORMATION_POSITION_1 = new Vector3(-125f, -152f, 0f);

        protected readonly Vector3 ENEMY_CROSS_CLASS_INFORMATION_POSITION_2 = new Vector3(-125f, -92f, 0f);

        /// <summary>
        /// Text placed on the hand counter when it is first built, before any hand event updates
        /// it.
        /// </summary>
        protected readonly int FIRST_HAND_COUNT = 3;

        /// <summary>
        /// Alert popup placement and sizes; AlertReset reapplies all of them each time the alert is
        /// shown.
        /// </summary>
        protected readonly Vector3 PLAYER_ALERT_POSITION = new Vector3(155f, 65f, 0);

        protected readonly Vector3 ENEMY_ALERT_POSITION = new Vector3(-155, -65f, 0);

        protected readonly Vector3 PLAYER_ALERT_LABEL_POSITION = new Vector3(-0, 0f, 0);

        protected readonly Vector3 ENEMY_ALERT_LABEL_POSITION = new Vector3(0, 0f, 0);

        protected readonly Vector2 ALERT_SIZE = new Vector2(505, 60f);

        protected readonly Vector2 ALERT_LABEL_SIZE = new Vector2(462, 28f);

        /// <summary>
        /// The player this widget reports on.
        /// </summary>
        protected readonly BattlePlayerBase _selfBattlePlayer;

        /// <summary>
        /// View of the same player; its IsTouchable result gates alerts and CanShowOtherInfo.
        /// </summary>
        protected IBattlePlayerView _selfBattlePlayerView;

        /// <summary>
        /// Set through SetIsSelect and SetInCardFocus; if either flag is true, CanShowOtherInfo is
        /// false.
        /// </summary>
        protected bool _isSelectNow = false;
		protected bool _inCardFocus = false;
		/// <summary>
		/// The class-specific panel. It stays null until a subclass's LoadResources step builds it,
		/// and most base methods skip it while it is null.
		/// </summary>
		protected GameObject _infomationUI;

		/// <summary>
		/// Alert popup, created lazily by AlertReset as a child of _infomationUI and reset to null
		/// each time the base LoadResources step runs.
		/// </summary>
		protected GameObject _alertObject;

		protected UILabel _alertlabel;

		protected UISprite _alertSprite;

		/// <summary>
		/// Hand counter. It is built only for a widget whose _orderNum is below 2, so other widgets
		/// keep it null and skip every hand-count update.
		/// </summary>
		protected GameObject _handCount;

		protected UILabel _handCountLabel;

        protected UISprite _handCountIcon;

        protected WizardUIButton _informationButton;

		/// <summary>
		/// Slot of this widget among the _totalInfoNum widgets on the same side; 1 selects the
		/// first slot.
		/// </summary>
		protected int _orderNum;

        protected int _totalInfoNum;

		/// <summary>
		/// True while a subclass's alert is open; the panel's press handler reads it to toggle
		/// between ShowAlert and HideAlert.
		/// </summary>
		public bool _isShowAlert = false;

        /// <summary>
        /// ShowAlert clears this and sets it back to true after a 0.1 delay, so it stays false for
        /// a moment after the alert opens.
        /// </summary>
        public bool _allowClose = false;

        /// <summary>
        /// Rank-battle activity image inside the hand counter; UpdateHandCardCount shows or hides
        /// it.
        /// </summary>
        private UITexture TextureActivity;

        /// <summary>
        /// True only when the player view is touchable, the information button is enabled, and
        /// neither selection nor card focus is active. It dereferences _informationButton, so that
        /// field must be assigned before this property is read.
        /// </summary>
        protected bool CanShowOtherInfo
        {
            get
            {
                return _selfBattlePlayerView.IsTouchable() && _informationButton.isEnabled && !_isSelectNow && !_inCardFocus;
            }
        }
        public virtual GameObject GetInfomationUI()
        {
            return _infomationUI;
        }

		public ClassInfomationUIBase(BattlePlayerBase battlePlayerBase, IBattlePlayerView battlePlayerView, int orderNum, int totalInfoNum)
		{
			_selfBattlePlayer = battlePlayerBase;
            _selfBattlePlayerView = battlePlayerView;
            _orderNum = orderNum;
            _totalInfoNum = totalInfoNum;
		}

        /// <summary>
        /// Refreshes the count before showing the counter so it never appears with a stale number.
        /// The counter stays hidden while AlwaysShowStatusPanel is on, but the panel is activated
        /// either way; playEffect is not read here.
        /// </summary>
        public virtual void ShowInfomation(bool playEffect = true)
		{
            UpdateHandCardCount(_selfBattlePlayer);
            if (!BattlePlayerViewBase.AlwaysShowStatusPanel && _handCount != null)
            {
                _handCount.SetActive(true);
            }
            
            if (_infomationUI != null)
            {
                _infomationUI.SetActive(true);
            }
		}

        /// <summary>
        /// Hides only the hand counter; the subclasses also hide _infomationUI.
        /// </summary>
        public virtual void HideInfomation()
		{
            if (_handCount != null)
			{
				_handCount.SetActive(false);
			}
		}
        
        public virtual void HideOtherInfomation()
        {
            HideAlert();
        }

        /// <summary>
        /// Repositions the panel first. If no hand counter exists it returns early, so on such
        /// widgets the panel is repositioned but not activated here. Otherwise the counter is
        /// hidden under AlwaysShowStatusPanel, or refreshed and shown when that flag is off.
        /// </summary>
        public void UpdateStatusPanelOnBattle(bool isPlayer)
        {
            SetClassInformationUiPosition(isPlayer);

            if (_handCount == null)
            {
                return;
            }

            if (BattlePlayerViewBase.AlwaysShowStatusPanel)
            {
                _handCount.SetActive(false);
            }
            else
            {
                UpdateHandCardCount(_selfBattlePlayer);
                _handCount.SetActive(true);
            }

            if (_infomationUI != null)
            {
                _infomationUI.SetActive(true);
            }
        }

        public void SetClassInformationUiPosition(bool isPlayer)
        {
            if (_infomationUI == null)
            {
                return;
            }

            _infomationUI.transform.localPosition = GetClassInfomationPosition(isPlayer);
        }

        /// <summary>
        /// Picks a position constant by three tests in order: AlwaysShowStatusPanel, then side,
        /// then whether the side has more than one widget. Example: flag off, player side,
        /// _totalInfoNum 2 and _orderNum 1 give (100, 90, 0). Any order other than 1 takes the _2
        /// slot, and a lone enemy widget always gets a single position regardless of order.
        /// </summary>
        protected Vector3 GetClassInfomationPosition(bool isPlayer)
        {
            if (BattlePlayerViewBase.AlwaysShowStatusPanel)
            {
                if (isPlayer)
                {
                    if (_totalInfoNum > 1)
                    {
                        return _orderNum == 1 ? EVENT_PLAYER_CROSS_CLASS_INFORMATION_POSITION_1
                                              : EVENT_PLAYER_CROSS_CLASS_INFORMATION_POSITION_2;
                    }
                    else
                    {
                        return _orderNum == 1 ? EVENT_PLAYER_CLASS_INFORMATION_POSITION_1
                                              : EVENT_PLAYER_CLASS_INFORMATION_POSITION_2;
                    }
                }
                else
                {
                    if (_totalInfoNum > 1)
                    {
                        return _orderNum == 1 ? EVENT_ENEMY_CROSS_CLASS_INFORMATION_POSITION_1
                                              : EVENT_ENEMY_CROSS_CLASS_INFORMATION_POSITION_2;
                    }
                    else
                    {
                        return EVENT_ENEMY_CLASS_INFORMATION_POSITION;
                    }
                }
            }
            else
            {
                if (isPlayer)
                {
                    if (_totalInfoNum > 1)
                    {
                        return _orderNum == 1 ? PLAYER_CROSS_CLASS_INFORMATION_POSITION_1
                                              : PLAYER_CROSS_CLASS_INFORMATION_POSITION_2;
                    }
                    else
                    {
                        return _orderNum == 1 ? PLAYER_CLASS_INFOMATION_POSITION_1
                                              : PLAYER_CLASS_INFOMATION_POSITION_2;
                    }
                }
                else
                {
                    if (_totalInfoNum > 1)
                    {
                        return _orderNum == 1 ? ENEMY_CROSS_CLASS_INFORMATION_POSITION_1
                                              : ENEMY_CROSS_CLASS_INFORMATION_POSITION_2;
                    }
                    else
                    {
                        return ENEMY_CLASS_INFORMATION_POSITION;
                    }
                }
            }
        }

        /// <summary>
        /// Only the collider's centre moves; its size stays as the prefab set it.
        /// </summary>
        protected void SetInformationColliderOffset(BoxCollider collider, bool isPlayer)
        {
            if (isPlayer)
            {
                collider.center = Vector3.up * PLAYER_COLLIDER_OFFSET;
            }
            else
            {
                collider.center = Vector3.up * ENEMY_COLLIDER_OFFSET;
            }

            return;
        }

        /// <summary>
        /// Base step of showing an alert: it clears _allowClose and schedules it back to true after
        /// 0.1, running on UIManager's coroutine host. Subclasses call this and handle the popup
        /// itself.
        /// </summary>
        protected virtual void ShowAlert()
        {
            _allowClose = false;
            UIManager.GetInstance().StartCoroutine(Timer.DelayMethod(0.1f, () => _allowClose = true));
        }

        /// <summary>
        /// Empty in the base class; subclasses that own an alert deactivate it here.
        /// </summary>
        protected virtual void HideAlert()
        {
        }

        /// <summary>
        /// Builds the popup on first use as a child of GetInfomationUI(), so the panel must already
        /// exist; later calls reuse the same popup. Every call reactivates it, places it by side,
        /// resizes the sprite and label, and sets the label from the SystemText key in text,
        /// shrinking the text to fit.
        /// </summary>
        protected void AlertReset(string text)
        {
            if (_alertObject == null)
            {
                _alertObject = NGUITools.AddChild(GetInfomationUI(), GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/ClassInfomationAlert"));
                _alertObject.layer = LayerMask.NameToLayer("Loading");
                _alertlabel = _alertObject.transform.Find("Label").GetComponent<UILabel>();
                _alertSprite = _alertObject.transform.GetComponent<UISprite>();

                BoxCollider collider = _alertObject.transform.GetComponent<BoxCollider>();
                if (collider != null)
                {
                    // Keeps the tap area the same size as the drawn sprite.
                    collider.size = new Vector3(ALERT_SIZE.x, ALERT_SIZE.y, 1);
                }
            }

            _alertObject.SetActive(true);
            _alertObject.transform.localPosition = _selfBattlePlayer.IsPlayer ? PLAYER_ALERT_POSITION : ENEMY_ALERT_POSITION;
            _alertSprite.width = (int)ALERT_SIZE.x;
            _alertSprite.height = (int)ALERT_SIZE.y;
            _alertlabel.pivot = _selfBattlePlayer.IsPlayer ? UIWidget.Pivot.Center : UIWidget.Pivot.Center;
            _alertlabel.transform.localPosition = _selfBattlePlayer.IsPlayer ? PLAYER_ALERT_LABEL_POSITION : ENEMY_ALERT_LABEL_POSITION;
            _alertlabel.width = (int)ALERT_LABEL_SIZE.x;
            _alertlabel.height = (int)ALERT_LABEL_SIZE.y;
            _alertlabel.text = Data.SystemText.Get(text);
            _alertlabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            // The label's depth is one above the sprite's, so the text draws on top.
            _alertSprite.depth = 30;
            _alertlabel.depth = 31;
            return;
        }

        /// <summary>
        /// Only a widget whose _orderNum is below 2 builds the hand counter; others return NullVfx
        /// and leave _handCount null. The build runs inside the returned Vfx, so subclasses can
        /// sequence it before their own loading.
        /// </summary>
        public virtual VfxBase LoadResources(Transform parent, bool isPlayer)
		{
            return _orderNum < 2 ? InstantVfx.Create(() =>
			{
                GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/HandCount");
                GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/ClassInfomationAlert");

                // Drops any previous alert reference so that AlertReset creates a new popup under
                // the new panel.
                _alertObject = null;
                _handCount = NGUITools.AddChild(parent.gameObject, GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/HandCount"));
                _handCount.transform.localPosition = isPlayer ? PLAYER_HANDCOUNT_POSITION : ENEMY_HANDCOUNT_POSITION;

                _handCountLabel = _handCount.transform.Find("Label").gameObject.GetComponent<UILabel>();
                _handCountIcon = _handCount.transform.Find("Icon").gameObject.GetComponent<UISprite>();
                
                _handCountLabel.text = FIRST_HAND_COUNT.ToString();
                
                TextureActivity = _handCount.transform.Find("TextureActivity").gameObject.GetComponent<UITexture>();

                List<GameObject> handCountList = new List<GameObject>();
                handCountList.Add(_handCount);
                // Registers the counter's atlas with the UI manager, then keeps the counter hidden
                // until ShowInfomation or UpdateStatusPanelOnBattle shows it.
                UIManager.GetInstance().AttachAtlas(handCountList, true);
                _handCount.SetActive(false);
			}) : NullVfx.GetInstance();
		}

        /// <summary>
        /// Every handler just recounts the hand; the cemetery event expects a VfxBase return, hence
        /// the NullVfx. Handlers are added on each call, so calling this twice for one player runs
        /// each update twice.
        /// </summary>
        public virtual void SetUpEvent(BattlePlayerBase player)
		{
            player.OnAddPlayCardAfterEvent += () => { UpdateHandCardCount(player); };
            player.OnAddHandCardAfterEvent += () => { UpdateHandCardCount(player); };
            player.OnAddBanishAfterEvent += (_) => { UpdateHandCardCount(player); };
            player.OnAddUniteAfterEvent += (_) => { UpdateHandCardCount(player); };
            player.OnAddCemeteryAfterEvent += () => { UpdateHandCardCount(player); return NullVfx.GetInstance(); };
		}
        
        /// <summary>
        /// Deactivating and then reactivating an object reruns its components' OnDisable and
        /// OnEnable, which refreshes their display. The hand counter ends hidden when
        /// AlwaysShowStatusPanel is on.
        /// </summary>
        public virtual void Recovery()
        {
            if (_handCount != null)
            {
                _handCount.SetActive(false);
                if (!BattlePlayerViewBase.AlwaysShowStatusPanel)
                {
                    _handCount.SetActive(true);
                }
            }

            if (_infomationUI != null)
            {
                _infomationUI.SetActive(false);
                _infomationUI.SetActive(true);
            }
        }

        /// <summary>
        /// Example: 6 or 10 cards give HAND_COUNT_S, 7 or 8 give HAND_COUNT_M, and 9 gives
        /// HAND_COUNT_L.
        /// </summary>
        public static Color GetHandCardCountColor(int handCardCount)
        {
            if (handCardCount >= 7 && handCardCount < 9)
            {
                return HAND_COUNT_M;
            }
            else if (handCardCount == 9)
            {
                return HAND_COUNT_L;
            }

            return HAND_COUNT_S;
        }
        
        /// <summary>
        /// Writes the hand size to the label and tints both the label and the icon. In a rank
        /// battle with a non-empty RankBattleMyImg it also shows the activity texture, loading the
        /// player's or the enemy's image path by this widget's side and placing it at the bottom or
        /// top offset. In every other case the texture is hidden.
        /// </summary>
        private void UpdateHandCardCount(BattlePlayerBase battlePlayer)
        {
            if (this._handCount != null)
            {
                this._handCountLabel.text = battlePlayer.HandCardList.Count.ToString();
                Color color = GetHandCardCountColor(battlePlayer.HandCardList.Count);
                this._handCountLabel.color = color;
                this._handCountIcon.color = color;

                var tex = NtActivityManager.GetInstance();
                var bt_type = GameMgr.GetIns().GetDataMgr().m_BattleType;
                if (!string.IsNullOrEmpty(tex.RankBattleMyImg) && bt_type == DataMgr.BattleType.RankBattle)
                {
                    MonoUtils.SetActive(TextureActivity, true);
                    var path = _selfBattlePlayer.IsPlayer ? tex.RankBattleMyImg : tex.RankBattleEnemyImg;
                    TextureActivity.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(
                                                           Cute.Toolbox.ResourcesManager.GetAssetTypePath(
                                                               path, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true, false) as Texture;
                    TextureActivity.transform.localPosition = _selfBattlePlayer.IsPlayer ? TEX_ACTIVITY_BOTTOM : TEX_ACTIVITY_TOP;
                }
                else
                {
                    MonoUtils.SetActive(TextureActivity, false);
                }

            }
        }

        public void SetIsSelect(bool flg)
        {
            _isSelectNow = flg;
        }

        public void SetInCardFocus(bool flg)
        {
            _inCardFocus = flg;
        }

        public  virtual void SetTouchable(bool flag)
        {
            if (_informationButton != null)
            {
                _informationButton.isEnabled = flag;
            }
        }

        /// <summary>
        /// Returns a new list of every card whose normal template object is not on layer 31, in
        /// input order; an empty input gives an empty list.
        /// </summary>
        protected List<BattleCardBase> SelectOtherInfoTarget(List<BattleCardBase> cards)
        {
            List<BattleCardBase> ret = new List<BattleCardBase>();
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].BattleCardView.CardTemplate.CardNormalTemp.gameObject.layer != 31)
                {
                    ret.Add(cards[i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Public entry to the protected HideAlert, so outside code can close the alert.
        /// </summary>
        public void HideAlertExternal()
        {
            HideAlert();
        }

        /// <summary>
        /// Opens an info panel through BattlePlayerView.CreateInfoPanel with the Nt_Battle_035 key
        /// and the given text lines.
        /// </summary>
        public void ShowClassDetailInformation(List<string> info)
        {
            BattlePlayerView.CreateInfoPanel("Nt_Battle_035", info, null);
        }
	}
}
