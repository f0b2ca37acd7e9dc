using UnityEngine;
using Wizard;

/// <summary>The colosseum's card panel on the home screen; it marks a free entry while one is offered.</summary>
public class ColosseumCardPanel : MyPageCardPanel
{
	[SerializeField]
	private GameObject _freeEntryIcon;

	private void OnEnable()
	{
		NowUpdate();
	}

	/// <summary>Brings the panel up to date with the colosseum's data now.</summary>
	public void NowUpdate()
	{
		_freeEntryIcon.SetActive(Data.ArenaData.ColosseumData.IsFreeEntry);
	}
}
