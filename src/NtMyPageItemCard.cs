/*
 * Runs the card menu on the my-page, whose panels lead to the card list, rotation and unlimited
 * deck editing, crossover decks and a deck-edit submenu. Awake picks which panels appear depending
 * on whether any crossover period is active. Outside such a period it rebinds the deck buttons to
 * the panel buttons. Each Show resets button states and click handlers, then asks for the card
 * first tips. That callback can start a guided mode that disables all but the deck button and
 * attaches a tap effect. The mode ends when the rotation deck is opened and a player preference is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class NtMyPageItemCard : MyPageItem
{
	[SerializeField]
	private UIButton _deckButton;

	[SerializeField]
	private UIButton _crossoverButton;

	[SerializeField]
	private UIButton _deckUnlimiteButton;

	[SerializeField]
	private UIButton _cardListButton;

	[SerializeField]
	private GameObject _deckEditMenuRoot;

	[SerializeField]
	private UIButton _cardEditorButton;

	[SerializeField]
	private UITexture _deckTex;

	[SerializeField]
	private UITexture _cardListTex;

	[SerializeField]
	private UITexture _deckUnlimiteTex;

	[SerializeField]
	private MyPageCardPanel _cardListCardPanel;

	[SerializeField]
	private MyPageCardPanel _deckEditorCardPanel;

	[SerializeField]
	private MyPageCardPanel _deckCardPanel;

	[SerializeField]
	private MyPageCardPanel _deckUnlimitedCardPanel;

	/// <summary>
	/// The guide's tap effect. It is destroyed when this component is disabled or when the rotation
	/// deck is opened.
	/// </summary>
	private Effect _firstTipsEffect;

	/// <summary>
	/// Index passed to CardAnimation.OnClicked; unlimited and crossover pass 1, and rotation and
	/// the deck button pass 2.
	/// </summary>
	private const int CARD_INDEX_CARD_LIST = 0;

	private const int CARD_INDEX_UNLIMITED = 1;

	private const int CARD_INDEX_DECK = 2;

	[SerializeField]
	private global::Zenvalor.NtDeckPage _ntDeckPage;

	private global::Zenvalor.NtDeckPage mNtDeckPage;

	public override void Initialize(MyPageMenu parent)
	{
		base.Initialize(parent);
		// Saved once so each Show can return the submenu to its starting position after animations
		// have moved it.
		SaveDefaultPosition(_deckEditMenuRoot);
	}

	public override void Show(bool skipCardAnimation = false)
	{
		base.Show(skipCardAnimation);
		_deckEditMenuRoot.SetActive(false);
		RestoreCardPanelPosition();
		StartCardPanelAppearAnimation();
		ResetButtons();
		// Each list is cleared before adding so repeated Show calls do not stack handlers and fire
		// one click several times.
		_deckButton.onClick.Clear();
		_deckButton.onClick.Add(new EventDelegate(delegate
		{
			OnPushDeckEditRotation();
		}));
		_deckUnlimiteButton.onClick.Clear();
		_deckUnlimiteButton.onClick.Add(new EventDelegate(delegate
		{
			OnPushDeckEditUnlimited();
		}));
		_cardListButton.onClick.Clear();
		_cardListButton.onClick.Add(new EventDelegate(delegate
		{
			OnPushCardListButton();
		}));
		_crossoverButton.onClick.Clear();
		_crossoverButton.onClick.Add(new EventDelegate(delegate
		{
			OnPushCrossOver();
		}));
		_cardEditorButton.onClick.Clear();
		_cardEditorButton.onClick.Add(new EventDelegate(delegate
		{
			GoToCardDeck();
		}));
		RestoreDefaultPosition(_deckEditMenuRoot);
		// OnSecondTutorialGuid is the callback for the card tips.
		UIManager.GetInstance().CheckFirstTips(Wizard.FirstTips.TipsType.Card, OnSecondTutorialGuid);
	}

	private void ResetButtons()
	{
		_deckButton.enabled = true;
		_cardListButton.enabled = true;
		_deckUnlimiteButton.enabled = true;
		_crossoverButton.enabled = true;
		_cardEditorButton.enabled = true;
		_cardListTex.color = new Color(1f, 1f, 1f, 1f);
		_deckUnlimiteTex.color = new Color(1f, 1f, 1f, 1f);
	}

	private void OnSecondTutorialGuid()
	{
		// The guide runs only while this preference is unset; OnPushDeckEditRotation sets it.
		if (!PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE))
		{
			_deckButton.enabled = true;
			_cardListButton.enabled = false;
			_deckUnlimiteButton.enabled = false;
			_crossoverButton.enabled = false;
			_cardEditorButton.enabled = false;
			// Half-grey marks the disabled textures; ResetButtons restores full white.
			_cardListTex.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			_deckUnlimiteTex.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			// During a crossover period the guide opens the deck submenu straight away.
			if (Wizard.Data.Crossover.IsWithinAnyPeriod)
			{
				GoToCardDeck();
			}
			// After the effect data loads, the tap effect is placed at the deck button's world
			// position and parented to it so it moves with the button.
			GameMgr.GetIns().GetEffectMgr().InitCommonEffect("Json/EffectTutorialData", true, false, false, delegate
			{
				Vector3 vector = _deckButton.transform.TransformPoint(0f, 0f, 0f);
				_firstTipsEffect = GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, vector, MyPageItemSoroPlay.EFFECT_ROTATION, -1);
				_firstTipsEffect.Play(vector, MyPageItemSoroPlay.EFFECT_ROTATION);
				_firstTipsEffect.transform.parent = _deckButton.transform;
				_firstTipsEffect.gameObject.SetLayer(base.gameObject.layer, true);
			});
		}
	}

	private void OnDisable()
	{
		// Stops the tap effect from outliving the menu when it is disabled.
		if (_firstTipsEffect != null)
		{
			UnityEngine.Object.Destroy(_firstTipsEffect.gameObject);
		}
	}

	private void OnPushDeckButton()
	{
		if (!IsCardMoving)
		{
			Parent.SetDefaultBackButtonHandler();
			CardAnimation.OnClicked(2, true);
		}
	}

	/// <summary>
	/// Waits both for the tips dialog to close and for the effect data to load. Loading runs during
	/// the first wait, so the order of the two waits does not matter.
	/// </summary>
	private IEnumerator FirstTipsCoroutine(Wizard.FirstTips.TipsType type)
	{
		bool finishLoad = false;
		GameMgr.GetIns().GetEffectMgr().InitCommonEffect("Json/EffectTutorialData", true, false, false, delegate
		{
			finishLoad = true;
		});
		while (Wizard.FirstTips.IsFirstTipsOpen(type))
		{
			yield return null;
		}
		while (!finishLoad)
		{
			yield return null;
		}
	}

	private void SetDeckTutorialMode(bool isTutorial)
	{
		Footer footer = UIManager.GetInstance()._Footer;
		for (int i = 0; i < footer._underButtons.Length; i++)
		{
			// Every footer button is disabled in tutorial mode; the back button is disabled either
			// way.
			footer.SetButtonEnable(i, !isTutorial);
		}
		UIManager.SetObjectToGrey(TopBar.gameObject, isTutorial, null, true);
		TopBar.SetBackButtonEnable(false);
	}

	private void OnPushCardListButton()
	{
		if (!IsCardMoving)
		{
			CardAnimation.OnClicked(0, true);
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CardAllList, null, null);
		}
	}

	private void ShowDeckMenu()
	{
		IsEnableFooterCurrentMenu = true;
		Parent.SetBackButtonEnable();
		TopBar.SetTitleLabel(Wizard.Data.SystemText.Get("MyPage_0014"));
		FadeOutCardPanelAndNonActive(_cardListButton.GetComponent<MyPageCardPanel>());
		_deckEditMenuRoot.SetActive(true);
		RestoreDefaultPosition(_deckEditMenuRoot);
		AppearAnimationFromRight(_deckEditMenuRoot);
	}

	private void OnPushDeckEditUnlimited()
	{
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
		// The global format, the deck list format and the scene parameter all receive the same
		// format.
		Wizard.Data.CurrentFormat = Format.Unlimited;
		DeckListUI.ntSetFormat(Format.Unlimited);
		UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtDeckPage, null, new Wizard.DeckListUIParam(Format.Unlimited, null));
		CardAnimation.OnClicked(1, true);
	}

	private void OnPushDeckEditRotation()
	{
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
		Wizard.Data.CurrentFormat = Format.Rotation;
		DeckListUI.ntSetFormat(Format.Rotation);
		UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtDeckPage, null, new Wizard.DeckListUIParam(Format.Rotation, null));
		CardAnimation.OnClicked(2, true);
		if (_firstTipsEffect != null)
		{
			UnityEngine.Object.Destroy(_firstTipsEffect.gameObject);
		}
		ResetButtons();
		// Marks the guide as done so later Show calls skip guided mode.
		PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
	}

	private void OnPushCrossOver()
	{
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
		// Outside every crossover period only a notice dialog opens, and the scene stays
		// unchanged.
		if (!Wizard.Data.Crossover.IsWithinAnyPeriod)
		{
			DialogBase dialogBase = UIManager.GetInstance().CreateDialogClose(false);
			dialogBase.SetTitleLabel(Wizard.Data.SystemText.Get("Nt_Common_009"));
			dialogBase.SetText(Wizard.Data.SystemText.Get("Nt_Common_010"), false);
			dialogBase.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			dialogBase.SetButtonText(Wizard.Data.SystemText.Get("Common_0003"), null, null, null);
			dialogBase.onPushButton1 = delegate
			{
				dialogBase.Close();
			};
		}
		else
		{
			Wizard.Data.CurrentFormat = Format.Crossover;
			DeckListUI.ntSetFormat(Format.Crossover);
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtDeckPage, null, new Wizard.DeckListUIParam(Format.Crossover, null));
			CardAnimation.OnClicked(1, true);
		}
	}

	public void GoToCardDeck()
	{
		// Slides the deck editor panel left and fades the card list before the submenu animates in
		// from the right.
		MoveCardPanelLeftPosition(_deckEditorCardPanel.gameObject);
		FadeOutCardPanelAndNonActive(_cardListCardPanel);
		ShowDeckMenu();
	}

	private void Awake()
	{
		ResetShowCardAni();
	}

	private void ReseConstructAni()
	{
		_cardPanelList = mNtDeckPage._cardPanelList;
		CardAnimation.SetCardFloatPos(0f, -178f, 4f);
	}

	private void ResetShowCardAni()
	{
		// In a crossover period there are two panels with the card list at x 203. Otherwise there
		// are three panels with the card list at x -367, and the deck buttons are replaced by the
		// buttons on the deck panels, overriding the inspector values.
		bool isWithinAnyPeriod = Wizard.Data.Crossover.IsWithinAnyPeriod;
		if (isWithinAnyPeriod)
		{
			_cardPanelList = new MyPageCardPanel[2] { _cardListCardPanel, _deckEditorCardPanel };
			_cardListCardPanel.transform.localPosition = new Vector3(203f, 0f, 0f);
		}
		else
		{
			_cardPanelList = new MyPageCardPanel[3] { _cardListCardPanel, _deckUnlimitedCardPanel, _deckCardPanel };
			_cardListCardPanel.transform.localPosition = new Vector3(-367f, 0f, 0f);
			_deckButton = _deckCardPanel.gameObject.transform.GetComponent<UIButton>();
			_deckUnlimiteButton = _deckUnlimitedCardPanel.gameObject.transform.GetComponent<UIButton>();
		}
		// Either the deck editor panel is shown, or the rotation and unlimited panels are shown,
		// never both.
		_deckEditorCardPanel.gameObject.SetActive(isWithinAnyPeriod);
		_deckCardPanel.gameObject.SetActive(!isWithinAnyPeriod);
		_deckUnlimitedCardPanel.gameObject.SetActive(!isWithinAnyPeriod);
	}
}
