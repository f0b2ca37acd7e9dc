/*
 * Keeps a wrapping index over a count of items. The buttons wired in Awake turn it one step and
 * report the new index to the Init callback. A zero count, as before Init, ignores turns.
 */
using System;
using UnityEngine;

/// <summary>A drum roll's position: the previous and next buttons turn it one item, around the ends.</summary>
public class DrumrollScrollManager : MonoBehaviour
{
	[SerializeField]
	private UIButton _preButton;
	[SerializeField]
	private UIButton _nextButton;

	private int _count;
	private Action<int> _onChange;

	public int CurrentIndex { get; private set; }

	void Awake()
	{
		_preButton.onClick.Add(new EventDelegate(() => Turn(-1)));
		_nextButton.onClick.Add(new EventDelegate(() => Turn(1)));
	}

	public void Init(int count, int index, Action<int> onChange)
	{
		_count = count;
		CurrentIndex = index;
		_onChange = onChange;
	}

	private void Turn(int step)
	{
		if (_count == 0) {
			return;
		}
		// Adding _count keeps the sum non-negative: with 5 items, index 0 turned back gives
		// (0-1+5)%5 = 4.
		CurrentIndex = (CurrentIndex + step + _count) % _count;
		_onChange.Call(CurrentIndex);
	}

	public void SetEnablePreNextBtn(bool isEnable)
	{
		_preButton.isEnabled = isEnable;
		_nextButton.isEnabled = isEnable;
	}
}
