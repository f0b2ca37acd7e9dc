using Wizard;

/// <summary>Opens the share dialog for a share.</summary>
public class NgShareDialogMgr
{
	private static NgShareDialogMgr s_Instance;

	/// <summary>The share the open dialog is for.</summary>
	public NgShareParams CurrentParams { get; private set; }

	public static NgShareDialogMgr getInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NgShareDialogMgr();
		}
		return s_Instance;
	}

	public void ShowShareDialog(NgShareParams shareParams)
	{
		CurrentParams = shareParams;
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
		dialog.OnClose = () => CurrentParams = null;
	}
}
