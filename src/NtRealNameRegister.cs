using System;
using Cute;
using UnityEngine;

/// <summary>
/// The real-name registration form: the player's name and id number are sent to the server, and
/// a success marks the player registered.
/// </summary>
public class NtRealNameRegister : MonoBehaviour
{
	public string RealName = "";
	public string IdNumber = "";

	public void SubmitRegist(Action onRegistered)
	{
		var task = new Wizard.RealNameVerifyTask();
		task.SetParameter(RealName, IdNumber);
		StartCoroutine(Toolbox.NetworkManager.Connect(task, (NetworkTask.ResultCode code) => {
			UnisdkMgr.GetInstance().IsRealNameRegist = true;
			UnisdkMgr.GetInstance().RealName = RealName;
			onRegistered.Call();
		}, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode));
	}
}
