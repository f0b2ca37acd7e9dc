/*
 * Drives the scenario message window's labels, icons and typewriter effect. Init empties both
 * labels and hides the two end icons, leaving the auto-play label as it was. UpdateMessageWindow
 * sets the label text that the typewriter effect types out, BeginMessageTypewriterEffect restarts
 * the typing from the start, and FinishMessageTypewriterEffect ends it.
 */
using UnityEngine;

namespace Wizard
{
	/// <summary>シナリオのメッセージウィンドウ: name, message or narration typed out, and the end and auto icons.</summary>
	public class ScenarioMessageWindow : MonoBehaviour
	{
		[SerializeField]
		private UILabel _nameLabel = null;

		[SerializeField]
		private UILabel _messageLabel = null;

		[SerializeField]
		private TypewriterEffect _typewriterEffect = null;

		[SerializeField]
		private GameObject _messageEndIcon = null;

		[SerializeField]
		private GameObject _scenarioEndIcon = null;

		[SerializeField]
		private GameObject _autoPlayingLabel = null;

		public void Init()
		{
			_nameLabel.text = string.Empty;
			_messageLabel.text = string.Empty;
			SetActiveMessageEndIcon(false);
			SetActiveScenarioEndIcon(false);
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}

		public void SetActiveAutoPlayingLabel(bool isActive)
		{
			_autoPlayingLabel.SetActive(isActive);
		}

		public void SetActiveMessageEndIcon(bool isActive)
		{
			_messageEndIcon.SetActive(isActive);
		}

		public void SetActiveScenarioEndIcon(bool isActive)
		{
			_scenarioEndIcon.SetActive(isActive);
		}

		public void SetMessageTypewriterEffectFinishCallback(EventDelegate callback)
		{
			// Clearing first leaves the given callback as the only one in onFinished, so repeated
			// calls replace the handler rather than stack handlers.
			_typewriterEffect.onFinished.Clear();
			_typewriterEffect.onFinished.Add(callback);
		}

		/// <summary>Shows the name and message for a line, no name for narration.</summary>
		public void UpdateMessageWindow(ScenarioMessageWindowData data)
		{
			// Any window type other than Message is shown as narration, with an empty name and the
			// Narration text; a Message line shows Name and Message.
			var isMessage = data.Type == ScenarioMessageWindowData.WindowType.Message;
			_nameLabel.text = isMessage ? data.Name : string.Empty;
			_messageLabel.text = isMessage ? data.Message : data.Narration;
		}

		public void BeginMessageTypewriterEffect()
		{
			_typewriterEffect.ResetToBeginning();
		}

		public void FinishMessageTypewriterEffect()
		{
			_typewriterEffect.Finish();
		}
	}
}
