using UnityEngine;

/// <summary>Colours the labels share.</summary>
public static class LabelDefine
{
	public static readonly Color TEXT_COLOR_CREAM = new Color(1f, 0.96f, 0.82f);
}
