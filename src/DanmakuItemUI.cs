using System.Collections.Generic;
using UnityEngine;

/// <summary>A comment row: where its labels start and end, how many run in it and its last label at each speed.</summary>
public class DanmakuItemUI
{
	public int rowIndex;
	public int danmakuCount;
	public Vector3 startPos;
	public Vector3 gmStartPos;
	public Vector3 gmEndPos;
	public Dictionary<float, UILabel> lastDanmakuDic = new Dictionary<float, UILabel>();
}
