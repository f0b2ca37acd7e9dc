/*
 * Bundles the attached and removed tag records, heal records, cannot-play list and turn-end-stop
 * container into one struct, so they travel together as a single value.
 */
using System.Collections.Generic;

namespace Wizard
{
    public struct AIVirtualFieldBuildParameterCollction 
    {
        public AIAttachedTagCollection AttachedTagCollection;      //コレクションに文脈情報が無いのでただ渡すだけになっている
        public AIRemovedTagCollection RemovedTagCollection;

        public AIHealRecorderCollection HealRecorderCollection;
        public List<AICannotPlayInformation> CannotPlayInfoList;
        public AITurnEndStopInfoContainer TurnEndStopInfoContainer;
    }
}
