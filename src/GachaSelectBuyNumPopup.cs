using System;
using UnityEngine;
using Wizard;

/// <summary>Chooses how many packs to buy, from 1 to what the player can pay for, then opens the confirm.</summary>
public class GachaSelectBuyNumPopup : MonoBehaviour
{
	[SerializeField]
	private UIButton _minusButton;
	[SerializeField]
	private UIButton _plusButton;
	[SerializeField]
	private UIButton _decideButton;
	[SerializeField]
	private UILabel _numLabel;

	private int _buyNum = 1;
	private int _ablePackNum;

	public void Init(DialogBase dialog, PackConfig packConfig, PackChildGachaInfo info, int ablePackNum, Action<PackConfig, PackChildGachaInfo, int> onDecide)
	{
		_ablePackNum = ablePackNum;
		UpdateNum(1);
		_minusButton.onClick.Add(new EventDelegate(() => UpdateNum(_buyNum - 1)));
		_plusButton.onClick.Add(new EventDelegate(() => UpdateNum(_buyNum + 1)));
		_decideButton.onClick.Add(new EventDelegate(() => {
			dialog.Close();
			onDecide(packConfig, info, _buyNum);
		}));
	}

	private void UpdateNum(int num)
	{
		_buyNum = Mathf.Clamp(num, 1, Mathf.Max(_ablePackNum, 1));
		_numLabel.text = _buyNum.ToString();
	}

	/// <summary>In the tutorial the guide points at the decide button.</summary>
	public void SetTutorialGuide()
	{
		MyPageMenu.Instance.SetGuideEffect(_decideButton.transform, Vector3.zero, 0f);
	}
}
