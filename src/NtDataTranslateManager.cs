using System;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>
/// The data transfer by mail address: its settings (fetched once by NtDataInfoTask) and the
/// address the account is bound to (GetDataTranslateTask), on the application server.
/// </summary>
public class NtDataTranslateManager
{
	private static NtDataTranslateManager s_instance;

	public static NtDataTranslateManager GetInstance()
	{
		if (s_instance == null) {
			s_instance = new NtDataTranslateManager();
		}
		return s_instance;
	}

	public NtDataTranslateInfo TranslateInfo;

	/// <summary>The bound address; isTranslate is true when there is one.</summary>
	public string curBindEmail;
	public bool isTranslate;

	public string GetTranslateInfoUrl()
	{
		return CustomPreference.GetApplicationServerURL() + "data_translate/info";
	}

	public string GetSetTranslateInfoUrl()
	{
		return CustomPreference.GetApplicationServerURL() + "data_translate/set";
	}

	/// <summary>Fetches the settings unless they are already held, then calls onDone.</summary>
	public void GetTranslateInfo(Action onDone)
	{
		if (TranslateInfo != null) {
			onDone.Call();
			return;
		}
		Toolbox.NetworkManager.StartCoroutine(Toolbox.NetworkManager.Connect(new NtDataInfoTask(), result => onDone.Call(), BaseTask.OnRequestFailed));
	}

	public bool CheckViewCanShow()
	{
		return TranslateInfo != null && TranslateInfo.isOpen;
	}

	/// <summary>This account is bound already: says to which address.</summary>
	public void ShowRebind()
	{
		DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
		dlg.SetTitleLabel(TranslateInfo.buttonTitle);
		dlg.SetText(string.Format(TranslateInfo.rebindText, curBindEmail), false);
		dlg.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
	}

	/// <summary>
	/// The statement with the address inputs; deciding sends a valid address to bind and closes
	/// it, while a wrong one leaves it open (with its typed addresses) behind the error.
	/// </summary>
	public void ShowStatement()
	{
		DialogBase dlg = UIManager.GetInstance().CreateDialogClose(false);
		dlg.SetTitleLabel(TranslateInfo.buttonTitle);
		dlg.SetText(TranslateInfo.statement, false);
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Dialog/NtDataTranslateInput"));
		dlg.SetObj(obj);
		NtDataTranslateInput input = obj.GetComponent<NtDataTranslateInput>();
		dlg.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
		dlg.isNotCloseWindowButton1 = true;
		dlg.SetButtonDelegate(() => input.UpLoadEmail(() => {
			dlg.Close();
			var task = new SetDataTranslateTask();
			task.SetParameter(input.EmailAddress);
			Toolbox.NetworkManager.StartCoroutine(Toolbox.NetworkManager.Connect(task, result => {
				curBindEmail = input.EmailAddress;
				isTranslate = true;
			}));
		}));
	}
}
