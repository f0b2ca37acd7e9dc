namespace Wizard
{
	/// <summary>The notice that paid draws are not sold where the player lives.</summary>
	public static class LootBoxDialogUtility
	{
		public static DialogBase CreateLootBoxRegulationDialog(PlayerStaticData.LootBoxType type)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetText(Data.SystemText.Get("LootBox_Regulation_" + type));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			return dialog;
		}
	}
}
