/*
 * Exposes, as read-only properties, the debug scenario controls assigned in the Unity Inspector.
 * These are the reset button, the previous/next scenario jump button with its label, the scenario
 * select button, the text jump button, and the labels for the current scenario and text IDs. The
 * class holds no logic; other code reads these references to attach handlers and update the
 * labels.
 */
using Cute;
using UnityEngine;
using static Wizard.Data;

namespace Wizard
{
    public class DebugScenarioButtons : MonoBehaviour
    {
        /// <summary>
        /// Each field is set in the Inspector and stays null if left unassigned; the properties
        /// return it as is.
        /// </summary>
        [SerializeField] private UIButton _resetButton;
        [SerializeField] private UIButton _prevNextScenarioJumpButton;
        [SerializeField] private UILabel _prevNextScenarioJumpButtonLabel;
        [SerializeField] private UIButton _scenarioSelectButton;
        [SerializeField] private UILabel _currentScenarioIdLabel;
        [SerializeField] private UIButton _textJumpButton;
        [SerializeField] private UILabel _currentTextIdLabel;

        public UIButton ResetButton
        {
            get { return _resetButton; }
        }

        public UIButton PrevNextScenarioJumpButton
        {
            get { return _prevNextScenarioJumpButton; }
        }

        public UILabel PrevNextScenarioJumpButtonLabel
        {
            get { return _prevNextScenarioJumpButtonLabel; }
        }

        public UIButton ScenarioSelectButton
        {
            get { return _scenarioSelectButton; }
        }

        public UILabel CurrentScenarioIdLabel
        {
            get { return _currentScenarioIdLabel; }
        }

        public UIButton TextJumpButton
        {
            get 
            {
            return _textJumpButton; 
            }
        }

        public UILabel CurrentTextIdLabel
        {
            get { return _currentTextIdLabel; }
        }
    }
}
