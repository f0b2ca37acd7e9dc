/*
 * Keeps a draw count between 1 and maxNum with plus and minus buttons, shows its ticket cost, and
 * on draw closes the dialog and passes the count to onPurchase.
 */
using System;
using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>Picks how many balls to draw, 1 to the most the tickets allow, and draws them.</summary>
	public class BingoSelectBuyNumPopup : MonoBehaviour
	{
		[SerializeField]
		private UILabel _numLabel;
		[SerializeField]
		private UILabel _costLabel;
		[SerializeField]
		private UIButton _plusButton;
		[SerializeField]
		private UIButton _minusButton;
		[SerializeField]
		private UIButton _drawButton;

		private DialogBase _dialog;
		private int _num;
		private int _maxNum;
		private BingoInfoTask.BingoInfoData _infoData;
		private Action<int> _onPurchase;

		public int Num { get { return _num; } }

		public void Init(DialogBase dialog, int maxNum, int openedNum, BingoInfoTask.BingoInfoData infoData, Action<int> onPurchase)
		{
			_dialog = dialog;
			_maxNum = maxNum;
			_infoData = infoData;
			_onPurchase = onPurchase;
			// With maxNum 0 the count starts and stays at 0, which disables the draw button;
			// otherwise it starts at 1.
			_num = Mathf.Min(1, maxNum);
			EventDelegate.Set(_plusButton.onClick, () => SetNum(_num + 1));
			EventDelegate.Set(_minusButton.onClick, () => SetNum(_num - 1));
			EventDelegate.Set(_drawButton.onClick, OnClickDraw);
			SetNum(_num);
		}

		private void SetNum(int num)
		{
			_num = Mathf.Clamp(num, Mathf.Min(1, _maxNum), _maxNum);
			_numLabel.text = _num.ToString();
			// Cost is the count times the tickets per draw, e.g. 3 draws at cost 2 shows 6.
			_costLabel.text = (_num * _infoData.BingoDrawCost).ToString();
			_plusButton.isEnabled = _num < _maxNum;
			_minusButton.isEnabled = _num > 1;
			_drawButton.isEnabled = _num > 0;
		}

		private void OnClickDraw()
		{
			// Guards the zero count that SetNum allows when maxNum is 0.
			if (_num <= 0) {
				return;
			}
			_dialog.Close();
			_onPurchase.Call(_num);
		}
	}
}
