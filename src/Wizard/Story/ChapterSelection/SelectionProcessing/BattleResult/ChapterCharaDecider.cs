/*
 * Resolves the chapter character for the post-battle chain and stores it in ChapterCharaData. The
 * battle setting matching the deck's skin id comes first, then the section character. If neither
 * applies, int.MinValue is passed to the character lookup.
 */
namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
  public class ChapterCharaDecider : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      int chapterCharaId = ChapterCharaDecider.GetChapterCharaId(param);
      param.ChapterCharaData = GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(chapterCharaId);
      this.ExecuteNextProcessing(param);
    }

    private static int GetChapterCharaId(Parameter param)
    {
      DeckData deckData = param.DeckData;
      if (deckData != null)
        return param.ChapterData.FindBattleSettingDataByDeckSkinId(deckData.GetSkinId(false)).PlayerCharaId;
      int? sectionCharaId = param.SectionCharaId;
      if (sectionCharaId.HasValue)
        return sectionCharaId.Value;
      return int.MinValue;
    }
  }
}
