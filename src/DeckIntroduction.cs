using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;

/// <summary>
/// The page of introduced decks: one DeckIntroductionItem per deck the server introduces. A deck
/// picked there opens in the deck editor as a copy.
/// </summary>
public class DeckIntroduction : MonoBehaviour
{
	[SerializeField]
	private UIGrid _itemGrid;

	[SerializeField]
	private DeckIntroductionItem _itemPrefab;

	/// <summary>Opened from deck creation rather than from the home screen.</summary>
	public bool IsFromDeckCreate { get; private set; }

	public static DeckIntroduction Create(GameObject prefab, GameObject parent, int seriesId, Format format, bool isFromDeckCreate)
	{
		var introduction = NGUITools.AddChild(parent, prefab).GetComponent<DeckIntroduction>();
		introduction.IsFromDeckCreate = isFromDeckCreate;
		var task = new DeckIntroductionTask();
		task.SetParameter(seriesId, format);
		introduction.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (result) => introduction.CreateItems(task)));
		return introduction;
	}

	void CreateItems(DeckIntroductionTask task)
	{
		_itemPrefab.gameObject.SetActive(false);
		foreach (DeckIntroductionTask.IntroductionData data in task.IntroductionDataList) {
			GameObject itemObj = NGUITools.AddChild(_itemGrid.gameObject, _itemPrefab.gameObject);
			itemObj.SetActive(true);
			DeckIntroductionItem item = itemObj.GetComponent<DeckIntroductionItem>();
			item.Initialize(data);
			item.OnClick = OnClickItem;
		}
		_itemGrid.Reposition();
	}

	void OnClickItem(DeckIntroductionTask.IntroductionData data)
	{
		bool isCopySubClass = FormatBehaviorManager.GetDefaultBehaviour(data.Deck.Format).UseSubClass;
		DeckCardEditUI.SetDeckCopyParameter(data.Deck, false, isCopySubClass, null);
		UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.DeckCardEdit);
	}
}
