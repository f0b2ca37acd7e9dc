/*
 * Shows one tournament lobby orb from a CompetitionOrbData. The win and lose objects follow its
 * status, and the lock object follows the expected-challenge flag.
 */
using UnityEngine;

namespace Wizard
{
	/// <summary>A win or lose orb of the tournament lobby.</summary>
	public class CompetitionOrb : MonoBehaviour
	{
		[SerializeField]
		private GameObject _winObj;
		[SerializeField]
		private GameObject _loseObj;
		[SerializeField]
		private GameObject _lockObj;
		[SerializeField]
		private UILabel _winLevelLabel;

		public CompetitionOrbData Data { get; private set; }

		public void Initialize(CompetitionOrbData data)
		{
			Data = data;
			// An Empty status hides both the win and lose objects. The lock is set separately from
			// the status.
			_winObj.SetActive(data.Status == CompetitionOrbData.OrbStatus.Win);
			_loseObj.SetActive(data.Status == CompetitionOrbData.OrbStatus.Lose);
			_lockObj.SetActive(data.IsExpectedChallenge);
			_winLevelLabel.text = data.WinLevelText;
		}
	}
}
