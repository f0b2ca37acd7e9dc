// Stand-in for the game's 2D effects (not the real ones): what an effect is made from.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Effect2dCreateParam
{
	public GameObject Parent;
	public string EffectName;
	public UIBase.eColorCodeId ColorCode;
	public bool InitActive;
	public List<string> UnloadAssetList;
	public Action MaterialSetEndCallback;
}
