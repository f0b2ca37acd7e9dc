using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The drum roll of a DrumrollDialog: shows the picked text, its buttons turn it to the next or previous one.</summary>
public class UIDrumroll : MonoBehaviour
{
	[SerializeField]
	private UILabel _label;

	private List<string> _items;
	private Action<int> _onSelected;

	public int SelectedIndex { get; private set; }

	public void Init(List<string> items, int index, Action<int> onSelected)
	{
		_items = items;
		_onSelected = onSelected;
		SelectedIndex = index;
		_label.text = _items[index];
	}

	public void Select(int index)
	{
		SelectedIndex = Mathf.Clamp(index, 0, _items.Count - 1);
		_label.text = _items[SelectedIndex];
		_onSelected.Call(SelectedIndex);
	}

	/// <summary>The press of the next button.</summary>
	public void OnClickNext()
	{
		Select(SelectedIndex + 1);
	}

	/// <summary>The press of the previous button.</summary>
	public void OnClickPrev()
	{
		Select(SelectedIndex - 1);
	}
}
