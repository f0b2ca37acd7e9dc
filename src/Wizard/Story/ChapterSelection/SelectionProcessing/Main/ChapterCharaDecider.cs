/*
 * Picks the character for the chosen chapter and stores its master data in ChapterCharaData, or
 * null when none applies. With a deck, a character chosen in the summary dialog is matched by skin
 * id; otherwise the deck's class picks the battle setting. Without a deck the section character
 * wins, and for skipped battles the summary choice or the first available deck class is used.
 */
namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class ChapterCharaDecider : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      int? chapterCharaId = ChapterCharaDecider.GetChapterCharaId(param);
      param.ChapterCharaData = chapterCharaId.HasValue ? GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(chapterCharaId.Value) : null;
      this.ExecuteNextProcessing(param);
    }

    private static int? GetChapterCharaId(Parameter param)
    {
      StoryChapterData chapterData = param.ChapterData;
      DeckData deckData = param.DeckData;
      if (deckData != null)
      {
        if (param.CharaDataSelectedInSummaryDialog != null && param.CharaDataSelectedInSummaryDialog.chara_id != 0)
          return new int?(chapterData.FindBattleSettingDataByDeckSkinId(param.CharaDataSelectedInSummaryDialog.chara_id).PlayerCharaId);
        return new int?(chapterData.FindBattleSettingDataByDeckClassId(deckData.GetDeckClassID()).PlayerCharaId);
      }
      int? sectionCharaId = param.SectionCharaId;
      if (sectionCharaId.HasValue)
        return new int?(sectionCharaId.Value);
      if (!chapterData.ExistsBattle)
        return null;
      if (chapterData.IsSkipBattle)
      {
        if (chapterData.IsDuplicateDeckClass)
          return new int?(param.CharaDataSelectedInSummaryDialog.chara_id);
        // Only the first available deck class is used when deck classes are not duplicated.
        int deckClassId = chapterData.AvailableDeckClassList[0];
        return new int?(chapterData.FindBattleSettingDataByDeckClassId(deckClassId).PlayerCharaId);
      }
      return null;
    }
  }
}
