// Stand-in for the game's card object builder (not the real one): only the members the deck
// lists call.
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class UIBase_CardManager : MonoBehaviour
{
	/// <summary>Adds the extra art of a premium sleeve to the paths to load.</summary>
	public void AddPremireSleevePath(ref List<string> pathList, Sleeve sleeve)
	{
		pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(sleeve.sleeve_id + "_premium", Cute.ResourcesManager.AssetLoadPathType.SleeveTexture));
	}
}
