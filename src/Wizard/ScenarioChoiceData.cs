using System;

namespace Wizard
{
    /// <summary>One option of a choice: its text and what picking it does.</summary>
    public class ScenarioChoiceData
    {
        public string TextId { get; private set; }
        public string Text { get; private set; }
        public Action OnChoose { get; private set; }

        public ScenarioChoiceData(string textId, string text, Action onChoose)
        {
            TextId = textId;
            Text = text;
            OnChoose = onChoose;
        }
    }
}
