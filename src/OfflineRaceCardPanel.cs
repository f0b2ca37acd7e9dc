/*
 * My-page card panel for the offline race. While enabled it redraws every second, showing a
 * countdown to the race start or end, or the finished layout.
 */
using Cute;
using UnityEngine;
using Wizard;

internal class OfflineRaceCardPanel : MyPageCardPanel {
  public UILabel texState;
  public UILabel texTime;
  public GameObject CType1;
  public GameObject CType2;

  private void OnEnable() {
    // Refresh runs immediately, then every second until OnDisable cancels it.
    this.InvokeRepeating("Refresh", 0.0f, 1f);
  }

  private void Refresh() {
    // Seconds elapsed since the stored RemainTime mark, subtracted from ToStartTime or ToEndTime.
    // Example: a mark set 30 s ago with ToStartTime 100 shows 70 s. States other than Entry, Doing
    // and Finish leave both layouts hidden.
    float num = Time.realtimeSinceStartup - Data.ArenaData.OfflineRaceData.RemainTime;
    this.CType1.SetActive(false);
    this.CType2.SetActive(false);
    if (Data.ArenaData.OfflineRaceData.RaceState == ArenaOfflineRaceData.eOfflineRaceState.Entry) {
      this.CType1.SetActive(true);
      this.texState.text = "[ffcd45]" + Data.SystemText.Get("Nt_Arena_OfflineRace_033") + "[-]";
      this.texTime.text = TimeUtil.GetTimeSpanFormBySeconds(Data.ArenaData.OfflineRaceData.ToStartTime - (int) num);
    } else if (Data.ArenaData.OfflineRaceData.RaceState == ArenaOfflineRaceData.eOfflineRaceState.Doing) {
      this.CType1.SetActive(true);
      this.texState.text = "[ffffff]" + Data.SystemText.Get("Nt_Arena_OfflineRace_034") + "[-]";
      this.texTime.text = TimeUtil.GetTimeSpanFormBySeconds(Data.ArenaData.OfflineRaceData.ToEndTime - (int) num);
    } else {
      if (Data.ArenaData.OfflineRaceData.RaceState != ArenaOfflineRaceData.eOfflineRaceState.Finish)
        return;
      this.CType2.SetActive(true);
    }
  }

  private void OnDisable() {
    this.CancelInvoke("Refresh");
  }
}
