/*
 * Holds what the scenario message window is currently showing: its kind, speaker name, text and
 * typewriter speed. SetMessage and SetNarration each set the kind and overwrite the speed, but
 * each writes only its own text, so the other text keeps its last value.
 */
namespace Wizard
{
    /// <summary>
    /// シナリオメッセージウィンドウ表示中の、ウィンドウデータ保持
    /// </summary>
    public class ScenarioMessageWindowData
    {
        // ウィンドウ表示種別
        public WindowType Type { get; private set; } = WindowType.Unknown;

        // 表示中の名前
        public string Name { get; private set; }

        // 表示中のメッセージ
        public string Message { get; private set; }

        // 表示中の地の文
        public string Narration { get; private set; }

        // タイプライター演出の速度
        public int TypewriterEffectSpeed { get; private set; }

        // 名前をセットする
        public void SetName(string name)
        {
            // Type is left unchanged here, so the name can be set before or after either text
            // setter.
            Name = name;
        }

        // メッセージウィンドウデータをセットする
        public void SetMessage(string message, int typewriterEffectSpeed)
        {
            Type = WindowType.Message;
            Message = message;
            TypewriterEffectSpeed = typewriterEffectSpeed;
        }

        // 地の文ウィンドウデータをセットする
        public void SetNarration(
            string narration,
            int typewriterEffectSpeed,
            bool withVoice)
        {
            // withVoice picks the narration kind; false gives NarrationNoVoice.
            Type = withVoice ? WindowType.NarrationWithVoice : WindowType.NarrationNoVoice;
            Narration = narration;
            TypewriterEffectSpeed = typewriterEffectSpeed;
        }

        // ウィンドウ表示種別
        public enum WindowType
        {
            /// <summary>
            /// Type starts here until a message or narration is first set.
            /// </summary>
            Unknown,

            Message,

            NarrationWithVoice,

            NarrationNoVoice,
        }
    }
}
