// Stand-in for the game's card object builder (not the real one): only the members the deck
// lists call.
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class UIBase_CardManager : MonoBehaviour
{
	/// <summary>A built card object and its card id.</summary>
	public class CardObjData
	{
		public GameObject CardObj;
		public int ids;
	}

	public bool isAssetAllReady { get; private set; } = true;

	bool m_CreateEnd = true;

	/// <summary>The card objects of the last build.</summary>
	public List<CardObjData> CardList2DObjs { get; private set; } = new List<CardObjData>();

	public bool getCreateEndFlag()
	{
		return m_CreateEnd;
	}

	/// <summary>Builds a card object for each id under parent, on its layer.</summary>
	public void CreateCards(GameObject parent, List<int> cardIds, int layer)
	{
		CardList2DObjs = new List<CardObjData>();
		foreach (int id in cardIds) {
			var obj = new GameObject("Card_" + id);
			obj.transform.SetParent(parent.transform, false);
			obj.layer = layer;
			obj.AddComponent<CardListTemplate>().CardId = id;
			obj.AddComponent<CharIdx>();
			CardList2DObjs.Add(new CardObjData { CardObj = obj, ids = id });
		}
		m_CreateEnd = true;
		isAssetAllReady = true;
	}

	/// <summary>The card ids in list order: by id.</summary>
	public List<int> SortIDList(List<int> idList, CardMaster.CardMasterId cardMasterId, bool isDescending)
	{
		var sorted = new List<int>(idList);
		sorted.Sort();
		if (isDescending) sorted.Reverse();
		return sorted;
	}

	/// <summary>Puts the sleeve's texture on the widget.</summary>
	public void SetSleeveTexture(UITexture texture, long sleeveId)
	{
		texture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(sleeveId.ToString(), Cute.ResourcesManager.AssetLoadPathType.SleeveTexture), true, false);
	}

	/// <summary>Adds the extra art of a premium sleeve to the paths to load.</summary>
	public void AddPremireSleevePath(ref List<string> pathList, Sleeve sleeve)
	{
		pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(sleeve.sleeve_id + "_premium", Cute.ResourcesManager.AssetLoadPathType.SleeveTexture));
	}

	/// <summary>Lets the sleeve textures loaded go; nothing is held here.</summary>
	public void UnloadSleeveTexture()
	{
	}
}
