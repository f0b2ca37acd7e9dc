// Stand-in for the game's battle engine (not the real engine): the tutorial battles' report of a
// step the player got through; here the reports are kept in order.
using System.Collections.Generic;

namespace Wizard.Battle.Tutorial
{
    public static class TutorialBattleMgrBase
    {
        public static readonly List<KeyValuePair<int, int>> ReportedActions = new List<KeyValuePair<int, int>>();

        public static void ReportSuccessfulActionToServer(int battleStep, int actionId)
        {
            ReportedActions.Add(new KeyValuePair<int, int>(battleStep, actionId));
        }
    }
}
