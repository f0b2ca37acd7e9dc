using System;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>
/// The offline race's visitor sign-up form, on the entry root that UIManager.CheckSignUp shows: the
/// visitor's mobile number, SMS code, name and address, sent for the race (OfflineSignupTask).
/// </summary>
public class OfflineSignUpForm : MonoBehaviour
{
	[SerializeField]
	private UIInput _mobileNumberInput;

	[SerializeField]
	private UIInput _smsCodeInput;

	[SerializeField]
	private UIInput _nameInput;

	[SerializeField]
	private UIInput _addressInput;

	/// <summary>Sends the form; onSignedUp runs once the server took it, and a refusal the server explains shows its message.</summary>
	public void Send(Action onSignedUp)
	{
		OfflineSignupTask task = new OfflineSignupTask();
		task.SetParameter(Data.ArenaData.OfflineRaceData.OfflineId, _mobileNumberInput.value, _smsCodeInput.value, _nameInput.value, _addressInput.value);
		StartCoroutine(Toolbox.NetworkManager.Connect(task, _ => onSignedUp.Call(), null, _ => {
			string message = Data.ArenaData.OfflineRaceData.SignUpTaskBackMsg;
			if (!string.IsNullOrEmpty(message)) {
				UIManager.GetInstance().CreateConfirmationDialog(message, Data.SystemText.Get("Nt_Arena_OfflineRace_009"));
			}
		}));
	}
}
