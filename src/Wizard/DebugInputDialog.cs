/*
 * Unity component behind a debug text-input dialog. Its setters fill the input, a prompt label and
 * a warning label. It also hooks a character-limit check to submit and deselect, and passes the
 * current input value to a caller-supplied callback on each change.
 */
using System;
using Cute;
using MiniJSON;
using UnityEngine;
using static Wizard.Data;

namespace Wizard
{
    public class DebugInputDialog : MonoBehaviour
    {
        [SerializeField]
        private UIInputWizard _input = null;

        [SerializeField]
        private UILabel _textLabel = null;

        [SerializeField]
        private UILabel _warningLabel = null;

        private void Start()
        {
            // One delegate is shared by onSubmit and onDeselect, so the limit check runs on either
            // event.
            var callback = new EventDelegate(new EventDelegate.Callback(() => 
                InputDialog.TextInputLimitCheck(_input.characterLimit)));

            _input.onSubmit.Add(callback);
            _input.onDeselect.Add(callback);
        }

        public void SetDefaultInputText(string text)
        {
            _input.value = text;
            // Also sets the first UILabel found on this object or its children, which can be the
            // input's own label.
            GetComponentInChildren<UILabel>().text = text;
        }

        public void SetText(string text)
        {
            _textLabel.text = text;
        }

        public void SetWarningText(string text)
        {
            _warningLabel.text = text;
        }

        public void SetOnChangeCallback(Action<string> callback)
        {
            // Clearing first leaves only the latest callback registered for change events.
            _input.onChange.Clear();
            _input.onChange.Add(new EventDelegate(new EventDelegate.Callback(()=>
               callback.Call(_input.value))));
        }
    }
}
