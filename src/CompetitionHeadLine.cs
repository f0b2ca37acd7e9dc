/*
 * Shows the player's crystal count and the competition crystal cost, refreshed each time the
 * object is enabled; nothing is written while the count label is unassigned.
 */
using UnityEngine;
using Wizard;

public class CompetitionHeadLine : MonoBehaviour {
  [SerializeField]
  private UILabel _crystalNum;
  [SerializeField]
  private UILabel _crystalCost;

  private void OnEnable() {
    this.UpdateHeadLine();
  }

  public void UpdateHeadLine() {
    int crystalCost = Data.ArenaData.CompetitionData.crystalCost;
    SystemText systemText = Data.SystemText;
    if (!(this._crystalNum != null))
      return;
    this._crystalNum.text = PlayerStaticData.UserCrystalCount.ToString();
    this._crystalCost.text = systemText.Get("Competition_0045", new string[1] {
      crystalCost.ToString()
    });
  }
}
