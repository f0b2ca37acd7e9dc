/*
 * Holds one log line, filled through its setters: SetName and SetMessage set the speaker and the
 * text separately, while SetNarration replaces all four values at once.
 */
using System;

namespace Wizard
{
    /// <summary>One line of the scenario log: the speaker, the text and, for voiced narration, its replay.</summary>
    public class ScenarioLogData
    {
        public string Name { get; private set; }
        public string TextId { get; private set; }
        public string Message { get; private set; }
        public Action OnClickVoicePlay { get; private set; }

        public void SetName(string name)
        {
            Name = name;
        }

        public void SetMessage(string textId, string message)
        {
            TextId = textId;
            Message = message;
        }

        public void SetNarration(string textId, string narration, Action onClickVoicePlay)
        {
            // A null name makes ScenarioLogsUI show the narration text alone, with no speaker line
            // above it.
            Name = null;
            TextId = textId;
            Message = narration;
            OnClickVoicePlay = onClickVoicePlay;
        }
    }
}
