/*
 * Debug input field that runs the shared length-limit check when input is submitted or loses
 * focus, and forwards each edit to one caller-supplied callback.
 */
namespace Wizard
{
	using System;
	using UnityEngine;
	using Cute;

	public class DebugScenarioTextIdInputDialog : MonoBehaviour
	{
		[SerializeField]
		private UIInputWizard _input;

		private void Start()
		{
			// One delegate is shared by both events, so either exit path runs the same
			// characterLimit check.
			EventDelegate onEventDelegate = new EventDelegate(()=>
			{
				InputDialog.TextInputLimitCheck(_input.characterLimit);
			});

			_input.onSubmit.Add(onEventDelegate);
			_input.onDeselect.Add(onEventDelegate);
		}

		public void SetTextIdChangeCallback(Action<string> callback)
		{
			// Clearing first means only the latest callback receives the field's current value.
			_input.onChange.Clear();
			_input.onChange.Add(new EventDelegate(() => callback.Call(_input.value)));
		}
	}
}
