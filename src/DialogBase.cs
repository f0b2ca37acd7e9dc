using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dialog over the current screen: a title, a text, an optional content object and a row of
/// buttons. Pressing a button runs its delegate, sends its return message, and closes the dialog
/// unless that button is marked not to.
/// </summary>
public partial class DialogBase : MonoBehaviour
{
	public enum Size
	{
		S,
		M,
		L,
		XL,
		CardEditSize,
	}

	public enum ButtonType
	{
		OK,
		Blue,
		Gray,
		Cancel,
	}

	/// <summary>Each layout names its buttons from left to right.</summary>
	/// <summary>An icon on a button.</summary>
	public enum NTButtonIconType
	{
		None,
		QRCode,
	}

	public enum ButtonLayout
	{
		NONE,
		OkBtn,
		CloseBtn,
		DecisionBtn,
		BackToTitleBtn,
		BlueBtn_CancelBtn,
		BlueBtn_GrayBtn,
		BlueBtn_RedBtn,
		RedBtn_CancelBtn,
		OkBtn_CancelBtn,
		GrayBtn_GrayBtn,
		GrayBtn_CancelBtn_BlueBtn,
		GrayBtn_GrayBtn_BlueBtn,
		DecisionBtn_QRCodeJoin,
	}

	/// <summary>True while the dialog shows no close button.</summary>
	public bool isNotCloseWindowButton {
		get { return !closeButton.gameObject.activeSelf; }
		set { closeButton.gameObject.SetActive(!value); }
	}

	public bool isNotCloseWindowButton1;
	public bool isNotCloseWindowButton2;

	public Action OnClose;

	/// <summary>Run when the dialog starts to close, before OnClose.</summary>
	public Action OnCloseStart;

	/// <summary>The sound played when the dialog opens.</summary>
	public Se.TYPE OpenSe = Se.TYPE.SYS_BTN_DECIDE;

	public int BackViewLayer { get; private set; }
	public int PanelSortingOrder { get; private set; }

	/// <summary>Run when the first (left) or second button is pressed.</summary>
	public Action onPushButton1;
	public Action onPushButton2;

	/// <summary>Run when the dialog closes with no button pressed.</summary>
	public Action onCloseWithoutSelect;

	/// <summary>The sounds of the first, second and third buttons.</summary>
	public Se.TYPE ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE;
	public Se.TYPE ClickSe_Btn2 = Se.TYPE.SYS_BTN_DECIDE;
	public Se.TYPE ClickSe_Btn3 = Se.TYPE.SYS_BTN_DECIDE;

	/// <summary>False when the text is shown without its scroll view.</summary>
	public bool IsScrollViewActive { get; private set; } = true;

	/// <summary>The input area of an input dialog.</summary>
	public NguiObjs InputAreaObjs;

	/// <summary>The dialog's window.</summary>
	public UISprite WindowSprite;

	/// <summary>The sound of closing.</summary>
	public Se.TYPE CloseSe = Se.TYPE.SYS_COMMON_CLOSE;

	/// <summary>The first (left) button.</summary>
	public UIButton button1;

	/// <summary>The second, third and fourth buttons. A button object shows while the dialog has a button there; its click presses it.</summary>
	public UIButton button2;
	public UIButton button3;
	public UIButton button4;

	/// <summary>The close button: its click closes the dialog with no button chosen.</summary>
	public UIButton closeButton;

	/// <summary>Whether the dialog's own title label shows.</summary>
	public bool IsTitleLabelActive { get; private set; } = true;

	/// <summary>False while the buttons may not be pressed during the open fade.</summary>
	public bool IsFadeButtonEnabled { get; private set; } = true;

	public Size DialogSize { get; private set; }
	public string Title { get; private set; }
	public string Text { get; private set; }
	public int PanelDepth { get; private set; }
	public GameObject ContentObj { get; private set; }
	public NGUIText.Alignment TextAlignment { get; private set; }
	public ButtonLayout Layout { get; private set; }
	public List<string> ButtonTexts { get; private set; } = new List<string>();

