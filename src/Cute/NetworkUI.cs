namespace Cute
{
	/// <summary>The loading cover shown while a request is under way.</summary>
	public class NetworkUI
	{
		public bool IsLoading { get; private set; }

		public void StartLoading()
		{
			IsLoading = true;
		}

		/// <summary>The maintenance notice of one function, by its text id.</summary>
		public void OpenEachFunctionMaintenancePopUp(int textId)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetTitleLabel(Wizard.Data.SystemText.Get("System_0022"));
			dialog.SetText(Wizard.Data.SystemText.Get("Maintenance_" + textId));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
		}

		public void StopLoading()
		{
			IsLoading = false;
		}
	}
}
