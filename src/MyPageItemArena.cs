using System.Collections;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>
/// The arena menu of the home screen: the colosseum's card panel and entry card, and the
/// tournament's card with its entry menu, and the offline race's countdown; the competition page
/// shows the tournament alone, with the conventions (ConventionInfoTask) under it. The cards are shown
/// once the arena's data (ColosseumTopTask) has come.
/// </summary>
public class MyPageItemArena : MyPageItem
{
	private const string CONVENTION_LIST_PATH = "UI/layoutParts/MyPage/ConventionList";

	[SerializeField]
	public MyPageCardPanel _colosseumCardPanel;

	[SerializeField]
	private ColosseumEntry _colosseumEntry;

	[SerializeField]
	private CompetitionCardPanel _competitionCardPanel;

	[SerializeField]
	private GameObject _competitionEntryRoot;

	[SerializeField]
	private OfflineRaceCardPanel _offlineRaceCardPanel;

	private ConventionListUI _conventionList;

	/// <summary>True once the arena's data came for this showing.</summary>
	public bool IsArenaDataLoaded { get; private set; }

	public override void Initialize(MyPageMenu parent)
	{
		base.Initialize(parent);
		CompetitionEntry competitionEntry = _competitionEntryRoot.GetComponentInChildren<CompetitionEntry>(true);
		// A free battle's entry makes the player entered: the card counts down the tournament.
		competitionEntry.EntryAction = () => {
			_competitionCardPanel.IsEntry = true;
			_competitionCardPanel.PanelImageUpdate(false);
		};
		_competitionCardPanel.GetComponent<UIButton>().onClick.Add(new EventDelegate(OpenCompetition));
	}

	public override void Show(bool skipCardAnimation = false)
	{
		base.Show(skipCardAnimation);
		IsArenaDataLoaded = false;
		_colosseumCardPanel.gameObject.SetActive(false);
		_colosseumEntry.gameObject.SetActive(false);
		_competitionCardPanel.gameObject.SetActive(false);
		_competitionEntryRoot.SetActive(false);
		_offlineRaceCardPanel.gameObject.SetActive(false);
		if (_conventionList != null) {
			Destroy(_conventionList.gameObject);
		}
		StartCoroutine(LoadArenaData());
	}

	private IEnumerator LoadArenaData()
	{
		yield return Toolbox.NetworkManager.Connect(new ColosseumTopTask(), _ => ShowCards(), BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
	}

	/// <summary>The colosseum's cards while one is held; the tournament's card while one is.</summary>
	private void ShowCards()
	{
		ArenaColosseum colosseum = Data.ArenaData.ColosseumData;
		bool isColosseum = colosseum != null && colosseum.IsColosseumPeriod;
		_colosseumCardPanel.gameObject.SetActive(isColosseum);
		_colosseumEntry.gameObject.SetActive(isColosseum);
		bool isCompetition = Data.ArenaData.CompetitionData.CompetitionId > 0;
		_competitionCardPanel.IsEntry = Data.ArenaData.CompetitionData.IsEntry;
		// The entry menu is shown first: the card brings it up to date when shown.
		_competitionEntryRoot.SetActive(isCompetition);
		_competitionCardPanel.gameObject.SetActive(isCompetition);
		_offlineRaceCardPanel.gameObject.SetActive(Data.ArenaData.OfflineRaceData.RaceState != ArenaOfflineRaceData.eOfflineRaceState.None);
		IsArenaDataLoaded = true;
	}

	/// <summary>The competition page: the tournament's card and entry menu alone, once the arena's data came.</summary>
	public void OpenCompetition()
	{
		StartCoroutine(OpenCompetitionWhenLoaded());
	}

	private IEnumerator OpenCompetitionWhenLoaded()
	{
		while (!IsArenaDataLoaded) {
			yield return null;
		}
		IsEnableFooterCurrentMenu = true;
		_colosseumCardPanel.gameObject.SetActive(false);
		_colosseumEntry.gameObject.SetActive(false);
		_offlineRaceCardPanel.gameObject.SetActive(false);
		ConventionInfoTask task = new ConventionInfoTask();
		yield return Toolbox.NetworkManager.Connect(task, _ => ShowConventionList(task.ConventionList), BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
	}

	/// <summary>The conventions' plates; a picked one's room is entered by its ID, under its turn rule.</summary>
	private void ShowConventionList(ConventionList conventions)
	{
		if (_conventionList != null) {
			Destroy(_conventionList.gameObject);
		}
		_conventionList = NGUITools.AddChild(gameObject, Toolbox.ResourcesManager.LoadObject<GameObject>(CONVENTION_LIST_PATH)).GetComponent<ConventionListUI>();
		_conventionList.OnSelect = convention => ((MyPageItemBattle)Parent.MenuItems[(int)MyPageMenu.MenuIndex.Battle]).StartRoomIDInput(false, convention);
		_conventionList.Show(conventions);
	}
}