	private Action[] m_ButtonDelegates = new Action[0];
	private GameObject m_ReturnTarget;
	private string[] m_ReturnMsgs = new string[0];
	private bool m_Closed;
	private bool m_Selected;

	public void SetSize(Size size)
	{
		DialogSize = size;
	}

	public void SetTitleLabel(string title)
	{
		Title = title;
	}

	public void SetText(string text, bool isLeftAlign = true)
	{
		Text = text;
	}

	public void SetTextAlignment(NGUIText.Alignment alignment)
	{
		TextAlignment = alignment;
	}

	public void SetPanelDepth(int depth, bool isUpdateChildren = true)
	{
		PanelDepth = depth;
	}

	public void SetTitleLabelActive(bool isActive)
	{
		IsTitleLabelActive = isActive;
	}

	/// <summary>Puts obj over the title label, at position from it.</summary>
	public void AttachObjToTitleLabel(GameObject obj, Vector3 position)
	{
		obj.transform.SetParent(transform, false);
		obj.transform.localPosition = position;
	}

	/// <summary>The first button can be pressed only while not disabled.</summary>
	public void SetButtonDisable(bool isDisable)
	{
		button1.isEnabled = !isDisable;
	}

	/// <summary>Anchors the window to the screen; nothing is laid out here.</summary>
	public void SetAnchors()
	{
	}

