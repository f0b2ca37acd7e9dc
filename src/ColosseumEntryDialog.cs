/*
 * Colosseum variant of the arena entry dialog. Init supplies the text IDs, ticket sprite and
 * button sound that the base dialog displays. The overrides give the base the player's colosseum
 * ticket count and the colosseum entry data. Entry sends the entry request with the pay type
 * chosen in the base dialog. On success the dialog closes and control passes to the owning
 * ColosseumEntry, which continues into deck selection. ColosseumEntryClass must be set before
 * Entry runs; ColosseumEntry assigns it when it adds this component.
 */
using Cute;
using static Cute.Toolbox;
using System;
using Wizard;

public class ColosseumEntryDialog : ArenaEntryDialogBase {
  public ColosseumEntry ColosseumEntryClass { get; set; }

  protected override void Init() {
    this._mainTextId = "Colosseum_0004";
    this._ticketSpriteName = "icon_colosseum_s";
    this._arenaNameTextId = "Colosseum_0006";
    this._entryButtonSe = Se.TYPE.SYS_BTN_DECIDE;
    this._ticketButtonTitleId = "Nt_colosseum_002";
  }

  protected override int GetTicketNum() {
    return PlayerStaticData.UserColosseumTicketNum;
  }

  protected override ArenaEntryDataBase GetEntryData() {
    return (ArenaEntryDataBase) Data.ArenaData.ColosseumData;
  }

  protected override void Entry() {
    base.Entry();
    ColosseumEntryTask task = new ColosseumEntryTask();
    task.SetParameter(this._payType);
    this.StartCoroutine(Toolbox.NetworkManager.Connect(task, this.EntryTaskSuccess, null, null, true, false, true, true));
  }

  /// <summary>
  /// Closes the dialog without a selection, then hands the result code to ColosseumEntry.
  /// </summary>
  private void EntryTaskSuccess(NetworkTask.ResultCode inResult) {
    this.ParentDialog.CloseWithoutSelect();
    this.ColosseumEntryClass.EntryTaskSuccess(inResult);
  }

  private void DeckSetAndMoveColosseum(DeckData inDeckData, bool isBattleEnd) {
    Data.ArenaData.ColosseumData.DeckList.Clear();
    Data.ArenaData.ColosseumData.DeckList.Add(inDeckData);
    ColosseumDeckEntryTask task = new ColosseumDeckEntryTask();
    bool inPublishedSetting = false;
    if (Data.ArenaData.ColosseumData.GetStageNoFromRoundId(Data.ArenaData.ColosseumData.Round) == ArenaColosseum.eStageNo.FinalStage) {
      inPublishedSetting = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.COLOSSEUM_PUBLISHED_SETTING);
    }
    task.SetParameter(Data.ArenaData.ColosseumData.DeckList, inPublishedSetting);
    UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, resultCode => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Colosseum), null, null, true, false, true, true));
  }
}
