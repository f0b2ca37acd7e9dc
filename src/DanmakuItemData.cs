using UnityEngine;

/// <summary>A comment waiting to be shown: its text, colour, speed and the time it may show from.</summary>
public class DanmakuItemData
{
	public string content;
	public Color strColor;
	public bool isGM;
	public float speed;
	public float createTime;
}
