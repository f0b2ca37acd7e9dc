/*
 * Shows the player's colosseum tickets, rupies and crystals next to the colosseum entry cost in
 * each currency. It refreshes on enable and whenever ColosseumEntry calls UpdateHeadLine. The
 * crystal count label is kept in UIManager's crystal label list from Start until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class ColosseumHeadLine : MonoBehaviour {
  [SerializeField]
  private UILabel _ticketNum;
  [SerializeField]
  private UILabel _ticketCost;
  [SerializeField]
  private UILabel _rupyNum;
  [SerializeField]
  private UILabel _rupyCost;
  [SerializeField]
  private UILabel _crystalNum;
  [SerializeField]
  private UILabel _crystalCost;

  private void Start() {
    if (!(UIManager.GetInstance() != null))
      return;
    UIManager.GetInstance().m_CrystalLabelList.Add(this._crystalNum);
  }

  private void OnEnable() {
    this.UpdateHeadLine();
  }

  public void UpdateHeadLine() {
    int ticketCost = Data.ArenaData.ColosseumData.ticketCost;
    int rupyCost = Data.ArenaData.ColosseumData.rupyCost;
    int crystalCost = Data.ArenaData.ColosseumData.crystalCost;
    SystemText systemText = Data.SystemText;
    // A currency is skipped when its count label is unassigned; the matching cost label is written
    // without a check of its own.
    if (this._ticketNum != null) {
      this._ticketNum.text = PlayerStaticData.UserColosseumTicketNum.ToString();
      this._ticketCost.text = systemText.Get("Arena_0045", new string[1] {
        ticketCost.ToString()
      });
    }
    if (this._rupyNum != null) {
      this._rupyNum.text = PlayerStaticData.UserRupyCount.ToString();
      this._rupyCost.text = systemText.Get("Arena_0047", new string[1] {
        rupyCost.ToString()
      });
    }
    if (!(this._crystalNum != null))
      return;
    this._crystalNum.text = PlayerStaticData.UserCrystalCount.ToString();
    this._crystalCost.text = systemText.Get("Arena_0046", new string[1] {
      crystalCost.ToString()
    });
  }

  private void OnDestroy() {
    if (!(UIManager.GetInstance() != null))
      return;
    UIManager.GetInstance().m_CrystalLabelList.Remove(this._crystalNum);
  }
}