	public void SetDepthAndSortingOrder(int depth, int sortingOrder)
	{
		PanelDepth = depth;
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetBackViewLayer(int layer)
	{
		BackViewLayer = layer;
	}

	public void SetPanelSortingOrder(int order)
	{
		PanelSortingOrder = order;
	}

	public int GetPanelDepth()
	{
		return PanelDepth;
	}

	/// <summary>Buttons that are shown but can't be pressed, from the left.</summary>
	public void SetButtonDisable(bool isDisable1, bool isDisable2, bool isDisable3, bool isDisable4)
	{
		bool[] isDisables = { isDisable1, isDisable2, isDisable3, isDisable4 };
		for (int i = 0; i < isDisables.Length; i++) {
			Buttons[i].isEnabled = !isDisables[i];
		}
	}

	/// <summary>Shows the dark back of the dialog at its usual alpha.</summary>
	public void ResetBackViewAlpha()
	{
	}

	public void SetScrollViewActive(bool isActive)
	{
		IsScrollViewActive = isActive;
	}

	/// <summary>Draws this dialog over another one still open.</summary>
	public void SetPanelDepthAboveDialog(DialogBase dialog)
	{
		SetPanelDepth(dialog.PanelDepth + 10);
	}

	public void SetFadeButtonEnabled(bool isEnabled)
	{
		IsFadeButtonEnabled = isEnabled;
	}

	public void SetObj(GameObject obj)
	{
		ContentObj = obj;
		obj.transform.SetParent(transform, false);
	}

	/// <summary>Adds obj to the dialog's content at localPos.</summary>
	public void SetObj(GameObject obj, Vector3 localPos)
	{
		SetObj(obj);
		obj.transform.localPosition = localPos;
	}

	/// <summary>The dialog's content scrolls in scrollView, starting at startValue (0 top, 1 bottom).</summary>
	public UIScrollView ScrollView { get; private set; }

	public void AttachScrollView(UIScrollView scrollView, float startValue)
	{
		ScrollView = scrollView;
	}

	/// <summary>Sets the buttons of a layout, one a word between underscores.</summary>
	public void SetButtonLayout(ButtonLayout layout)
	{
		Layout = layout;
		ButtonTexts.Clear();
		if (layout != ButtonLayout.NONE) {
			ButtonTexts.AddRange(layout.ToString().Split('_'));
		}
		for (int i = 0; i < ButtonTexts.Count && i < m_SetButtonTexts.Length; i++) {
			ButtonTexts[i] = m_SetButtonTexts[i] ?? ButtonTexts[i];
		}
		ShowButtons();
	}

	private UIButton[] Buttons {
		get { return new[] { button1, button2, button3, button4 }; }
	}

	/// <summary>Shows the button objects that have a button text, from the left.</summary>
	private void ShowButtons()
	{
		UIButton[] buttons = Buttons;
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].gameObject.SetActive(i < ButtonTexts.Count);
		}
	}

	/// <summary>The icons of the buttons, from the left.</summary>
	public NTButtonIconType[] ButtonIcons { get; private set; } = new NTButtonIconType[0];

	/// <summary>The x positions of the buttons' edges, from the left.</summary>
	public int[] ButtonPositions { get; private set; } = new int[0];

	/// <summary>False keeps the back key from closing the dialog.</summary>
	public bool IsEnableBackKeyChange { get; set; } = true;

	public void SetButtonIcon(NTButtonIconType[] icons)
	{
		ButtonIcons = icons;
	}

	public void NTSetButtonPos(int[] positions)
	{
		ButtonPositions = positions;
	}

	/// <summary>Adds a button after those of the layout.</summary>
	public void AddButton(ButtonType type, bool isEnable, string text)
	{
		ButtonTexts.Add(text);
		ShowButtons();
		Buttons[ButtonTexts.Count - 1].isEnabled = isEnable;
	}

	/// <summary>Texts set for the buttons from the left, kept by a layout set after them.</summary>
	private readonly string[] m_SetButtonTexts = new string[4];

	/// <summary>Texts of the buttons from the left; a null leaves that button's text.</summary>
	public void SetButtonText(params string[] texts)
	{
		for (int i = 0; i < texts.Length && i < m_SetButtonTexts.Length; i++) {
			if (texts[i] != null) {
				m_SetButtonTexts[i] = texts[i];
				if (i < ButtonTexts.Count) {
					ButtonTexts[i] = texts[i];
				}
			}
		}
	}

	/// <summary>What each button runs, from the left.</summary>
	public void SetButtonDelegate(params Action[] delegates)
	{
		m_ButtonDelegates = delegates;
	}

	/// <summary>The same, for NGUI delegates.</summary>
	public void SetButtonDelegate(params EventDelegate[] delegates)
	{
		SetButtonDelegate(Array.ConvertAll(delegates, d => d == null ? null : (Action)d.Execute));
	}

	/// <summary>Messages sent to target when each button is pressed, from the left.</summary>
	public void SetReturnMsg(GameObject target, params string[] msgs)
	{
		m_ReturnTarget = target;
		m_ReturnMsgs = msgs;
	}

	/// <summary>A press of the button at index, counted from the left.</summary>
	public void OnClickButton(int index)
	{
		if (index < Buttons.Length && !Buttons[index].isEnabled) {
			return;
		}
		m_Selected = true;
		if (index == 0 && onPushButton1 != null) {
			onPushButton1();
		}
		if (index == 1 && onPushButton2 != null) {
			onPushButton2();
		}
		if (index < m_ButtonDelegates.Length && m_ButtonDelegates[index] != null) {
			m_ButtonDelegates[index]();
		}
		if (m_ReturnTarget != null && index < m_ReturnMsgs.Length && !string.IsNullOrEmpty(m_ReturnMsgs[index])) {
			m_ReturnTarget.SendMessage(m_ReturnMsgs[index]);
		}
		bool keepOpen = (index == 0 && isNotCloseWindowButton1) || (index == 1 && isNotCloseWindowButton2);
		if (!keepOpen) {
			Close();
		}
	}

	/// <summary>Closes without running onCloseWithoutSelect: a choice was made elsewhere.</summary>
	public void CloseWithoutSelect()
	{
		m_Selected = true;
		Close();
	}

	/// <summary>Puts the dialog on the named layer.</summary>
	public void SetLayer(string layerName)
	{
		UIManager.GetInstance().SetLayerRecursive(transform, LayerMask.NameToLayer(layerName));
	}

	public void Close()
	{
		if (m_Closed) {
			return;
		}
		m_Closed = true;
		if (OnCloseStart != null) {
			OnCloseStart();
		}
		Destroy(gameObject);
		if (!m_Selected && onCloseWithoutSelect != null) {
			onCloseWithoutSelect();
		}
		if (OnClose != null) {
			OnClose();
		}
	}
}
