using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The drum roll of a DrumrollDialog: shows the picked text, Select turns it to another.</summary>
public class UIDrumroll : MonoBehaviour
{
	private List<string> _items;
	private Action<int> _onSelected;

	public int SelectedIndex { get; private set; }

	public void Init(List<string> items, int index, Action<int> onSelected)
	{
		_items = items;
		_onSelected = onSelected;
		SelectedIndex = index;
	}

	public void Select(int index)
	{
		SelectedIndex = Mathf.Clamp(index, 0, _items.Count - 1);
		_onSelected.Call(SelectedIndex);
	}
}
