using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One menu of the home screen (battle, card, solo play): its card panels and their animation,
/// and the moves that swap the panels for a sub menu.
/// </summary>
public class MyPageItem : MonoBehaviour
{
	/// <summary>Where a pressed card panel moves to when its sub menu opens.</summary>
	public static readonly Vector3 CARD_POS_MENU_LEFT = new Vector3(-367, 0, 0);

	/// <summary>How far right a sub menu starts before sliding in.</summary>
	public const float APPEAR_OFFSET_X = 400f;

	/// <summary>Seconds of the slide and fade animations.</summary>
	public const float ANIMATION_TIME = 0.2f;

	[SerializeField]
	protected MyPageCardPanel[] _cardPanelList = new MyPageCardPanel[0];

	private readonly Dictionary<GameObject, Vector3> _defaultPositions = new Dictionary<GameObject, Vector3>();

	protected MyPageMenu Parent { get; private set; }

	protected TopBar TopBar
	{
		get { return Parent.TopBar; }
	}

	public MyPageCardPanel[] CardPanelList
	{
		get { return _cardPanelList; }
	}

	protected CardAnimation CardAnimation { get; private set; }

	protected bool IsCardMoving
	{
		get { return CardAnimation.IsMoving; }
	}

	/// <summary>True while a sub menu is open: the footer's tab of this item then leads back to the item's top.</summary>
	public bool IsEnableFooterCurrentMenu { get; protected set; }

	/// <summary>Called once by the menu before the item is first shown.</summary>
	public virtual void Initialize(MyPageMenu parent)
	{
		Parent = parent;
		CardAnimation = GetComponent<CardAnimation>() ?? gameObject.AddComponent<CardAnimation>();
		SaveCardPanelDefaultPosition();
	}

	/// <summary>Shows the item's top: its card panels.</summary>
	public virtual void Show(bool skipCardAnimation = false)
	{
		gameObject.SetActive(true);
		IsEnableFooterCurrentMenu = false;
		if (skipCardAnimation) {
			CardAnimation.SkipMoveAnimation();
		}
	}

	public virtual void OnClose()
	{
		CardAnimation.StopMove();
		gameObject.SetActive(false);
	}

	/// <summary>The home screen's data came: the panels show their maintenance again, and the item's top, if shown, is laid out from the data.</summary>
	public virtual void OnMyPageInfoReceive()
	{
		foreach (MyPageCardPanel panel in _cardPanelList) {
			panel.CheckMaintenanceType();
		}
		if (gameObject.activeSelf && !IsEnableFooterCurrentMenu) {
			Show(true);
		}
	}

	/// <summary>Disables button under a maintenance plate while isMaintenance; returns the plate, made on first need.</summary>
	protected static CardPanelMaintenancePlate SetMaintenanceVisible(bool isMaintenance, UIButton button, CardPanelMaintenancePlate plate, int depth)
	{
		if (isMaintenance && plate == null) {
			plate = CardPanelMaintenancePlate.Create(button.gameObject, depth);
		}
		if (plate != null) {
			plate.gameObject.SetActive(isMaintenance);
		}
		button.isEnabled = !isMaintenance;
		return plate;
	}

	protected void SaveDefaultPosition(GameObject go)
	{
		_defaultPositions[go] = go.transform.localPosition;
	}

	protected void RestoreDefaultPosition(GameObject go)
	{
		Vector3 position;
		if (_defaultPositions.TryGetValue(go, out position)) {
			go.transform.localPosition = position;
		}
	}

	protected void SaveCardPanelDefaultPosition()
	{
		foreach (MyPageCardPanel panel in _cardPanelList) {
			SaveDefaultPosition(panel.gameObject);
		}
	}

	protected void RestoreCardPanelPosition()
	{
		foreach (MyPageCardPanel panel in _cardPanelList) {
			RestoreDefaultPosition(panel.gameObject);
		}
	}

	/// <summary>Shows the active card panels, faded in, in the card animation.</summary>
	protected void StartCardPanelAppearAnimation()
	{
		List<GameObject> panels = new List<GameObject>();
		for (int i = 0; i < _cardPanelList.Length; i++) {
			MyPageCardPanel panel = _cardPanelList[i];
			panel.Index = i;
			if (!panel.gameObject.activeSelf) {
				continue;
			}
			panels.Add(panel.gameObject);
			Fade(panel.gameObject, 0f, 1f);
		}
		CardAnimation.SetCardPanelList(panels.ToArray());
	}

	/// <summary>Slides the pressed panel to the left, where it heads its sub menu.</summary>
	protected void MoveCardPanelLeftPosition(GameObject go)
	{
		TweenPosition tween = UITweener.Begin<TweenPosition>(go, ANIMATION_TIME);
		tween.from = go.transform.localPosition;
		tween.to = CARD_POS_MENU_LEFT;
	}

	protected void FadeOutCardPanel(MyPageCardPanel panel)
	{
		Fade(panel.gameObject, 1f, 0f);
	}

	/// <summary>Fades the panel out, then hides it.</summary>
	protected void FadeOutCardPanelAndNonActive(MyPageCardPanel panel)
	{
		FadeOutCardPanel(panel);
		panel.gameObject.SetActive(false);
	}

	/// <summary>Slides go in from the right to where it is.</summary>
	protected void AppearAnimationFromRight(GameObject go)
	{
		Vector3 to = go.transform.localPosition;
		TweenPosition tween = UITweener.Begin<TweenPosition>(go, ANIMATION_TIME);
		tween.from = to + new Vector3(APPEAR_OFFSET_X, 0, 0);
		tween.to = to;
		tween.Sample(0f, false);
	}

	/// <summary>Shows sprite fully again and drops the fade tweens left on it.</summary>
	protected void ResetAlphaAndRemoveTween(UISprite sprite)
	{
		if (sprite == null) {
			return;
		}
		sprite.alpha = 1f;
		foreach (TweenAlpha tween in sprite.GetComponents<TweenAlpha>()) {
			Destroy(tween);
		}
	}

	/// <summary>Stops the iTween moves running on go.</summary>
	protected void RemoveITween(GameObject go)
	{
		iTween.Stop(go);
	}

	/// <summary>Fades tween's object out, then runs onFinish.</summary>
	protected static void FadeOutObject(UITweenAlpha tween, System.Action onFinish)
	{
		tween.duration = ANIMATION_TIME;
		tween.from = 1f;
		tween.to = 0f;
		tween.SetOnFinished(() => onFinish());
		tween.PlayPingPong(false);
	}

	private static void Fade(GameObject go, float from, float to)
	{
		TweenAlpha tween = UITweener.Begin<TweenAlpha>(go, ANIMATION_TIME);
		tween.from = from;
		tween.to = to;
		tween.Sample(0f, false);
	}
}
